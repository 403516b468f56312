/*
 * Lets the user view and edit one settings row of the zalveNixInformation table, selected by
 * noteid equal to FormZalveNixMain.is_password. The constructor reads that row into the text
 * boxes, the bank combo box and the stamp picture. The save button rebuilds an UPDATE statement
 * from the current field values. The stamp button writes the chosen image path to the row straight
 * away, without the save button. Each of these three operations opens the shared connection, which
 * uses FormZalveNixMain.is_cs, and closes it again before returning.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// Dialog form holding the settings fields; it is only consistent with the database after the
	/// constructor has run its load query.
	/// </summary>
	public class FormNuseryInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button buttonRegister;
		private System.Windows.Forms.TextBox textBoxNuseryName;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TextBox textBoxNuseryOwner;
		/// <summary>
		/// Shared by the constructor, buttonRegister_Click and buttonStamp_Click; each opens it
		/// only when it is closed and closes it at the end.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// The designer's instance is overwritten by a new OleDbCommand in every operation, so its
		/// settings are never used.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxAccountNumber;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textBoxBankID;
		private System.Windows.Forms.TextBox textBoxSN;
		private System.Windows.Forms.ComboBox comboBoxBank;
		private System.Windows.Forms.TextBox textBoxBankName;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox textBoxBankPassword;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.PictureBox pictureBoxStamp;
		private System.Windows.Forms.Button buttonStamp;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxAddress;
		private System.Windows.Forms.TextBox textBoxBusinessCode;
		private System.Windows.Forms.TextBox textBoxBzID;
		private System.Windows.Forms.TextBox textBoxBzPw;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox textBoxBankIDPass;
		private System.Windows.Forms.Label label20;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The load query must come after InitializeComponent, because the controls it fills are
		/// created there.
		/// </summary>
		public FormNuseryInfo()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string ls_path = Application.StartupPath;

			// The connection string must be assigned before Open; it comes from the main form's
			// static field.
			oleDbConnection1.ConnectionString=FormZalveNixMain.is_cs;

			string ls_sql = "";

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();


			ls_sql = " select ";
			// Column order fixes the GetString indices below (0 is nuseryName, 13 is bankidpass);
			// inserting a column here shifts every later index.
			ls_sql += "		nuseryName, nuseryOwner,bz_id, bz_pw,  bankName, bankType, sn, bankid, accountNumber, bankPassword, stamp1, businessCode, c_address, bankidpass";
			ls_sql += " from ";
			ls_sql += "		zalveNixInformation ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ?";

			this.oleDbCommand1 = new OleDbCommand(ls_sql , oleDbConnection1);
			// OleDb binds "?" markers by position, so the parameter name is ignored. Prefixing ""
			// turns a null key into an empty string.
			this.oleDbCommand1.Parameters.AddWithValue("?", "" + FormZalveNixMain.is_password);
			OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();

			// Each matching row overwrites the controls, so the last one wins; with no rows the
			// fields keep the designer's empty text.
			while (reader.Read())
			{
				try
				{
					// GetString throws on a DBNull or non-string value; each catch then shows a
					// single space instead of failing the whole load.
					this.textBoxNuseryName.Text = reader.GetString(0);
				}
				catch(System.Exception  e) { 
					String temp = e.Message;
					this.textBoxNuseryName.Text = " ";
				}
				try
				{
					this.textBoxNuseryOwner.Text = reader.GetString(1);
				}
				catch(System.Exception  e) { 
					String temp = e.Message;
					this.textBoxNuseryOwner.Text = " ";
				}
				try
				{
					this.textBoxBzID.Text = reader.GetString(2);
				}
				catch(System.Exception  e) { 
					String temp = e.Message;
					this.textBoxBzID.Text = " ";
				}
				try
				{
					this.textBoxBzPw.Text = reader.GetString(3);
				}
				catch(System.Exception  e) { 
					String temp = e.Message;
					this.textBoxBzPw.Text = " ";
				}
				try
				{
					this.textBoxBankName.Text = reader.GetString(4);
				}
				catch(System.Exception  e) { 
					String temp = e.Message;
					this.textBoxBankName.Text = " ";
				}
				try
				{
					// bankType holds the item index as text, e.g. "2" selects the third item. A
					// stored ' ' fails Convert.ToInt32, and "19" is past the 19 items (indices
					// 0–18); both fall back to -1, meaning no selection.
					this.comboBoxBank.SelectedIndex = System.Convert.ToInt32(reader.GetString(5));
				}
				catch(System.Exception  e) { 
					String temp = e.Message;
					this.comboBoxBank.SelectedIndex = -1;
				}
				try
				{	
					this.textBoxSN.Text = reader.GetString(6);
				}
				catch(System.Exception  e) { 
					String temp = e.Message;
					this.textBoxSN.Text = " ";
				}
				try
				{
					this.textBoxBankID.Text = reader.GetString(7);
				}
				catch(System.Exception  e) { 
					String temp = e.Message;
					this.textBoxBankID.Text = " ";
				}
				try
				{
					this.textBoxAccountNumber.Text = reader.GetString(8);
				}
				catch(System.Exception  e) { 
					String temp = e.Message;
					this.textBoxAccountNumber.Text = " ";
				}
				try
				{
					this.textBoxBankPassword.Text = reader.GetString(9);
				}
				catch(System.Exception e) { 
					String temp = e.Message;
					this.textBoxBankPassword.Text = " ";
				}
				try
				{
					// stamp1 is a file path, not image data, so a moved or missing file simply
					// leaves the picture empty.
					this.pictureBoxStamp.Image = Image.FromFile(reader.GetString(10));
				}
				catch(System.Exception ) { 
				}
				try
				{
					this.textBoxBusinessCode.Text = reader.GetString(11);
				}
				catch(System.Exception e) { 
					String temp = e.Message;
					this.textBoxBusinessCode.Text = " ";
				}
				try
				{
					this.textBoxAddress.Text = reader.GetString(12);
				}
				catch(System.Exception e) { 
					String temp = e.Message;
					this.textBoxAddress.Text = " ";
				}
				try
				{
					this.textBoxBankIDPass.Text = reader.GetString(13);
				}
				catch(System.Exception e) { 
					String temp = e.Message;
					this.textBoxBankIDPass.Text = " ";
				}

			}
			// The reader is closed before the connection, which the connection needs before it can
			// be closed cleanly.
			reader.Close();
			this.oleDbCommand1.Dispose();
			oleDbConnection1.Close();			
		}

		/// <summary>
		/// 사용하고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메소드입니다.
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNuseryInfo));
			this.buttonRegister = new System.Windows.Forms.Button();
			this.textBoxNuseryName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxNuseryOwner = new System.Windows.Forms.TextBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBoxBzID = new System.Windows.Forms.TextBox();
			this.textBoxBzPw = new System.Windows.Forms.TextBox();
			this.textBoxAddress = new System.Windows.Forms.TextBox();
			this.textBoxBusinessCode = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label20 = new System.Windows.Forms.Label();
			this.textBoxBankIDPass = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.textBoxBankPassword = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.textBoxBankID = new System.Windows.Forms.TextBox();
			this.textBoxBankName = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.comboBoxBank = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxSN = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textBoxAccountNumber = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label17 = new System.Windows.Forms.Label();
			this.buttonStamp = new System.Windows.Forms.Button();
			this.pictureBoxStamp = new System.Windows.Forms.PictureBox();
			this.label16 = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.label18 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonRegister
			// 
			this.buttonRegister.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonRegister.Location = new System.Drawing.Point(371, 538);
			this.buttonRegister.Name = "buttonRegister";
			this.buttonRegister.Size = new System.Drawing.Size(73, 23);
			this.buttonRegister.TabIndex = 0;
			this.buttonRegister.Text = "저장";
			this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
			// 
			// textBoxNuseryName
			// 
			this.textBoxNuseryName.Location = new System.Drawing.Point(84, 29);
			this.textBoxNuseryName.Name = "textBoxNuseryName";
			this.textBoxNuseryName.Size = new System.Drawing.Size(126, 21);
			this.textBoxNuseryName.TabIndex = 1;
			this.textBoxNuseryName.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(9, 33);
			this.label1.Name = "label1";
			this.label1.TabIndex = 3;
			this.label1.Text = "시설 이름";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(9, 59);
			this.label4.Name = "label4";
			this.label4.TabIndex = 8;
			this.label4.Text = "원장님 성함";
			// 
			// textBoxNuseryOwner
			// 
			this.textBoxNuseryOwner.Location = new System.Drawing.Point(84, 55);
			this.textBoxNuseryOwner.Name = "textBoxNuseryOwner";
			this.textBoxNuseryOwner.Size = new System.Drawing.Size(126, 21);
			this.textBoxNuseryOwner.TabIndex = 2;
			this.textBoxNuseryOwner.Text = "";
			// 
			// buttonClose
			// 
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonClose.Location = new System.Drawing.Point(449, 538);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(71, 23);
			this.buttonClose.TabIndex = 10;
			this.buttonClose.Text = "닫기";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(9, 28);
			this.label2.Name = "label2";
			this.label2.TabIndex = 11;
			this.label2.Text = "은행";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.textBoxBzID,
																					this.textBoxBzPw,
																					this.textBoxAddress,
																					this.textBoxBusinessCode,
																					this.label5,
																					this.label6,
																					this.textBoxNuseryOwner,
																					this.textBoxNuseryName,
																					this.label1,
																					this.label4});
			this.groupBox1.Location = new System.Drawing.Point(14, 14);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(510, 88);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "시설정보";
			// 
			// textBoxBzID
			// 
			this.textBoxBzID.Location = new System.Drawing.Point(345, 65);
			this.textBoxBzID.Name = "textBoxBzID";
			this.textBoxBzID.Size = new System.Drawing.Size(76, 21);
			this.textBoxBzID.TabIndex = 14;
			this.textBoxBzID.Text = "";
			this.textBoxBzID.Visible = false;
			// 
			// textBoxBzPw
			// 
			this.textBoxBzPw.Location = new System.Drawing.Point(425, 65);
			this.textBoxBzPw.Name = "textBoxBzPw";
			this.textBoxBzPw.Size = new System.Drawing.Size(76, 21);
			this.textBoxBzPw.TabIndex = 13;
			this.textBoxBzPw.Text = "";
			this.textBoxBzPw.Visible = false;
			// 
			// textBoxAddress
			// 
			this.textBoxAddress.Location = new System.Drawing.Point(304, 55);
			this.textBoxAddress.Name = "textBoxAddress";
			this.textBoxAddress.Size = new System.Drawing.Size(195, 21);
			this.textBoxAddress.TabIndex = 12;
			this.textBoxAddress.Text = "";
			// 
			// textBoxBusinessCode
			// 
			this.textBoxBusinessCode.Location = new System.Drawing.Point(304, 29);
			this.textBoxBusinessCode.Name = "textBoxBusinessCode";
			this.textBoxBusinessCode.Size = new System.Drawing.Size(195, 21);
			this.textBoxBusinessCode.TabIndex = 11;
			this.textBoxBusinessCode.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(227, 33);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(75, 23);
			this.label5.TabIndex = 9;
			this.label5.Text = "사업자번호";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(227, 59);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(75, 23);
			this.label6.TabIndex = 10;
			this.label6.Text = "주         소";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label20,
																					this.textBoxBankIDPass,
																					this.label19,
																					this.label15,
																					this.textBoxBankPassword,
																					this.label14,
																					this.label13,
																					this.textBoxBankID,
																					this.textBoxBankName,
																					this.label12,
																					this.label11,
																					this.label10,
																					this.label9,
																					this.comboBoxBank,
																					this.label8,
																					this.textBoxSN,
																					this.label7,
																					this.textBoxAccountNumber,
																					this.label3,
																					this.label2});
			this.groupBox2.Location = new System.Drawing.Point(14, 279);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(512, 232);
			this.groupBox2.TabIndex = 13;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "계좌정보";
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(287, 175);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(192, 23);
			this.label20.TabIndex = 30;
			this.label20.Text = "(부산은행, 신한은행만 필요)";
			// 
			// textBoxBankIDPass
			// 
			this.textBoxBankIDPass.Location = new System.Drawing.Point(176, 168);
			this.textBoxBankIDPass.Name = "textBoxBankIDPass";
			this.textBoxBankIDPass.PasswordChar = '*';
			this.textBoxBankIDPass.Size = new System.Drawing.Size(104, 21);
			this.textBoxBankIDPass.TabIndex = 29;
			this.textBoxBankIDPass.Text = "";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(9, 173);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(208, 23);
			this.label19.TabIndex = 28;
			this.label19.Text = "인터넷 뱅킹 암호";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(9, 101);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(142, 23);
			this.label15.TabIndex = 27;
			this.label15.Text = "계좌 비밀 번호";
			this.label15.Click += new System.EventHandler(this.label15_Click);
			// 
			// textBoxBankPassword
			// 
			this.textBoxBankPassword.Location = new System.Drawing.Point(176, 96);
			this.textBoxBankPassword.Name = "textBoxBankPassword";
			this.textBoxBankPassword.PasswordChar = '*';
			this.textBoxBankPassword.Size = new System.Drawing.Size(104, 21);
			this.textBoxBankPassword.TabIndex = 8;
			this.textBoxBankPassword.Text = "";
			this.textBoxBankPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxBankPassword_KeyUp);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(288, 151);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(217, 23);
			this.label14.TabIndex = 25;
			this.label14.Text = "(국민은행,부산은행,신한은행만 필요)";
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label13.ForeColor = System.Drawing.Color.RoyalBlue;
			this.label13.Location = new System.Drawing.Point(8, 198);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(472, 26);
			this.label13.TabIndex = 24;
			this.label13.Text = "사용하시는 은행의 [간편 조회] 또는 [빠른 계좌 조회] 가 등록하여 사용하고 있을 경우 " + FormZalveNixMain.is_ezTitle + "에서 자동으로 거래 내역을 가져와서 장부에 바로 등록할 수 있습니다";
			// 
			// textBoxBankID
			// 
			this.textBoxBankID.Location = new System.Drawing.Point(176, 144);
			this.textBoxBankID.Name = "textBoxBankID";
			this.textBoxBankID.Size = new System.Drawing.Size(104, 21);
			this.textBoxBankID.TabIndex = 10;
			this.textBoxBankID.Text = "";
			this.textBoxBankID.TextChanged += new System.EventHandler(this.textBoxBankName_TextChanged);
			this.textBoxBankID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxBankID_KeyUp);
			// 
			// textBoxBankName
			// 
			this.textBoxBankName.Location = new System.Drawing.Point(96, 48);
			this.textBoxBankName.Name = "textBoxBankName";
			this.textBoxBankName.Size = new System.Drawing.Size(184, 21);
			this.textBoxBankName.TabIndex = 6;
			this.textBoxBankName.Text = "";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(288, 119);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(181, 25);
			this.label12.TabIndex = 23;
			this.label12.Text = "(법인 통장은 사업자 10 자리, 새마을금고의 개인은 13 자리)";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(288, 78);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(210, 23);
			this.label11.TabIndex = 22;
			this.label11.Text = "(- 없이 숫자만 입력, 예: 1231002) ";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(288, 58);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(166, 23);
			this.label10.TabIndex = 21;
			this.label10.Text = "(예: 우리 어린이집 통장)";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(9, 53);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(81, 16);
			this.label9.TabIndex = 20;
			this.label9.Text = "통장 이름";
			// 
			// comboBoxBank
			// 
			this.comboBoxBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBank.Items.AddRange(new object[] {
															  "국민은행",
															  "우리은행",
															  "신한은행",
															  "외환은행",
															  "시티은행",
															  "기업은행",
															  "제일은행",
															  "하나은행",
															  "경남은행",
															  "광주은행",
															  "대구은행",
															  "부산은행",
															  "전북은행",
															  "제주은행",
															  "농협",
															  "새마을금고",
															  "수협",
															  "우체국",
															  "산업은행"});
			this.comboBoxBank.Location = new System.Drawing.Point(96, 24);
			this.comboBoxBank.Name = "comboBoxBank";
			this.comboBoxBank.Size = new System.Drawing.Size(184, 20);
			this.comboBoxBank.TabIndex = 5;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(9, 149);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(208, 23);
			this.label8.TabIndex = 17;
			this.label8.Text = "인터넷 뱅킹 ID";
			// 
			// textBoxSN
			// 
			this.textBoxSN.Location = new System.Drawing.Point(176, 120);
			this.textBoxSN.Name = "textBoxSN";
			this.textBoxSN.Size = new System.Drawing.Size(104, 21);
			this.textBoxSN.TabIndex = 9;
			this.textBoxSN.Text = "";
			this.textBoxSN.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxSN_KeyUp);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(9, 125);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(167, 23);
			this.label7.TabIndex = 15;
			this.label7.Text = "주민등록 뒷번호 7 자리 숫자";
			// 
			// textBoxAccountNumber
			// 
			this.textBoxAccountNumber.Location = new System.Drawing.Point(96, 72);
			this.textBoxAccountNumber.Name = "textBoxAccountNumber";
			this.textBoxAccountNumber.Size = new System.Drawing.Size(184, 21);
			this.textBoxAccountNumber.TabIndex = 7;
			this.textBoxAccountNumber.Text = "";
			this.textBoxAccountNumber.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxAccountNumber_KeyUp);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(9, 77);
			this.label3.Name = "label3";
			this.label3.TabIndex = 12;
			this.label3.Text = "계좌 번호";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label17,
																					this.buttonStamp,
																					this.pictureBoxStamp,
																					this.label16});
			this.groupBox4.Location = new System.Drawing.Point(14, 114);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(512, 152);
			this.groupBox4.TabIndex = 16;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "어린이집 도장 등록";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(137, 76);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(360, 18);
			this.label17.TabIndex = 10;
			this.label17.Text = "도장은 등록하지않으셔도 사용하시는데 아무런 문제없습니다.";
			// 
			// buttonStamp
			// 
			this.buttonStamp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonStamp.Location = new System.Drawing.Point(135, 106);
			this.buttonStamp.Name = "buttonStamp";
			this.buttonStamp.Size = new System.Drawing.Size(359, 28);
			this.buttonStamp.TabIndex = 1;
			this.buttonStamp.Text = "도장 이미지 등록하기";
			this.buttonStamp.Click += new System.EventHandler(this.buttonStamp_Click);
			// 
			// pictureBoxStamp
			// 
			this.pictureBoxStamp.BackColor = System.Drawing.Color.White;
			this.pictureBoxStamp.Location = new System.Drawing.Point(20, 31);
			this.pictureBoxStamp.Name = "pictureBoxStamp";
			this.pictureBoxStamp.Size = new System.Drawing.Size(60, 60);
			this.pictureBoxStamp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxStamp.TabIndex = 0;
			this.pictureBoxStamp.TabStop = false;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(137, 37);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(344, 35);
			this.label16.TabIndex = 9;
			this.label16.Text = "네모 또는 동그란 도장 모두 등록가능합니다. 60 x 60 픽셀로 맞춰 이미지를 등록해주십시오.";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "JPEG 파일|*.jpg|Bitmap 파일|*.bmp|GIF 파일|*.gif";
			// 
			// label18
			// 
			this.label18.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label18.ForeColor = System.Drawing.Color.Black;
			this.label18.Location = new System.Drawing.Point(17, 530);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(302, 35);
			this.label18.TabIndex = 28;
			this.label18.Text = "자동 장부 기능을 원하지않으시면 계좌 비밀번호와 주민등록번호 뒷좌리를 입력하지말아주십시오.";
			// 
			// FormNuseryInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(540, 590);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox4,
																		  this.groupBox2,
																		  this.groupBox1,
																		  this.buttonClose,
																		  this.buttonRegister,
																		  this.label18});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormNuseryInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "시설 정보";
			this.Load += new System.EventHandler(this.FormNuseryInfo_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Normalises the bank fields, then builds an UPDATE whose SET list and parameter list
		/// depend on which fields are blank.
		/// </summary>
		private void buttonRegister_Click(object sender, System.EventArgs e)
		{

			// The cleaned values are written back into the boxes, so the user sees what gets
			// stored; e.g. an account "12-34 56" becomes "123456", and a bank ID "ab 1" becomes
			// "AB1".
			this.textBoxBankID.Text = this.textBoxBankID.Text.Replace(" ","");
			this.textBoxBankID.Text = this.textBoxBankID.Text.ToUpper(); 
			this.textBoxSN.Text = this.textBoxSN.Text.Replace(" ","");
			this.textBoxBankPassword.Text = this.textBoxBankPassword.Text.Replace(" ", "");
			this.textBoxAccountNumber.Text = this.textBoxAccountNumber.Text.Replace("-", "");
			this.textBoxAccountNumber.Text = this.textBoxAccountNumber.Text.Replace(" ", "");

			string ls_sql = "";
			// Parameter values are added in exactly the order their "?" markers are appended; any
			// new column must keep the two in step.
			ArrayList values = new ArrayList();

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();
	

			ls_sql = " update ";
			ls_sql += "		zalveNixInformation ";
			ls_sql += "	set ";
			// A blank field is stored as a literal single space and adds no parameter. If the name
			// is blank but the owner is filled, values[0] is the owner.
			if (this.textBoxNuseryName.Text.Trim() == "")
				ls_sql += "		nuseryName = ' ', ";
			else
			{
				ls_sql += "		nuseryName = ?, ";
				values.Add(this.textBoxNuseryName.Text);
			}
				
			if (this.textBoxNuseryOwner.Text.Trim() == "")
				ls_sql += "		nuseryOwner = ' ', ";
			else
			{
				ls_sql += "		nuseryOwner = ?, ";
				values.Add(this.textBoxNuseryOwner.Text);
			}
				
			if (this.textBoxBzID.Text.Trim() == "")
				ls_sql += "		bz_id = ' ', ";
			else
			{
				ls_sql += "		bz_id = ?, ";
				values.Add(this.textBoxBzID.Text);
			}
				
			if (this.textBoxBzPw.Text.Trim() == "")
				ls_sql += "		bz_pw = ' ', ";
			else
			{
				ls_sql += "		bz_pw = ?, ";
				values.Add(this.textBoxBzPw.Text);
			}

			if (this.textBoxBankName.Text.Trim() == "")
				ls_sql += "		bankName = ' ', ";
			else
			{
				ls_sql += "		bankName = ?, ";
				values.Add(this.textBoxBankName.Text);
			}

			// The index is written as text and read back with Convert.ToInt32 in the constructor;
			// no selection is stored as ' ', which loads back as -1.
			if (this.comboBoxBank.SelectedIndex >-1)
				ls_sql += "		bankType = '" + this.comboBoxBank.SelectedIndex.ToString() + "', ";
			else
				ls_sql += "		bankType = ' ', ";
				
			if (this.textBoxSN.Text.Trim() == "")
				ls_sql += "		sn = ' ', ";
			else
			{
				ls_sql += "		sn = ?, ";
				values.Add(this.textBoxSN.Text);
			}
				
			if (this.textBoxBankID.Text.Trim() == "")
				ls_sql += "		bankid = ' ', ";
			else
			{
				ls_sql += "		bankid = ?, ";
				values.Add(this.textBoxBankID.Text);
			}
				
			if (this.textBoxBankPassword.Text.Trim() == "")
				ls_sql += "		bankPassword = ' ', ";
			else
			{
				ls_sql += "		bankPassword = ?, ";
				values.Add(this.textBoxBankPassword.Text);
			}

			if (this.textBoxAddress.Text.Trim() == "")
				ls_sql += "		c_address = ' ', ";
			else
			{
				ls_sql += "		c_address = ?, ";
				values.Add(this.textBoxAddress.Text);
			}

			if (this.textBoxBusinessCode.Text.Trim() == "")
				ls_sql += "		businessCode = ' ', ";
			else
			{
				ls_sql += "		businessCode = ?, ";
				values.Add(this.textBoxBusinessCode.Text);
			}
				
			if (this.textBoxAccountNumber.Text.Trim() == "")
				ls_sql += "		accountNumber = ' ', ";
			else
			{
				ls_sql += "		accountNumber = ?, ";
				values.Add(this.textBoxAccountNumber.Text);
			}

			// This is the last SET item, so it has no trailing comma; a new column must go before
			// it with a comma.
			if (this.textBoxBankIDPass.Text.Trim() == "")
				ls_sql += "		bankidpass = ' '  ";
			else
			{
				ls_sql += "		bankidpass = ?  ";
				values.Add(this.textBoxBankIDPass.Text);
			}

			ls_sql += "	where ";
			ls_sql += "		noteid = ?";
			// The noteid key is appended last, matching the final "?" in the WHERE clause.
			values.Add("" + FormZalveNixMain.is_password);
			
			// On any failure the error text is shown, the connection is closed, and the success
			// message is skipped.
			try {
				this.oleDbCommand1 = new OleDbCommand(ls_sql , oleDbConnection1);
				foreach (object value in values)
					this.oleDbCommand1.Parameters.AddWithValue("?", value);
				this.oleDbCommand1.ExecuteNonQuery();
				this.oleDbCommand1.Dispose();
			}
			catch (System.Exception e1) {
				System.Windows.Forms.MessageBox.Show(e1.Message);
				oleDbConnection1.Close();
				return;
			}

			oleDbConnection1.Close();		

			MessageBox.Show("저장하였습니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Returns the trimmed name, so a stored single-space placeholder comes back as an empty
		/// string.
		/// </summary>
		public string getName()
		{
			return this.textBoxNuseryName.Text.Trim();
		}

		/// <summary>
		/// This and the following empty handlers are wired up in InitializeComponent; deleting one
		/// also means removing its subscription there.
		/// </summary>
		private void textBoxBankName_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void label15_Click(object sender, System.EventArgs e)
		{
		
		}

		private void textBoxAccountNumber_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void textBoxBankPassword_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void textBoxSN_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void textBoxBankID_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void FormNuseryInfo_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Updates only stamp1 and commits it at once, independently of the save button's UPDATE.
		/// </summary>
		private void buttonStamp_Click(object sender, System.EventArgs e)
		{
			string ls_path = Application.StartupPath;

			string ls_attach = "";

			// Cancelling the dialog leaves both the picture and the database unchanged.
			if(openFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			ls_attach = openFileDialog1.FileName.ToString();

			// Loading the image first checks that the file is readable before anything is written;
			// an unreadable file shows a message and skips the update.
			try {
				this.pictureBoxStamp.Image = Image.FromFile(ls_attach);
			}
			catch (Exception ) {
				MessageBox.Show("올바른 이미지 파일이 아닙니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation);
				return;
			}

			string ls_sql = "";

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();
	

			ls_sql = " update ";
			ls_sql += "		zalveNixInformation ";
			ls_sql += "	set ";
			// Only the path is saved, so the constructor can show the stamp later only while the
			// file still exists at that location.
			ls_sql += "		stamp1 = ?";

			ls_sql += "	where ";
			ls_sql += "		noteid = ?";
			

			this.oleDbCommand1 = new OleDbCommand(ls_sql , oleDbConnection1);
			// Parameters are added in marker order: the path for stamp1, then the key for noteid.
			this.oleDbCommand1.Parameters.AddWithValue("?", ls_attach);
			this.oleDbCommand1.Parameters.AddWithValue("?", "" + FormZalveNixMain.is_password);

			this.oleDbCommand1.ExecuteNonQuery();

			this.oleDbCommand1.Dispose();
			oleDbConnection1.Close();			
		}
	}
}
