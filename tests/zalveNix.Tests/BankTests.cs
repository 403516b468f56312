using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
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

		static string Kb() {
			return File("kb.html", "<html><body><table><tr><th>거래일자</th><th>적요</th><th>x</th><th>출금</th><th>입금</th><th>잔액</th></tr>"
				+ "<tr><td colspan=6>합계</td></tr><tr><td>2024.03.05</td><td></td><td></td><td>0</td><td>150,000</td><td>150,000</td></tr><tr><td>3월 보육료</td></tr></table></body></html>");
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
			Ui.ClickCell(dw, 1, "savechk");
			Ui.Get<ComboBox>(f, "comboBoxSCodeName").SelectedIndex = 1;
			Ui.Click(f, "buttonBatchApply");
			Assert.Equal("211", dw.GetItemString(1, "scode"));
			Assert.Equal("NN", dw.GetItemString(1, "savechk") + dw.GetItemString(2, "savechk"));
			Drag(dw, 1, 2);		// 끌어 선택: 시작 행은 누른 클릭으로, 나머지는 놓을 때 뒤집힌다
			Assert.Equal("YY", dw.GetItemString(1, "savechk") + dw.GetItemString(2, "savechk"));
			Drag(dw, 2, 1);
			Assert.Equal("NN", dw.GetItemString(1, "savechk") + dw.GetItemString(2, "savechk"));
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

		/// <summary>A row given a child number that matches no child is saved, and so are the rows after it.</summary>
		[Fact]
		public void ARowWithAnUnknownChildNumberDoesNotStopTheSave() {
			var f = Open<FormBankToNoteByExcel>("은행 엑셀 파일 가져오기");
			using (Ui ui = new Ui()) Load(f, "전북은행", Jb(), ui);
			var dw = Dw(f);
			Ui.Type(dw, 1, "chname", "9");		// 없는 아동 번호
			Ui.Type(dw, 1, "chargegubun", "7");
			Ui.Get<CheckBox>(f, "checkBoxWithoutSCode").Checked = true;
			Ui.Get<CheckBox>(f, "checkBoxSelectAll").Checked = true;
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonSave");
				Assert.Equal("현금 출납부에 저장하였습니다.", ui.Messages.Last());
			}
			Assert.Equal(2L, TestDb.Scalar("select count(*) from noteData"));
			main.Close();
		}

		/// <summary>A file whose last line is no transaction (a total) stops the load; the rows read before it are shown.</summary>
		[Fact]
		public void RowsReadBeforeAFailedLineAreShown() {
			var f = Open<FormBankToNoteByExcel>("은행 엑셀 파일 가져오기");
			var rows = Sheet(7, 1, 6, 4, 3);
			rows.Add(new[] { "", "합계", "", "20,000", "150,000", "", "" });
			string file = Html("dgb.xls", "<table><tr><td>번호</td>\n<td>거래일시</td>" + string.Concat(rows[0].Skip(2).Select(c => "<td>" + c + "</td>")) + "</tr>\n" + Tr(rows.Skip(1)) + "</table>\n");
			using (Ui ui = new Ui()) {
				Load(f, "대구은행", file, ui);
				Assert.StartsWith("지정하신 엑셀 파일을 여는데 문제가 있습니다2.", ui.Messages.Last());
			}
			var dw = Dw(f);
			Assert.Equal(2, dw.RowCount);
			Assert.Equal(2, dw.Grid.RowCount);
			main.Close();
		}

		/// <summary>Presses the mouse on the tick of one row and releases it on another's, as a user drags.</summary>
		static void Drag(DataWindowControl dw, int from, int to) {
			foreach (int r in new[] { from, to }) {
				Rectangle lr = dw.Grid.GetCellDisplayRectangle(dw.Grid.Columns["savechk"].Index, r - 1, false);
				Point lp = new Point(lr.X + lr.Width / 2, lr.Y + lr.Height / 2);
				Cursor.Position = dw.Grid.PointToScreen(lp);
				typeof(Control).GetMethod(r == from ? "OnMouseDown" : "OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(dw.Grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, lp.X, lp.Y, 0) });
			}
		}

		/// <summary>
		/// A bank's rows: a header, skip rows of the page's other lines, then a deposit and a withdrawal with
		/// the date, memo and amounts in the bank's columns (one amount column and an 입금/출금 column where type >= 0).
		/// </summary>
		static List<string[]> Sheet(int n, int date, int memo, int inc, int outc, int skip = 0, int type = -1, string day = "2024.03.05") {
			var l = new List<string[]> { Enumerable.Range(0, n).Select(i => "항목" + i).ToArray() };
			for (int k = 0; k < skip; k++) l.Add(Enumerable.Repeat("-", n).ToArray());
			foreach (var t in new[] { new[] { day, "3월 보육료", "150,000", "0", "입금" }, new[] { day.Replace("05", "06"), "교재 구입", "0", "20,000", "출금" } }) {
				string[] r = Enumerable.Repeat("1", n).ToArray();
				r[date] = t[0];
				r[memo] = t[1];
				if (type >= 0) { r[type] = t[4]; r[inc] = t[2] == "0" ? t[3] : t[2]; } else { r[inc] = t[2]; r[outc] = t[3]; }
				l.Add(r);
			}
			return l;
		}

		static string Tr(IEnumerable<string[]> rows, string cell = "td") {
			return string.Concat(rows.Select(r => "<tr>" + string.Concat(r.Select(c => "<" + cell + ">" + c + "</" + cell + ">")) + "</tr>\n"));
		}

		static string Html(string name, string body, Encoding enc = null) {
			return File(name, "<html><head></head>\n<body>\n" + body + "</body></html>\n", enc);
		}

		/// <summary>A page's table before the statement (account number and balance).</summary>
		static string Account(string label = "계좌번호") { return "<table><tr><td>" + label + "</td><td>123-456</td></tr></table>\n"; }

		/// <summary>A .xls of the rows; with dates, a yyyy.MM.dd text goes in as a date cell.</summary>
		static string Xls(string name, List<string[]> rows, string author = null, bool dates = false) {
			var lwb = new NPOI.HSSF.UserModel.HSSFWorkbook();
			var lsh = lwb.CreateSheet("Sheet1");
			var lstyle = lwb.CreateCellStyle();
			lstyle.DataFormat = lwb.CreateDataFormat().GetFormat("yyyy-mm-dd");
			for (int r = 0; r < rows.Count; r++) {
				var lrow = lsh.CreateRow(r);
				for (int c = 0; c < rows[r].Length; c++) {
					var lcell = lrow.CreateCell(c);
					DateTime ld;
					if (dates && DateTime.TryParseExact(rows[r][c], "yyyy.MM.dd", null, System.Globalization.DateTimeStyles.None, out ld)) {
						lcell.SetCellValue(ld);
						lcell.CellStyle = lstyle;
					} else lcell.SetCellValue(rows[r][c]);
				}
			}
			if (author != null) { lwb.CreateInformationProperties(); lwb.SummaryInformation.Author = author; }
			string ls = Path.Combine(TestDb.Dir, name);
			using (var lfs = System.IO.File.Create(ls)) lwb.Write(lfs);
			return ls;
		}

		/// <summary>Loads each bank's file with the load button; every bank shows the deposit and the withdrawal.</summary>
		static void LoadEach(params (string bank, Func<string> file)[] banks) {
			var f = Open<FormBankToNoteByExcel>("은행 엑셀 파일 가져오기");
			var dw = Dw(f);
			var got = new List<string>();
			foreach (var b in banks) {
				string ls_file = b.file();
				using (Ui ui = new Ui()) Load(f, b.bank, ls_file, ui);
				got.Add(b.bank + ": " + string.Join("; ", Enumerable.Range(1, dw.RowCount).Select(r => dw.GetItemString(r, "notedate") + " "
					+ dw.GetItemString(r, "notememo") + " " + dw.GetItemDouble(r, "notemoney") + " " + dw.GetItemString(r, "datatype")).OrderBy(x => x)));
			}
			Assert.Equal(banks.Select(b => b.bank + ": 20240305 3월 보육료 150000 1; 20240306 교재 구입 20000 2"), got);
			main.Close();
		}

		[Fact]
		public void ExcelSheetsOfEachBankLoad() {
			var sh = Sheet(6, 0, 5, 3, 4);
			sh[0][1] = "시간";
			LoadEach(("새마을금고", () => Xls("kfcc.xls", Sheet(7, 0, 3, 6, 4))),
				("광주은행", () => Xls("kj.xls", Sheet(9, 0, 2, 7, 6, skip: 7, day: "2024/03/05"))),
				("경남은행", () => Xls("kn.xls", Sheet(6, 0, 5, 3, 3, type: 2))),
				("수협", () => Xls("suhyup.xls", Sheet(4, 0, 2, 3, 3, type: 1))),
				("동양CMA", () => Xls("cma.xls", Sheet(6, 0, 1, 5, 4, skip: 3))),
				("하나은행", () => Xls("hana.xls", Sheet(5, 0, 2, 3, 4, skip: 5, day: "2024-03-05"))),
				("신한은행", () => Xls("sh.xls", sh, "Microsoft Office9 User")),
				("신한은행", () => Html("sh2.xls", "<table>" + Tr(Sheet(6, 0, 5, 4, 3, skip: 6)) + "</table>\n")));
		}

		/// <summary>A 동양CMA sheet of date cells, read on a Korean system: the note date is the day without the cell's time.</summary>
		[Fact]
		public void DateCellsOfACmaSheetGiveTheDayAlone() {
			var rows = Sheet(6, 0, 1, 5, 4, skip: 3);
			for (int k = 1; k <= 3; k++) rows[k][0] = "";		// 날짜 열이 날짜로 읽히도록
			var lci = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ko-KR");
			try {
				LoadEach(("동양CMA", () => Xls("cma2.xls", rows, dates: true)));
			} finally {
				System.Threading.Thread.CurrentThread.CurrentCulture = lci;
			}
		}

		[Fact]
		public void HtmlPagesOfEachBankLoad() {
			var nh = Sheet(7, 1, 6, 3, 2);
			nh[0][1] = "거래시간";
			var hana = Sheet(6, 1, 2, 4, 5, day: "2024-03-05");
			hana[0][5] = "거래특이사항";
			var woori = Sheet(5, 0, 2, 4, 3);
			woori[0][3] = "찾으신금액";
			// 거래일시 줄부터 읽는 은행: 머리 행이 한 줄에서 나뉜다
			Func<string, List<string[]>, string> split = (name, rows) => Html(name, "<table><tr><td>번호</td>\n<td>거래일시</td>"
				+ string.Concat(rows[0].Skip(2).Select(c => "<td>" + c + "</td>")) + "</tr>\n" + Tr(rows.Skip(1)) + "</table>\n");
			var pusan = Sheet(6, 1, 3, 4, 5);
			LoadEach(("씨티은행", () => Html("citi.xls", "<table>" + Tr(Sheet(7, 0, 3, 6, 5)) + "</table>\n")),
				("농협", () => Html("nh.xls", "<table>" + Tr(nh) + "</table>\n")),
				("농협", () => Html("nh2.xls", Account() + "<table>" + Tr(Sheet(7, 1, 6, 3, 2)) + "</table>\n")),
				("대구은행", () => split("dgb.xls", Sheet(7, 1, 6, 4, 3))),
				("우체국", () => Html("epost.xls", "<table>" + Tr(Sheet(6, 0, 5, 2, 3, skip: 9)) + "</table>\n")),
				("하나은행", () => Html("hana2.xls", Account() + "<table>" + Tr(hana) + "</table>\n")),
				("기업은행", () => split("ibk.xls", Sheet(6, 1, 5, 3, 2))),
				("국민은행", () => Html("kb.xls", Account("출금가능금액") + "<table>" + Tr(Sheet(7, 0, 3, 6, 5)) + "</table>\n")),
				("국민은행", () => Html("kb4.xls", Account("출금가능금액") + "<table>" + Tr(Sheet(7, 0, 3, 6, 5, day: "24.03.05")) + "</table>\n")),
				("국민은행", () => Html("kb2.xls", "<meta charset=\"UTF-8\">\n" + Account() + "<table>" + Tr(Sheet(6, 0, 2, 5, 4)) + "</table>\n", Encoding.UTF8)),
				("국민은행", () => Html("kb3.xls", Account() + "<table>" + Tr(Sheet(8, 1, 7, 3, 2)) + "</table>\n")),
				("외환은행", () => Html("keb.xls", Account() + "<table>" + Tr(Sheet(6, 0, 5, 3, 2, skip: 4, day: "2024.03.05 10:00")) + "</table>\n")),
				("부산은행", () => Html("pusan.xls", "<table>\n<thead>" + Tr(pusan.Take(1), "th") + "</thead>\n" + Tr(pusan.Skip(1)) + "</table>\n")),
				("신협", () => Html("cu.xls", "<table><tr><td>\n<table>\n" + Tr(Sheet(8, 1, 7, 3, 2, skip: 1)) + "</table>\n</td></tr></table>\n")),
				("우리은행", () => Html("woori.xls", Account() + "<table>" + Tr(woori) + "</table>\n")),
				("우리은행", () => Html("woori2.xls", Account() + "<table>" + Tr(Sheet(6, 1, 3, 5, 4, skip: 1)) + "</table>\n")));
		}

		[Fact]
		public void DelimitedTextOfTheBankLoads() {
			string csv = string.Join("\r\n", Sheet(6, 0, 5, 2, 1, skip: 1).Select(r => "\"" + string.Join("\",\"", r) + "\""));
			LoadEach(("제일은행", () => File("sc.csv", csv)));
		}

		/// <summary>
		/// On each bank screen a bank line divided into three: amounts typed into two parts give the third the rest;
		/// a part ticked by a click and deleted leaves two that still add up to the bank amount.
		/// </summary>
		[Fact]
		public void DividedLinesPartsAddUpToTheBankAmount() {
			var f = Open<FormBankToNoteByExcel>("은행 엑셀 파일 가져오기");
			using (Ui ui = new Ui()) Load(f, "전북은행", Jb(), ui);
			Divide(f, Dw(f), 2);
			// 아래에 다른 줄이 있는 나눈 줄: 가운데 부분을, 다음에 마지막 부분을 지워도 은행 금액이 맞는다
			var dw = Dw(f);
			using (new Ui()) for (int i = 0; i < 2; i++) { Ui.ClickCell(dw, 1, "notememo"); Ui.Click(f, "buttonDivide"); }
			Ui.Type(dw, 1, "notemoney", "5000");
			Ui.Type(dw, 2, "notemoney", "6000");
			foreach (double[] l in new[] { new[] { 5000.0, 15000, 150000 }, new[] { 20000.0, 150000 } }) {
				Ui.ClickCell(dw, 2, "savechk");
				Ui.Click(f, "buttonDelete");
				Assert.Equal(l, Enumerable.Range(1, dw.RowCount).Select(r => dw.GetItemDouble(r, "notemoney")));
			}
			var f2 = Ui.Menu<FormBankToNote>(main, "은행 거래내역 가져오기");
			using (Ui ui = new Ui()) {
				Pick(ui, f2, Kb());
				Ui.Click(f2, "buttonLoad");
			}
			Divide(f2, Dw(f2, "dw_bank"), 1);
			main.Close();
		}

		static void Divide(Form f, DataWindowControl dw, int row) {
			using (new Ui()) for (int i = 0; i < 2; i++) { Ui.ClickCell(dw, row, "notememo"); Ui.Click(f, "buttonDivide"); }
			Ui.Type(dw, row, "notemoney", "100000");
			Ui.Type(dw, row + 1, "notemoney", "30000");
			Assert.Equal(new[] { 100000.0, 30000, 20000 }, Enumerable.Range(row, 3).Select(r => dw.GetItemDouble(r, "notemoney")));
			Ui.ClickCell(dw, row + 1, "savechk");
			Ui.Click(f, "buttonDelete");
			Assert.Equal(new[] { 100000.0, 50000 }, Enumerable.Range(row, 2).Select(r => dw.GetItemDouble(r, "notemoney")));
			Ui.ClickCell(dw, row + 1, "savechk");	// 마지막 부분을 지우면 남은 줄이 은행 금액을 다 갖는다
			Ui.Click(f, "buttonDelete");
			Assert.Equal(150000.0, dw.GetItemDouble(row, "notemoney"));
		}

		[Fact]
		public void FetchersReadSavedFilesAndEndOnTheStandIns() {
			VendorServer.Start();	// http_proxy as the README's start sets it, before the first web request (Mono keeps the proxy it first reads)
			var f = Open<FormBankToNote>("은행 거래내역 가져오기");
			var dw = Dw(f, "dw_bank");
			string kb = Kb();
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
