/*
 * Starts the program the way a user does. One test runs Program.Main while a started VendorServer
 * refuses the entered login, and expects one message and no main window. The other test adds a
 * note dated today and expects reloadCashManager to add that row to an open cash book.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace zalveNix.Tests {
	public class StartTests {
		[Fact]
		public void LoginRefusedByTheServerEndsWithoutTheMainWindow() {
			VendorServer.Start();
			TestDb.Login();
			using (Ui ui = new Ui()) {
				ui.When<FormLogin>(f => {
					Ui.Get<TextBox>(f, "textBoxID").Text = "abc123";
					Ui.Get<TextBox>(f, "textBoxManagerPassword").Text = "1234";
					Ui.Click(f, "labelOK");
					// The refused login leaves isUserLogined false, and the close label then ends
					// the login form.
					Assert.False(f.isUserLogined());
					Ui.Click(f, "labelClose");
				});
				Ui.Call(typeof(Program), "Main");
				Assert.Equal(new[] { "아이디를 확인 후 다시 로그인을 해주십시오." }, ui.Messages);
				Assert.Empty(Application.OpenForms.OfType<FormZalveNixMain>());
			}
		}

		[Fact]
		public void MainWindowReloadReachesTheOpenCashBook() {
			TestDb.Login();
			FormZalveNixMain main = Ui.Main();
			FormCashManager f = Ui.Menu<FormCashManager>(main, "현금 출납부");
			int li_rows = Ui.Get<Sybase.DataWindow.DataWindowControl>(f, "dw_list").RowCount;
			string ls_today = System.DateTime.Today.ToString("yyyyMMdd");
			TestDb.Exec("insert into noteData (noteDateYear, noteDateMonth, noteDateDay, noteMemo, noteMoney, dataType, noteid) values (?, ?, ?, '교재', 100, '2', ?)",
				ls_today.Substring(0, 4), ls_today.Substring(4, 2), ls_today.Substring(6, 2), TestDb.Id);
			main.reloadCashManager();
			Assert.Equal(li_rows + 1, Ui.Get<Sybase.DataWindow.DataWindowControl>(f, "dw_list").RowCount);
			main.Close();
		}
	}
}
