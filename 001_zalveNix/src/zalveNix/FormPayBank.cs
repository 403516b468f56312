/*
 * Builds a printable monthly bank-pay statement in a DataWindow and keeps the deduction and
 * retirement-account fields typed at the top in step with it. Load fills those text boxes from
 * zalveNixInformation, and Closing writes them back for the same noteid. Activated and the
 * year/month combos rebuild the rows through loadList. Key-up handlers push edits into the last
 * row or into the t_bank text. Each database handler opens the shared connection if it is closed
 * and closes it before returning; ib_chk and ib_loading keep loadList from running at the wrong
 * time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sybase.DataWindow;
using System.Data;

namespace zalveNix 
{
	/// <summary>
	/// Datawindow 기반 인사 은행 명세서.
	/// </summary>
	public class FormPayBank : System.Windows.Forms.Form
	{
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Button buttonPrint;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxBank;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxBankAccount;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxMoney;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxPayBank;
		/// <summary>
		/// While true, the combo SelectedIndexChanged handlers skip loadList, so setting the
		/// initial selection in the constructor runs no query.
		/// </summary>
		private bool ib_chk = true; // initialize Activated Process
		/// <summary>
		/// True while Activated is running loadList, so a reactivation raised by a message box
		/// inside loadList does not start another load.
		/// </summary>
		private bool ib_loading = false;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// cotr.
		/// </summary>
		public FormPayBank()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string	ldw_startupPath = System.Windows.Forms.Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// Replaces the designer's fixed library path with the .pbl beside the running
			// executable.
			dw_list.LibraryList						= ldw_startupPath + "\\zalvenix.pbl";
			dw_list.DataWindowObject				= "dw_paybank";

			ib_chk = true;
			// Index 0 is 2006, so the year 2024 maps to index 18; the list only covers 2006
			// through 2099.
			comboBoxYear.SelectedIndex				= DateTime.Now.Year - 2006;
			comboBoxMonth.SelectedIndex				= DateTime.Now.Month - 1;
			ib_chk = false;
		}

		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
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
			base.Dispose(disposing);
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메소드입니다. 
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPayBank));
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxBank = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxBankAccount = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxMoney = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBoxPayBank = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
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
															   "11 월 ",
															   "12 월"});
			this.comboBoxMonth.Location = new System.Drawing.Point(79, 8);
			this.comboBoxMonth.MaxDropDownItems = 12;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(67, 20);
			this.comboBoxMonth.TabIndex = 25;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
			// 
			// comboBoxYear
			// 
			this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYear.Items.AddRange(new object[] {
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
			this.comboBoxYear.Location = new System.Drawing.Point(8, 8);
			this.comboBoxYear.MaxDropDownItems = 12;
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(70, 20);
			this.comboBoxYear.TabIndex = 24;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(630, 7);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(64, 23);
			this.buttonPrint.TabIndex = 23;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_paybank";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(704, 514);
			this.dw_list.TabIndex = 27;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(156, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 16);
			this.label1.TabIndex = 28;
			this.label1.Text = "공제예금주 :";
			// 
			// textBoxBank
			// 
			this.textBoxBank.Location = new System.Drawing.Point(236, 8);
			this.textBoxBank.MaxLength = 50;
			this.textBoxBank.Name = "textBoxBank";
			this.textBoxBank.Size = new System.Drawing.Size(71, 21);
			this.textBoxBank.TabIndex = 29;
			this.textBoxBank.Text = "";
			this.textBoxBank.TextChanged += new System.EventHandler(this.textBoxBank_TextChanged);
			this.textBoxBank.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxBank_KeyUp);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(310, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.TabIndex = 30;
			this.label2.Text = "공제계좌 :";
			// 
			// textBoxBankAccount
			// 
			this.textBoxBankAccount.Location = new System.Drawing.Point(375, 8);
			this.textBoxBankAccount.MaxLength = 50;
			this.textBoxBankAccount.Name = "textBoxBankAccount";
			this.textBoxBankAccount.TabIndex = 31;
			this.textBoxBankAccount.Text = "";
			this.textBoxBankAccount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxBankAccount_KeyUp);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(478, 11);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 32;
			this.label3.Text = "공제금액 :";
			// 
			// textBoxMoney
			// 
			this.textBoxMoney.Location = new System.Drawing.Point(542, 8);
			this.textBoxMoney.Name = "textBoxMoney";
			this.textBoxMoney.Size = new System.Drawing.Size(77, 21);
			this.textBoxMoney.TabIndex = 33;
			this.textBoxMoney.Text = "0";
			this.textBoxMoney.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBoxMoney.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxMoney_KeyUp);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.textBoxPayBank);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.textBoxBank);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.textBoxMoney);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.textBoxBankAccount);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(704, 36);
			this.panel1.TabIndex = 34;
			// 
			// textBoxPayBank
			// 
			this.textBoxPayBank.Location = new System.Drawing.Point(236, 32);
			this.textBoxPayBank.MaxLength = 50;
			this.textBoxPayBank.Name = "textBoxPayBank";
			this.textBoxPayBank.Size = new System.Drawing.Size(383, 21);
			this.textBoxPayBank.TabIndex = 35;
			this.textBoxPayBank.Text = "";
			this.textBoxPayBank.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxPayBank_KeyUp);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(144, 35);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(98, 16);
			this.label4.TabIndex = 34;
			this.label4.Text = "퇴직적립계좌 :";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 36);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(704, 514);
			this.panel2.TabIndex = 35;
			// 
			// FormPayBank
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(704, 550);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormPayBank";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "은행용 급여 명세서";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormPayBank_Closing);
			this.Load += new System.EventHandler(this.FormPayBank_Load);
			this.Activated += new System.EventHandler(this.FormPayBank_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!ib_chk) { loadList(); }
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!ib_chk) { loadList(); }
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// Commits any pending cell edit so it appears in the printout.
			dw_list.AcceptText();
			dw_list.PrintDialog();
		}

		/// <summary>
		/// Clears and refills dw_list with one row per employee paid in the chosen month, then
		/// copies the top-panel deduction fields onto the last row.
		/// </summary>
		private void loadList()
		{
			string	ls_sql		= "";
			int		li_totcnt	= 0;

			int		li_year		= comboBoxYear.SelectedIndex + 2006;
			int		li_month	= comboBoxMonth.SelectedIndex + 1;
			string	ls_month	= li_month.ToString();
			// Zero-pads the month, so March becomes "03".
			if (li_month < 10) { ls_month = "0" + li_month.ToString(); }

			// For March 2024 the bounds are "20240300" and "20240332"; as strings they enclose
			// every yyyyMMdd date in that month, days 01 to 31.
			string	ls_yrmo		= li_year.ToString() + ls_month + "00";
			string	ls_yrmo2	= li_year.ToString() + ls_month + "32";


			if (oleDbConnection1.State == ConnectionState.Closed) { oleDbConnection1.Open(); }


			ls_sql	 = " select ";
			ls_sql	+= "		nuseryName ";
			ls_sql	+= "	from ";
			ls_sql	+= "		zalveNixInformation ";
			ls_sql	+= "	where ";
			ls_sql	+= "		noteid = ?";

			oleDbCommand1			= new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			// Convert.ToString yields an empty string when no row or a DB null comes back.
			string ls_name			= Convert.ToString(oleDbCommand1.ExecuteScalar());
			oleDbCommand1.Dispose();


			ls_sql	 = " select ";
			// Net pay is computed in SQL: base pay plus six additions minus seven deductions.
			ls_sql	+= "		em.eNo, em.ename, em.bankname, em.bankaccount, (pt.pay + pt.payplus + plus2 + plus3 + plus4 + plus5 + plus6 - ";
			ls_sql	+= "		pt.minus1 - pt.minus2 - pt.minus3 - pt.minus4 - pt.minus5 - pt.minus6 - pt.minus7), pt.retireMoney, em.retireBank, em.retireAccount ";
			ls_sql	+= "	from ";
			// The table names take the suffix in is_postfix, so one query shape serves several
			// table sets.
			ls_sql	+= "		employTable" + FormZalveNixMain.is_postfix + " em, payTable" + FormZalveNixMain.is_postfix + " pt";
			ls_sql	+= " where ";
			ls_sql	+= "		em.noteid = ?";
			ls_sql	+= "		and em.eNo = pt.eName ";
			ls_sql	+= "		and pt.payDate between '" + ls_yrmo + "' and '" + ls_yrmo2 + "' ";
			ls_sql	+= "	order by em.eorder asc, em.emgb asc, em.eclass desc, em.ename asc ";

			oleDbCommand1			= new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			// Without Reset, each reload would append duplicate rows.
			dw_list.Reset();

			try
			{
				System.Data.OleDb.OleDbDataReader	ldataReader	= oleDbCommand1.ExecuteReader();

				while (ldataReader.Read())
				{
					// InsertRow(0) appends and returns the new row number, so after the loop
					// li_totcnt equals both the row count and the last row.
					li_totcnt		= dw_list.InsertRow(0);

					dw_list.SetItemString(li_totcnt, "yeartitle", li_year.ToString());
					dw_list.SetItemString(li_totcnt, "monthtitle", li_month.ToString());
					dw_list.SetItemString(li_totcnt, "year", li_year.ToString());
					dw_list.SetItemString(li_totcnt, "month", li_month.ToString());
					// The day is today's date, not the pay date.
					dw_list.SetItemString(li_totcnt, "day", DateTime.Now.Day.ToString());

					dw_list.SetItemString(li_totcnt, "name", ls_name);
					dw_list.SetItemString(li_totcnt, "emname", ldataReader.GetString(1));
					dw_list.SetItemString(li_totcnt, "embank", ldataReader.GetString(2));
					dw_list.SetItemString(li_totcnt, "embankaccount", ldataReader.GetString(3));
					dw_list.SetItemDouble(li_totcnt, "emsalary", ldataReader.GetInt32(4));
					dw_list.SetItemDouble(li_totcnt, "emretire", ldataReader.GetInt32(5));
					// The retirement bank columns may be null; those cells are then left unset.
					if (!ldataReader.IsDBNull(6)) { dw_list.SetItemString(li_totcnt, "retbank", ldataReader.GetString(6)); }
					if (!ldataReader.IsDBNull(7)) { dw_list.SetItemString(li_totcnt, "retbacnkaccount", ldataReader.GetString(7)); }

				}

				ldataReader.Close();
			}
			catch (Exception e)
			{
				// Rows inserted before the failure remain in the list.
				MessageBox.Show(e.Message);
			}

			if (li_totcnt > 0)
			{
				// Only the last row is flagged with group "N".
				dw_list.SetItemString(li_totcnt, "group", "N");
			}

			// Shows the head count, for example "12 명".
			dw_list.Modify("t_total.text = '" + li_totcnt.ToString() + " 명'");
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			if (dw_list.RowCount > 0)
			{
				// The deduction values live on the last row only; the key-up handlers update that
				// same row.
				dw_list.SetItemString(dw_list.RowCount, "minusbank", textBoxBank.Text);

		
				try { dw_list.SetItemString(dw_list.RowCount, "mimusbankaccount", textBoxBankAccount.Text); }
				catch (Exception e) { }

				long	ll_Money = 0;
				try
				{
					// Commas and spaces are stripped first, so "1,200,000" becomes 1200000.
					// Non-numeric or out-of-range text shows the warning and leaves 0 as the
					// amount.
					ll_Money = Convert.ToInt32(textBoxMoney.Text.Replace(",","").Replace(" ",""));
				}
				catch (Exception e)
				{
					MessageBox.Show("공제금액란에는 숫자로만 입력해주십시오.", FormZalveNixMain.is_ezTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				dw_list.SetItemDouble(dw_list.RowCount, "minusmoney", ll_Money);
				dw_list.Modify("t_bank.text = '퇴직 적립 계좌 : " + textBoxPayBank.Text + "'");

			}

		}

		/// <summary>
		/// Loads the saved deduction owner, account and retirement account into the text boxes. If
		/// several rows match, the last one wins; with none, the boxes keep their designer values.
		/// </summary>
		private void FormPayBank_Load(object sender, System.EventArgs e)
		{

			if (oleDbConnection1.State == ConnectionState.Closed) { oleDbConnection1.Open(); }

			string	ls_sql;

			ls_sql	 = " select ";
			ls_sql	+= "		payBankGongjeOwner, payBankGongjeBank, payBankRetireMoneyBank ";
			ls_sql	+= "	from ";
			ls_sql	+= "		zalveNixInformation ";
			ls_sql	+= "	where ";
			ls_sql	+= "		noteid = ?";

			oleDbCommand1			= new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			System.Data.OleDb.OleDbDataReader	ldataReader	= oleDbCommand1.ExecuteReader();

			while (ldataReader.Read())
			{
				textBoxBank.Text		= ldataReader.GetString(0).Trim();
				textBoxBankAccount.Text	= ldataReader.GetString(1).Trim();
				if (!ldataReader.IsDBNull(2)) { textBoxPayBank.Text = ldataReader.GetString(2).Trim(); }
			}

			ldataReader.Close();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();
		}

		private void textBoxBank_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Keeps the last row's deduction owner in step with each keystroke.
			if (dw_list.RowCount > 0){dw_list.SetItemString(dw_list.RowCount, "minusbank", textBoxBank.Text);}
		}

		private void textBoxBankAccount_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (dw_list.RowCount > 0){try	{ dw_list.SetItemString(dw_list.RowCount, "mimusbankaccount", textBoxBankAccount.Text);} catch (Exception ee) {}}
		}

		private void textBoxMoney_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (dw_list.RowCount > 0)
			{

				long	ll_Money = 0;
				try
				{
					ll_Money = Convert.ToInt32(textBoxMoney.Text.Replace(",","").Replace(" ",""));
				}
				catch (Exception ee)
				{
					MessageBox.Show("공제금액란에는 숫자로만 입력해주십시오.", FormZalveNixMain.is_ezTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Unlike loadList, bad input here returns early, so the amount already in the
					// row is kept.
					return;
				}

				dw_list.SetItemDouble(dw_list.RowCount, "minusmoney", ll_Money);

			}
		}

		private void FormPayBank_Activated(object sender, System.EventArgs e)
		{
			if (ib_loading) { return; }
			ib_loading = true;
			// Activated fires each time the form regains focus, so the list is re-queried every
			// time. The finally block clears the flag even if loadList throws.
			try { loadList(); }
			finally { ib_loading = false; }
		}

		private void textBoxBank_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void textBoxPayBank_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (dw_list.RowCount > 0)
			{
				// Updates the heading text directly, so no data row changes.
				dw_list.Modify("t_bank.text = '퇴직 적립 계좌 : " + textBoxPayBank.Text + "'");
				
			}

		}

		/// <summary>
		/// Saves the trimmed top-panel values so the next Load restores them; it never sets
		/// e.Cancel, so closing always proceeds.
		/// </summary>
		private void FormPayBank_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (oleDbConnection1.State == ConnectionState.Closed) { oleDbConnection1.Open(); }

			string	ls_sql;

			ls_sql	 = " update ";
			ls_sql	+= "		zalveNixInformation ";
			ls_sql	+= "	set ";
			ls_sql	+= "		payBankGongjeOwner = ?, ";
			ls_sql	+= "		payBankGongjeBank = ?, ";
			ls_sql	+= "		payBankRetireMoneyBank = ? ";
			ls_sql	+= "	where ";
			ls_sql	+= "		noteid = ?";

			oleDbCommand1			= new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("payBankGongjeOwner", textBoxBank.Text.Trim());
			oleDbCommand1.Parameters.Add("payBankGongjeBank", textBoxBankAccount.Text.Trim());
			oleDbCommand1.Parameters.Add("payBankRetireMoneyBank", textBoxPayBank.Text.Trim());
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			oleDbCommand1.ExecuteNonQuery();

			oleDbCommand1.Dispose();

			oleDbConnection1.Close();
		}
	}
}
