/*
 * Shows a borderless login window that checks an ID and password against remote web scripts and a
 * SQL Server database, and remembers the choices in a local Jet database. On load it reads saved
 * settings from elgd.dll in the startup folder into the boxes. On OK, by click or Enter, it asks
 * web scripts for connection details and licence dates, warns about the paid period, compares the
 * password with the stored value, writes the remember choices back and closes. A special ID takes
 * a second path that looks up connection details by the password box text instead. After the form
 * closes, the caller reads the outcome through public getters such as isUserLogined, checkExit,
 * getPersonInChargeCode and get1 to get3.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Data;
 
using System.Diagnostics;

namespace zalveNix {
	public partial class FormLogin : System.Windows.Forms.Form {
		private System.Windows.Forms.TextBox textBoxManagerPassword;
		private System.Windows.Forms.Label labelClose;
		private System.Windows.Forms.TextBox textBoxID;
		private System.Windows.Forms.CheckBox checkBoxSavePW;
		private System.Windows.Forms.CheckBox checkBoxSaveID;
 
		/// <summary>
		/// Connection to the local Jet settings database; its connection string is set only in
		/// FormLogin_Load, so the update in buttonOK_Click relies on Load having run first.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		private System.Windows.Forms.Label labelService;
		private System.Windows.Forms.Label labelHomepage;
		private System.Windows.Forms.Label labelOK;
		private System.Windows.Forms.Label labelGuideCapsLock;
  
		[DllImport("kernel32")] 
		public static extern int GetDriveType(string rootPathName);
        
		/// <summary>
		/// Win32 GetKeyState: for a toggle key such as Caps Lock, the low-order bit of the result
		/// is set while the key is toggled on and the high-order bit while it is held down. The
		/// KeyUp handlers test all 16 bits, so either state shows the Caps Lock hint.
		/// </summary>
		[DllImport( "user32.dll" , CharSet=CharSet.Auto, ExactSpelling = true )]
		public static extern short GetKeyState( int keyCode );		

		OleDbConnection	oleDbConnection1 = new OleDbConnection();
		OleDbCommand	oleDbCommand1 = new OleDbCommand();

		bool		ib_exit				= false;
		bool		ib_restart			= false;
		bool		ib_useFTP			= false;
		bool		ib_ok				= false;
		string		is_id				= "";
		int			ii_startFlag		= 0;
		/// <summary>
		/// Filled by buttonOK_Click with the text after '^' in the login reply and returned by
		/// getRname; the special-ID path does not set it.
		/// </summary>
		string		is_rName			= ""; 
		/// <summary>
		/// Filled by buttonOK_Click, either from the login reply between '@' and '^' or, on the
		/// special-ID path, from the trimmed password box.
		/// </summary>
		public string		is_personInChargeCode	= "";
		/// <summary>
		/// Set to true only after a login passes every check in buttonOK_Click; FormLogin_Closing
		/// reads it to decide whether closing means exit.
		/// </summary>
		bool		ib_userLogin		= false;
		/// <summary>
		/// is_v, is_d and is_w hold the three ':::'-separated parts of a server reply; they serve
		/// as server, user and password of the remote connection string and are exposed through
		/// get1, get2 and get3.
		/// </summary>
		string		is_v				= "";
		string		is_d				= "";
		string		is_w				= "";

		/// <summary>
		/// Cursor position inside the form when a mouse button went down, used by
		/// FormLogin_MouseMove to drag the borderless window.
		/// </summary>
		Point		ipt_mousePoint;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Each constructor builds the controls; FormLogin_Load then fills them from the settings
		/// database when the form is shown.
		/// </summary>
		public FormLogin() {
			InitializeComponent();

			string ls_path = Application.StartupPath;
			oleDbConnection1 = new OleDbConnection();
		} 

		/// <summary>
		/// Same as the default constructor, and also keeps as_id in is_id.
		/// </summary>
		public FormLogin(string as_rTo, string as_id) {
			InitializeComponent();

			string ls_path = Application.StartupPath;
			oleDbConnection1 = new OleDbConnection();
 
			is_id = as_id;
		} 

		public FormLogin(bool ab_chk) {
			InitializeComponent();

			string ls_path = Application.StartupPath;
		}
 
		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(zalveNix.FormLogin));
			this.labelService = new System.Windows.Forms.Label();
			this.textBoxManagerPassword = new System.Windows.Forms.TextBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.checkBoxSavePW = new System.Windows.Forms.CheckBox();
			this.labelClose = new System.Windows.Forms.Label();
			this.checkBoxSaveID = new System.Windows.Forms.CheckBox();
			this.textBoxID = new System.Windows.Forms.TextBox();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.labelHomepage = new System.Windows.Forms.Label();
			this.labelOK = new System.Windows.Forms.Label();
			this.labelGuideCapsLock = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelService
			// 
			this.labelService.BackColor = System.Drawing.Color.Transparent;
			this.labelService.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelService.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelService.Location = new System.Drawing.Point(235, 247);
			this.labelService.Name = "labelService";
			this.labelService.Size = new System.Drawing.Size(114, 29);
			this.labelService.TabIndex = 0;
			this.labelService.Click += new System.EventHandler(this.label1_Click);
			// 
			// textBoxManagerPassword
			// 
			this.textBoxManagerPassword.Location = new System.Drawing.Point(108, 156);
			this.textBoxManagerPassword.Name = "textBoxManagerPassword";
			this.textBoxManagerPassword.PasswordChar = '*';
			this.textBoxManagerPassword.Size = new System.Drawing.Size(156, 21);
			this.textBoxManagerPassword.TabIndex = 2;
			this.textBoxManagerPassword.Text = "";
			this.textBoxManagerPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxManagerPassword_KeyPress);
			this.textBoxManagerPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxManagerPassword_KeyUp);
			// 
			// checkBoxSavePW
			// 
			this.checkBoxSavePW.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxSavePW.Location = new System.Drawing.Point(267, 162);
			this.checkBoxSavePW.Name = "checkBoxSavePW";
			this.checkBoxSavePW.Size = new System.Drawing.Size(94, 14);
			this.checkBoxSavePW.TabIndex = 4;
			this.checkBoxSavePW.KeyUp += new System.Windows.Forms.KeyEventHandler(this.checkBoxSavePW_KeyUp);
			// 
			// labelClose
			// 
			this.labelClose.BackColor = System.Drawing.Color.Transparent;
			this.labelClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelClose.Location = new System.Drawing.Point(458, 1);
			this.labelClose.Name = "labelClose";
			this.labelClose.Size = new System.Drawing.Size(16, 20);
			this.labelClose.TabIndex = 33;
			this.labelClose.Click += new System.EventHandler(this.labelClose_Click);
			// 
			// checkBoxSaveID
			// 
			this.checkBoxSaveID.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxSaveID.Location = new System.Drawing.Point(267, 134);
			this.checkBoxSaveID.Name = "checkBoxSaveID";
			this.checkBoxSaveID.Size = new System.Drawing.Size(100, 14);
			this.checkBoxSaveID.TabIndex = 3;
			this.checkBoxSaveID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.checkBoxSaveID_KeyUp);
			// 
			// textBoxID
			// 
			this.textBoxID.Location = new System.Drawing.Point(108, 129);
			this.textBoxID.Name = "textBoxID";
			this.textBoxID.Size = new System.Drawing.Size(156, 21);
			this.textBoxID.TabIndex = 1;
			this.textBoxID.Text = "";
			this.textBoxID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxID_KeyUp);
			// 
			// labelHomepage
			// 
			this.labelHomepage.BackColor = System.Drawing.Color.Transparent;
			this.labelHomepage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelHomepage.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelHomepage.Location = new System.Drawing.Point(36, 251);
			this.labelHomepage.Name = "labelHomepage";
			this.labelHomepage.Size = new System.Drawing.Size(114, 29);
			this.labelHomepage.TabIndex = 34;
			this.labelHomepage.Click += new System.EventHandler(this.labelHomepage_Click);
			// 
			// labelOK
			// 
			this.labelOK.BackColor = System.Drawing.Color.Transparent;
			this.labelOK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelOK.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelOK.Location = new System.Drawing.Point(385, 120);
			this.labelOK.Name = "labelOK";
			this.labelOK.Size = new System.Drawing.Size(99, 66);
			this.labelOK.TabIndex = 35;
			this.labelOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelGuideCapsLock
			// 
			this.labelGuideCapsLock.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.labelGuideCapsLock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelGuideCapsLock.Location = new System.Drawing.Point(115, 188);
			this.labelGuideCapsLock.Name = "labelGuideCapsLock";
			this.labelGuideCapsLock.Size = new System.Drawing.Size(307, 23);
			this.labelGuideCapsLock.TabIndex = 36;
			this.labelGuideCapsLock.Text = "Caps Lock 키가 눌러져 있어 대문자로만 입력됩니다.";
			this.labelGuideCapsLock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelGuideCapsLock.Visible = false;
			// 
			// FormLogin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(514, 316);
			this.Controls.Add(this.labelGuideCapsLock);
			this.Controls.Add(this.labelOK);
			this.Controls.Add(this.labelHomepage);
			this.Controls.Add(this.checkBoxSaveID);
			this.Controls.Add(this.textBoxID);
			this.Controls.Add(this.textBoxManagerPassword);
			this.Controls.Add(this.labelClose);
			this.Controls.Add(this.checkBoxSavePW);
			this.Controls.Add(this.labelService);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLogin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "이지노트 웹 장부 암호 확인";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormLogin_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormLogin_Closing);
			this.Load += new System.EventHandler(this.FormLogin_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormLogin_KeyUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormLogin_MouseMove);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Return the parts parsed in buttonOK_Click; each stays empty until a reply has been
		/// parsed.
		/// </summary>
		public string	get1() {
			return is_v;
		}

		public string	get2() {
			return is_d;
		}

		public  string	get3() {
			return is_w;
		}

		/// <summary>
		/// Opens the service page by starting the iexplore process with a fixed address as its
		/// argument.
		/// </summary>
		private void label1_Click(object sender, System.EventArgs e) {
			System.Diagnostics.Process process = new System.Diagnostics.Process();

			process.StartInfo.FileName = @"iexplore";
			process.StartInfo.Arguments = @"http://vendor.example/support";
			process.StartInfo.CreateNoWindow = true;
			process.Start();
		}

		/// <summary>
		/// Trimmed, so leading or trailing spaces in the ID box are dropped.
		/// </summary>
		public  string	getLoginID() {
			return textBoxID.Text.Trim();
		}

		public bool		isUserLogined() {
			return ib_userLogin;
		}

		/// <summary>
		/// Returns the trimmed text of the password box, unlike getPassword, which returns it
		/// untrimmed.
		/// </summary>
		public string	getManagerID() {
			return textBoxManagerPassword.Text.Trim();
		}

		/// <summary>
		/// Posts userID=&lt;serial&gt; to the login script and returns the first part of the reply,
		/// trimmed. Any exception is swallowed and yields an empty string, which buttonOK_Click
		/// reports as an unknown ID.
		/// </summary>
		private string	requestLogin(string as_SN) {
			System.Net.WebResponse response = null;
			string ls_url = "http://www.ledger-service.example/ZalveNixWeb/zalvenixVersion.html";
			char[] parameterGap		= {'?','=','&'};
			byte[] responseContents	= null;
			int i					= 0 ;
			string	ls_resultSerialData = ""; 

			response			= null;
			ls_url				= "http://www.ledger-service.example/ZalveNixWeb/zalvenixWebLoginChkByEW2.php";
			responseContents	= null;
			i					= 0 ;
			string ls_parameter = "userID=" + as_SN;

			try {
				System.Net.WebRequest request = (System.Net.WebRequest)System.Net.WebRequest.Create(ls_url);
				request.Method				= "POST";
				request.ContentType			= "application/x-www-form-urlencoded";
				StringBuilder paraBuffer	= new StringBuilder();

				// Copies ls_parameter piece by piece, cutting at '?', '=' and '&' and appending
				// each cut character, so the posted body is the same text: userID=A12 is rebuilt
				// from userID, = and A12.
				if(ls_parameter != null) {
					while(i < ls_parameter.Length) {
						int current = ls_parameter.IndexOfAny(parameterGap, i);
						if(current == -1) {
							paraBuffer.Append(ls_parameter.Substring(i, ls_parameter.Length - i));
							break;
						}

						paraBuffer.Append(ls_parameter.Substring(i, current - i));
						paraBuffer.Append(ls_parameter.Substring(current, 1));
						i = current + 1;
					}

					// Encoding.Default is the system ANSI code page, and ContentLength must equal
					// this byte count before the request stream is written.
					responseContents = System.Text.Encoding.Default.GetBytes(paraBuffer.ToString());
					request.ContentLength = responseContents.Length;
                
					System.IO.Stream stream = request.GetRequestStream();
					stream.Write(responseContents, 0, responseContents.Length);
					stream.Close();
				} else {
					request.ContentLength = 0;
				}

				response = request.GetResponse();
				System.IO.Stream receiveStream				= response.GetResponseStream();
				System.Text.Encoding encode					= System.Text.Encoding.Default;
				System.IO.StreamReader readStream			= new System.IO.StreamReader(receiveStream, encode);
				// Only one read of at most 256 characters is kept, because the loop body ends with
				// break; a longer reply is cut at 256 characters before trimming.
				char[] read									= new char[256];
				int count									= readStream.Read( read, 0, 256);

				// 아래의 코드는 완전히 떨어져서 만들수도 있다.
				while (count > 0) {
					String str		= new string(read,0,count);
					ls_resultSerialData = str.Trim(); 

					break;
				}
            
			} catch ( Exception) {
			} finally {
				// Closing the response releases the connection whether or not the read succeeded.
				if(response != null) {
					response.Close();
				}
			}

			return ls_resultSerialData; 
		}

		public string getPersonInChargeCode() {
			return is_personInChargeCode;
		}

		/// <summary>
		/// Runs the whole login: it validates the ID, builds the remote connection string, checks
		/// licence dates, compares the password, then saves the remember choices and closes. Every
		/// failed check shows a warning and returns with the form still open. The ID and password
		/// KeyUp handlers also call it on Enter.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e) {
			string	ls_returnData;

			// 아이디를 확인
			int		i; 
			int		j;
			int		k;
			int		l;

			// Exact, untrimmed comparison: only the literal text pp_start_ takes the else branch,
			// which skips the licence and password checks.
			if ( !(textBoxID.Text == "pp_start_")) {
				// The reply needs two ':::' markers followed by ';'. For A:::B:::C; i is 1, j is 5
				// and k is 9, which gives is_v A, is_d B and is_w C. If a marker is missing,
				// IndexOf returns -1 and Substring throws.
				ls_returnData		= requestSNisValid( textBoxID.Text.Trim()); 
				if ( ls_returnData.Length == 0 || ls_returnData == "none") {
					MessageBox.Show( "아이디를 확인 후 다시 로그인을 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
					return; 
				}


				i	= ls_returnData.IndexOf( ":::");
				j	= ls_returnData.IndexOf( ":::", i+1);
				k	= ls_returnData.IndexOf( ";");
				l	= 0; 

				is_v = ls_returnData.Substring( 0, i); 
				is_d = ls_returnData.Substring( i+3, j-i-3); 
				is_w = ls_returnData.Substring( j+3, k-j-3);


				// Remote SQL Server connection built from the parsed parts: is_v as the server
				// with a fixed port, is_d as the user and is_w as the password.
				oleDbConnection1.ConnectionString = "Provider=sqloledb;Data Source=" + is_v + ",2907;Initial Catalog=zalveNixWebServerDB;Persist Security Info=True;User ID=" + is_d + ";Password=" + is_w;

				// The login reply has the layout now~update#fee@code^name, with each separator
				// present once and in that order.
				string ls_resultSerialData = requestLogin( textBoxID.Text.Trim());
				if ( ls_resultSerialData.Length == 0) {
					MessageBox.Show( "아이디를 확인 후 다시 로그인을 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
					return; 
				}

				// For N~U#F@P^R, i=1, j=3, k=5 and l=7, which gives now N, update U, fee F, code P
				// and name R.
				i					= ls_resultSerialData.IndexOf("~");
				j					= ls_resultSerialData.IndexOf("#");
				k					= ls_resultSerialData.IndexOf("@");
				l					= ls_resultSerialData.IndexOf("^");

				string		ls_dateNow		= ls_resultSerialData.Substring( 0, i).Trim(); 
				string		ls_dateUpdate	= ls_resultSerialData.Substring( i+1, j-i-1).Trim(); 
				string		ls_dateInput	= ls_resultSerialData.Substring( j+1, k-j-1).Trim();
				is_personInChargeCode		= ls_resultSerialData.Substring( k+1, l-k-1).Trim(); 
				is_rName						= ls_resultSerialData.Substring( l+1, ls_resultSerialData.Length-l-1); 

				// An empty update date means no paid period is registered, which leads to the
				// trial message in the else branch.
				if ( ls_dateUpdate != "") {
					// Both dates are eight-digit year-month-day numbers, so integer order matches
					// calendar order; a current date past the paid-until date ends the login after
					// the notice.
					if ( System.Convert.ToInt32(ls_dateNow) > System.Convert.ToInt32(ls_dateUpdate)) {
						MessageBox.Show( "[유지 보수 기간 연장 안내]\r\n\r\n\r\n" + FormZalveNixMain.is_ezTitle + " 사용 기간이 경과되었습니다." +
							"\r\n\r\n년 관리비를 입금하시면 입금일로부터 사용 기간이 1 년 연장됩니다." + 
							"\r\n\r\n\r\n---------------------------------------------------------------------------" + 
							"\r\n\r\n\r\n입금 계좌 : 농협 123456-78-901234 (홍길동)" + 
							"\r\n\r\n년관리비 : " + ls_dateInput + " 원" + 
							"\r\n\r\n고객센터 : " + FormZalveNixMain.is_ezTel +
							"\r\n\r\n\r\n입금 시 정품 번호 첫 4 자리를 입력하시거나 전화상으로 정품 번호를 말씀해주시면 더욱 빠른 승인을 받으실 수 있습니다." +
							"\r\n\r\n정품 번호 : " + textBoxID.Text + 
							"\r\n\r\n\r\n고맙습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning); 

						MessageBox.Show( "[유지 보수 기간 연장 안내]\r\n\r\n\r\n" + FormZalveNixMain.is_ezTitle + " 사용 기간이 경과되었습니다." +
							"\r\n\r\n년 관리비를 입금하시면 입금일로부터 사용 기간이 1 년 연장됩니다." + 
							"\r\n\r\n\r\n---------------------------------------------------------------------------" + 
							"\r\n\r\n\r\n입금 계좌 : 농협 123456-78-901234 (홍길동)" + 
							"\r\n\r\n년관리비 : " + ls_dateInput + " 원" + 
							"\r\n\r\n고객센터 : " + FormZalveNixMain.is_ezTel +
							"\r\n\r\n\r\n입금 시 정품 번호 첫 4 자리를 입력하시거나 전화상으로 정품 번호를 말씀해주시면 더욱 빠른 승인을 받으실 수 있습니다." +
							"\r\n\r\n정품 번호 : " + textBoxID.Text + 
							"\r\n\r\n\r\n고맙습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
						return; 
					}

					// 유지보수 기간 연장 최하의 기간 
					int li_d   = -1;

					// Days left are counted only when the paid-until date falls in this month or
					// the next; otherwise li_d stays -1 and no reminder shows.
					if ( ls_dateUpdate.Substring( 0, 6) == ls_dateNow.Substring( 0, 6)) {
						// Same year and month: a plain difference of the numbers, so day 20
						// against day 15 gives 5.
						li_d = System.Convert.ToInt32(ls_dateUpdate)-System.Convert.ToInt32(ls_dateNow);
					} else {
						// Next month in the same year: the year-month value minus one equals
						// today's. Every month is taken as 30 days, so day 5 against day 28 gives
						// 30+5-28 = 7.
						if ( System.Convert.ToInt32(ls_dateUpdate.Substring( 0, 6))-1 == System.Convert.ToInt32(ls_dateNow.Substring( 0, 6))) {
							li_d = 30+
								System.Convert.ToInt32(ls_dateUpdate.Substring( 6, 2))-
								System.Convert.ToInt32(ls_dateNow.Substring( 6, 2));
						}
						// December to January crosses a year, so the six-digit check above does
						// not match; this case checks the years and the months 01 and 12
						// separately.
						if ( System.Convert.ToInt32(ls_dateUpdate.Substring( 0, 4))-1 == System.Convert.ToInt32(ls_dateNow.Substring( 0, 4)) && 
							ls_dateUpdate.Substring( 4, 2) == "01" && 
							ls_dateNow.Substring( 4, 2) == "12") {
							li_d = 30+
								System.Convert.ToInt32(ls_dateUpdate.Substring( 6, 2))-
								System.Convert.ToInt32(ls_dateNow.Substring( 6, 2));
						}
					}

					// The reminder shows only for 0 to 29 days left, and the login continues after
					// it.
					if ( (li_d > -1 && li_d < 30)) {
						MessageBox.Show( "" + FormZalveNixMain.is_ezTitle + " 1 년 사용 기간 연장 안내입니다." + 
							"\r\n\r\n\r\n" + FormZalveNixMain.is_ezTitle + " 사용 기간 연장까지 " + li_d + " 일 남았습니다." +
							"\r\n\r\n기간 초과시 사용이 제한되게 됩니다." + 
							"\r\n\r\n\r\n입금계좌 : 농협 123456-78-901234 (홍길동)" + 
							"\r\n\r\n\r\n년관리비 : " + ls_dateInput + " 원" + 
							"\r\n\r\n고객센터 : " + FormZalveNixMain.is_ezTel +
							"\r\n\r\n\r\n입금 시 정품번호 첫 4 자리를 적어서 입금하시거나, 입금 후 고객센터로 정품 번호를 말씀해주시면 더욱 빠르게 확인하실 수 있습니다.." +
							"\r\n\r\n정품 번호 : " + textBoxID.Text + 
							"\r\n\r\n\r\n고맙습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
					}

				} else {
					MessageBox.Show( "고객센터로 무료 체험 문의를 해주십시오." + 
						"\r\n\r\n\r\n고객센터 : " + FormZalveNixMain.is_ezTel +
						"", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
					return; 
				}

				// The licence checks have passed; next, the remote database is asked for the
				// stored password of this ID.
				if ( oleDbConnection1.State == ConnectionState.Closed) {
					oleDbConnection1.Open();
				}

				string ls_sql = " select ";
				ls_sql = ls_sql + "		managerPassword ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		zalveNixInformation ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteid = ? ";

				oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
				// OleDb binds ? markers by position, so the name @noteid only labels the value.
				oleDbCommand1.Parameters.AddWithValue( "@noteid", textBoxID.Text.Trim());

				string ls_passwordInJangbu = "";
				try{
					ls_passwordInJangbu = oleDbCommand1.ExecuteScalar().ToString();
				} catch ( System.Exception message_e) {
					MessageBox.Show( message_e.Message);
				}

				oleDbCommand1.Dispose();
				oleDbConnection1.Close();


				// Exact comparison with the untrimmed password box, so case and spaces must match
				// the stored value.
				if ( !(ls_passwordInJangbu == textBoxManagerPassword.Text)) {
					MessageBox.Show( "암호가 일치하지 않습니다.\r\n\r\n암호를 확인 후 다시 로그인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
					return; 
				}

				ib_userLogin = true;
			} else {
 	
				// Special-ID path: the password box text is sent as the code, and the reply uses
				// the same A:::B:::C; layout as above.
				string ls_data = requestList(textBoxManagerPassword.Text.Trim());
				if ( ls_data.Length == 0 || ls_data == "none") {
					MessageBox.Show( "암호를 확인 후 다시 로그인을 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
					return; 
				}

				i	= ls_data.IndexOf( ":::");
				j	= ls_data.IndexOf( ":::", i+1);
				k	= ls_data.IndexOf( ";");

				is_v = ls_data.Substring( 0, i); 
				is_d = ls_data.Substring( i+3, j-i-3); 
				is_w = ls_data.Substring( j+3, k-j-3);


				ib_userLogin = true;
				// On this path the typed code itself becomes the value returned by
				// getPersonInChargeCode.
				is_personInChargeCode = textBoxManagerPassword.Text.Trim();
 
			}

			// Both login paths end here, writing the remember choices to the local settings table
			// before the form closes.
			if ( oleDbConnection2.State == ConnectionState.Closed) {
				oleDbConnection2.Open();
			}
 
			string ls_sql1 = " update ";
			ls_sql1 = ls_sql1 + "		setUpTable ";
			ls_sql1 = ls_sql1 + "	set ";
			// An unchecked box stores 'N' and a '.' in place of the value.
			if ( checkBoxSaveID.Checked) {
				ls_sql1 = ls_sql1 + "		saveID = 'Y',";
				ls_sql1 = ls_sql1 + "		userID = ?,";
			} else {
				ls_sql1 = ls_sql1 + "		saveID = 'N',";
				ls_sql1 = ls_sql1 + "		userID = '.',";
			}
			if ( checkBoxSavePW.Checked) {
				ls_sql1 = ls_sql1 + "		savePW = 'Y',";
				ls_sql1 = ls_sql1 + "		userPW = ? ";
			} else {
				ls_sql1 = ls_sql1 + "		savePW = 'N',";
				ls_sql1 = ls_sql1 + "		userPW = '.' ";
			}
      
			// Parameters must be added in the order of the ? markers in the text, userID before
			// userPW; when only one box is checked there is only one marker.
			oleDbCommand2 = new OleDbCommand( ls_sql1, oleDbConnection2);
			if ( checkBoxSaveID.Checked) {
				oleDbCommand2.Parameters.AddWithValue( "@userID", textBoxID.Text);
			}
			if ( checkBoxSavePW.Checked) {
				oleDbCommand2.Parameters.AddWithValue( "@userPW", textBoxManagerPassword.Text);
			}
			oleDbCommand2.ExecuteNonQuery();

			oleDbCommand2.Dispose();
			oleDbConnection2.Close();

			// Closing after ib_userLogin is set keeps FormLogin_Closing from setting ib_exit.
			Close();
			return;
		}

		/// <summary>
		/// Posts userSN=&lt;ID&gt; to a script and returns the whole reply text. On an exception it
		/// shows the message and returns an empty string; buttonOK_Click rejects both that and the
		/// reply none.
		/// </summary>
		private string	requestSNisValid(string as_parameterData) {
			System.Net.WebResponse response		= null;
			string ls_url						= "http://www.ledger-service.example/ZalveNixWeb/checkZalveNixPersonInChargeCodeByEW3.php";
			char[] parameterGap					= {'?','=','&'};
			byte[] responseContents				= null;
			int i								= 0 ;
			string		ls_resultSerialData		= "";  
			string ls_parameter					= "userSN=" + as_parameterData;

			try {
				System.Net.WebRequest request	= (System.Net.WebRequest)System.Net.WebRequest.Create(ls_url);
				request.Method					= "POST";
				request.ContentType				= "application/x-www-form-urlencoded";
				StringBuilder paraBuffer		= new StringBuilder();

				if(ls_parameter != null) {
					while(i < ls_parameter.Length) {
						int current = ls_parameter.IndexOfAny(parameterGap, i);
						if(current == -1) {
							paraBuffer.Append(ls_parameter.Substring(i, ls_parameter.Length - i));
							break;
						}

						paraBuffer.Append(ls_parameter.Substring(i, current - i));
						paraBuffer.Append(ls_parameter.Substring(current, 1));
						i = current + 1;
					}

					responseContents = System.Text.Encoding.Default.GetBytes(paraBuffer.ToString());
					request.ContentLength = responseContents.Length;
                
					System.IO.Stream stream = request.GetRequestStream();
					stream.Write(responseContents, 0, responseContents.Length);
					stream.Close();
				} else {
					request.ContentLength = 0;
				}

				response = request.GetResponse();
				System.IO.Stream receiveStream			= response.GetResponseStream();
				System.Text.Encoding encode				= System.Text.Encoding.Default;
				System.IO.StreamReader readStream		= new System.IO.StreamReader(receiveStream, encode);

				// 아래의 코드는 완전히 떨어져서 만들수도 있다.

				ls_resultSerialData	= readStream.ReadToEnd();
			} catch (Exception e){
				MessageBox.Show(e.Message);
			} finally {
				if(response != null) {
					response.Close();
				}
			}
	
			return ls_resultSerialData; 
		}

		/// <summary>
		/// Same request pattern as requestSNisValid, but it sends personInChargeCode=&lt;text&gt;
		/// to a different script; only the special-ID path calls it.
		/// </summary>
		private string	requestList(string as_parameterData) {
			System.Net.WebResponse response		= null;
			string ls_url						= "http://www.ledger-service.example/ZalveNixWeb/checkZalveNixPersonInChargeCodeByEW2.php";
			char[] parameterGap					= {'?','=','&'};
			byte[] responseContents				= null;
			int i								= 0 ;
			string		ls_resultSerialData		= "";  
			string ls_parameter					= "personInChargeCode=" + as_parameterData;

			try {
				System.Net.WebRequest request	= (System.Net.WebRequest)System.Net.WebRequest.Create(ls_url);
				request.Method					= "POST";
				request.ContentType				= "application/x-www-form-urlencoded";
				StringBuilder paraBuffer		= new StringBuilder();

				if(ls_parameter != null) {
					while(i < ls_parameter.Length) {
						int current = ls_parameter.IndexOfAny(parameterGap, i);
						if(current == -1) {
							paraBuffer.Append(ls_parameter.Substring(i, ls_parameter.Length - i));
							break;
						}

						paraBuffer.Append(ls_parameter.Substring(i, current - i));
						paraBuffer.Append(ls_parameter.Substring(current, 1));
						i = current + 1;
					}

					responseContents = System.Text.Encoding.Default.GetBytes(paraBuffer.ToString());
					request.ContentLength = responseContents.Length;
                
					System.IO.Stream stream = request.GetRequestStream();
					stream.Write(responseContents, 0, responseContents.Length);
					stream.Close();
				} else {
					request.ContentLength = 0;
				}

				response = request.GetResponse();
				System.IO.Stream receiveStream			= response.GetResponseStream();
				System.Text.Encoding encode				= System.Text.Encoding.Default;
				System.IO.StreamReader readStream		= new System.IO.StreamReader(receiveStream, encode);

				// 아래의 코드는 완전히 떨어져서 만들수도 있다.

				ls_resultSerialData	= readStream.ReadToEnd();
			} catch (Exception e){
				MessageBox.Show(e.Message);
			} finally {
				if(response != null) {
					response.Close();
				}
			}
	
			return ls_resultSerialData; 
		}

		public string getRname() {
			return is_rName;
		}

		/// <summary>
		/// Any close without a successful login, including the close label, marks the form as
		/// exited for checkExit.
		/// </summary>
		private void FormLogin_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if ( !ib_userLogin) {
				ib_exit = true;
			} 
		}

		public string	getPassword() {
			return textBoxManagerPassword.Text;
		}

		private void textBoxManagerPassword_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
		}

		/// <summary>
		/// Updates the Caps Lock hint after each key in the password box; Enter submits as if OK
		/// were clicked.
		/// </summary>
		private void textBoxManagerPassword_KeyUp(object sender, KeyEventArgs e) {
			short	capslockOnOff = GetKeyState( (int)Keys.CapsLock);
			// 대문자가 쓰임
			bool	chkCapsLock		= !( (capslockOnOff & 0xffff) == 0 );
			if ( chkCapsLock) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}

			if ( e.KeyCode == Keys.Enter) {
				buttonOK_Click( sender, e);
			}
		}

		private void buttonClose_Click(object sender, System.EventArgs e) {
			ib_exit = true;
 
			Close();
		}

		/// <summary>
		/// The caller reads this after the form closes; it is true when the form was closed without
		/// a successful login.
		/// </summary>
		public bool	checkExit() {
			return ib_exit;
		}
 
		/// <summary>
		/// Points the settings connection at the Jet file elgd.dll in the application folder and
		/// loads the saved ID and password into the boxes.
		/// </summary>
		private void FormLogin_Load(object sender, System.EventArgs e) {
			string	ls_path		= Application.StartupPath;
			oleDbConnection2.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=\"" + ls_path + "\\elgd.dll\";Mode=Share Deny None;Jet OLEDB:Engine Type=5;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;User ID=Admin;Jet OLEDB:DataBase Password=DB_PASSWORD_PLACEHOLDER; Jet OLEDB:Global Bulk Transactions=1";

			try {
				if ( oleDbConnection2.State == ConnectionState.Closed) {
					oleDbConnection2.Open();
				}
			} catch ( Exception e1) {
				MessageBox.Show( e1.Message);
			}

			string ls_sql = " select ";
			ls_sql = ls_sql + "		saveID, savePW, userID,userPW ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		setUpTable ";

			oleDbCommand2 = new OleDbCommand( ls_sql, oleDbConnection2);
			// setUpTable is read row by row, so if it has several rows, later rows overwrite what
			// earlier ones set.
			OleDbDataReader rdr		= oleDbCommand2.ExecuteReader();
 

			textBoxID.Focus();
			while(rdr.Read()) {
 
				// Column 0 is saveID and column 2 the saved ID; with a saved ID, focus moves to
				// the password box so only the password needs typing.
				if ( rdr.GetString( 0) == "Y") {
					checkBoxSaveID.Checked = true;
					textBoxID.Text = rdr.GetString( 2); 
					textBoxManagerPassword.Focus();
					Focus();
					textBoxManagerPassword.Focus();
					textBoxManagerPassword.Focus();
				}

				// Column 1 is savePW and column 3 the saved password.
				if ( rdr.GetString( 1) == "Y") {
					checkBoxSavePW.Checked = true;
					textBoxManagerPassword.Text = rdr.GetString( 3); 
				}
			} 
			oleDbCommand2.Dispose();
			oleDbConnection2.Close();

		}

		public bool	checkRestart() {
			return ib_restart;
		}
  
		private void label3_Click(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// The form has no title bar, so this label acts as the close button and marks the form as
		/// exited before closing.
		/// </summary>
		private void labelClose_Click(object sender, System.EventArgs e) {
			ib_exit = true;
			Close();
		}

		private void FormLogin_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			ipt_mousePoint = new Point(e.X, e.Y);
		}

		/// <summary>
		/// While the left button is held, the form is placed so the grab point stays under the
		/// cursor: grabbed at (10, 5) with the cursor at screen (300, 200), the form moves to (290,
		/// 195).
		/// </summary>
		private void FormLogin_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				int iftl_x = System.Windows.Forms.Control.MousePosition.X - ipt_mousePoint.X;
				int iftl_y = System.Windows.Forms.Control.MousePosition.Y - ipt_mousePoint.Y;
				SetDesktopLocation(iftl_x, iftl_y);
			}
		}

		/// <summary>
		/// Starts iexplore with the address kept in FormZalveNixMain.is_ezHomepage.
		/// </summary>
		private void labelHomepage_Click(object sender, System.EventArgs e) {
			Process process = new Process();

			process.StartInfo.FileName				= @"iexplore";
			process.StartInfo.Arguments				= FormZalveNixMain.is_ezHomepage;
			process.StartInfo.CreateNoWindow		= true;
			process.Start();
		}

		/// <summary>
		/// Same Caps Lock check as the password box; Enter here also submits the login.
		/// </summary>
		private void textBoxID_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			short	capslockOnOff			= GetKeyState( (int)Keys.CapsLock);
			bool	chkCapsLock				= !( (capslockOnOff & 0xffff) == 0 );

			if ( chkCapsLock) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}

			if ( e.KeyCode == Keys.Enter) {
				buttonOK_Click( sender, e);
			}
		}

		/// <summary>
		/// Form-level KeyUp only updates the Caps Lock hint, without submitting.
		/// </summary>
		private void FormLogin_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			short	capslockOnOff		= GetKeyState( (int)Keys.CapsLock);
			bool	chkCapsLock			= !( (capslockOnOff & 0xffff) == 0 );
  
			if ( chkCapsLock) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}
		}

		/// <summary>
		/// The checkbox handlers repeat the Caps Lock check so the hint stays current while focus
		/// is on them.
		/// </summary>
		private void checkBoxSaveID_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			short	capslockOnOff			= GetKeyState( (int)Keys.CapsLock);
			bool	chkCapsLock				= !( (capslockOnOff & 0xffff) == 0 );
  
			if ( chkCapsLock) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}
		}

		private void checkBoxSavePW_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			short	capslockOnOff			= GetKeyState( (int)Keys.CapsLock);
			bool	chkCapsLock				= !( (capslockOnOff & 0xffff) == 0 );

			if ( chkCapsLock) {
				labelGuideCapsLock.Visible = true;
			} else {
				labelGuideCapsLock.Visible = false;
			}
		}
	}
}
