/*
 * Shows, for one chosen account code and year, the summed note amounts of each of the twelve
 * months in a DataWindow, together with a six-step value scale. Clicking the code box opens a code
 * tree, looks up the picked code in the code table, sets is_sCode and is_type and then calls
 * loadData. loadData runs one parameterised sum query per month and writes the results to cash1
 * through cash12 on a single row. It then sets maxtotal and labels step1 to step6 from the largest
 * month. Activating the form and changing the year also call loadData, while ib_load holds back
 * the year handler during construction.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Sybase.DataWindow;
	using System.Data;
	using System.Data.OleDb;
	
	
	public class FormCodeMonthStat : Form
	{
		private System.Windows.Forms.Panel panel2;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label labelPrint;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxCodeName;
		private System.Windows.Forms.ComboBox comboBoxCodeType;
		private System.Windows.Forms.Label label3;

		int		ii_radio		=  1 ;
		/// <summary>
		/// Account code picked through the code box; loadData uses it as the sCode filter.
		/// </summary>
		string	is_sCode		=  "" ;
		string	is_dCode		=  "99" ;
		string	is_code			=  "" ;
		string	is_dCodeText		=  "" ;
		/// <summary>
		/// Passed to the queries as dataType; textBox1_MouseUp sets it to the first character of
		/// the picked code.
		/// </summary>
		string	is_type			=  "1" ;
		/// <summary>
		/// True while the constructor fills the year list, so setting SelectedIndex there does not
		/// run a query.
		/// </summary>
		bool	ib_load			=  true;
		private System.ComponentModel.Container components = null;
		

		public FormCodeMonthStat()
		{
			InitializeComponent();
			string fn = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = fn + "\\zalvenix.pbl" ;
			dw_list.DataWindowObject= "dw_code_month_stat";
			
			ib_load = true;
			// Items run from 2005 to 2100, so a year's index is year minus 2005, a mapping that
			// loadData and textBox1_MouseUp both rely on.
			for(int i = 2005; i < 2101 ; i++)
			{
				comboBoxYear.Items.Add(i.ToString() + " 년" );
			}
			comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
			ib_load = false;

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormCodeMonthStat));
			this.panel2 = new System.Windows.Forms.Panel();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxCodeType = new System.Windows.Forms.ComboBox();
			this.textBoxCodeName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelPrint = new System.Windows.Forms.Label();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.DarkGray;
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Controls.Add(this.comboBoxYear);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.comboBoxCodeType);
			this.panel2.Controls.Add(this.textBoxCodeName);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.labelPrint);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(992, 36);
			this.panel2.TabIndex = 135;
			// 
			// comboBoxYear
			// 
			this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYear.Location = new System.Drawing.Point(53, 8);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(70, 20);
			this.comboBoxYear.TabIndex = 136;
			this.comboBoxYear.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dw_list_DataWindowKeyDown);
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(11, 11);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 23);
			this.label3.TabIndex = 144;
			this.label3.Text = "년도 :";
			// 
			// comboBoxCodeType
			// 
			this.comboBoxCodeType.Cursor = System.Windows.Forms.Cursors.Hand;
			this.comboBoxCodeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCodeType.Items.AddRange(new object[] {
																  "세입 계정",
																  "세출 계정"});
			this.comboBoxCodeType.Location = new System.Drawing.Point(174, 8);
			this.comboBoxCodeType.Name = "comboBoxCodeType";
			this.comboBoxCodeType.Size = new System.Drawing.Size(79, 20);
			this.comboBoxCodeType.TabIndex = 143;
			this.comboBoxCodeType.SelectedIndexChanged += new System.EventHandler(this.comboBoxCodeType_SelectedIndexChanged);
			// 
			// textBoxCodeName
			// 
			this.textBoxCodeName.Location = new System.Drawing.Point(261, 8);
			this.textBoxCodeName.Name = "textBoxCodeName";
			this.textBoxCodeName.Size = new System.Drawing.Size(149, 21);
			this.textBoxCodeName.TabIndex = 142;
			this.textBoxCodeName.Text = "클릭해주십시오.";
			this.textBoxCodeName.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseUp);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(130, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 23);
			this.label1.TabIndex = 141;
			this.label1.Text = "계정 :";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(417, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(315, 23);
			this.label2.TabIndex = 140;
			this.label2.Text = "3 월부터 다음해 2 월까지를 기준으로 통계냅니다.";
			this.label2.Visible = false;
			// 
			// labelPrint
			// 
			this.labelPrint.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelPrint.Image = ((System.Drawing.Image)(resources.GetObject("labelPrint.Image")));
			this.labelPrint.Location = new System.Drawing.Point(910, 8);
			this.labelPrint.Name = "labelPrint";
			this.labelPrint.Size = new System.Drawing.Size(76, 20);
			this.labelPrint.TabIndex = 129;
			this.labelPrint.Text = "프 린 트";
			this.labelPrint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelPrint.Click += new System.EventHandler(this.labelPrint_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_month_stat";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\obsatec 유치원장부\\code\\lanrerelKindergartenMain\\bin\\Debug\\lanrerelKindergartenMa" +
				"in.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(992, 482);
			this.dw_list.TabIndex = 3;
			this.dw_list.Text = "dataWindowControl1";
			this.dw_list.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
			this.dw_list.RowFocusChanging += new Sybase.DataWindow.RowFocusChangingEventHandler(this.dw_list_RowFocusChanging);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.dw_list);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 36);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(992, 482);
			this.panel1.TabIndex = 136;
			// 
			// FormCodeMonthStat
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(992, 518);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormCodeMonthStat";
			this.ShowInTaskbar = false;
			this.Text = "지정 계정 월별 통계";
			this.Load += new System.EventHandler(this.FormCodeManager_Load);
			this.Activated += new System.EventHandler(this.FormCodeMonthStat_Activated);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void FormCodeManager_Load(object sender, System.EventArgs e)
		{

		}

		private void loadData()
		{
			string ls_dataSql = "";
			int 	li_ins		=  0 ;
			int	li_year		=  comboBoxYear.SelectedIndex + 2005 ;
			
			double ld_money = 1;
			int li_month = System.DateTime.Now.Month;

			string ls_month = "";
			string ls_tmp = "";
			int li_cal_mon = 0;
			double ld_price = 0.0;
			string ls_codeParam = null;

			int li_total_year = li_year;
			int li_this_year = System.DateTime.Now.Year;

			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			this.dw_list.SetRedrawOff();
			this.dw_list.Reset();
			dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년 통계'");
			// Reset leaves no rows, so this single inserted row takes all twelve month columns.
			li_ins = dw_list.InsertRow(0);

			
			// Months 1 to 12 are zero-padded to "01".."12" because noteDateMonth is matched
			// against a string parameter.
			for (int i = 1 ; i < 13 ; i++)
			{
				li_cal_mon = i;
				ls_codeParam = null;
				if (li_cal_mon < 10) 
				{
					ls_month = "0" + li_cal_mon.ToString();					
				}
				else
				{
					ls_month = li_cal_mon.ToString();					
				}

				// For 2012, months 1 and 2, dataType "2" and codes 132 to 135, fixed sCode
				// literals replace the bound code. For example, 133 sums sCode 135. ls_codeParam
				// stays null here, so only four parameters are bound for the four placeholders.
				if (li_year == 2012 && li_cal_mon < 3 && is_type == "2" && Convert.ToInt32(is_sCode) > 131 && Convert.ToInt32(is_sCode) < 136)
				{
					if (is_sCode == "132")
					{
						ls_dataSql  = " select ";
						ls_dataSql += "		sum (noteMoney) ";
						ls_dataSql += "	from ";
						ls_dataSql += "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_dataSql += "	where ";
						ls_dataSql += "		dataType = ? ";
						ls_dataSql += "		and noteid = ?";
						ls_dataSql += "		and noteDateYear  = ?";
						ls_dataSql += "		and noteDateMonth = ? ";
						ls_dataSql += "		and (sCode = '132' or sCode = '133' or sCode = '134') ";
					}
					else if (is_sCode == "133")
					{
						ls_dataSql  = " select ";
						ls_dataSql += "		sum (noteMoney) ";
						ls_dataSql += "	from ";
						ls_dataSql += "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_dataSql += "	where ";
						ls_dataSql += "		dataType = ? ";
						ls_dataSql += "		and noteid = ?";
						ls_dataSql += "		and noteDateYear  = ?";
						ls_dataSql += "		and noteDateMonth = ? ";
						ls_dataSql += "		and sCode = '135'  ";
					}
					else if (is_sCode == "134")
					{
						ls_dataSql  = " select ";
						ls_dataSql += "		sum (noteMoney) ";
						ls_dataSql += "	from ";
						ls_dataSql += "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_dataSql += "	where ";
						ls_dataSql += "		dataType = ? ";
						ls_dataSql += "		and noteid = ?";
						ls_dataSql += "		and noteDateYear  = ?";
						ls_dataSql += "		and noteDateMonth = ? ";
						ls_dataSql += "		and sCode = '136'  ";
					}
					else if (is_sCode == "135")
					{
						ls_dataSql  = " select ";
						ls_dataSql += "		sum (noteMoney) ";
						ls_dataSql += "	from ";
						ls_dataSql += "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_dataSql += "	where ";
						ls_dataSql += "		dataType = ? ";
						ls_dataSql += "		and noteid = ?";
						ls_dataSql += "		and noteDateYear  = ?";
						ls_dataSql += "		and noteDateMonth = ? ";
						ls_dataSql += "		and sCode = '137'  ";
					}
				}
				else
				{
					ls_dataSql  = " select ";
					ls_dataSql += "		sum (noteMoney) ";
					ls_dataSql += "	from ";
					ls_dataSql += "		noteData" + FormZalveNixMain.is_postfix + " ";
					ls_dataSql += "	where ";
					ls_dataSql += "		dataType = ? ";
					ls_dataSql += "		and noteid = ?";
					ls_dataSql += "		and noteDateYear  = ?";
					ls_dataSql += "		and noteDateMonth = ? ";
					ls_dataSql += "		and sCode = ? ";
					ls_codeParam = is_sCode;
				}
				
				// OleDb binds the ? placeholders by position, so the AddWithValue calls must
				// follow the order of the where clause, whatever their names.
				oleDbCommand1 = new OleDbCommand(ls_dataSql , oleDbConnection1 );
				oleDbCommand1.Parameters.AddWithValue("@dataType", is_type);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.AddWithValue("@noteDateYear", li_year.ToString());
				oleDbCommand1.Parameters.AddWithValue("@noteDateMonth", ls_month);
				if (ls_codeParam != null)
				{
					oleDbCommand1.Parameters.AddWithValue("@sCode", ls_codeParam);
				}
				
				// A month with no rows returns a DBNull sum, whose string is empty, and it is
				// recorded as 0.
				ls_tmp = oleDbCommand1.ExecuteScalar().ToString().Trim(); 
				if (ls_tmp == "")
				{
					ld_price = 0;
				}
				else
				{
					ld_price = Convert.ToInt32(ls_tmp);
				}   

				oleDbCommand1.Dispose();

				dw_list.SetItemDouble(li_ins , "cash" + i.ToString() , ld_price);

				// ld_money starts at 1 and keeps the largest monthly sum, so an all-zero year
				// still gives a nonzero scale.
				if(ld_money < ld_price)
				{
					ld_money = ld_price;
				}

			}
			if (ld_money == 0)
			{
				ld_money = 1;
			}

			// Row 1 is the same row as li_ins, because the DataWindow was reset before the one
			// insert.
			dw_list.SetItemDouble(1 , "maxtotal" , ld_money);

			ld_price = 0 ;
			ls_tmp = "";
			// The labels fall in sixths from the maximum, so 600000 gives 600000, 500000 and so on
			// down to 100000. The "n" format adds two decimals, and the Substring drops the last
			// three characters, turning "500,000.00" into "500,000".
			for (int d = 1 ; d < 7 ; d++ )
			{
				ld_price = ld_money * ( 7 - d ) / 6.0 ;
				ls_tmp = ld_price.ToString("n");
				
				ls_tmp = ls_tmp.Substring(0 , ls_tmp.Length - 3);
				dw_list.Modify("step" + d.ToString() + ".text = '" + ls_tmp + "'");
			}

			// The connection is closed after each load, and callers reopen it only when it is
			// closed.
			oleDbConnection1.Close();

			dw_list.SetRedrawOn();
			dw_list.Invalidate(false);
			dw_list.Refresh();
		}
		
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			
		}

		private void dw_list_RowFocusChanging(object sender, Sybase.DataWindow.RowFocusChangingEventArgs e)
		{
			
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ib_load)
			{
				return;
			}
			loadData();
		}

		private void labelPrint_Click(object sender, System.EventArgs e)
		{
			string ls_year = comboBoxYear.SelectedItem.ToString().Substring(0,4);
			
			try
			{
				dw_list.PrintDialog(true);
			}
			catch (Exception)
			{
				MessageBox.Show("프린트에 문제가 있습니다." , "obsatec 간편장부" , MessageBoxButtons.OK , MessageBoxIcon.Warning);
			}

			// The title is hidden after the print dialog, whether printing threw or not.
			dw_list.Modify("t_title.visible = '0'");
		}

		private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F8 in the year list or in the DataWindow prints. The null event argument is never
			// read by labelPrint_Click.
			if (e.KeyCode == (Keys.F8))
			{
				labelPrint_Click(sender , null);
			}
		}

		private void FormCodeMonthStat_Activated(object sender, System.EventArgs e)
		{
			// Activated fires each time the form regains focus, so every activation resets the
			// code type to the first entry and reloads the data behind a loading form.
			FormLoading frmLoad = new FormLoading();
			frmLoad.Show();
			comboBoxCodeType.SelectedIndex = 0;

			loadData();
			frmLoad.Close();
		}

		private void checkBoxIncludePaid_CheckedChanged(object sender, System.EventArgs e)
		{
			loadData();
		}

		private void textBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			string		ls_sql		=  "";
			int			li_year		=  comboBoxYear.SelectedIndex + 2005;
			
			FormCodeTree frmCT = new FormCodeTree(comboBoxCodeType.SelectedIndex , li_year , 3);
			frmCT.ShowDialog();

			string ls_code = frmCT.getACode();
			// An empty code from the tree leaves the current code, type and data unchanged.
			if (ls_code == "")
			{
				return;
			}

			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql  = " select ";
			ls_sql += "		scode,sCodeText ";
			ls_sql += " from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? and ";
			// The year selects the code table edition: before 2010 gives '2009', 2010 and 2011
			// give '2010', and later years give '2012'. For example, 2011 matches c_year '2010'.
			if (li_year < 2010)
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if (li_year < 2012)
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else 
			{
				ls_sql += "		c_year = '2012' and ";				
			}

			ls_sql += "		acode = ?";

		
			oleDbCommand1 = new OleDbCommand(ls_sql , oleDbConnection1);			
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			oleDbCommand1.Parameters.AddWithValue("@acode", ls_code);
			OleDbDataReader dr = oleDbCommand1.ExecuteReader();
			// If several rows match, the last one read sets the code and the shown name.
			while (dr.Read())
			{
				is_sCode  = dr.GetString(0);
				is_code   = is_sCode;
				textBoxCodeName.Text = dr.GetString(1);
				dw_list.Modify("t_name.text = '" + textBoxCodeName.Text + "'");
			}
			
			dr.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			//월별통계	
			if (ls_code.Trim() != "")
			{
				// The first character of the picked acode becomes dataType. For example, an acode
				// starting with "2" queries dataType "2".
				is_type = ls_code.Substring(0 , 1);
				loadData();
			}

		}

		private void comboBoxCodeType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
