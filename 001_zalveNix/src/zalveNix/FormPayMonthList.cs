/*
 * Shows, for one chosen year, each staff member's monthly pay or deduction figure in a DataWindow
 * grid, with one row per name and one column per month. The year combo, the staff combo and five
 * basis radio buttons all feed loadList. loadList builds one grouped query over the pay and staff
 * tables, fills the grid, then reads the facility name for the header. On load, readChildDDDW
 * fills the staff combo and its hidden number list first. The year is then set while ib_chk
 * suppresses reloads, and a single loadList follows; later selection changes and every activation
 * of the form reload the grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace zalveNix
{
	/// <summary>
	/// FormPayMonthList에 대한 요약 설명입니다.
	/// </summary>
	public class FormPayMonthList : System.Windows.Forms.Form
	{
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Button buttonPrint;
		private	System.Data.OleDb.OleDbConnection		oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// While true, the year, staff and activation handlers skip loadList. It starts true so
		/// selections made during load do not query early, and Load clears it only after the year
		/// is set.
		/// </summary>
		private bool  ib_chk = true;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton radioButtonPayBase2;
		private System.Windows.Forms.RadioButton radioButtonPayBase1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButtonPayTotal;
		private System.Windows.Forms.RadioButton radioButtonMinusTotal;
		private System.Windows.Forms.RadioButton radioButtonMinusTotal2;
		private System.Windows.Forms.ComboBox comboBoxEName;
		/// <summary>
		/// Hidden list kept index-aligned with comboBoxEName: index 0 holds "0" for the all-staff
		/// entry, and each later index holds that employee's eNo.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxENo;
		private System.Windows.Forms.Label label3;

		public FormPayMonthList()
		{
			//
			// 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			
			String ls_exe;
			ls_exe = System.Windows.Forms.Application.StartupPath;
			// The connection string comes from the main form; loadList and readChildDDDW open this
			// one connection when it is closed.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// This path replaces the designer's LibraryList, so zalvenix.pbl must sit in the
			// startup folder.
			dw_list.LibraryList				= ls_exe + @"\zalvenix.pbl";
			dw_list.DataWindowObject			= "dw_pay_month_list";		

		}

		/// <summary>
		/// 사용하고 있는 모든 리소스를 정리합니다.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPayMonthList));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.panel1 = new System.Windows.Forms.Panel();
			this.comboBoxEName = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxENo = new System.Windows.Forms.ComboBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.radioButtonMinusTotal2 = new System.Windows.Forms.RadioButton();
			this.radioButtonMinusTotal = new System.Windows.Forms.RadioButton();
			this.radioButtonPayTotal = new System.Windows.Forms.RadioButton();
			this.radioButtonPayBase2 = new System.Windows.Forms.RadioButton();
			this.radioButtonPayBase1 = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_pay_month_list";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\새싹마을장부\\code\\saessakMaeulMain\\bin\\Debug\\saessakMaeulMain.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(1034, 671);
			this.dw_list.TabIndex = 6;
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
															  "2099 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(55, 11);
			this.comboBoxYear.MaxDropDownItems = 12;
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(70, 20);
			this.comboBoxYear.TabIndex = 28;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.BackColor = System.Drawing.SystemColors.Control;
			this.buttonPrint.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.ForeColor = System.Drawing.Color.Black;
			this.buttonPrint.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrint.Image")));
			this.buttonPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonPrint.Location = new System.Drawing.Point(917, 10);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(72, 21);
			this.buttonPrint.TabIndex = 27;
			this.buttonPrint.Text = "     프린트";
			this.buttonPrint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.DarkGray;
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.comboBoxEName);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.comboBoxENo);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1034, 40);
			this.panel1.TabIndex = 34;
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
			this.comboBoxEName.Location = new System.Drawing.Point(198, 12);
			this.comboBoxEName.MaxDropDownItems = 13;
			this.comboBoxEName.Name = "comboBoxEName";
			this.comboBoxEName.Size = new System.Drawing.Size(91, 20);
			this.comboBoxEName.TabIndex = 39;
			this.comboBoxEName.SelectedIndexChanged += new System.EventHandler(this.comboBoxEName_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(144, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 23);
			this.label3.TabIndex = 41;
			this.label3.Text = "종사자 : ";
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
			this.comboBoxENo.Location = new System.Drawing.Point(240, 23);
			this.comboBoxENo.MaxDropDownItems = 13;
			this.comboBoxENo.Name = "comboBoxENo";
			this.comboBoxENo.Size = new System.Drawing.Size(91, 20);
			this.comboBoxENo.TabIndex = 40;
			this.comboBoxENo.Visible = false;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Transparent;
			this.panel3.Controls.Add(this.radioButtonMinusTotal2);
			this.panel3.Controls.Add(this.radioButtonMinusTotal);
			this.panel3.Controls.Add(this.radioButtonPayTotal);
			this.panel3.Controls.Add(this.radioButtonPayBase2);
			this.panel3.Controls.Add(this.radioButtonPayBase1);
			this.panel3.Controls.Add(this.label2);
			this.panel3.Location = new System.Drawing.Point(308, 9);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(510, 34);
			this.panel3.TabIndex = 33;
			// 
			// radioButtonMinusTotal2
			// 
			this.radioButtonMinusTotal2.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonMinusTotal2.Location = new System.Drawing.Point(390, 3);
			this.radioButtonMinusTotal2.Name = "radioButtonMinusTotal2";
			this.radioButtonMinusTotal2.Size = new System.Drawing.Size(115, 19);
			this.radioButtonMinusTotal2.TabIndex = 39;
			this.radioButtonMinusTotal2.Text = "원부담 공제합계";
			this.radioButtonMinusTotal2.CheckedChanged += new System.EventHandler(this.radioButtonMinusTotal2_CheckedChanged);
			// 
			// radioButtonMinusTotal
			// 
			this.radioButtonMinusTotal.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonMinusTotal.Location = new System.Drawing.Point(273, 3);
			this.radioButtonMinusTotal.Name = "radioButtonMinusTotal";
			this.radioButtonMinusTotal.Size = new System.Drawing.Size(115, 19);
			this.radioButtonMinusTotal.TabIndex = 38;
			this.radioButtonMinusTotal.Text = "종사자 공제합계";
			this.radioButtonMinusTotal.CheckedChanged += new System.EventHandler(this.radioButtonMinusTotal_CheckedChanged);
			// 
			// radioButtonPayTotal
			// 
			this.radioButtonPayTotal.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonPayTotal.Location = new System.Drawing.Point(195, 3);
			this.radioButtonPayTotal.Name = "radioButtonPayTotal";
			this.radioButtonPayTotal.Size = new System.Drawing.Size(73, 19);
			this.radioButtonPayTotal.TabIndex = 37;
			this.radioButtonPayTotal.Text = "지급합계";
			this.radioButtonPayTotal.CheckedChanged += new System.EventHandler(this.radioButtonPayTotal_CheckedChanged);
			// 
			// radioButtonPayBase2
			// 
			this.radioButtonPayBase2.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonPayBase2.Location = new System.Drawing.Point(116, 3);
			this.radioButtonPayBase2.Name = "radioButtonPayBase2";
			this.radioButtonPayBase2.Size = new System.Drawing.Size(73, 19);
			this.radioButtonPayBase2.TabIndex = 36;
			this.radioButtonPayBase2.Text = "실지급액";
			this.radioButtonPayBase2.CheckedChanged += new System.EventHandler(this.radioButtonPayBase2_CheckedChanged);
			// 
			// radioButtonPayBase1
			// 
			this.radioButtonPayBase1.BackColor = System.Drawing.Color.Transparent;
			this.radioButtonPayBase1.Checked = true;
			this.radioButtonPayBase1.Location = new System.Drawing.Point(50, 3);
			this.radioButtonPayBase1.Name = "radioButtonPayBase1";
			this.radioButtonPayBase1.Size = new System.Drawing.Size(63, 19);
			this.radioButtonPayBase1.TabIndex = 34;
			this.radioButtonPayBase1.TabStop = true;
			this.radioButtonPayBase1.Text = "기본급";
			this.radioButtonPayBase1.CheckedChanged += new System.EventHandler(this.radioButtonPayBase1_CheckedChanged);
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(7, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 35;
			this.label2.Text = "기준 : ";
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.Transparent;
			this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.ForeColor = System.Drawing.Color.Black;
			this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
			this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button1.Location = new System.Drawing.Point(481, 94);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 21);
			this.button1.TabIndex = 0;
			this.button1.Text = "     프린트";
			this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(13, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 37;
			this.label1.Text = "년도 : ";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1034, 671);
			this.panel2.TabIndex = 35;
			// 
			// FormPayMonthList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1034, 711);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "FormPayMonthList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "월별 지급/공제 급여 현황";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormPayMonthList_Load);
			this.Activated += new System.EventHandler(this.FormPayMonthList_Activated);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// AcceptText commits any pending cell edit before printing; any exception from the print
		/// dialog is shown as a printer-connection warning instead of propagating.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			dw_list.AcceptText();
			try
			{
				dw_list.PrintDialog();
			}
			catch(Exception e1)
			{
				String ls_err;						
				ls_err = e1.Message;
				System.Windows.Forms.MessageBox.Show("프린터 연결에 문제가 있습니다.", "새싹마을 장부", 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}	
		}
		private void loadList()
		{
			string	ls_sql = "";
			int	li_row = 0;
			int	li_year;
			int	mon = 0;
			string begin, end;
			string sDate;
			
			// Index 0 is 2005, so index 3 gives 2008 and the range "200801" to "20081299". payDate
			// is a YYYYMMDD string, so the end must sort after every December day.
			li_year = 2005 + comboBoxYear.SelectedIndex;
			begin = li_year.ToString();
			end = begin;
			begin += "01";
			end += "1299";

			DateTime thisDate = DateTime.Now;
			sDate = li_year.ToString() + "0100";

			// loadList opens the connection if it is closed, and closes it at its end whatever the
			// queries did.
			if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();
			
			ls_sql = @" select ";
			// At most one radio button in the panel is checked, so one sum expression is chosen:
			// base pay, net (additions minus the seven minus columns), additions only, the seven
			// minus columns, or the four c_minus columns.
			if(radioButtonPayBase1.Checked)
			{
				ls_sql += 
@"		e.eName, sum(p.pay), p.payDate ";
			}
			else if(radioButtonPayBase2.Checked)
			{
				ls_sql += 
@"		e.eName, sum(p.pay + p.payPlus + p.plus2 + p.plus3 + p.plus4 + p.plus5 + p.plus6 - p.minus1 - p.minus2 - p.minus3 - p.minus4 - p.minus5 - p.minus6 - p.minus7) , p.payDate ";
			}
			else if(radioButtonPayTotal.Checked)
			{
				ls_sql += 
@"		e.eName, sum(p.pay + p.payPlus + p.plus2 + p.plus3 + p.plus4 + p.plus5 + p.plus6) , p.payDate ";
			}
			else if(radioButtonMinusTotal.Checked)
			{
				ls_sql += 
@"		e.eName, sum(p.minus1 + p.minus2 + p.minus3 + p.minus4 + p.minus5 + p.minus6 + p.minus7) , p.payDate ";
			}
			else if(radioButtonMinusTotal2.Checked)
			{
				ls_sql += 
@"		e.eName, sum(p.c_minus1 + p.c_minus2 + p.c_minus3 + p.c_minus4) , p.payDate ";
			}
			ls_sql += 
@"	, e.eorder, e.emgb ";
			ls_sql += 
@"	from ";
			ls_sql += 
@"		payTable" + FormZalveNixMain.is_postfix + " p, employTable" + FormZalveNixMain.is_postfix + " e ";
			ls_sql += 
@"	where ";
			ls_sql += 
@"		p.ename = e.eNo ";
			// Index 0 is the all-staff entry, so no filter is added; otherwise the eNo at the same
			// index in the hidden combo limits the query to one employee.
			if(comboBoxEName.SelectedIndex > 0)
			{
				int	seq_no;
				seq_no = Convert.ToInt32(comboBoxENo.Items[comboBoxEName.SelectedIndex].ToString());
				ls_sql += 
@"		and e.eno = " + seq_no.ToString();
			}
			// OleDb binds parameters by position, so the name given when the value is added is
			// ignored and the value fills this ? placeholder.
			ls_sql += 
@"		and p.noteid = ?";

			// sDate is the selected year plus "0100", so 2024 gives "20240100". Staff with a blank
			// out-date, or any out-date in or after the selected year, are included.
			ls_sql += 
				@"		and (e.emoutdate = '' or 	e.emoutdate = ' ' or e.emoutdate > '" + sDate + @"') ";

			ls_sql += 
@"		and p.payDate between '" + begin + @"' and '" + end + @"'";
			ls_sql += 
@"	group by ";
			// Grouping by payDate gives one sum per pay date, not per month; the read loop maps
			// each date onto its month column.
			ls_sql += 
@"		e.eName, p.payDate, e.eorder, e.emgb ";
			ls_sql +=
@"	order by ";
			ls_sql +=
@"		e.eorder asc, e.emgb asc, e.eName asc ";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			// A null is_password is sent as an empty string.
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
				
			try
			{
				OleDbDataReader oleDbread = oleDbCommand1.ExecuteReader();
				// Redraw stays off while the grid is rebuilt; it is turned back on at the end of
				// the method even when this block fails.
				dw_list.SetRedrawOff();
				dw_list.Reset();
				
				string detail;
				
				detail = li_year.ToString() + " 년 월별 ";
					
				if(radioButtonPayBase1.Checked)
				{
					dw_list.Modify("t_base.text = '기준 : 기본급'");
					detail += "기본급";
				}
				else if(radioButtonPayBase2.Checked)
				{
					dw_list.Modify("t_base.text = '기준 : 실지급액'");
					detail += "실지급액";
				}
				else if(radioButtonPayTotal.Checked)
				{
					dw_list.Modify("t_base.text = '기준 : 지급합계'");
					detail += "지급합계";
				}
				else if(radioButtonMinusTotal.Checked)
				{
					dw_list.Modify("t_base.text = '기준 : 종사자 공제합계'");
					detail += "종사자 공제합계";
				}
				else if(radioButtonMinusTotal2.Checked)
				{
					dw_list.Modify("t_base.text = '기준 : 원 부담 공제합계'");
					detail += "원 부담 공제합계";
				}
				detail += " 명세서";
				try
				{
					dw_list.Modify("t_title.text = '" + detail + "'");
				}
				catch (Exception)
				{
				}
				
				
				while(oleDbread.Read())
				{
					// payDate is YYYYMMDD, so characters 4–5 are the month: "20240315" gives 3,
					// and the value goes to column pay3.
					mon = Convert.ToInt32(oleDbread.GetString(2).Substring(4, 2));
					// Rows are matched by eName text, so each name gets one grid row; when FindRow
					// finds none it returns below 1 and a new row is inserted with the name set.
					li_row = dw_list.FindRow("ename = '" + oleDbread.GetString(0) + "'" , 1, dw_list.RowCount + 1);
					if(li_row < 1)
					{
						li_row = dw_list.InsertRow(0);
						dw_list.SetItemString(li_row, "ename", oleDbread.GetString(0));
					}
					// Each write replaces the cell, so if a name has several pay dates in one
					// month, the last row read decides that month's value.
					dw_list.SetItemDouble(li_row, "pay" + mon.ToString(), oleDbread.GetInt32(1));
					
				}
				oleDbread.Close();
			}
			catch(Exception error)
			{
				// Query or read failures are shown to the user, and the grid keeps whatever rows
				// were filled before the failure.
				MessageBox.Show(error.Message);
			}
			
			
			oleDbCommand1.Dispose();

			ls_sql = @" select ";
			ls_sql +=
				@"		nuseryName ";
			ls_sql +=
				@"	from ";
			ls_sql +=
				@"		zalveNixInformation ";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			
			try
			{
				// If the scalar query fails or returns no row, the exception is swallowed and
				// t_name keeps its previous text.
				dw_list.Modify("t_name.text = '보육시설 : " + oleDbCommand1.ExecuteScalar().ToString() + "'");
			}
			catch (Exception)
			{
			}

			oleDbCommand1.Dispose();

			oleDbConnection1.Close();
			
			dw_list.SetRedrawOn();
			dw_list.Refresh();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!ib_chk) loadList();			
		}
	
		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!ib_chk) loadList();					
		}

	
		/// <summary>
		/// Rebuilds the staff combo as "전체" followed by every employee under the current noteid,
		/// and fills comboBoxENo in step so both lists share indexes. Read errors are swallowed,
		/// leaving whatever entries were already added. Setting SelectedIndex to 0 fires
		/// comboBoxEName_SelectedIndexChanged, which loads only when ib_chk is false.
		/// </summary>
		private void readChildDDDW()
		{
			string	ls_sql;
			bool	lb_close_chk = false;

			if(oleDbConnection1.State == ConnectionState.Closed) lb_close_chk = true;

			if(lb_close_chk) oleDbConnection1.Open();

			try
			{
				ls_sql = 
					" select " + 
					"		eNo, eName " +
					"	from " +
					"		employTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += 
					@" where noteid = ?";
			
				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			
				OleDbDataReader oleDbread = oleDbCommand1.ExecuteReader();


				comboBoxEName.Items.Clear();
				comboBoxENo.Items.Clear();
				comboBoxEName.Items.Add("전체");			
				comboBoxENo.Items.Add("0");			
				

				while(oleDbread.Read())
				{
					comboBoxEName.Items.Add(oleDbread.GetString(1));			
					comboBoxENo.Items.Add(oleDbread.GetInt32(0));			
				}
				oleDbread.Close();

				oleDbCommand1.Dispose();
			}
			catch (Exception fe)
			{
				fe.Message.ToString();
			}

			if(!lb_close_chk) oleDbConnection1.Close();

			dw_list.AcceptText();
			dw_list.Refresh();
			comboBoxEName.SelectedIndex=0;
			
		}

		/// <summary>
		/// Order matters here. The staff lists must exist before loadList reads them, and ib_chk is
		/// held true while the year is set so the change event does not query. DateTime.Now.Year -
		/// 2005 indexes the 2005–2099 list, so 2024 gives index 19.
		/// </summary>
		private void FormPayMonthList_Load(object sender, System.EventArgs e)
		{
			readChildDDDW();			
			ib_chk = true;
			comboBoxYear.SelectedIndex		= DateTime.Now.Year - 2005;						
			ib_chk = false;
			loadList();
		}

		/// <summary>
		/// Every activation after load reruns the query, so returning to the form refreshes the
		/// grid from the database.
		/// </summary>
		private void FormPayMonthList_Activated(object sender, System.EventArgs e)
		{
			if(!ib_chk) loadList();		
		}

		/// <summary>
		/// Radio handlers ignore ib_chk. They reload only for the button that became checked,
		/// because the button being unchecked also fires this event.
		/// </summary>
		private void radioButtonPayBase1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonPayBase1.Checked) loadList();		
		}

		private void radioButtonPayBase2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonPayBase2.Checked) loadList();		
		}

		private void radioButtonPayTotal_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonPayTotal.Checked) loadList();		
		}

		private void radioButtonMinusTotal_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonMinusTotal.Checked) loadList();		
		}

		private void radioButtonMinusTotal2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonMinusTotal2.Checked) loadList();		
		}

		private void comboBoxEName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!ib_chk) loadList();					
		}
	}
}
