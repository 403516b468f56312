/*
 * Shows one employee's pay records for a chosen range of months in a DataWindow list. The user can
 * print that list, export it to an Excel file, and confirm pay signatures. On activation, a hidden
 * employee-number combo and the visible name combo are filled as parallel lists. Picking a name,
 * or changing any of the four year/month combos, calls readDw, which queries the pay and employee
 * tables by employee number, note id and a paydate range and refills dw_list. The ib_retrieve flag
 * stays true while rows load, so the list's edit handlers ignore those inserts. batchData,
 * batchPrint, getPrintPages and reload are public entry points, and batchPrint and getPrintPages
 * hand a year-month key to FormPrint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;

using Sybase.DataWindow;

namespace zalveNix
{
	public class FormPayYearDetail : System.Windows.Forms.Form
	{
		/// <summary>
		/// Visible list that readDw fills; buttonPrint_Click shares its rows with dw_print, and
		/// saveExcel reads them.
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
		/// Off-screen DataWindow that saveExcel rebuilds row by row and then saves as an Excel
		/// file.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_excel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxMonthTo;
		private System.Windows.Forms.ComboBox comboBoxYearTo;
		/// <summary>
		/// The designer's placeholder items are replaced by loadEmployeeList, which puts a prompt
		/// at index 0 and names after it.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxEName;
		/// <summary>
		/// Hidden list kept index-aligned with comboBoxEName: item n holds the employee number for
		/// name n, and index 0 holds "0" for the prompt.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxENo;
		private System.ComponentModel.Container components=null;
		/// <summary>
		/// True only while readDw inserts rows, so dw_list_ItemFocusChanged and dw_list_ItemChanged
		/// return at once instead of treating loaded values as user edits.
		/// </summary>
		private bool					ib_retrieve=false;
		private bool					ib_save=false;
		private System.Windows.Forms.Label label3;
		private Sybase.DataWindow.DataWindowControl dw_print;
	
		public FormPayYearDetail()
		{
			InitializeComponent();

			string curpath = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// Points each DataWindow at the library beside the executable, replacing the absolute
			// paths set in InitializeComponent; dw_list and dw_print also switch to the expanded
			// view object.
			dw_list.LibraryList = curpath + @"\zalvenix.pbl";
			dw_list.DataWindowObject="dw_printpaylist_expand_view";
			dw_print.LibraryList = curpath + @"\zalvenix.pbl";
			dw_print.DataWindowObject = "dw_printpaylist_expand_view";
			dw_excel.LibraryList = curpath + @"\zalvenix.pbl";
			dw_excel.DataWindowObject="dw_paylist_excel";

			// The default range runs from January of the current year to the current month. For
			// example, the year 2024 gives index 19 ("2024 년"), and March gives index 2 ("3 월").
			// Each assignment raises SelectedIndexChanged, but readDw returns early because no
			// employee is selected yet.
			comboBoxMonth.SelectedIndex = 0;
			comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
			comboBoxMonthTo.SelectedIndex = System.DateTime.Now.Month - 1;
			comboBoxYearTo.SelectedIndex = System.DateTime.Now.Year - 2005;
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows 폼 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPayYearDetail));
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
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxMonthTo = new System.Windows.Forms.ComboBox();
			this.comboBoxYearTo = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxEName = new System.Windows.Forms.ComboBox();
			this.comboBoxENo = new System.Windows.Forms.ComboBox();
			this.dw_print = new Sybase.DataWindow.DataWindowControl();
			this.panel1.SuspendLayout();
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
			this.dw_list.Size = new System.Drawing.Size(1008, 526);
			this.dw_list.TabIndex = 4;
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonExcel.Location = new System.Drawing.Point(255, 65);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(43, 23);
			this.buttonExcel.TabIndex = 5;
			this.buttonExcel.Text = "엑셀";
			this.buttonExcel.Visible = false;
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(617, 7);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(58, 23);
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
			this.comboBoxMonth.Location = new System.Drawing.Point(133, 9);
			this.comboBoxMonth.MaxDropDownItems = 13;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(68, 20);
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
			this.comboBoxYear.Location = new System.Drawing.Point(62, 9);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(68, 20);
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
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.comboBoxENo);
			this.panel1.Controls.Add(this.comboBoxEName);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.comboBoxMonthTo);
			this.panel1.Controls.Add(this.comboBoxYearTo);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1008, 40);
			this.panel1.TabIndex = 9;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 12);
			this.label1.TabIndex = 8;
			this.label1.Text = "년/월 :";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1008, 526);
			this.panel2.TabIndex = 10;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(207, 14);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(14, 12);
			this.label2.TabIndex = 9;
			this.label2.Text = "~";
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
			this.comboBoxMonthTo.Location = new System.Drawing.Point(301, 9);
			this.comboBoxMonthTo.MaxDropDownItems = 13;
			this.comboBoxMonthTo.Name = "comboBoxMonthTo";
			this.comboBoxMonthTo.Size = new System.Drawing.Size(68, 20);
			this.comboBoxMonthTo.TabIndex = 11;
			this.comboBoxMonthTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonthTo_SelectedIndexChanged);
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
			this.comboBoxYearTo.Location = new System.Drawing.Point(230, 9);
			this.comboBoxYearTo.Name = "comboBoxYearTo";
			this.comboBoxYearTo.Size = new System.Drawing.Size(68, 20);
			this.comboBoxYearTo.TabIndex = 10;
			this.comboBoxYearTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxYearTo_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(399, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 12);
			this.label3.TabIndex = 12;
			this.label3.Text = "종사자 :";
			// 
			// comboBoxEName
			// 
			this.comboBoxEName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEName.Items.AddRange(new object[] {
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
			this.comboBoxEName.Location = new System.Drawing.Point(456, 9);
			this.comboBoxEName.Name = "comboBoxEName";
			this.comboBoxEName.Size = new System.Drawing.Size(150, 20);
			this.comboBoxEName.TabIndex = 13;
			this.comboBoxEName.SelectedIndexChanged += new System.EventHandler(this.comboBoxEName_SelectedIndexChanged);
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
			this.comboBoxENo.Location = new System.Drawing.Point(709, 10);
			this.comboBoxENo.MaxDropDownItems = 13;
			this.comboBoxENo.Name = "comboBoxENo";
			this.comboBoxENo.Size = new System.Drawing.Size(91, 20);
			this.comboBoxENo.TabIndex = 41;
			this.comboBoxENo.Visible = false;
			// 
			// dw_print
			// 
			this.dw_print.DataWindowObject = "dw_paylist";
			this.dw_print.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_print.Location = new System.Drawing.Point(406, 188);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_print.Size = new System.Drawing.Size(196, 191);
			this.dw_print.TabIndex = 11;
			this.dw_print.Visible = false;
			// 
			// FormPayYearDetail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 566);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dw_excel);
			this.Controls.Add(this.dw_print);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormPayYearDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "종사자별 월별 급여 대장 현황";
			this.Load += new System.EventHandler(this.FormPayYearDetail_Load);
			this.Activated += new System.EventHandler(this.FormPayYearDetail_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void readDw()
		{
			// Index 0 is the prompt and -1 is no selection, so only a real employee triggers a
			// query.
			if(comboBoxEName.SelectedIndex < 1)
				return;

			// Reads the employee number at the same index as the chosen name; items are the Int32
			// numbers added by loadEmployeeList.
			int	idx = Convert.ToInt32(comboBoxENo.Items[comboBoxEName.SelectedIndex].ToString());
			string			sqlstring="";
			OleDbDataReader sqlresult;
			string			yearmonth="";
			int				year;
			int				month;
			int				rowcount = 0;

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
			// Combo index maps to the year as index + 2005 and to the month as index + 1. The
			// lower bound gets day "00" so it sorts before any day of that month: 2024 and March
			// give "20240300". With no month selected, month is 0 and the bound is just the year.
			year		= comboBoxYear.SelectedIndex+2005;
			month	= comboBoxMonth.SelectedIndex+1;
			yearmonth	= year.ToString();
			if(month != 0)
			{
				if(month < 10)
					yearmonth	= yearmonth + "0" + month.ToString() + "00";
				else
					yearmonth	= yearmonth + month.ToString() + "00";
			}

			int		year2;
			int		month2;
			string	yearmonth2="";

			// The upper bound uses day "99" so every date in the end month falls inside. For
			// example, 2024 and December give "20241299", and BETWEEN compares these as strings
			// against paydate.
			year2		= comboBoxYearTo.SelectedIndex+2005;
			month2		= comboBoxMonthTo.SelectedIndex+1;
			yearmonth2	= year2.ToString();
			if(month2 != 0)
			{
				if(month2 < 10)
					yearmonth2	= yearmonth2 + "0" + month2.ToString() + "99";
				else
					yearmonth2	= yearmonth2 + month2.ToString() + "99";
			}

			sqlstring		= " select ";
			sqlstring		+= "		p.payno, p.paydate, p.eName, p.eClass, p.pay, p.payPlus, p.minus1, p.minus2, p.minus3, p.minus4, ";
			sqlstring		+= "		p.paySign, p.cashTableNoteNo, p.payIndex, p.retireMoney, p.plus2, p.plus3, p.plus4, p.minus5, p.minus6, p.plus5, p.minus7, e.ename, p.plus6, p.cashNoteJesudang, p.cashNoteJikchaek, p.cashNoteRetireMoney, p.c_minus1, p.c_minus2, p.c_minus3, p.c_minus4 ";
			sqlstring		+= "	from ";
			sqlstring		+= "		payTable" + FormZalveNixMain.is_postfix + " p, employTable" + FormZalveNixMain.is_postfix + " e ";
			sqlstring		+= "	where ";
			sqlstring		+= "		e.eno = " + idx.ToString() ;
			sqlstring		+= "		and p.ename = e.eno ";
			// The OLE DB placeholders are positional, so the three parameters below must be added
			// in the order noteid, date from, date to; their names are not used for matching.
			sqlstring		+= "		and p.noteid = ?";
			sqlstring		+= "		and p.paydate between ? and ?";
			sqlstring		+= "	order by p.paydate asc";

			oleDbCommand1		= new OleDbCommand(sqlstring, oleDbConnection1);
			// The note id comes from FormZalveNixMain.is_password; a null becomes an empty string,
			// so the parameter value is never null.
			oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password == null ? "" : FormZalveNixMain.is_password);
			oleDbCommand1.Parameters.AddWithValue("datefrom", yearmonth);
			oleDbCommand1.Parameters.AddWithValue("dateto", yearmonth2);

			sqlresult			= oleDbCommand1.ExecuteReader();

			ib_retrieve = true;

			// Clears old rows first so a new range or employee never mixes with previous results.
			dw_list.Reset();
			while(sqlresult.Read())
			{
				// InsertRow(0) appends a row and returns its number. The GetXxx ordinals follow
				// the select list: 1 is paydate, 3 is eClass, 10 is paySign, 12 is payIndex, and
				// so on. The yearMonth column takes paydate's first six characters, so "20240315"
				// gives "202403".
				rowcount = dw_list.InsertRow(0);
				dw_list.SetItemString(rowcount, "yearMonth", sqlresult.GetString(1).Substring(0, 6));
				dw_list.SetItemString(rowcount, "paydate", sqlresult.GetString(1));
				dw_list.SetItemDouble(rowcount, "eClass", sqlresult.GetInt32(3));
				dw_list.SetItemString(rowcount, "paySign", sqlresult.GetString(10));
				dw_list.SetItemDouble(rowcount, "payIndex", sqlresult.GetInt32(12));
				dw_list.SetItemDouble(rowcount, "pay", sqlresult.GetInt32(4));
				dw_list.SetItemDouble(rowcount, "payPlus", sqlresult.GetInt32(5));
				dw_list.SetItemDouble(rowcount, "plus2", sqlresult.GetInt32(14));
				dw_list.SetItemDouble(rowcount, "plus3", sqlresult.GetInt32(15));
				dw_list.SetItemDouble(rowcount, "plus4", sqlresult.GetInt32(16));
				dw_list.SetItemDouble(rowcount, "plus5", sqlresult.GetInt32(19));
				dw_list.SetItemDouble(rowcount, "minus1", sqlresult.GetInt32(6));
				dw_list.SetItemDouble(rowcount, "minus2", sqlresult.GetInt32(7));
				dw_list.SetItemDouble(rowcount, "minus3", sqlresult.GetInt32(8));
				dw_list.SetItemDouble(rowcount, "minus4", sqlresult.GetInt32(9));
				dw_list.SetItemDouble(rowcount, "minus5", sqlresult.GetInt32(17));
				dw_list.SetItemDouble(rowcount, "minus6", sqlresult.GetInt32(18));
				dw_list.SetItemDouble(rowcount, "minus7", sqlresult.GetInt32(20));
				dw_list.SetItemDouble(rowcount, "retiremoney", sqlresult.GetInt32(13));
				dw_list.SetItemDouble(rowcount, "plus6", sqlresult.GetInt32(22));
				dw_list.SetItemDouble(rowcount, "c_minus1", sqlresult.GetInt32(26));
				dw_list.SetItemDouble(rowcount, "c_minus2", sqlresult.GetInt32(27));
				dw_list.SetItemDouble(rowcount, "c_minus3", sqlresult.GetInt32(28));
				dw_list.SetItemDouble(rowcount, "c_minus4", sqlresult.GetInt32(29));
			}
			sqlresult.Close();
			oleDbCommand1.Dispose();
			// Clears the flag only after every row is in; an exception while reading would leave
			// it set.
			ib_retrieve = false;

			oleDbConnection1.Close();

			// Marks the loaded rows as unmodified, so the DataWindow does not count them as
			// pending changes.
			dw_list.ResetUpdateStatus();
		}

		private void FormPayYearDetail_Load(object sender, System.EventArgs e)
		{
			readDw();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readDw();
		}

		public void reload()
		{
			readDw();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readDw();
		}

		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			// Runs only for user focus changes. When the cursor enters an unconfirmed paysign
			// cell, it asks whether the printed ledger was stamped; on Yes it sets that pay row to
			// '확인' in the table, matched by payIndex and note id, and then in the grid.
			if(ib_retrieve) return;

			if(e.ColumnName == "paysign" && dw_list.GetItemString(dw_list.CurrentRow, "paysign") == "미확인")
			{
				DialogResult	result;

				result = MessageBox.Show("["+dw_list.GetItemString(dw_list.CurrentRow, "eName")+"] 종사자가 봉급 대장의 프린터 인쇄물에 날인을 하였습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if(result == DialogResult.Yes)
				{
					string			sqlstring;

					sqlstring		= " update ";
					sqlstring		+= "		payTable" + FormZalveNixMain.is_postfix + " ";
					sqlstring		+= "	set ";
					sqlstring		+= "		paySign = '확인' ";
					sqlstring		+= " where ";
					sqlstring		+= "		payIndex = " + dw_list.GetItemDouble(dw_list.CurrentRow, "payIndex").ToString();
					sqlstring		+= "		and noteid = ?" ;

					if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
					{
						oleDbConnection1.Open();
					}

					oleDbCommand1	= new OleDbCommand(sqlstring, oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password == null ? "" : FormZalveNixMain.is_password);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();

					// Updates the grid cell after the database write, so the next focus on this
					// cell no longer matches "미확인" and does not ask again.
					dw_list.SetItemString(dw_list.CurrentRow, "paysign", "확인");
				}
			}
		}

		public bool getSaveCheck()
		{
			return ib_save;
		}

		/// <summary>
		/// On a change to the ename column, the new employee number (e.Data) is used to look up
		/// that employee's eClass. If the lookup throws, eclass stays 0 and 0 is written.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if(ib_retrieve) return;

			string			sqlstring;
			int				eclass = 0;

			if(e.ColumnName == "ename")
			{
				sqlstring		= " select ";
				sqlstring		+= "		eClass ";
				sqlstring		+= "	from ";
				sqlstring		+= "		employTable" + FormZalveNixMain.is_postfix + " ";
				sqlstring		+= " where ";
				sqlstring		+= "		eno = ?";
				sqlstring		+= "		and noteid = ?" ;

				if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
				{
					oleDbConnection1.Open();
				}

				oleDbCommand1	= new OleDbCommand(sqlstring, oleDbConnection1);
				oleDbCommand1.Parameters.Add("eno", System.Data.OleDb.OleDbType.Integer).Value = e.Data;
				oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password == null ? "" : FormZalveNixMain.is_password);

				try
				{
					eclass		= Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(Exception ex)
				{
					string msg = ex.Message;
				}
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();

				dw_list.SetItemDouble(e.RowNumber, "eclass", eclass);
			}

			// Rows whose row_status is "I" keep that value; any other edited row is flagged "U".
			if(dw_list.GetItemString(dw_list.CurrentRow, "row_status") != "I")
			{
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
			}
		}

		private void setTitle()
		{
			// With no real employee chosen, both the list and the print copy get an empty title,
			// so no name is left over from an earlier selection.
			if(comboBoxEName.SelectedIndex < 1)
			{
				dw_list.Modify("t_title.text = ''");
				dw_print.Modify("t_title.text = ''");
				return;
			}

			// The title text sits inside single quotes in the Modify expression, and the same text
			// goes to dw_list and dw_print so the printout matches the screen.
			dw_list.Modify("t_title.text = '"+comboBoxEName.SelectedItem.ToString()+" 봉급 지급 현황'");
			dw_print.Modify("t_title.text = '"+comboBoxEName.SelectedItem.ToString()+" 봉급 지급 현황'");
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// ShareData makes dw_print show dw_list's rows without copying them. The 80 zoom
			// applies only to the print copy.
			dw_list.ShareData(dw_print);
			dw_print.Modify("datawindow.zoom = '80'");

			try
			{
				// Any exception from the print dialog shows one message about printer power or
				// cabling.
				dw_print.PrintDialog();
			}
			catch(Exception)
			{
				System.Windows.Forms.MessageBox.Show("프린터 전원 또는 케이블 연결 상태에 문제가 있습니다.\r\n\r\n확인 후 다시 프린트를 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public void batchData(int ai_year, int ai_month)
		{
			// Setting the indexes raises SelectedIndexChanged, so each assignment reloads the list
			// through readDw. ai_month is stored as index ai_month - 1.
			comboBoxYear.SelectedIndex = ai_year - 2005;
			comboBoxMonth.SelectedIndex = ai_month - 1;
		}

		public void batchPrint()
		{
			int		year;
			int		month;
			string	yearmonth;

			year = comboBoxYear.SelectedIndex + 2005;
			// The combo's index 0 is "1 월", so month is index + 1. Index 2 gives "202403".
			month = comboBoxMonth.SelectedIndex + 1;

			yearmonth = year.ToString();

			// Unlike readDw, the key has no day suffix, so March 2024 gives "202403". Only the
			// From year and month are used; the To range and the employee do not enter this key.
			if(month > 0)
			{
				if(month < 10)
					yearmonth = yearmonth + "0" + month.ToString();
				else
					yearmonth = yearmonth + month.ToString();
			}

			// FormPrint is created, used for one batch print, and disposed straight away, so
			// nothing from it outlives this call.
			FormPrint			formPrint = new FormPrint("봉급대장", "dw_printPayList", yearmonth, "봉급대장 출력");

			formPrint.batchPrint();

			formPrint.Dispose();

		}

		public int getPrintPages()
		{
			int		year;
			int		month;
			string	yearmonth;

			year = comboBoxYear.SelectedIndex + 2005;
			// Builds the same yyyyMM key as batchPrint, so the page count refers to the same print
			// job.
			month = comboBoxMonth.SelectedIndex + 1;

			yearmonth = year.ToString();

			if(month > 0)
			{
				if(month < 10)
					yearmonth = yearmonth + "0" + month.ToString();
				else
					yearmonth = yearmonth + month.ToString();
			}
			

			FormPrint			formPrint = new FormPrint("봉급대장", "dw_printPayList", yearmonth, "봉급대장 출력");

			int		i_printPage = formPrint.getPrintPages();

			formPrint.Dispose();

			return i_printPage;
		}

		private void buttonRetireCalcul_Click(object sender, System.EventArgs e)
		{
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			dw_list.Modify("datawindow.zoom = '80'");
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("현금 출납부에서 [급여 작성] 버튼을 클릭해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			saveExcel();
		}
		private void saveExcel()
		{
			string			as_path_file="";
			string			as_path="";
			int				ai_row=0;

			// A leftover tmpData.tmp in the start-up folder is deleted first; if it is locked, the
			// export stops with a warning before the save dialog opens.
			as_path = Application.StartupPath + "\\tmpData.tmp";
			if(System.IO.File.Exists(as_path))
			{
				try
				{
					System.IO.File.Delete(as_path);
				}
				catch(Exception ex)
				{
					string s = ex.Message;
					MessageBox.Show("파일이 열려있어서 파일을 저장하는데 문제가 있습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
			as_path_file = saveFileDialog1.FileName;
			if(as_path_file.Trim() == "")
			{
				return;
			}

			try
			{
				// Deletes any existing target so SaveAs writes a fresh file; a locked file throws
				// here and the user is told to close it.
				System.IO.File.Delete(as_path_file);
			}
			catch(Exception)
			{
				MessageBox.Show("파일이 열려있어서 파일을 저장하는데 문제가 있습니다.\r\n\r\n열려있는 파일을 우선 닫은 후 다시 엑셀 저장을 해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Row 1 holds the column titles as data, and row 2 is left empty, so employee rows
			// start at row 3.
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

			double			total_pay=0;
			double			total_minus=0;
			double			pay=0;

			// dw_list rows are numbered from 1, so the loop runs 1 through RowCount.
			for(int i=1; i<dw_list.RowCount+1; i++)
			{
				ai_row = dw_excel.InsertRow(0);

				try
				{
					dw_excel.SetItemString(ai_row, "성명", dw_list.GetItemString(i, "enamedata").ToString());		
					dw_excel.SetItemString(ai_row, "호봉", dw_list.GetItemDouble(i, "eclass").ToString());	
					dw_excel.SetItemString(ai_row, "일자", dw_list.GetItemString(i, "paydate").ToString());
					dw_excel.SetItemString(ai_row, "기본급", dw_list.GetItemDouble(i, "pay").ToString());	
					dw_excel.SetItemString(ai_row, "제수당", dw_list.GetItemDouble(i, "payplus").ToString());	
					dw_excel.SetItemString(ai_row, "특수근무", dw_list.GetItemDouble(i, "plus2").ToString());	
					dw_excel.SetItemString(ai_row, "처우개선비", dw_list.GetItemDouble(i, "plus3").ToString());	
					dw_excel.SetItemString(ai_row, "추가수당", dw_list.GetItemDouble(i, "plus4").ToString());	
					dw_excel.SetItemString(ai_row, "기타수당", dw_list.GetItemDouble(i, "plus5").ToString());	
					dw_excel.SetItemString(ai_row, "직책급", dw_list.GetItemDouble(i, "plus6").ToString());
					// Gross pay sums pay, payplus and plus2 through plus6. For example, 2,000,000
					// + 100,000 with the other items at 0 gives 2,100,000.
					pay = dw_list.GetItemDouble(i, "pay") + dw_list.GetItemDouble(i, "payplus") + 
						dw_list.GetItemDouble(i, "plus2") + dw_list.GetItemDouble(i, "plus3") +
						dw_list.GetItemDouble(i, "plus4") + dw_list.GetItemDouble(i, "plus5") +
						dw_list.GetItemDouble(i, "plus6");
					dw_excel.SetItemString(ai_row, "지급합계", pay.ToString());	
					dw_excel.SetItemString(ai_row, "국민연금", dw_list.GetItemDouble(i, "minus1").ToString());	
					dw_excel.SetItemString(ai_row, "건강보험", dw_list.GetItemDouble(i, "minus2").ToString());	
					dw_excel.SetItemString(ai_row, "고용보험", dw_list.GetItemDouble(i, "minus3").ToString());	
					dw_excel.SetItemString(ai_row, "주민세", dw_list.GetItemDouble(i, "minus7").ToString());	
					dw_excel.SetItemString(ai_row, "소득세", dw_list.GetItemDouble(i, "minus4").ToString());	
					dw_excel.SetItemString(ai_row, "기타공제", dw_list.GetItemDouble(i, "minus5").ToString());	
					dw_excel.SetItemString(ai_row, "요양보험", dw_list.GetItemDouble(i, "minus6").ToString());	
					total_minus = 0;
					// Total deductions add minus1 through minus7 (j runs 1 to 7). Net pay is gross
					// minus this total: 2,100,000 - 150,000 = 1,950,000.
					for(int j=1; j<8;j++)
					{
						total_minus += dw_list.GetItemDouble(i, "minus"+j.ToString());
					}
					dw_excel.SetItemString(ai_row, "공제합계", total_minus.ToString());
					total_pay = pay - total_minus;
					dw_excel.SetItemString(ai_row, "실수령액", total_pay.ToString());	
					dw_excel.SetItemString(ai_row, "퇴직적립금", dw_list.GetItemDouble(i, "retiremoney").ToString());	
				}
				catch(Exception)
				{
				}
			}
			try
			{
				// SaveAs failing, usually because the chosen file is open, ends the export with a
				// message to close it or save under another name.
				dw_excel.SaveAs(as_path_file, Sybase.DataWindow.FileSaveAsType.Excel, false);
			}
			catch(Exception e)
			{
				string			as_temp;

				as_temp = e.Message;

				MessageBox.Show("저장하려는 파일이 이미 열려있는 상태입니다.\r\n\r\n해당 파일을 닫고 다시 파일 저장을 하십시오.\r\n\r\n또는 저장시 파일 이름을 바꿔서 저장하십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
		}

		private void groupBoxTitle_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The column titles are reloaded on every activation. The employee list is reloaded only
		/// while no employee is chosen, because loadEmployeeList resets the selection to the
		/// placeholder and so empties the pay list.
		/// </summary>
		private void FormPayYearDetail_Activated(object sender, System.EventArgs e)
		{
			if(comboBoxEName.SelectedIndex < 1)
				loadEmployeeList();
			loadPayTitle();
		}
		private void loadPayTitle()
		{
			OleDbDataReader sqlresult;
			string			sqlstring="";

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			sqlstring		= " select ";
			// Only the first six selected columns are read: ordinal i-1 goes to the label
			// paytitle_i. If the query returns several rows, the last row's titles remain.
			sqlstring		+= "		payTitle1, payTitle2, payTitle3,  payTitle4, payTitle5, payTitle6, jesudangChk ";
			sqlstring		+= " from ";
			sqlstring		+= "		zalveNixInformation ";

			oleDbCommand1		= new OleDbCommand(sqlstring, oleDbConnection1);
			sqlresult			= oleDbCommand1.ExecuteReader();
			while(sqlresult.Read())
			{
				for(int i=1;i<7; i++)
				{
					dw_list.Modify("paytitle_" + i.ToString() + ".text = '" + sqlresult.GetString(i-1) + "'");
				}
			}
			sqlresult.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}

		private void loadEmployeeList()
		{
			string			sqlstring;
			// Records whether this method opened the connection; the close step at the end checks
			// this flag.
			bool			didOpen = false;

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				didOpen = true;
				oleDbConnection1.Open();
			}
			try
			{
				sqlstring		= " select ";
				sqlstring		+= "		eNo, eName ";
				sqlstring		+= "	from ";
				sqlstring		+= "		employTable" + FormZalveNixMain.is_postfix + " ";
				sqlstring		+= " where noteid = ?";

				oleDbCommand1		= new OleDbCommand(sqlstring, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password == null ? "" : FormZalveNixMain.is_password);
				OleDbDataReader sqlResult		= oleDbCommand1.ExecuteReader();

				// Both combos are cleared and refilled together, so each name and its employee
				// number share one index.
				comboBoxEName.Items.Clear();
				comboBoxENo.Items.Clear();

				comboBoxEName.Items.Add("선택해주세요");
				comboBoxENo.Items.Add("0");

				while(sqlResult.Read())
				{
					comboBoxEName.Items.Add(sqlResult.GetString(1));
					comboBoxENo.Items.Add(sqlResult.GetInt32(0));
				}
				sqlResult.Close();
				oleDbCommand1.Dispose();
			}
			catch(Exception e)
			{
				string s = e.Message;
			}
			if(didOpen == false)
				oleDbConnection1.Close();

			dw_list.AcceptText();
			dw_list.Refresh();
			// After Clear the selection is -1, so setting 0 raises SelectedIndexChanged. That
			// resets the list and blanks the title, and readDw then returns early on the prompt.
			comboBoxEName.SelectedIndex = 0;

		}

		private void comboBoxYearTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readDw();
		}

		private void comboBoxMonthTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readDw();
		}

		private void comboBoxEName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clears the grid and sets the title before the query, so choosing the prompt leaves
			// an empty list with no title.
			dw_list.Reset();
			setTitle();
			readDw();
		}

	}
}
