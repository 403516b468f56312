/*
 * Shows one child's charge records for a chosen year, month and class in a DataWindow grid, and
 * can print the grid or save it as an Excel file. On load, the year and month combos are set while
 * ib_load is true, so their handlers do not query. makeClass then fills the class combo, and
 * selecting its first entry runs makeChildList. makeChildList fills the child name combo and a
 * hidden combo of child numbers that match it by index, and selecting the first child runs
 * loadData. loadData runs three similar queries, adds each row with a nonzero amount, then sorts
 * the grid and renumbers it. Every query method shares oleDbConnection1 and oleDbCommand1, opens
 * the connection when it is closed, and closes it at the end.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.OleDb;

	
	/// <summary>
	/// FormReportCharge에 대한 요약 설명입니다.
	/// </summary>
	public class FormReportCharge : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonPrint;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.CheckBox checkBoxStatus;
		private System.Windows.Forms.Button buttonExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox checkBoxWithCashManager;
		private System.Windows.Forms.ComboBox comboBoxClass;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button buttonRefresh;
		/// <summary>
		/// Set only from the second constructor's argument.
		/// </summary>
		private bool ib_chk = false;
		private Sybase.DataWindow.DataWindowControl dw_excel;
		/// <summary>
		/// Hidden list of child numbers from makeChildList, kept in the same order as the names in
		/// comboBoxChild, so the selected name's index finds its number.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxChildNo;
		private System.Windows.Forms.ComboBox comboBoxChild;
		/// <summary>
		/// True only while FormReportCharge_Load runs, so the year and month handlers skip loadData
		/// while the defaults are being set.
		/// </summary>
		private bool ib_load = false;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Takes the connection string from the main form's shared field and points both
		/// DataWindows at the library file in the startup folder, replacing the designer's fixed
		/// path.
		/// </summary>
		public FormReportCharge()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string is_server_root_path = System.Windows.Forms.Application.StartupPath;

			this.oleDbConnection1.ConnectionString = zalveNix.FormZalveNixMain.is_cs;

			this.dw_list.LibraryList = is_server_root_path+"\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_report_charge";

			// dw_excel is created here rather than in InitializeComponent and is not added to any
			// panel.
			this.dw_excel = new Sybase.DataWindow.DataWindowControl();

			this.dw_excel.LibraryList = is_server_root_path+"\\zalvenix.pbl";
			this.dw_excel.DataWindowObject = "dw_charge_month_excel";
		}

		/// <summary>
		/// Does the same setup as the parameterless constructor, then stores ab_chk.
		/// </summary>
		public FormReportCharge(bool ab_chk)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string is_server_root_path = System.Windows.Forms.Application.StartupPath;

			this.oleDbConnection1.ConnectionString = zalveNix.FormZalveNixMain.is_cs;

			this.dw_list.LibraryList = is_server_root_path+"\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_report_charge";

			this.dw_excel = new Sybase.DataWindow.DataWindowControl();

			this.dw_excel.LibraryList = is_server_root_path+"\\zalvenix.pbl";
			this.dw_excel.DataWindowObject = "dw_charge_month_excel";

			this.ib_chk = ab_chk;
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only on an explicit Dispose, not from the finalizer.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormReportCharge));
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.checkBoxStatus = new System.Windows.Forms.CheckBox();
			this.comboBoxClass = new System.Windows.Forms.ComboBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.comboBoxChildNo = new System.Windows.Forms.ComboBox();
			this.buttonRefresh = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBoxChild = new System.Windows.Forms.ComboBox();
			this.checkBoxWithCashManager = new System.Windows.Forms.CheckBox();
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
			this.comboBoxMonth.ItemHeight = 12;
			this.comboBoxMonth.Items.AddRange(new object[] {
															   "전체",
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
			this.comboBoxMonth.Location = new System.Drawing.Point(147, 8);
			this.comboBoxMonth.MaxDropDownItems = 13;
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
			this.comboBoxYear.Location = new System.Drawing.Point(40, 8);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
			this.comboBoxYear.TabIndex = 13;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_report_charge";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\이지노트 웹\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(983, 599);
			this.dw_list.TabIndex = 11;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonExcel.Location = new System.Drawing.Point(577, 7);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(62, 23);
			this.buttonExcel.TabIndex = 10;
			this.buttonExcel.Text = "엑셀저장";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(577, 34);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(127, 23);
			this.buttonPrint.TabIndex = 15;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// checkBoxStatus
			// 
			this.checkBoxStatus.Checked = true;
			this.checkBoxStatus.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxStatus.Location = new System.Drawing.Point(10, 32);
			this.checkBoxStatus.Name = "checkBoxStatus";
			this.checkBoxStatus.Size = new System.Drawing.Size(154, 24);
			this.checkBoxStatus.TabIndex = 16;
			this.checkBoxStatus.Text = "졸업, 퇴소 아동도 출력";
			this.checkBoxStatus.CheckedChanged += new System.EventHandler(this.checkBoxStatus_CheckedChanged);
			// 
			// comboBoxClass
			// 
			this.comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClass.Items.AddRange(new object[] {
															   "보육료 수입 대장",
															   "수익자 부담금 대장"});
			this.comboBoxClass.Location = new System.Drawing.Point(256, 8);
			this.comboBoxClass.Name = "comboBoxClass";
			this.comboBoxClass.Size = new System.Drawing.Size(107, 20);
			this.comboBoxClass.TabIndex = 17;
			this.comboBoxClass.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = "수납 현황";
			this.saveFileDialog1.Filter = "엑셀파일|*.xls";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.comboBoxChildNo);
			this.panel1.Controls.Add(this.buttonRefresh);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.comboBoxChild);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.checkBoxWithCashManager);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.comboBoxClass);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.checkBoxStatus);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(983, 67);
			this.panel1.TabIndex = 20;
			// 
			// comboBoxChildNo
			// 
			this.comboBoxChildNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChildNo.Items.AddRange(new object[] {
															   "보육료 수입 대장",
															   "수익자 부담금 대장"});
			this.comboBoxChildNo.Location = new System.Drawing.Point(775, 17);
			this.comboBoxChildNo.Name = "comboBoxChildNo";
			this.comboBoxChildNo.Size = new System.Drawing.Size(142, 20);
			this.comboBoxChildNo.TabIndex = 28;
			this.comboBoxChildNo.Visible = false;
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRefresh.Location = new System.Drawing.Point(642, 7);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new System.Drawing.Size(62, 23);
			this.buttonRefresh.TabIndex = 27;
			this.buttonRefresh.Text = "새로고침";
			this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(373, 12);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(39, 13);
			this.label4.TabIndex = 26;
			this.label4.Text = "아동 :";
			// 
			// comboBoxChild
			// 
			this.comboBoxChild.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChild.Items.AddRange(new object[] {
															   "보육료 수입 대장",
															   "수익자 부담금 대장"});
			this.comboBoxChild.Location = new System.Drawing.Point(417, 8);
			this.comboBoxChild.Name = "comboBoxChild";
			this.comboBoxChild.Size = new System.Drawing.Size(142, 20);
			this.comboBoxChild.TabIndex = 25;
			this.comboBoxChild.SelectedIndexChanged += new System.EventHandler(this.comboBoxChild_SelectedIndexChanged);
			// 
			// checkBoxWithCashManager
			// 
			this.checkBoxWithCashManager.Checked = true;
			this.checkBoxWithCashManager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxWithCashManager.Location = new System.Drawing.Point(165, 32);
			this.checkBoxWithCashManager.Name = "checkBoxWithCashManager";
			this.checkBoxWithCashManager.Size = new System.Drawing.Size(388, 24);
			this.checkBoxWithCashManager.TabIndex = 24;
			this.checkBoxWithCashManager.Text = "수납 기록 삭제 또는 금액 정정시 연동된 현금 출납부도 함께 조정";
			this.checkBoxWithCashManager.Visible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(225, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 13);
			this.label3.TabIndex = 22;
			this.label3.Text = "반 :";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(116, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 13);
			this.label2.TabIndex = 21;
			this.label2.Text = "월 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(9, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 20;
			this.label1.Text = "년 :";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 67);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(983, 599);
			this.panel2.TabIndex = 21;
			// 
			// FormReportCharge
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(983, 666);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormReportCharge";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "아동별 수납 현황";
			this.Load += new System.EventHandler(this.FormReportCharge_Load);
			this.Closed += new System.EventHandler(this.FormReportCharge_Closed);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Setting ib_load first stops the year and month SelectedIndexChanged handlers from each
		/// running loadData while the defaults are set.
		/// </summary>
		private void FormReportCharge_Load(object sender, System.EventArgs e)
		{
			ib_load = true;

			// 올해와 올해에 해당하는 달을 기본으로 선택함
			int yera_select = System.DateTime.Now.Year;
			int month_select = System.DateTime.Now.Month;

			// The year list starts at 2005, so the index is the year minus 2005; for example, 2024
			// gives index 19, which is "2024 년". The month list puts "전체" at index 0, so the month
			// number is its own index; March gives 3, which is "3 월".
			this.comboBoxYear.SelectedIndex = (yera_select-2005) ; // 밑에서 이벤트에서 리스트가 출력됨
			this.comboBoxMonth.SelectedIndex = month_select;

			// The class and child handlers do not check ib_load, so this call still reaches
			// loadData through makeClass and then makeChildList.
			this.makeClass();
			ib_load = false;
		}
		
		/// <summary>
		/// Loads the class names for the current noteid into comboBoxClass, with "[전체 반]" at index
		/// 0, which makeChildList reads as no class filter.
		/// </summary>
		private void makeClass() {
			string ls_sql = "";
			
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
			
			ls_sql = " select ";
			ls_sql += "\t\tclassName ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tclassTable"+zalveNix.FormZalveNixMain.is_postfix+" ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ? ";
			this.oleDbCommand1 = new OleDbCommand(ls_sql,this.oleDbConnection1);
			// OLE DB binds ? markers by position, so this parameter name is only a label.
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
			OleDbDataReader dr_class_name = this.oleDbCommand1.ExecuteReader();
			
			this.comboBoxClass.Items.Clear();
			this.comboBoxClass.Items.Add("[전체 반]");
			while(dr_class_name.Read()) this.comboBoxClass.Items.Add(dr_class_name.GetString(0) );
			dr_class_name.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			
			// Items.Clear has reset the selection to -1, so setting 0 raises SelectedIndexChanged,
			// which rebuilds the child list.
			this.comboBoxClass.SelectedIndex = 0;
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Any exception from the print dialog is reported as a printer problem.
				this.dw_list.PrintDialog();
			} 
			catch(Exception) 
			{
				System.Windows.Forms.MessageBox.Show("프린터 연결 상태를 확인해주십시오.", zalveNix.FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}
		
		/// <summary>
		/// Fills dw_list from three queries on the same child, class and charge tables: regular
		/// charges, the second amount set and the etc amount. The queries differ only in which
		/// amount, text and year columns are read.
		/// </summary>
		private void loadData() {
			string ls_sql = "";
			int li_cnt = 0;
			// With no year selected, the index is -1, which gives 2004.
			int li_nYear = this.comboBoxYear.SelectedIndex + 2005;
			int li_nMonth = this.comboBoxMonth.SelectedIndex;
			int li_childNo = this.comboBoxChild.SelectedIndex;
			// When no child is selected, the grid is cleared and no query runs.
			if(li_childNo < 0) {
				this.dw_list.Reset();
				return;
			}
			// Maps the selected name's index to the child number at the same index in the hidden
			// combo.
			li_childNo = Convert.ToInt32(this.comboBoxChildNo.Items[li_childNo].ToString());

			string ls_nMonth = "";
			// Pads the month to two digits, so 3 becomes "03". Index 0 gives "00", but the month
			// filter is then left out.
			if(li_nMonth < 10) ls_nMonth = "0"+li_nMonth.ToString();
			else ls_nMonth = li_nMonth.ToString();

			this.dw_list.Reset();
		  	
			if ( li_nMonth > 0 ) {
				// Sets the title text inside the DataWindow. It names the month only when a
				// specific month is chosen.
				this.dw_list.Modify("t_title.text='< "+ this.comboBoxChild.SelectedItem.ToString()+ " 아동의 " + li_nYear.ToString() + " 년 " + li_nMonth.ToString() + " 월 수납 현황 >'");
			} else {
				this.dw_list.Modify("t_title.text='< "+ this.comboBoxChild.SelectedItem.ToString()+ " 아동의 " + li_nYear.ToString() + " 년 수납 현황 >'");
			}
			
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();

			// 보육료 쿼리
			ls_sql =  " select ";
			// The reader below reads these columns by position 0 to 10, so any change to this list
			// must match those GetXxx indexes.
			ls_sql +=  "\t\tclassData.classname, chargeData.chargeDateYear, chargeData.chargeMoneyText, childData.chname, chargeData.payclass, chargeData.chargeMoney, chargeData.chargeIndex, childData.chcaregb, chargeData.chargeDateMonth, chargeData.chargeDateDay, chargeData.chargeMonth";
			ls_sql +=  "\tfrom ";

			ls_sql +=  "\t\tchildTable"+zalveNix.FormZalveNixMain.is_postfix + " childData, classTable"+zalveNix.FormZalveNixMain.is_postfix+" classData, chargeTable"+zalveNix.FormZalveNixMain.is_postfix+" chargeData ";
			ls_sql +=  " where ";
			ls_sql +=  "\t\tchildData.classno = classData.classcode ";
			ls_sql +=  "\t\tand chargeData.childno = childData.childno ";
			// When the checkbox is cleared, only children with chstatus '1' are kept.
			if(!this.checkBoxStatus.Checked) ls_sql +=  "\t\tand childData.chstatus = '1' ";
			// The year, month and child number are written into the SQL text directly. Only the
			// three noteid values are bound, in the order child, class, charge.
			ls_sql +=  "\t\tand chargeData.chargeDateYear = '" + li_nYear.ToString() + "' ";
			if(this.comboBoxMonth.SelectedIndex > 0) ls_sql +=  "\t\tand chargeData.chargeMonth = '"+ls_nMonth+"'";
			ls_sql +=  "\t\tand childData.childNo = "+li_childNo.ToString();
			ls_sql +=  "\t\tand childData.noteid = ?";
			ls_sql +=  "\t\tand classData.noteid = ?";
			ls_sql +=  "\t\tand chargeData.noteid = ?";
			// 조회용 파라미터 끝
			ls_sql +=  "\torder by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, classData.classname asc, childData.chname asc ";
			
			this.oleDbCommand1 = new OleDbCommand(ls_sql,this.oleDbConnection1);
			// These three parameters must stay in the same order as the three noteid markers
			// above.
			this.oleDbCommand1.Parameters.AddWithValue("@childNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.Parameters.AddWithValue("@classNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.Parameters.AddWithValue("@chargeNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			OleDbDataReader dr_list = this.oleDbCommand1.ExecuteReader();

			while(dr_list.Read()) {
				// Rows with a zero amount are skipped.
				if(dr_list.GetInt32(5) != 0 ) {
					// InsertRow(0) appends a row and returns its number. That number is used as a
					// temporary chargeno until the final renumbering.
					li_cnt = this.dw_list.InsertRow(0);
					this.dw_list.SetItemDouble(li_cnt, "chargeno", li_cnt);
					// When the amount text is null, chargedate is built by joining the year, month
					// and day strings.
					if ( dr_list.IsDBNull(2)) {
						this.dw_list.SetItemString(li_cnt, "chargedate", dr_list.GetString(1)+dr_list.GetString(8)+dr_list.GetString(9));
					} else {
						this.dw_list.SetItemString(li_cnt, "chargedate", dr_list.GetString(2));
					}
					this.dw_list.SetItemString(li_cnt, "classname", dr_list.GetString(0));
					this.dw_list.SetItemString(li_cnt, "childname", dr_list.GetString(3));
					// A blank payclass is replaced by the child's chcaregb value.
					if(dr_list.GetString(4).Trim() == "") this.dw_list.SetItemString(li_cnt, "childadd", dr_list.GetString(7));
					else this.dw_list.SetItemString(li_cnt, "childadd", dr_list.GetString(4));
					this.dw_list.SetItemDouble(li_cnt, "chargemoney", dr_list.GetInt32(5));
					// o_chargemoney keeps the amount as it was loaded, next to the chargemoney
					// field.
					this.dw_list.SetItemDouble(li_cnt, "o_chargemoney", dr_list.GetInt32(5));
					this.dw_list.SetItemDouble(li_cnt, "chargeIndex", dr_list.GetInt32(6));
					this.dw_list.SetItemString(li_cnt, "c_month", dr_list.GetString(10));
					this.dw_list.SetItemString(li_cnt, "c_year", dr_list.GetString(1));
				}
			}
			dr_list.Close();
			this.oleDbCommand1.Dispose();
			
			// 수익자 부담금 쿼리
			ls_sql =  " select ";
			// Reads the second amount set: chargeDateYear2, chargeMoneyText2 and chargeMoney2.
			// This list has nine columns, so the month is at index 8 here, not 10.
			ls_sql +=  "\t\tclassData.classname, chargeData.chargeDateYear2, chargeData.chargeMoneyText2, childData.chname, chargeData.payclass, chargeData.chargeMoney2 , chargeData.chargeIndex, childData.chcaregb, chargeData.chargeMonth ";
			ls_sql +=  "\tfrom ";

			ls_sql +=  "\t\tchildTable"+zalveNix.FormZalveNixMain.is_postfix + " childData, classTable"+zalveNix.FormZalveNixMain.is_postfix+" classData, chargeTable"+zalveNix.FormZalveNixMain.is_postfix+" chargeData ";
			ls_sql +=  " where ";
			ls_sql +=  "\t\tchildData.classno = classData.classcode ";
			ls_sql +=  "\t\tand chargeData.childno = childData.childno ";
			if(!this.checkBoxStatus.Checked) ls_sql +=  "\t\tand childData.chstatus = '1' ";
			// The year filter still uses chargeDateYear, not chargeDateYear2.
			ls_sql +=  "\t\tand chargeData.chargeDateYear = '" + li_nYear.ToString() + "' ";
			if(this.comboBoxMonth.SelectedIndex > 0) ls_sql +=  "\t\tand chargeData.chargeMonth = '"+ls_nMonth+"'";
			ls_sql +=  "\t\tand childData.childNo = "+li_childNo.ToString();
			ls_sql +=  "\t\tand childData.noteid = ?";
			ls_sql +=  "\t\tand classData.noteid = ?";
			ls_sql +=  "\t\tand chargeData.noteid = ?";
			// 조회용 파라미터 끝
			ls_sql +=  "\torder by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, classData.classname asc, childData.chname asc ";

			this.oleDbCommand1 = new OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@childNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.Parameters.AddWithValue("@classNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.Parameters.AddWithValue("@chargeNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			dr_list = this.oleDbCommand1.ExecuteReader();

			while(dr_list.Read()) {
				if(dr_list.GetInt32(5) != 0 ) {
					li_cnt = this.dw_list.InsertRow(0);
					this.dw_list.SetItemDouble(li_cnt, "chargeno", li_cnt);
					// chargedate is the second year string followed by the second text, or the
					// year alone when the text is null.
					this.dw_list.SetItemString(li_cnt, "chargedate", dr_list.GetString(1)+(dr_list.IsDBNull(2) ? "" : dr_list.GetString(2)));
					this.dw_list.SetItemString(li_cnt, "classname", dr_list.GetString(0));
					this.dw_list.SetItemString(li_cnt, "childname", dr_list.GetString(3));
					if(dr_list.GetString(4).Trim() == "") this.dw_list.SetItemString(li_cnt, "childadd", dr_list.GetString(7));
					else this.dw_list.SetItemString(li_cnt, "childadd", dr_list.GetString(4));
					this.dw_list.SetItemDouble(li_cnt, "chargemoney", dr_list.GetInt32(5));
					this.dw_list.SetItemDouble(li_cnt, "o_chargemoney", dr_list.GetInt32(5));
					this.dw_list.SetItemDouble(li_cnt, "chargeIndex", dr_list.GetInt32(6));
					this.dw_list.SetItemString(li_cnt, "c_year", dr_list.GetString(1));
					this.dw_list.SetItemString(li_cnt, "c_month", dr_list.GetString(8));
					
				}
			}
			dr_list.Close();
			this.oleDbCommand1.Dispose();
						
			// 간식비 쿼리
			ls_sql =  " select ";
			// Reads the etc amount and its text, again with the month at index 8.
			ls_sql +=  "\t\tclassData.classname, chargeData.chargeDateYear, chargeData.chargeEtcMoneyText, childData.chname, chargeData.payclass, chargeData.chargeEtcMoney , chargeData.chargeIndex, childData.chcaregb, chargeData.chargeMonth ";
			ls_sql +=  "\tfrom ";

			ls_sql +=  "\t\tchildTable"+zalveNix.FormZalveNixMain.is_postfix + " childData, classTable"+zalveNix.FormZalveNixMain.is_postfix+" classData, chargeTable"+zalveNix.FormZalveNixMain.is_postfix+" chargeData ";
			ls_sql +=  " where ";
			ls_sql +=  "\t\tchildData.classno = classData.classcode ";
			ls_sql +=  "\t\tand chargeData.childno = childData.childno ";
			if(!this.checkBoxStatus.Checked) ls_sql +=  "\t\tand childData.chstatus = '1' ";
			ls_sql +=  "\t\tand chargeData.chargeDateYear = '" + li_nYear.ToString() + "' ";
			if(this.comboBoxMonth.SelectedIndex > 0) ls_sql +=  "\t\tand chargeData.chargeMonth = '"+ls_nMonth+"'";
			ls_sql +=  "\t\tand childData.childNo = "+li_childNo.ToString();
			ls_sql +=  "\t\tand childData.noteid = ?";
			ls_sql +=  "\t\tand classData.noteid = ?";
			ls_sql +=  "\t\tand chargeData.noteid = ?";
			// 조회용 파라미터 끝
			ls_sql +=  "\torder by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, classData.classname asc, childData.chname asc ";

			this.oleDbCommand1 = new OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@childNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.Parameters.AddWithValue("@classNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.Parameters.AddWithValue("@chargeNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			dr_list = this.oleDbCommand1.ExecuteReader();

			while(dr_list.Read()) {
				if(dr_list.GetInt32(5) != 0 ) {
					li_cnt = this.dw_list.InsertRow(0);
					this.dw_list.SetItemDouble(li_cnt, "chargeno", li_cnt);
					// chargedate is the etc text, or an empty string when it is null.
					this.dw_list.SetItemString(li_cnt, "chargedate", dr_list.IsDBNull(2) ? "" : dr_list.GetString(2));
					this.dw_list.SetItemString(li_cnt, "classname", dr_list.GetString(0));
					this.dw_list.SetItemString(li_cnt, "childname", dr_list.GetString(3));
					if(dr_list.GetString(4).Trim() == "") this.dw_list.SetItemString(li_cnt, "childadd", dr_list.GetString(7));
					else this.dw_list.SetItemString(li_cnt, "childadd", dr_list.GetString(4));
					this.dw_list.SetItemDouble(li_cnt, "chargemoney", dr_list.GetInt32(5));
					this.dw_list.SetItemDouble(li_cnt, "o_chargemoney", dr_list.GetInt32(5));
					this.dw_list.SetItemDouble(li_cnt, "chargeIndex", dr_list.GetInt32(6));
					this.dw_list.SetItemString(li_cnt, "c_year", dr_list.GetString(1));
					this.dw_list.SetItemString(li_cnt, "c_month", dr_list.GetString(8));
					
				}
			}
			dr_list.Close();
			this.oleDbCommand1.Dispose();			
			// The connection closes only after all three readers are finished, because they share
			// it.
			this.oleDbConnection1.Close();
			
			if(this.dw_list.RowCount > 0) {
				// Rows from the three queries are interleaved by year, month and date.
				this.dw_list.SetSort("c_year a, c_month a, chargedate a");
				this.dw_list.Sort();
				
				// 정렬이 끝났을때 dw_list.chargeno를 정렬 순서대로 다시 재지정하도록 바꿈...
				for(li_cnt =1;li_cnt < this.dw_list.RowCount+1;li_cnt++) 
				{
					// Renumbers chargeno from 1 in sorted order, replacing the insertion numbers.
					this.dw_list.SetItemDouble(li_cnt, "chargeno", li_cnt);
				}
			}
		}

		/// <summary>
		/// Rebuilds the child name combo and the matching hidden number combo for the current
		/// noteid. When a specific class is chosen, only that class's children are listed, sorted
		/// by name.
		/// </summary>
		private void makeChildList() {
			string ls_sql = "";
			
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
			
			ls_sql =  " select ";
			ls_sql +=  "\t\tct.childno, ct.chname ";
			ls_sql +=  " from ";
			ls_sql +=  "\t\tchildTable"+zalveNix.FormZalveNixMain.is_postfix + " ct, classTable"+zalveNix.FormZalveNixMain.is_postfix+" clt ";
			ls_sql +=  "\twhere ";
			ls_sql +=  "\t\tct.noteid = ? ";
			ls_sql +=  "\t\tand clt.noteid = ? ";
			ls_sql +=  "\t\tand ct.classno = clt.classcode ";
			// Index 0 is "[전체 반]", so no class filter is added for it.
			if(this.comboBoxClass.SelectedIndex > 0 ) ls_sql +=  "\t\tand clt.className = ? ";
			ls_sql +=  "\torder by ";
			ls_sql +=  "\t\tct.chname asc ";
			
			this.oleDbCommand1 = new OleDbCommand(ls_sql,this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@childNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.Parameters.AddWithValue("@classNoteid", zalveNix.FormZalveNixMain.is_password ?? "");
			// Added third, to match the position of the className marker after the two noteid
			// markers.
			if(this.comboBoxClass.SelectedIndex > 0 ) this.oleDbCommand1.Parameters.AddWithValue("@className", this.comboBoxClass.SelectedItem.ToString());
			OleDbDataReader dr_childName = this.oleDbCommand1.ExecuteReader();
			this.comboBoxChild.Items.Clear();
			this.comboBoxChildNo.Items.Clear();
			while(dr_childName.Read()) 
			{
				// Numbers and names are added as pairs, so their indexes stay aligned for
				// loadData.
				this.comboBoxChildNo.Items.Add(dr_childName.GetInt32(0));
				this.comboBoxChild.Items.Add(dr_childName.GetString(1));
			}
			dr_childName.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			// Selecting the first child raises comboBoxChild's handler, which runs loadData.
			if(this.comboBoxChild.Items.Count > 0 )
				this.comboBoxChild.SelectedIndex = 0;
		}

		/// <summary>
		/// Reloads so the status filter in loadData takes effect.
		/// </summary>
		private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			this.loadData();
		}

		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.makeChildList();
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			// Marks the row being edited with row_status "U".
			this.dw_list.SetItemString(this.dw_list.CurrentRow, "row_status","U");

		}

		private void FormReportCharge_Closed(object sender, System.EventArgs e)
		{
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skipped while Load sets the default year.
			if ( ib_load ) return;
			this.loadData();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skipped while Load sets the default month.
			if ( ib_load ) return;
			this.loadData();
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			this.saveExcel();
		}
		
		/// <summary>
		/// Saves dw_list, not dw_excel, as an Excel 8 file at the path chosen in the save dialog.
		/// </summary>
		private void saveExcel() {
			string sFileName = "";
						
			// DataWindow 파일 SAVE AS
			if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
			sFileName = this.saveFileDialog1.FileName;
			// A blank file name ends the save without writing anything.
			if(sFileName.Trim() == "") return;

			try 
			{
				// native excel file
				this.dw_list.SaveAs(sFileName, Sybase.DataWindow.FileSaveAsType.Excel8, false); // xls
				
			}
			catch (Exception exx) 
			{
				string ls_ex = exx.Message;
				// Any exception from SaveAs is reported as the file already being open.
				System.Windows.Forms.MessageBox.Show("저장하려는 파일이 이미 열려있는 상태입니다.\r\n\r\n해당 파일을 닫고 다시 파일 저장을 하십시오.\r\n\r\n또는 저장시 파일 이름을 바꿔서 저장하십시오.","알림",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			System.Windows.Forms.MessageBox.Show("엑셀 파일로 저장하였습니다.",zalveNix.FormZalveNixMain.is_ezTitle,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
		}

		public void batchData(int ai_type, int ai_year, int ai_month)
		{

		}
		public void batchPrint() {
			try 
			{
				// Prints straight away without showing the print dialog, unlike buttonPrint_Click.
				this.dw_list.Print();
			} 
			catch(Exception) 
			{
				System.Windows.Forms.MessageBox.Show("프린터 연결 상태를 확인해주십시오.", zalveNix.FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Lets other code rerun the query with the current year, month and child selections.
		/// </summary>
		public void reload() {
			this.loadData();
		}

		private void buttonRefresh_Click(object sender, System.EventArgs e)
		{
			// Rebuilds the class list. Its reset to index 0 rebuilds the child list, which reloads
			// the grid.
			this.makeClass();
		}

		private void comboBoxChild_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Runs whenever the child selection changes, including when makeChildList selects the
			// first child.
			this.loadData();
		}

	}
}
