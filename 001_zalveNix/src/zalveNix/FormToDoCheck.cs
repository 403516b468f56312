/*
 * Shows a to-do checklist for a chosen year and month, kept in a table whose name ends with
 * FormZalveNixMain.is_postfix and filtered by noteid = FormZalveNixMain.is_password. readDw fills
 * dw_list from the database, and editing or adding rows sets a row_status column to "I" or "U".
 * buttonSave_Click writes those rows back and then reloads, and buttonDelete_Click removes a row.
 * All operations share oleDbConnection1 and oleDbCommand1, opening the connection when it is
 * closed and closing it afterwards. ib_retrieve is set while readDw fills the list so the
 * DataWindow handlers ignore that work.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Resources;
using Sybase.DataWindow;

namespace zalveNix
{
	/// <summary>
	/// Summary description for FormToDoCheck.
	/// </summary>
	public class FormToDoCheck : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonSave;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.CheckBox checkBoxAutoExecute;
		private Sybase.DataWindow.DataWindowControl dw_print;

		/// <summary>
		/// True only while readDw is filling dw_list; both DataWindow event handlers return at once
		/// while it is set.
		/// </summary>
		private bool ib_retrieve	= false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormToDoCheck()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string		ls_systemPath;	
			int			li_getYear, li_getMonth;

			ls_systemPath = Application.StartupPath;
			
			// 현재 년도 구하기
			li_getYear	= System.DateTime.Now.Year - 2006;
			li_getMonth	= System.DateTime.Now.Month;

			// Must be set before any Open call in this form.
			oleDbConnection1.ConnectionString = zalveNix.FormZalveNixMain.is_cs;


			// Replaces the design-time library path from InitializeComponent with the pbl next to
			// the executable.
			this.dw_list.LibraryList			= ls_systemPath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject	= "dw_todocheck";

			this.dw_print.LibraryList			= ls_systemPath + "\\zalvenix.pbl";
			this.dw_print.DataWindowObject	= "dw_todocheck_print";


			// The SelectedIndexChanged handlers wired in InitializeComponent call readDw, so these
			// assignments may load the list before the explicit call below.
			comboBoxYear.SelectedIndex	= li_getYear;
			comboBoxMonth.SelectedIndex	= li_getMonth;

			this.readDw();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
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
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormToDoCheck));
			this.panel1 = new System.Windows.Forms.Panel();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.checkBoxAutoExecute = new System.Windows.Forms.CheckBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.dw_print = new Sybase.DataWindow.DataWindowControl();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.checkBoxAutoExecute);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(472, 64);
			this.panel1.TabIndex = 0;
			// 
			// comboBoxMonth
			// 
			this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMonth.Items.AddRange(new object[] {
														   "전체",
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
			this.comboBoxMonth.Location = new System.Drawing.Point(86, 11);
			this.comboBoxMonth.MaxDropDownItems = 13;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(74, 20);
			this.comboBoxMonth.TabIndex = 4;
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
														  "2099 년",
														  "2100 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(11, 11);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(74, 20);
			this.comboBoxYear.TabIndex = 3;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSave.Location = new System.Drawing.Point(385, 9);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(68, 49);
			this.buttonSave.TabIndex = 2;
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDelete.Location = new System.Drawing.Point(308, 35);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(76, 23);
			this.buttonDelete.TabIndex = 1;
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAdd.Location = new System.Drawing.Point(308, 10);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(76, 23);
			this.buttonAdd.TabIndex = 0;
			this.buttonAdd.Text = "새로 작성";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_todocheck";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "D:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 64);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(472, 458);
			this.dw_list.TabIndex = 6;
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// checkBoxAutoExecute
			// 
			this.checkBoxAutoExecute.Location = new System.Drawing.Point(11, 35);
			this.checkBoxAutoExecute.Name = "checkBoxAutoExecute";
			this.checkBoxAutoExecute.Size = new System.Drawing.Size(293, 24);
			this.checkBoxAutoExecute.TabIndex = 5;
			this.checkBoxAutoExecute.Text = "" + FormZalveNixMain.is_ezTitle + " 실행시 자동으로 나타내기";
			this.checkBoxAutoExecute.CheckedChanged += new System.EventHandler(this.checkBoxAutoExecute_CheckedChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(162, 10);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(59, 22);
			this.buttonPrint.TabIndex = 6;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// dw_print
			// 
			this.dw_print.DataWindowObject = "dw_todocheck_print";
			this.dw_print.LibraryList = "D:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_print.Location = new System.Drawing.Point(5000, 5000);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_print.Size = new System.Drawing.Size(472, 458);
			this.dw_print.TabIndex = 7;
			this.dw_print.Visible = false;
			// 
			// FormToDoCheck
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(472, 522);
			this.Controls.Add(this.dw_print);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormToDoCheck";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "해야할 일 체크리스트";
			this.Load += new System.EventHandler(this.FormToDoCheck_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds today's date as yyyyMMdd, for example 5 March 2024 gives "20240305". It then puts
		/// a new row at the top, marked "I", so Save inserts it and Delete can drop it without
		/// touching the database.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			string	ls_date;

			ls_date	= System.DateTime.Now.Year.ToString();

			if (System.DateTime.Now.Month < 10)	{
				ls_date	+= "0" + System.DateTime.Now.Month.ToString();
			} else {
				ls_date	+= System.DateTime.Now.Month.ToString();
			}

			if (System.DateTime.Now.Day < 10)	{
				ls_date	+= "0" + System.DateTime.Now.Day.ToString();
			} else {
				ls_date	+= System.DateTime.Now.Day.ToString();
			}

			// DataWindow rows are 1-based; inserting before row 1 puts the new row first.
			this.dw_list.InsertRow(1);
			this.dw_list.SetItemString(1, "cdate", ls_date);
			this.dw_list.SetItemString(1, "row_status", "I");
		}

		/// <summary>
		/// Asks for confirmation, then deletes the current row. A row still marked "I" is only
		/// removed from the control; a saved row is deleted by checkid and noteid, and the list is
		/// reloaded.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{

			// 자료가 없을 경우
			if (dw_list.RowCount == 0)
			{
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// 삭제할 자료를 선택하지 않았을 경우
			if (dw_list.CurrentRow < 1)
			{
				MessageBox.Show("삭제할 자료를 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// 1. 삭제할 것인지 Dialog 출력
			DialogResult result;

			result = MessageBox.Show("정말로 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

			if (result == DialogResult.No)	{
				return;
			}

			// A row marked "I" has no database record yet, so removing it from the control is
			// enough.
			if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I")	{
				dw_list.DeleteRow(dw_list.CurrentRow);
				return;
			}

			string	ls_sql	= "";

			// DB Connection Open
			if (oleDbConnection1.State == ConnectionState.Closed)	{
				oleDbConnection1.Open();
			}

			ls_sql		= " delete from toDoCheckTable" + FormZalveNixMain.is_postfix + " ";
			
			// checkid is read as a double and written straight into the SQL text; noteid goes
			// through the positional parameter.
			ls_sql	+= "	where checkid = " + dw_list.GetItemDouble(dw_list.CurrentRow, "checkid");
			ls_sql	+= "		and noteid = ? ";

			oleDbCommand1			= new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			// readDw resets dw_list, so unsaved edits in other rows are lost after a delete.
			this.readDw();
		}

		/// <summary>
		/// Reloads dw_list for the chosen period. The search prefix is the year plus a two-digit
		/// month, so year index 18 and month index 3 give "202403" and match cDate LIKE '202403%'.
		/// Month index 0 adds no month, so "2024" matches the whole year.
		/// </summary>
		private void readDw()
		{
			string	ls_sql			= "";

			int		li_getYear		= this.comboBoxYear.SelectedIndex + 2006;
			string	ls_searchDate	= li_getYear.ToString();

			if (comboBoxMonth.SelectedIndex > 0)	{

				if (comboBoxMonth.SelectedIndex < 10)	{
					ls_searchDate	+= "0" + comboBoxMonth.SelectedIndex.ToString();
				} else {
					ls_searchDate	+= comboBoxMonth.SelectedIndex.ToString();
				}
			}

			int		li_row;

			// DB Connection Open
			if (oleDbConnection1.State == ConnectionState.Closed)	{
				oleDbConnection1.Open();
			}

			ls_sql		= " select ";
			ls_sql		+= "		checkid, cdate, cmemo, cstatus ";
			ls_sql		+= "	from ";
			ls_sql		+= "		toDoCheckTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			ls_sql		+= "		cDate like '" + ls_searchDate + "%'";
			ls_sql		+= "		and noteid = ? ";
			ls_sql		+= "	order by ";
			ls_sql		+= "		cDate asc ";

			oleDbCommand1			= new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			OleDbDataReader	result	= oleDbCommand1.ExecuteReader();

			// Raised before Reset so handler calls caused by the programmatic fill are ignored.
			this.ib_retrieve = true;
			this.dw_list.Reset();

			while(result.Read()) 	{

				// Passing 0 appends the row at the end, which keeps the cDate ascending order from
				// the query.
				li_row = this.dw_list.InsertRow(0);

				// checkid comes back as Int32 and is stored as a double. The GetString calls need
				// non-null columns.
				this.dw_list.SetItemDouble(li_row, "checkid",		result.GetInt32(0));
				this.dw_list.SetItemString(li_row, "cdate",			result.GetString(1));
				this.dw_list.SetItemString(li_row, "cmemo",			result.GetString(2));
				this.dw_list.SetItemString(li_row, "cstatus",		result.GetString(3));
			}
			result.Close();

			this.ib_retrieve = false;
			// Clears the DataWindow's own change flags after the fill. The loaded rows get no
			// row_status value, so they count as unchanged until edited.
			this.dw_list.ResetUpdateStatus();

			// Dispose OleDbCommand object
			oleDbCommand1.Dispose();

			// Database Close
			oleDbConnection1.Close();

			this.dw_list.Focus();

		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.readDw();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.readDw();
		}

		/// <summary>
		/// Saves the rows marked "I" or "U". A first pass counts them and checks them, and any null
		/// cdate or cmemo stops the save before anything is written. A second pass then inserts or
		/// updates each row, and a reload clears the markers.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			int		li_count;

			// Commits the value still being edited in the focused cell, so it is checked and saved
			// too.
			this.dw_list.AcceptText();

			li_count = 0;
		
			// DataWindow rows run from 1 to RowCount.
			for(int i = 1; i < this.dw_list.RowCount + 1; i++) {
				if (
					this.dw_list.GetItemString(i, "row_status") == "I" ||
					this.dw_list.GetItemString(i, "row_status") == "U"	
					)	{

					li_count	+= 1;

					if (dw_list.IsItemNull(i, "cdate"))	{
						MessageBox.Show("일자를 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					if (dw_list.IsItemNull(i, "cmemo"))	{
						MessageBox.Show("해야할 일을 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}

			// 자료가 존재하지 않을 경우
			if (li_count == 0)	{
				MessageBox.Show("저장할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			string		ls_sql		= "";

			// DB Connection Open
			if (oleDbConnection1.State == ConnectionState.Closed)	{
				oleDbConnection1.Open();
			}


			for(int i = 1; i < this.dw_list.RowCount + 1; i++) {

				// 상태 : Insert
				if (this.dw_list.GetItemString(i, "row_status") == "I") {

					// New rows are inserted without cStatus; the database assigns checkid, which
					// readDw reads back on reload.
					ls_sql		= " insert into toDoCheckTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql		+= "		(cDate, cMemo, noteid) ";
					ls_sql		+= "	values ";
					ls_sql		+= "		(?, ?, ?) ";

					oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);

					// OleDb binds ? placeholders by position, not name, so parameters must be
					// added in the same order as the placeholders.
					oleDbCommand1.Parameters.Add("cDate", this.dw_list.GetItemString(i, "cdate"));
					oleDbCommand1.Parameters.Add("cMemo", this.dw_list.GetItemString(i, "cmemo"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					oleDbCommand1.ExecuteNonQuery();

					// Dispose OleDbCommand object
					oleDbCommand1.Dispose();

				} else if (this.dw_list.GetItemString(i, "row_status") == "U") {
					ls_sql		= " update ";
					ls_sql		= ls_sql + "		toDoCheckTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql		+= " set ";
					ls_sql		+= "		cDate = ?, ";
					ls_sql		+= "		cMemo = ?, ";
					ls_sql		+= "		cStatus = ? ";
					ls_sql		+= "	where ";
					ls_sql		+= "		checkid = ? ";
					ls_sql		+= "		and noteid = ? ";

					oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);

					// The order here matches cDate, cMemo, cStatus, checkid and noteid in the SQL
					// above.
					oleDbCommand1.Parameters.Add("cDate", this.dw_list.GetItemString(i, "cdate"));
					oleDbCommand1.Parameters.Add("cMemo", this.dw_list.GetItemString(i, "cmemo"));
					oleDbCommand1.Parameters.Add("cstatus", this.dw_list.GetItemString(i, "cstatus"));
					oleDbCommand1.Parameters.Add("checkid", this.dw_list.GetItemDouble(i, "checkid"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					oleDbCommand1.ExecuteNonQuery();

					// Dispose OleDbCommand object
					oleDbCommand1.Dispose();

				}

			}

			// Database Close
			oleDbConnection1.Close();
	
			// 저장 후에 다시 읽기
			this.readDw();

			// Shown only after every row was written and the list reloaded.
			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Marks the edited row as "U" so Save updates it. Rows already marked "I" keep that mark
		/// so they are still inserted.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if (ib_retrieve == true) {
				return;
			}

			// 상태값 변경
			if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") != "I") {
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
			}

		}

		/// <summary>
		/// Does nothing beyond the ib_retrieve check.
		/// </summary>
		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			if (ib_retrieve == true) {
				return;
			}
		}


		/// <summary>
		/// Reads the auto-show flag for this noteid. Convert.ToString turns a missing row's null
		/// into an empty string, which leaves the box unchecked.
		/// </summary>
		private void FormToDoCheck_Load(object sender, System.EventArgs e)
		{
			string	ls_sql	= "";

			ls_sql		= " select ";
			ls_sql		+= "		showToDoList ";
			ls_sql		+= "	from ";
			ls_sql		+= "		zalveNixInformation ";
			ls_sql		+= "	where ";
			ls_sql		+= "		noteid = ? ";

			// DB Connection Open
			if (oleDbConnection1.State == ConnectionState.Closed)	{
				oleDbConnection1.Open();
			}

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			
			string ls_result	= Convert.ToString(oleDbCommand1.ExecuteScalar());
	
			// Dispose OleDbCommand object
			oleDbCommand1.Dispose();

			// Database Close
			oleDbConnection1.Close();

			// Setting Checked raises CheckedChanged, which writes 'Y' back to zalveNixInformation.
			if (ls_result == "Y") {
				checkBoxAutoExecute.Checked			= true;
			}

		}

		/// <summary>
		/// Writes 'Y' or 'N' to showToDoList for this noteid on every change, including the change
		/// made by FormToDoCheck_Load.
		/// </summary>
		private void checkBoxAutoExecute_CheckedChanged(object sender, System.EventArgs e)
		{
			string	ls_sql	= "";

			ls_sql		= " update ";
			ls_sql		+= "		zalveNixInformation ";
			ls_sql		+= "	set ";

			if (checkBoxAutoExecute.Checked)	{
				ls_sql		+= "		showToDoList = 'Y'";
			} else {
				ls_sql		+= "		showToDoList = 'N'";
			}

			ls_sql		+= "	where ";
			ls_sql		+= "		noteid = ? ";

			// DB Connection Open
			if (oleDbConnection1.State == ConnectionState.Closed)	{
				oleDbConnection1.Open();
			}

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
	
			// Dispose OleDbCommand object
			oleDbCommand1.Dispose();

			// Database Close
			oleDbConnection1.Close();

		}

		/// <summary>
		/// Prints the current list through the hidden dw_print control with a header line built
		/// from the stored name.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{

			// 인쇄용 출력담기
			this.dw_list.ShareData(this.dw_print);

			// DB Open
			if (this.oleDbConnection1.State == ConnectionState.Closed)	{
				this.oleDbConnection1.Open();
			}

			string	ls_sql		= " select ";

			ls_sql	+= "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";

			ls_sql	+= "	from ";
			ls_sql	+= "		zalveNixInformation ";
			ls_sql	+= "	where ";
			ls_sql	+= "		noteid = ? ";


			oleDbCommand1			= new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			string ls_nuseryName;

			try	{
				// ExecuteScalar returns only the first column, nuseryName, so the other selected
				// columns are not used. If no row is found it returns null, ToString throws, and
				// the fallback label is used.
				ls_nuseryName		= oleDbCommand1.ExecuteScalar().ToString();
			} catch (System.Exception)	{
				ls_nuseryName = "보육시설명 미설정";
			}

			// A name made of only spaces also gets the fallback label.
			if (ls_nuseryName.Replace(" ", "").Trim() == "")	{
				ls_nuseryName = "보육시설명 미설정";
			}

			oleDbCommand1.Dispose();

			// DB Close
			oleDbConnection1.Close();

			ls_nuseryName	= "보육시설 : " + ls_nuseryName;

			// Sets the text of the t_name object in the print layout.
			this.dw_print.Modify("t_name.text = '" + ls_nuseryName + "'");

			try	{
				// Any exception from printing is reported as a printer problem.
				this.dw_print.PrintDialog();
			} catch (System.Exception) {
				MessageBox.Show("프린터 연결 상태에 문제가 있습니다.\r\n\r\n프린터를 확인 후 다시 프린트해주십시오.", "obsatec 유치원장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
