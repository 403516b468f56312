/*
 * Shows a yearly childcare-fee ledger as a DataWindow grid for the records whose noteid equals
 * FormZalveNixMain.is_password, and lets the user save per-child memos, delete single charges and
 * print. readDw drives the display. It takes the year, class, child-state and name filters from
 * the toolbar and lists matching children from childTable. It then reads each child's memo and
 * charge records for the period and spreads the amounts over month columns, adding one row per
 * charge category through checkRow and checkGubun. The ib_retrieve and ib_readReady flags gate the
 * event handlers, so selection changes made by the code itself do not start reloads before the
 * filters are complete. The connection is opened on demand and closed at the end of each
 * operation, and printing hands dw_list's rows to a hidden print DataWindow through ShareData.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using Sybase.DataWindow;
	
	public class FormChargeList : System.Windows.Forms.Form
	{
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.ComboBox comboBoxYear;
		/// <summary>
		/// Guard flag raised while the form itself changes combo selections or fills dw_list; the
		/// selection handlers, ItemChanged and ItemFocusChanged return at once while it is true, so
		/// filling the grid does not re-enter readDw or mark rows as user edits.
		/// </summary>
		private bool ib_retrieve = false;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.ComboBox comboBoxClass;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Set to true after a delete or a memo save and read through getSaveCheck, so the code
		/// that opened the form can tell whether ledger data changed while it was open.
		/// </summary>
		private bool ib_save = false;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.RadioButton radioButtonManager;
		private System.Windows.Forms.RadioButton radioButtonAccount;
		private System.Windows.Forms.ComboBox comboBoxChildState;
		/// <summary>
		/// Stays false until FormChargeList_Load or batchData has set both the class and the year;
		/// until then readDw returns immediately, so the selection events fired during setup never
		/// query with a half-built filter.
		/// </summary>
		private bool ib_readReady = false;
		private System.Windows.Forms.ComboBox comboBoxSort;
		/// <summary>
		/// Print layout kept off-screen at (2000, 2000); it holds no rows of its own and receives
		/// dw_list's rows through ShareData just before printing, while its drop-down lists are
		/// filled separately in readChildDDDW.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_print;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxChildName;
		private System.Windows.Forms.Button buttonSearch;
		
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first, because the lines after it set properties on the
		/// controls it creates.
		/// </summary>
		public FormChargeList()
		{
			InitializeComponent();

			string currentDir = Application.StartupPath;
			
			// The connection string comes from the main form's static is_cs; the connection is
			// left closed between operations and each method here opens it when it finds it
			// Closed.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// The designer stores an absolute library path; at run time both DataWindows are
			// pointed at zalvenix.pbl next to the executable, and dw_print is switched from the
			// designer's dw_charge to the print layout dw_printcharge.
			dw_list.LibraryList = currentDir + @"\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_charge";

			dw_print.LibraryList = currentDir + @"\zalvenix.pbl";
			dw_print.DataWindowObject = "dw_printcharge";

			// Setting SelectedIndex raises comboBoxSort_SelectedIndexChanged; holding ib_retrieve
			// around it makes that handler return without calling readDw before the form has
			// loaded its classes.
			ib_retrieve = true;
			comboBoxSort.SelectedIndex = 0;
			ib_retrieve = false;
		}

		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChargeList));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.comboBoxClass = new System.Windows.Forms.ComboBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.panel1 = new System.Windows.Forms.Panel();
			this.comboBoxSort = new System.Windows.Forms.ComboBox();
			this.comboBoxChildState = new System.Windows.Forms.ComboBox();
			this.radioButtonAccount = new System.Windows.Forms.RadioButton();
			this.radioButtonManager = new System.Windows.Forms.RadioButton();
			this.button1 = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.dw_print = new Sybase.DataWindow.DataWindowControl();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxChildName = new System.Windows.Forms.TextBox();
			this.buttonSearch = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_charge";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(960, 437);
			this.dw_list.TabIndex = 4;
			this.dw_list.ItemFocusChanged += new ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dw_list_MouseUp);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			this.dw_list.Click += new System.EventHandler(this.dw_list_Click);
			// 
			// comboBoxClass
			// 
			this.comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClass.Location = new System.Drawing.Point(79, 9);
			this.comboBoxClass.Name = "comboBoxClass";
			this.comboBoxClass.Size = new System.Drawing.Size(104, 20);
			this.comboBoxClass.TabIndex = 6;
			this.comboBoxClass.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(809, 8);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(60, 23);
			this.buttonPrint.TabIndex = 2;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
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
															  "2060 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(10, 9);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(68, 20);
			this.comboBoxYear.TabIndex = 3;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonUpdate.Location = new System.Drawing.Point(737, 8);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(71, 23);
			this.buttonUpdate.TabIndex = 1;
			this.buttonUpdate.Text = "비고 저장";
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDelete.Location = new System.Drawing.Point(714, 8);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(45, 23);
			this.buttonDelete.TabIndex = 0;
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Visible = false;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonSearch);
			this.panel1.Controls.Add(this.textBoxChildName);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.comboBoxSort);
			this.panel1.Controls.Add(this.comboBoxChildState);
			this.panel1.Controls.Add(this.buttonUpdate);
			this.panel1.Controls.Add(this.radioButtonAccount);
			this.panel1.Controls.Add(this.radioButtonManager);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.comboBoxClass);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(960, 41);
			this.panel1.TabIndex = 6;
			// 
			// comboBoxSort
			// 
			this.comboBoxSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSort.Items.AddRange(new object[] {
															  "이름 정렬",
															  "입소일자 정렬",
															  "지원대상 정렬"});
			this.comboBoxSort.Location = new System.Drawing.Point(849, 14);
			this.comboBoxSort.Name = "comboBoxSort";
			this.comboBoxSort.Size = new System.Drawing.Size(100, 20);
			this.comboBoxSort.TabIndex = 13;
			this.comboBoxSort.Visible = false;
			this.comboBoxSort.SelectedIndexChanged += new System.EventHandler(this.comboBoxSort_SelectedIndexChanged);
			// 
			// comboBoxChildState
			// 
			this.comboBoxChildState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChildState.Items.AddRange(new object[] {
																	"모든 아동 출력",
																	"퇴소, 졸업 아동 출력안함",
																	"퇴소, 졸업 일자 체크하여 출력"});
			this.comboBoxChildState.Location = new System.Drawing.Point(184, 9);
			this.comboBoxChildState.Name = "comboBoxChildState";
			this.comboBoxChildState.Size = new System.Drawing.Size(188, 20);
			this.comboBoxChildState.TabIndex = 12;
			this.comboBoxChildState.SelectedIndexChanged += new System.EventHandler(this.comboBoxChildState_SelectedIndexChanged);
			// 
			// radioButtonAccount
			// 
			this.radioButtonAccount.Checked = true;
			this.radioButtonAccount.Location = new System.Drawing.Point(272, 8);
			this.radioButtonAccount.Name = "radioButtonAccount";
			this.radioButtonAccount.Size = new System.Drawing.Size(84, 24);
			this.radioButtonAccount.TabIndex = 10;
			this.radioButtonAccount.TabStop = true;
			this.radioButtonAccount.Text = "회계 우선";
			this.radioButtonAccount.Visible = false;
			this.radioButtonAccount.CheckedChanged += new System.EventHandler(this.radioButtonAccount_CheckedChanged);
			// 
			// radioButtonManager
			// 
			this.radioButtonManager.Location = new System.Drawing.Point(191, 8);
			this.radioButtonManager.Name = "radioButtonManager";
			this.radioButtonManager.Size = new System.Drawing.Size(78, 24);
			this.radioButtonManager.TabIndex = 9;
			this.radioButtonManager.Text = "관리 우선";
			this.radioButtonManager.Visible = false;
			this.radioButtonManager.CheckedChanged += new System.EventHandler(this.radioButtonManager_CheckedChanged);
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Location = new System.Drawing.Point(871, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(81, 23);
			this.button1.TabIndex = 8;
			this.button1.Text = "화면 최적화";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Controls.Add(this.dw_print);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 41);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(960, 437);
			this.panel2.TabIndex = 7;
			// 
			// dw_print
			// 
			this.dw_print.DataWindowObject = "dw_charge";
			this.dw_print.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_print.Location = new System.Drawing.Point(2000, 2000);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_print.Size = new System.Drawing.Size(378, 158);
			this.dw_print.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(387, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 23);
			this.label1.TabIndex = 14;
			this.label1.Text = "아동명 :";
			// 
			// textBoxChildName
			// 
			this.textBoxChildName.Location = new System.Drawing.Point(442, 10);
			this.textBoxChildName.Name = "textBoxChildName";
			this.textBoxChildName.Size = new System.Drawing.Size(81, 21);
			this.textBoxChildName.TabIndex = 15;
			this.textBoxChildName.Text = "";
			this.textBoxChildName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxChildName_KeyUp);
			// 
			// buttonSearch
			// 
			this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSearch.Location = new System.Drawing.Point(525, 9);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new System.Drawing.Size(49, 23);
			this.buttonSearch.TabIndex = 16;
			this.buttonSearch.Text = "검색";
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
			// 
			// FormChargeList
			// 
			this.ClientSize = new System.Drawing.Size(960, 478);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormChargeList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "년간 보육료 대장";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormChargeList_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region readChildDDDW
		/// <summary>
		/// Refills the drop-down child lists behind the payclass and childNo columns of both
		/// dw_list and dw_print. The five payclass entries are fixed codes with display names. The
		/// childNo entries come from childTable for the current noteid, ordered by name. The method
		/// opens the connection when needed and closes it at the end, so a caller that needs it
		/// afterwards must open it again.
		/// </summary>
		private void readChildDDDW() {
			Sybase.DataWindow.DataWindowChild dwchild;
			string ls_sql;
			
			// GetChild returns the drop-down DataWindow for the payclass column; Reset clears it
			// first because readDw calls this on every reload, and without it the five codes would
			// be appended again each time.
			dwchild = dw_list.GetChild("payclass");
			dwchild.Reset();

			// InsertRow(0) appends at the end, so the list keeps the order written here: 0101,
			// 0201, 0202, 0203, 0204, each with its Korean display name.
			int ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0101");
			dwchild.SetItemString(ll_row, "pclassname", "일반아동");
			ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0201");
			dwchild.SetItemString(ll_row, "pclassname", "영유아");
			ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0202");
			dwchild.SetItemString(ll_row, "pclassname", "만5세아");
			ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0203");
			dwchild.SetItemString(ll_row, "pclassname", "장애아");
			ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0204");
			dwchild.SetItemString(ll_row, "pclassname", "다문화");


			// dw_print has its own child DataWindows, which sharing the main rows does not fill,
			// so the same five payclass entries are written into it as well.
			dwchild = dw_print.GetChild("payclass");
			dwchild.Reset();

			ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0101");
			dwchild.SetItemString(ll_row, "pclassname", "일반아동");
			ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0201");
			dwchild.SetItemString(ll_row, "pclassname", "영유아");
			ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0202");
			dwchild.SetItemString(ll_row, "pclassname", "만5세아");
			ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0203");
			dwchild.SetItemString(ll_row, "pclassname", "장애아");
			ll_row = dwchild.InsertRow(0);
			dwchild.SetItemString(ll_row, "pclasscode", "0204");
			dwchild.SetItemString(ll_row, "pclassname", "다문화");

			// Children are listed for dw_list first; the same query is then run a second time for
			// dw_print's childNo list.
			dwchild = dw_list.GetChild("childNo");
			// readChildDDDW closes the connection when it finishes, whoever opened it; readDw
			// therefore checks and opens it again after calling this.
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "		childNo, chName, chBirth ";
			ls_sql += "	from ";
			// The table name is childTable followed by FormZalveNixMain.is_postfix, and rows are
			// limited to noteid equal to FormZalveNixMain.is_password, the same scoping used by
			// the other queries on this form.
			ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = '" + FormZalveNixMain.is_password + "'";
			ls_sql += " order by ";
			ls_sql += "		chName asc";
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			dwchild.Reset();
			try {
				while(oleDbDataReader1.Read()) {
					ll_row = dwchild.InsertRow(0);
					dwchild.SetItemDouble(ll_row, "childno", oleDbDataReader1.GetInt32(0));
					// chBirth is read as an eight-character yyyymmdd string and shown after the
					// name: a name A with birth "20190305" becomes "A (2019/03/05)". A shorter
					// value makes Substring throw; the catch below ends the loop, leaving only the
					// rows inserted so far.
					dwchild.SetItemString(ll_row, "cnamebirth", oleDbDataReader1.GetString(1) + " (" + oleDbDataReader1.GetString(2).Substring(0, 4) + "/" + oleDbDataReader1.GetString(2).Substring(4, 2) + "/" + oleDbDataReader1.GetString(2).Substring(6, 2) + ")");
				}
				// When the list has any entries, its first entry becomes the current row.
				if(dwchild.RowCount > 0) {
					dwchild.SetRow(1);
				}
			} catch(Exception e) {
				string s;
				s = e.Message;
			}
			// The reader is closed after the try block, so it is released even when a row fails to
			// read; a failure inside ExecuteReader itself is not caught here and goes to the
			// caller.
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();

			// Same query and formatting, run again on the still-open connection to fill dw_print's
			// childNo list.
			dwchild = dw_print.GetChild("childNo");

			ls_sql = " select ";
			ls_sql += "		childNo, chName, chBirth ";
			ls_sql += "	from ";
			ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = '" + FormZalveNixMain.is_password + "'";
			ls_sql += " order by ";
			ls_sql += "		chName asc";
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			dwchild.Reset();
			try {
				while(oleDbDataReader1.Read()) {
					ll_row = dwchild.InsertRow(0);
					dwchild.SetItemDouble(ll_row, "childno", oleDbDataReader1.GetInt32(0));
					dwchild.SetItemString(ll_row, "cnamebirth", oleDbDataReader1.GetString(1) + " (" + oleDbDataReader1.GetString(2).Substring(0, 4) + "/" + oleDbDataReader1.GetString(2).Substring(4, 2) + "/" + oleDbDataReader1.GetString(2).Substring(6, 2) + ")");
				}
				if(dwchild.RowCount > 0) {
					dwchild.SetRow(1);
				}
			} catch(Exception e) {
				string s;
				s = e.Message;
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			// Closing here is what forces callers such as readDw to reopen the connection.
			oleDbConnection1.Close();
			// AcceptText commits any value still being typed in dw_list before the grid is
			// refreshed against the new drop-down contents.
			dw_list.AcceptText();
			dw_list.Refresh();
		}
		#endregion

		#region checkGubun
		/// <summary>
		/// Maps a chargegubun number to the label stored in dw_list's gubun column: 0 gives
		/// "수익자부담금", 1 "입소비", 2 "현장 학습비", 8 "기타필요경비", 9 "특별 활동비", and any other value, 6 included,
		/// gives "보육료". readDw and checkRow find rows by comparing gubun with these exact strings,
		/// so a changed label changes which rows are matched.
		/// </summary>
		private string checkGubun(long ai_gubun) {
			if(ai_gubun == 0) {
				return "수익자부담금";
			} else if(ai_gubun == 1) {
				return "입소비";
			} else if(ai_gubun == 2) {
				return "현장 학습비";
			} else if(ai_gubun == 8) {
				return "기타필요경비";
			} else if(ai_gubun == 9) {
				return "특별 활동비";
			} else {
				return "보육료";
			}
		}
		#endregion

		#region readDw
		/// <summary>
		/// Rebuilds dw_list from the database for the current filters. It inserts one base row per
		/// matching child, then reads that child's memo and charges for the period and writes each
		/// amount into the month column of the base row or of a category row found by checkRow or
		/// inserted below the base row. It finishes by sorting rows by child and category and
		/// numbering the children. The flow is the same whether it is started by a filter change, a
		/// save, a delete or a batch call.
		/// </summary>
		private void readDw() {
			// No class is selected until FormChargeList_Load or batchData has filled
			// comboBoxClass; a reload before that would have no class to filter on.
			if(comboBoxClass.SelectedIndex < 0) {
				return;
			}
			// Selection events raised while the filters are being set up during load arrive here
			// and stop until ib_readReady is set.
			if(ib_readReady == false) {
				return;
			}

			string ls_temp = "";
			// Item i of comboBoxYear is the year 2006 + i: index 5 gives 2011, and li_select_year2
			// (2012) is used for the March-to-February period.
			int li_select_year = comboBoxYear.SelectedIndex + 2006;
			int li_select_year2 = li_select_year + 1;

			int ll_row = 0;
			// Periods are yyyymm strings. By default the period is the calendar year, so 2011
			// gives "201101" to "201112"; with radioButtonManager checked it becomes "201103" to
			// "201202". radioButtonAccount starts checked, so the calendar year applies by
			// default.
			string ls_startDate = li_select_year.ToString() + "01";
			string ls_endDate = li_select_year.ToString() + "12";
			string ls_classcode = "";
			if(radioButtonManager.Checked == true) {
				ls_startDate = li_select_year.ToString() + "03";
				ls_endDate = li_select_year2.ToString() + "02";
			}

			// Appending "00" and "99" turns the yyyymm bounds into values that compare against
			// eight-character yyyymmdd dates as strings: "20110100" sorts before every day of
			// January 2011 and "20111299" after every day of December.
			string ls_check_startDate = ls_startDate + "00";
			string ls_check_endDate = ls_endDate + "99";

			// The drop-down lists are rebuilt first so that the childNo and payclass values
			// written below have entries to display; this call leaves the connection closed.
			readChildDDDW();

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			
			// Index 0 is the "전체반" entry added on load and applies no class filter. Any other
			// class name is looked up to its classCode; when no row matches, ExecuteScalar returns
			// null, ToString throws, and ls_classcode falls back to "", so the child query then
			// filters on classNo = ''.
			if(comboBoxClass.SelectedIndex != 0) {
				ls_temp = " select ";
				ls_temp += "		classCode ";
				ls_temp += " from ";
				ls_temp += "		classTable" + FormZalveNixMain.is_postfix + " ";
				ls_temp += "	where ";
				ls_temp += "		className = ? ";
				ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
				oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
				// OleDb binds ? placeholders by position, not by the parameter name, so parameters
				// must be added in the order the ?s appear.
				oleDbCommand1.Parameters.Add("className", comboBoxClass.SelectedItem.ToString());
				try {
					ls_classcode = oleDbCommand1.ExecuteScalar().ToString();
				} catch(Exception e) {
					string s;
					s = e.Message;
					ls_classcode = "";
				}
				oleDbCommand1.Dispose();
			}
			// Base query: one row per visible child (chvisible 'Y') of the current note, ordered
			// by name.
			ls_temp = " select ";
			ls_temp += "		childNo, chcaregb, chindate ";
			ls_temp += "	from ";
			ls_temp += "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_temp += "	where ";
			ls_temp += "		noteid = '" + FormZalveNixMain.is_password + "'";
			ls_temp += "		and chvisible = 'Y' ";
			// comboBoxChildState index 0 adds no status filter. Index 1 keeps children whose
			// chstatus is '1'. Index 2 keeps children still present at some point in the period:
			// an out date after the period start or an out date sorting below '1', such as an
			// empty string, and an in date before the period end.
			if(comboBoxChildState.SelectedIndex == 1) {
				ls_temp += "		and chstatus = '1' ";
			} else if(comboBoxChildState.SelectedIndex == 2) {
				ls_temp += "		and (choutdate > '" + ls_check_startDate + "' or choutdate < '1') ";
				ls_temp += "		and chindate < '" + ls_check_endDate + "'";
			}
			if(comboBoxClass.SelectedIndex != 0) {
				ls_temp += "		and classNo = '" + ls_classcode + "' ";
			}
			// A non-blank name search becomes a LIKE with % on both sides, so typing A matches any
			// name containing A; the value is bound as a parameter added after the query text is
			// complete.
			if(textBoxChildName.Text.Trim() != "") {
				ls_temp += "		and chname like ? ";
			}

			ls_temp += "	order by chName asc ";
			oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
			if(textBoxChildName.Text.Trim() != "") {
				oleDbCommand1.Parameters.Add("chname", "%" + textBoxChildName.Text.Trim() + "%");
			}
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			// ib_retrieve stays up for the whole fill so that the SetItem calls below are not
			// taken as user edits by dw_list_ItemChanged.
			ib_retrieve = true;
			dw_list.Reset();
			while(oleDbDataReader1.Read()) {
				// Each child gets one base row holding childno, payclass taken from chcaregb, and
				// the in date; chargeno is the row number at insert time, so the first child is 1,
				// the second 2 and so on.
				ll_row = dw_list.InsertRow(0);
				dw_list.SetItemDouble(ll_row, "childno", oleDbDataReader1.GetInt32(0));
				dw_list.SetItemString(ll_row, "payclass", oleDbDataReader1.GetString(1));
				dw_list.SetItemString(ll_row, "chindate", oleDbDataReader1.GetString(2));
				dw_list.SetItemDouble(ll_row, "chargeno", ll_row);
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();

			string ls_month = "";
			string ls_monthtext = "";
			string ls_monthmemo = "";
			long ll_old_childno = 0;
			int li_select_row = ll_row;
			long ll_childno;
			string ls_payclass;
			string ls_chindate;
			// Second phase: for every row in the grid, load the yearly memo and that child's
			// charges for the period.
			if(dw_list.RowCount > 0) {
				// RowCount is re-read on every pass, so category rows inserted below the current
				// row during this loop are visited as well; the ll_old_childno check further down
				// stops them from adding the same charges a second time.
				for(int li_cnt = 1; li_cnt < dw_list.RowCount + 1; li_cnt++) {
					// The memo is keyed by the first four characters of ls_startDate, the selected
					// year, even for the March-to-February period.
					ls_temp = " select ";
					ls_temp += "		cMemo ";
					ls_temp += "	from ";
					ls_temp += "		chargeMemoTable" + FormZalveNixMain.is_postfix + " ";
					ls_temp += "	where ";
					ls_temp += "		cMemoYear = '" + ls_startDate.Substring(0, 4) + "' ";
					ls_temp += "		and childNo = " + dw_list.GetItemDouble(li_cnt, "childno").ToString();
					ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
					oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
					try {
						// With no memo row, ExecuteScalar returns null and ToString throws; the
						// memo then becomes a single space.
						ls_monthmemo = oleDbCommand1.ExecuteScalar().ToString();
					} catch(Exception e) {
						string s;
						s = e.Message;
						ls_monthmemo = " ";
					}
					oleDbCommand1.Dispose();
					// chargememo and o_chargememo get the same value, so updateNote sees a
					// difference only after the user edits the memo.
					dw_list.SetItemString(li_cnt, "chargememo", ls_monthmemo);
					dw_list.SetItemString(li_cnt, "o_chargememo", ls_monthmemo);
					
					// Charges for this child whose first date (chargeDateYear + chargeDateMonth)
					// or second date (chargeDateYear2 + chargeDateMonth2) falls in the period.
					// With period "201101" to "201112", a charge dated year "2011" month "03"
					// gives "201103" and is included.
					ls_temp = " select ";
					ls_temp += "		childNo, chargeIndex, chargeDateMonth, chargeDateDay, ";
					ls_temp += "		chargeMoney, chargeEtcMoney, chargeMoneyText, chargeEtcMoneyText, ";
					ls_temp += "		chargeMonth, chargeDateMonth2, chargeDateDay2, chargeMoney2, chargeMoneyText2, chargeDateYear, chargegubun ";
					ls_temp += "	from ";
					ls_temp += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
					ls_temp += "	where ";
					ls_temp += "		((chargeDateYear + chargeDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "') or ";
					ls_temp += "		(chargeDateYear2 + chargeDateMonth2 between '" + ls_startDate + "' and '" + ls_endDate + "')) ";
					ls_temp += "		and childNo = " + dw_list.GetItemDouble(li_cnt, "childno").ToString();
					ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
					// Charges are read in order of chargeMoneyText, then chargeEtcMoneyText.
					ls_temp += "	order by chargeMoneyText asc, chargeEtcMoneyText asc ";
					oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
					try {
						// A failure to open the reader is shown to the user in a message box.
						oleDbDataReader1 = oleDbCommand1.ExecuteReader();
					} catch(Exception e) {
						MessageBox.Show(e.Message);
					}

					// ll_dummy ends up holding the childNo of the last charge read for this row
					// and becomes ll_old_childno after the loop. When the outer loop then reaches
					// a category row of the same child, its first charge matches ll_old_childno
					// and that row's charge loop stops at once.
					long ll_dummy = 0;
					while(oleDbDataReader1.Read()) {
						ll_dummy = oleDbDataReader1.GetInt32(0);
						// 다음번 자료와 동일함
						if(ll_old_childno == oleDbDataReader1.GetInt32(0)) {
							// This row belongs to the child whose charges were just distributed,
							// so its reader is closed and the row is left as filled; the Close and
							// Dispose after the loop run again on the already closed objects.
							oleDbDataReader1.Close();
							oleDbCommand1.Dispose();
							break;
						}

						// chargeMonth (column 8) selects the target cells: "03" gives "month03"
						// for the amount and "month03text" for the date text; each also has an
						// "o_" twin holding the value as loaded.
						ls_month = "month" + oleDbDataReader1.GetString(8);
						ls_monthtext = ls_month + "text";
						// 보육료
						if(oleDbDataReader1.GetInt32(4) != 0) {
							if(oleDbDataReader1.GetInt32(14) == 6 || oleDbDataReader1.GetInt32(14) == 0) {
								// The amount is written into the current row itself only when that
								// month cell is still 0 and the row is already labelled "보육료";
								// otherwise it goes to a "보육료" row of the same child found by
								// checkRow, or to a new one.
								if(dw_list.GetItemDouble(li_cnt, ls_month) == 0 && dw_list.GetItemString(li_cnt, "gubun") == "보육료") {
									dw_list.SetItemDouble(li_cnt, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
									dw_list.SetItemDouble(li_cnt, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
									// When chargeMoneyText (column 6) is null or blank, the text
									// cell shows month and day joined, so "03" and "15" give
									// "0315"; otherwise it shows characters 5 to 8 of
									// chargeMoneyText, which for "20110315" is "0315".
									if(oleDbDataReader1.IsDBNull(6) == true || oleDbDataReader1.GetString(6).Trim() == "") {
										dw_list.SetItemString(li_cnt, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
										dw_list.SetItemString(li_cnt, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									} else {
										dw_list.SetItemString(li_cnt, ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
										dw_list.SetItemString(li_cnt, "o_" + ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
									}
								} else {
											// 자료 입력
									ll_childno = Convert.ToInt32(dw_list.GetItemDouble(li_cnt, "childno"));
									// Child number, pay class and in date are taken from the
									// current row so that any category row created below repeats
									// the same child details.
									ls_payclass = dw_list.GetItemString(li_cnt, "payclass");
									ls_chindate = dw_list.GetItemString(li_cnt, "chindate");

									// checkRow looks from the current row down through this
									// child's rows for a "보육료" row whose month cell is still 0. A
									// result of 0 means none exists, and a new row is inserted
									// directly below the current row; the final sort puts rows
									// back in order.
									li_select_row = checkRow(li_cnt, ll_childno, ls_month, "보육료");
									// A new row for the same child makes RowCount grow, which
									// extends the outer loop.
									if(li_select_row == 0) {
										li_select_row = dw_list.InsertRow(li_cnt + 1);
									}
									dw_list.SetItemDouble(li_select_row, "childno", ll_childno);
									dw_list.SetItemString(li_select_row, "payclass", ls_payclass);
									dw_list.SetItemString(li_select_row, "chindate", ls_chindate);

									// Before 2011, and for a gubun 0 charge paid in chargeMoney
									// (as 보육료 작성 writes it), the added row is labelled 보육료, the
									// label checkRow looks for; otherwise it comes from chargegubun.
									if(li_select_year < 2011 || oleDbDataReader1.GetInt32(14) == 0) {
										dw_list.SetItemString(li_select_row, "gubun", "보육료");
									} else {
										dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
									}
									// gubunOrder ranks categories for the final sort: 1 for "보육료",
									// 2 "입소비", 3 "현장 학습비", 4 "기타필요경비", 5 "수익자부담금", 9 "특별 활동비".
									dw_list.SetItemDouble(li_select_row, "gubunOrder", 1);

									// The amount and its loaded copy go into the chosen row's
									// month cell, then the date text follows the same two rules as
									// for the current row.
									dw_list.SetItemDouble(li_select_row, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
									dw_list.SetItemDouble(li_select_row, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
									if(oleDbDataReader1.IsDBNull(6) == true || oleDbDataReader1.GetString(6).Trim() == "") {
										dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
										dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									} else {
										dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
										dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
									}
								}
							} else if(oleDbDataReader1.GetInt32(14) == 9) {
								// Special-activity fees paid in chargeMoney: the amount may go
								// into the current row's month cell, as for "보육료" above, but only
								// when the row is already labelled "특별 활동비".
								if(dw_list.GetItemDouble(li_cnt, ls_month) == 0 && dw_list.GetItemString(li_cnt, "gubun") == "특별 활동비") {
									dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
									dw_list.SetItemDouble(li_select_row, "gubunOrder", 9);

									dw_list.SetItemDouble(li_cnt, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
									dw_list.SetItemDouble(li_cnt, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
									if(oleDbDataReader1.IsDBNull(6) == true || oleDbDataReader1.GetString(6).Trim() == "") {
										dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
										dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									} else {
										dw_list.SetItemString(li_cnt, ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
										dw_list.SetItemString(li_cnt, "o_" + ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
										
									}
								} else {
									// 자료 입력
									ll_childno = Convert.ToInt32(dw_list.GetItemDouble(li_cnt, "childno"));
									// Otherwise a "특별 활동비" row with an empty cell for this month
									// is looked up below, or a new one is inserted, with sort
									// order 9.
									ls_payclass = dw_list.GetItemString(li_cnt, "payclass");
									ls_chindate = dw_list.GetItemString(li_cnt, "chindate");

									li_select_row = checkRow(li_cnt, ll_childno, ls_month, "특별 활동비");
									if(li_select_row == 0) {
										li_select_row = dw_list.InsertRow(li_cnt + 1);
									}
									dw_list.SetItemDouble(li_select_row, "childno", ll_childno);
									dw_list.SetItemString(li_select_row, "payclass", ls_payclass);
									dw_list.SetItemString(li_select_row, "chindate", ls_chindate);

									dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
									dw_list.SetItemDouble(li_select_row, "gubunOrder", 9);

									dw_list.SetItemDouble(li_select_row, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
									dw_list.SetItemDouble(li_select_row, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
									if(oleDbDataReader1.IsDBNull(6) == true || oleDbDataReader1.GetString(6).Trim() == "") {
										dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
										dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									} else {
										dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
										dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
									}
								}
							}
						} else if(oleDbDataReader1.GetInt32(14) == 1) {
							// Entry fees (gubun 1) with zero chargeMoney: the amount comes from
							// chargeEtcMoney and the text from chargeEtcMoneyText (column 7).
							if(dw_list.GetItemDouble(li_cnt, ls_month) == 0 && dw_list.GetItemString(li_cnt, "gubun") == "입소비") {
								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 2);

								dw_list.SetItemDouble(li_cnt, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								dw_list.SetItemDouble(li_cnt, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								if(oleDbDataReader1.IsDBNull(7) == true || oleDbDataReader1.GetString(7).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_cnt, ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
									dw_list.SetItemString(li_cnt, "o_" + ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
								}
							} else {
							// 자료 입력
								ll_childno = Convert.ToInt32(dw_list.GetItemDouble(li_cnt, "childno"));
								// As for the other categories, the amount goes to a matching "입소비"
								// row found by checkRow, or to a new row below the current row,
								// with sort order 2.
								ls_payclass = dw_list.GetItemString(li_cnt, "payclass");
								ls_chindate = dw_list.GetItemString(li_cnt, "chindate");

								li_select_row = checkRow(li_cnt, ll_childno, ls_month, "입소비");
								if(li_select_row == 0) {
									li_select_row = dw_list.InsertRow(li_cnt + 1);
								}
								dw_list.SetItemDouble(li_select_row, "childno", ll_childno);
								dw_list.SetItemString(li_select_row, "payclass", ls_payclass);
								dw_list.SetItemString(li_select_row, "chindate", ls_chindate);

								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 2);

								dw_list.SetItemDouble(li_select_row, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								dw_list.SetItemDouble(li_select_row, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								if(oleDbDataReader1.IsDBNull(7) == true || oleDbDataReader1.GetString(7).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
								}
							}
						} else if(oleDbDataReader1.GetInt32(14) == 2) {
							// Field-trip fees (gubun 2) follow the same pattern with
							// chargeEtcMoney and sort order 3.
							if(dw_list.GetItemDouble(li_cnt, ls_month) == 0 && dw_list.GetItemString(li_cnt, "gubun") == "현장 학습비") {
								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 3);
								
								dw_list.SetItemDouble(li_cnt, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								dw_list.SetItemDouble(li_cnt, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								if(oleDbDataReader1.IsDBNull(7) == true || oleDbDataReader1.GetString(7).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_cnt, ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
									dw_list.SetItemString(li_cnt, "o_" + ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
								}
							} else {
								// 자료 입력
								ll_childno = Convert.ToInt32(dw_list.GetItemDouble(li_cnt, "childno"));
								ls_payclass = dw_list.GetItemString(li_cnt, "payclass");
								ls_chindate = dw_list.GetItemString(li_cnt, "chindate");

								li_select_row = checkRow(li_cnt, ll_childno, ls_month, "현장 학습비");
								if(li_select_row == 0) {
									li_select_row = dw_list.InsertRow(li_cnt + 1);
								}
								dw_list.SetItemDouble(li_select_row, "childno", ll_childno);
								dw_list.SetItemString(li_select_row, "payclass", ls_payclass);
								dw_list.SetItemString(li_select_row, "chindate", ls_chindate);

								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 3);

								dw_list.SetItemDouble(li_select_row, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								dw_list.SetItemDouble(li_select_row, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));

								if(oleDbDataReader1.IsDBNull(7) == true || oleDbDataReader1.GetString(7).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
								}
							}

						} else if(oleDbDataReader1.GetInt32(14) == 8) {
							// Other required expenses (gubun 8) follow the same pattern with
							// chargeEtcMoney and sort order 4.
							if(dw_list.GetItemDouble(li_cnt, ls_month) == 0 && dw_list.GetItemString(li_cnt, "gubun") == "기타필요경비") {
								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 4);

								dw_list.SetItemDouble(li_cnt, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								dw_list.SetItemDouble(li_cnt, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								if(oleDbDataReader1.IsDBNull(7) == true || oleDbDataReader1.GetString(7).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_cnt, ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
									dw_list.SetItemString(li_cnt, "o_" + ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
								}
							} else {
								// 자료 입력
								ll_childno = Convert.ToInt32(dw_list.GetItemDouble(li_cnt, "childno"));
								ls_payclass = dw_list.GetItemString(li_cnt, "payclass");
								ls_chindate = dw_list.GetItemString(li_cnt, "chindate");

								li_select_row = checkRow(li_cnt, ll_childno, ls_month, "기타필요경비");
								if(li_select_row == 0) {
									li_select_row = dw_list.InsertRow(li_cnt + 1);
								}
								dw_list.SetItemDouble(li_select_row, "childno", ll_childno);
								dw_list.SetItemString(li_select_row, "payclass", ls_payclass);
								dw_list.SetItemString(li_select_row, "chindate", ls_chindate);

								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 4);

								dw_list.SetItemDouble(li_select_row, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								dw_list.SetItemDouble(li_select_row, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								if(oleDbDataReader1.IsDBNull(7) == true || oleDbDataReader1.GetString(7).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
								}
							}
						} else if(oleDbDataReader1.GetInt32(14) == 9) {
							// gubun 9 with zero chargeMoney: the amount is still read from
							// chargeMoney (column 4) and the text from column 6, with sort order
							// 9. The label compared here and passed to checkRow is "특별활동비",
							// without the space that checkGubun writes.
							if(dw_list.GetItemDouble(li_cnt, ls_month) == 0 && dw_list.GetItemString(li_cnt, "gubun") == "특별활동비") {
								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 9);

								dw_list.SetItemDouble(li_cnt, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
								dw_list.SetItemDouble(li_cnt, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
								if(oleDbDataReader1.IsDBNull(6) == true || oleDbDataReader1.GetString(6).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_cnt, ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
									dw_list.SetItemString(li_cnt, "o_" + ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
								}
							} else {
								// 자료 입력
								ll_childno = Convert.ToInt32(dw_list.GetItemDouble(li_cnt, "childno"));
								ls_payclass = dw_list.GetItemString(li_cnt, "payclass");
								ls_chindate = dw_list.GetItemString(li_cnt, "chindate");

								li_select_row = checkRow(li_cnt, ll_childno, ls_month, "특별활동비");
								if(li_select_row == 0) {
									li_select_row = dw_list.InsertRow(li_cnt + 1);
								}
								dw_list.SetItemDouble(li_select_row, "childno", ll_childno);
								dw_list.SetItemString(li_select_row, "payclass", ls_payclass);
								dw_list.SetItemString(li_select_row, "chindate", ls_chindate);

								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 9);

								dw_list.SetItemDouble(li_select_row, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
								dw_list.SetItemDouble(li_select_row, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(4)));
								if(oleDbDataReader1.IsDBNull(6) == true || oleDbDataReader1.GetString(6).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(6).Substring(4, 4));
								}
							}
						} else if(oleDbDataReader1.GetInt32(14) == 0) {
							// gubun 0 with zero chargeMoney is booked as "수익자부담금" from
							// chargeEtcMoney with sort order 5, while gubun 0 with non-zero
							// chargeMoney went to "보육료" above.
							if(dw_list.GetItemDouble(li_cnt, ls_month) == 0 && dw_list.GetItemString(li_cnt, "gubun") == "수익자부담금") {
								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 5);

								dw_list.SetItemDouble(li_cnt, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								dw_list.SetItemDouble(li_cnt, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								if(oleDbDataReader1.IsDBNull(7) == true || oleDbDataReader1.GetString(7).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_cnt, ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
									dw_list.SetItemString(li_cnt, "o_" + ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
								}
							} else {
								// 자료 입력
								ll_childno = Convert.ToInt32(dw_list.GetItemDouble(li_cnt, "childno"));
								ls_payclass = dw_list.GetItemString(li_cnt, "payclass");
								ls_chindate = dw_list.GetItemString(li_cnt, "chindate");
             
								li_select_row = checkRow(li_cnt, ll_childno, ls_month, "수익자부담금");
								if(li_select_row == 0) {
									li_select_row = dw_list.InsertRow(li_cnt + 1);
								}
								dw_list.SetItemDouble(li_select_row, "childno", ll_childno);
								dw_list.SetItemString(li_select_row, "payclass", ls_payclass);
								dw_list.SetItemString(li_select_row, "chindate", ls_chindate);

								dw_list.SetItemString(li_select_row, "gubun", checkGubun(oleDbDataReader1.GetInt32(14)));
								dw_list.SetItemDouble(li_select_row, "gubunOrder", 5);

								dw_list.SetItemDouble(li_select_row, ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								dw_list.SetItemDouble(li_select_row, "o_" + ls_month, Convert.ToDouble(oleDbDataReader1.GetInt32(5)));
								if(oleDbDataReader1.IsDBNull(7) == true || oleDbDataReader1.GetString(7).Trim() == "") {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(2) + oleDbDataReader1.GetString(3));
								} else {
									dw_list.SetItemString(li_select_row, ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
									dw_list.SetItemString(li_select_row, "o_" + ls_monthtext, oleDbDataReader1.GetString(7).Substring(4, 4));
								}
							}
						}
					}
					// Each row's reader is closed before the next row runs its own queries; the
					// connection stays open for the whole loop.
					oleDbDataReader1.Close();
					oleDbCommand1.Dispose();

					// Records which child was just processed, for the repeat check on the
					// following rows.
					ll_old_childno = ll_dummy;
				}
			}
			// The fill is complete, so user edits count again from here on.
			ib_retrieve = false;
			oleDbConnection1.Close();
			
			if(dw_list.RowCount > 0) {
				// 정렬
				dw_list.SetSort("childno a, gubunOrder a");
				// Sorting by childno and then gubunOrder keeps each child's base row and category
				// rows together in category order; rows end up in child-number order rather than
				// the name order the queries returned.
				dw_list.Sort();

				// Group breaks in the DataWindow layout are recalculated, since the sort changed
				// the row order.
				dw_list.CalculateGroups();

				dw_list.SetRow(1);

				// chargelistno numbers the children, not the rows: it goes up whenever childno
				// changes, so the childno sequence 3, 3, 5, 8, 8 becomes 1, 1, 2, 3, 3. This
				// relies on the sort above having put each child's rows next to each other.
				int li_cntNum = 0;
				double ll_oldchildno = 0;
				for(int li_cnt=1; li_cnt < dw_list.RowCount + 1; li_cnt++) {
					if(dw_list.GetItemDouble(li_cnt, "childno") != ll_oldchildno) {
						ll_oldchildno = dw_list.GetItemDouble(li_cnt, "childno");
						li_cntNum++;
					}
					dw_list.SetItemDouble(li_cnt, "chargelistno", li_cntNum);
				}
			}

			// Drawing is switched back on and the grid is repainted with the new rows.
			dw_list.SetRedrawOn();
			dw_list.Refresh();
		}
		#endregion
		
		
		/// <summary>
		/// Returns the first row, starting at ai_row itself, that belongs to child adb_childNo,
		/// carries the label as_gubun and has 0 in column as_column; it stops at the first row of
		/// another child and returns 0 when nothing matches. Because DataWindow rows start at 1, 0
		/// never names a real row. Example: rows 4 (child 7, "보육료", month03 = 1000), 5 (child 7,
		/// "보육료", month03 = 0) and 6 (child 9) give checkRow(4, 7, "month03", "보육료") = 5.
		/// </summary>
		public int checkRow(int ai_row, double adb_childNo, string as_column, string as_gubun) {
			// AcceptText commits any pending edit, so the GetItem calls below see the current cell
			// values.
			dw_list.AcceptText();
			double ll_childno;
			// The scan assumes a child's rows follow one another from ai_row on, which holds
			// during readDw because new rows are inserted right below the child's base row.
			for(int li_cnt = ai_row; li_cnt < dw_list.RowCount + 1; li_cnt++) {
				ll_childno = Convert.ToInt32(dw_list.GetItemDouble(li_cnt, "childno"));
				if(ll_childno != adb_childNo) {
					break;
				}
				// Both the label and an empty cell for the month must match, so a second charge in
				// the same month and category gets its own row instead of overwriting the first.
				if(as_gubun == dw_list.GetItemString(li_cnt, "gubun") && dw_list.GetItemDouble(li_cnt, as_column) == 0) {
					return li_cnt;
				}
			}
			return 0;
		}

		private void FormPayList_Load(object sender, System.EventArgs e)
		{
			
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve == true) {
				return;
			}
			readDw();
		}

		/// <summary>
		/// A year change reloads the ledger unless the code itself is setting the year while
		/// ib_retrieve is up.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve == true) {
				return;
			}
			readDw();
		}

	
		/// <summary>
		/// When the focus moves into a paysign cell showing "미확인", asks the user to confirm the
		/// stamp. On Yes it sets paySign to '확인' in payTable for that row's payNo and mirrors the
		/// change in the grid, so the question is not asked again for that row.
		/// </summary>
		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			if(ib_retrieve == true) {
				return;
			}
			// 도장을 날인하였는지 체크

			if(e.ColumnName == "paysign" && dw_list.GetItemString(dw_list.CurrentRow, "paysign") == "미확인") {
				// The update runs only after the user answers Yes; on No nothing is written and
				// the cell keeps its value.
				if(MessageBox.Show("[" + dw_list.GetItemString(dw_list.CurrentRow, "eName") + "] 종사자가 봉급 대장의 프린터 인쇄물에 날인을 하였습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					string ls_temp = "";
					if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
						oleDbConnection1.Open();
					}
					ls_temp = " update ";
					ls_temp += "		payTable" + FormZalveNixMain.is_postfix + " ";
					ls_temp += "	set ";
					ls_temp += "		paySign = '확인' ";
					ls_temp += " where ";
					ls_temp += "		payNo = " + dw_list.GetItemDouble(dw_list.CurrentRow, "payNo").ToString();
					ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
					oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();
					dw_list.SetItemString(dw_list.CurrentRow, "paysign", "확인");
				}
			}
		}

		/// <summary>
		/// Deletes the charge behind the selected month cell and corrects the cash-book note linked
		/// to it. The month and amount are taken from the cell to find the chargeIndex; after the
		/// user confirms, the charge is deleted and the note's memo and total are adjusted, or the
		/// note is removed when its total drops below 1. The ledger is then reloaded. The button is
		/// hidden in the designer.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if(dw_list.RowCount == 0) {
				dw_list.InsertRow(0);
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// CurrentRow below 1 means no row is selected.
			if(dw_list.CurrentRow < 1) {
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Only month amount or month text columns can identify a charge; any other column is
			// refused.
			string ls_column = dw_list.GetColumnName();
			if(ls_column.StartsWith("month") == false) {
				MessageBox.Show("삭제할 월의 금액란을 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string ls_temp = "";
			string ls_orderMonth = "";
			// Stripping "month2", "month", "text" and "etc" leaves the two-digit month: "month03",
			// "month03text", "month203" and "month03etc" all give "03". "month2" is removed first
			// so that "month203" does not become "203".
			ls_column = ls_column.Replace("month2", "");
			ls_column = ls_column.Replace("month", "");
			ls_column = ls_column.Replace("text", "");
			ls_orderMonth = ls_column.Replace("etc", "");
			// The full column name is read again because the variable was consumed above.
			ls_column = dw_list.GetColumnName();
			int ll_childNo = Convert.ToInt32(dw_list.GetItemDouble(dw_list.CurrentRow, "childNo"));
			string ll_chargeIndex = "0";
			// Item i of comboBoxYear is the year 2006 + i.
			int li_year = comboBoxYear.SelectedIndex + 2006;
			string ls_select_db = "";

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			ls_temp = " select ";
			ls_temp += "		chargeIndex ";
			ls_temp += "	from ";
			ls_temp += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
			ls_temp += " where ";
			ls_temp += "		childNo = " + ll_childNo.ToString();
			ls_temp += "		and chargeMonth = '" + ls_orderMonth + "' ";
			// After "text" is removed, the name length selects the charge fields: 7 characters
			// ("month03") matches chargeMoney and chargeDateYear, 8 ("month203") matches
			// chargeMoney2 and chargeDateYear2, and longer names ("month03etc") match
			// chargeEtcMoney. The amount shown in the grid is part of the lookup, so the record is
			// found by child, month, year and amount.
			ls_column = ls_column.Replace("text", "");
			if(ls_column.Length == 7) {
				ls_temp += "		and chargeDateYear = '" + li_year.ToString() + "' ";
				ls_temp += "		and chargeMoney = " + dw_list.GetItemDouble(dw_list.CurrentRow, "month" + ls_orderMonth);
			} else if(ls_column.Length == 8) {
				ls_temp += "		and chargeDateYear2 = '" + li_year.ToString() + "' ";
				ls_temp += "		and chargeMoney2 = " + dw_list.GetItemDouble(dw_list.CurrentRow, "month2" + ls_orderMonth);
			} else if(ls_column.Length > 8) {
				ls_temp += "		and chargeDateYear = '" + li_year.ToString() + "' ";
				ls_temp += "		and chargeEtcMoney = " + dw_list.GetItemDouble(dw_list.CurrentRow, "month" + ls_orderMonth + "etc");
			}
			ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "' ";
			oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
			// With no matching charge, ExecuteScalar returns null and ToString throws, which
			// leaves ll_chargeIndex empty and leads to the warning below.
			try {
				ll_chargeIndex = oleDbCommand1.ExecuteScalar().ToString();
			} catch(Exception e1) {
				string s;
				s = e1.Message;
				ll_chargeIndex = "";
			}
			oleDbCommand1.Dispose();
			// Nothing is deleted when the selected cell has no stored charge.
			if(ll_chargeIndex == "") {
				MessageBox.Show("선택란에는 저장된 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				oleDbConnection1.Close();
				oleDbConnection1.Close();
				return;
			}
			// The dialog shows chargeno, the row number from readDw. Answering No closes the
			// connection and leaves the data unchanged.
			if(MessageBox.Show("[" + dw_list.GetItemDouble(dw_list.CurrentRow, "chargeno").ToString() + "] 번 자료의 " + ls_orderMonth + " 월 보육료 내용을 정말 삭제하시겠습니까 ?\r\n\r\n삭제 내용이 현금 출납부에 바로 반영되어 현금 출납부의 금액이 재조정됩니다.\r\n\r\n수입 결의서를 이미 출력하셨다면 삭제후 새로 출력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				oleDbConnection1.Close();
				return;
			}
			// The linked cash-book note number is read before the delete, because the charge row
			// holding cashTableNoteNo is gone afterwards.
			ls_temp = " select ";
			ls_temp += "		cashTableNoteNo ";
			ls_temp += "	from ";
			ls_temp += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
			ls_temp += " where ";
			ls_temp += "		chargeIndex = " + ll_chargeIndex;
			ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
			oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
			try {
				ls_select_db = oleDbCommand1.ExecuteScalar().ToString();
			} catch(Exception e1) {
				string s;
				s = e1.Message;
				ls_select_db = "";
			}
			oleDbCommand1.Dispose();
			// The charge itself is deleted first; the note adjustment below runs afterwards, in
			// its own try block.
			ls_temp = " delete ";
			ls_temp += "		from chargeTable" + FormZalveNixMain.is_postfix + " ";
			ls_temp += " where ";
			ls_temp += "		chargeIndex = " + ll_chargeIndex;
			ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
			oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			// Any failure while adjusting the note is caught and dropped, so the charge stays
			// deleted even when the note keeps its old memo and amount.
			string ls_memo = "";
			try {
				ls_temp = " select ";
				ls_temp += "		noteMemo ";
				ls_temp += "	from ";
				ls_temp += "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_temp += "	where ";
				ls_temp += "		noteNo = " + ls_select_db;
				ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
				oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
				ls_memo = oleDbCommand1.ExecuteScalar().ToString();
				oleDbCommand1.Dispose();

				// A memo that contains "아동외" after its first character is cut just after that
				// word, so "A 아동외 2 명 보육료 수입" becomes "A 아동외 ". Otherwise the single-child wording
				// "아동의 보육료 수입" is replaced by "아동외 ".
				if (ls_memo.IndexOf("아동외") > 0) {
					int li_pos = ls_memo.IndexOf("아동외");
					ls_memo = ls_memo.Substring(0, li_pos) + "아동외 ";
				} else {
					ls_memo = ls_memo.Replace("아동의 보육료 수입", "아동외 ");
				}
				// Counts the charges still linked to the note; the deleted charge is no longer
				// included.
				ls_temp = " select ";
				ls_temp += "		count(*) ";
				ls_temp += "	from ";
				ls_temp += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
				ls_temp += "	where ";
				ls_temp += "		noteid = '" + FormZalveNixMain.is_password + "'";
				ls_temp += "		and cashTableNoteNo = " + ls_select_db;
				oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);

				string ls_count = "";
				try {
					ls_count = oleDbCommand1.ExecuteScalar().ToString();
				} catch(Exception e2) {
					string s;
					s = e2.Message;
					ls_count = "0";
				}
				oleDbCommand1.Dispose();


				// With one charge left, the memo returns to the single-child form; otherwise the
				// count minus one is appended, so 2 remaining charges turn "A 아동외 " into "A 아동외 1
				// 명 보육료 수입".
				if(ls_count == "1") {
					ls_memo = ls_memo.Replace("아동외 ", "아동의 보육료 수입");
				} else {
					int li_count = Convert.ToInt32(ls_count) - 1;
					ls_memo += li_count.ToString();
					ls_memo += " 명 보육료 수입";
				}
				// ll_childNo now holds the amount to take off the note: the loaded base and etc
				// amounts of the selected month, for example 150000 + 0, which lowers a noteMoney
				// of 300000 to 150000.
				ll_childNo = Convert.ToInt32(dw_list.GetItemDouble(dw_list.CurrentRow, "o_month" + ls_orderMonth) + dw_list.GetItemDouble(dw_list.CurrentRow, "o_month" + ls_orderMonth + "etc"));

				// The new memo is bound as a parameter, and the subtraction runs in the database
				// against the stored noteMoney.
				ls_temp = " update ";
				ls_temp += "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_temp += "	set ";
				ls_temp += "		noteMemo = ?, ";
				ls_temp += "		noteMoney = noteMoney - " + ll_childNo.ToString();
				ls_temp += "	where ";
				ls_temp += "		noteNo = " + ls_select_db;
				ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
				oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteMemo", ls_memo);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
				// The note total is read back; when it cannot be read it counts as 0.
				ls_temp = " select ";
				ls_temp += "		noteMoney ";
				ls_temp += "	from ";
				ls_temp += "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_temp += "	where ";
				ls_temp += "		noteNo = " + ls_select_db;
				ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
				oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
				ll_childNo = 0;
				try {
					ll_childNo = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				} catch(Exception e3) {
					string s;
					s = e3.Message;
					ll_childNo = 0;
				}
				oleDbCommand1.Dispose();
				// A note whose total has dropped below 1 is removed from noteData.
				if(ll_childNo < 1) {
					ls_temp = " delete ";
					ls_temp += "		from noteData" + FormZalveNixMain.is_postfix + " ";
					ls_temp += " where ";
					ls_temp += "		noteNo = " + ls_select_db;
					ls_temp += "		and noteid = '" + FormZalveNixMain.is_password + "'";
					oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			} catch(Exception e4) {
				string s;
				s = e4.Message;
			}

			// The connection is closed here whether or not the note adjustment succeeded.
			oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// The grid is rebuilt from the database, then ib_save tells the caller that data
			// changed.
			readDw();
			ib_save = true;
		}

		/// <summary>
		/// Returns true once a delete or a memo save has run on this form instance; nothing in this
		/// form resets it.
		/// </summary>
		public bool getSaveCheck() {
			return ib_save;
		}

		/// <summary>
		/// Reacts to user edits in dw_list. A new childno makes the row's payclass follow that
		/// child's pClass, and any edited row is marked with row_status "U". Edits made while
		/// ib_retrieve is up, which is while readDw fills the grid, are ignored.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if(ib_retrieve) {
				return;
			}

			// e.Data is the new value as text and is bound as the childno parameter.
			if(e.ColumnName == "childno") {
				string ls_sql = "";
				string ls_pclass = "";
				ls_sql = " select ";
				ls_sql += "		pClass ";
				ls_sql += "	from ";
				ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += " where ";
				ls_sql += "		childno = ? ";
				ls_sql += "		and noteid = ? ";
				if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
					oleDbConnection1.Open();
				}
				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.Add("childno", e.Data);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				// When the lookup fails or finds no child, ls_pclass stays "" and the row's
				// payclass is cleared.
				try {
					ls_pclass = oleDbCommand1.ExecuteScalar().ToString();
				} catch(Exception e1) {
					string s;
					s = e1.Message;
				}
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();

				// The payclass is written to the row that was edited, while row_status below goes
				// to the current row.
				dw_list.SetItemString(e.RowNumber, "payclass", ls_pclass);
			}

			dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
		}

		/// <summary>
		/// The save button runs updateNote, which writes changed memos only.
		/// </summary>
		private void buttonUpdate_Click(object sender, System.EventArgs e)
		{
			updateNote();
		}

		/// <summary>
		/// Saves memo edits from the grid. For every row whose chargememo differs from the loaded
		/// o_chargememo and is not blank, the child's memo for the selected year is deleted and
		/// inserted again with the new text. Memo edits are the only changes written back; clearing
		/// a memo to blank is not saved. The ledger is reloaded afterwards.
		/// </summary>
		private void updateNote() {
			string ls_temp = "";
			int li_cnt = 0;
			int li_return = 1;

			// Memos are saved under the year selected in comboBoxYear (2006 + index).
			int li_year = comboBoxYear.SelectedIndex + 2006;
			if(dw_list.RowCount == 0) {
				return;
			}
			int ll_childNo = Convert.ToInt32(dw_list.GetItemDouble(dw_list.CurrentRow, "childNo"));
			// AcceptText commits the memo cell still being edited; without it the last typed memo
			// would not be compared or saved.
			dw_list.AcceptText();

			li_return = 1;
			if(li_return == 0) {
				MessageBox.Show("내용이 정정된 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			// Category rows carry the same memo as the child's base row, so an edit on any one of
			// them saves the memo for that child and year.
			for(li_cnt = 1; li_cnt < dw_list.RowCount + 1; li_cnt++) {
				if(dw_list.GetItemString(li_cnt, "o_chargememo") != dw_list.GetItemString(li_cnt, "chargememo") && dw_list.GetItemString(li_cnt, "chargememo").Trim() != "") {
					// Delete-then-insert replaces the child's memo for the year; a failed delete,
					// for example when no memo exists yet, is ignored, and the insert still runs.
					ls_temp = " delete from chargeMemoTable" + FormZalveNixMain.is_postfix + " ";
					ls_temp += "	where ";
					ls_temp += "		childNo = ? ";
					ls_temp += "		and noteid = ? ";
					ls_temp += "		and cMemoYear = ? ";
					oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
					oleDbCommand1.Parameters.Add("childNo", dw_list.GetItemDouble(li_cnt, "childno"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("cMemoYear", li_year.ToString());
					try {
						oleDbCommand1.ExecuteNonQuery();
					} catch(Exception e2) {
						string s;
						s = e2.Message;
					}
					oleDbCommand1.Dispose();

					// All four values are bound as positional parameters in the order of the
					// column list.
					ls_temp = " insert into chargeMemoTable" + FormZalveNixMain.is_postfix + " ";
					ls_temp += "		(childNo, noteid, cMemo, cMemoYear) ";
					ls_temp += "	values ";
					ls_temp += "		(?, ?, ?, ?) ";
					oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
					oleDbCommand1.Parameters.Add("childNo", dw_list.GetItemDouble(li_cnt, "childno"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("cMemo", dw_list.GetItemString(li_cnt, "chargememo"));
					oleDbCommand1.Parameters.Add("cMemoYear", li_year.ToString());
					try {
						oleDbCommand1.ExecuteNonQuery();
					} catch(Exception e3) {
						MessageBox.Show(e3.Message);
					}
					oleDbCommand1.Dispose();
				}

			}
			// The connection is closed before readDw, which manages its own connection state.
			oleDbConnection1.Close();
			// Reloading resets o_chargememo to the saved text, so the same memos are not saved a
			// second time.
			readDw();
			
			MessageBox.Show("내용을 저장하였습니다.\r\n\r\n보육료 대장에서 금액을 조정하면 현금 출납부의 보육료 수입 금액이 함께 조정됩니다.\r\n\r\n해당 수입 결의서를 이미 인쇄하셨다면 새로 인쇄해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			ib_save = true;
		}
		
		/// <summary>
		/// Prints the current ledger through the print dialog. dw_list's rows are shared into the
		/// print layout, the class name goes into its t_class text object, and the zoom is set to
		/// 82 percent. A printing failure shows a message asking the user to check the printer.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			int li_year = comboBoxYear.SelectedIndex + 2006;
			int li_account = 0;
			int li_childstate = 0;
			if(radioButtonAccount.Checked == true) {
				li_account = 1;
			}

			li_childstate = comboBoxChildState.SelectedIndex;

			string ls_path = li_year.ToString() + li_account.ToString() + li_childstate.ToString() + "_" + comboBoxClass.SelectedItem.ToString();

			// ShareData gives dw_print the same rows as dw_list, so the print shows exactly what
			// readDw loaded, without running the queries again.
			dw_list.ShareData(dw_print);
			
			// comboBoxClass.SelectedItem must be set here; the class name is embedded between
			// single quotes in the Modify expression.
			dw_print.Modify("t_class.text = '" + comboBoxClass.SelectedItem.ToString() + "'");

			dw_print.Modify("Datawindow.zoom='82'");
			try {
				dw_print.PrintDialog();
			} catch(Exception e1) {
				string s;
				s = e1.Message;
				MessageBox.Show("프린트에 문제가 있습니다.\r\n\r\n케이블 연결 상태 또는 전원을 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// A class change reloads the ledger unless the code itself is changing the selection while
		/// ib_retrieve is up.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve) {
				return;
			}
			readDw();
		}

		/// <summary>
		/// Sets up the filters in an order that loads the grid once. The class list is filled and
		/// index 0 selected, then the year is set; both raise selection events whose readDw calls
		/// return because ib_readReady is still false. Only the child-state selection, made after
		/// ib_readReady is set, actually loads the ledger.
		/// </summary>
		private void FormChargeList_Load(object sender, System.EventArgs e)
		{
			string ls_temp = "";
			

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}

			ls_temp = " select ";
			ls_temp += "		className ";
			ls_temp += "	from ";
			ls_temp += "		classTable" + FormZalveNixMain.is_postfix + " ";
			ls_temp += "	where ";
			ls_temp += "		noteid = '" + FormZalveNixMain.is_password + "'";
			oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			// The list is rebuilt with "전체반" as entry 0, which readDw treats as no class filter,
			// followed by the class names as stored.
			comboBoxClass.Items.Clear();
			comboBoxClass.Items.Add("전체반");
			while(oleDbDataReader1.Read()) {
				comboBoxClass.Items.Add(oleDbDataReader1.GetString(0));
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			// Selecting index 0 triggers comboBox1_SelectedIndexChanged, which stops in readDw
			// because ib_readReady is not yet set.
			if(comboBoxClass.Items.Count > 0) {
				comboBoxClass.SelectedIndex = 0;
			}

			// The current year selects its list entry, for example 2024 gives index 18, "2024 년";
			// this needs the current year to lie within the list's range, 2006 to 2060.
			comboBoxYear.SelectedIndex = DateTime.Now.Year - 2006;
			// From here on readDw runs whenever a filter changes.
			ib_readReady = true;

			// Index 1 hides children whose chstatus is not '1', and this selection change performs
			// the first actual load.
			comboBoxChildState.SelectedIndex = 1;
			// After the load, the cursor is placed on the March column; a failure to set the
			// column is ignored.
			if(dw_list.RowCount > 0) {
				try {
					dw_list.SetColumn("month03");
				} catch(Exception e1) {
					string s;
					s = e1.Message;
				}
			}
		}

		private void dw_list_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Sets the grid zoom so its layout fits the visible width: the width divided by 1217,
		/// times 100, rounded. A width of 960 gives 78.88, so the zoom becomes 79.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// 화면크기 - 화면 최적화를 할때의 보이는 화면 크기
			double ld_viewSize = dw_list.Width;
			double ld_dwSize = 1217;
			double ld_temp = ld_viewSize / ld_dwSize * 100;
			int li_zoom = Convert.ToInt32(ld_temp);

			dw_list.Modify("datawindow.zoom = '" + li_zoom.ToString() + "'");
		}

		/// <summary>
		/// RadioButton raises CheckedChanged on both buttons of the pair when the selection moves,
		/// so only the newly checked one acts. It switches the layout and calls readDw, which
		/// rebuilds the rows and drop-down lists for that layout.
		/// </summary>
		private void radioButtonManager_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonManager.Checked == true) {
				// The March-to-February layout is paired with the period readDw picks when
				// radioButtonManager is checked.
				dw_list.DataWindowObject = "dw_charge_3to2";
				readDw();
			}
		}

		/// <summary>
		/// Switching back restores the calendar-year layout dw_charge and reloads.
		/// </summary>
		private void radioButtonAccount_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonAccount.Checked == true) {
				dw_list.DataWindowObject = "dw_charge";
				readDw();
			}
		}

		private void checkBoxChildState_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve == true) {
				return;
			}
			readDw();
		}

		/// <summary>
		/// A child-state change reloads the ledger; during load this is the change that performs
		/// the first real retrieval.
		/// </summary>
		private void comboBoxChildState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve == true) {
				return;
			}
			readDw();
		}

		/// <summary>
		/// Prepares the form for the given year without user input, for batch printing or page
		/// counting. It rebuilds the class list like FormChargeList_Load, selects "전체반", the year
		/// and child state 1 while ib_retrieve is up so no handler reloads, then calls readDw once.
		/// For example, ai_year 2015 selects index 9.
		/// </summary>
		public void batchData(int ai_year) {
			string ls_temp = "";

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}

			ls_temp = " select ";
			ls_temp += "		className ";
			ls_temp += "	from ";
			ls_temp += "		classTable" + FormZalveNixMain.is_postfix + " ";
			ls_temp += "	where ";
			ls_temp += "		noteid = '" + FormZalveNixMain.is_password + "'";
			oleDbCommand1 = new OleDbCommand(ls_temp, oleDbConnection1);
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			comboBoxClass.Items.Clear();
			comboBoxClass.Items.Add("전체반");
			while(oleDbDataReader1.Read()) {
				comboBoxClass.Items.Add(oleDbDataReader1.GetString(0));
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			
			// While ib_retrieve is up, the three selection changes below return from their
			// handlers without calling readDw.
			ib_retrieve = true;
			comboBoxClass.SelectedIndex = 0;
			// ai_year must lie between 2006 and 2060, the range of the year list.
			comboBoxYear.SelectedIndex = ai_year - 2006;
			ib_readReady = true;

			comboBoxChildState.SelectedIndex = 1;
			ib_retrieve = false;
			// One explicit load with the filters now set.
			readDw();
		}
		
		/// <summary>
		/// Same steps as buttonPrint_Click, but Print sends the ledger to the printer without
		/// showing a dialog, for printing after batchData has loaded the year.
		/// </summary>
		public void batchPrint() {
			int li_year = comboBoxYear.SelectedIndex + 2006;
			int li_account = 0;
			int li_childstate = 0;
			if(radioButtonAccount.Checked == true) {
				li_account = 1;
			}

			li_childstate = comboBoxChildState.SelectedIndex;

			string ls_path = li_year.ToString() + li_account.ToString() + li_childstate.ToString() + "_" + comboBoxClass.SelectedItem.ToString();

			dw_list.ShareData(dw_print);
			
			dw_print.Modify("t_class.text = '" + comboBoxClass.SelectedItem.ToString() + "'");

			dw_print.Modify("Datawindow.zoom='82'");
			try {
				// A printing failure is reported in a message box and does not end the batch.
				dw_print.Print();
			} catch(Exception e1) {
				string s;
				s = e1.Message;
				MessageBox.Show("프린트에 문제가 있습니다.\r\n\r\n케이블 연결 상태 또는 전원을 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// Asks FormPrint how many pages the ledger would print for the current filters and returns
		/// that number. The print form is created, queried and disposed within this call.
		/// </summary>
		public int getPrintPages() {
			int li_year = comboBoxYear.SelectedIndex + 2006;
			int li_account = 0;
			int li_childstate = 0;
			if(radioButtonAccount.Checked == true) {
				li_account = 1;
			}

			li_childstate = comboBoxChildState.SelectedIndex;

			// The key passed to FormPrint joins the year, 1 when radioButtonAccount is checked
			// (else 0), the child-state index and the class name: 2015, checked, state 1 and "전체반"
			// give "201511_전체반".
			string ls_path = li_year.ToString() + li_account.ToString() + li_childstate.ToString() + "_" + comboBoxClass.SelectedItem.ToString();
			// The layout name passed along is the one dw_list currently uses, so a switch to
			// dw_charge_3to2 carries into the page count.
			FormPrint lw_print = new FormPrint("보육료대장", dw_list.DataWindowObject, ls_path, "보육료대장 출력");
			int li_pages = lw_print.getPrintPages();
			lw_print.Dispose();
			return li_pages;
		}

		/// <summary>
		/// A change in this hidden sort list reloads the ledger unless the code itself is setting
		/// it.
		/// </summary>
		private void comboBoxSort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_retrieve == true) {
				return;
			}
			readDw();
			
				
		}

		/// <summary>
		/// Public entry for other forms to rebuild the ledger after they change the underlying
		/// data.
		/// </summary>
		public void reload() {
			readDw();
		}
        
		private void button2_Click(object sender, System.EventArgs e)
		{
			oleDbConnection1.ConnectionString = "Provider=sqloledb;Data Source=203.0.113.10;Initial Catalog=zalveNixDB;Persist Security Info=True;User ID=<db-user>;Password=<db-password>";
			oleDbConnection1.Open();
			string ls_sql = " select ";
			ls_sql += "     m_id, m_name, m_memo ";
			ls_sql += " from ";
			ls_sql += "     companyManagerTable ";
			ls_sql += " order by";
			ls_sql += "     m_name asc ";
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			OleDbDataReader oleDbDataReader1;
			oleDbDataReader1 = oleDbCommand1.ExecuteReader();

			while(oleDbDataReader1.Read()) {
				MessageBox.Show(oleDbDataReader1.GetString(0));
			}

			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}

		/// <summary>
		/// Runs readDw, which applies the name filter from textBoxChildName together with the other
		/// filters.
		/// </summary>
		private void buttonSearch_Click(object sender, System.EventArgs e)
		{
			readDw();
		}

		/// <summary>
		/// Pressing Enter in the name box runs the same search as the button.
		/// </summary>
		private void textBoxChildName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter) {
				// The EventArgs argument is passed as null because buttonSearch_Click does not
				// read it.
				this.buttonSearch_Click(sender, null);
			}
		}

		private void dw_list_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}
		
	}
}
