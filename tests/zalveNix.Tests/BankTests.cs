using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	/// <summary>The bank part: FormBankToNoteByExcel (bank files) and FormBankToNote (fetchers).</summary>
	public class BankTests {
		static FormZalveNixMain main;

		static T Open<T>(string title) where T : Form {
			TestDb.Login();
			// 은행 추가 프로그램의 stand-in 들은 프로그램 옆에 있다 (TestDb 는 .sql/.pbl 만 옮긴다)
			foreach (string ls in new[] { "WDApp.exe", "httpcapp.exe" })
				if (AppDomain.CurrentDomain.BaseDirectory != Application.StartupPath + "/")
					System.IO.File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ls), Path.Combine(Application.StartupPath, ls), true);
			main = Ui.Main();
			return Ui.Menu<T>(main, title);
		}

		/// <summary>A file the test makes, in code page 949 unless given.</summary>
		static string File(string name, string text, Encoding enc = null) {
			string ls = Path.Combine(TestDb.Dir, name);
			System.IO.File.WriteAllBytes(ls, (enc ?? Encoding.GetEncoding(949)).GetBytes(text));
			return ls;
		}

		static string Table(params string[] rows) {
			StringBuilder sb = new StringBuilder("<html><body><table>");
			foreach (string r in rows) sb.Append("<tr><td>" + r.Replace("|", "</td><td>") + "</td></tr>");
			return sb.Append("</table></body></html>").ToString();
		}

		/// <summary>Answers the next file dialog of the form with the file.</summary>
		static void Pick(Ui ui, Form f, string file) {
			OpenFileDialog d = Ui.Get<OpenFileDialog>(f, "openFileDialog1");
			ui.When<Form>(x => {
				Ui.Get<ComboBox>(d, "fileNameComboBox").Text = file;
				Ui.Click(d, "openSaveButton");
			});
		}

		static DataWindowControl Dw(Form f, string name = "dw_list") { return Ui.Get<DataWindowControl>(f, name); }

		static void Load(Form f, string bank, string file, Ui ui) {
			ComboBox cb = Ui.Get<ComboBox>(f, "comboBoxBank");
			cb.SelectedIndex = cb.Items.IndexOf(bank);
			Pick(ui, f, file);
			Ui.Click(f, "buttonLoad");
		}

		static string Jb() {
			return File("jb.xls", Table("번호|거래일자|출금|입금|잔액|적요", "1|2024.03.05|0|150,000|150,000|3월 보육료", "2|2024.03.06|20,000|0|130,000|교재 구입"));
		}

		static void Code(string scode, string type, string text) {
			TestDb.Exec("insert into codeTable (noteid, ACode, c_year, SCode, LCode, MCode, SCodeText, type, LCodeText, MCodeText) values (?, ?, '2012', ?, ?, ?, ?, ?, ' ', ' ')",
				TestDb.Id, scode + "1", scode, scode.Substring(0, 2), scode, text, type);
		}

		[Fact]
		public void BankFileRowsGetCodesAndAreSavedToTheCashBook() {
			var f = Open<FormBankToNoteByExcel>("은행 엑셀 파일 가져오기");
			Code("411", "1", "보육료");
			Code("211", "2", "교재교구비");
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, minus, dataType, noteid, proofno, noteOrder, noteType) values ('2024', '02', '05', '3월 보육료', '411', 1, 'N', '1', ?, '1', 10, 1)", TestDb.Id);
			Ui.Call(f, "FormBankToNoteByExcel_Activated", f, EventArgs.Empty);
			using (Ui ui = new Ui()) Load(f, "전북은행", Jb(), ui);
			var dw = Dw(f);
			Assert.Equal(2, dw.RowCount);
			Assert.Equal("20240306", dw.GetItemString(1, "notedate"));
			Assert.Equal("2", dw.GetItemString(1, "datatype"));
			Assert.Equal("411", dw.GetItemString(2, "scode"));		// 자동 계정
			Assert.True(dw.IsItemNull(1, "scode"));
			dw.SetItemString(1, "savechk", "Y");
			Ui.Get<ComboBox>(f, "comboBoxSCodeName").SelectedIndex = 1;
			Ui.Click(f, "buttonBatchApply");
			Assert.Equal("211", dw.GetItemString(1, "scode"));
			Ui.Get<CheckBox>(f, "checkBoxSelectAll").Checked = true;
			Assert.Equal("Y", dw.GetItemString(2, "savechk"));
			var cash = Ui.Menu<FormCashManager>(main, "현금 출납부");
			using (Ui ui = new Ui()) Ui.Click(f, "buttonSave");
			Assert.Equal(2L, TestDb.Scalar("select count(*) from bankNoteTable"));
			Assert.Equal(20000L, TestDb.Scalar("select noteMoney from noteData where sCode = '211' and noteDateDay = '06'"));
			Ui.Get<ComboBox>(cash, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(cash, "comboBoxMonth").SelectedIndex = 3;
			cash.readDw();
			Assert.Equal(3, Dw(cash).RowCount);
			main.Close();
		}

		[Fact]
		public void DeletingADividedRowRebalancesItsGroup() {
			var f = Open<FormBankToNoteByExcel>("은행 엑셀 파일 가져오기");
			using (Ui ui = new Ui()) {
				Load(f, "전북은행", Jb(), ui);
				var dw = Dw(f);
				for (int i = 0; i < 3; i++) { dw.SetRow(2); Ui.Click(f, "buttonDivide"); }
				Assert.Equal(new[] { 1.0, 2, 2, 3 }, new[] { dw.GetItemDouble(2, "status"), dw.GetItemDouble(3, "status"), dw.GetItemDouble(4, "status"), dw.GetItemDouble(5, "status") });
				dw.SetItemDouble(2, "notemoney", 100000);
				dw.SetItemDouble(3, "notemoney", 30000);
				dw.SetItemDouble(4, "notemoney", 15000);
				dw.SetItemDouble(5, "notemoney", 5000);
				dw.SetItemString(3, "savechk", "Y");
				Ui.Click(f, "buttonDelete");
				Assert.Equal(4, dw.RowCount);
				Assert.Equal(100000, dw.GetItemDouble(2, "notemoney"));
				Assert.Equal(35000, dw.GetItemDouble(4, "notemoney"));
			}
			main.Close();
		}

		[Fact]
		public void FetchersReadSavedFilesAndEndOnTheStandIns() {
			VendorServer.Start();	// http_proxy as the README's start sets it, before the first web request (Mono keeps the proxy it first reads)
			var f = Open<FormBankToNote>("은행 거래내역 가져오기");
			var dw = Dw(f, "dw_bank");
			string kb = File("kb.html", "<html><body><table><tr><th>거래일자</th><th>적요</th><th>x</th><th>출금</th><th>입금</th><th>잔액</th></tr>"
				+ "<tr><td colspan=6>합계</td></tr><tr><td>2024.03.05</td><td></td><td></td><td>0</td><td>150,000</td><td>150,000</td></tr><tr><td>3월 보육료</td></tr></table></body></html>");
			string sh = File("sh.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><r><R_RIBD1110_1><a value=\"2024-03-06\"/><b/><c/><d value=\"20,000\"/><e value=\"0\"/><f value=\"교재 구입\"/><g value=\"1\"/></R_RIBD1110_1></r>", Encoding.UTF8);
			foreach (string[] a in new[] { new[] { "0", kb }, new[] { "2", sh } }) {
				TestDb.Exec("update zalveNixInformation set bankType = ?", a[0]);
				Ui.Call(f, "loadBankType");
				using (Ui ui = new Ui()) {	// 파일 대화상자마다 새 Ui (한 Ui 는 같은 대화상자 창을 한 번만 다룬다)
					Pick(ui, f, a[1]);
					Ui.Click(f, "buttonLoad");
				}
			}
			Assert.Equal(2, dw.RowCount);
			Assert.Equal("20240305", dw.GetItemString(1, "notedate"));
			Assert.Equal("3월 보육료", dw.GetItemString(1, "notememo"));
			Assert.Equal("1", dw.GetItemString(1, "datatype"));
			Assert.Equal("교재 구입", dw.GetItemString(2, "notememo"));
			Assert.Equal(20000, dw.GetItemDouble(2, "notemoney"));
			Assert.Equal("03", dw.GetItemString(2, "c_month"));
			// 온라인: 은행 사이트와 추가 프로그램에 닿지 못하면 각자의 끝에서 멈춘다
			using (Ui ui = new Ui()) {
				foreach (string type in new[] { "5", "7", "9", "15", "14", "11" }) {
					TestDb.Exec("update zalveNixInformation set bankType = ?, accountNumber = '123456789012', sn = '1234567890123'", type);
					Ui.Call(f, "loadBankType");
					Ui.Click(f, "buttonLoad");
				}
				Assert.Equal(2, dw.RowCount);
				Assert.Contains("기업 계좌 정보를 가져오는데 문제가 있습니다.", ui.Messages);
			}
			main.Close();
		}
	}
}
