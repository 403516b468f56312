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
				try {
				System.IO.File.AppendAllText("/tmp/bank_dbg.log", "dialog " + x.GetType().FullName + "\n");
				Ui.Get<ComboBox>(d, "fileNameComboBox").Text = file;
				Ui.Click(d, "openSaveButton");
				} catch (Exception e) { System.IO.File.AppendAllText("/tmp/bank_dbg.log", e.ToString()); x.Close(); }
			});
		}

		static DataWindowControl Dw(Form f, string name = "dw_list") { return Ui.Get<DataWindowControl>(f, name); }

		static void Load(Form f, string bank, string file, Ui ui) {
			ComboBox cb = Ui.Get<ComboBox>(f, "comboBoxBank");
			cb.SelectedIndex = cb.Items.IndexOf(bank);
			Pick(ui, f, file);
			Ui.Click(f, "buttonLoad");
		}

		[Fact]
		public void JbExcelLoads() {
			var f = Open<FormBankToNoteByExcel>("은행 엑셀 파일 가져오기");
			string ls = File("jb.xls", Table("번호|거래일자|출금|입금|잔액|적요", "1|2024.03.05|0|150,000|150,000|3월 보육료", "2|2024.03.06|20,000|0|130,000|교재 구입"));
			using (Ui ui = new Ui()) Load(f, "전북은행", ls, ui);
			var dw = Dw(f);
			Assert.Equal(2, dw.RowCount);
			Assert.Equal("20240306", dw.GetItemString(1, "notedate"));
			Assert.Equal("2", dw.GetItemString(1, "datatype"));
			Assert.Equal(150000, dw.GetItemDouble(2, "notemoney"));
			Assert.Equal("03", dw.GetItemString(2, "c_month"));
			main.Close();
		}
	}
}
