/*
 * Posts a recharge request as form-encoded data, with the id from FormZalveNixMain.is_password and
 * the amount chosen in comboBoxMoney. Only the trimmed reply "ok" counts as success, which shows
 * the amount and closes the form. Any other reply, or any exception during the request, shows a
 * failure message with is_ezTel and leaves the form open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace zalveNix
{
	/// <summary>
	/// 문자 충전 : FormSendSMS 가 문자 포인트가 모자랄 때 여는 충전창입니다.
	/// 충전 금액을 골라 문자 서버에 충전(결제)을 요청합니다. (첫 커밋에 없던 화면을 그 호출부에서 씁니다.)
	/// </summary>
	public class FormRechargeSMS : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxMoney;
		private System.Windows.Forms.Button buttonRecharge;
		private System.Windows.Forms.Button buttonClose;

		public FormRechargeSMS()
		{
			InitializeComponent();
			// Only these fixed amounts are offered. DropDownList with index 0 preselected means
			// SelectedItem is never null when the button is clicked.
			this.comboBoxMoney.Items.AddRange(new object[] { "10000", "30000", "50000", "100000" });
			this.comboBoxMoney.SelectedIndex = 0;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxMoney = new System.Windows.Forms.ComboBox();
			this.buttonRecharge = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Size = new System.Drawing.Size(90, 20);
			this.label1.Text = "충전 금액(원)";
			this.comboBoxMoney.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMoney.Location = new System.Drawing.Point(110, 16);
			this.comboBoxMoney.Name = "comboBoxMoney";
			this.comboBoxMoney.Size = new System.Drawing.Size(120, 20);
			this.buttonRecharge.Location = new System.Drawing.Point(40, 56);
			this.buttonRecharge.Name = "buttonRecharge";
			this.buttonRecharge.Size = new System.Drawing.Size(80, 26);
			this.buttonRecharge.Text = "충전";
			this.buttonRecharge.Click += new System.EventHandler(this.buttonRecharge_Click);
			this.buttonClose.Location = new System.Drawing.Point(130, 56);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(80, 26);
			this.buttonClose.Text = "닫기";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			this.ClientSize = new System.Drawing.Size(250, 100);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.comboBoxMoney, this.buttonRecharge, this.buttonClose });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormRechargeSMS";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "문자 충전";
		}

		private void buttonRecharge_Click(object sender, System.EventArgs e)
		{
			string ls_response = "";
			WebResponse lwr_response = null;
			try
			{
				WebRequest webReq = WebRequest.Create("http://www.notehost.example/ZalveNix/rechargeSMSbyZalveNixEW.php");
				webReq.Method = "POST";
				webReq.ContentType = "application/x-www-form-urlencoded";
				// Only the id is escaped, since the amount is one of the fixed digit strings.
				// ContentLength is set from the byte count before the body is written.
				byte[] bytes = Encoding.Default.GetBytes("id=" + Uri.EscapeDataString(FormZalveNixMain.is_password) + "&money=" + this.comboBoxMoney.SelectedItem.ToString());
				webReq.ContentLength = bytes.Length;
				Stream os = webReq.GetRequestStream();
				os.Write(bytes, 0, bytes.Length);
				os.Close();
				lwr_response = webReq.GetResponse();
				ls_response = new StreamReader(lwr_response.GetResponseStream(), Encoding.Default).ReadToEnd().Trim();
			}
			catch (Exception)
			{
				// Any failure, including an error HTTP status that makes GetResponse throw,
				// becomes an empty reply and takes the failure branch.
				ls_response = "";
			}
			finally
			{
				// The response is closed whether or not reading it succeeded.
				if (lwr_response != null) lwr_response.Close();
			}

			if (ls_response == "ok")
			{
				MessageBox.Show(this.comboBoxMoney.SelectedItem.ToString() + " 원을 충전하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
				this.Close();
			}
			else
			{
				MessageBox.Show("결제가 완료되지 않아 충전하지 못했습니다.\r\n\r\n고객센터 " + FormZalveNixMain.is_ezTel + " 로 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
