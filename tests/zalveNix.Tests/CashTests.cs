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
	}
}
