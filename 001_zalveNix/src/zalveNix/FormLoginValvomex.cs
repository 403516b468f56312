/*
 * Shows a borderless login form that checks an ID and password against web endpoints and a remote
 * SQL Server database, and remembers choices in a local Jet database. On Load, setUpTable is read
 * from the local database to prefill the ID, the password and the two checkboxes. Confirming
 * (labelOK, or Enter in either text box) runs buttonOK_Click, which takes one of two paths. For a
 * normal ID it calls requestSNisValid for connection fields, then requestLogin for period, fee,
 * code and name, then compares the stored managerPassword. The ID "pp_start_" instead sends the
 * password text to requestList. Either successful path rewrites setUpTable and closes the form,
 * and the caller then reads the results through the getters and checkExit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;

namespace zalveNix
{
	public partial class FormLoginValvomex : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxManagerPassword;
		private System.Windows.Forms.Label labelClose;
		/// <summary>
		/// Set when the form closes without a successful login or through a close label; checkExit
		/// reports it to the caller.
		/// </summary>
		private bool ib_exit = false;
		private bool ib_restart = false;
		private bool ib_useFTP = false;
		private System.Windows.Forms.TextBox textBoxID;
		private System.Windows.Forms.CheckBox checkBoxSavePW;
		private System.Windows.Forms.CheckBox checkBoxSaveID;
		/// <summary>
		/// Remote connection whose connection string is built only in buttonOK_Click from is_v,
		/// is_d and is_w.
		/// </summary>
		private OleDbConnection oleDbConnection1 = new OleDbConnection();
		private OleDbCommand oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
		/// <summary>
		/// Local Jet connection; its connection string is set in FormLoginValvomex_Load, so Load
		/// must run before buttonOK_Click uses it.
		/// </summary>
		private OleDbConnection oleDbConnection2;
		private OleDbCommand oleDbCommand2;
		private bool ib_ok = false;

		private System.Windows.Forms.Label labelOK;
		private string is_id = "";
		private int ii_startFlag = 0;
		/// <summary>
		/// On the normal path this is the fourth field of the requestLogin reply; on the
		/// "pp_start_" path it is the trimmed password text.
		/// </summary>
		public string is_personInChargeCode = "";
		private Label labelGuideCapsLock;
		/// <summary>
		/// Becomes true only at the end of either successful path in buttonOK_Click;
		/// FormLoginValvomex_Closing and isUserLogined read it.
		/// </summary>
		private bool ib_userLogin = false;
		/// <summary>
		/// is_v, is_d and is_w hold the three fields before ';' in a "v:::d:::w;" reply, used as
		/// data source, user ID and password of oleDbConnection1.
		/// </summary>
		private string is_v = "";
		private string is_d = "";
		private string is_w = "";
		/// <summary>
		/// Everything after '^' in the requestLogin reply, kept untrimmed.
		/// </summary>
		private string is_rName = "";
		/// <summary>
		/// Point inside the client area where the left button went down, used to drag the
		/// borderless window.
		/// </summary>
		private System.Drawing.Point ipt_mousePoint;

		[DllImport("kernel32.dll", EntryPoint = "GetDriveType")]
		public static extern int GetDriveType(string rootPathName);

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Read by the KeyUp handlers to show or hide the Caps Lock hint.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetKeyState", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern short GetKeyState(int keyCode);

		public FormLoginValvomex()
		{
			InitializeComponent();
			string s_path = System.Windows.Forms.Application.StartupPath;
			
			// Replaces the connection InitializeComponent created with another empty one;
			// buttonOK_Click fills in its connection string.
			oleDbConnection1 = new OleDbConnection();
		}

		public FormLoginValvomex(string as_rTo, string as_id)
		{
			InitializeComponent();
			string s_path = System.Windows.Forms.Application.StartupPath;
			
			oleDbConnection1 = new OleDbConnection();
			// The ID passed by the caller is kept in is_id.
			is_id = as_id;
		}
		
		public FormLoginValvomex(bool ab_chk)
		{
			// This overload keeps the connection object InitializeComponent created.
			InitializeComponent();
			string s_path = System.Windows.Forms.Application.StartupPath;
		}
		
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
		/// Wires labelOK to buttonOK_Click, the text boxes and checkboxes to the Caps Lock KeyUp
		/// handlers, and the form's Load, Closing, mouse and key events; FormBorderStyle.None is
		/// why the mouse handlers move the window.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormLoginValvomex));
			this.textBoxManagerPassword = new System.Windows.Forms.TextBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.checkBoxSavePW = new System.Windows.Forms.CheckBox();
			this.labelClose = new System.Windows.Forms.Label();
			this.checkBoxSaveID = new System.Windows.Forms.CheckBox();
			this.textBoxID = new System.Windows.Forms.TextBox();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.labelOK = new System.Windows.Forms.Label();
			this.labelGuideCapsLock = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBoxManagerPassword
			// 
			this.textBoxManagerPassword.Location = new System.Drawing.Point(115, 144);
			this.textBoxManagerPassword.Name = "textBoxManagerPassword";
			this.textBoxManagerPassword.PasswordChar = '*';
			this.textBoxManagerPassword.Size = new System.Drawing.Size(153, 21);
			this.textBoxManagerPassword.TabIndex = 2;
			this.textBoxManagerPassword.Text = "";
			this.textBoxManagerPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxManagerPassword_KeyPress);
			this.textBoxManagerPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxManagerPassword_KeyUp);
			// 
			// checkBoxSavePW
			// 
			this.checkBoxSavePW.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxSavePW.Location = new System.Drawing.Point(206, 172);
			this.checkBoxSavePW.Name = "checkBoxSavePW";
			this.checkBoxSavePW.Size = new System.Drawing.Size(94, 19);
			this.checkBoxSavePW.TabIndex = 4;
			this.checkBoxSavePW.Text = "암호 저장";
			this.checkBoxSavePW.KeyUp += new System.Windows.Forms.KeyEventHandler(this.checkBoxSavePW_KeyUp);
			// 
			// labelClose
			// 
			this.labelClose.BackColor = System.Drawing.Color.Transparent;
			this.labelClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelClose.Location = new System.Drawing.Point(375, 7);
			this.labelClose.Name = "labelClose";
			this.labelClose.Size = new System.Drawing.Size(16, 20);
			this.labelClose.TabIndex = 33;
			this.labelClose.Click += new System.EventHandler(this.labelClose_Click);
			// 
			// checkBoxSaveID
			// 
			this.checkBoxSaveID.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxSaveID.Location = new System.Drawing.Point(115, 172);
			this.checkBoxSaveID.Name = "checkBoxSaveID";
			this.checkBoxSaveID.Size = new System.Drawing.Size(100, 19);
			this.checkBoxSaveID.TabIndex = 3;
			this.checkBoxSaveID.Text = "아이디 저장";
			this.checkBoxSaveID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.checkBoxSaveID_KeyUp);
			// 
			// textBoxID
			// 
			this.textBoxID.Location = new System.Drawing.Point(115, 119);
			this.textBoxID.Name = "textBoxID";
			this.textBoxID.Size = new System.Drawing.Size(153, 21);
			this.textBoxID.TabIndex = 1;
			this.textBoxID.Text = "";
			this.textBoxID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxID_KeyUp);
			// 
			// labelOK
			// 
			this.labelOK.BackColor = System.Drawing.Color.Transparent;
			this.labelOK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelOK.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelOK.Location = new System.Drawing.Point(272, 113);
			this.labelOK.Name = "labelOK";
			this.labelOK.Size = new System.Drawing.Size(62, 57);
			this.labelOK.TabIndex = 35;
			this.labelOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelGuideCapsLock
			// 
			this.labelGuideCapsLock.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.labelGuideCapsLock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelGuideCapsLock.Location = new System.Drawing.Point(57, 191);
			this.labelGuideCapsLock.Name = "labelGuideCapsLock";
			this.labelGuideCapsLock.Size = new System.Drawing.Size(307, 23);
			this.labelGuideCapsLock.TabIndex = 36;
			this.labelGuideCapsLock.Text = "Caps Lock 키가 눌러져 있어 대문자로만 입력됩니다.";
			this.labelGuideCapsLock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelGuideCapsLock.Visible = false;
			// 
			// FormLoginValvomex
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(400, 300);
			this.Controls.Add(this.checkBoxSavePW);
			this.Controls.Add(this.labelGuideCapsLock);
			this.Controls.Add(this.labelOK);
			this.Controls.Add(this.checkBoxSaveID);
			this.Controls.Add(this.textBoxID);
			this.Controls.Add(this.textBoxManagerPassword);
			this.Controls.Add(this.labelClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLoginValvomex";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "braronor 로그인";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormLoginValvomex_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormLoginValvomex_Closing);
			this.Load += new System.EventHandler(this.FormLoginValvomex_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormLoginValvomex_KeyUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormLoginValvomex_MouseMove);
			this.ResumeLayout(false);

		}
		#endregion

		public string get1()
		{
			// get1, get2 and get3 return the three connection fields parsed in buttonOK_Click;
			// they stay "" until a confirm gets that far.
			return is_v;
		}

		public string get2()
		{
			return is_d;
		}

		public string get3()
		{
			return is_w;
		}

		private void label1_Click(object sender, System.EventArgs e)
		{
			// Starts iexplore with a fixed page address as its argument and does not wait for it.
			System.Diagnostics.Process ls_proc = new System.Diagnostics.Process();
			ls_proc.StartInfo.FileName = "iexplore";
			ls_proc.StartInfo.Arguments = "http://www.vendor.example/software";
			ls_proc.StartInfo.CreateNoWindow = true;
			ls_proc.Start();
		}

		public string getLoginID()
		{
			// Trimmed ID text, so surrounding spaces typed by the user are dropped.
			return textBoxID.Text.Trim();
		}

		public bool isUserLogined()
		{
			return ib_userLogin;
		}

		public string getManagerID()
		{
			// Returns the trimmed password text, not an ID.
			return textBoxManagerPassword.Text.Trim();
		}

		/*id check*/

		private string requestLogin(string as_SN)
		{
			// POSTs "userID=<ID>" as a form body and returns the trimmed start of the reply; on
			// any exception it shows the message and returns "", which buttonOK_Click treats as a
			// silent stop.
			System.Net.WebResponse objResponse = null;

			string url = "http://www.notes-service.example/ZalveNixWeb/zalvenixVersion.html";

			char[] parmIgnoreChars = new char[]{'?', '=', '&'};
			byte[] byData = null;

			int start= 0, posIgnoreChar;
			string ls_val = "";

			objResponse = null;
			url = "http://www.notes-service.example/ZalveNixWeb/zalvenixWebLoginChkByEW2.php";
			byData = null;
			start= 0;

			string ls_params = "userID=" + as_SN;

			try
			{
				System.Net.WebRequest req = System.Net.WebRequest.Create(url);
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";
				System.Text.StringBuilder encoded = new System.Text.StringBuilder();

				if (ls_params != null)
				{
					// Copies the text between separators and each '?', '=' or '&' unchanged, so
					// the body equals ls_params: "userID=AB12" becomes "userID" + "=" + "AB12"
					// with no escaping.
					while (start < ls_params.Length)
					{
						posIgnoreChar = ls_params.IndexOfAny(parmIgnoreChars, start);
						if (posIgnoreChar == -1)
						{
							encoded.Append(ls_params.Substring(start, ls_params.Length - start));
							break;
						}

						encoded.Append(ls_params.Substring(start, posIgnoreChar - start));
						encoded.Append(ls_params.Substring(posIgnoreChar, 1));
						start = posIgnoreChar + 1;
					}
					// Encoding.Default is the system ANSI code page, so non-ASCII IDs are sent in
					// that code page.
					byData = System.Text.Encoding.Default.GetBytes(encoded.ToString());
					req.ContentLength = byData.Length;

					System.IO.Stream os = req.GetRequestStream();
					os.Write(byData, 0, byData.Length);
					os.Close();
				}
				else
					req.ContentLength = 0;

				objResponse = req.GetResponse();

				System.IO.Stream stt = objResponse.GetResponseStream();
				System.Text.Encoding ee = System.Text.Encoding.Default;
				System.IO.StreamReader st = new System.IO.StreamReader(stt, ee);

				char[] szBuffer = new char[256];
				// A single Read of at most 256 characters; the loop below breaks on its first
				// pass, so only that chunk becomes the result.
				int cnt = st.Read(szBuffer, 0, 256);

				while (cnt > 0)
				{
					string a_icomp = new string(szBuffer, 0, cnt);

					ls_val = a_icomp.Trim();
					break;
				}
			}

			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
			finally
			{
				if (objResponse != null)
				{
					objResponse.Close();
				}
			}

			return ls_val;
		}

		public string getPersonInChargeCode()
		{
			return is_personInChargeCode;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{

			#region //START CODE
			// The literal ID "pp_start_" selects the path in the else branch, where the password
			// box holds a code instead of a password.
			if(textBoxID.Text != "pp_start_")
			{
				#region //ID 사업장 코드(personInChargeCode) 체크

				/* SN 코드와 관리자 코드 입력 양식 변경에 따른 Validation 처리*/
				string ls_id = requestSNisValid(textBoxID.Text.Trim());
				// requestSNisValid returns "" after a network error and "none" is the service's
				// negative answer; both stop the login here.
				if (ls_id.Length == 0 || ls_id == "none") {
					MessageBox.Show("아이디를 확인 후 다시 로그인을 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Expects "v:::d:::w;": for "A:::B:::C;" li_f=1, li_f2=5, li_f3=9, giving
				// is_v="A", is_d=Substring(4,1)="B", is_w=Substring(8,1)="C"; a missing marker
				// gives -1 and Substring throws out of this handler.
				int li_f = ls_id.IndexOf(":::");
				int li_f2 = ls_id.IndexOf(":::", li_f + 1);
				int li_f3 = ls_id.IndexOf(";");
				int li_start = 0;
				is_v = ls_id.Substring(0, li_f);
				is_d = ls_id.Substring(li_f + 3, li_f2 - li_f - 3);
				is_w = ls_id.Substring(li_f2 + 3, li_f3 - li_f2 - 3);

				oleDbConnection1.ConnectionString = "Provider=sqloledb;" + "Data Source=" + is_v + ",2907;" + "Initial Catalog=zalveNixWebServerDB;" + "Persist Security Info=True;" + "User ID=" + is_d + ";" + "Password=" + is_w;

				string ls_siteName;

				// Reply format is "today~lastday#fee@code^name"; an empty reply ends the click
				// without a further message.
				ls_siteName = requestLogin(textBoxID.Text.Trim());
				if (ls_siteName.Length == 0) return;

				li_f = ls_siteName.IndexOf("~");
				int li_f1 = ls_siteName.IndexOf("#");
				int li_f5 = ls_siteName.IndexOf("@");
				int li_f7 = ls_siteName.IndexOf("^");
				string ls_today = ls_siteName.Substring(0, li_f).Trim();
				string ls_lastday = ls_siteName.Substring(li_f + 1, li_f1 - li_f - 1).Trim();

				string ls_yearsFee = ls_siteName.Substring(li_f1 + 1, li_f5 - li_f1 - 1).Trim();
				is_personInChargeCode = ls_siteName.Substring(li_f5 + 1, li_f7 - li_f5 - 1).Trim();
				is_rName = ls_siteName.Substring(li_f7 + 1, ls_siteName.Length - li_f7 - 1);

				// An empty lastday means no usage period is recorded, so the user gets the
				// trial-inquiry message and no login.
				if (ls_lastday != "") {
					// Both values are yyyyMMdd-shaped digit strings, so comparing them as integers
					// follows date order; an expired period blocks the login.
					if (System.Convert.ToInt32(ls_today) > System.Convert.ToInt32(ls_lastday)) {
						MessageBox.Show("[유지 보수 기간 연장 안내]\r\n\r\n\r\n" + FormZalveNixMain.is_ezTitle +
							" 사용 기간이 경과되었습니다.\r\n\r\n" +
							"년 관리비를 입금하시면 입금일로부터 사용 기간이 1 년 연장됩니다.\r\n\r\n\r\n" +
							"---------------------------------------------------------------------------\r\n\r\n\r\n" +
							"입금 계좌 : 농협 123456-78-901234 (홍길동)\r\n\r\n" +
							"년관리비 : " + ls_yearsFee + " 원\r\n\r\n" +
							"고객센터 : " + FormZalveNixMain.is_ezTel + "\r\n\r\n\r\n" +
							"입금 시 정품 번호 첫 4 자리를 입력하시거나 전화상으로 정품 번호를 말씀해주시면 더욱 빠른 승인을 받으실 수 있습니다.\r\n\r\n" +
							"정품 번호 : " + textBoxID.Text + "\r\n\r\n\r\n고맙습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		
						MessageBox.Show("[유지 보수 기간 연장 안내]\r\n\r\n\r\n" + FormZalveNixMain.is_ezTitle +
			" 사용 기간이 경과되었습니다.\r\n\r\n" +
			"년 관리비를 입금하시면 입금일로부터 사용 기간이 1 년 연장됩니다.\r\n\r\n\r\n" +
			"---------------------------------------------------------------------------\r\n\r\n\r\n" +
			"입금 계좌 : 농협 123456-78-901234 (홍길동)\r\n\r\n" +
			"년관리비 : " + ls_yearsFee + " 원\r\n\r\n" +
			"고객센터 : " + FormZalveNixMain.is_ezTel + "\r\n\r\n\r\n" +
			"입금 시 정품 번호 첫 4 자리를 입력하시거나 전화상으로 정품 번호를 말씀해주시면 더욱 빠른 승인을 받으실 수 있습니다.\r\n\r\n" +
			"정품 번호 : " + textBoxID.Text + "\r\n\r\n\r\n고맙습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					// dateDiff stays -1 unless lastday falls in today's month, the next month, or
					// January after today's December; a month boundary counts as 30 days, e.g.
					// today day 25 and lastday next month day 10 gives 30 + 10 - 25 = 15.
					int dateDiff = -1;

					if (ls_lastday.Substring(0, 6) == ls_today.Substring(0, 6)) {
						dateDiff = Convert.ToInt32(ls_lastday) - Convert.ToInt32(ls_today);
					}
					else if (Convert.ToInt32(ls_lastday.Substring(0, 6)) - 1 == Convert.ToInt32(ls_today.Substring(0, 6))) {
						dateDiff = 30 + Convert.ToInt32(ls_lastday.Substring(6, 2)) - Convert.ToInt32(ls_today.Substring(6, 2));
					}
					else if (Convert.ToInt32(ls_lastday.Substring(0, 4)) - 1 == Convert.ToInt32(ls_today.Substring(0, 4)) &&
					          ls_lastday.Substring(4, 2) == "01" && ls_today.Substring(4, 2) == "12") {
					    dateDiff = 30 + Convert.ToInt32(ls_lastday.Substring(6, 2)) - Convert.ToInt32(ls_today.Substring(6, 2));				
					}

					// The reminder shows for 0 to 29 days remaining and the login then continues;
					// -1 skips it.
					if (dateDiff > -1 && dateDiff < 30) {
			   			MessageBox.Show("" + FormZalveNixMain.is_ezTitle + " 1 년 사용 기간 연장 안내입니다.\r\n\r\n\r\n" +
					FormZalveNixMain.is_ezTitle + " 사용 기간 연장까지 " + dateDiff.ToString() + " 일 남았습니다.\r\n\r\n" +
					"기간 초과시 사용이 제한되게 됩니다.\r\n\r\n\r\n" +
					"입금계좌 : 농협 123456-78-901234 (홍길동)\r\n\r\n\r\n" +
					"년관리비 : " + ls_yearsFee + " 원\r\n\r\n" +
					"고객센터 : " + FormZalveNixMain.is_ezTel + "\r\n\r\n\r\n입금 시 정품번호 첫 4 자리를 적어서 입금하시거나, " +
					"입금 후 고객센터로 정품 번호를 말씀해주시면 더욱 빠르게 확인하실 수 있습니다..\r\n\r\n" +
					"정품 번호 : " + textBoxID.Text +
					"\r\n\r\n\r\n고맙습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else {
						MessageBox.Show("고객센터로 무료 체험 문의를 해주십시오." + "\r\n\r\n\r\n" + "고객센터 : " + FormZalveNixMain.is_ezTel + ""
						,FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			
					return;
				}

				// The remote connection is opened only after the period checks pass.
				if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open(); // 열린상태가 아니면 오픈해라.


				string sql2 = " select ";
					   sql2 += "		managerPassword ";
					   sql2 += "	from ";
					   sql2 += "		zalveNixInformation ";
					   sql2 += "	where ";
				       // OLE DB binds '?' placeholders by position, so the parameter name added
				       // below does not affect binding.
				       sql2 += "		noteid = ? ";

				oleDbCommand1 = new OleDbCommand(sql2, oleDbConnection1);				
				oleDbCommand1.Parameters.AddWithValue("@noteid", textBoxID.Text.Trim());
				string manPa = "";
				try {
					// With no matching row ExecuteScalar returns null and ToString throws; the
					// catch shows the message and manPa stays "" for the comparison below.
					manPa = oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(System.Exception e1) {
					MessageBox.Show(e1.Message);
				}
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
				// Exact, case-sensitive comparison with the untrimmed password text.
				if(manPa != textBoxManagerPassword.Text) {
					MessageBox.Show("암호가 일치하지 않습니다.\r\n\r\n암호를 확인 후 다시 로그인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				ib_userLogin = true;
				#endregion

			} 
			else {
				// The password text is sent as the code; the reply is parsed like the normal
				// path's connection fields, and no period or password check follows.
				string ls_list = requestList(textBoxManagerPassword.Text.Trim());
				if (ls_list.Length == 0 || ls_list == "none") {
					MessageBox.Show("암호를 확인 후 다시 로그인을 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				int li_f = ls_list.IndexOf(":::");
				int li_f2 = ls_list.IndexOf(":::", li_f + 1);
				int li_f3 = ls_list.IndexOf(";");
				is_v = ls_list.Substring(0, li_f);
				is_d = ls_list.Substring(li_f + 3, li_f2 - li_f - 3);
				is_w = ls_list.Substring(li_f2 + 3, li_f3 - li_f2 - 3);

				ib_userLogin = true;
				is_personInChargeCode = textBoxManagerPassword.Text.Trim();
			}

			#endregion

			// Both paths reach here; the update has no WHERE clause, so every row of setUpTable
			// receives the chosen values.
			if(oleDbConnection2.State == ConnectionState.Closed) oleDbConnection2.Open(); // 열린상태가 아니면 오픈해라.
			string sql = " update ";
				sql +=  "		setUpTable ";
				sql +=  "	set ";
			
			if(checkBoxSaveID.Checked) {
				sql +=  "		saveID = 'Y',";
				sql +=  "		userID = ?,";
			} else {
				sql +=  "		saveID = 'N',";
				sql +=  "		userID = '.',";
			}
			if(checkBoxSavePW.Checked) {
				sql +=  "		savePW = 'Y',";
				sql +=  "		userPW = ? ";
			} else {
				sql +=  "		savePW = 'N',";
				sql +=  "		userPW = '.' ";
			}

			oleDbCommand2 = new OleDbCommand(sql, oleDbConnection2);
			// Parameters are added in the same order as the '?' marks appear, so when only savePW
			// is checked the single parameter binds to userPW.
			if(checkBoxSaveID.Checked) oleDbCommand2.Parameters.AddWithValue("@userID", textBoxID.Text);
			if(checkBoxSavePW.Checked) oleDbCommand2.Parameters.AddWithValue("@userPW", textBoxManagerPassword.Text);
			oleDbCommand2.ExecuteNonQuery();
			oleDbCommand2.Dispose();

			oleDbConnection2.Close();
			// Closing runs next and, with ib_userLogin true, leaves ib_exit false.
			this.Close();
		}

		private string requestSNisValid(string as_parameterData)
		{
			// Same POST as requestLogin with field "userSN", but ReadToEnd returns the whole
			// untrimmed reply; buttonOK_Click only parses up to the first ';'.
			System.Net.WebResponse objResponse = null;

			string url = "http://www.notes-service.example/ZalveNixWeb/checkZalveNixPersonInChargeCodeByEW3.php";
			char[] parmIgnoreChars = new char[]{'?', '=', '&'};
			byte[] byData = null;

			int start= 0, posIgnoreChar;
			string ls_val = "";

			string ls_params = "userSN=" + as_parameterData;

			try
			{
				System.Net.WebRequest req = System.Net.WebRequest.Create(url);
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";
				System.Text.StringBuilder encoded = new System.Text.StringBuilder();

				if (ls_params != null)
				{
					while (start < ls_params.Length)
					{
						posIgnoreChar = ls_params.IndexOfAny(parmIgnoreChars, start);
						if (posIgnoreChar == -1)
						{
							encoded.Append(ls_params.Substring(start, ls_params.Length - start));
							break;
						}

						encoded.Append(ls_params.Substring(start, posIgnoreChar - start));
						encoded.Append(ls_params.Substring(posIgnoreChar, 1));
						start = posIgnoreChar + 1;
					}
					byData = System.Text.Encoding.Default.GetBytes(encoded.ToString());
					req.ContentLength = byData.Length;

					System.IO.Stream os = req.GetRequestStream();
					os.Write(byData, 0, byData.Length);
					os.Close();
				}
				else req.ContentLength = 0;
				
				objResponse = req.GetResponse();

				System.IO.Stream stt = objResponse.GetResponseStream();
				System.Text.Encoding ee = System.Text.Encoding.Default;
				System.IO.StreamReader st = new System.IO.StreamReader(stt, ee);

				ls_val = st.ReadToEnd();
			}

			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
			finally
			{
				if (objResponse != null) {
					objResponse.Close();
				}
			}

			return ls_val;
		}

		private string requestList(string as_parameterData)
		{
			// Same POST as requestSNisValid, sending the value as "personInChargeCode"; returns ""
			// after showing any exception's message.
			System.Net.WebResponse objResponse = null;

			string url = "http://www.notes-service.example/ZalveNixWeb/checkZalveNixPersonInChargeCodeByEW2.php";
			char[] parmIgnoreChars = new char[]{'?', '=', '&'};
			byte[] byData = null;

			int start= 0, posIgnoreChar;
			string ls_val = "";

			string ls_params = "personInChargeCode=" + as_parameterData;

			try
			{
				System.Net.WebRequest req = System.Net.WebRequest.Create(url);
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";
				System.Text.StringBuilder encoded = new System.Text.StringBuilder();

				if (ls_params != null)
				{
					while (start < ls_params.Length)
					{
						posIgnoreChar = ls_params.IndexOfAny(parmIgnoreChars, start);
						if (posIgnoreChar == -1)
						{
							encoded.Append(ls_params.Substring(start, ls_params.Length - start));
							break;
						}

						encoded.Append(ls_params.Substring(start, posIgnoreChar - start));
						encoded.Append(ls_params.Substring(posIgnoreChar, 1));
						start = posIgnoreChar + 1;
					}
					byData = System.Text.Encoding.Default.GetBytes(encoded.ToString());
					req.ContentLength = byData.Length;

					System.IO.Stream os = req.GetRequestStream();
					os.Write(byData, 0, byData.Length);
					os.Close();
				}
				else req.ContentLength = 0;
				
				objResponse = req.GetResponse();

				System.IO.Stream stt = objResponse.GetResponseStream();
				System.Text.Encoding ee = System.Text.Encoding.Default;
				System.IO.StreamReader st = new System.IO.StreamReader(stt, ee);

				ls_val = st.ReadToEnd();
			}

			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
			finally
			{
				if (objResponse != null) {
					objResponse.Close();
				}
			}

			return ls_val;
		}

		private void FormLoginValvomex_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{

			// Closing without a login, e.g. from the system menu, counts as exit; an ib_exit
			// already set stays true.
			if(ib_userLogin == false) ib_exit = true;

		}

		public string getPassword()
		{
			// Untrimmed, unlike getManagerID.
			return textBoxManagerPassword.Text;
		}

		private void textBoxManagerPassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}
		

		private void textBoxManagerPassword_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{ 
			// GetKeyState puts the toggle state in the low bit and the pressed state in the high
			// bit; the mask keeps both, so either shows the hint.
			bool chk = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			
			if (chk) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}	

			// Enter submits; a failed check returns early and leaves the form open for another
			// try.
			if (e.KeyCode == Keys.Enter) { buttonOK_Click(sender, e); }
		}

		public string getRname()
		{
			return is_rName;
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// Sets ib_exit before Close so checkExit reports exit whatever Closing does.
			ib_exit = true;
			this.Close();
		}

		public bool checkExit()
		{
			return ib_exit;
		}

		private void FormLoginValvomex_Load(object sender, System.EventArgs e)
		{
			string ls_path = System.Windows.Forms.Application.StartupPath;
			// Points the local connection at a Jet database file named elgd.dll in the
			// application's startup folder.
			oleDbConnection2.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=\"" + ls_path + "\\elgd.dll\";Mode=Share Deny None;Jet OLEDB:Engine Type=5;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;User ID=Admin;Jet OLEDB:DataBase Password=DB_PASSWORD_PLACEHOLDER; Jet OLEDB:Global Bulk Transactions=1";

			try {
				if(oleDbConnection2.State == ConnectionState.Closed) oleDbConnection2.Open(); // 열린상태가 아니면 오픈해라.
			}
			catch(System.Exception e2) {
				System.Windows.Forms.MessageBox.Show(e2.Message);
		    }

			string sql = " select ";
			sql += "		saveID, savePW, userID,userPW ";
			sql += "	from ";
			sql += "		setUpTable ";

			oleDbCommand2 = new OleDbCommand(sql, oleDbConnection2);

			OleDbDataReader reader = oleDbCommand2.ExecuteReader();
			textBoxID.Focus();
			// Each row is applied in turn, so with several rows the last one's ID and password
			// remain; checkboxes are only ever set here, never cleared.
			while(reader.Read()) {
				// A remembered ID moves focus to the password box so the user can type the
				// password straight away.
				if(reader.GetString(0) == "Y") {
					checkBoxSaveID.Checked = true;
					this.textBoxID.Text = reader.GetString(2);
					textBoxManagerPassword.Focus();
					this.Focus() ;
					textBoxManagerPassword.Focus();
					textBoxManagerPassword.Focus();
				}
				if(reader.GetString(1) == "Y") {
					checkBoxSavePW.Checked = true;
					this.textBoxManagerPassword.Text = reader.GetString(3);
				}
			}
			oleDbCommand2.Dispose();
			oleDbConnection2.Close();

		}
		public bool checkRestart()
		{
			return ib_restart;
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
		}

		private void labelClose_Click(object sender, System.EventArgs e)
		{
			ib_exit = true;
			this.Close();
		}

		private void FormLoginValvomex_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Coordinates are relative to the client area, which on a borderless form starts at
			// the window's corner.
			ipt_mousePoint = new System.Drawing.Point(e.X, e.Y);
		}

		private void FormLoginValvomex_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				// MousePosition is in screen coordinates; subtracting the press offset keeps the
				// grabbed point under the cursor, e.g. press at (30,40) and cursor at (530,440)
				// puts the window at (500,400).
				int x = Control.MousePosition.X - ipt_mousePoint.X;
				int y = Control.MousePosition.Y - ipt_mousePoint.Y;
				this.SetDesktopLocation(x, y);
			}

		}

		private void labelHomepage_Click(object sender, System.EventArgs e)
		{
			// Opens the address held in FormZalveNixMain.is_ezHomepage with iexplore.
			System.Diagnostics.Process ls_proc = new System.Diagnostics.Process();
			ls_proc.StartInfo.FileName = "iexplore";
			ls_proc.StartInfo.Arguments = FormZalveNixMain.is_ezHomepage;
			ls_proc.StartInfo.CreateNoWindow = true;
			ls_proc.Start();
		}

		private void textBoxID_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool chk = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			
			if (chk) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}	

			// Enter in the ID box submits just as Enter in the password box does.
			if (e.KeyCode == Keys.Enter) {
				buttonOK_Click(sender, e);
			}
		}

		private void FormLoginValvomex_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			// Refreshes the Caps Lock hint for keys the form itself receives.
			bool chk = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			
			if (chk) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}	
		}

		private void checkBoxSaveID_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			// The checkbox handlers refresh the hint so it tracks Caps Lock while focus is on
			// either checkbox.
			bool chk = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			
			if (chk) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}	
		}

		private void checkBoxSavePW_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			bool chk = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			
			if (chk) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}	
		}
	}
}
