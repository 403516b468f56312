/*
 * Shows each employee's payroll sums over a chosen year/month range in dw_list, and can print them
 * or save them as an Excel file. The constructor picks the DataWindow objects and a default range.
 * Load fills the employee choices, and each Activated event rereads the column titles and the
 * sums. Every range or employee change calls readDw again, and ib_retrieve makes the change
 * handlers return early while code is setting values itself. batchData, batchPrint and
 * getPrintPages let other code set a start month and print the monthly ledger through FormPrint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Sybase.DataWindow;



///////////////////////////////////////////////////////////////////////////////
//
// File:   FormPayListSum.cs
// Purpose: 급여관리 대장에 월별 합계 출력
//
///////////////////////////////////////////////////////////////////////////////
namespace zalveNix
{
	/// <summary>
	/// Summary description for FormPayListSum.
	/// </summary>
	public class FormPayListSum : System.Windows.Forms.Form
	{
		/// <summary>
		/// Grid of per-employee sums; its DataWindowObject switches between the basic and the
		/// expanded layout through radioButtonExpandType.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary>
		/// Staging DataWindow filled only by saveExcel: one header row, then one row per dw_list
		/// row, saved as an xls file.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_excel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.RadioButton radioButtonExpandType;
		private System.Windows.Forms.RadioButton radioButtonBasicType;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxYearTo;
		private System.Windows.Forms.ComboBox comboBoxMonthTo;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Visible employee names, kept index-aligned with comboBoxENo: index 0 is "전체" (no
		/// filter), and every other index matches the employee number at the same index in
		/// comboBoxENo.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxEName;
		/// <summary>
		/// Hidden list of employee numbers; readDw reads it by the index selected in comboBoxEName.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxENo;
		
		private System.ComponentModel.Container components = null;

		// variable 
		private bool ib_retrieve = false;
		private bool ib_save = false;
		/// <summary>
		/// Set when readDw fails, so the Activated event that follows the error box skips one
		/// reload instead of reopening the same error.
		/// </summary>
		private bool ib_dw_error = false;

		public FormPayListSum()
		{
			
			InitializeComponent();

			// The DataWindow library is resolved next to the executable, which replaces the
			// library paths set in InitializeComponent.
			string app_path = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			dw_list.LibraryList = app_path + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_printPayListsum";	
			
			dw_excel.LibraryList = app_path + "\\zalvenix.pbl";
			dw_excel.DataWindowObject = "dw_paylist_excel";

			// While true, the SelectedIndexChanged handlers return at once, so setting the
			// defaults below does not query the database before the form loads.
			ib_retrieve = true;
			// 년월 설정
			comboBoxMonth.SelectedIndex = 0; 
			// The default range runs from January to the current month; for example, in March the
			// end index is 2.
			comboBoxMonthTo.SelectedIndex = DateTime.Now.Month - 1;
			// Year lists start at 2005, so index = year - 2005 (2024 gives 19). The last entry is
			// 2060 (index 55), and any year past it makes this assignment throw.
			comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;
			comboBoxYearTo.SelectedIndex = DateTime.Now.Year - 2005;
			ib_retrieve = false;
		}

		/// <summary>
		/// Clean up any resources being used.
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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPayListSum));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.dw_excel = new Sybase.DataWindow.DataWindowControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.comboBoxEName = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxYearTo = new System.Windows.Forms.ComboBox();
			this.comboBoxMonthTo = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.radioButtonExpandType = new System.Windows.Forms.RadioButton();
			this.radioButtonBasicType = new System.Windows.Forms.RadioButton();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxENo = new System.Windows.Forms.ComboBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_paylist";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(1008, 523);
			this.dw_list.TabIndex = 4;
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonExcel.Location = new System.Drawing.Point(374, 12);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(43, 23);
			this.buttonExcel.TabIndex = 5;
			this.buttonExcel.Text = "엑셀";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonPrint.Location = new System.Drawing.Point(319, 12);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(51, 23);
			this.buttonPrint.TabIndex = 2;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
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
			this.comboBoxMonth.Location = new System.Drawing.Point(124, 12);
			this.comboBoxMonth.MaxDropDownItems = 13;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(53, 20);
			this.comboBoxMonth.TabIndex = 4;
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
															  "2060 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(58, 12);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(65, 20);
			this.comboBoxYear.TabIndex = 3;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.FileName = "이지노트_급여대장";
			this.saveFileDialog1.Filter = "엑셀 파일 (*.xls)|*.xls";
			// 
			// dw_excel
			// 
			this.dw_excel.DataWindowObject = "dw_paylist";
			this.dw_excel.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_excel.Location = new System.Drawing.Point(419, 226);
			this.dw_excel.Name = "dw_excel";
			this.dw_excel.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_excel.Size = new System.Drawing.Size(196, 191);
			this.dw_excel.TabIndex = 8;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.comboBoxEName);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.comboBoxYearTo);
			this.panel1.Controls.Add(this.comboBoxMonthTo);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.comboBoxENo);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1008, 43);
			this.panel1.TabIndex = 9;
			// 
			// comboBoxEName
			// 
			this.comboBoxEName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEName.Items.AddRange(new object[] {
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
			this.comboBoxEName.Location = new System.Drawing.Point(491, 12);
			this.comboBoxEName.MaxDropDownItems = 13;
			this.comboBoxEName.Name = "comboBoxEName";
			this.comboBoxEName.Size = new System.Drawing.Size(91, 20);
			this.comboBoxEName.TabIndex = 20;
			this.comboBoxEName.SelectedIndexChanged += new System.EventHandler(this.comboBoxEName_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(438, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(52, 12);
			this.label3.TabIndex = 19;
			this.label3.Text = "종사자 :";
			// 
			// comboBoxYearTo
			// 
			this.comboBoxYearTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYearTo.Items.AddRange(new object[] {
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
																"2060 년"});
			this.comboBoxYearTo.Location = new System.Drawing.Point(195, 12);
			this.comboBoxYearTo.Name = "comboBoxYearTo";
			this.comboBoxYearTo.Size = new System.Drawing.Size(65, 20);
			this.comboBoxYearTo.TabIndex = 17;
			this.comboBoxYearTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxYearTo_SelectedIndexChanged);
			// 
			// comboBoxMonthTo
			// 
			this.comboBoxMonthTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMonthTo.Items.AddRange(new object[] {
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
			this.comboBoxMonthTo.Location = new System.Drawing.Point(261, 12);
			this.comboBoxMonthTo.MaxDropDownItems = 13;
			this.comboBoxMonthTo.Name = "comboBoxMonthTo";
			this.comboBoxMonthTo.Size = new System.Drawing.Size(53, 20);
			this.comboBoxMonthTo.TabIndex = 18;
			this.comboBoxMonthTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonthTo_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(179, 17);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(18, 12);
			this.label2.TabIndex = 16;
			this.label2.Text = "~";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.radioButtonExpandType);
			this.panel4.Controls.Add(this.radioButtonBasicType);
			this.panel4.Location = new System.Drawing.Point(662, 11);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(328, 27);
			this.panel4.TabIndex = 15;
			// 
			// radioButtonExpandType
			// 
			this.radioButtonExpandType.Location = new System.Drawing.Point(176, 4);
			this.radioButtonExpandType.Name = "radioButtonExpandType";
			this.radioButtonExpandType.Size = new System.Drawing.Size(352, 18);
			this.radioButtonExpandType.TabIndex = 14;
			this.radioButtonExpandType.Text = "원 부담의 공제액도 출력";
			this.radioButtonExpandType.CheckedChanged += new System.EventHandler(this.radioButtonExpandType_CheckedChanged);
			// 
			// radioButtonBasicType
			// 
			this.radioButtonBasicType.Checked = true;
			this.radioButtonBasicType.Location = new System.Drawing.Point(4, 4);
			this.radioButtonBasicType.Name = "radioButtonBasicType";
			this.radioButtonBasicType.Size = new System.Drawing.Size(172, 18);
			this.radioButtonBasicType.TabIndex = 13;
			this.radioButtonBasicType.TabStop = true;
			this.radioButtonBasicType.Text = "종사자 부담 공제액만 출력";
			this.radioButtonBasicType.CheckedChanged += new System.EventHandler(this.radioButtonBasicType_CheckedChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(601, 17);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(174, 13);
			this.label6.TabIndex = 13;
			this.label6.Text = "공제내역 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 12);
			this.label1.TabIndex = 8;
			this.label1.Text = "기간 :";
			// 
			// comboBoxENo
			// 
			this.comboBoxENo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxENo.Items.AddRange(new object[] {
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
			this.comboBoxENo.Location = new System.Drawing.Point(568, 20);
			this.comboBoxENo.MaxDropDownItems = 13;
			this.comboBoxENo.Name = "comboBoxENo";
			this.comboBoxENo.Size = new System.Drawing.Size(91, 20);
			this.comboBoxENo.TabIndex = 21;
			this.comboBoxENo.Visible = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 43);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1008, 523);
			this.panel2.TabIndex = 10;
			// 
			// FormPayListSum
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 566);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dw_excel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormPayListSum";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "급여 대장 대장 월별 합계";
			this.Load += new System.EventHandler(this.FormPayListSum_Load);
			this.Activated += new System.EventHandler(this.FormPayListSum_Activated);
			this.panel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// 부속 DDDW 읽기
		private void readChildDDDW() {
			// Loads the employees for the current noteid into the "ename" dropdown child of
			// dw_list and into the comboBoxEName/comboBoxENo pair.
			Sybase.DataWindow.DataWindowChild dwchild;
			string ls_sql;
			int li_find;
			bool lb_connect = false;
			
			dwchild = dw_list.GetChild("ename");

			// The connection is opened here only when it was closed on entry.
			if (oleDbConnection1.State == ConnectionState.Closed) {
				lb_connect = true;
			}

			// 연결
			if (lb_connect) {
				oleDbConnection1.Open();
			}

			try {
				ls_sql = " select ";
				ls_sql = ls_sql + "\t\teNo, eName "; 
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "\t\temployTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + " where noteid = ?";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1); 
				// OLE DB placeholders bind by position; a null value is sent as an empty string.
				oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
		
				System.Data.OleDb.OleDbDataReader dr = oleDbCommand1.ExecuteReader();

				// Child Dw 리셋
				dwchild.Reset();

				// Both combos are rebuilt in step so their indexes stay aligned, starting with the
				// "전체"/"0" no-filter entry.
				comboBoxEName.Items.Clear();
				comboBoxENo.Items.Clear();
				comboBoxEName.Items.Add("전체");
				comboBoxENo.Items.Add("0");

				while(dr.Read()) {
					// Child Grade Dw에 내용 추가
					li_find = dwchild.InsertRow(0);
					dwchild.SetItemDouble(li_find, "eno", dr.GetInt32(0));
					dwchild.SetItemString(li_find, "eName", dr.GetString(1));

					comboBoxEName.Items.Add(dr.GetString(1));
					comboBoxENo.Items.Add(dr.GetInt32(0));
				}
				// 셋팅
				if (dwchild.RowCount > 0) {
					// DataWindow rows are 1-based, so row 1 is the first employee.
					dwchild.SetRow(1);
				}

				dr.Close();
				oleDbCommand1.Dispose();
				
			}
			catch (Exception e) {
				// A query failure is swallowed; the combos keep whatever entries were added before
				// the failure.
				string s = e.Message;
			}

			// 연결 끊기
			if (!lb_connect) {
				oleDbConnection1.Close();
			}
			dw_list.AcceptText();
			dw_list.Refresh();
			// Setting index 0 raises comboBoxEName_SelectedIndexChanged, which runs readDw when
			// ib_retrieve is false, as it is during Load.
			comboBoxEName.SelectedIndex = 0;
		}


		/// <summary>
		/// Rebuilds dw_list from payTable: it sets the title, turns the range into yyyyMM bounds,
		/// sums each employee's columns, and writes one row per employee.
		/// </summary>
		private void readDw() {

			string ls_sql = "";
			string ls_paydate = "";
			// Indexes become values: year index 0 is 2005 and month index 0 is January.
			int li_year =  comboBoxYear.SelectedIndex + 2005;
			int li_month =  comboBoxMonth.SelectedIndex + 1;
			int li_year_to =  comboBoxYearTo.SelectedIndex + 2005;
			int li_month_to =  comboBoxMonthTo.SelectedIndex + 1;
			int li_rtn = 0;
			string ls_paydateto = "";

			// Title 생성...
			if (li_year == li_year_to) {
				if (li_month != li_month_to) {
					dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + 
						" 월 ~ " + li_month_to.ToString() + " 월  급여 대장 합계'");
				} else {
					dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + 
						" 월  급여 대장 합계'");
				}
			} else {
				dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + 
					" 월 ~ " + li_year_to.ToString() + " 년 " + li_month_to.ToString() + " 월  급여 대장 합계'");
			}

			li_rtn = 0;

			if (oleDbConnection1.State == ConnectionState.Closed) {
				oleDbConnection1.Open();
			}

			// Builds yyyyMM with zero padding; for example, 2024 and 3 give "202403".
			ls_paydate = li_year.ToString();
			if(li_month != 0) 
			{
				if(li_month < 10)
				{
					ls_paydate = ls_paydate + "0" + li_month.ToString();
				}
				else
				{
					ls_paydate += li_month.ToString();
				}
			}

			ls_paydateto = "";
			ls_paydateto = li_year_to.ToString();
			if(li_month_to != 0) 
			{
				if(li_month_to < 10)
				{
					ls_paydateto = ls_paydateto + "0" + li_month_to.ToString();
				}
				else
				{
					ls_paydateto += li_month_to.ToString();
				}
			}

			ls_sql = " select ";
			// The order of this select list fixes the reader indexes used below: 0 is the name, 1
			// is pay, and so on up to 19 for c_minus4.
			ls_sql = ls_sql + "\t\te.ename, sum(p.pay), sum(p.payPlus), sum(p.minus1), sum(p.minus2), sum(p.minus3), sum(p.minus4), ";
			ls_sql = ls_sql + "\t\tsum(p.retireMoney), sum(p.plus2), sum(p.plus3), sum(p.plus4), sum(p.minus5), sum(p.minus6), sum(p.plus5), sum(p.minus7), ";
			ls_sql = ls_sql + "\t\tsum(p.plus6), sum(p.c_minus1), sum(p.c_minus2), sum(p.c_minus3), sum(p.c_minus4) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "\t\tpayTable" + FormZalveNixMain.is_postfix + " p, employTable" + FormZalveNixMain.is_postfix + " e ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "\t\tp.ename = e.eno ";

			// Index 0 means all employees; any other index takes the employee number at the same
			// index in comboBoxENo.
			if (comboBoxEName.SelectedIndex > 0) {
				int ei_no = Convert.ToInt32(comboBoxENo.Items[comboBoxEName.SelectedIndex]);
				ls_sql = ls_sql + "\t\tand e.eno = " + ei_no.ToString();
			}
			ls_sql = ls_sql + "\t\tand p.noteid = ?";
			// Adding "00" and "99" covers every day suffix. For 2024-01 to 2024-03 the bounds are
			// '20240100' and '20240399', so an 8-character value such as '20240315' falls inside.
			ls_sql = ls_sql + "\t\tand p.paydate between '" + ls_paydate + "00' and '" + ls_paydateto + "99'";
			ls_sql = ls_sql + "	group by e.ename ";
		
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1); 
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
		
			try
			{
				System.Data.OleDb.OleDbDataReader dr = oleDbCommand1.ExecuteReader();
				// Keeps ItemChanged and ItemFocusChanged from acting on the rows being inserted.
				ib_retrieve = true;
				dw_list.Reset();
				while(dr.Read())
				{
					li_rtn = dw_list.InsertRow(0);
					// payNo gets the row number here.
					dw_list.SetItemDouble(li_rtn, "payNo", li_rtn);
					dw_list.SetItemString(li_rtn, "eName", dr.GetString(0));
					// GetInt32 needs each sum as a 32-bit integer; a NULL sum or another type
					// throws, which ends the fill in the catch below.
					dw_list.SetItemDouble(li_rtn, "pay", dr.GetInt32(1));
					dw_list.SetItemDouble(li_rtn, "payPlus", dr.GetInt32(2));
					dw_list.SetItemDouble(li_rtn, "minus1", dr.GetInt32(3));
					dw_list.SetItemDouble(li_rtn, "minus2", dr.GetInt32(4));
					dw_list.SetItemDouble(li_rtn, "minus3", dr.GetInt32(5));
					dw_list.SetItemDouble(li_rtn, "minus4", dr.GetInt32(6));
					dw_list.SetItemDouble(li_rtn, "retiremoney", dr.GetInt32(7));
					dw_list.SetItemDouble(li_rtn, "plus2", dr.GetInt32(8));
					dw_list.SetItemDouble(li_rtn, "plus3", dr.GetInt32(9));
					dw_list.SetItemDouble(li_rtn, "plus4", dr.GetInt32(10));
					dw_list.SetItemDouble(li_rtn, "minus5", dr.GetInt32(11));
					dw_list.SetItemDouble(li_rtn, "minus6", dr.GetInt32(12));
					dw_list.SetItemDouble(li_rtn, "plus5", dr.GetInt32(13));
					dw_list.SetItemDouble(li_rtn, "minus7", dr.GetInt32(14));
					dw_list.SetItemDouble(li_rtn, "plus6", dr.GetInt32(15));
					// The employer-side columns are filled only when the expanded layout is
					// selected.
					if (radioButtonExpandType.Checked) {
						dw_list.SetItemDouble(li_rtn, "c_minus1", dr.GetInt32(16));
						dw_list.SetItemDouble(li_rtn, "c_minus2", dr.GetInt32(17));
						dw_list.SetItemDouble(li_rtn, "c_minus3", dr.GetInt32(18));
						dw_list.SetItemDouble(li_rtn, "c_minus4", dr.GetInt32(19));
					}
				}
				dr.Close();
			}
			catch(Exception x)
			{
				ib_dw_error = true;
				// Showing the box deactivates the form; ib_dw_error makes the next Activated skip
				// its reload.
				MessageBox.Show(x.Message);
			}

			oleDbCommand1.Dispose();

			ib_retrieve = false;

			oleDbConnection1.Close();
			// Marks the filled rows as not modified.
			dw_list.ResetUpdateStatus();
		}

		private void FormPayListSum_Load(object sender, System.EventArgs e)
		{
			readChildDDDW();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve) { return; }
			readDw();
		}

		/// <summary>
		/// Public entry for other forms to refresh the sums.
		/// </summary>
		public void reload() {
			readDw();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve) { return; }
			readDw();
		}

		// 급여명세서 확인으로 자동 상태가 변경 
		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			if(ib_retrieve) { return; }
			// Runs only when focus enters the paysign column of a row that shows "미확인"; after a
			// Yes it writes "확인" to the database and then to the cell.
			if (e.ColumnName == "paysign" && dw_list.GetItemString(dw_list.CurrentRow, "paysign") == "미확인") {
				if (MessageBox.Show("[" + dw_list.GetItemString(dw_list.CurrentRow, "eName") +"] 종사자가 급여 대장의 프린터 인쇄물에 날인을 하였습니까 ?"
					, FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					// 상태 업데이트
					string ls_sql = "";
					// 연결
					if (oleDbConnection1.State == ConnectionState.Closed)
					{
						oleDbConnection1.Open();
					}
					ls_sql = " update ";
					ls_sql = ls_sql + "\t\tpayTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "	set ";
					ls_sql = ls_sql + "\t\tpaySign = '확인' ";
					ls_sql = ls_sql + " where ";
					// Matches the payTable row by the payNo value held in the current dw_list row.
					ls_sql = ls_sql + "\t\tpayNo = " + dw_list.GetItemDouble(dw_list.CurrentRow,"payNo").ToString();
					ls_sql = ls_sql + "\t\tand noteid = ?";

					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
					oleDbCommand1.ExecuteNonQuery();	

					oleDbCommand1.Dispose();
					oleDbConnection1.Close();
					dw_list.SetItemString(dw_list.CurrentRow, "paysign" , "확인");
				}
			}
		}

		/// <summary>
		/// Returns ib_save as it currently stands.
		/// </summary>
		public bool getSaveCheck() {
			return ib_save;
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if(ib_retrieve) { return; }
			// 직종 설정
			if (e.ColumnName == "ename") {
				string ls_sql = "";
				ls_sql = " select ";
				ls_sql = ls_sql + "\t\teClass ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "\t\temployTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + " where ";
				ls_sql = ls_sql + "\t\teno = ?";
				ls_sql = ls_sql + "\t\tand noteid = ?";
				int li_class = 0;
				// 연결
				if (oleDbConnection1.State == ConnectionState.Closed) {
					oleDbConnection1.Open();
				}

		
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1); 
				// Positional binding: the first placeholder is eno, taken from the new cell value,
				// and the second is noteid.
				oleDbCommand1.Parameters.AddWithValue("?", e.Data ?? "");
				oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
		
				try
				{
					// If the lookup fails, li_class stays 0, and 0 is written to eclass.
					li_class = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(Exception x) {
					string s = x.Message;
				}
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
				dw_list.SetItemDouble(e.RowNumber, "eclass", li_class);
			}
			// Row Status 값 셋팅
			if(dw_list.GetItemString(dw_list.CurrentRow, "row_status") != "I") {
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
			}
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			if(radioButtonExpandType.Checked) {
				// The expanded layout is zoomed to 79 for printing; zoom goes back to 100 on both
				// the error path and the normal path.
				dw_list.Modify("datawindow.zoom = '79'");
			}
			try {
				dw_list.PrintDialog();
			}
			catch(Exception) {
				dw_list.Modify("datawindow.zoom = '100'");
				MessageBox.Show("프린터 전원 또는 케이블 연결에 문제가 있습니다.\r\n\r\n확인 후 다시 연결해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			dw_list.Modify("datawindow.zoom = '100'");
		}

		// 일괄 출력을 위한 날자 설정
		public void batchData(int ai_year, int ai_month) {
			// Each assignment raises SelectedIndexChanged and reloads the list. ai_month is stored
			// as index ai_month - 1, and batchPrint and getPrintPages add 1 to read the month
			// back.
			comboBoxYear.SelectedIndex = ai_year - 2005;
			comboBoxMonth.SelectedIndex = ai_month - 1;
		}

		// 급여 대장 일괄 출력
		public void batchPrint() {
			// Uses only the start year and month, as yyyyMM (2024 and 1 give "202401"), and prints
			// the monthly ledger for it.
			int ii_year, ii_month;
			ii_year = comboBoxYear.SelectedIndex + 2005;
			ii_month = comboBoxMonth.SelectedIndex + 1;
			string is_paydate = ii_year.ToString();

			if(ii_month > 0) 
			{
				if(ii_month < 10)
				{
					is_paydate = is_paydate + "0" + ii_month.ToString();
				}
				else
				{
					is_paydate += ii_month.ToString();
				}
			}
			
			FormPrint lw_print = new FormPrint("급여대장", "dw_printPayList", is_paydate, "급여대장 출력");
			lw_print.batchPrint();
			lw_print.Dispose();

		}

		/// <summary>
		/// Builds the same yyyyMM value as batchPrint and creates a FormPrint only to ask for its
		/// page count before disposing of it.
		/// </summary>
		public int getPrintPages() {
			int ii_year, ii_month;
			ii_year = comboBoxYear.SelectedIndex + 2005;
			ii_month = comboBoxMonth.SelectedIndex + 1;
			string is_paydate = ii_year.ToString();

			if(ii_month > 0) 
			{
				if(ii_month < 10)
				{
					is_paydate = is_paydate + "0" + ii_month.ToString();
				}
				else
				{
					is_paydate += ii_month.ToString();
				}
			}
			
			FormPrint lw_print = new FormPrint("급여대장", "dw_printPayList", is_paydate, "급여대장 출력");
			int ii_print_pages = lw_print.getPrintPages();
			lw_print.Dispose();
			return ii_print_pages;
		}

		private void buttonRetireCalcul_Click(object sender, System.EventArgs e)
		{
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Sets dw_list zoom to 80.
			dw_list.Modify("datawindow.zoom = '80'");
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// Shows a warning message only.
			MessageBox.Show("현금 출납부에서 [급여 작성] 버튼을 클릭해주십시오.", FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			saveExcel();
		}

		private void saveExcel() {
			string filepath = "";
			// Deletes tmpData.tmp in the startup folder first; if it is locked, the export stops
			// before the save dialog opens.
			string dwempath = Application.StartupPath + "\\tmpData.tmp";
			if ( System.IO.File.Exists(dwempath) ) 
			{
				try
					{
						System.IO.File.Delete(dwempath);
					}
					catch(Exception x)
					{
						string s; s =x.Message;
						MessageBox.Show("파일이 열려있어서 파일을 저장하는데 문제가 있습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
			}
			// File 이름 지정
			if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
			filepath = saveFileDialog1.FileName;
			int i; int li_rtn = 0;

			if (filepath.Trim() == "") return;
			// 화일이 이미 있으면 삭제
			try {
				// Removes any existing target file; File.Delete does nothing when the file is
				// missing and throws when the file is open elsewhere.
				System.IO.File.Delete(filepath);
			}
			catch (Exception) {
				MessageBox.Show("파일이 열려있어서 파일을 저장하는데 문제가 있습니다.\r\n\r\n열려있는 파일을 우선 닫은 후 다시 엑셀 저장을 해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
				
			// Row 1 gets each column's own name as its text, so the saved sheet starts with a
			// heading row.
			dw_excel.Reset();
			dw_excel.InsertRow(1);
			dw_excel.SetItemString(1, "성명", "성명");
			dw_excel.SetItemString(1, "호봉", "호봉");
			dw_excel.SetItemString(1, "일자", "일자");
			dw_excel.SetItemString(1, "기본급", "기본급");
			dw_excel.SetItemString(1, "제수당", "제수당");
			dw_excel.SetItemString(1, "특수근무", "특수근무");
			dw_excel.SetItemString(1, "처우개선비", "처우개선비");
			dw_excel.SetItemString(1, "추가수당", "추가수당");
			dw_excel.SetItemString(1, "기타수당", "기타수당");
			dw_excel.SetItemString(1, "직책급", "직책급");
			dw_excel.SetItemString(1, "지급합계", "지급합계");
			dw_excel.SetItemString(1, "국민연금", "국민연금");
			dw_excel.SetItemString(1, "건강보험", "건강보험");
			dw_excel.SetItemString(1, "고용보험", "고용보험");
			dw_excel.SetItemString(1, "주민세", "주민세");
			dw_excel.SetItemString(1, "소득세", "소득세");
			dw_excel.SetItemString(1, "기타공제", "기타공제");
			dw_excel.SetItemString(1, "요양보험", "요양보험");
			dw_excel.SetItemString(1, "공제합계", "공제합계");
			dw_excel.SetItemString(1, "실수령액", "실수령액");
			dw_excel.SetItemString(1, "퇴직적립금", "퇴직적립금");
			dw_excel.InsertRow(2);

			// 합계 필드
			double ld_pay_sum = 0;
			double ld_deduct_sum = 0;
			double ld_real = 0;

			// DataWindow rows are 1-based, so i runs from 1 to RowCount.
			for(i = 1; i < dw_list.RowCount + 1; i++)
			{
				li_rtn = dw_excel.InsertRow(0);

				// If reading any column fails, the cells already set in that row stay, the rest
				// stay blank, and the loop goes on to the next row.
				try {
					dw_excel.SetItemString(li_rtn, "성명", Convert.ToString(dw_list.GetItemString(i, "eName").ToString()));
					dw_excel.SetItemString(li_rtn, "호봉", Convert.ToString(dw_list.GetItemDouble(i, "eclass")));
					dw_excel.SetItemString(li_rtn, "일자", Convert.ToString(dw_list.GetItemString(i, "paydate").ToString()));
					dw_excel.SetItemString(li_rtn, "기본급", Convert.ToString(dw_list.GetItemDouble(i, "pay")));
					dw_excel.SetItemString(li_rtn, "제수당", Convert.ToString(dw_list.GetItemDouble(i, "payplus")));
					dw_excel.SetItemString(li_rtn, "특수근무", Convert.ToString(dw_list.GetItemDouble(i, "plus2")));
					dw_excel.SetItemString(li_rtn, "처우개선비", Convert.ToString(dw_list.GetItemDouble(i, "plus3")));
					dw_excel.SetItemString(li_rtn, "추가수당", Convert.ToString(dw_list.GetItemDouble(i, "plus4")));
					dw_excel.SetItemString(li_rtn, "기타수당", Convert.ToString(dw_list.GetItemDouble(i, "plus5")));
					dw_excel.SetItemString(li_rtn, "직책급", Convert.ToString(dw_list.GetItemDouble(i, "plus6")));
					// Pay total is pay + payplus + plus2..plus6; for example, 2,000,000 + 100,000
					// + 50,000, with the others at 0, gives 2,150,000.
					ld_pay_sum = dw_list.GetItemDouble(i, "pay") + dw_list.GetItemDouble(i, "payplus") + dw_list.GetItemDouble(i, "plus2") + dw_list.GetItemDouble(i, "plus3")
						+ dw_list.GetItemDouble(i, "plus4") + dw_list.GetItemDouble(i, "plus5") + dw_list.GetItemDouble(i, "plus6");
					dw_excel.SetItemString(li_rtn, "지급합계", Convert.ToString(ld_pay_sum));
					dw_excel.SetItemString(li_rtn, "국민연금", Convert.ToString(dw_list.GetItemDouble(i, "minus1")));
					dw_excel.SetItemString(li_rtn, "건강보험", Convert.ToString(dw_list.GetItemDouble(i, "minus2")));
					dw_excel.SetItemString(li_rtn, "고용보험", Convert.ToString(dw_list.GetItemDouble(i, "minus3")));
					dw_excel.SetItemString(li_rtn, "주민세", Convert.ToString(dw_list.GetItemDouble(i, "minus7")));
					dw_excel.SetItemString(li_rtn, "소득세", Convert.ToString(dw_list.GetItemDouble(i, "minus4")));
					dw_excel.SetItemString(li_rtn, "기타공제", Convert.ToString(dw_list.GetItemDouble(i, "minus5")));
					dw_excel.SetItemString(li_rtn, "요양보험", Convert.ToString(dw_list.GetItemDouble(i, "minus6")));
					ld_deduct_sum = 0;
					// j runs from 1 to 7 and adds minus1 through minus7; the c_minus columns are
					// not included.
					for(int j = 1; j < 8; j++ ) 
					{
						ld_deduct_sum = ld_deduct_sum + dw_list.GetItemDouble(i, "minus" + j.ToString());
					}
					dw_excel.SetItemString(li_rtn, "공제합계", Convert.ToString(ld_deduct_sum));
					// Take-home pay is the pay total minus deductions; for example, 2,150,000 -
					// 200,000 = 1,950,000.
					ld_real = ld_pay_sum - ld_deduct_sum;
					dw_excel.SetItemString(li_rtn, "실수령액", Convert.ToString(ld_real));
					dw_excel.SetItemString(li_rtn, "퇴직적립금", Convert.ToString(dw_list.GetItemDouble(i, "retiremoney")));
			
				}
				catch(Exception) {

				}
		
			}

			try {
				// The third argument false leaves out DataWindow column headings, so row 1
				// supplies the headings.
				dw_excel.SaveAs(filepath, Sybase.DataWindow.FileSaveAsType.Excel, false);
			}
			catch(Exception x) {
				string s; s = x.Message;
				MessageBox.Show("저장하려는 파일이 이미 열려있는 상태입니다.\r\n\r\n해당 파일을 닫고 다시 파일 저장을 하십시오.\r\n\r\n또는 저장시 파일 이름을 바꿔서 저장하십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			return;
		}

		private void groupBoxTitle_Enter(object sender, System.EventArgs e)
		{
			
		}

		private void FormPayListSum_Activated(object sender, System.EventArgs e)
		{
			// Titles and sums are reread each time the form is activated, except the activation
			// that follows a load error message, so the list matches the database whenever the
			// form comes to the front.
			loadPayTitle();
			if (ib_dw_error) {
				ib_dw_error = false;
			} else {
				readDw();
			}
		

		}

		// 급여관리대장 Title 읽기
		private void loadPayTitle() {
			// Reads payTitle1 through payTitle6 from zalveNixInformation and writes them into the
			// paytitle_1 through paytitle_6 texts of dw_list; if there are several rows, the last
			// row read wins.
			string ls_sql;
			// 연결
			if (oleDbConnection1.State == ConnectionState.Closed) {
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql = ls_sql + "\t\tpayTitle1, payTitle2, payTitle3,  payTitle4, payTitle5, payTitle6, jesudangChk ";
			ls_sql = ls_sql + " from ";
			ls_sql = ls_sql + "\t\tzalveNixInformation ";
		
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1); 
			System.Data.OleDb.OleDbDataReader dr = oleDbCommand1.ExecuteReader();

			while(dr.Read())
			{
				for (int i = 1; i < 7; i++) {
					// Reader column i-1 feeds paytitle_i, with all spaces removed; for example, "직
					// 책 급" becomes "직책급".
					dw_list.Modify("paytitle_" + i + ".text = '" + dr.GetString(i-1).Replace(" ", "") +"'");
				}
				
			}
			dr.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}

		private void radioButtonExpandType_CheckedChanged(object sender, System.EventArgs e)
		{
			// Assigning DataWindowObject loads a fresh definition, which replaces the rows and any
			// earlier Modify text changes; readDw then refills the rows and the title.
			if (this.radioButtonExpandType.Checked) {
				dw_list.DataWindowObject = "dw_printPayListsum_expand";
			}
			else {
				dw_list.DataWindowObject = "dw_printPayListsum";
			}
			readDw();
		}

		private void comboBoxMonthTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve) { return; }
			readDw();
	
		}

		private void comboBoxYearTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve) { return; }
			readDw();
		}

		/// <summary>
		/// Checking either radio button also raises radioButtonExpandType_CheckedChanged, and that
		/// handler does the layout switch.
		/// </summary>
		private void radioButtonBasicType_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		private void comboBoxEName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new employee filter reruns the query unless code is setting the value itself.
			if(ib_retrieve) { return; }
			readDw();

		}

	
	}
}
