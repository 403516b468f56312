/*
 * Shows the employTable rows for the current noteid in a DataWindow and writes edits back through
 * OleDb. reload fills the grid from a select ordered by eNo. buttonAdd marks new rows "I" and
 * dw_list_ItemChanged marks edited rows "U"; buttonSave turns those marks into insert or update
 * statements, then calls reload so the grid matches the table again. buttonDelete removes the
 * current row at once, and from the table as well unless it was never saved. Each database step
 * opens oleDbConnection1 and closes it at its end, and every table name gets
 * FormZalveNixMain.is_postfix appended.
 */
namespace zalveNix
{
	using System;
	using System.Windows.Forms;
	using System.Data.OleDb;

	/// <summary>
	/// 종사자 관리: employTable 의 종사자 목록입니다. 보육 통합 홈페이지 엑셀에서 불러오기
	/// (FormEmployeeDataFromBH_Excel)를 이 화면을 Owner 로 열고, 불러오기가 끝나면 reload() 가 불립니다.
	/// 추가한 줄은 row_status "I", 고친 줄은 "U" 로 표시되어 [저장] 때 eNo 로 저장됩니다 (FormSalaryClass 와 같은 방식).
	/// </summary>
	public class FormEmployee : System.Windows.Forms.Form
	{
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Windows.Forms.Button buttonExcel;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonDelete;
		/// <summary>
		/// True only while reload copies reader rows into dw_list, so dw_list_ItemChanged leaves
		/// row_status alone for values set by code rather than typed by the user.
		/// </summary>
		private bool ib_retrieve = false;

		public FormEmployee()
		{
			InitializeComponent();

			// The connection string comes from FormZalveNixMain.is_cs. The dw_employee object is
			// loaded from zalvenix.pbl in the startup folder, so that library must sit next to the
			// executable.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = Application.StartupPath + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_employee";
		}

