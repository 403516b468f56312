/*
 * Shows, edits, deletes, prints and exports one month's fee receipts for the chosen year, month
 * and ledger type, reading the class, child and charge tables through OleDb into the dw_list
 * DataWindow. loadData rebuilds the grid from scratch on every selection change and after each
 * save, delete or add. The ItemChanged handler flags edited rows, which save validates and then
 * writes back with one UPDATE per row. When checkBoxWithCashManager is ticked, save and delete
 * also recompute the linked cash-ledger note total from every charge row tied to that note. The
 * connection is opened on demand and closed at the end of each operation, and the MDI parent is
 * told to refresh its views afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;
using System.Windows.Forms;
using Sybase.DataWindow;

namespace zalveNix
{
	public class FormChargeMonthList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only by the second constructor, from its argument.
		/// </summary>
		private bool					ib_chk		= false;
		/// <summary>
		/// True while Load or batchData set the year and month combos in code, so those combos'
		/// change handlers skip loadData and the list loads once at the end.
		/// </summary>
		private bool					ib_load		= false;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private Sybase.DataWindow.DataWindowControl dw_excel;
		private System.Windows.Forms.Button buttonPrint;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.CheckBox checkBoxStatus;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.CheckBox checkBoxWithCashManager;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Points the connection at the main form's shared connection string and both DataWindows
		/// at zalvenix.pbl beside the executable, replacing the designer's library path. dw_excel
		/// is created here and never added to Controls; it serves only as the export buffer for
		/// saveExcel.
		/// </summary>
		public FormChargeMonthList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string ls_cur_dir = System.Windows.Forms.Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			dw_list.LibraryList = ls_cur_dir + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_charge_month";

			dw_excel = new DataWindowControl();
			dw_excel.LibraryList = ls_cur_dir + "\\zalvenix.pbl";
			dw_excel.DataWindowObject = "dw_charge_month_excel";
		}

		/// <summary>
		/// Same setup as the parameterless constructor, and also stores ab_chk in ib_chk.
		/// </summary>
		public FormChargeMonthList(bool ab_chk)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string ls_cur_dir = System.Windows.Forms.Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			dw_list.LibraryList = ls_cur_dir + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_charge_month";

			dw_excel = new DataWindowControl();
			dw_excel.LibraryList = ls_cur_dir + "\\zalvenix.pbl";
			dw_excel.DataWindowObject = "dw_charge_month_excel";

			ib_chk = ab_chk;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChargeMonthList));
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.checkBoxStatus = new System.Windows.Forms.CheckBox();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkBoxWithCashManager = new System.Windows.Forms.CheckBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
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
															   "11 월",
															   "12 월"});
			this.comboBoxMonth.Location = new System.Drawing.Point(172, 8);
			this.comboBoxMonth.MaxDropDownItems = 12;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(69, 20);
			this.comboBoxMonth.TabIndex = 14;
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
															  "207 년",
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
			this.comboBoxYear.Location = new System.Drawing.Point(55, 8);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
			this.comboBoxYear.TabIndex = 13;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_charge_month";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(983, 599);
			this.dw_list.TabIndex = 11;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonExcel.Location = new System.Drawing.Point(486, 6);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(62, 23);
			this.buttonExcel.TabIndex = 10;
			this.buttonExcel.Text = "엑셀저장";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(611, 32);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(56, 23);
			this.buttonPrint.TabIndex = 15;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// checkBoxStatus
			// 
			this.checkBoxStatus.Checked = true;
			this.checkBoxStatus.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxStatus.Location = new System.Drawing.Point(11, 32);
			this.checkBoxStatus.Name = "checkBoxStatus";
			this.checkBoxStatus.Size = new System.Drawing.Size(154, 24);
			this.checkBoxStatus.TabIndex = 16;
			this.checkBoxStatus.Text = "졸업, 퇴소 아동도 출력";
			this.checkBoxStatus.CheckedChanged += new System.EventHandler(this.checkBoxStatus_CheckedChanged);
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] {
															  "보육료 수입 대장",
															  "수익자 부담금 대장",
															  "특별 활동비 대장"});
			this.comboBoxType.Location = new System.Drawing.Point(292, 8);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(128, 20);
			this.comboBoxType.TabIndex = 17;
			this.comboBoxType.Visible = false;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSave.Location = new System.Drawing.Point(611, 6);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(56, 23);
			this.buttonSave.TabIndex = 18;
			this.buttonSave.Text = "정정";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDelete.Location = new System.Drawing.Point(552, 32);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(56, 23);
			this.buttonDelete.TabIndex = 19;
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = "월별보육료수입대장";
			this.saveFileDialog1.Filter = "엑셀파일|*.xls";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.checkBoxWithCashManager);
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.comboBoxType);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.checkBoxStatus);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(983, 67);
			this.panel1.TabIndex = 20;
			// 
			// checkBoxWithCashManager
			// 
			this.checkBoxWithCashManager.Checked = true;
			this.checkBoxWithCashManager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxWithCashManager.Location = new System.Drawing.Point(164, 32);
			this.checkBoxWithCashManager.Name = "checkBoxWithCashManager";
			this.checkBoxWithCashManager.Size = new System.Drawing.Size(395, 24);
			this.checkBoxWithCashManager.TabIndex = 24;
			this.checkBoxWithCashManager.Text = "수납 기록 삭제 또는 금액 정정시 연동된 현금 출납부도 함께 조정";
			// 
			// buttonAdd
			// 
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonAdd.Location = new System.Drawing.Point(552, 6);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(56, 23);
			this.buttonAdd.TabIndex = 23;
			this.buttonAdd.Text = "추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(250, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 13);
			this.label3.TabIndex = 22;
			this.label3.Text = "양식 :";
			this.label3.Visible = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(129, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 13);
			this.label2.TabIndex = 21;
			this.label2.Text = "월 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(44, 13);
			this.label1.TabIndex = 20;
			this.label1.Text = "년도 :";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 67);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(983, 599);
			this.panel2.TabIndex = 21;
			// 
			// FormChargeMonthList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(983, 666);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormChargeMonthList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "월별 보육료 대장 (보육료 수납 일기장)";
			this.Load += new System.EventHandler(this.FormChargeMonthList_Load);
			this.Closed += new System.EventHandler(this.FormChargeMonthList_Closed);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormChargeMonthList_Load(object sender, System.EventArgs e)
		{
			ib_load = true;

			int li_year			= DateTime.Now.Year;
			int li_month			= DateTime.Now.Month;

			// The year index is the year minus 2005, e.g. 2024 → 19 ("2024 년"), and the month
			// index is the month minus 1. The type combo's handler has no ib_load check, so moving
			// it from no selection to index 0 also runs loadData before the explicit call below.
			comboBoxYear.SelectedIndex		= li_year - 2005;
			comboBoxMonth.SelectedIndex		= li_month - 1;
			comboBoxType.SelectedIndex		= 0;

			loadData();

			ib_load = false;
		}

		/// <summary>
		/// Opens the DataWindow print dialog; any exception is reported as a printer connection
		/// problem.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			try {
				dw_list.PrintDialog();
			} catch (Exception ) {
				MessageBox.Show("프린터 연결 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Asks the DataWindow to evaluate pagecount() against its current row count and parses the
		/// text it returns; if the evaluation or the conversion throws, the result stays 1.
		/// </summary>
		public int getPrintPages() {
			int li_pages		= 1;

			try {
				li_pages		= Convert.ToInt32(dw_list.Describe("evaluate('pagecount()', " + dw_list.RowCount.ToString() + ")").ToString());
			} catch (Exception ) {
				li_pages		= 1;
			}

			return li_pages;
		}

		/// <summary>
		/// Rebuilds dw_list for the selected year, month and type. It reads the class code-to-name
		/// list first, then runs one or two charge queries and appends a row for each nonzero
		/// amount. It then sorts by date and child name and renumbers the rows. Every call clears
		/// the grid first, so any unsaved edits are discarded.
		/// </summary>
		private void loadData() {
			string		ls_sql		= "";
			int			li_row		= 0;
			int			li_year		= comboBoxYear.SelectedIndex + 2005;
			int			li_month	= comboBoxMonth.SelectedIndex + 1;
			string		ls_month	= "";

			// The month is zero-padded to two characters to match chargeMonth, e.g. index 2 →
			// month 3 → "03", and index 10 → "11".
			if (li_month < 10) {
				ls_month		= "0" + li_month.ToString();
			} else {
				ls_month		= li_month.ToString();
			}

			dw_list.Reset();

			// Index 0 and index 2 each get their own title; index 1 and any other value fall to
			// the last title.
			if (comboBoxType.SelectedIndex == 0) {
				dw_list.Modify("t_title.text = '< " + comboBoxYear.SelectedItem.ToString() + " " + comboBoxMonth.SelectedItem.ToString() + " 보육료 수납 대장 >'");
			} else if (comboBoxType.SelectedIndex == 2) {
				dw_list.Modify("t_title.text = '< " + comboBoxYear.SelectedItem.ToString() + " " + comboBoxMonth.SelectedItem.ToString() + " 특별 활동비 수납 대장 >'");
			} else {
				dw_list.Modify("t_title.text = '< " + comboBoxYear.SelectedItem.ToString() + " " + comboBoxMonth.SelectedItem.ToString() + " 수익자 부담금 대장 >'");
			}

			// Opened only when closed; it is closed again after all the queries below.
			if (oleDbConnection1.State.Equals(ConnectionState.Closed)) {
				oleDbConnection1.Open();
			}

			//fill classno
			ArrayList	al_classname		= new ArrayList();
			// Parallel lists: the class code at a given position names the class at the same
			// position in al_classname, used to turn each child's classno into a display name.
			ArrayList	al_classno			= new ArrayList();
			int			li_index			= 0;

			ls_sql		= " select ";
			ls_sql		+= "		classData.classCode, classData.classname ";
			ls_sql		+= "	from ";
			ls_sql		+= "		classTable" + FormZalveNixMain.is_postfix + " classData ";
			ls_sql		+= " where ";
			ls_sql		+= "		classData.noteid = ?";

			oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
			// OleDb binds ? placeholders by position, not by name, so parameter names are labels
			// only; a null is_password is sent as an empty string.
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

			OleDbDataReader		myReader1	= oleDbCommand1.ExecuteReader();

			while(myReader1.Read()) {
				// Codes are kept as read while names are trimmed; the lookups below trim the
				// child's classno, so a match needs the stored code to equal its trimmed text.
				al_classno.Add(myReader1.GetString(0));
				al_classname.Add(myReader1.GetString(1).Trim());
			}

			myReader1.Close();

			oleDbCommand1.Dispose();

			if (comboBoxType.SelectedIndex == 0) {
				ls_sql		= " select ";
				// First type-0 pass, over the primary amount. The reader indexes below depend on
				// this column order: 0 classno, 1 year, 2 date text, 3 name, 4 payclass, 5 amount,
				// 6 index, 7 chcaregb, 8 month, 9 day.
				ls_sql		+= "		childData.classno, chargeData.chargeDateYear, chargeData.chargeMoneyText, childData.chname, chargeData.payclass, chargeData.chargeMoney, chargeData.chargeIndex, childData.chcaregb, chargeData.chargeDateMonth, chargeData.chargeDateDay ";
				ls_sql		+= "	from ";
				ls_sql		+= "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData ";
				ls_sql		+= " where ";
				ls_sql		+= "		chargeData.childno = childData.childno ";

				// With the box cleared, only children whose chstatus is '1' are listed; with it
				// ticked, no status condition is added.
				if (!checkBoxStatus.Checked) {
					ls_sql		+= "		and childData.chstatus = '1' ";
				}

				ls_sql		+= "		and chargeData.chargeDateYear = ? ";
				ls_sql		+= "		and chargeData.chargeMonth = ?";
				ls_sql		+= "		and chargeData.chargeGubun <> 9 ";
				ls_sql		+= "		and childData.noteid = ?";
				ls_sql		+= "		and chargeData.noteid = ?";
				ls_sql		+= "	order by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, childData.chname asc ";

				oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
				// The four values fill the four ? marks in order: year, two-digit month, then
				// noteid for the child table and noteid for the charge table.
				oleDbCommand1.Parameters.AddWithValue("@year", li_year.ToString());
				oleDbCommand1.Parameters.AddWithValue("@month", ls_month);
				oleDbCommand1.Parameters.AddWithValue("@noteid1", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("@noteid2", FormZalveNixMain.is_password ?? "");

				myReader1	= oleDbCommand1.ExecuteReader();

				while(myReader1.Read()) {
					// Zero amounts are skipped, so a record with no primary amount gives no line
					// here but may still give one in the second pass.
					if (myReader1.GetInt32(5) != 0) {
						// InsertRow(0) appends after the last row and returns its number; chargeno
						// holds that number only until the sort renumbers it.
						li_row = dw_list.InsertRow(0);

						dw_list.SetItemDouble(li_row, "chargeno", (double)li_row);
	
						// When the stored date text is null, the date is rebuilt from its parts,
						// e.g. "2024" + "03" + "21" → "20240321".
						if (myReader1.IsDBNull(2)) {
							dw_list.SetItemString(li_row, "chargedate", myReader1.GetString(1) + myReader1.GetString(8) + myReader1.GetString(9));
						} else {
							dw_list.SetItemString(li_row, "chargedate", myReader1.GetString(2));
						}
	
						// A classno with no match in the class list shows a single space as the
						// class name.
						li_index	= al_classno.IndexOf(myReader1.GetString(0).Trim());
	
						if (li_index > -1) {
							dw_list.SetItemString(li_row, "classname", al_classname[li_index].ToString());
						} else {
							dw_list.SetItemString(li_row, "classname", " ");
						}
	
						dw_list.SetItemString(li_row, "childname", myReader1.GetString(3));
	
						// payclass is shown when it has non-blank text; otherwise chcaregb fills
						// the same childadd column, and save writes childadd back to payClass.
						if (myReader1.GetString(4).Trim() == "") {
							dw_list.SetItemString(li_row, "childadd", myReader1.GetString(7));
						} else {
							dw_list.SetItemString(li_row, "childadd", myReader1.GetString(4));
						}
	
						dw_list.SetItemDouble(li_row, "chargemoney", (double)myReader1.GetInt32(5));
						// o_chargemoney keeps the amount as loaded, beside the editable
						// chargemoney.
						dw_list.SetItemDouble(li_row, "o_chargemoney", (double)myReader1.GetInt32(5));
						dw_list.SetItemDouble(li_row, "chargeIndex", (double)myReader1.GetInt32(6));
						dw_list.SetItemString(li_row, "c_month", ls_month);
						dw_list.SetItemString(li_row, "c_year", myReader1.GetString(1));
					}
				}

				myReader1.Close();

				oleDbCommand1.Dispose();

				ls_sql		= " select ";
				ls_sql		+= "		childData.classno, chargeData.chargeDateYear2, chargeData.chargeMoneyText2, childData.chname, chargeData.payclass, chargeData.chargeMoney2 , chargeData.chargeIndex, childData.chcaregb ";
				ls_sql		+= "	from ";
				ls_sql		+= "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData ";
				ls_sql		+= " where ";
				ls_sql		+= "		chargeData.childno = childData.childno ";

				if (!checkBoxStatus.Checked) {
					ls_sql		+= "		and childData.chstatus = '1' ";
				}

				ls_sql		+= "		and chargeData.chargeDateYear = ? ";
				ls_sql		+= "		and chargeData.chargeGubun <> 9 ";
				ls_sql		+= "		and chargeData.chargeMonth = ?";
				ls_sql		+= "		and childData.noteid = ?";
				ls_sql		+= "		and chargeData.noteid = ?";
				ls_sql		+= "	order by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, childData.chname asc ";

				oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@year", li_year.ToString());
				oleDbCommand1.Parameters.AddWithValue("@month", ls_month);
				oleDbCommand1.Parameters.AddWithValue("@noteid1", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("@noteid2", FormZalveNixMain.is_password ?? "");

				myReader1	= oleDbCommand1.ExecuteReader();

				while(myReader1.Read()) {
					if (myReader1.GetInt32(5) != 0) {
						li_row = dw_list.InsertRow(0);
	
						dw_list.SetItemDouble(li_row, "chargeno", (double)li_row);
	
						// Second type-0 pass, over chargeMoney2, with rows still selected by
						// chargeDateYear and chargeMonth. The date is chargeDateYear2 joined with
						// the chargeMoneyText2 text, e.g. "2024" + "0321", and c_year takes
						// chargeDateYear2.
						dw_list.SetItemString(li_row, "chargedate", myReader1.GetString(1) + myReader1.GetString(2));
	
						li_index	= al_classno.IndexOf(myReader1.GetString(0).Trim());
	
						if (li_index > -1) {
							dw_list.SetItemString(li_row, "classname", al_classname[li_index].ToString());
						} else {
							dw_list.SetItemString(li_row, "classname", " ");
						}
	
						dw_list.SetItemString(li_row, "childname", myReader1.GetString(3));
	
						if (myReader1.GetString(4).Trim() == "") {
							dw_list.SetItemString(li_row, "childadd", myReader1.GetString(7));
						} else {
							dw_list.SetItemString(li_row, "childadd", myReader1.GetString(4));
						}
	
						dw_list.SetItemDouble(li_row, "chargemoney", (double)myReader1.GetInt32(5));
						dw_list.SetItemDouble(li_row, "o_chargemoney", (double)myReader1.GetInt32(5));
						dw_list.SetItemDouble(li_row, "chargeIndex", (double)myReader1.GetInt32(6));
						dw_list.SetItemString(li_row, "c_year", myReader1.GetString(1));
						dw_list.SetItemString(li_row, "c_month", ls_month);
						// Marks the line as the record's second amount, which save writes back to the
						// chargeMoney2 columns.
						dw_list.SetItemString(li_row, "c_money2", "Y");
					}
				}

				myReader1.Close();

				oleDbCommand1.Dispose();
			} else {

			// Types 1 and 2 read the chargeEtcMoney amount and use its text column directly as the
			// date; this query has no chargeGubun condition.
			ls_sql		= " select ";
			ls_sql		+= "		childData.classno, chargeData.chargeDateYear, chargeData.chargeEtcMoneyText, childData.chname, chargeData.payclass, chargeData.chargeEtcMoney , chargeData.chargeIndex, childData.chcaregb ";
			ls_sql		+= "	from ";
			ls_sql		+= "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData ";
			ls_sql		+= " where ";
			ls_sql		+= "		 chargeData.childno = childData.childno ";

			if (!checkBoxStatus.Checked) {
				ls_sql		+= "		and childData.chstatus = '1' ";
			}

			ls_sql		+= "		and chargeData.chargeDateYear = ? ";
			ls_sql		+= "		and chargeData.chargeMonth = ?";
			ls_sql		+= "		and childData.noteid = ?";
			ls_sql		+= "		and chargeData.noteid = ?";
			ls_sql		+= "	order by chargeData.chargeDateYear asc, chargeData.chargeMoneyText asc, childData.chname asc ";

			oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@year", li_year.ToString());
			oleDbCommand1.Parameters.AddWithValue("@month", ls_month);
			oleDbCommand1.Parameters.AddWithValue("@noteid1", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.Parameters.AddWithValue("@noteid2", FormZalveNixMain.is_password ?? "");

			myReader1	= oleDbCommand1.ExecuteReader();

			while(myReader1.Read()) {
				if (myReader1.GetInt32(5) != 0) {
					li_row = dw_list.InsertRow(0);

					dw_list.SetItemDouble(li_row, "chargeno", (double)li_row);

					dw_list.SetItemString(li_row, "chargedate", myReader1.GetString(2));

					li_index	= al_classno.IndexOf(myReader1.GetString(0).Trim());

					if (li_index > -1) {
						dw_list.SetItemString(li_row, "classname", al_classname[li_index].ToString());
					} else {
						dw_list.SetItemString(li_row, "classname", " ");
					}
	
					dw_list.SetItemString(li_row, "childname", myReader1.GetString(3));
	
					if (myReader1.GetString(4).Trim() == "") {
						dw_list.SetItemString(li_row, "childadd", myReader1.GetString(7));
					} else {
						dw_list.SetItemString(li_row, "childadd", myReader1.GetString(4));
					}
	
					dw_list.SetItemDouble(li_row, "chargemoney", (double)myReader1.GetInt32(5));
					dw_list.SetItemDouble(li_row, "o_chargemoney", (double)myReader1.GetInt32(5));
					dw_list.SetItemDouble(li_row, "chargeIndex", (double)myReader1.GetInt32(6));
					dw_list.SetItemString(li_row, "c_year", myReader1.GetString(1));
					dw_list.SetItemString(li_row, "c_month", ls_month);
				}
			}

			myReader1.Close();

			oleDbCommand1.Dispose();
			}

			// Closed before sorting, because the remaining steps touch only the DataWindow.
			oleDbConnection1.Close();

			if (dw_list.RowCount > 0) {
				// Sorted by the date text and then by child name; for eight-digit yyyyMMdd text,
				// string order equals date order. chargeno is then rewritten 1..n, so the numbers
				// shown, and quoted in the delete and save messages, follow the sorted order.
				dw_list.SetSort("chargedate a, childname a");

				dw_list.Sort();

				for (int i = 1; i <= dw_list.RowCount ; i++) {
					dw_list.SetItemDouble(i, "chargeno", (double)i);
				}
			}
		}

		/// <summary>
		/// Any change to the status checkbox reloads the list, so the chstatus filter takes effect
		/// at once.
		/// </summary>
		private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			loadData();
		}

		/// <summary>
		/// Sets a two-way title, but loadData then sets the title again by its own three-way
		/// choice, so loadData's title is the one left showing. This handler has no ib_load guard.
		/// </summary>
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxType.SelectedIndex == 0) {
				dw_list.Modify("t_title.text = '< " + comboBoxYear.SelectedItem.ToString() + " " + comboBoxMonth.SelectedItem.ToString() + " 보육료 수납 대장 >'");
			} else {
				dw_list.Modify("t_title.text = '< " + comboBoxYear.SelectedItem.ToString() + " " + comboBoxMonth.SelectedItem.ToString() + " 수익자 부담금 대장 >'");
			}

			loadData();
		}

		/// <summary>
		/// Any edited cell flags the current row with "U"; buttonSave checks the date format only
		/// on rows carrying this flag.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
		}

		/// <summary>
		/// Deletes the current row's charge record by chargeIndex. When the record is linked to the
		/// cash ledger, it then recomputes or removes the cash note it belonged to, reloads the
		/// list and asks the MDI parent to refresh.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if (dw_list.RowCount == 0) {
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			// A CurrentRow below 1 means no row is selected.
			if (dw_list.CurrentRow < 1) {
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			string			ls_sql				= "";
			int				li_year				= 0;
			string			ls_c_no				= "";
			string			ls_cashindex		= "";

			li_year		= comboBoxYear.SelectedIndex;

			if (oleDbConnection1.State.Equals(ConnectionState.Closed)) {
				oleDbConnection1.Open();
			}

			// chargeIndex is stored as a double and turned into text for the SQL, e.g. 57.0 →
			// "57".
			ls_cashindex		= dw_list.GetItemDouble(dw_list.CurrentRow, "chargeIndex").ToString();

			// Answering No closes the connection opened above before returning.
			if (MessageBox.Show("[" + dw_list.GetItemDouble(dw_list.CurrentRow, "chargeno").ToString() + "] 번 자료를 정말 삭제하시겠습니까 ?\r\n\r\n삭제 내용이 현금 출납부에 바로 반영되어 현금 출납부의 금액이 재조정됩니다.\r\n\r\n수입 결의서를 이미 출력하셨다면 삭제후 새로 출력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				oleDbConnection1.Close();

				return;
			}

			// The note number is read before the delete, because afterwards the charge row no
			// longer exists. Type 0 reads cashTableNoteNo and other types read cashTableNoteNo2.
			// Any failure, including no matching row, leaves ls_c_no empty.
			ls_sql		= " select ";
			if (comboBoxType.SelectedIndex == 0) {
				ls_sql		+= "		cashTableNoteNo ";
			} else {
				ls_sql		+= "		cashTableNoteNo2 ";
			}
			ls_sql		+= "	from ";
			ls_sql		+= "		chargeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= " where ";
			ls_sql		+= "		chargeIndex = " + ls_cashindex;
			ls_sql		+= "		and noteid = ?";

			oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

			try {
				ls_c_no			= oleDbCommand1.ExecuteScalar().ToString();
			} catch (Exception e1) {
				string stemp	= e1.Message;
				ls_c_no		= "";
			}

			oleDbCommand1.Dispose();

			ls_sql		= " delete ";
			ls_sql		+= "		from chargeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= " where ";
			ls_sql		+= "		chargeIndex = " + ls_cashindex;
			ls_sql		+= "		and noteid = ?";

			oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

			oleDbCommand1.ExecuteNonQuery();

			oleDbCommand1.Dispose();

			// The sum runs after the delete, so the removed amount is no longer counted. It adds
			// all three amount columns over every charge row tied to the note through either note
			// column.
			try {
				if (checkBoxWithCashManager.Checked) {
					ls_sql		= " select ";
					ls_sql		+= "		sum (chargeMoney + chargeEtcMoney + chargeMoney2) ";
					ls_sql		+= "	from ";
					ls_sql		+= "		chargeTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql		+= "	where ";
					ls_sql		+= "		cashTableNoteNo = " + ls_c_no;
					ls_sql		+= "		or cashTableNoteNo2 = " + ls_c_no;

					oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);

					string		ls_sum		= oleDbCommand1.ExecuteScalar().ToString();

					ls_sum			= ls_sum.Trim();

					// A SUM over no rows yields DBNull, whose text is empty, so it falls back to
					// "0".
					if (ls_sum.Trim().Equals("")) {
						ls_sum		= "0";
					}

					int			li_m_sum	= Convert.ToInt32(ls_sum);

					ls_sql		= " update ";
					ls_sql		+= "		noteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql		+= "	set ";
					ls_sql		+= "		noteMoney = " + li_m_sum.ToString();
					ls_sql		+= "	where ";
					ls_sql		+= "		noteNo = " + ls_c_no;
					ls_sql		+= "		and noteid = ?";

					oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

					oleDbCommand1.ExecuteNonQuery();

					oleDbCommand1.Dispose();

					// A total below 1 means nothing is left on the note, so the note row itself is
					// removed after being set to that total.
					if (li_m_sum < 1) {
						ls_sql		= " delete ";
						ls_sql		+= "		from noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql		+= " where ";
						ls_sql		+= "		noteNo = " + ls_c_no;
						ls_sql		+= "		and noteid = ?";

						oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
						oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

						oleDbCommand1.ExecuteNonQuery();

						oleDbCommand1.Dispose();
					}
				}
			} catch (Exception ee) {
				// Errors in the cash-ledger step, such as an empty note number leaving the SQL
				// incomplete, are ignored; the charge delete has already run and stays in place.
				string stemp	= ee.Message;
			}

			oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			// The list reloads after the connection is closed; the parent refresh calls that
			// follow cast MdiParent, so this form must be an MDI child.
			loadData();

			((FormZalveNixMain) this.MdiParent).reloadCashByCharge();
			((FormZalveNixMain) this.MdiParent).reloadCharge34();
		}

		/// <summary>
		/// Validates every row, then updates the charge table for each row not flagged "N". When
		/// linked, it also recomputes each affected cash note total, then reloads the list and
		/// refreshes the parent views.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// An unlinked save needs explicit confirmation, and the cash-ledger totals are then
			// left as they are.
			if (!checkBoxWithCashManager.Checked) {
				if (MessageBox.Show("현금 출납부와 미연동으로 정정하는 경우, 해당 자료가 현금 출납부와 연동되어 있다면 수입 결의서의 상세 적요와 합계가 다르게 나타날 수 있습니다.\r\n\r\n현금 출납부와 미연동으로 저장하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					return;
				}
			}

			int			li_row_cnt			= 0;
			string		ls_day				= "";
			int			li_day				= 0;

			// AcceptText pushes a cell still being edited into the DataWindow, so that value is
			// validated and saved too.
			dw_list.AcceptText();

			// Validation pass: every row is counted, and flagged rows must be eight characters
			// long with no space after the first character. Every row's day must also fit its
			// month. Any failure stops the whole save before anything is written.
			for (int i = 1; i <= dw_list.RowCount; i++) {
				li_row_cnt++;

				if (dw_list.GetItemString(i, "row_status") == "U") {
					if (dw_list.GetItemString(i, "chargeDate").Length != 8) {
						MessageBox.Show(dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 수납 일자 입력이 올바르지않습니다.\r\n\r\n확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

						return;
					}

					if (dw_list.GetItemString(i, "chargeDate").IndexOf(" ") > 0) {
						MessageBox.Show(dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 수납 일자 입력이 올바르지않습니다.\r\n\r\n확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

						return;
					}
				}

				try {
					// Example of the day check: "20240231" gives day 31 against DaysInMonth(2024,
					// 2) = 29 and is rejected. "2024ab01" fails to convert and lands in the catch,
					// which shows the same message.
					ls_day			= dw_list.GetItemString(i, "chargeDate").Substring(6, 2);
					li_day			= Convert.ToInt32(ls_day);

					int li_month_day = DateTime.DaysInMonth(Convert.ToInt32(dw_list.GetItemString(i, "chargeDate").Substring(0, 4)), Convert.ToInt32(dw_list.GetItemString(i, "chargeDate").Substring(4, 2)));

					if (li_day > li_month_day) {
						MessageBox.Show(dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 수납 일자 입력이 올바르지않습니다.\r\n\r\n해당 월은 " + li_month_day + " 일까지 있는데 일자 입력이 올바르지 않습니다.\r\n\r\n확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

						return;
					}
				} catch (Exception ) {
					MessageBox.Show(dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 수납 일자 입력이 올바르지않습니다.\r\n\r\n확인 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return;
				}
			}

			// li_row_cnt counts all rows, so this message appears only when the list is empty.
			if (li_row_cnt == 0) {
				MessageBox.Show("저장할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			string			ls_sql				= "";
			int				li_year				= 0;
			string			ls_c_no				= "";
			string			ls_cashindex		= "";

			li_year		= comboBoxYear.SelectedIndex;

			if (oleDbConnection1.State.Equals(ConnectionState.Closed)) {
				oleDbConnection1.Open();
			}

			// Write pass: rows flagged "N" are skipped and every other row gets an UPDATE. As in
			// delete, its cash note number is looked up first.
			for (int i = 1; i <= dw_list.RowCount; i++) {
				if (dw_list.GetItemString(i, "row_status") == "N") {
					continue;
				}

				ls_cashindex		= dw_list.GetItemDouble(i, "chargeIndex").ToString();

				ls_sql		= " select ";
				if (comboBoxType.SelectedIndex == 0) {
					ls_sql		+= "		cashTableNoteNo ";
				} else {
					ls_sql		+= "		cashTableNoteNo2 ";
				}
				ls_sql		+= "	from ";
				ls_sql		+= "		chargeTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= " where ";
				ls_sql		+= "		chargeIndex = " + ls_cashindex;
				ls_sql		+= "		and noteid = ?";

				oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

				try {
					ls_c_no			= oleDbCommand1.ExecuteScalar().ToString();
				} catch (Exception e1) {
					string s1	= e1.Message;
					ls_c_no		= "";
				}

				oleDbCommand1.Dispose();

				// c_money2 is set only on lines from loadData's second type-0 pass, and those
				// lines update the chargeMoney2 group of columns.
				bool lb_money2 = dw_list.GetItemString(i, "c_money2") == "Y";
				ls_sql		= " update ";
				ls_sql		+= "		chargeTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= "	set ";
				if (lb_money2) {
					ls_sql		+= "		chargeDateYear2 = ?, ";
					ls_sql		+= "		chargeDateMonth2 = ?, ";
					ls_sql		+= "		chargeDateDay2 = ?, ";
					ls_sql		+= "		payClass = ?, ";
					ls_sql		+= "		chargeMonth = ?, ";
					ls_sql		+= "		chargeMoneyText2 = ?, ";
					// The amount is concatenated as text from the double, e.g. 150000.0 →
					// "150000".
					ls_sql		+= "		chargeMoney2 = " + dw_list.GetItemDouble(i, "chargeMoney").ToString();
				} else if (comboBoxType.SelectedIndex == 0) {
					ls_sql		+= "		chargeDateYear = ?, ";
					ls_sql		+= "		chargeDateMonth = ?, ";
					ls_sql		+= "		chargeDateDay = ?, ";
					ls_sql		+= "		payClass = ?, ";
					ls_sql		+= "		chargeMonth = ?, ";
					ls_sql		+= "		chargeMoneyText = ?, ";
					ls_sql		+= "		chargeMoney = " + dw_list.GetItemDouble(i, "chargeMoney").ToString();
				} else {
					ls_sql		+= "		chargeDateYear = ?, ";
					ls_sql		+= "		chargeDateMonth = ?, ";
					ls_sql		+= "		chargeDateDay = ?, ";
					ls_sql		+= "		payClass = ?, ";
					ls_sql		+= "		chargeMonth = ?, ";
					ls_sql		+= "		chargeEtcMoneyText = ?, ";
					ls_sql		+= "		chargeEtcMoney = " + dw_list.GetItemDouble(i, "chargeMoney").ToString();
				}
				ls_sql		+= " where ";
				ls_sql		+= "		chargeIndex = " + ls_cashindex;
				ls_sql		+= "		and noteid = ?";

				oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
				// chargeDateYear is written from c_year, not from the first four characters of the
				// edited date, so the year part of an edited date is stored only in
				// chargeMoneyText. A second-amount line keeps its date as chargeDateYear2 plus
				// the MMdd text, e.g. "20240321" as "2024" and "0321", which loadData joins again.
				oleDbCommand1.Parameters.AddWithValue("@year", lb_money2 ? dw_list.GetItemString(i, "chargeDate").Substring(0, 4) : dw_list.GetItemString(i, "c_year") ?? "");
				// The values must stay in the order of the ? marks: year, date month, date day,
				// payClass, chargeMonth, date text, noteid.
				oleDbCommand1.Parameters.AddWithValue("@dateMonth", dw_list.GetItemString(i, "chargeDate").Substring(4, 2));
				oleDbCommand1.Parameters.AddWithValue("@dateDay", dw_list.GetItemString(i, "chargeDate").Substring(6, 2));
				oleDbCommand1.Parameters.AddWithValue("@payClass", dw_list.GetItemString(i, "childadd") ?? "");
				oleDbCommand1.Parameters.AddWithValue("@month", dw_list.GetItemString(i, "c_month") ?? "");
				// chargeMoneyText receives the edited 8-character date string (chargeMoneyText2 its
				// MMdd part); loadData reads it back as chargedate whenever it is not null.
				oleDbCommand1.Parameters.AddWithValue("@moneyText", lb_money2 ? dw_list.GetItemString(i, "chargeDate").Substring(4, 4) : dw_list.GetItemString(i, "chargeDate"));
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

				oleDbCommand1.ExecuteNonQuery();

				oleDbCommand1.Dispose();

				// The note total is recomputed after each row's update, so it includes the new
				// amount. An empty note number makes the statement fail, the error is ignored and
				// the note stays unchanged. Unlike delete, a total of zero does not remove the
				// note.
				try {
					if (checkBoxWithCashManager.Checked) {
						ls_sql		= " select ";
						ls_sql		+= "		sum (chargeMoney + chargeEtcMoney + chargeMoney2) ";
						ls_sql		+= "	from ";
						ls_sql		+= "		chargeTable" + FormZalveNixMain.is_postfix + " ";
						ls_sql		+= "	where ";
						ls_sql		+= "		cashTableNoteNo = " + ls_c_no;
						ls_sql		+= "		or cashTableNoteNo2 = " + ls_c_no;

						oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);

						string		ls_sum		= oleDbCommand1.ExecuteScalar().ToString();

						ls_sum			= ls_sum.Trim();

						if (ls_sum.Trim().Equals("")) {
							ls_sum		= "0";
						}

						int			li_m_sum	= Convert.ToInt32(ls_sum);

						ls_sql		= " update ";
						ls_sql		+= "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql		+= "	set ";
						ls_sql		+= "		noteMoney = " + li_m_sum.ToString();
						ls_sql		+= "	where ";
						ls_sql		+= "		noteNo = " + ls_c_no;
						ls_sql		+= "		and noteid = ?";

						oleDbCommand1	= new OleDbCommand(ls_sql, oleDbConnection1);
						oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

						oleDbCommand1.ExecuteNonQuery();

						oleDbCommand1.Dispose();
					}
				} catch (Exception ee) {
					string s1	= ee.Message;
				}
			}

			// Closed once after all rows are done; the reload that follows rebuilds every row from
			// the database.
			oleDbConnection1.Close();

			MessageBox.Show("정정하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			loadData();

			((FormZalveNixMain) this.MdiParent).reloadCashByCharge();
			((FormZalveNixMain) this.MdiParent).reloadCharge34();
		}

		private void FormChargeMonthList_Closed(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Skipped while ib_load is set; otherwise it reloads for the newly chosen year.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ib_load) {
				return;
			}

			loadData();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ib_load) {
				return;
			}

			loadData();
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			saveExcel();
		}

		/// <summary>
		/// Fills dw_excel with a row of header labels, a blank second row, and then one appended
		/// row per dw_list row with every value as text, and saves it as an Excel file. Cancelling
		/// the dialog or leaving a blank file name returns before dw_excel is touched.
		/// </summary>
		private void saveExcel() {
			string				ls_file			= "";

			if (saveFileDialog1.ShowDialog() == DialogResult.Cancel) {
				return;
			}

			ls_file			= saveFileDialog1.FileName;

			if (ls_file.Trim().Equals("")) {
				return;
			}

			dw_excel.Reset();
			dw_excel.InsertRow(1);

			dw_excel.SetItemString(1, "chargeno", "번호");
			dw_excel.SetItemString(1, "chargedate", "수납일자");
			dw_excel.SetItemString(1, "classname", "아동반");
			dw_excel.SetItemString(1, "childname", "아동이름");
			dw_excel.SetItemString(1, "chargemoney", "수납액");

			dw_excel.InsertRow(2);

			int		li_row	= 0;

			// Rows are copied in dw_list's current sorted order; a row whose copy throws is left
			// partly filled instead of stopping the export.
			for (int i = 1; i <= dw_list.RowCount ; i++) {
				li_row		= dw_excel.InsertRow(0);

				try {
					dw_excel.SetItemString(li_row, "chargeno", dw_list.GetItemDouble(i, "chargeno").ToString());
					dw_excel.SetItemString(li_row, "chargedate", dw_list.GetItemString(i, "chargedate"));
					dw_excel.SetItemString(li_row, "classname", dw_list.GetItemString(i, "classname"));
					dw_excel.SetItemString(li_row, "childname", dw_list.GetItemString(i, "childname"));
					dw_excel.SetItemString(li_row, "chargemoney", dw_list.GetItemDouble(i, "chargemoney").ToString());
				} catch (Exception ) {
				}
			}

			// Any SaveAs failure is reported as the file being open elsewhere.
			try {
				dw_excel.SaveAs(ls_file, FileSaveAsType.Excel, false);
			} catch (Exception e) {
				string stemp	= e.Message;

				MessageBox.Show("저장하려는 파일이 이미 열려있는 상태입니다.\r\n\r\n해당 파일을 닫고 다시 파일 저장을 하십시오.\r\n\r\n또는 저장시 파일 이름을 바꿔서 저장하십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			MessageBox.Show("엑셀 파일로 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Selects a period and ledger type from code and loads them. ai_type is 1-based, e.g.
		/// batchData(1, 2024, 3) picks year index 19, month index 2 and type index 0. Changing the
		/// type index still fires its unguarded handler, which also loads.
		/// </summary>
		public void batchData(int ai_type, int ai_year, int ai_month) {
			ib_load = true;

			comboBoxYear.SelectedIndex		= ai_year - 2005;
			comboBoxMonth.SelectedIndex		= ai_month - 1;
			comboBoxType.SelectedIndex		= ai_type - 1;

			loadData();

			ib_load = false;
		}

		/// <summary>
		/// Prints straight to the printer without a dialog and reports any failure as a printer
		/// connection problem.
		/// </summary>
		public void batchPrint() {
			try {
				dw_list.Print();
			} catch (Exception ) {
				MessageBox.Show("프린터 연결 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Reloads with the combos' current selections.
		/// </summary>
		public void reload() {
			loadData();
		}

		/// <summary>
		/// After confirmation, opens the add form modally with the current type index and the MDI
		/// parent as owner. The list and the parent's charge view reload only when that form
		/// reports a save through checkSaved, and the cash-ledger view is not refreshed here.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("현금출납부에서 [보육료 작성] 을 클릭하면 보육료 대장과 현금 출납부에 동시에 기재되지만, 보육료 대장에서 [추가] 눌러서 기입하시면 보육료 대장에만 기재되고 현금 출납부에는 기재되지 않습니다.\r\n\r\n\r\n보육료 대장에만 기재를 하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return;
			}

			FormAddChargeInChargeMonthList	lu_object = new FormAddChargeInChargeMonthList(comboBoxType.SelectedIndex);
			lu_object.ShowDialog(this.MdiParent);

			if (lu_object.checkSaved()) {
				loadData();

				((FormZalveNixMain) this.MdiParent).reloadCharge34();
			}
		}
	}
}
