/*
 * A Windows Forms screen that imports bank transactions into a Sybase DataWindow and saves them
 * through saveNote. Clicking the load button reads the account settings for the current note ID
 * from an OLE DB table and chooses an import routine by the prefix of is_bankType. Some routines
 * read a file picked in a dialog, while others take the stored account number, password and serial
 * values. After any import, each row in the visible grid gets a year and month taken from its
 * transaction date and, optionally, an account code. The grid dw_list and the embedded browser are
 * created but kept hidden.
 */
namespace zalveNix
{
	using System.Threading; 
    using System.Management; 
	using System.Data.OleDb;
	using System.ComponentModel;	
	using System.Windows.Forms;
    using AxSHDocVw;
    using Sybase.DataWindow;
    using mshtml;
	/// <summary>
	/// Summary description for FormBankToNote.
	/// </summary>
    public partial class FormBankToNote : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private Sybase.DataWindow.DataWindowControl dw_list;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelBankInfo;
        private System.Threading.AutoResetEvent FirstDocCompleted;
        private System.Threading.AutoResetEvent LastDocCompleted;
        private int CompletedDoc;
        private int ExpectedDoc;
        private System.Windows.Forms.ListBox listBoxStatus;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private AxSHDocVw.AxWebBrowser axWebBrowser1;
        private System.Windows.Forms.CheckBox checkBoxNew;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button1;
        private System.Data.OleDb.OleDbConnection oleDbConnection2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button2;
        private Sybase.DataWindow.DataWindowControl dw_bank;
        private System.Windows.Forms.Button buttonDivide;
        private System.Windows.Forms.CheckBox checkBoxSelectAll;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxSCode;
        private System.Windows.Forms.ComboBox comboBoxSCodeName;
        private System.Windows.Forms.Button buttonBatchApply;
        private System.Windows.Forms.CheckBox checkBoxAutoCode;
        private System.Windows.Forms.CheckBox checkBoxWithoutSCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerTo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panelDate;
        private SHDocVw.InternetExplorer ie2 = new SHDocVw.InternetExplorerClass();

        /// <summary>
        /// The value's prefix selects the import branch in buttonLoad_Click. The shown settings
        /// query writes the bank name to is_bankName, not to this field.
        /// </summary>
        string is_bankType = "국민은행";
        string is_bankAccount = "";
        string is_bankID = "";
        string is_sn = "";
        string is_bankPassword = "";
        string is_bankName = "";
        bool ib_retrieve = false;
        int ii_dragStartRow = 0;
        string is_bankIDPass = "";
        bool ib_ieLoaded = false;
        string is_step ="";
        
        private lanrerelAutoNote.WBHlpr.WBHlpr Htmlhandle = new lanrerelAutoNote.WBHlpr.WBHlpr();
        private System.ComponentModel.Container components = null;

		public FormBankToNote()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string ls_curpath = System.Windows.Forms.Application.StartupPath;

			// The connection string comes from the main form's static field. Each use opens the
			// connection and then closes it again.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            
			listBoxStatus.Items.Add("거래내역 가져오기 클릭해주세요");
			// Both DataWindow controls read the same library file from the startup folder, so
			// zalvenix.pbl must be deployed beside the executable or setting DataWindowObject
			// fails.
			dw_list.LibraryList = ls_curpath+"\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_banktonote";

