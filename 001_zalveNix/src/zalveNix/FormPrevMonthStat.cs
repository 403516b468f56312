/*
 * Shows, for a chosen year and month, each account code's ledger entries for that month next to
 * those of the month before, in one DataWindow. The constructor fills the year and month lists
 * while ib_load is set, so their change handlers do nothing until setup ends. The first query runs
 * when the form is activated. Changing the year, month or type, or picking an account, calls
 * loadData. loadData either handles the picked code or reads every code of the current type from
 * codeTable, then calls loadCodeData once for each code. loadCodeData sizes a block of rows and
 * fills the previous-month columns (suffix 1) and this-month columns (suffix 2) side by side.
 * Every method shares oleDbConnection1, opens it if it is closed and closes it when done.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Sybase.DataWindow;
using System.Text;
using System.Diagnostics;


namespace zalveNix
{
	/// <summary>
	/// Summary description for FormPrevMonthStat.
	/// </summary>
	public class FormPrevMonthStat : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel2;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Not read by any method shown here.
		/// </summary>
		private int ii_radio = 1;

		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label labelPrint;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxCodeName;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxCodeType;
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// Empty means "all accounts", so loadData iterates every code. A value set by the account
		/// picker makes it load only that code.
		/// </summary>
		string is_sCode = "";  // 서브 계정, sCode
		string is_dCode = "99";  // 계정, 기본 값 99이면 모든 계정 
		string is_code = "";  // 계정, nDepth 에 따라 scode 와 dcode를 남김
		string is_dCodeText = "";

		/// <summary>
		/// Bound as the dataType/type query parameter. It is set from comboBoxCodeType (index 0
		/// gives "1", otherwise "2") or from the first character of a picked code.
		/// </summary>
		string is_type = "1"; // type 수입 또는 지출 0:모두, 1:수입, 2:지출

		/// <summary>
		/// True while the constructor sets the initial combo indexes. The SelectedIndexChanged
		/// handlers check it and return, so setup does not start a database query.
		/// </summary>
		bool ib_load = true;

		private System.ComponentModel.Container components = null;

		public FormPrevMonthStat()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string as_path = Application.StartupPath;;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;


			// This replaces the designer's LibraryList with the library file in the application's
			// startup folder.
			dw_list.LibraryList = as_path + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_prev_month";

			ib_load = true;

			// The year list covers 2005 to 2100, so a year's list index equals the year minus
			// 2005. Every handler relies on that offset when it reads comboBoxYear.SelectedIndex.
			for (int li_count = 2005; li_count < 2101; li_count++)
			{
				comboBoxYear.Items.Add(li_count.ToString() + " 년");
			}

			// For example, in 2013 this selects index 8, the "2013 년" item.
			comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;

			comboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;

			// With ib_load still true, the type handler returns early, and is_type keeps its
			// default "1", which matches index 0.
			comboBoxCodeType.SelectedIndex = 0;
			ib_load = false;

		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPrevMonthStat));
			this.panel2 = new System.Windows.Forms.Panel();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxCodeType = new System.Windows.Forms.ComboBox();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.textBoxCodeName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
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
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.comboBoxCodeType);
			this.panel2.Controls.Add(this.comboBoxMonth);
			this.panel2.Controls.Add(this.textBoxCodeName);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.labelPrint);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(722, 36);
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
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(11, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(49, 23);
			this.label2.TabIndex = 145;
			this.label2.Text = "년월 :";
			// 
			// comboBoxCodeType
			// 
			this.comboBoxCodeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCodeType.Items.AddRange(new object[] {
																  "수입",
																  "지출"});
			this.comboBoxCodeType.Location = new System.Drawing.Point(242, 8);
			this.comboBoxCodeType.Name = "comboBoxCodeType";
			this.comboBoxCodeType.Size = new System.Drawing.Size(63, 20);
			this.comboBoxCodeType.TabIndex = 144;
			this.comboBoxCodeType.SelectedIndexChanged += new System.EventHandler(this.comboBoxCodeType_SelectedIndexChanged);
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
			this.comboBoxMonth.Location = new System.Drawing.Point(123, 8);
			this.comboBoxMonth.MaxDropDownItems = 12;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(70, 20);
			this.comboBoxMonth.TabIndex = 143;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
			// 
			// textBoxCodeName
			// 
			this.textBoxCodeName.Location = new System.Drawing.Point(307, 7);
			this.textBoxCodeName.Name = "textBoxCodeName";
			this.textBoxCodeName.Size = new System.Drawing.Size(149, 21);
			this.textBoxCodeName.TabIndex = 142;
			this.textBoxCodeName.Text = "모든 계정";
			this.textBoxCodeName.TextChanged += new System.EventHandler(this.textBoxCodeName_TextChanged);
			this.textBoxCodeName.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseUp);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(199, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 23);
			this.label1.TabIndex = 141;
			this.label1.Text = "계정 :";
			// 
			// labelPrint
			// 
			this.labelPrint.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelPrint.Image = ((System.Drawing.Image)(resources.GetObject("labelPrint.Image")));
			this.labelPrint.Location = new System.Drawing.Point(628, 7);
			this.labelPrint.Name = "labelPrint";
			this.labelPrint.Size = new System.Drawing.Size(76, 20);
			this.labelPrint.TabIndex = 129;
			this.labelPrint.Text = "프 린 트";
			this.labelPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelPrint.Click += new System.EventHandler(this.labelPrint_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_prev_month";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = @"E:\Project\초록별 유치원장부\code\lanrerelKindergartenMain\bin\Debug\lanrerelKindergartenMain.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(722, 499);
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
			this.panel1.Size = new System.Drawing.Size(722, 499);
			this.panel1.TabIndex = 136;
			// 
			// FormPrevMonthStat
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(722, 535);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormPrevMonthStat";
			this.ShowInTaskbar = false;
			this.Text = "지난 달 대비 계정별 현황";
			this.Load += new System.EventHandler(this.FormCodeManager_Load);
			this.Activated += new System.EventHandler(this.FormPrevMonthStat_Activated);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void FormCodeManager_Load(object sender, System.EventArgs e)
		{
			
		}

		private OleDbCommand createCommand(string as_sql, ArrayList al_param)
		{
			OleDbCommand lo_command = new OleDbCommand(as_sql, oleDbConnection1);

			for (int li_param = 0; li_param < al_param.Count; li_param++)
			{
				lo_command.Parameters.AddWithValue("@p" + li_param.ToString(), al_param[li_param]);
			}

			return lo_command;
		}

		private void loadData()
		{
			//
			// 전체 부문을 가져옴
			//
			string ls_sql;
			ArrayList al_code = new ArrayList();
			ArrayList al_codeText = new ArrayList();
			ArrayList al_param = new ArrayList();

			int li_year = comboBoxYear.SelectedIndex + 2005;
			int li_month = comboBoxMonth.SelectedIndex + 1;


			// Redraw stays off while rows are inserted and filled, and it is turned back on at the
			// end. Reset clears the previous result, because loadCodeData appends after RowCount.
			dw_list.SetRedrawOff();
			dw_list.Reset();

			//
			// 특정 계정을 지정한 경우 계정에 대한 총계와 리스트를 만든다.
			//
			if (is_sCode != "")
			{
				loadCodeData(is_sCode, textBoxCodeName.Text);
			}
			else
			{ 

				//
				// 모든 계정에 대한 리스트를 만든다.
				//
				if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
					oleDbConnection1.Open();

				// Lists the account codes of the current type, excluding '999', for the code table
				// version that matches the selected date.
				ls_sql = " select ";
				ls_sql = ls_sql + "		scode, scodetext ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteid = ? and ";
				al_param.Add(FormZalveNixMain.is_password);

				// 2010 년 이전 까지
				if (li_year < 2010)
				{ 
					ls_sql = ls_sql + "		c_year = '2009' and ";
				}
				// 2012 년 2010 ~ 2011년 까지 
				else if (li_year < 2012)
				{
					ls_sql = ls_sql + "		c_year = '2010' and ";
				}
				// 2012년 03월 까지
				else if (li_year == 2012 && li_month < 3)
				{
					ls_sql = ls_sql + "		c_year = '2010' and ";

				}else
				{ 
					ls_sql = ls_sql + "		c_year = '2012' and ";
				}

				ls_sql = ls_sql + "		type = ? ";
				al_param.Add(is_type);
				ls_sql = ls_sql + "		and scode <> '999' ";


				oleDbCommand1 = createCommand(ls_sql, al_param);

				// All codes are read into the lists before any detail query runs. The reader is
				// then closed, and loadCodeData can use the same connection for its own commands.
				OleDbDataReader objResult = oleDbCommand1.ExecuteReader();

				while(objResult.Read())
				{
					al_code.Add(objResult.GetString(0));
					al_codeText.Add(objResult.GetString(1));
				}
				objResult.Close();
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();


				for (int li_count = 0; li_count < al_code.Count; li_count++)
				{ 
					loadCodeData(al_code[li_count].ToString(), al_codeText[li_count].ToString());
				}
			} 
					dw_list.SetRedrawOn();

					dw_list.Refresh();
		}

		/// <summary>
		/// Appends one block of rows for as_code. The block has as many rows as the larger of the
		/// two months' entry counts. Previous-month entries go into the ...1 columns and this
		/// month's entries into the ...2 columns, both starting at the block's first row and
		/// ordered by day. The shorter month leaves its remaining rows empty.
		/// </summary>
		private void loadCodeData(string as_code, string as_codeName)
		{
			string ls_sql = "";
			ArrayList al_param = new ArrayList();

			// 이 달의 총계
			int li_cTotal = 0;

			// 이 달의 총계
			int li_pTotal = 0;

			// 리스트 수
			int li_count  = 0;

			// 리스트 row 번호
			int li_row   = dw_list.RowCount + 1;

			int li_year  = comboBoxYear.SelectedIndex + 2005;
			int li_month = comboBoxMonth.SelectedIndex + 1;

			int li_pYear = li_year; // 지난 달의 년도
			int li_pMonth = li_month - 1; // 지난 달의 월

			//
			// 해당 월이 1월이라면 지난 달은 12월이 됨
			//
			if (li_pMonth == 0)
			{
				li_pYear --;
				li_pMonth = 12;
			}

			string ls_pMonth = li_pMonth.ToString();

			string ls_nMonth = li_month.ToString(); 

			// Months are compared as two-character strings, so 3 becomes "03".
			if (ls_pMonth.Length == 1)
				ls_pMonth = "0" + li_pMonth.ToString();


			if (ls_nMonth.Length == 1)
				ls_nMonth = "0" + li_month.ToString();




			//
			// 해당 년월을 표기
			//
			dw_list.Modify("t_prev.text = '" + li_pMonth.ToString() + " 월 통계'");
			dw_list.Modify("t_this.text = '" + li_month.ToString() + " 월 통계'");


			


			//
			// 해당 계정에 대한 소계
			//
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			// Counts the entries of the previous month. This count goes into li_cTotal, and the
			// next query's count for this month goes into li_pTotal. Only the larger of the two is
			// used.
			ls_sql = " select ";
			ls_sql = ls_sql + "		count (*) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix +  " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		dataType = ? ";
			ls_sql = ls_sql + "		and noteid = ?";
			ls_sql = ls_sql + "		and noteDateYear  = ?";
			ls_sql = ls_sql + "		and noteDateMonth = ? ";
			al_param.Clear();
			al_param.Add(is_type);
			al_param.Add(FormZalveNixMain.is_password);
			al_param.Add(li_pYear.ToString());
			al_param.Add(ls_pMonth);


			// 수입
			if (is_type == "1")
			{
				ls_sql = ls_sql + "		and sCode = ? ";
				al_param.Add(as_code);
			}

			// 지출, 
			// 2012년 4월 이 후 거나 
			else
			if (li_pYear != 2012 || li_pYear == 2012 && 
				Convert.ToInt32(ls_pMonth) > 2 ||
				li_pYear == 2012 && 
				li_month < 3)
			{
				ls_sql = ls_sql + "		and sCode = ? ";
				al_param.Add(as_code);

			} else
			{ 
				if (as_code == "132")
				{ 
					ls_sql = ls_sql + "		and (sCode = '132' or sCode = '133' or sCode = '134') ";
				}else if (as_code == "133")
				{ 
					ls_sql = ls_sql + "		and sCode = '135'  ";
				} else if(as_code ==  "134")
				{ 
					ls_sql = ls_sql + "		and sCode = '136'  ";
				}else if(as_code == "135")
				{ 
					ls_sql = ls_sql + "		and sCode = '137'  ";
				} else
				{ 
					ls_sql = ls_sql + "		and sCode = ? ";
					al_param.Add(as_code);
				}
			}

			oleDbCommand1 = createCommand(ls_sql, al_param);

			li_cTotal = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());

			oleDbCommand1.Dispose();



			//
			// 해당 계정에 대한 소계
			//
			ls_sql = " select ";
			ls_sql = ls_sql + "		count (*) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix +  " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		dataType = ? ";
			ls_sql = ls_sql + "		and noteid = ?";
			ls_sql = ls_sql + "		and noteDateYear  = ?";
			ls_sql = ls_sql + "		and noteDateMonth = ? ";
			al_param.Clear();
			al_param.Add(is_type);
			al_param.Add(FormZalveNixMain.is_password);
			al_param.Add(li_year.ToString());
			al_param.Add(ls_nMonth);

			// 수입
			if (is_type == "1")
			{
				ls_sql = ls_sql + "		and sCode = ? ";
				al_param.Add(as_code);
			}
			// 지출, 
			// 2012년 4월 이 후 거나 
			else
			if (li_year != 2012 || li_year == 2012 && Convert.ToInt32(ls_nMonth) > 2 ||
				li_pYear == 2012 && 
				li_month < 3)
			{
				ls_sql = ls_sql + "		and sCode = ? ";
				al_param.Add(as_code);
			} else
			{ 
				if (as_code == "132")
				{ 
					ls_sql = ls_sql + "		and (sCode = '132' or sCode = '133' or sCode = '134') ";
				}else if (as_code == "133")
				{ 
					ls_sql = ls_sql + "		and sCode = '135'  ";
				} else if(as_code ==  "134")
				{ 
					ls_sql = ls_sql + "		and sCode = '136'  ";
				}else if(as_code == "135")
				{ 
					ls_sql = ls_sql + "		and sCode = '137'  ";
				} else
				{ 
					ls_sql = ls_sql + "		and sCode = ? ";
					al_param.Add(as_code);
				}
			}

			oleDbCommand1 = createCommand(ls_sql, al_param);

			li_pTotal = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());

			oleDbCommand1.Dispose();

			//
			// 총계를 열의 수 만큼 줄 바꿈을 해주기 위한 변수
			//
			// 지난 달보다 이번 달 리스트의 갯수가 많음
			if(li_pTotal < li_cTotal)
				li_count = li_cTotal;
			else
				li_count = li_pTotal;


			// If earlier codes filled rows 1 to 5, li_row is 6 and rows 6 to 12 are inserted. Rows
			// 6 to 8 get last month's entries and rows 6 to 12 get this month's.
			for (int li_loop = 0; li_loop < li_count; li_loop++)
			{
				dw_list.InsertRow(li_row + li_loop);
			}


			//
			// 지난 달 리스트 
			//
			ls_sql = " select ";
			ls_sql = ls_sql + "		noteDateDay, noteMemo, noteMoney, minus ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix +  " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		dataType = ? ";
			ls_sql = ls_sql + "		and noteid = ?";
			ls_sql = ls_sql + "		and noteDateYear  = ?";
			ls_sql = ls_sql + "		and noteDateMonth = ? ";
			al_param.Clear();
			al_param.Add(is_type);
			al_param.Add(FormZalveNixMain.is_password);
			al_param.Add(li_pYear.ToString());
			al_param.Add(ls_pMonth);

			// 수입
			if (is_type == "1")
			{
				ls_sql = ls_sql + "		and sCode = ? ";
				al_param.Add(as_code);
			}

			// 지출, 
			// 2012년 4월 이 후 거나 
			else
			if (li_pYear != 2012 || li_pYear == 2012 && Convert.ToInt32
				(ls_pMonth) > 2  ||
				li_pYear == 2012 && 
				li_month < 3)
			{
				ls_sql = ls_sql + "		and sCode = ? ";
				al_param.Add(as_code);

			} else
			{ 
				if (as_code == "132")
				{ 
					ls_sql = ls_sql + "		and (sCode = '132' or sCode = '133' or sCode = '134') ";
				}else if (as_code == "133")
				{ 
					ls_sql = ls_sql + "		and sCode = '135'  ";
				} else if(as_code ==  "134")
				{ 
					ls_sql = ls_sql + "		and sCode = '136'  ";
				}else if(as_code == "135")
				{ 
					ls_sql = ls_sql + "		and sCode = '137'  ";
				} else
				{ 
					ls_sql = ls_sql + "		and sCode = ? ";
					al_param.Add(as_code);
				}
			}

			ls_sql = ls_sql + "	order by noteDateDay asc ";

			oleDbCommand1 = createCommand(ls_sql, al_param);

			OleDbDataReader objResult1 = oleDbCommand1.ExecuteReader();

			int li_detailCount = 0;
			while(objResult1.Read())
			{
				dw_list.SetItemDouble(li_row + li_detailCount, "noteday1", Convert.ToInt32(objResult1.GetString(0)));
				// Line breaks are removed from the memo so each entry stays on one row.
				dw_list.SetItemString(li_row + li_detailCount, "notememo1", objResult1.GetString(1).Replace("\r\n", ""));

				dw_list.SetItemString(li_row + li_detailCount, "scodetext", as_codeName);

				// When minus is "N", realmoney1 is the positive amount; for any other value it is
				// negated. money1 always holds the amount as stored.
				if (objResult1.GetString(3) == "N")
				{ 
					dw_list.SetItemDouble(li_row + li_detailCount, "realmoney1", objResult1.GetInt32(2));
					dw_list.SetItemDouble(li_row + li_detailCount, "money1", objResult1.GetInt32(2));
				}
				else
				{ 
					dw_list.SetItemDouble(li_row + li_detailCount, "realmoney1", -objResult1.GetInt32(2));
					dw_list.SetItemDouble(li_row + li_detailCount, "money1", objResult1.GetInt32(2));
				}

				li_detailCount++;
			}

			objResult1.Close();
			oleDbCommand1.Dispose();

			//
			// 이번 달 리스트 
			//
			ls_sql = " select ";
			ls_sql = ls_sql + "		noteDateDay, noteMemo, noteMoney, minus ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix +  " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		dataType = ? ";
			ls_sql = ls_sql + "		and noteid = ?";
			ls_sql = ls_sql + "		and noteDateYear  = ?";
			ls_sql = ls_sql + "		and noteDateMonth = ? ";
			al_param.Clear();
			al_param.Add(is_type);
			al_param.Add(FormZalveNixMain.is_password);
			al_param.Add(li_year.ToString());
			al_param.Add(ls_nMonth);

			// 수입
			if (is_type == "1")
			{
				ls_sql = ls_sql + "		and sCode = ? ";
				al_param.Add(as_code);
			}

			// 지출, 
			// 2012년 4월 이 후 거나 
			else
			if (li_year != 2012 || li_year == 2012 && Convert.ToInt32(ls_nMonth) > 2  ||
				li_pYear == 2012 && 
				li_month < 3)
			{
				ls_sql = ls_sql + "		and sCode = ? ";
				al_param.Add(as_code);
			}else
			{ 
				if (as_code == "132")
				{ 
					ls_sql = ls_sql + "		and (sCode = '132' or sCode = '133' or sCode = '134') ";
				}else if (as_code == "133")
				{ 
					ls_sql = ls_sql + "		and sCode = '135'  ";
				} else if(as_code ==  "134")
				{ 
					ls_sql = ls_sql + "		and sCode = '136'  ";
				}else if(as_code == "135")
				{ 
					ls_sql = ls_sql + "		and sCode = '137'  ";
				} else
				{ 
					ls_sql = ls_sql + "		and sCode = ? ";
					al_param.Add(as_code);
				}
			}
			// Day order matches the previous-month list, so both months' entries line up from the
			// block's first row.
			ls_sql = ls_sql + "	order by noteDateDay asc ";

			oleDbCommand1 = createCommand(ls_sql, al_param);

			objResult1 = oleDbCommand1.ExecuteReader();

			li_detailCount = 0;
			while(objResult1.Read())
			{
				dw_list.SetItemDouble(li_row + li_detailCount, "noteday2", Convert.ToInt32(objResult1.GetString(0)));
				dw_list.SetItemString(li_row + li_detailCount, "notememo2", objResult1.GetString(1).Replace("\r\n", ""));

				dw_list.SetItemString(li_row + li_detailCount, "scodetext", as_codeName);

				if (objResult1.GetString(3) == "N")
				{ 
					dw_list.SetItemDouble(li_row + li_detailCount, "realmoney2", objResult1.GetInt32(2));
					dw_list.SetItemDouble(li_row + li_detailCount, "money2", objResult1.GetInt32(2));
				}
				else
				{ 
					dw_list.SetItemDouble(li_row + li_detailCount, "money2", objResult1.GetInt32(2));
					dw_list.SetItemDouble(li_row + li_detailCount, "realmoney2", -objResult1.GetInt32(2));
				}

				li_detailCount++;
			}

			objResult1.Close();
			oleDbCommand1.Dispose();

			// The connection is closed after each code, and the next call to loadCodeData reopens
			// it.
			oleDbConnection1.Close();

		}


		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{

		}


		private void dw_list_RowFocusChanging(object sender, Sybase.DataWindow.RowFocusChangingEventArgs e)
		{

		}


		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_load)
				return;

			loadData();
		}

		private void labelPrint_Click(object sender, System.EventArgs e)
		{
			// Not used below.
			string ls_year = comboBoxYear.SelectedItem.ToString().Substring(0,4);

			try
			{
				// If printing throws, a warning is shown. In either case, execution continues to
				// the Modify call after the try block.
				dw_list.PrintDialog(true);
			}
			catch(Exception)
			{
				MessageBox.Show("프린트에 문제가 있습니다.", "초록별 간편장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			dw_list.Modify("t_title.visible = '0'");
		}



		/// <summary>
		/// This handler is also attached to comboBoxYear.KeyDown, so F8 prints from the year list
		/// too. It passes null event arguments, which labelPrint_Click does not read.
		/// </summary>
		private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F8 Key
			if(e.KeyCode == Keys.F8)
			{
				labelPrint_Click(sender, null);
			}
		}

		private void FormPrevMonthStat_Activated(object sender, System.EventArgs e)
		{
			// A loading form is shown only for the duration of the query. This runs each time the
			// form is activated, so the list is reloaded each time.
			FormLoading frm = new FormLoading();

			frm.Show();
			loadData();
			frm.Close();
		}

		private void checkBoxIncludePaid_CheckedChanged(object sender, System.EventArgs e)
		{
			loadData();

		}

		/// <summary>
		/// Opens the account tree modally with the type index and the selected year and month, then
		/// reads the picked code. An empty pick leaves the filter unchanged.
		/// </summary>
		private void textBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			string ls_sql;
			ArrayList al_param = new ArrayList();

			int li_year = comboBoxYear.SelectedIndex + 2005;
			int li_month = comboBoxMonth.SelectedIndex + 1;

			FormCodeTree code = new FormCodeTree(comboBoxCodeType.SelectedIndex, li_year, li_month);

			code.ShowDialog();

			string temp = code.getACode();

			if(temp == "")
				return;

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql = ls_sql + "		scode,sCodeText ";
			ls_sql = ls_sql + " from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = ? and ";
			al_param.Add(FormZalveNixMain.is_password);

			// 2010 년 이전 까지
			if (li_year < 2010)
			{ 
				ls_sql = ls_sql + "		c_year = '2009'  ";
			}
			// 2012 년 2010 ~ 2011년 까지 
			else if (li_year < 2012)
			{
				ls_sql = ls_sql + "		c_year = '2010'  ";
			}
			// 2012년 03월 까지
			else if (li_year == 2012 && li_month < 3)
			{
				ls_sql = ls_sql + "		c_year = '2010'  ";

			}else
			{ 
				ls_sql = ls_sql + "		c_year = '2012'  ";
			}
			ls_sql = ls_sql + "		and acode = ? ";
			al_param.Add(temp);


			oleDbCommand1 = createCommand(ls_sql, al_param);
			OleDbDataReader objResult = oleDbCommand1.ExecuteReader();

			// If several rows match, the last row read sets the code and the name shown.
			while(objResult.Read())
			{
				is_sCode = objResult.GetString(0);
				is_code = is_sCode;
				textBoxCodeName.Text = objResult.GetString(1);
			}

			objResult.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			
			// The first character of the picked code becomes the entry type used by later queries,
			// and the list is reloaded for the chosen code.
			if (temp.Trim() != "")
			{ 
				is_type = temp.Substring(0,1);
				loadData();
			}

		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_load)
				return;

			loadData();
		}

		private void comboBoxCodeType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_load)
				return;

			// Changing the type resets the filter to all accounts, because a code picked under the
			// other type would not match.
			if (comboBoxCodeType.SelectedIndex == 0)
				is_type = "1";
			else
				is_type = "2";

			is_sCode = "";
			is_dCode = "99";
			textBoxCodeName.Text = "모든 계정";
			loadData();
		}

		private void textBoxCodeName_TextChanged(object sender, System.EventArgs e)
		{
			
		}

	}
}
