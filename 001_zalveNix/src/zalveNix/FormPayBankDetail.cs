/*
 * Shows pay statements per employee for a year and a month range in a Sybase DataWindow, and lets
 * the user print them. Each time the window is activated it reloads the employee combo box, sets
 * six pay-title labels from the information table, and then runs the pay query. Changing the year,
 * either month, or the employee reruns that query, except while ib_chk is set. All queries share
 * one OleDb connection that is opened when closed and closed after each use. The table suffix,
 * connection string and noteid filter value come from static fields of FormZalveNixMain.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// FormPayBankDetail에 대한 요약 설명입니다.
	/// </summary>
	public class FormPayBankDetail : System.Windows.Forms.Form
	{
		Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonPrint;

		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxEmployee;
		private System.Windows.Forms.ComboBox comboBoxMonthTo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// While true, the combo box SelectedIndexChanged handlers skip loadList, so selections
		/// changed in code do not each trigger a query.
		/// </summary>
		bool ib_chk = false;
		private System.ComponentModel.Container components = null;

		public FormPayBankDetail()
		{
			InitializeComponent();

			String exePath = Application.StartupPath;
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			// The DataWindow library is loaded from the startup folder, which replaces the
			// absolute path set in the designer.
			this.dw_list.LibraryList = exePath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_paybankdetail";


			// The flag stops the three index assignments below from each running loadList before
			// the employee list exists.
			ib_chk = true;
			// Item 0 is 2005, so 2024 maps to index 19; a current year outside 2005 to 2099 gives
			// an invalid index and throws.
			comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;
			comboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;
			comboBoxMonthTo.SelectedIndex = DateTime.Now.Month - 1;
			ib_chk = false;
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPayBankDetail));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxEmployee = new System.Windows.Forms.ComboBox();
			this.comboBoxMonthTo = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_paybankdetail";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(704, 670);
			this.dw_list.TabIndex = 18;
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(617, 6);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.TabIndex = 19;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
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
			this.comboBoxYear.Location = new System.Drawing.Point(88, 8);
			this.comboBoxYear.MaxDropDownItems = 12;
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(70, 20);
			this.comboBoxYear.TabIndex = 20;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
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
															   "11 월 ",
															   "12 월"});
			this.comboBoxMonth.Location = new System.Drawing.Point(161, 8);
			this.comboBoxMonth.MaxDropDownItems = 12;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(67, 20);
			this.comboBoxMonth.TabIndex = 21;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
			// 
			// comboBoxEmployee
			// 
			this.comboBoxEmployee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxEmployee.Items.AddRange(new object[] {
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
																  "11 월 ",
																  "12 월"});
			this.comboBoxEmployee.Location = new System.Drawing.Point(418, 8);
			this.comboBoxEmployee.MaxDropDownItems = 12;
			this.comboBoxEmployee.Name = "comboBoxEmployee";
			this.comboBoxEmployee.Size = new System.Drawing.Size(120, 20);
			this.comboBoxEmployee.TabIndex = 22;
			this.comboBoxEmployee.SelectedIndexChanged += new System.EventHandler(this.comboBoxEmployee_SelectedIndexChanged);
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
																 "11 월 ",
																 "12 월"});
			this.comboBoxMonthTo.Location = new System.Drawing.Point(250, 8);
			this.comboBoxMonthTo.MaxDropDownItems = 12;
			this.comboBoxMonthTo.Name = "comboBoxMonthTo";
			this.comboBoxMonthTo.Size = new System.Drawing.Size(67, 20);
			this.comboBoxMonthTo.TabIndex = 23;
			this.comboBoxMonthTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonthTo_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(231, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(12, 10);
			this.label1.TabIndex = 24;
			this.label1.Text = "~";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(11, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(78, 12);
			this.label2.TabIndex = 25;
			this.label2.Text = "급여 년/월 :";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(335, 11);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(95, 12);
			this.label3.TabIndex = 26;
			this.label3.Text = "대상 종사자 :";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.comboBoxEmployee);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.comboBoxMonthTo);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(704, 36);
			this.panel1.TabIndex = 27;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 36);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(704, 670);
			this.panel2.TabIndex = 28;
			// 
			// FormPayBankDetail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(704, 706);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormPayBankDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "종사자별 급여 명세서";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormPayBankDetail_Load);
			this.Activated += new System.EventHandler(this.FormPayBankDetail_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// Commits any pending cell edit before the print dialog opens.
			this.dw_list.AcceptText();
			this.dw_list.PrintDialog();
		}

		/// <summary>
		/// Builds a payDate range, queries employee rows joined to pay rows, and refills dw_list
		/// with one row per pay record.
		/// </summary>
		void loadList()
		{
			String ls_sql = "";
			int i = 0;
			int li_year = comboBoxYear.SelectedIndex + 2005;
			int li_month = comboBoxMonth.SelectedIndex + 1;
			int li_monthTo = comboBoxMonthTo.SelectedIndex + 1;
			String ls_month = li_month.ToString();
			String ls_monthTo = li_monthTo.ToString();

			if(li_month < 10)
				ls_month = "0" + li_month.ToString();
			if(li_monthTo < 10)
				ls_monthTo = "0" + ls_monthTo;

			// payDate is compared as text, so day 00 and day 32 bracket every day of the months;
			// 2024 with months 3 to 5 gives "20240300" to "20240532". A month-to earlier than
			// month-from yields no rows.
			String ls_from = li_year.ToString() + ls_month + "00";
			String ls_to = li_year.ToString() + ls_monthTo + "32";

			if(this.oleDbConnection1.State == ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql =  " select " ;
			ls_sql +=  "		em.eNo, em.ename, em.empos, em.eclass, pt.pay, pt.payplus,  "  ;
			ls_sql +=  "		pt.minus1, pt.minus2, pt.minus3, pt.minus4, pt.retireMoney, pt.plus2, pt.plus3, pt.plus4, pt.minus5, pt.minus6, pt.plus5, pt.minus7, pt.payDate, pt.plus6 "  ;
			ls_sql +=  "	from "  ;
			ls_sql +=  "		employTable" + FormZalveNixMain.is_postfix + " em, payTable" + FormZalveNixMain.is_postfix + " pt" ;		
			ls_sql +=  " where "  ;
			ls_sql += "		em.noteid = ?";		
			ls_sql +=  "		and em.eNo = pt.eName "  ;
			ls_sql +=  "		and pt.payDate between ? and ? " ;		
			// Index 0 is the all-employees entry added in the Activated handler, so the name
			// filter is added only when a specific employee is chosen.
			bool lb_employee = comboBoxEmployee.SelectedIndex > 0;
			if(lb_employee)
				ls_sql += "		and em.ename = ? ";

			ls_sql +=  "	order by em.eorder asc, pt.payDate asc, em.emgb asc, em.eclass desc, em.ename asc " ;

			oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			// OleDb binds by position, so these values must be added in the order of the ? marks:
			// noteid, from, to, then the optional name. A null is_password is sent as an empty
			// string.
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.Parameters.AddWithValue("@fromDate", ls_from);
			oleDbCommand1.Parameters.AddWithValue("@toDate", ls_to);
			if(lb_employee)
				oleDbCommand1.Parameters.AddWithValue("@ename", this.comboBoxEmployee.SelectedItem.ToString().Trim());
			// Clears earlier results so a rerun does not pile rows onto the old ones.
			this.dw_list.Reset();

			try
			{
				OleDbDataReader myReader = oleDbCommand1.ExecuteReader();

				while (myReader.Read())
				{
					// Row 0 asks the DataWindow to append, so rows keep the query's ORDER BY.
					i = this.dw_list.InsertRow(0);

					// Column 18 is payDate; "20240315" gives "<< 2024 년 3 월 급여 명세서 >>", because
					// the Int32 conversion drops the month's leading zero.
					this.dw_list.SetItemString(i, "p_title", "<< " + myReader.GetString(18).Substring(0, 4) +  " 년 " + Convert.ToInt32(myReader.GetString(18).Substring(4, 2)).ToString() + " 월 급여 명세서 >>");					
					this.dw_list.SetItemString(i, "name", myReader.GetString(1));
					this.dw_list.SetItemString(i, "empos", myReader.GetString(2));
					// Amount columns are read as Int32, so a null or non-integer value throws, and
					// the handler below reports it.
					this.dw_list.SetItemDouble(i, "emclass", myReader.GetInt32(3));
						
					this.dw_list.SetItemDouble(i, "base", myReader.GetInt32(4));
					this.dw_list.SetItemDouble(i, "plus1", myReader.GetInt32(5));
					
					this.dw_list.SetItemDouble(i, "minus1", myReader.GetInt32(6));
					this.dw_list.SetItemDouble(i, "minus2", myReader.GetInt32(7));
					this.dw_list.SetItemDouble(i, "minus3", myReader.GetInt32(8));
					this.dw_list.SetItemDouble(i, "minus4", myReader.GetInt32(9));
					this.dw_list.SetItemDouble(i, "retire", myReader.GetInt32(10));
					this.dw_list.SetItemDouble(i, "plus2", myReader.GetInt32(11));
					this.dw_list.SetItemDouble(i, "plus3", myReader.GetInt32(12));
					this.dw_list.SetItemDouble(i, "plus4", myReader.GetInt32(13));
					this.dw_list.SetItemDouble(i, "minus5", myReader.GetInt32(14));
					this.dw_list.SetItemDouble(i, "minus6", myReader.GetInt32(15));
					this.dw_list.SetItemDouble(i, "plus5", myReader.GetInt32(16));
					this.dw_list.SetItemDouble(i, "minus7", myReader.GetInt32(17));
					// Column 19 comes last because index 18 is payDate, used for the title.
					this.dw_list.SetItemDouble(i, "plus6", myReader.GetInt32(19));
				}

				myReader.Close();
			}
			catch(Exception e)
			{
				// Any failure only shows its message, and rows inserted before it stay in the
				// list.
				MessageBox.Show(e.Message);
			}
			finally
			{
				oleDbCommand1.Dispose();
				this.oleDbConnection1.Close();
			}	

		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!ib_chk)
				this.loadList();	
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!ib_chk)
				this.loadList();				
		}

		private void comboBoxEmployee_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!ib_chk)
				this.loadList();
		}

		private void FormPayBankDetail_Load(object sender, System.EventArgs e)
		{
		}

		private void comboBoxMonthTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!ib_chk)
				this.loadList();
		}

		/// <summary>
		/// Runs on every activation, so the employee list is rebuilt and the selection goes back to
		/// all employees. ib_chk is held while the items are cleared and index 0 is set, and
		/// loadList then runs once at the end.
		/// </summary>
		private void FormPayBankDetail_Activated(object sender, System.EventArgs e)
		{
			String ls_sql = "";

			this.ib_chk = true;

			ls_sql =  " select " ;
			ls_sql +=  "		ename " ;
			ls_sql +=  "	from "  ;
			ls_sql +=  "		employTable" + FormZalveNixMain.is_postfix + " ";		
			ls_sql +=  " where "  ;
			ls_sql += "		noteid = ?";		

			if(this.oleDbConnection1.State == ConnectionState.Closed)
				this.oleDbConnection1.Open();

			oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

			OleDbDataReader myReader = oleDbCommand1.ExecuteReader();

			this.comboBoxEmployee.Items.Clear();
			// This placeholder keeps real names at index 1 and up, which loadList relies on.
			this.comboBoxEmployee.Items.Add("[모든 종사자]");
			while (myReader.Read())
			{
				this.comboBoxEmployee.Items.Add(myReader.GetString(0));
			}

			myReader.Close();
			oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();			

			this.comboBoxEmployee.SelectedIndex = 0;

			this.ib_chk = false;			

			this.loadPayTitle();
			this.loadList();
		}

		/// <summary>
		/// Reads six titles from zalveNixInformation for the current noteid and writes them into
		/// the DataWindow text objects paytitle_1 to paytitle_6 through Modify. If several rows
		/// match, the last one read sets the titles.
		/// </summary>
		private void loadPayTitle()
		{
			String ls_sql = "";

			if(this.oleDbConnection1.State == ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql =  " select " ;
			ls_sql +=  "		payTitle1, payTitle2, payTitle3,  payTitle4, payTitle5, payTitle6, jesudangChk "  ;
			ls_sql +=  " from " ;
			ls_sql +=  "		zalveNixInformation "  ;
			ls_sql +=  "	where "  ;
			ls_sql +=  "		noteid = ?" ;		

			oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

			OleDbDataReader myReader = oleDbCommand1.ExecuteReader();

			while (myReader.Read())
			{				
				for(int i = 1; i < 7; i++)
				{
					// Field i - 1 feeds paytitle_i; for example, field 0 becomes paytitle_1.
					// Spaces are removed before the text is placed inside single quotes in the
					// Modify expression.
					this.dw_list.Modify("paytitle_" + i.ToString() + ".text = '" + myReader.GetString(i - 1).Replace(" ", "") + "'");
				}
			}

			myReader.Close();
			oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}
	}
}
