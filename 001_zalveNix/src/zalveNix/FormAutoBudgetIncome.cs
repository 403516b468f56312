/*
 * Windows form that works out a year's income budget from a facility's active children and the
 * rates typed into its grids, then saves three budget lines to the database. On load it fills a
 * fee grid, reads active children grouped by birth year and care code into a second grid, and
 * totals them into the child-count box. The user edits monthly rates in a third grid, whose layout
 * follows the facility-type radio buttons. Apply runs only once the consent box is ticked; it
 * turns the three grids into totals and breakdown texts, then updates or inserts the rows for
 * codes 111, 411 and 512 of the chosen year. checkApplied reports whether that save finished.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// FormAutoBudgetIncome에 대한 요약 설명입니다.
	/// </summary>
	public class FormAutoBudgetIncome : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set to true only after all three budget rows are written in buttonApply_Click, and reset
		/// to false by the cancel button. checkApplied returns it.
		/// </summary>
		private bool ib_ok = false;
		/// <summary>
		/// Fee grid. Each row gives one line item as amount (bdata) × months (bcount) × children
		/// (bchild), and these rows feed budget code 111.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_income111;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBoxAutoBudget;
		private System.Windows.Forms.Button buttonClose;
		/// <summary>
		/// One row per birth-year and care-code group from loadChildData. btitle starts as the code
		/// and is later replaced by a label; bcode keeps the code; bdata is the head count; bage is
		/// the computed age.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_child;
		private System.Windows.Forms.Button buttonApply;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced with a new command for every query below, so it only ever holds the command
		/// built most recently.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxTotalChild;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxYear;
		/// <summary>
		/// Single-row rate grid. buttonApply_Click reads every rate from row 1, under column names
		/// such as base_0, s0201_3 or s0401.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_title;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAutoBudgetIncome()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string workDir = Application.StartupPath;
			// The connection string comes from the main form, so that form must have set is_cs
			// before this form is built.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// This replaces the designer's fixed library path with the .pbl in the startup folder,
			// so each grid loads its DataWindow object from where the program runs.
			dw_child.LibraryList = workDir + @"\zalvenix.pbl";
			dw_child.DataWindowObject = "dw_auto_budget_base";

			dw_income111.LibraryList = workDir + @"\zalvenix.pbl";
			dw_income111.DataWindowObject = "dw_auto_budget_base2";

			dw_title.LibraryList = workDir + @"\zalvenix.pbl";
			dw_title.DataWindowObject = "dw_budget_income_help_1";
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here, and only when disposing is true rather
			// than during finalization.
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
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.dw_income111 = new Sybase.DataWindow.DataWindowControl();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.dw_child = new Sybase.DataWindow.DataWindowControl();
			this.checkBoxAutoBudget = new System.Windows.Forms.CheckBox();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxTotalChild = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.dw_title = new Sybase.DataWindow.DataWindowControl();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_income111
			// 
			this.dw_income111.DataWindowObject = "dw_auto_budget_base2";
			this.dw_income111.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix." +
				"pbl";
			this.dw_income111.Location = new System.Drawing.Point(8, 23);
			this.dw_income111.Name = "dw_income111";
			this.dw_income111.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.VerticalAndHorizontal;
			this.dw_income111.Size = new System.Drawing.Size(261, 95);
			this.dw_income111.TabIndex = 1;
			this.dw_income111.Text = "dataWindowControl1";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(29, 534);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(570, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "시설마다 환경이 다양하기 때문에 자동 예산 산출 후 어린이집에 맞게 편집하시는 것을 권장드립니다.";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dw_income111);
			this.groupBox1.Location = new System.Drawing.Point(377, 7);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(277, 126);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " 수익자 부담금";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.dw_child);
			this.groupBox2.Location = new System.Drawing.Point(377, 141);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(277, 358);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " 보육료 기준 현황";
			// 
			// dw_child
			// 
			this.dw_child.DataWindowObject = "dw_auto_budget_base";
			this.dw_child.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix." +
				"pbl";
			this.dw_child.Location = new System.Drawing.Point(8, 22);
			this.dw_child.Name = "dw_child";
			this.dw_child.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.VerticalAndHorizontal;
			this.dw_child.Size = new System.Drawing.Size(261, 329);
			this.dw_child.TabIndex = 1;
			this.dw_child.Text = "dataWindowControl1";
			// 
			// checkBoxAutoBudget
			// 
			this.checkBoxAutoBudget.Cursor = System.Windows.Forms.Cursors.Hand;
			this.checkBoxAutoBudget.Location = new System.Drawing.Point(13, 509);
			this.checkBoxAutoBudget.Name = "checkBoxAutoBudget";
			this.checkBoxAutoBudget.Size = new System.Drawing.Size(552, 24);
			this.checkBoxAutoBudget.TabIndex = 8;
			this.checkBoxAutoBudget.Text = "[동의] 산출된 예산을 참고하여 어린이집에 맞게 편집합니다.";
			// 
			// buttonApply
			// 
			this.buttonApply.BackColor = System.Drawing.Color.LavenderBlush;
			this.buttonApply.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonApply.Location = new System.Drawing.Point(578, 558);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(75, 24);
			this.buttonApply.TabIndex = 9;
			this.buttonApply.Text = "자동 산출";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonClose.Location = new System.Drawing.Point(499, 558);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 24);
			this.buttonClose.TabIndex = 10;
			this.buttonClose.Text = "취소";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label1.Location = new System.Drawing.Point(204, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 16);
			this.label1.TabIndex = 11;
			this.label1.Text = "총 아동 수 :";
			// 
			// textBoxTotalChild
			// 
			this.textBoxTotalChild.Cursor = System.Windows.Forms.Cursors.Hand;
			this.textBoxTotalChild.Location = new System.Drawing.Point(283, 14);
			this.textBoxTotalChild.Name = "textBoxTotalChild";
			this.textBoxTotalChild.Size = new System.Drawing.Size(65, 21);
			this.textBoxTotalChild.TabIndex = 12;
			this.textBoxTotalChild.Text = "0";
			this.textBoxTotalChild.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label2.Location = new System.Drawing.Point(14, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(99, 16);
			this.label2.TabIndex = 13;
			this.label2.Text = "예산 적용 년도 :";
			// 
			// comboBoxYear
			// 
			this.comboBoxYear.Cursor = System.Windows.Forms.Cursors.Hand;
			this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYear.Items.AddRange(new object[] {
															  "2005 년",
															  "2006 년",
															  "2007 년",
															  "2008 년",
															  "2009 년",
															  "2010 년",
															  "2011 년",
															  "2012 년",
															  "2013 년",
															  "2014 년",
															  "2015 년",
															  "2016 년",
															  "2017 년",
															  "2018 년",
															  "2019 년",
															  "2020 년",
															  "2021 년",
															  "2022 년",
															  "2023 년",
															  "2024 년",
															  "2025 년",
															  "2026 년",
															  "2027 년",
															  "2028 년",
															  "2029 년",
															  "2030 년",
															  "2031 년",
															  "2032 년",
															  "2033 년",
															  "2034 년",
															  "2035 년",
															  "2036 년",
															  "2037 년",
															  "2038 년",
															  "2039 년",
															  "2040 년",
															  "2041 년",
															  "2042 년",
															  "2043 년",
															  "2044 년",
															  "2045 년",
															  "2046 년",
															  "2047 년",
															  "2048 년",
															  "2049 년",
															  "2050 년",
															  "2051 년",
															  "2052 년",
															  "2053 년",
															  "2054 년",
															  "2055 년",
															  "2056 년",
															  "2057 년",
															  "2058 년",
															  "2059 년",
															  "2060 년",
															  "2061 년",
															  "2062 년",
															  "2063 년",
															  "2064 년",
															  "2065 년",
															  "2066 년",
															  "2067 년",
															  "2068 년",
															  "2069 년",
															  "2070 년",
															  "2071 년",
															  "2072 년",
															  "2073 년",
															  "2074 년",
															  "2075 년",
															  "2076 년",
															  "2077 년",
															  "2078 년",
															  "2079 년",
															  "2080 년",
															  "2081 년",
															  "2082 년",
															  "2083 년",
															  "2084 년",
															  "2085 년",
															  "2086 년",
															  "2087 년",
															  "2088 년",
															  "2089 년",
															  "2090 년",
															  "2091 년",
															  "2092 년",
															  "2093 년",
															  "2094 년",
															  "2095 년",
															  "2096 년",
															  "2097 년",
															  "2098 년",
															  "2099 년",
															  "2100 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(121, 14);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(65, 20);
			this.comboBoxYear.TabIndex = 14;
			// 
			// dw_title
			// 
			this.dw_title.DataWindowObject = "dw_budget_income_help_1";
			this.dw_title.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix." +
				"pbl";
			this.dw_title.Location = new System.Drawing.Point(10, 112);
			this.dw_title.Name = "dw_title";
			this.dw_title.Size = new System.Drawing.Size(358, 387);
			this.dw_title.TabIndex = 15;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 91);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(496, 16);
			this.label4.TabIndex = 16;
			this.label4.Text = "보육료 지원금을 편집 후 [자동 산출] 을 클릭하실 수 있습니다.";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(14, 53);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 17);
			this.label5.TabIndex = 17;
			this.label5.Text = "구분 :";
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(55, 48);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(115, 24);
			this.radioButton1.TabIndex = 18;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "정부 지원 시설";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(164, 48);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(207, 24);
			this.radioButton2.TabIndex = 19;
			this.radioButton2.Text = "정부 미지원 시설 (민간, 가정 등)";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// FormAutoBudgetIncome
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(664, 593);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.comboBoxYear);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.dw_title);
			this.Controls.Add(this.textBoxTotalChild);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.checkBoxAutoBudget);
			this.Controls.Add(this.label4);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(680, 629);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(680, 629);
			this.Name = "FormAutoBudgetIncome";
			this.Text = "세입예산서 자동 산출";
			this.Load += new System.EventHandler(this.FormAutoBudgetIncome_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// Marks the dialog as not applied, so a caller checking checkApplied sees that nothing
			// was saved.
			this.ib_ok = false;
			this.Close();
		}


		public bool checkApplied()
		{
			return this.ib_ok;
		}

		private void FormAutoBudgetIncome_Load(object sender, System.EventArgs e)
		{
			// The year list runs from 2005 to 2100, so the index is the year minus 2005. For 2024
			// that gives index 19, and buttonApply_Click adds 2005 back. A current year outside
			// that range has no matching item.
			this.comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
			// Row 1 is the admission fee with a count of 1, and row 2 is the special-activity fee,
			// whose month count is left for the user.
			this.dw_income111.InsertRow(1);
			this.dw_income111.SetItemString(1, "btitle", "입학금");
			this.dw_income111.SetItemDouble(1, "bcount", 1);
			this.dw_income111.InsertRow(2);
			this.dw_income111.SetItemString(2, "btitle", "특활비");

			// This appends 19 blank rows, because InsertRow(0) adds at the end, giving 21 rows in
			// all.
			for(int i=1; i<20; i++) {
				this.dw_income111.InsertRow(0);
			}

			// This must run before the next loop, because it is what writes the child total into
			// textBoxTotalChild.
			this.loadChildData();

			for(int i=1; i<20; i++) {
				// Commas are removed before conversion, so a total shown as "1,234" would still
				// parse. Only the first 19 rows receive the count.
				this.dw_income111.SetItemDouble(i, "bchild", System.Convert.ToInt32(textBoxTotalChild.Text.Replace(",", "")));
			}

			// Creates the single rate row that buttonApply_Click reads as row 1.
			this.dw_title.InsertRow(0);
		}

		private void loadChildData() {
			string sql = "";
			bool ib_error = false;

			sql = " select ";
			sql += "		left(chbirth, 4), chcaregb, count(*) ";
			sql += "	from ";
			// Counts active children (chstatus '1') for the current noteid, grouped by the first
			// four characters of chbirth, which are used as the birth year, and by care code.
			sql += "		childTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";

			sql += "	where ";
			sql += "		chstatus = '1' ";
			sql += "		and noteid = ? ";
			sql += "	group by left(chbirth, 4), chcaregb ";
			sql += "	order by left(chbirth, 4), chcaregb asc ";

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				this.oleDbConnection1.Open();
			}

			int li_insert;
			this.oleDbCommand1 = new OleDbCommand(sql, this.oleDbConnection1);
			// OleDb binds '?' markers by position, so this single parameter fills the noteid
			// placeholder.
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			OleDbDataReader dr = this.oleDbCommand1.ExecuteReader();

			long li_birth = 0;
			int li_age = 0;
			while(dr.Read()) {
				// A missing birth value only sets the warning flag, and the group is skipped
				// because the else branch is not run.
				if(dr.IsDBNull(0)) {
					ib_error = true;
				}else {
					try {
						// A birth prefix that is not a number raises the warning flag, and
						// continue drops that group.
						li_birth = System.Convert.ToInt32(dr.GetString(0));
					}catch(System.Exception ) {
						ib_error = true;
						continue;
					}
					
					li_age = (int)System.DateTime.Now.Year - (int)li_birth - 1;	// 만나이로 계산
					// With this formula a child born this year gets -1, which is clamped to 0. For
					// example, in 2024 a 2022 birth gives 2024-2022-1 = 1.
					if(li_age == -1) {
						li_age=0;
					}
					
					// Both btitle and bcode receive the care code at first. Below, btitle is
					// overwritten with a label while bcode keeps the code for the rate lookups.
					li_insert = this.dw_child.InsertRow(0);
					this.dw_child.SetItemString(li_insert, "btitle", dr.GetString(1));
					this.dw_child.SetItemString(li_insert, "bcode", dr.GetString(1));
					this.dw_child.SetItemDouble(li_insert, "bdata", dr.GetInt32(2));
					this.dw_child.SetItemDouble(li_insert, "bage", li_age);
				}
			}
			dr.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			// Sort 정렬
			if(this.dw_child.RowCount > 0) {
				// Sorting by age ascending puts the grid in age order before the labels are set
				// and the totals are read.
				this.dw_child.SetSort("bage a");
				this.dw_child.Sort();
			}

			if(ib_error) {
				System.Windows.Forms.MessageBox.Show("생년월일이 비어있거나 정확하게 기재되지 않은 아동이 있습니다.\r\n\r\n나이를 정확히 알 수 없어 해당 아동의 자료는 예산 자동 산출에 포함되지 않습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// 아동구분 전환
			string ls_childgb = "";
			for(int i=1; i < this.dw_child.RowCount +1; i++) {
				// Turns each care code in btitle into its display label. bcode is not touched.
				if(this.dw_child.GetItemString(i, "btitle") == "0101") {
					ls_childgb = "일반아동";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0201") {
					ls_childgb = "영유아100%법정";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0202") {
					ls_childgb = "영유아100%";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0203") {
					ls_childgb = "영유아60%";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0204") {
					ls_childgb = "영유아30%";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0301") {
					ls_childgb = "두자녀60%";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0302") {
					ls_childgb = "두자녀30%";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0303") {
					ls_childgb = "두자녀직장보육";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0401") {
					ls_childgb = "만5세아 법정";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0402") {
					ls_childgb = "신 만5세아";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0403") {
					ls_childgb = "방과후 법정";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0404") {
					ls_childgb = "방과후";
				}else if(this.dw_child.GetItemString(i, "btitle") == "0501") {
					ls_childgb = "장애아동";
				}
				this.dw_child.SetItemString(i, "btitle", ls_childgb);
			}

			// 전체 원아수 계산
			int li_total_child = 0;
			for(int i=1; i < this.dw_child.RowCount +1; i++) {
				// The sum of all group counts becomes the total child count, which the Load
				// handler copies into the fee rows.
				li_total_child += System.Convert.ToInt32(this.dw_child.GetItemDouble(i, "bdata"));
			}
			this.textBoxTotalChild.Text = li_total_child.ToString();
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			// The consent box must be ticked; otherwise a warning is shown and nothing is computed
			// or saved.
			if(!this.checkBoxAutoBudget.Checked) {
				MessageBox.Show("예산 자동 산출 안내에 동의하셔야 산출을 계속 진행할 수 있습니다.\r\n\r\n동의를 체크 후 다시 [자동 산출] 을 클릭해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			string ls_tooltip111 = "";
			string ls_tooltip412 = "";
			string ls_tooltip512 = "";

			string ls_new = "";
			string ls_replace = "";
			int li_protot111 = 0;
			int li_protot412 = 0;
			int li_sum1 = 0;

			// Commits any cell still being edited in each grid, so the reads below see the values
			// the user typed.
			this.dw_title.AcceptText();
			this.dw_child.AcceptText();
			this.dw_income111.AcceptText();

			// 111
			for(int i=1; i < this.dw_income111.RowCount + 1; i++) {
				// Rows with a zero amount or zero child count are left out of both the total and
				// the breakdown text.
				if(this.dw_income111.GetItemDouble(i, "bdata") != 0 && this.dw_income111.GetItemDouble(i, "bchild") != 0) {
					ls_new = this.dw_income111.GetItemDouble(i, "bdata").ToString("n");
					// The "n" format gives group separators and two decimals, and cutting the last
					// three characters removes the decimal part, e.g. 150000 → "150,000.00" →
					// "150,000". The same trimming is used on every amount below.
					ls_new = ls_new.Substring(0, ls_new.Length -3);
					// For example, 150000 × 1 month × 30 children = 4,500,000. Convert.ToInt32
					// throws OverflowException if a product goes past the int range.
					li_sum1 = System.Convert.ToInt32(this.dw_income111.GetItemDouble(i, "bdata") * this.dw_income111.GetItemDouble(i, "bcount") * this.dw_income111.GetItemDouble(i, "bchild"));
					ls_replace = li_sum1.ToString("n");
					ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
					ls_tooltip111 += this.dw_income111.GetItemString(i, "btitle") + " : " + ls_new + "x" + this.dw_income111.GetItemDouble(i, "bchild").ToString() + "명x" + this.dw_income111.GetItemDouble(i, "bcount").ToString() + "개월 = " + ls_replace + "\r\n";
					li_protot111 += li_sum1;
				}
			}

			int li_child0 = 0;
			int li_child0sum = 0;
			int li_child1 = 0;
			int li_child1sum = 0;
			int li_child2 = 0;
			int li_child2sum = 0;
			int li_child2ln = 0;

			for(int i=1; i < this.dw_child.RowCount +1; i++) {
				// Only ages 0 to 2 count toward code 512. Each age's total is its monthly base
				// rate × 12 × head count, e.g. base_0 400000 with 3 children → 14,400,000.
				if(this.dw_child.GetItemDouble(i, "bage") <= 2) {
					if(this.dw_child.GetItemDouble(i, "bage") == 0) {
						li_child0 += System.Convert.ToInt32(this.dw_child.GetItemDouble(i, "bdata"));
						li_child0sum += System.Convert.ToInt32(this.dw_title.GetItemDouble(1, "base_0")) * 12 * System.Convert.ToInt32(this.dw_child.GetItemDouble(i, "bdata"));
					}else if(this.dw_child.GetItemDouble(i, "bage") == 1) {
						li_child1 += System.Convert.ToInt32(this.dw_child.GetItemDouble(i, "bdata"));
						li_child1sum += System.Convert.ToInt32(this.dw_title.GetItemDouble(1, "base_1")) * 12 * System.Convert.ToInt32(this.dw_child.GetItemDouble(i, "bdata"));
					}else if(this.dw_child.GetItemDouble(i, "bage") == 2) {
						li_child2 += System.Convert.ToInt32(this.dw_child.GetItemDouble(i, "bdata"));
						li_child2sum += System.Convert.ToInt32(this.dw_title.GetItemDouble(1, "base_2")) * 12 * System.Convert.ToInt32(this.dw_child.GetItemDouble(i, "bdata"));
					}
				}
			}
			// This sum of the three age totals is the amount saved under code 512.
			li_child2ln = li_child0sum + li_child1sum + li_child2sum;

			ls_new = this.dw_title.GetItemDouble(1, "base_0").ToString("n");
			ls_new = ls_new.Substring(0, ls_new.Length -3);
			ls_replace = li_child0sum.ToString("n");
			ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
			// Writes one breakdown line per age, even when that age has no children, in which case
			// its total is 0.
			ls_tooltip512 += "0세 : " + ls_new + "x" + li_child0.ToString() + "x12개월 = " + ls_replace + "\r\n"; 

			ls_new = this.dw_title.GetItemDouble(1, "base_1").ToString("n");
			ls_new = ls_new.Substring(0, ls_new.Length -3);
			ls_replace = li_child1sum.ToString("n");
			ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
			ls_tooltip512 += "1세 : " + ls_new + "x" + li_child1.ToString() + "x12개월 = " + ls_replace + "\r\n"; 

			ls_new = this.dw_title.GetItemDouble(1, "base_2").ToString("n");
			ls_new = ls_new.Substring(0, ls_new.Length -3);
			ls_replace = li_child2sum.ToString("n");
			ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
			ls_tooltip512 += "2세 : " + ls_new + "x" + li_child2.ToString() + "x12개월 = " + ls_replace + "\r\n"; 

			for(int i=1; i < this.dw_child.RowCount +1; i++) {
				// Only groups aged 4 or under get an age-based rate here. Before the lookup some
				// codes are remapped: 0101 to 0201, 0205 to 0204, and 0303 or 0304 to 0302.
				if(this.dw_child.GetItemDouble(i, "bage") <= 4) {
					if(this.dw_child.GetItemString(i, "bcode") == "0101") {
						this.dw_child.SetItemString(i, "bcode", "0201");
					}
					if(this.dw_child.GetItemString(i, "bcode") == "0205") {
						this.dw_child.SetItemString(i, "bcode", "0204");
					}
					if(this.dw_child.GetItemString(i, "bcode") == "0303") {
						this.dw_child.SetItemString(i, "bcode", "0302");
					}
					if(this.dw_child.GetItemString(i, "bcode") == "0304") {
						this.dw_child.SetItemString(i, "bcode", "0302");
					}

					// The rate column is named from the code and the age, e.g. bcode "0201" and
					// bage 3 give "s0201_3", since a whole double prints without decimals.
					li_sum1 = System.Convert.ToInt32(this.dw_title.GetItemDouble(1, "s" + this.dw_child.GetItemString(i, "bcode") + "_" + this.dw_child.GetItemDouble(i, "bage")));
					ls_new = li_sum1.ToString("n");
					ls_new = ls_new.Substring(0, ls_new.Length -3);
					li_sum1 = System.Convert.ToInt32(li_sum1 * this.dw_child.GetItemDouble(i, "bdata") * 12);
					ls_replace = li_sum1.ToString("n");
					ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
					
					if(this.dw_child.GetItemString(i, "btitle") == "일반아동") {
						ls_tooltip412 += this.dw_child.GetItemDouble(i, "bage").ToString() + "세(" + this.dw_child.GetItemString(i, "btitle") + ") : " + ls_new + "x" + this.dw_child.GetItemDouble(i, "bdata").ToString() + "명x12 = " + ls_replace + "\r\n";
					}else {
						ls_tooltip412 += this.dw_child.GetItemDouble(i, "bage").ToString() + "세(" + this.dw_child.GetItemString(i, "btitle") + " 지원) : " + ls_new + "x" + this.dw_child.GetItemDouble(i, "bdata").ToString() + "명x12 = " + ls_replace + "\r\n";
					}
					li_protot412 += li_sum1;

					// For codes other than 0201 and 0202, a second line adds the difference
					// between the 0201 rate and this code's rate for the same age, times head
					// count × 12.
					if(this.dw_child.GetItemString(i, "bcode") != "0101" && this.dw_child.GetItemString(i, "bcode") != "0201" && this.dw_child.GetItemString(i, "bcode") != "0202") {
						li_sum1 = System.Convert.ToInt32(this.dw_title.GetItemDouble(1, "s0201_" + this.dw_child.GetItemDouble(i, "bage")) - this.dw_title.GetItemDouble(1, "s" + this.dw_child.GetItemString(i, "bcode") + "_" + this.dw_child.GetItemDouble(i, "bage")));
						ls_new = li_sum1.ToString("n");	
						ls_new = ls_new.Substring(0, ls_new.Length -3);
						li_sum1 = System.Convert.ToInt32(li_sum1 * this.dw_child.GetItemDouble(i, "bdata") * 12);
						ls_replace = li_sum1.ToString("n");
						ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
						ls_tooltip412 += this.dw_child.GetItemDouble(i, "bage").ToString() + "세(" + this.dw_child.GetItemString(i, "btitle") + ") : " + ls_new + "x" + this.dw_child.GetItemDouble(i, "bdata").ToString() + "명x12 = " + ls_replace + "\r\n";
						li_protot412 += li_sum1;
					}
				}
			}

			for(int i=1; i < this.dw_child.RowCount + 1; i++) {
				// Codes 0401, 0402, 0404 and 0501 each use one flat monthly rate column regardless
				// of age, times head count × 12, and are added to the same 411 total.
				if(this.dw_child.GetItemString(i, "bcode") == "0401") {
					li_sum1 = System.Convert.ToInt32(this.dw_title.GetItemDouble(1, "s0401"));
					ls_new = li_sum1.ToString("n");	
					ls_new = ls_new.Substring(0, ls_new.Length -3);
					li_sum1 = System.Convert.ToInt32(li_sum1 * this.dw_child.GetItemDouble(i, "bdata") * 12);
					ls_replace = li_sum1.ToString("n");
					ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
					ls_tooltip412 += this.dw_child.GetItemDouble(i, "bage").ToString() + "세(" + this.dw_child.GetItemString(i, "btitle") + " 지원) : " + ls_new + "x" + this.dw_child.GetItemDouble(i, "bdata").ToString() + "명x12 = " + ls_replace + "\r\n";
					li_protot412 += li_sum1;
				}
			}

			for(int i=1; i < this.dw_child.RowCount + 1; i++) {
				if(this.dw_child.GetItemString(i, "bcode") == "0402") {
					li_sum1 = System.Convert.ToInt32(this.dw_title.GetItemDouble(1, "s0402"));
					ls_new = li_sum1.ToString("n");	
					ls_new = ls_new.Substring(0, ls_new.Length -3);
					li_sum1 = System.Convert.ToInt32(li_sum1 * this.dw_child.GetItemDouble(i, "bdata") * 12);
					ls_replace = li_sum1.ToString("n");
					ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
					ls_tooltip412 += this.dw_child.GetItemDouble(i, "bage").ToString() + "세(" + this.dw_child.GetItemString(i, "btitle") + " 지원) : " + ls_new + "x" + this.dw_child.GetItemDouble(i, "bdata").ToString() + "명x12 = " + ls_replace + "\r\n";
					li_protot412 += li_sum1;
				}
			}

			for(int i=1; i < this.dw_child.RowCount + 1; i++) {
				if(this.dw_child.GetItemString(i, "bcode") == "0404") {
					li_sum1 = System.Convert.ToInt32(this.dw_title.GetItemDouble(1, "s0404"));
					ls_new = li_sum1.ToString("n");	
					ls_new = ls_new.Substring(0, ls_new.Length -3);
					li_sum1 = System.Convert.ToInt32(li_sum1 * this.dw_child.GetItemDouble(i, "bdata") * 12);
					ls_replace = li_sum1.ToString("n");
					ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
					ls_tooltip412 += this.dw_child.GetItemDouble(i, "bage").ToString() + "세(" + this.dw_child.GetItemString(i, "btitle") + " 지원) : " + ls_new + "x" + this.dw_child.GetItemDouble(i, "bdata").ToString() + "명x12 = " + ls_replace + "\r\n";
					li_protot412 += li_sum1;
				}
			}

			for(int i=1; i < this.dw_child.RowCount +1; i++) {
				if(this.dw_child.GetItemString(i, "bcode") == "0501") {
					li_sum1 = System.Convert.ToInt32(this.dw_title.GetItemDouble(1, "0501"));
					ls_new = li_sum1.ToString("n");	
					ls_new = ls_new.Substring(0, ls_new.Length -3);
					li_sum1 = System.Convert.ToInt32(li_sum1 * this.dw_child.GetItemDouble(i, "bdata") * 12);
					ls_replace = li_sum1.ToString("n");
					ls_replace = ls_replace.Substring(0, ls_replace.Length -3);
					ls_tooltip412 += this.dw_child.GetItemDouble(i, "bage").ToString() + "세(" + this.dw_child.GetItemString(i, "btitle") + " 지원) : " + ls_new + "x" + this.dw_child.GetItemDouble(i, "bdata").ToString() + "명x12 = " + ls_replace + "\r\n";
					li_protot412 += li_sum1;
				}
			}
			
			// Apply Object
			string ls_sql = "";
			// Turns the selected list index back into a calendar year, the reverse of the Load
			// handler.
			int li_year = this.comboBoxYear.SelectedIndex + 2005;
			int ln_cnt = 0;
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			ls_sql = " select ";
			ls_sql += "		count(*) ";
			ls_sql += "	from ";
			ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";

			ls_sql += "	where ";
			ls_sql += "		budgetYear = " + li_year.ToString();
			ls_sql += "		and scode = '111' ";
			ls_sql += "		and noteid = ? ";
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			try {
				// If the count query fails or returns nothing, the count is taken as 0, so the
				// branch below inserts a new row.
				ln_cnt = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}catch(Exception ) {
				ln_cnt = 0;
			}
			oleDbCommand1.Dispose();
			// Each budget code is saved as an update if a row for that year, code and noteid
			// already exists, or as an insert if not. Codes 411 and 512 follow the same pattern
			// below.
			if(ln_cnt > 0) {
				ls_sql = " update ";
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql += " set ";
				ls_sql += "		budgetProof = ?, ";
				ls_sql += "		budget = ? ";
				ls_sql += " where ";
				ls_sql += "		budgetYear = ? ";
				ls_sql += "		and scode = ? ";
				ls_sql += "		and noteid = ? ";
				oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
				// Parameters are added in the order of the '?' markers in the UPDATE (proof,
				// budget, year, code, noteid), because OleDb binds them by position and not by
				// name.
				oleDbCommand1.Parameters.Add("budgetProof", ls_tooltip111);
				oleDbCommand1.Parameters.Add("budget", li_protot111);
				oleDbCommand1.Parameters.Add("budgetYear", li_year);
				oleDbCommand1.Parameters.Add("sCode", "111");
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try {
					oleDbCommand1.ExecuteNonQuery();
				}catch(System.Exception ex) {
					// Only this update of code 111 catches errors and shows the message; the other
					// writes let their exceptions escape before ib_ok is set.
					MessageBox.Show(ex.Message);
				}
				oleDbCommand1.Dispose();
			}else {
				ls_sql = " insert ";
				ls_sql += " into ";
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "		(sCode, budget, budgetProof, budgetYear, noteid) ";
				ls_sql += " values ";
				ls_sql += "		(?, ?, ?, ?, ?) ";
				oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
				// The INSERT column list puts sCode first, so the parameters follow that order and
				// not the UPDATE's.
				oleDbCommand1.Parameters.Add("sCode", "111");
				oleDbCommand1.Parameters.Add("budget", li_protot111);
				oleDbCommand1.Parameters.Add("budgetProof", ls_tooltip111);
				oleDbCommand1.Parameters.Add("budgetYear", li_year);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}

			// 411
			ls_sql = " select ";
			ls_sql += "		count(*) ";
			ls_sql += "	from ";
			ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		budgetYear = " + li_year.ToString();
			ls_sql += "		and scode = '411' ";
			ls_sql += "		and noteid = ? ";
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			try {
				ln_cnt = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}catch(Exception ) {
				ln_cnt = 0;
			}
			oleDbCommand1.Dispose();
			if(ln_cnt > 0) {
				ls_sql = " update ";
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql += " set ";
				ls_sql += "		budgetProof = ?, ";
				ls_sql += "		budget = ? ";
				ls_sql += " where ";
				ls_sql += "		budgetYear = ? ";
				ls_sql += "		and scode = ? ";
				ls_sql += "		and noteid = ? ";
				oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
				// Code 411 stores the total and breakdown built in the age-based and flat-rate
				// loops above.
				oleDbCommand1.Parameters.Add("budgetProof", ls_tooltip412);
				oleDbCommand1.Parameters.Add("budget", li_protot412);
				oleDbCommand1.Parameters.Add("budgetYear", li_year);
				oleDbCommand1.Parameters.Add("sCode", "411");
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}else {
				ls_sql = " insert ";
				ls_sql += " into ";
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "		(sCode, budget, budgetProof, budgetYear, noteid) ";
				ls_sql += " values ";
				ls_sql += "		(?, ?, ?, ?, ?) ";
				oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("sCode", "411");
				oleDbCommand1.Parameters.Add("budget", li_protot412);
				oleDbCommand1.Parameters.Add("budgetProof", ls_tooltip412);
				oleDbCommand1.Parameters.Add("budgetYear", li_year);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}

			// 512
			ls_sql = " select ";
			ls_sql += "		count(*) ";
			ls_sql += "	from ";
			ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		budgetYear = " + li_year.ToString();
			ls_sql += "		and scode = '512' ";
			ls_sql += "		and noteid = ? ";
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			try {
				ln_cnt = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}catch(Exception ) {
				ln_cnt = 0;
			}
			oleDbCommand1.Dispose();
			if(ln_cnt > 0) {
				ls_sql = " update ";
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql += " set ";
				ls_sql += "		budgetProof = ?, ";
				ls_sql += "		budget = ? ";
				ls_sql += " where ";
				ls_sql += "		budgetYear = ? ";
				ls_sql += "		and scode = ? ";
				ls_sql += "		and noteid = ? ";
				oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("budgetProof", ls_tooltip512);
				// Code 512 stores the age 0–2 total worked out earlier.
				oleDbCommand1.Parameters.Add("budget", li_child2ln);
				oleDbCommand1.Parameters.Add("budgetYear", li_year);
				oleDbCommand1.Parameters.Add("sCode", "512");
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}else {
				ls_sql = " insert ";
				ls_sql += " into ";
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "		(sCode, budget, budgetProof, budgetYear, noteid) ";
				ls_sql += " values ";
				ls_sql += "		(?, ?, ?, ?, ?) ";
				oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("sCode", "512");
				oleDbCommand1.Parameters.Add("budget", li_child2ln);
				oleDbCommand1.Parameters.Add("budgetProof", ls_tooltip512);
				oleDbCommand1.Parameters.Add("budgetYear", li_year);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}
			oleDbConnection1.Close();

			// Reached only when all three writes have returned, so checkApplied is true only after
			// a full save.
			this.ib_ok = true;
			this.Close();
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButton2.Checked) {
				// Choosing the second facility type loads a different rate layout, and unchecking
				// it restores the first one.
				dw_title.DataWindowObject = "dw_budget_income_help_2";
			}else {
				dw_title.DataWindowObject = "dw_budget_income_help_1";
			}
			// Clearing and re-adding row 1 discards rates typed under the previous layout, and
			// keeps the single row that buttonApply_Click reads.
			dw_title.Reset();
			dw_title.InsertRow(1);
		}
		
	}
}
