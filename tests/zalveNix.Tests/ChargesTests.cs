/*
 * Drives the charge (보육료) screens end to end against the test database. Each test logs in, seeds
 * classTable, childTable, noteData and chargeTable rows with raw SQL, and opens a form from the
 * main window's menu. It then works the form's DataWindow grid and buttons and checks both the
 * grid and the rows written back. Children and Charges build the shared fixture: two children
 * whose March 2024 payments of 150000 and 120000 sit on one 270000 income voucher. Ledger and
 * SecondAmount run the same steps on the three monthly ledger forms. Tests that need the
 * registered edition set the static FormZalveNixMain.is_versionType and put "Demo" back in a
 * finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	public class ChargesTests {
		static void Children() {
			// One class '1' with two current, visible children whose chpincome is 150000 and
			// 120000; later asserts expect exactly these amounts wherever a charge is added
			// without a typed sum.
			TestDb.Exec("insert into classTable (noteid, classCode, className) values (?, '1', '햇님반')", TestDb.Id);
			TestDb.Exec("insert into childTable (noteid, chstatus, classNo, chcaregb, chName, chpincome, chvisible, chsidate, chptel, chBirth) values (?, '1', '1', '0101', '김가람', 150000, 'Y', '05', '010-1', '20200505')", TestDb.Id);
			TestDb.Exec("insert into childTable (noteid, chstatus, classNo, chcaregb, chName, chpincome, chvisible, chsidate, chptel, chBirth) values (?, '1', '1', '0101', '이나래', 120000, 'Y', '10', '010-2', '20210110')", TestDb.Id);
		}

		/// <summary>The children as the grids' child drop-down shows them.</summary>
		const string Garam = "김가람     (2020/05/05)", Narae = "이나래     (2021/01/10)";

		// 2024 년 3 월 보육료: 두 아동이 한 수입 결의서(noteNo 1)에 묶여 있습니다.
		static void Charges(string money = "chargeMoney", string text = "chargeMoneyText", string noteNoColumn = "cashTableNoteNo", int gubun = 0) {
			// The parameters let the same fixture fill the parent-charge columns (chargeEtcMoney,
			// chargeEtcMoneyText, cashTableNoteNo2) or use another chargeGubun; every row points
			// at voucher noteNo 1 through the chosen link column.
			Children();
			// The voucher's 270000 is 150000 + 120000, the two charge rows below, so each later
			// noteMoney assert can be traced as the sum of the rows that remain.
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, dataType, noteid) values ('2024', '03', '05', '김가람 아동외 1 명 보육료 수입', '111', 270000, '1', ?)", TestDb.Id);
			// Child 1 gets 150000 and child 2 gets 120000; the column names vary per ledger, so
			// they are concatenated into the SQL while the values go in as parameters.
			for (int c = 1; c <= 2; c++)
				TestDb.Exec("insert into chargeTable (noteid, childNo, chargeDateYear, chargeDateMonth, chargeDateDay, chargeMonth, chargeGubun, " + money + ", " + text + ", " + noteNoColumn + ") values (?, ?, '2024', '03', '05', '03', ?, ?, '20240305', 1)", TestDb.Id, c, gubun, c == 1 ? 150000 : 120000);
		}

		/// <summary>The next file dialog of the screen saves to as_path.</summary>
		static void SaveTo(Ui ui, FileDialog dlg, string as_path) {
			// The handler fills the dialog's file-name box and invokes FileDialog's non-public
			// OnClickOpenSaveButton by reflection, so the save goes ahead as if its button had
			// been pressed.
			ui.When<Form>(d => {
				Ui.Get<ComboBox>(dlg, "fileNameComboBox").Text = as_path;
				typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
			});
		}

		/// <summary>
		/// Picks March 2024: year index 2024 - 2005 = 19 in a list counted from 2005, and month
		/// index 2. Callers pass a negative type for screens where comboBoxType is left alone.
		/// </summary>
		static void Month<T>(T f, int type) where T : Form {
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 2;
			if (type >= 0) Ui.Get<ComboBox>(f, "comboBoxType").SelectedIndex = type;
		}

		/// <summary>A ledger lists the month, corrects one row, deletes another (the voucher follows), saves Excel and prints.</summary>
		static void Ledger<T>(string title, int type) where T : Form {
			var main = Ui.Main();
			var f = Ui.Menu<T>(main, title);
			Month(f, type);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			// Row 2 is 이나래, child 2, so the rows follow child order and row 1 is 김가람.
			Assert.Equal(2, dw.RowCount);
			Assert.Equal("이나래", dw.GetItemString(2, "childname"));
			string ls_file = Path.Combine(TestDb.Dir, "month.xls");
			using (Ui ui = new Ui()) {
				// Typing 100000 over 김가람's 150000 and saving must bring the voucher to 100000 +
				// 120000 = 220000.
				Ui.Type(dw, 1, "chargemoney", "100000");
				Ui.Click(f, "buttonSave");
				Assert.Equal(220000L, TestDb.Scalar("select noteMoney from noteData"));
				// Row 2 is made current before buttonDelete; the voucher then drops to 100000 and
				// one charge row is left, so only that row's charge went.
				dw.SetRow(2);
				Ui.Click(f, "buttonDelete");
				Assert.Equal(100000L, TestDb.Scalar("select noteMoney from noteData"));
				Assert.Equal(1L, TestDb.Scalar("select count(*) from chargeTable"));
				// The save dialog must be set up before buttonExcel raises it.
				SaveTo(ui, Ui.Get<FileDialog>(f, "saveFileDialog1"), ls_file);
				Ui.Click(f, "buttonExcel");
				Ui.Click(f, "buttonPrint");
			}
			// The export is read with Encoding.Default and must contain the remaining child's
			// name.
			Assert.Contains("김가람", File.ReadAllText(ls_file, System.Text.Encoding.Default));
			main.Close();
		}

		[Fact]
		public void ChargeMonthList() {
			TestDb.Login();
			Charges();
			Ledger<FormChargeMonthList>("월별 보육료 대장 (보육료 수납 일기장)", 0);
		}

		[Fact]
		public void ChargeMonthList2ParentCharges() {
			TestDb.Login();
			// Parent charges are seeded in the chargeEtcMoney columns with chargeGubun 1 and
			// linked through cashTableNoteNo2, and the ledger's type index 1 is chosen to list
			// them.
			Charges("chargeEtcMoney", "chargeEtcMoneyText", "cashTableNoteNo2", 1);
			Ledger<FormChargeMonthList2>("월별 수입자 부담금 대장 (보육료 수납 일기장)", 1);
		}

		[Fact]
		public void ChargeMonthList3SpecialActivities() {
			TestDb.Login();
			// Special activity fees use chargeGubun 9, listed under type index 2.
			Charges(gubun: 9);
			Ledger<FormChargeMonthList3>("특별활동비대장", 2);
		}

		/// <summary>A line read from a record's second amount (chargeMoney2) is corrected in that amount; the first stays.</summary>
		static void SecondAmount<T>(string title, int type, int gubun) where T : Form {
			TestDb.Login();
			Children();
			// One record holds two payments: 150000 on 03/05 in the first columns and 50000 on
			// 03/20 in the *2 columns, with chargeMoneyText2 stored as the short '0320'.
			TestDb.Exec("insert into chargeTable (noteid, childNo, chargeDateYear, chargeDateMonth, chargeDateDay, chargeMonth, chargeGubun, chargeMoney, chargeMoneyText, chargeDateYear2, chargeDateMonth2, chargeDateDay2, chargeMoney2, chargeMoneyText2) values (?, 1, '2024', '03', '05', '03', ?, 150000, '20240305', '2024', '03', '20', 50000, '0320')", TestDb.Id, gubun);
			var main = Ui.Main();
			var f = Ui.Menu<T>(main, title);
			Month(f, type);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			// The second payment is listed as its own row 2, shown with the full date 20240320.
			Assert.Equal("20240320", dw.GetItemString(2, "chargedate"));
			using (Ui ui = new Ui()) {
				// Row 2 is corrected to 03/21 and 60000.
				Ui.Type(dw, 2, "chargedate", "20240321");
				Ui.Type(dw, 2, "chargemoney", "60000");
				Ui.Click(f, "buttonSave");
			}
			// Only the second amount changes: chargeMoney2 60000, chargeMoneyText2 '0321' and
			// chargeDateDay2 21, while 150000 and 20240305 stay.
			Assert.Equal("150000:20240305:60000:0321:21", TestDb.Scalar("select chargeMoney||':'||chargeMoneyText||':'||chargeMoney2||':'||chargeMoneyText2||':'||chargeDateDay2 from chargeTable"));
			main.Close();
		}

		[Fact]
		public void LedgersCorrectTheSecondAmountInItsOwnColumns() {
			SecondAmount<FormChargeMonthList>("월별 보육료 대장 (보육료 수납 일기장)", 0, 0);
			// FormChargeMonthList2 is given type 0 and gubun 0 here, the same as the plain ledger.
			SecondAmount<FormChargeMonthList2>("월별 수입자 부담금 대장 (보육료 수납 일기장)", 0, 0);
			SecondAmount<FormChargeMonthList3>("특별활동비대장", 2, 9);
		}

		[Fact]
		public void ChargeNotAcceptListsUnpaidChildren() {
			TestDb.Login();
			Charges();
			// 박다솜 has no charge row for March 2024, so she is the only child the unpaid list
			// should show.
			TestDb.Exec("insert into childTable (noteid, chstatus, classNo, chcaregb, chName, chvisible, chptel) values (?, '1', '1', '0101', '박다솜', 'Y', '010-3')", TestDb.Id);
			var main = Ui.Main();
			var f = Ui.Menu<FormChargeNotAccept>(main, "미수납 보육료");
			Month(f, -1);
			Ui.Click(f, "button1");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(1, dw.RowCount);
			Assert.Equal("박다솜", dw.GetItemString(1, "childname"));
			main.Close();
		}

		[Fact]
		public void ReportChargeShowsOneChildsYear() {
			TestDb.Login();
			Charges();
			var main = Ui.Main();
			var f = Ui.Menu<FormReportCharge>(main, "아동별 수납 현황");
			// Child index 1 selects 이나래, whose single 120000 payment is the one row expected.
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 0;
			Ui.Get<ComboBox>(f, "comboBoxChild").SelectedIndex = 1;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(1, dw.RowCount);
			Assert.Equal(120000, dw.GetItemDouble(1, "chargemoney"));
			string ls_file = Path.Combine(TestDb.Dir, "child.xls");
			using (Ui ui = new Ui()) {
				SaveTo(ui, Ui.Get<FileDialog>(f, "saveFileDialog1"), ls_file);
				Ui.Click(f, "buttonExcel");
				Ui.Click(f, "buttonPrint");
				// Only the Excel save reports a message; printing is expected to add none.
				Assert.Equal(new[] { "엑셀 파일로 저장하였습니다." }, ui.Messages);
			}
			Assert.Contains("이나래", File.ReadAllText(ls_file, System.Text.Encoding.Default));
			main.Close();
		}

		[Fact]
		public void GovMonthListSavesEditsAndDeletes() {
			TestDb.Login();
			Children();
			var main = Ui.Main();
			var f = Ui.Menu<FormGovMonthList>(main, "정부 보조금 대장");
			Month(f, -1);
			// checkBoxChild is cleared before the list is read, and the list then holds both
			// children although no govMonth row exists yet.
			Ui.Get<CheckBox>(f, "checkBoxChild").Checked = false;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			using (Ui ui = new Ui()) {
				// Saving row 1 with a date and 394000 writes one govMonth row carrying yearMonth
				// 202403 and the class name 햇님반 taken from classTable.
				Ui.Type(dw, 1, "chargedate", "20240320");
				Ui.Type(dw, 1, "chargemoney", "394000");
				Ui.Click(f, "buttonSave");
				Assert.Equal("202403:394000:햇님반", TestDb.Scalar("select yearMonth||':'||chargeMoney||':'||classname from govMonth"));
				// After the save the row is found again by childno and must be marked N, so the
				// second save changes the same govMonth row to 400000 rather than adding one.
				int r = dw.FindRow("childno = 1", 1, dw.RowCount);
				Assert.Equal("N", dw.GetItemString(r, "row_status"));
				Ui.Type(dw, r, "chargemoney", "400000");
				Ui.Click(f, "buttonSave");
				Assert.Equal(400000L, TestDb.Scalar("select chargeMoney from govMonth"));
				Ui.Click(f, "buttonPrint");
				// Deleting that child's row must leave govMonth empty.
				dw.SetRow(dw.FindRow("childno = 1", 1, dw.RowCount));
				Ui.Click(f, "buttonDelete");
				Assert.Equal(0L, TestDb.Scalar("select count(*) from govMonth"));
			}
			main.Close();
		}

		[Fact]
		public void ChargeListFiltersLayoutsRemarksAndDeletesAPayment() {
			TestDb.Login();
			Charges();
			var main = Ui.Main();
			var f = Ui.Menu<FormChargeList>(main, "년간 보육료 대장");
			// This screen's year list starts at 2006, hence index 2024 - 2006 = 18.
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2006;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			// The manager radio button swaps the grid to the dw_charge_3to2 layout.
			Ui.Get<RadioButton>(f, "radioButtonManager").Checked = true;
			Assert.Equal("dw_charge_3to2", dw.DataWindowObject);
			// The name filter matches part of a name: "가람" leaves only 김가람, whose March 보육료 of
			// 150000 sits in month03.
			Ui.Get<TextBox>(f, "textBoxChildName").Text = "가람";
			Ui.Click(f, "buttonSearch");
			Assert.Equal(1, dw.RowCount);
			Assert.Equal("보육료", dw.GetItemString(1, "gubun"));
			Assert.Equal(150000, dw.GetItemDouble(1, "month03"));
			using (Ui ui = new Ui()) {
				// The remark is stored in chargeMemoTable per child and year, here childNo 1 and
				// 2024.
				Ui.Type(dw, 1, "chargememo", "3월 분납");
				Ui.Click(f, "buttonUpdate");
				Assert.Equal("3월 분납", TestDb.Scalar("select cMemo from chargeMemoTable where childNo = 1 and cMemoYear = '2024'"));
				// The clicked month03 cell chooses the payment buttonDelete removes. The voucher
				// then falls by 150000 from 270000 to 120000, its memo names one child, and the
				// cell reads 0.
				Ui.ClickCell(dw, 1, "month03");
				Ui.Click(f, "buttonDelete");
				Ui.Click(f, "buttonPrint");
			}
			Assert.Equal("120000:김가람 아동의 보육료 수입", TestDb.Scalar("select noteMoney||':'||noteMemo from noteData"));
			Assert.Equal(0d, dw.GetItemDouble(1, "month03"));
			main.Close();
		}

		/// <summary>From 2011 on, a second 보육료 payment of a month (보육료 작성 leaves chargeGubun 0) gets a row labelled 보육료.</summary>
		[Fact]
		public void ChargeListLabelsASecondChargePaymentOfTheMonthAsCharge() {
			TestDb.Login();
			Charges();
			// The extra 30000 row leaves out chargeGubun and the voucher link.
			TestDb.Exec("insert into chargeTable (noteid, childNo, chargeDateYear, chargeDateMonth, chargeDateDay, chargeMonth, chargeMoney, chargeMoneyText) values (?, 1, '2024', '03', '20', '03', 30000, '20240320')", TestDb.Id);
			var main = Ui.Main();
			var f = Ui.Menu<FormChargeList>(main, "년간 보육료 대장");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2006;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			// The expected string lists child 1's rows 150000 and then 30000, each labelled 보육료,
			// before child 2's 120000.
			Assert.Equal("1:보육료:150000|1:보육료:30000|2:보육료:120000", string.Join("|", Enumerable.Range(1, dw.RowCount).Select(r => dw.GetItemDouble(r, "childno") + ":" + dw.GetItemString(r, "gubun") + ":" + dw.GetItemDouble(r, "month03"))));
			main.Close();
		}

		[Fact]
		public void ChargeMiniListShowsTheYear() {
			TestDb.Login();
			// The payments use chargeGubun 6, and the mini list must still show child 1's 150000
			// in month03.
			Charges(gubun: 6);
			var main = Ui.Main();
			var f = Ui.Menu<FormChargeMiniList>(main, "년간 보육료 대장 (간편 출력)");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2006;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			Assert.Equal(150000, dw.GetItemDouble(dw.FindRow("childno = 1", 1, 2), "month03"));
			using (Ui ui = new Ui()) Ui.Click(f, "buttonPrint");
			main.Close();
		}

		[Fact]
		public void AddChargeFromTheLedger() {
			TestDb.Login();
			Children();
			// is_versionType is static, so the finally below restores "Demo" even when an assert
			// fails.
			FormZalveNixMain.is_versionType = "Register";
			try {
				var main = Ui.Main();
				var f = Ui.Menu<FormChargeMonthList>(main, "월별 보육료 대장 (보육료 수납 일기장)");
				using (Ui ui = new Ui()) {
					ui.When<FormAddChargeInChargeMonthList>(d => {
						// The add dialog must be owned by the main window.
						Assert.Same(main, d.Owner);
						var dl = Ui.Get<DataWindowControl>(d, "dw_list");
						Ui.Click(d, "buttonDetailAdd");
						// The first line takes the full drop-down text with the birth date; the
						// second is typed as the bare name 이나래 with an explicit 120000.
						Ui.Type(dl, 1, "chname", Garam);
						Ui.Type(dl, 1, "chargegubun", "보육료");
						// 아동 이름과 구분을 키보드로 입력
						Ui.Click(d, "buttonDetailAdd");
						Ui.Type(dl, 1, "chname", "이나래");
						Ui.Type(dl, 1, "chmoney", "120000");
						Ui.Type(dl, 1, "chargegubun", "보육료");
						Ui.Click(d, "buttonAddCash");
						d.Close();
					});
					Ui.Click(f, "buttonAdd");
					// The first message asks whether to write to the ledger only. The expected
					// rows have cashTableNoteNo 0, so no voucher is linked; both get chargeGubun
					// 6, and 김가람's 150000 comes from chpincome.
					Assert.EndsWith("보육료 대장에만 기재를 하시겠습니까 ?", ui.Messages[0]);
					Assert.Equal("저장하였습니다.", ui.Messages[1]);
				}
				Assert.Equal("1:150000:6:0|2:120000:6:0", TestDb.Scalar("select group_concat(childNo||':'||chargeMoney||':'||chargeGubun||':'||cashTableNoteNo, '|') from (select * from chargeTable order by childNo)"));
				// The ledger shows both new rows after the dialog closes.
				Assert.Equal(2, Ui.Get<DataWindowControl>(f, "dw_list").RowCount);
				main.Close();
			} finally {
				FormZalveNixMain.is_versionType = "Demo";
			}
		}

		/// <summary>보육료 작성: typed rows are saved with their yyyyMMdd date, which 년간 보육료 대장 shows; a typed correction moves the voucher.</summary>
		[Fact]
		public void ChargeInputSavesTypedRowsThatTheYearlyLedgerShows() {
			TestDb.Login();
			Children();
			var main = Ui.Main();
			var f = Ui.Menu<FormChargeInput>(main, "보육료 작성");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 2;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			using (Ui ui = new Ui()) {
				// Row r gets 100000 × r, so the rows hold 100000 and 200000 on day 05, and the
				// voucher totals 300000 with a memo naming the first child and one more.
				for (int r = 1; r <= 2; r++) { Ui.Type(dw, r, "chmoney", (100000 * r).ToString()); Ui.Type(dw, r, "chdate", "0305"); }
				Ui.Click(f, "buttonSave");
			}
			Assert.Equal("300000:김가람 아동외 1 명 보육료 수입", TestDb.Scalar("select noteMoney||':'||noteMemo from noteData"));
			// Both rows store the full date 20240305 although only 0305 was typed.
			Assert.Equal("20240305|20240305", TestDb.Scalar("select group_concat(chargeMoneyText, '|') from chargeTable where cashTableNoteNo = 1 and chargeMonth = '03'"));
			var list = Ui.Menu<FormChargeList>(main, "년간 보육료 대장");
			Ui.Get<ComboBox>(list, "comboBoxYear").SelectedIndex = 2024 - 2006;
			var dl = Ui.Get<DataWindowControl>(list, "dw_list");
			// The yearly ledger shows child 2's 200000 with the short date text 0305.
			int li_row = dl.FindRow("childno = 2", 1, dl.RowCount);
			Assert.Equal("200000:0305", dl.GetItemDouble(li_row, "month03") + ":" + dl.GetItemString(li_row, "month03text"));
			list.Close();
			// 날짜를 바꾸면 전표가 새 날짜로 옮겨지고, 금액이 0 이 된 전표는 지워집니다.
			dw = Ui.Get<DataWindowControl>(f, "dw_list");
			// After the save row 1 is no longer new (N) and keeps its short date.
			Assert.Equal("N:0305", dw.GetItemString(1, "row_status") + ":" + dw.GetItemString(1, "chdate"));
			using (Ui ui = new Ui()) {
				Ui.Type(dw, 1, "chdate", "0307");
				Ui.Type(dw, 2, "chmoney", "0");
				Ui.Click(f, "buttonSave");
			}
			// Row 1 moved to 03/07 and row 2 zeroed empty the 03/05 voucher, which is gone. A
			// single voucher for day 07 holds 100000 and becomes noteNo 2, the number the moved
			// charge row now links.
			Assert.Equal("07:100000", TestDb.Scalar("select group_concat(noteDateDay||':'||noteMoney) from noteData"));
			Assert.Equal("2:20240307", TestDb.Scalar("select cashTableNoteNo||':'||chargeMoneyText from chargeTable where chargeDateDay = '07'"));
			main.Close();
		}

		/// <summary>
		/// 현금 출납부의 보육료 추가: 같은 날 보육료는 그날의 수입 결의서에 합산되고, 반납은 반납 결의서로 따로 등록됩니다.
		/// </summary>
		[Fact]
		public void AddChargeFromTheCashBookWritesTheVoucherAndTheCharges() {
			TestDb.Login();
			Children();
			// Voucher writing with charges is switched on. The seeded 100000 보육료 voucher of 03/05
			// is the one that same-day charges are added to.
			TestDb.Exec("update zalveNixInformation set autoCashNoteWithCharge = 'Y'");
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, minus, dataType, noteid, proofno) values ('2024', '03', '05', '박다솜 보육료', '411', 100000, 'N', '1', ?, '1')", TestDb.Id);
			FormZalveNixMain.is_versionType = "Register";
			try {
				var main = Ui.Main();
				var cash = Ui.Menu<FormCashManager>(main, "현금 출납부");
				using (Ui ui = new Ui()) {
					ui.When<FormAddCharge>(d => {
						Assert.Same(cash, d.Owner);
						Ui.Get<TextBox>(d, "textBoxDefaultDate").Text = "2024/03/05";
						var dl = Ui.Get<DataWindowControl>(d, "dw_list");
						// 이나래의 특별활동비(구분 4 번째), 두 아동의 보육료, 김가람의 반납
						foreach (string child in new[] { Narae, Garam, Narae, Garam }) {
							// Index 4 is chosen only while the list is empty, so only the first
							// added line, 이나래's, is a special activity. Each name is typed into
							// row 1, where a new line appears.
							Ui.Get<ComboBox>(d, "comboBoxDefaultType").SelectedIndex = dl.RowCount == 0 ? 4 : 0;
							Ui.Click(d, "buttonDetailAdd");
							Ui.Type(dl, 1, "chname", child);
						}
						// Rows are now in reverse order of adding: row 1 is the last 김가람 (the
						// -50000 return) and row 4 the first 이나래 (the 30000 special activity).
						Ui.Type(dl, 1, "chmoney", "-50000");
						Ui.Type(dl, 4, "chmoney", "30000");
						Ui.Click(d, "buttonAddCash");
						d.Close();
					});
					Ui.Click(cash, "buttonAddCharge");
					Assert.Equal("저장하였습니다.", ui.Messages[ui.Messages.Count - 1]);
				}
				// Voucher 1 grows by 150000 + 120000 from 100000 to 370000.
				Assert.Equal("370000:N:이나래 외 보육료", TestDb.Scalar("select noteMoney||':'||minus||':'||noteMemo from noteData where noteNo = 1"));
				// The return becomes its own voucher 2 of 50000 with minus Y.
				Assert.Equal("50000:Y:반납 결의서", TestDb.Scalar("select noteMoney||':'||minus||':'||printDate from noteData where noteNo = 2"));
				// The special activity gets voucher 3 under sCode 112.
				Assert.Equal("30000:112:이나래 특별활동", TestDb.Scalar("select noteMoney||':'||sCode||':'||noteMemo from noteData where noteNo = 3"));
				// Untyped amounts come out as each child's chpincome, and each charge row links
				// the voucher it was booked on.
				Assert.Equal("1:6:-50000:2|1:6:150000:1|2:6:120000:1|2:9:30000:3", TestDb.Scalar("select group_concat(childNo||':'||chargeGubun||':'||chargeMoney||':'||cashTableNoteNo, '|') from (select * from chargeTable order by childNo, chargeGubun, chargeMoney)"));
				main.Close();
			} finally {
				FormZalveNixMain.is_versionType = "Demo";
			}
		}

		/// <summary>정부 보조금 명세서: 현금 출납부에서 자동 생성, 새로 작성(계정 선택), 저장, 정정, 삭제, 출력.</summary>
		[Fact]
		public void GovAddListCreatesFromTheCashBookSavesEditsDeletesAndPrints() {
			TestDb.Login();
			// Account 211 (수용비) is added so the code picker below can select it.
			PrintTests.Code("2", "200", "210", "211", "수용비");
			// Voucher 1 is a 보육료 linked to a charge row through cashTableNoteNo 1; voucher 2 is a
			// 900000 subsidy under 511.
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, minus, dataType, noteid, proofno) values ('2024', '03', '05', '보육료', '411', 150000, 'N', '1', ?, '1'), ('2024', '03', '10', '인건비 보조금', '511', 900000, 'N', '1', ?, '2')", TestDb.Id, TestDb.Id);
			TestDb.Exec("insert into chargeTable (noteid, childNo, cashTableNoteNo) values (?, 1, 1)", TestDb.Id);
			var main = Ui.Main();
			var f = Ui.Menu<FormGovAddList>(main, "정부 보조금 명세서");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2006;
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 2;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui()) {
				// 보육료 전표(아동 수납과 연결)는 빠지고 보조금 전표만 천원 단위로 옵니다.
				Ui.Click(f, "buttonAuto");
				Assert.Equal(1, dw.RowCount);
				// The auto row is new (status A) and shows 900000 as 900.
				Assert.Equal("A:900:511", dw.GetItemString(1, "row_status") + ":" + dw.GetItemDouble(1, "addmoney") + ":" + dw.GetItemDouble(1, "scode"));
				Assert.StartsWith("생성하였습니다.", ui.Messages[1]);
				Ui.Click(f, "button1");
				// The code picker raised by clicking the scodetext cell is answered with 211.
				ui.When<FormCodeTree>(d => { Ui.Get<TextBox>(d, "textBoxSCode").Text = "211"; Ui.Click(d, "buttonOK"); });
				Ui.ClickCell(dw, 1, "scodetext");
				Assert.Equal(211, dw.GetItemDouble(1, "scode"));
				Ui.Type(dw, 1, "adddate", "20240320");
				Ui.Type(dw, 1, "addtext", "교재 구입 보조");
				Ui.Type(dw, 1, "addmoney", "300");
				for (int r = 1; r <= 2; r++) { Ui.Type(dw, r, "addorg", "시청"); Ui.Type(dw, r, "addreason", "월 지원"); }
				// 전표 저장이 실패하면 다른 전표에 연결하지 않고 멈추며, 다시 저장할 수 있습니다.
				TestDb.Exec("create trigger refuse before insert on noteData begin select raise(fail, 'refused'); end");
				// The trigger makes the voucher insert fail. The error text must reach the
				// messages and addGovTable must stay empty, so the retry starts clean.
				Ui.Click(f, "buttonUpdate");
				TestDb.Exec("drop trigger refuse");
				Assert.Contains("refused", ui.Messages[ui.Messages.Count - 1]);
				Assert.Equal(0L, TestDb.Scalar("select count(*) from addGovTable"));
				Ui.Click(f, "buttonUpdate");
				// On the retry the new row links voucher noteNo 3 and the auto row keeps noteNo 0.
				Assert.Equal("1:300:3|2:900:0", TestDb.Scalar("select group_concat(addGovIndex||':'||addMoney||':'||noteNo, '|') from (select * from addGovTable order by addGovIndex)"));
				// Voucher 3 holds 300 × 1000 = 300000 under 211, noteType 11.
				Assert.Equal("300000:211:11", TestDb.Scalar("select noteMoney||':'||sCode||':'||noteType from noteData where noteNo = 3"));
				Assert.Equal(2, dw.RowCount);
				// 정정하면 연결된 전표의 금액도 바뀝니다.
				int row = dw.FindRow("noteno = '3'", 1, 2);
				// Editing the amount to 350 must carry 350000 to the linked voucher.
				Ui.Type(dw, row, "addmoney", "350");
				Ui.Click(f, "buttonUpdate");
				Assert.Equal(350000L, TestDb.Scalar("select noteMoney from noteData where noteNo = 3"));
				// The print form must hold both rows.
				ui.When<FormPrint>(p => { Assert.Equal(2, Ui.Get<DataWindowControl>(p, "dw_list").RowCount); p.Close(); });
				Ui.Click(f, "buttonPrint");
				dw.SetRow(dw.FindRow("noteno = '3'", 1, 2));
				Ui.Click(f, "buttonDelete");
			}
			// Deleting the noteno 3 row removes its voucher and its own row, leaving the auto row
			// in the table and the grid.
			Assert.Equal(0L, TestDb.Scalar("select count(*) from noteData where noteNo = 3"));
			Assert.Equal(1L, TestDb.Scalar("select count(*) from addGovTable"));
			Assert.Equal(1, dw.RowCount);
			main.Close();
		}
	}
}
