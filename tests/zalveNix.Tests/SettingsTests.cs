using System.Net;
using System.Windows.Forms;
using Xunit;

namespace zalveNix.Tests {
	public class SettingsTests {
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
				Assert.Equal("1234", TestDb.Scalar("select managerPassword from zalveNixInformation"));
				Ui.Get<TextBox>(f, "textBoxManager").Text = "abcd";
				Ui.Click(f, "buttonOK");
				Assert.Equal(new[] { "암호는 3 글자 이상이어야합니다.", "암호를 저장하였습니다." }, ui.Messages);
			}
			Assert.Equal("abcd", TestDb.Scalar("select managerPassword from zalveNixInformation"));
			Assert.Equal("abcd", TestDb.Scalar("select noteid from noteData"));
			Assert.Equal("abcd", TestDb.Scalar("select noteid from toDoCheckTable"));
			Assert.True(f.IsDisposed);
			main.Close();
		}

		[Fact]
		public void SetupAddBookPasswordMovesItsBooksAndMustDiffer() {
			FormZalveNixMain main;
			FormSetup f = OpenSetup(out main);
			TestDb.Exec("update zalveNixInformation set ownerPassword = 'old1'");
			TestDb.Exec("insert into noteData (noteid, noteMemo) values ('old1', 'a')");
			using (Ui ui = new Ui()) {
				Ui.Get<TextBox>(f, "textBoxOwner").Text = "1234";
				Ui.Click(f, "buttonAdd");
				Ui.Get<TextBox>(f, "textBoxOwner").Text = "xyz9";
				Ui.Click(f, "buttonAdd");
				Assert.StartsWith("기본 장부 암호와 추가 장부 암호가 같습니다.", ui.Messages[0]);
			}
			Assert.Equal("xyz9", TestDb.Scalar("select ownerPassword from zalveNixInformation"));
			Assert.Equal("1234", TestDb.Scalar("select noteid from noteData"));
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
			Assert.Equal("Y", TestDb.Scalar("select stamp1Chk from zalveNixInformation"));
			Assert.Equal("Y", TestDb.Scalar("select stamp6Chk from zalveNixInformation"));
			Assert.Equal(" ", TestDb.Scalar("select stamp1 from zalveNixInformation"));
			using (Ui ui = new Ui()) {
				Ui.Get<TextBox>(f, "textBoxManager").Text = "";
				Ui.Click(f, "buttonCancel");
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

		[Fact]
		public void NoticeShowsTheNotes() {
			TestDb.Login();
			var main = Ui.Main();
			var f = Ui.Menu<FormNotice>(main, FormZalveNixMain.is_ezTitle + " 공지사항");
			Assert.NotEmpty(Ui.Get<ListBox>(f, "listBox1").Items);
			main.Close();
		}
	}
}
