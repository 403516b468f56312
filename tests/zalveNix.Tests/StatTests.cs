/*
 * Opens each statistics screen from the main menu, on the notes built by Data, and checks the sums
 * its dw_list shows. PickCode answers the code tree dialog that a screen opens from its mouse-up
 * handler. Print clicks run inside a Ui block, and each test closes the main window at its end.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	/// <summary>The statistics screens (menu 통계), opened and driven as the user does.</summary>
	public class StatTests {
		static DataWindowControl Dw(Form f) { return Ui.Get<DataWindowControl>(f, "dw_list"); }

		/// <summary>An income account 412 with 10,000 in February and 30,000 + 5,000 in March 2026.</summary>
		static void Data() {
			TestDb.Login();
			PrintTests.Code("1", "400", "410", "412", "필요경비");
			PrintTests.Code("2", "200", "210", "211", "수용비");
			PrintTests.Note("1", "412", "1", 30000, "3월");
			PrintTests.Note("1", "412", "2", 5000, "3월 둘째");
			// The update matches only proof 1, moving its 30000 to February. Proof 3 is added
			// after it, so March holds 5000 + 30000.
			TestDb.Exec("update noteData set noteDateMonth = '02' where proofno = '1'");
			PrintTests.Note("1", "412", "3", 30000, "3월");
			PrintTests.Note("2", "211", "4", 700, "지출");
		}

		/// <summary>Picks account 412 in the code tree dialog the screen opens.</summary>
		static void PickCode(Ui ui) {
			ui.When<FormCodeTree>(d => { Ui.Get<TextBox>(d, "textBoxSCode").Text = "412"; Ui.Click(d, "buttonOK"); });
		}

		[Fact]
		public void MonthlyBalanceSumsTheMonthRangeOfEachAccountAndPrints() {
			Data();
			var main = Ui.Main();
			var f = Ui.Menu<FormMonthStat>(main, "월별 대차표");
			// Indexes 1 and 2 pick February through March, so 412 sums 30000 + 5000 + 30000 =
			// 65000.
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 1;
			Ui.Get<ComboBox>(f, "comboBoxMonthTo").SelectedIndex = 2;
			DataWindowControl dw = Dw(f);
			int r = dw.FindRow("scode = '412'", 1, dw.RowCount);
			Assert.Equal(65000, dw.GetItemDouble(r, "monthincome"));
			Assert.Equal("기간 : 2026 년 2 월 ~ 3 월", dw.Describe("t_month.text"));
			using (Ui ui = new Ui()) Ui.Click(f, "buttonPrint");
			main.Close();
		}

		[Fact]
		public void LastMonthComparisonListsBothMonthsForOneOrAllAccounts() {
			Data();
			var main = Ui.Main();
			var f = Ui.Menu<FormPrevMonthStat>(main, "지난 달 대비 계정별 현황");
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 2;
			DataWindowControl dw = Dw(f);
			// Month index 2 is March. money1 is expected to hold February's 30000, and money2 the
			// two March amounts.
			Assert.Equal(new double[] { 30000 }, Enumerable.Range(1, dw.RowCount).Select(i => dw.GetItemDouble(i, "money1")).Where(m => m != 0));
			Assert.Equal(new double[] { 5000, 30000 }, Enumerable.Range(1, dw.RowCount).Select(i => dw.GetItemDouble(i, "money2")).Where(m => m != 0).OrderBy(m => m));
			Assert.Equal("2 월 통계", dw.Describe("t_prev.text"));
			using (Ui ui = new Ui()) {
				PickCode(ui);
				// The handler opens the code tree, which PickCode answers, so account 412 is
				// chosen before the print click.
				Ui.Call(f, "textBox1_MouseUp", f, null);
				Ui.Click(f, "labelPrint");
			}
			Assert.Equal("필요경비", Ui.Get<TextBox>(f, "textBoxCodeName").Text);
			main.Close();
		}

		[Fact]
		public void CodeMonthStatShowsTwelveMonthlySumsAndLoadingDoesNotTakeTheFocus() {
			Data();
			var main = Ui.Main();
			var f = Ui.Menu<FormCodeMonthStat>(main, "지정 계정 월별 통계");
			using (Ui ui = new Ui()) {
				PickCode(ui);
				Ui.Call(f, "textBox1_MouseUp", f, null);
			}
			// Messages are pumped ten times before the asserts, so queued events have run when
			// focus and loading forms are checked.
			for (int i = 0; i < 10; i++) Application.DoEvents();
			DataWindowControl dw = Dw(f);
			// cash1 to cash4 are the first four months: 30000 in February and 30000 + 5000 = 35000
			// in March.
			Assert.Equal(new double[] { 0, 30000, 35000, 0 }, new[] { 1, 2, 3, 4 }.Select(m => dw.GetItemDouble(1, "cash" + m)));
			Assert.Same(f, main.ActiveMdiChild);
			Assert.Empty(Application.OpenForms.OfType<FormLoading>());
			main.Close();
		}

		[Fact]
		public void CodeYearStatShowsTheYearlySums() {
			Data();
			var main = Ui.Main();
			var f = Ui.Menu<FormCodeYearStat>(main, "지정 계정 년도별 통계");
			using (Ui ui = new Ui()) {
				PickCode(ui);
				Ui.Call(f, "textBoxCodeName_MouseUp", f, null);
			}
			DataWindowControl dw = Dw(f);
			// Yearly rows are found by their label. 2026 holds all 65000 and 2025 none.
			Assert.Equal(65000, dw.GetItemDouble(dw.FindRow("iodate = '2026 년'", 1, dw.RowCount), "amoney"));
			Assert.Equal(0, dw.GetItemDouble(dw.FindRow("iodate = '2025 년'", 1, dw.RowCount), "amoney"));
			main.Close();
		}

		[Fact]
		public void TrialBalanceListsIncomeAndExpensePrintsAndHidesTheBudget() {
			Data();
			var main = Ui.Main();
			var f = Ui.Menu<FormAllCodeMonthly>(main, "합계 시산표");
			DataWindowControl dw = Dw(f);
			int r = dw.FindRow("scode = '412'", 1, dw.RowCount);
			Assert.Equal(65000, dw.GetItemDouble(r, "income"));
			using (Ui ui = new Ui()) Ui.Click(f, "buttonPrint");
			// Choosing no budget hides the budget column on screen. After printing again, it is
			// also hidden on dw_print.
			Ui.Get<RadioButton>(f, "radioButtonShowBudgetNo").Checked = true;
			Assert.Equal("0", dw.Describe("budget.visible"));
			using (Ui ui = new Ui()) Ui.Click(f, "buttonPrint");
			Assert.Equal("0", Ui.Get<DataWindowControl>(f, "dw_print").Describe("budget.visible"));
			main.Close();
		}
	}
}
