/*
 * Drives the cash book screens end to end through the Ui helpers against the test database, one
 * xUnit test per behaviour. Each test calls Open to log in and show FormCashManager on March 2024.
 * It then seeds rows with Note, Codes, Child or TestDb.Exec, and presses buttons or calls
 * handlers. It checks the message texts a Ui instance collected, the DataWindow cells, and the
 * stored rows read back through Db. Open and Close share the static main field, so Close only
 * works after an Open in the same test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	/// <summary>The cash book part: FormCashManager and its entry, code and ledger screens.</summary>
	public class CashTests {
		/// <summary>
		/// Main window made by the last Open; Close and every Ui.Menu call use it, so it is valid
		/// only between Open and Close.
		/// </summary>
		static FormZalveNixMain main;

		/// <summary>Logs in, opens the cash book from the menu and shows March 2024.</summary>
		static FormCashManager Open(bool ab_register = true) {
			TestDb.Login();
			// Set before Ui.Main, so the windows open under the chosen version; the Demo value is
			// what makes TrialVersionCannotSave and the false case of the Excel import get the
			// trial message instead of saving.
			FormZalveNixMain.is_versionType = ab_register ? "Register" : "Demo";
			main = Ui.Main();
			FormCashManager f = Ui.Menu<FormCashManager>(main, "현금 출납부");
			// Index 2024 - 2005 = 19; together with month index 3 these are the positions this
			// helper uses for March 2024.
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 3;
			return f;
		}

		/// <summary>
		/// Resets is_versionType to "Demo" after closing, so a test that never passes a version
		/// flag still starts from the same value the last Close left.
		/// </summary>
		static void Close() {
			main.Close();
			FormZalveNixMain.is_versionType = "Demo";
		}

		/// <summary>
		/// ymd must be at least eight characters, read as yyyyMMdd: "20240302" becomes year "2024",
		/// month "03", day "02". Tests pass type "1" for income and "2" for expense, as the
		/// balances in the first test show. sCode defaults to "111", minus to "N" and noteType to
		/// 1.
		/// </summary>
		static void Note(string ymd, string type, int money, string memo, string scode = "111", string minus = "N", int noteType = 1) {
			// proofno is always '1'; noteOrder is count(*) * 10 + 10, so the first row gets 10 and
			// the second 20, which keeps same-day rows in insertion order.
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, minus, dataType, noteid, proofno, noteOrder, noteType)"
				+ " values (?, ?, ?, ?, ?, ?, ?, ?, ?, '1', (select count(*) * 10 + 10 from noteData), ?)",
				ymd.Substring(0, 4), ymd.Substring(4, 2), ymd.Substring(6, 2), memo, scode, money, minus, type, TestDb.Id, noteType);
		}

		/// <summary>
		/// dw_list is the grid every list assertion reads; on FormCashManager its row 1 is the
		/// carried-over balance row.
		/// </summary>
		static DataWindowControl List(Form f) { return Ui.Get<DataWindowControl>(f, "dw_list"); }

		/// <summary>Clicks a ledger's account box and picks the account in the code tree.</summary>
		static void PickAccount(Form l, string scode) {
			using (Ui ui = new Ui()) {
				ui.When<FormCodeTree>(d => { Ui.Get<TextBox>(d, "textBoxSCode").Text = scode; Ui.Click(d, "buttonOK"); });
				Ui.Call(l, "textBoxTree_MouseUp", l, null);
			}
		}

		/// <summary>
		/// count(*) results come back as long, which is why the count assertions compare with 0L,
		/// 1L or 2L.
		/// </summary>
		static object Db(string sql, params object[] args) { return TestDb.Scalar(sql, args); }

		[Fact]
		public void MonthListStartsWithTheCarriedOverBalance() {
			var f = Open();
			Note("20231220", "1", 100000, "전년 수입");
			Note("20240210", "2", 30000, "2월 지출", "211");
			Note("20240302", "1", 5000, "3월 수입");
			Note("20240305", "2", 1000, "3월 지출", "211");
			f.readDw();
			var dw = List(f);
			Assert.True(dw.Visible);
			Assert.Equal(3, dw.RowCount);
			Assert.Equal("지난달 이월 잔액", dw.GetItemString(1, "noteMemo"));
			Assert.Equal(70000, dw.GetItemDouble(1, "remain"));
			Assert.Equal(75000, dw.GetItemDouble(2, "remain"));
			Assert.Equal(74000, dw.GetItemDouble(3, "remain"));
			// Grid indexes are zero-based, so Grid["remain", 2] is DataWindow row 3, the 74000
			// line.
			Assert.Equal("74000", dw.Grid["remain", 2].FormattedValue);
			Ui.Get<ComboBox>(f, "comboBoxDataType").SelectedIndex = 2;	// 지출 only: a one-sided balance is not shown
			// After the expense filter, DataWindow row 2 and Grid row 1 are the same line; its
			// remain cell formats as empty.
			Assert.Equal("3월 지출|", dw.GetItemString(2, "notememo") + "|" + dw.Grid["remain", 1].FormattedValue);
			Close();
		}

		[Fact]
		public void LineTypedInWithTheNewLineButtonIsSavedWithAProofNumber() {
			var f = Open();
			Codes();
			Note("20240302", "1", 5000, "3월 수입");
			f.readDw();
			var dw = List(f);
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonAddNewLine");
				int row = dw.RowCount;
				Assert.Equal("I", dw.GetItemString(row, "row_status"));
				Ui.Type(dw, row, "noteday", "15");
				Ui.Type(dw, row, "notememo", "교재 구입");
				Ui.ClickCell(dw, 2, "scodetext");	// another line's picker, closed without a choice
				// The handler runs once on the dialog opened for the new row: "999" matches
				// nothing and raises the first message, then "211" is accepted.
				ui.When<FormCodeTree>(t => {
					foreach (string ls_code in new[] { "999", "211" }) { Ui.Get<TextBox>(t, "textBoxSCode").Text = ls_code; Ui.Click(t, "buttonOK"); }
				});
				Ui.ClickCell(dw, row, "scodetext");
				Ui.Type(dw, row, "output", "20000");
				Ui.Click(f, "buttonUpdate");
				// The whole message list is compared in order: the not-found box for 999, then the
				// save confirmation; no other box may appear.
				Assert.Equal(new[] { "[999] 으로 검색된 계정 코드 또는 계정 명칭이 없습니다.\r\n\r\n확인 후 다시 입력 또는 아래의 목록에서 선택해주십시오.", "정정된 내용을 저장하였습니다." }, ui.Messages);
			}
			// Typing into the output column stores dataType 2, and the day "15" joins the March
			// 2024 year and month to give 20240315.
			Assert.Equal("20240315|211|20000|2|1", Db("select noteDateYear || noteDateMonth || noteDateDay || '|' || sCode || '|' || noteMoney || '|' || dataType || '|' || proofno from noteData where noteMemo = '교재 구입'"));
			Assert.Equal("교재 구입|교재교구비|1|-15000", dw.GetItemString(3, "notememo") + "|" + dw.GetItemString(3, "scodetext") + "|" + dw.GetItemString(3, "proofno") + "|" + dw.GetItemDouble(3, "remain"));
			Close();
		}

		[Fact]
		public void NewLineAfterAProofNumberTypedAsTextIsNumberedAndSaved() {
			var f = Open();
			Codes();
			Note("20240302", "2", 5000, "3월 지출", "211");
			TestDb.Exec("update noteData set proofno = '가'");
			f.readDw();
			var dw = List(f);
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonAddNewLine");
				int row = dw.RowCount;
				Assert.Equal("1", dw.GetItemString(row, "proofno"));
				Ui.Type(dw, row, "noteday", "15");
				Ui.Type(dw, row, "notememo", "교재 구입");
				ui.When<FormCodeTree>(t => { Ui.Get<TextBox>(t, "textBoxSCode").Text = "211"; Ui.Click(t, "buttonOK"); });
				Ui.ClickCell(dw, row, "scodetext");
				Ui.Type(dw, row, "output", "20000");
				Ui.Click(f, "buttonUpdate");
				Assert.Contains("정정된 내용을 저장하였습니다.", ui.Messages);
			}
			Assert.Equal("1", Db("select proofno from noteData where noteMemo = '교재 구입'"));
			Close();
		}

		[Fact]
		public void EditedRowIsSaved() {
			var f = Open();
			Note("20240302", "2", 5000, "3월 지출", "211");
			f.readDw();
			Ui.Type(List(f), 2, "output", "7000");
			using (Ui ui = new Ui()) Ui.Click(f, "buttonUpdate");
			Assert.Equal(7000L, Db("select noteMoney from noteData"));
			Close();
		}

		[Fact]
		public void DeletingAPayRowDeletesItsPayAndCallsTheMainWindowBack() {
			var f = Open();
			Note("20240302", "2", 5000, "3월 급여", "211", "N", 20);
			Note("20240303", "1", 9000, "3월 보육료", "111");
			long ll_pay = (long)Db("select noteNo from noteData where noteType = 20");
			long ll_charge = (long)Db("select noteNo from noteData where sCode = '111'");
			TestDb.Exec("insert into payTable (noteid, cashTableNoteNo) values (?, ?)", TestDb.Id, ll_pay);
			TestDb.Exec("insert into chargeTable (noteid, cashTableNoteNo2) values (?, ?)", TestDb.Id, ll_charge);
			f.readDw();
			Ui.ClickCell(List(f), 2, "chk");
			Ui.ClickCell(List(f), 3, "chk");
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonDelete");
				// The confirmation box comes first and the done box second; no third box may
				// appear.
				Assert.Equal(new[] { "정말 삭제하시겠습니까 ?", "삭제하였습니다." }, ui.Messages);
			}
			Assert.Equal(0L, Db("select count(*) from noteData"));
			Assert.Equal(0L, Db("select count(*) from payTable"));
			Assert.Equal(0L, Db("select count(*) from chargeTable"));
			Assert.Equal(1, List(f).RowCount);
			Close();
		}

		[Fact]
		public void DeletingAFeeIncomeRowDeletesChargesLinkedThroughEitherColumn() {
			var f = Open();
			Note("20240303", "1", 9000, "3월 보육료", "111");
			long ll_charge = (long)Db("select noteNo from noteData");
			TestDb.Exec("insert into chargeTable (noteid, cashTableNoteNo) values (?, ?)", TestDb.Id, ll_charge);	// as 보육료 작성 links it
			f.readDw();
			Ui.ClickCell(List(f), 2, "chk");
			using (Ui ui = new Ui()) Ui.Click(f, "buttonDelete");
			Assert.Equal(0L, Db("select count(*) from chargeTable"));
			Close();
		}

		[Fact]
		public void CopyingACheckedRowInsertsItAgain() {
			var f = Open();
			Note("20240302", "2", 5000, "3월 지출", "211");
			f.readDw();
			Ui.ClickCell(List(f), 2, "chk");
			using (Ui ui = new Ui()) Ui.Click(f, "buttonCopy");
			// the copy is dated today, for the user to re-date and save
			Assert.Equal(1L, Db("select count(*) from noteData where noteMemo = '3월 지출' and noteDateYear || noteDateMonth || noteDateDay = ?", System.DateTime.Today.ToString("yyyyMMdd")));
			Assert.Equal(2L, Db("select count(*) from noteData where noteMemo = '3월 지출'"));
			Close();
		}

		[Fact]
		public void CopyingLeavesACheckedNewLineOutAndNumbersTheCopyInItsYear() {
			var f = Open();
			Note("20240302", "2", 5000, "3월 지출", "211");
			f.readDw();
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonAddNewLine");
				Ui.ClickCell(List(f), 2, "chk");
				Ui.ClickCell(List(f), 3, "chk");
				Ui.Click(f, "buttonCopy");
			}
			Assert.Equal("20240302|1," + DateTime.Today.ToString("yyyyMMdd") + "|1", Db("select group_concat(d, ',') from (select noteDateYear || noteDateMonth || noteDateDay || '|' || proofno d from noteData order by noteNo)"));
			Close();
		}

		[Fact]
		public void CopyingAfterSelectAllInJanuaryLeavesTheCarryOverRowAndOtherEntriesAlone() {
			var f = Open();
			Note("20231220", "1", 100000, "전년 수입");
			Note("20240105", "2", 5000, "1월 지출", "211");
			Note("20240310", "2", 7000, "3월 지출", "211");
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 1;	// 1월: row 1 is 전년도 이월금, ticked by select-all
			using (Ui ui = new Ui()) {
				// Select-all ticks every row, including the carry row of 전년도 이월금.
				Ui.Click(f, "labelSelectAll");
				Ui.Click(f, "buttonCopy");
			}
			// Exactly one copy is made, of 1월 지출, dated today. The 2023 note and the March note
			// are neither copied nor changed.
			Assert.Equal("20231220,20240105,20240310," + DateTime.Today.ToString("yyyyMMdd"), Db("select group_concat(d, ',') from (select noteDateYear || noteDateMonth || noteDateDay d from noteData order by noteNo)"));
			Close();
		}

		[Fact]
		public void CheckedRowMovesUpAndDownWithinItsDay() {
			var f = Open();
			Note("20240302", "2", 1000, "첫째", "211");
			Note("20240302", "2", 2000, "둘째", "211");
			f.readDw();
			Ui.ClickCell(List(f), 3, "chk");
			using (Ui ui = new Ui()) Ui.Click(f, "labelMoveUp");
			Assert.Equal("둘째", Db("select noteMemo from noteData order by noteOrder limit 1"));
			// The tick follows the moved row to row 2, which is why labelMoveDown below needs no
			// new click.
			Assert.Equal("둘째|Y", List(f).GetItemString(2, "notememo") + "|" + List(f).GetItemString(2, "chk"));
			using (Ui ui = new Ui()) Ui.Click(f, "labelMoveDown");	// the moved row is still ticked
			Assert.Equal("첫째", Db("select noteMemo from noteData order by noteOrder limit 1"));
			Close();
		}

		[Fact]
		public void ProofNumbersAreRenumberedInDateOrder() {
			var f = Open();
			Note("20240305", "2", 1000, "나중", "211");
			Note("20240302", "2", 2000, "먼저", "211");
			TestDb.Exec("update noteData set proofno = '9'");
			using (Ui ui = new Ui()) {
				ui.When<FormDateFromTo>(d => {
					Ui.Get<DateTimePicker>(d, "dateTimePickerFrom").Value = new DateTime(2024, 3, 1);
					Ui.Get<DateTimePicker>(d, "dateTimePickerTo").Value = new DateTime(2024, 3, 31);
					Ui.Click(d, "buttonOK");
				});
				Ui.Click(f, "labelMakeProofNo");
				Assert.Contains("증빙서 번호를 재정렬하였습니다.", ui.Messages);
			}
			Assert.Equal("1", Db("select proofno from noteData where noteMemo = '먼저'"));
			Assert.Equal("2", Db("select proofno from noteData where noteMemo = '나중'"));
			Close();
		}

		[Fact]
		public void SpacingRewritesLongMemos() {
			var f = Open();
			Note("20240302", "2", 1000, "교재구입,교구구입/간식비(3월)", "211");
			f.readDw();
			Ui.Click(f, "button4");
			Assert.Equal("교재구입, 교구구입/ 간식비(3월)", Db("select noteMemo from noteData"));
			Close();
		}

		[Fact]
		public void TwoMonthsSavedToExcelInARowHoldOnlyTheirOwnRows() {
			var f = Open();
			Note("20240210", "2", 3000, "2월 교재", "211");
			Note("20240302", "2", 1000, "3월 교재", "211");
			string[] la_text = new string[2];
			for (int i = 0; i < 2; i++) {
				Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 2 + i;
				string ls_file = System.IO.Path.Combine(TestDb.Dir, "cash" + i + ".xls");
				Ui.Get<SaveFileDialog>(f, "saveFileDialog1").FileName = ls_file;
				using (Ui ui = new Ui()) {
					ui.When<Form>(fd => fd.AcceptButton.PerformClick());	// the file dialog, opened on the file
					Ui.Click(f, "labelExcel");
				}
				la_text[i] = System.IO.File.ReadAllText(ls_file, System.Text.Encoding.Default);
			}
			Assert.Contains("2월 교재", la_text[0]);
			// The second file must hold exactly one 일자/적요 header line and no February rows, so
			// nothing from the first save carries into it.
			Assert.Single(la_text[1].Split('\n'), l => l.StartsWith("일자\t적요"));
			Assert.Contains("3월 교재", la_text[1]);
			Assert.DoesNotContain("2월 교재", la_text[1]);
			Close();
		}

		[Fact]
		public void SimpleEntryGuessesTheAccountFromTheMemoAndSaves() {
			var f = Open();
			TestDb.Exec("insert into codeTable (noteid, ACode, c_year, SCode, LCode, MCode, SCodeText, type, LCodeText, MCodeText) values (?, '2111', '2012', '211', '21', '211', '교재교구비', '2', '운영비', '운영비')", TestDb.Id);
			Note("20240302", "2", 5000, "교재 구입", "211");
			f.readDw();
			Ui.Click(f, "buttonAdd");
			var a = (FormAddCash)f.OwnedForms[0];
			Ui.Get<CheckBox>(a, "checkBoxAuto").Checked = true;
			Ui.Get<TextBox>(a, "textBoxNoteMemo").Text = "교재 구";
			Ui.Call(a, "textBoxNoteMemo_KeyUp", a, new KeyEventArgs(Keys.A));
			Assert.Equal("211", Ui.Get<string>(a, "is_sCode"));
			Assert.Equal(1, Ui.Get<ComboBox>(a, "comboBoxType").SelectedIndex);
			Ui.Get<TextBox>(a, "textBoxMoney").Text = "3000";
			using (Ui ui = new Ui()) {
				Ui.Click(a, "buttonAddCash");
			}
			// The save still goes through: a second sCode 211 row exists, and the estimate label
			// shows the over-budget text.
			Assert.Equal("년  예산을 초과하였습니다.", Ui.Get<Label>(a, "labelEstimate").Text);
			Assert.Equal(2L, Db("select count(*) from noteData where sCode = '211'"));
			Close();
		}

		[Fact]
		public void SimpleEntryProofNumberFollowsTheHighestSerial() {
			var f = Open();
			TestDb.Exec("insert into codeTable (noteid, ACode, c_year, SCode, LCode, MCode, SCodeText, type, LCodeText, MCodeText) values (?, '2111', '2012', '211', '21', '211', '교재교구비', '2', '운영비', '운영비')", TestDb.Id);
			string ls_today = DateTime.Today.ToString("yyyyMMdd"), ls_yymm = ls_today.Substring(2, 4);
			foreach (string ls_proof in new[] { ls_yymm + "-12", ls_yymm + "-9" })
				TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, minus, dataType, noteid, proofno, noteOrder, noteType) values (?, ?, ?, '교재 구입', '211', 1000, 'N', '2', ?, ?, 10, 1)",
					ls_today.Substring(0, 4), ls_today.Substring(4, 2), ls_today.Substring(6, 2), TestDb.Id, ls_proof);
			var a = AddCash(f);
			Ui.Get<CheckBox>(a, "checkBoxAuto").Checked = true;
			Ui.Get<TextBox>(a, "textBoxNoteMemo").Text = "교재 구";
			Ui.Call(a, "textBoxNoteMemo_KeyUp", a, new KeyEventArgs(Keys.A));
			Ui.Get<TextBox>(a, "textBoxMoney").Text = "3000";
			using (Ui ui = new Ui()) Ui.Click(a, "buttonAddCash");
			Assert.Equal(ls_yymm + "-13", Db("select proofno from noteData where noteMoney = 3000"));
			Close();
		}

		/// <summary>
		/// The class is inserted only if no class with that name exists, always with classCode "1",
		/// and each child is put in classNo '1'. For "190305", chBirth is "20190305" and chjumin is
		/// "190305-3000000".
		/// </summary>
		static void Child(string as_class, string as_name, string as_jumin6) {
			TestDb.Exec("insert into classTable (noteid, classCode, className) select ?, ?, ? where not exists (select 1 from classTable where className = ?)", TestDb.Id, "1", as_class, as_class);
			TestDb.Exec("insert into childTable (noteid, chstatus, classNo, chName, chvisible, chBirth, chjumin) values (?, '1', '1', ?, 'Y', ?, ?)", TestDb.Id, as_name, "20" + as_jumin6, as_jumin6 + "-3000000");
		}

		/// <summary>A .xls of the 보육통합 download: a header row, a second header row, then the data rows.</summary>
		static string Xls(params string[][] rows) {
			var lwb = new NPOI.HSSF.UserModel.HSSFWorkbook();
			var lsh = lwb.CreateSheet("Sheet1");
			for (int r = 0; r < rows.Length; r++) {
				var lrow = lsh.CreateRow(r);
				for (int c = 0; c < rows[r].Length; c++) lrow.CreateCell(c).SetCellValue(rows[r][c]);
			}
			string ls_file = System.IO.Path.Combine(TestDb.Dir, "import.xls");
			using (var lfs = System.IO.File.Create(ls_file)) lwb.Write(lfs);
			return ls_file;
		}

		/// <summary>Opens the import dialog with the cash book's button, reads the file and saves.</summary>
		static Ui Import<T>(FormCashManager f, string as_button, string as_file) where T : Form {
			Ui ui = new Ui();
			ui.When<T>(d => {
				Ui.Get<OpenFileDialog>(d, "openFileDialog1").FileName = as_file;
				ui.When<Form>(fd => fd.AcceptButton.PerformClick());	// the file dialog, opened on the file
				Ui.Click(d, "buttonReadExcel");
				Ui.Click(d, "buttonAddCash");
				d.Close();
			});
			Ui.Click(f, as_button);
			ui.Dispose();
			// The disposed Ui is returned only so the caller can read the Messages it collected
			// during the import.
			return ui;
		}

		/// <summary>김하나 and 이두리 in 햇님반, and a subsidy sheet of 19 columns under two header rows.</summary>
		static string SubsidyFile(params string[][] rows) {
			Child("햇님반", "김하나", "190305");
			Child("햇님반", "이두리", "190607");
			string[] la_head = new string[19];
			for (int i = 0; i < 19; i++) la_head[i] = "c" + i;
			return Xls(new[] { la_head, la_head }.Concat(rows).ToArray());
		}

		[Fact]
		public void SubsidyFileIsImportedIntoTheCashBookAndCharges() {
			var f = Open();
			string ls_file = SubsidyFile(
				new[] { "1", "", "햇님반", "김하나", "190305", "", "2024.03", "2024.03.05", "2024.03.10", "", "", "", "300,000", "10,000", "50,000", "0", "", "", "1,000" },
				new[] { "2", "", "햇님반", "이두리", "190607", "", "2024.03", "2024.03.05", "2024.03.10", "", "", "", "280,000", "0", "0", "0", "", "", "1,000" },
				new[] { "합계", "", "", "", "", "", "", "", "", "", "", "", "590,000", "10,000", "50,000", "0", "", "", "2,000" });
			var ui = Import<FormAddCashAuto>(f, "buttonAutoChargeSave", ls_file);
			Assert.Contains(ui.Messages, m => m.StartsWith("저장하였습니다."));
			// All children go into one income note on the 10th under sCode 411, so one note
			// carries the 590,000.
			Assert.Equal(590000L, Db("select noteMoney from noteData where noteMemo = '보육료 보조금(이두리 외 1 명)' and noteDateDay = '10' and sCode = '411'"));
			// The fee is stored as a single 2,000 note with minus = 'Y'.
			Assert.Equal(2000L, Db("select noteMoney from noteData where noteMemo = '바우처 수수료(이두리 외 1 명)' and minus = 'Y'"));
			// 김하나's 50,000 from column 14 becomes a March charge row linked through
			// cashTableNoteNo to a 보육료 납부 note dated the 5th.
			Assert.Equal(50000L, Db("select chargeMoney from chargeTable c join noteData n on n.noteNo = c.cashTableNoteNo and n.noteMemo = '보육료 납부' and n.noteDateDay = '05'"
				+ " where c.childNo = (select childNo from childTable where chName = '김하나') and c.chargeDateMonth = '03'"));
			// Four rows: the carry row plus the 보조금, 수수료 and 보육료 납부 notes.
			Assert.Equal(4, List(f).RowCount);
			Close();
		}

		/// <summary>A fee record, or the ledger row before it, that the database refuses: its error is shown, and no success after it.</summary>
		[Fact]
		public void SubsidyFileWhoseRecordFailsIsNotReportedSaved() {
			var f = Open();
			string ls_file = SubsidyFile(
				new[] { "1", "", "햇님반", "김하나", "190305", "", "2024.03", "2024.03.05", "2024.03.10", "", "", "", "300,000", "0", "50,000", "0", "", "", "0" });
			foreach (string ls_table in new[] { "chargeTable", "noteData" }) {
				// The SQLite trigger makes every insert into that table fail with 'refused'; it is
				// dropped right after the import so the next pass and later checks can write
				// again.
				TestDb.Exec("create trigger refuse before insert on " + ls_table + " begin select raise(fail, 'refused'); end");
				var ui = Import<FormAddCashAuto>(f, "buttonAutoChargeSave", ls_file);
				TestDb.Exec("drop trigger refuse");
				Assert.Contains(ui.Messages, m => m.Contains("refused"));
				Assert.DoesNotContain(ui.Messages, m => m.StartsWith("저장하였습니다."));
			}
			// After both refused imports, no charge row is left.
			Assert.Equal(0L, Db("select count(*) from chargeTable"));
			Close();
		}

		[Fact]
		public void SubsidyFileWithoutCommissionIsSavedOnceAfterTheChildIsPicked() {
			var f = Open();
			string ls_file = SubsidyFile(
				new[] { "1", "", "햇님반", "김하나", "190306", "", "2024.03", "2024.03.05", "2024.03.10", "", "", "", "300,000", "0", "50,000", "0", "", "", "0" },
				new[] { "2", "", "햇님반", "이두리", "190607", "", "2024.03", "2024.03.05", "2024.03.10", "", "", "", "280,000", "0", "30,000", "0", "", "", "0" });
			using (Ui ui = new Ui()) {
				ui.When<FormAddCashAuto>(d => {
					Ui.Get<OpenFileDialog>(d, "openFileDialog1").FileName = ls_file;
					ui.When<Form>(fd => fd.AcceptButton.PerformClick());
					Ui.Click(d, "buttonReadExcel");
					Ui.Click(d, "buttonAddCash");	// refused: 김하나's birth date differs, so the child is picked by name
					var dw = Ui.Get<DataWindowControl>(d, "dw_chargeNote");
					// The unmatched row is whichever of rows 1 and 2 still has a null chname.
					Ui.Type(dw, dw.GetItemString(1, "chname") == null ? 1 : 2, "chname", "김하나");
					Ui.Click(d, "buttonAddCash");
					d.Close();
				});
				Ui.Click(f, "buttonAutoChargeSave");
				Assert.Contains(ui.Messages, m => m.StartsWith("저장하였습니다."));
			}
			// Exactly one subsidy note exists, for 300,000 + 280,000 = 580,000, so the refused
			// first attempt stored none.
			Assert.Equal("보육료 보조금(이두리 외 1 명):580000", Db("select group_concat(noteMemo || ':' || noteMoney, '|') from noteData where noteMemo like '보육료 보조금%'"));
			// Both children's fees (50,000 and 30,000) share a single 보육료 납부 note.
			Assert.Equal(1L, Db("select count(*) from noteData where noteMemo = '보육료 납부'"));
			Close();
		}

		[Fact]
		public void NeedsFileIsImportedIntoTheCashBookAndCharges() {
			var f = Open();
			Child("햇님반", "김하나", "190305");
			string[] la_head = new string[16];
			for (int i = 0; i < 16; i++) la_head[i] = "c" + i;
			string ls_file = Xls(la_head, la_head,
				new[] { "1", "", "햇님반", "김하나", "", "", "", "", "100,000", "20,000", "0", "", "", "", "2024.03.07", "정상" },
				new[] { "2", "", "햇님반", "김하나", "", "", "", "", "5,000", "0", "0", "", "", "", "2024.03.08", "결제취소" });
			var ui = Import<FormAddCashAutoSB>(f, "button3", ls_file);
			Assert.Contains(ui.Messages, m => m.StartsWith("저장하였습니다."));
			Assert.Equal(2L, Db("select count(*) from noteData where noteDateDay = '07'"));
			Assert.Equal(20000L, Db("select noteMoney from noteData where noteMemo = '현장 학습비'"));
			Assert.Equal(2L, Db("select count(*) from chargeTable where cashTableNoteNo2 in (select noteNo from noteData)"));
			Assert.Equal(0L, Db("select count(*) from noteData where noteDateDay = '08'"));
			Close();
		}

		/// <summary>The 2012 expense codes 운영비 (100) > 일반운영비 (110) > 교재교구비 (211), as the code screens keep them.</summary>
		static void Codes() {
			// Each array holds ACode, (unused), LCodeText, MCode, MCodeText, SCode and SCodeText,
			// in the order of the insert's parameters after LCode.
			foreach (string[] c in new[] { new[] { "2100", "", "운영비", "", "", "", "" }, new[] { "2100110", "", "", "110", "일반운영비", "", "" },
					new[] { "2100110211", "", "", "110", "", "211", "교재교구비" } })
				TestDb.Exec("insert into codeTable (noteid, type, c_year, ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText) values (?, '2', '2012', ?, '100', ?, ?, ?, ?, ?)",
					TestDb.Id, c[0], c[2], c[3], c[4], c[5], c[6]);
		}

		/// <summary>
		/// OwnedForms[0] is the FormAddCash that buttonAdd opens, as long as the cash book owns no
		/// other form at that moment.
		/// </summary>
		static FormAddCash AddCash(FormCashManager f) {
			Ui.Click(f, "buttonAdd");
			return (FormAddCash)f.OwnedForms[0];
		}

		[Fact]
		public void ExpenseVoucherIsWrittenIntoTheCashBook() {
			var f = Open();
			Codes();
			var a = AddCash(f);
			using (Ui ui = new Ui()) {
				ui.When<FormInputByOutput>(d => {
					var dw = Ui.Get<DataWindowControl>(d, "dw_list");
					ui.When<FormCodeTree>(t => { Ui.Get<TextBox>(t, "textBoxSCode").Text = "211"; Ui.Click(t, "buttonOK"); });
					Ui.ClickCell(dw, 1, "scodetext");
					Assert.Equal("교재교구비", dw.GetItemString(1, "scodetext"));
					Ui.Type(dw, 1, "notememo", "교구 구입");
					Ui.Type(dw, 1, "notemoney", "12000");
					Ui.Type(dw, 1, "year5", "20240312");
					Ui.Click(d, "buttonSave");
					d.Close();
				});
				Ui.Click(a, "buttonWriteInType");
				Assert.Contains("저장하였습니다.", ui.Messages);
			}
			// The saved note has noteType 21, and its printDate holds the text 지출 결의서 rather than
			// a date.
			Assert.Equal("20240312|211|12000|2|21|지출 결의서", Db("select noteDateYear || noteDateMonth || noteDateDay || '|' || sCode || '|' || noteMoney || '|' || dataType || '|' || noteType || '|' || printDate from noteData"));
			// The cash book list shows the voucher at row 2 without a readDw call in the test.
			Assert.Equal("교구 구입", List(f).GetItemString(2, "notememo"));
			Close();
		}

		[Fact]
		public void AccountTreePicksTheSimpleEntrysAccount() {
			var f = Open();
			Codes();
			var a = AddCash(f);
			Ui.Get<ComboBox>(a, "comboBoxType").SelectedIndex = 1;
			using (Ui ui = new Ui()) {
				ui.When<FormCodeTree2>(t => {
					var dw = Ui.Get<DataWindowControl>(t, "dw_list");
					Assert.Equal(3, dw.RowCount);
					Ui.ClickCell(dw, 3, "scodetext");
				});
				Ui.Call(a, "textBoxSCodeText_MouseUp", a, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			}
			Assert.Equal("211", Ui.Get<string>(a, "is_sCode"));
			// The picked account is shown as its full path, with levels joined by " → ".
			Assert.Equal("운영비 → 일반운영비 → 교재교구비", Ui.Get<TextBox>(a, "textBoxSCodeText").Text);
			Close();
		}

		[Fact]
		public void CodesAreListedRenamedDeletedAndAdded() {
			var f = Open();
			Codes();
			TestDb.Exec("insert into codeTable (noteid, type, c_year, ACode, LCode, MCode, SCode, SCodeText) values ('test02', '2', '2012', '2100110211', '100', '110', '211', '교재교구비')");
			var c = Ui.Menu<FormCodeManager>(main, "관항목 코드 관리");
			Ui.Get<ComboBox>(c, "comboBoxType").SelectedIndex = 1;
			var dw = Ui.Get<DataWindowControl>(c, "dw_list");
			Assert.Equal(3, dw.RowCount);
			Ui.Type(dw, 3, "scodetext", "교재비");
			using (Ui ui = new Ui()) Ui.Click(c, "buttonUpdate");
			// The rename is checked both in the table, filtered to TestDb.Id, and in the reloaded
			// grid row.
			Assert.Equal("교재비", Db("select SCodeText from codeTable where ACode = '2100110211' and noteid = ?", TestDb.Id));
			Assert.Equal("교재비", dw.GetItemString(3, "scodetext"));
			Ui.ClickCell(dw, 3, "scodetext");
			using (Ui ui = new Ui()) Ui.Click(c, "buttonModify");
			// The test02 row is untouched, with its own text, after the delete.
			Assert.Equal("test02:교재교구비", Db("select group_concat(noteid || ':' || SCodeText) from codeTable where ACode = '2100110211'"));
			Assert.Equal(2, dw.RowCount);
			Ui.Click(c, "buttonAdd");
			var add = (FormAddCode)c.OwnedForms[0];
			Ui.Get<ComboBox>(add, "comboBoxType").SelectedIndex = 1;
			Ui.Get<ComboBox>(add, "comboBoxData").SelectedIndex = 2;
			Ui.Get<TextBox>(add, "textBoxLCode").Text = "100";
			Ui.Get<TextBox>(add, "textBoxMCode").Text = "110";
			Ui.Get<TextBox>(add, "textBoxSCode").Text = "212";
			Ui.Get<TextBox>(add, "textBoxSText").Text = "간식비";
			using (Ui ui = new Ui()) {
				Ui.Click(add, "buttonAddCode");
				Assert.Equal(new[] { "저장하였습니다." }, ui.Messages);
			}
			// The new code's ACode is "2100110212", built from L 100, M 110 and S 212; it shows as
			// grid row 3 after the add.
			Assert.Equal("212", Db("select SCode from codeTable where ACode = '2100110212'"));
			Assert.Equal("간식비", dw.GetItemString(3, "scodetext"));
			Ui.ClickCell(dw, 1, "lcodetext");
			using (Ui ui = new Ui()) {
				Ui.Click(c, "buttonModify");
				Ui.ClickCell(dw, 2, "scodetext");
				Ui.Click(c, "buttonModify");
				// Messages[2] is the third box of this block: the confirmation shown for the 212
				// row picked at grid row 2.
				Assert.Equal("[내용없음 → 일반운영비 → 간식비] 코드를 정말로 삭제하시겠습니까 ?", ui.Messages[2]);
			}
			Assert.Equal(0L, Db("select count(*) from codeTable where ACode = '2100110212'"));
			Close();
		}

		[Fact]
		public void TransfersAreAddedEditedAndDeleted() {
			var f = Open();
			Codes();
			TestDb.Exec("insert into codeTable (noteid, type, c_year, ACode, LCode, MCode, SCode, SCodeText) values (?, '2', '2012', '2100110212', '100', '110', '212', '간식비')", TestDb.Id);
			var s = Ui.Menu<FormSCodeChangeList>(main, "과목 전용 조서");
			var dw = Ui.Get<DataWindowControl>(s, "dw_list");
			Ui.Click(s, "buttonAdd");
			using (Ui ui = new Ui()) {
				// Each pass registers a new handler before clicking that side's account cell, so
				// "from" gets 211 and "to" gets 212. C# gives each foreach iteration its own side
				// variable for the lambda.
				foreach (string[] side in new[] { new[] { "from", "211" }, new[] { "to", "212" } }) {
					ui.When<FormCodeTree>(t => { Ui.Get<TextBox>(t, "textBoxSCode").Text = side[1]; Ui.Click(t, "buttonOK"); });
					Ui.ClickCell(dw, 1, side[0] + "scodetext");
				}
				Ui.Type(dw, 1, "fromchange", "5000");
				Ui.Type(dw, 1, "fromreason", "교재 부족");
				Ui.Type(dw, 1, "toreason", "간식 추가");
				Ui.Click(s, "buttonUpdate");
				Assert.Contains("정정된 내용을 저장하였습니다.", ui.Messages);
			}
			// Only fromchange was typed, yet toChange is also 5000: the amount is copied to the
			// other side.
			Assert.Equal("211>212:5000>5000:교재 부족>간식 추가", Db("select fromSCode || '>' || toSCode || ':' || fromChange || '>' || toChange || ':' || fromReason || '>' || toReason from sCodeChangeTable"));
			Assert.Equal(1, dw.RowCount);
			Assert.Equal("간식비", dw.GetItemString(1, "toscodetext"));
			using (Ui ui = new Ui()) {
				// Saving an edited row first asks for a reason through FormStatusText.
				ui.When<FormStatusText>(d => { Ui.Get<TextBox>(d, "textBoxReason").Text = "금액 정정"; Ui.Click(d, "buttonOK"); });
				Ui.Type(dw, 1, "tochange", "7000");
				Ui.Click(s, "buttonUpdate");
			}
			// Typing 7000 into tochange sets both sides to 7000, and the row is marked U with the
			// dated reason text.
			Assert.Equal("7000>7000:U:[정정 (" + DateTime.Now.ToString("yyyy/MM/dd") + ") : 금액 정정]", Db("select fromChange || '>' || toChange || ':' || dataStatus || ':' || dataStatusText from sCodeChangeTable"));
			Ui.ClickCell(dw, 1, "fromreason");
			using (Ui ui = new Ui()) Ui.Click(s, "buttonDelete");
			Assert.Equal(0L, Db("select count(*) from sCodeChangeTable"));
			Close();
		}

		[Theory, InlineData(true), InlineData(false)]
		public void CashRowsAreImportedFromAnExcelSheet(bool ab_register) {
			var f = Open(ab_register);
			// The first row is a header. The dates come in two formats, "2024.03.04" and
			// "2024-03-05". The last row, "3월", is not a date.
			string ls_file = Xls(new[] { "일자", "적요", "목", "수입", "지출" },
				new[] { "2024.03.04", "교재 구입", "211", "", "12,000" },
				new[] { "2024-03-05", "보조금", "111", "300000", "" },
				new[] { "3월", "합계", "", "300000", "12000" });
			using (Ui ui = new Ui()) {
				ui.When<FormNoteDataFromExcel>(d => {
					Ui.Get<OpenFileDialog>(d, "openFileDialog1").FileName = ls_file;
					ui.When<Form>(fd => fd.AcceptButton.PerformClick());
					Ui.Click(d, "buttonReadExcel");
					Assert.Equal("3", Ui.Get<TextBox>(d, "textBoxTotalCount").Text);
					int i = 1;
					// Maps the sheet's columns to date, memo, code, income and expense by picking
					// indexes 1 to 5 in that order.
					foreach (string c in new[] { "comboBoxDate", "comboBoxMemo", "comboBoxSCode", "comboBoxIncome", "comboBoxOutput" }) Ui.Get<ComboBox>(d, c).SelectedIndex = i++;
					Ui.Click(d, "buttonExcel");
					d.Close();
				});
				Ui.Click(f, "labelFromExcel");
				// Registered: the 3월 row is skipped with its own box, and 2 of the 3 rows are
				// saved. Trial: only the restriction box appears.
				Assert.Equal(ab_register ? new[] { "[3] 날짜 입력 형식이 올바르지않아 건너뜁니다.\r\n\r\n20080120 등으로 년월일 형식으로 입력해주십시오.", "엑셀에서 2 건의 자료를 불러와서 현금 출납부에 저장하였습니다." }
					: new[] { FormZalveNixMain.is_ezTitle + " 체험판에서는 현금 출납부 작성은 제한됩니다.\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오." }, ui.Messages);
			}
			// Registered: an expense of 12000 with dataType 2 and an income of 300000 with
			// dataType 1, in sheet order. Trial: nothing is stored, so ifnull turns the null
			// group_concat into "".
			Assert.Equal(ab_register ? "20240304|211|12000|2,20240305|111|300000|1" : "", Db("select ifnull(group_concat(noteDateYear || noteDateMonth || noteDateDay || '|' || sCode || '|' || noteMoney || '|' || dataType), '') from (select * from noteData order by noteNo)"));
			Assert.Equal(ab_register ? 3 : 1, List(f).RowCount);
			Close();
		}

		[Fact]
		public void MiniNoteListsTodaysIncome() {
			Open();
			string ls_today = DateTime.Today.ToString("yyyyMMdd");
			Note(ls_today, "1", 5000, "오늘 수입");
			Note(ls_today, "2", 700, "오늘 지출", "211");
			Note("20240302", "1", 9000, "지난 수입");
			var m = Ui.Menu<FormMiniNote>(main, "MiniNote");
			var dw = Ui.Get<DataWindowControl>(m, "dw_list");
			Assert.Equal(1, dw.RowCount);
			Assert.Equal(DateTime.Today.ToString("MMdd") + "|오늘 수입|5000", dw.GetItemString(1, "notedate") + "|" + dw.GetItemString(1, "notememo") + "|" + dw.GetItemDouble(1, "notemoney"));
			Close();
		}

		[Fact]
		public void VouchersArePrintedGroupedByDayAndAccountOrOneByOne() {
			var f = Open();
			PrintTests.Code("2", "200", "210", "211", "수용비");
			Note("20240302", "2", 1000, "교재\r\n구입", "211");
			Note("20240302", "2", 2500, "교구 구입", "211");
			Note("20240305", "2", 700, "우표", "211");
			// Makes every proof number equal to its row's noteNo.
			TestDb.Exec("update noteData set proofno = noteNo");
			Ui.Get<ComboBox>(f, "comboBoxDataType").SelectedIndex = 2;
			// With the expense filter on, rows 2 to 4 are the three notes.
			for (int i = 2; i <= 4; i++) Ui.ClickCell(List(f), i, "chk");
			using (Ui ui = new Ui()) {
				ui.When<FormAutoPrintSetting>(d => { Ui.Get<CheckBox>(d, "checkBoxGroup").Checked = true; Ui.Get<CheckBox>(d, "checkBoxPreview").Checked = true; Ui.Click(d, "buttonOK"); });
				Ui.Click(f, "labelPrintAll");
			}
			var previews = new System.Collections.Generic.List<string>();
			// Iterates over a copy of Application.OpenForms, because closing a preview inside the
			// loop changes that collection.
			foreach (Form p in new System.Collections.ArrayList(Application.OpenForms))
				if (p is FormPrint) { var pdw = Ui.Get<DataWindowControl>(p, "dw_list"); previews.Add(pdw.GetItemString(1, "proofno") + "|" + pdw.GetItemString(1, "notememo") + "|" + pdw.GetItemString(1, "moneyKorean")); p.Close(); }
			// 최근 날짜를 먼저, 같은 날 같은 계정은 한 장으로
			Assert.Equal(new[] { "3|[3] 우표 (700)|금   칠백원 정", "1 2|[1] 교재구입 (1,000)\r\n[2] 교구 구입 (2,500)|금   삼천오백원 정" }, previews);
			// Ticks row 4, then prints again with the settings dialog's defaults; nothing is
			// shown, and the printed note gets today's print date.
			Ui.ClickCell(List(f), 4, "chk");
			using (Ui ui = new Ui()) {
				ui.When<FormAutoPrintSetting>(d => Ui.Click(d, "buttonOK"));
				Ui.Click(f, "labelPrintAll");
				Assert.Empty(ui.Messages);	// 미리보기 없이 바로 찍고, 출력일을 남긴다
			}
			// Only the third note gets today's date; the first two keep a null printDate, shown as
			// ' '.
			Assert.Equal(" | |" + DateTime.Now.ToString("yyyy/MM/dd"), Db("select group_concat(ifnull(printDate, ' '), '|') from (select printDate from noteData order by noteNo)"));
			Close();
		}

		[Fact]
		public void CashBookIsPrintedWithTheFacilityAndTheMonth() {
			var f = Open();
			TestDb.Exec("update zalveNixInformation set nuseryName = '햇님 어린이집'");
			Note("20240302", "2", 1000, "교재 구입", "211");
			f.readDw();
			using (Ui ui = new Ui()) {
				Ui.Click(f, "labelPrint");
				Assert.Empty(ui.Messages);
			}
			var dw = Ui.Get<DataWindowControl>(f, "dw_print");
			Assert.Equal(new object[] { "< 2024 년 3 월  현금 출납부 >", "보육시설 : 햇님 어린이집", 2, "교재 구입", true },
				new object[] { dw.Describe("t_title.text"), dw.Describe("t_name.text"), dw.RowCount, dw.GetItemString(2, "notememo"), dw.Visible });
			Ui.Click(f, "labelPrintPreview");
			// The preview hides panel1.
			Assert.False(Ui.Get<Panel>(f, "panel1").Visible);
			Close();
		}

		[Fact]
		public void GeneralLedgerListsOneAccountOverAMonthRangeAndSavesItToExcel() {
			Open();
			PrintTests.Code("1", "400", "410", "412", "필요경비");
			TestDb.Exec("insert into budgetIncomeTable (noteid, budgetYear, sCode, budget) values (?, 2024, '412', 100000)", TestDb.Id);
			Note("20240115", "1", 20000, "1월 교재비", "412");
			Note("20240210", "1", 30000, "2월 교재비", "412");
			Note("20240305", "1", 5000, "3월 교재비", "412");
			Note("20240306", "1", 7000, "다른 계정", "411");
			var l = Ui.Menu<FormAllTreeList>(main, "총계정 원장");
			Ui.Get<ComboBox>(l, "comboBoxYear").SelectedIndex = 2024 - 2005;
			// comboBoxMonth index 1 and comboBoxMonthTo index 2 give a February to March range, as
			// the 1 월까지의 합계금 row shows.
			Ui.Get<ComboBox>(l, "comboBoxMonth").SelectedIndex = 1;
			Ui.Get<ComboBox>(l, "comboBoxMonthTo").SelectedIndex = 2;
			Ui.Get<RadioButton>(l, "radioButton2").Checked = true;
			string ls_file = System.IO.Path.Combine(TestDb.Dir, "ledger.xls");
			Ui.Get<SaveFileDialog>(l, "saveFileDialog1").FileName = ls_file;
			using (Ui ui = new Ui()) {
				ui.When<FormCodeTree>(d => { Ui.Get<TextBox>(d, "textBoxSCode").Text = "412"; Ui.Click(d, "buttonOK"); });
				Ui.Call(l, "textBoxTree_MouseUp", l, null);
				ui.When<Form>(fd => fd.AcceptButton.PerformClick());	// the file dialog, opened on the file
				Ui.Click(l, "buttonSaveExcel");
			}
			var dw = List(l);
			// 기정 예산액, 2월 전까지의 합계, 그리고 기간 안의 그 계정 자료만
			Assert.Equal(new[] { "기정 예산액|100000", "1 월까지의 합계금|80000", "2월 교재비|50000", "3월 교재비|45000" },
				Enumerable.Range(1, dw.RowCount).Select(i => dw.GetItemString(i, "notememo") + "|" + dw.GetItemDouble(i, "remain")));
			// The saved file is tab-separated; the memo is followed by a tab and then a 1.
			Assert.Contains("3월 교재비\t1", System.IO.File.ReadAllText(ls_file, System.Text.Encoding.Default));
			Close();
		}

		[Fact]
		public void GeneralLedgerCarriesOverPriorYearsPastTwoBillion() {
			Open();
			PrintTests.Code("1", "700", "710", "711", "전년도이월금");
			Note("20221215", "1", 1500000000, "2022 수입");
			Note("20231215", "1", 1500000000, "2023 수입");
			Note("20221220", "2", 1450000000, "2022 지출", "211");
			Note("20231220", "2", 1450000000, "2023 지출", "211");
			var l = Ui.Menu<FormAllTreeList>(main, "총계정 원장");
			Ui.Get<ComboBox>(l, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<RadioButton>(l, "radioButton2").Checked = true;
			PickAccount(l, "711");
			var dw = List(l);
			int r = dw.FindRow("notememo = '전년도 이월금'", 1, dw.RowCount);
			Assert.Equal(100000000, dw.GetItemDouble(r, "income"));
			Close();
		}

		[Fact]
		public void GeneralLedgerOpenedPerAccountKeepsTheChosenAccountWhenActivatedAgain() {
			var f = Open();
			PrintTests.Code("1", "400", "410", "412", "필요경비");
			Note("20240305", "1", 5000, "3월 교재비", "412");
			Note("20240306", "1", 7000, "다른 계정", "411");
			var l = (FormAllTreeList)main.openChild(new FormAllTreeList(false, 1));
			Ui.Get<ComboBox>(l, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(l, "comboBoxMonth").SelectedIndex = 2;
			Ui.Get<ComboBox>(l, "comboBoxMonthTo").SelectedIndex = 2;
			PickAccount(l, "412");
			f.Activate();
			l.Activate();
			Application.DoEvents();
			var dw = List(l);
			// After reactivation the box still names 필요경비, the list still has the 412 note, and
			// the 411 note is still left out.
			Assert.Equal("필요경비", Ui.Get<TextBox>(l, "textBoxTree").Text);
			Assert.Equal(new[] { true, false }, new[] { "3월 교재비", "다른 계정" }.Select(m => dw.FindRow("notememo = '" + m + "'", 1, dw.RowCount) > 0));
			Close();
		}

		[Fact]
		public void PerAccountLedgerItemListsOneAccountsLines() {
			Open();
			Codes();
			Note("20240305", "2", 5000, "3월 교재", "211");
			Note("20240306", "2", 7000, "다른 계정", "212");
			var l = Ui.Menu<FormAllTreeListDetail>(main, "총계정원장 (계정별 현황)");
			Assert.True(Ui.Get<RadioButton>(l, "radioButton2").Checked);
			Ui.Get<ComboBox>(l, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(l, "comboBoxType").SelectedIndex = 1;
			Ui.Get<ComboBox>(l, "comboBoxMonth").SelectedIndex = 2;
			Ui.Get<ComboBox>(l, "comboBoxMonthTo").SelectedIndex = 2;
			PickAccount(l, "211");
			var dw = List(l);
			Assert.Equal(new[] { "3월 교재|5000" }, Enumerable.Range(3, dw.RowCount - 2).Select(i => dw.GetItemString(i, "notememo") + "|" + dw.GetItemDouble(i, "output")));
			Close();
		}

		[Fact]
		public void TrialVersionCannotSave() {
			var f = Open(false);
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonUpdate");
				Assert.StartsWith(FormZalveNixMain.is_ezTitle + " 체험판에서는 현금 출납부 작성은 제한됩니다.", ui.Messages[0]);
			}
			Close();
		}
	}
}
