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
					Assert.False(f.isUserLogined());
					Ui.Click(f, "labelClose");
				});
				Ui.Call(typeof(Program), "Main");
				Assert.Equal(new[] { "아이디를 확인 후 다시 로그인을 해주십시오." }, ui.Messages);
				Assert.Empty(Application.OpenForms.OfType<FormZalveNixMain>());
			}
		}
	}
}
