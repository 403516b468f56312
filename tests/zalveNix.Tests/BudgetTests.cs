/*
 * Drives the budget screens through their real forms and checks grid values, messages and stored
 * rows. Each test calls Open to seed a fresh code set and open the main window. It reaches a
 * screen through its menu caption and works it with the Ui helpers, which type into DataWindow
 * cells, click buttons and answer dialogs that a Ui scope catches. It then reads back through
 * TestDb.Scalar. The static main window is shared state: Open sets it, every screen is opened from
 * it, and Close must run last so the next test starts from a closed window and the "Demo" version
 * type.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	/// <summary>The budget part: budget statements, supplementary budgets, settlement reports.</summary>
	public class BudgetTests {
		/// <summary>
		/// Set by Open and closed by Close. Being static, it holds only the window of the test now
		/// running.
		/// </summary>
		static FormZalveNixMain main;

		/// <summary>Logs in with a small code set (income 111, 112; expense 111, 711) and opens the main window.</summary>
		static void Open() {
			// Login runs before the inserts, and every insert below tags its row with TestDb.Id.
			TestDb.Login();
			// Each array supplies, in order, ACode, type, LCode, LCodeText, MCode, MCodeText,
			// SCode and SCodeText, and c_year is fixed to '2012'. Rows of type "1" give the income
			// codes 111 and 112, and rows of type "2" give the expense codes 111 and 711. That is
			// why the expense grid later counts 2 rows.
			foreach (string[] c in new[] {
				new[] { "110", "1", "1", "보육료", "999", "", "999", "" }, new[] { "11000", "1", "1", "", "11", "보육료", "999", "" },
				new[] { "11000001", "1", "1", "보육료", "11", "보육료", "111", "정부지원 보육료" },
				new[] { "11000002", "1", "1", "보육료", "11", "보육료", "112", "부모부담 보육료" },
				new[] { "2100", "2", "1", "인건비", "999", "", "999", "" }, new[] { "2100000", "2", "1", "", "11", "원장인건비", "999", "" },
				new[] { "2100000001", "2", "1", "인건비", "11", "원장인건비", "111", "원장 급여" },
				new[] { "2700", "2", "7", "예비비", "999", "", "999", "" }, new[] { "2700000", "2", "7", "", "71", "예비비", "999", "" },
				new[] { "2700000001", "2", "7", "예비비", "71", "예비비", "711", "예비비" } })
				TestDb.Exec("insert into codeTable (noteid, c_year, ACode, type, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText) values (?, '2012', ?, ?, ?, ?, ?, ?, ?, ?)",
					TestDb.Id, c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7]);
			// The window opens only after the code rows exist.
			main = Ui.Main();
		}

		/// <summary>Closes the main window, answering Yes to the screens' questions about unsaved edits.</summary>
		static void Close() {
			// Closing inside a Ui scope lets that scope answer the unsaved-edit questions. Without
			// it the close would wait on a dialog.
			using (new Ui()) main.Close();
			// is_versionType is static on the main form, so it is set back here to keep one test
			// from leaking it into the next.
			FormZalveNixMain.is_versionType = "Demo";
		}

		/// <summary>
		/// Most screens name their main grid dw_list, so callers pass a name only for the other
		/// grids.
		/// </summary>
		static DataWindowControl Dw(Form f, string name = "dw_list") { return Ui.Get<DataWindowControl>(f, name); }

		/// <summary>
		/// The table name is pasted into the SQL text, so only the fixed budget table names may be
		/// passed. The other values go in as parameters, and the proof defaults to an empty string.
		/// </summary>
		static void Budget(string table, int year, string scode, int budget, string proof = "") {
			TestDb.Exec("insert into " + table + " (noteid, budgetYear, sCode, budget, budgetProof) values (?, ?, ?, ?, ?)", TestDb.Id, year, scode, budget, proof);
		}

		/// <summary>
		/// DataWindow rows are 1-based, so the scan runs from 1 to RowCount and returns the first
		/// row whose scode matches. A missing code throws, so the test fails at once instead of
		/// reading row 0.
		/// </summary>
		static int Row(DataWindowControl dw, string scode) {
			for (int i = 1; i <= dw.RowCount; i++) if (dw.GetItemString(i, "scode") == scode) return i;
			throw new ArgumentException("no row " + scode);
		}

		/// <summary>Answers the file dialog dlg with the path, as a user typing it and pressing Save/Open.</summary>
		static void FileAnswer(Ui ui, FileDialog dlg, string path) {
			// Registers a handler for the next form the Ui scope sees, which is the dialog's
			// window. It writes the path into the dialog's file-name combo and then invokes the
			// non-public OnClickOpenSaveButton by reflection, with a null sender, as the button
			// press. The handler's own argument is unused because dlg is addressed directly. The
			// handler must be registered before the click that shows the dialog.
			ui.When<Form>(d => {
				Ui.Get<ComboBox>(dlg, "fileNameComboBox").Text = path;
				typeof(FileDialog).GetMethod("OnClickOpenSaveButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(dlg, new object[] { null, EventArgs.Empty });
			});
		}

		static FormBudgetInput Income(int year) {
			var f = Ui.Menu<FormBudgetInput>(main, "세입 예산서");
			// The year list is indexed from 2005 here, so 2024 gives index 19. The reserve and
			// settlement screens below subtract 2006 instead.
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = year - 2005;
			return f;
		}

		[Fact]
		public void IncomeStatementLoadsTheYearAgainstLastYearAndSaves() {
			Open();
			// 2023 is the year before 2024, so its 1000 shows as prevbudget and the increase is
			// 1500 − 1000 = 500.
			Budget("budgetIncomeTable", 2023, "111", 1000);
			Budget("budgetIncomeTable", 2024, "111", 1500);
			Budget("budgetIncomeTable", 2024, "112", 300, "정원 20명");
			var f = Income(2024);
			var dw = Dw(f);
			int r = Row(dw, "111");
			Assert.Equal(1500, dw.GetItemDouble(r, "budget"));
			Assert.Equal(1000, dw.GetItemDouble(r, "prevbudget"));
			Assert.Equal(500, dw.GetItemDouble(r, "increase"));
			// Code 111 has an empty stored proof, yet the grid shows "별첨". The check at 84 shows
			// that the word is not written back when saving.
			Assert.Equal("별첨", dw.GetItemString(r, "budgetproof"));
			Assert.Equal("정원 20명", dw.GetItemString(Row(dw, "112"), "budgetproof"));
			Ui.Type(dw, Row(dw, "112"), "budget", "700");
			Ui.Type(dw, Row(dw, "112"), "budgetproof", "부모");
			Ui.Type(dw, r, "budget", "1600");
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonSave");
				Assert.Equal(new[] { "저장하였습니다." }, ui.Messages);
			}
			Assert.Equal(1600L, TestDb.Scalar("select budget from budgetIncomeTable where budgetYear = 2024 and sCode = '111'"));
			Assert.Equal(700L, TestDb.Scalar("select budget from budgetIncomeTable where budgetYear = 2024 and sCode = '112' and budgetProof = '부모'"));
			Assert.Equal("", TestDb.Scalar("select budgetProof from budgetIncomeTable where budgetYear = 2024 and sCode = '111'"));
			// Only the two codes that were edited have rows for 2024, so saving adds no rows for
			// untouched codes.
			Assert.Equal(2L, TestDb.Scalar("select count(*) from budgetIncomeTable where budgetYear = 2024"));
			Close();
		}

		[Fact]
		public void ExpenseStatementSaves() {
			Open();
			// The screen opens on the current year, so last year's 200 becomes prevbudget and the
			// save lands in DateTime.Now.Year.
			Budget("budgetOutputTable", DateTime.Now.Year - 1, "711", 200);
			var f = Ui.Menu<FormBudgetOutput>(main, "세출 예산서");
			var dw = Dw(f);
			// Two rows, one for each expense code in the seeded set: 111 and 711.
			Assert.Equal(2, dw.RowCount);
			Assert.Equal(200, dw.GetItemDouble(Row(dw, "711"), "prevbudget"));
			Ui.Type(dw, Row(dw, "711"), "budget", "250");
			using (Ui ui = new Ui()) Ui.Click(f, "buttonSave");
			Assert.Equal(250L, TestDb.Scalar("select budget from budgetOutputTable where budgetYear = ? and sCode = '711'", DateTime.Now.Year));
			Close();
		}

		[Fact]
		public void IncomeStatementPrintsAndSavesToExcel() {
			Open();
			Budget("budgetIncomeTable", 2024, "111", 1500);
			var f = Income(2024);
			string path = System.IO.Path.Combine(TestDb.Dir, "income.xls");
			using (Ui ui = new Ui()) {
				// Both dialog handlers are registered before their clicks. The Excel message
				// carries the chosen path in brackets.
				FileAnswer(ui, Ui.Get<SaveFileDialog>(f, "saveFileDialog1"), path);
				Ui.Click(f, "buttonExcel");
				Assert.Equal(new[] { "[" + path + "] 엑셀 파일을 생성하였습니다." }, ui.Messages);
				ui.When<FormPrint>(p => {
					var dw = Dw(p);
					Assert.Equal(1500, dw.GetItemDouble(Row(dw, "111"), "budget"));
					Assert.Equal("세입 예산서 출력", p.Text);
					p.Close();
				});
				Ui.Click(f, "buttonPrint");
			}
			// The file is read only after the Ui scope has ended and both screens are done.
			Assert.Contains("1500", System.IO.File.ReadAllText(path));
			Close();
		}

		[Fact]
		public void IncomeStatementCopiesAnotherYear() {
			Open();
			Budget("budgetIncomeTable", 2020, "111", 900, "2020년");
			Budget("budgetIncomeTable", 2024, "111", 100);
			var f = Income(2024);
			// buttonCopy is clicked before the source year is picked, then button1 performs the
			// copy, and the save writes it. The 2024 row 111 ends up with 2020's 900 and its proof
			// "2020년", replacing the seeded 100.
			Ui.Click(f, "buttonCopy");
			Ui.Get<ComboBox>(f, "comboBoxYearCopy").SelectedIndex = 2020 - 2005;
			using (Ui ui = new Ui()) {
				Ui.Click(f, "button1");
				Ui.Click(f, "buttonSave");
			}
			Assert.Equal(900L, TestDb.Scalar("select budget from budgetIncomeTable where budgetYear = 2024 and sCode = '111' and budgetProof = '2020년'"));
			// Scalar gives null when no row matches, so the coalesce lets this pass either when
			// 2020 has no 112 row or when that row holds 100.
			Assert.Equal(100L, TestDb.Scalar("select budget from budgetIncomeTable where budgetYear = 2020 and sCode = '112'") ?? 100L);
			Close();
		}

		[Fact]
		public void IncomeStatementImportsFromExcel() {
			Open();
			string path = System.IO.Path.Combine(TestDb.Dir, "budget.xls");
			// An HTML table saved with an .xls name. The first row is a header, the 111 row has a
			// budget written with commas and a unit, and the 112 row has an empty budget and a "-"
			// memo.
			System.IO.File.WriteAllText(path, "<table><tr><td>계정</td><td>예산</td><td>산출기초</td></tr>"
				+ "<tr><td>정부지원 보육료</td><td>1,234,000원</td><td>20명</td></tr><tr><td>부모부담보육료</td><td></td><td>-</td></tr></table>");
			var f = Income(2024);
			using (Ui ui = new Ui()) {
				ui.When<FormBudgetFromExcel>(d => {
					FileAnswer(ui, Ui.Get<OpenFileDialog>(d, "openFileDialog1"), path);
					Ui.Click(d, "buttonReadExcel");
					// The three combos pick which sheet columns hold the code, the budget and the
					// memo. The checks below expect "1,234,000원" to become 1234000 and the name
					// spelled without a space to still reach code 112.
					Ui.Get<ComboBox>(d, "comboBoxCode").SelectedIndex = 1;
					Ui.Get<ComboBox>(d, "comboBoxBudget").SelectedIndex = 2;
					Ui.Get<ComboBox>(d, "comboBoxMemo").SelectedIndex = 3;
					Ui.Click(d, "buttonExcel");
				});
				Ui.Click(f, "buttonFromExcel");
			}
			var dw = Dw(f);
			Assert.Equal(1234000, dw.GetItemDouble(Row(dw, "111"), "budget"));
			Assert.Equal("20명", dw.GetItemString(Row(dw, "111"), "budgetproof"));
			Assert.Equal("-", dw.GetItemString(Row(dw, "112"), "budgetproof"));
			Close();
		}

		[Fact]
		public void IncomeStatementDetailTextIsSaved() {
			Open();
			// Code 411 is absent from the seeded code set, yet the detail form loads its proof
			// text.
			Budget("budgetIncomeTable", 2024, "411", 5000, "별첨 내용");
			var f = Income(2024);
			using (Ui ui = new Ui()) {
				ui.When<FormBudgetDetail>(d => {
					var dw = Dw(d);
					Assert.Equal("별첨 내용", dw.GetItemString(1, "datatext"));
					Ui.Type(dw, 1, "datatext", "정원 30명 x 12달");
					Ui.Click(d, "buttonSave");
					d.Close();
				});
				Ui.Click(f, "buttonBudgetDetail");
				// The message must match exactly, trailing space included.
				Assert.Equal(new[] { "예산서 별첨 내용을 정정하였습니다. " }, ui.Messages);
			}
			Assert.Equal("정원 30명 x 12달", TestDb.Scalar("select budgetProof from budgetIncomeTable where sCode = '411' and budgetYear = 2024"));
			Close();
		}

		[Fact]
		public void IncomeAutoCalculationSavesTheChargeBudgetOnce() {
			Open();
			int year = DateTime.Now.Year;
			// ages 3 (0201: 기본보육료, 보조금), 2 and 2 (0203: 보육료수입, 기본보육료, 보조금; one row of two), 6 (0101: 방과후 보육료수입)
			foreach (var c in new[] { new[] { "0201", "4" }, new[] { "0203", "3" }, new[] { "0203", "3" }, new[] { "0101", "7" } })
				TestDb.Exec("insert into childTable (noteid, chName, chBirth, chcaregb, chstatus, chvisible, chobschk) values (?, '가', ?, ?, '1', 'Y', 'N')", TestDb.Id, (year - int.Parse(c[1])) + "0315", c[0]);
			var f = Income(2024);
			var b = Ui.Get<Button>(f, "buttonBudgetCalcul");
			// The button must be visible and lie fully inside its parent's client area.
			Assert.True(b.Visible && b.Parent.ClientRectangle.Contains(b.Bounds));
			// The calculation is applied twice. The checks after the loop show that the second
			// apply replaces rows instead of adding them.
			for (int n = 0; n < 2; n++)
				using (Ui ui = new Ui()) {
					ui.When<FormBudgetIncomeAuto>(d => {
						var t = Dw(d, "dw_title");
						foreach (var rate in new[] { new[] { "f13_1", "250000" }, new[] { "f22_1", "220000" }, new[] { "s1_2", "400000" }, new[] { "s3_2", "100000" }, new[] { "s8_6", "150000" } })
							Ui.Type(t, 1, rate[0], rate[1]);
						Ui.Click(d, "buttonCalcul");
						// The total 25,560,000 is stored in thousands as 9000 + 8280 + 8280 =
						// 25560 across codes 411, 412 and 413.
						Assert.Equal("25,560,000 원", Ui.Get<Label>(d, "labelBudget").Text);
						Assert.Equal(new[] { "방과후6세", "영유아60%(2세)", "[보조금]영유아100%법정(3세)", "[보조금]영유아60%(2세)" },
							Enumerable.Range(1, 4).Select(r => Dw(d).GetItemString(r, "title1")));
						Assert.Equal(7200000, Dw(d).GetItemDouble(2, "budgettotal"));
						Ui.Click(d, "buttonApply");
						d.Close();
					});
					Ui.Click(f, "buttonBudgetCalcul");
					// Index 1 is the second message in the scope, raised after the apply.
					Assert.Equal("세입 예산서를 저장하였습니다.", ui.Messages[1]);
				}
			// The rows go to the year after the current one, not to the 2024 picked on the
			// statement screen.
			Assert.Equal(new object[] { 9000L, 8280L, 8280L }, new[] { "411", "412", "413" }.Select(s => TestDb.Scalar("select budget from budgetIncomeTable where sCode = ? and budgetYear = ?", s, year + 1)));
			Assert.Equal(3L, TestDb.Scalar("select count(*) from budgetIncomeTable where budgetYear = ?", year + 1));
			Close();
		}

		/// <summary>A 30% child under five: the 기본보육료 row takes the 30% rate, as its 보조금 row does.</summary>
		[Fact]
		public void IncomeAutoCalculationPricesThe30PercentBasicCareRowAt30Percent() {
			Open();
			TestDb.Exec("insert into childTable (noteid, chName, chBirth, chcaregb, chstatus, chvisible, chobschk) values (?, '가', ?, '0204', '1', 'Y', 'N')", TestDb.Id, (DateTime.Now.Year - 3) + "0315");
			var f = Income(2024);
			using (Ui ui = new Ui()) {
				ui.When<FormBudgetIncomeAuto>(d => {
					foreach (var rate in new[] { new[] { "f22_1", "220000" }, new[] { "f32_1", "110000" } })
						Ui.Type(Dw(d, "dw_title"), 1, rate[0], rate[1]);
					Ui.Click(d, "buttonCalcul");
					var dl = Dw(d);
					// Each row is found by its title through FindRow. Both the [기본보육료] row and the
					// [보조금] row must be priced at 110000, and the string join makes one assert
					// cover both.
					Assert.Equal("110000:110000", string.Join(":", new[] { "[기본보육료]", "[보조금]" }.Select(t => dl.GetItemDouble(dl.FindRow("title1 = '" + t + "영유아30%(2세)'", 1, dl.RowCount), "budget"))));
					d.Close();
				});
				Ui.Click(f, "buttonBudgetCalcul");
			}
			Close();
		}

		[Fact]
		public void SupplementaryBudgetStepsAreSavedAgainstThePreviousOneAndDeleted() {
			Open();
			Budget("budgetIncomeTable", 2024, "111", 1000, "기정");
			var f = Ui.Menu<FormBudgetAddInput>(main, "추가경정 세입예산서");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			var dw = Dw(f);
			// The supplementary screen's first step compares against the base budget of 1000.
			Assert.Equal(1000, dw.GetItemDouble(Row(dw, "111"), "prevbudget"));
			using (Ui ui = new Ui()) {
				// Copies the base budget's proof "기정" into the grid before the step is edited.
				Ui.Click(f, "buttonMemoFromBasicBudget");
				Assert.Equal("기정", dw.GetItemString(Row(dw, "111"), "budgetproof"));
				Ui.Type(dw, Row(dw, "111"), "budget", "1200");
				// The date set here is the budgetDate stored with step 1, checked later as
				// '20240615'.
				Ui.Get<DateTimePicker>(f, "dateTimePicker1").Value = new DateTime(2024, 6, 15);
				Ui.Click(f, "buttonSave");
				Ui.Get<ComboBox>(f, "comboBoxBudgetStep").SelectedIndex = 1;
				// With the second step selected, the saved step 1 value of 1200 becomes the
				// comparison.
				Assert.Equal(1200, dw.GetItemDouble(Row(dw, "111"), "prevbudget"));
				Ui.Type(dw, Row(dw, "111"), "budget", "1100");
				Ui.Click(f, "buttonSave");
				// With 1100 entered, increase shows 100, matching 1100 − 1000 against the base
				// budget. realincrease is 1100 − 1200 = −100 against step 1.
				Assert.Equal(100, dw.GetItemDouble(Row(dw, "111"), "increase"));
				Assert.Equal(-100, dw.GetItemDouble(Row(dw, "111"), "realincrease"));
				Ui.Get<ComboBox>(f, "comboBoxBudgetStep").SelectedIndex = 0;
				Ui.Click(f, "buttonDeleteAll");
				// Deleting step 1 while step 2 exists is refused with this first line of the
				// message. The count of 4 confirms that both steps, with two rows each, are kept.
				Assert.Equal("2 차 추경이 있습니다.", ui.Messages[ui.Messages.Count - 1].Split('\r')[0]);
			}
			Assert.Equal(1200L, TestDb.Scalar("select budget from budgetAddIncomeTable where budgetStep = 1 and sCode = '111' and budgetDate = '20240615' and budgetYear = 2024"));
			Assert.Equal(1100L, TestDb.Scalar("select budget from budgetAddIncomeTable where budgetStep = 2 and sCode = '111'"));
			Assert.Equal(4L, TestDb.Scalar("select count(*) from budgetAddIncomeTable"));
			using (Ui ui = new Ui()) {
				// Deleting the last step succeeds. The step combo then falls back to index 0 and
				// only step 1's two rows remain.
				Ui.Get<ComboBox>(f, "comboBoxBudgetStep").SelectedIndex = 1;
				Ui.Click(f, "buttonDeleteAll");
			}
			Assert.Equal(0, Ui.Get<ComboBox>(f, "comboBoxBudgetStep").SelectedIndex);
			Assert.Equal(2L, TestDb.Scalar("select count(*) from budgetAddIncomeTable where budgetStep = 1"));
			Assert.Equal(0L, TestDb.Scalar("select count(*) from budgetAddIncomeTable where budgetStep = 2"));
			Close();
		}

		[Fact]
		public void SupplementaryBudgetPrintsAndSavesToExcel() {
			Open();
			// Only step 1 exists, so the print title names "1 차".
			TestDb.Exec("insert into budgetAddOutputTable (noteid, budgetYear, budgetStep, sCode, budget, budgetDate) values (?, 2024, 1, '711', 300, '20240301')", TestDb.Id);
			var f = Ui.Menu<FormBudgetAddOutput>(main, "추가경정 세출예산서");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			string path = System.IO.Path.Combine(TestDb.Dir, "add.xls");
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonPrint");
				FileAnswer(ui, Ui.Get<SaveFileDialog>(f, "saveFileDialog1"), path);
				Ui.Click(f, "buttonExcel");
			}
			// The values are read from dw_print after the print click has filled it.
			var print = Dw(f, "dw_print");
			Assert.Equal("2024 년 1 차 추가 경정 세출 예산서", print.Describe("t_title.text"));
			Assert.Equal(300, print.GetItemDouble(Row(print, "711"), "budget"));
			Assert.Contains("300", System.IO.File.ReadAllText(path));
			Close();
		}

		[Fact]
		public void SupplementaryBudgetKeepsTheBaseBudgetItLoadedWhenTheSaveIsDeclined() {
			Open();
			Budget("budgetOutputTable", 2024, "711", 300, "기정");
			// The 512 row must not disturb the 711 row that the grid does show.
			Budget("budgetOutputTable", 2024, "512", 40);	// a code the grid does not list
			var f = Ui.Menu<FormBudgetAddOutput>(main, "추가경정 세출예산서");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			var dw = Dw(f);
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonMemoFromBasicBudget");
				Ui.Type(dw, Row(dw, "711"), "budget", "350");
				// Answers No to the save question raised when the form deactivates. On
				// reactivation, the edited 350 and the copied proof "기정" must both still be there.
				ui.Answer(DialogResult.No);
				Ui.Call(f, "FormBudgetAddOutput_Deactivate", f, EventArgs.Empty);
				Ui.Call(f, "FormBudgetAddOutput_Activated", f, EventArgs.Empty);
			}
			Assert.Equal("기정", dw.GetItemString(Row(dw, "711"), "budgetproof"));
			Assert.Equal(350, dw.GetItemDouble(Row(dw, "711"), "budget"));
			Close();
		}

		[Fact]
		public void BudgetSummaryAddsTransfersAndSubtotalsAndPrints() {
			Open();
			Budget("budgetIncomeTable", 2024, "111", 1000);
			Budget("budgetIncomeTable", 2024, "112", 500);
			Budget("budgetOutputTable", 2024, "111", 800);
			Budget("budgetOutputTable", 2024, "711", 200);
			// Moves 50 from expense 111 to 711, which the summary must include.
			TestDb.Exec("insert into sCodeChangeTable (noteid, changeDate, fromSCode, fromChange, toSCode, toChange) values (?, '20240510', '111', 50, '711', 50)", TestDb.Id);
			var f = Ui.Menu<FormBudgetAll>(main, "세입 세출 예산 총괄");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			var dw = Dw(f);
			// Expense 111 reads 800 − 50 = 750 and 711 reads 200 + 50 = 250, each over three rows.
			// total_o stays 1000 because the transfer only moves money between codes.
			Assert.Equal(new[] { 750.0, 750, 750, 250, 250, 250 }, new[] { 1, 2, 3, 4, 5, 6 }.Select(r => dw.GetItemDouble(r, "budget_o")));
			Assert.Equal(new[] { 1500.0, 1500, 1000, 500 }, new[] { 1, 2, 3, 4 }.Select(r => dw.GetItemDouble(r, "budget_i")));
			Assert.Equal(1000, dw.GetItemDouble(1, "total_o"));
			Assert.Equal(1500, dw.GetItemDouble(1, "total_i"));
			Ui.Click(f, "buttonPrint");
			var print = Dw(f, "dw_print");
			Assert.Equal("2024 년 세입 세출 예산 총괄", print.Describe("t_title.text"));
			Assert.Equal(6, print.RowCount);
			Close();
		}

		[Fact]
		public void BudgetSummaryAddsEveryTransferOfTheYear() {
			Open();
			Budget("budgetOutputTable", 2024, "111", 800);
			Budget("budgetOutputTable", 2024, "711", 200);
			// Two transfers on the same date, of 50 and 30, must both count: 800 − 80 = 720 and
			// 200 + 80 = 280 on rows 3 and 6.
			foreach (int m in new[] { 50, 30 })
				TestDb.Exec("insert into sCodeChangeTable (noteid, changeDate, fromSCode, fromChange, toSCode, toChange) values (?, '20240510', '111', ?, '711', ?)", TestDb.Id, m, m);
			var f = Ui.Menu<FormBudgetAll>(main, "세입 세출 예산 총괄");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			var dw = Dw(f);
			Assert.Equal(new[] { 720.0, 280 }, new[] { 3, 6 }.Select(r => dw.GetItemDouble(r, "budget_o")));
			Close();
		}

		[Fact]
		public void EasyBudgetBuildsSavesResetsAndCopies() {
			Open();
			Budget("budgetIncomeTable", 2024, "111", 1000);
			Budget("budgetOutputTable", 2024, "111", 600);
			Budget("budgetOutputTable", 2020, "711", 100, "2020년");
			Budget("budgetIncomeTable", 2020, "111", 100);
			var f = Ui.Menu<FormEasyBudget>(main, "세입/세출 예산서 간단하게 작성하기");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			DataWindowControl income = Dw(f, "dw_income"), output = Dw(f, "dw_output");
			Assert.Equal(1000, income.GetItemDouble(Row(income, "111"), "budget"));
			Assert.Equal(600, output.GetItemDouble(Row(output, "111"), "budget"));
			int r = Row(output, "711");
			Ui.Get<CheckBox>(f, "checkBoxShowBudgetProof").Checked = false;
			// With the proof box unchecked, clicking 111's budget opens no builder. Otherwise the
			// FormAutoBudget handler below would be used up by the wrong cell.
			Ui.ClickCell(output, Row(output, "111"), "budget");	// 111's 예산 without the builder, then 711's with it
			Ui.Get<CheckBox>(f, "checkBoxShowBudgetProof").Checked = true;
			using (Ui ui = new Ui()) {
				ui.When<FormAutoBudget>(d => {
					var dw = Dw(d);
					foreach (var c in new[] { new[] { "btitle", "예비비" }, new[] { "b_money1", "200" }, new[] { "b_gubun1", "원" }, new[] { "b_cal1", "X" }, new[] { "b_money2", "2" }, new[] { "b_gubun2", "회" } })
						Ui.Type(dw, 1, c[0], c[1]);
					// The builder computes 200 원 × 2 회 = 400, which becomes 711's budget. The
					// output total is then 600 + 400 = 1000.
					Assert.EndsWith("예산 = 400 원", d.Text);
					Ui.Click(d, "labelOK");
				});
				Ui.ClickCell(output, r, "budget");
				Assert.Equal(400, output.GetItemDouble(r, "budget"));
				Assert.Equal(new[] { "1,000 원", "1,000 원" }, new[] { "labelTotalIncome", "labelTotalOutput" }.Select(l => Ui.Get<Label>(f, l).Text));
				Ui.Get<CheckBox>(f, "checkBoxShowBudgetProof").Checked = false;
				// The proof box is unchecked again before typing, and the income total label
				// follows the edit at once.
				Ui.Type(income, Row(income, "111"), "budget", "1200");
				Assert.Equal("1,200 원", Ui.Get<Label>(f, "labelTotalIncome").Text);
				Ui.Click(f, "buttonSave");
			}
			// The stored proof is the builder's full expression text.
			Assert.Equal("예비비 : 200 원 X 2 회 = 400 원", TestDb.Scalar("select budgetProof from budgetOutputTable where budgetYear = 2024 and sCode = '711' and budget = 400"));
			Assert.Equal(1200L, TestDb.Scalar("select budget from budgetIncomeTable where budgetYear = 2024 and sCode = '111'"));
			using (Ui ui = new Ui()) {
				// Reset zeroes both grids and both totals. The copy then fills them from 2020: 711
				// gets 100 with "2020년", and income 111 gets 100.
				Ui.Click(f, "buttonReset");
				Assert.Equal(0, income.GetItemDouble(Row(income, "111"), "budget"));
				Assert.Equal(new[] { "0 원", "0 원" }, new[] { "labelTotalIncome", "labelTotalOutput" }.Select(l => Ui.Get<Label>(f, l).Text));
				Ui.Click(f, "buttonCopyFromYear");
				Ui.Get<ComboBox>(f, "comboBoxYearCopy").SelectedIndex = 2020 - 2005;
				Ui.Click(f, "buttonCopyBudgetFromPrev");
			}
			Assert.Equal(100, output.GetItemDouble(r, "budget"));
			Assert.Equal("2020년", output.GetItemString(r, "budgetproof"));
			Assert.Equal(new[] { "100 원", "100 원" }, new[] { "labelTotalIncome", "labelTotalOutput" }.Select(l => Ui.Get<Label>(f, l).Text));
			Close();
		}

		[Fact]
		public void EasyBudgetIncomeIsExtractedFromTheChildren() {
			Open();
			int year = DateTime.Now.Year;
			TestDb.Exec("insert into childTable (noteid, chName, chBirth, chcaregb, chstatus, chvisible) values (?, '가', ?, '0101', '1', 'Y')", TestDb.Id, (year - 4) + "0315");
			var f = Ui.Menu<FormEasyBudget>(main, "세입/세출 예산서 간단하게 작성하기");
			using (Ui ui = new Ui()) {
				ui.When<FormAutoBudgetIncome>(d => {
					// One child is inserted, so the count box shows 1.
					Assert.Equal("1", Ui.Get<TextBox>(d, "textBoxTotalChild").Text);
					Ui.Type(Dw(d, "dw_title"), 1, "s0201_3", "200000");
					Ui.Type(Dw(d, "dw_income111"), 1, "bdata", "50000");
					Ui.Get<CheckBox>(d, "checkBoxAutoBudget").Checked = true;
					Ui.Click(d, "buttonApply");
				});
				Ui.Click(f, "buttonExtractBudget");
			}
			// 2,400,000 is 12 × 200000, from the s0201_3 rate for the single child. The row is
			// stored directly for the current year.
			Assert.Equal(2400000L, TestDb.Scalar("select budget from budgetIncomeTable where sCode = '411' and budgetYear = ?", year));
			var income = Dw(f, "dw_income");
			Assert.Equal(50000, income.GetItemDouble(Row(income, "111"), "budget"));
			Assert.Equal("50,000 원", Ui.Get<Label>(f, "labelTotalIncome").Text);
			// Both buttons open the statement screens as MDI children of main, in this order.
			Ui.Click(f, "buttonGoToBudgetIncome");
			Ui.Click(f, "buttonGoToBudgetOutput");
			Assert.Equal(new[] { "세입 예산서", "세출 예산서" }, main.MdiChildren.Where(c => c is FormBudgetInput || c is FormBudgetOutput).Select(c => c.Text));
			Close();
		}

		/// <summary>
		/// md is "MMDD", split into month and day. Each note is a year-2024 expense (dataType '2')
		/// on reserve code 711.
		/// </summary>
		static void Note(string md, int money, string memo) {
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, dataType, noteid) values ('2024', ?, ?, ?, '711', ?, '2', ?)",
				md.Substring(0, 2), md.Substring(2, 2), memo, money, TestDb.Id);
		}

		[Fact]
		public void ReserveListRunsTheBalanceAndKeepsReasonsForDeletesAndCorrections() {
			Open();
			Budget("budgetOutputTable", 2024, "711", 100000);
			Note("0305", 30000, "비상 수리");
			Note("0410", 20000, "행사");
			Note("0501", 10000, "교구");
			var f = Ui.Menu<FormReadyBudgetList>(main, "예비비사용조서");
			// This screen's year list starts one year later, so 2024 gives index 18.
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2006;
			var dw = Dw(f);
			// The running balance is 100000 − 30000 = 70000, then − 20000 = 50000, then − 10000 =
			// 40000.
			Assert.Equal(new[] { 70000.0, 50000, 40000 }, new[] { 1, 2, 3 }.Select(r => dw.GetItemDouble(r, "remain")));
			using (Ui ui = new Ui()) {
				// The reason dialog answers the delete of row 2. Its 20000 then leaves the
				// balance, giving 70000, 70000, 60000.
				ui.When<FormStatusText>(d => { Ui.Get<TextBox>(d, "textBoxReason").Text = "중복"; Ui.Click(d, "buttonOK"); });
				Ui.ClickCell(dw, 2, "usetext");
				Ui.Click(f, "buttonDelete");
				Assert.Equal(new[] { 70000.0, 70000, 60000 }, new[] { 1, 2, 3 }.Select(r => dw.GetItemDouble(r, "remain")));
				// A handler is registered before each edit that asks for a reason or a code. The
				// reason here goes with the money change on row 1, and the code tree moves row 3
				// to code 111.
				ui.When<FormStatusText>(d => { Ui.Get<TextBox>(d, "textBoxReason").Text = "영수증 금액"; Ui.Click(d, "buttonOK"); });
				Ui.Type(dw, 1, "usemoney", "25000");
				ui.When<FormCodeTree>(d => { Ui.Get<TextBox>(d, "textBoxSCode").Text = "111"; Ui.Click(d, "buttonOK"); });
				Ui.ClickCell(dw, 3, "scodetext");
				Ui.Click(f, "buttonUpdate");
				ui.When<FormPrint>(p => { Assert.Equal(2, Dw(p).RowCount); p.Close(); });
				Ui.Click(f, "buttonPrint");
				// The last message in the scope is the one from buttonUpdate, after the print.
				Assert.Equal("정정된 내용을 저장하였습니다.", ui.Messages[ui.Messages.Count - 1]);
			}
			string today = DateTime.Now.ToString("yyyy/MM/dd");
			Assert.Equal("D", TestDb.Scalar("select dataStatus from noteData where noteMemo = '행사'"));
			// Deleted rows keep their data, marked 'D', with the date and reason in the status
			// text. Corrected rows are marked 'U'.
			Assert.Equal("[삭제 (" + today + ") : 중복]", TestDb.Scalar("select dataStatusText from noteData where noteMemo = '행사'"));
			Assert.Equal(25000L, TestDb.Scalar("select noteMoney from noteData where noteMemo = '비상 수리' and dataStatus = 'U'"));
			Assert.Equal("[정정 (" + today + ") : 영수증 금액]", TestDb.Scalar("select dataStatusText from noteData where noteMemo = '비상 수리'"));
			Assert.Equal("111", TestDb.Scalar("select sCode from noteData where noteMemo = '교구'"));
			Assert.Equal(2, dw.RowCount);
			Close();
		}

		[Fact]
		public void SettlementReportSavesRemarksPrintsAndSavesToExcel() {
			Open();
			Budget("budgetIncomeTable", 2024, "111", 1000);
			// A minus 'Y' row subtracts, so income for 111 is 300 − 50 = 250. The grid shows it as
			// prevbudget, and increase is 1000 − 250 = 750.
			foreach (object[] n in new[] { new object[] { "N", 300 }, new object[] { "Y", 50 } })
				TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, sCode, noteMoney, minus, dataType, noteid) values ('2024', '03', '05', '111', ?, ?, '1', ?)", n[1], n[0], TestDb.Id);
			var f = Ui.Menu<FormReportBudget>(main, "세입 결산서");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2006;
			Ui.Get<ComboBox>(f, "comboBoxMonthFrom").SelectedIndex = 0;
			Ui.Get<ComboBox>(f, "comboBoxMonthTo").SelectedIndex = 11;
			var dw = Dw(f);
			int r = Row(dw, "111");
			Assert.Equal(new[] { 1000.0, 250, 750 }, new[] { "budget", "prevbudget", "increase" }.Select(c => dw.GetItemDouble(r, c)));
			string path = System.IO.Path.Combine(TestDb.Dir, "report.xls");
			using (Ui ui = new Ui()) {
				Ui.Type(dw, r, "budgetproof", "보육료 감소");
				Ui.Click(f, "buttonSave");
				Ui.Type(dw, r, "budgetproof", "원아 감소");
				Ui.Click(f, "buttonSave");
				Ui.Click(f, "buttonPrint");
				FileAnswer(ui, Ui.Get<SaveFileDialog>(f, "saveFileDialog1"), path);
				Ui.Click(f, "buttonSaveExcel");
			}
			// The remark is saved twice. group_concat returning only the second text shows the
			// second save replaced the first instead of adding a row.
			Assert.Equal("원아 감소", TestDb.Scalar("select group_concat(budgetproof) from reportBudgetMemo where sCode = '111' and budgetType = 'I' and budgetYear = 2024"));
			// The title text contains two spaces after "년".
			Assert.Equal("2024 년  세 입 결 산 서", Dw(f, "dw_print").Describe("t_title.text"));
			Assert.Contains("원아 감소", System.IO.File.ReadAllText(path));
			Close();
		}

		[Fact]
		public void ExpenseSettlementReportSavesRemarks() {
			Open();
			Budget("budgetOutputTable", 2024, "711", 500);
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, sCode, noteMoney, minus, dataType, noteid) values ('2024', '04', '01', '711', 120, 'N', '2', ?)", TestDb.Id);
			var f = Ui.Menu<FormReportBudgetOutput>(main, "세출 결산서");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2006;
			var dw = Dw(f);
			int r = Row(dw, "711");
			// The budget is 500 in both budget columns, and the 120 spent shows as increase.
			Assert.Equal(new[] { 500.0, 500, 120 }, new[] { "budget", "prevbudget", "increase" }.Select(c => dw.GetItemDouble(r, c)));
			Ui.Type(dw, r, "budgetproof", "예비비 사용");
			using (Ui ui = new Ui()) Ui.Click(f, "buttonSave");
			Assert.Equal("예비비 사용", TestDb.Scalar("select budgetproof from reportBudgetMemo where sCode = '711' and budgetType = 'O' and budgetYear = 2024"));
			Close();
		}

		[Fact]
		public void SettlementReportsKeepUnsavedRemarksWhenTheirScreensAreActivatedAgain() {
			Open();
			var income = Ui.Menu<FormReportBudget>(main, "세입 결산서");
			Ui.Type(Dw(income), Row(Dw(income), "111"), "budgetproof", "보육료 감소");
			var output = Ui.Menu<FormReportBudgetOutput>(main, "세출 결산서");
			Ui.Type(Dw(output), Row(Dw(output), "711"), "budgetproof", "예비비 사용");
			income.Activate();
			// DoEvents lets each activation run its handlers before the next step. Unsaved remarks
			// on both screens must survive being activated again.
			Application.DoEvents();
			output.Activate();
			Application.DoEvents();
			Assert.Equal("보육료 감소|예비비 사용", Dw(income).GetItemString(Row(Dw(income), "111"), "budgetproof") + "|" + Dw(output).GetItemString(Row(Dw(output), "711"), "budgetproof"));
			Close();
		}

		[Fact]
		public void SettlementReportsKeepTheBaseBudgetOfACodeMissingFromTheLatestSupplementaryStep() {
			Open();
			Budget("budgetIncomeTable", 2024, "111", 1000);
			Budget("budgetOutputTable", 2024, "711", 500);
			// The only supplementary step lists 112 alone, so 111 and 711 must still show their
			// base budgets of 1000 and 500.
			foreach (string table in new[] { "budgetAddIncomeTable", "budgetAddOutputTable" })
				TestDb.Exec("insert into " + table + " (noteid, budgetYear, budgetStep, budgetDate, sCode, budget) values (?, 2024, 1, '20240401', '112', 2000)", TestDb.Id);
			var income = Ui.Menu<FormReportBudget>(main, "세입 결산서");
			Ui.Get<ComboBox>(income, "comboBoxYear").SelectedIndex = 2024 - 2006;
			Assert.Equal(1000, Dw(income).GetItemDouble(Row(Dw(income), "111"), "budget"));
			var output = Ui.Menu<FormReportBudgetOutput>(main, "세출 결산서");
			Ui.Get<ComboBox>(output, "comboBoxYear").SelectedIndex = 2024 - 2006;
			Assert.Equal(500, Dw(output).GetItemDouble(Row(Dw(output), "711"), "prevbudget"));
			Close();
		}

		[Fact]
		public void RequiredSpendingStatusShowsTheFiveRowsAndPrints() {
			Open();
			foreach (object[] n in new[] { new object[] { "111", "N", 5000, "1" }, new object[] { "111", "Y", 1000, "1" }, new object[] { "214", "N", 3000, "2" } })
				TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, sCode, minus, noteMoney, dataType, noteid) values ('2024', '03', '05', ?, ?, ?, ?, ?)", n[0], n[1], n[2], n[3], TestDb.Id);
			// Two active children make the child count 2.
			TestDb.Exec("insert into childTable (noteid, chName, chstatus, chvisible) values (?, '가', '1', 'Y'), (?, '나', '1', 'Y')", TestDb.Id, TestDb.Id);
			var f = Ui.Menu<FormIncomeOutputStas>(main, "필수 소진 계정의 세입 대비 대출 현황");
			Assert.Equal("2", Ui.Get<TextBox>(f, "textBoxChildCount").Text);
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 0;
			Ui.Get<ComboBox>(f, "comboBoxMonthTo").SelectedIndex = 2;
			Ui.Get<TextBox>(f, "textBoxFoodMoney").Text = "1,000";
			Ui.Get<TextBox>(f, "textBoxFoodDay").Text = "20";
			Ui.Click(f, "buttonReload");
			var dw = Dw(f);
			Assert.Equal(5, dw.RowCount);
			// Row 1 shows income of 5000 − 1000 = 4000, after the minus row, against the 3000
			// spent under code 214.
			Assert.Equal(new object[] { "기타필요경비", 4000.0, 3000.0 }, new object[] { dw.GetItemString(1, "scodetext"), dw.GetItemDouble(1, "income"), dw.GetItemDouble(1, "output") });
			// Food income is children × daily cost × days × months: 2 × 1000 × 20 × 3 months
			// (January to March, indexes 0 to 2) = 120000.
			Assert.Equal(2 * 1000 * 20 * 3, dw.GetItemDouble(3, "income"));
			Ui.Click(f, "buttonPrint");
			Assert.Equal("2024 년 1 월 ~ 3 월", dw.Describe("t_month.text"));
			Close();
		}
	}
}
