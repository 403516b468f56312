/*
 * Runs a borderless salary-entry window. The user picks an employee in a one-row DataWindow, and
 * the form fills in that person's pay, four social-insurance deductions, income tax and local
 * income tax, then saves the result to the pay ledger. Optionally it also writes matching expense
 * rows to the cash ledger. Load runs loadPayTitle first, because that can swap the DataWindow
 * object, then reads the stored settings and fills the employee list with readEno before creating
 * row 1. ItemChanged loads the chosen employee into the ii_ fields that calculPay reads.
 * buttonSave_Click writes the rows, and Closing stores the option checkboxes. Every query reuses
 * oleDbCommand1, filters on noteid bound to FormZalveNixMain.is_password, and opens
 * oleDbConnection1 only when it is closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
namespace zalveNix
{
	/// <summary>
	/// FormPayInput에 대한 요약 설명입니다.
	/// </summary>
	public partial class FormPayInput : System.Windows.Forms.Form
	{
		/// <summary>
		/// One-row editor: every read and write targets row 1. The "ename" column holds the
		/// employee number chosen from a drop-down child list that readEno fills.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Main database connection built from FormZalveNixMain.is_cs. Methods open it when it is
		/// closed and close it again when they finish.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Reassigned to a new command for each query and disposed after it. No two queries use it
		/// at the same time.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		/// <summary>
		/// Connection to the tax-table Access file in the startup folder. calculPay replaces its
		/// connection string with a year-dependent file before opening it.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection2;

		// 4대 보험 계산시 사용
		private bool ib_saveChk = false;					// 저장되었는지를 판단
		private bool ib_medicalAid = false;			// 요양보험은 구버전 여부
		/// <summary>
		/// Dependant count from the selected employee's emfamily column. calculPay uses it to
		/// choose the tax-table column.
		/// </summary>
		private int ii_emFamily = 0;						// 부양가족
		/// <summary>
		/// Child count from emchild. calculPay adds it to ii_emFamily under year-dependent rules to
		/// form the tax-table column name.
		/// </summary>
		private int ii_emChild = 0;						// 보호아동
		/// <summary>
		/// Age in whole years worked out in dw_list_ItemChanged. It stays 0 when the stored birth
		/// string is not eight characters long, and 0 passes every age check in calculPay, so all
		/// age-limited deductions are then applied.
		/// </summary>
		private int ii_age = 0;								// 나이
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		private System.Windows.Forms.CheckBox checkBoxAutoPay;
		private System.Windows.Forms.CheckBox checkBoxAutoPay2;
		private System.Data.OleDb.OleDbConnection oleDbConnection3;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// True while FormPayInput_Load is running. checkBoxWithCashManager_CheckedChanged then
		/// only enables or disables groupBox1 and does not write the setting back while Load is
		/// still reading it from the database.
		/// </summary>
		private bool ib_retreive = false;						// 조회중여부
		/// <summary>
		/// When true, dateTimePicker1_ValueChanged returns at once and no recalculation happens for
		/// a date change.
		/// </summary>
		private bool ib_dateChk = false;						// 지급일자 변경시
		/// <summary>
		/// Set from the employee's representperson column ("Y" means true). When true, calculPay
		/// sets the employment deduction and both c_minus3 and c_minus4 to zero.
		/// </summary>
		private bool ib_representPerson = false;
		private System.Windows.Forms.Label labelClose;
		/// <summary>
		/// Offset of the cursor from the form's top-left corner, captured on mouse down.
		/// FormPayInput_MouseMove subtracts it so the borderless window moves with the cursor
		/// without jumping.
		/// </summary>
		private System.Drawing.Point ipt_mousePoint;
		private System.Windows.Forms.CheckBox checkBoxJikchaek;
		private System.Windows.Forms.CheckBox checkBoxJesudang;
		private System.Windows.Forms.CheckBox checkBoxRetireMoney;
		private System.Windows.Forms.CheckBox checkBoxWithCashManager;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Six flag characters. Position N-1 is '1' when column plusN counts toward the "jesudang"
		/// total. loadPayTitle replaces it from the database and dw_list_EditChanged indexes it, so
		/// it must hold at least six characters.
		/// </summary>
		private string is_jesudangList = "100000";
		private System.Windows.Forms.CheckBox checkBoxOutEmployee;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.CheckBox checkBoxBaseToPay;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Points the data sources at the application's startup folder at run time. This replaces
		/// the design-time library path that InitializeComponent sets.
		/// </summary>
		public FormPayInput()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string is_path;
			is_path = System.Windows.Forms.Application.StartupPath;
			// Main data store connection, shared from the main form.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			// Default tax-table file, taxTable.mdb, in the startup folder. calculPay sets this
			// connection string again for each calculation according to the pay year.
			oleDbConnection2.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=\"" + is_path + "\\taxTable.mdb\";Mode=Share Deny None;Jet OLEDB:Engine Type=5;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;User ID=Admin;Jet OLEDB:DataBase Password=YOUR_DB_PASSWORD; Jet OLEDB:Global Bulk Transactions=1";

			// LibraryList must be set before DataWindowObject so that the object is looked up in
			// the library beside the executable. loadPayTitle may later switch to dw_pay_input2.
			dw_list.LibraryList = is_path + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_pay_input";                        
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer-created components only on an explicit Dispose, then hands the
			// rest to the base form.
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
		/// 디자이너 지원에 필요한 메소드입니다.
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPayInput));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonSave = new System.Windows.Forms.Button();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxRetireMoney = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.checkBoxJikchaek = new System.Windows.Forms.CheckBox();
			this.checkBoxJesudang = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.label5 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.checkBoxAutoPay = new System.Windows.Forms.CheckBox();
			this.checkBoxAutoPay2 = new System.Windows.Forms.CheckBox();
			this.oleDbConnection3 = new System.Data.OleDb.OleDbConnection();
			this.label6 = new System.Windows.Forms.Label();
			this.labelClose = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxWithCashManager = new System.Windows.Forms.CheckBox();
			this.checkBoxOutEmployee = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.checkBoxBaseToPay = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_pay_input";
			this.dw_list.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(10, 333);
			this.dw_list.Name = "dw_list";
			this.dw_list.Size = new System.Drawing.Size(666, 305);
			this.dw_list.TabIndex = 12;
			this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.BackColor = System.Drawing.Color.Moccasin;
			this.buttonSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSave.ForeColor = System.Drawing.Color.Black;
			this.buttonSave.Location = new System.Drawing.Point(571, 21);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(78, 27);
			this.buttonSave.TabIndex = 13;
			this.buttonSave.Text = "급여 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(71, 21);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(130, 22);
			this.radioButton1.TabIndex = 15;
			this.radioButton1.Text = "[지급 합계금] 으로";
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(200, 19);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(143, 25);
			this.radioButton2.TabIndex = 16;
			this.radioButton2.Text = "[차감후 지급액] 으로";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.checkBoxRetireMoney);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.radioButton3);
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.checkBoxJikchaek);
			this.groupBox1.Controls.Add(this.checkBoxJesudang);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(12, 44);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(663, 123);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " 현금 출납부 등록 방식 설정";
			// 
			// checkBoxRetireMoney
			// 
			this.checkBoxRetireMoney.Checked = true;
			this.checkBoxRetireMoney.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxRetireMoney.Location = new System.Drawing.Point(123, 89);
			this.checkBoxRetireMoney.Name = "checkBoxRetireMoney";
			this.checkBoxRetireMoney.Size = new System.Drawing.Size(530, 20);
			this.checkBoxRetireMoney.TabIndex = 22;
			this.checkBoxRetireMoney.Text = "퇴직적립금 금액이 있을 경우 [퇴직적립금] 계정으로 현금출납부에 등록";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(11, 92);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(123, 16);
			this.label3.TabIndex = 23;
			this.label3.Text = "퇴직금 자동 등록 :";
			// 
			// radioButton3
			// 
			this.radioButton3.Checked = true;
			this.radioButton3.Location = new System.Drawing.Point(343, 19);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(329, 25);
			this.radioButton3.TabIndex = 21;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = "차감후 지급액에서 [별도 등록 계정] 을 차감하여 등록";
			this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
			// 
			// checkBoxJikchaek
			// 
			this.checkBoxJikchaek.Checked = true;
			this.checkBoxJikchaek.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxJikchaek.Location = new System.Drawing.Point(110, 68);
			this.checkBoxJikchaek.Name = "checkBoxJikchaek";
			this.checkBoxJikchaek.Size = new System.Drawing.Size(414, 20);
			this.checkBoxJikchaek.TabIndex = 20;
			this.checkBoxJikchaek.Text = "직책급 금액은 [직책급] 계정으로 현금출납부에 등록";
			this.checkBoxJikchaek.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// checkBoxJesudang
			// 
			this.checkBoxJesudang.Checked = true;
			this.checkBoxJesudang.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxJesudang.Location = new System.Drawing.Point(110, 47);
			this.checkBoxJesudang.Name = "checkBoxJesudang";
			this.checkBoxJesudang.Size = new System.Drawing.Size(414, 20);
			this.checkBoxJesudang.TabIndex = 19;
			this.checkBoxJesudang.Text = "제수당 금액은 [제수당] 계정으로 현금출납부에 등록";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(11, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(123, 16);
			this.label2.TabIndex = 18;
			this.label2.Text = "별도 등록 계정 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(11, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(143, 16);
			this.label1.TabIndex = 17;
			this.label1.Text = "기본급  :";
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Location = new System.Drawing.Point(13, 31);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(87, 14);
			this.label5.TabIndex = 22;
			this.label5.Text = "급여 지급일 :";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point(97, 27);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(117, 21);
			this.dateTimePicker1.TabIndex = 24;
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
			// 
			// checkBoxAutoPay
			// 
			this.checkBoxAutoPay.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxAutoPay.Location = new System.Drawing.Point(15, 26);
			this.checkBoxAutoPay.Name = "checkBoxAutoPay";
			this.checkBoxAutoPay.Size = new System.Drawing.Size(203, 24);
			this.checkBoxAutoPay.TabIndex = 21;
			this.checkBoxAutoPay.Text = "기본급으로 4 대 보험 자동 계산";
			this.checkBoxAutoPay.CheckedChanged += new System.EventHandler(this.checkBoxAutoPay_CheckedChanged);
			// 
			// checkBoxAutoPay2
			// 
			this.checkBoxAutoPay2.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxAutoPay2.Checked = true;
			this.checkBoxAutoPay2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAutoPay2.Location = new System.Drawing.Point(218, 25);
			this.checkBoxAutoPay2.Name = "checkBoxAutoPay2";
			this.checkBoxAutoPay2.Size = new System.Drawing.Size(201, 24);
			this.checkBoxAutoPay2.TabIndex = 25;
			this.checkBoxAutoPay2.Text = "지급합계로 4 대 보험 자동 계산";
			this.checkBoxAutoPay2.CheckedChanged += new System.EventHandler(this.checkBoxAutoPay2_CheckedChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(30, 10);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(59, 14);
			this.label6.TabIndex = 26;
			this.label6.Text = "급여 작성";
			this.label6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPayInput_MouseMove);
			this.label6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPayInput_MouseDown);
			// 
			// labelClose
			// 
			this.labelClose.BackColor = System.Drawing.Color.Transparent;
			this.labelClose.Location = new System.Drawing.Point(661, 11);
			this.labelClose.Name = "labelClose";
			this.labelClose.Size = new System.Drawing.Size(15, 15);
			this.labelClose.TabIndex = 27;
			this.labelClose.Click += new System.EventHandler(this.labelClose_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.checkBoxAutoPay2);
			this.groupBox2.Controls.Add(this.checkBoxAutoPay);
			this.groupBox2.Location = new System.Drawing.Point(12, 179);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(663, 64);
			this.groupBox2.TabIndex = 28;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " 4 대 보험 계산 설정";
			// 
			// checkBoxWithCashManager
			// 
			this.checkBoxWithCashManager.BackColor = System.Drawing.Color.White;
			this.checkBoxWithCashManager.Checked = true;
			this.checkBoxWithCashManager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxWithCashManager.Location = new System.Drawing.Point(181, 39);
			this.checkBoxWithCashManager.Name = "checkBoxWithCashManager";
			this.checkBoxWithCashManager.Size = new System.Drawing.Size(175, 24);
			this.checkBoxWithCashManager.TabIndex = 23;
			this.checkBoxWithCashManager.Text = "현금 출납부에도 함께 등록";
			this.checkBoxWithCashManager.CheckedChanged += new System.EventHandler(this.checkBoxWithCashManager_CheckedChanged);
			// 
			// checkBoxOutEmployee
			// 
			this.checkBoxOutEmployee.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxOutEmployee.Location = new System.Drawing.Point(221, 26);
			this.checkBoxOutEmployee.Name = "checkBoxOutEmployee";
			this.checkBoxOutEmployee.TabIndex = 29;
			this.checkBoxOutEmployee.Text = "퇴사자도 출력";
			this.checkBoxOutEmployee.CheckedChanged += new System.EventHandler(this.checkBoxOutEmployee_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.Transparent;
			this.groupBox3.Controls.Add(this.dateTimePicker1);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.checkBoxOutEmployee);
			this.groupBox3.Controls.Add(this.buttonSave);
			this.groupBox3.Location = new System.Drawing.Point(12, 257);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(663, 64);
			this.groupBox3.TabIndex = 29;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " 4 대 보험 계산 설정";
			// 
			// groupBox4
			// 
			this.groupBox4.BackColor = System.Drawing.Color.Transparent;
			this.groupBox4.Controls.Add(this.checkBoxBaseToPay);
			this.groupBox4.Location = new System.Drawing.Point(371, 253);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(206, 64);
			this.groupBox4.TabIndex = 30;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = " 실수령액 계산";
			this.groupBox4.Visible = false;
			// 
			// checkBoxBaseToPay
			// 
			this.checkBoxBaseToPay.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxBaseToPay.Location = new System.Drawing.Point(15, 25);
			this.checkBoxBaseToPay.Name = "checkBoxBaseToPay";
			this.checkBoxBaseToPay.Size = new System.Drawing.Size(177, 24);
			this.checkBoxBaseToPay.TabIndex = 21;
			this.checkBoxBaseToPay.Text = "지급 합계를 실수령액으로";
			this.checkBoxBaseToPay.CheckedChanged += new System.EventHandler(this.checkBoxBaseToPay_CheckedChanged);
			// 
			// FormPayInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(685, 650);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.checkBoxWithCashManager);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.labelClose);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.groupBox3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormPayInput";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "급여 지출 입력";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPayInput_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormPayInput_Closing);
			this.Load += new System.EventHandler(this.FormPayInput_Load);
			this.Activated += new System.EventHandler(this.FormPayInput_Activated);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPayInput_MouseMove);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Order matters. loadPayTitle can change DataWindowObject, which would discard any rows,
		/// so it runs before the settings are read and before Reset and InsertRow create the
		/// working row.
		/// </summary>
		private void FormPayInput_Load(object sender, System.EventArgs e)
		{
			loadPayTitle();

			// Raised while the controls below are set from stored values, so their change handlers
			// do not write those same values back.
			ib_retreive = true;

			string is_sql;	
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) 
				oleDbConnection1.Open();

			// 옛날 요양보험 저장 여부를 판단
			is_sql = " select ";
			is_sql += "		OldMedicalAidlInsurance ";	
			is_sql += "	from ";
			is_sql += "		zalveNixInformation ";			
			is_sql += " where ";
			is_sql += "		noteid = ?";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(is_sql, oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			// ExecuteScalar yields null when no row matches. Convert.ToString turns that into an
			// empty string, so the flag stays false.
			if(Convert.ToString(oleDbCommand1.ExecuteScalar()) == "Y") ib_medicalAid = true; else ib_medicalAid = false;

			oleDbCommand1.Dispose();



			is_sql = " select ";
			// Columns 0–2 are 1/0 flags for the three separate-entry checkboxes. Column 3 is the
			// mode (1, 2 or 3) that chooses a radio button. Columns 4 and 5 are "Y"/"N" strings.
			is_sql += "		payInputDetailCode1, payInputDetailCode2, payInputDetailCode3, payInputBase, baseToPay, autoCashNoteWithPay ";
			is_sql += "	from ";
			is_sql += "		zalveNixInformation ";			
			is_sql += " where ";
			is_sql += "		noteid = ?";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(is_sql, oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();
			// When several rows match, the last one decides. When none match, the designer
			// defaults stay: radioButton3 and the separate-entry boxes checked.
			while(reader.Read())
			{
				// 제수당체크
				if(reader.GetInt32(0) == 1) checkBoxJesudang.Checked = true; else checkBoxJesudang.Checked = false;
				// 직책급체크
				if(reader.GetInt32(1) == 1) checkBoxJikchaek.Checked = true; else checkBoxJikchaek.Checked = false;
				// 퇴직금 체크
				if(reader.GetInt32(2) == 1) checkBoxRetireMoney.Checked = true; else checkBoxRetireMoney.Checked = false;

				// 라디오버튼
				if(reader.GetInt32(3) == 1) radioButton1.Checked = true;
				else if(reader.GetInt32(3) == 2) radioButton2.Checked = true;
				else if(reader.GetInt32(3) == 3) radioButton3.Checked = true;

				// Only ever sets the box to checked. Any other value leaves it as it was, which is
				// unchecked by default.
				if(reader.GetString(4) == "Y") checkBoxBaseToPay.Checked = true;

				// 현금 출납부등록 체크
				if(reader.GetString(5) == "Y")	checkBoxWithCashManager.Checked = true;
				else checkBoxWithCashManager.Checked = false;
			}
			reader.Close();
			this.oleDbCommand1.Dispose();
			oleDbConnection1.Close();


			// 3번이라되면 계정도 활성화
			if(radioButton3.Checked)
			{
				// The jesudang and jikchaek boxes are usable only in mode 3. buttonSave_Click
				// writes their separate cash-ledger entries only when the box is enabled, and only
				// mode 3 subtracts those amounts from the main entry.
				checkBoxJesudang.Enabled	= true;
				checkBoxJikchaek.Enabled	= true;									
			}
			else
			{
				checkBoxJesudang.Enabled	= false;
				checkBoxJikchaek.Enabled	= false;
			}

			
			// 콤보박스에 종사자명 넣기
			readEno();

			// 테이블 디폴트로 로우 하나 넣기..
			dw_list.Reset();
			// After Reset this creates the single row 1 that every other method reads and writes.
			dw_list.InsertRow(1);
			// Copies the checkbox state into the new row's baseToPay column. The handler is called
			// directly because the row did not exist when the checkbox was first set.
			checkBoxBaseToPay_CheckedChanged(this, EventArgs.Empty);

			ib_retreive = false;
		}

		/// <summary>
		/// Fills the "ename" drop-down with eNo/eName pairs from the postfixed employee table. The
		/// list is sorted by eOrder, then emgb, then eName, and it is limited to emstatus '1'
		/// unless checkBoxOutEmployee is checked.
		/// </summary>
		private void readEno()
		{
			// 종사자번호를 읽어서 자동계산을 읽어온다.
			Sybase.DataWindow.DataWindowChild idw;
			// The drop-down child that belongs to the ename column. The list is filled here; the
			// value the user picks lands in row 1 of dw_list.
			idw = dw_list.GetChild("ename");

			string is_sql;
			// Records whether this method was the one that opened the connection.
			bool ib_con = false;

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) 
			{
				ib_con = true;
				oleDbConnection1.Open();
			}

			try
			{
				is_sql = " select ";
				is_sql += "		eNo, eName ";
				is_sql += "	from ";
				is_sql += "		employTable" + FormZalveNixMain.is_postfix + " ";
				is_sql += " where noteid = ?";

				// Without the checkbox, only rows with emstatus '1' are listed. Toggling the
				// checkbox calls readEno again through checkBoxOutEmployee_CheckedChanged.
				if(! checkBoxOutEmployee.Checked)
				{
					is_sql += "		and emstatus = '1' ";
				}
				is_sql += "		order by ";
				is_sql += "			eOrder asc, emgb asc, eName asc ";

                
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(is_sql, oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				System.Data.OleDb.OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();

				// The child list is cleared only after the query succeeds. If ExecuteReader
				// throws, the old list stays in place.
				idw.Reset();
				int li_rt;
				while(reader.Read())
				{
					// InsertRow(0) appends, so the child rows keep the SQL sort order.
					li_rt = idw.InsertRow(0);
					idw.SetItemDouble(li_rt, "eno",			reader.GetInt32(0));
					idw.SetItemString(li_rt,"eName",		reader.GetString(1));
				}
				// Sets the current row only when the list is not empty; SetRow(1) on an empty
				// child would refer to no row.
				if(idw.RowCount > 0) idw.SetRow(1);
				reader.Close();
				this.oleDbCommand1.Dispose();
            
			}
			catch(Exception e)
			{
                // Any query error is caught here. The child list keeps whatever was loaded before
                // the failure.
                string ls_error = e.Message;
			}
			finally
			{
				if(! ib_con) oleDbConnection1.Close();
			}

			// Commits any pending edit and redraws, so the refreshed drop-down shows at once.
			dw_list.AcceptText();
			dw_list.Refresh();

		}

		/// <summary>
		/// Handles three cases. Picking an employee loads that person's data and recalculates.
		/// Editing base or plus1 recomputes the retirement reserve. Editing base or plus1 through
		/// plus4 recalculates the deductions.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{

			// A new employee clears plus1–6 and minus1–7 first, so amounts typed or calculated for
			// the previous employee are not carried into this one.
			if(e.ColumnName == "ename")
			{                     
				dw_list.SetItemDouble(1, "plus1", 0);  
				dw_list.SetItemDouble(1, "plus2", 0);  
				dw_list.SetItemDouble(1, "plus3", 0);  
				dw_list.SetItemDouble(1, "plus4", 0);  
				dw_list.SetItemDouble(1, "plus5", 0);  
				dw_list.SetItemDouble(1, "plus6", 0);
				dw_list.SetItemDouble(1, "minus1", 0);  
				dw_list.SetItemDouble(1, "minus2", 0);  
				dw_list.SetItemDouble(1, "minus3", 0);  
				dw_list.SetItemDouble(1, "minus4", 0);  
				dw_list.SetItemDouble(1, "minus5", 0);  
				dw_list.SetItemDouble(1, "minus6", 0);  
				dw_list.SetItemDouble(1, "minus7", 0);
				dw_list.AcceptText();

				// Reset before the query, so an employee without a matching row is treated as not
				// a representative.
				ib_representPerson = false;
				// 종사자 번호를 넣으면 가져오기..
				string is_sql;
				if(oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
				is_sql = " select ";
				is_sql += "		emsalary, emgb, eclass, emfamily, emchild, embirth, representperson ";
				is_sql += "	from ";
				is_sql += "		employTable" + FormZalveNixMain.is_postfix + " ";
				is_sql += "	where ";
				// The ename column stores the employee number, which is used here as the eno key.
				is_sql += "		eno = " + (dw_list.GetItemDouble(1, "ename")).ToString() + "";

				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(is_sql, oleDbConnection1);
				System.Data.OleDb.OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();
				while(reader.Read())
				{
					// Reader columns follow the SELECT list: 0 emsalary goes to base, 1 emgb, 2
					// eclass, 3 emfamily, 4 emchild, 5 embirth, 6 representperson.
					dw_list.SetItemString(1, "emgb", 		reader.GetString(1));
					dw_list.SetItemDouble(1, "emclass", 	reader.GetInt32(2));
					dw_list.SetItemDouble(1, "base", 		reader.GetInt32(0));
					ii_emFamily								= reader.GetInt32(3);
					ii_emChild 								= reader.GetInt32(4);

					// Warns when the stored salary is zero. The calculation still runs afterwards,
					// so every rate-based amount comes out as zero.
					if(dw_list.GetItemDouble(1, "base") == 0)
					{
						MessageBox.Show("선택하신 종사자의 정보에 월급이 저장되어있지않습니다.\r\n\r\n" + 
							"[종사자 관리] 메뉴에서 해당 종사자의 월급을 저장하시면 급여가 자동 계산됩니다.", FormZalveNixMain.is_ezTitle, 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					// 대표자
					if(reader.GetString(6) == "Y") ib_representPerson = true; else ib_representPerson = false;

					// 나이 구하기
					string ls_bitrh = reader.GetString(5);
					// Expects an eight-digit birth string: year in positions 0–3, month in 4–5,
					// day in 6–7. Any other length gives ii_age 0.
					if(ls_bitrh.Length != 8) 
					{
						ii_age = 0;						
					}
					else
					{
						int li_birthyear = 0;
						try
						{
							// When a part is not numeric, today's value stands in for it. A bad
							// year then gives an age of 0, and a bad month or day never lowers the
							// age.
							li_birthyear	= Convert.ToInt32(ls_bitrh.Substring(0, 4));
						}
						catch(Exception)
						{
							li_birthyear = DateTime.Now.Year;
						}

						int li_birthmonth = 0;
						try
						{
							li_birthmonth	= Convert.ToInt32(ls_bitrh.Substring(4, 2));
						}
						catch(Exception)
						{
							li_birthmonth = DateTime.Now.Month;
						}

						int li_birthday = 0;
						try
						{
							li_birthday	= Convert.ToInt32(ls_bitrh.Substring(6, 2));
						}
						catch(Exception)
						{
							li_birthday = DateTime.Now.Day;
						}

						// Starts from the difference in calendar years and lowers it by one when
						// the birth month is later than this month, or is this month with a
						// later day. calculPay drops pension from 60 and the other age-limited
						// items from 63.
						ii_age = DateTime.Now.Year - li_birthyear;

						if(li_birthmonth > DateTime.Now.Month) ii_age--;
						else if(li_birthmonth == DateTime.Now.Month)
						{
							if(li_birthday > DateTime.Now.Day) ii_age--;
						}
					}
				}
				// Closed before calculPay, which opens both connections itself and closes them
				// when it ends.
				oleDbConnection1.Close();

				// 종사자 선택시 계산부를 바로 실행
				calculPay();
			}

			// Retirement reserve is (base + plus1) / 12, rounded by Convert.ToInt32. For example,
			// base 2,400,000 and plus1 600,000 give 250,000.
			if(e.ColumnName == "base" || e.ColumnName == "plus1") 
			{
				dw_list.AcceptText();
				// 기본급 + 정기상여금 = 퇴직적립금
				double li_retireMoney1 = (dw_list.GetItemDouble(1, "base") + dw_list.GetItemDouble(1, "plus1")) / 12;

				dw_list.SetItemDouble(1, "retire", Convert.ToInt32(li_retireMoney1));
			}

			// Only these columns trigger a recalculation; edits to plus5 or plus6 do not. When
			// auto calculation is on, calculPay writes retire again as base1 / 12, replacing the
			// value set just above.
			if(e.ColumnName == "base" || 
				e.ColumnName == "plus1" || 
				e.ColumnName == "plus2" || 
				e.ColumnName == "plus3" || 
				e.ColumnName == "plus4") 
			{
				dw_list.AcceptText();
				calculPay();
			}
		}

		/// <summary>
		/// Recalculates the deduction columns of row 1 from one base amount. That base is the base
		/// column, or the DataWindow's compute_base total when checkBoxAutoPay2 is checked. Income
		/// tax comes from a lookup in the tax-table file; the other deductions are fixed
		/// percentages. Any exception stops the remaining steps, but the columns already written
		/// keep their values.
		/// </summary>
		private void calculPay()
		{

			// With both auto-calculation boxes cleared, calculPay changes nothing. The two
			// handlers below keep at most one of them checked.
			if(! checkBoxAutoPay.Checked && ! checkBoxAutoPay2.Checked) return;

			if(dw_list.IsItemNull(1, "ename"))
			{
				MessageBox.Show("종사자를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			double base1 = dw_list.GetItemDouble(1, "base");
			if(checkBoxAutoPay2.Checked)
			{
				// 지급금액 기준으로 계산
				base1 = Convert.ToDouble(dw_list.Describe("evaluate('compute_base',1)"));
			}
			string sql				= "";
			string is_path = System.Windows.Forms.Application.StartupPath;
			// Pay years after 2010 use taxTable.mdb and earlier years use taxTable2010.mdb.
			// Replacing the connection string needs a closed connection, and this method closes
			// oleDbConnection2 on every exit path.
			if(dateTimePicker1.Value.Year > 2010) 
				oleDbConnection2.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=\"" + is_path + "\\taxTable.mdb\";Mode=Share Deny None;Jet OLEDB:Engine Type=5;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;User ID=Admin;Jet OLEDB:DataBase Password=YOUR_DB_PASSWORD; Jet OLEDB:Global Bulk Transactions=1";
			else
				oleDbConnection2.ConnectionString = "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=\"" + is_path + "\\taxTable2010.mdb\";Mode=Share Deny None;Jet OLEDB:Engine Type=5;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;User ID=Admin;Jet OLEDB:DataBase Password=YOUR_DB_PASSWORD; Jet OLEDB:Global Bulk Transactions=1";
		
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)	oleDbConnection1.Open();
			if(oleDbConnection2.State == System.Data.ConnectionState.Closed) oleDbConnection2.Open();

			// Commits the cell being edited so that the GetItemDouble calls below see the typed
			// value.
			dw_list.AcceptText();
			double base2;
			double ln_1, ln_2;		// 국민연금, 건강보험
			string ls_str;
			double ln_31;
			int li_inc;
			int li_val;
			int li_result;

			try
			{
				// 퇴직적립금 계산  퇴직금 자동을 위한 )
				base2 = base1 / 12;
				// Example: base1 2,000,000 gives 166,666.67, which Convert.ToInt32 rounds to
				// 166,667.
				dw_list.SetItemDouble(1, "retire", Convert.ToInt32(base2));

				// 국민연금 (기본급의 4.5% : (9%의 절반) 10 원 미만 절사 : 60세 이상이면 계산 하지 않음)
				ln_1 = (base1 * 9 / 100) / 2;
				if(ii_age < 60) 
					ln_1 = Math.Floor(ln_1 / 10) * 10;				// 변경
				else ln_1 = 0;
				dw_list.SetItemDouble(1, "minus1", ln_1);
				// The c_minus1 column gets the same pension amount as minus1; c_minus2 below
				// likewise gets the health amount.
				dw_list.SetItemDouble(1, "c_minus1", ln_1);

				// 건강보험 (연도별 요율의 절반 : 10 원 미만 절사)
				ln_2 = 0;
				// Half of the yearly rate: 5.8% after 2011, 5.64% in 2011, and 5.33% up to 2010.
				// For example, 2,000,000 in a year after 2011 gives 58,000.
				if(dateTimePicker1.Value.Year > 2011)
				{			
					ln_2 = (base1 * 5.8 / 2 / 100);				// 11'
				}
				else if(dateTimePicker1.Value.Year > 2010)
				{			
					ln_2 = (base1 * 5.64 / 2 / 100);			// 10'
				}
				else
				{			
					ln_2 = (base1 * 5.33 / 2 / 100);			// 09'
				}

				ln_2 = Math.Floor(ln_2 / 10) * 10;				// 변경
				dw_list.SetItemDouble(1, "minus2", ln_2);
				dw_list.SetItemDouble(1, "c_minus2", ln_2);

				// 장기요양보험 (건강보험료의 6.55%) 10 원 미만 절사
				ln_1 = Convert.ToDouble(ln_2);
				ln_31 = ln_1 * 6.55 / 100;
				ln_31 = ln_31 / 10;
				ln_1 = Math.Floor(ln_31);		// 10원미만 절사
				ln_1 *= 10;
				ln_1 = Math.Floor(ln_1 / 10) * 10;				// 변경
				dw_list.SetItemDouble(1, "minus6", ln_1);
				
			
				// 고용보험 (기본급의 0.55%)
				if(ii_age < 63 && ! ib_representPerson) ln_1 = Convert.ToInt32(base1 * 55 / 10000);
				else ln_1 = 0;
				dw_list.SetItemDouble(1, "minus3", ln_1);

				// 산재재보험 (기본급의 0.8%)
				if(ii_age < 63 && ! ib_representPerson) ln_1 = Convert.ToInt32(base1 * 80 / 10000);
				else ln_1 = 0;
				dw_list.SetItemDouble(1, "c_minus4", ln_1);

				
				// 0.7% goes to c_minus3 (2,000,000 gives 14,000), with the same cut-off.
				if(ii_age < 63 && ! ib_representPerson) ln_1 = Convert.ToInt32(base1 * 70 / 10000);
				else ln_1 = 0;
				dw_list.SetItemDouble(1, "c_minus3", ln_1);

				// 소득세 계산
				ls_str = "tax";
				ln_2 = 0;
				li_inc = ii_emFamily;
				if(dateTimePicker1.Value.Year > 2010)
				{
					if(ii_emChild >= 2)
					{				
						li_inc += ii_emChild - 1;
						ls_str += li_inc.ToString();
					}
					else
					{
						ls_str += li_inc.ToString();
					}
				}
				else						
				{
					if(ii_emChild > 2) 
					{
						li_inc += ii_emChild - 2;
						ls_str += li_inc.ToString() + "_2";
					}
					else if(ii_emChild == 2) 
						ls_str += li_inc.ToString() + "_2";
					else if(li_inc > 2)
						ls_str += li_inc.ToString() + "_1";
					else ls_str += li_inc.ToString();
				}

				// 지급액을 모두 합침 (plus1 ~ 6까지)
				li_val = Convert.ToInt32(dw_list.GetItemDouble(1, "base"));
				for(int i=1; i < 7; i++)
				{
					li_val += Convert.ToInt32(dw_list.GetItemDouble(1, "plus" + i.ToString()));					
				}
				// 1000만원 초과분
				if(li_val >= 10000000)
				{
					li_inc = li_val - 10000000;
				}
				// 천원 단위로 환산
				li_val /= 1000;
				// 80만원 미만
				li_result = 0;
				// Pay under 800,000 won has no income tax.
				if(li_val < 800)
				{
					li_result = 0;
				}
				else if(li_val >= 10000)
				{
					// 1000만원 이상은 계산에 의한 금액
					sql = " select ";
					// At ten million won or more, tax is the column's highest table value plus
					// 0.95 × 0.35 of the excess. For example, 12,000,000 adds 2,000,000 × 0.3325 =
					// 665,000.
					sql += "		max(" + ls_str + ") ";
					sql += "	from ";
					sql += "		taxTable ";
					
					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection2);
					try
					{
						li_result = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
						ln_2 = Convert.ToDouble(li_inc) * 0.95 * 0.35;
						li_result += Convert.ToInt32(ln_2);
					}
					catch(Exception)
					{
						li_result = 0;
					}
					this.oleDbCommand1.Dispose();
				}
				else
				{
					sql = " select ";
					sql += ls_str;
					sql += "	from ";
					sql += "		taxTable ";
					sql += "	where ";
					// Finds the bracket with payFrom <= amount < payTo, in thousands. When no row
					// matches, the null scalar throws on ToString and the catch sets the tax to 0.
					sql = sql + "		payFrom <= " + li_val.ToString() ;
					sql = sql + "		and payTo > " + li_val.ToString() ;
										
					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection2);
					try
					{					
						li_result = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception)
					{
						li_result = 0;
					}					
					this.oleDbCommand1.Dispose();
				}
				oleDbConnection2.Close();

				// The income tax goes to minus4 and is also the base for the local tax below.
				dw_list.SetItemDouble(1, "minus4", li_result);

				// 지방 소득세
				ln_2 = li_result * 10 / 100;
				li_inc = Convert.ToInt32(Math.Floor(ln_2));
				li_inc /= 10;
				li_inc *= 10;
				dw_list.SetItemDouble(1, "minus7", li_inc);
			}
			catch(Exception)
			{
			}
			// Both connections are closed here even after an exception, so the next call can set
			// the tax-file connection string again.
			oleDbConnection1.Close();
			oleDbConnection2.Close();
		}

		/// <summary>
		/// Saves the current row. First it checks that an employee is chosen and builds an
		/// eight-character pay date in year-month-day form. When the cash ledger is on, it adds or
		/// extends the main '111' expense entry for that date. It then handles separate '113',
		/// '122' and '114' entries for jesudang, plus6 and retire. Finally it inserts the
		/// pay-ledger row that refers to all these entries, clears the form for the next employee,
		/// and sets ib_saveChk.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// 급여명세서 자동급여 계산
			dw_list.AcceptText();
			if(dw_list.IsItemNull(1, "ename"))
			{
				MessageBox.Show("종사자를 우선 선택하여주십시오.", FormZalveNixMain.is_ezTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Month and day are zero-padded; month 3 and day 5 give the year followed by "0305".
			// Later code takes the year, month and day back out by Substring(0,4), (4,2) and
			// (6,2).
			string ls_payDate = dateTimePicker1.Value.Year.ToString() + dateTimePicker1.Value.Month.ToString();
			if(ls_payDate.Length == 5)
				ls_payDate = dateTimePicker1.Value.Year.ToString() + "0" + dateTimePicker1.Value.Month.ToString();
			if(dateTimePicker1.Value.Day < 10) ls_payDate += "0" + dateTimePicker1.Value.Day.ToString();
			else ls_payDate += dateTimePicker1.Value.Day.ToString();
			ls_payDate = ls_payDate.Replace("/", "");
			string sql					= "";
			string ls_maxNum		= "";
			string ls_new			= "";
			int li_minNo;																// 전표번호 순번
			string ls_proofNoFull = "";									// 전표 전체 번호
			int li_maxNum;
			int li_max;
			int li_new;																	// 증빙번호
			string ls_no			= "0";															// 자금출납부 지출번호
			string ls_payNo			= "";														// 급여대장 저장번호
			int li_payNo			= 0;														// 급여대장 저장번호(,로 반환)
			double li_retire		= 0;														// 퇴직적립금
			string ls_cashNoteRetireMoney		= "0";							// 현금출납부 퇴직적립금 반환 노트넘버
			string ls_cashNoteJesudang			= "0";							// 현금출납부 제수당 반환 노트넘버
			string ls_cashNoteJikchaek			= "0";							// 현금출납부 직책급 반환 노트넘버
			string ls_cashNoteNo				= "0";							// 현금출납부 노트넘버
			
			// 증빙번호 등록
			if(ls_payDate.Length == 6) ls_payDate = ls_payDate = dateTimePicker1.Value.Year.ToString() + ls_payDate.Substring(2, 4);

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();

			// Without the cash-ledger option, this whole block is skipped. ls_no then stays "0" in
			// the pay-ledger row's cashTableNoteNo.
			if(checkBoxWithCashManager.Checked)
			{
				#region 자금출납부 등록루틴
				// 자금출납부에 넣으려면 전표번호를 부여해야 한다.
				// 2009.4.6
				// 기등록된 자료가 있는지 없는 지를 찾음.
				sql = " select ";
				sql += "		noteNo ";				
				sql += "	from ";
				sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				sql += " where ";
				sql += "		dataType = '2' ";   // 지출건만.
				sql += "		and scode = '111' ";
				sql += "		and noteid = ?";
				sql = sql + "		and noteDateYear + noteDateMonth + noteDateDay = '" + ls_payDate + "'";
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try
				{
					// A missing row gives a null scalar. ToString then throws and the catch sets
					// an empty string, which the check below treats as "no entry yet".
					ls_cashNoteNo		= oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception)
				{
					ls_cashNoteNo		= "";
				}
				this.oleDbCommand1.Dispose();

				// With no entry on that date, a new entry is inserted. Otherwise the existing
				// entry's amount is increased.
				if(ls_cashNoteNo.Trim() == "" || ls_cashNoteNo.Trim() == "0")
				{
						
					// 현금출납부에 데이터가 없다면 지급액은 등록한다.
					// 먼저 noteorder를 찾음
					sql = " select ";
					sql += "		max(noteNo) ";
					sql += " from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						ls_maxNum		= oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
                        string ls_error = ex.Message;
						ls_maxNum		= "0";
					}
					this.oleDbCommand1.Dispose();

					if(ls_maxNum == "") ls_maxNum = "0";

					// The new entry's noteOrder is ten times the next note number. For example, a
					// highest noteNo of 57 gives 580.
					li_minNo = (Convert.ToInt32(ls_maxNum) + 1) * 10;

					// 지출번호에 들어가는 2006-41 번호 만들기
					sql = " select ";
					sql += "		proofno ";
					sql += "	from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		dataType = '2'";
					sql = sql + "		and noteDateYear = '" + ls_payDate.Substring(0, 4) + "'";	   // ' 해당년만을 헤아린다.
					sql += "		and noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					System.Data.OleDb.OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();

					// Finds the largest proof number for this year among expense rows. A longer
					// string always wins. A string of equal or shorter length wins only if it
					// parses to a larger integer, or, when parsing fails and the lengths are
					// equal, if it sorts later. Starting from "0", the entries "12" and then "9"
					// leave "12".
					int li_val1	= 0;
					int li_val2	= 0;
					ls_maxNum = "0";
					while(reader.Read())
					{
						ls_proofNoFull	= reader.GetString(0);
						if(ls_proofNoFull.Length > ls_maxNum.Length)
						{
							ls_maxNum = ls_proofNoFull;
						}
						else
						{
							try
							{
								li_val1 = Convert.ToInt32(ls_proofNoFull);
								li_val2 = Convert.ToInt32(ls_maxNum);
								if(li_val1 > li_val2) ls_maxNum = ls_proofNoFull;
							}
							catch(Exception)
							{
								if(ls_proofNoFull.Length == ls_maxNum.Length && ls_proofNoFull.CompareTo(ls_maxNum) > 0) ls_maxNum = ls_proofNoFull;
							}
						}
					}
					reader.Close();
					this.oleDbCommand1.Dispose();
			
					// -1, -2, -3 처럼 연도별 한번만 할당되어야하는 경우 대비
					if(ls_maxNum.IndexOf("-") > 0)
					{
						// 뒤에 알파벳 숫자는 삭제(-), 특수문자는 미 등록(-2차 등) 하는 문제점 보완
						int iLen;
						int iPos;
						iLen = ls_maxNum.Length;
						iPos = ls_maxNum.IndexOf("-");
						li_max = Convert.ToInt32(ls_maxNum.Substring(iPos + 1, iLen - iPos - 1));
						li_max ++;
						ls_new = System.DateTime.Now.Year.ToString().Substring(2, 2);
						if(System.DateTime.Now.Month < 10) 
							ls_new += "0" + System.DateTime.Now.Month.ToString();
						else 
							ls_new += System.DateTime.Now.Month.ToString();
						
						ls_new += "-" + li_max.ToString();
					}
					else
					{
						li_new = Convert.ToInt32(ls_maxNum) + 1;
						ls_new = li_new.ToString();
					}

					// The main entry's amount depends on the mode. By default it is compute_base,
					// with commas removed. Mode 2, or the base-to-pay box, uses compute_1. Mode 3
					// uses compute_1 minus jesudang and plus6 when those boxes are checked,
					// because those amounts get separate entries; for example, 1,800,000 - 100,000
					// - 50,000 = 1,650,000.
					li_maxNum = Convert.ToInt32(dw_list.Describe("Evaluate('compute_base',1)").ToString().Replace(",", ""));
					if(radioButton2.Checked || checkBoxBaseToPay.Checked)
					{
						// 2010'03.09 실지급액(-4대보험, 소득세 제)
						li_retire = Convert.ToDouble(dw_list.Describe("Evaluate('compute_1',1)").ToString());
						li_maxNum = Convert.ToInt32(li_retire);
					}
					else if(radioButton3.Checked)
					{
						// 2010'03.09 실지급액(-4대보험, 소득세 제)
						li_retire = Convert.ToDouble(dw_list.Describe("Evaluate('compute_1',1)").ToString());
						li_maxNum = Convert.ToInt32(li_retire);
						
						// 제수당이라 직책급이면 제수당, 직책급은 뺀다.
						if(checkBoxJesudang.Checked)
							li_maxNum = li_maxNum - Convert.ToInt32(dw_list.GetItemDouble(1, "jesudang"));
						if(checkBoxJikchaek.Checked)
							li_maxNum = li_maxNum - Convert.ToInt32(dw_list.GetItemDouble(1, "plus6"));
					}
					
					
					// 출납부에 넣어줌.
					ls_proofNoFull = "N";

					sql = " insert ";
					sql += "	into noteData" + FormZalveNixMain.is_postfix + " ";
					// OleDb binds "?" placeholders by position, so the order of the Parameters.Add
					// calls below must match this column list; the names passed to Add are not
					// used for matching.
					sql += "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
					sql += "	values ";
					sql += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteDateYear", ls_payDate.Substring(0, 4));
					this.oleDbCommand1.Parameters.Add("noteDateMonth", ls_payDate.Substring(4, 2));
					this.oleDbCommand1.Parameters.Add("noteDateDay", ls_payDate.Substring(6, 2));
					this.oleDbCommand1.Parameters.Add("noteMemo", ls_payDate.Substring(4, 2) + " 월 급여 ( " + ls_payDate.Substring(6, 2) + " 일 지급분)");
					this.oleDbCommand1.Parameters.Add("sCode", "111");
					this.oleDbCommand1.Parameters.Add("proofNo", ls_new);
					this.oleDbCommand1.Parameters.Add("noteMoney", li_maxNum);
					this.oleDbCommand1.Parameters.Add("minus", ls_proofNoFull);
					this.oleDbCommand1.Parameters.Add("dataType", "2");
					this.oleDbCommand1.Parameters.Add("printDate", "지출 결의서");
					ls_proofNoFull = "20";
					this.oleDbCommand1.Parameters.Add("noteType", Convert.ToInt32(ls_proofNoFull));
					this.oleDbCommand1.Parameters.Add("readyBudget", "N");
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					this.oleDbCommand1.Parameters.Add("noteOrder", li_minNo.ToString());
				
					try
					{
						// A failed insert shows its message and the save continues. The pay-ledger
						// row is still written afterwards.
						this.oleDbCommand1.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					this.oleDbCommand1.Dispose();
					ls_cashNoteNo = "0";




					// The highest noteNo read straight after the insert becomes ls_no, which is
					// stored in the pay-ledger row's cashTableNoteNo.
					ls_payNo = "0";
					li_payNo = 0;
					sql = " select ";
					sql += "		max(noteNo) ";
					sql += "	from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						ls_no		= oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
                        string ls_error = ex.Message;
						ls_no		= "0";
					}
					this.oleDbCommand1.Dispose();					
				}
				else
				{
					// 이미 출금된 기록이 있다면 출금을 추가로 넣는다.
					// 지급액금만 올려야 한다. --> 차감후로 잘못 넣었었었음. 다른건 합계만 하는데 +되도록 
					li_maxNum = Convert.ToInt32(dw_list.Describe("Evaluate('compute_base',1)").ToString().Replace(",", ""));
					if(radioButton2.Checked)
					{
						// 2010'03.09 실지급액(-4대보험, 소득세 제)
						li_retire = Convert.ToDouble(dw_list.Describe("Evaluate('compute_1',1)").ToString());
						li_maxNum = Convert.ToInt32(li_retire);
					}
					else if(radioButton3.Checked)
					{
						// 2010'03.09 실지급액(-4대보험, 소득세 제)
						li_retire = Convert.ToDouble(dw_list.Describe("Evaluate('compute_1',1)").ToString());
						li_maxNum = Convert.ToInt32(li_retire);

						// 제수당이라 직책급이면 제수당, 직책급은 뺀다.
						if(checkBoxJesudang.Checked)
							li_maxNum = li_maxNum - Convert.ToInt32(dw_list.GetItemDouble(1, "jesudang"));
						if(checkBoxJikchaek.Checked)
							li_maxNum = li_maxNum - Convert.ToInt32(dw_list.GetItemDouble(1, "plus6"));
					}

					sql = " update ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	set ";
					sql += "		noteMoney = noteMoney + ? ";
					sql += "	where ";
					// The noteNo found earlier picks the single row to update. ls_no then records
					// that same entry.
					sql = sql + "		noteNo = " + ls_cashNoteNo;				
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteMoney", li_maxNum);
					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();

					ls_no			= ls_cashNoteNo;
				}
				#endregion
			}

			// A separate jesudang entry (scode '113') is written only under four conditions: the
			// box is checked, the box is enabled (mode 3), the cash-ledger option is on, and the
			// amount is not zero. It follows the same find, insert or update pattern as the main
			// entry.
			if(checkBoxJesudang.Checked && checkBoxJesudang.Enabled && groupBox1.Enabled && dw_list.GetItemDouble(1, "jesudang") != 0)
			{
				// 기등록된 자료가 있는지 없는 지를 찾음.
				sql = " select ";
				sql += "		noteNo ";				
				sql += "	from ";
				sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				sql += " where ";
				sql += "		dataType = '2' ";
				sql += "		and scode = '113' ";
				sql += "		and noteid = ?";
				sql = sql + "		and noteDateYear + noteDateMonth + noteDateDay = '" + ls_payDate + "'";
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try
				{
					ls_cashNoteNo		= oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception)
				{
					ls_cashNoteNo		= "";
				}
				this.oleDbCommand1.Dispose();

				if(ls_cashNoteNo.Trim() == ""  || ls_cashNoteNo.Trim() == "0")
				{
					// 현금출납부에 데이터가 없다면 지급액은 등록한다.
					// 먼저 noteorder를 찾음
					sql = " select ";
					sql += "		max(noteNo) ";
					sql += " from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						ls_maxNum		= oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
                        string ls_error = ex.Message;
						ls_maxNum		= "0";
					}
					this.oleDbCommand1.Dispose();

					if(ls_maxNum == "") ls_maxNum = "0";

					// noteOrder and proofNo are worked out with the same rules used for the main
					// entry, but afresh, so they take the main entry just inserted into account.
					li_minNo = (Convert.ToInt32(ls_maxNum) + 1) * 10;

					// 증빙번호 등록
					sql = " select ";
					sql += "		proofno ";
					sql += "	from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		dataType = '2'";
					sql = sql + "		and noteDateYear = '" + ls_payDate.Substring(0, 4) + "'";	   // ' 해당년만을 헤아린다.
					sql += "		and noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					System.Data.OleDb.OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();

					int li_val1	= 0;
					int li_val2	= 0;
					ls_maxNum = "0";
					while(reader.Read())
					{
						ls_proofNoFull	= reader.GetString(0);
						if(ls_proofNoFull.Length > ls_maxNum.Length)
						{
							ls_maxNum = ls_proofNoFull;
						}
						else
						{
							try
							{
								li_val1 = Convert.ToInt32(ls_proofNoFull);
								li_val2 = Convert.ToInt32(ls_maxNum);
								if(li_val1 > li_val2) ls_maxNum = ls_proofNoFull;
							}
							catch(Exception)
							{
								if(ls_proofNoFull.Length == ls_maxNum.Length && ls_proofNoFull.CompareTo(ls_maxNum) > 0) ls_maxNum = ls_proofNoFull;
							}
						}
					}
					reader.Close();
					this.oleDbCommand1.Dispose();
			
					// -1, -2, -3 처럼 연도별 한번만 할당되어야하는 경우 대비
					if(ls_maxNum.IndexOf("-") > 0)
					{
						// 뒤에 알파벳 숫자는 삭제(-), 특수문자는 미 등록(-2차 등) 하는 문제점 보완
						int iLen;
						int iPos;
						iLen = ls_maxNum.Length;
						iPos = ls_maxNum.IndexOf("-");
						li_max = Convert.ToInt32(ls_maxNum.Substring(iPos + 1, iLen - iPos - 1));
						li_max ++;
						ls_new = System.DateTime.Now.Year.ToString().Substring(2, 2);
						if(System.DateTime.Now.Month < 10) 
							ls_new += "0" + System.DateTime.Now.Month.ToString();
						else 
							ls_new += System.DateTime.Now.Month.ToString();
						
						ls_new += "-" + li_max.ToString();
					}
					else
					{
						li_new = Convert.ToInt32(ls_maxNum) + 1;
						ls_new = li_new.ToString();
					}

					// 출납부에 넣어줌.
					li_new = Convert.ToInt32(dw_list.GetItemDouble(1, "jesudang"));

					ls_proofNoFull = "N";

					sql = " insert ";
					sql += "	into noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
					sql += "	values ";
					sql += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteDateYear", ls_payDate.Substring(0, 4));
					this.oleDbCommand1.Parameters.Add("noteDateMonth", ls_payDate.Substring(4, 2));
					this.oleDbCommand1.Parameters.Add("noteDateDay", ls_payDate.Substring(6, 2));
					this.oleDbCommand1.Parameters.Add("noteMemo", "제수당");
					this.oleDbCommand1.Parameters.Add("sCode", "113");
					this.oleDbCommand1.Parameters.Add("proofNo", ls_new);
					this.oleDbCommand1.Parameters.Add("noteMoney", li_new);
					this.oleDbCommand1.Parameters.Add("minus", ls_proofNoFull);
					this.oleDbCommand1.Parameters.Add("dataType", "2");
					this.oleDbCommand1.Parameters.Add("printDate", "지출 결의서");
					ls_proofNoFull = "20";
					this.oleDbCommand1.Parameters.Add("noteType", Convert.ToInt32(ls_proofNoFull));
					this.oleDbCommand1.Parameters.Add("readyBudget", "N");
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					this.oleDbCommand1.Parameters.Add("noteOrder", li_minNo.ToString());
				
					try
					{
						this.oleDbCommand1.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					this.oleDbCommand1.Dispose();

					// 방금 노트번호를 얻기 위함..
					sql = " select ";
					sql += "		max(noteNo) ";
					sql += "	from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						// The newest noteNo is taken as this entry's number and stored in the
						// pay-ledger row's cashNoteJesudang.
						ls_cashNoteJesudang		= oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
                        string ls_error = ex.Message;
						ls_cashNoteJesudang		= "0";
					}
					this.oleDbCommand1.Dispose();
				}
				else
				{
					// 이미 출금된 기록이 있다면 출금을 추가로 넣는다.
					// 지급액금만 올려야 한다. --> 차감후로 잘못 넣었었었음. 다른건 합계만 하는데 +되도록 
					li_new = Convert.ToInt32(dw_list.GetItemDouble(1, "jesudang"));

					sql = " update ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	set ";
					sql += "		noteMoney = noteMoney + ? ";
					sql += "	where ";
					sql = sql + "		noteNo = " + ls_cashNoteNo;				
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteMoney", li_new);
					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();

					// When the entry already exists, the pay-ledger row refers to that existing
					// entry.
					ls_cashNoteJesudang			= ls_cashNoteNo;
				}
			}

			// A separate jikchaek entry (scode '122') for the plus6 amount, under the same four
			// conditions as the jesudang entry.
			if(checkBoxJikchaek.Checked && checkBoxJikchaek.Enabled && groupBox1.Enabled && dw_list.GetItemDouble(1, "plus6") != 0)
			{
				// 기등록된 자료가 있는지 없는 지를 찾음.
				sql = " select ";
				sql += "		noteNo ";				
				sql += "	from ";
				sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				sql += " where ";
				sql += "		dataType = '2' ";
				sql += "		and scode = '122' ";
				sql += "		and noteid = ?";
				sql = sql + "		and noteDateYear + noteDateMonth + noteDateDay = '" + ls_payDate + "'";
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try
				{
					ls_cashNoteNo		= oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception)
				{
					ls_cashNoteNo		= "";
				}
				this.oleDbCommand1.Dispose();

				if(ls_cashNoteNo.Trim() == "" || ls_cashNoteNo.Trim() == "0")
				{
					// 현금출납부에 데이터가 없다면 지급액은 등록한다.
					// 먼저 noteorder를 찾음
					sql = " select ";
					sql += "		max(noteNo) ";
					sql += " from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						ls_maxNum		= oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
                        string ls_error = ex.Message;
						ls_maxNum		= "0";
					}
					this.oleDbCommand1.Dispose();

					if(ls_maxNum == "") ls_maxNum = "0";

					li_minNo = (Convert.ToInt32(ls_maxNum) + 1) * 10;

					// 증빙번호 등록
					sql = " select ";
					sql += "		proofno ";
					sql += "	from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		dataType = '2'";
					sql = sql + "		and noteDateYear = '" + ls_payDate.Substring(0, 4) + "'";	   // ' 해당년만을 헤아린다.
					sql += "		and noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					System.Data.OleDb.OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();

					int li_val1	= 0;
					int li_val2	= 0;
					ls_maxNum = "0";
					while(reader.Read())
					{
						ls_proofNoFull	= reader.GetString(0);
						if(ls_proofNoFull.Length > ls_maxNum.Length)
						{
							ls_maxNum = ls_proofNoFull;
						}
						else
						{
							try
							{
								li_val1 = Convert.ToInt32(ls_proofNoFull);
								li_val2 = Convert.ToInt32(ls_maxNum);
								if(li_val1 > li_val2) ls_maxNum = ls_proofNoFull;
							}
							catch(Exception)
							{
								if(ls_proofNoFull.Length == ls_maxNum.Length && ls_proofNoFull.CompareTo(ls_maxNum) > 0) ls_maxNum = ls_proofNoFull;
							}
						}
					}
					reader.Close();
					this.oleDbCommand1.Dispose();
			
					// -1, -2, -3 처럼 연도별 한번만 할당되어야하는 경우 대비
					if(ls_maxNum.IndexOf("-") > 0)
					{
						// 뒤에 알파벳 숫자는 삭제(-), 특수문자는 미 등록(-2차 등) 하는 문제점 보완
						int iLen;
						int iPos;
						iLen = ls_maxNum.Length;
						iPos = ls_maxNum.IndexOf("-");
						li_max = Convert.ToInt32(ls_maxNum.Substring(iPos + 1, iLen - iPos - 1));
						li_max ++;
						ls_new = System.DateTime.Now.Year.ToString().Substring(2, 2);
						if(System.DateTime.Now.Month < 10) 
							ls_new += "0" + System.DateTime.Now.Month.ToString();
						else 
							ls_new += System.DateTime.Now.Month.ToString();
						
						ls_new += "-" + li_max.ToString();
					}
					else
					{
						li_new = Convert.ToInt32(ls_maxNum) + 1;
						ls_new = li_new.ToString();
					}

					// 출납부에 넣어줌.
					li_new = Convert.ToInt32(dw_list.GetItemDouble(1, "plus6"));

					ls_proofNoFull = "N";

					sql = " insert ";
					sql += "	into noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
					sql += "	values ";
					sql += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteDateYear", ls_payDate.Substring(0, 4));
					this.oleDbCommand1.Parameters.Add("noteDateMonth", ls_payDate.Substring(4, 2));
					this.oleDbCommand1.Parameters.Add("noteDateDay", ls_payDate.Substring(6, 2));
					this.oleDbCommand1.Parameters.Add("noteMemo", "직책급");
					this.oleDbCommand1.Parameters.Add("sCode", "122");
					this.oleDbCommand1.Parameters.Add("proofNo", ls_new);
					this.oleDbCommand1.Parameters.Add("noteMoney", li_new);
					this.oleDbCommand1.Parameters.Add("minus", ls_proofNoFull);
					this.oleDbCommand1.Parameters.Add("dataType", "2");
					this.oleDbCommand1.Parameters.Add("printDate", "지출 결의서");
					ls_proofNoFull = "20";
					this.oleDbCommand1.Parameters.Add("noteType", Convert.ToInt32(ls_proofNoFull));
					this.oleDbCommand1.Parameters.Add("readyBudget", "N");
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					this.oleDbCommand1.Parameters.Add("noteOrder", li_minNo.ToString());
				
					try
					{
						this.oleDbCommand1.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					this.oleDbCommand1.Dispose();


					// 방금 노트번호를 얻기 위함..
					sql = " select ";
					sql += "		max(noteNo) ";
					sql += "	from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						// Stored later in the pay-ledger row's cashNoteJikchaek.
						ls_cashNoteJikchaek		= oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
                        string ls_error = ex.Message;
						ls_cashNoteJikchaek		= "0";
					}
					this.oleDbCommand1.Dispose();
				}
				else
				{
					// 이미 출금된 기록이 있다면 출금을 추가로 넣는다.
					// 지급액금만 올려야 한다. --> 차감후로 잘못 넣었었었음. 다른건 합계만 하는데 +되도록 
					li_new = Convert.ToInt32(dw_list.GetItemDouble(1, "plus6"));

					sql = " update ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	set ";
					sql += "		noteMoney = noteMoney + ? ";
					sql += "	where ";
					sql = sql + "		noteNo = " + ls_cashNoteNo;				
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteMoney", li_new);
					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();

					ls_cashNoteJikchaek = ls_cashNoteNo;
				}
			}


			// A separate retirement entry (scode '114') for the retire amount. It requires the
			// retire box, the cash-ledger option and a non-zero amount; the radio mode does not
			// matter.
			if(checkBoxRetireMoney.Checked && checkBoxRetireMoney.Enabled && groupBox1.Enabled && dw_list.GetItemDouble(1, "retire") != 0)
			{
				// 기등록된 자료가 있는지 없는 지를 찾음.
				sql = " select ";
				sql += "		noteNo ";				
				sql += "	from ";
				sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				sql += " where ";
				sql += "		dataType = '2' ";
				sql += "		and scode = '114' ";
				sql += "		and noteid = ?";
				sql = sql + "		and noteDateYear + noteDateMonth + noteDateDay = '" + ls_payDate + "'";
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try
				{
					ls_cashNoteNo		= oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception)
				{
					ls_cashNoteNo		= "";
				}
				this.oleDbCommand1.Dispose();

				if(ls_cashNoteNo.Trim() == "" ||  ls_cashNoteNo.Trim() == "0")
				{
					// 현금출납부에 데이터가 없다면 지급액은 등록한다.
					// 먼저 noteorder를 찾음
					sql = " select ";
					sql += "		max(noteNo) ";
					sql += " from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						ls_maxNum		= oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
                        string ls_error = ex.Message;
						ls_maxNum		= "0";
					}
					this.oleDbCommand1.Dispose();

					if(ls_maxNum == "") ls_maxNum = "0";

					li_minNo = (Convert.ToInt32(ls_maxNum) + 1) * 10;

					// 증빙번호 등록
					sql = " select ";
					sql += "		proofno ";
					sql += "	from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		dataType = '2'";
					sql = sql + "		and noteDateYear = '" + ls_payDate.Substring(0, 4) + "'";	   // ' 해당년만을 헤아린다.
					sql += "		and noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					System.Data.OleDb.OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();

					int li_val1	= 0;
					int li_val2	= 0;
					ls_maxNum = "0";
					while(reader.Read())
					{
						ls_proofNoFull	= reader.GetString(0);
						if(ls_proofNoFull.Length > ls_maxNum.Length)
						{
							ls_maxNum = ls_proofNoFull;
						}
						else
						{
							try
							{
								li_val1 = Convert.ToInt32(ls_proofNoFull);
								li_val2 = Convert.ToInt32(ls_maxNum);
								if(li_val1 > li_val2) ls_maxNum = ls_proofNoFull;
							}
							catch(Exception)
							{
								if(ls_proofNoFull.Length == ls_maxNum.Length && ls_proofNoFull.CompareTo(ls_maxNum) > 0) ls_maxNum = ls_proofNoFull;
							}
						}
					}
					reader.Close();
					this.oleDbCommand1.Dispose();
			
					// -1, -2, -3 처럼 연도별 한번만 할당되어야하는 경우 대비
					if(ls_maxNum.IndexOf("-") > 0)
					{
						// 뒤에 알파벳 숫자는 삭제(-), 특수문자는 미 등록(-2차 등) 하는 문제점 보완
						int iLen;
						int iPos;
						iLen = ls_maxNum.Length;
						iPos = ls_maxNum.IndexOf("-");
						li_max = Convert.ToInt32(ls_maxNum.Substring(iPos + 1, iLen - iPos - 1));
						li_max ++;
						ls_new = System.DateTime.Now.Year.ToString().Substring(2, 2);
						if(System.DateTime.Now.Month < 10) 
							ls_new += "0" + System.DateTime.Now.Month.ToString();
						else 
							ls_new += System.DateTime.Now.Month.ToString();
						
						ls_new += "-" + li_max.ToString();
					}
					else
					{
						li_new = Convert.ToInt32(ls_maxNum) + 1;
						ls_new = li_new.ToString();
					}

					// 출납부에 넣어줌.
					li_new = Convert.ToInt32(dw_list.GetItemDouble(1, "retire"));

					ls_proofNoFull = "N";

					sql = " insert ";
					sql += "	into noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
					sql += "	values ";
					sql += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteDateYear", ls_payDate.Substring(0, 4));
					this.oleDbCommand1.Parameters.Add("noteDateMonth", ls_payDate.Substring(4, 2));
					this.oleDbCommand1.Parameters.Add("noteDateDay", ls_payDate.Substring(6, 2));
					this.oleDbCommand1.Parameters.Add("noteMemo", "퇴직금");
					this.oleDbCommand1.Parameters.Add("sCode", "114");
					this.oleDbCommand1.Parameters.Add("proofNo", ls_new);
					this.oleDbCommand1.Parameters.Add("noteMoney", li_new);
					this.oleDbCommand1.Parameters.Add("minus", ls_proofNoFull);
					this.oleDbCommand1.Parameters.Add("dataType", "2");
					this.oleDbCommand1.Parameters.Add("printDate", "지출 결의서");
					ls_proofNoFull = "20";
					this.oleDbCommand1.Parameters.Add("noteType", Convert.ToInt32(ls_proofNoFull));
					this.oleDbCommand1.Parameters.Add("readyBudget", "N");
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					this.oleDbCommand1.Parameters.Add("noteOrder", li_minNo.ToString());
				
					try
					{
						this.oleDbCommand1.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					this.oleDbCommand1.Dispose();


					// 방금 노트번호를 얻기 위함..
					sql = " select ";
					sql += "		max(noteNo) ";
					sql += "	from ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						// Stored later in the pay-ledger row's cashNoteRetireMoney.
						ls_cashNoteRetireMoney	= oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
                        string ls_error = ex.Message;
						ls_cashNoteRetireMoney		= "0";
					}
					this.oleDbCommand1.Dispose();
				}
				else
				{
					// 이미 출금된 기록이 있다면 출금을 추가로 넣는다.
					// 지급액금만 올려야 한다. --> 차감후로 잘못 넣었었었음. 다른건 합계만 하는데 +되도록 
					li_new = Convert.ToInt32(dw_list.GetItemDouble(1, "retire"));

					sql = " update ";
					sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += "	set ";
					sql += "		noteMoney = noteMoney + ? ";
					sql += "	where ";
					sql = sql + "		noteNo = " + ls_cashNoteNo;				
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("noteMoney", li_new);
					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();

					ls_cashNoteRetireMoney		= ls_cashNoteNo;
				}
			}
			
			// 급여주체에 반영함.
			sql = " select ";
			sql += "		max (payNo) ";
			sql += "	from ";
			sql += "		payTable" + FormZalveNixMain.is_postfix + " ";
			sql += " where ";
			sql = sql + "		noteid = ?";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			try
			{
				li_payNo = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(Exception ex)
			{
                string ls_error = ex.Message;
				li_payNo = 0;
			}
			this.oleDbCommand1.Dispose();
			li_retire = 0;
			li_payNo ++;
			ls_payNo = li_payNo.ToString();
			// Inserts 28 columns in one statement. The Add calls that follow must keep this exact
			// order, because OleDb binds parameters by position.
			sql = " insert ";
			sql += "	into payTable" + FormZalveNixMain.is_postfix + " ";
			sql += "		(payNo, payDate, eName, eClass, pay, payPlus, ";
            sql += "		minus1, minus2, minus3, minus4, cashTableNoteNo, noteid, retireMoney, ";
			sql += "		plus2, plus3, plus4, minus5, minus6, plus5, minus7,plus6, cashNoteJesudang, cashNoteJikchaek, cashNoteRetireMoney, c_minus1, c_minus2, c_minus3, c_minus4) ";
			sql += "	values ";
			sql += "		(?, ?, ?, ?, ?, ?, ";
            sql += "		?, ?, ?, ?, ?, ?, ?, ";
			sql += "		?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
            
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("payNo", ls_payNo);
			this.oleDbCommand1.Parameters.Add("payDate", ls_payDate);
			// The eName column receives the employee number held in ename, not the name text.
			this.oleDbCommand1.Parameters.Add("eName", dw_list.GetItemDouble(1, "ename"));
			this.oleDbCommand1.Parameters.Add("eClass", dw_list.GetItemDouble(1, "emclass"));
			this.oleDbCommand1.Parameters.Add("pay", dw_list.GetItemDouble(1, "base"));
			this.oleDbCommand1.Parameters.Add("payPlus", dw_list.GetItemDouble(1, "plus1"));
			this.oleDbCommand1.Parameters.Add("minus1", dw_list.GetItemDouble(1, "minus1"));
            this.oleDbCommand1.Parameters.Add("minus2", dw_list.GetItemDouble(1, "minus2"));
            this.oleDbCommand1.Parameters.Add("minus3", dw_list.GetItemDouble(1, "minus3"));
            this.oleDbCommand1.Parameters.Add("minus4", dw_list.GetItemDouble(1, "minus4"));
			// The cash-ledger entry numbers written into this row: ls_no for the main entry, and
			// "0" for any entry that was not created or updated.
			this.oleDbCommand1.Parameters.Add("cashTableNoteNo", ls_no);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			this.oleDbCommand1.Parameters.Add("retireMoney", dw_list.GetItemDouble(1, "retire"));
			this.oleDbCommand1.Parameters.Add("plus2", dw_list.GetItemDouble(1, "plus2"));
			this.oleDbCommand1.Parameters.Add("plus3", dw_list.GetItemDouble(1, "plus3"));
			this.oleDbCommand1.Parameters.Add("plus4", dw_list.GetItemDouble(1, "plus4"));
			this.oleDbCommand1.Parameters.Add("minus5", dw_list.GetItemDouble(1, "minus5"));
			this.oleDbCommand1.Parameters.Add("minus6", dw_list.GetItemDouble(1, "minus6"));
			this.oleDbCommand1.Parameters.Add("plus5", dw_list.GetItemDouble(1, "plus5"));
			this.oleDbCommand1.Parameters.Add("minus7", dw_list.GetItemDouble(1, "minus7"));
			this.oleDbCommand1.Parameters.Add("plus6", dw_list.GetItemDouble(1, "plus6"));
			this.oleDbCommand1.Parameters.Add("cashNoteJesudang", ls_cashNoteJesudang);
			this.oleDbCommand1.Parameters.Add("cashNoteJikchaek", ls_cashNoteJikchaek);
			this.oleDbCommand1.Parameters.Add("cashNoteRetireMoney", ls_cashNoteRetireMoney);
			this.oleDbCommand1.Parameters.Add("c_minus1", dw_list.GetItemDouble(1, "c_minus1"));
			this.oleDbCommand1.Parameters.Add("c_minus2", dw_list.GetItemDouble(1, "c_minus2"));
			this.oleDbCommand1.Parameters.Add("c_minus3", dw_list.GetItemDouble(1, "c_minus3"));
			this.oleDbCommand1.Parameters.Add("c_minus4", dw_list.GetItemDouble(1, "c_minus4"));
			// No catch surrounds this insert. An error here ends the handler before the form is
			// reset or the save message is shown, while any cash-ledger rows above stay written.
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();

			// Clears to a fresh empty row, so ename is null again and the next save needs a new
			// employee choice.
			dw_list.Reset();
			dw_list.InsertRow(1);
			checkBoxBaseToPay_CheckedChanged(this, EventArgs.Empty);
			// Once set, this stays true for the life of the form. getSaveChk reports it.
			ib_saveChk = true;
			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, 
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public bool getSaveChk()
		{
			// Lets the caller learn whether at least one salary row was saved while this form was
			// open.
			return ib_saveChk;
		}

		private void checkBoxAutoPay_CheckedChanged(object sender, System.EventArgs e)
		{
			// Makes the two auto-calculation options exclusive. Checking one clears the other, and
			// both may be cleared.
			if(checkBoxAutoPay.Checked)
			{
				checkBoxAutoPay2.Checked = false;
			}
		}

		private void checkBoxAutoPay2_CheckedChanged(object sender, System.EventArgs e)
		{
			// The other half of the same exclusion. Clearing a box never checks the other one.
			if(checkBoxAutoPay2.Checked)
			{
				checkBoxAutoPay.Checked = false;
			}
		}

		private void labelClose_Click(object sender, System.EventArgs e)
		{
			// Closing goes through FormPayInput_Closing, which stores the option settings.
			this.Close();
		}

		private void FormPayInput_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Stores the cursor's offset from the form's corner. The MouseMove handler, wired to
			// both the form and label6, uses it to drag the borderless window.
			ipt_mousePoint = new System.Drawing.Point(Control.MousePosition.X - this.Left, Control.MousePosition.Y - this.Top);
		}

		private void FormPayInput_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Moves the form only while the left button is held, keeping the grab offset, so the
			// window does not jump to the cursor.
			if(e.Button == MouseButtons.Left)
			{
				int ii_x = Control.MousePosition.X - ipt_mousePoint.X;
				int ii_y = Control.MousePosition.Y - ipt_mousePoint.Y;
				this.SetDesktopLocation(ii_x, ii_y);
			}
		}

		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Writes the three separate-entry flags (1/0) and the radio mode (1–3) to
		/// zalveNixInformation when the window closes. Errors are caught and discarded. The
		/// cash-ledger option is saved elsewhere, when its checkbox changes.
		/// </summary>
		private void FormPayInput_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string sql;
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();

			sql = " update zalveNixInformation ";
			sql += "	set ";
			if(checkBoxJesudang.Checked) sql += "		payInputDetailCode1 = 1, ";
			else sql += "		payInputDetailCode1 = 0, ";
			if(checkBoxJikchaek.Checked) sql += "		payInputDetailCode2 = 1, ";
			else sql += "		payInputDetailCode2 = 0, ";
			if(checkBoxRetireMoney.Checked) sql += "		payInputDetailCode3 = 1, ";
			else sql += "		payInputDetailCode3 = 0, ";

			if(radioButton1.Checked)
				sql += "		payInputBase = 1 ";
			else if(radioButton2.Checked)
				sql += "		payInputBase = 2 ";
			else if(radioButton3.Checked)
				sql += "		payInputBase = 3 ";
			sql += "	where ";
			sql = sql + "		noteid = ?";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			try 
			{
				this.oleDbCommand1.ExecuteNonQuery();
			}
			catch(Exception )
			{
			}
			this.oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}

		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
            // Modes 1 and 2 disable the jesudang and jikchaek boxes without clearing them.
            // buttonSave_Click requires Enabled, so their separate entries are skipped in these
            // modes.
            if (radioButton1.Checked)
            {
                checkBoxJesudang.Enabled = false;
                checkBoxJikchaek.Enabled = false;
            }
		}

		private void checkBoxWithCashManager_CheckedChanged(object sender, System.EventArgs e)
		{
			// Enables or disables the group of cash-ledger options. buttonSave_Click also requires
			// groupBox1.Enabled before writing the separate entries.
			if(checkBoxWithCashManager.Checked) 
				groupBox1.Enabled = true;
			else 
				groupBox1.Enabled = false;
			// While Load is setting this checkbox from storage, the enable state changes but the
			// setting is not written back.
			if(ib_retreive) return;

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
			string sql = " update ";
			sql += "		zalveNixInformation ";
			sql += "	set ";
			// Stores the choice as 'Y' or 'N' at once, which is the value Load reads from
			// autoCashNoteWithPay.
			if(checkBoxWithCashManager.Checked)
				sql += "		autoCashNoteWithPay = 'Y' ";
			else
				sql += "		autoCashNoteWithPay = 'N' ";
			sql += " where ";
			sql = sql + "		noteid = ?";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
            if (radioButton2.Checked)
            {
                // Same disabling as mode 1, since mode 2 uses compute_1 with nothing subtracted
                // from it.
                checkBoxJesudang.Enabled = false;
                checkBoxJikchaek.Enabled = false;
            }
		}

		private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			// Mode 3 makes the separate-entry boxes usable again, matching the subtraction it
			// applies to the main entry on save.
			if(radioButton3.Checked)
			{
				checkBoxJesudang.Enabled = true;
				checkBoxJikchaek.Enabled = true;
				checkBoxRetireMoney.Enabled = true;
			}
		}

		private void checkBoxOutEmployee_CheckedChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the employee drop-down with or without employees whose emstatus is not '1'.
			readEno();
		}

		private void dateTimePicker1_ValueChanged(object sender, System.EventArgs e)
		{
			// The pay year decides the health rate, the tax file and the tax column rules. A date
			// change therefore recalculates, but only once an employee has been chosen.
			if(ib_dateChk) return;	
			if(dw_list.IsItemNull(1, "ename")) return;

			calculPay();
		}

		private void checkBoxBaseToPay_CheckedChanged(object sender, System.EventArgs e)
		{
			// Guards against calls made before row 1 exists. Load and buttonSave_Click call this
			// again after inserting the row.
			if(dw_list.RowCount < 1) return;
			// Copies the checkbox into row 1's baseToPay column as "Y" or "N".
			if(checkBoxBaseToPay.Checked)
				dw_list.SetItemString(1, "baseToPay", "Y");
			else
                dw_list.SetItemString(1, "baseToPay", "N");
		}

		private void FormPayInput_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Reads the stored jesudang flags into is_jesudangList, and picks dw_pay_input2 when more
		/// than one of the first six flags is '1'. It then writes the six stored pay titles into
		/// the column headers. Load calls it before creating row 1, because changing
		/// DataWindowObject discards existing rows.
		/// </summary>
		private void loadPayTitle()
		{
			string sql = "";
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
			sql = " select ";
			sql += "		jesudangChk ";
			sql += "	from ";
			sql += "		zalveNixInformation ";
			sql += " where ";
			sql = sql + "		noteid = ?";	
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			is_jesudangList = this.oleDbCommand1.ExecuteScalar().ToString();
			this.oleDbCommand1.Dispose();

			int li_count = 0;
			// Only the first six characters are examined, so the stored value must hold at least
			// six.
			for(int li_rt = 0; li_rt < 6; li_rt ++)
			{
				if(is_jesudangList[li_rt].ToString() == "1")
				{
					li_count ++;
				}
			}

			if(li_count > 1)
			{
				// 선택된 제수당이 2개 이상이면 변경
				string path = System.Windows.Forms.Application.StartupPath;
				// Library list first, then the object name, as in the constructor, so
				// dw_pay_input2 is found in the library beside the executable.
				dw_list.LibraryList = path + "\\zalvenix.pbl";
				dw_list.DataWindowObject = "dw_pay_input2";
			}
			// Title 변경
			sql = " select ";
			sql += "		payTitle1, payTitle2, payTitle3,  payTitle4, payTitle5, payTitle6 ";
			sql += "	from ";
			sql += "		zalveNixInformation ";
			sql += " where ";
			sql = sql + "		noteid = ?";	
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();
			while(reader.Read())
			{
				// 타이틀을 읽어 결정함.
				for(int li_rt = 1; li_rt < 7; li_rt++)
				{
					// Writes stored title N into the text of paytitle_N with all spaces removed;
					// for example, a title with an inner space appears joined up. Columns in the
					// reader are numbered from 0, so title N is column N-1.
					dw_list.Modify("paytitle_" + li_rt.ToString() + ".text = '" + (reader.GetString(li_rt - 1)).Replace(" ", "") + "'");
				}
			}
			reader.Close();
			this.oleDbCommand1.Dispose();

			oleDbConnection1.Close();
		}

		/// <summary>
		/// Fires while a value is being typed. It commits the edit first so that GetItemDouble sees
		/// the new value in the plus column.
		/// </summary>
		private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
		{
			// 가산수당 변경시 제수당을 계산하여 넣는다.
			dw_list.AcceptText();

			// 제수당 6개중 선택된 것을 합침.
			if(e.ColumnName.StartsWith("plus"))
			{
				// Column names such as "plus3" leave only the digit after "plus" is removed. That
				// digit is the 1-based position in is_jesudangList.
				int li_col = Convert.ToInt32(e.ColumnName.Replace("plus", ""));
				// Only edits to flagged columns refresh the total. With flags "101000", plus1
				// 100,000 and plus3 50,000 give a jesudang of 150,000, and editing plus2 leaves it
				// as it is.
				if(is_jesudangList[li_col - 1].ToString() == "1")
				{
					int li_jesu = 0;
					for(int li_rt = 1; li_rt < 7; li_rt ++)
					{
						if(is_jesudangList[li_rt - 1].ToString() == "1")
						{
							li_jesu += Convert.ToInt32(dw_list.GetItemDouble(1, "plus"+li_rt.ToString()));
						}
					}
					dw_list.SetItemDouble(1, "jesudang", li_jesu);
				}
			}
		}
	}
}
