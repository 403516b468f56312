using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	public class ChargesTests {
		static void Children() {
			TestDb.Exec("insert into classTable (noteid, classCode, className) values (?, '1', '햇님반')", TestDb.Id);
			TestDb.Exec("insert into childTable (noteid, chstatus, classNo, chcaregb, chName, chpincome, chvisible, chsidate, chptel) values (?, '1', '1', '0101', '김가람', 150000, 'Y', '05', '010-1')", TestDb.Id);
			TestDb.Exec("insert into childTable (noteid, chstatus, classNo, chcaregb, chName, chpincome, chvisible, chsidate, chptel) values (?, '1', '1', '0101', '이나래', 120000, 'Y', '10', '010-2')", TestDb.Id);
		}

		// 2024 년 3 월 보육료: 두 아동이 한 수입 결의서(noteNo 1)에 묶여 있습니다.
		static void Charges(string money = "chargeMoney", string text = "chargeMoneyText", string noteNoColumn = "cashTableNoteNo", int gubun = 0) {
			Children();
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, dataType, noteid) values ('2024', '03', '05', '김가람 아동외 1 명 보육료 수입', '111', 270000, '1', ?)", TestDb.Id);
			for (int c = 1; c <= 2; c++)
				TestDb.Exec("insert into chargeTable (noteid, childNo, chargeDateYear, chargeDateMonth, chargeDateDay, chargeMonth, chargeGubun, " + money + ", " + text + ", " + noteNoColumn + ") values (?, ?, '2024', '03', '05', '03', ?, ?, '20240305', 1)", TestDb.Id, c, gubun, c == 1 ? 150000 : 120000);
		}

		/// <summary>The next file dialog of the screen saves to as_path.</summary>
		static void SaveTo(Ui ui, FileDialog dlg, string as_path) {
			ui.When<Form>(d => {
				Ui.Get<ComboBox>(dlg, "fileNameComboBox").Text = as_path;
				typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
			});
		}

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
			Assert.Equal(2, dw.RowCount);
			Assert.Equal("이나래", dw.GetItemString(2, "childname"));
			string ls_file = Path.Combine(TestDb.Dir, "month.xls");
			using (Ui ui = new Ui()) {
				dw.SetRow(1);
				dw.SetItemDouble(1, "chargemoney", 100000);
				Ui.Call(f, "dw_list_ItemChanged", dw, new Sybase.DataWindow.ItemChangedEventArgs { RowNumber = 1 });
				Ui.Click(f, "buttonSave");
				Assert.Equal(220000L, TestDb.Scalar("select noteMoney from noteData"));
				dw.SetRow(2);
				Ui.Click(f, "buttonDelete");
				Assert.Equal(100000L, TestDb.Scalar("select noteMoney from noteData"));
				Assert.Equal(1L, TestDb.Scalar("select count(*) from chargeTable"));
				SaveTo(ui, Ui.Get<FileDialog>(f, "saveFileDialog1"), ls_file);
				Ui.Click(f, "buttonExcel");
				Ui.Click(f, "buttonPrint");
			}
			Assert.Contains("김가람", File.ReadAllText(ls_file));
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
			Charges("chargeEtcMoney", "chargeEtcMoneyText", "cashTableNoteNo2", 1);
			Ledger<FormChargeMonthList2>("월별 수입자 부담금 대장 (보육료 수납 일기장)", 1);
		}

		[Fact]
		public void ChargeMonthList3SpecialActivities() {
			TestDb.Login();
			Charges(gubun: 9);
			Ledger<FormChargeMonthList3>("특별활동비대장", 2);
		}

		[Fact]
		public void ChargeNotAcceptListsUnpaidChildren() {
			TestDb.Login();
			Charges();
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
				Assert.Equal(new[] { "엑셀 파일로 저장하였습니다." }, ui.Messages);
			}
			Assert.Contains("이나래", File.ReadAllText(ls_file));
			main.Close();
		}

		[Fact]
		public void GovMonthListSavesEditsAndDeletes() {
			TestDb.Login();
			Children();
			var main = Ui.Main();
			var f = Ui.Menu<FormGovMonthList>(main, "정부 보조금 대장");
			Month(f, -1);
			Ui.Get<CheckBox>(f, "checkBoxChild").Checked = false;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			using (Ui ui = new Ui()) {
				dw.SetRow(1);
				dw.SetItemString(1, "chargedate", "20240320");
				dw.SetItemDouble(1, "chargemoney", 394000);
				Ui.Call(f, "dw_list_ItemChanged", dw, new Sybase.DataWindow.ItemChangedEventArgs { RowNumber = 1 });
				Ui.Click(f, "buttonSave");
				Assert.Equal("202403:394000:햇님반", TestDb.Scalar("select yearMonth||':'||chargeMoney||':'||classname from govMonth"));
				int r = dw.FindRow("childno = 1", 1, dw.RowCount);
				dw.SetRow(r);
				Assert.Equal("N", dw.GetItemString(r, "row_status"));
				dw.SetItemDouble(r, "chargemoney", 400000);
				Ui.Call(f, "dw_list_ItemChanged", dw, new Sybase.DataWindow.ItemChangedEventArgs { RowNumber = r });
				Ui.Click(f, "buttonSave");
				Assert.Equal(400000L, TestDb.Scalar("select chargeMoney from govMonth"));
				Ui.Click(f, "buttonPrint");
				dw.SetRow(dw.FindRow("childno = 1", 1, dw.RowCount));
				Ui.Click(f, "buttonDelete");
				Assert.Equal(0L, TestDb.Scalar("select count(*) from govMonth"));
			}
			main.Close();
		}

		[Fact]
		public void AutoChargeListsTheMonthsFeesAndSaves() {
			TestDb.Login();
			Children();
			var main = Ui.Main();
			var f = Ui.Menu<FormAutoCharge>(main, "월별 보육료 일괄 저장");
			Month(f, 0);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			Assert.Equal("20240305", dw.GetItemString(1, "chargedate"));
			Assert.Equal(120000, dw.GetItemDouble(2, "chargemoney"));
			using (Ui ui = new Ui()) {
				dw.SetRow(2);
				Ui.Click(f, "buttonDelete");
				Assert.Equal(1, dw.RowCount);
				// 저장 후 주 화면을 거쳐 현금 출납부를 다시 읽습니다.
				Ui.Click(f, "buttonSave");
				Assert.Equal(new[] { "정정하였습니다." }, ui.Messages);
			}
			main.Close();
		}

		[Fact]
		public void ChargeListFiltersLayoutsRemarksAndDeletesAPayment() {
			TestDb.Login();
			Charges();
			var main = Ui.Main();
			var f = Ui.Menu<FormChargeList>(main, "년간 보육료 대장");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2006;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			Ui.Get<RadioButton>(f, "radioButtonManager").Checked = true;
			Assert.Equal("dw_charge_3to2", dw.DataWindowObject);
			Ui.Get<TextBox>(f, "textBoxChildName").Text = "가람";
			Ui.Click(f, "buttonSearch");
			Assert.Equal(1, dw.RowCount);
			Assert.Equal("보육료", dw.GetItemString(1, "gubun"));
			Assert.Equal(150000, dw.GetItemDouble(1, "month03"));
			using (Ui ui = new Ui()) {
				dw.SetItemString(1, "chargememo", "3월 분납");
				Ui.Click(f, "buttonUpdate");
				Assert.Equal("3월 분납", TestDb.Scalar("select cMemo from chargeMemoTable where childNo = 1 and cMemoYear = '2024'"));
				dw.SetRow(1);
				dw.SetColumn("month03");
				Ui.Click(f, "buttonDelete");
				Ui.Click(f, "buttonPrint");
			}
			Assert.Equal("120000:김가람 아동의 보육료 수입", TestDb.Scalar("select noteMoney||':'||noteMemo from noteData"));
			Assert.Equal(0d, dw.GetItemDouble(1, "month03"));
			main.Close();
		}

		[Fact]
		public void ChargeMiniListShowsTheYear() {
			TestDb.Login();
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
			FormZalveNixMain.is_versionType = "Register";
			try {
				var main = Ui.Main();
				var f = Ui.Menu<FormChargeMonthList>(main, "월별 보육료 대장 (보육료 수납 일기장)");
				using (Ui ui = new Ui()) {
					ui.When<FormAddChargeInChargeMonthList>(d => {
						Assert.Same(main, d.Owner);
						var dl = Ui.Get<DataWindowControl>(d, "dw_list");
						Ui.Click(d, "buttonDetailAdd");
						dl.SetItemString(1, "chname", "1");
						Ui.Call(d, "dw_list_ItemChanged", dl, new Sybase.DataWindow.ItemChangedEventArgs { RowNumber = 1, ColumnName = "chname", Data = "1" });
						dl.SetItemDouble(1, "chargegubun", 6);
						Ui.Click(d, "buttonAddCash");
					});
					Ui.Click(f, "buttonAdd");
					Assert.EndsWith("보육료 대장에만 기재를 하시겠습니까 ?", ui.Messages[0]);
					Assert.Equal("저장하였습니다.", ui.Messages[1]);
				}
				Assert.Equal("150000:6:0", TestDb.Scalar("select chargeMoney||':'||chargeGubun||':'||cashTableNoteNo from chargeTable where childNo = 1"));
				Assert.Equal(1, Ui.Get<DataWindowControl>(f, "dw_list").RowCount);
				main.Close();
			} finally {
				FormZalveNixMain.is_versionType = "Demo";
			}
		}

		[Fact]
		public void ChargeInputSavesNewAndEditedRows() {
			TestDb.Login();
			Children();
			var main = Ui.Main();
			var f = Ui.Menu<FormChargeInput>(main, "보육료 작성");
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2024 - 2005;
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 2;
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			for (int r = 1; r <= 2; r++) { dw.SetItemDouble(r, "chmoney", 100000 * r); dw.SetItemString(r, "chdate", "0305"); }
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonSave");
			}
			Assert.Equal(300000L, TestDb.Scalar("select noteMoney from noteData"));
			Assert.Equal("김가람 아동외 1 명 보육료 수입", TestDb.Scalar("select noteMemo from noteData"));
			Assert.Equal(2L, TestDb.Scalar("select count(*) from chargeTable where cashTableNoteNo = 1 and chargeMonth = '03'"));
			// 날짜를 바꾸면 전표가 새 날짜로 옮겨지고, 금액이 0 이 된 전표는 지워집니다.
			dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal("N", dw.GetItemString(1, "row_status"));
			dw.SetItemString(1, "chdate", "0307");
			dw.SetItemDouble(2, "chmoney", 0);
			for (int r = 1; r <= 2; r++) Ui.Call(f, "dw_list_ItemChanged", dw, new Sybase.DataWindow.ItemChangedEventArgs { RowNumber = r });
			using (Ui ui = new Ui()) Ui.Click(f, "buttonSave");
			Assert.Equal("07:100000", TestDb.Scalar("select group_concat(noteDateDay||':'||noteMoney) from noteData"));
			Assert.Equal(2L, TestDb.Scalar("select cashTableNoteNo from chargeTable where chargeDateDay = '07'"));
			main.Close();
		}
	}
}
