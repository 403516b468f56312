/*
 * Shows the media rows of one note in a DataWindow grid and writes the user's edits back to the
 * MovieList table through OLE DB. Every query is limited to the noteid held in
 * FormZalveNixMain.is_password, and each table name gets FormZalveNixMain.is_postfix added to it.
 * readDw fills dw_list from the database, optionally limited to the group chosen in comboBoxGroup,
 * and then applies the order chosen in comboBoxSort. A row_status column tracks each row's state:
 * ItemChanged turns "N" into "U", and buttonAdd creates "I" rows. saveNote turns those states into
 * INSERT and UPDATE statements and then reloads the grid. The ib_retrieve flag silences the grid
 * and sort handlers while rows are filled programmatically, and ib_save tells the caller through
 * getSaveCheck that the data changed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sybase.DataWindow;
using DataWindow;
using System.Data.OleDb;
using System.Data;
namespace zalveNix {
	public class FormMediaList : System.Windows.Forms.Form {
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.Button buttonPrint;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.ComboBox comboBoxGroup;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ComboBox comboBoxSort;
		private Sybase.DataWindow.DataWindowControl dw_print;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// True while rows or combo selections are set by code, so that ItemChanged,
		/// ItemFocusChanged and sortList ignore those changes.
		/// </summary>
		private bool ib_retrieve = false;
		/// <summary>
		/// Becomes true after any successful save, mark-as-deleted or hard delete, and nothing on
		/// this form sets it back to false.
		/// </summary>
		private bool ib_save = false;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Points both DataWindow controls at the library in the startup folder, replacing the
		/// paths set in InitializeComponent, and takes the connection string from the main form
		/// before any query runs.
		/// </summary>
		public FormMediaList() {
			InitializeComponent();

			string ls_dir = Application.StartupPath;
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			this.dw_list.LibraryList = ls_dir + @"\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_mediaList";
			this.dw_print.LibraryList = ls_dir + @"\zalvenix.pbl";
			this.dw_print.DataWindowObject = "dw_printMediaList";
			makeGroup();
			this.comboBoxGroup.SelectedIndex = 0;
		}

		/// <summary>
		/// Rebuilds the group combo in a fixed layout: index 0 is the all-media entry and index 1
		/// is a separator, followed by the group names in ascending order. A closing separator
		/// comes next only when at least one group exists, and the management entry is always last.
		/// With groups A and B the list is: all, separator, A, B, separator, management (6 items).
		/// With no groups it is: all, separator, management.
		/// </summary>
		private void makeGroup() {

			string ls_query = "";
			this.comboBoxGroup.Items.Clear();

			this.comboBoxGroup.Items.Add("모든 미디어 출력");
			this.comboBoxGroup.Items.Add("----------------");
			if (this.oleDbConnection1.State == ConnectionState.Closed) {
				this.oleDbConnection1.Open();
			}

			ls_query = " select ";
			ls_query += "		gname ";
			ls_query += "	from ";
			ls_query += "		movieGroup" + FormZalveNixMain.is_postfix + " ";
			ls_query += "	where ";
			ls_query += "		noteid = ?";
			ls_query += " order by ";
			ls_query += "		gname asc ";
			this.oleDbCommand1 = new OleDbCommand(ls_query, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			OleDbDataReader objread = this.oleDbCommand1.ExecuteReader();
			while (objread.Read()) {
				this.comboBoxGroup.Items.Add(objread.GetString(0));
			}
			objread.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			// More than two items means at least one group name was added after the two fixed
			// entries.
			if (this.comboBoxGroup.Items.Count > 2) {
				this.comboBoxGroup.Items.Add("----------------");
			}
			this.comboBoxGroup.Items.Add("미디어 그룹 관리");

		}

		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMediaList));
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.comboBoxSort = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.dw_print = new Sybase.DataWindow.DataWindowControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dw_list
            // 
            this.dw_list.DataWindowObject = "dw_fixturelist";
            this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_list.LibraryList = @"C:\Project\zalveNix\code\zalveNix\bin\Debug\zalvenix.pbl";
            this.dw_list.Location = new System.Drawing.Point(0, 0);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
            this.dw_list.Size = new System.Drawing.Size(812, 439);
            this.dw_list.TabIndex = 4;
            this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            // 
            // comboBoxSort
            // 
            this.comboBoxSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSort.Items.AddRange(new object[] {
            "타이틀 정렬",
            "용도 정렬",
            "제작사 정렬",
            "매체 정렬",
            "구입가격 정렬",
            "구입일자 정렬",
            "보관장소 정렬"});
            this.comboBoxSort.Location = new System.Drawing.Point(169, 9);
            this.comboBoxSort.Name = "comboBoxSort";
            this.comboBoxSort.Size = new System.Drawing.Size(160, 20);
            this.comboBoxSort.TabIndex = 11;
            this.comboBoxSort.SelectedIndexChanged += new System.EventHandler(this.comboBoxSort_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(652, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(69, 22);
            this.button1.TabIndex = 9;
            this.button1.Text = "완전 삭제";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGroup.Location = new System.Drawing.Point(8, 9);
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(160, 20);
            this.comboBoxGroup.TabIndex = 8;
            this.comboBoxGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroup_SelectedIndexChanged);
            // 
            // buttonAdd
            // 
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAdd.Location = new System.Drawing.Point(489, 7);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(91, 22);
            this.buttonAdd.TabIndex = 6;
            this.buttonAdd.Text = "미디어 추가";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPrint.Location = new System.Drawing.Point(333, 8);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(59, 22);
            this.buttonPrint.TabIndex = 2;
            this.buttonPrint.Text = "프린트";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpdate.Location = new System.Drawing.Point(724, 7);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(55, 22);
            this.buttonUpdate.TabIndex = 1;
            this.buttonUpdate.Text = "저장";
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelete.Location = new System.Drawing.Point(583, 7);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(66, 22);
            this.buttonDelete.TabIndex = 0;
            this.buttonDelete.Text = "장부 삭제";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // dw_print
            // 
            this.dw_print.DataWindowObject = "dw_fixturelist";
            this.dw_print.LibraryList = @"C:\Project\zalveNix\code\zalveNix\bin\Debug\zalvenix.pbl";
            this.dw_print.Location = new System.Drawing.Point(240, 167);
            this.dw_print.Name = "dw_print";
            this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
            this.dw_print.Size = new System.Drawing.Size(384, 210);
            this.dw_print.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.comboBoxGroup);
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Controls.Add(this.buttonUpdate);
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Controls.Add(this.comboBoxSort);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(812, 39);
            this.panel1.TabIndex = 7;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dw_list);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 39);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(812, 439);
            this.panel2.TabIndex = 8;
            // 
            // FormMediaList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(812, 478);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dw_print);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMediaList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "미디어 관리 대장";
            this.Load += new System.EventHandler(this.FormFixtureList_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reloads dw_list from MovieList for the current note and puts it in the chosen sort
		/// order. This discards every row and edit in the grid that has not been saved.
		/// </summary>
		private void readDw() {

			string ls_query = "";
			int i = 0, ii_gindex = 0;

			if (this.oleDbConnection1.State == ConnectionState.Closed) {
				this.oleDbConnection1.Open();
			}

			// Index 0 is the all-media entry, so no group lookup and no gindex filter are needed
			// for it.
			if (this.comboBoxGroup.SelectedIndex != 0) {
				ls_query = " select ";
				ls_query += "		gindex ";
				ls_query += "	from ";
				ls_query += "		movieGroup" + FormZalveNixMain.is_postfix + " ";
				ls_query += "	where ";
				ls_query += "		gname = ?";
				ls_query += "		and noteid = ?";

				this.oleDbCommand1 = new OleDbCommand(ls_query, this.oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("gname", this.comboBoxGroup.SelectedItem.ToString());
				this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try {
					// If no group matches, ExecuteScalar yields no value and the conversion
					// throws. ii_gindex then stays 0, which means the list is not filtered by
					// group.
					ii_gindex = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
				}
				catch (Exception e) {
					ii_gindex = 0;
				}
				this.oleDbCommand1.Dispose();
			}

			ls_query = " select ";
			ls_query += "		bno, bookname, writer, buydate, printwhere, buymoney, printdate, ";
			ls_query += "		location, datastatus, datastatustext ";
			ls_query += " from ";
			ls_query += "		MovieList" + FormZalveNixMain.is_postfix + " ";
			ls_query += "	where ";
			ls_query += "		noteid = ?";
			if (ii_gindex != 0) {
				// The group index is appended as an integer literal. For example, gindex 4 adds
				// "and gindex = 4".
				ls_query += "		and gindex = " + ii_gindex.ToString();
			}
			// Rows arrive ordered by buydate. sortList may then reorder them in the grid.
			ls_query += "	order by buydate asc ";
			try {
				this.oleDbCommand1 = new OleDbCommand(ls_query, this.oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();

				// Suppresses the grid event handlers while rows are inserted and filled by code.
				this.ib_retrieve = true;
				this.dw_list.Reset();
				while (reader.Read()) {
					// InsertRow(0) appends after the last row, so the grid keeps the reader's
					// order.
					i = this.dw_list.InsertRow(0);
					this.dw_list.SetItemDouble(i, "bno", reader.GetInt32(0));
					this.dw_list.SetItemString(i, "bookname", reader.GetString(1));
					this.dw_list.SetItemString(i, "writer", reader.GetString(2));
					this.dw_list.SetItemString(i, "buydate", reader.GetString(3));
					this.dw_list.SetItemString(i, "printwhere", reader.GetString(4));
					this.dw_list.SetItemDouble(i, "buymoney", reader.GetInt32(5));
					this.dw_list.SetItemString(i, "printdate", reader.GetString(6));
					this.dw_list.SetItemString(i, "location", reader.GetString(7));
					this.dw_list.SetItemString(i, "datastatus", reader.GetString(8));
					this.dw_list.SetItemString(i, "datastatustext", reader.GetString(9));
				}
				reader.Close();
				this.oleDbCommand1.Dispose();
			}
            catch (Exception exc) {

                MessageBox.Show(exc.Message);
            }

			this.ib_retrieve = false;
			this.oleDbConnection1.Close();
			// Clears the DataWindow's own change flags so the loaded rows count as unmodified.
			// Pending changes are tracked only through the row_status column.
			this.dw_list.ResetUpdateStatus();
			if (this.dw_list.RowCount > 0) {
				// This call comes after ib_retrieve is reset, because sortList returns without
				// sorting while that flag is true.
				this.sortList();
			}

		}

		/// <summary>
		/// Sets the first sort entry under ib_retrieve so that its change handler does not sort an
		/// empty grid, and then loads the rows.
		/// </summary>
		private void FormFixtureList_Load(object sender, System.EventArgs e) {
			this.ib_retrieve = true;
			this.comboBoxSort.SelectedIndex = 0;
			this.ib_retrieve = false;
			this.readDw();
		}

		/// <summary>
		/// Maps the sort combo index to an ascending sort on one column. For example, index 4 sorts
		/// with "buymoney a" and index 6 sorts with "location a". An index outside 0–6 keeps the
		/// previous sort expression.
		/// </summary>
		private void sortList() {

			// Commits the cell being edited so that its value takes part in the sort.
			this.dw_list.AcceptText();
			if (this.ib_retrieve || this.dw_list.RowCount == 0) {
				return;
			}

			if (this.comboBoxSort.SelectedIndex == 0) {
				this.dw_list.SetSort("bookname a");
			}
			else if (this.comboBoxSort.SelectedIndex == 1) {
				this.dw_list.SetSort("writer a");
			}
			else if (this.comboBoxSort.SelectedIndex == 2) {
				this.dw_list.SetSort("printwhere a");
			}
			else if (this.comboBoxSort.SelectedIndex == 3) {
				this.dw_list.SetSort("printdate a");
			}
			else if (this.comboBoxSort.SelectedIndex == 4) {
				this.dw_list.SetSort("buymoney a");
			}
			else if (this.comboBoxSort.SelectedIndex == 5) {
				this.dw_list.SetSort("buydate a");
			}
			else if (this.comboBoxSort.SelectedIndex == 6) {
				this.dw_list.SetSort("location a");
			}

			try {
				// An exception from Sort is caught here, and the rows then keep their current
				// order.
				this.dw_list.Sort();
			}
			catch (Exception exc) {
			}

		}

		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e) {

			if (ib_retrieve) {
				return;
			}
		}

		/// <summary>
		/// Marks the current saved row as deleted in the database and records a dated reason,
		/// without removing the record.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e) {

			if (this.dw_list.RowCount == 0) {
				MessageBox.Show("삭제할 자료가 없습니다.",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// A row that was added but not saved exists only in the grid. It is dropped there, and
			// other unsaved rows and edits are kept.
			if (this.dw_list.GetItemString(this.dw_list.CurrentRow, "row_status") == "I") {
				if (MessageBox.Show("현재 작성중인 미디어를 장부에 삭제하시겠습니까 ?",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					return;
				}
				this.dw_list.DeleteRow(this.dw_list.CurrentRow);
				MessageBox.Show("삭제하였습니다.",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			string ls_query = "";
			// bookName is read only for the confirmation prompt.
			string ls_name = this.dw_list.GetItemString(this.dw_list.CurrentRow, "bookName");
			int ii_index = this.dw_list.CurrentRow;

			if (this.dw_list.CurrentRow < 1) {
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.",
				FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (MessageBox.Show("[" + ls_name + "] 미디어를 장부에 삭제 처리하시겠습니까 ?",
				FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return;
			}

			// The reason comes from a modal dialog. If checkApplied is false the user cancelled,
			// and nothing is written.
			FormStatusText formStatusText = new FormStatusText("삭제 사유를 입력해주십시오");
			formStatusText.ShowDialog();
			if (!formStatusText.checkApplied()) {
				return;
			}


			// Builds the date as yyyy/MM/dd with zero padding. For example, month 3 and day 7 give
			// ".../03/07".
			string todayYyyymmdd = System.DateTime.Now.Year.ToString();
			if (System.DateTime.Now.Month < 10) {
				todayYyyymmdd = todayYyyymmdd + "/0" + System.DateTime.Now.Month.ToString();
			}
			else {
				todayYyyymmdd = todayYyyymmdd + "/" + System.DateTime.Now.Month.ToString();
			}
			if (System.DateTime.Now.Day < 10) {
				todayYyyymmdd = todayYyyymmdd + "/0" + System.DateTime.Now.Day.ToString();
			}
			else {
				todayYyyymmdd = todayYyyymmdd + "/" + System.DateTime.Now.Day.ToString();
			}

			if (this.oleDbConnection1.State == ConnectionState.Closed) {
				this.oleDbConnection1.Open();
			}

			ls_query = " update ";
			ls_query += "		MovieList" + FormZalveNixMain.is_postfix + " ";
			ls_query += " set ";
			ls_query += "		dataStatus = 'D', ";
			ls_query += "		dataStatusText = ? ";
			ls_query += "	where ";
			// bno is read as a double and appended as text. A value of 15.0 prints as "15".
			ls_query += "		bno = " + this.dw_list.GetItemDouble(this.dw_list.CurrentRow, "bno").ToString();
			ls_query += "		and noteid = ?";

			this.oleDbCommand1 = new OleDbCommand(ls_query, this.oleDbConnection1);
			// The stored text has the form "[<prefix> (yyyy/MM/dd) : reason]" and replaces any
			// earlier datastatustext.
			this.oleDbCommand1.Parameters.Add("datastatustext", "[삭제 (" + todayYyyymmdd + ") : " + formStatusText.getReason() + "]");
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.",
				FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			// readDw does not filter on datastatus, so the row reappears with status 'D' and its
			// new text. Any other unsaved edits are lost.
			this.readDw();
			this.ib_save = true;
		}

		/// <summary>
		/// Lets the caller find out whether this form changed data during its lifetime, for example
		/// so it can refresh its own view.
		/// </summary>
		public bool getSaveCheck() {
			return this.ib_save;
		}

		/// <summary>
		/// Marks an unchanged row ("N") as updated ("U"). New rows keep "I" when edited, so
		/// saveNote still inserts them rather than updating them.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e) {

			string ls_status;

			if (ib_retrieve) {
				return;
			}

			ls_status = this.dw_list.GetItemString(e.RowNumber, "row_status");
			if (this.dw_list.GetItemString(this.dw_list.CurrentRow, "row_status") == "N") {
				this.dw_list.SetItemString(this.dw_list.CurrentRow, "row_status", "U");
			}
		}

		private void buttonUpdate_Click(object sender, System.EventArgs e) {
			this.saveNote();
		}

		/// <summary>
		/// Runs in two passes: it first validates every pending row and then writes them all. A
		/// missing title on any one row stops the save before anything reaches the database.
		/// </summary>
		private void saveNote() {

			string ls_query = "";
			int i = 0, ii_gindex = 0;
			// Commits the cell still being edited, so its value is read below and ItemChanged can
			// mark the row "U".
			this.dw_list.AcceptText();

			// DataWindow rows are numbered from 1, so the loop runs from 1 to RowCount inclusive.
			for (int ii = 1; ii < this.dw_list.RowCount + 1; ii++) {
				if (this.dw_list.GetItemString(ii, "row_status") == "U" ||
					this.dw_list.GetItemString(ii, "row_status") == "I" ) {
					// i counts pending rows. It is used only to detect the case where there is
					// nothing to save.
					i++;
					if (this.dw_list.IsItemNull(ii, "bookname")) {
						MessageBox.Show("타이틀을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 다시 저장해주십시오.",
							FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					// A title made only of spaces is rejected just like a null one.
					if (this.dw_list.GetItemString(ii, "bookname").Trim() == "") {
						MessageBox.Show("타이틀을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 다시 저장해주십시오.",
							FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}

			if (i == 0) {
				MessageBox.Show("내용이 정정된 자료가 없습니다.",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (this.oleDbConnection1.State == ConnectionState.Closed) {
				this.oleDbConnection1.Open();
			}

			// New rows join the group selected at save time. With the all-media entry or an
			// unknown group, ii_gindex stays 0.
			if (this.comboBoxGroup.SelectedIndex != 0) {
				ls_query = " select ";
				ls_query += "		gindex ";
				ls_query += "	from ";
				ls_query += "		movieGroup" + FormZalveNixMain.is_postfix + " ";
				ls_query += "	where ";
				ls_query += "		gname = ?";
				ls_query += "		and noteid = ?";

				this.oleDbCommand1 = new OleDbCommand(ls_query, this.oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("gname", this.comboBoxGroup.SelectedItem.ToString());
				this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try {
					ii_gindex = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
				}
				catch (Exception e) {
					ii_gindex = 0;
				}
				this.oleDbCommand1.Dispose();
			}

			for (int ii = 1; ii < this.dw_list.RowCount + 1; ii++) {
				if (this.dw_list.GetItemString(ii, "row_status") == "I") {
					ls_query = " insert into MovieList" + FormZalveNixMain.is_postfix + " ";
					ls_query += "		(bookname, writer, buydate, printdate, printwhere, ";
					ls_query += "		buymoney, location, gindex, datastatus, datastatustext, noteid) ";
					ls_query += "	values ";
					ls_query += "		(?, ?, ?, ?, ?, ";
					ls_query += "		?, ?, ?, ?, ?, ?) ";
					// The OLE DB provider binds "?" placeholders by position, so the Add calls
					// below must stay in the same order as the column list.
					this.oleDbCommand1 = new OleDbCommand(ls_query, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("bookname", this.dw_list.GetItemString(ii, "bookname"));
					this.oleDbCommand1.Parameters.Add("writer", this.dw_list.GetItemString(ii, "writer"));
					this.oleDbCommand1.Parameters.Add("buydate", this.dw_list.GetItemString(ii, "buydate"));
					this.oleDbCommand1.Parameters.Add("printdate", this.dw_list.GetItemString(ii, "printdate"));
					this.oleDbCommand1.Parameters.Add("printwhere", this.dw_list.GetItemString(ii, "printwhere"));
					this.oleDbCommand1.Parameters.Add("buymoney", this.dw_list.GetItemDouble(ii, "buymoney"));
					this.oleDbCommand1.Parameters.Add("location", this.dw_list.GetItemString(ii, "location"));
					this.oleDbCommand1.Parameters.Add("gindex", ii_gindex);
					this.oleDbCommand1.Parameters.Add("datastatus", this.dw_list.GetItemString(ii, "datastatus"));
					this.oleDbCommand1.Parameters.Add("datastatustext", this.dw_list.GetItemString(ii, "datastatustext"));
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();
				}
				else if (this.dw_list.GetItemString(ii, "row_status") == "U") {
					// The UPDATE leaves gindex unchanged, so an edited row stays in its group
					// whatever the combo shows.
					ls_query = " update ";
					ls_query += "		MovieList" + FormZalveNixMain.is_postfix + " ";
					ls_query += "	set ";
					ls_query += "		bookname = ?, ";
					ls_query += "		writer = ?, ";
					ls_query += "		buydate = ?, ";
					ls_query += "		printdate = ?, ";
					ls_query += "		printwhere = ?, ";
					ls_query += "		buymoney = ?, ";
					ls_query += "		location = ?, ";
					ls_query += "		dataStatus = ?, ";
					ls_query += "		dataStatusText = ? ";
					ls_query += "	where ";
					ls_query += "		bno = ? ";
					ls_query += "		and noteid = ? ";
					this.oleDbCommand1 = new OleDbCommand(ls_query, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("bookname", this.dw_list.GetItemString(ii, "bookname"));
					this.oleDbCommand1.Parameters.Add("writer", this.dw_list.GetItemString(ii, "writer"));
					this.oleDbCommand1.Parameters.Add("buydate", this.dw_list.GetItemString(ii, "buydate"));
					this.oleDbCommand1.Parameters.Add("printdate", this.dw_list.GetItemString(ii, "printdate"));
					this.oleDbCommand1.Parameters.Add("printwhere", this.dw_list.GetItemString(ii, "printwhere"));
					this.oleDbCommand1.Parameters.Add("buymoney", this.dw_list.GetItemDouble(ii, "buymoney"));
					this.oleDbCommand1.Parameters.Add("location", this.dw_list.GetItemString(ii, "location"));
					this.oleDbCommand1.Parameters.Add("datastatus", this.dw_list.GetItemString(ii, "datastatus"));
					this.oleDbCommand1.Parameters.Add("datastatustext", this.dw_list.GetItemString(ii, "datastatustext"));
					// bno and noteid come last because they fill the two placeholders in the WHERE
					// clause, which follow the SET list.
					this.oleDbCommand1.Parameters.Add("bno", this.dw_list.GetItemDouble(ii, "bno"));
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password );
					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();
				}
			}

			this.oleDbConnection1.Close();
			// Reloading replaces every row, which clears all row_status values set during editing.
			this.readDw();
			MessageBox.Show("정정된 내용을 저장하였습니다.",
				FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			this.ib_save = true;
			return;
		}

		/// <summary>
		/// Prints the rows currently shown, using the print layout at 80% zoom.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e) {

			if (this.dw_list.RowCount == 0) {
				MessageBox.Show("프린트할 내용이 없습니다.",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// ShareData makes dw_print show the same rows as dw_list, in the same order, through
			// its own layout. No second query is needed.
			this.dw_list.ShareData(this.dw_print);
			this.dw_print.Modify("datawindow.zoom = '80'");
			try {
				this.dw_print.PrintDialog();
			}
			catch (Exception e1) {
				// Any exception from the print dialog is reported to the user as a printer
				// connection problem.
				MessageBox.Show("프린터 전원 또는 케이블 연결에 문제가 있습니다.\r\n\r\n프린터 상태를 확인해주십시오.",
				"확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Adds an empty row at the top of the grid, marked "I" and with today's date as buydate.
		/// It reaches the database only when saveNote runs.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e) {

			// This date has no separators, in the form yyyyMMdd. For example, month 3 and day 7
			// end in "0307".
			string ls_yyyymmdd = System.DateTime.Now.Year.ToString();

			if (System.DateTime.Now.Month < 10) {
				ls_yyyymmdd = ls_yyyymmdd + "0" + System.DateTime.Now.Month.ToString();
			}
			else {
				ls_yyyymmdd = ls_yyyymmdd + System.DateTime.Now.Month.ToString();
			}
			if (System.DateTime.Now.Day < 10) {
				ls_yyyymmdd = ls_yyyymmdd + "0" + System.DateTime.Now.Day.ToString();
			}
			else {
				ls_yyyymmdd = ls_yyyymmdd + System.DateTime.Now.Day.ToString();
			}

			// InsertRow(1) inserts before the current first row, so the new row appears at the top
			// whatever sort is active.
			this.dw_list.InsertRow(1);
			this.dw_list.SetItemString(1, "row_status", "I");
			this.dw_list.SetItemString(1, "buydate", ls_yyyymmdd );

		}

		/// <summary>
		/// Reloads the list for the chosen group. It ignores separator entries and opens the group
		/// dialog when the last (management) entry is chosen.
		/// </summary>
		private void comboBoxGroup_SelectedIndexChanged(object sender, System.EventArgs e) {

			int ii = this.comboBoxGroup.Items.Count;

			if (this.comboBoxGroup.SelectedItem.ToString().StartsWith("------")) {
				return;
			}
			// The management entry is always last, as built by makeGroup, so it is found by its
			// position rather than its text.
			if (this.comboBoxGroup.SelectedIndex == ii - 1) {
				FormFixtureGroup dlg = new FormFixtureGroup(3);
				dlg.ShowDialog();
				// The group list is rebuilt only if the dialog saved changes. Selecting index 0
				// then falls through to a full reload.
				if (dlg.checkSave()) {
					this.makeGroup();
					this.comboBoxGroup.SelectedIndex = 0;
				}
				else {
					return;
				}

			}
			this.readDw();
		}

		/// <summary>
		/// Removes the current row from MovieList for good, unlike buttonDelete, which only marks
		/// it 'D'. An unsaved "I" row is only dropped from the grid.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e) {

			if (this.dw_list.RowCount == 0) {
				MessageBox.Show("삭제할 자료가 없습니다.",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (this.dw_list.GetItemString(this.dw_list.CurrentRow, "row_status") == "I") {
				if (MessageBox.Show("현재 작성중인 미디어를 삭제하시겠습니까 ?",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
					return;
				}
				this.dw_list.DeleteRow(this.dw_list.CurrentRow);
				MessageBox.Show("삭제하였습니다.",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string ls_query = "";
			string ls_name = this.dw_list.GetItemString(this.dw_list.CurrentRow, "bookName");
			int ii_index = this.dw_list.CurrentRow;

			if (this.dw_list.CurrentRow < 1) {
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (MessageBox.Show("[" + ls_name + "] 미디어를 정말 삭제하시겠습니까 ?",
				FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return;
			}

			if (this.oleDbConnection1.State == ConnectionState.Closed) {
				this.oleDbConnection1.Open();
			}

			// The record is matched by bno and noteid, so only a row belonging to the current note
			// can be deleted.
			ls_query = " delete from ";
			ls_query += "		MovieList" + FormZalveNixMain.is_postfix + " ";
			ls_query += "	where ";
			ls_query += "		bno = " + this.dw_list.GetItemDouble(this.dw_list.CurrentRow, "bno").ToString();
			ls_query += "		and noteid = ?";
			this.oleDbCommand1 = new OleDbCommand(ls_query, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.",
				FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			this.readDw();
			this.ib_save = true;
		}

		/// <summary>
		/// Re-sorts the grid only when it has rows. sortList still ignores the change while
		/// ib_retrieve is set.
		/// </summary>
		private void comboBoxSort_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (this.dw_list.RowCount > 0) {
				this.sortList();
			}
		}
	}
}
