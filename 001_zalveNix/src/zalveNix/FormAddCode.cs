/*
 * Runs a three-step dialog that adds one budget code row, at the 관, 항 or 목 level, to the codeTable
 * table named with FormZalveNixMain.is_postfix. Choosing the type in step 1 reveals step 2 and
 * reports the choice to the owning FormCodeManager. Choosing the level in step 2 clears the step 3
 * boxes and shows only the ones that level needs. The add button validates the entries, builds a
 * combined ACode, rejects a code already stored for the same noteid and year, and then inserts the
 * row with positional OLE DB parameters. After a successful insert the level step is reset and the
 * owner re-reads its codes, so the form must be shown with a FormCodeManager as its Owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// FormAddCode에 대한 요약 설명입니다.
	/// </summary>
	public class FormAddCode : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonAddCode;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Connection shared by the duplicate check and the insert; oleDbCommand1 is replaced by a
		/// new command for each of them.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.ComboBox comboBoxData;
		private System.Windows.Forms.Label labelStep2_2;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.Label labelStep2;
		private System.Windows.Forms.TextBox textBoxLCode;
		private System.Windows.Forms.Label labelStep3_3;
		private System.Windows.Forms.Label labelStep3_4;
		private System.Windows.Forms.Label labelStep3_2;
		private System.Windows.Forms.Label labelStep3_5;
		private System.Windows.Forms.Label labelStep3_6;
		private System.Windows.Forms.TextBox textBoxMCode;
		private System.Windows.Forms.TextBox textBoxSCode;
		private System.Windows.Forms.Label labelStep3;
		private System.Windows.Forms.TextBox textBoxContent;
		private System.Windows.Forms.Label labelContent;
		private System.Windows.Forms.TextBox textBoxLText;
		private System.Windows.Forms.TextBox textBoxMText;
		private System.Windows.Forms.TextBox textBoxSText;
		/// <summary>
		/// Top edge in screen pixels, applied by FormAddCode_Load; it stays 0 when the
		/// parameterless constructor is used.
		/// </summary>
		private int ii_height = 0;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAddCode()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string ls_dir = System.Windows.Forms.Application.StartupPath;
			// The connection only receives its string here; buttonAddCode_Click opens and closes
			// it on each save.
			oleDbConnection1.ConnectionString	= FormZalveNixMain.is_cs;
		}

		/// <summary>
		/// Same setup as the parameterless constructor, plus the vertical position at which the
		/// form opens.
		/// </summary>
		public FormAddCode(int ai_height)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string ls_dir = System.Windows.Forms.Application.StartupPath;
			oleDbConnection1.ConnectionString	= FormZalveNixMain.is_cs;

			ii_height = ai_height;
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, not from a finalizer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAddCode));
			this.textBoxLCode = new System.Windows.Forms.TextBox();
			this.textBoxLText = new System.Windows.Forms.TextBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonAddCode = new System.Windows.Forms.Button();
			this.comboBoxData = new System.Windows.Forms.ComboBox();
			this.labelStep3_3 = new System.Windows.Forms.Label();
			this.labelStep3_4 = new System.Windows.Forms.Label();
			this.labelStep2_2 = new System.Windows.Forms.Label();
			this.labelStep3_2 = new System.Windows.Forms.Label();
			this.labelStep3_5 = new System.Windows.Forms.Label();
			this.labelStep3_6 = new System.Windows.Forms.Label();
			this.textBoxMCode = new System.Windows.Forms.TextBox();
			this.textBoxSCode = new System.Windows.Forms.TextBox();
			this.textBoxMText = new System.Windows.Forms.TextBox();
			this.textBoxSText = new System.Windows.Forms.TextBox();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.labelStep2 = new System.Windows.Forms.Label();
			this.labelStep3 = new System.Windows.Forms.Label();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.labelContent = new System.Windows.Forms.Label();
			this.textBoxContent = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBoxLCode
			// 
			this.textBoxLCode.Location = new System.Drawing.Point(67, 94);
			this.textBoxLCode.MaxLength = 3;
			this.textBoxLCode.Name = "textBoxLCode";
			this.textBoxLCode.Size = new System.Drawing.Size(26, 21);
			this.textBoxLCode.TabIndex = 20;
			this.textBoxLCode.Text = "";
			this.textBoxLCode.Visible = false;
			// 
			// textBoxLText
			// 
			this.textBoxLText.Location = new System.Drawing.Point(96, 94);
			this.textBoxLText.Name = "textBoxLText";
			this.textBoxLText.Size = new System.Drawing.Size(201, 21);
			this.textBoxLText.TabIndex = 21;
			this.textBoxLText.Text = "";
			this.textBoxLText.Visible = false;
			// 
			// buttonClose
			// 
			this.buttonClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonClose.Location = new System.Drawing.Point(220, 259);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 24);
			this.buttonClose.TabIndex = 28;
			this.buttonClose.Text = "닫기";
			this.buttonClose.Click += new System.EventHandler(this.button1_Click);
			// 
			// buttonAddCode
			// 
			this.buttonAddCode.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonAddCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAddCode.Location = new System.Drawing.Point(138, 259);
			this.buttonAddCode.Name = "buttonAddCode";
			this.buttonAddCode.Size = new System.Drawing.Size(75, 24);
			this.buttonAddCode.TabIndex = 27;
			this.buttonAddCode.Text = "새로 추가";
			this.buttonAddCode.Visible = false;
			this.buttonAddCode.Click += new System.EventHandler(this.buttonAddCode_Click);
			// 
			// comboBoxData
			// 
			this.comboBoxData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxData.Items.AddRange(new object[] {
															 "관 추가",
															 "항 추가",
															 "목 추가"});
			this.comboBoxData.Location = new System.Drawing.Point(225, 39);
			this.comboBoxData.Name = "comboBoxData";
			this.comboBoxData.Size = new System.Drawing.Size(72, 20);
			this.comboBoxData.TabIndex = 12;
			this.comboBoxData.Visible = false;
			this.comboBoxData.SelectedIndexChanged += new System.EventHandler(this.comboBoxData_SelectedIndexChanged);
			// 
			// labelStep3_3
			// 
			this.labelStep3_3.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelStep3_3.Location = new System.Drawing.Point(33, 98);
			this.labelStep3_3.Name = "labelStep3_3";
			this.labelStep3_3.Size = new System.Drawing.Size(27, 16);
			this.labelStep3_3.TabIndex = 5;
			this.labelStep3_3.Text = "관 :";
			this.labelStep3_3.Visible = false;
			// 
			// labelStep3_4
			// 
			this.labelStep3_4.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelStep3_4.Location = new System.Drawing.Point(33, 120);
			this.labelStep3_4.Name = "labelStep3_4";
			this.labelStep3_4.Size = new System.Drawing.Size(27, 16);
			this.labelStep3_4.TabIndex = 6;
			this.labelStep3_4.Text = "항 :";
			this.labelStep3_4.Visible = false;
			// 
			// labelStep2_2
			// 
			this.labelStep2_2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelStep2_2.Location = new System.Drawing.Point(26, 44);
			this.labelStep2_2.Name = "labelStep2_2";
			this.labelStep2_2.Size = new System.Drawing.Size(224, 16);
			this.labelStep2_2.TabIndex = 7;
			this.labelStep2_2.Text = "추가하실 과목을 선택해주십시오";
			this.labelStep2_2.Visible = false;
			// 
			// labelStep3_2
			// 
			this.labelStep3_2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelStep3_2.Location = new System.Drawing.Point(27, 71);
			this.labelStep3_2.Name = "labelStep3_2";
			this.labelStep3_2.Size = new System.Drawing.Size(304, 16);
			this.labelStep3_2.TabIndex = 8;
			this.labelStep3_2.Text = "3 자리의 코드와 이름을 입력해주십시오.";
			this.labelStep3_2.Visible = false;
			// 
			// labelStep3_5
			// 
			this.labelStep3_5.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelStep3_5.Location = new System.Drawing.Point(33, 144);
			this.labelStep3_5.Name = "labelStep3_5";
			this.labelStep3_5.Size = new System.Drawing.Size(27, 16);
			this.labelStep3_5.TabIndex = 9;
			this.labelStep3_5.Text = "목 :";
			this.labelStep3_5.Visible = false;
			// 
			// labelStep3_6
			// 
			this.labelStep3_6.ForeColor = System.Drawing.Color.RoyalBlue;
			this.labelStep3_6.Location = new System.Drawing.Point(20, 166);
			this.labelStep3_6.Name = "labelStep3_6";
			this.labelStep3_6.Size = new System.Drawing.Size(161, 16);
			this.labelStep3_6.TabIndex = 10;
			this.labelStep3_6.Text = "예제  :   111  보육료";
			this.labelStep3_6.Visible = false;
			// 
			// textBoxMCode
			// 
			this.textBoxMCode.Location = new System.Drawing.Point(67, 117);
			this.textBoxMCode.MaxLength = 3;
			this.textBoxMCode.Name = "textBoxMCode";
			this.textBoxMCode.Size = new System.Drawing.Size(26, 21);
			this.textBoxMCode.TabIndex = 22;
			this.textBoxMCode.Text = "";
			this.textBoxMCode.Visible = false;
			// 
			// textBoxSCode
			// 
			this.textBoxSCode.Location = new System.Drawing.Point(67, 138);
			this.textBoxSCode.MaxLength = 3;
			this.textBoxSCode.Name = "textBoxSCode";
			this.textBoxSCode.Size = new System.Drawing.Size(26, 21);
			this.textBoxSCode.TabIndex = 24;
			this.textBoxSCode.Text = "";
			this.textBoxSCode.Visible = false;
			// 
			// textBoxMText
			// 
			this.textBoxMText.Location = new System.Drawing.Point(96, 117);
			this.textBoxMText.Name = "textBoxMText";
			this.textBoxMText.Size = new System.Drawing.Size(201, 21);
			this.textBoxMText.TabIndex = 23;
			this.textBoxMText.Text = "";
			this.textBoxMText.Visible = false;
			// 
			// textBoxSText
			// 
			this.textBoxSText.Location = new System.Drawing.Point(96, 138);
			this.textBoxSText.Name = "textBoxSText";
			this.textBoxSText.Size = new System.Drawing.Size(201, 21);
			this.textBoxSText.TabIndex = 25;
			this.textBoxSText.Text = "";
			this.textBoxSText.Visible = false;
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] {
															  "세입예산",
															  "세출예산"});
			this.comboBoxType.Location = new System.Drawing.Point(225, 13);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(72, 20);
			this.comboBoxType.TabIndex = 11;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label7.Location = new System.Drawing.Point(28, 19);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(224, 16);
			this.label7.TabIndex = 16;
			this.label7.Text = "세입, 세출을 선택해주십시오.";
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("굴림", 11F, System.Drawing.FontStyle.Bold);
			this.label8.ForeColor = System.Drawing.Color.RoyalBlue;
			this.label8.Location = new System.Drawing.Point(9, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(19, 17);
			this.label8.TabIndex = 17;
			this.label8.Text = "1.";
			// 
			// labelStep2
			// 
			this.labelStep2.Font = new System.Drawing.Font("굴림", 11F, System.Drawing.FontStyle.Bold);
			this.labelStep2.ForeColor = System.Drawing.Color.RoyalBlue;
			this.labelStep2.Location = new System.Drawing.Point(9, 41);
			this.labelStep2.Name = "labelStep2";
			this.labelStep2.Size = new System.Drawing.Size(19, 17);
			this.labelStep2.TabIndex = 18;
			this.labelStep2.Text = "2.";
			this.labelStep2.Visible = false;
			// 
			// labelStep3
			// 
			this.labelStep3.Font = new System.Drawing.Font("굴림", 11F, System.Drawing.FontStyle.Bold);
			this.labelStep3.ForeColor = System.Drawing.Color.RoyalBlue;
			this.labelStep3.Location = new System.Drawing.Point(9, 68);
			this.labelStep3.Name = "labelStep3";
			this.labelStep3.Size = new System.Drawing.Size(19, 17);
			this.labelStep3.TabIndex = 19;
			this.labelStep3.Text = "3.";
			this.labelStep3.Visible = false;
			// 
			// labelContent
			// 
			this.labelContent.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelContent.Location = new System.Drawing.Point(21, 195);
			this.labelContent.Name = "labelContent";
			this.labelContent.Size = new System.Drawing.Size(43, 16);
			this.labelContent.TabIndex = 20;
			this.labelContent.Text = "내역 :";
			this.labelContent.Visible = false;
			// 
			// textBoxContent
			// 
			this.textBoxContent.Location = new System.Drawing.Point(68, 193);
			this.textBoxContent.Multiline = true;
			this.textBoxContent.Name = "textBoxContent";
			this.textBoxContent.Size = new System.Drawing.Size(228, 53);
			this.textBoxContent.TabIndex = 26;
			this.textBoxContent.Text = "";
			this.textBoxContent.Visible = false;
			this.textBoxContent.TextChanged += new System.EventHandler(this.textBoxContent_TextChanged);
			// 
			// FormAddCode
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(308, 301);
			this.Controls.Add(this.textBoxContent);
			this.Controls.Add(this.labelContent);
			this.Controls.Add(this.comboBoxData);
			this.Controls.Add(this.comboBoxType);
			this.Controls.Add(this.labelStep3);
			this.Controls.Add(this.labelStep2);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.textBoxSText);
			this.Controls.Add(this.textBoxMText);
			this.Controls.Add(this.textBoxSCode);
			this.Controls.Add(this.textBoxMCode);
			this.Controls.Add(this.labelStep3_6);
			this.Controls.Add(this.labelStep3_5);
			this.Controls.Add(this.labelStep3_2);
			this.Controls.Add(this.labelStep2_2);
			this.Controls.Add(this.labelStep3_4);
			this.Controls.Add(this.labelStep3_3);
			this.Controls.Add(this.buttonAddCode);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.textBoxLText);
			this.Controls.Add(this.textBoxLCode);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAddCode";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "관항목 코드 추가";
			this.Load += new System.EventHandler(this.FormAddCode_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Step 1 reveals step 2 and the add button, and passes the selected type index to the
		/// owning FormCodeManager through setComboType.
		/// </summary>
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.labelStep2.Visible		= true;
			this.labelStep2_2.Visible	= true;
			this.comboBoxData.Visible	= true;
			this.buttonAddCode.Visible	= true;
			((FormCodeManager)this.Owner).setComboType(this.comboBoxType.SelectedIndex);
		}

		private void comboBoxData_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clears and hides every step 3 box first, so text typed for the previous level cannot
			// leak into this level's ACode.
			resetInput();
			
			this.labelStep3.Visible		= true;
			this.labelStep3_2.Visible	= true;
			this.labelStep3_3.Visible	= true;
			this.labelStep3_6.Visible	= true;
			this.buttonAddCode.Visible	= true;
			// Each level shows the parent codes it needs plus only its own name box: level 0 shows
			// the 관 code and name, level 1 the 관 and 항 codes with the 항 name, and level 2 all
			// three codes with the 목 name and the content box.
			if(this.comboBoxData.SelectedIndex == 0)
			{
				this.textBoxLCode.Visible	= true;
				this.textBoxLText.Visible	= true;
			}
			if(this.comboBoxData.SelectedIndex == 1)
			{
				this.labelStep3_4.Visible		= true;
				this.textBoxLCode.Visible		= true;
				this.textBoxMCode.Visible		= true;
				this.textBoxMText.Visible		= true;
			}
			if(this.comboBoxData.SelectedIndex == 2)
			{
				this.labelStep3_4.Visible		= true;
				this.labelStep3_5.Visible		= true;
				this.textBoxLCode.Visible		= true;
				this.textBoxMCode.Visible		= true;
				this.textBoxSCode.Visible		= true;
				this.textBoxSText.Visible		= true;
				this.labelContent.Visible		= true;
				this.textBoxContent.Visible		= true;
			}
			this.textBoxLCode.Focus();
		}

		/// <summary>
		/// Validates the input, checks for an existing ACode, then inserts; each failed check shows
		/// a warning and returns before anything is written.
		/// </summary>
		private void buttonAddCode_Click(object sender, System.EventArgs e)
		{
			string ls_sql, ls_tempSql;
			string ls_Acode = "";
			// 입력값 검사
			if(this.comboBoxType.SelectedIndex < 0)
			{
				MessageBox.Show("1 단계의 선택 목록에서 세입과 세출중에서 선택을 해주십시오."
					, FormZalveNixMain.is_ezTitle
					, MessageBoxButtons.OK
					, MessageBoxIcon.Warning);
				return;
			}
			if(this.comboBoxData.SelectedIndex < 0)
			{
				MessageBox.Show("2 단계의 선택 목록에서 추가하실 자료가 관,항,목중에서 어떤 것인지 선택을 해주십시오."
					, FormZalveNixMain.is_ezTitle
					, MessageBoxButtons.OK
					, MessageBoxIcon.Warning);
				return;
			}
			// Two-character 관 and 항 codes are required only for the revenue type (index 0); for
			// index 1 those lengths are not checked, while the 목 code must be exactly three
			// characters for both types.
			if(this.comboBoxType.SelectedIndex == 0 && this.textBoxLCode.Text.Length != 2)
			{
				MessageBox.Show("세입 '관'코드 2 자리를 꼭 입력해주십시오."
					, FormZalveNixMain.is_ezTitle
					, MessageBoxButtons.OK
					, MessageBoxIcon.Warning);
				return;
			}
			if(this.comboBoxData.SelectedIndex == 1 && this.comboBoxType.SelectedIndex == 0 && this.textBoxMCode.Text.Length != 2)
			{
				MessageBox.Show("세입 '항'코드 2 자리를 꼭 입력해주십시오."
					, FormZalveNixMain.is_ezTitle
					, MessageBoxButtons.OK
					, MessageBoxIcon.Warning);
				return;
			}
			if(this.comboBoxData.SelectedIndex == 2)
			{
				if(this.comboBoxType.SelectedIndex == 0 && this.textBoxMCode.Text.Length != 2)
				{
					MessageBox.Show("세입 '항'코드 2 자리를 꼭 입력해주십시오."
						, FormZalveNixMain.is_ezTitle
						, MessageBoxButtons.OK
						, MessageBoxIcon.Warning);
					return;
				}
				if(this.textBoxSCode.Text.Length != 3)
				{
					MessageBox.Show("'목'코드 3 자리를 꼭 입력해주십시오."
						, FormZalveNixMain.is_ezTitle
						, MessageBoxButtons.OK
						, MessageBoxIcon.Warning);
					return;
				}
			}

			// Opened only if it is closed; each exit path after this point closes it again.
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}

			// Acode 값 조합하기
			if(this.comboBoxType.SelectedIndex == 0)
			{
				// Leading type digit of ACode: 1 for 세입 (index 0) and 2 otherwise.
				ls_Acode = "1";
			}
			else
			{
				ls_Acode = "2";
			}
			// 관코드
			ls_Acode += this.textBoxLCode.Text;
			// 입력 쿼리
			ls_sql = " insert into codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "		(noteid, type, ACode, LCode, c_year ";
			// ACode is the type digit followed by the 관, 항 and 목 codes in that order; for level 0
			// the 항 box is hidden and emptied by resetInput, so it adds nothing. Example: revenue,
			// level 2, with codes 11, 22 and 333 gives 11122333.
			if(this.comboBoxData.SelectedIndex == 0)
			{
				ls_sql += "	,LCodeText ";
				ls_Acode += this.textBoxMCode.Text;
			}
			if(this.comboBoxData.SelectedIndex == 1)
			{
				ls_sql += "	,MCode, MCodeText ";
				ls_Acode += this.textBoxMCode.Text;
			}
			if(this.comboBoxData.SelectedIndex == 2)
			{
				ls_sql += "	,MCode, SCode, SCodeText, content ";
				ls_Acode += this.textBoxMCode.Text + this.textBoxSCode.Text;
			}
			ls_sql += "		) ";
			ls_sql += " values ";
			// Only the five common placeholders are written now; the level-specific placeholders
			// and the closing parenthesis are appended after the duplicate check.
			ls_sql += "		(?, ?, ?, ? , ?"; 
			
			// 코드 조합 중복 체크
			int li_who = -1;
			ls_tempSql = " select ";
			ls_tempSql += "	no ";
			ls_tempSql += " from ";
			ls_tempSql += "	codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_tempSql += " where ";
			ls_tempSql += "	Acode = ? ";
			// The duplicate test matches on ACode, noteid and the fixed year 2012, which is the
			// same year the insert writes.
			ls_tempSql += "	and c_year = '2012' ";
			ls_tempSql += "	and noteid = ? ";
			this.oleDbCommand1				= new System.Data.OleDb.OleDbCommand(ls_tempSql, this.oleDbConnection1);
			// OLE DB binds ? placeholders by position, so parameters must be added in the order
			// their placeholders appear; the names serve only as labels.
			this.oleDbCommand1.Parameters.Add("Acode",		(object)ls_Acode);
			this.oleDbCommand1.Parameters.Add("noteid",		(object)FormZalveNixMain.is_password);
			try
			{
				// ExecuteScalar yields null when no row matches, so ToString throws and the catch
				// turns that into -1, meaning not found; any other failure also ends at -1 and
				// lets the insert go ahead.
				li_who = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(Exception ccc)
			{
				string ls_tempMsg = ccc.Message;
				li_who = -1;
			}
			this.oleDbCommand1.Dispose();
			// A matching row returns its no value, and any value of 0 or more is treated as a
			// duplicate.
			if(li_who > -1)
			{
				this.oleDbConnection1.Close();
				MessageBox.Show("입력하신 코드 조합은 이미 존재합니다.\r\n\r\n코드를 확인후 다시 입력해주십시오."
					, FormZalveNixMain.is_ezTitle
					, MessageBoxButtons.OK
					, MessageBoxIcon.Warning);
				return;
			}

			// 파라미터 설정
			if(this.comboBoxData.SelectedIndex == 0)
			{
				// Placeholder counts match the column lists above: 1, 2 or 4 extra, for totals of
				// 6, 7 or 9.
				ls_sql += "	,? ";
			}
			if(this.comboBoxData.SelectedIndex == 1)
			{
				ls_sql += "	,?, ? ";
			}
			if(this.comboBoxData.SelectedIndex == 2)
			{
				ls_sql += "	,?, ?, ?, ? ";
			}
			ls_sql += "		) ";
			this.oleDbCommand1				= new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

			// The type column stores 1 for 세입 and 2 for 세출, the same digit that leads ACode.
			int v_bosub				= this.comboBoxType.SelectedIndex + 1;
			// Added in the same order as the column list; reordering these would write values into
			// the wrong columns.
			this.oleDbCommand1.Parameters.Add("noteid",		(object)FormZalveNixMain.is_password);
			this.oleDbCommand1.Parameters.Add("type",		(object)v_bosub.ToString());
			this.oleDbCommand1.Parameters.Add("ACode",		(object)ls_Acode);
			this.oleDbCommand1.Parameters.Add("LCode",		(object)this.textBoxLCode.Text);
			this.oleDbCommand1.Parameters.Add("c_year",		(object)"2012");

			if(this.comboBoxData.SelectedIndex == 0)
			{
				this.oleDbCommand1.Parameters.Add("LCodeText",		(object)this.textBoxLText.Text);
			}
			if(this.comboBoxData.SelectedIndex == 1)
			{
				this.oleDbCommand1.Parameters.Add("MCode",		(object)this.textBoxMCode.Text);
				this.oleDbCommand1.Parameters.Add("MCodeText",	(object)this.textBoxMText.Text);
			}
			if(this.comboBoxData.SelectedIndex == 2)
			{
				this.oleDbCommand1.Parameters.Add("MCode",		(object)this.textBoxMCode.Text);
				this.oleDbCommand1.Parameters.Add("SCode",		(object)this.textBoxSCode.Text);
				this.oleDbCommand1.Parameters.Add("SCodeText",	(object)this.textBoxSText.Text);
				this.oleDbCommand1.Parameters.Add("content",	(object)this.textBoxContent.Text);
			}
			try
			{
				// On failure the connection is closed and the raw database message is shown, and
				// the form keeps its inputs so they can be corrected.
				this.oleDbCommand1.ExecuteNonQuery();
			}
			catch(Exception dbex)
			{
				this.oleDbConnection1.Close();
				MessageBox.Show(dbex.Message);
				return;
			}
			this.oleDbConnection1.Close();

			// stepReset keeps the step 1 type but clears the level and all inputs, so another code
			// of the same type can be entered right away; readCode makes the owner reload its list
			// with the new row.
			stepReset();
			((FormCodeManager)this.Owner).readCode();
			MessageBox.Show("저장하였습니다."
				, FormZalveNixMain.is_ezTitle
				, MessageBoxButtons.OK
				, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Hides and empties every step 3 entry control but leaves the step 3 labels, the level
		/// combo and the add button as they are; it runs on each level change.
		/// </summary>
		private void resetInput()
		{
			this.labelStep3_4.Visible		= false;
			this.labelStep3_5.Visible		= false;
			this.textBoxLCode.Visible		= false;
			this.textBoxLText.Visible		= false;
			this.textBoxMCode.Visible		= false;
			this.textBoxMText.Visible		= false;
			this.textBoxSCode.Visible		= false;
			this.textBoxSText.Visible		= false;
			this.labelContent.Visible		= false;
			this.textBoxContent.Visible		= false;
			this.textBoxContent.Text		= "";
			this.textBoxLCode.Text			= "";
			this.textBoxLText.Text			= "";
			this.textBoxMCode.Text			= "";
			this.textBoxMText.Text			= "";
			this.textBoxSCode.Text			= "";
			this.textBoxSText.Text			= "";
		}

		/// <summary>
		/// Resets everything past step 1: the level selection, the step 3 labels, the add button
		/// and every entry box.
		/// </summary>
		private void stepReset()
		{
			// step 초기화
			this.comboBoxData.SelectedIndex	= -1;
			this.comboBoxData.Text			= "선택";
			// Hiding runs after the selection is cleared, so any controls the level handler
			// re-shows during that change end up hidden.
			this.buttonAddCode.Visible		= false;
			this.labelStep3.Visible			= false;
			this.labelStep3_2.Visible		= false;
			this.labelStep3_3.Visible		= false;
			this.labelStep3_6.Visible		= false;
			this.labelStep3_4.Visible		= false;
			this.labelStep3_5.Visible		= false;
			this.textBoxLCode.Visible		= false;
			this.textBoxLText.Visible		= false;
			this.textBoxMCode.Visible		= false;
			this.textBoxMText.Visible		= false;
			this.textBoxSCode.Visible		= false;
			this.textBoxSText.Visible		= false;
			this.labelContent.Visible		= false;
			this.textBoxContent.Visible		= false;
			this.textBoxContent.Text		= "";
			this.textBoxLCode.Text			= "";
			this.textBoxLText.Text			= "";
			this.textBoxMCode.Text			= "";
			this.textBoxMText.Text			= "";
			this.textBoxSCode.Text			= "";
			this.textBoxSText.Text			= "";
		}

		private void textBoxContent_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void FormAddCode_Load(object sender, System.EventArgs e)
		{
			// Places the form at x = 644 and at the y given to the constructor, replacing the
			// CenterScreen start position set in InitializeComponent.
			this.DesktopLocation = new System.Drawing.Point(644,ii_height);
		}
	}
}
