/*
 * A product registration dialog. It collects a registration number, name, phone and address, and
 * posts them as a form body to a web endpoint. If the server's reply is accepted, it records the
 * registration number, name and the first matching network adapter's MAC address in the local
 * OleDb table. The connection string, title and phone text come from static fields of
 * FormZalveNixMain. After the dialog closes, callers read checkRegister to learn whether
 * registration finished.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.IO;
using System.Data;
using System.Management;
using System.Data.OleDb;

namespace zalveNix {
	public class FormRegister : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonRegister;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TextBox textBoxUserSN;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxTel;
		private System.Windows.Forms.TextBox textBoxAddress;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Set to true only at the end of a successful register click; checkRegister returns it.
		/// </summary>
		public bool ib_registered = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormRegister()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			string ls_currPath = Application.StartupPath;

			// The connection string is read once, when the form is built, so later changes to
			// FormZalveNixMain.is_cs do not reach an open dialog.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxUserSN = new System.Windows.Forms.TextBox();
			this.buttonRegister = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxTel = new System.Windows.Forms.TextBox();
			this.textBoxAddress = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(17, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "" + FormZalveNixMain.is_ezTitle + " 등록번호";
			//
			// textBoxUserSN
			//
			this.textBoxUserSN.Location = new System.Drawing.Point(129, 21);
			this.textBoxUserSN.Name = "textBoxUserSN";
			this.textBoxUserSN.Size = new System.Drawing.Size(309, 21);
			this.textBoxUserSN.TabIndex = 2;
			this.textBoxUserSN.Text = "";
			//
			// buttonRegister
			//
			this.buttonRegister.Location = new System.Drawing.Point(129, 159);
			this.buttonRegister.Name = "buttonRegister";
			this.buttonRegister.Size = new System.Drawing.Size(195, 34);
			this.buttonRegister.TabIndex = 3;
			this.buttonRegister.Text = "정품 등록";
			this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
			//
			// buttonClose
			//
			this.buttonClose.Location = new System.Drawing.Point(330, 159);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(108, 34);
			this.buttonClose.TabIndex = 4;
			this.buttonClose.Text = "취소";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(17, 67);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 23);
			this.label3.TabIndex = 6;
			this.label3.Text = "어린이집 이름";
			//
			// textBoxName
			//
			this.textBoxName.Location = new System.Drawing.Point(129, 61);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(309, 21);
			this.textBoxName.TabIndex = 7;
			this.textBoxName.Text = "";
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(17, 94);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 23);
			this.label4.TabIndex = 8;
			this.label4.Text = "어린이집 전화";
			
			//
			// textBoxTel
			//
			this.textBoxTel.Location = new System.Drawing.Point(129, 88);
			this.textBoxTel.Name = "textBoxTel";
			this.textBoxTel.Size = new System.Drawing.Size(309, 21);
			this.textBoxTel.TabIndex = 9;
			this.textBoxTel.Text = "";
			//
			// textBoxAddress
			//
			this.textBoxAddress.Location = new System.Drawing.Point(129, 118);
			this.textBoxAddress.Name = "textBoxAddress";
			this.textBoxAddress.Size = new System.Drawing.Size(309, 21);
			this.textBoxAddress.TabIndex = 13;
			this.textBoxAddress.Text = "";
			//
			// label5
			//
			this.label5.Location = new System.Drawing.Point(17, 122);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 23);
			this.label5.TabIndex = 12;
			this.label5.Text = "어린이집 주소";
			//
			// FormRegister
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(464, 218);
			this.Controls.Add(this.textBoxAddress);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.textBoxTel);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.textBoxUserSN);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonRegister);
			this.Controls.Add(this.label1);
			this.Name = "FormRegister";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "" + FormZalveNixMain.is_ezTitle + " 정품등록";
			this.ResumeLayout(false);
		}
		#endregion

		private void buttonClose_Click(object sender, System.EventArgs e) {
			Close();
		}

		private void buttonRegister_Click(object sender, System.EventArgs e) {
			string ls_parameter, ls_MAC;
			// '&' and quote characters are stripped from the name, phone and address so a value
			// cannot start another form field; for example, "A&B" is sent as "AB". The body is
			// built before validation, but it is only sent once both checks below pass.
			ls_parameter = "userID=1&userSN=" +
				textBoxUserSN.Text +
				"&rName=" + textBoxName.Text.Replace("&", "").Replace("'", "") +
				"&rTel=" + textBoxTel.Text.Replace("&", "").Replace("'", "") +
				"&rRegion=" + textBoxAddress.Text.Replace("&", "").Replace("'", "");

			// Only the name and phone are required; an empty address or registration number still
			// goes to the server.
			if (textBoxName.Text.Trim() == "")
			{
				MessageBox.Show("어린이집 이름을 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (textBoxTel.Text.Trim() == "")
			{
				MessageBox.Show("어린이집 전화를 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The local table is updated only when requestWeb returns true; on every refusal or
			// error, requestWeb has already shown its own message.
			if (requestWeb(ls_parameter))
			{
				MessageBox.Show("고맙습니다.\r\n\r\n" +
				  FormZalveNixMain.is_ezTitle + " 정품 인증을 요청합니다." +
				  "\r\n\r\n체험판을 정품으로 등록하는데 약 2 초 정도의 시간이 걸립니다.",
				  FormZalveNixMain.is_ezTitle,
				  MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ls_MAC = "";
				// Picks the first adapter that has a MAC address and an AdapterTypeID of "0"; if
				// none matches, an empty string is stored.
				ObjectQuery query = new ObjectQuery("SELECT MACAddress, AdapterTypeID FROM Win32_NetworkAdapter");
				ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
				foreach (ManagementObject mo in searcher.Get())
				{
					if (mo["MACAddress"] != null && mo["AdapterTypeID"].ToString() == "0")
					{
						ls_MAC = mo["MACAddress"].ToString();
						break;
					}
				}
				if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();
				string ls_sql = "";
				ls_sql = " update ";
				ls_sql += "		zalveNixInformation ";
				ls_sql += "	set ";
				ls_sql += "		userID = 1, ";
				ls_sql += "		userSN = ?, ";
				ls_sql += "		nuseryName = ?, ";
				ls_sql += "		macAddress = ? ";
				ls_sql += "	where ";
				ls_sql += "		noteid = ?";
				// OleDb binds '?' placeholders by position, not by name, so the AddWithValue calls
				// must stay in the same order as the placeholders in the SQL.
				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@userSN", textBoxUserSN.Text);
				oleDbCommand1.Parameters.AddWithValue("@nuseryName", textBoxName.Text.Trim());
				oleDbCommand1.Parameters.AddWithValue("@macAddress", ls_MAC);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
				// A failed update only shows the error text, and the flow continues: the
				// completion message is still shown and ib_registered is still set.
				try { oleDbCommand1.ExecuteNonQuery(); }
				catch (Exception err) { MessageBox.Show(err.Message);}
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
				MessageBox.Show("" + FormZalveNixMain.is_ezTitle + " 정품 인증을 완료하였습니다." +
				  "\r\n\r\n고맙습니다.",
				  FormZalveNixMain.is_ezTitle,
				  MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ib_registered = true;
				Close();
			}
		}

		public bool checkRegister() 
		{
			return ib_registered;
		}

		private bool requestWeb(string as_parameter)
		{
			// Returns true as soon as the first reply chunk is anything other than "SN" or "NE";
			// an exception or an empty reply returns false.
			string ls_url = "http://www.registration.example/ZalveNix/zalvenixUserChkByEW.php";
			char[] delim = {'?', '=', '&'};
			byte[] ls_byte = null;
			int li_startIndex=0, li_index=0, li_rCnt = 0;
			WebRequest wrq = null;
			WebResponse wrp = null;

			try
			{
				wrq = WebRequest.Create(ls_url);
				wrq.Method = "POST";
				wrq.ContentType = "application/x-www-form-urlencoded";
				StringBuilder li_sb = new StringBuilder();
				if (as_parameter != null)
				{
					// Copies the text segment by segment around '?', '=' and '&', so the body
					// equals the input; for "a=b" it appends "a", "=", then the rest "b" once
					// IndexOfAny returns -1.
					while (li_startIndex < as_parameter.Length)
					{
						li_index = as_parameter.IndexOfAny(delim, li_startIndex);
						if (li_index == -1)
						{
							li_sb.Append(as_parameter.Substring(li_startIndex, as_parameter.Length - li_startIndex));
							break;
						}

						li_sb.Append(as_parameter.Substring(li_startIndex, li_index - li_startIndex));
						li_sb.Append(as_parameter.Substring(li_index, 1));
						li_startIndex = li_index + 1;
					}
					// Encoding.Default uses the system's ANSI code page, and ContentLength must be
					// set from the byte count before the request stream is opened.
					ls_byte = Encoding.Default.GetBytes(li_sb.ToString());
					wrq.ContentLength = ls_byte.Length;
					Stream li_reqStream = wrq.GetRequestStream();
					li_reqStream.Write(ls_byte, 0, ls_byte.Length);
					li_reqStream.Close();
				} else
				{
					wrq.ContentLength = 0;
				}

				wrp = wrq.GetResponse();
				Stream ls_stm = wrp.GetResponseStream();
				System.Text.Encoding encode = System.Text.Encoding.Default;
				StreamReader sr = new StreamReader(ls_stm, encode);
				char[] cBuffer = new Char[256];
				// Only the first chunk of at most 256 characters decides the result, because every
				// branch in the loop returns. "SN" reports that the number is already registered
				// and "NE" that it is invalid.
				int count = sr.Read(cBuffer, 0, 256);

				while (count > 0) 
				{
					string ls_tmpStr = new string(cBuffer, 0, count);
					count = sr.Read(cBuffer, 0, 256);

					if (ls_tmpStr.Trim() == "SN") {
						MessageBox.Show("" + FormZalveNixMain.is_ezTitle +
						  " 등록번호 " +
						  textBoxUserSN.Text +
						  " 는 이미 정품 등록을 하였습니다.\r\n정품 재등록 문의는 고객센터 " +
						  FormZalveNixMain.is_ezTel + " 로 전화주십시오.",
						  FormZalveNixMain.is_ezTitle,
						  MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					} else if (ls_tmpStr.Trim() == "NE") {
						MessageBox.Show("" + FormZalveNixMain.is_ezTitle + " 등록번호가 올바르지 않습니다." +
						  "\r\n\r\n대/소문자, 시설아이디, 정품 등록 번호를 확인후 다시 입력해주십시오.",
						  FormZalveNixMain.is_ezTitle,
						  MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}
					else return true;
				}
			}catch (Exception er) {
				MessageBox.Show("" + FormZalveNixMain.is_ezTitle +
					" 서버에서 사용자 인증을 얻지 못했습니다." +
					"\r\n\r\n" + FormZalveNixMain.is_ezTitle + " 홈페이지 관리중에 로그인으로 인한 일시적인 현상일수 있으며" +
					"\r\n\r\n사용자가 순간적으로 접속 요청을 많이 해서 일시적으로 그럴수 있는데" +
					"\r\n\r\n이런 경우는 잠시 후에 다시 접속을 해주시기 바랍니다. " +
					"\r\n\r\n또는 사용자 인터넷 환경에 문제가 있을 수 있습니다."
					, FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
				return false;
			}finally {
				// Closing the response here also runs on the return paths inside the try block.
				if (wrp != null) wrp.Close();
			}
			return false;
		}
	} // cls FormRegister
} // ns zalveNix
