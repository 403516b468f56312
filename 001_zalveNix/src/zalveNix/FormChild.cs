/*
 * Lists the current children (chstatus '1') of one noteid in a DataWindow and writes edits and
 * discharges back through one OleDb connection. Every query appends FormZalveNixMain.is_postfix to
 * its table name and filters on noteid = FormZalveNixMain.is_password. Each handler opens the
 * connection if it is closed, runs its commands and closes it. readDwList rereads the grid after a
 * save, a discharge or the child-info dialog. readChildClassDw does not open the connection itself
 * and is called only from readDwList, after the open.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.OleDb;

	/// <summary>
	/// 원아 관리: 현원 아동(chstatus '1') 목록. 반, 이름, 생년월일, 입소일을 고쳐 저장하고, 아동 정보, 생활기록부, 퇴소 처리와 엑셀 불러오기를 엽니다.
	/// (첫 커밋에 없던 화면으로, 호출하는 곳 - 엑셀 불러오기의 reload/readDwList, 아동별 화면 - 에서 다시 씀)
	/// </summary>
	public class FormChild : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its lower-case columns childno, chname, chbirth, classno and chindate are filled by
		/// readDwList and read back by buttonSave_Click and the row handlers.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private Panel panel1;
		private Button buttonStatus;
		private Button buttonLivingRecord;
		private Button buttonOut;
		private Button buttonExcel;
		private Button buttonBHExcel;
		private Button buttonSave;

		private System.ComponentModel.Container components = null;

		public FormChild()
		{
			InitializeComponent();

			// The DataWindow object dw_child_list is looked up in zalvenix.pbl in the program's
			// startup folder; the library is given before the object name.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = System.Windows.Forms.Application.StartupPath + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_child_list";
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

		/// <summary>
		/// dw_list is added to Controls before panel1, so the top-docked panel is laid out first
		/// and the filled grid takes only the space below it. Double-clicking the grid runs the
		/// same handler as the child-info button.
		/// </summary>
		private void InitializeComponent()
		{
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonStatus = new System.Windows.Forms.Button();
			this.buttonLivingRecord = new System.Windows.Forms.Button();
			this.buttonOut = new System.Windows.Forms.Button();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.buttonBHExcel = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

			this.buttonStatus.Location = new System.Drawing.Point(9, 7);
			this.buttonStatus.Name = "buttonStatus";
			this.buttonStatus.Size = new System.Drawing.Size(90, 24);
			this.buttonStatus.Text = "아동 정보";
			this.buttonStatus.Click += new System.EventHandler(this.buttonStatus_Click);

			this.buttonLivingRecord.Location = new System.Drawing.Point(105, 7);
			this.buttonLivingRecord.Name = "buttonLivingRecord";
			this.buttonLivingRecord.Size = new System.Drawing.Size(90, 24);
			this.buttonLivingRecord.Text = "생활기록부";
			this.buttonLivingRecord.Click += new System.EventHandler(this.buttonLivingRecord_Click);

			this.buttonOut.Location = new System.Drawing.Point(201, 7);
			this.buttonOut.Name = "buttonOut";
			this.buttonOut.Size = new System.Drawing.Size(90, 24);
			this.buttonOut.Text = "퇴소 처리";
			this.buttonOut.Click += new System.EventHandler(this.buttonOut_Click);

			this.buttonExcel.Location = new System.Drawing.Point(297, 7);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(120, 24);
			this.buttonExcel.Text = "엑셀에서 불러오기";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);

			this.buttonBHExcel.Location = new System.Drawing.Point(423, 7);
			this.buttonBHExcel.Name = "buttonBHExcel";
			this.buttonBHExcel.Size = new System.Drawing.Size(150, 24);
			this.buttonBHExcel.Text = "보육통합 엑셀 불러오기";
			this.buttonBHExcel.Click += new System.EventHandler(this.buttonBHExcel_Click);

			this.buttonSave.Location = new System.Drawing.Point(579, 7);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(90, 24);
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);

			this.panel1.Controls.Add(this.buttonStatus);
			this.panel1.Controls.Add(this.buttonLivingRecord);
			this.panel1.Controls.Add(this.buttonOut);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.buttonBHExcel);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(713, 38);

			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.DoubleClick += new System.EventHandler(this.buttonStatus_Click);

			this.ClientSize = new System.Drawing.Size(713, 500);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.panel1);
			this.Name = "FormChild";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "원아 관리";
			this.Load += new System.EventHandler(this.FormChild_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void FormChild_Load(object sender, System.EventArgs e)
		{
			readDwList();
		}

		public void reload()
		{
			readDwList();
		}

		/// <summary>
		/// 현원 아동을 반 순서, 이름 순서로 읽습니다. 반은 반 목록(드롭다운)의 반 이름으로 보입니다.
		/// </summary>
		public void readDwList()
		{
			string ls_sql;
			int ll_row;

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// The class dropdown is filled first, on the connection just opened; readChildClassDw
			// leaves the connection open for the query below.
			readChildClassDw();

			ls_sql = " select ";
			ls_sql += "		childNo, chname, chbirth, classNo, chindate ";
			ls_sql += "	from ";
			ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		chstatus = '1' ";
			ls_sql += "		and noteid = ? ";
			ls_sql += " order by ";
			ls_sql += "		classNo asc, chname asc ";

			OleDbCommand oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			// OleDb binds ? parameters by position, not by name, so the values must be added in
			// the order the ? marks appear in the SQL.
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();

			// Reset drops the old rows so a reload does not append to them.
			dw_list.Reset();
			while (oleDbDataReader1.Read())
			{
				// InsertRow(0) appends after the last row and returns its 1-based number, so rows
				// keep the classNo, chname order.
				ll_row = dw_list.InsertRow(0);
				// childNo arrives as Int32 and is stored as a double; buttonSave_Click and
				// getChildNo cast it back to int.
				dw_list.SetItemDouble(ll_row, "childno", oleDbDataReader1.GetInt32(0));
				dw_list.SetItemString(ll_row, "chname", oleDbDataReader1.GetString(1));
				dw_list.SetItemString(ll_row, "chbirth", oleDbDataReader1.GetString(2));
				dw_list.SetItemString(ll_row, "classno", oleDbDataReader1.GetString(3));
				dw_list.SetItemString(ll_row, "chindate", oleDbDataReader1.GetString(4));
			}

			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}

		/// <summary>
		/// 반 칸의 드롭다운 목록: classTable 의 반 코드와 반 이름 (열린 연결을 씁니다).
		/// </summary>
		private void readChildClassDw()
		{
			Sybase.DataWindow.DataWindowChild dwc = dw_list.GetChild("classno");

			OleDbCommand oleDbCommand1 = new OleDbCommand(" select classcode, classname from classTable" + FormZalveNixMain.is_postfix + " where noteid = ? order by classcode asc ", oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();

			dwc.Reset();
			while (oleDbDataReader1.Read())
			{
				int li_row = dwc.InsertRow(0);
				dwc.SetItemString(li_row, "classno", oleDbDataReader1.GetString(0));
				dwc.SetItemString(li_row, "classname", oleDbDataReader1.GetString(1));
			}

			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
		}

		/// <summary>
		/// 저장: 목록의 모든 아동의 반, 이름, 생년월일, 입소일을 아동 번호로 다시 씁니다.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			string ls_sql;

			// Pushes the cell still being edited into the row buffer; without it the last typed
			// value would not be saved.
			dw_list.AcceptText();

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " update childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	set ";
			ls_sql += "		classNo = ?, ";
			ls_sql += "		chname = ?, ";
			ls_sql += "		chbirth = ?, ";
			ls_sql += "		chindate = ? ";
			ls_sql += "	where ";
			ls_sql += "		childNo = ? ";
			ls_sql += "		and noteid = ? ";

			// Rows are 1-based, and every row is written whether or not it changed. Parameters
			// follow the ? order: classNo, chname, chbirth, chindate, childNo, noteid.
			for (int li_row = 1; li_row <= dw_list.RowCount; li_row++)
			{
				OleDbCommand oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@classNo", dw_list.GetItemString(li_row, "classno"));
				oleDbCommand1.Parameters.AddWithValue("@chname", dw_list.GetItemString(li_row, "chname"));
				oleDbCommand1.Parameters.AddWithValue("@chbirth", dw_list.GetItemString(li_row, "chbirth"));
				oleDbCommand1.Parameters.AddWithValue("@chindate", dw_list.GetItemString(li_row, "chindate"));
				oleDbCommand1.Parameters.AddWithValue("@childNo", (int) dw_list.GetItemDouble(li_row, "childno"));
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}

			oleDbConnection1.Close();

			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			readDwList();
		}

		/// <summary>
		/// 선택한 아동 번호. 선택이 없으면 알리고 0.
		/// </summary>
		private int getChildNo()
		{
			// CurrentRow below 1 means no row is selected; callers treat the 0 return as a signal
			// to stop.
			if (dw_list.CurrentRow < 1)
			{
				MessageBox.Show("아동을 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return 0;
			}
			return (int) dw_list.GetItemDouble(dw_list.CurrentRow, "childno");
		}

		private void buttonStatus_Click(object sender, System.EventArgs e)
		{
			int li_childNo = getChildNo();
			if (li_childNo == 0) return;

			FormChildStatus f = new FormChildStatus(li_childNo);
			f.ShowDialog(this);
			// Reread after the dialog closes so the grid shows what is stored now.
			readDwList();
		}

		private void buttonLivingRecord_Click(object sender, System.EventArgs e)
		{
			int li_childNo = getChildNo();
			if (li_childNo == 0) return;

			FormChildLivingRecord f = new FormChildLivingRecord(li_childNo);
			f.ShowDialog(this);
		}

		/// <summary>
		/// 퇴소 처리: 상태 '2', 퇴소일은 오늘, 퇴소 사유는 FormChildOutText 에서 받습니다.
		/// </summary>
		private void buttonOut_Click(object sender, System.EventArgs e)
		{
			string ls_sql;
			int li_childNo = getChildNo();
			if (li_childNo == 0) return;

			FormChildOutText f = new FormChildOutText(dw_list.GetItemString(dw_list.CurrentRow, "chname") + " 퇴소 처리");
			f.ShowDialog(this);
			// If the reason dialog was not confirmed, nothing is written.
			if (!f.checkApplied()) return;

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " update childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	set ";
			// Status '2' takes the child out of readDwList's chstatus '1' filter, so the row is
			// gone after the reload. The discharge date is today as yyyyMMdd text.
			ls_sql += "		chstatus = '2', ";
			ls_sql += "		choutdate = ?, ";
			ls_sql += "		choutmemo = ? ";
			ls_sql += "	where ";
			ls_sql += "		childNo = ? ";
			ls_sql += "		and noteid = ? ";

			OleDbCommand oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@choutdate", DateTime.Today.ToString("yyyyMMdd"));
			oleDbCommand1.Parameters.AddWithValue("@choutmemo", f.getReason());
			oleDbCommand1.Parameters.AddWithValue("@childNo", li_childNo);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			readDwList();
		}

		// 불러오기 화면은 Owner 로 이 화면을 다시 읽습니다. ShowDialog(this) 는 MDI 자식 대신 MDI 부모를 Owner 로 삼으므로 Owner 를 직접 둡니다.
		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			FormChildDataFromExcel f = new FormChildDataFromExcel();
			f.Owner = this;
			f.ShowDialog();
		}

		private void buttonBHExcel_Click(object sender, System.EventArgs e)
		{
			FormChildDataFromBH_Excel f = new FormChildDataFromBH_Excel();
			f.Owner = this;
			f.ShowDialog();
		}
	}
}
