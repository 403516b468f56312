using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace zalveNix.Tests {
	public class SettingsTests {
		/// <summary>
		/// Logs in to a fresh database whose manager password is '1234' and userID 0, then opens
		/// the settings screen from the menu. The main window is handed back so the caller can
		/// close it.
		/// </summary>
		static FormSetup OpenSetup(out FormZalveNixMain main) {
			TestDb.Login();
			main = Ui.Main();
			return Ui.Menu<FormSetup>(main, "이지노트 환경설정");
		}

		[Fact]
		public void SetupPasswordChangeRekeysTheBooks() {
			FormZalveNixMain main;
			FormSetup f = OpenSetup(out main);
			TestDb.Exec("insert into noteData (noteid, noteMemo) values (?, 'a')", TestDb.Id);
			TestDb.Exec("insert into toDoCheckTable (noteid, cMemo) values (?, 'b')", TestDb.Id);
			Assert.Equal("1234", Ui.Get<TextBox>(f, "textBoxManager").Text);
			using (Ui ui = new Ui()) {
				Ui.Get<TextBox>(f, "textBoxManager").Text = "ab";
				Ui.Click(f, "buttonOK");
				// The two-letter password is refused with the three-character rule, so the stored
				// password is still the login's '1234'.
				Assert.Equal("1234", TestDb.Scalar("select managerPassword from zalveNixInformation"));
				Ui.Get<TextBox>(f, "textBoxManager").Text = "abcd";
				Ui.Click(f, "buttonOK");
				Assert.Equal(new[] { "암호는 3 글자 이상이어야합니다.", "암호를 저장하였습니다." }, ui.Messages);
			}
			Assert.Equal("abcd", TestDb.Scalar("select managerPassword from zalveNixInformation"));
			// The saved password also becomes the noteid of rows that were stored under TestDb.Id,
			// so both the books and the to-do rows follow it.
			Assert.Equal("abcd", TestDb.Scalar("select noteid from noteData"));
			Assert.Equal("abcd", TestDb.Scalar("select noteid from toDoCheckTable"));
			Assert.True(f.IsDisposed);
			main.Close();
		}

		[Fact]
		public void SetupPasswordChangeThatFailsOnATableKeepsEveryBook() {
			FormZalveNixMain main;
			FormSetup f = OpenSetup(out main);
			TestDb.Exec("insert into noteData (noteid, noteMemo) values (?, 'a')", TestDb.Id);
			// Dropping this table makes the change throw partway through. The checks below expect
			// the password and the noteData row to keep their old values.
			TestDb.Exec("drop table bookGroup");	// the last table the change rekeys
			Ui.Get<TextBox>(f, "textBoxManager").Text = "abcd";
			Assert.ThrowsAny<System.Exception>(() => Ui.Click(f, "buttonOK"));
			Assert.Equal("1234", TestDb.Scalar("select managerPassword from zalveNixInformation"));
			Assert.Equal(TestDb.Id, TestDb.Scalar("select noteid from noteData"));
			main.Close();
		}

		[Fact]
		public void SetupAddBookPasswordMovesItsBooksAndMustDiffer() {
			FormZalveNixMain main;
			FormSetup f = OpenSetup(out main);
			// The add-book password starts as 'old1', with one book row stored under it.
			TestDb.Exec("update zalveNixInformation set ownerPassword = 'old1'");
			TestDb.Exec("insert into noteData (noteid, noteMemo) values ('old1', 'a')");
			using (Ui ui = new Ui()) {
				Ui.Get<TextBox>(f, "textBoxOwner").Text = "1234";
				Ui.Click(f, "buttonAdd");
				Ui.Get<TextBox>(f, "textBoxOwner").Text = "xyz9";
				Ui.Click(f, "buttonAdd");
				// '1234' equals the manager password, so it is refused and only the first message
				// is checked. 'xyz9' is then saved and the 'old1' row is moved to it.
				Assert.StartsWith("기본 장부 암호와 추가 장부 암호가 같습니다.", ui.Messages[0]);
			}
			Assert.Equal("xyz9", TestDb.Scalar("select ownerPassword from zalveNixInformation"));
			Assert.Equal("xyz9", TestDb.Scalar("select noteid from noteData"));
			main.Close();
		}

		[Fact]
		public void SetupSaveChangesTheBudgetUnit() {
			FormZalveNixMain main;
			FormSetup f = OpenSetup(out main);
			TestDb.Exec("insert into budgetIncomeTable (noteid, budget) values (?, 5000)", TestDb.Id);
			TestDb.Exec("insert into budgetOutputTable (noteid, budget) values (?, 7000)", TestDb.Id);
			using (Ui ui = new Ui()) {
				Ui.Get<RadioButton>(f, "radioButtonBudget1000").Checked = true;
				Ui.Get<CheckBox>(f, "checkBoxLineType").Checked = true;
				Ui.Click(f, "buttonSave");
				Assert.Equal(new[] { "환경설정을 저장하였습니다." }, ui.Messages);
			}
			// SQLite integers come back as long, hence the L suffix. The 1000 unit divides the
			// stored budgets: 5000 becomes 5 and 7000 becomes 7.
			Assert.Equal(1000L, TestDb.Scalar("select budgetBaseMoney from zalveNixInformation"));
			Assert.Equal(1L, TestDb.Scalar("select lineType from zalveNixInformation"));
			Assert.Equal(5L, TestDb.Scalar("select budget from budgetIncomeTable"));
			Assert.Equal(7L, TestDb.Scalar("select budget from budgetOutputTable"));
			main.Close();
		}

		[Fact]
		public void SetupStampsVoucherFormAndCloseNeedsAPassword() {
			FormZalveNixMain main;
			FormSetup f = OpenSetup(out main);
			TestDb.Exec("update zalveNixInformation set stamp1 = '/tmp/stamp.png'");
			Ui.Get<CheckBox>(f, "checkBoxStamp1").Checked = true;
			Ui.Get<CheckBox>(f, "checkBoxStamp6").Checked = true;
			Ui.Click(f, "buttonStampDelete");
			// Checking stamps 1 and 6 and deleting stores their flags as 'Y' and blanks stamp1's
			// path to a single space.
			Assert.Equal("Y", TestDb.Scalar("select stamp1Chk from zalveNixInformation"));
			Assert.Equal("Y", TestDb.Scalar("select stamp6Chk from zalveNixInformation"));
			Assert.Equal(" ", TestDb.Scalar("select stamp1 from zalveNixInformation"));
			using (Ui ui = new Ui()) {
				Ui.Get<TextBox>(f, "textBoxManager").Text = "";
				Ui.Click(f, "buttonCancel");
				// With the manager password emptied, Cancel only warns and leaves the form open.
				// Saving the stamp titles afterwards stores range index 1 as stampType and closes
				// the form.
				Assert.False(f.IsDisposed);
				Ui.Get<ComboBox>(f, "comboBoxStampRange").SelectedIndex = 1;
				Ui.Get<TextBox>(f, "textBoxStampTitle1").Text = "담당";
				Ui.Get<TextBox>(f, "textBoxStampTitle3").Text = "원장";
				Ui.Click(f, "buttonSaveStampTitle");
				Assert.Equal(new[] { FormZalveNixMain.is_ezTitle + " 암호를 꼭 설정해주십시오.", "환경설정을 저장하였습니다." }, ui.Messages);
			}
			Assert.Equal(1L, TestDb.Scalar("select stampType from zalveNixInformation"));
			Assert.Equal("담당", TestDb.Scalar("select stampTitle1 from zalveNixInformation"));
			Assert.Equal("원장", TestDb.Scalar("select stampTitle3 from zalveNixInformation"));
			Assert.True(f.IsDisposed);
			main.Close();
		}

		static FormSendSMS OpenSms(out FormZalveNixMain main, int ai_point) {
			VendorServer.Start();
			TestDb.Login();
			Ledger("{\"points\":{\"" + TestDb.Id + "\":" + ai_point + "},\"sms\":[]}");
			TestDb.Exec("update zalveNixInformation set nuseryName = '해님어린이집'");
			TestDb.Exec("insert into classTable (noteid, classCode, className) values (?, 'c1', '달반')", TestDb.Id);
			TestDb.Exec("insert into childTable (noteid, classNo, chName, chpname, chptel, chstatus, chvisible) values (?, 'c1', '가영', '가영엄마', '010 1111 2222', '1', 'Y')", TestDb.Id);
			TestDb.Exec("insert into childTable (noteid, classNo, chName, chpname, chptel, chstatus, chvisible) values (?, 'c1', '나래', '나래아빠', '01033334444', '1', 'Y')", TestDb.Id);
			// imported without a parent: NULL parent name and phone, as the server's table leaves them
			TestDb.Exec("insert into childTable (noteid, classNo, chName, chpname, chptel, chstatus, chvisible) values (?, 'c2', '다솜', null, null, '1', 'Y')", TestDb.Id);
			main = Ui.Main();
			return Ui.Menu<FormSendSMS>(main, "보호자에게 문자 보내기");
		}

		/// <summary>The vendor stand-in's ledger state: a JSON body sets parts of it (tests only); the answer is all of it.</summary>
		static string Ledger(string as_json = null) {
			// A GET returns the whole ledger and a POST with JSON sets parts of it. UTF-8 keeps
			// the Korean names intact in both directions.
			using (WebClient wc = new WebClient()) {
				wc.Encoding = System.Text.Encoding.UTF8;
				return as_json == null ? wc.DownloadString(VendorServer.Url + "/test/ledger") : wc.UploadString(VendorServer.Url + "/test/ledger", as_json);
			}
		}

		[Fact]
		public void SmsListsClassesAndChildrenWithTheOptions() {
			FormZalveNixMain main;
			FormSendSMS f = OpenSms(out main, 0);
			var dw = Ui.Get<Sybase.DataWindow.DataWindowControl>(f, "dw_list");
			// The class list is an all-classes entry followed by classTable's one class, and all
			// three children are listed at first.
			Assert.Equal(new object[] { "전체반", "달반" }, Ui.Get<ComboBox>(f, "comboBoxClass").Items.Cast<object>());
			Assert.Equal(3, dw.RowCount);
			// a phone typed with hyphens (the admission request stores it as typed), read on the class change
			TestDb.Exec("update childTable set chptel = '010-3333-4444' where chName = '나래'");
			Ui.Get<ComboBox>(f, "comboBoxClass").SelectedIndex = 1;
			// Choosing 달반 leaves only its two children, and the hyphenated phone is read here.
			Assert.Equal(2, dw.RowCount);
			Ui.Get<ComboBox>(f, "comboBoxChild").SelectedIndex = 2;
			Ui.Get<TextBox>(f, "textBoxSmsText").Text = "내일 소풍입니다.";
			Ui.Click(f, "buttonApplyText");
			Ui.Get<CheckBox>(f, "checkBoxSelectAll").Checked = true;
			Assert.Equal(1, dw.RowCount);
			Assert.Equal("나래", dw.GetItemString(1, "mchildname"));
			Assert.Equal("01033334444", dw.GetItemString(1, "mnumber"));
			// The message is built as name + "의 보호자님," + the applied text + " - " + the nursery
			// name. The number keeps only its digits: 010-3333-4444 becomes 01033334444.
			Assert.Equal("나래의 보호자님,내일 소풍입니다. - 해님어린이집", dw.GetItemString(1, "mtext"));
			// One message at 30 won each gives 30 won.
			Assert.Equal("전송 : 1 건(30 원)", Ui.Get<Label>(f, "labelWillPay").Text);
			main.Close();
		}

		[Fact]
		public void SmsWithoutPointsIsRefusedAndTheRechargeIsUnpaid() {
			FormZalveNixMain main;
			FormSendSMS f = OpenSms(out main, 0);
			Assert.Equal("0 원", Ui.Get<Label>(f, "labelNowPoint").Text);
			Ui.Get<CheckBox>(f, "checkBoxSelectAll").Checked = true;
			using (Ui ui = new Ui()) {
				ui.When<FormRechargeSMS>(d => { Ui.Click(d, "buttonRecharge"); d.Close(); });
				Ui.Get<TextBox>(f, "textBoxFromNumber").Text = "0212345678";
				Ui.Click(f, "buttonSendSMS");
				// Two valid messages cost 60 won, since the child with no phone is not counted,
				// while the balance is 0. The recharge dialog opens, and its handler clicks
				// recharge and then closes it without paying.
				Assert.StartsWith("전송하시려는 문자는 총 2 건으로 60 원인데 현재 충전중인 금액은 0 원", ui.Messages[0]);
				Assert.StartsWith("결제가 완료되지 않아 충전하지 못했습니다.", ui.Messages[1]);
			}
			// The sender number is saved even though the send was refused.
			Assert.Equal("0212345678", TestDb.Scalar("select fromMobile from zalveNixInformation"));
			// The ledger is unchanged: no messages and still 0 points.
			Assert.Contains("\"sms\": []", Ledger());
			Assert.Contains("\"" + TestDb.Id + "\": 0", Ledger());
			main.Close();
		}

		[Fact]
		public void SmsSendReachesTheGateway() {
			FormZalveNixMain main;
			FormSendSMS f = OpenSms(out main, 100);
			Ui.Get<CheckBox>(f, "checkBoxSelectAll").Checked = true;
			using (Ui ui = new Ui()) {
				Ui.Get<TextBox>(f, "textBoxFromNumber").Text = "0212345678";
				Ui.Click(f, "buttonSendSMS");
				Assert.Equal(new[] { "전송하시려는 유효한 문자는 총 2 건입니다.\r\n\r\n정말로 전송하시겠습니까 ?", "문자 전송이 완료되었습니다." }, ui.Messages);
			}
			string ls = Ledger();
			// With no applied text, a default notice is sent. The spaced number reaches the
			// gateway as digits only.
			Assert.Contains("\"toNumber\": \"01011112222\", \"sendText\": \"가영의 보호자님,어린이집에서 알려드립니다. - 해님어린이집\"", ls);
			Assert.Contains("\"toNumber\": \"01033334444\"", ls);
			// 100 points minus two messages at 30 won each leaves 40.
			Assert.Equal("40 원", Ui.Get<Label>(f, "labelNowPoint").Text);
			main.Close();
		}

		[Fact]
		public void RegisterIsRefusedByTheServer() {
			VendorServer.Start();
			TestDb.Login();
			var main = Ui.Main();
			var f = Ui.Menu<FormRegister>(main, FormZalveNixMain.is_ezTitle + " 정품등록");
			using (Ui ui = new Ui()) {
				Ui.Get<TextBox>(f, "textBoxUserSN").Text = "AB12-CD34";
				Ui.Get<TextBox>(f, "textBoxName").Text = "해님어린이집";
				Ui.Get<TextBox>(f, "textBoxTel").Text = "021234567";
				Ui.Click(f, "buttonRegister");
				Assert.Equal(new[] { FormZalveNixMain.is_ezTitle + " 등록번호가 올바르지 않습니다.\r\n\r\n대/소문자, 시설아이디, 정품 등록 번호를 확인후 다시 입력해주십시오." }, ui.Messages);
			}
			// The refused serial leaves the program unregistered, with userID still 0.
			Assert.False(f.checkRegister());
			Assert.Equal(0L, TestDb.Scalar("select userID from zalveNixInformation"));
			main.Close();
		}

		[Fact]
		public void PartnerModeListsSearchesSavesAndStartsWithAFacility() {
			VendorServer.Start();
			TestDb.Login();
			// Seeds partner P77 with two facilities, f2 listed first.
			Ledger("{\"partners\":{\"P77\":{\"name\":\"한빛관리\",\"facilities\":{" +
				"\"f2\":{\"username\":\"나무어린이집\",\"tel\":\"0311\",\"usermemo\":\"\",\"partnermemo\":\"\",\"region\":\"수원\"}," +
				"\"f1\":{\"username\":\"가람어린이집\",\"tel\":\"021\",\"usermemo\":\"메모\",\"partnermemo\":\"\",\"region\":\"서울\"}}}}}");
			// The handler runs inside ShowDialog's modal loop, started from the Ui timer.
			FormPersonInChargeMode f = new FormPersonInChargeMode("P77", 0);
			using (Ui ui = new Ui()) {
				ui.When<FormPersonInChargeMode>(d => {
					var dw = Ui.Get<Sybase.DataWindow.DataWindowControl>(d, "dw_list");
					Assert.Equal("[한빛관리] - 2 개 시설을 관리중입니다.", Ui.Get<Label>(d, "labelName").Text);
					// 가람어린이집 (f1) is in row 1 although it was seeded second.
					Assert.Equal("가람어린이집", dw.GetItemString(1, "username"));
					Ui.Get<TextBox>(d, "textBoxSearchData").Text = "나무";
					Ui.Click(d, "buttonSearch");
					Assert.Equal(2, dw.CurrentRow);
					// The column name is used as the grid spells it.
					Ui.Type(dw, 2, "partermemo", "방문 예정");
					Ui.Click(d, "buttonSave");
					Ui.Click(d, "buttonStart");
				});
				f.ShowDialog();
				Assert.Equal(new[] { "저장하였습니다." }, ui.Messages);
			}
			// Start closes the dialog as accepted with the facility that was current when it was
			// clicked. The saved partner memo reaches the ledger and the facility's own memo is
			// untouched.
			Assert.True(f.isOK());
			Assert.Equal("f2", f.getUserSN());
			Assert.Contains("\"partnermemo\": \"방문 예정\"", Ledger());
			Assert.Contains("\"usermemo\": \"메모\"", Ledger());
		}

		[Fact]
		public void ToDoFilterAddSaveDeleteAutoShowAndPrint() {
			TestDb.Login();
			string ls_month = System.DateTime.Now.ToString("yyyyMM");
			TestDb.Exec("insert into toDoCheckTable (noteid, cDate, cMemo) values (?, ?, '예산 마감')", TestDb.Id, ls_month + "01");
			// One task falls in the current month and one in January 2006.
			TestDb.Exec("insert into toDoCheckTable (noteid, cDate, cMemo) values (?, '20060105', '지난 일')", TestDb.Id);
			var main = Ui.Main();
			// showToDoList is not yet set, so the main window opens no child screens.
			Assert.Empty(main.MdiChildren);
			var f = Ui.Menu<FormToDoCheck>(main, "해야할 일 체크리스트");
			var dw = Ui.Get<Sybase.DataWindow.DataWindowControl>(f, "dw_list");
			// The screen first lists only the current month's task.
			Assert.Equal(1, dw.RowCount);
			Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 0;
			// Index 0 of each list shows January 2006, so the year index is the year minus 2006,
			// as set again below.
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 0;
			Assert.Equal("지난 일", dw.GetItemString(1, "cmemo"));
			Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = System.DateTime.Now.Year - 2006;
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonAdd");
				Ui.Type(dw, 1, "cmemo", "보험 신청");
				// The added row takes row 1, so 예산 마감 moves to row 2 and its status cell is
				// clicked there.
				Ui.ClickCell(dw, 2, "cstatus");
				Ui.Click(f, "buttonSave");
				Assert.Equal("Y", TestDb.Scalar("select cStatus from toDoCheckTable where cMemo = '예산 마감'"));
				// A row added without a date is saved with today's date.
				Assert.Equal(System.DateTime.Now.ToString("yyyyMMdd"), TestDb.Scalar("select cDate from toDoCheckTable where cMemo = '보험 신청'"));
				Ui.ClickCell(dw, 1, "cmemo");
				Ui.Click(f, "buttonDelete");
				Ui.Get<CheckBox>(f, "checkBoxAutoExecute").Checked = true;
				Ui.Click(f, "buttonPrint");
				Assert.Equal(new[] { "저장하였습니다.", "정말로 삭제하시겠습니까 ?" }, ui.Messages);
			}
			// The confirmed delete removed the added row, leaving 지난 일 and 예산 마감.
			Assert.Equal(2L, TestDb.Scalar("select count(*) from toDoCheckTable"));
			Assert.Equal(1, dw.RowCount);
			Assert.Equal("Y", TestDb.Scalar("select showToDoList from zalveNixInformation"));
			// With no facility name set, the print header shows the not-set text.
			Assert.Equal("보육시설 : 보육시설명 미설정", Ui.Get<Sybase.DataWindow.DataWindowControl>(f, "dw_print").Describe("t_name.text"));
			main.Close();
			// 다음 시작에는 주 화면과 함께 열린다
			main = Ui.Main();
			// showToDoList is now 'Y', so the next main window opens the to-do screen by itself.
			Assert.Single(main.MdiChildren.OfType<FormToDoCheck>());
			main.Close();
		}

		[Fact]
		public void NoticeShowsTheNotes() {
			TestDb.Login();
			var main = Ui.Main();
			var f = Ui.Menu<FormNotice>(main, FormZalveNixMain.is_ezTitle + " 공지사항");
			// The notice list is filled as soon as the screen opens.
			Assert.NotEmpty(Ui.Get<ListBox>(f, "listBox1").Items);
			main.Close();
		}
	}
}
