using System;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	/// <summary>The cash book part: FormCashManager and its entry, code and ledger screens.</summary>
	public class CashTests {
		static FormZalveNixMain main;

		/// <summary>Logs in, opens the cash book from the menu and shows March 2024.</summary>
		static FormCashManager Open(bool ab_register = true) {
			TestDb.Login();
			FormZalveNixMain.is_versionType = ab_register ? "Register" : "Demo";
			main = Ui.Main();
			FormCashManager f = Ui.Menu<FormCashManager>(main, "현금 출납부");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 3;
			return f;
		}

		static void Close() {
			main.Close();
			FormZalveNixMain.is_versionType = "Demo";
		}

		static void Note(string ymd, string type, int money, string memo, string scode = "111", string minus = "N", int noteType = 1) {
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, minus, dataType, noteid, proofno, noteOrder, noteType)"
				+ " values (?, ?, ?, ?, ?, ?, ?, ?, ?, '1', (select count(*) * 10 + 10 from noteData), ?)",
				ymd.Substring(0, 4), ymd.Substring(4, 2), ymd.Substring(6, 2), memo, scode, money, minus, type, TestDb.Id, noteType);
		}

		static DataWindowControl List(Form f) { return Ui.Get<DataWindowControl>(f, "dw_list"); }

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
			Assert.Equal(3, dw.RowCount);
			Assert.Equal("지난달 이월 잔액", dw.GetItemString(1, "noteMemo"));
			Assert.Equal(70000, dw.GetItemDouble(1, "remain"));
			Assert.Equal(75000, dw.GetItemDouble(2, "remain"));
			Assert.Equal(74000, dw.GetItemDouble(3, "remain"));
			Close();
		}

		[Fact]
		public void AddedRowIsSavedWithAProofNumber() {
			var f = Open();
			Note("20240302", "1", 5000, "3월 수입");
			f.readDw();
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonAddNewLine");
				var dw = List(f);
				int row = dw.RowCount;
				Assert.Equal("I", dw.GetItemString(row, "row_status"));
				dw.SetItemString(row, "noteday", "15");
				dw.SetItemString(row, "notememo", "교재 구입");
				dw.SetItemString(row, "scode", "211");
				dw.SetItemDouble(row, "output", 20000);
				Ui.Click(f, "buttonUpdate");
				Assert.Contains("정정된 내용을 저장하였습니다.", ui.Messages);
			}
			Assert.Equal("20240315", Db("select noteDateYear || noteDateMonth || noteDateDay from noteData where noteMemo = '교재 구입'"));
			Assert.Equal("1", Db("select proofno from noteData where noteMemo = '교재 구입'"));
			Assert.Equal(20000L, Db("select noteMoney from noteData where noteMemo = '교재 구입'"));
			Close();
		}

		[Fact]
		public void EditedRowIsSaved() {
			var f = Open();
			Note("20240302", "2", 5000, "3월 지출", "211");
			f.readDw();
			var dw = List(f);
			dw.SetRow(2);
			dw.SetItemDouble(2, "output", 7000);
			Ui.Call(f, "dw_list_ItemChanged", dw, new Sybase.DataWindow.ItemChangedEventArgs { RowNumber = 2, ColumnName = "output", Data = "7000" });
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
			var dw = List(f);
			dw.SetRow(2);
			dw.SetItemString(2, "chk", "Y");
			dw.SetItemString(3, "chk", "Y");
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonDelete");
				Assert.Equal(new[] { "정말 삭제하시겠습니까 ?", "삭제하였습니다." }, ui.Messages);
			}
			Assert.Equal(0L, Db("select count(*) from noteData"));
			Assert.Equal(0L, Db("select count(*) from payTable"));
			Assert.Equal(0L, Db("select count(*) from chargeTable"));
			Assert.Equal(1, List(f).RowCount);
			Close();
		}

		[Fact]
		public void CopyingACheckedRowInsertsItAgain() {
			var f = Open();
			Note("20240302", "2", 5000, "3월 지출", "211");
			f.readDw();
			var dw = List(f);
			dw.SetRow(2);
			dw.SetItemString(2, "chk", "Y");
			using (Ui ui = new Ui()) Ui.Click(f, "buttonCopy");
			// the copy is dated today, for the user to re-date and save
			Assert.Equal(1L, Db("select count(*) from noteData where noteMemo = '3월 지출' and noteDateYear || noteDateMonth || noteDateDay = ?", System.DateTime.Today.ToString("yyyyMMdd")));
			Assert.Equal(2L, Db("select count(*) from noteData where noteMemo = '3월 지출'"));
			Close();
		}

		[Fact]
		public void CheckedRowMovesUpAndDownWithinItsDay() {
			var f = Open();
			Note("20240302", "2", 1000, "첫째", "211");
			Note("20240302", "2", 2000, "둘째", "211");
			f.readDw();
			List(f).SetItemString(3, "chk", "Y");
			using (Ui ui = new Ui()) Ui.Click(f, "labelMoveUp");
			Assert.Equal("둘째", Db("select noteMemo from noteData order by noteOrder limit 1"));
			Assert.Equal("둘째", List(f).GetItemString(2, "notememo"));
			List(f).SetItemString(2, "chk", "Y");
			using (Ui ui = new Ui()) Ui.Click(f, "labelMoveDown");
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
		public void MonthIsSavedToExcel() {
			var f = Open();
			Note("20240302", "2", 1000, "교재 구입", "211");
			f.readDw();
			string ls_file = System.IO.Path.Combine(TestDb.Dir, "cash.xls");
			Ui.Get<SaveFileDialog>(f, "saveFileDialog1").FileName = ls_file;
			using (Ui ui = new Ui()) Ui.Click(f, "labelExcel");
			string ls_text = System.IO.File.ReadAllText(ls_file);
			Assert.Contains("적요", ls_text);
			Assert.Contains("교재 구입", ls_text);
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
			Assert.Equal("년  예산을 초과하였습니다.", Ui.Get<Label>(a, "labelEstimate").Text);
			Assert.Equal(2L, Db("select count(*) from noteData where sCode = '211'"));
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
