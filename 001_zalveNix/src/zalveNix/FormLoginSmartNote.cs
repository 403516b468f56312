/*
 * Runs a borderless login dialog that checks an ID and password against web endpoints and a remote
 * SQL Server database, then saves the user's remember-ID and remember-password choices to a local
 * Jet database. Load fills the boxes from that local table. The OK handler takes one of two paths,
 * chosen by the ID text, and both end by rewriting the local table and closing the form. Results
 * live in fields that the caller reads through the getters after the form closes: isUserLogined,
 * checkExit, get1 to get3, getRname and getPersonInChargeCode. The Closing handler sets the exit
 * flag only when no login succeeded.
 */
using System;
using System.Drawing;
using Component = System.ComponentModel.Component;
using Icon = System.Drawing.Icon;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Text;
using System.Net;
using System.Runtime.InteropServices;


namespace zalveNix
{
	/// <summary>
	/// FormLoginSmartNote에 대한 요약 설명입니다.
	/// </summary>
	public partial class FormLoginSmartNote : System.Windows.Forms.Form
	{
		[DllImport("kernel32.dll")] 
		public static extern int GetDriveType(string rootPathName);
		/// <summary>
		/// Remote SQL Server connection; its ConnectionString is built in buttonOK_Click from the
		/// server reply before it is opened.
		/// </summary>
		OleDbConnection oleDbConnection1 = new OleDbConnection();
		OleDbCommand oleDbCommand1 = new OleDbCommand();
		/// <summary>
		/// ib_exit is set when the form closes without a successful login and is read through
		/// checkExit; ib_restart is read through checkRestart.
		/// </summary>
		bool ib_exit = false, ib_restart = false, ib_useFTP = false, ib_ok = false;
		string is_id = "";
		int ii_startFlag = 0;
		/// <summary>
		/// Filled from the fourth field of the requestLogin reply on the product path, or from the
		/// typed password on the pp_start_ path.
		/// </summary>
		public string is_personInChargeCode = "";				//담당자코드
		private System.Windows.Forms.TextBox textBoxManagerPassword;
		private System.Windows.Forms.Label labelClose;
		private System.Windows.Forms.TextBox textBoxID;
		private System.Windows.Forms.CheckBox checkBoxSavePW;
		private System.Windows.Forms.CheckBox checkBoxSaveID;
		/// <summary>
		/// Local Jet connection to elgd.dll in the startup folder, holding setUpTable with the
		/// saved ID and password choices.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		private System.Windows.Forms.Label labelOK;
		private System.Windows.Forms.Label labelGuideCapsLock;
		private System.Windows.Forms.Label labelGoToAS;
		/// <summary>
		/// Offset of the cursor inside the form at MouseDown, used by MouseMove to drag the
		/// borderless window.
		/// </summary>
		private System.Drawing.Point ipt_mousePoint;
		/// <summary>
		/// Set only after a path in buttonOK_Click succeeds; the Closing handler checks it to
		/// decide whether this close counts as an exit.
		/// </summary>
		bool ib_userLogin = false;
		/// <summary>
		/// is_v, is_d and is_w come from the three parts of the ":::" list; is_v, is_d and is_w end
		/// up as Data Source, User ID and Password in the remote connection string.
		/// </summary>
		string is_v = "";
		string is_d = "";
		/// <summary>
		/// Holds everything after '^' in the requestLogin reply, returned by getRname.
		/// </summary>
		string is_rName = "";
		string is_w = "";
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormLoginSmartNote()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string as_path = Application.StartupPath;

			// Replaces the connection created in InitializeComponent with a new one that has no
			// connection string; buttonOK_Click sets one before opening it.
			oleDbConnection1 = new OleDbConnection();
		}


		/// <summary>
		/// Keeps as_id in is_id; otherwise the same as the default constructor.
		/// </summary>
		public FormLoginSmartNote(string as_rTo, string as_id)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string as_path = Application.StartupPath;

