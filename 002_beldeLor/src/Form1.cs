/*
 * Runs as a one-window updater: it checks that the main program's executable can be removed, shows
 * a notice fetched from the update server, and on first activation downloads a file list and
 * compares each entry's version with a local Jet database. Entries whose versions differ are
 * queued in three parallel lists, which later steps index together using a shared count. A
 * thread-pool worker downloads the queued files into an updateFile folder and reports progress
 * through delegates that are invoked on the UI thread. When total progress reaches 100, the files
 * are copied into place, their versions are written back to the database, a version page is
 * requested and a launch button is shown.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Batte.CodeProject.Download;
using System.Net;
using System.Text;
using System.Security.Principal;

// 업데이트 과정
// 1. 업데이트 내용은 귀하의 웹서버에 기록되고, 서버 업데이트 내용을 읽어서 업데이트 대상 파일을 다운로드 받습니다.
// 2. step 1 에서 대상 파일을 다운로드 받은 후에 대상 파일들을 실제 폴더로 옮기고 대상 파일의 버전을 로컬 업데이트 파일에 신고 합니다.

namespace beldeLor
{
	/// <summary>
	/// Form1에 대한 요약 설명입니다.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		/// <summary>
		/// Wait handle passed to the downloaders; processDownload assigns a new unsignalled
		/// ManualResetEvent, and BatchDownload casts it back to that type, so it must stay a
		/// ManualResetEvent.
		/// </summary>
		private WaitHandle cancelEvent;

		/// <summary>
		/// Parallel lists filled by prepareDownload. Entry i holds the local relative name
		/// (optionally 'folder\name'), the download name appended to the server folder URL, and the
		/// server version; ii_updateCount grows with each entry.
		/// </summary>
		ArrayList ial_fileName;
		ArrayList ial_fileExeName;
		ArrayList ial_fileVersion;

		/// <summary>
		/// Set by the constructor when the main executable could not be removed; Form1_Load then
		/// closes the form.
		/// </summary>
		bool ib_close = false;
		int ii_updateCount = 0;

		/// <summary>
		/// ib_loadChk lets only the first activation start the download, ib_updateChk keeps
		/// updateFiles from running twice, ib_updateOK lets buttonOK launch the program, and ib_chk
		/// makes the 100% handling run once.
		/// </summary>
		bool ib_loadChk = false;
		bool ib_updateChk = false;
		bool ib_updateOK = false;
		bool ib_chk = false;
		private System.Windows.Forms.Label labelTotalPercent;
		private System.Windows.Forms.Label labelPercent;
		private System.Windows.Forms.Label labelFile;

		 
		string is_storageLocation = "";
		private Batte.Utilities.Controls.SmoothProgressBar totalProgressBar;
		private Batte.Utilities.Controls.SmoothProgressBar currentProgressBar;
		private System.Windows.Forms.Button buttonOK;

		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button buttonManualUpdate;
		private System.Windows.Forms.Button buttonReload;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Delegates passed to Invoke so the worker thread's progress events update the controls on
		/// the UI thread.
		/// </summary>
		private delegate void StringDelegate(string value);
		private delegate void IntDelegate(int value);
		private delegate void BoolsDelegate(bool value1, bool value2);
		private StringDelegate fileNameChanger;
		private StringDelegate statusChanger;
		private IntDelegate singlePercentChanger;
		private IntDelegate totalPercentChanger;
		private BoolsDelegate activeStateChanger;


		public Form1()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string pathVersion = Application.StartupPath;

			pathVersion = Application.StartupPath + "\\";

			pathVersion = Application.StartupPath;
			string currentPath = Application.StartupPath;
			string backPath = currentPath + "\\BackUp";

			if(!System.IO.Directory.Exists(backPath)){
				System.IO.Directory.CreateDirectory(backPath);
			}
			// Deleting a running executable fails, so copying it to BackUp, deleting it and moving
			// it back tests whether the program is running; on success the file ends up where it
			// started.
			if(System.IO.File.Exists(currentPath + "\\ZalveNixWeb.exe")){
				try{
					System.IO.File.Copy(currentPath + "\\ZalveNixWeb.exe", backPath + "\\ZalveNixWeb.exe", true);
					System.IO.File.Delete(currentPath + "\\ZalveNixWeb.exe");			
				}
				catch(Exception e)
				{
					string s = e.Message;
					MessageBox.Show(e.Message);
					MessageBox.Show("어린이집 장부가 현재 실행중입니다.\r\n\r\n어린이집 장부를 우선 종료해주십시오.","알림",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					// Returning here skips the connection string, the delegate setup and the
					// notice download; Form1_Load sees ib_close and closes the form.
					ib_close = true;
					return;
				}
				System.IO.File.Move(backPath + "\\ZalveNixWeb.exe", currentPath + "\\ZalveNixWeb.exe");
			}
			pathVersion = Application.StartupPath;
			// Replaces the designer's connection string with the update database in the startup
			// folder; every later query uses this connection.
			oleDbConnection1.ConnectionString = "Provider=\"Microsoft.Jet.OLEDB.4.0\";Data Source=\""+pathVersion+"\\zalvenixUpdate.mdb\";User ID=Admin;Jet OLEDB:DataBase Password=YOUR_DB_PASSWORD";

			// Setup the delegates used for updating the form.
			fileNameChanger = new StringDelegate(ChangeFileName);
			statusChanger = new StringDelegate(ChangeStatus);
			singlePercentChanger = new IntDelegate(ChangeSinglePercent);
			totalPercentChanger = new IntDelegate(ChangeTotalPercent);
			activeStateChanger = new BoolsDelegate(ChangeActiveState);

			textBox1.Text = "test\r\n\r\ntest2";

			readUpdateNotice();
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelFile = new System.Windows.Forms.Label();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.totalProgressBar = new Batte.Utilities.Controls.SmoothProgressBar();
			this.currentProgressBar = new Batte.Utilities.Controls.SmoothProgressBar();
			this.labelTotalPercent = new System.Windows.Forms.Label();
			this.labelPercent = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.buttonManualUpdate = new System.Windows.Forms.Button();
			this.buttonReload = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.label1.Location = new System.Drawing.Point(33, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 13);
			this.label1.TabIndex = 0;
			this.toolTip1.SetToolTip(this.label1, "업데이트를 종료합니다.");
			this.label1.Visible = false;
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(59, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(194, 15);
			this.label2.TabIndex = 1;
			this.label2.Text = "업데이트 전체 진행 상황";
			// 
			// labelFile
			// 
			this.labelFile.BackColor = System.Drawing.Color.Transparent;
			this.labelFile.Location = new System.Drawing.Point(58, 84);
			this.labelFile.Name = "labelFile";
			this.labelFile.Size = new System.Drawing.Size(236, 12);
			this.labelFile.TabIndex = 2;
			this.labelFile.Text = "업데이트 서버에 접속중입니다.";
			// 
			// oleDbConnection1
			// 
			this.oleDbConnection1.ConnectionString = @"Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=""beldeLor.mdb""; Mode=Share Deny None;Jet OLEDB:Engine Type=5;Provider=""Microsoft.Jet.OLEDB.4.0"";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;User ID=Admin; Jet OLEDB:Database Password = YOUR_DB_PASSWORD; Jet OLEDB:Global Bulk Transactions=1";
			// 
			// totalProgressBar
			// 
			this.totalProgressBar.BarColor = System.Drawing.Color.RoyalBlue;
			this.totalProgressBar.Border = System.Windows.Forms.BorderStyle.None;
			this.totalProgressBar.Location = new System.Drawing.Point(59, 66);
			this.totalProgressBar.Maximum = 100;
			this.totalProgressBar.Minimum = 0;
			this.totalProgressBar.Name = "totalProgressBar";
			this.totalProgressBar.Size = new System.Drawing.Size(268, 10);
			this.totalProgressBar.Step = 1;
			this.totalProgressBar.TabIndex = 5;
			this.totalProgressBar.Value = 0;
			// 
			// currentProgressBar
			// 
			this.currentProgressBar.BarColor = System.Drawing.Color.RoyalBlue;
			this.currentProgressBar.Border = System.Windows.Forms.BorderStyle.None;
			this.currentProgressBar.Location = new System.Drawing.Point(59, 99);
			this.currentProgressBar.Maximum = 100;
			this.currentProgressBar.Minimum = 0;
			this.currentProgressBar.Name = "currentProgressBar";
			this.currentProgressBar.Size = new System.Drawing.Size(268, 10);
			this.currentProgressBar.Step = 1;
			this.currentProgressBar.TabIndex = 6;
			this.currentProgressBar.Value = 0;
			// 
			// labelTotalPercent
			// 
			this.labelTotalPercent.BackColor = System.Drawing.Color.Transparent;
			this.labelTotalPercent.Location = new System.Drawing.Point(249, 49);
			this.labelTotalPercent.Name = "labelTotalPercent";
			this.labelTotalPercent.Size = new System.Drawing.Size(81, 17);
			this.labelTotalPercent.TabIndex = 7;
			this.labelTotalPercent.Text = "0 %";
			this.labelTotalPercent.TextAlign = ContentAlignment.MiddleRight;
			// 
			// labelPercent
			// 
			this.labelPercent.BackColor = System.Drawing.Color.Transparent;
			this.labelPercent.Location = new System.Drawing.Point(287, 82);
			this.labelPercent.Name = "labelPercent";
			this.labelPercent.Size = new System.Drawing.Size(43, 17);
			this.labelPercent.TabIndex = 8;
			this.labelPercent.Text = "0 %";
			this.labelPercent.TextAlign = ContentAlignment.MiddleRight;
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.Color.LightSteelBlue;
			this.buttonOK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonOK.ForeColor = System.Drawing.Color.Black;
			this.buttonOK.Location = new System.Drawing.Point(59, 48);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(271, 63);
			this.buttonOK.TabIndex = 10;
			this.buttonOK.Text = "[완료] 여기를 클릭하시면 실행됩니다.";
			this.toolTip1.SetToolTip(this.buttonOK, "이 버튼을 클릭하시면 자동 실행됩니다.");
			this.buttonOK.Visible = false;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.AutoPopDelay = 5000;
			this.toolTip1.InitialDelay = 10;
			this.toolTip1.ReshowDelay = 100;
			// 
			// buttonManualUpdate
			// 
			this.buttonManualUpdate.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonManualUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonManualUpdate.ForeColor = System.Drawing.Color.Black;
			this.buttonManualUpdate.Location = new System.Drawing.Point(181, 230);
			this.buttonManualUpdate.Name = "buttonManualUpdate";
			this.buttonManualUpdate.Size = new System.Drawing.Size(150, 24);
			this.buttonManualUpdate.TabIndex = 15;
			this.buttonManualUpdate.Text = "수동으로 업데이트 실행";
			this.toolTip1.SetToolTip(this.buttonManualUpdate, "이 버튼을 클릭하시면 업데이트를 처음부터 다시 합니다");
			this.buttonManualUpdate.Click += new System.EventHandler(this.buttonManualUpdate_Click);
			// 
			// buttonReload
			// 
			this.buttonReload.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonReload.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonReload.ForeColor = System.Drawing.Color.Black;
			this.buttonReload.Location = new System.Drawing.Point(36, 230);
			this.buttonReload.Name = "buttonReload";
			this.buttonReload.Size = new System.Drawing.Size(144, 24);
			this.buttonReload.TabIndex = 14;
			this.buttonReload.Text = "업데이트 다시 실행";
			this.toolTip1.SetToolTip(this.buttonReload, "이 버튼을 클릭하시면 업데이트를 처음부터 다시 합니다");
			this.buttonReload.Click += new System.EventHandler(this.buttonReload_Click);
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Location = new System.Drawing.Point(38, 123);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(291, 108);
			this.textBox1.TabIndex = 11;
			this.textBox1.Text = "";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(361, 277);
			this.Controls.Add(this.buttonManualUpdate);
			this.Controls.Add(this.buttonReload);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.labelFile);
			this.Controls.Add(this.labelPercent);
			this.Controls.Add(this.labelTotalPercent);
			this.Controls.Add(this.currentProgressBar);
			this.Controls.Add(this.totalProgressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Form1";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "업데이트 현황";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Activated += new System.EventHandler(this.Form1_Activated);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 해당 응용 프로그램의 주 진입점입니다.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Form1 form = new Form1();
			// 서버 접속에 실패하면 생성자에서 닫힌(Dispose 된) 창은 띄우지 않습니다.
			if(!form.IsDisposed)
				Application.Run(form);
		}

		private void Form1_Activated(object sender, System.EventArgs e)
		{

			// Activated fires whenever the window regains focus; the flag makes prepareDownload,
			// and so the download, start only once.
			if( ib_loadChk)
				return;

			ib_loadChk = true;
			prepareDownload();

		}

		private void readUpdateNotice()
		{
			byte[] byteData;
			string returnData = "";
			int returnByteSize;

			ial_fileExeName = new ArrayList();
			ial_fileName = new ArrayList();
			ial_fileVersion = new ArrayList();

			try
			{
				// HttpWebRequest를 이용하려면 먼저 WebRequest 생성 메소드의 Create 메소드에 읽어올 서버의 url를 입력합니다.
				WebRequest u_req = WebRequest.Create("http://www.update-host.example/zalveNixWeb/zalvenixUpdateNotice.htm");

				// Post로 조회를 하겠다는 것을 선언 합니다.
				u_req.Method = "POST";

				// Post 조회에 대한 컨텐츠 타입에 대한 선언 합니다.
				u_req.ContentType = "application/x-www-form-urlencoded";

				// Post로 조회시 넘길 파라메터 키=밸류 스타일로 설정합니다.
				string postStr =  "";
				// The body is empty, so ContentLength is 0 and the POST carries no parameters.
				byteData = System.Text.Encoding.Default.GetBytes (postStr);

				u_req.ContentLength = byteData.Length;

				Stream postData = u_req.GetRequestStream();
				postData.Write(byteData, 0, byteData.Length);
				postData.Close ();

				// 마지막으로 설정한 쿼리값과 함께 post형으로 응답을 요청하고 그에 대한 리턴값이 response 변수에 담기게 됩니다.
				WebResponse response = u_req.GetResponse();

				Stream receiveStream = response.GetResponseStream();

				// Only one Read call is made into a 5000-byte buffer, so the notice is whatever
				// that call returns (at most 5000 bytes), decoded with the system default ANSI
				// code page.
				byteData = new byte[5000];

				returnByteSize =  receiveStream.Read( byteData, 0, byteData.Length );

				returnData = System.Text.Encoding.Default.GetString(byteData, 0, returnByteSize);

				receiveStream.Close();
			}
			catch( Exception )
			{
				MessageBox.Show("업데이트 서버 접속에 문제가 있습니다.\r\n\r\n서버 관리중에 접속으로 인한 일시적인 현상일수 있으며\r\n\r\n사용자가 순간적으로 접속 요청을 많이 해서 일시적으로 그럴수 있는데\r\n\r\n이런 경우는 잠시 후에 다시 접속을 해주시기 바랍니다. \r\n\r\n또는 사용자 인터넷 환경에 문제가 있을 수 있습니다.\r\n\r\n잠시후에 다시 실행을 하셔도 같은 증상일 경우 고객센터에 알려주시기 바랍니다."
					,"알림",MessageBoxButtons.OK,MessageBoxIcon.Warning);

				// Close on a form whose window has not been created yet disposes it, and this runs
				// from the constructor.
				this.Close();

			}



			this.textBox1.Text = returnData;

		}




		// 1. 업데이트 내용은 귀하의 웹서버에 기록되고, 서버 업데이트 내용을 읽어서 업데이트 대상 파일을 다운로드 받습니다.
		private void prepareDownload()
		{
			// Fetches the server file list, records unseen names locally with version '0', queues
			// each entry whose version differs, then starts the download.
			string sql;
			byte[] byteData;
			int startPoint = 0, returnValue = 0;
			string returnData, startStr, endStr, fileKind, fileSource, fileVersion, dataset;

			ial_fileExeName = new ArrayList();
			ial_fileName = new ArrayList();
			ial_fileVersion = new ArrayList();
			StringBuilder bf = new StringBuilder();

			// 아래서 다운로드 받을 파일들을 서버에서 가져옵니다.
			try
			{
				// HttpWebRequest를 이용하려면 먼저 WebRequest 생성 메소드의 Create 메소드에 읽어올 서버의 url를 입력합니다.
				WebRequest u_req = WebRequest.Create("http://www.update-host.example/zalveNixWeb/zalvenixUpdateFileList.htm");

				// Post로 조회를 하겠다는 것을 선언 합니다.
				u_req.Method = "POST";

				// Post 조회에 대한 컨텐츠 타입에 대한 선언 합니다.
				u_req.ContentType = "application/x-www-form-urlencoded";

				// Post로 조회시 넘길 파라메터 키=밸류 스타일로 설정합니다.
				string postStr =  "";
				byteData = System.Text.Encoding.Default.GetBytes (postStr);

				u_req.ContentLength = byteData.Length;

				Stream postData = u_req.GetRequestStream();
				postData.Write (byteData, 0, byteData.Length);
				postData.Close ();

				// 마지막으로 설정한 쿼리값과 함께 post형으로 응답을 요청하고 그에 대한 리턴값이 response 변수에 담기게 됩니다.
				WebResponse response = u_req.GetResponse();

				Stream receiveStream = response.GetResponseStream();
				StreamReader streamReader = new StreamReader(receiveStream, System.Text.Encoding.Default);

				// ReadLine drops line breaks and lines are appended with no separator, so only the
				// ':', '=' and ';' delimiters separate records.
				while(streamReader.Peek() > -1)
				{
					bf.Append(streamReader.ReadLine());
				}
			}
			catch( Exception )
			{
				MessageBox.Show("업데이트 서버 접속에 문제가 있습니다.\r\n\r\n서버 관리중에 접속으로 인한 일시적인 현상일수 있으며\r\n\r\n사용자가 순간적으로 접속 요청을 많이 해서 일시적으로 그럴수 있는데\r\n\r\n이런 경우는 잠시 후에 다시 접속을 해주시기 바랍니다. \r\n\r\n또는 사용자 인터넷 환경에 문제가 있을 수 있습니다.\r\n\r\n잠시후에 다시 실행을 하셔도 같은 증상일 경우 고객센터에 알려주시기 바랍니다."
					,"알림",MessageBoxButtons.OK,MessageBoxIcon.Warning);

				this.Close();
				return;

			}

			returnData = bf.ToString().Trim();

			// Each record is 'name:download=version;'. For 'lib\a.dll:a.dll=3;' (18 chars), ':' at
			// 9 gives 'lib\a.dll', '=' at 15 gives 'a.dll', ';' at 17 gives '3', and startPoint
			// becomes 18, which ends the loop. A tail under three characters is ignored, and each
			// record needs '=' and then ';' after its ':'.
			while(startPoint < returnData.Length - 2)
			{
				returnValue = returnData.IndexOf(":", startPoint);

				if(returnValue < 0){
					startPoint = returnData.Length;
					break;
				}

				// returnValue - 1 - startPoint + 1 is simply the length from startPoint up to the
				// delimiter.
				fileKind = returnData.Substring(startPoint, returnValue - 1 - startPoint + 1);
				returnValue++;
				startPoint = returnValue;

				returnValue = returnData.IndexOf("=", returnValue);
				fileSource = returnData.Substring(startPoint, returnValue - 1 - startPoint + 1);
				returnValue++;
				startPoint = returnValue;

				returnValue = returnData.IndexOf(";", returnValue);
				fileVersion = returnData.Substring(startPoint, returnValue - 1 - startPoint + 1);
				returnValue++;
				startPoint = returnValue;

				// The connection is opened and closed once per record.
				if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
					this.oleDbConnection1.Open();

				sql = " select ";
				sql = sql + "		fileVersion ";
				sql = sql + " from ";
				sql = sql + "		updateFileTable ";
				sql = sql + "	where ";
				sql = sql + "		fileName = ?";

				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql , this.oleDbConnection1);
				this.oleDbCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fileName", fileKind));

				try
				{
					// ExecuteScalar returns null when no row matches, and ToString on that throws,
					// so a missing row reaches the catch and yields an empty string.
					dataset = this.oleDbCommand1.ExecuteScalar().ToString().Trim();
				}
				catch(Exception )
				{
					dataset = "";
				}
				this.oleDbCommand1.Dispose();

				// A missing name is stored with version '0', but dataset stays empty, so the
				// comparison below queues it unless the server version is also empty.
				if(dataset == "")
				{
					sql = " insert ";
					sql = sql + "	into updateFiletable ";
					sql = sql + "		(fileName, fileVersion) ";
					sql = sql + "	values ";
					sql = sql + "		(?, '0') ";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql , this.oleDbConnection1);
					this.oleDbCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fileName", fileKind));
					this.oleDbCommand1.ExecuteNonQuery();

					this.oleDbCommand1.Dispose();
				}

		 
				// This is an exact string match, not an ordering, so any change in version, up or
				// down, queues the file.
				if(dataset != fileVersion)
				{
					ii_updateCount++;
					ial_fileExeName.Add(fileSource);
					ial_fileName.Add(fileKind);
					ial_fileVersion.Add(fileVersion);
				}
				this.oleDbConnection1.Close();
			}

			// Runs even with nothing queued, in which case the URL array is empty.
			processDownload();
		}

		// 2. step 1 에서 대상 파일을 다운로드 받은 후에 대상 파일들을 실제 폴더로 옮기고 대상 파일의 버전을 로컬 업데이트 파일에 신고 합니다.
		private void processDownload()
		{
			// Builds one URL per queued entry and hands the batch to a worker thread, returning at
			// once.
			int i;
			int startPoint = 0;
			string fileName = "";
			string fileExeName = "";

			string sourceUrl = "http://www.update-host.example/zalveNixWeb/updateFile/";


			string[] urls = new string[ii_updateCount];

			string locationPath = Application.StartupPath;
			string locationFile = "";

			string destination = locationPath+ "\\updateFile";

			// The updateFile folder is deleted recursively and recreated, so it holds only this
			// run's downloads when updateFiles copies from it.
			if(!System.IO.Directory.Exists(destination)){
				System.IO.Directory.CreateDirectory(destination);
			}
			else{
				System.IO.Directory.Delete(destination, true);
				System.IO.Directory.CreateDirectory(destination);
			}

			for(i = 0; i < ii_updateCount; i++)
			{
				fileName = (string) ial_fileName[i];
				fileExeName = (string) ial_fileExeName[i];
				// For 'Report\x.rpt' only the part before the first backslash, 'Report', becomes a
				// subfolder of the startup folder, created only if it resolves inside that folder.
				startPoint = fileName.IndexOf("\\");

				if(startPoint < 0)
					locationFile = locationPath;
				else{
					locationFile = locationPath + "\\" + fileName.Substring(0, startPoint);
					if(IsInsideFolder(locationPath, locationFile) && !System.IO.Directory.Exists(locationFile)){
						System.IO.Directory.CreateDirectory(locationFile);
					}
				}

				string fileVersion = (string) ial_fileVersion[i];

				// A new unsignalled event is made for each entry; only the last one remains to be
				// passed to the downloader.
				cancelEvent = new ManualResetEvent(false);
				urls[i] = sourceUrl + fileExeName;
			}

			Form1.DownloadInstructions batDInstruction = new Form1.DownloadInstructions(urls, destination);
			// The download runs on a thread-pool thread, so every control update from it has to go
			// through Invoke.
			ThreadPool.QueueUserWorkItem(new WaitCallback(BatchDownload), batDInstruction);
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Load runs before the first Activated, so the row deleted below is gone before
			// prepareDownload looks it up.
			if( ib_close){
				this.Close();
				return;
			}

			try{
				if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
					this.oleDbConnection1.Open();
			}
			catch(System.Exception e1){
				System.Windows.Forms.MessageBox.Show(e1.Message, "확인");
			}

			string sql;

			

			// With this row removed, a 'zalvenixUpdate.OK' entry in the server list finds no local
			// version and is queued on each run.
			sql = " delete ";
			sql = sql + "		from updateFileTable ";
			sql = sql + "	where ";
			sql = sql + "		fileName = 'zalvenixUpdate.OK'";


			// Failures are ignored, including the case where Open above failed.
			try
			{
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql , this.oleDbConnection1);
				this.oleDbCommand1.ExecuteNonQuery();
				this.oleDbCommand1.Dispose();
			}
			catch(System.Exception)
			{
			}


			this.oleDbConnection1.Close();

				this.Invoke( activeStateChanger, new object[] { false, true } );
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closes the connection if a query loop left it open.
			if( this.oleDbConnection1.State == System.Data.ConnectionState.Open)
				this.oleDbConnection1.Close();
		}

		private void SingleDownload(object data)
		{
			// Downloads only the first URL; Destination is treated as a file path here, since its
			// file name is shown.
			this.Invoke( activeStateChanger, new object[] { true, true } );
			try
			{
				DownloadInstructions di = (DownloadInstructions)data;
				this.Invoke( fileNameChanger, new object[] { Path.GetFileName(di.Destination) } );

				using(FileDownloader dl = new FileDownloader())
				{
					dl.ProgressChanged += new DownloadProgressHandler(SingleProgressChanged);
					dl.StateChanged += new DownloadProgressHandler(StateChanged);
					dl.Download(di.URLs[0], di.Destination, cancelEvent);
				}
			}
			catch(Exception ex)
			{
				ShowErrorMessage(ex);
			}
			this.Invoke( activeStateChanger, new object[] { false, true } );
		}

		private void BatchDownload(object data)
		{
			// Runs on the thread-pool thread. Download blocks until every URL is fetched into the
			// destination folder, and each of the four subscribed events is forwarded to the UI
			// thread through Invoke.
			this.Invoke( activeStateChanger, new object[] { true, false } );
			try
			{
				DownloadInstructions di = (DownloadInstructions)data;

				using(BatchDownloader dl = new BatchDownloader())
				{
					dl.CurrentProgressChanged += new DownloadProgressHandler(SingleProgressChanged);
					dl.StateChanged += new DownloadProgressHandler(StateChanged);
					dl.FileChanged += new DownloadProgressHandler(bDL_FileChanged);
					dl.TotalProgressChanged += new DownloadProgressHandler(bDL_TotalProgressChanged);

					dl.Download(di.URLs, di.Destination, (ManualResetEvent)this.cancelEvent);
				}
			}
			catch(Exception ex)
			{
				// Control.Invoke rethrows exceptions from the UI-thread handlers, so failures in
				// updateFiles, such as a failed copy, are also reported here from the worker
				// thread.
				ShowErrorMessage(ex);
			}

			this.Invoke( activeStateChanger, new object[] { false, false} );
		}

		private void SingleProgressChanged(object sender, DownloadEventArgs e)
		{
			this.Invoke( singlePercentChanger, new object[] { e.PercentDone } );
		}

		private void StateChanged(object sender, DownloadEventArgs e)
		{
			this.Invoke( statusChanger, new object[] { e.DownloadState } );
		}

		private void bDL_FileChanged(object sender, DownloadEventArgs e)
		{
			// The label shows the event's DownloadState as the new file name.
			this.Invoke( fileNameChanger, new object[] { e.DownloadState } ); 
		}

		private void bDL_TotalProgressChanged(object sender, DownloadEventArgs e)
		{
			this.Invoke( totalPercentChanger, new object[] { e.PercentDone } );
		}

		// CHANGE FUNCTIONS ****************************************************
		private void ChangeFileName(string fileName)
		{
			this.labelFile.Text = "업데이트 파일 : " + fileName;
		}

		private void ChangeStatus(string status)
		{
		}

		private void ChangeSinglePercent(int percent)
		{
			this.labelPercent.Text = string.Format("{0} %", percent);
			currentProgressBar.Value = percent;

			// This runs on the UI thread through a synchronous Invoke, so the half-second sleep at
			// 100 also holds up the downloading thread.
			if(percent == 100)
				Thread.Sleep(500);
		}

		private void ChangeTotalPercent(int percent)
		{
			this.labelTotalPercent.Text = string.Format("{0} %", percent);
			totalProgressBar.Value = percent;

			// Completion work runs once even if 100 is reported again.
			if( ib_chk ) return;

			if(percent == 100)
			{
				if( ! ib_chk ){
					// Order matters: files are copied and their versions recorded first, then the
					// button is shown, then updateVersion contacts the server, and only after that
					// does ib_updateOK enable launching.
					updateFiles();
					this.buttonOK.Focus();
					this.buttonOK.Visible = true;
					this.buttonOK.Focus();
					this.label1.Visible = false;
					updateVersion();
					ib_updateOK = true;
				}
				ib_chk = true;
			}
		}

		private void updateVersion()
		{
			WebResponse response = null;
			string sResult;
			string url="http://www.version-host.example/zalveNixWeb/zalvenixVersion.html";

			// Sends an empty POST and reads the response to its end in 256-character chunks; a
			// failure shows the server warning and closes the form after the files were already
			// replaced.
			try
			{
				WebRequest request = WebRequest.Create(url);
     
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
     
				StringBuilder buffer = new StringBuilder();
				request.ContentLength = 0;
     
       
				response = request.GetResponse();
				Stream ReceiveStream = response.GetResponseStream();
				Encoding encode = System.Text.Encoding.Default;

				StreamReader sr = new StreamReader ( ReceiveStream, encode );
				Char[] read = new Char[256];
				int count = sr.Read( read, 0, 256 );

				while (count > 0) 
				{
					sResult = new String(read, 0, count);
					count = sr.Read(read, 0, 256);
				}
			}
			catch( Exception )
			{
				MessageBox.Show("업데이트 서버 접속에 문제가 있습니다.\r\n\r\n서버 관리중에 접속으로 인한 일시적인 현상일수 있으며\r\n\r\n사용자가 순간적으로 접속 요청을 많이 해서 일시적으로 그럴수 있는데\r\n\r\n이런 경우는 잠시 후에 다시 접속을 해주시기 바랍니다. \r\n\r\n또는 사용자 인터넷 환경에 문제가 있을 수 있습니다.\r\n\r\n잠시후에 다시 실행을 하셔도 같은 증상일 경우 고객센터에 알려주시기 바랍니다.\r\n\r\n"
					,"알림",MessageBoxButtons.OK,MessageBoxIcon.Warning);

				this.Close();

			}
		}

		private void ChangeActiveState(bool active, bool singleFile)
		{
		}

		private static void ShowErrorMessage(Exception ex)
		{
			MessageBox.Show(string.Format ("업데이트중 문제 발생 : {0} \r\n\r\n관련 메시지 '{1}'\r\n\r\n고객센터에 메시지 내용을 알려주십시오.", ex.GetType(), ex.Message)
				,"알림");
		}

		private void label1_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("업데이트 진행중입니다.\r\n\r\n안정된 업데이트를 위해서는 종료하지않으시기를 권장합니다.\r\n\r\n종료하시겠습니까 ?","알림",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
				this.Close();
		}

		private bool deletePreviousFile()
		{
			int	i;
			string locationPath = Application.StartupPath;

			// Deletes each queued download name from the startup folder, skipping the
			// 'zalvenixUpdate.OK' entry and any path that resolves outside the folder. The first
			// failed delete, such as a file in use, shows a message and returns false, leaving
			// later files untouched.
			for(i = 0; i < ii_updateCount; i++)
			{
				if(((string)ial_fileName[i]) == "zalvenixUpdate.OK")
					continue;
				if(!IsInsideFolder(locationPath, locationPath + "\\" + ((string)ial_fileExeName[i])))
					continue;
				try{System.IO.File.Delete(locationPath + "\\" + ((string)ial_fileExeName[i]));}
				catch(Exception )
				{
					System.Windows.Forms.MessageBox.Show((string)ial_fileName[i] + "가 현재 실행중입니다.\r\n\r\n종료후에 다시 실행해주십시오.","업데이트 안내",MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			return true;
		}

		private static bool IsInsideFolder(string baseFolder, string path)
		{
			// Appending the separator makes 'C:\App' match 'C:\App\x.dll' but not
			// 'C:\AppOld\x.dll'. GetFullPath resolves '..', so 'C:\App\..\x.dll' becomes
			// 'C:\x.dll' and fails. Case is ignored.
			string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		private void updateFiles()
		{
			string sql;
			string locationPath = Application.StartupPath;
			string destinationPath = "";
			int	i;
			int startPoint = 0;

			int fileCount = ial_fileName.Count;
			string fileName = "";

			// Copies each queued file from updateFile into the startup folder and records its new
			// version; it is called from ChangeTotalPercent on the UI thread.
			string dirPath = locationPath+ "\\updateFile";
			string[] fileEntries = Directory.GetFiles(dirPath);

			if(ib_updateChk)
				return;

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ib_updateChk = true;

			for(i = 0; i < ii_updateCount; i++)
			{
				// IndexOf > 0 matches a name with 'Update.OK' after its first character, e.g.
				// 'zalvenixUpdate.OK' at index 8. The loop stops there, so entries queued after it
				// are not copied.
				if(((string)ial_fileName[i]).IndexOf("Update.OK") > 0)
					break;
				startPoint = ((string)ial_fileName[i]).IndexOf("\\");

				if(startPoint < 0)
				{
					destinationPath = locationPath;
					fileName = (string)ial_fileName[i];
				}
				else
				{
					// For 'Report\x.rpt' the target is startup\Report\x.rpt and the source is
					// updateFile\x.rpt, so the download must be stored under the name after the
					// first backslash.
					destinationPath = locationPath + "\\" + (((string)ial_fileName[i]).Substring(0, startPoint));
					fileName = ((string)ial_fileName[i]).Substring(startPoint + 1, ((string)ial_fileName[i]).Length - startPoint - 1);
					if(!IsInsideFolder(locationPath, destinationPath + "\\" + fileName) || !IsInsideFolder(dirPath, dirPath + "\\" + fileName))
						continue;
					if(!System.IO.Directory.Exists(destinationPath))
						System.IO.Directory.CreateDirectory(destinationPath);
				}

				// Rejects names whose resolved path leaves the startup folder or the updateFile
				// folder; such entries are neither copied nor recorded.
				if(!IsInsideFolder(locationPath, destinationPath + "\\" + fileName) || !IsInsideFolder(dirPath, dirPath + "\\" + fileName))
					continue;

				// Overwrites the existing file. A throwing copy leaves the method, so its version
				// row is not updated.
				System.IO.File.Copy(dirPath + "\\" + fileName, destinationPath + "\\" + fileName, true);

				sql = " update ";
				sql = sql + "		updateFiletable ";
				sql = sql + "	set ";
				sql = sql + "		fileVersion = ?";
				sql = sql + "	where ";
				sql = sql + "		fileName = ?";

				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql , this.oleDbConnection1);
				// OleDb binds '?' placeholders by position, so the parameters must be added in SQL
				// order: version, then name.
				this.oleDbCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fileVersion", (string)ial_fileVersion[i]));
				this.oleDbCommand1.Parameters.Add(new System.Data.OleDb.OleDbParameter("@fileName", (string)ial_fileName[i]));
				this.oleDbCommand1.ExecuteNonQuery();
				this.oleDbCommand1.Dispose();
			}

			Thread.Sleep(1000);
			this.buttonOK.Focus();
			this.oleDbConnection1.Close();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Launches the program only after a completed update; otherwise, or after a launch
			// failure message, the form just closes.
			if( ib_updateOK){
				try{System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\zalvenixWeb.exe");}
				catch(Exception e1)
				{
					MessageBox.Show(e1.Message);
					MessageBox.Show("[업데이트 안내문]\r\n\r\n어린이집 장부를 다시 실행해주십시오.","알림",MessageBoxButtons.OK,MessageBoxIcon.Information);

				}
				 
			}

			this.Close();
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
		 
		}

		private void buttonReload_Click(object sender, System.EventArgs e)
		{
			// Starts a new updater process from the startup folder and closes this one.
			System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\zalvenixWebUpdate.exe");
			this.Close();
		}

		private void buttonManualUpdate_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process p = new System.Diagnostics.Process();

			// Opens the manual installer URL in Internet Explorer and leaves the download to the
			// browser.
			p.StartInfo.FileName = "iexplore";
			p.StartInfo.Arguments = "http://www.update-host.example/zalveNixWeb/updateFile/ManualUpdate.exe";
			p.StartInfo.CreateNoWindow = true;

			p.Start();
			this.Close();
		}

		private class DownloadInstructions
		{
			/// <summary>
			/// URLs returns a copy of the array, so callers cannot change the stored list;
			/// Destination is the folder for BatchDownload and a file path for SingleDownload.
			/// </summary>
			private string[] urls;
			private string destination;

			public DownloadInstructions(string[] urls, string destination)
			{
				this.urls = urls;
				this.destination = destination;
			}

			public string[] URLs
			{
				get { return (string[])urls.Clone(); }
			}

			public string Destination
			{
				get { return destination; }
			}
		}
	}
}
