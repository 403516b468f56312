/*
 * Shows, edits, sorts and prints a list of consumable records kept in an OleDb table named
 * consumableTable plus FormZalveNixMain.is_postfix, filtered by noteid equal to
 * FormZalveNixMain.is_password. readDw fills dw_list on load and again after every database delete
 * or save, so the grid is rebuilt from the table after each write. Every grid row carries a
 * row_status column. Added rows get "I", ItemChanged marks edited loaded rows "U", and
 * buttonSave_Click turns those rows into insert or update statements. The shared ib_retrieve flag
 * silences ItemChanged and sortList while rows are filled by code.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;
using System.Data.OleDb;
using Sybase.DataWindow;

namespace zalveNix
{
	public class FormConsumable : System.Windows.Forms.Form
	{
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;

		/// <summary>
		/// True while rows or the sort selection are being set by code. dw_list_ItemChanged then
		/// leaves row_status alone, and sortList returns without sorting.
		/// </summary>
		private bool ib_retrieve = false;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonPrint;
		private Sybase.DataWindow.DataWindowControl dw_print;
		private System.Windows.Forms.ComboBox comboBoxSort;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormConsumable()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The library path is taken from the startup folder at run time and replaces the path
			// set in InitializeComponent. dw_print also gets its own print object here, not the
			// list object the designer gave it.
			string lib = System.Windows.Forms.Application.StartupPath;
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			
			this.dw_list.LibraryList = lib + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_consumabkelist";
			
			this.dw_print.LibraryList = lib + "\\zalvenix.pbl";
			this.dw_print.DataWindowObject = "dw_print_consumabkelist";

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormConsumable));
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.dw_print = new Sybase.DataWindow.DataWindowControl();
			this.comboBoxSort = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_consumabkelist";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(664, 438);
			this.dw_list.TabIndex = 5;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonAdd.Location = new System.Drawing.Point(244, 8);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(68, 22);
			this.buttonAdd.TabIndex = 6;
			this.buttonAdd.Text = "새로 작성";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonDelete.Location = new System.Drawing.Point(314, 8);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(64, 22);
			this.buttonDelete.TabIndex = 7;
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSave.Location = new System.Drawing.Point(379, 8);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(60, 22);
			this.buttonSave.TabIndex = 8;
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(171, 8);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(60, 22);
			this.buttonPrint.TabIndex = 9;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// dw_print
			// 
			this.dw_print.DataWindowObject = "dw_consumabkelist";
			this.dw_print.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_print.Location = new System.Drawing.Point(86, 108);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_print.Size = new System.Drawing.Size(218, 268);
			this.dw_print.TabIndex = 10;
			// 
			// comboBoxSort
			// 
			this.comboBoxSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSort.Items.AddRange(new object[] {
															  "번호 정렬",
															  "소모품이름 정렬",
															  "최근구입일자 정렬",
															  "현재량 정렬"});
			this.comboBoxSort.Location = new System.Drawing.Point(9, 9);
			this.comboBoxSort.Name = "comboBoxSort";
			this.comboBoxSort.Size = new System.Drawing.Size(160, 20);
			this.comboBoxSort.TabIndex = 11;
			this.comboBoxSort.SelectedIndexChanged += new System.EventHandler(this.comboBoxSort_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.comboBoxSort);
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(664, 40);
			this.panel1.TabIndex = 12;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(664, 438);
			this.panel2.TabIndex = 13;
			// 
			// FormConsumable
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(664, 478);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dw_print);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormConsumable";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "소모품 관리 대장";
			this.Load += new System.EventHandler(this.FormConsumable_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// Builds a yyyymmdd string by zero-padding month and day. For example, month 3 and day
			// 7 append "0307" to the four-digit year.
			string ls_date = System.DateTime.Now.Year.ToString();
			if (System.DateTime.Now.Month < 10)
				ls_date += "0" + System.DateTime.Now.Month.ToString();
			else 
				ls_date += System.DateTime.Now.Month.ToString();
			
			if (System.DateTime.Now.Day < 10)
				ls_date += "0" + System.DateTime.Now.Day.ToString();
			else
				ls_date += System.DateTime.Now.Day.ToString();
		
			// Inserting before row 1 puts the new row at the top. Its "I" status makes the save
			// routine issue an insert and lets delete drop it without touching the database.
			this.dw_list.InsertRow(1);
			this.dw_list.SetItemString(1, "row_status", "I");
			this.dw_list.SetItemString(1, "clastdate", ls_date);
			this.dw_list.SetColumn("cname");

		}

		private void readDw()
		{
			string ls_sql = "";
			int ii = 0;

			if (this.oleDbConnection1.State == ConnectionState.Closed)
				this.oleDbConnection1.Open();

			// Only noteid is bound as a parameter. The table suffix is concatenated because a
			// table name cannot be a parameter.
			ls_sql = " select ";
			ls_sql += "		cNo, cName, clastdate, camount ";
			ls_sql += "	from ";
			ls_sql += "		consumableTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? ";
			ls_sql += "	order by clastdate asc ";
			
			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			OleDbDataReader rs = this.oleDbCommand1.ExecuteReader();

			// Set before Reset and the row loop so the SetItem calls below do not mark loaded rows
			// as changed.
			this.ib_retrieve = true;

			this.dw_list.Reset();

			while (rs.Read())
			{
				// InsertRow(0) appends at the end and returns the new row number. Rows therefore
				// keep the query's clastdate order, and cnoview holds the 1-based position in that
				// order.
				ii = this.dw_list.InsertRow(0);
				this.dw_list.SetItemDouble		(ii, "cno"		, rs.GetInt32(0));
				this.dw_list.SetItemString		(ii, "cname"		, rs.GetString(1));
				this.dw_list.SetItemString		(ii, "clastdate"	, rs.GetString(2));
				this.dw_list.SetItemDouble		(ii, "camount"	, rs.GetInt32(3));
				this.dw_list.SetItemDouble		(ii, "cnoview"	, ii);
			}

			this.ib_retrieve = false;

			rs.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			// Clears the modified flags left by the SetItem calls, so ModifiedCount in
			// buttonSave_Click counts only user changes.
			this.dw_list.ResetUpdateStatus();
			
			if (this.dw_list.RowCount > 0)
				sortList();

		}

		private void sortList()
		{
			// Commits any edit still pending in the grid before the sort uses the column values.
			dw_list.AcceptText();
			if (ib_retrieve || dw_list.RowCount == 0)
				return;

			// The combo index chooses the sort column. Index 0 restores the load order through
			// cnoview, and any other index leaves the previous sort string in place.
			if (this.comboBoxSort.SelectedIndex == 0)
				dw_list.SetSort("cnoview a");
			else if (this.comboBoxSort.SelectedIndex == 1)
				dw_list.SetSort("cname a");
			else if (this.comboBoxSort.SelectedIndex == 2)
				dw_list.SetSort("clastdate a");
			else if (this.comboBoxSort.SelectedIndex == 3)
				dw_list.SetSort("camount a");

			// An exception from Sort is caught and dropped, so it never reaches the load, delete
			// or combo handlers.
			try
			{
				dw_list.Sort();
			}
			catch (Exception)
			{
			}
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if (this.dw_list.RowCount == 0)
			{
				System.Windows.Forms.MessageBox.Show("삭제할 자료가 없습니다.",
					FormZalveNixMain.is_ezTitle,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Warning);

				return;
			}

			if (this.dw_list.CurrentRow < 1)
			{
				System.Windows.Forms.MessageBox.Show("삭제할 자료를 선택해주십시오.",
					FormZalveNixMain.is_ezTitle,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Warning);

				return;
			}

			if (System.Windows.Forms.MessageBox.Show("정말로 삭제하시겠습니까 ?",
				FormZalveNixMain.is_ezTitle,
				System.Windows.Forms.MessageBoxButtons.YesNo,
				System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.No)
				return;
				
			// A row still marked "I" has never been written, so it is only removed from the grid
			// and no reload happens.
			if (this.dw_list.GetItemString(this.dw_list.CurrentRow, "row_status") == "I")
			{
				this.dw_list.DeleteRow(this.dw_list.CurrentRow);
				return;
			}

			string ls_sql = "";
			ls_sql		= " delete ";
			ls_sql		= ls_sql + "		from consumableTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			// The row is matched by its cno value and by noteid, so only a record belonging to the
			// current noteid is removed.
			ls_sql		= ls_sql + "		cNo = " + this.dw_list.GetItemDouble(this.dw_list.CurrentRow, "cno").ToString();
			ls_sql		= ls_sql + "		and noteid = ? ";
			
			if (this.oleDbConnection1.State == ConnectionState.Closed)
				this.oleDbConnection1.Open();

			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();
			
			// The reload rebuilds every row from the table, so unsaved edits in other rows are
			// replaced by the stored values.
			readDw();
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if (this.ib_retrieve)
				return;

			// Rows already marked "I" keep that status, so editing a new row still leads to an
			// insert rather than an update.
			if (this.dw_list.GetItemString(this.dw_list.CurrentRow, "row_status") != "I")
				this.dw_list.SetItemString(this.dw_list.CurrentRow, "row_status", "U");
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// AcceptText pushes the cell being edited into the row so ModifiedCount includes it.
			this.dw_list.AcceptText();

			if (this.dw_list.ModifiedCount < 1)
			{
				System.Windows.Forms.MessageBox.Show("내용이 추가, 정정된 자료가 없습니다.",
					FormZalveNixMain.is_ezTitle,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			// Every row is validated before any statement runs. One blank name aborts the whole
			// save with nothing written.
			int li_cnt = this.dw_list.RowCount;
			for (int ii = 1 ; ii < li_cnt + 1; ii++)
			{
   				if (this.dw_list.GetItemString(ii, "row_status") != "N")
				{
					if (this.dw_list.GetItemString(ii, "cname").Trim()=="")
					{
						System.Windows.Forms.MessageBox.Show("소모품 이름이 입력되지 않은 자료가 있습니다.\r\n\r\n확인 후 다시 저장해주십시오." + "\r\n\r\n저장하지 않으시려는 빈줄은 삭제해주십시오.",
							FormZalveNixMain.is_ezTitle,
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Warning);

						return;
					}
				}
			}

			string ls_sql = "";

			if (this.oleDbConnection1.State == ConnectionState.Closed)
				this.oleDbConnection1.Open();

			// Rows whose status is neither "I" nor "U" are skipped.
			for (int ii = 1 ; ii < li_cnt + 1; ii++)
			{
				if (this.dw_list.GetItemString(ii, "row_status") == "I")
				{
					// No cNo value is supplied on insert. The reload after the loop brings back
					// the cNo values as stored in the table.
					ls_sql		= " insert ";
					ls_sql		= ls_sql + " into consumableTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql		+= "		(cName, clastdate, camount, noteid) ";
					ls_sql		+= " values ";
					ls_sql		+= "		(?, ?, ?, ?) ";

					this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("cName", this.dw_list.GetItemString(ii, "cname"));
					this.oleDbCommand1.Parameters.Add("clastdate", this.dw_list.GetItemString(ii, "clastdate"));
					this.oleDbCommand1.Parameters.Add("camount", this.dw_list.GetItemDouble(ii, "camount"));
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();
				}
				else if (this.dw_list.GetItemString(ii, "row_status") == "U")
				{
					ls_sql		= " update ";
					ls_sql		= ls_sql + "		consumableTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql		+= "	set ";
					ls_sql		+= "		cName = ?, ";
					ls_sql		+= "		clastdate = ?, ";
					ls_sql		+= "		camount = ? ";
					ls_sql		+= " where ";
					ls_sql		+= "		cNo = ? ";
					ls_sql		+= "		and noteid = ? ";

					// OleDb binds ? placeholders by position, not by parameter name, so the Add
					// calls must follow the order cName, clastdate, camount, cNo, noteid.
					this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("cName", this.dw_list.GetItemString(ii, "cname"));
					this.oleDbCommand1.Parameters.Add("clastdate", this.dw_list.GetItemString(ii, "clastdate"));
					this.oleDbCommand1.Parameters.Add("camount", this.dw_list.GetItemDouble(ii, "camount"));
					this.oleDbCommand1.Parameters.Add("cNo", this.dw_list.GetItemDouble(ii, "cNo"));
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();
				}

			}

			this.oleDbConnection1.Close();

			// The reload resets every row's status and modified flags, so saving again without
			// changes shows the no-changes warning.
			readDw();

			System.Windows.Forms.MessageBox.Show("저장하였습니다.",
				FormZalveNixMain.is_ezTitle,
				System.Windows.Forms.MessageBoxButtons.OK,
				System.Windows.Forms.MessageBoxIcon.Warning);
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// dw_print is detached from any earlier share and emptied before it is linked to
			// dw_list again. It then prints the list's current rows.
			this.dw_print.ShareDataOff();
			this.dw_print.Reset();
			this.dw_list.ShareData(this.dw_print);
			try
			{
				this.dw_print.PrintDialog();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				System.Windows.Forms.MessageBox.Show("프린트에 문제가 있습니다.\r\n\r\n프린터 연결을 확인해주십시오.",
					FormZalveNixMain.is_ezTitle,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}



		private void FormConsumable_Load(object sender, System.EventArgs e)
		{
			// Choosing index 0 raises SelectedIndexChanged. The flag makes sortList return there,
			// and readDw applies the sort after it loads the rows.
			this.ib_retrieve = true;
			this.comboBoxSort.SelectedIndex = 0;
			this.ib_retrieve = false;

			readDw();
		}



		private void comboBoxSort_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Sorting is skipped while the grid is empty. sortList also makes this check, but the
			// guard here avoids its AcceptText call.
			if (this.dw_list.RowCount>0)
				sortList();
		}

	}
}
