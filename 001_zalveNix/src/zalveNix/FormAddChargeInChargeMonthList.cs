/*
 * A WinForms dialog for entering a batch of per-child charge payments into chargeTable (plus the
 * suffix in FormZalveNixMain.is_postfix) through an OleDb connection, with two DataWindow grids.
 * dw_list holds the rows being entered, and dw_detail shows the selected child's stored payments
 * for the year, laid out by month. Picking or typing a child in dw_list runs dw_list_ItemChanged,
 * which fills the class, pay class and default amount and then calls readDetail.
 * buttonAddCash_Click (also reached by F2) validates every row against the ledger kind in ii_type,
 * inserts one record per row and closes the form. One shared connection and command field serve
 * every query: each method opens the connection if it is closed, replaces oleDbCommand1 and closes
 * the connection when done.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.OleDb;
	using Sybase.DataWindow;
	public class FormAddChargeInChargeMonthList: System.Windows.Forms.Form
	{
		/// <summary>
		/// Current account code. The initial "999" and the empty string both mean no account is
		/// chosen, and getFullPath returns "" for either one.
		/// </summary>
		private string is_sCode="999";
		private string is_sCodeText = "";
		/// <summary>
		/// Set by textBoxNoteMemo_KeyUp just before it changes comboBoxType, so that
		/// comboBoxType_SelectedIndexChanged keeps the account it just found;
		/// comboBoxType_MouseDown clears it again when the user opens the combo.
		/// </summary>
		private bool ib_textReset = false;
		/// <summary>
		/// Raised around row deletion so that the dw_list focus, item and edit handlers return at
		/// once instead of querying the database for a row that is going away.
		/// </summary>
		private bool ib_retrieve = false;
		/// <summary>
		/// Added to the typed amount in textBoxMoney_KeyUp to produce the year and month total
		/// labels.
		/// </summary>
		private int ii_yearSum = 0;  // 년 합계
		private int ii_monthSum = 0; // 월 합계
		private bool ib_chargeSaved = false;
		/// <summary>
		/// Set once a save attempt finishes; the caller reads it through checkSaved after the
		/// dialog closes.
		/// </summary>
		private bool ib_saved = false;
		private int ii_year = 0;
		private int ii_month = 0;
		/// <summary>
		/// Set only by the bool constructor; Load then switches the type combo to index 0 instead
		/// of 1.
		/// </summary>
		private bool ib_chargeStart = false;

		private int ii_type = 0; // 종류 : 0 -> 보육료대장, 1 -> 수익자부담금대장, 2 -> 특별활동비대장

		private System.Windows.Forms.Label labelStep1;
		private System.Windows.Forms.CheckBox checkBoxReject;
		private System.Windows.Forms.TextBox textBoxDate;
		private System.Windows.Forms.TextBox textBoxSCodeText;
		private System.Windows.Forms.TextBox textBoxNoteMemo;
		private System.Windows.Forms.TextBox textBoxMoney;
		private System.Windows.Forms.Button buttonAddCash;
		private System.Windows.Forms.GroupBox groupBoxAdd;
		private System.Windows.Forms.Button buttonCalendar;
		private System.Windows.Forms.Label labelMoney;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label labeStep4;
		private System.Windows.Forms.Label labelStep3_2;
		private System.Windows.Forms.Label labelStep4_2;
		private System.Windows.Forms.Label labelStep5_2;
		private System.Windows.Forms.Label labelStep2;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxNoteType;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.GroupBox groupBoxDetail;
		private System.Windows.Forms.Button buttonDetailAdd;
		private System.Windows.Forms.Button buttonDetailDelete;
		private System.Windows.Forms.GroupBox groupBoxList;
		private System.Windows.Forms.CheckBox checkBoxReadyBudget;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonWriteInType;
		private System.Windows.Forms.CheckBox checkBoxAuto;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label labelYearSum;
		private System.Windows.Forms.Label labelMonthSum;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label labelYearBudget;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label labelMonthBudget;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBoxBudget;
		private System.Windows.Forms.Label labelEstimate;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button buttonSet1;
		private System.Windows.Forms.Button buttonSet2;
		private System.Windows.Forms.Button buttonSet3;
		private System.Windows.Forms.Button buttonSet4;
		private System.Windows.Forms.Button buttonSetMoney;
		private System.Windows.Forms.GroupBox groupBoxChildCharge;
		private Sybase.DataWindow.DataWindowControl dw_detail;
		private System.Windows.Forms.Label label5;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Sets ii_type to choose the ledger kind that buttonAddCash_Click validates against and
		/// the money columns it writes (0 and 2 share the chargeMoney columns, 1 uses the
		/// chargeEtcMoney columns). The .pbl library path is rebuilt from the startup directory,
		/// which overrides the path set in the designer.
		/// </summary>
		public FormAddChargeInChargeMonthList(int ai_type)
		{
			InitializeComponent();

			String dir = System.Windows.Forms.Application.StartupPath;
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = dir + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_charge_input";
			dw_detail.LibraryList = dir + "\\zalvenix.pbl";
			dw_detail.DataWindowObject = "dw_charge_CHECK";
			ii_type = ai_type;
		}
		/// <summary>
		/// Performs the same grid and connection setup as the int constructor but leaves ii_type at
		/// 0. A true argument makes Load start with type index 0.
		/// </summary>
		public FormAddChargeInChargeMonthList(bool ab_chk)
		{
			InitializeComponent();


			String dir = System.Windows.Forms.Application.StartupPath;
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = dir + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_charge_input";
			dw_detail.LibraryList = dir + "\\zalvenix.pbl";
			dw_detail.DataWindowObject = "dw_charge_CHECK";
			if(ab_chk)
			{
				ib_chargeStart = true;
			}
		}
		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAddChargeInChargeMonthList));
			this.labelStep1 = new System.Windows.Forms.Label();
			this.labeStep4 = new System.Windows.Forms.Label();
			this.labelStep3_2 = new System.Windows.Forms.Label();
			this.labelStep4_2 = new System.Windows.Forms.Label();
			this.labelStep5_2 = new System.Windows.Forms.Label();
			this.checkBoxReject = new System.Windows.Forms.CheckBox();
			this.textBoxDate = new System.Windows.Forms.TextBox();
			this.textBoxSCodeText = new System.Windows.Forms.TextBox();
			this.textBoxNoteMemo = new System.Windows.Forms.TextBox();
			this.textBoxMoney = new System.Windows.Forms.TextBox();
			this.buttonAddCash = new System.Windows.Forms.Button();
			this.groupBoxAdd = new System.Windows.Forms.GroupBox();
			this.buttonSetMoney = new System.Windows.Forms.Button();
			this.buttonSet4 = new System.Windows.Forms.Button();
			this.buttonSet3 = new System.Windows.Forms.Button();
			this.buttonSet2 = new System.Windows.Forms.Button();
			this.buttonSet1 = new System.Windows.Forms.Button();
			this.groupBoxBudget = new System.Windows.Forms.GroupBox();
			this.labelEstimate = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.labelMonthSum = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.labelYearSum = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.labelMonthBudget = new System.Windows.Forms.Label();
			this.labelYearBudget = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBoxAuto = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this.checkBoxReadyBudget = new System.Windows.Forms.CheckBox();
			this.comboBoxNoteType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.labelStep2 = new System.Windows.Forms.Label();
			this.labelMoney = new System.Windows.Forms.Label();
			this.buttonCalendar = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.groupBoxList = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.buttonDetailDelete = new System.Windows.Forms.Button();
			this.buttonDetailAdd = new System.Windows.Forms.Button();
			this.groupBoxDetail = new System.Windows.Forms.GroupBox();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.buttonWriteInType = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBoxChildCharge = new System.Windows.Forms.GroupBox();
			this.dw_detail = new Sybase.DataWindow.DataWindowControl();
			this.groupBoxAdd.SuspendLayout();
			this.groupBoxBudget.SuspendLayout();
			this.groupBoxList.SuspendLayout();
			this.groupBoxDetail.SuspendLayout();
			this.groupBoxChildCharge.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelStep1
			// 
			this.labelStep1.BackColor = System.Drawing.SystemColors.Control;
			this.labelStep1.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelStep1.ForeColor = System.Drawing.Color.Tomato;
			this.labelStep1.Location = new System.Drawing.Point(9, 116);
			this.labelStep1.Name = "labelStep1";
			this.labelStep1.Size = new System.Drawing.Size(24, 16);
			this.labelStep1.TabIndex = 1;
			this.labelStep1.Text = "2.";
			// 
			// labeStep4
			// 
			this.labeStep4.BackColor = System.Drawing.SystemColors.Control;
			this.labeStep4.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labeStep4.ForeColor = System.Drawing.Color.Tomato;
			this.labeStep4.Location = new System.Drawing.Point(9, 178);
			this.labeStep4.Name = "labeStep4";
			this.labeStep4.Size = new System.Drawing.Size(24, 16);
			this.labeStep4.TabIndex = 3;
			this.labeStep4.Text = "4.";
			// 
			// labelStep3_2
			// 
			this.labelStep3_2.Location = new System.Drawing.Point(29, 150);
			this.labelStep3_2.Name = "labelStep3_2";
			this.labelStep3_2.Size = new System.Drawing.Size(28, 16);
			this.labelStep3_2.TabIndex = 5;
			this.labelStep3_2.Text = "목";
			// 
			// labelStep4_2
			// 
			this.labelStep4_2.Location = new System.Drawing.Point(36, 34);
			this.labelStep4_2.Name = "labelStep4_2";
			this.labelStep4_2.Size = new System.Drawing.Size(271, 16);
			this.labelStep4_2.TabIndex = 6;
			this.labelStep4_2.Text = "적요를 입력해주십시오 (예 : 교재용 선반 구입)";
			// 
			// labelStep5_2
			// 
			this.labelStep5_2.Location = new System.Drawing.Point(29, 180);
			this.labelStep5_2.Name = "labelStep5_2";
			this.labelStep5_2.Size = new System.Drawing.Size(136, 16);
			this.labelStep5_2.TabIndex = 7;
			this.labelStep5_2.Text = "금액을 입력해주십시오";
			// 
			// checkBoxReject
			// 
			this.checkBoxReject.Location = new System.Drawing.Point(32, 197);
			this.checkBoxReject.Name = "checkBoxReject";
			this.checkBoxReject.Size = new System.Drawing.Size(140, 24);
			this.checkBoxReject.TabIndex = 106;
			this.checkBoxReject.Text = "반환금(△ )으로 설정";
			this.checkBoxReject.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			this.checkBoxReject.CheckedChanged += new System.EventHandler(this.checkBoxReject_CheckedChanged);
			// 
			// textBoxDate
			// 
			this.textBoxDate.Enabled = false;
			this.textBoxDate.Location = new System.Drawing.Point(153, 116);
			this.textBoxDate.Name = "textBoxDate";
			this.textBoxDate.Size = new System.Drawing.Size(108, 21);
			this.textBoxDate.TabIndex = 103;
			this.textBoxDate.Text = "0000/00/00";
			this.textBoxDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.textBoxDate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBoxDate_MouseUp);
			this.textBoxDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			// 
			// textBoxSCodeText
			// 
			this.textBoxSCodeText.Cursor = System.Windows.Forms.Cursors.Hand;
			this.textBoxSCodeText.Location = new System.Drawing.Point(58, 145);
			this.textBoxSCodeText.Name = "textBoxSCodeText";
			this.textBoxSCodeText.Size = new System.Drawing.Size(246, 21);
			this.textBoxSCodeText.TabIndex = 105;
			this.textBoxSCodeText.Text = "여기를 클릭후 관항목을 선택할수 있습니다";
			this.textBoxSCodeText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxSCodeText.TextChanged += new System.EventHandler(this.textBoxSCodeText_TextChanged);
			this.textBoxSCodeText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBoxSCodeText_MouseUp);
			this.textBoxSCodeText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			// 
			// textBoxNoteMemo
			// 
			this.textBoxNoteMemo.Location = new System.Drawing.Point(32, 53);
			this.textBoxNoteMemo.Multiline = true;
			this.textBoxNoteMemo.Name = "textBoxNoteMemo";
			this.textBoxNoteMemo.Size = new System.Drawing.Size(274, 55);
			this.textBoxNoteMemo.TabIndex = 100;
			this.textBoxNoteMemo.Text = "";
			this.textBoxNoteMemo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNoteMemo_KeyPress);
			this.textBoxNoteMemo.TextChanged += new System.EventHandler(this.textBoxNoteMemo_TextChanged);
			this.textBoxNoteMemo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxNoteMemo_KeyUp);
			// 
			// textBoxMoney
			// 
			this.textBoxMoney.Location = new System.Drawing.Point(184, 212);
			this.textBoxMoney.Name = "textBoxMoney";
			this.textBoxMoney.TabIndex = 108;
			this.textBoxMoney.Text = "";
			this.textBoxMoney.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxMoney.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMoney_KeyPress);
			this.textBoxMoney.TextChanged += new System.EventHandler(this.textBoxMoney_TextChanged);
			this.textBoxMoney.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxMoney_KeyUp);
			// 
			// buttonAddCash
			// 
			this.buttonAddCash.BackColor = System.Drawing.Color.AliceBlue;
			this.buttonAddCash.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonAddCash.ForeColor = System.Drawing.Color.Black;
			this.buttonAddCash.Location = new System.Drawing.Point(443, 322);
			this.buttonAddCash.Name = "buttonAddCash";
			this.buttonAddCash.Size = new System.Drawing.Size(94, 24);
			this.buttonAddCash.TabIndex = 14;
			this.buttonAddCash.Text = "저장";
			this.buttonAddCash.Click += new System.EventHandler(this.buttonAddCash_Click);
			this.buttonAddCash.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			// 
			// groupBoxAdd
			// 
			this.groupBoxAdd.Controls.Add(this.buttonSetMoney);
			this.groupBoxAdd.Controls.Add(this.buttonSet4);
			this.groupBoxAdd.Controls.Add(this.buttonSet3);
			this.groupBoxAdd.Controls.Add(this.buttonSet2);
			this.groupBoxAdd.Controls.Add(this.buttonSet1);
			this.groupBoxAdd.Controls.Add(this.groupBoxBudget);
			this.groupBoxAdd.Controls.Add(this.labelStep5_2);
			this.groupBoxAdd.Controls.Add(this.checkBoxAuto);
			this.groupBoxAdd.Controls.Add(this.label11);
			this.groupBoxAdd.Controls.Add(this.checkBoxReadyBudget);
			this.groupBoxAdd.Controls.Add(this.labelStep4_2);
			this.groupBoxAdd.Controls.Add(this.comboBoxNoteType);
			this.groupBoxAdd.Controls.Add(this.label1);
			this.groupBoxAdd.Controls.Add(this.comboBoxType);
			this.groupBoxAdd.Controls.Add(this.labelStep2);
			this.groupBoxAdd.Controls.Add(this.labelMoney);
			this.groupBoxAdd.Controls.Add(this.textBoxMoney);
			this.groupBoxAdd.Controls.Add(this.textBoxSCodeText);
			this.groupBoxAdd.Controls.Add(this.buttonCalendar);
			this.groupBoxAdd.Controls.Add(this.checkBoxReject);
			this.groupBoxAdd.Controls.Add(this.labelStep3_2);
			this.groupBoxAdd.Controls.Add(this.textBoxNoteMemo);
			this.groupBoxAdd.Controls.Add(this.labeStep4);
			this.groupBoxAdd.Controls.Add(this.textBoxDate);
			this.groupBoxAdd.Controls.Add(this.labelStep1);
			this.groupBoxAdd.Location = new System.Drawing.Point(410, 480);
			this.groupBoxAdd.Name = "groupBoxAdd";
			this.groupBoxAdd.Size = new System.Drawing.Size(319, 417);
			this.groupBoxAdd.TabIndex = 15;
			this.groupBoxAdd.TabStop = false;
			this.groupBoxAdd.Text = "현금 출납부 빠른 작성";
			this.groupBoxAdd.Enter += new System.EventHandler(this.groupBoxAdd_Enter);
			// 
			// buttonSetMoney
			// 
			this.buttonSetMoney.BackColor = System.Drawing.SystemColors.Control;
			this.buttonSetMoney.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonSetMoney.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSetMoney.Location = new System.Drawing.Point(268, 256);
			this.buttonSetMoney.Name = "buttonSetMoney";
			this.buttonSetMoney.Size = new System.Drawing.Size(41, 23);
			this.buttonSetMoney.TabIndex = 115;
			this.buttonSetMoney.Text = "설정";
			this.buttonSetMoney.Click += new System.EventHandler(this.buttonSetMoney_Click);
			// 
			// buttonSet4
			// 
			this.buttonSet4.BackColor = System.Drawing.SystemColors.Control;
			this.buttonSet4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonSet4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSet4.Location = new System.Drawing.Point(205, 256);
			this.buttonSet4.Name = "buttonSet4";
			this.buttonSet4.Size = new System.Drawing.Size(60, 23);
			this.buttonSet4.TabIndex = 114;
			this.buttonSet4.Text = "000,000";
			this.buttonSet4.Click += new System.EventHandler(this.buttonSet4_Click);
			// 
			// buttonSet3
			// 
			this.buttonSet3.BackColor = System.Drawing.SystemColors.Control;
			this.buttonSet3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonSet3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSet3.Location = new System.Drawing.Point(141, 256);
			this.buttonSet3.Name = "buttonSet3";
			this.buttonSet3.Size = new System.Drawing.Size(60, 23);
			this.buttonSet3.TabIndex = 113;
			this.buttonSet3.Text = "000,000";
			this.buttonSet3.Click += new System.EventHandler(this.buttonSet3_Click);
			// 
			// buttonSet2
			// 
			this.buttonSet2.BackColor = System.Drawing.SystemColors.Control;
			this.buttonSet2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonSet2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSet2.Location = new System.Drawing.Point(77, 256);
			this.buttonSet2.Name = "buttonSet2";
			this.buttonSet2.Size = new System.Drawing.Size(60, 23);
			this.buttonSet2.TabIndex = 112;
			this.buttonSet2.Text = "000,000";
			this.buttonSet2.Click += new System.EventHandler(this.buttonSet2_Click);
			// 
			// buttonSet1
			// 
			this.buttonSet1.BackColor = System.Drawing.SystemColors.Control;
			this.buttonSet1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonSet1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSet1.Location = new System.Drawing.Point(11, 256);
			this.buttonSet1.Name = "buttonSet1";
			this.buttonSet1.Size = new System.Drawing.Size(60, 23);
			this.buttonSet1.TabIndex = 111;
			this.buttonSet1.Text = "000,000";
			this.buttonSet1.Click += new System.EventHandler(this.buttonSet1_Click);
			// 
			// groupBoxBudget
			// 
			this.groupBoxBudget.Controls.Add(this.labelEstimate);
			this.groupBoxBudget.Controls.Add(this.label12);
			this.groupBoxBudget.Controls.Add(this.labelMonthSum);
			this.groupBoxBudget.Controls.Add(this.label9);
			this.groupBoxBudget.Controls.Add(this.labelYearSum);
			this.groupBoxBudget.Controls.Add(this.label7);
			this.groupBoxBudget.Controls.Add(this.labelMonthBudget);
			this.groupBoxBudget.Controls.Add(this.labelYearBudget);
			this.groupBoxBudget.Controls.Add(this.label4);
			this.groupBoxBudget.Controls.Add(this.label2);
			this.groupBoxBudget.Location = new System.Drawing.Point(11, 287);
			this.groupBoxBudget.Name = "groupBoxBudget";
			this.groupBoxBudget.Size = new System.Drawing.Size(298, 84);
			this.groupBoxBudget.TabIndex = 110;
			this.groupBoxBudget.TabStop = false;
			this.groupBoxBudget.Text = " 예산 운용 현황";
			// 
			// labelEstimate
			// 
			this.labelEstimate.BackColor = System.Drawing.Color.White;
			this.labelEstimate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelEstimate.Location = new System.Drawing.Point(69, 60);
			this.labelEstimate.Name = "labelEstimate";
			this.labelEstimate.Size = new System.Drawing.Size(217, 18);
			this.labelEstimate.TabIndex = 9;
			this.labelEstimate.Text = "평가내용 :";
			this.labelEstimate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(12, 63);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(74, 15);
			this.label12.TabIndex = 8;
			this.label12.Text = "평    가 :";
			// 
			// labelMonthSum
			// 
			this.labelMonthSum.Location = new System.Drawing.Point(212, 44);
			this.labelMonthSum.Name = "labelMonthSum";
			this.labelMonthSum.Size = new System.Drawing.Size(77, 17);
			this.labelMonthSum.TabIndex = 7;
			this.labelMonthSum.Text = "0";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(157, 44);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(62, 15);
			this.label9.TabIndex = 6;
			this.label9.Text = "월 결산 :";
			// 
			// labelYearSum
			// 
			this.labelYearSum.Location = new System.Drawing.Point(67, 44);
			this.labelYearSum.Name = "labelYearSum";
			this.labelYearSum.Size = new System.Drawing.Size(88, 17);
			this.labelYearSum.TabIndex = 5;
			this.labelYearSum.Text = "0";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(12, 44);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(62, 15);
			this.label7.TabIndex = 4;
			this.label7.Text = "총 결산 :";
			// 
			// labelMonthBudget
			// 
			this.labelMonthBudget.Location = new System.Drawing.Point(212, 24);
			this.labelMonthBudget.Name = "labelMonthBudget";
			this.labelMonthBudget.Size = new System.Drawing.Size(77, 17);
			this.labelMonthBudget.TabIndex = 3;
			this.labelMonthBudget.Text = "0";
			// 
			// labelYearBudget
			// 
			this.labelYearBudget.Location = new System.Drawing.Point(67, 24);
			this.labelYearBudget.Name = "labelYearBudget";
			this.labelYearBudget.Size = new System.Drawing.Size(88, 17);
			this.labelYearBudget.TabIndex = 2;
			this.labelYearBudget.Text = "0";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(157, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(62, 15);
			this.label4.TabIndex = 1;
			this.label4.Text = "월 예산 :";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 15);
			this.label2.TabIndex = 0;
			this.label2.Text = "년 예산 :";
			// 
			// checkBoxAuto
			// 
			this.checkBoxAuto.Location = new System.Drawing.Point(143, -4);
			this.checkBoxAuto.Name = "checkBoxAuto";
			this.checkBoxAuto.Size = new System.Drawing.Size(168, 24);
			this.checkBoxAuto.TabIndex = 109;
			this.checkBoxAuto.Text = "적요 입력 시 목 자동 설정";
			this.checkBoxAuto.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			this.checkBoxAuto.CheckedChanged += new System.EventHandler(this.checkBoxAuto_CheckedChanged);
			// 
			// label11
			// 
			this.label11.ForeColor = System.Drawing.Color.Red;
			this.label11.Location = new System.Drawing.Point(90, 202);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(13, 11);
			this.label11.TabIndex = 16;
			this.label11.Text = "△";
			this.label11.Click += new System.EventHandler(this.label11_Click);
			// 
			// checkBoxReadyBudget
			// 
			this.checkBoxReadyBudget.Location = new System.Drawing.Point(32, 218);
			this.checkBoxReadyBudget.Name = "checkBoxReadyBudget";
			this.checkBoxReadyBudget.Size = new System.Drawing.Size(140, 20);
			this.checkBoxReadyBudget.TabIndex = 107;
			this.checkBoxReadyBudget.Text = "예비비로 지출";
			this.checkBoxReadyBudget.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			// 
			// comboBoxNoteType
			// 
			this.comboBoxNoteType.Items.AddRange(new object[] {
																  "수입",
																  "지출"});
			this.comboBoxNoteType.Location = new System.Drawing.Point(210, 0);
			this.comboBoxNoteType.Name = "comboBoxNoteType";
			this.comboBoxNoteType.Size = new System.Drawing.Size(90, 20);
			this.comboBoxNoteType.TabIndex = 102;
			this.comboBoxNoteType.Text = "구입 지출";
			this.comboBoxNoteType.Visible = false;
			this.comboBoxNoteType.SelectedIndexChanged += new System.EventHandler(this.comboBoxNoteType_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label1.ForeColor = System.Drawing.Color.Tomato;
			this.label1.Location = new System.Drawing.Point(9, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 16);
			this.label1.TabIndex = 18;
			this.label1.Text = "1.";
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] {
															  "수입",
															  "지출"});
			this.comboBoxType.Location = new System.Drawing.Point(32, 116);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(115, 20);
			this.comboBoxType.TabIndex = 101;
			this.comboBoxType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxType_MouseDown);
			this.comboBoxType.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// labelStep2
			// 
			this.labelStep2.BackColor = System.Drawing.SystemColors.Control;
			this.labelStep2.Font = new System.Drawing.Font("굴림", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelStep2.ForeColor = System.Drawing.Color.Tomato;
			this.labelStep2.Location = new System.Drawing.Point(9, 146);
			this.labelStep2.Name = "labelStep2";
			this.labelStep2.Size = new System.Drawing.Size(24, 16);
			this.labelStep2.TabIndex = 15;
			this.labelStep2.Text = "3.";
			// 
			// labelMoney
			// 
			this.labelMoney.Location = new System.Drawing.Point(285, 217);
			this.labelMoney.Name = "labelMoney";
			this.labelMoney.Size = new System.Drawing.Size(24, 16);
			this.labelMoney.TabIndex = 14;
			this.labelMoney.Text = "원";
			// 
			// buttonCalendar
			// 
			this.buttonCalendar.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCalendar.Location = new System.Drawing.Point(265, 116);
			this.buttonCalendar.Name = "buttonCalendar";
			this.buttonCalendar.Size = new System.Drawing.Size(40, 22);
			this.buttonCalendar.TabIndex = 104;
			this.buttonCalendar.Text = "달력";
			this.buttonCalendar.Click += new System.EventHandler(this.buttonCalendar_Click);
			this.buttonCalendar.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_charge_input";
			this.dw_list.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(10, 54);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(546, 261);
			this.dw_list.TabIndex = 17;
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.RowFocusChanged += new Sybase.DataWindow.RowFocusChangedEventHandler(this.dw_list_RowFocusChanged);
			this.dw_list.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
			this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
			this.dw_list.RowFocusChanging += new Sybase.DataWindow.RowFocusChangingEventHandler(this.dw_list_RowFocusChanging);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			this.dw_list.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dw_list_KeyUp);
			// 
			// groupBoxList
			// 
			this.groupBoxList.Controls.Add(this.label5);
			this.groupBoxList.Controls.Add(this.label3);
			this.groupBoxList.Controls.Add(this.dw_list);
			this.groupBoxList.Controls.Add(this.buttonDetailDelete);
			this.groupBoxList.Controls.Add(this.buttonDetailAdd);
			this.groupBoxList.Controls.Add(this.buttonAddCash);
			this.groupBoxList.Location = new System.Drawing.Point(14, 19);
			this.groupBoxList.Name = "groupBoxList";
			this.groupBoxList.Size = new System.Drawing.Size(565, 362);
			this.groupBoxList.TabIndex = 18;
			this.groupBoxList.TabStop = false;
			this.groupBoxList.Text = "보육료 대장만 기재";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label5.Location = new System.Drawing.Point(14, 327);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(320, 13);
			this.label5.TabIndex = 23;
			this.label5.Text = "반환금은 금액을 - 숫자로 입력해주십시오.";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label3.Location = new System.Drawing.Point(11, 28);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(320, 13);
			this.label3.TabIndex = 22;
			this.label3.Text = "아동 이름을 키보드로 직접 입력하셔도 됩니다.";
			// 
			// buttonDetailDelete
			// 
			this.buttonDetailDelete.Location = new System.Drawing.Point(486, 23);
			this.buttonDetailDelete.Name = "buttonDetailDelete";
			this.buttonDetailDelete.Size = new System.Drawing.Size(51, 23);
			this.buttonDetailDelete.TabIndex = 3;
			this.buttonDetailDelete.Text = "삭제";
			this.buttonDetailDelete.Click += new System.EventHandler(this.buttonDetailDelete_Click);
			this.buttonDetailDelete.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			// 
			// buttonDetailAdd
			// 
			this.buttonDetailAdd.Location = new System.Drawing.Point(432, 23);
			this.buttonDetailAdd.Name = "buttonDetailAdd";
			this.buttonDetailAdd.Size = new System.Drawing.Size(51, 23);
			this.buttonDetailAdd.TabIndex = 0;
			this.buttonDetailAdd.Text = "추가";
			this.buttonDetailAdd.Click += new System.EventHandler(this.buttonDetailAdd_Click);
			this.buttonDetailAdd.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			// 
			// groupBoxDetail
			// 
			this.groupBoxDetail.Controls.Add(this.radioButton2);
			this.groupBoxDetail.Controls.Add(this.radioButton1);
			this.groupBoxDetail.Location = new System.Drawing.Point(30, 457);
			this.groupBoxDetail.Name = "groupBoxDetail";
			this.groupBoxDetail.Size = new System.Drawing.Size(461, 80);
			this.groupBoxDetail.TabIndex = 19;
			this.groupBoxDetail.TabStop = false;
			this.groupBoxDetail.Text = " 현금 출납부 연동 방식 설정";
			// 
			// radioButton2
			// 
			this.radioButton2.Checked = true;
			this.radioButton2.Location = new System.Drawing.Point(16, 48);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(280, 23);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "현금 출납부 자동 합산하지않고 각각 등록";
			this.radioButton2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(16, 25);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(306, 23);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.Text = "수납일이 같은 자료는 현금출납부 금액 합산";
			this.radioButton1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// buttonWriteInType
			// 
			this.buttonWriteInType.BackColor = System.Drawing.SystemColors.Control;
			this.buttonWriteInType.ForeColor = System.Drawing.Color.Black;
			this.buttonWriteInType.Location = new System.Drawing.Point(673, 428);
			this.buttonWriteInType.Name = "buttonWriteInType";
			this.buttonWriteInType.Size = new System.Drawing.Size(278, 24);
			this.buttonWriteInType.TabIndex = 20;
			this.buttonWriteInType.Text = "현금출납부를 결의서 양식으로 작성";
			this.buttonWriteInType.Visible = false;
			this.buttonWriteInType.Click += new System.EventHandler(this.buttonWriteInType_Click);
			this.buttonWriteInType.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(590, 22);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(1, 2);
			this.groupBox2.TabIndex = 113;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "groupBox2";
			// 
			// groupBoxChildCharge
			// 
			this.groupBoxChildCharge.Controls.Add(this.dw_detail);
			this.groupBoxChildCharge.Location = new System.Drawing.Point(81, 530);
			this.groupBoxChildCharge.Name = "groupBoxChildCharge";
			this.groupBoxChildCharge.Size = new System.Drawing.Size(790, 235);
			this.groupBoxChildCharge.TabIndex = 114;
			this.groupBoxChildCharge.TabStop = false;
			this.groupBoxChildCharge.Text = " 선택 아동 보육료 현황 ";
			// 
			// dw_detail
			// 
			this.dw_detail.DataWindowObject = "dw_charge_CHECK";
			this.dw_detail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_detail.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_detail.Location = new System.Drawing.Point(3, 17);
			this.dw_detail.Name = "dw_detail";
			this.dw_detail.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_detail.Size = new System.Drawing.Size(784, 215);
			this.dw_detail.TabIndex = 5;
			this.dw_detail.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
			// 
			// FormAddChargeInChargeMonthList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(589, 392);
			this.Controls.Add(this.groupBoxChildCharge);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBoxDetail);
			this.Controls.Add(this.groupBoxList);
			this.Controls.Add(this.groupBoxAdd);
			this.Controls.Add(this.buttonWriteInType);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(605, 428);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(605, 428);
			this.Name = "FormAddChargeInChargeMonthList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "보육료 대장 작성";
			this.Load += new System.EventHandler(this.FormAddChargeInChargeMonthList_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddChargeInChargeMonthList_KeyUp);
			this.groupBoxAdd.ResumeLayout(false);
			this.groupBoxBudget.ResumeLayout(false);
			this.groupBoxList.ResumeLayout(false);
			this.groupBoxDetail.ResumeLayout(false);
			this.groupBoxChildCharge.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void textBoxDate_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
        
		/// <summary>
		/// Fills the "ename" drop-down of dw_list with eNo/eName pairs for the current noteid. Any
		/// exception is caught and only its message is kept, so the drop-down can be left partly
		/// filled.
		/// </summary>
		private void readEmployDDDW()
		{
			Sybase.DataWindow.DataWindowChild ddlb;
			ddlb = null;
			String sql;
			bool ib_dbclose = false;
			int ROW;
			ddlb = this.dw_list.GetChild("ename");
			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) ib_dbclose = true;
			if(ib_dbclose) this.oleDbConnection1.Open();
			try
			{
				sql = " select ";
				sql = sql + "		eNo, eName ";
				sql = sql + "	from ";
				sql = sql + "		employTable" + FormZalveNixMain.is_postfix + " ";
				sql = sql + "	where ";
				sql = sql + "		noteid = ?";
				this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(sql,this.oleDbConnection1);
				this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
				System.Data.OleDb.OleDbDataReader oledbreader1;
				oledbreader1 = this.oleDbCommand1.ExecuteReader(); 
				ddlb.Reset();
				while (oledbreader1.Read())
				{
					// InsertRow(0) appends at the end, so the drop-down keeps the reader's row
					// order.
					ROW = ddlb.InsertRow(0);
					ddlb.SetItemDouble(ROW,"eno",oledbreader1.GetInt32(0));
					ddlb.SetItemString(ROW,"eName",oledbreader1.GetString(1));
				}
				if ( ddlb.RowCount > 0) ddlb.SetRow(1);
				oledbreader1.Close(); // 3. 다 읽은 다음에는 꼭 닫아준다.
				this.oleDbCommand1.Dispose();
			}
			catch(Exception e)
			{
				String s = e.Message;
			}
			if(!ib_dbclose) this.oleDbConnection1.Close();
			this.dw_list.AcceptText();
			this.dw_list.Refresh();
		}
		private void buttonCalendar_Click(object sender, System.EventArgs e)
		{
			String s1="";
			// Strips the slashes and keeps yyyyMM (for example "2015/07/21" gives "201507") as the
			// month the calendar opens on.
			s1 = this.textBoxDate.Text.Replace("/","").Substring(0,6);
			FormCalendar fc = new FormCalendar(s1);
			fc.ShowDialog();
			if(fc.getApplyChecked())
			{
				String s = fc.getSelectedDateShortForm();
				// When the chosen date moves into a different year and that year is "2009", the
				// chosen account is cleared, because account codes are looked up per year set (see
				// getFullPath).
				if(s.Substring(0,4) != s1.Substring(0,4))
				{
					if(s.Substring(0,4)=="2009")
					{
						this.textBoxSCodeText.Text = "";
						this.is_sCode = "";
					}
				}
				// Turns the calendar's yyyyMMdd string back into yyyy/MM/dd for display.
				this.textBoxDate.Text = s.Substring(0,4) + "/" + s.Substring(4,2) + "/" + s.Substring(6,2);
			}
		}

		/// <summary>
		/// Sets up the dialog state: today's date, the type and note-type combos, the
		/// ii_year/ii_month used for new rows, then the quick-amount buttons and the class and
		/// child drop-downs.
		/// </summary>
		private void FormAddChargeInChargeMonthList_Load(object sender, System.EventArgs e)
		{
			this.dw_list.DataWindowObject = "dw_charge_input";
            
			String datestr;

			datestr = DateTime.Now.Year.ToString();
			// Setting SelectedIndex raises comboBoxType_SelectedIndexChanged, which already
			// rebuilds comboBoxNoteType. The list is rebuilt again below, so the Load version
			// (with "해당없음") is the one left in place.
			this.comboBoxType.SelectedIndex = 1;
			// Zero-pads month and day so the Substring slicing below always works on 8 characters;
			// for example month 7 becomes "07".
			if(DateTime.Now.Month < 10)
			{
				datestr = datestr + "0" + DateTime.Now.Month;
			}
			else
			{
				datestr = datestr + DateTime.Now.Month;
			}
			if(DateTime.Now.Day < 10)
			{
				datestr = datestr + "0" + DateTime.Now.Day;
			}
			else
			{
				datestr = datestr + DateTime.Now.Day;
			}
			this.textBoxDate.Text = datestr.Substring(0,4) +"/" +datestr.Substring(4,2) + "/"+ datestr.Substring(6,2);
			this.comboBoxNoteType.Items.Clear();
			this.comboBoxNoteType.Items.Add("봉급 지출");
			this.comboBoxNoteType.Items.Add("구입 지출");
			this.comboBoxNoteType.Items.Add("수선 지출");
			this.comboBoxNoteType.Items.Add("공사 지출");
			this.comboBoxNoteType.Items.Add("여비 지출");
			this.comboBoxNoteType.Items.Add("해당없음");
			this.comboBoxNoteType.SelectedIndex = 1;
			// ii_year and ii_month come from the clock, not from textBoxDate, so rows added later
			// take these values for c_year and c_month even if the calendar date is changed.
			this.ii_month = DateTime.Now.Month;
			this.ii_year = DateTime.Now.Year;
			if(this.ib_chargeStart)
			{
				this.textBoxNoteMemo.Text = "";
				this.comboBoxType.SelectedIndex = 0;
				this.comboBoxNoteType.SelectedIndex = 1;
				this.comboBoxNoteType.Visible = false;
			}
			this.loadSetMoney();
			this.readChildClassDw();
			this.readChildDDDW();
		}
		/// <summary>
		/// Loads the four preset amounts shown on buttonSet1 to buttonSet4. If zalveNixInformation
		/// holds several rows, the last one read wins; with no rows the buttons keep their old
		/// text.
		/// </summary>
		private void loadSetMoney()
		{
			string ls_sql = "";
			if(this.oleDbConnection1.State == ConnectionState.Closed) this.oleDbConnection1.Open();
			ls_sql = " select ";
			ls_sql += "		setMoney1, setMoney2, setMoney3, setMoney4 ";
			ls_sql += " from ";
			ls_sql += "		zalveNixInformation ";
			
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
			System.Data.OleDb.OleDbDataReader oledbreader1;
			oledbreader1 = this.oleDbCommand1.ExecuteReader(); 
			string ls_value = "";
			while(oledbreader1.Read())
			{
				// The "n" format adds group separators and two decimals, and cutting the last 3
				// characters removes them; for example 150000 becomes "150,000.00", then
				// "150,000". This assumes a culture whose "n" output ends in a one-character
				// decimal separator followed by two digits.
				ls_value = oledbreader1.GetInt32(0).ToString("n");
				this.buttonSet1.Text = ls_value.Substring(0, ls_value.Length - 3);
				ls_value = oledbreader1.GetInt32(1).ToString("n");
				this.buttonSet2.Text = ls_value.Substring(0, ls_value.Length - 3);
				ls_value = oledbreader1.GetInt32(2).ToString("n");
				this.buttonSet3.Text = ls_value.Substring(0, ls_value.Length - 3);
				ls_value = oledbreader1.GetInt32(3).ToString("n");
				this.buttonSet4.Text = ls_value.Substring(0, ls_value.Length - 3);
        	}
			oledbreader1.Close(); // 3. 다 읽은 다음에는 꼭 닫아준다.
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}
		/// <summary>
		/// Opens the account tree for the current income/expense index and the year of textBoxDate,
		/// then turns the chosen acode into an scode and shows its full path. Cancelling (empty
		/// acode) leaves the current account unchanged.
		/// </summary>
		private void textBoxSCodeText_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//계정 선택창을 불러와서, 보여준다.
			int li_year = System.Convert.ToInt32(textBoxDate.Text.Substring(0,4));
			FormCodeTree2 proxy;
			proxy = new FormCodeTree2(this.comboBoxType.SelectedIndex,li_year,3);
			proxy.ShowDialog();
			string ls_acode = "";
			ls_acode = proxy.getACode();
			if(ls_acode == "")
			{
				return;
			}
			bool ib_scodechecked = false;
			string ls_sql = "";
			if(this.oleDbConnection1.State == ConnectionState.Closed) this.oleDbConnection1.Open();
			ls_sql = " select ";
			ls_sql += "		scode ";
			ls_sql += " from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			// Maps the entry year onto the code-table year set: before 2010 uses '2009', 2010–2011
			// uses '2010', and 2012 on uses '2012'. For example, 2011 selects '2010'. The same
			// mapping is repeated in getFullPath.
			if(li_year < 2010)
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if(li_year < 2012)
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			ls_sql = ls_sql + "		acode = ?";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("acode",ls_acode);
			try
			{
				// ExecuteScalar returns null when no row matches; the ToString then throws, and
				// the catch leaves is_sCode at its earlier value with ib_scodechecked still false.
				this.is_sCode = this.oleDbCommand1.ExecuteScalar().ToString();
				if(this.is_sCode != "999")
				{
					ib_scodechecked = true;
				}
			}
			catch(Exception ex)
			{
				String s = ex.Message;
			}
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			if(ib_scodechecked)
			{
				string path = this.getFullPath();
				if(path!="")
				{
					this.textBoxSCodeText.Text = path;
					this.textBoxSCodeText.SelectionStart = this.textBoxSCodeText.Text.Length;
				}
				// For income (index 0), scodes "411", "111" and "112" select note type 1 and any
				// other selects 0. For expense, "111" stops here; otherwise note type 0 is moved
				// to 1, the amount and refund controls are enabled and dw_list is cleared.
				if(this.comboBoxType.SelectedIndex == 0)
				{
					if(is_sCode == "411" || is_sCode == "111" || is_sCode == "112")
					{
						this.comboBoxNoteType.SelectedIndex = 1;
						return;
					}
					this.comboBoxNoteType.SelectedIndex = 0;
				}
				else
				{
					if(is_sCode == "111")
					{
						return;
					}
					if(this.comboBoxNoteType.SelectedIndex == 0)
					{
						this.comboBoxNoteType.SelectedIndex = 1;
					}
					this.textBoxMoney.Enabled = true;
					this.checkBoxReject.Enabled = true;
					this.dw_list.Reset();
				}
			}
		}
		/// <summary>
		/// Builds the display path "large → medium → small" for is_sCode within the current type
		/// (combo index + 1) and year set, using three queries on the code table. It returns "" for
		/// no account or when the large code is blank or its text query fails; in those cases it
		/// also clears is_sCode. As a side effect it stores the small-code text in is_sCodeText.
		/// </summary>
		private string getFullPath()
		{
			string ls_sql = "";
			string l_code = "";
			string m_code = "";
			string s_code = "";
			string ls_return = "";
			int li_comboBoxType = this.comboBoxType.SelectedIndex + 1;
			if(is_sCode == "" || is_sCode == "999")
			{
				return "";
			}
			if(this.oleDbConnection1.State == ConnectionState.Closed) this.oleDbConnection1.Open();
			ls_sql = " select ";
			ls_sql += "		lcode, mcode, scodeText ";
			ls_sql += "	from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			int li_year = System.Convert.ToInt32(this.textBoxDate.Text.Substring(0,4));
			if(li_year < 2010)
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if(li_year < 2012)
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			ls_sql = ls_sql + "		scode = ?";
			ls_sql = ls_sql + "		and type = ?";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("scode",is_sCode);
			this.oleDbCommand1.Parameters.AddWithValue("type",li_comboBoxType.ToString());
			System.Data.OleDb.OleDbDataReader oledbreader1;
			oledbreader1 = this.oleDbCommand1.ExecuteReader();
			// If several rows match, the last one read supplies lcode, mcode and the small text.
			while(oledbreader1.Read())
			{
				l_code = oledbreader1.GetString(0);
				m_code = oledbreader1.GetString(1);
				s_code = oledbreader1.GetString(2);
				this.is_sCodeText = s_code;
			}
			oledbreader1.Close(); // 3. 다 읽은 다음에는 꼭 닫아준다.
			this.oleDbCommand1.Dispose();
			if(l_code.Trim() == "") 
			{
				this.is_sCode = "";
				this.oleDbConnection1.Close();
				return "";
			}
            
			ls_sql = " select ";
			ls_sql += "		lcodeText ";
			ls_sql += "	from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			if(li_year < 2010)
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if(li_year < 2012)
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			ls_sql = ls_sql + "		lcode = ?";
			ls_sql += "		and lcodetext <> ' ' ";
			ls_sql = ls_sql + "		and type = ?";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("lcode",l_code);
			this.oleDbCommand1.Parameters.AddWithValue("type",li_comboBoxType.ToString());
			try
			{
				// A failed or empty lookup lands in the catch, which shows the SQL and the error
				// message, then resets the account and closes the connection.
				ls_return = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception e)
			{
				MessageBox.Show(ls_sql, e.Message);
				this.is_sCode = "";
				this.oleDbConnection1.Close();
				return "";
			}
			this.oleDbCommand1.Dispose();
            
			ls_sql = " select ";
			ls_sql += "		mcodeText ";
			ls_sql += "	from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			if(li_year < 2010)
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if(li_year < 2012)
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			ls_sql = ls_sql + "		mcode = ?";
			ls_sql += "		and mcodetext <> ' ' ";
			ls_sql = ls_sql + "		and type = ?";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("mcode",m_code);
			this.oleDbCommand1.Parameters.AddWithValue("type",li_comboBoxType.ToString());
			// The medium-code text query has no catch, so a missing row throws out of this method
			// with the connection still open.
			ls_return = ls_return + " → " + this.oleDbCommand1.ExecuteScalar().ToString();
			this.oleDbCommand1.Dispose();
			ls_return = ls_return + " → " + s_code;
			this.oleDbConnection1.Close();
			return ls_return;
		}
		/// <summary>
		/// Accepts only digits and backspace (char 8), so minus signs and commas cannot be typed;
		/// commas are added back by KeyUp.
		/// </summary>
		private void textBoxMoney_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if ( !Char.IsDigit(e.KeyChar) && e.KeyChar != 8 )
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// After each key, re-parses the amount, reformats it with thousands separators, keeps the
		/// caret near where it was, refreshes the year and month total labels, and saves on F2.
		/// </summary>
		private void textBoxMoney_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			int yetOut;
			//textBox금액에 숫자0 넣어주기(공백처리, 숫자가 아닌 문자)
			yetOut=0;
			try
			{
				// Commas are removed first so that reformatted text such as "1,234" parses back to
				// 1234; empty or overflowing text becomes 0.
				yetOut=Convert.ToInt32(textBoxMoney.Text.Replace(",",""));
			}
			catch(Exception exc1)
			{
				String scs = exc1.Message;
				yetOut=0;
			}

			//textBox금액 3자리마다 콤마찍기
			try
			{
				//textBox의 '.SelectionStart'클래스로 현재커서의 위치를 읽어오고, '변수i'에 대입한다.

				int i=textBoxMoney.SelectionStart;
				//변수j에 textBox의 전체길이(모든자리수)를 읽어와서 대입한다.
				int j=textBoxMoney.Text.Length;
				//textBox리셋후 3자리마다 콤마를 찍는다.
				textBoxMoney.Text=string.Format("{0:#,##0}",yetOut);

				//현재값이 숫자 0이고, textBox안에 문자가 입력되면 커서의 위치를 +1한다.=콤마가 입력되므로
				if(j<textBoxMoney.Text.Length)	i=i+1;
   
				//textBox의 커서를 현재 입력된위치로 옮겨준다.
				textBoxMoney.SelectionStart=i;
   
			}
			catch(Exception exc2) 
			{
				//Exception(Error)가 날시 메세지 박스로 보여준다.
				MessageBox.Show(exc2.Message);
			}
			// Shows year total plus typed amount, formatted with the same "n" format minus its
			// last three characters as in loadSetMoney.
			int li_balance = this.ii_yearSum + yetOut;
			int li_len = li_balance.ToString("n").Length;
			this.labelYearSum.Text = li_balance.ToString("n").Substring(0,li_len - 3);

			li_balance = this.ii_monthSum + yetOut;
			li_len = li_balance.ToString("n").Length;
			this.labelMonthSum.Text = li_balance.ToString("n").Substring(0,li_len - 3);
			if(e.KeyCode == Keys.F2)
			{
				this.buttonAddCash_Click(sender, e);
			}
		}

		/// <summary>
		/// Saves every dw_list row as a chargeTable record, then closes the form. Any row that
		/// fails validation stops the save before anything is written, and that row is selected and
		/// focused. An insert that fails shows its error, and the remaining rows are still
		/// inserted.
		/// </summary>
		private void buttonAddCash_Click(object sender, System.EventArgs e)
		{
			string sql = "";
			// When FormZalveNixMain.is_versionType is "Demo", a warning is shown and the form
			// closes without writing anything.
			if(FormZalveNixMain.is_versionType == "Demo") 
			{
				MessageBox.Show("체험판에서는 현금 출납부 작성이 제한됩니다.\r\n" +
					"\r\n" +
					"정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오."
					,FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning); 
				this.Close();
				return;
			}
			// Commits the cell being edited so that its value is seen by the checks below.
			this.dw_list.AcceptText();
			 
			if(this.dw_list.RowCount == 0)
			{
				MessageBox.Show("저장할 자료가 없습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			/*아동을 고르지 않으면 경고, 금액이 최소 하나라도 채워지지 않으면 경고 영역*/
			int couplecheck;
			int zero;
			// DataWindow rows are numbered from 1, so the loop runs from 1 to RowCount.
			for (zero=1; zero < this.dw_list.RowCount + 1; zero++)
			{
				if(this.dw_list.IsItemNull(zero,"childno"))
				{
					this.dw_list.SelectRow(this.dw_list.CurrentRow,false);
					this.dw_list.SetRow(zero);
					this.dw_list.SelectRow(zero,true);
					this.dw_list.ScrollToRow(zero);
					dw_list.Focus();
					this.dw_list.SetColumn("childno");
					MessageBox.Show("[아동 이름] 에서 아동을 선택해주십시오",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				if(this.dw_list.IsItemNull(zero,"chmoney"))
				{
					this.dw_list.SelectRow(this.dw_list.CurrentRow,false);
					this.dw_list.SetRow(zero);
					this.dw_list.SelectRow(zero,true);
					this.dw_list.ScrollToRow(zero);
					dw_list.Focus();
					this.dw_list.SetColumn("chmoney");
					MessageBox.Show("수납 금액이 입력되지않은 아동이 있습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				else if(this.dw_list.GetItemDouble(zero,"chmoney") == 0)
				{
					this.dw_list.SelectRow(this.dw_list.CurrentRow,false);
					this.dw_list.SetRow(zero);
					this.dw_list.SelectRow(zero,true);
					this.dw_list.ScrollToRow(zero);
					dw_list.Focus();
					this.dw_list.SetColumn("chmoney");
					MessageBox.Show("수납 금액이 입력되지않은 아동이 있습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				if(this.dw_list.IsItemNull(zero,"chargegubun"))
				{
					this.dw_list.SelectRow(this.dw_list.CurrentRow,false);
					this.dw_list.SetRow(zero);
					this.dw_list.SelectRow(zero,true);
					this.dw_list.ScrollToRow(zero);
					dw_list.Focus();
					this.dw_list.SetColumn("chargegubun");
					MessageBox.Show("구분이 선택되지않은 아동이 있습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				// The chargegubun value must fit the ledger kind: type 0 requires 6, type 1
				// rejects 6 and 9, and type 2 requires 9 (buttonDetailAdd presets 9 for type 2).
				if(this.ii_type == 0)
				{
					if(this.dw_list.GetItemDouble(zero,"chargegubun")!= 6)
					{
						this.dw_list.SelectRow(this.dw_list.CurrentRow,false);
						this.dw_list.SetRow(zero);
						this.dw_list.SelectRow(zero,true);
						this.dw_list.ScrollToRow(zero);
						dw_list.Focus();
						this.dw_list.SetColumn("chargegubun");
						MessageBox.Show("[보육료 대장] 에서 보육료를 작성하는데 구분을 보육료가 아닌 자료로 선택된 아동이 있습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
				}
				else if(this.ii_type == 1)
				{
					if(this.dw_list.GetItemDouble(zero,"chargegubun")== 6 || this.dw_list.GetItemDouble(zero,"chargegubun")== 9)
					{
						this.dw_list.SelectRow(this.dw_list.CurrentRow,false);
						this.dw_list.SetRow(zero);
						this.dw_list.SelectRow(zero,true);
						this.dw_list.ScrollToRow(zero);
						dw_list.Focus();
						this.dw_list.SetColumn("chargegubun");
						MessageBox.Show("[수익자 부담금 대장] 에서 필요경비를 작성하는데 구분을 보육료 또는 특별활동비로 선택된 아동이 있습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
				}
				else if(this.ii_type == 2)
				{
					if(this.dw_list.GetItemDouble(zero,"chargegubun")!= 9)
					{
						this.dw_list.SelectRow(this.dw_list.CurrentRow,false);
						this.dw_list.SetRow(zero);
						this.dw_list.SelectRow(zero,true);
						this.dw_list.ScrollToRow(zero);
						dw_list.Focus();
						this.dw_list.SetColumn("chargegubun");
						MessageBox.Show("[특별활동비 대장] 에서 특별활동비를 작성하는데 구분을 특별활동비가 아닌 자료로 선택된 아동이 있습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
				}
			}

			/*db연결*/
			if(this.oleDbConnection1.State == ConnectionState.Closed) this.oleDbConnection1.Open();

			string zeroCheck="0";
			bool lb_failed = false;
			for (couplecheck = 1; couplecheck < this.dw_list.RowCount + 1; couplecheck++)
			{
				string ls_date = this.dw_list.GetItemString(couplecheck,"chdate");
				sql = " insert ";
				sql = sql + "		into chargeTable" + FormZalveNixMain.is_postfix + " ";
				sql = sql + "		(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, ";
				// The column list depends on ii_type, but there are always 11 columns for the 11
				// placeholders. OleDb binds "?" by position, so the parameters must be added in
				// exactly the column order; their names do not matter, which is why "chargeMoney"
				// also fills chargeEtcMoney when ii_type is 1.
				if(ii_type == 0 || ii_type == 2)
				{
					sql = sql + "		 chargeMoney, chargeMoneyText, cashTableNoteNo, ";
				}
				else if(ii_type == 1)
				{
					sql = sql + "		 chargeEtcMoney, chargeEtcMoneyText, cashTableNoteNo2, ";
				}
				sql = sql + "		 payClass, noteid, chargeMonth, chargegubun) ";
				sql = sql + "	values ";
				sql = sql + "		(?, ?, ?, ?, ";
				sql = sql + "		?, ?, ?, ?, ?, ?, ?) ";
				this.oleDbCommand1= new System.Data.OleDb.OleDbCommand();
				this.oleDbCommand1.CommandText = sql;
				this.oleDbCommand1.Connection = this.oleDbConnection1;

				oleDbCommand1.Parameters.Add("childNo",dw_list.GetItemDouble(couplecheck,"childno"));
				oleDbCommand1.Parameters.Add("chargeDateYear",dw_list.GetItemString(couplecheck,"c_year"));
				oleDbCommand1.Parameters.Add("chargeDateMonth",dw_list.GetItemString(couplecheck,"c_month"));

				// chdate is held as yyyyMMdd, so characters 6–7 are the day; for example
				// "20150721" gives "21".
				oleDbCommand1.Parameters.Add("chargeDateDay",ls_date.Substring(6,2));
     
				if(!this.checkBoxReject.Checked)
				{
					oleDbCommand1.Parameters.Add("chargeMoney",dw_list.GetItemDouble(couplecheck,"chmoney"));
				}
				else
				{
					// With the refund box checked, every row is stored with its amount negated.
					oleDbCommand1.Parameters.Add("chargeMoney",-dw_list.GetItemDouble(couplecheck,"chmoney"));
				}
				// The full yyyyMMdd string goes into the text column; readDetail later takes
				// characters 4–7 of it as the MMdd shown per month.
				oleDbCommand1.Parameters.Add("chargeMoneyText",ls_date);
     
				// Every new record is stored with note number "0".
				oleDbCommand1.Parameters.Add("cashTableNoteNo",zeroCheck);
				oleDbCommand1.Parameters.Add("payClass",dw_list.GetItemString(couplecheck,"payClass"));
				oleDbCommand1.Parameters.Add("noteid",FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("chargeMonth",dw_list.GetItemString(couplecheck,"c_month"));
				oleDbCommand1.Parameters.Add("chargegubun",this.dw_list.GetItemDouble(couplecheck,"chargegubun"));
				try
				{
					oleDbCommand1.ExecuteNonQuery();
				}
				catch(Exception exc3)
				{
					String ss = exc3.Message;
					lb_failed = true;
					MessageBox.Show(ss,FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				this.oleDbCommand1.Dispose();
			}
			oleDbConnection1.Close();
			// ib_saved is set even when some inserts failed; only the success message depends on
			// lb_failed.
			ib_saved = true;
			if(!lb_failed) MessageBox.Show("저장하였습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);

			this.Close();

		}
		public bool checkSaved()
		{
			return this.ib_saved;
		}
		public bool checkChargeSaved()
		{
			return this.ib_chargeSaved;
		}

		private void textBoxSCodeText_TextChanged(object sender, System.EventArgs e)
		{
	
		}

		private void labelStep1_2_Click(object sender, System.EventArgs e)
		{
	
		}

		/// <summary>
		/// When the user changes income/expense (ib_textReset false), clears the account and the
		/// refund flag. It then rebuilds comboBoxNoteType: six expense note types with index 1
		/// selected and the reserve-budget box shown, or three income types with index 0 selected
		/// and the box hidden.
		/// </summary>
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!this.ib_textReset){
				this.is_sCode = "";
				this.textBoxSCodeText.Text = "";
				this.checkBoxReject.Checked = false;
			}
			if(this.comboBoxType.SelectedIndex == 1)
			{
				this.comboBoxNoteType.Items.Clear();
				this.comboBoxNoteType.Items.Add("봉급 지출");
				this.comboBoxNoteType.Items.Add("구입 지출");
				this.comboBoxNoteType.Items.Add("수선 지출");
				this.comboBoxNoteType.Items.Add("공사 지출");
				this.comboBoxNoteType.Items.Add("여비 지출");
				this.comboBoxNoteType.Items.Add("해당 없음");
				this.comboBoxNoteType.SelectedIndex = 1;
				this.checkBoxReadyBudget.Visible = true;
				this.checkBoxReadyBudget.Checked = false;
			}
			else
			{
				this.comboBoxNoteType.Items.Clear();
				this.comboBoxNoteType.Items.Add("해당없음");
				this.comboBoxNoteType.Items.Add("보육료 수입");
				this.comboBoxNoteType.Items.Add("수익자 부담금");
				this.comboBoxNoteType.SelectedIndex = 0;
				this.checkBoxReadyBudget.Visible = false;
				this.checkBoxReadyBudget.Checked = false;
			}
		}

		/// <summary>
		/// Reacts to the note type. For expense, any choice other than index 0 enables the amount
		/// and refund controls and clears dw_list. For income with index 1, the method first
		/// requires at least one child for this noteid, then clears the list, moves the form to the
		/// top of the screen, retitles the group boxes and reloads the child drop-down.
		/// </summary>
		private void comboBoxNoteType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.comboBoxType.SelectedIndex==1)
			{
				if(this.comboBoxNoteType.SelectedIndex == 0)
				{
					return;
				}
				this.textBoxMoney.Enabled = true;
				this.checkBoxReject.Enabled = true;
				if(this.Size.Width != 349)
				{
					int li_x = this.Location.X + 287 + 20;
					int li_y = this.Location.Y;
					if(li_x < 20) li_x = 20;
					if(li_y < 20) li_y = 20;
				}
				this.dw_list.Reset();
			}
			else
			{
				if(this.comboBoxNoteType.SelectedIndex == 1)
				{
					String ls_sql;
					int li_count = 0;
					ls_sql = "";
					if(oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();
					ls_sql = " select ";
					ls_sql = ls_sql + "		count(*) ";
					ls_sql = ls_sql + "	from ";
					ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "	where ";
					ls_sql = ls_sql + "		noteid = ?";
					
					oleDbCommand1= new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
					try
					{
						// A failed count is treated as zero children.
						li_count = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception ls_exp)
					{
						String s = ls_exp.Message;
						li_count = 0;
					}
					this.oleDbCommand1.Dispose();

					oleDbConnection1.Close();

					if(li_count == 0)
					{
						MessageBox.Show("보육료 수입을 작성하기전에 아동 정보를 먼저 작성해야합니다.\r\n"+
							"\r\n"+
							"메뉴에서 [아동 관리] -> [아동 정보] 를 클릭하여 아동을 우선 등록하여주십시오",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);						
						// Setting the index back to 0 raises this handler again, which then runs
						// the else branch below.
						this.comboBoxNoteType.SelectedIndex = 0;
						return;
					}
     
					int li_x = this.Location.X - 575 - 20;
					int li_y = this.Location.Y;
					if(li_x < 20) li_x = 20;
					if(li_y < 20) li_y = 20;
					this.dw_list.Reset();
					this.DesktopLocation = new System.Drawing.Point(this.DesktopLocation.X, 0);
					/* 타이틀 바꾸기 */
					this.groupBoxDetail.Text="보육료 대장 안내";
					this.groupBoxList.Text="보육료 대장 기록";
					this.readChildDDDW();
				}
				else
				{
					this.textBoxMoney.Enabled = true;
					this.checkBoxReject.Enabled = true;
					if(this.Size.Width != 349)
					{
						int li_x = this.Location.X + 287 + 20;
						int li_y = this.Location.Y;
						if(li_x < 20) li_x = 20;
						if(li_y < 20) li_y = 20;
					}
					this.dw_list.Reset();
				}
			}
		}
		/// <summary>
		/// Rebuilds dw_detail for the child on the current dw_list row. Row 1 holds the year's
		/// memo, and each stored payment goes into a "monthNN" column of a row whose gubun matches
		/// the kind of money paid. With no rows or no child chosen, dw_detail is left as it is.
		/// </summary>
		private void readDetail()
		{
			string ls_sql = "";
			string ls_memo = "";
			if(this.dw_list.RowCount < 1)
			{
				return;
			}
			if(this.dw_list.IsItemNull(this.dw_list.CurrentRow,"childno"))
			{
				return;
			}
			int li_year = System.Convert.ToInt32(dw_list.GetItemString(this.dw_list.CurrentRow,"c_year"));
			int li_row = this.dw_list.CurrentRow;
			string ls_firstDate = li_year.ToString() + "01";
			string ls_lastDate = li_year.ToString() + "12";
			if(this.oleDbConnection1.State == ConnectionState.Closed) this.oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql += "		cMemo ";
			ls_sql += "	from ";
			ls_sql += "		chargeMemoTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		cMemoYear = '" + li_year.ToString() + "' ";
			ls_sql = ls_sql + "		and childNo = " + dw_list.GetItemDouble(li_row,"childno").ToString();
			ls_sql = ls_sql + "		and noteid = ?";
			
			this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
			try
			{
				// When there is no memo row, ExecuteScalar returns null and the ToString throws,
				// so the memo falls back to a single space.
				ls_memo = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception)
			{
				ls_memo = " ";
			}
			this.oleDbCommand1.Dispose();

			this.dw_detail.Reset();
			int ll_row = this.dw_detail.InsertRow(1);
			this.dw_detail.SetItemString(ll_row,"chargememo",ls_memo);

			ls_sql = " select ";
			ls_sql += "		childNo, chargeIndex, chargeDateMonth, chargeDateDay, ";
			ls_sql += "		chargeMoney, chargeEtcMoney, chargeMoneyText, chargeEtcMoneyText, ";
			ls_sql += "		chargeMonth, chargeDateMonth2, chargeDateDay2, chargeMoney2, chargeMoneyText2 ";
			ls_sql += "	from ";
			ls_sql += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			// The bounds are yyyyMM strings such as "201501" and "201512", compared as text with
			// year and month joined. A record counts when either its first or its second date pair
			// falls in the year.
			ls_sql += "		((chargeDateYear + chargeDateMonth between '" + ls_firstDate + "' and '"+ls_lastDate+"') or ";
			ls_sql += "		(chargeDateYear2 + chargeDateMonth2 between '" + ls_firstDate + "' and '"+ls_lastDate+"')) ";
			ls_sql = ls_sql + "		and childNo = " + dw_list.GetItemDouble(li_row,"childno").ToString();
			ls_sql = ls_sql + "		and noteid = ?";
			ls_sql += "	order by chargeMoneyText asc, chargeEtcMoneyText asc ";
			this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader oledbreader1;
			oledbreader1 = this.oleDbCommand1.ExecuteReader(); 
			string ls_col = "";
			string ls_text = "";
			int ll_find = 0;
			while(oledbreader1.Read())
			{
				
				// chargeMonth picks the column: "03" gives "month03" and "month03text". The
				// matching "o_" columns are set to the same values.
				ls_col = "month" + oledbreader1.GetString(8);
				ls_text = ls_col + "text";
				// A nonzero chargeMoney is placed on a "보육료" row; otherwise chargeEtcMoney is
				// placed on a "수익자부담금" row.
				if(oledbreader1.GetInt32(4) != 0)
				{
					// Row 1 takes the payment only when its month cell is still 0 and its gubun
					// already matches. Otherwise checkRow looks for a matching row with that month
					// free, and failing that a new row is inserted after row 1, so two payments
					// for the same month end up on separate rows.
					if(((this.dw_detail.GetItemDouble(ll_row,ls_col) == 0) && (this.dw_detail.GetItemString(ll_row,"gubun") == "보육료")))
					{
						this.dw_detail.SetItemDouble(ll_row,ls_col,oledbreader1.GetInt32(4));
						this.dw_detail.SetItemDouble(ll_row,"o_" + ls_col,oledbreader1.GetInt32(4));
						// The month text is MMdd: either month plus day when the stored text is
						// blank (for example "07" + "21" gives "0721"), or characters 4–7 of the
						// stored yyyyMMdd text.
						if(oledbreader1.IsDBNull(6) || oledbreader1.GetString(6).Trim() == "")
						{
							this.dw_detail.SetItemString(ll_row,ls_text,oledbreader1.GetString(2) + oledbreader1.GetString(3));
							this.dw_detail.SetItemString(ll_row,"o_" + ls_text,oledbreader1.GetString(2) + oledbreader1.GetString(3));
						}
						else
						{
							this.dw_detail.SetItemString(ll_row,ls_text,oledbreader1.GetString(6).Substring(4,4));
							this.dw_detail.SetItemString(ll_row,"o_" + ls_text,oledbreader1.GetString(6).Substring(4,4));
						}
					}
					else
					{
						ll_find = this.checkRow(ll_row,ls_col,"보육료");
						if(ll_find == 0)
						{
							ll_find = this.dw_detail.InsertRow(ll_row + 1);
						}
						this.dw_detail.SetItemString(ll_find,"gubun","보육료");
						this.dw_detail.SetItemDouble(ll_find,ls_col,oledbreader1.GetInt32(4));
						this.dw_detail.SetItemDouble(ll_find,"o_" + ls_col,oledbreader1.GetInt32(4));
						if(oledbreader1.IsDBNull(6) || oledbreader1.GetString(6).Trim() == "")
						{
							this.dw_detail.SetItemString(ll_find,ls_text,oledbreader1.GetString(2) + oledbreader1.GetString(3));
							this.dw_detail.SetItemString(ll_find,"o_" + ls_text,oledbreader1.GetString(2) + oledbreader1.GetString(3));
						}
						else
						{
							this.dw_detail.SetItemString(ll_find,ls_text,oledbreader1.GetString(6).Substring(4,4));
							this.dw_detail.SetItemString(ll_find,"o_" + ls_text,oledbreader1.GetString(6).Substring(4,4));
						}
					}
				}
				else
				{
					if(((this.dw_detail.GetItemDouble(ll_row,ls_col) == 0) && (this.dw_detail.GetItemString(ll_row,"gubun") == "수익자부담금")))
					{
						this.dw_detail.SetItemString(ll_row,"gubun","수익자부담금");
						this.dw_detail.SetItemDouble(ll_row,ls_col,oledbreader1.GetInt32(5));
						this.dw_detail.SetItemDouble(ll_row,"o_" + ls_col,oledbreader1.GetInt32(5));
						if(oledbreader1.IsDBNull(7) || oledbreader1.GetString(7).Trim() == "")
						{
							this.dw_detail.SetItemString(ll_row,ls_text,oledbreader1.GetString(2) + oledbreader1.GetString(3));
							this.dw_detail.SetItemString(ll_row,"o_" + ls_text,oledbreader1.GetString(2) + oledbreader1.GetString(3));
						}
						else
						{
							this.dw_detail.SetItemString(ll_row,ls_text,oledbreader1.GetString(7).Substring(4,4));
							this.dw_detail.SetItemString(ll_row,"o_" + ls_text,oledbreader1.GetString(7).Substring(4,4));
						}
					}
					else
					{
						ll_find = this.checkRow(ll_row,ls_col,"수익자부담금");
						if(ll_find == 0)
						{
							ll_find = this.dw_detail.InsertRow(ll_row + 1);
						}
						this.dw_detail.SetItemString(ll_find,"gubun","수익자부담금");
						this.dw_detail.SetItemDouble(ll_find,ls_col,oledbreader1.GetInt32(5));
						this.dw_detail.SetItemDouble(ll_find,"o_" + ls_col,oledbreader1.GetInt32(5));
						if(oledbreader1.IsDBNull(7) || oledbreader1.GetString(7).Trim() == "")
						{
							this.dw_detail.SetItemString(ll_find,ls_text,oledbreader1.GetString(2) + oledbreader1.GetString(3));
							this.dw_detail.SetItemString(ll_find,"o_" + ls_text,oledbreader1.GetString(2) + oledbreader1.GetString(3));
						}
						else
						{
							this.dw_detail.SetItemString(ll_find,ls_text,oledbreader1.GetString(7).Substring(4,4));
							this.dw_detail.SetItemString(ll_find,"o_" + ls_text,oledbreader1.GetString(7).Substring(4,4));
						}
					}
				}
				
			}
			oledbreader1.Close(); // 3. 다 읽은 다음에는 꼭 닫아준다.
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}
		/// <summary>
		/// Returns the first dw_detail row whose gubun equals as_gubun and whose as_column value is
		/// 0, or 0 when there is none. AcceptText runs first so that a pending edit is included in
		/// the check.
		/// </summary>
		public int checkRow(int ai_row,string as_column,string as_gubun)
		{
			this.dw_detail.AcceptText();
			int cnt;
			for (cnt = 1; cnt < this.dw_detail.RowCount + 1; cnt++)
			{
				if(as_gubun == this.dw_detail.GetItemString(cnt,"gubun"))
				{
					if(this.dw_detail.GetItemDouble(cnt,as_column)==0)
					{
						return cnt;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Fills the "chname" drop-down with visible children of status '1' for this noteid, sorted
		/// by name. The data value is the childNo as text, which dw_list_ItemChanged relies on to
		/// tell a picked child from a typed name.
		/// </summary>
		private void readChildDDDW()
		{
			Sybase.DataWindow.DataWindowChild ddlb2;
			ddlb2 = null;
			string ls_sql;
			ddlb2 = this.dw_list.GetChild("chname");
			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
			ls_sql = " select ";
			ls_sql = ls_sql + "		childNo, chName, chBirth ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = ?";
			ls_sql = ls_sql + "		and chvisible = 'Y' ";
			ls_sql = ls_sql + "		and chstatus = '1'";
			ls_sql = ls_sql + " order by ";
			ls_sql = ls_sql + "		chName asc";
			this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
			int ROW;
			System.Data.OleDb.OleDbDataReader oledbreader1;
			oledbreader1 = this.oleDbCommand1.ExecuteReader(); 
			ddlb2.Reset();

			try
			{
				while (oledbreader1.Read())
				{
					ROW = ddlb2.InsertRow(0);
					ddlb2.SetItemString(ROW,"childno",oledbreader1.GetInt32(0).ToString());
					// The label is the name followed by chBirth reformatted from yyyyMMdd to
					// yyyy/MM/dd, so a shorter birth value throws and the catch stops filling the
					// list at that row.
					ddlb2.SetItemString(ROW,"cnamebirth",oledbreader1.GetString(1) + "     (" + oledbreader1.GetString(2).Substring(0,4) + "/" + oledbreader1.GetString(2).Substring(4,2) + "/" + oledbreader1.GetString(2).Substring(6,2) + ")");
					ddlb2.SetItemString(ROW,"cname",oledbreader1.GetString(1));
				}
				if ( ddlb2.RowCount > 0) ddlb2.SetRow(1);
			}
			catch(Exception e)
			{
				String s = e.Message;
			}
			oledbreader1.Close(); // 3. 다 읽은 다음에는 꼭 닫아준다.
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			this.dw_list.AcceptText();
			this.dw_list.Refresh();
		}

		/// <summary>
		/// After a Yes confirmation, deletes the current dw_list row. Before deleting, it writes
		/// the sum of all rows' chmoney (including the row being deleted) into textBoxMoney, using
		/// the same comma and caret handling as textBoxMoney_KeyUp.
		/// </summary>
		private void buttonDetailDelete_Click(object sender, System.EventArgs e)
		{
			// 내역 행 수가 0이면 메세지 박스 띄우기
			if(this.dw_list.RowCount == 0) 
			{
				MessageBox.Show("삭제할 내용이 없습니다.\r\n" + 
					"\r\n" + 
					"[새 입력줄 추가] 버튼을 클릭후 내용을 입력해주십시오."
					,FormZalveNixMain.is_ezTitle
					,MessageBoxButtons.OK
					,MessageBoxIcon.Warning);
				return;
			}
			if(MessageBox.Show("정말로 삭제하시겠습니까 ?"
				,"알림",MessageBoxButtons.YesNo
				,MessageBoxIcon.Question) == DialogResult.No) return;
			int monthmoney = 0 ;
			for (int Row2_1 = 1; Row2_1 < this.dw_list.RowCount + 1; Row2_1++)
			{
				try
				{
					// A row whose amount cannot be read or converted is skipped from the sum.
					monthmoney = monthmoney + System.Convert.ToInt32(dw_list.GetItemDouble(Row2_1,"chmoney"));
				}
				catch(Exception exc2)
				{
					String s = exc2.Message;
				}
			}
			//textBox금액 3자리마다 콤마찍기
			try
			{
				int inc=monthmoney;
				//textBox의 '.SelectionStart'클래스로 현재커서의 위치를 읽어오고, '변수i'에 대입한다.
				int i=textBoxMoney.SelectionStart;
				//변수j에 textBox의 전체길이(모든자리수)를 읽어와서 대입한다.
				int j=textBoxMoney.Text.Length;
				//textBox리셋후 3자리마다 콤마를 찍는다.
				textBoxMoney.Text=string.Format("{0:#,##0}",inc);
   
				//현재값이 숫자 0이고, textBox안에 문자가 입력되면 커서의 위치를 +1한다.=콤마가 입력되므로
				if(j<textBoxMoney.Text.Length)	i=i+1;
   
				//textBox의 커서를 현재 입력된위치로 옮겨준다.
				textBoxMoney.SelectionStart=i;
   
			}
			catch(Exception exc3) 
			{
				//Exception(Error)가 날시 메세지 박스로 보여준다.
				MessageBox.Show(exc3.Message);
			}
			// ib_retrieve silences the focus and edit handlers while DeleteRow moves the current
			// row.
			this.ib_retrieve = true;
			this.dw_list.DeleteRow(this.dw_list.CurrentRow);
			this.ib_retrieve = false;
		}

		/// <summary>
		/// InsertRow(1) places the new row at the top. The row gets the slashless date from
		/// textBoxDate as chdate, the year and zero-padded month from ii_year/ii_month (for example
		/// 7 becomes "07"), and for ii_type 2 a preset chargegubun of 9.
		/// </summary>
		private void buttonDetailAdd_Click(object sender, System.EventArgs e)
		{
			if(dw_list.CurrentRow > 0) dw_list.SelectRow(dw_list.CurrentRow,false);

			this.groupBoxChildCharge.Text = " 아동 이름을 입력 또는 선택해주십시오 ";
			this.dw_list.InsertRow(1);
			this.dw_list.SelectRow(1,true);
			this.dw_list.SetRow(1);
			this.dw_detail.Reset();
     
			string ls_str = this.textBoxDate.Text.Replace("/","");
			this.dw_list.SetItemString(1,"chdate",ls_str);
			this.dw_list.SetItemString(1,"c_year",this.ii_year.ToString());
			if(this.ii_month<10)
				dw_list.SetItemString(1,"c_month","0"+this.ii_month.ToString());
			else
				dw_list.SetItemString(1,"c_month",this.ii_month.ToString());

			if(this.ii_type == 2)
			{
				this.dw_list.SetItemDouble(1,"chargegubun",9);
			}
		}

		/// <summary>
		/// When the child or year cell changes, resolves the child. A picked drop-down value
		/// converts to a childNo, while typed text fails the conversion and gives 0, which starts a
		/// name search instead.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			dw_list.AcceptText();
			if(ib_retrieve) return;
            
			String sql;
			string chname = "";
			string chclass = "";
			int li_childno=0;
			int li_yearvalue = this.ii_year;
			if(e.ColumnName == "chname" || e.ColumnName == "c_year")	
			{
				if(this.dw_list.IsItemNull(this.dw_list.CurrentRow,"chname"))return;
				try
				{
					li_childno = System.Convert.ToInt32(this.dw_list.GetItemString(this.dw_list.CurrentRow,"chname"));
				}
				catch(Exception exc1)
				{
					String s = exc1.Message;
					li_childno = 0;
				}

				if(this.oleDbConnection1.State==System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
				// This branch looks up the class by childNo among status '1' children, then the
				// name, pay class (chcaregb) and default amount (chpincome), moves input to
				// chmoney and loads the payment history.
				if(li_childno > 0)
				{
					this.dw_list.SetItemDouble(this.dw_list.CurrentRow,"childno",li_childno);
					sql = " select ";
					sql = sql + "		classNo ";
					sql = sql + "	from ";
					sql = sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
					sql = sql + "	where ";
					sql = sql + "		childno = " + li_childno.ToString();
					sql = sql + "		and noteid = ?";
					sql = sql + "		and chstatus = '1' ";
					this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(sql,this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
					try
					{
						chclass = this.oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception)
					{
						chclass = "";
					}
					dw_list.SetItemString(dw_list.CurrentRow,"chclass",chclass);
					this.oleDbCommand1.Dispose();
					sql = " select ";
					sql = sql + "		chname, chcaregb, chpincome ";
					sql = sql + "	from ";
					sql = sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
					sql = sql + "	where ";
					sql = sql + "		childno = ?";
					sql = sql + "		and chvisible = 'Y' ";
					sql = sql + "		and noteid = ?";
					this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(sql,this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("childno",li_childno);
					this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
					System.Data.OleDb.OleDbDataReader odr;
					odr = this.oleDbCommand1.ExecuteReader();
					while(odr.Read())
					{
						chname = odr.GetString(0);
						dw_list.SetItemString(dw_list.CurrentRow,"payclass",odr.GetString(1));
						dw_list.SetItemDouble(dw_list.CurrentRow,"chmoney",odr.GetInt32(2));
					}
					odr.Close(); // 3. 다 읽은 다음에는 꼭 닫아준다.
					this.oleDbCommand1.Dispose();
					this.oleDbConnection1.Close();
					this.dw_list.SetColumn("chmoney");
					int li_year = System.Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow,"c_year"));
					this.groupBoxChildCharge.Text = " " + chname + " 아동의 " + li_year.ToString() + " 년 보육료/수익자 부담금 납입 현황 ";
					this.readDetail();
				}
				else
				{
					// A typed name is matched with LIKE %name%. No match clears the row's child,
					// more than one match asks the user to pick from the list, and exactly one
					// match fills childno and class and then loads the history.
					sql = " select ";
					sql = sql + "		count (*) ";
					sql = sql + "	from ";
					sql = sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
					sql = sql + "	where ";
					sql = sql + "		chname like ?";
					sql = sql + "		and chvisible = 'Y' ";
					sql = sql + "		and noteid = ?";
					this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(sql,this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("chname","%" + this.dw_list.GetItemString(this.dw_list.CurrentRow,"chname").ToString().Trim() + "%");
					this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
					try
					{
						li_childno = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception)
					{
						li_childno = 0;
					}
					this.oleDbCommand1.Dispose();
					if(li_childno == 0)
					{
						this.dw_detail.Reset();
						this.groupBoxChildCharge.Text = " 선택된 아동이 없습니다 ";
						MessageBox.Show("[" +this.dw_list.GetItemString(this.dw_list.CurrentRow,"chname").ToString() +"] 으로 등록된 아동은 없습니다.\r\n" + 
							"\r\n" + 
							"아동 정보를 확인해주십시오.",FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,MessageBoxIcon.Warning);
						this.dw_list.SetItemString(this.dw_list.CurrentRow,"chname","");
						this.dw_list.SetItemNull(this.dw_list.CurrentRow,"childno");
						this.oleDbCommand1.Dispose();
						this.oleDbConnection1.Close();
						return;
					}
					if(li_childno > 1)
					{
						this.dw_detail.Reset();
						this.groupBoxChildCharge.Text = " 선택된 아동이 없습니다 ";
						MessageBox.Show("[" +this.dw_list.GetItemString(this.dw_list.CurrentRow,"chname").ToString() +"] 으로 등록된 아동이 2 명 이상 있습니다.\r\n" + 
							"\r\n" + 
							"[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.",FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,MessageBoxIcon.Warning);
						this.oleDbCommand1.Dispose();
						this.oleDbConnection1.Close();
						return;
					}
					sql = " select ";
					sql = sql + "		childNo ";
					sql = sql + "	from ";
					sql = sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
					sql = sql + "	where ";
					sql = sql + "		chname like ?";
					sql = sql + "		and chvisible = 'Y' ";
					sql = sql + "		and noteid = ?";
					this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(sql,this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("chname","%" + this.dw_list.GetItemString(this.dw_list.CurrentRow,"chname").ToString().Trim() + "%");
					this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
					try
					{
						li_childno = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception)
					{
						li_childno = 0;
					}
					this.dw_list.SetItemDouble(this.dw_list.CurrentRow,"childno",li_childno);
					this.oleDbCommand1.Dispose();

					sql = " select ";
					sql = sql + "		classNo ";
					sql = sql + "	from ";
					sql = sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
					sql = sql + "	where ";
					sql = sql + "		chname like ?";
					sql = sql + "		and chvisible = 'Y' ";
					sql = sql + "		and noteid = ?";
					this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(sql,this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("chname","%" + this.dw_list.GetItemString(this.dw_list.CurrentRow,"chname").ToString().Trim() + "%");
					this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
					try
					{
						chclass = this.oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception)
					{
						chclass = "";
					}
					dw_list.SetItemString(dw_list.CurrentRow,"chclass",chclass);
					this.oleDbCommand1.Dispose();
					this.oleDbConnection1.Close();
					this.dw_list.SetColumn("chmoney");
					this.groupBoxChildCharge.Text = " " + this.dw_list.GetItemString(this.dw_list.CurrentRow,"chname").ToString() + " 아동의 " + li_yearvalue.ToString() + " 년 보육료/수익자 부담금 납입 현황 ";
					this.readDetail();
				}
			}
		}

		private void dw_list_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F2)
			{
				this.buttonAddCash_Click(sender, e);
			}
		}

		/// <summary>
		/// While chmoney is being edited, commits the edit and writes the sum of all non-null
		/// chmoney values into textBoxMoney. For example, 150,000 and 50,000 show "200,000". The
		/// etcmoney branch totals both cmoney and etcmoney the same way.
		/// </summary>
		private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
		{
			if(ib_retrieve) return;
			int monthSum = 0;
			if(this.dw_list.GetColumnName() == "chmoney")
			{
				this.dw_list.AcceptText();
				int a;
				for (a=1; a < this.dw_list.RowCount + 1; a++)
				{
					if(!this.dw_list.IsItemNull(a,"chmoney"))
					{
						monthSum = monthSum + System.Convert.ToInt32(dw_list.GetItemDouble(a,"chmoney"));
					}
				}
				string ls_month = monthSum.ToString("n");
				int li_len = ls_month.Length - 3;
				this.textBoxMoney.Text = ls_month.Substring(0,li_len);
			}
			if(this.dw_list.GetColumnName() == "etcmoney")
			{
				this.dw_list.AcceptText();
				int a;
				for (a=1; a < this.dw_list.RowCount + 1; a++)
				{
					if(!this.dw_list.IsItemNull(a,"cmoney"))
					{
						monthSum = monthSum + System.Convert.ToInt32(dw_list.GetItemDouble(a,"cmoney"));
					}
					if(!this.dw_list.IsItemNull(a,"etcmoney"))
					{
						monthSum = monthSum + System.Convert.ToInt32(dw_list.GetItemDouble(a,"etcmoney"));
					}
				}
				string ls_month = monthSum.ToString("n");
				int li_len = ls_month.Length - 3;
				this.textBoxMoney.Text = ls_month.Substring(0,li_len);
			}
		}

		/// <summary>
		/// A refund can only be checked once an account text is present; otherwise the box is
		/// unchecked again. The form is fixed at 605 wide by its minimum and maximum size, so the
		/// width test passes and the guidance message appears each time the box is checked with an
		/// account set.
		/// </summary>
		private void checkBoxReject_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.checkBoxReject.Checked)
			{
				if(this.textBoxSCodeText.Text.Trim() == "")
				{
					MessageBox.Show("[3.목] 에서 계정을 우선 선택해주십시오.",
						FormZalveNixMain.is_ezTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					this.checkBoxReject.Checked = false;
				}
				else
				{
					if(this.Size.Width > 500)
					{
						MessageBox.Show("우측의 [보육료 대장 기록 내역] 에서 [추가] 버튼을 누르셔서 어떤 아동의 몇월분 보육료를 몇월 며칠에 반환하셨는지를 수납일자에 입력해주십시오.\r\n"
							+ "\r\n"
							+ "우측에서 보육료 일자 설정을 미입력시에는 보육료 대장에는 반영안되고 현금 출납부만 반영됩니다.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
					}
				}
			}
		}

		private void textBoxNoteMemo_TextChanged(object sender, System.EventArgs e)
		{

		}

		private void textBoxNoteMemo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		}

		private void label11_Click(object sender, System.EventArgs e)
		{
	
		}

		private void comboBoxType_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.ib_textReset = false;
		}

		/// <summary>
		/// When auto-account is on, looks up the memo text in the noteData table and, on a new
		/// match, switches the income/expense type and account to match it. The F2 save shortcut
		/// here is only reached when the auto box is checked.
		/// </summary>
		private void textBoxNoteMemo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(this.checkBoxAuto.Checked == false) return;
			if(e.KeyCode == Keys.F2)
			{
				this.buttonAddCash_Click(sender, e);
			}
			string ls_sql = "";
			string ls_sCode = "";
			string ls_dataType = "";
			// Clearing the memo also clears the account and restores the prompt text.
			if(this.textBoxNoteMemo.Text == "")
			{
				is_sCode = "";
				this.textBoxSCodeText.Text = "여기를 클릭후 관항목을 선택할수 있습니다";
				return;
			}
			if(this.oleDbConnection1.State == ConnectionState.Closed) this.oleDbConnection1.Open();
			ls_sql = " select ";
			ls_sql += "		sCode, dataType ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql = ls_sql + "		noteMemo = ?";
			this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("noteMemo",this.textBoxNoteMemo.Text);
			System.Data.OleDb.OleDbDataReader oledbreader;
			oledbreader = this.oleDbCommand1.ExecuteReader();
			// Three lookups are tried in turn until one yields an sCode: exact match, then prefix
			// (text%), then contains (%text%). Each takes only the first row returned.
			while(oledbreader.Read())
			{
				ls_sCode = oledbreader.GetString(0);
				ls_dataType = oledbreader.GetString(1);
				break;
			}
			oledbreader.Close();
			this.oleDbCommand1.Dispose();

			if(ls_sCode.Trim() == "")
			{
				ls_sql = " select ";
				ls_sql += "		sCode, dataType ";
				ls_sql += "	from ";
				ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql = ls_sql + "		noteMemo like ?";
				this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
				this.oleDbCommand1.Parameters.AddWithValue("noteMemo",this.textBoxNoteMemo.Text + "%");
				System.Data.OleDb.OleDbDataReader oledbreader2;
				oledbreader2 = this.oleDbCommand1.ExecuteReader();
				while(oledbreader2.Read())
				{
					ls_sCode = oledbreader2.GetString(0);
					ls_dataType = oledbreader2.GetString(1);
					break;
				}
				oledbreader2.Close();
				this.oleDbCommand1.Dispose();
			}

			if(ls_sCode.Trim() == "")
			{
				ls_sql = " select ";
				ls_sql += "		sCode, dataType ";
				ls_sql += "	from ";
				ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql = ls_sql + "		noteMemo like ?";
				this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
				this.oleDbCommand1.Parameters.AddWithValue("noteMemo","%" + this.textBoxNoteMemo.Text + "%");
				System.Data.OleDb.OleDbDataReader oledbreader3;
				oledbreader3 = this.oleDbCommand1.ExecuteReader();
				while(oledbreader3.Read())
				{
					ls_sCode = oledbreader3.GetString(0);
					ls_dataType = oledbreader3.GetString(1);
					break;
				}
				oledbreader3.Close();
				this.oleDbCommand1.Dispose();
			}

			this.oleDbConnection1.Close();

			if(ls_sCode.Trim() != "" && ls_sCode != is_sCode)
			{
				is_sCode = ls_sCode;
				// Set before the type change so that comboBoxType_SelectedIndexChanged keeps the
				// account just found.
				this.ib_textReset = true;
				// dataType is 1-based, so "2" selects combo index 1.
				if(System.Convert.ToInt32(ls_dataType) - 1 != this.comboBoxType.SelectedIndex)
				{
					this.comboBoxType.SelectedIndex = System.Convert.ToInt32(ls_dataType) - 1;
				}
				string path = this.getFullPath();
				if(path!="" && this.textBoxSCodeText.Text != path)
				{
					this.textBoxSCodeText.Text = path;
					this.textBoxSCodeText.SelectionStart = this.textBoxSCodeText.Text.Length;
				}
				// The income branch picks the note type the same way as textBoxSCodeText_MouseUp,
				// then clears is_sCode and replaces the path with the prompt, so income accounts
				// are not kept. The expense branch follows the MouseUp logic.
				if(this.comboBoxType.SelectedIndex == 0)
				{
					if(is_sCode == "411" || is_sCode == "111" || is_sCode == "112")
					{
						this.comboBoxNoteType.SelectedIndex = 1;
					}
					else
					{
						this.comboBoxNoteType.SelectedIndex = 0;
					}
					is_sCode = "";
					this.textBoxSCodeText.Text = "여기를 클릭하여 계정을 선택해주십시오.";
				}
				else
				{
					if(is_sCode == "111")
					{
						return;
					}
					if(this.comboBoxNoteType.SelectedIndex == 0)
					{
						this.comboBoxNoteType.SelectedIndex = 1;
					}
					this.textBoxMoney.Enabled = true;
					this.checkBoxReject.Enabled = true;
					this.dw_list.Reset();
				}
			}
		}

		/// <summary>
		/// Opens the voucher-style form modally and then refreshes the owner's grid; the Owner must
		/// be a FormZalveNixMain or the cast throws.
		/// </summary>
		private void buttonWriteInType_Click(object sender, System.EventArgs e)
		{
			using(FormInputByOutput fdoc = new FormInputByOutput())
			{				
				fdoc.ShowDialog();
				((FormZalveNixMain)this.Owner).readDwMain(true);
			}
		}

		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
	
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
	
		}

		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
		}

		/// <summary>
		/// Fills the "chclass" drop-down with classcode/classname pairs for this noteid. A failure
		/// is caught and leaves the list as far as it got.
		/// </summary>
		private void readChildClassDw()
		{
			Sybase.DataWindow.DataWindowChild ddlb3;
			ddlb3 = null;
			string ls_sql;
			ddlb3 = this.dw_list.GetChild("chclass");
			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
			try
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		classcode, classname ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		classTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteid = ?";
				this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(ls_sql,this.oleDbConnection1);
				this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
				int ROW;
				System.Data.OleDb.OleDbDataReader oledbreader1;
				oledbreader1 = this.oleDbCommand1.ExecuteReader(); 
				ddlb3.Reset();
				while (oledbreader1.Read())
				{
					ROW = ddlb3.InsertRow(0);
					ddlb3.SetItemString(ROW,"classno",oledbreader1.GetString(0));
					ddlb3.SetItemString(ROW,"classname",oledbreader1.GetString(1));
				}
				if ( ddlb3.RowCount > 0) ddlb3.SetRow(1);
				oledbreader1.Close(); // 3. 다 읽은 다음에는 꼭 닫아준다.
				this.oleDbCommand1.Dispose();
			}
			catch(Exception e)
			{
				String s = e.Message;
			}
			this.oleDbConnection1.Close();
			this.dw_list.AcceptText();
			this.dw_list.Refresh();
		}

		/// <summary>
		/// On row change, clears dw_detail, shows the chosen child's name in the group title (or a
		/// prompt when no child is set) and reloads the history. The title year is ii_year, not the
		/// row's c_year.
		/// </summary>
		private void dw_list_RowFocusChanged(object sender, Sybase.DataWindow.RowFocusChangedEventArgs e)
		{
			if(this.ib_retrieve) return;
			string sql = "";
			int li_year = this.ii_year;
			this.dw_detail.Reset();
			if(this.dw_list.RowCount > 0)
			{
				if(this.dw_list.IsItemNull(this.dw_list.CurrentRow,"childno"))
				{
					this.groupBoxChildCharge.Text = " 아동을 입력 또는 선택해주십시오 ";
				}
				else
				{
					if(this.oleDbConnection1.State==System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
					sql = " select ";
					sql = sql + "		chname ";
					sql = sql + "	from ";
					sql = sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
					sql = sql + "	where ";
					sql = sql + "		childno =  " + this.dw_list.GetItemDouble(this.dw_list.CurrentRow,"childno").ToString();
					sql = sql + "		and chvisible = 'Y' ";
					sql = sql + "		and noteid = ?";
					this.oleDbCommand1= new System.Data.OleDb.OleDbCommand(sql,this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("noteid",FormZalveNixMain.is_password);
					// Convert.ToString turns a missing name (null) into "", so the title shows no
					// name instead of throwing.
					sql = System.Convert.ToString(this.oleDbCommand1.ExecuteScalar());
					this.oleDbCommand1.Dispose();
					this.oleDbConnection1.Close();
					this.groupBoxChildCharge.Text = " " + sql + " 아동의 " + li_year.ToString() + " 년 보육료/수익자 부담금 납입 현황 ";
				}
				this.readDetail();
			}
		}

		/// <summary>
		/// Moves the selection highlight from the old row to the new one, checking both row numbers
		/// against the current row count.
		/// </summary>
		private void dw_list_RowFocusChanging(object sender, Sybase.DataWindow.RowFocusChangingEventArgs e)
		{
			if(ib_retrieve) return;
			if(e.CurrentRowNumber < this.dw_list.RowCount + 1 && e.CurrentRowNumber > 0)
			{
				if(dw_list.RowCount > 0) dw_list.SelectRow(e.CurrentRowNumber,false);
			}
			if(e.NewRowNumber > 0 && this.dw_list.RowCount > 0)
			{
				dw_list.SelectRow(e.NewRowNumber,true);
			}
		}

		private void FormAddChargeInChargeMonthList_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F2)
			{
				this.buttonAddCash_Click(sender, e);
			}
		}

		private void groupBoxAdd_Enter(object sender, System.EventArgs e)
		{
	
		}

		private void checkBoxAuto_CheckedChanged(object sender, System.EventArgs e)
		{
	
		}

		private void textBoxMoney_TextChanged(object sender, System.EventArgs e)
		{
	
		}

		/// <summary>
		/// The preset buttons copy their already formatted text, commas included, into the amount
		/// box.
		/// </summary>
		private void buttonSet1_Click(object sender, System.EventArgs e)
		{
			this.textBoxMoney.Text = this.buttonSet1.Text;
		}

		private void buttonSet2_Click(object sender, System.EventArgs e)
		{
			this.textBoxMoney.Text = this.buttonSet2.Text;
		}

		private void buttonSet3_Click(object sender, System.EventArgs e)
		{
			this.textBoxMoney.Text = this.buttonSet3.Text;
		}

		private void buttonSet4_Click(object sender, System.EventArgs e)
		{
			this.textBoxMoney.Text = this.buttonSet4.Text;
		}

		/// <summary>
		/// Reloads the preset amounts only when the settings dialog reports a save.
		/// </summary>
		private void buttonSetMoney_Click(object sender, System.EventArgs e)
		{
			FormSetMoney proxy = new FormSetMoney();
			proxy.ShowDialog();
			if(proxy.checkSaved())
			{
				this.loadSetMoney();
			}
		}
	}
}
