/*
 * Shows one month of charge payment records in a grid, lets the user correct or delete them, and
 * keeps the linked cash-book entries in step. Form load, the year, month and type selectors and
 * the status check box all feed loadData. loadData reads the class names, then reads the charge
 * rows joined to child rows for the chosen year and month, and adds one grid row for each non-zero
 * amount. Save and delete open the shared connection when it is closed, write the rows back and
 * close it again. When the cash-book box is checked, they also recompute the total of the linked
 * cash-book entry from every charge tied to it. After a change the form reloads itself and asks
 * its MDI parent to refresh its views.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// FormChargeMonthList3에 대한 요약 설명입니다.
	/// </summary>
	public class FormChargeMonthList3 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxYear;
		/// <summary>
		/// The on-screen grid. loadData fills it, and save, delete, print and export all read from
		/// it.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		/// <summary>
		/// An export buffer that saveExcel fills. It is created in the constructors and is never
		/// added to the form's controls.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_excel;
		private System.Windows.Forms.Button buttonPrint;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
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
		private bool ib_chk = false;
		/// <summary>
		/// This flag is true while Load or batchData set the combo boxes, so the year and month
		/// handlers skip their own reload and one load runs at the end. comboBoxType's handler does
		/// not check it, so a change of type still triggers its own load.
		/// </summary>
		private bool ib_load = false;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Points both DataWindows at the zalvenix.pbl library beside the executable, replacing the
		/// library path given in InitializeComponent. Data is not loaded until the Load event.
		/// </summary>
		public FormChargeMonthList3()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string ls_path;

			ls_path = System.Windows.Forms.Application.StartupPath;

			// The connection string and table suffix come from FormZalveNixMain and are shared by
			// every query here.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs; //conn db //program start
			
			dw_list.LibraryList = ls_path+ "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_charge_month";

			// dw_excel is created here rather than in InitializeComponent and is never placed on
			// the form, so it has no visible layout.
			dw_excel = new Sybase.DataWindow.DataWindowControl();
			dw_excel.LibraryList = ls_path+ "\\zalvenix.pbl";
			dw_excel.DataWindowObject = "dw_charge_month_excel";
		}

		/// <summary>
		/// Sets up the form the same way as the parameterless constructor and also stores the flag
		/// argument.
		/// </summary>
		public FormChargeMonthList3(bool ab_chk)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string ls_path;

			ls_path = System.Windows.Forms.Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs; //conn db //program start
			
			dw_list.LibraryList = ls_path+ "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_charge_month";

			dw_excel = new Sybase.DataWindow.DataWindowControl();
			dw_excel.LibraryList = ls_path+ "\\zalvenix.pbl";
			dw_excel.DataWindowObject = "dw_charge_month_excel";

			ib_chk = ab_chk;
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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
		/// 
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChargeMonthList3));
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
			this.comboBoxMonth.Location = new System.Drawing.Point(172, 8);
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
			this.dw_list.LibraryList = "E:\\Project\\이지노트 웹\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(983, 599);
			this.dw_list.TabIndex = 11;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonExcel.Location = new System.Drawing.Point(486, 6);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(62, 23);
			this.buttonExcel.TabIndex = 10;
			this.buttonExcel.Text = "엑셀저장";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(611, 32);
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
															  "수익자 부담금 대장",
															  "특별 활동비 대장"});
			this.comboBoxType.Location = new System.Drawing.Point(292, 8);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(128, 20);
			this.comboBoxType.TabIndex = 17;
			this.comboBoxType.Visible = false;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSave.Location = new System.Drawing.Point(611, 6);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(56, 23);
			this.buttonSave.TabIndex = 18;
			this.buttonSave.Text = "정정";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDelete.Location = new System.Drawing.Point(552, 32);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(56, 23);
			this.buttonDelete.TabIndex = 19;
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = "특별활동비";
			this.saveFileDialog1.Filter = "엑셀파일|*.xls";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
			this.panel1.Size = new System.Drawing.Size(983, 67);
			this.panel1.TabIndex = 20;
			// 
			// checkBoxWithCashManager
			// 
			this.checkBoxWithCashManager.Checked = true;
			this.checkBoxWithCashManager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxWithCashManager.Location = new System.Drawing.Point(164, 32);
			this.checkBoxWithCashManager.Name = "checkBoxWithCashManager";
			this.checkBoxWithCashManager.Size = new System.Drawing.Size(395, 24);
			this.checkBoxWithCashManager.TabIndex = 24;
			this.checkBoxWithCashManager.Text = "수납 기록 삭제 또는 금액 정정시 연동된 현금 출납부도 함께 조정";
			// 
			// buttonAdd
			// 
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAdd.Location = new System.Drawing.Point(552, 6);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(56, 23);
			this.buttonAdd.TabIndex = 23;
			this.buttonAdd.Text = "추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(250, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 13);
			this.label3.TabIndex = 22;
			this.label3.Text = "양식 :";
			this.label3.Visible = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(129, 13);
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
			this.panel2.Location = new System.Drawing.Point(0, 67);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(983, 599);
			this.panel2.TabIndex = 21;
			// 
			// FormChargeMonthList3
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(983, 666);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormChargeMonthList3";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "특별활동비대장";
			this.Load += new System.EventHandler(this.FormChargeMonthList3_Load);
			this.Closed += new System.EventHandler(this.FormChargeMonthList3_Closed);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Selects the current year and month before the first load. The year index is year minus
		/// 2005, matching the first item "2005 년", so March 2024 gives year index 19 and month
		/// index 2.
		/// </summary>
		private void FormChargeMonthList3_Load(object sender, System.EventArgs e)
		{
			
			ib_load = true;

			int		li_year;
			int		li_month;
			
			li_year = System.DateTime.Now.Year;
			li_month = System.DateTime.Now.Month;

			comboBoxYear.SelectedIndex = li_year - 2005;
			comboBoxMonth.SelectedIndex = li_month - 1;
			// Index 2 is the third entry in the type list. Setting it fires
			// comboBoxType_SelectedIndexChanged, which ignores ib_load and loads data once before
			// the explicit call below.
			comboBoxType.SelectedIndex = 2;

			loadData();

			ib_load = false;
		}

		/// <summary>
		/// Asks the DataWindow to evaluate pagecount() at the last row and converts the text it
		/// returns. If the call throws or the text is not a number, it returns 1.
		/// </summary>
		public int getPrintPages()
		{
			int li_print_pages = 1;

			try
			{
				li_print_pages = Convert.ToInt32(dw_list.Describe("evaluate('pagecount()', " +dw_list.RowCount.ToString()+")").ToString());
			}
			catch (Exception e)
			{
				e.Message.ToString();
				li_print_pages = 1;	// 출력할 페이지 누계
			}
			return li_print_pages;
		}


		/// <summary>
		/// Opens the print dialog for the grid. Any exception during printing is reported as a
		/// printer connection problem.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				dw_list.PrintDialog();
			}
			catch
			{
				MessageBox.Show( "프린터 연결 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}
			return;
		}

		/// <summary>
		/// Rebuilds the grid for the selected year, month and type. It reads the class list first,
		/// then one or two charge queries, and finally sorts and renumbers the rows. The connection
		/// is opened if needed and closed before sorting.
		/// </summary>
		private void loadData()
		{
			string ls_sql = "";
			int li_chargenotegb = 0;
			int li_year;
			int li_month;
			string ls_month;

			// The month is zero-padded to match the stored text, so month index 2 becomes "03".
			li_year = comboBoxYear.SelectedIndex + 2005;
			li_month = comboBoxMonth.SelectedIndex + 1;
			if ( li_month < 10)
				ls_month = "0" + li_month.ToString();
			else
				ls_month = li_month.ToString();

			// Clearing first means a reload never keeps rows from the previous selection.
			dw_list.Reset();

			if (comboBoxType.SelectedIndex == 0)
			{
				dw_list.Modify("t_title.text = '< "+ comboBoxYear.SelectedItem.ToString() +" "+ comboBoxMonth.SelectedItem.ToString()+ " 보육료 수납 대장 >'");

			}
			else if (comboBoxType.SelectedIndex == 2)
			{
				dw_list.Modify("t_title.text = '< "+ comboBoxYear.SelectedItem.ToString() +" "+ comboBoxMonth.SelectedItem.ToString()+ " 특별 활동비 수납 대장 >'");
			}
			else
				dw_list.Modify("t_title.text = '< "+ comboBoxYear.SelectedItem.ToString() +" "+ comboBoxMonth.SelectedItem.ToString()+ " 수익자 부담금 대장 >'");

			// The connection is opened only when closed, so a caller that already opened it can
			// share it. It is closed again at the end of this method.
			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
				oleDbConnection1.Open();
			
			// Two parallel lists: position i in both lists belongs to the same class, so an index
			// found in the code list selects the name.
			ArrayList li_classno_list;
			ArrayList li_classname_list;

			li_classname_list = new ArrayList();
			li_classno_list = new ArrayList();

			li_chargenotegb = 0;
			//db data get
			ls_sql = " select ";
			ls_sql +="		classData.classCode, classData.classname ";
			ls_sql +="	from ";
			// The table name is the base name plus FormZalveNixMain.is_postfix. Every query in
			// this form uses the same pattern.
			ls_sql +="		classTable"+ FormZalveNixMain.is_postfix +" classData ";
			ls_sql +=" where ";
			ls_sql +="		classData.noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			// OleDb binds ? placeholders by position and ignores the parameter names, so the order
			// of AddWithValue calls must follow the order of ? in the text.
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader myData = oleDbCommand1.ExecuteReader();

			while (myData.Read())
			{
				li_classno_list.Add(myData.GetString(0));
				li_classname_list.Add(myData.GetString(1).Trim());
			}		
			myData.Close();
			oleDbCommand1.Dispose();

			// For the third type, each charge record can carry two amounts, chargeMoney and
			// chargeMoney2. Two queries read them separately, so one record can give two grid
			// rows.
			if (comboBoxType.SelectedIndex == 2)
			{
				ls_sql = " select ";
				ls_sql +="		childData.classno, chargeData.chargeDateYear, chargeData.chargeMoneyText, childData.chname, chargeData.payclass, chargeData.chargeMoney, chargeData.chargeIndex, childData.chcaregb, chargeData.chargeDateMonth, chargeData.chargeDateDay ";
				ls_sql +="	from ";
				ls_sql +="		childTable"+ FormZalveNixMain.is_postfix +" childData, chargeTable"+ FormZalveNixMain.is_postfix +" chargeData ";
				ls_sql +=" where ";
				ls_sql +="		chargeData.childno = childData.childno ";
				// With the box unchecked, only children whose chstatus is '1' are listed.
				if (!checkBoxStatus.Checked)
					ls_sql +="		and childData.chstatus = '1' ";
				ls_sql +="		and chargeData.chargeDateYear = ? ";
				ls_sql +="		and chargeData.chargeMonth = ?";
				ls_sql +="		and chargeData.chargeGubun = 9 ";
				ls_sql +="		and childData.noteid = ?";
				ls_sql +="		and chargeData.noteid = ?";
				ls_sql +="	order by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, childData.chname asc ";

				oleDbCommand1= new OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@year", li_year.ToString());
				oleDbCommand1.Parameters.AddWithValue("@month", ls_month);
				oleDbCommand1.Parameters.AddWithValue("@childnoteid", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("@chargenoteid", FormZalveNixMain.is_password ?? "");
				myData = oleDbCommand1.ExecuteReader();
				
				while (myData.Read())
				{
					// Amounts of zero are skipped, so a record with only its second amount set
					// shows one row, from the second query.
					if (myData.GetInt32(5) != 0)
					{
						// InsertRow(0) appends at the end. The returned row number is a temporary
						// sequence number until the renumbering after the sort.
						li_chargenotegb = dw_list.InsertRow(0);
						dw_list.SetItemDouble(li_chargenotegb, "chargeno", li_chargenotegb);	// 번호

						// When the money-text column is null, the date is assembled from the year,
						// month and day columns. For example "2024", "03" and "21" give
						// "20240321".
						if ( myData.IsDBNull(2) ) // 수익자 반영일
							dw_list.SetItemString(li_chargenotegb, "chargedate", myData.GetString(1) + myData.GetString(8) + myData.GetString(9) );
						else
							dw_list.SetItemString(li_chargenotegb, "chargedate", myData.GetString(2) );
						
						int li_class_index;
						
						// A class number not found in the class list gives a single space as the
						// class name.
						li_class_index = li_classno_list.IndexOf(myData.GetString(0).Trim());
						if (li_class_index > -1)
							dw_list.SetItemString(li_chargenotegb, "classname", li_classname_list[li_class_index].ToString());
						else
							dw_list.SetItemString(li_chargenotegb, "classname", " ");
						dw_list.SetItemString(li_chargenotegb, "childname", myData.GetString(3));

						// A blank payclass falls back to the child's chcaregb value.
						if (myData.GetString(4).Trim() == "")
							dw_list.SetItemString(li_chargenotegb, "childadd", myData.GetString(7) );
						else
							dw_list.SetItemString(li_chargenotegb, "childadd", myData.GetString(4) );

						// The loaded amount is written to both chargemoney and o_chargemoney.
						dw_list.SetItemDouble(li_chargenotegb, "chargemoney", myData.GetInt32(5));
						dw_list.SetItemDouble(li_chargenotegb, "o_chargemoney", myData.GetInt32(5));
						dw_list.SetItemDouble(li_chargenotegb, "chargeIndex", myData.GetInt32(6));
						dw_list.SetItemString(li_chargenotegb, "c_month", ls_month);
						dw_list.SetItemString(li_chargenotegb, "c_year", myData.GetString(1));
					}
				}
				myData.Close();
				oleDbCommand1.Dispose();

				// The second query reads the chargeMoney2 column set. Its date is chargeDateYear2
				// joined with chargeMoneyText2, e.g. "2024" + "0321".
				ls_sql = " select ";
				ls_sql +="		childData.classno, chargeData.chargeDateYear2, chargeData.chargeMoneyText2, childData.chname, chargeData.payclass, chargeData.chargeMoney2 , chargeData.chargeIndex, childData.chcaregb ";
				ls_sql +="	from ";
				ls_sql +="		childTable"+ FormZalveNixMain.is_postfix +" childData, chargeTable"+ FormZalveNixMain.is_postfix +" chargeData ";
				ls_sql +=" where ";
				ls_sql +="		chargeData.childno = childData.childno ";
				if (!checkBoxStatus.Checked)
					ls_sql +="		and childData.chstatus = '1' ";
				ls_sql +="		and chargeData.chargeDateYear = ? ";
				ls_sql +="		and chargeData.chargeGubun = 9 ";
				ls_sql +="		and chargeData.chargeMonth = ?";
				ls_sql +="		and childData.noteid = ?";
				ls_sql +="		and chargeData.noteid = ?";
				ls_sql +="	order by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, childData.chname asc ";

				oleDbCommand1= new OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@year", li_year.ToString());
				oleDbCommand1.Parameters.AddWithValue("@month", ls_month);
				oleDbCommand1.Parameters.AddWithValue("@childnoteid", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("@chargenoteid", FormZalveNixMain.is_password ?? "");
				myData = oleDbCommand1.ExecuteReader();
				
				while (myData.Read())
				{
					if (myData.GetInt32(5) != 0)
					{
						li_chargenotegb = dw_list.InsertRow(0);
						dw_list.SetItemDouble(li_chargenotegb, "chargeno", li_chargenotegb);	// 번호
						dw_list.SetItemString(li_chargenotegb, "chargedate", myData.GetString(1) + myData.GetString(2) );
						
						int li_class_index;
						
						li_class_index = li_classno_list.IndexOf(myData.GetString(0).Trim());
						if (li_class_index > -1)
							dw_list.SetItemString(li_chargenotegb, "classname", li_classname_list[li_class_index].ToString());
						else
							dw_list.SetItemString(li_chargenotegb, "classname", " ");
						dw_list.SetItemString(li_chargenotegb, "childname", myData.GetString(3));

						if (myData.GetString(4).Trim() == "")
							dw_list.SetItemString(li_chargenotegb, "childadd", myData.GetString(7) );
						else
							dw_list.SetItemString(li_chargenotegb, "childadd", myData.GetString(4) );

						dw_list.SetItemDouble(li_chargenotegb, "chargemoney", myData.GetInt32(5));
						dw_list.SetItemDouble(li_chargenotegb, "o_chargemoney", myData.GetInt32(5));
						dw_list.SetItemDouble(li_chargenotegb, "chargeIndex", myData.GetInt32(6));
						dw_list.SetItemString(li_chargenotegb, "c_year", myData.GetString(1) );
						dw_list.SetItemString(li_chargenotegb, "c_month", ls_month );
						// Marks the line as the record's second amount, which save writes back to the
						// chargeMoney2 columns.
						dw_list.SetItemString(li_chargenotegb, "c_money2", "Y");
					}
				}
				myData.Close();
				oleDbCommand1.Dispose();
			}
			else
			{
				// The other types read the chargeEtcMoney columns with no chargeGubun filter. The
				// date shown is chargeEtcMoneyText as stored, with no fallback to separate date
				// columns.
				ls_sql = " select ";
				ls_sql +="		childData.classno, chargeData.chargeDateYear, chargeData.chargeEtcMoneyText, childData.chname, chargeData.payclass, chargeData.chargeEtcMoney , chargeData.chargeIndex, childData.chcaregb ";
				ls_sql +="	from ";
				ls_sql +="		childTable"+ FormZalveNixMain.is_postfix +" childData, chargeTable"+ FormZalveNixMain.is_postfix +" chargeData ";
				ls_sql +=" where ";
				ls_sql +="		 chargeData.childno = childData.childno ";
				if (!checkBoxStatus.Checked)
					ls_sql +="		and childData.chstatus = '1' ";
				ls_sql +="		and chargeData.chargeDateYear = ? ";
				ls_sql +="		and chargeData.chargeMonth = ?";
				ls_sql +="		and childData.noteid = ?";
				ls_sql +="		and chargeData.noteid = ?";
				ls_sql +="	order by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, childData.chname asc ";

				oleDbCommand1= new OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@year", li_year.ToString());
				oleDbCommand1.Parameters.AddWithValue("@month", ls_month);
				oleDbCommand1.Parameters.AddWithValue("@childnoteid", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("@chargenoteid", FormZalveNixMain.is_password ?? "");
				myData = oleDbCommand1.ExecuteReader();
				
				while (myData.Read())
				{
					if (myData.GetInt32(5) != 0)
					{
						li_chargenotegb = dw_list.InsertRow(0);
						dw_list.SetItemDouble(li_chargenotegb, "chargeno", li_chargenotegb);	// 번호
						dw_list.SetItemString(li_chargenotegb, "chargedate", myData.GetString(2) );
						
						int li_class_index;
						
						li_class_index = li_classno_list.IndexOf(myData.GetString(0).Trim());
						if (li_class_index > -1)
							dw_list.SetItemString(li_chargenotegb, "classname", li_classname_list[li_class_index].ToString());
						else
							dw_list.SetItemString(li_chargenotegb, "classname", " ");
						dw_list.SetItemString(li_chargenotegb, "childname", myData.GetString(3));

						if (myData.GetString(4).Trim() == "")
							dw_list.SetItemString(li_chargenotegb, "childadd", myData.GetString(7) );
						else
							dw_list.SetItemString(li_chargenotegb, "childadd", myData.GetString(4) );

						dw_list.SetItemDouble(li_chargenotegb, "chargemoney", myData.GetInt32(5));
						dw_list.SetItemDouble(li_chargenotegb, "o_chargemoney", myData.GetInt32(5));
						dw_list.SetItemDouble(li_chargenotegb, "chargeIndex", myData.GetInt32(6));
						dw_list.SetItemString(li_chargenotegb, "c_year", myData.GetString(1) );
						dw_list.SetItemString(li_chargenotegb, "c_month", ls_month );
					}
				}
				myData.Close();
				oleDbCommand1.Dispose();
			}

			oleDbConnection1.Close();

			// Sorting by the chargedate text gives date order because dates are stored as
			// yyyyMMdd, e.g. "20240305" before "20240321". Rows on the same date are then sorted
			// by child name.
			if (dw_list.RowCount > 0)
			{
				dw_list.SetSort("chargedate a, childname a");
				dw_list.Sort();

				// Renumbering after the sort makes the displayed numbers run 1..RowCount in sorted
				// order. The delete confirmation shows these numbers.
				for (int i=1;i<dw_list.RowCount +1;i++)
				{
					dw_list.SetItemDouble(i, "chargeno", i);	// 번호
				}
			}
		}

		/// <summary>
		/// Reloads because the check box changes the chstatus filter in every charge query.
		/// </summary>
		private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			loadData();
		}

		/// <summary>
		/// Sets the title for the new type and reloads. loadData then sets the title again from the
		/// same selections.
		/// </summary>
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxType.SelectedIndex == 0)
			{
				dw_list.Modify("t_title.text = '< "+ comboBoxYear.SelectedItem.ToString() +" "+ comboBoxMonth.SelectedItem.ToString()+ " 보육료 수납 대장 >'");
			}
			else
				dw_list.Modify("t_title.text = '< "+ comboBoxYear.SelectedItem.ToString() +" "+ comboBoxMonth.SelectedItem.ToString()+ " 수익자 부담금 대장 >'");

			loadData();
		}

		/// <summary>
		/// Marks the edited row as "U", which makes buttonSave_Click run the length and space
		/// checks on its date.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
		}


		/// <summary>
		/// Deletes the charge record of the current grid row. When linking is on, it also
		/// recomputes the linked cash-book entry, and it removes that entry if its total drops
		/// below 1. It then reloads this grid and the parent's cash and charge views.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if ( dw_list.RowCount == 0 )
			{
				MessageBox.Show( "삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}
			// CurrentRow below 1 means no row is selected, so there is nothing to delete.
			if ( dw_list.CurrentRow < 1 )
			{
				MessageBox.Show( "삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}

			string ls_sql;
			string ls_cashtable_noteno = "";
			string ls_chargeindex;
			int li_year;

			li_year = comboBoxYear.SelectedIndex + 2005;

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
				oleDbConnection1.Open();

			// 삭제할 자료 index 가져오기
			ls_chargeindex = dw_list.GetItemDouble(dw_list.CurrentRow,"chargeIndex").ToString();

            // Choosing No closes the connection just opened and leaves the data unchanged.
            if (System.Windows.Forms.MessageBox.Show("[" + dw_list.GetItemDouble(dw_list.CurrentRow, "chargeno").ToString() + "] 번 자료를 정말 삭제하시겠습니까 ?" + "\r\n\r\n" + "삭제 내용이 현금 출납부에 바로 반영되어 현금 출납부의 금액이 재조정됩니다." + "\r\n\r\n" + "수입 결의서를 이미 출력하셨다면 삭제후 새로 출력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
			{
				oleDbConnection1.Close();
				return;
			}

			// Before the record is deleted, the cash-book note number is read from cashTableNoteNo
			// for the third type and from cashTableNoteNo2 for the others. It cannot be read after
			// the delete.
			ls_sql = " select ";
			if ( comboBoxType.SelectedIndex == 2 )
				ls_sql +="		cashTableNoteNo ";
			else
				ls_sql +="		cashTableNoteNo2 ";
			ls_sql +="	from ";
			ls_sql +="		chargeTable"+ FormZalveNixMain.is_postfix +" ";
			ls_sql +=" where ";
			ls_sql +="		chargeIndex = "+ ls_chargeindex;
			ls_sql +="		and noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

			// If the lookup throws, for example because no row came back, the note number becomes
			// empty and the delete below still runs.
			try
			{
				ls_cashtable_noteno = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
				ls_cashtable_noteno = "";
			}
			finally
			{
				oleDbCommand1.Dispose();
			}

			//delete sql
			ls_sql = " delete ";
			ls_sql +="		from chargeTable"+ FormZalveNixMain.is_postfix +" ";
			ls_sql +=" where ";
			ls_sql +="		chargeIndex = "+ ls_chargeindex;
			ls_sql +="		and noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			try
			{
				// The total covers all three amount columns of every charge linked to the note
				// through either link column. This keeps the entry equal to the sum of its
				// remaining charges.
				if ( checkBoxWithCashManager.Checked )
				{
					// 전체 수입 합계 구하기
					ls_sql = " select ";
					ls_sql +="		sum (chargeMoney + chargeEtcMoney + chargeMoney2) ";
					ls_sql +="	from ";
					ls_sql +="		chargeTable"+ FormZalveNixMain.is_postfix +" ";
					ls_sql +="	where ";
					ls_sql +="		cashTableNoteNo = "+ ls_cashtable_noteno;
					ls_sql +="		or cashTableNoteNo2 = "+ ls_cashtable_noteno;

					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					string ls_money;
					int li_sumchargemoney;
					// A sum over no rows returns DBNull, whose text is empty and is read as 0.
					// Deleting the last linked charge therefore removes the cash-book entry.
					ls_money = oleDbCommand1.ExecuteScalar().ToString();
					ls_money = ls_money.Trim();
					if (ls_money.Trim() == "")
						ls_money = "0";
					li_sumchargemoney = Convert.ToInt32(ls_money);
					// 합계 금액 구하는 문장 끝
	
					//수입금 수정 update sql
					ls_sql = " update ";
					ls_sql +="		noteData"+ FormZalveNixMain.is_postfix +" ";
					ls_sql +="	set ";
					ls_sql +="		noteMoney = "+li_sumchargemoney.ToString();
					ls_sql +="	where ";
					ls_sql +="		noteNo = "+ ls_cashtable_noteno;
					ls_sql +="		and noteid = ?";

					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();

					//수입이 0원이 되어버리면 자료 삭제
					if (li_sumchargemoney < 1)
					{
						ls_sql = " delete ";
						ls_sql +="		from noteData"+ FormZalveNixMain.is_postfix +" ";
						ls_sql +=" where ";
						ls_sql +="		noteNo = "+ ls_cashtable_noteno;
						ls_sql +="		and noteid = ?";

						oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
						oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}

			oleDbConnection1.Close();

			MessageBox.Show( "삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );

			// The casts require this form to be an MDI child of FormZalveNixMain, so the main
			// form's cash and charge views refresh after the change.
			loadData();
			((FormZalveNixMain)this.MdiParent).reloadCashByCharge();
			((FormZalveNixMain)this.MdiParent).reloadCharge34();
		}

		/// <summary>
		/// Checks every grid row's date, then writes each row that is not marked "N" back to
		/// chargeTable. When linking is on, it updates the total of the linked cash-book entry
		/// after each row. Any failed check stops the save before anything is written.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// 유효성 검사
			if (!checkBoxWithCashManager.Checked)
			{
				if (System.Windows.Forms.MessageBox.Show("현금 출납부와 미연동으로 정정하는 경우, 해당 자료가 현금 출납부와 연동되어 있다면 수입 결의서의 상세 적요와 합계가 다르게 나타날 수 있습니다."+ "\r\n\r\n" +"현금 출납부와 미연동으로 저장하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					return;
			}

			int li_cnt = 0;
			string ls_day;
			int li_day=0;
			// AcceptText commits a value still in the edit box, so the checks and the update read
			// what the user typed.
			dw_list.AcceptText();

			for (int i=1; i < dw_list.RowCount+1; i ++)
			{
				// li_cnt counts every row, so it ends equal to RowCount, and the "nothing to save"
				// message appears only for an empty grid.
				li_cnt++;

				if (dw_list.GetItemString(i, "row_status") == "U")
				{
					// Edited rows need exactly eight characters with no space after the first
					// character, as in "20240321".
					if (dw_list.GetItemString(i, "chargeDate").Length != 8)
					{
						MessageBox.Show( dw_list.GetItemDouble(i, "chargeNo").ToString()+" 번 수납 일자 입력이 올바르지않습니다." +"\r\n\r\n" +"확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
						return;
					}
					if (dw_list.GetItemString(i, "chargeDate").IndexOf(" ") > 0)
					{
						MessageBox.Show( dw_list.GetItemDouble(i, "chargeNo").ToString()+" 번 수납 일자 입력이 올바르지않습니다." +"\r\n\r\n" +"확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
						return;
					}
				}

				try
				{
					// The day check runs on every row, edited or not. The year comes from
					// characters 0-3, the month from 4-5 and the day from 6-7. For "20240230",
					// DaysInMonth(2024, 2) is 29, and 30 > 29 stops the save.
					ls_day = dw_list.GetItemString(i, "chargeDate").Substring(6,2);
					li_day = Convert.ToInt32(ls_day);
					int li_day_in_month;

					li_day_in_month = System.DateTime.DaysInMonth(Convert.ToInt32(dw_list.GetItemString(i, "chargeDate").Substring(0,4)), Convert.ToInt32(dw_list.GetItemString(i, "chargeDate").Substring(4,2)));

					if (li_day > li_day_in_month)
					{
						MessageBox.Show( dw_list.GetItemDouble(i, "chargeNo").ToString()+" 번 수납 일자 입력이 올바르지않습니다." +"\r\n\r\n" + "해당 월은 "+ li_day_in_month.ToString() +" 일까지 있는데 일자 입력이 올바르지 않습니다." +"\r\n\r\n" +"확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
						return;
					}
				}
				catch (Exception ex)
				{
					ex.Message.ToString();
					MessageBox.Show( dw_list.GetItemDouble(i, "chargeNo").ToString()+" 번 수납 일자 입력이 올바르지않습니다." +"\r\n\r\n" +"확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
					return;
				}
			}

			if (li_cnt == 0)
			{
				MessageBox.Show( "저장할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}

			string ls_sql;
			string ls_cashtable_noteno = "";
			string ls_chargeindex;
			int li_sumchargemoney;
			int li_year;

			li_year = comboBoxYear.SelectedIndex + 2005;

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
				oleDbConnection1.Open();


			// Rows with row_status "N" are skipped. Every other row, not only those marked "U", is
			// updated.
			for (int i = 1; i < dw_list.RowCount+1; i++)
			{
				if (dw_list.GetItemString(i, "row_status") == "N")
					continue;

				ls_chargeindex = dw_list.GetItemDouble(i, "chargeIndex").ToString();
	
				// The note number is looked up per row so that each row's cash-book entry can be
				// resynced after its update.
				ls_sql = " select ";
				if ( comboBoxType.SelectedIndex == 2 )
					ls_sql +="		cashTableNoteNo ";
				else
					ls_sql +="		cashTableNoteNo2 ";
				ls_sql +="	from ";
				ls_sql +="		chargeTable"+ FormZalveNixMain.is_postfix +" ";
				ls_sql +=" where ";
				ls_sql +="		chargeIndex = "+ ls_chargeindex;
				ls_sql +="		and noteid = ?";

				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
				try
				{
					ls_cashtable_noteno = oleDbCommand1.ExecuteScalar().ToString();
				}
				catch (Exception ex)
				{
					ex.Message.ToString();
					ls_cashtable_noteno = "";
				}
				finally
				{
					oleDbCommand1.Dispose();
				}
	
				//update sql
				bool lb_money2 = dw_list.GetItemString(i, "c_money2") == "Y";
				// The column set follows the row, not only the type. A c_money2 row writes the
				// ...2 columns, the third type writes chargeMoney, and the other types write
				// chargeEtcMoney. Each set has six placeholders in the same order.
				ls_sql = " update ";
				ls_sql +="		chargeTable"+ FormZalveNixMain.is_postfix +" ";
				ls_sql +="	set ";
				if ( lb_money2 )
				{
					ls_sql +="		chargeDateYear2 = ?, ";
					ls_sql +="		chargeDateMonth2 = ?, ";
					ls_sql +="		chargeDateDay2 = ?, ";
					ls_sql +="		payClass = ?, ";
					ls_sql +="		chargeMonth = ?, ";
					ls_sql +="		chargeMoneyText2 = ?, ";
					// The amount goes into the statement as text from GetItemDouble, e.g. 150000
					// becomes "150000". It is not a parameter, so the ? count stays six plus
					// noteid.
					ls_sql +="		chargeMoney2 = "+ dw_list.GetItemDouble(i, "chargeMoney").ToString();
				}
				else if ( comboBoxType.SelectedIndex == 2 )
				{
					ls_sql +="		chargeDateYear = ?, ";
					ls_sql +="		chargeDateMonth = ?, ";
					ls_sql +="		chargeDateDay = ?, ";
					ls_sql +="		payClass = ?, ";
					ls_sql +="		chargeMonth = ?, ";
					ls_sql +="		chargeMoneyText = ?, ";
					ls_sql +="		chargeMoney = "+ dw_list.GetItemDouble(i, "chargeMoney").ToString();
				}
				else
				{
					ls_sql +="		chargeDateYear = ?, ";
					ls_sql +="		chargeDateMonth = ?, ";
					ls_sql +="		chargeDateDay = ?, ";
					ls_sql +="		payClass = ?, ";
					ls_sql +="		chargeMonth = ?, ";
					ls_sql +="		chargeEtcMoneyText = ?, ";
					ls_sql +="		chargeEtcMoney = "+ dw_list.GetItemDouble(i, "chargeMoney").ToString();
				}
				ls_sql +=" where ";
				ls_sql +="		chargeIndex = "+ ls_chargeindex;
				ls_sql +="		and noteid = ?";

				// The parameters below are added in placeholder order: year, month, day, payClass,
				// chargeMonth, money text, then noteid in the where clause.
				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				// The year written back is c_year from load, not the first four characters of
				// chargeDate. The year typed in the date is only validated. A second-amount line
				// keeps its date as chargeDateYear2 plus the MMdd text, e.g. "20240321" as "2024"
				// and "0321", which loadData joins again.
				oleDbCommand1.Parameters.AddWithValue("@year", lb_money2 ? dw_list.GetItemString(i, "chargeDate").Substring(0,4) : dw_list.GetItemString(i, "c_year") ?? "");
				oleDbCommand1.Parameters.AddWithValue("@datemonth", dw_list.GetItemString(i, "chargeDate").Substring(4,2));
				oleDbCommand1.Parameters.AddWithValue("@dateday", dw_list.GetItemString(i, "chargeDate").Substring(6,2));
				// The childadd column, which loadData filled from payclass or chcaregb, is written
				// back as payClass.
				oleDbCommand1.Parameters.AddWithValue("@payclass", dw_list.GetItemString(i, "childadd") ?? "");
				oleDbCommand1.Parameters.AddWithValue("@month", dw_list.GetItemString(i, "c_month") ?? "");
				// The whole eight-character chargeDate (for a second-amount line its MMdd part) is
				// stored as the money-text column, which loadData later shows as the date.
				oleDbCommand1.Parameters.AddWithValue("@moneytext", lb_money2 ? dw_list.GetItemString(i, "chargeDate").Substring(4,4) : dw_list.GetItemString(i, "chargeDate") ?? "");
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();

				try
				{
					// This recomputes the linked entry's total in the same way as delete, but it
					// never deletes the entry when the total is zero. Failures here are swallowed
					// and the loop continues with the next row.
					if( checkBoxWithCashManager.Checked )
					{
						// 전체 수입 합계 구하기
						ls_sql = " select ";
						ls_sql +="		sum (chargeMoney + chargeEtcMoney + chargeMoney2) ";
						ls_sql +="	from ";
						ls_sql +="		chargeTable"+ FormZalveNixMain.is_postfix +" ";
						ls_sql +="	where ";
						ls_sql +="		cashTableNoteNo = "+ ls_cashtable_noteno;
						ls_sql +="		or cashTableNoteNo2 = "+ ls_cashtable_noteno;

						oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
						string ls_money;
						ls_money = oleDbCommand1.ExecuteScalar().ToString();
						ls_money = ls_money.Trim();
						if (ls_money.Trim() == "")
							ls_money = "0";
						li_sumchargemoney = Convert.ToInt32(ls_money);
						// 합계 금액 구하는 문장 끝

						//수입금 수정 update sql
						ls_sql = " update ";
						ls_sql +="		noteData"+ FormZalveNixMain.is_postfix +" ";
						ls_sql +="	set ";
						ls_sql +="		noteMoney = "+li_sumchargemoney.ToString();
						ls_sql +="	where ";
						ls_sql +="		noteNo = "+ ls_cashtable_noteno;
						ls_sql +="		and noteid = ?";

						oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
						oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();
					}
				}
				catch (Exception ex)
				{
					ex.Message.ToString();
				}
			}

			oleDbConnection1.Close();

			MessageBox.Show( "정정하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );

			// The reload and refresh happen even if some cash-book updates failed silently. The
			// casts require an MDI parent of type FormZalveNixMain.
			loadData();
			((FormZalveNixMain)this.MdiParent).reloadCashByCharge();
			((FormZalveNixMain)this.MdiParent).reloadCharge34();
		}

		private void FormChargeMonthList3_Closed(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Skipped while ib_load is set so that a combo box set by code does not start an extra
		/// load.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ib_load)
				return;

			loadData();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ib_load)
				return;

			loadData();
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			saveExcel();
		}

		/// <summary>
		/// Copies the grid into dw_excel as text and saves it as an Excel file at the path the user
		/// picks. Cancelling the dialog or giving a blank name exports nothing.
		/// </summary>
		private void saveExcel()
		{
			string	ls_excel_path = "";

			if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
				return;

			ls_excel_path = saveFileDialog1.FileName;
			if (ls_excel_path.Trim() == "")
				return;

			int li_row = 0;
			int li_excelrow = 0;

			// Reset clears the previous export. Row 1 then holds the column titles as ordinary
			// data, and InsertRow(2) puts a blank row after it, before the data rows.
			dw_excel.Reset();

			li_excelrow = dw_excel.InsertRow(1);
			dw_excel.SetItemString(li_excelrow, "chargeno", "번호"); 
			dw_excel.SetItemString(li_excelrow, "chargedate", "수납일자"); 
			dw_excel.SetItemString(li_excelrow, "classname", "아동반"); 
			dw_excel.SetItemString(li_excelrow, "childname", "아동이름"); 
			dw_excel.SetItemString(li_excelrow, "chargemoney","수납액"); 

			li_excelrow = dw_excel.InsertRow(2);

			// Data rows are appended with InsertRow(0), and every value, including numbers and
			// amounts, is stored as a string. A failure on one row is swallowed, which can leave
			// that row partly filled.
			for (int i=1; i < dw_list.RowCount+1; i++)
			{
				li_row = 0;
				li_row = dw_excel.InsertRow(0);
				try
				{
					dw_excel.SetItemString(li_row, "chargeno", dw_list.GetItemDouble(i, "chargeno").ToString());
					dw_excel.SetItemString(li_row, "chargedate", dw_list.GetItemString(i, "chargedate"));
					dw_excel.SetItemString(li_row, "classname", dw_list.GetItemString(i, "classname"));
					dw_excel.SetItemString(li_row, "childname", dw_list.GetItemString(i, "childname"));
					dw_excel.SetItemString(li_row, "chargemoney", dw_list.GetItemDouble(i, "chargemoney").ToString());
				}
				catch(Exception e)
				{
					e.Message.ToString();
				}
			}
			try
			{
				// The last argument asks for no heading row, since the titles are already in row
				// 1. Any save failure is reported as the file being open elsewhere.
				dw_excel.SaveAs(ls_excel_path,Sybase.DataWindow.FileSaveAsType.Excel, false);
			}
			catch(Exception e)
			{
				e.Message.ToString();
				MessageBox.Show( "저장하려는 파일이 이미 열려있는 상태입니다." +"\r\n\r\n" + "해당 파일을 닫고 다시 파일 저장을 하십시오." +"\r\n\r\n" + "또는 저장시 파일 이름을 바꿔서 저장하십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}

			MessageBox.Show( "엑셀 파일로 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
		}

		/// <summary>
		/// Lets other code select a period and type without the user. ai_type is 1-based, so 3
		/// selects index 2. ib_load stops the year and month handlers from loading, but the type
		/// handler still loads on a change of type.
		/// </summary>
		public void batchData(int ai_type, int ai_year, int ai_month)
		{
			ib_load = true;

			comboBoxYear.SelectedIndex = ai_year - 2005;
			comboBoxMonth.SelectedIndex = ai_month - 1;
			comboBoxType.SelectedIndex = ai_type -1;

			loadData();

			ib_load = false;
		}

		/// <summary>
		/// Prints the grid without a dialog. An exception is reported as a printer problem and
		/// nothing else happens.
		/// </summary>
		public void batchPrint()
		{
			try
			{
				dw_list.Print();
			}
			catch
			{
				MessageBox.Show( "프린터 연결 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return;
			}
		}

		/// <summary>
		/// Public entry point for other forms to rebuild the grid with the current selections.
		/// </summary>
		public void reload()
		{
			loadData();
		}

		/// <summary>
		/// After the user confirms, this opens a modal form that adds a charge for the current type
		/// index, owned by the MDI parent. Only when that form reports a save does this grid reload
		/// and the parent refresh its charge views. The cash view is not refreshed.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
            if (System.Windows.Forms.MessageBox.Show("현금출납부에서 [보육료 작성] 을 클릭하면 보육료 대장과 현금 출납부에 동시에 기재되지만, 보육료 대장에서 [추가] 눌러서 기입하시면 보육료 대장에만 기재되고 현금 출납부에는 기재되지 않습니다." + "\r\n\r\n" + "\r\n" + "보육료 대장에만 기재를 하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
			{
				return;
			}

			FormAddChargeInChargeMonthList lform = new FormAddChargeInChargeMonthList(comboBoxType.SelectedIndex);
			lform.ShowDialog(this.MdiParent);
			if (lform.checkSaved())
			{
				loadData();

				((FormZalveNixMain)this.MdiParent).reloadCharge34();
			}
		}
	}
}
