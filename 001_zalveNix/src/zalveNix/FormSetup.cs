/*
 * Lets the user manage the ledger program's settings, which live in the zalveNixInformation table
 * and are reached through one OleDb connection built from the main form's connection string. Every
 * time the form is activated it reads that table, fills the check boxes, radio buttons, title
 * boxes and stamp previews, and raises ib_load so the stamp check boxes, which save as soon as
 * they are toggled, do not write back what was just read. The password buttons store a new main or
 * additional ledger password and, in one transaction, move every row keyed by the old password in
 * the noteid column over to the new one across 27 postfixed tables. The general save button writes
 * every flag in one UPDATE and rescales stored budget amounts when the budget unit changes between
 * 1 and 1,000, then asks the MDI parent to reload. Each handler opens the shared connection if it
 * is closed and closes it when done, so no handler depends on state left open by another.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// 환경 설정 폼입니다.
	/// </summary>
	public class FormSetup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textBoxManager;
		/// <summary>
		/// Shared by every handler: each opens it only when its State is Closed and closes it again
		/// before returning, or before rethrowing on the transaction paths.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Reassigned to a fresh OleDbCommand for each statement and disposed right after it runs,
		/// so it never carries parameters or a transaction from one statement into the next.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label labelManager;
		private System.Windows.Forms.Label labelOwner;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxOwner;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBoxCashNoteMonth;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button buttonStamp;
		private System.Windows.Forms.PictureBox pictureBoxStamp;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonStampDelete;
		private System.Windows.Forms.Button buttonTStampDelete;
		private System.Windows.Forms.Button buttonTStamp;
		private System.Windows.Forms.CheckBox checkBoxStamp1;
		private System.Windows.Forms.CheckBox checkBoxStamp2;
		private System.Windows.Forms.CheckBox checkBoxStamp3;
		private System.Windows.Forms.CheckBox checkBoxStamp5;
		private System.Windows.Forms.CheckBox checkBoxStamp4;
		private System.Windows.Forms.CheckBox checkBoxStamp6;
		private System.Windows.Forms.PictureBox pictureBoxStamp2;
		private System.Windows.Forms.CheckBox checkBoxPrevMonthSumChk;
		private System.Windows.Forms.CheckBox checkBoxOldMedicalAidlInsurance;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button buttonDeleteOS;
		private System.Windows.Forms.Button buttonRegisterOS;
		private System.Windows.Forms.RadioButton radioButtonChildAge1;
		private System.Windows.Forms.RadioButton radioButtonChildAge3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox pictureBoxStampOS;
		private System.Windows.Forms.CheckBox checkBoxStampWongam;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radioButtonBudget1;
		private System.Windows.Forms.RadioButton radioButtonBudget1000;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxStampTitle1;
		private System.Windows.Forms.Button buttonSaveStampTitle;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxStampTitle2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox comboBoxStampRange;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textBoxStampTitle3;
		private System.Windows.Forms.CheckBox checkBoxLineType;
		private System.Windows.Forms.CheckBox checkBoxShowPrintDate;
		private System.Windows.Forms.CheckBox checkBoxShowUserMemo;
		private System.Windows.Forms.CheckBox checkBoxPassive;


		/// <summary>
		/// Set to true only after a main or additional password has been committed and the success
		/// message shown; checkPasswordSave reports it to the code that opened the form.
		/// </summary>
		bool			ib_passSave = false;
		/// <summary>
		/// Set to true once buttonSave_Click has written the general settings;
		/// checkCashNoteMonthSaved reports it so callers can tell whether cashNoteMonth and the
		/// other flags may have changed.
		/// </summary>
		bool			ib_cashNoteMonthSave = false;
		/// <summary>
		/// True only while FormSetup_Activated copies the stamp flags into their check boxes. Each
		/// checkBoxStampN_CheckedChanged handler returns at once while it is set, so loading does
		/// not trigger one UPDATE per check box.
		/// </summary>
		bool			ib_load = false;
		/// <summary>
		/// Budget unit as last read from budgetBaseMoney: 1000 when the stored value is 1000 and 1
		/// for any other value. buttonSave_Click compares the newly chosen unit with it to decide
		/// whether stored amounts must be rescaled. It holds 0 until the first read.
		/// </summary>
		int				ii_oldBudgetBase = 0;

		/// <summary>
		/// Designer container; Dispose releases it when the form is disposed with disposing set to
		/// true.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls and binds the connection to the main form's connection string. No
		/// database work happens here: the settings are read later in FormSetup_Activated.
		/// </summary>
		public FormSetup()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string is_folderName = System.Windows.Forms.Application.StartupPath;

			// The string is copied into the connection once, at construction. A later change to
			// FormZalveNixMain.is_cs does not reach a form that already exists.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs ;
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not during
			// finalization, following the standard Form dispose pattern.
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormSetup));
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelManager = new System.Windows.Forms.Label();
			this.labelOwner = new System.Windows.Forms.Label();
			this.textBoxManager = new System.Windows.Forms.TextBox();
			this.textBoxOwner = new System.Windows.Forms.TextBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.buttonSave = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxPassive = new System.Windows.Forms.CheckBox();
			this.checkBoxShowUserMemo = new System.Windows.Forms.CheckBox();
			this.checkBoxShowPrintDate = new System.Windows.Forms.CheckBox();
			this.checkBoxLineType = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.radioButtonBudget1 = new System.Windows.Forms.RadioButton();
			this.radioButtonBudget1000 = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxStampWongam = new System.Windows.Forms.CheckBox();
			this.checkBoxOldMedicalAidlInsurance = new System.Windows.Forms.CheckBox();
			this.checkBoxPrevMonthSumChk = new System.Windows.Forms.CheckBox();
			this.checkBoxCashNoteMonth = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.radioButtonChildAge3 = new System.Windows.Forms.RadioButton();
			this.radioButtonChildAge1 = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.checkBoxStamp1 = new System.Windows.Forms.CheckBox();
			this.buttonStampDelete = new System.Windows.Forms.Button();
			this.buttonStamp = new System.Windows.Forms.Button();
			this.pictureBoxStamp = new System.Windows.Forms.PictureBox();
			this.checkBoxStamp6 = new System.Windows.Forms.CheckBox();
			this.checkBoxStamp5 = new System.Windows.Forms.CheckBox();
			this.checkBoxStamp4 = new System.Windows.Forms.CheckBox();
			this.checkBoxStamp3 = new System.Windows.Forms.CheckBox();
			this.checkBoxStamp2 = new System.Windows.Forms.CheckBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.buttonTStampDelete = new System.Windows.Forms.Button();
			this.buttonTStamp = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBoxStamp2 = new System.Windows.Forms.PictureBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.pictureBoxStampOS = new System.Windows.Forms.PictureBox();
			this.buttonRegisterOS = new System.Windows.Forms.Button();
			this.buttonDeleteOS = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.comboBoxStampRange = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxStampTitle3 = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textBoxStampTitle2 = new System.Windows.Forms.TextBox();
			this.textBoxStampTitle1 = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonSaveStampTitle = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOK.Location = new System.Drawing.Point(271, 35);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "암호 정정";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCancel.Location = new System.Drawing.Point(684, 515);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "닫기";
			this.buttonCancel.Visible = false;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelManager
			// 
			this.labelManager.Location = new System.Drawing.Point(14, 39);
			this.labelManager.Name = "labelManager";
			this.labelManager.Size = new System.Drawing.Size(88, 21);
			this.labelManager.TabIndex = 2;
			this.labelManager.Text = "장  부   암  호";
			// 
			// labelOwner
			// 
			this.labelOwner.Location = new System.Drawing.Point(14, 111);
			this.labelOwner.Name = "labelOwner";
			this.labelOwner.TabIndex = 3;
			this.labelOwner.Text = "추가 장부 암호 ";
			this.labelOwner.Visible = false;
			// 
			// textBoxManager
			// 
			this.textBoxManager.Location = new System.Drawing.Point(107, 35);
			this.textBoxManager.Name = "textBoxManager";
			this.textBoxManager.PasswordChar = '*';
			this.textBoxManager.Size = new System.Drawing.Size(156, 21);
			this.textBoxManager.TabIndex = 5;
			this.textBoxManager.Text = "";
			// 
			// textBoxOwner
			// 
			this.textBoxOwner.Location = new System.Drawing.Point(107, 108);
			this.textBoxOwner.Name = "textBoxOwner";
			this.textBoxOwner.Size = new System.Drawing.Size(156, 21);
			this.textBoxOwner.TabIndex = 6;
			this.textBoxOwner.Text = "";
			this.textBoxOwner.Visible = false;
			this.textBoxOwner.TextChanged += new System.EventHandler(this.textBoxOwner_TextChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonAdd.Location = new System.Drawing.Point(271, 108);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.TabIndex = 11;
			this.buttonAdd.Text = "암호 정정";
			this.buttonAdd.Visible = false;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(14, 72);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(345, 29);
			this.label6.TabIndex = 12;
			this.label6.Text = "두 군데 이상의 어린이집을 운영하셔도 이지노트 한번 설치로 장부를 2 개 생성하여 사용하실 수 있습니다.";
			this.label6.Visible = false;
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSave.Location = new System.Drawing.Point(270, 265);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.TabIndex = 13;
			this.buttonSave.Text = "설정 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBoxOwner);
			this.groupBox1.Controls.Add(this.labelManager);
			this.groupBox1.Controls.Add(this.textBoxManager);
			this.groupBox1.Controls.Add(this.buttonOK);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.labelOwner);
			this.groupBox1.Controls.Add(this.buttonAdd);
			this.groupBox1.Location = new System.Drawing.Point(17, 17);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(362, 76);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " 장부 암호 관리 ";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBoxPassive);
			this.groupBox2.Controls.Add(this.checkBoxShowUserMemo);
			this.groupBox2.Controls.Add(this.checkBoxShowPrintDate);
			this.groupBox2.Controls.Add(this.buttonSave);
			this.groupBox2.Controls.Add(this.checkBoxLineType);
			this.groupBox2.Controls.Add(this.panel2);
			this.groupBox2.Controls.Add(this.checkBoxStampWongam);
			this.groupBox2.Controls.Add(this.checkBoxOldMedicalAidlInsurance);
			this.groupBox2.Controls.Add(this.checkBoxPrevMonthSumChk);
			this.groupBox2.Controls.Add(this.checkBoxCashNoteMonth);
			this.groupBox2.Controls.Add(this.panel1);
			this.groupBox2.Location = new System.Drawing.Point(17, 115);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(363, 310);
			this.groupBox2.TabIndex = 15;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " 환경 설정 ";
			// 
			// checkBoxPassive
			// 
			this.checkBoxPassive.Location = new System.Drawing.Point(20, 305);
			this.checkBoxPassive.Name = "checkBoxPassive";
			this.checkBoxPassive.Size = new System.Drawing.Size(205, 24);
			this.checkBoxPassive.TabIndex = 25;
			this.checkBoxPassive.Text = "서버 전송 모드 : 패시브";
			this.checkBoxPassive.Visible = false;
			// 
			// checkBoxShowUserMemo
			// 
			this.checkBoxShowUserMemo.Location = new System.Drawing.Point(20, 242);
			this.checkBoxShowUserMemo.Name = "checkBoxShowUserMemo";
			this.checkBoxShowUserMemo.Size = new System.Drawing.Size(205, 24);
			this.checkBoxShowUserMemo.TabIndex = 24;
			this.checkBoxShowUserMemo.Text = "화면 상단에 메모 출력";
			// 
			// checkBoxShowPrintDate
			// 
			this.checkBoxShowPrintDate.Location = new System.Drawing.Point(20, 206);
			this.checkBoxShowPrintDate.Name = "checkBoxShowPrintDate";
			this.checkBoxShowPrintDate.Size = new System.Drawing.Size(305, 24);
			this.checkBoxShowPrintDate.TabIndex = 23;
			this.checkBoxShowPrintDate.Text = "현금 출납부에서 결의서 프린트 일자 출력";
			// 
			// checkBoxLineType
			// 
			this.checkBoxLineType.Location = new System.Drawing.Point(20, 172);
			this.checkBoxLineType.Name = "checkBoxLineType";
			this.checkBoxLineType.Size = new System.Drawing.Size(305, 24);
			this.checkBoxLineType.TabIndex = 22;
			this.checkBoxLineType.Text = "현금 출납부의 적요에 엔터 입력시 여러 줄 출력";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.radioButtonBudget1);
			this.panel2.Controls.Add(this.radioButtonBudget1000);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Location = new System.Drawing.Point(13, 138);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(277, 24);
			this.panel2.TabIndex = 21;
			// 
			// radioButtonBudget1
			// 
			this.radioButtonBudget1.Location = new System.Drawing.Point(190, 3);
			this.radioButtonBudget1.Name = "radioButtonBudget1";
			this.radioButtonBudget1.Size = new System.Drawing.Size(85, 24);
			this.radioButtonBudget1.TabIndex = 18;
			this.radioButtonBudget1.Text = "1 원";
			// 
			// radioButtonBudget1000
			// 
			this.radioButtonBudget1000.Location = new System.Drawing.Point(106, 3);
			this.radioButtonBudget1000.Name = "radioButtonBudget1000";
			this.radioButtonBudget1000.Size = new System.Drawing.Size(87, 24);
			this.radioButtonBudget1000.TabIndex = 17;
			this.radioButtonBudget1000.Text = "1,000 원";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(7, 8);
			this.label3.Name = "label3";
			this.label3.TabIndex = 19;
			this.label3.Text = "예산 기준 단위 :";
			// 
			// checkBoxStampWongam
			// 
			this.checkBoxStampWongam.Location = new System.Drawing.Point(20, 84);
			this.checkBoxStampWongam.Name = "checkBoxStampWongam";
			this.checkBoxStampWongam.Size = new System.Drawing.Size(337, 24);
			this.checkBoxStampWongam.TabIndex = 20;
			this.checkBoxStampWongam.Text = "수입, 지출 결의서에 원감님 도장란 출력";
			// 
			// checkBoxOldMedicalAidlInsurance
			// 
			this.checkBoxOldMedicalAidlInsurance.Location = new System.Drawing.Point(40, 304);
			this.checkBoxOldMedicalAidlInsurance.Name = "checkBoxOldMedicalAidlInsurance";
			this.checkBoxOldMedicalAidlInsurance.Size = new System.Drawing.Size(127, 24);
			this.checkBoxOldMedicalAidlInsurance.TabIndex = 16;
			this.checkBoxOldMedicalAidlInsurance.Text = "건강보험 계산시 요양 보험료도 함께 포함";
			this.checkBoxOldMedicalAidlInsurance.Visible = false;
			this.checkBoxOldMedicalAidlInsurance.CheckedChanged += new System.EventHandler(this.checkBoxOldMedicalAidlInsurance_CheckedChanged);
			// 
			// checkBoxPrevMonthSumChk
			// 
			this.checkBoxPrevMonthSumChk.Location = new System.Drawing.Point(20, 55);
			this.checkBoxPrevMonthSumChk.Name = "checkBoxPrevMonthSumChk";
			this.checkBoxPrevMonthSumChk.Size = new System.Drawing.Size(337, 24);
			this.checkBoxPrevMonthSumChk.TabIndex = 15;
			this.checkBoxPrevMonthSumChk.Text = "지난 달 잔액을 이번달 수입에 포함 (권장 안함)";
			// 
			// checkBoxCashNoteMonth
			// 
			this.checkBoxCashNoteMonth.Location = new System.Drawing.Point(20, 24);
			this.checkBoxCashNoteMonth.Name = "checkBoxCashNoteMonth";
			this.checkBoxCashNoteMonth.Size = new System.Drawing.Size(337, 24);
			this.checkBoxCashNoteMonth.TabIndex = 14;
			this.checkBoxCashNoteMonth.Text = "현금출납부의 월계에 지난 달 이월금을 포함시킴";
			this.checkBoxCashNoteMonth.CheckedChanged += new System.EventHandler(this.checkBoxCashNoteMonth_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioButtonChildAge3);
			this.panel1.Controls.Add(this.radioButtonChildAge1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Location = new System.Drawing.Point(13, 108);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(277, 19);
			this.panel1.TabIndex = 20;
			// 
			// radioButtonChildAge3
			// 
			this.radioButtonChildAge3.Location = new System.Drawing.Point(190, 3);
			this.radioButtonChildAge3.Name = "radioButtonChildAge3";
			this.radioButtonChildAge3.Size = new System.Drawing.Size(85, 24);
			this.radioButtonChildAge3.TabIndex = 18;
			this.radioButtonChildAge3.Text = "3 월생부터";
			// 
			// radioButtonChildAge1
			// 
			this.radioButtonChildAge1.Location = new System.Drawing.Point(106, 3);
			this.radioButtonChildAge1.Name = "radioButtonChildAge1";
			this.radioButtonChildAge1.Size = new System.Drawing.Size(87, 24);
			this.radioButtonChildAge1.TabIndex = 17;
			this.radioButtonChildAge1.Text = "1 월생부터";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(7, 8);
			this.label2.Name = "label2";
			this.label2.TabIndex = 19;
			this.label2.Text = "나이 계산 기준 :";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.checkBoxStamp1);
			this.groupBox4.Controls.Add(this.buttonStampDelete);
			this.groupBox4.Controls.Add(this.buttonStamp);
			this.groupBox4.Controls.Add(this.pictureBoxStamp);
			this.groupBox4.Location = new System.Drawing.Point(396, 18);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(369, 112);
			this.groupBox4.TabIndex = 17;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = " 어린이집원장 도장 관리 (60 x 60 픽셀)";
			// 
			// checkBoxStamp1
			// 
			this.checkBoxStamp1.Location = new System.Drawing.Point(98, 28);
			this.checkBoxStamp1.Name = "checkBoxStamp1";
			this.checkBoxStamp1.Size = new System.Drawing.Size(223, 24);
			this.checkBoxStamp1.TabIndex = 12;
			this.checkBoxStamp1.Text = "결의서의 [시설장] 란 출력";
			this.checkBoxStamp1.CheckedChanged += new System.EventHandler(this.checkBoxStamp1_CheckedChanged);
			// 
			// buttonStampDelete
			// 
			this.buttonStampDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonStampDelete.Location = new System.Drawing.Point(230, 67);
			this.buttonStampDelete.Name = "buttonStampDelete";
			this.buttonStampDelete.Size = new System.Drawing.Size(122, 23);
			this.buttonStampDelete.TabIndex = 11;
			this.buttonStampDelete.Text = "도장 이미지 삭제";
			this.buttonStampDelete.Click += new System.EventHandler(this.buttonStampDelete_Click);
			// 
			// buttonStamp
			// 
			this.buttonStamp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonStamp.Location = new System.Drawing.Point(97, 67);
			this.buttonStamp.Name = "buttonStamp";
			this.buttonStamp.Size = new System.Drawing.Size(130, 23);
			this.buttonStamp.TabIndex = 1;
			this.buttonStamp.Text = "도장 이미지 등록";
			this.buttonStamp.Click += new System.EventHandler(this.buttonStamp_Click);
			// 
			// pictureBoxStamp
			// 
			this.pictureBoxStamp.BackColor = System.Drawing.Color.White;
			this.pictureBoxStamp.Location = new System.Drawing.Point(20, 29);
			this.pictureBoxStamp.Name = "pictureBoxStamp";
			this.pictureBoxStamp.Size = new System.Drawing.Size(60, 60);
			this.pictureBoxStamp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxStamp.TabIndex = 0;
			this.pictureBoxStamp.TabStop = false;
			// 
			// checkBoxStamp6
			// 
			this.checkBoxStamp6.Location = new System.Drawing.Point(98, 51);
			this.checkBoxStamp6.Name = "checkBoxStamp6";
			this.checkBoxStamp6.Size = new System.Drawing.Size(223, 24);
			this.checkBoxStamp6.TabIndex = 17;
			this.checkBoxStamp6.Text = "[연말정산영수증] 출력";
			this.checkBoxStamp6.CheckedChanged += new System.EventHandler(this.checkBoxStamp6_CheckedChanged);
			// 
			// checkBoxStamp5
			// 
			this.checkBoxStamp5.Location = new System.Drawing.Point(98, 28);
			this.checkBoxStamp5.Name = "checkBoxStamp5";
			this.checkBoxStamp5.Size = new System.Drawing.Size(223, 24);
			this.checkBoxStamp5.TabIndex = 15;
			this.checkBoxStamp5.Text = "[보육료 영수증] 출력";
			this.checkBoxStamp5.CheckedChanged += new System.EventHandler(this.checkBoxStamp5_CheckedChanged);
			// 
			// checkBoxStamp4
			// 
			this.checkBoxStamp4.Location = new System.Drawing.Point(45, 516);
			this.checkBoxStamp4.Name = "checkBoxStamp4";
			this.checkBoxStamp4.Size = new System.Drawing.Size(223, 24);
			this.checkBoxStamp4.TabIndex = 16;
			this.checkBoxStamp4.Text = "결의서의 [총계정원장등재] 란 출력";
			this.checkBoxStamp4.Visible = false;
			this.checkBoxStamp4.CheckedChanged += new System.EventHandler(this.checkBoxStamp4_CheckedChanged);
			// 
			// checkBoxStamp3
			// 
			this.checkBoxStamp3.Location = new System.Drawing.Point(210, 511);
			this.checkBoxStamp3.Name = "checkBoxStamp3";
			this.checkBoxStamp3.Size = new System.Drawing.Size(223, 24);
			this.checkBoxStamp3.TabIndex = 14;
			this.checkBoxStamp3.Text = "결의서의 [현금출납부등재] 란 출력";
			this.checkBoxStamp3.Visible = false;
			this.checkBoxStamp3.CheckedChanged += new System.EventHandler(this.checkBoxStamp3_CheckedChanged);
			// 
			// checkBoxStamp2
			// 
			this.checkBoxStamp2.Location = new System.Drawing.Point(67, 383);
			this.checkBoxStamp2.Name = "checkBoxStamp2";
			this.checkBoxStamp2.Size = new System.Drawing.Size(223, 24);
			this.checkBoxStamp2.TabIndex = 13;
			this.checkBoxStamp2.Text = "결의서의 [발의] 란 출력";
			this.checkBoxStamp2.Visible = false;
			this.checkBoxStamp2.CheckedChanged += new System.EventHandler(this.checkBoxStamp2_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.buttonTStampDelete);
			this.groupBox3.Controls.Add(this.buttonTStamp);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.pictureBoxStamp2);
			this.groupBox3.Location = new System.Drawing.Point(396, 314);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(369, 111);
			this.groupBox3.TabIndex = 18;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = " 담당자 도장 관리 (60 x 60 픽셀)";
			// 
			// buttonTStampDelete
			// 
			this.buttonTStampDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonTStampDelete.Location = new System.Drawing.Point(230, 66);
			this.buttonTStampDelete.Name = "buttonTStampDelete";
			this.buttonTStampDelete.Size = new System.Drawing.Size(122, 23);
			this.buttonTStampDelete.TabIndex = 11;
			this.buttonTStampDelete.Text = "도장 이미지 삭제";
			this.buttonTStampDelete.Click += new System.EventHandler(this.buttonTStampDelete_Click);
			// 
			// buttonTStamp
			// 
			this.buttonTStamp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonTStamp.Location = new System.Drawing.Point(97, 66);
			this.buttonTStamp.Name = "buttonTStamp";
			this.buttonTStamp.Size = new System.Drawing.Size(130, 23);
			this.buttonTStamp.TabIndex = 1;
			this.buttonTStamp.Text = "도장 이미지 등록";
			this.buttonTStamp.Click += new System.EventHandler(this.buttonTStamp_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(96, 33);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(271, 19);
			this.label1.TabIndex = 12;
			this.label1.Text = "결의서의 담당자란에 출력됩니다";
			// 
			// pictureBoxStamp2
			// 
			this.pictureBoxStamp2.BackColor = System.Drawing.Color.White;
			this.pictureBoxStamp2.Location = new System.Drawing.Point(20, 29);
			this.pictureBoxStamp2.Name = "pictureBoxStamp2";
			this.pictureBoxStamp2.Size = new System.Drawing.Size(60, 60);
			this.pictureBoxStamp2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxStamp2.TabIndex = 0;
			this.pictureBoxStamp2.TabStop = false;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.checkBoxStamp5);
			this.groupBox5.Controls.Add(this.pictureBoxStampOS);
			this.groupBox5.Controls.Add(this.buttonRegisterOS);
			this.groupBox5.Controls.Add(this.buttonDeleteOS);
			this.groupBox5.Controls.Add(this.checkBoxStamp6);
			this.groupBox5.Location = new System.Drawing.Point(396, 159);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(369, 125);
			this.groupBox5.TabIndex = 19;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "직인 도장 관리 (120 x 120 픽셀)";
			// 
			// pictureBoxStampOS
			// 
			this.pictureBoxStampOS.BackColor = System.Drawing.Color.White;
			this.pictureBoxStampOS.Location = new System.Drawing.Point(20, 31);
			this.pictureBoxStampOS.Name = "pictureBoxStampOS";
			this.pictureBoxStampOS.Size = new System.Drawing.Size(60, 60);
			this.pictureBoxStampOS.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxStampOS.TabIndex = 13;
			this.pictureBoxStampOS.TabStop = false;
			// 
			// buttonRegisterOS
			// 
			this.buttonRegisterOS.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonRegisterOS.Location = new System.Drawing.Point(97, 83);
			this.buttonRegisterOS.Name = "buttonRegisterOS";
			this.buttonRegisterOS.Size = new System.Drawing.Size(130, 23);
			this.buttonRegisterOS.TabIndex = 13;
			this.buttonRegisterOS.Text = "도장 이미지 등록";
			this.buttonRegisterOS.Click += new System.EventHandler(this.buttonRegisterOS_Click);
			// 
			// buttonDeleteOS
			// 
			this.buttonDeleteOS.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDeleteOS.Location = new System.Drawing.Point(230, 83);
			this.buttonDeleteOS.Name = "buttonDeleteOS";
			this.buttonDeleteOS.Size = new System.Drawing.Size(122, 23);
			this.buttonDeleteOS.TabIndex = 14;
			this.buttonDeleteOS.Text = "도장 이미지 삭제";
			this.buttonDeleteOS.Click += new System.EventHandler(this.buttonDeleteOS_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.comboBoxStampRange);
			this.groupBox6.Controls.Add(this.label8);
			this.groupBox6.Controls.Add(this.textBoxStampTitle3);
			this.groupBox6.Controls.Add(this.label7);
			this.groupBox6.Controls.Add(this.textBoxStampTitle2);
			this.groupBox6.Controls.Add(this.textBoxStampTitle1);
			this.groupBox6.Controls.Add(this.label5);
			this.groupBox6.Controls.Add(this.label4);
			this.groupBox6.Controls.Add(this.buttonSaveStampTitle);
			this.groupBox6.Location = new System.Drawing.Point(17, 441);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(748, 61);
			this.groupBox6.TabIndex = 15;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = " 결의서 양식 관리";
			// 
			// comboBoxStampRange
			// 
			this.comboBoxStampRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStampRange.Items.AddRange(new object[] {
																	"결의서 도장 2 칸",
																	"결의서 도장 3 칸"});
			this.comboBoxStampRange.Location = new System.Drawing.Point(527, 26);
			this.comboBoxStampRange.Name = "comboBoxStampRange";
			this.comboBoxStampRange.Size = new System.Drawing.Size(121, 20);
			this.comboBoxStampRange.TabIndex = 10;
			this.comboBoxStampRange.SelectedIndexChanged += new System.EventHandler(this.comboBoxStampRange_SelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(474, 30);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(67, 21);
			this.label8.TabIndex = 11;
			this.label8.Text = "도장란 :";
			// 
			// textBoxStampTitle3
			// 
			this.textBoxStampTitle3.Location = new System.Drawing.Point(381, 26);
			this.textBoxStampTitle3.Name = "textBoxStampTitle3";
			this.textBoxStampTitle3.Size = new System.Drawing.Size(76, 21);
			this.textBoxStampTitle3.TabIndex = 9;
			this.textBoxStampTitle3.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(320, 30);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(57, 21);
			this.label7.TabIndex = 8;
			this.label7.Text = "결재란3 :";
			// 
			// textBoxStampTitle2
			// 
			this.textBoxStampTitle2.Location = new System.Drawing.Point(226, 26);
			this.textBoxStampTitle2.Name = "textBoxStampTitle2";
			this.textBoxStampTitle2.Size = new System.Drawing.Size(76, 21);
			this.textBoxStampTitle2.TabIndex = 7;
			this.textBoxStampTitle2.Text = "";
			// 
			// textBoxStampTitle1
			// 
			this.textBoxStampTitle1.Location = new System.Drawing.Point(75, 26);
			this.textBoxStampTitle1.Name = "textBoxStampTitle1";
			this.textBoxStampTitle1.Size = new System.Drawing.Size(76, 21);
			this.textBoxStampTitle1.TabIndex = 5;
			this.textBoxStampTitle1.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(168, 30);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(61, 21);
			this.label5.TabIndex = 6;
			this.label5.Text = "결재란2 :";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(14, 30);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(66, 21);
			this.label4.TabIndex = 2;
			this.label4.Text = "결재란1 :";
			// 
			// buttonSaveStampTitle
			// 
			this.buttonSaveStampTitle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSaveStampTitle.Location = new System.Drawing.Point(662, 24);
			this.buttonSaveStampTitle.Name = "buttonSaveStampTitle";
			this.buttonSaveStampTitle.TabIndex = 0;
			this.buttonSaveStampTitle.Text = "설정 저장";
			this.buttonSaveStampTitle.Click += new System.EventHandler(this.buttonSaveStampTitle_Click);
			// 
			// FormSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ClientSize = new System.Drawing.Size(779, 547);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.checkBoxStamp2);
			this.Controls.Add(this.checkBoxStamp3);
			this.Controls.Add(this.checkBoxStamp4);
			this.Controls.Add(this.groupBox6);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormSetup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "이지노트 환경설정";
			this.TopMost = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormSetup_Load);
			this.Activated += new System.EventHandler(this.FormSetup_Activated);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closes the form only when a ledger password has been entered; with an empty box it warns
		/// and keeps the form open. The designer sets this button to invisible.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// 장부 암호가 등록되어있지 않다면 메세지를 띄운다
			if(textBoxManager.Text.Length <1 )
			{
				// The warning title and text both use the main form's program title, so the
				// message follows whatever name that field holds.
				System.Windows.Forms.MessageBox.Show(FormZalveNixMain.is_ezTitle + " 암호를 꼭 설정해주십시오." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
				return ;
			}
			this.Close() ;
		}

		/// <summary>
		/// Intentionally left empty: the settings are loaded in FormSetup_Activated, which runs
		/// each time the form regains focus, not just once.
		/// </summary>
		private void FormSetup_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The button labelled as changing the password delegates all of its validation and saving
		/// to saveSetup.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			saveSetup() ;
		}
		/// <summary>
		/// Stores a new main ledger password. Every data row belonging to this ledger carries the
		/// password text in its noteid column, so the method must rename noteid from the old
		/// password to the new one in every table. Otherwise the rows would stay attached to a key
		/// that no longer opens the ledger.
		/// </summary>
		private void saveSetup()
		{
			// 장부 암호가 등록되어있지 않다면 메세지를 띄운다
			string s_sql = "" ;
			// The old key is the password the main form currently holds. A null value becomes ""
			// so that the WHERE clauses below compare against an empty string and do not receive a
			// null parameter.
			string s_oldNoteid = FormZalveNixMain.is_password ?? "" ;

			// The length is counted on the text as typed, so "ab" (2 characters) is rejected and
			// "abc" passes.
			if(textBoxManager.Text.Length <3 )
			{
				System.Windows.Forms.MessageBox.Show("암호는 3 글자 이상이어야합니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
				return ;
			}
			// Refuses a main password equal to the additional one. If both ledgers had the same
			// noteid, their rows could no longer be told apart.
			if(textBoxManager.Text.Trim() == textBoxOwner.Text.Trim() )
			{
				System.Windows.Forms.MessageBox.Show("기본 장부 암호와 추가 장부 암호가 같습니다.\r\n\r\n암호를 다렇게 입력해주십시오." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
				return ;
			}
			// The same open-if-closed step appears in every handler, because each handler closes
			// the connection when it finishes.
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			// The UPDATE has no WHERE clause, so it sets managerPassword on every row of
			// zalveNixInformation. This form treats that table as a single settings row.
			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			s_sql += "\t\tmanagerPassword = ? " ;

			// Every statement below is given tx. OleDb requires a command on a connection that has
			// a pending transaction to be enlisted in it, and sharing tx means the password change
			// and all 27 renames commit or roll back together.
			OleDbTransaction tx = oleDbConnection1.BeginTransaction() ;
			try
			{
			// The first statement stores the trimmed password in the settings row.
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@managerPassword" , textBoxManager.Text.Trim() ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			// Each table name has the main form's postfix appended, so the same statements reach
			// whichever set of tables that postfix selects.
			s_sql = " update addGovTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			// OleDb binds ? placeholders by position and ignores the parameter names. The first
			// value added fills SET noteid and the second fills the WHERE clause, so the two
			// AddWithValue calls must stay in this order.
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			// The budget tables follow the same rename pattern: set noteid to the new password
			// where it equals the old one.
			s_sql = " update budgetAddIncomeTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update budgetAddOutputTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update budgetIncomeTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update budgetOutputTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update calendarNoteMemoTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update chargeMemoTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update chargeTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			// The child, class, consumable, employee and fixture tables are renamed the same way.
			// Every table keyed by noteid needs a block here and a matching one in
			// saveOwnerPassword, or its rows keep the old key.
			s_sql = " update childTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update classTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update consumableTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update employTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update fixtureTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			// noteData is renamed inside the same transaction as the other tables, so a failure on
			// any later table also undoes this change.
			s_sql = " update noteData" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update payTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update scheduleTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update sCodeChangeTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update toDoCheckTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update bankNoteTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			// Both childAttendanceTable and childAttendTable are renamed; each is a separate table
			// and needs its own statement.
			s_sql = " update childAttendanceTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update childAttendTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update govMonth" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update reportBudgetMemo" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			// The four group tables at the end complete the list of 27 postfixed tables.
			s_sql = " update fixtureGroup" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update movieGroup" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update toyGroup" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update bookGroup" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxManager.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_oldNoteid ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();
			// The commit runs only after all 28 statements (the password update plus 27 renames)
			// have succeeded.
			tx.Commit() ;
			}
			catch( Exception )
			{
				// On any failure, the rollback undoes the password change and every rename. The
				// connection is closed and the exception rethrown, so the success message, the
				// flag and the Close below are skipped.
				tx.Rollback() ;
				oleDbConnection1.Close() ;
				throw ;
			}

			// This close is reached only after a successful commit.
			oleDbConnection1.Close() ;

			System.Windows.Forms.MessageBox.Show("암호를 저장하였습니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
			// Recorded before the form closes so checkPasswordSave can report the change
			// afterwards.
			ib_passSave = true ;

			this.Close() ;
		}

		/// <summary>
		/// Stores the additional ledger password. It rejects a value equal to the stored main
		/// password, reads the current ownerPassword as the old key, and then in one transaction
		/// writes ownerPassword and renames noteid from that old key to the new text in the same 27
		/// tables.
		/// </summary>
		private void saveOwnerPassword()
		{
			string s_sql = "" ;
			// Receives the stored managerPassword read below, and is used only for the collision
			// check.
			string s_oldOwner = "" ;
			string s_ownerPassword = "" ;

			if(textBoxOwner.Text.Length <3 )
			{
				System.Windows.Forms.MessageBox.Show("암호는 3 글자 이상이어야합니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
				return ;
			}
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " select " ;
			s_sql += "\t\tmanagerPassword " ;
			s_sql += "\tfrom " ;
			s_sql += "\t\tzalveNixInformation " ;
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand( s_sql , oleDbConnection1 ) ;

			try
			{
				// ExecuteScalar returns the first column of the first row. With no row it returns
				// null, so ToString throws and the catch turns the result into "". A DBNull value
				// also becomes "", because its ToString is empty.
				s_oldOwner = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch( Exception )
			{
				s_oldOwner = "" ;
			}
			oleDbCommand1.Dispose();
			// This is an exact, case-sensitive comparison with the stored main password. The
			// connection this method opened is closed before the early return.
			if(s_oldOwner == textBoxOwner.Text )
			{
				System.Windows.Forms.MessageBox.Show("해당 추가 암호는 이미 기존 암호로 사용중입니다.\r\n\r\n다른 암호를 입력해주십시오." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation) ;
				oleDbConnection1.Close() ;
				return ;
			}
			s_sql = " select " ;
			s_sql += "\t\townerPassword " ;
			s_sql += "\tfrom " ;
			s_sql += "\t\tzalveNixInformation " ;
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand( s_sql , oleDbConnection1 ) ;

			try
			{
				// The old additional password serves as the key to rename. When none is stored it
				// is "", so the WHERE clauses below match rows whose noteid is an empty string.
				s_ownerPassword = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch( Exception )
			{
				s_ownerPassword = "" ;
			}

			oleDbCommand1.Dispose();

			s_sql = " update ";
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			s_sql += "\t\townerPassword = ? ";
			
			// As in saveSetup, each command is enlisted in tx, so the ownerPassword write and
			// every rename commit together.
			OleDbTransaction tx = oleDbConnection1.BeginTransaction() ;
			try
			{
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			// Unlike the main-password path, the text is stored exactly as typed here, without
			// Trim.
			oleDbCommand1.Parameters.AddWithValue( "@ownerPassword" , textBoxOwner.Text ) ;

			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			// This covers the same 27 tables as saveSetup, with the last nine in a different
			// order. Order has no effect, because each statement touches only its own table.
			s_sql = " update addGovTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			// The second positional parameter is the previously stored additional password, so
			// only that ledger's rows move.
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update budgetAddIncomeTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update budgetAddOutputTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update budgetIncomeTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update budgetOutputTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update calendarNoteMemoTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update chargeMemoTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update chargeTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update childTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update classTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update consumableTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update employTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update fixtureTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update noteData" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update payTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update scheduleTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update sCodeChangeTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update toDoCheckTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			// From here on, the group, memo, attendance and bank tables are renamed in the reverse
			// of saveSetup's order.
			s_sql = " update bookGroup" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update toyGroup" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update movieGroup" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update fixtureGroup" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update reportBudgetMemo" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update govMonth" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update childAttendTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update childAttendanceTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			s_sql = " update bankNoteTable" + FormZalveNixMain.is_postfix ;
			s_sql += " set noteid = ?" ;
			s_sql += " where noteid = ?" ;

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 , tx ) ;
			oleDbCommand1.Parameters.AddWithValue( "@noteid" , textBoxOwner.Text ) ;
			oleDbCommand1.Parameters.AddWithValue( "@oldNoteid" , s_ownerPassword ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();
			// The commit runs only after the ownerPassword write and all 27 renames have
			// succeeded.
			tx.Commit() ;
			}
			catch( Exception )
			{
				// Rolls back everything in tx, closes the connection and rethrows, so no success
				// message is shown and the form stays open.
				tx.Rollback() ;
				oleDbConnection1.Close() ;
				throw ;
			}

			oleDbConnection1.Close() ;

			oleDbConnection1.Close() ;

			// This message and the flag below are reached only after a successful commit.
			System.Windows.Forms.MessageBox.Show("암호를 저장하였습니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;

			ib_passSave = true ;

			this.Close() ;
		}

		/// <summary>
		/// Reports whether either password save committed during this form's lifetime. The flag is
		/// never reset once set.
		/// </summary>
		public bool checkPasswordSave()
		{
			return ib_passSave ;
		}

		private void textBoxOwner_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Handler for the hidden additional-password button. It checks, using trimmed text, that
		/// the two passwords differ before saving the additional one.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{

			if(textBoxManager.Text.Trim() == textBoxOwner.Text.Trim() )
			{
				System.Windows.Forms.MessageBox.Show("기본 장부 암호와 추가 장부 암호가 같습니다.\r\n\r\n암호를 다렇게 입력해주십시오." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
				return ;
			}

			saveOwnerPassword();
		}

		/// <summary>
		/// Returns the line-type choice as an integer: 1 when the multi-line box is checked and 0
		/// otherwise. This is the same encoding buttonSave_Click writes to lineType.
		/// </summary>
		public int getLineType()
		{
			if( checkBoxLineType.Checked )
			{
				return 1 ;
			}
			else
			{
				return 0 ;
			}
		}

		/// <summary>
		/// Writes all general settings in one UPDATE built from fixed literals chosen by the
		/// controls. When the budget unit differs from the one last read, it then rescales stored
		/// amounts in five tables. Afterwards it tells the MDI parent to reload its cash and
		/// budget-base data.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			string s = "" ;
			// Set to 1000 or 1 alongside the SQL text, and compared below with ii_oldBudgetBase.
			int budgetBase = 0 ;

			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s = " update " ;
			s += "\t\tzalveNixInformation " ;
			s += "\tset " ;

			// Each flag is stored as 'Y' or 'N'. Every SET clause ends with a comma except the
			// final prevMonthSumChk clause, so a new clause must be inserted before that one.
			if(checkBoxCashNoteMonth.Checked)
			{
				s += "\t\tcashNoteMonth = 'Y', " ;
			}
			else
			{
				s += "\t\tcashNoteMonth = 'N', " ;
			}
			if(checkBoxShowUserMemo.Checked)
			{
				s += "\t\tshowUserMemo = 'Y', " ;
			}
			else
			{
				s += "\t\tshowUserMemo = 'N', " ;
			}
			if(checkBoxOldMedicalAidlInsurance.Checked)
			{
				s += "\t\tOldMedicalAidlInsurance = 'Y', " ;
			}
			else
			{
				s += "\t\tOldMedicalAidlInsurance = 'N', " ;
			}
			if(checkBoxStampWongam.Checked)
			{
				s += "\t\tstampWongamChk = 'Y', " ;
			}
			else
			{
				s += "\t\tstampWongamChk = 'N', " ;
			}
			// The child-age setting is stored as 1 when the first radio button is checked and as 3
			// otherwise, including when neither radio button is checked.
			if(radioButtonChildAge1.Checked)
			{
				s += "\t\tchildAgeIndex = 1, " ;
			}
			else
			{
				s += "\t\tchildAgeIndex = 3, " ;
			}
			if(checkBoxShowPrintDate.Checked)
			{
				s += "\t\tshowPrintDate = 'Y', " ;
			}
			else
			{
				s += "\t\tshowPrintDate = 'N', " ;
			}
			// Example: choosing "1,000 원" stores 1000 and sets budgetBase to 1000; any other state
			// stores 1.
			if(radioButtonBudget1000.Checked)
			{
				budgetBase = 1000 ;
				s += "\t\tbudgetBaseMoney = 1000, " ;
			}
			else
			{
				s += "\t\tbudgetBaseMoney = 1, " ;
				budgetBase = 1 ;
			}
			// lineType uses 1 and 0, matching getLineType.
			if(checkBoxLineType.Checked)
			{
				s += "\t\tlineType = 1, " ;
			}
			else
			{
				s += "\t\tlineType = 0, " ;
			}
			if(checkBoxPrevMonthSumChk.Checked)
			{
				s += "\t\tprevMonthSumChk = 'Y' " ;
			}
			else
			{
				s += "\t\tprevMonthSumChk = 'N' " ;
			}
			// This UPDATE runs without a transaction and has no WHERE clause, so the settings row
			// is already saved even if a rescale statement below fails.
			oleDbCommand1 = new OleDbCommand( s , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			// Rescaling runs only when the unit changed. Going from 1000 to 1 multiplies stored
			// amounts, so 25 becomes 25000; going from 1 to 1000 divides, so 25000 becomes 25.
			if(ii_oldBudgetBase != budgetBase)
			{
				s = " update " ;
				s += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " " ;
				s += "\tset " ;
				if(budgetBase ==1 )
				{
					s += "\t\tbudget = budget * 1000 " ;
				}
				else
				{
					s += "\t\tbudget = budget / 1000 " ;
				}

				// Each table is rescaled by its own statement, with no shared transaction, so they
				// commit one at a time.
				oleDbCommand1 = new OleDbCommand( s , oleDbConnection1 ) ;
				oleDbCommand1.ExecuteNonQuery() ;
				oleDbCommand1.Dispose();

				s = " update " ;
				s += "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " " ;
				s += "\tset " ;
				if(budgetBase ==1 )
				{
					s += "\t\tbudget = budget * 1000 " ;
				}
				else
				{
					s += "\t\tbudget = budget / 1000 " ;
				}

				oleDbCommand1 = new OleDbCommand( s , oleDbConnection1 ) ;
				oleDbCommand1.ExecuteNonQuery() ;
				oleDbCommand1.Dispose();

				s = " update " ;
				s += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " " ;
				s += "\tset " ;
				if(budgetBase ==1 )
				{
					s += "\t\tbudget = budget * 1000 " ;
				}
				else
				{
					s += "\t\tbudget = budget / 1000 " ;
				}

				oleDbCommand1 = new OleDbCommand( s , oleDbConnection1 ) ;
				oleDbCommand1.ExecuteNonQuery() ;
				oleDbCommand1.Dispose();

				s = " update " ;
				s += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " " ;
				s += "\tset " ;
				if(budgetBase ==1 )
				{
					s += "\t\tbudget = budget * 1000 " ;
				}
				else
				{
					s += "\t\tbudget = budget / 1000 " ;
				}

				oleDbCommand1 = new OleDbCommand( s , oleDbConnection1 ) ;
				oleDbCommand1.ExecuteNonQuery() ;
				oleDbCommand1.Dispose();

				s = " update " ;
				// sCodeChangeTable keeps four amount columns, and all four are scaled by the same
				// factor so they stay consistent with the budget tables.
				s += "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " " ;
				s += "\tset " ;
				if(budgetBase ==1 )
				{
					s += "\t\tfromBudget = fromBudget * 1000, " ;
					s += "\t\ttoBudget = toBudget * 1000, " ;
					s += "\t\tfromChange = fromChange * 1000, " ;
					s += "\t\ttoChange = toChange * 1000 " ;
				}
				else
				{
					s += "\t\tfromBudget = fromBudget / 1000, " ;
					s += "\t\ttoBudget = toBudget / 1000, " ;
					s += "\t\tfromChange = fromChange / 1000, " ;
					s += "\t\ttoChange = toChange / 1000 " ;
				}

				oleDbCommand1 = new OleDbCommand( s , oleDbConnection1 ) ;
				oleDbCommand1.ExecuteNonQuery() ;
				oleDbCommand1.Dispose();
			}
			// The flag is set after the connection closes, so checkCashNoteMonthSaved reports true
			// only when every statement above completed.
			oleDbConnection1.Close() ;
			ib_cashNoteMonthSave = true ;
			// The two reload calls that follow cast MdiParent to the main form. They need this
			// form to be shown as an MDI child of FormZalveNixMain; without a parent the cast
			// yields null and the call throws.
			System.Windows.Forms.MessageBox.Show("환경설정을 저장하였습니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
			((FormZalveNixMain)this.MdiParent).reloadCashManager();
			((FormZalveNixMain)this.MdiParent).reloadBudgetBase();
		}

		/// <summary>
		/// Reports whether the general settings were saved at least once while this form existed.
		/// </summary>
		public bool checkCashNoteMonthSaved()
		{
			return ib_cashNoteMonthSave ;
		}

		/// <summary>
		/// Registers the director's stamp. It loads the chosen file into the preview first, which
		/// also tests that the file is an image, and then stores only the file path in stamp1. The
		/// stamp is shown again only while the file stays at that path.
		/// </summary>
		private void buttonStamp_Click(object sender, System.EventArgs e)
		{
			string s_sql = "" ;
			string s_fileName = "" ;
			string is_folderName = System.Windows.Forms.Application.StartupPath;

			// Cancelling the dialog leaves both the preview and the stored path unchanged.
			if(openFileDialog1.ShowDialog() != DialogResult.OK ) return;

			s_fileName = openFileDialog1.FileName.ToString() ;

			try
			{
				// Image.FromFile keeps the file open for as long as the preview image exists. If
				// loading fails, the preview keeps its previous image and the method returns
				// before touching the database.
				pictureBoxStamp.Image = System.Drawing.Image.FromFile( s_fileName );
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show("올바른 이미지 파일이 아닙니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
				return ;
			}
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			// With no WHERE clause, the path is written to every row of the settings table.
			s_sql += "\t\tstamp1 = ?" ;
			
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.Parameters.AddWithValue( "@stamp1" , s_fileName ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
		}

		/// <summary>
		/// Unlike the flags saved by buttonSave_Click, each stamp check box is written to the
		/// database as soon as it is toggled. The ib_load guard stops that write while
		/// FormSetup_Activated is filling the box.
		/// </summary>
		private void checkBoxStamp1_CheckedChanged(object sender, System.EventArgs e)
		{
		
			if(ib_load == true) return ;
			string s_sql = "" ;
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			// The flag is stored as 'Y' when checked and 'N' when cleared, the same encoding
			// FormSetup_Activated reads back from stamp1Chk.
			if( checkBoxStamp1.Checked == true )
			{
				s_sql += "\t\tstamp1Chk = 'Y' " ;
			}
			else
			{
				s_sql += "\t\tstamp1Chk = 'N' " ;
			}
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
		}

		/// <summary>
		/// Same immediate-save pattern for stamp2Chk. The designer hides this box, but
		/// FormSetup_Activated still sets it from the stored value.
		/// </summary>
		private void checkBoxStamp2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ib_load == true) return ;
			string s_sql = "" ;
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			if( checkBoxStamp2.Checked == true )
			{
				s_sql += "\t\tstamp2Chk = 'Y' " ;
			}
			else
			{
				s_sql += "\t\tstamp2Chk = 'N' " ;
			}

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
		}

		/// <summary>
		/// Same immediate-save pattern for stamp3Chk. This box is also hidden by the designer.
		/// </summary>
		private void checkBoxStamp3_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ib_load == true) return ;
			string s_sql = "" ;
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			if( checkBoxStamp3.Checked == true )
			{
				s_sql += "\t\tstamp3Chk = 'Y' " ;
			}
			else
			{
				s_sql += "\t\tstamp3Chk = 'N' " ;
			}

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
		}

		/// <summary>
		/// Same immediate-save pattern for stamp4Chk, whose box is hidden as well.
		/// </summary>
		private void checkBoxStamp4_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ib_load == true) return ;
			string s_sql = "" ;
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			if( checkBoxStamp4.Checked == true )
			{
				s_sql += "\t\tstamp4Chk = 'Y' " ;
			}
			else
			{
				s_sql += "\t\tstamp4Chk = 'N' " ;
			}

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
		}

		/// <summary>
		/// Same immediate-save pattern for stamp5Chk, shown in the official-seal group.
		/// </summary>
		private void checkBoxStamp5_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ib_load == true) return ;
			string s_sql = "" ;
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			if( checkBoxStamp5.Checked == true )
			{
				s_sql += "\t\tstamp5Chk = 'Y' " ;
			}
			else
			{
				s_sql += "\t\tstamp5Chk = 'N' " ;
			}

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
		}

		/// <summary>
		/// Same immediate-save pattern for stamp6Chk, the second check box in the official-seal
		/// group.
		/// </summary>
		private void checkBoxStamp6_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ib_load == true) return ;
			string s_sql = "" ;
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			if( checkBoxStamp6.Checked == true )
			{
				s_sql += "\t\tstamp6Chk = 'Y' " ;
			}
			else
			{
				s_sql += "\t\tstamp6Chk = 'N' " ;
			}

			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
		}

		/// <summary>
		/// Clears the director's stamp by storing a single space in stamp1. On the next activation,
		/// Image.FromFile(" ") throws, the exception is swallowed, and no image is shown for it.
		/// </summary>
		private void buttonStampDelete_Click(object sender, System.EventArgs e)
		{
			string s_sql = "" ;
		
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			s_sql += "\t\tstamp1 = ' '" ;
			
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
			// The preview is cleared only after the database write has run.
			pictureBoxStamp.Image = null ;
		}

		/// <summary>
		/// Clears the staff stamp stored in stamp2 the same way, with a single space, and then
		/// empties its preview.
		/// </summary>
		private void buttonTStampDelete_Click(object sender, System.EventArgs e)
		{
			string s_sql = "" ;
			
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			s_sql += "\t\tstamp2 = ' '" ;
			
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
			pictureBoxStamp2.Image = null ;
		}

		/// <summary>
		/// Registers the staff stamp in the same way as buttonStamp_Click: it previews the file as
		/// a validity check and stores only its path, here in stamp2.
		/// </summary>
		private void buttonTStamp_Click(object sender, System.EventArgs e)
		{
			string s_sql = "" ;
			string s_fileName = "" ;
			string is_folderName = System.Windows.Forms.Application.StartupPath;

			if(openFileDialog1.ShowDialog() != DialogResult.OK ) return ;

			s_fileName = openFileDialog1.FileName.ToString() ;

			try
			{
				// A file that cannot be loaded as an image ends the method before any database
				// write.
				pictureBoxStamp2.Image = System.Drawing.Image.FromFile( s_fileName );
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show("올바른 이미지 파일이 아닙니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
				return ;
			}

			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			s_sql += "\t\tstamp2 = ?" ;
			
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.Parameters.AddWithValue( "@stamp2" , s_fileName ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
		}

		/// <summary>
		/// Clears the official seal stored in stamp3 with a single space and empties its preview.
		/// </summary>
		private void buttonDeleteOS_Click(object sender, System.EventArgs e)
		{
			string s_sql = "" ;
		
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			s_sql += "\t\tstamp3 = ' '" ;
			
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
			pictureBoxStampOS.Image = null ;
		}

		/// <summary>
		/// Registers the official seal: it previews the chosen file and stores its path in stamp3,
		/// which FormSetup_Activated reads back as column 21.
		/// </summary>
		private void buttonRegisterOS_Click(object sender, System.EventArgs e)
		{
			string s_sql = "" ;
			string s_fileName = "" ;
			string is_folderName = System.Windows.Forms.Application.StartupPath;

			if(openFileDialog1.ShowDialog() != DialogResult.OK ) return ;

			s_fileName = openFileDialog1.FileName.ToString() ;

			try
			{
				pictureBoxStampOS.Image = System.Drawing.Image.FromFile( s_fileName );
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show("올바른 이미지 파일이 아닙니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
				return ;
			}

			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			s_sql += "\t\tstamp3 = ?" ;
			
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.Parameters.AddWithValue( "@stamp3" , s_fileName ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;
		}

		private void checkBoxCashNoteMonth_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void checkBoxOldMedicalAidlInsurance_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Saves the resolution form layout. stampType gets the combo index (0 for two stamp boxes,
		/// 1 for three) and the three box titles are written inline, after which the form closes.
		/// </summary>
		private void buttonSaveStampTitle_Click(object sender, System.EventArgs e)
		{
			string s_sql = "" ;

			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}

			s_sql = " update " ;
			s_sql += "\t\tzalveNixInformation " ;
			s_sql += "\tset " ;
			// SelectedIndex is -1 when nothing is selected. It is normally set by
			// FormSetup_Activated from the stored stampType.
			s_sql += "\t\tstampType = " + comboBoxStampRange.SelectedIndex.ToString() + ", " ;
			// Apostrophes are removed before the title is placed inside quotes, so a title such as
			// O'Neil is stored as ONeil. The third title is saved even while its box is hidden.
			s_sql += "\t\tstampTitle3 = '" + textBoxStampTitle3.Text.Replace("'" , "") + "', " ;
			s_sql += "\t\tstampTitle1 = '" + textBoxStampTitle1.Text.Replace("'" , "") + "', " ;
			s_sql += "\t\tstampTitle2 = '" + textBoxStampTitle2.Text.Replace("'" , "") + "' " ;
			
			oleDbCommand1 = new OleDbCommand( s_sql , oleDbConnection1 ) ;
			oleDbCommand1.ExecuteNonQuery() ;
			oleDbCommand1.Dispose();

			oleDbConnection1.Close() ;

			// The form closes after this message, so any unsaved changes in the general-settings
			// group are discarded.
			System.Windows.Forms.MessageBox.Show("환경설정을 저장하였습니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Exclamation ) ;
			this.Close() ;
		}

		/// <summary>
		/// Index 0 means two stamp boxes, so the third title and its label are hidden; any other
		/// index shows them. The handler also runs when FormSetup_Activated sets SelectedIndex.
		/// </summary>
		private void comboBoxStampRange_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(comboBoxStampRange.SelectedIndex ==0)
			{
				label7.Visible = false ;
				textBoxStampTitle3.Visible = false ;
			}
			else
			{
				label7.Visible = true ;
				textBoxStampTitle3.Visible = true ;
			}
		}

		/// <summary>
		/// Runs on every activation, not just the first. It reloads all settings from the database
		/// and overwrites any unsaved edits in the controls.
		/// </summary>
		private void FormSetup_Activated(object sender, System.EventArgs e)
		{
			string s = "" ;
			string s_pass = "" ;
			string s_owner = "" ;
			string s_fileName = "" ;

			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open() ;
			}
			// 환경 설정 읽어오기
			s = " select " ;
			// 은행지로 접속을 위한 아이디와 비밀번호
			s += "\t\tnuseryName, nuseryOwner,bz_id, bz_pw,  bankName, bankType, sn, bankid, accountNumber, bankPassword, stamp1, stamp2, stamp1Chk, stamp2Chk, stamp3Chk, stamp4Chk, stamp5Chk, stamp6Chk, prevMonthSumChk, OldMedicalAidlInsurance, childAgeIndex, stamp3, stampWongamChk, budgetBaseMoney, stampTitle1, stampTitle2, stampTitle3, stampType, lineType, showPrintDate " ;
			// The indexes used below follow this column order: 10 stamp1, 11 stamp2, 12 to 17
			// stamp1Chk to stamp6Chk, 18 prevMonthSumChk, 19 OldMedicalAidlInsurance, 20
			// childAgeIndex, 21 stamp3, 22 stampWongamChk, 23 budgetBaseMoney, 24 to 26 titles, 27
			// stampType, 28 lineType, 29 showPrintDate. Inserting a column shifts every later
			// index.
			s += " from " ;
			s += "\t\tzalveNixInformation " ;
			oleDbCommand1 = new OleDbCommand( s , oleDbConnection1 ) ;
			OleDbDataReader Read = oleDbCommand1.ExecuteReader();
			// Each row read repeats the whole fill. With the single settings row this code relies
			// on, it runs once.
			while (Read.Read()) 
			{
				try
				{
					// A DBNull path makes GetString throw, and a missing or invalid file makes
					// FromFile throw. Both are swallowed, so the preview keeps whatever image it
					// already had.
					s_fileName = Read.GetString(10) ;
					pictureBoxStamp.Image = System.Drawing.Image.FromFile( s_fileName );
				}
				catch (Exception )
				{
				}
				try
				{
					s_fileName = Read.GetString(11) ;
					pictureBoxStamp2.Image = System.Drawing.Image.FromFile( s_fileName );
				}
				catch (Exception )
				{
				}
				// Raised after the image previews and before any check box is set, so the stamp
				// handlers skip their database writes while the stored values are copied in.
				ib_load = true ;
				// 시설장 란 출력
				if(Read.GetString(12) == "Y")
				{
					checkBoxStamp1.Checked = true ;
				}
				else
				{
					checkBoxStamp1.Checked = false ;
				}

				// 발의 란 출력
				if(Read.GetString(13) == "Y")
				{
					checkBoxStamp2.Checked = true ;
				}
				else
				{
					checkBoxStamp2.Checked = false ;
				}

				// 자동 출납부
				if(Read.GetString(14) == "Y")
				{
					checkBoxStamp3.Checked = true ;
				}
				else
				{
					checkBoxStamp3.Checked = false ;
				}

				// 자동 총계정원장
				if(Read.GetString(15) == "Y")
				{
					checkBoxStamp4.Checked = true ;
				}
				else
				{
					checkBoxStamp4.Checked = false ;
				}

				// 보육료 영수증 출력
				if(Read.GetString(16) == "Y")
				{
					checkBoxStamp5.Checked = true ;
				}
				else
				{
					checkBoxStamp5.Checked = false ;
				}

				// 연말 정산 영수증 출력
				if(Read.GetString(17) == "Y")
				{
					checkBoxStamp6.Checked = true ;
				}
				else
				{
					checkBoxStamp6.Checked = false ;
				}

				// 이전 달 잔액 이번달 수입에 포함시키기
				if(Read.GetString(18) == "Y")
				{
					checkBoxPrevMonthSumChk.Checked = true ;
				}
				else
				{
					checkBoxPrevMonthSumChk.Checked = false ;
				}
				
				// 건강보험료에 요양보험료 포함시키기
				if(Read.GetString(19) == "Y")
				{
					checkBoxOldMedicalAidlInsurance.Checked = true ;
				}
				else
				{
					checkBoxOldMedicalAidlInsurance.Checked = false ;
				}
				// 아동 나이 기준
				if(Read.GetInt32(20) == 1)
				{
					radioButtonChildAge1.Checked = true ;
				}
				else
				{
					radioButtonChildAge3.Checked = true ;
				}
				// 결의서에 원감 도장란 출력
				if(Read.GetString(22) == "Y")
				{
					checkBoxStampWongam.Checked = true ;
				}
				else
				{
					checkBoxStampWongam.Checked = false ;
				}
				// A stored 1000 selects the 1,000 unit; any other number selects 1. The choice is
				// also kept in ii_oldBudgetBase, which buttonSave_Click uses to detect a change of
				// unit.
				if(Read.GetInt32(23) == 1000 )
				{
					radioButtonBudget1000.Checked = true ;
					radioButtonBudget1.Checked = false ;
					ii_oldBudgetBase = 1000 ;
				}
				else
				{
					radioButtonBudget1000.Checked = false ;
					radioButtonBudget1.Checked = true ;
					ii_oldBudgetBase = 1 ;
				}
				
				textBoxStampTitle1.Text = Read.GetString(24) ;
				textBoxStampTitle2.Text = Read.GetString(25) ;
				textBoxStampTitle3.Text = Read.GetString(26) ;
				// Setting the index raises comboBoxStampRange_SelectedIndexChanged, which shows or
				// hides the third title. A stored value outside 0 and 1 throws
				// ArgumentOutOfRangeException.
				comboBoxStampRange.SelectedIndex = Read.GetInt32(27) ;

				try
				{
					// The official seal path (column 21) is loaded after the titles; a failure
					// here is swallowed like the other previews.
					s_fileName = Read.GetString(21) ;
					pictureBoxStampOS.Image = System.Drawing.Image.FromFile( s_fileName );
				}
				catch (Exception )
				{
				}

				// A stored 0 clears the line-type box and any nonzero value checks it. This
				// matches the 1 or 0 written by buttonSave_Click.
				if(Read.GetInt32(28) == 0)
				{
					checkBoxLineType.Checked = false ;
				}
				else
				{
					checkBoxLineType.Checked = true ;
				}

				if(Read.GetString(29) == "Y")
				{
					checkBoxShowPrintDate.Checked = true ;
				}
				else
				{
					checkBoxShowPrintDate.Checked = false ;
				}
				
				// Lowered at the end of each row, so later user toggles of the stamp boxes save
				// immediately again.
				ib_load = false ;
			}
			// The reader is closed before the same connection runs the second query.
			Read.Close() ;
			oleDbCommand1.Dispose();

			// 추가장부 암호 읽어오기
			s = " select " ;
			// The second query reads the two passwords and two more flags. It runs inside a try
			// block, so any error here only shows a message box.
			s += "\t\tmanagerPassword, ownerPassword, cashNoteMonth, showUserMemo " ;
			s += "\tfrom " ;
			s += "\t\tzalveNixInformation " ;
			oleDbCommand1 = new OleDbCommand( s , oleDbConnection1 ) ;
			try
			{
				Read = oleDbCommand1.ExecuteReader();
				while (Read.Read()) 
				{
					try
					{
						// A DBNull password makes GetString throw; the catch turns it into "".
						s_pass = Read.GetString(0) ;
					}
					catch( Exception exxx )
					{
						string s_asdf = exxx.Message;
						exxx = null ;
						s_pass = "" ;
					}
					try
					{
						s_owner = Read.GetString(1) ;
					}
					catch( Exception exxx1 )
					{
						string s_asdf = exxx1.Message;
						exxx1 = null ;
						s_owner = "" ;
					}
					// cashNoteMonth and showUserMemo are set here, after ib_load has been lowered.
					// Their CheckedChanged handlers do nothing, so setting them writes nothing
					// back.
					if(Read.GetString(2) == "Y")
					{
						checkBoxCashNoteMonth.Checked = true ;
					}
					else
					{
						checkBoxCashNoteMonth.Checked = false ;
					}
					if(Read.GetString(3) == "Y")
					{
						checkBoxShowUserMemo.Checked = true ;
					}
					else
					{
						checkBoxShowUserMemo.Checked = false ;
					}
				}
				Read.Close() ;
			}
			catch(Exception exx)
			{
				MessageBox.Show( exx.Message) ;
			}
			oleDbCommand1.Dispose();

			// The connection is closed even when the second query failed and its error was shown.
			oleDbConnection1.Close() ;

			// A stored password is shown only when it is longer than one character. For example,
			// "a" leaves the box empty, while "abc" is shown masked.
			if(s_pass.Length >1)
			{
				textBoxManager.Text = s_pass ;
			}
			else
			{
				textBoxManager.Text = "" ;
			}
			int ii_1 = s_owner.Length ;

			// When no password of at least 3 characters was loaded, the form is resized to 317 by
			// 214.
			if(textBoxManager.Text.Length < 3 )
			{
				this.Size = new System.Drawing.Size( 317 , 214 );
			}

		}

	}
}