			oleDbConnection1 = new OleDbConnection();
			this.is_id = as_id;
		}

		
		/// <summary>
		/// Unlike the other constructors, keeps the connection object created by
		/// InitializeComponent.
		/// </summary>
		public FormLoginSmartNote(bool ab_chk)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string as_path = Application.StartupPath;
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormLoginSmartNote));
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
            this.labelGoToAS = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxManagerPassword
            // 
            this.textBoxManagerPassword.Location = new System.Drawing.Point(119, 155);
            this.textBoxManagerPassword.Name = "textBoxManagerPassword";
            this.textBoxManagerPassword.PasswordChar = '*';
            this.textBoxManagerPassword.Size = new System.Drawing.Size(157, 21);
            this.textBoxManagerPassword.TabIndex = 2;
            this.textBoxManagerPassword.Text = "";
            this.textBoxManagerPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxManagerPassword_KeyPress);
            this.textBoxManagerPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxManagerPassword_KeyUp);
            // 
            // checkBoxSavePW
            // 
            this.checkBoxSavePW.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxSavePW.Location = new System.Drawing.Point(280, 160);
            this.checkBoxSavePW.Name = "checkBoxSavePW";
            this.checkBoxSavePW.Size = new System.Drawing.Size(88, 19);
            this.checkBoxSavePW.TabIndex = 4;
            this.checkBoxSavePW.KeyUp += new System.Windows.Forms.KeyEventHandler(this.checkBoxSavePW_KeyUp);
            // 
            // labelClose
            // 
            this.labelClose.BackColor = System.Drawing.Color.Transparent;
            this.labelClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelClose.Location = new System.Drawing.Point(458, -1);
            this.labelClose.Name = "labelClose";
            this.labelClose.Size = new System.Drawing.Size(21, 43);
            this.labelClose.TabIndex = 33;
            this.labelClose.Click += new System.EventHandler(this.labelClose_Click);
            // 
            // checkBoxSaveID
            // 
            this.checkBoxSaveID.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxSaveID.Location = new System.Drawing.Point(280, 132);
            this.checkBoxSaveID.Name = "checkBoxSaveID";
            this.checkBoxSaveID.Size = new System.Drawing.Size(95, 19);
            this.checkBoxSaveID.TabIndex = 3;
            this.checkBoxSaveID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.checkBoxSaveID_KeyUp);
            // 
            // textBoxID
            // 
            this.textBoxID.Location = new System.Drawing.Point(119, 128);
            this.textBoxID.Name = "textBoxID";
            this.textBoxID.Size = new System.Drawing.Size(157, 21);
            this.textBoxID.TabIndex = 1;
            this.textBoxID.Text = "";
            this.textBoxID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxID_KeyUp);
            // 
            // labelOK
            // 
            this.labelOK.BackColor = System.Drawing.Color.Transparent;
            this.labelOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelOK.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
            this.labelOK.Location = new System.Drawing.Point(388, 120);
            this.labelOK.Name = "labelOK";
            this.labelOK.Size = new System.Drawing.Size(110, 64);
            this.labelOK.TabIndex = 35;
            this.labelOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelGuideCapsLock
            // 
            this.labelGuideCapsLock.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.labelGuideCapsLock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelGuideCapsLock.Location = new System.Drawing.Point(114, 198);
            this.labelGuideCapsLock.Name = "labelGuideCapsLock";
            this.labelGuideCapsLock.Size = new System.Drawing.Size(307, 23);
            this.labelGuideCapsLock.TabIndex = 36;
            this.labelGuideCapsLock.Text = "Caps Lock 키가 눌러져 있어 대문자로만 입력됩니다.";
            this.labelGuideCapsLock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelGuideCapsLock.Visible = false;
            // 
            // labelGoToAS
            // 
            this.labelGoToAS.BackColor = System.Drawing.Color.Transparent;
            this.labelGoToAS.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelGoToAS.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
            this.labelGoToAS.Location = new System.Drawing.Point(304, 241);
            this.labelGoToAS.Name = "labelGoToAS";
            this.labelGoToAS.Size = new System.Drawing.Size(115, 34);
            this.labelGoToAS.TabIndex = 37;
            this.labelGoToAS.Click += new System.EventHandler(this.labelGoToAS_Click);
            // 
            // FormLoginSmartNote
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(512, 300);
            this.Controls.Add(this.labelGoToAS);
            this.Controls.Add(this.labelGuideCapsLock);
            this.Controls.Add(this.checkBoxSavePW);
            this.Controls.Add(this.labelOK);
            this.Controls.Add(this.checkBoxSaveID);
            this.Controls.Add(this.textBoxID);
            this.Controls.Add(this.textBoxManagerPassword);
            this.Controls.Add(this.labelClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLoginSmartNote";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "스마트 전자장부 로그인";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormLoginSmartNote_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormLoginSmartNote_Closing);
            this.Load += new System.EventHandler(this.FormLoginSmartNote_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormLoginSmartNote_KeyUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormLoginSmartNote_MouseMove);
            this.ResumeLayout(false);
        }

		#endregion
		/// <summary>
		/// get1, get2 and get3 return is_v, is_d and is_w, which stay empty until buttonOK_Click
		/// has parsed a list.
		/// </summary>
		public string get1()
		{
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


		/// <summary>
		/// Starts Internet Explorer on the remote support page.
		/// </summary>
		private void label1_Click(object sender, System.EventArgs e)
		{
			Process process = new Process();

			process.StartInfo.FileName = "iexplore";
			process.StartInfo.Arguments = "http://remote-support.example/helpdesk";
			process.StartInfo.CreateNoWindow = true;

			process.Start();
		}


		public string getLoginID()
		{
			return textBoxID.Text.Trim();
		}


		public bool isUserLogined()
		{
			return ib_userLogin;
		}


		/// <summary>
		/// Returns the trimmed text of the password box.
		/// </summary>
		public string getManagerID()
		{
			return textBoxManagerPassword.Text.Trim();
		}


		/// <summary>
		/// Posts userID to the login endpoint and returns the first chunk of the reply, trimmed, in
		/// the form start~end#price@code^name that buttonOK_Click parses; any exception is
		/// swallowed and gives "".
		/// </summary>
		String requestLogin(string as_SN)
		{
			WebResponse wRsps = null;
			string url = "http://www.ledger-service.example/ZalveNixWeb/zalvenixVersion.html";
			char[] splitChar = { '?', '=', '&' };
			byte[] requestBytes = null;
			int index = 0;
			int index2;
			string retString = "";

			wRsps = null;
			url = "http://www.ledger-service.example/ZalveNixWeb/zalvenixWebLoginChkByEW2.php";
			requestBytes = null;
			index = 0;

			string data = "userID=" + as_SN;

			try
			{
				WebRequest wRqst = WebRequest.Create(url);
				wRqst.Method = "POST";
				wRqst.ContentType = "application/x-www-form-urlencoded";
				StringBuilder paramBuffer = new StringBuilder();

				if (data != null)
				{
					// Copies data piece by piece, splitting at '?', '=' or '&' and appending each
					// separator back, so the rebuilt text equals data; "userID=AB" becomes
					// "userID", "=", "AB". Values are not URL-encoded.
					while (index < data.Length)
					{
						index2 = data.IndexOfAny(splitChar, index);

						if (index2 == -1)
						{
							paramBuffer.Append(data.Substring(index, data.Length - index));
							break;
						}

						paramBuffer.Append(data.Substring(index, index2 - index));
						paramBuffer.Append(data.Substring(index2, 1));
						index = index2 + 1;
					}
					// Encoding.Default is the system ANSI code page, used for both the request and
					// the reply.
					requestBytes = System.Text.Encoding.Default.GetBytes(paramBuffer.ToString());
					wRqst.ContentLength = requestBytes.Length;
					Stream requestStream = wRqst.GetRequestStream();
					requestStream.Write(requestBytes, 0, requestBytes.Length);
					requestStream.Close();
				}
				else
				{
					wRqst.ContentLength = 0;
				}

				wRsps = wRqst.GetResponse();

				Stream readStream = wRsps.GetResponseStream();
				Encoding encode = System.Text.Encoding.Default;

				StreamReader reader = new StreamReader(readStream, encode);


				// Reads a single block of at most 256 characters; the while with break below runs
				// at most once, so a longer reply is cut off.
				char[] cBuffer = new char[256];
				int nCount = reader.Read(cBuffer, 0, 256);

				while (nCount > 0)
				{
					String outString = new String(cBuffer, 0, nCount);
					retString = outString.Trim();
					break;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (wRsps != null)
					wRsps.Close();
			}

			return retString;
		}
			

		public string getPersonInChargeCode() // 담당자코드
		{
			return is_personInChargeCode;
		}


		/// <summary>
		/// Validates the login and, on success, saves the remember choices and closes the form;
		/// every failure shows a message and returns with the form still open.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			string ls_SQL;

			// The literal ID pp_start_ selects the second path below, which checks only the
			// password text as a code.
			if (textBoxID.Text != "pp_start_")
			{
				// 정품이면
				string s_list = this.requestSNisValid(textBoxID.Text.Trim());

				// An empty reply (including a failed request, since requestSNisValid returns "")
				// or "none" rejects the ID.
				if (s_list.Length == 0 || s_list == "none")
				{
					MessageBox.Show("아이디를 확인 후 다시 로그인을 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Expects v:::d:::w; and searching from ai_st + 1 skips the first delimiter. For
				// "S:::U:::P;": ai_st=1, ai_end=5, ai_list=9, giving "S", "U" and "P". A missing
				// delimiter makes IndexOf return -1 and Substring throw, which is not caught here.
				int ai_st = s_list.IndexOf(":::");
				int ai_end = s_list.IndexOf(":::", ai_st + 1);
				int ai_list = s_list.IndexOf(";");

				is_v = s_list.Substring(0, ai_st);
				is_d = s_list.Substring(ai_st + 3, ai_end - ai_st - 3);
				is_w = s_list.Substring(ai_end + 3, ai_list - ai_end - 3);

				// 연결문자열(cs) 초기화
				this.oleDbConnection1.ConnectionString = "Provider=sqloledb;Data Source=" + is_v + ",2907;Initial Catalog=zalveNixWebServerDB;Persist Security Info=True;User ID=" + is_d + ";Password=" + is_w;

				// For "S~E#P@C^N": ai_symbol1=1, ai_symbol2=3, ai_symbol3=5, ai_symbol7=7, giving
				// start "S", end "E", price "P", code "C" and name "N". As with the list, a
				// missing symbol makes Substring throw.
				string as_connectResult = requestLogin(textBoxID.Text.Trim());				// 접속가능여부
				int ai_symbol1 = as_connectResult.IndexOf("~");
				int ai_symbol2 = as_connectResult.IndexOf("#");
				int ai_symbol3 = as_connectResult.IndexOf("@");
				int ai_symbol7 = as_connectResult.IndexOf("^");

				string as_versionStartDate = as_connectResult.Substring(0, ai_symbol1).Trim();								//사용시작일
				string as_versionEndDate = as_connectResult.Substring(ai_symbol1 + 1, ai_symbol2 - ai_symbol1 - 1).Trim();	//사용종료일
				string as_price = as_connectResult.Substring(ai_symbol2 + 1, ai_symbol3 - ai_symbol2 - 1).Trim();			//관리비
				is_personInChargeCode = as_connectResult.Substring(ai_symbol3 + 1, ai_symbol7 - ai_symbol3 - 1).Trim();		//담당자코드
				this.is_rName = as_connectResult.Substring(ai_symbol7 + 1, as_connectResult.Length - ai_symbol7 - 1);

				// An empty end date means no licence period, so the user is sent to the customer
				// centre and the login stops.
				if (as_versionEndDate != "") // 사용종료 yyyyMMdd
				{
					// Dates are yyyyMMdd integers, so numeric order equals date order; a start
					// later than the end shows the expiry notice twice and stops the login.
					if (Convert.ToInt32(as_versionStartDate) > Convert.ToInt32(as_versionEndDate))
					{
						MessageBox.Show("[유지 보수 기간 연장 안내]\r\n\r\n\r\n" + FormZalveNixMain.is_ezTitle + " 사용 기간이 경과되었습니다." + "\r\n\r\n" + "년 관리비를 입금하시면 입금일로부터 사용 기간이 1 년 연장됩니다." + "\r\n\r\n\r\n---------------------------------------------------------------------------\r\n\r\n\r\n" + "입금 계좌 : 농협 123456-78-901234 (홍길동)" + "\r\n\r\n" + "년관리비 : " + as_price + " 원" + "\r\n\r\n" + "고객센터 : " + FormZalveNixMain.is_ezTel + "\r\n\r\n\r\n" + "입금 시 정품 번호 첫 4 자리를 입력하시거나 전화상으로 정품 번호를 말씀해주시면 더욱 빠른 승인을 받으실 수 있습니다." + "\r\n\r\n" + "정품 번호 : " + textBoxID.Text + "\r\n\r\n\r\n고맙습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						MessageBox.Show("[유지 보수 기간 연장 안내]\r\n\r\n\r\n" + FormZalveNixMain.is_ezTitle + " 사용 기간이 경과되었습니다." + "\r\n\r\n" + "년 관리비를 입금하시면 입금일로부터 사용 기간이 1 년 연장됩니다." + "\r\n\r\n\r\n---------------------------------------------------------------------------\r\n\r\n\r\n" + "입금 계좌 : 농협 123456-78-901234 (홍길동)" + "\r\n\r\n" + "년관리비 : " + as_price + " 원" + "\r\n\r\n" + "고객센터 : " + FormZalveNixMain.is_ezTel + "\r\n\r\n\r\n" + "입금 시 정품 번호 첫 4 자리를 입력하시거나 전화상으로 정품 번호를 말씀해주시면 더욱 빠른 승인을 받으실 수 있습니다." + "\r\n\r\n" + "정품 번호 : " + textBoxID.Text + "\r\n\r\n\r\n고맙습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

						return;
					}

					// Approximates the days left, treating every month as 30 days; -1 means none
					// of the three cases applied. Day 15 of one month to day 10 of the next gives
					// 30 + 10 - 15 = 25. December to January needs the third branch, because
					// yyyyMM values then differ by 89, not 1.
					int ai_timeGap = -1;

					if (as_versionEndDate.Substring(0, 6) == as_versionStartDate.Substring(0, 6))
						ai_timeGap = Convert.ToInt32(as_versionEndDate) - Convert.ToInt32(as_versionStartDate);
					else if (Convert.ToInt32(as_versionEndDate.Substring(0, 6)) - 1 == Convert.ToInt32(as_versionStartDate.Substring(0, 6)))
						ai_timeGap = 30 + Convert.ToInt32(as_versionEndDate.Substring(6, 2)) - Convert.ToInt32(as_versionStartDate.Substring(6, 2));
					else if (Convert.ToInt32(as_versionEndDate.Substring(0, 4)) - 1 == Convert.ToInt32(as_versionStartDate.Substring(0, 4)) && as_versionEndDate.Substring(4, 2) == "01" && as_versionStartDate.Substring(4, 2) == "12")
						ai_timeGap = 30 + Convert.ToInt32(as_versionEndDate.Substring(6, 2)) - Convert.ToInt32(as_versionStartDate.Substring(6, 2));

					// Fewer than 30 days left only shows a reminder; the login continues.
					if (ai_timeGap > -1 && ai_timeGap < 30)
					{
						MessageBox.Show("" + FormZalveNixMain.is_ezTitle + " 1 년 사용 기간 연장 안내입니다." + "\r\n\r\n\r\n" + FormZalveNixMain.is_ezTitle + " 사용 기간 연장까지 " + ai_timeGap.ToString() + " 일 남았습니다." + "\r\n\r\n" + "기간 초과시 사용이 제한되게 됩니다." + "\r\n\r\n\r\n" + "입금계좌 : 농협 123456-78-901234 (홍길동)" + "\r\n\r\n\r\n" + "년관리비 : " + as_price + " 원" + "\r\n\r\n" + "고객센터 : " + FormZalveNixMain.is_ezTel + "\r\n\r\n\r\n" + "입금 시 정품번호 첫 4 자리를 적어서 입금하시거나, 입금 후 고객센터로 정품 번호를 말씀해주시면 더욱 빠르게 확인하실 수 있습니다." + "." + "\r\n\r\n" + "정품 번호 : " + textBoxID.Text + "\r\n\r\n\r\n고맙습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else
				{
					MessageBox.Show("고객센터로 무료 체험 문의를 해주십시오.\r\n\r\n\r\n고객센터 : " + FormZalveNixMain.is_ezTel + "", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if(this.oleDbConnection1.State == ConnectionState.Closed)
					this.oleDbConnection1.Open();

				ls_SQL = " select ";
				ls_SQL = ls_SQL + "		managerPassword ";
				ls_SQL = ls_SQL + "	from ";
				ls_SQL = ls_SQL + "		zalveNixInformation ";
				ls_SQL = ls_SQL + "	where ";
				ls_SQL = ls_SQL + "		noteid = ? ";

				oleDbCommand1 = new OleDbCommand(ls_SQL, this.oleDbConnection1);
				// OleDb binds ? placeholders by position, so the parameter name is only a label.
				oleDbCommand1.Parameters.AddWithValue("@noteid", textBoxID.Text.Trim());

				string ls_passwd = "";

				try
				{
					// ExecuteScalar returns null when no row matches, and ToString then throws;
					// that and any other error is shown and leaves ls_passwd empty.
					ls_passwd = this.oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
				}

				// The command and connection are released before the comparison, so every return
				// below leaves the remote connection closed.
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();

				// Exact, case-sensitive match against the untrimmed password text.
				if(ls_passwd != textBoxManagerPassword.Text)
				{
					MessageBox.Show("암호가 일치하지 않습니다.\r\n\r\n암호를 확인 후 다시 로그인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				ib_userLogin = true;
			}
			else
			{
				//체험이면

				string s_list = this.requestList(textBoxManagerPassword.Text.Trim());

				if (s_list.Length == 0 || s_list == "none")
				{
					MessageBox.Show("암호를 확인 후 다시 로그인을 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				else
				{
					int ai_st = s_list.IndexOf(":::");
					int ai_end = s_list.IndexOf(":::", ai_st+1);
					int ai_list = s_list.IndexOf(";");

					is_v = s_list.Substring(0, ai_st);
					is_d = s_list.Substring(ai_st+3, ai_end-ai_st-3);
					is_w = s_list.Substring(ai_end+3, ai_list-ai_end-3);

					ib_userLogin = true;
					is_personInChargeCode = textBoxManagerPassword.Text.Trim();
				}
			}

			// Both successful paths reach here. The update has no WHERE, so it rewrites every row
			// of setUpTable, which Load reads in full.
			if(this.oleDbConnection2.State == ConnectionState.Closed)
				this.oleDbConnection2.Open();

			ls_SQL = " update ";
			ls_SQL = ls_SQL + "		setUpTable ";
			ls_SQL = ls_SQL + "	set ";
			// Placeholders are added only for checked boxes, so the parameter adds below must
			// follow the same conditions and the order userID then userPW. An unchecked box stores
			// the literal '.'.
			if(checkBoxSaveID.Checked)
			{
				ls_SQL = ls_SQL + "		saveID = 'Y',";
				ls_SQL = ls_SQL + "		userID = ?,";
			}
			else
			{
				ls_SQL = ls_SQL + "		saveID = 'N',";
				ls_SQL = ls_SQL + "		userID = '.',";
			}
			
			if(checkBoxSavePW.Checked)
			{	
				ls_SQL = ls_SQL + "		savePW = 'Y',";
				ls_SQL = ls_SQL + "		userPW = ? ";
			}
			else
			{
				ls_SQL = ls_SQL + "		savePW = 'N',";
				ls_SQL = ls_SQL + "		userPW = '.' ";
			}

			oleDbCommand2 = new OleDbCommand(ls_SQL, this.oleDbConnection2);
			if(checkBoxSaveID.Checked)
				oleDbCommand2.Parameters.AddWithValue("@userID", textBoxID.Text);
			if(checkBoxSavePW.Checked)
				oleDbCommand2.Parameters.AddWithValue("@userPW", textBoxManagerPassword.Text);
			oleDbCommand2.ExecuteNonQuery();
			oleDbCommand2.Dispose();
			oleDbConnection2.Close();

			// Closing follows, and because ib_userLogin is already true, ib_exit stays false.
			this.Close();
		}


		/// <summary>
		/// Posts userSN to the serial check endpoint and returns the whole reply untrimmed; on any
		/// exception it shows the message and returns "".
		/// </summary>
		private string requestSNisValid(string as_parameterData)
		{
			WebResponse wRsps = null;
			string url = "http://www.ledger-service.example/ZalveNixWeb/checkZalveNixPersonInChargeCodeByEW3.php";
			char[] splitChar = { '?', '=', '&' };
			byte[] requestBytes = null;
			int index = 0;
			int index2;
			string retString = "";

			string data = "userSN=" + as_parameterData;

			try
			{
				WebRequest wRqst = WebRequest.Create(url);
				wRqst.Method = "POST";
				wRqst.ContentType = "application/x-www-form-urlencoded";
				StringBuilder paramBuffer = new StringBuilder();

				if (data != null)
				{
					while (index < data.Length)
					{
						index2 = data.IndexOfAny(splitChar, index);

						if (index2 == -1)
						{
							paramBuffer.Append(data.Substring(index, data.Length - index));
							break;
						}

						paramBuffer.Append(data.Substring(index, index2 - index));
						paramBuffer.Append(data.Substring(index2, 1));
						index = index2 + 1;
					}
					requestBytes = System.Text.Encoding.Default.GetBytes(paramBuffer.ToString());
					wRqst.ContentLength = requestBytes.Length;
					Stream requestStream = wRqst.GetRequestStream();
					requestStream.Write(requestBytes, 0, requestBytes.Length);
					requestStream.Close();
				}
				else
				{
					wRqst.ContentLength = 0;
				}

				wRsps = wRqst.GetResponse();

				Stream readStream = wRsps.GetResponseStream();
				Encoding encode = System.Text.Encoding.Default;

				StreamReader reader = new StreamReader(readStream, encode);

				retString = reader.ReadToEnd();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			finally
			{
				if (wRsps != null)
					wRsps.Close();
			}

			return retString;
		}


		/// <summary>
		/// Same request pattern as requestSNisValid, but sends personInChargeCode to its own
		/// endpoint; used by the pp_start_ path.
		/// </summary>
		private string requestList(string as_parameterData)
		{
			WebResponse wRsps = null;
			string url = "http://www.ledger-service.example/ZalveNixWeb/checkZalveNixPersonInChargeCodeByEW2.php";
			char[] splitChar = { '?', '=', '&' };
			byte[] requestBytes = null;
			int index = 0;
			int index2;
			string retString = "";

			string data = "personInChargeCode=" + as_parameterData;

			try
			{
				WebRequest wRqst = WebRequest.Create(url);
				wRqst.Method = "POST";
				wRqst.ContentType = "application/x-www-form-urlencoded";
				StringBuilder paramBuffer = new StringBuilder();

				if (data != null)
				{
					while (index < data.Length)
					{
						index2 = data.IndexOfAny(splitChar, index);

						if (index2 == -1)
						{
							paramBuffer.Append(data.Substring(index, data.Length - index));
							break;
						}

						paramBuffer.Append(data.Substring(index, index2 - index));
						paramBuffer.Append(data.Substring(index2, 1));
						index = index2 + 1;
					}
					requestBytes = System.Text.Encoding.Default.GetBytes(paramBuffer.ToString());
					wRqst.ContentLength = requestBytes.Length;
					Stream requestStream = wRqst.GetRequestStream();
					requestStream.Write(requestBytes, 0, requestBytes.Length);
					requestStream.Close();
				}
				else
				{
					wRqst.ContentLength = 0;
				}

				wRsps = wRqst.GetResponse();

				Stream readStream = wRsps.GetResponseStream();
				Encoding encode = System.Text.Encoding.Default;

				StreamReader reader = new StreamReader(readStream, encode);
				retString = reader.ReadToEnd();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			finally
			{
				if (wRsps != null)
					wRsps.Close();
			}

			return retString;
		}


		/// <summary>
		/// Any close before a successful login, whether from labelClose or the system, marks the
		/// dialog as exited for checkExit.
		/// </summary>
		private void FormLoginSmartNote_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(ib_userLogin)		return;

			ib_exit = true;
		}


		/// <summary>
		/// Unlike getManagerID, returns the password text untrimmed.
		/// </summary>
		public string getPassword()
		{
			return textBoxManagerPassword.Text;
		}


		private void textBoxManagerPassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{			
		}

		[DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)] 
		public static extern short GetKeyState(int keyCode);

		private void textBoxManagerPassword_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// GetKeyState's low bit is the Caps Lock toggle and its high bit marks the key as
			// held, so masking all 16 bits shows the hint while Caps Lock is on or being pressed.
			bool  ib = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			if(ib)
				labelGuideCapsLock.Visible = true;
			else
				labelGuideCapsLock.Visible = false;

			// Enter submits the form; the KeyEventArgs is passed on as plain EventArgs.
			if(e.KeyCode == Keys.Enter)
			{
				this.buttonOK_Click(sender, e);
			}
		}

		public string getRname()
		{
			return is_rName;
		}


		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			ib_exit = true;
			this.Close();
		}

		
		public bool checkExit()
		{
			return ib_exit;
		}


		/// <summary>
		/// Points the local connection at elgd.dll in the startup folder, then restores the saved
		/// choices. If Open fails, the message is shown and ExecuteReader below then throws.
		/// </summary>
		private void FormLoginSmartNote_Load(object sender, System.EventArgs e)
		{
			string as_path = Application.StartupPath;

			this.oleDbConnection2.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=\"" + as_path + "\\elgd.dll" + "\";Mode=Share Deny None;Jet OLEDB:Engine Type=5;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;User ID=Admin;Jet OLEDB:DataBase Password=<database-password>; Jet OLEDB:Global Bulk Transactions=1";

			try
			{
				if(this.oleDbConnection2.State == ConnectionState.Closed)
					this.oleDbConnection2.Open();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			string ls_SQL;

			ls_SQL = " select ";
			ls_SQL = ls_SQL + "		saveID, savePW, userID,userPW ";
			ls_SQL = ls_SQL + "	from ";
			ls_SQL = ls_SQL + "		setUpTable ";

			oleDbCommand2 = new OleDbCommand(ls_SQL, this.oleDbConnection2);
			OleDbDataReader oleDbDataReader2 = oleDbCommand2.ExecuteReader();
			this.textBoxID.Focus();

			// Columns are 0 saveID, 1 savePW, 2 userID, 3 userPW; every row is applied in turn, so
			// the last row decides. A NULL column makes GetString throw.
			while(oleDbDataReader2.Read())
			{
				if(oleDbDataReader2.GetString(0) == "Y")
				{
					checkBoxSaveID.Checked = true;
					textBoxID.Text = oleDbDataReader2.GetString(2);
					// With the ID restored, focus moves to the password box so the user only has
					// to type the password.
					textBoxManagerPassword.Focus();
					this.Focus();
					textBoxManagerPassword.Focus();
					textBoxManagerPassword.Focus();
				}	
				
				if(oleDbDataReader2.GetString(1) == "Y")
				{
					checkBoxSavePW.Checked = true;
					textBoxManagerPassword.Text = oleDbDataReader2.GetString(3);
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

		/// <summary>
		/// Stores the click point in client coordinates as the drag offset.
		/// </summary>
		private void FormLoginSmartNote_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ipt_mousePoint = new System.Drawing.Point(e.X, e.Y);
		}

		private void FormLoginSmartNote_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Keeps the grabbed point under the cursor: a click at (40,10) with the cursor at
			// screen (500,300) puts the form at (460,290).
			if( e.Button == MouseButtons.Left)
			{
				int mX = Control.MousePosition.X - ipt_mousePoint.X;
				int mY = Control.MousePosition.Y - ipt_mousePoint.Y;
				this.SetDesktopLocation(mX, mY);
			}	
		}

		/// <summary>
		/// Opens FormZalveNixMain.is_ezHomepage in Internet Explorer.
		/// </summary>
		private void labelHomepage_Click(object sender, System.EventArgs e)
		{
			Process process = new Process();

			process.StartInfo.FileName = "iexplore";
			process.StartInfo.Arguments = FormZalveNixMain.is_ezHomepage;
			process.StartInfo.CreateNoWindow = true;

			process.Start();
		}

		private void textBoxID_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool  ib = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			if(ib)
				labelGuideCapsLock.Visible = true;
			else
				labelGuideCapsLock.Visible = false;

			if(e.KeyCode == Keys.Enter)
			{
				this.buttonOK_Click(sender, e);
			}
		}

		/// <summary>
		/// Refreshes the Caps Lock hint; KeyPreview is not set, so this fires only for keys the
		/// form itself receives, and the control handlers below cover the check boxes.
		/// </summary>
		private void FormLoginSmartNote_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool  ib = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			if(ib)
			{
				labelGuideCapsLock.Visible = true;
			}
			else
			{
				labelGuideCapsLock.Visible = false;
			}	
		}

		private void checkBoxSaveID_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool  ib = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			if(ib)
			{
				labelGuideCapsLock.Visible = true;
			}
			else
			{
				labelGuideCapsLock.Visible = false;
			}	
		}

		private void checkBoxSavePW_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool  ib = ((GetKeyState((int)Keys.CapsLock) & 0xffff) != 0);
			if(ib)
			{
				labelGuideCapsLock.Visible = true;
			}
			else
			{
				labelGuideCapsLock.Visible = false;
			}	
		}

		/// <summary>
		/// Opens the remote support page in Internet Explorer when the support label is clicked.
		/// </summary>
		private void labelGoToAS_Click(object sender, System.EventArgs e)
		{
			Process process = new Process();

			process.StartInfo.FileName = "iexplore";
			process.StartInfo.Arguments = "http://remote-support.example/helpdesk";
			process.StartInfo.CreateNoWindow = true;

			process.Start();
		}

	}
}