		private void InitializeComponent()
		{
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.Location = new System.Drawing.Point(0, 40);
			this.dw_list.Name = "dw_list";
			this.dw_list.Size = new System.Drawing.Size(760, 480);
			this.dw_list.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.Location = new System.Drawing.Point(8, 8);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(240, 24);
			this.buttonExcel.Text = "보육 통합 홈페이지 엑셀에서 불러오기";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(256, 8);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(80, 24);
			this.buttonAdd.Text = "추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(344, 8);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(80, 24);
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(432, 8);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(80, 24);
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// FormEmployee
			// 
			this.ClientSize = new System.Drawing.Size(760, 520);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.buttonExcel);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonDelete);
			this.Name = "FormEmployee";
			this.Text = "종사자 관리";
			this.Load += new System.EventHandler(this.FormEmployee_Load);
			this.ResumeLayout(false);
		}

		private void FormEmployee_Load(object sender, System.EventArgs e)
		{
			// The grid stays empty until this first reload runs as the form loads.
			reload();
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			// Owner is set before ShowDialog so the import dialog can reach this screen through
			// its Owner; ShowDialog blocks here until that dialog closes.
			FormEmployeeDataFromBH_Excel formExcel = new FormEmployeeDataFromBH_Excel();
			formExcel.Owner = this;
			formExcel.ShowDialog();
		}

		/// <summary>
		/// 종사자 목록을 다시 읽습니다.
		/// </summary>
		public void reload()
		{
			// Reads 15 columns filtered by noteid in eNo order and appends each row to the grid.
			// The reader indexes 0 to 14 used below follow the select list, so reordering the
			// select needs the same change in the Get calls.
			string ls_sql;
			int ll_row;

			ls_sql = " select ";
			ls_sql = ls_sql + "\t\teNo, eName, emjumin, emindate, emoutdate, emstatus, bankname, bankaccount, ";
			ls_sql = ls_sql + "\t\temsalary, emgb, eClass, emfamily, emchild, embirth, representperson ";
			ls_sql = ls_sql + "\tfrom ";
			ls_sql = ls_sql + "\t\temployTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "\twhere noteid = ? ";
			ls_sql = ls_sql + "\torder by eNo asc ";

			oleDbConnection1.Open();
			OleDbCommand oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			// The noteid value is FormZalveNixMain.is_password. The same value is written on
			// insert and used in the update and delete filters, so only this note's employees are
			// seen and changed.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			OleDbDataReader objOleDbReader = oleDbCommand1.ExecuteReader();

			// Reset clears the grid first, so a second reload never duplicates rows. InsertRow(0)
			// appends after the last row, which keeps the reader's eNo order.
			ib_retrieve = true;
			dw_list.Reset();
			while (objOleDbReader.Read())
			{
				ll_row = dw_list.InsertRow(0);
				// Numeric columns are read as Int32 and stored with SetItemDouble; buttonSave
				// converts them back with Convert.ToInt32.
				dw_list.SetItemDouble(ll_row, "eNo", objOleDbReader.GetInt32(0));
				dw_list.SetItemString(ll_row, "eName", objOleDbReader.GetString(1));
				dw_list.SetItemString(ll_row, "emjumin", objOleDbReader.GetString(2));
				dw_list.SetItemString(ll_row, "emindate", objOleDbReader.GetString(3));
				dw_list.SetItemString(ll_row, "emoutdate", objOleDbReader.GetString(4));
				dw_list.SetItemString(ll_row, "emstatus", objOleDbReader.GetString(5));
				dw_list.SetItemString(ll_row, "bankname", objOleDbReader.GetString(6));
				dw_list.SetItemString(ll_row, "bankaccount", objOleDbReader.GetString(7));
				dw_list.SetItemDouble(ll_row, "emsalary", objOleDbReader.GetInt32(8));
				dw_list.SetItemString(ll_row, "emgb", objOleDbReader.GetString(9));
				dw_list.SetItemDouble(ll_row, "eClass", objOleDbReader.GetInt32(10));
				dw_list.SetItemDouble(ll_row, "emfamily", objOleDbReader.GetInt32(11));
				dw_list.SetItemDouble(ll_row, "emchild", objOleDbReader.GetInt32(12));
				dw_list.SetItemString(ll_row, "embirth", objOleDbReader.GetString(13));
				dw_list.SetItemString(ll_row, "representperson", objOleDbReader.GetString(14));
			}
			// Cleared only after the last row is filled, so later user edits are tracked again.
			ib_retrieve = false;

			objOleDbReader.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}
	
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			// Values set while reload fills the grid are not counted as user changes.
			if (ib_retrieve) return;
			// 추가한 줄("I")은 그대로 두고, 읽어 온 줄을 고치면 "U" 로 표시
			if (dw_list.GetItemString(e.RowNumber, "row_status") != "I")
			{
				dw_list.SetItemString(e.RowNumber, "row_status", "U");
			}
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// The new row goes to the end of the grid with row_status "I", which buttonSave turns
			// into an insert. Its eNo stays unset until a save followed by reload.
			int ll_newrow = dw_list.InsertRow(0);
			dw_list.SetItemString(ll_newrow, "row_status", "I");
			dw_list.ScrollToRow(ll_newrow);
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// 편집 중인 칸의 값도 저장되도록
			dw_list.AcceptText();
			string ls_sql;
			OleDbCommand oleDbCommand1;

			oleDbConnection1.Open();
			// DataWindow rows are 1-based, so with 3 rows the loop visits rows 1, 2 and 3. Rows
			// whose row_status is neither "I" nor "U" are skipped.
			for (int ll_fori = 1; ll_fori < dw_list.RowCount + 1; ll_fori++)
			{
				if (dw_list.GetItemString(ll_fori, "row_status") == "I")
				{
					// The insert lists 14 employee columns plus noteid, 15 placeholders in all;
					// eNo is not supplied.
					ls_sql = " insert ";
					ls_sql = ls_sql + "\tinto employTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "\t\t(eName, emjumin, emindate, emoutdate, emstatus, bankname, bankaccount, ";
					ls_sql = ls_sql + "\t\temsalary, emgb, eClass, emfamily, emchild, embirth, representperson, noteid) ";
					ls_sql = ls_sql + "\tvalues ";
					ls_sql = ls_sql + "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
				}
				else if (dw_list.GetItemString(ll_fori, "row_status") == "U")
				{
					// The update sets the same 14 columns and filters on noteid and eNo. It
					// therefore takes 16 values: the shared 15 added below, plus eNo.
					ls_sql = " update ";
					ls_sql = ls_sql + "\t\temployTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "\tset ";
					ls_sql = ls_sql + "\t\teName = ?, emjumin = ?, emindate = ?, emoutdate = ?, emstatus = ?, bankname = ?, bankaccount = ?, ";
					ls_sql = ls_sql + "\t\temsalary = ?, emgb = ?, eClass = ?, emfamily = ?, emchild = ?, embirth = ?, representperson = ? ";
					ls_sql = ls_sql + "\twhere ";
					ls_sql = ls_sql + "\t\tnoteid = ? ";
					ls_sql = ls_sql + "\t\tand eNo = ? ";
				}
				else continue;

				// OleDb 는 이름이 아니라 ? 의 순서로 값을 넣으므로 Add 순서를 위 문장과 같게 둔다.
				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.Add("eName", dw_list.GetItemString(ll_fori, "eName"));
				oleDbCommand1.Parameters.Add("emjumin", dw_list.GetItemString(ll_fori, "emjumin"));
				oleDbCommand1.Parameters.Add("emindate", dw_list.GetItemString(ll_fori, "emindate"));
				oleDbCommand1.Parameters.Add("emoutdate", dw_list.GetItemString(ll_fori, "emoutdate"));
				oleDbCommand1.Parameters.Add("emstatus", dw_list.GetItemString(ll_fori, "emstatus"));
				oleDbCommand1.Parameters.Add("bankname", dw_list.GetItemString(ll_fori, "bankname"));
				oleDbCommand1.Parameters.Add("bankaccount", dw_list.GetItemString(ll_fori, "bankaccount"));
				oleDbCommand1.Parameters.Add("emsalary", Convert.ToInt32(dw_list.GetItemDouble(ll_fori, "emsalary")));
				oleDbCommand1.Parameters.Add("emgb", dw_list.GetItemString(ll_fori, "emgb"));
				oleDbCommand1.Parameters.Add("eClass", Convert.ToInt32(dw_list.GetItemDouble(ll_fori, "eClass")));
				oleDbCommand1.Parameters.Add("emfamily", Convert.ToInt32(dw_list.GetItemDouble(ll_fori, "emfamily")));
				oleDbCommand1.Parameters.Add("emchild", Convert.ToInt32(dw_list.GetItemDouble(ll_fori, "emchild")));
				oleDbCommand1.Parameters.Add("embirth", dw_list.GetItemString(ll_fori, "embirth"));
				oleDbCommand1.Parameters.Add("representperson", dw_list.GetItemString(ll_fori, "representperson"));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				// eNo is added last and only for updates, because it fills the final placeholder
				// in the where clause and the insert has no slot for it.
				if (dw_list.GetItemString(ll_fori, "row_status") == "U")
				{
					oleDbCommand1.Parameters.Add("eNo", Convert.ToInt32(dw_list.GetItemDouble(ll_fori, "eNo")));
				}
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}
			oleDbConnection1.Close();

			// This message is shown after the loop however many rows were written, including none.
			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			// 새 줄이 eNo 를 받고 모든 줄의 I/U 표시가 지워지도록 다시 읽음
			reload();
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			// CurrentRow is below 1 when no row is selected, and then nothing happens. The row's
			// eName appears in the confirmation.
			int ll_row = dw_list.CurrentRow;
			if (ll_row < 1) return;
			if (MessageBox.Show("[" + dw_list.GetItemString(ll_row, "eName") + "] 종사자를 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

			// 아직 저장하지 않은 줄은 화면에서만 지움
			if (dw_list.GetItemString(ll_row, "row_status") != "I")
			{
				oleDbConnection1.Open();
				// The delete matches the same noteid and eNo pair that the update uses.
				OleDbCommand oleDbCommand1 = new OleDbCommand(" delete from employTable" + FormZalveNixMain.is_postfix + " where noteid = ? and eNo = ? ", oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("eNo", Convert.ToInt32(dw_list.GetItemDouble(ll_row, "eNo")));
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
			}
			// The grid row is removed in both cases, after any database delete has run.
			dw_list.DeleteRow(ll_row);
		}
	}
}
