/*
 * Shows, in a DataWindow, the yearly totals of one chosen account between two years picked in
 * combo boxes, and prints that report. Clicking the account text box opens a code-tree dialog,
 * looks up the chosen code and its name, sets the data type from the code's first character and
 * reloads. Changing either year combo or activating the form also reloads. The constructor raises
 * ib_load so the year handlers skip loading while it fills the combos. loadData runs one SUM query
 * per year and stores the largest total in a max column shared by every row.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace zalveNix
{
	/// <summary>
	/// Summary description for FormCodeYearStat.
	/// </summary>
	public class FormCodeYearStat : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Panel panel1;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label labelPrint;
		private System.Windows.Forms.ComboBox comboBoxYearFrom;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxYearTo;
		private System.Windows.Forms.TextBox textBoxCodeName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBoxCodeType;
		private System.Windows.Forms.Label label2;
		private int ii_radio = 1; //기본값이 전체 자료 개수임.
		private string is_sCode = "";
		private string is_dCode = "99";
		private string is_code = "";
		private string is_dCodeText = "";
		/// <summary>
		/// Sent as the dataType query parameter; replaced by the first character of the account
		/// code picked in textBoxCodeName_MouseUp.
		/// </summary>
		private string is_type = "1";
		/// <summary>
		/// Stays true while the constructor sets the year combos, so their SelectedIndexChanged
		/// handlers return without querying.
		/// </summary>
		private bool ib_load = true; //초기화 중임....
		
		/// Required designer variable.
		private System.ComponentModel.Container components = null;

		public FormCodeYearStat()
		{
			InitializeComponent();
			
			string buff = Application.StartupPath;
			
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = buff + @"\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_stat2_print";
			
			ib_load = true;
			// Adds the years 2005 to 2100, so item index i stands for year 2005 + i; loadData
			// turns SelectedIndex back into a year by adding 2005.
			for(int i = 2005; i < 2101;i++)
			{
				comboBoxYearFrom.Items.Add(i.ToString() + " 년"); 
				comboBoxYearTo.Items.Add(i.ToString() + " 년");
			}

			comboBoxYearFrom.SelectedIndex = 0;
			// The end year defaults to the current year's index, e.g. 2024 selects index 19.
			comboBoxYearTo.SelectedIndex = System.DateTime.Now.Year - 2005;
			
			dw_list.Modify("t_title.text = '년도별 수입/지출 통계'");
			ib_load = false;
		}

		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormCodeYearStat));
			this.panel2 = new System.Windows.Forms.Panel();
			this.comboBoxCodeType = new System.Windows.Forms.ComboBox();
			this.labelPrint = new System.Windows.Forms.Label();
			this.textBoxCodeName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxYearTo = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxYearFrom = new System.Windows.Forms.ComboBox();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.DarkGray;
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Controls.Add(this.comboBoxYearFrom);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.comboBoxCodeType);
			this.panel2.Controls.Add(this.labelPrint);
			this.panel2.Controls.Add(this.textBoxCodeName);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.comboBoxYearTo);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(754, 36);
			this.panel2.TabIndex = 135;
			// 
			// comboBoxCodeType
			// 
			this.comboBoxCodeType.Cursor = System.Windows.Forms.Cursors.Hand;
			this.comboBoxCodeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCodeType.Items.AddRange(new object[] {
																  "세입 계정",
																  "세출 계정"});
			this.comboBoxCodeType.Location = new System.Drawing.Point(261, 8);
			this.comboBoxCodeType.Name = "comboBoxCodeType";
			this.comboBoxCodeType.Size = new System.Drawing.Size(79, 20);
			this.comboBoxCodeType.TabIndex = 145;
			// 
			// labelPrint
			// 
			this.labelPrint.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelPrint.Image = ((System.Drawing.Image)(resources.GetObject("labelPrint.Image")));
			this.labelPrint.Location = new System.Drawing.Point(659, 8);
			this.labelPrint.Name = "labelPrint";
			this.labelPrint.Size = new System.Drawing.Size(76, 20);
			this.labelPrint.TabIndex = 129;
			this.labelPrint.Text = "프 린 트";
			this.labelPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelPrint.Click += new System.EventHandler(this.labelPrint_Click);
			// 
			// textBoxCodeName
			// 
			this.textBoxCodeName.Location = new System.Drawing.Point(342, 8);
			this.textBoxCodeName.Name = "textBoxCodeName";
			this.textBoxCodeName.Size = new System.Drawing.Size(149, 21);
			this.textBoxCodeName.TabIndex = 144;
			this.textBoxCodeName.Text = "클릭해주십시오.";
			this.textBoxCodeName.TextChanged += new System.EventHandler(this.textBoxCodeName_TextChanged);
			this.textBoxCodeName.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBoxCodeName_MouseUp);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(218, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 23);
			this.label3.TabIndex = 143;
			this.label3.Text = "계정 :";
			// 
			// comboBoxYearTo
			// 
			this.comboBoxYearTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYearTo.Location = new System.Drawing.Point(142, 8);
			this.comboBoxYearTo.Name = "comboBoxYearTo";
			this.comboBoxYearTo.Size = new System.Drawing.Size(70, 20);
			this.comboBoxYearTo.TabIndex = 138;
			this.comboBoxYearTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxYearTo_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(125, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 13);
			this.label1.TabIndex = 137;
			this.label1.Text = "~";
			// 
			// comboBoxYearFrom
			// 
			this.comboBoxYearFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYearFrom.Location = new System.Drawing.Point(51, 8);
			this.comboBoxYearFrom.Name = "comboBoxYearFrom";
			this.comboBoxYearFrom.Size = new System.Drawing.Size(70, 20);
			this.comboBoxYearFrom.TabIndex = 136;
			this.comboBoxYearFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dw_list_DataWindowKeyDown);
			this.comboBoxYearFrom.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_stat_print";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = @"E:\Project\obsatec 유치원장부\code\lanrerelKindergartenMain\bin\Debug\lanrerelKindergartenMain.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(754, 494);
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
			this.panel1.Size = new System.Drawing.Size(754, 494);
			this.panel1.TabIndex = 136;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(10, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(49, 23);
			this.label2.TabIndex = 146;
			this.label2.Text = "기간 :";
			// 
			// FormCodeYearStat
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(754, 530);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormCodeYearStat";
			this.ShowInTaskbar = false;
			this.Text = "지정 계정 년도별 통계";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormCodeManager_Load);
			this.Activated += new System.EventHandler(this.FormCodeYearStat_Activated);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormCodeManager_Load(object sender, System.EventArgs e)
		{
						
		}
		/// <summary>
		/// Before 2010, maps each listed code to the code used for that account back then, e.g.
		/// checkCode(2008, "511") gives "411". For 2010 onward, or for any unlisted code, the code
		/// comes back unchanged.
		/// </summary>
		private string checkCode(int ai_year, string as_code)
		{
			if(ai_year < 2010) //2010년 이전에 대해서만 처리.
			{
				if(as_code == "111")
				{
					return "112";
				}
				else if(as_code == "411")
				{
					return "111";
				}
				else if(as_code == "511")
				{
					return "411";
				}
				else if(as_code == "512")
				{
					return "412";
				}
				else if(as_code == "513")
				{
					return "413";
				}
				else if(as_code == "521")
				{
					return "421";
				}
				else if(as_code == "611")
				{
					return "511";
				}
				else if(as_code == "612")
				{
					return "512";
				}
				else if(as_code == "711")
				{
					return "611";
				}
				else if(as_code == "712")
				{
					return "612";
				}
			}

			return as_code;
		}
		private void loadData()
		{
			string sql = ""; //총 합계를 구하기 위함.
			int row = 0; //총 합계를 구하기 위함.
			int year =   comboBoxYearFrom.SelectedIndex + 2005;
			int toyear =  comboBoxYearTo.SelectedIndex + 2005;
			// Starting at 1 keeps the max column at 1.1 or more even when every yearly total is
			// zero.
			double dMax =1; //최대값.
			string dateF = "";
			string dateT = "";
			int iyear = 0;
			double hap = 0;
			string buff = "";
			string code = "";
			
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			dw_list.SetRedrawOff();
			dw_list.Reset();
	
			// Adds one row per year, both ends included; if the start year is after the end year,
			// no rows are added.
			for(int i= year; i < toyear + 1; i++)
			{			
				row = dw_list.InsertRow(0);
					
				dw_list.SetItemString(row, "iodate", i.ToString() + " 년");
				
				// For 2008 this gives "20080000" to "20089999", which brackets every year, month
				// and day text of that year when the concatenated date columns are compared as
				// strings.
				dateF = i.ToString() + "0000";//시작 날짜 구하기.
				iyear = i;
				dateT = iyear.ToString() + "9999";
				
				
				sql = " select ";
				sql += "		sum (noteMoney) ";
				sql += "	from ";
				sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				sql += "	where ";
				sql += "		dataType = ? ";
				sql += "		and noteid = ?";
				
				// The year remapping in checkCode applies only when the first account type is
				// selected.
				if(comboBoxCodeType.SelectedIndex == 0) //세입계정...
				{
					code = checkCode(i,is_sCode);
				}
				else
				{
					code = is_sCode;
				}
				sql += "		and sCode = ? ";
				 
				sql +=  "		and noteDateYear + noteDateMonth + noteDateDay between ? and ?";
				
				// OleDb binds parameters by position, so the AddWithValue calls must follow the
				// order of the ? marks; their names are not used for matching.
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@dataType", is_type);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.AddWithValue("@sCode", code);
				oleDbCommand1.Parameters.AddWithValue("@dateF", dateF);
				oleDbCommand1.Parameters.AddWithValue("@dateT", dateT);
				// SUM over no matching rows yields DBNull, whose ToString is empty, so that year's
				// total becomes 0.
				buff = (oleDbCommand1.ExecuteScalar()).ToString().Trim();
				
				if(buff == "")
				{
					hap = 0;
				}
				else
				{
					hap = Convert.ToInt32(buff);
				}
				oleDbCommand1.Dispose();
						
				dw_list.SetItemDouble(row, "amoney", hap);

				if(	dMax < hap)
				{
					dMax = hap;
				}
				
			}
				
			// DataWindow rows are 1-based. Every row gets the same scale value, 110% of the
			// largest total, e.g. a largest total of 50000 gives 55000.
			for(int i = 1; i < dw_list.RowCount + 1; i++)
			{
				dw_list.SetItemDouble(i,"max",dMax * 1.1);
			}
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
			if(ib_load) return;

			loadData();
		}

		private void labelPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				dw_list.PrintDialog(true);
			}
			catch(Exception)
			{
				MessageBox.Show("프린트에 문제가 있습니다.", "obsatec 간편장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// The title is hidden after the print dialog, whether printing succeeded or failed.
			dw_list.Modify("t_title.visible = '0'");
		}

		private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
	
			// This handler is attached to both the start-year combo and the DataWindow, so F8
			// prints from either.
			if(e.KeyCode == Keys.F8)
			{
				labelPrint_Click(sender, null);
			}
		}

		/// <summary>
		/// Runs on every activation, not only the first. Each time it resets the account type to
		/// the first item and queries again while the loading form is shown.
		/// </summary>
		private void FormCodeYearStat_Activated(object sender, System.EventArgs e)
		{
			//로띵 폼을 보여준다.
			FormLoading ff = new FormLoading();
			ff.Show();
			
			comboBoxCodeType.SelectedIndex = 0;

			//자료 조회....
			loadData();
			
			ff.Close();
		}

		private void comboBoxYearTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_load) return;

			loadData();
		}

		private void textBoxCodeName_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			string sql = "";
			
			FormCodeTree ff = new FormCodeTree(comboBoxCodeType.SelectedIndex,2012,3);
			ff.ShowDialog();
			
			string tcode = ff.getACode();
			
			// An empty code from the dialog leaves the account, type and report unchanged.
			if(tcode == "")
			{
				return;
			}
			
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
		
			sql = " select ";
			sql += "		scode,sCodeText ";
			sql += " from ";
			sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			sql += "	where ";
			sql += "		noteid = ? and ";
			// Code names are always looked up in the 2012 code table, whatever years are selected.
			sql += "		c_year = '2012' and "; //학교 회계연도
			sql += "		acode = ?"; 
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			oleDbCommand1.Parameters.AddWithValue("@acode", tcode);
			System.Data.OleDb.OleDbDataReader dataReader = oleDbCommand1.ExecuteReader();
			
			// If several rows match, the last one's code and name are kept, and the title is
			// rebuilt from that name.
			while(dataReader.Read())
			{
				is_sCode = dataReader.GetString(0);
				is_code = is_sCode;
				this.textBoxCodeName.Text = dataReader.GetString(1);
				
				dw_list.Modify("t_title.text = '" + textBoxCodeName.Text +  " 계정 년도별 통계'");
			}
			dataReader.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
  
			if(tcode.Trim() != "")
			{
				// The first character of the chosen code becomes the dataType filter before the
				// report is reloaded.
				is_type = tcode.Substring(0,1);
				loadData();
			}
		}

		private void textBoxCodeName_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		
	}
}
