/*
 * Shows one month of charge records as an editable ledger in dw_list, read over OLE DB, and lets
 * the user correct, delete, add, print or export them. loadData is the hub: the year, month, gubun
 * and type combos, the status check box, Load, batchData and reload all end in it, and it rebuilds
 * the list from scratch. ItemChanged marks edited rows, which buttonSave_Click checks and writes
 * back, while buttonDelete_Click removes one record. Both can then recompute the linked noteData
 * cash entry. ib_load stops combo handlers from reloading while several combos are set in turn.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace zalveNix
{
	/// <summary>
	/// zalveNix 의 요약 설명입니다.
	/// </summary>
	public class FormChargeMonthList2 : System.Windows.Forms.Form
	{
		#region 멤버 변수 정의
        /// <summary>
        /// Set from the constructor argument and forced to true in the Load handler.
        /// </summary>
        private bool ib_chk = false;
        /// <summary>
        /// True while the Load handler or batchData set several combos in a row, so the year, month
        /// and gubun handlers return early and the list is loaded once at the end instead of once
        /// per combo.
        /// </summary>
        private bool ib_load = false;

        private System.Windows.Forms.ComboBox	comboBoxMonth;
		private System.Windows.Forms.ComboBox	comboBoxYear;
		/// <summary>
		/// The visible ledger grid. Columns such as row_status, c_year, c_month, c_money2 and
		/// o_chargemoney carry per-row state between loadData and buttonSave_Click.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl	dw_list;
		/// <summary>
		/// Never placed on the form. saveExcel uses it only as a buffer that is filled from dw_list
		/// and then written to a file.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl	dw_excel;
		private System.Windows.Forms.Button	buttonPrint;
		private System.Data.OleDb.OleDbConnection	oleDbConnection1;
		/// <summary>
		/// Replaced by a new command before each query. addParameter always appends to whichever
		/// command this field holds at that moment.
		/// </summary>
		private System.Data.OleDb.OleDbCommand	oleDbCommand1;
		private System.Windows.Forms.CheckBox checkBoxStatus;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.CheckBox checkBoxWithCashManager;
		private System.Windows.Forms.ComboBox comboBoxGubun;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Both constructors point the connection at FormZalveNixMain.is_cs and load both
		/// DataWindows from zalvenix.pbl in the startup folder.
		/// </summary>
		public FormChargeMonthList2()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string	ls_appPath;

			ls_appPath = Application.StartupPath;

			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// Overrides the designer's library path and DataWindow object, so dw_list uses
			// dw_charge_month2 from the folder the program runs in.
			this.dw_list.LibraryList = ls_appPath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_charge_month2";

			this.dw_excel = new Sybase.DataWindow.DataWindowControl();

			this.dw_excel.LibraryList = ls_appPath + "\\zalvenix.pbl";
			this.dw_excel.DataWindowObject = "dw_charge_month_excel";
		}

		/// <summary>
		/// Same setup as the parameterless constructor, plus storing ab_chk.
		/// </summary>
		public FormChargeMonthList2(bool	ab_chk)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string	ls_appPath;

			ls_appPath = Application.StartupPath;

			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			this.dw_list.LibraryList = ls_appPath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_charge_month2";

			this.dw_excel = new Sybase.DataWindow.DataWindowControl();

			this.dw_excel.LibraryList = ls_appPath + "\\zalvenix.pbl";
			this.dw_excel.DataWindowObject = "dw_charge_month_excel";
			this.ib_chk = ab_chk;
		}


		/// <summary>
		/// 사용중인 모든 자원에 정리 작업을 수행합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChargeMonthList2));
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.checkBoxStatus = new System.Windows.Forms.CheckBox();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.comboBoxGubun = new System.Windows.Forms.ComboBox();
			this.checkBoxWithCashManager = new System.Windows.Forms.CheckBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxMonth
			// 
			this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMonth.Items.AddRange(new object[] {
															"1 월",
															"2 월",
															"3 월",
															"4 월",
															"5 월",
															"6 월",
															"7 월",
															"8 월",
															"9 월",
															"10 월",
															"11 월",
															"12 월"});
			this.comboBoxMonth.Location = new System.Drawing.Point(171, 8);
			this.comboBoxMonth.MaxDropDownItems = 12;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(69, 20);
			this.comboBoxMonth.TabIndex = 14;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
			// 
			// comboBoxYear
			// 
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
														  "207 년",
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
														  "2099 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(55, 8);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
			this.comboBoxYear.TabIndex = 13;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_charge_month";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(983, 601);
			this.dw_list.TabIndex = 11;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonExcel.Location = new System.Drawing.Point(565, 6);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(62, 23);
			this.buttonExcel.TabIndex = 10;
			this.buttonExcel.Text = "엑셀저장";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(691, 32);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(56, 23);
			this.buttonPrint.TabIndex = 15;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// checkBoxStatus
			// 
			this.checkBoxStatus.Checked = true;
			this.checkBoxStatus.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxStatus.Location = new System.Drawing.Point(11, 32);
			this.checkBoxStatus.Name = "checkBoxStatus";
			this.checkBoxStatus.Size = new System.Drawing.Size(154, 24);
			this.checkBoxStatus.TabIndex = 16;
			this.checkBoxStatus.Text = "졸업, 퇴소 아동도 출력";
			this.checkBoxStatus.CheckedChanged += new System.EventHandler(this.checkBoxStatus_CheckedChanged);
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] {
														  "보육료 수입 대장",
														  "수익자 부담금 대장"});
			this.comboBoxType.Location = new System.Drawing.Point(823, 9);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(128, 20);
			this.comboBoxType.TabIndex = 17;
			this.comboBoxType.Visible = false;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSave.Location = new System.Drawing.Point(691, 6);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(56, 23);
			this.buttonSave.TabIndex = 18;
			this.buttonSave.Text = "정정";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDelete.Location = new System.Drawing.Point(631, 32);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(56, 23);
			this.buttonDelete.TabIndex = 19;
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = "수익자부담금대장";
			this.saveFileDialog1.Filter = "엑셀파일|*.xls";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.comboBoxGubun);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.checkBoxWithCashManager);
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.comboBoxType);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.checkBoxStatus);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(983, 65);
			this.panel1.TabIndex = 20;
			// 
			// comboBoxGubun
			// 
			this.comboBoxGubun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGubun.Items.AddRange(new object[] {
														   "모든 구분",
														   "입소비",
														   "현장학습비",
														   "기타필요경비"});
			this.comboBoxGubun.Location = new System.Drawing.Point(304, 8);
			this.comboBoxGubun.Name = "comboBoxGubun";
			this.comboBoxGubun.Size = new System.Drawing.Size(128, 20);
			this.comboBoxGubun.TabIndex = 26;
			this.comboBoxGubun.SelectedIndexChanged += new System.EventHandler(this.comboBoxGubun_SelectedIndexChanged);
			// 
			// checkBoxWithCashManager
			// 
			this.checkBoxWithCashManager.Checked = true;
			this.checkBoxWithCashManager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxWithCashManager.Location = new System.Drawing.Point(164, 32);
			this.checkBoxWithCashManager.Name = "checkBoxWithCashManager";
			this.checkBoxWithCashManager.Size = new System.Drawing.Size(387, 24);
			this.checkBoxWithCashManager.TabIndex = 25;
			this.checkBoxWithCashManager.Text = "수납 기록 삭제 또는 금액 정정시 연동된 현금 출납부도 함께 조정";
			// 
			// buttonAdd
			// 
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonAdd.Location = new System.Drawing.Point(631, 6);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(56, 23);
			this.buttonAdd.TabIndex = 23;
			this.buttonAdd.Text = "추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(260, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 13);
			this.label3.TabIndex = 22;
			this.label3.Text = "구분 :";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(139, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 13);
			this.label2.TabIndex = 21;
			this.label2.Text = "월 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 20;
			this.label1.Text = "년도 :";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 65);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(983, 601);
			this.panel2.TabIndex = 21;
			// 
			// FormChargeMonthList2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(983, 666);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormChargeMonthList2";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "월별 수입자 부담금 대장 (보육료 수납 일기장)";
			this.Load += new System.EventHandler(this.FormChargeMonthList2_Load);
			this.Closed += new System.EventHandler(this.FormChargeMonthList2_Closed);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region 각종 이벤트 처리 함수
		/// <summary>
		/// Selects the current year and month, all gubun values and the second ledger type, then
		/// loads the list while ib_load is set.
		/// </summary>
		private void FormChargeMonthList2_Load(object sender, System.EventArgs e)
		{
			int		li_year;
			int		li_month;

			this.ib_load =  true;

			li_year = System.DateTime.Now.Year;
			li_month = System.DateTime.Now.Month;

			// The year list starts at 2005, so the index is the year minus 2005. For example, 2024
			// gives index 19, the item "2024 년".
			this.comboBoxYear.SelectedIndex = li_year - 2005;
			this.comboBoxMonth.SelectedIndex = li_month - 1;
			this.comboBoxGubun.SelectedIndex = 0;


			this.ib_chk = true;
			// This fires comboBoxType_SelectedIndexChanged, which has no ib_load guard and loads
			// the list itself, before the call below loads it again.
			this.comboBoxType.SelectedIndex = 1;

			this.loadData();

			this.ib_load =  false;
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// Prints at 90 percent zoom. The catch swallows printer errors, so the zoom is reset
			// to 100 afterwards on both paths.
			this.dw_list.Modify("datawindow.zoom = '90'");
			try
			{
				this.dw_list.PrintDialog();
			}
			catch(Exception)
			{
				System.Windows.Forms.MessageBox.Show("프린터 연결 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			this.dw_list.Modify("datawindow.zoom = '100'");		
		}

		/// <summary>
		/// 현재 명령에 위치 기반 파라미터 추가
		/// </summary>
		private void addParameter(string as_value)
		{
			// The "?" markers are positional, so parameters must be added in the same order as the
			// markers appear in the SQL. A null value is bound as an empty string.
			this.oleDbCommand1.Parameters.AddWithValue("?", as_value == null ? "" : as_value);
		}

		/// <summary>
		/// Rebuilds dw_list for the selected year, month, gubun and ledger type. It reads the class
		/// names first, then charge rows from one of two query paths. It sorts by date and name and
		/// numbers the rows 1..n. It opens the connection if needed and closes it at the end.
		/// </summary>
		private void loadData()
		{
			// Refreshed first because the gubun dropdown's choices depend on the selected year.
			this.setDDDW_chargeGubun();

			string		ls_sql;
			int			li_row;
			int			li_year;
			int			li_month;
			string		ls_month;
			int			li_gubun;

			// Year and month come back from the combo indexes, for example index 19 is 2024 and
			// index 2 is March. The month is zero-padded to two characters ("03") to match
			// chargeMonth.
			li_year = this.comboBoxYear.SelectedIndex + 2005;
			li_month = this.comboBoxMonth.SelectedIndex + 1;
			ls_month = "";

			li_gubun = 0;

			if(li_month < 10)
			{
				ls_month = "0" + li_month.ToString();
			}
			else
			{
				ls_month = li_month.ToString();
			}

			/// 수납 구분 선정
			if(this.comboBoxGubun.SelectedIndex == 1)
			{
				// Combo index 0 keeps li_gubun at 0, which means no gubun filter. Indexes 1, 2 and
				// 3 map to codes 1, 2 and 8, the same codes setDDDW_chargeGubun puts in the
				// dropdown.
				li_gubun = 1;
			}
			else if(this.comboBoxGubun.SelectedIndex == 2)
			{
				li_gubun = 2;
			}
			else if(this.comboBoxGubun.SelectedIndex == 3)
			{
				li_gubun = 8;
			}

			this.dw_list.Reset();

			if(this.comboBoxType.SelectedIndex == 0)
			{
				this.dw_list.Modify("t_title.text = '< " + this.comboBoxYear.SelectedItem.ToString() + " " + this.comboBoxMonth.SelectedItem.ToString() + " 보육료 수납 대장 >'");
			}
			else
			{
				this.dw_list.Modify("t_title.text = '< " + this.comboBoxYear.SelectedItem.ToString() + " " + this.comboBoxMonth.SelectedItem.ToString() + " 수익자 부담금 대장 >'");
			}


			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}

			////////////////////////////////////////////////////////////////
			/// 아동반 호수와 아동반 이름 매치
			ArrayList	larr_name = new ArrayList();
			// Kept parallel to larr_name: the same position holds a classCode and its trimmed
			// classname. Each charge row's trimmed classNo is looked up here by IndexOf.
			ArrayList	larr_index = new ArrayList();
			int			li_index;

			li_index = 0;


			ls_sql = "";
			ls_sql += " select ";
			ls_sql += "		classData.classCode, classData.classname ";
			ls_sql += "	from ";
			ls_sql += "		classTable" + FormZalveNixMain.is_postfix + " classData ";
			ls_sql += " where ";
			ls_sql += "		classData.noteid = ?";



			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
			this.addParameter(FormZalveNixMain.is_password);

			System.Data.OleDb.OleDbDataReader	mydata_class =  this.oleDbCommand1.ExecuteReader();

			while(mydata_class.Read())
			{
				larr_index.Add(mydata_class.GetString(0));
				larr_name.Add(mydata_class.GetString(1).Trim());
			}
			mydata_class.Close(); this.oleDbCommand1.Dispose();


			// The first ledger type shows two kinds of lines. One comes from each record's
			// chargeMoney columns, the other from its chargeMoney2 columns, and both are appended
			// to the same list.
			if(this.comboBoxType.SelectedIndex == 0)			// 보육료 수입
			{
				//////////////////////////////////////////////////
				/// 보육료 입력 된 것 조회
				ls_sql = "";
				ls_sql += " select ";
				ls_sql += "		childData.classNo, chargeData.chargeDateYear, chargeData.chargeMoneyText, childData.chname, chargeData.payclass, chargeData.chargeMoney, chargeData.chargeIndex, childData.chcaregb, chargeData.chargeDateMonth, chargeData.chargeDateDay, chargeData.chargegubun ";
				ls_sql += "	from ";
				ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " childData, classTable" + FormZalveNixMain.is_postfix + " classData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData ";
				ls_sql += " where ";
				ls_sql += "		chargeData.childno = childData.childno ";
				// With the check box cleared, only children whose chstatus is '1' are listed.
				if(this.checkBoxStatus.Checked == false)
				{
					ls_sql += "		and childData.chstatus = '1' ";
				}
				ls_sql += "		and chargeData.chargeDateYear = ? ";
				ls_sql += "		and chargeData.chargeMonth = ? ";
				ls_sql += "		and childData.noteid = ? ";
				ls_sql += "		and chargeData.noteid = ? ";
				if(li_gubun > 0)
				{
					// The gubun code is appended as a number literal only when a specific gubun is
					// chosen.
					ls_sql += "		and chargeData.chargegubun = " + li_gubun.ToString();
				}
				ls_sql += "	order by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, childData.chname asc ";
		
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
				this.addParameter(li_year.ToString());
				this.addParameter(ls_month);
				this.addParameter(FormZalveNixMain.is_password);
				this.addParameter(FormZalveNixMain.is_password);

				System.Data.OleDb.OleDbDataReader	mydata =  this.oleDbCommand1.ExecuteReader();

				while(mydata.Read())
				{
					// Records whose amount in this column is zero produce no line.
					if(mydata.GetInt32(5) != 0)
					{
						// InsertRow(0) appends at the end. The chargeno set next is provisional
						// and is rewritten after the final sort.
						li_row = this.dw_list.InsertRow(0);

						this.dw_list.SetItemDouble(li_row, "chargeno", li_row);

						if(mydata.IsDBNull(2))
						{
							// When chargeMoneyText is null, the date is built from year, month and
							// day strings. For example "2024" + "03" + "21" gives "20240321", the
							// 8-character form that save checks.
							this.dw_list.SetItemString(li_row, "chargedate", mydata.GetString(1) + mydata.GetString(8) + mydata.GetString(9));
						}
						else
						{
							this.dw_list.SetItemString(li_row, "chargedate", mydata.GetString(2));
						}

						li_index = larr_index.IndexOf(mydata.GetString(0).Trim());

						if(li_index > (-1))
						{
							this.dw_list.SetItemString(li_row, "classname", larr_name[li_index].ToString());
						}
						else
						{
							this.dw_list.SetItemString(li_row, "classname", " ");
						}

						this.dw_list.SetItemString(li_row, "childname", mydata.GetString(3));

						// A blank payclass falls back to the child's chcaregb value (column 7) for
						// the childadd column.
						if(mydata.GetString(4).Trim() == "")
						{
							this.dw_list.SetItemString(li_row, "childadd", mydata.GetString(7));
						}
						else
						{
							this.dw_list.SetItemString(li_row, "childadd", mydata.GetString(4));
						}

						// The amount is stored twice: chargemoney is edited in the grid, while
						// o_chargemoney keeps the value as loaded.
						this.dw_list.SetItemDouble(li_row, "chargemoney", mydata.GetInt32(5));
						this.dw_list.SetItemDouble(li_row, "o_chargemoney", mydata.GetInt32(5));
						this.dw_list.SetItemDouble(li_row, "chargeIndex", mydata.GetInt32(6));
						// c_month is the selected month, not a value from the record, and save
						// writes it back as chargeMonth.
						this.dw_list.SetItemString(li_row, "c_month", ls_month);
						this.dw_list.SetItemString(li_row, "c_year", mydata.GetString(1));
						this.dw_list.SetItemDouble(li_row, "chargegubun", mydata.GetInt32(10));
					}
				}

				mydata.Close(); this.oleDbCommand1.Dispose();



				//////////////////////////////////////////////////////////////
				// 그 전달 보육료 입력 된 것 조회
				ls_sql = "";

				ls_sql += " select ";
				// Same filters as the first query, but reads chargeDateYear2, chargeMoneyText2 and
				// chargeMoney2. Only records with a non-zero second amount produce a line.
				ls_sql += "		childData.classno, chargeData.chargeDateYear2, chargeData.chargeMoneyText2, childData.chname, chargeData.payclass, chargeData.chargeMoney2 , chargeData.chargeIndex, childData.chcaregb, chargeData.chargegubun ";
				ls_sql += "	from ";
				ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData ";
				ls_sql += " where ";
				ls_sql += "		chargeData.childno = childData.childno ";
				if(this.checkBoxStatus.Checked == false)
				{
					ls_sql += "		and childData.chstatus = '1' ";
				}
				ls_sql += "		and chargeData.chargeDateYear = ? ";
				ls_sql += "		and chargeData.chargeMonth = ? ";
				ls_sql += "		and childData.noteid = ? ";
				ls_sql += "		and chargeData.noteid = ? ";
				if(li_gubun > 0)
				{
					ls_sql += "		and chargeData.chargegubun = " + li_gubun.ToString();
				}
				ls_sql += "	order by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, childData.chname asc ";
		
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
				this.addParameter(li_year.ToString());
				this.addParameter(ls_month);
				this.addParameter(FormZalveNixMain.is_password);
				this.addParameter(FormZalveNixMain.is_password);

				mydata =  this.oleDbCommand1.ExecuteReader();

				while(mydata.Read())
				{
					if(mydata.GetInt32(5) != 0)
					{
						li_row = this.dw_list.InsertRow(0);

						this.dw_list.SetItemDouble(li_row, "chargeno", li_row);

						// The second amount's date is its year joined to its MMdd text, for
						// example "2024" + "0321".
						this.dw_list.SetItemString(li_row, "chargedate", mydata.GetString(1) + mydata.GetString(2));

						li_index = larr_index.IndexOf(mydata.GetString(0).Trim());

						if(li_index > (-1))
						{
							this.dw_list.SetItemString(li_row, "classname", larr_name[li_index].ToString());
						}
						else
						{
							this.dw_list.SetItemString(li_row, "classname", " ");
						}

						this.dw_list.SetItemString(li_row, "childname", mydata.GetString(3));

						if(mydata.GetString(4).Trim() == "")
						{
							this.dw_list.SetItemString(li_row, "childadd", mydata.GetString(7));
						}
						else
						{
							this.dw_list.SetItemString(li_row, "childadd", mydata.GetString(4));
						}

						this.dw_list.SetItemDouble(li_row, "chargemoney", mydata.GetInt32(5));
						this.dw_list.SetItemDouble(li_row, "o_chargemoney", mydata.GetInt32(5));
						this.dw_list.SetItemDouble(li_row, "chargeIndex", mydata.GetInt32(6));
						this.dw_list.SetItemString(li_row, "c_year", mydata.GetString(1));
						this.dw_list.SetItemString(li_row, "c_month", ls_month);
						// Marks the line as the record's second amount, which save writes back to the
						// chargeMoney2 columns.
						this.dw_list.SetItemString(li_row, "c_money2", "Y");
						this.dw_list.SetItemDouble(li_row, "chargegubun", mydata.GetInt32(8));
					}
				}

				mydata.Close(); this.oleDbCommand1.Dispose();
			}
			else
			{
				/// 수익자 부담금 대장 선택한 경우

				//////////////////////////////////////////////////
				/// 입소비 및 기타 필요경비입력 된 것 조회
				ls_sql = "";
				
				ls_sql += " select ";
				// The second ledger type reads the chargeEtcMoney columns. chargegubun is selected
				// twice, and the copy at position 9 is the one stored.
				ls_sql += "		childData.classno, chargeData.chargeDateYear, chargeData.chargeEtcMoneyText, childData.chname, chargeData.payclass, chargeData.chargeEtcMoney , chargeData.chargeIndex, childData.chcaregb, chargeData.chargegubun, chargeData.chargegubun ";
				ls_sql += "	from ";
				ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData ";
				ls_sql += " where ";
				ls_sql += "		chargeData.childno = childData.childno ";
				if(this.checkBoxStatus.Checked == false)
				{
					ls_sql += "		and childData.chstatus = '1' ";
				}
				ls_sql += "		and chargeData.chargeDateYear = ? ";
				ls_sql += "		and chargeData.chargeMonth = ? ";
				ls_sql += "		and childData.noteid = ? ";
				ls_sql += "		and chargeData.noteid = ? ";
				if(li_gubun > 0)
				{
					ls_sql += "		and chargeData.chargegubun = " + li_gubun.ToString();
				}
				ls_sql += "	order by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, childData.chname asc ";
		
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
				this.addParameter(li_year.ToString());
				this.addParameter(ls_month);
				this.addParameter(FormZalveNixMain.is_password);
				this.addParameter(FormZalveNixMain.is_password);

				System.Data.OleDb.OleDbDataReader	mydata =  this.oleDbCommand1.ExecuteReader();

				while(mydata.Read())
				{
					if(mydata.GetInt32(5) != 0)
					{
						li_row = this.dw_list.InsertRow(0);

						this.dw_list.SetItemDouble(li_row, "chargeno", li_row);

						// Here the date is taken as-is from chargeEtcMoneyText, with no fallback
						// built from year, month and day.
						this.dw_list.SetItemString(li_row, "chargedate", mydata.GetString(2));

						li_index = larr_index.IndexOf(mydata.GetString(0).Trim());

						if(li_index > (-1))
						{
							this.dw_list.SetItemString(li_row, "classname", larr_name[li_index].ToString());
						}
						else
						{
							this.dw_list.SetItemString(li_row, "classname", " ");
						}

						this.dw_list.SetItemString(li_row, "childname", mydata.GetString(3));

						if(mydata.GetString(4).Trim() == "")
						{
							this.dw_list.SetItemString(li_row, "childadd", mydata.GetString(7));
						}
						else
						{
							this.dw_list.SetItemString(li_row, "childadd", mydata.GetString(4));
						}

						this.dw_list.SetItemDouble(li_row, "chargemoney", mydata.GetInt32(5));
						this.dw_list.SetItemDouble(li_row, "o_chargemoney", mydata.GetInt32(5));
						this.dw_list.SetItemDouble(li_row, "chargeIndex", mydata.GetInt32(6));
						this.dw_list.SetItemString(li_row, "c_year", mydata.GetString(1));
						this.dw_list.SetItemString(li_row, "c_month", ls_month);
						this.dw_list.SetItemDouble(li_row, "chargegubun", mydata.GetInt32(9));
					}
				}

				mydata.Close(); this.oleDbCommand1.Dispose();
			}

			this.oleDbConnection1.Close();

			// 자료가 있으면 소트 및 번호 부여
			if(this.dw_list.RowCount > 0)
			{
				// Dates are yyyyMMdd text, so sorting them as strings orders them by date. Ties
				// are then ordered by child name.
				this.dw_list.SetSort("chargedate a, childname a");
				this.dw_list.Sort();

				// Renumbers chargeno to match the sorted order, 1 to RowCount. Delete and save
				// show this number in their messages.
				for(int i = 1; i < this.dw_list.RowCount + 1; i ++)
				{
					this.dw_list.SetItemDouble(i, "chargeno", i);
				}
			}
		}

		/// <summary>
		/// Not gated by ib_load, so every change reloads at once.
		/// </summary>
		private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			this.loadData();
		}

		/// <summary>
		/// Sets the title and then reloads. loadData writes the same title again for the new type.
		/// </summary>
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.comboBoxType.SelectedIndex == 0)
			{
				this.dw_list.Modify("t_title.text = '< " + this.comboBoxYear.SelectedItem.ToString() + " " + this.comboBoxMonth.SelectedItem.ToString() + " 보육료 수납 대장 >'");
			}
			else
			{
				this.dw_list.Modify("t_title.text = '< " + this.comboBoxYear.SelectedItem.ToString() + " " + this.comboBoxMonth.SelectedItem.ToString() + " 수익자 부담금 대장 >'");
			}

			this.loadData();
		}

		/// <summary>
		/// Marks the row being edited. buttonSave_Click checks the date format only on rows marked
		/// "U".
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			this.dw_list.SetItemString(this.dw_list.CurrentRow, "row_status", "U");
		}

		/// <summary>
		/// Deletes the current row's charge record after confirmation. If linking is checked, it
		/// then resets the linked cash book entry to the sum of the charges still linked to it, and
		/// deletes that entry when the sum drops below 1.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if(this.dw_list.RowCount == 0)
			{
				System.Windows.Forms.MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			// CurrentRow below 1 means no row is selected.
			if(this.dw_list.CurrentRow < 1)
			{
				System.Windows.Forms.MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			string		ls_sql;
			string		ls_cashIndex;
			int			li_year;
			string		ls_chargeIndex;


			li_year = this.comboBoxYear.SelectedIndex;

			ls_cashIndex = "";
			

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}

			// The key is read as a double and turned into text, for example 57 gives "57", and
			// then spliced into the queries below.
			ls_chargeIndex = this.dw_list.GetItemDouble(this.dw_list.CurrentRow, "chargeIndex").ToString();


			if(System.Windows.Forms.MessageBox.Show("[" + this.dw_list.GetItemDouble(this.dw_list.CurrentRow, "chargeno").ToString() + "] 번 자료를 정말 삭제하시겠습니까 ?\r\n\r\n삭제 내용이 현금 출납부에 바로 반영되어 현금 출납부의 금액이 재조정됩니다.\r\n\r\n수입 결의서를 이미 출력하셨다면 삭제후 새로 출력해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.No)
			{
				// The connection was already opened above, so it is closed again before leaving on
				// No.
				this.oleDbConnection1.Close();
				return;
			}

			ls_sql = "";
			ls_sql += " select ";
			// The first ledger type links through cashTableNoteNo and the second through
			// cashTableNoteNo2. This chooses which cash book entry gets adjusted.
			if(this.comboBoxType.SelectedIndex == 0)
			{
				ls_sql += "		cashTableNoteNo ";
			}
			else
			{
				ls_sql += "		cashTableNoteNo2 ";
			}
			ls_sql += "	from ";
			ls_sql += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += " where ";
			ls_sql += "		chargeIndex = " + ls_chargeIndex;
			ls_sql += "		and noteid = ?";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
			this.addParameter(FormZalveNixMain.is_password);
			try
			{
				// A failing lookup leaves ls_cashIndex empty. Then the cash book queries below
				// fail, and their catch skips the adjustment, leaving noteData unchanged.
				ls_cashIndex = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception ex)
			{
				string s = ex.Message;
				ls_cashIndex = "";
			}
			this.oleDbCommand1.Dispose();

			///////////////////////////////////////////////
			// 수납 삭제
			ls_sql = "";
			// The charge row is removed before the sum below is taken, so the new total no longer
			// includes it.
			ls_sql += " delete ";
			ls_sql += "		from chargeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += " where ";
			ls_sql += "		chargeIndex = " + ls_chargeIndex;
			ls_sql += "		and noteid = ?";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
			this.addParameter(FormZalveNixMain.is_password);
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();

			///////////////////////////////////////////////
			/// 현금 출납부 조정
			try
			{
				if(this.checkBoxWithCashManager.Checked == true)
				{
					// 해당 현금 출납부 번호에 연동된 수납 금액 합계 확인
					ls_sql = "";
					ls_sql += " select ";
					// Totals all three amount columns of every charge record linked to the note
					// through either link column.
					ls_sql += "		sum (chargeMoney + chargeEtcMoney + chargeMoney2) ";
					ls_sql += "	from ";
					ls_sql += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "	where ";
					ls_sql += "		cashTableNoteNo = " + ls_cashIndex;
					ls_sql += "		or cashTableNoteNo2 = " + ls_cashIndex;

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
					string ls_count = this.oleDbCommand1.ExecuteScalar().ToString();

					// A sum over no rows comes back blank and is treated as 0. That sends the
					// entry through the deletion below.
					ls_count = ls_count.Trim();
					if(ls_count.Trim() == "")
					{
						ls_count = "0";
					}

					int li_count = System.Convert.ToInt32(ls_count);

					////////////////////////////////////////////
					// 해당 현금 출납부 금액 조정
					ls_sql = "";
					ls_sql += " update ";
					ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "	set ";
					// The note's amount is replaced with the recomputed total, not reduced by the
					// deleted amount. For example, with 100000 and 50000 linked, deleting the
					// 50000 record sets noteMoney to 100000.
					ls_sql += "		noteMoney = " + li_count.ToString();
					ls_sql += "	where ";
					ls_sql += "		noteNo = " + ls_cashIndex;
					ls_sql += "		and noteid = ?";
				
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
					this.addParameter(FormZalveNixMain.is_password);
					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();
					
					// 더이상 수납중에 입력된게 없다면 현금출납부 해당 행 삭제
					if(li_count < 1)
					{
						ls_sql = "";
						ls_sql += " delete ";
						ls_sql += "		from noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql += " where ";
						ls_sql += "		noteNo = " + ls_cashIndex;
						ls_sql += "		and noteid = ?";

						this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
						this.addParameter(FormZalveNixMain.is_password);
						this.oleDbCommand1.ExecuteNonQuery();
						this.oleDbCommand1.Dispose();
					}
				}
			}
			catch(Exception er)
			{
				// Any failure in the cash book step is ignored. The charge record has already been
				// deleted by then.
				string s = er.Message;
				s = "";
			}

			this.oleDbConnection1.Close();

			// The confirmation is shown even when the cash book step failed.
			System.Windows.Forms.MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			// The main form's cash book and charge views are reloaded too, since the delete may
			// have changed noteData. MdiParent must be a FormZalveNixMain.
			this.loadData();
			((FormZalveNixMain)this.MdiParent).reloadCashByCharge();
			((FormZalveNixMain)this.MdiParent).reloadCharge34();
		}

		/// <summary>
		/// 출력 제공시 미리보기 페이지 개수 확인
		/// </summary>
		/// <returns></returns>
		public int getPrintPages()
		{
			// Asks the DataWindow to evaluate pagecount() for the current rows. Any failure,
			// including a non-numeric result, returns 1.
			int li_pages;

			li_pages = 1;

			try
			{
				li_pages = System.Convert.ToInt32(this.dw_list.Describe("evaluate('pagecount()', " + this.dw_list.RowCount.ToString() + ")").ToString());
			}
			catch(Exception er)
			{
				string s = er.Message;
				li_pages = 1;
			}

			return li_pages;

		}

		/// <summary>
		/// Checks every row's date, then writes each row not marked "N" back to chargeTable, into
		/// the columns that match its ledger type and c_money2 flag. If linking is checked, it
		/// resets the linked cash book amount after each row. It closes by reloading this list and
		/// the main form's views.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{

			// Saving without cash book linking needs an explicit Yes.
			if(this.checkBoxWithCashManager.Checked == false)
			{
				if(System.Windows.Forms.MessageBox.Show("현금 출납부와 미연동으로 정정하는 경우, 해당 자료가 현금 출납부와 연동되어 있다면 수입 결의서의 상세 적요와 합계가 다르게 나타날 수 있습니다.\r\n\r\n현금 출납부와 미연동으로 저장하시겠습니까 ?", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.No) return;
			}

			int li_count;
			string ls_date;
			int li_chargeDays;
			int li_yearMonth;

			li_count = 0;
			ls_date = "";
			li_chargeDays = 0;

			// 날짜 및 자료 체크
			this.dw_list.AcceptText();
			// li_count counts every row, not only changed ones, so "nothing to save" shows only
			// when the list is empty.
			for(int i = 1; i < this.dw_list.RowCount + 1; i ++)
			{
				li_count ++;
				if(this.dw_list.GetItemString(i, "row_status") == "U")
				{
					// Edited rows must hold exactly eight characters with no space past the first
					// one, for example "20240321".
					if(this.dw_list.GetItemString(i, "chargeDate").Length != 8)
					{
						System.Windows.Forms.MessageBox.Show(this.dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 수납 일자 입력이 올바르지않습니다.\r\n\r\n확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
						
					if(this.dw_list.GetItemString(i, "chargeDate").IndexOf(" ") > 0)
					{
						System.Windows.Forms.MessageBox.Show(this.dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 수납 일자 입력이 올바르지않습니다.\r\n\r\n확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
				}

				// Every row's day is checked against the real length of its month. For example
				// "20230230" gives DaysInMonth(2023, 2) = 28, and 30 > 28 is rejected. Unparsable
				// parts or a month outside 1..12 throw and show the same message.
				try
				{
					ls_date = this.dw_list.GetItemString(i, "chargeDate").Substring(6, 2);

					li_chargeDays = System.Convert.ToInt32(ls_date);
					li_yearMonth = System.DateTime.DaysInMonth(System.Convert.ToInt32(this.dw_list.GetItemString(i, "chargeDate").Substring(0, 4)), System.Convert.ToInt32(this.dw_list.GetItemString(i, "chargeDate").Substring(4, 2)));

					if(li_chargeDays > li_yearMonth)
					{
						System.Windows.Forms.MessageBox.Show(this.dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 수납 일자 입력이 올바르지않습니다.\r\n\r\n해당 월은 " + li_yearMonth.ToString() + " 일까지 있는데 일자 입력이 올바르지 않습니다.\r\n\r\n확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
				}
				catch(Exception er)
				{
					string s = er.Message;
					s = "";

					System.Windows.Forms.MessageBox.Show(this.dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 수납 일자 입력이 올바르지않습니다.\r\n\r\n확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
			}

			if(li_count == 0)
			{
				System.Windows.Forms.MessageBox.Show("저장할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			

			string		ls_sql;
			string		ls_cashIndex;
			int			li_year;
			string		ls_chargeIndex;

			ls_cashIndex = "";
			
			li_year = this.comboBoxYear.SelectedIndex;
			
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}

			/// 수정 사항 있으면..
			for(int i = 1; i < dw_list.RowCount + 1; i ++)
			{
				if(this.dw_list.GetItemString(i, "row_status") != "N")
				{
					// The record key comes from the grid, and the cash note link is looked up for
					// it just as in delete.
					ls_chargeIndex = this.dw_list.GetItemDouble(i, "chargeIndex").ToString();

					ls_sql = "";
					ls_sql += " select ";
					if(this.comboBoxType.SelectedIndex == 0)
					{
						ls_sql += "		cashTableNoteNo ";
					}
					else
					{
						ls_sql += "		cashTableNoteNo2 ";
					}
					ls_sql += "	from ";
					ls_sql += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += " where ";
					ls_sql += "		chargeIndex = " + ls_chargeIndex;
					ls_sql += "		and noteid = ?";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
					this.addParameter(FormZalveNixMain.is_password);
					try
					{
						ls_cashIndex = this.oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
						string s = ex.Message;
						ls_cashIndex = "";
					}
					this.oleDbCommand1.Dispose();

					ls_sql = "";
					ls_sql += " update ";
					ls_sql += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "	set ";

					// Created empty first, because addParameter adds to this command while the SET
					// clause is being built. CommandText and Connection are assigned only once the
					// WHERE clause is complete.
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();

					// The fee ledger writes chargeMoney and chargeMoneyText. The other ledger
					// writes chargeEtcMoney, chargeEtcMoneyText and also chargeGubun.
					// chargeDateMonth and chargeDateDay are cut from chargeDate at offsets 4 and
					// 6. A line read from the second amount writes the chargeMoney2 columns, with
					// its date as chargeDateYear2 plus the MMdd text, e.g. "20240321" as "2024" and
					// "0321", which loadData joins again.
					if(this.dw_list.GetItemString(i, "c_money2") == "Y")
					{
						ls_sql += "		chargeDateYear2 = ?, ";
						ls_sql += "		chargeDateMonth2 = ?, ";
						ls_sql += "		chargeDateDay2 = ?, ";
						ls_sql += "		payClass = ?, ";
						ls_sql += "		chargeMonth = ?, ";
						ls_sql += "		chargeMoneyText2 = ?, ";
						ls_sql += "		chargeMoney2 = " + this.dw_list.GetItemDouble(i, "chargeMoney").ToString();

						this.addParameter(this.dw_list.GetItemString(i, "chargeDate").Substring(0, 4));
						this.addParameter(this.dw_list.GetItemString(i, "chargeDate").Substring(4, 2));
						this.addParameter(this.dw_list.GetItemString(i, "chargeDate").Substring(6, 2));
						// The childadd column is written back to payClass, the column it was
						// loaded from.
						this.addParameter(this.dw_list.GetItemString(i, "childadd"));
						this.addParameter(this.dw_list.GetItemString(i, "c_month"));
						this.addParameter(this.dw_list.GetItemString(i, "chargeDate").Substring(4, 4));
					}
					else if(this.comboBoxType.SelectedIndex == 0)
					{

						ls_sql += "		chargeDateYear = ?, ";
						ls_sql += "		chargeDateMonth = ?, ";
						ls_sql += "		chargeDateDay = ?, ";
						ls_sql += "		payClass = ?, ";
						ls_sql += "		chargeMonth = ?, ";
						ls_sql += "		chargeMoneyText = ?, ";
						ls_sql += "		chargeMoney = " + this.dw_list.GetItemDouble(i, "chargeMoney").ToString();

						// The year comes from c_year, the record's stored year, while month and
						// day are cut from the edited date text. Editing the first four digits of
						// the date therefore does not change chargeDateYear here.
						this.addParameter(this.dw_list.GetItemString(i, "c_year"));
						this.addParameter(this.dw_list.GetItemString(i, "chargeDate").Substring(4, 2));
						this.addParameter(this.dw_list.GetItemString(i, "chargeDate").Substring(6, 2));
						this.addParameter(this.dw_list.GetItemString(i, "childadd"));
						this.addParameter(this.dw_list.GetItemString(i, "c_month"));
						// The full eight-character date is stored as the amount's text column,
						// which loadData prefers when it is not null.
						this.addParameter(this.dw_list.GetItemString(i, "chargeDate"));
					}
					else
					{
						// Only this ledger type writes chargeGubun, taken from the grid's gubun
						// dropdown value.
						ls_sql += "		chargeGubun = ?, ";
						ls_sql += "		chargeDateYear = ?, ";
						ls_sql += "		chargeDateMonth = ?, ";
						ls_sql += "		chargeDateDay = ?, ";
						ls_sql += "		payClass = ?, ";
						ls_sql += "		chargeMonth = ?, ";
						ls_sql += "		chargeEtcMoneyText = ?, ";
						ls_sql += "		chargeEtcMoney = " + this.dw_list.GetItemDouble(i, "chargeMoney").ToString();

						this.addParameter(this.dw_list.GetItemDouble(i, "chargeGubun").ToString());
						this.addParameter(this.dw_list.GetItemString(i, "c_year"));
						this.addParameter(this.dw_list.GetItemString(i, "chargeDate").Substring(4, 2));
						this.addParameter(this.dw_list.GetItemString(i, "chargeDate").Substring(6, 2));
						this.addParameter(this.dw_list.GetItemString(i, "childadd"));
						this.addParameter(this.dw_list.GetItemString(i, "c_month"));
						this.addParameter(this.dw_list.GetItemString(i, "chargeDate"));
					}
					ls_sql += " where ";
					ls_sql += "		chargeIndex = " + ls_chargeIndex;
					ls_sql += "		and noteid = ?";
				
					this.oleDbCommand1.CommandText = ls_sql;
					this.oleDbCommand1.Connection = this.oleDbConnection1;
					// Added last to match the final "?" in the WHERE clause.
					this.addParameter(FormZalveNixMain.is_password);
					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();

					///////////////////////////////////////////////
					/// 현금 출납부 조정
					try
					{
						// Same recomputation as in delete, except that an entry whose total drops
						// to zero is kept, with noteMoney 0.
						if(this.checkBoxWithCashManager.Checked == true)
						{
							// 해당 현금 출납부 번호에 연동된 수납 금액 합계 확인
							ls_sql = "";
							ls_sql += " select ";
							ls_sql += "		sum (chargeMoney + chargeEtcMoney + chargeMoney2) ";
							ls_sql += "	from ";
							ls_sql += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sql += "	where ";
							ls_sql += "		cashTableNoteNo = " + ls_cashIndex;
							ls_sql += "		or cashTableNoteNo2 = " + ls_cashIndex;
		
							this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
							string ls_count = this.oleDbCommand1.ExecuteScalar().ToString();
		
							ls_count = ls_count.Trim();
							if(ls_count.Trim() == "")
							{
								ls_count = "0";
							}
		
							int li_sum = System.Convert.ToInt32(ls_count);
		
							///////////////////////////////////////////////
							/// 해당 현금 출납부 금액 조정
							ls_sql = "";
							ls_sql += " update ";
							ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql += "	set ";
							ls_sql += "		noteMoney = " + li_sum.ToString();
							ls_sql += "	where ";
							ls_sql += "		noteNo = " + ls_cashIndex;
							ls_sql += "		and noteid = ?";
					
							this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
							this.addParameter(FormZalveNixMain.is_password);
							this.oleDbCommand1.ExecuteNonQuery();
							this.oleDbCommand1.Dispose();
						}
					}
					catch(Exception er)
					{
						// Cash book failures are ignored per row, and the loop goes on to the next
						// row.
						string s = er.Message;
						s = "";
					}
				}
			}

			this.oleDbConnection1.Close();

			System.Windows.Forms.MessageBox.Show("정정하였습니다.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			this.loadData();
			((FormZalveNixMain)this.MdiParent).reloadCashByCharge();
			((FormZalveNixMain)this.MdiParent).reloadCharge34();
		}

		private void FormChargeMonthList2_Closed(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Skipped while ib_load is set. Otherwise each change reloads the list.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.ib_load) return;

			this.loadData();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.ib_load) return;

			this.loadData();
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			this.saveExcel();
		}

		/// <summary>
		/// Copies the visible list into dw_excel: a header row, a blank row, then one row per list
		/// line. It then saves the result as an Excel file at the chosen path.
		/// </summary>
		private void saveExcel()
		{
			string	pathFileCharge;

			// Cancel or a blank file name ends the export without writing anything.
			if(this.saveFileDialog1.ShowDialog() == DialogResult.Cancel) return;

			pathFileCharge = this.saveFileDialog1.FileName;

			if(pathFileCharge.Trim() == "") return;

			this.dw_excel.Reset();

			// Row 1 holds the column captions and row 2 stays empty, so data starts at row 3.
			this.dw_excel.InsertRow(1);
			this.dw_excel.SetItemString(1, "chargeno", "번호");
			this.dw_excel.SetItemString(1, "chargedate", "수납일자");
			this.dw_excel.SetItemString(1, "classname", "아동반");
			this.dw_excel.SetItemString(1, "childname", "아동이름");
			this.dw_excel.SetItemString(1, "chargemoney", "수납액");
			this.dw_excel.InsertRow(2);

			int li_row = 0;
			for(int i = 1; i < this.dw_list.RowCount + 1; i++)
			{
				li_row = this.dw_excel.InsertRow(0);

				// A failure while copying a line is ignored, so that line can stay partly empty in
				// the file.
				try
				{
					this.dw_excel.SetItemString(li_row, "chargeno", this.dw_list.GetItemDouble(i, "chargeno").ToString());
					this.dw_excel.SetItemString(li_row, "chargedate", this.dw_list.GetItemString(i, "chargedate"));
					this.dw_excel.SetItemString(li_row, "classname", this.dw_list.GetItemString(i, "classname"));
					this.dw_excel.SetItemString(li_row, "childname", this.dw_list.GetItemString(i, "childname"));
					this.dw_excel.SetItemString(li_row, "chargemoney", this.dw_list.GetItemDouble(i, "chargemoney").ToString());
				}
				catch(Exception)
				{
				}
			}

			try
			{
				// Any save failure is reported with the same file-already-open message, whatever
				// caused it.
				this.dw_excel.SaveAs(pathFileCharge, Sybase.DataWindow.FileSaveAsType.Excel, false);
			}
			catch(Exception er)
			{
				string	s = er.Message;

				MessageBox.Show("저장하려는 파일이 이미 열려있는 상태입니다.\r\n\r\n해당 파일을 닫고 다시 파일 저장을 하십시오.\r\n\r\n또는 저장시 파일 이름을 바꿔서 저장하십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			MessageBox.Show("엑셀 파일로 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// 보육료 수입대장 출력시 자료 세팅
		/// </summary>
		/// <param name="ai_type">보육료 수입 대장(1), 수익자 부담금 대장(2)</param>
		/// <param name="ai_year">년도</param>
		/// <param name="ai_month">월</param>
		public void batchData(int ai_type, int ai_year, int ai_month)
		{			
			// Sets the ledger type (1 or 2, stored as index 0 or 1), the year and the month, then
			// loads. For example batchData(1, 2024, 3) selects indexes 0, 19 and 2. The type
			// combo's handler has no ib_load guard and may load once on its own as well.
			this.ib_load = true;

			this.comboBoxYear.SelectedIndex = ai_year - 2005;
			this.comboBoxMonth.SelectedIndex = ai_month - 1;
			this.comboBoxType.SelectedIndex = ai_type - 1;
			this.loadData();

			this.ib_load = false;
		}

		/// <summary>
		/// 보육료 수입대장 자동 출력
		/// </summary>
		public void batchPrint()
		{
			// Same zoom handling as buttonPrint_Click, but Print sends the job without showing a
			// dialog.
			this.dw_list.Modify("datawindow.zoom = '90'");
			try
			{
				this.dw_list.Print();
			}
			catch(Exception)
			{
				System.Windows.Forms.MessageBox.Show("프린터 연결 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			this.dw_list.Modify("datawindow.zoom = '100'");		
		}

		/// <summary>
		/// 보육료/수익자부담금 대장 다시 불러오기
		/// </summary>
		public void reload()
		{
			this.loadData();
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// Entries added here go only to the ledger. That is why the cash book view is not
			// reloaded afterwards.
			if(MessageBox.Show("현금출납부에서 [보육료 작성] 을 클릭하면 보육료 대장과 현금 출납부에 동시에 기재되지만, 보육료 대장에서 [추가] 눌러서 기입하시면 보육료 대장에만 기재되고 현금 출납부에는 기재되지 않습니다.\r\n\r\n\r\n보육료 대장에만 기재를 하시겠습니까 ?", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No) return;

			// The dialog gets the current type index, so it adds to the ledger type that is
			// showing.
			FormAddChargeInChargeMonthList	dw_add = new FormAddChargeInChargeMonthList(this.comboBoxType.SelectedIndex);
			
			dw_add.ShowDialog(this.MdiParent);

			// The list and the main form's view are reloaded only when the dialog reports that it
			// saved.
			if(dw_add.checkSaved())
			{
				this.loadData();
				((FormZalveNixMain)this.MdiParent).reloadCharge34();
			}
		}

		private void comboBoxGubun_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.ib_load) return;

			this.loadData();
		}

		/// <summary>
		/// 현재 선택 년도에 따른 수입 종류 반영
		/// </summary>
		private void setDDDW_chargeGubun()
		{
			// Rebuilds the choices of the chargeGubun dropdown column for the selected year. Years
			// before 2011 get an extra entry with code 0, and every year gets codes 1, 2 and 8.
			// For example 2010 gives four choices and 2011 gives three.
			Sybase.DataWindow.DataWindowChild	dwc;
			int	li_row;

			int 	li_year;

			li_year = this.comboBoxYear.SelectedIndex + 2005;

			dwc = this.dw_list.GetChild("chargeGubun");
			dwc.Reset();
			if(li_year < 2011)
			{
				li_row = dwc.InsertRow(0);
				dwc.SetItemDouble(li_row, "gubunno", 0);
				dwc.SetItemString(li_row, "gubunname", "보육료수입");
			}

			li_row = dwc.InsertRow(0);
			dwc.SetItemDouble(li_row, "gubunno", 1);
			dwc.SetItemString(li_row, "gubunname", "입소비");

			li_row = dwc.InsertRow(0);
			dwc.SetItemDouble(li_row, "gubunno", 2);
			dwc.SetItemString(li_row, "gubunname", "현장학습비");

			li_row = dwc.InsertRow(0);
			dwc.SetItemDouble(li_row, "gubunno", 8);
			dwc.SetItemString(li_row, "gubunname", "기타필요경비");

			// Commits any open edit and redraws, so existing rows show their codes against the new
			// set of choices.
			this.dw_list.AcceptText();
			this.dw_list.Refresh();

		}
		#endregion
	}
}
