/*
 * Shows a grid of government-subsidy entries for one year, loaded from addGovTable and kept in
 * step with the cash-book table noteData. readDw fills the grid, and every action ends by calling
 * it again so the grid matches the database. Each grid row has a row_status flag: "I" for a row
 * typed in with the new-entry button, "A" for a row imported from the cash book by
 * buttonAuto_Click, and "U" for a loaded row the user has edited. saveNote uses this flag to
 * choose between insert and update, and buttonDelete_Click uses it to tell unsaved rows from
 * stored ones. All queries share one OleDb connection, which each method opens if it is closed and
 * closes when it is done.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using zalveNix;
using Sybase.DataWindow;

#endregion

namespace zalveNix
{
	/// <summary>
	/// FormGovAddList에 대한 요약 설명입니다.
	/// </summary>
	public class FormGovAddList:Form
	{
		private DataWindowControl dw_list;
		private Button buttonDelete;
		private Button buttonUpdate;
		private Button buttonPrint;
		/// <summary>
		/// Set to true while readDw fills the grid, so that the ItemChanged and ItemFocusChanged
		/// handlers return at once instead of marking loaded rows "U" or opening the account
		/// picker.
		/// </summary>
		private bool ib_retrieve = false;
		/// <summary>
		/// Set to true only after a delete or save has written to the database; other code reads it
		/// through getSaveCheck.
		/// </summary>
		private bool ib_save = false;

		private OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced by a new command for each query and disposed after use; all of these commands
		/// run on oleDbConnection1.
		/// </summary>
		private OleDbCommand oleDbCommand1;
		private ComboBox comboBoxYear;
		private Button button1;
		private ComboBox comboBoxMonth;
		private Button buttonAuto;
		private Panel panel1;
		private Panel panel2;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private System.ComponentModel.Container components = null;

		public FormGovAddList()
		{
			//
			// Windows Form 디자이너 지원을 위해 필요합니다.
			//
			InitializeComponent();

			string ls_path = Application.StartupPath;

			// The connection string and the library path are set here, after InitializeComponent,
			// so they replace the designer values: the .pbl library is found in the application's
			// startup folder.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = ls_path + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_govAdd";
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormGovAddList));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonAuto = new System.Windows.Forms.Button();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_govadd";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.HorizontalVertical;
			this.dw_list.Size = new System.Drawing.Size(1008, 360);
			this.dw_list.TabIndex = 4;
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonAuto
			// 
			this.buttonAuto.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonAuto.Location = new System.Drawing.Point(546, 8);
			this.buttonAuto.Name = "buttonAuto";
			this.buttonAuto.Size = new System.Drawing.Size(84, 23);
			this.buttonAuto.TabIndex = 10;
			this.buttonAuto.Text = "자동 생성";
			this.buttonAuto.Click += new System.EventHandler(this.buttonAuto_Click);
			// 
			// comboBoxMonth
			// 
			this.comboBoxMonth.Cursor = System.Windows.Forms.Cursors.Hand;
			this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMonth.Items.AddRange(new object[] {
															   "1 월 현금 출납부로",
															   "2 월 현금 출납부로",
															   "3 월 현금 출납부로",
															   "4 월 현금 출납부로",
															   "5 월 현금 출납부로",
															   "6 월 현금 출납부로",
															   "7 월 현금 출납부로",
															   "8 월 현금 출납부로",
															   "9 월 현금 출납부로",
															   "10 월 현금 출납부로",
															   "11 월 현금 출납부로",
															   "12 월 현금 출납부로"});
			this.comboBoxMonth.Location = new System.Drawing.Point(405, 10);
			this.comboBoxMonth.MaxDropDownItems = 12;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(138, 20);
			this.comboBoxMonth.TabIndex = 9;
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Location = new System.Drawing.Point(652, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(78, 23);
			this.button1.TabIndex = 8;
			this.button1.Text = "새로 작성";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// comboBoxYear
			// 
			this.comboBoxYear.Cursor = System.Windows.Forms.Cursors.Hand;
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
			this.comboBoxYear.Location = new System.Drawing.Point(9, 11);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(70, 20);
			this.comboBoxYear.TabIndex = 7;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(82, 9);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(65, 23);
			this.buttonPrint.TabIndex = 2;
			this.buttonPrint.Text = "인 쇄";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonUpdate.Location = new System.Drawing.Point(797, 8);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(60, 23);
			this.buttonUpdate.TabIndex = 1;
			this.buttonUpdate.Text = "저 장";
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDelete.Location = new System.Drawing.Point(733, 8);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(62, 23);
			this.buttonDelete.TabIndex = 0;
			this.buttonDelete.Text = "삭 제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.buttonAuto);
			this.panel1.Controls.Add(this.buttonUpdate);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1008, 118);
			this.panel1.TabIndex = 6;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 118);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1008, 360);
			this.panel2.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.LightGray;
			this.label1.Location = new System.Drawing.Point(22, 47);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(835, 14);
			this.label1.TabIndex = 11;
			this.label1.Text = "[자동 생성] 클릭시 \'411 보육료 수입\', \'511 인건비 보조금\', \'512 기본보육료\', \'513 기타지원금\', \'521 자본보조금" +
				"\' 세입 계정을 자동으로 불러옵니다.";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.LightGray;
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Location = new System.Drawing.Point(9, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(849, 29);
			this.label2.TabIndex = 12;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.LightGray;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Location = new System.Drawing.Point(9, 71);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(849, 39);
			this.label3.TabIndex = 13;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.LightGray;
			this.label4.Location = new System.Drawing.Point(26, 78);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(794, 25);
			this.label4.TabIndex = 14;
			this.label4.Text = "단 \'411 보육료 수입\' 세입 계정이면서 보육료 수입 대장과 연동된 것은 부모님 자부담으로 인식하여 정부 보조금 대장으로는 불러오지 않으며, 만약 수" +
				"업료 대장과 연동되지 않은 \'411 보육료 수입\' 세입 계정의 자료는 정부 보조금 명세서로 불러옵니다.";
			// 
			// FormGovAddList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 478);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormGovAddList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "정부 보조금 명세서";
			this.Load += new System.EventHandler(this.FormGovAddList_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void readDw()
		{
			string ls_sql = "";
			int ll_row = 0;
			int ll_money = 0;
			// The year combo lists 2006 to 2099 in order, so the index plus 2006 gives the year;
			// for example, index 3 gives 2009.
			int li_year = comboBoxYear.SelectedIndex + 2006;

			// The connection is opened only when it is closed and is closed again at the end, so a
			// method that calls readDw after closing its own connection still works.
			if (oleDbConnection1.State == ConnectionState.Closed)
				oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql += "		addGovIndex, addDate, addText, addMoney, addOrg, addReason, ";
			ls_sql += "		dataStatus, dataStatusText, noteNo, sCode ";
			ls_sql += " from ";
			ls_sql += "		addGovTable" + FormZalveNixMain.is_postfix +" ";
			ls_sql += " where ";
			ls_sql += "		noteid = ? ";
			// addDate is an eight-character yyyyMMdd string, so the pattern "year%" (for example
			// "2009%") selects every entry of that year.
			ls_sql += "		and addDate like ? ";
			ls_sql += "	order by addDate asc ";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.Parameters.Add("addDate", li_year.ToString() + "%");
			OleDbDataReader dr = oleDbCommand1.ExecuteReader();

			// The flag is raised before Reset and the inserts so that the filling steps below
			// cannot start the row-status or account-picker logic.
			ib_retrieve = true;

			// InsertRow(0) appends a row at the end, so the grid keeps the query's ascending
			// addDate order.
			dw_list.Reset();
			while (dr.Read())
			{
				ll_row = dw_list.InsertRow(0);
				dw_list.SetItemDouble(ll_row, "addindex", dr.GetInt32(0));
				dw_list.SetItemString(ll_row, "adddate", dr.GetString(1));
				// Line breaks in the stored text are turned into spaces so that each entry fits on
				// one grid line.
				dw_list.SetItemString(ll_row, "addtext", dr.GetString(2).Replace("\r\n", " "));
				dw_list.SetItemString(ll_row, "addreason", dr.GetString(5));

				ll_money = dr.GetInt32(3);
				dw_list.SetItemDouble(ll_row, "addmoney", ll_money);
				dw_list.SetItemString(ll_row, "addorg", dr.GetString(4));
				dw_list.SetItemString(ll_row, "datastatus", dr.GetString(6).ToString ());
				dw_list.SetItemString(ll_row, "datastatustext", dr.GetString(7));
				// noteNo is kept as a string. saveNote compares it with "0" and changes it back
				// with Convert.ToInt32, and buttonDelete_Click also changes it back before
				// deleting the linked cash-book row.
				dw_list.SetItemString(ll_row, "noteNo", dr.GetInt32(8).ToString ());
				dw_list.SetItemDouble (ll_row, "sCode", dr.GetInt32 (9));
			}
			dr.Close();

			oleDbCommand1.Dispose();
			ib_retrieve = false;
			oleDbConnection1.Close();

			// This clears the modification flags set by the fill, so ModifiedCount in
			// buttonPrint_Click counts only the user's own edits.
			dw_list.ResetUpdateStatus();
		}

		private void FormGovAddList_Load(object sender, System.EventArgs e)
		{
			// Selects the current year and month; for a current year of 2010 the index is 4, which
			// is the fifth item, "2010 년".
			int li_year = DateTime.Now.Year - 2006;
			comboBoxYear.SelectedIndex = li_year;
			comboBoxMonth.SelectedIndex = System.DateTime.Now.Month - 1;
			readDw();
		}

		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			// The handler does nothing while readDw is filling the grid.
			if (ib_retrieve)
				return;

			// Entering the account column opens a code picker; the chosen account's code and text
			// are written into the current row.
			if (e.ColumnName == "scodetext")
			{
				string ls_scode = "";
				string ls_scodeText = "";
				string ls_sql = "";
				string ls_mcode = "";
				int li_year = comboBoxYear.SelectedIndex + 2006;
				// The picker gets the selected year; the 1 and 3 arguments are passed through
				// unchanged.
				FormCodeTree ll_Child = new FormCodeTree(1, li_year, 3);
				ll_Child.ShowDialog();
	
				string ls_acode = ll_Child.getACode();
				// An empty code means the picker was closed without a choice, so the row is left
				// as it was.
				if (ls_acode == "")
				{
					return;
				}

				if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
					oleDbConnection1.Open();

				ls_sql = " select ";
				ls_sql += "		scode,sCodeText,mcode ";
				ls_sql += " from ";
				ls_sql += "		codeTable" + FormZalveNixMain.is_postfix +" ";
				ls_sql += "	where ";
				ls_sql += "		acode = ? ";

				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.Add("acode", ls_acode);
				OleDbDataReader dr = oleDbCommand1.ExecuteReader();
				// If several codeTable rows share the acode, the values from the last row read are
				// kept.
				while (dr.Read())
				{
					ls_scode = dr.GetString(0);
					ls_scodeText = dr.GetString(1);
					ls_mcode = dr.GetString(2);
				}
				dr.Close();
				oleDbCommand1.Dispose();

				oleDbConnection1.Close();
		
				// An account whose mcode is "120" brings up a warning before the values are
				// written.
				if (ls_mcode == "120")
				{
					MessageBox.Show("예비비에는 업무 추진비를 추가할 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// scode is stored as a number, so the string code is converted; a non-numeric code
				// would throw here.
				dw_list.SetItemDouble(dw_list.CurrentRow, "sCode", Convert.ToInt32(ls_scode));
				dw_list.SetItemString(dw_list.CurrentRow, "sCodeText", ls_scodeText);
				// A new or imported row (I, A) keeps its status, so save still inserts it.
				if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
					dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
				// After an account is picked, focus moves to the next input column.
				dw_list.SetColumn("usetext");
			}
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			// AcceptText first commits any value still being typed, so the status and key fields
			// read below are current.
			dw_list.AcceptText();
			if (dw_list.RowCount == 0)
			{
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// A grid with rows but no current row (CurrentRow below 1) is also refused.
			if (dw_list.CurrentRow < 1)
			{
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// An "I" or "A" row exists only in the grid, so deleting it needs no database work;
			// after the Yes answer it is simply removed.
			if (dw_list.GetItemString(dw_list.CurrentRow,"row_status") == "I"
				|| dw_list.GetItemString(dw_list.CurrentRow,"row_status") == "A")
			{
				if (MessageBox.Show( "정말로 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				dw_list.DeleteRow(dw_list.CurrentRow);
				return;
			}

			string ls_sql = "";
			string ls_addDate, ls_text;
			double ll_ind;

			ll_ind = dw_list.GetItemDouble(dw_list.CurrentRow, "addindex");
			ls_addDate = dw_list.GetItemString(dw_list.CurrentRow, "addDate");
			ls_text = dw_list.GetItemString(dw_list.CurrentRow, "addText");

			// addDate is yyyyMMdd, so the three Substring calls show it as year/month/day in the
			// prompt.
			if (MessageBox.Show( "[" 
				+ ls_addDate.Substring(0, 4) + "/"
				+ ls_addDate.Substring(4, 2) + "/"
				+ ls_addDate.Substring(6, 2) + "] 일자의 자료 [" + ls_text + "] 정부 보조금 자료를 정말 삭제하시겠습니까 ?",
				FormZalveNixMain.is_ezTitle,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			// The stored entry is removed by its addGovIndex, limited to the current noteid.
			ls_sql = " delete from ";
			ls_sql += "		addGovTable" + FormZalveNixMain.is_postfix +" ";
			ls_sql += "	where ";
			ls_sql += "		addGovindex = ? ";
			ll_ind = dw_list.GetItemDouble(dw_list.CurrentRow, "addindex");
			ls_sql += "		and noteid = ? ";
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("addGovindex", ll_ind);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			// The linked cash-book row, found through the row's noteNo, is removed as well, so the
			// cash book no longer holds the subsidy income.
			ls_sql = " delete from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix +" ";
			ls_sql += "	where ";
			ls_sql += "		noteno = ? ";
			ls_sql += "		and noteid = ? ";
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteno", Convert.ToInt32 (dw_list.GetItemString(dw_list.CurrentRow, "noteno")));
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			// The grid is read again before the parent's cash view is reloaded, so both reflect
			// the deletions.
			readDw();

			((FormZalveNixMain)(this.MdiParent)).reloadCashByCharge();

			ib_save = true;
		}

		/// <summary>
		/// Returns true once this form has deleted or saved data; it stays true for the rest of the
		/// form's life.
		/// </summary>
		public bool getSaveCheck()
		{
			return ib_save;
		}


		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if (ib_retrieve)
				return;

			// Only unchanged rows become "U". "I" and "A" rows keep their status, so saveNote
			// still inserts them.
			if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
			{
				dw_list.SetItemString(dw_list.CurrentRow,"row_status","U");
			}
		}

		private void buttonUpdate_Click(object sender, System.EventArgs e)
		{
			saveNote();
		}

		/// <summary>
		/// saveNote works in two passes: the first pass checks every row and writes nothing, and
		/// the second pass writes the "I", "A" and "U" rows.
		/// </summary>
		private void saveNote()
		{
			string ls_sql = "";
			int li_chk = 0;

			dw_list.AcceptText();

			// DataWindow rows are numbered from 1, so the loop runs from 1 to RowCount.
			for (int ii = 1; ii < dw_list.RowCount + 1; ii++)
			{
				// A typed-in row whose scode is still 0 (no account chosen) stops the save,
				// because the cash-book insert needs an account.
				if (dw_list.GetItemString(ii, "row_status") == "I"
					&& dw_list.GetItemDouble(ii, "scode") == 0)
				{
					MessageBox.Show("새로 작성한 자료중에 [계정] 을 선택하지않은 자료가 있습니다.\r\n\r\n[계정] 을 선택후 저장해주십시오.", 
						FormZalveNixMain.is_ezTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					return;
				}

				// Each row that will be written is counted and must have text, money, organisation
				// and reason filled in. The first gap found stops the whole save, so nothing is
				// written.
				if (dw_list.GetItemString(ii, "row_status") == "U"
					|| dw_list.GetItemString(ii, "row_status") == "I"
					|| dw_list.GetItemString(ii, "row_status") == "A")
				{
					li_chk += 1;

					if (dw_list.IsItemNull(ii, "addtext"))
					{
						MessageBox.Show("보조 내역을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 저장해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						return;
					}
					if (dw_list.IsItemNull(ii, "addmoney"))
					{
						MessageBox.Show("보조 금액을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 저장해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						return;
					}
					if (dw_list.IsItemNull(ii, "addorg"))
					{
						MessageBox.Show("보조 기관을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 저장해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						return;
					}
					if (dw_list.IsItemNull(ii, "addreason"))
					{
						MessageBox.Show("산출 기초를 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 저장해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
						return;
					}

				}
			}
			// When no row is flagged, the database is left untouched.
			if (li_chk == 0)
			{
				MessageBox.Show("내용이 정정된 자료가 없습니다.", FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}


			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			for (int ii = 1; ii < dw_list.RowCount + 1; ii++)
			{
				// "I" and "A" rows are inserted into addGovTable. Only "I" rows also get a new
				// noteData row, with a generated proof number and order.
				if (dw_list.GetItemString(ii, "row_status") == "I" || dw_list.GetItemString(ii, "row_status") == "A")
				{
					string ls_section = "1";
					string ls_max_no = "";
					int li_last_comma_loc = 0;
					int li_length = 0;
					int li_number = 0;
					string ls_temp = "";
					string ls_maxseq = "0";
					int li_noteOrder = 0;

					// The highest noteNo for this noteid is read. If the table has no rows, or the
					// result cannot be turned into a string, the value falls back to "0".
					ls_sql = " select ";
					ls_sql += "		max(noteNo) ";
					ls_sql += " from ";
					ls_sql += "		noteData" + FormZalveNixMain.is_postfix +" ";
					ls_sql += "	where ";
					ls_sql += "		noteid = ? ";
					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						ls_maxseq = oleDbCommand1.ExecuteScalar().ToString ();
					}
					catch (Exception)
					{
						ls_maxseq = "0";
					}
					oleDbCommand1.Dispose();
					
					if (ls_maxseq == "")
						ls_maxseq = "0";
					
					// The new cash-book row is placed after all existing ones: a largest noteNo of
					// 57 gives (57 + 1) * 10 = 580.
					li_noteOrder = ((Convert.ToInt32 (ls_maxseq) + 1) * 10);
	
					ls_sql = " select ";
					ls_sql += "		proofno ";
					ls_sql += "	from ";
					ls_sql += "		noteData" + FormZalveNixMain.is_postfix +" ";
					ls_sql += "	where ";
					ls_sql += "		dataType = '1'";
					ls_sql += "		and noteDateYear = ? ";
					ls_sql += "		and noteid = ? ";

					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
					// Proof numbers are read only from income rows (dataType '1') of the entry's
					// own year, which is taken from the first four characters of adddate.
					oleDbCommand1.Parameters.Add("noteDateYear", dw_list.GetItemString(ii, "adddate").Substring(0,4));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					OleDbDataReader dr = oleDbCommand1.ExecuteReader();
					int li_num = 0;
					int li_num1 = 0;
					ls_max_no = "0";
					// Keeps the largest proof number among this year's income entries. A longer
					// string wins outright; otherwise the two are compared as integers, and if
					// either is not numeric, as ordinal strings of equal length. With no rows the
					// start value "0" stays.
					while (dr.Read())
					{
						ls_temp = dr.GetString(0);
						if (ls_temp.Length > ls_max_no.Length)
						{
							ls_max_no = ls_temp;
						}
						else
						{
							try
							{
								li_num = Convert.ToInt32 (ls_temp);
								li_num1 = Convert.ToInt32 (ls_max_no);
								if (li_num > li_num1)
								{
									ls_max_no = ls_temp;
								}
							}
							catch (Exception)
							{
								if (ls_temp.Length == ls_max_no.Length && ls_temp.CompareTo(ls_max_no) > 0)
								{
									ls_max_no = ls_temp;
								}
							}
						}
					}
					dr.Close();
					oleDbCommand1.Dispose();

					// A hyphenated proof number is read as a prefix and a counter. The counter
					// after the first hyphen is increased by one, and the new number gets a prefix
					// of the current two-digit year and the zero-padded month. For example,
					// "xxxx-7" becomes "YYMM-8".
					if (ls_max_no.IndexOf("-") > 0)
					{
						li_length = ls_max_no.Length;
						li_last_comma_loc = ls_max_no.IndexOf("-");
						try
						{
							// If the part after the hyphen is not a number, a warning is shown and
							// the counter stays 0, so the new number ends in "-1".
							li_number = Convert.ToInt32 (ls_max_no.Substring(li_last_comma_loc+1, li_length - li_last_comma_loc-1));
						}
						catch (Exception)
						{
							MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						li_number = li_number + 1;
						ls_section = System.DateTime.Now.Year.ToString().Substring(2, 2);
						if (System.DateTime.Now.Month < 10)
						{
							ls_section = ls_section + "0" + System.DateTime.Now.Month.ToString();
						}
						else
						{
							ls_section += System.DateTime.Now.Month.ToString();
						}
						ls_section = ls_section + "-" + li_number.ToString();
					}
					else
					{
						// A plain number is increased by one, for example "42" becomes "43". A
						// value that is not a number brings up a warning, and the result is "1".
						try
						{
							li_number = Convert.ToInt32 (ls_max_no);
						}
						catch (Exception)
						{
							MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						li_number = li_number + 1;
						ls_section = li_number.ToString();
					}

					string ls_date = dw_list.GetItemString(ii, "adddate");
				


					// The grid amount is converted to a long integer; the cash book stores it
					// multiplied by 1000, as shown below.
					long ll_money = Convert.ToInt64 (dw_list.GetItemDouble(ii, "addmoney"));
					string ls_minus = "";
					string ls_dataType = "";
					string ls_printMemo = "";
					string ls_noteno = "0";

					ls_minus = "N";
					ls_dataType = "1";

					ls_printMemo = "수입 결의서";

					// Only rows typed in by the user ("I") get a new cash-book row. Its printDate
					// column holds a fixed memo text, and its minus flag is "N", so the amount
					// counts as income.
					if (dw_list.GetItemString(ii, "row_status") == "I")
					{

						ls_sql = " insert ";
						ls_sql +=	"	into noteData" + FormZalveNixMain.is_postfix +" ";
						ls_sql +=		"		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
						ls_sql +=	"	values ";
						ls_sql +=		"		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";


						oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);

						oleDbCommand1.Parameters.Add("noteDateYear", ls_date.Substring(0,4));
						oleDbCommand1.Parameters.Add("noteDateMonth", ls_date.Substring(4,2));
						oleDbCommand1.Parameters.Add("noteDateDay", ls_date.Substring(6,2));
						oleDbCommand1.Parameters.Add("noteMemo", dw_list.GetItemString(ii, "addtext"));
						oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemDouble(ii, "scode"));
						oleDbCommand1.Parameters.Add("proofNo", ls_section);
						// The grid holds amounts in thousands; for example, 150 in addmoney is
						// written as 150000 in noteMoney.
						oleDbCommand1.Parameters.Add("noteMoney", ll_money * 1000);
						oleDbCommand1.Parameters.Add("minus", ls_minus);
						oleDbCommand1.Parameters.Add("dataType", ls_dataType);
						oleDbCommand1.Parameters.Add("printDate", ls_printMemo);
						// ls_minus is reused here only to build the noteType value 11 after the
						// minus parameter has already been added.
						ls_minus = "11";
						int li = Convert.ToInt32(ls_minus);
						oleDbCommand1.Parameters.Add("noteType", li);
						oleDbCommand1.Parameters.Add("readyBudget", "N");
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("noteOrder", li_noteOrder.ToString ());

						// If the insert fails, the error is shown and saving stops; rows written
						// earlier in this loop stay written, and the grid is not read again.
						try
						{
							oleDbCommand1.ExecuteNonQuery();
						}
						catch (Exception el)
						{
							MessageBox.Show(el.Message);
							oleDbConnection1.Close();
							return;
						}

						oleDbCommand1.Dispose();

						// The highest noteNo after the insert is taken as the new row's number,
						// and it links the addGovTable entry written next to this cash-book row.
						ls_sql = " select ";
						ls_sql += "		max(noteNo) ";
						ls_sql += "	from ";
						ls_sql += "		noteData" + FormZalveNixMain.is_postfix +" ";
						ls_sql += "	where ";
						ls_sql += "		noteid = ? ";
						oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						try
						{
							ls_noteno = oleDbCommand1.ExecuteScalar().ToString ();
						}
						catch (Exception)
						{
							ls_noteno = "0";
						}
						oleDbCommand1.Dispose();

						((FormZalveNixMain)(this.MdiParent)).reloadCashByCharge();
					}

					// This insert runs for both "I" and "A" rows, with ls_noteno as the link to
					// the cash book; ls_noteno starts as "0" and changes only in the "I" branch
					// above.
					ls_sql = " insert into addGovTable" + FormZalveNixMain.is_postfix +" ";
					ls_sql += "		(addDate, addText, addMoney, addReason, addOrg, noteid, noteNo, sCode) ";
					ls_sql += " values ";
					ls_sql += "		(?, ?, ?, ?, ?, ?, ?, ?) ";
					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);

					oleDbCommand1.Parameters.Add("addDate", dw_list.GetItemString(ii, "addDate"));
					oleDbCommand1.Parameters.Add("addText", dw_list.GetItemString(ii, "addText"));
					oleDbCommand1.Parameters.Add("addMoney", dw_list.GetItemDouble(ii, "addMoney"));
					oleDbCommand1.Parameters.Add("addReason", dw_list.GetItemString(ii, "addReason"));
					oleDbCommand1.Parameters.Add("addOrg", dw_list.GetItemString(ii, "addOrg"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("noteNo", Convert.ToInt32 (ls_noteno));
					oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemDouble(ii, "scode"));
				
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
				else if (dw_list.GetItemString(ii, "row_status") == "U")
				{
					// When the entry is linked to the cash book (noteNo other than "0"), that
					// cash-book row gets the new amount (multiplied by 1000) and account.
					if (dw_list.GetItemString(ii, "noteNo") != "0")
					{
						ls_sql = " update ";
						ls_sql += "		noteData" + FormZalveNixMain.is_postfix +" ";
						ls_sql += "	set ";
						ls_sql += "		noteMoney = ?, ";
						ls_sql += "		sCode = ? ";
						ls_sql += "	where ";
						ls_sql += "		noteNo = ? ";
						oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);

						oleDbCommand1.Parameters.Add("noteMoney", Convert.ToInt64 (dw_list.GetItemDouble(ii, "addmoney")) * 1000);
						oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemDouble(ii, "scode"));
						oleDbCommand1.Parameters.Add("nodeNo", Convert.ToInt32 (dw_list.GetItemString(ii, "noteNo")));
				
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();

						((FormZalveNixMain)(this.MdiParent)).reloadCashByCharge();
					}
					// Every edited field of the stored entry is written back, matched by
					// addGovIndex and noteid.
					ls_sql = " update ";
					ls_sql += "		addGovTable" + FormZalveNixMain.is_postfix +" ";
					ls_sql += "	set ";
					ls_sql += "		addDate = ?, ";
					ls_sql += "		addText = ?, ";
					ls_sql += "		addMoney = ?, ";
					ls_sql += "		addReason = ?, ";
					ls_sql += "		addOrg = ?, ";
					ls_sql += "		dataStatus = ?, ";
					ls_sql += "		dataStatusText = ?, ";
					ls_sql += "		noteNo = ?, ";
					ls_sql += "		sCode = ? ";
					ls_sql += "	where ";
					ls_sql += "		addGovIndex = ? ";
					ls_sql += "		and noteid = ? ";
					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);

					oleDbCommand1.Parameters.Add("addDate", dw_list.GetItemString(ii, "addDate"));
					oleDbCommand1.Parameters.Add("addText", dw_list.GetItemString(ii, "addText"));
					oleDbCommand1.Parameters.Add("addMoney", dw_list.GetItemDouble(ii, "addMoney"));
					oleDbCommand1.Parameters.Add("addReason", dw_list.GetItemString(ii, "addReason"));
					oleDbCommand1.Parameters.Add("addOrg", dw_list.GetItemString(ii, "addOrg"));
					oleDbCommand1.Parameters.Add("dataStatus", dw_list.GetItemString(ii, "dataStatus"));
					oleDbCommand1.Parameters.Add("dataStatusText", dw_list.GetItemString(ii, "dataStatusText"));
					oleDbCommand1.Parameters.Add("nodeNo", Convert.ToInt32 (dw_list.GetItemString(ii, "noteNo")));
					oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemDouble(ii, "scode"));
					oleDbCommand1.Parameters.Add("addGovIndex", dw_list.GetItemDouble(ii, "addIndex"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}
			// The grid is read again, which also clears the "U" flags, because readDw rebuilds
			// every row.
			oleDbConnection1.Close();
			readDw();

			MessageBox.Show("정정된 내용을 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			ib_save = true;
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// Unsaved edits are not printed, because the print form reads from the database; the
			// user can choose to print anyway or cancel.
			if (dw_list.ModifiedCount > 0)
			{
				if (MessageBox.Show( "정정된 내용이 있습니다.\r\n\r\n프린터를 하기전에 우선 저장을하셔야합니다.\r\n\r\n정정된 내용을 적용하지않고 프린트하시겠습니까 ?",
					FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
			}
			// The print form gets the selected year as a string and the dw_printgovadd layout.
			int ll_year = comboBoxYear.SelectedIndex + 2006;
			FormPrint ll_print = new FormPrint("정부보조금", "dw_printgovadd", ll_year.ToString (), "정부 보조금 명세서 출력");
			ll_print.ShowDialog();
		}
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readDw();
		}

		#region Util Method

		/// <summary>
		/// Lets other forms refresh this grid after they change the tables it reads.
		/// </summary>
		public void reload()
		{
			readDw();
		}
		#endregion

		/// <summary>
		/// Builds today's date as yyyyMMdd, with zero-padded month and day, to match the addDate
		/// format.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			string ls_date = System.DateTime.Now.Year.ToString();
			if (System.DateTime.Now.Month < 10)
			{
				ls_date = ls_date + "0" + System.DateTime.Now.Month.ToString();
			}
			else
			{
				ls_date += System.DateTime.Now.Month.ToString();
			}
			if (System.DateTime.Now.Day < 10)
			{
				ls_date = ls_date + "0" + System.DateTime.Now.Day.ToString();
			}
			else
			{
				ls_date += System.DateTime.Now.Day.ToString();
			}

			// The new row is inserted at position 1, the top of the grid, and flagged "I" so that
			// saveNote inserts it.
			dw_list.InsertRow(1);
			dw_list.SetItemString(1, "row_status", "I");
			dw_list.SetItemString(1, "adddate", ls_date);
		}

		private void buttonDelete2_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonAuto_Click(object sender, System.EventArgs e)
		{
			// Answering No first rebuilds the grid from the database, which drops any unsaved
			// rows; answering Yes adds the imported rows to the current grid.
			if (MessageBox.Show( "현재 자료에다가 계속해서 새롭게 불러오시겠습니까 ?\r\n\r\n[아니오] 클릭시에는 현재 년도로 저장된 기본 자료들로 목록 형성 후 불러옵니다.",
				FormZalveNixMain.is_ezTitle,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				this.readDw();
			}

			string ls_sql = "";
			// The year index plus 2006 and the month index plus 1 make a yyyyMM key; for example,
			// year index 4 and month index 2 give "201003".
			int li_year = comboBoxYear.SelectedIndex + 2006;
			int li_month = comboBoxMonth.SelectedIndex + 1;
			string ls_year_month = li_year.ToString ();
			int ll_row = 0;
			int ll_chk = 0;

			if (li_month < 10)
			{
				ls_year_month = ls_year_month + "0" + li_month.ToString ();
			}
			else
			{
				ls_year_month += li_month.ToString ();
			}

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			ls_sql = " select ";
			// The year, month and day columns are joined into one yyyyMMdd string, which the grid
			// uses as addDate.
			ls_sql +=	"		nd.noteDateYear + nd.noteDateMonth + nd.noteDateDay, nd.noteMemo, nd.sCode, nd.noteMoney, nd.minus, nd.noteNo ";
			ls_sql +=	"	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix +" nd ";
			ls_sql += "	where ";
			ls_sql += "		nd.noteDateYear + nd.noteDateMonth = ? ";
			ls_sql += "		and nd.datatype = '1' ";
			ls_sql += "		and nd.noteid = ? ";
			// Only income rows (datatype '1') with the five accounts named in the header text are
			// imported.
			ls_sql += "		and (nd.scode = '411' or nd.scode = '511' or nd.scode = '512' or nd.scode = '513' or scode = '521') ";
			ls_sql += " order by ";
			ls_sql +=		"		nd.noteDateYear + nd.noteDateMonth + nd.noteDateDay asc, noteOrder asc ";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("yearMonth", ls_year_month);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			OleDbDataReader dr;
			try
			{
				dr = oleDbCommand1.ExecuteReader();
				while (dr.Read())
				{
					ll_row = dw_list.InsertRow(0);
					ll_chk++;
					dw_list.SetItemString(ll_row, "row_status", "I");
					dw_list.SetItemString(ll_row, "adddate", dr.GetString(0));
					// A minus flag of "Y" makes the amount negative. The division by 1000 turns
					// cash-book units into thousands and drops any remainder; for example, 150500
					// becomes 150, or -150 with the flag.
					if (dr.GetString(4) == "Y")
					{
						dw_list.SetItemDouble(ll_row, "addmoney", -dr.GetInt32(3) / 1000);
					}
					else
					{
						dw_list.SetItemDouble(ll_row, "addmoney", dr.GetInt32(3) / 1000);
					}
					dw_list.SetItemDouble(ll_row, "scode", Convert.ToInt32(dr.GetString(2)));
					// Memo text longer than 20 characters is cut to its first 20 characters.
					if (dr.GetString(1).Length > 20)
					{
						dw_list.SetItemString(ll_row, "addtext", dr.GetString(1).Substring(0, 20));
					}
					else
					{
						dw_list.SetItemString(ll_row, "addtext", dr.GetString(1));
					}

					dw_list.SetItemString(ll_row, "noteno", dr.GetInt32(5).ToString ());
					// The row is first flagged "I" and then "A" after its fields are set, so
					// saveNote inserts it without creating a second cash-book row.
					dw_list.SetItemString(ll_row, "row_status", "A");
				}
				dr.Close();
			} catch (Exception el)
			{
				MessageBox.Show ( el.Message);
			}
			oleDbCommand1.Dispose();

			// Any unsaved row linked to chargeTable through either cash-book number column is
			// removed. As the header text explains, such income counts as the parents' own
			// payment, not a subsidy.
			for (int ii = 1; ii < dw_list.RowCount + 1; ii++)
			{

				if (dw_list.GetItemString(ii, "row_status") == "A"
					|| dw_list.GetItemString(ii, "row_status") == "I")
				{
					ls_sql = " select ";
					ls_sql += "		count(*) ";
					ls_sql += "	from ";
					ls_sql += "		chargeTable" + FormZalveNixMain.is_postfix +" ";
					ls_sql += "	where ";
					ls_sql += "		noteid = ? ";
					ls_sql += "		and (cashTableNoteNo = ?";
					ls_sql += " or cashTableNoteNo2 = ?)";
					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("cashTableNoteNo", Convert.ToInt32 (dw_list.GetItemString(ii, "noteno")));
					oleDbCommand1.Parameters.Add("cashTableNoteNo2", Convert.ToInt32 (dw_list.GetItemString(ii, "noteno")));
					// Each unsaved row's noteno must be a number; Convert.ToInt32 throws on any
					// other value.
					int li_linked = Convert.ToInt32 (oleDbCommand1.ExecuteScalar().ToString ());
					oleDbCommand1.Dispose();
					if (li_linked > 0)
					{
						dw_list.DeleteRow(ii);
						// After DeleteRow the next row moves up into position ii, so the index is
						// moved back one so that this row is checked on the next pass.
						ii = ii - 1;
						ll_chk--;
					}
				}
			}

			oleDbConnection1.Close();

			// ll_chk is the number of imported rows minus the rows removed as linked, and it
			// decides which of the two messages is shown.
			if (ll_chk > 0)
			{
				MessageBox.Show(
					"생성하였습니다.\r\n\r\n산출 기초와 보조 기관을 입력 후 저장해주십시오.",
					FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
			else
			{
				MessageBox.Show(
					"해당 월의 현금 출납부에 기록된 보조금 내역이 없습니다.",
					FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}

		}


	}
}