            dw_bank.LibraryList = ls_curpath + "\\zalvenix.pbl";
            dw_bank.DataWindowObject = "dw_banktonote";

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
		private void InitializeComponent()
		{
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.dw_bank = new Sybase.DataWindow.DataWindowControl();
			this.buttonLoad = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.labelBankInfo = new System.Windows.Forms.Label();
			this.listBoxStatus = new System.Windows.Forms.ListBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
			this.checkBoxNew = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.button2 = new System.Windows.Forms.Button();
			this.buttonDivide = new System.Windows.Forms.Button();
			this.checkBoxSelectAll = new System.Windows.Forms.CheckBox();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBoxSCode = new System.Windows.Forms.ComboBox();
			this.comboBoxSCodeName = new System.Windows.Forms.ComboBox();
			this.buttonBatchApply = new System.Windows.Forms.Button();
			this.checkBoxAutoCode = new System.Windows.Forms.CheckBox();
			this.checkBoxWithoutSCode = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
			this.label5 = new System.Windows.Forms.Label();
			this.panelDate = new System.Windows.Forms.Panel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// panel1: 은행 정보와 가져오기
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Size = new System.Drawing.Size(70, 20);
			this.label1.Text = "통장 정보";
			this.labelBankInfo.Location = new System.Drawing.Point(80, 8);
			this.labelBankInfo.Size = new System.Drawing.Size(300, 20);
			this.button1.Location = new System.Drawing.Point(390, 4);
			this.button1.Size = new System.Drawing.Size(100, 24);
			this.button1.Text = "통장 정보 설정";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.label5.Location = new System.Drawing.Point(0, 4);
			this.label5.Size = new System.Drawing.Size(60, 20);
			this.label5.Text = "조회 기간";
			this.dateTimePickerFrom.Location = new System.Drawing.Point(60, 2);
			this.dateTimePickerFrom.Size = new System.Drawing.Size(110, 21);
			this.label2.Location = new System.Drawing.Point(172, 4);
			this.label2.Size = new System.Drawing.Size(16, 20);
			this.label2.Text = "~";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			this.dateTimePickerTo.Location = new System.Drawing.Point(190, 2);
			this.dateTimePickerTo.Size = new System.Drawing.Size(110, 21);
			this.panelDate.Controls.AddRange(new System.Windows.Forms.Control[] { this.label5, this.dateTimePickerFrom, this.label2, this.dateTimePickerTo });
			this.panelDate.Location = new System.Drawing.Point(8, 32);
			this.panelDate.Size = new System.Drawing.Size(310, 26);
			this.buttonLoad.Location = new System.Drawing.Point(330, 32);
			this.buttonLoad.Size = new System.Drawing.Size(130, 26);
			this.buttonLoad.Text = "거래내역 가져오기";
			this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
			this.checkBoxAutoCode.Checked = true;
			this.checkBoxAutoCode.Location = new System.Drawing.Point(470, 34);
			this.checkBoxAutoCode.Size = new System.Drawing.Size(120, 22);
			this.checkBoxAutoCode.Text = "계정 자동 입력";
			this.checkBoxNew.Location = new System.Drawing.Point(600, 34);
			this.checkBoxNew.Size = new System.Drawing.Size(100, 22);
			this.checkBoxNew.Text = "새 자료만";
			this.label4.Location = new System.Drawing.Point(500, 8);
			this.label4.Size = new System.Drawing.Size(200, 20);
			this.label3.Location = new System.Drawing.Point(710, 8);
			this.label3.Size = new System.Drawing.Size(60, 20);
			this.label3.Text = "진행 상황";
			this.listBoxStatus.Location = new System.Drawing.Point(710, 28);
			this.listBoxStatus.Size = new System.Drawing.Size(230, 56);
			this.groupBox3.Location = new System.Drawing.Point(4, 0);
			this.groupBox3.Size = new System.Drawing.Size(700, 64);
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.labelBankInfo, this.button1, this.panelDate, this.buttonLoad, this.checkBoxAutoCode, this.checkBoxNew, this.label4, this.label3, this.listBoxStatus, this.groupBox3 });
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Size = new System.Drawing.Size(950, 90);
			// 
			// groupBox1: 편집
			// 
			this.checkBoxSelectAll.Location = new System.Drawing.Point(8, 16);
			this.checkBoxSelectAll.Size = new System.Drawing.Size(80, 22);
			this.checkBoxSelectAll.Text = "전체 선택";
			this.checkBoxSelectAll.CheckedChanged += new System.EventHandler(this.checkBoxSelectAll_CheckedChanged);
			this.buttonDivide.Location = new System.Drawing.Point(92, 14);
			this.buttonDivide.Size = new System.Drawing.Size(70, 24);
			this.buttonDivide.Text = "분할";
			this.buttonDivide.Click += new System.EventHandler(this.buttonDivide_Click);
			this.buttonDelete.Location = new System.Drawing.Point(166, 14);
			this.buttonDelete.Size = new System.Drawing.Size(70, 24);
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			this.comboBoxSCode.Visible = false;
			this.comboBoxSCodeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSCodeName.Location = new System.Drawing.Point(246, 16);
			this.comboBoxSCodeName.Size = new System.Drawing.Size(160, 20);
			this.buttonBatchApply.Location = new System.Drawing.Point(410, 14);
			this.buttonBatchApply.Size = new System.Drawing.Size(80, 24);
			this.buttonBatchApply.Text = "일괄 적용";
			this.buttonBatchApply.Click += new System.EventHandler(this.buttonBatchApply_Click);
			this.checkBoxWithoutSCode.Location = new System.Drawing.Point(500, 16);
			this.checkBoxWithoutSCode.Size = new System.Drawing.Size(160, 22);
			this.checkBoxWithoutSCode.Text = "계정 없이 저장";
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { this.checkBoxSelectAll, this.buttonDivide, this.buttonDelete, this.comboBoxSCode, this.comboBoxSCodeName, this.buttonBatchApply, this.checkBoxWithoutSCode });
			this.groupBox1.Location = new System.Drawing.Point(4, 0);
			this.groupBox1.Size = new System.Drawing.Size(670, 44);
			this.buttonSave.Location = new System.Drawing.Point(690, 12);
			this.buttonSave.Size = new System.Drawing.Size(120, 28);
			this.buttonSave.Text = "현금 출납부에 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			this.buttonClose.Location = new System.Drawing.Point(820, 12);
			this.buttonClose.Size = new System.Drawing.Size(80, 28);
			this.buttonClose.Text = "닫기";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			this.button2.Location = new System.Drawing.Point(910, 12);
			this.button2.Size = new System.Drawing.Size(30, 28);
			this.button2.Text = "R";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupBox1, this.buttonSave, this.buttonClose, this.button2 });
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Size = new System.Drawing.Size(950, 48);
			// 
			// dw_bank: 가져온 거래내역 (dw_list 와 axWebBrowser1 은 보이지 않음)
			// 
			this.dw_bank.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_bank.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			this.dw_bank.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_bank.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_bank_EditChanged);
			this.dw_bank.Click += new System.EventHandler(this.dw_list_Click);
			this.dw_bank.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dw_bank_MouseDown);
			this.dw_bank.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dw_bank_MouseUp);
			this.dw_list.Visible = false;
			this.axWebBrowser1.Size = new System.Drawing.Size(1, 1);
			this.axWebBrowser1.Visible = false;
			this.groupBox2.Controls.Add(this.dw_bank);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Text = "통장 거래내역";
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] { this.dw_list, this.axWebBrowser1 });
			this.groupBox4.Visible = false;
			this.openFileDialog1.Filter = "거래내역 파일 (*.xml;*.htm;*.html)|*.xml;*.htm;*.html|모든 파일 (*.*)|*.*";
			// 
			// FormBankToNote
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(950, 600);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "FormBankToNote";
			this.Text = "은행 거래내역 가져오기";
			this.Load += new System.EventHandler(this.FormBankToNote_Load);
			this.Activated += new System.EventHandler(this.FormBankToNote_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormBankToNote_Closing);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The filter lists xml, htm and html files, with an all-files fallback. Only the
		/// file-based branches of buttonLoad_Click show this dialog.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		/// <summary>
		/// 거래내역 가져오기: 은행 설정 (FormNuseryInfo 에서 편집한 zalveNixInformation 의 통장 정보)을
		/// 읽고, 은행에 맞는 가져오기를 실행한 뒤 가져온 행의 보육료 연월과 계정을 채운다.
		/// 국민은행과 신한은행은 은행 사이트에서 저장한 파일(국민: HTML, 신한: XML)을 읽는다.
		/// </summary>
		private void buttonLoad_Click(object sender, System.EventArgs e)
		{
			// The connection is opened only when it is closed, so a connection left open elsewhere
			// is reused rather than opened twice.
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();
			// The table name is formed by appending is_postfix. OLE DB binds '?' placeholders by
			// position, so the order in which parameters are added matters and their names do not.
			oleDbCommand1 = new OleDbCommand("select accountNumber, bankPassword, sn, bankName, bankid, bankidpass from zalveNixInformation" + FormZalveNixMain.is_postfix + " where noteid = ?", oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			OleDbDataReader reader = oleDbCommand1.ExecuteReader();
			// When no row matches, the fields keep their earlier values, either from a previous
			// load or the empty strings they start with.
			if (reader.Read())
			{
				// Dashes are removed, so "123-45-678" becomes "12345678". GetString throws if the
				// column is DBNull.
				is_bankAccount = reader.GetString(0).Trim().Replace("-", "");
				is_bankPassword = reader.GetString(1).Trim();
				is_sn = reader.GetString(2).Trim().Replace("-", "");
				is_bankName = reader.GetString(3).Trim();
				is_bankID = reader.GetString(4).Trim();
				is_bankIDPass = reader.GetString(5).Trim();
			}
			reader.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			labelBankInfo.Text = is_bankType + " " + is_bankAccount;

			if (is_bankType.StartsWith("국민은행") || is_bankType.StartsWith("신한은행"))
			{
				// Cancelling the dialog returns before the year, month and code loop, so rows
				// already in the grid are left untouched.
				if (openFileDialog1.ShowDialog() == DialogResult.Cancel) return;
				if (is_bankType.StartsWith("국민은행"))
					GatherKB_ByFile(openFileDialog1.FileName);
				else
					GatherSH_ByFile(openFileDialog1.FileName);
			}
			else if (is_bankType.StartsWith("농협"))
				GatherNH(is_bankAccount, is_bankPassword, is_sn, 0, 3);
			else if (is_bankType.StartsWith("기업은행"))
				startIBK();
			else if (is_bankType.StartsWith("하나은행"))
				startHana();
			else if (is_bankType.StartsWith("광주은행"))
				startKJ();
			else if (is_bankType.StartsWith("새마을금고"))
				startSM();
			else if (is_bankType.StartsWith("부산은행"))
				GatherPS(is_bankAccount, is_bankPassword, is_sn, 0, 3, is_bankID, is_bankIDPass);
			else
			{
				// Unsupported bank types exit here, before the post-processing loop.
				MessageBox.Show(is_bankType + " 은 고객센터 " + FormZalveNixMain.is_ezTel + " 로 우선 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// 가져온 행: 보육료 연월은 거래일자에서, 계정은 적요로 찾는다
			for (int i = 1; i <= dw_bank.RowCount; i++)
			{
				// At least six characters are needed for the year and month substrings. For
				// example, "12345678" gives c_year "1234" and c_month "56". Null or shorter dates
				// are skipped, and those rows are also never auto-coded.
				if (dw_bank.IsItemNull(i, "notedate") || dw_bank.GetItemString(i, "notedate").Length < 6) continue;
				dw_bank.SetItemString(i, "c_year", dw_bank.GetItemString(i, "notedate").Substring(0, 4));
				dw_bank.SetItemString(i, "c_month", dw_bank.GetItemString(i, "notedate").Substring(4, 2));
				// Only rows whose scode is still null are passed to searchCode, so codes entered
				// earlier survive when the loop runs again.
				if (checkBoxAutoCode.Checked && dw_bank.IsItemNull(i, "scode")) searchCode(i);
			}
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			saveNote();
		}
	}
}
