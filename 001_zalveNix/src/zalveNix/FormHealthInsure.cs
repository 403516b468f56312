/*
 * Edits the rows of healthInsureTable (nps_no, nps_standard, nps_insuremoney) in a DataWindow grid
 * whose definition is loaded from a library file in the program's folder. Loading fills the grid,
 * and editing or adding a row marks its row_status as U or I. Saving writes only the marked rows,
 * then reloads from the database, which clears every mark. The ib_retrieve flag keeps the fill
 * itself from marking rows as changed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace zalveNix {
	public class FormHealthInsure : System.Windows.Forms.Form {
		
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonSave;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True only while readDw is filling the grid, so ItemChanged ignores those programmatic
		/// writes.
		/// </summary>
		private bool ib_retrieve = false;
		
		public FormHealthInsure()
		{
			InitializeComponent();

			string as_path = Application.StartupPath;

			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// Replaces the designer's fixed library path, so the grid definition is looked up next
			// to the running executable.
			this.dw_list.LibraryList = as_path + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_nps";
		}
		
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
		
		private void InitializeComponent() {
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_nps";
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 48);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.HorizontalVertical;
			this.dw_list.Size = new System.Drawing.Size(288, 382);
			this.dw_list.TabIndex = 7;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(11, 12);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(89, 23);
			this.buttonAdd.TabIndex = 8;
			this.buttonAdd.Text = "새 등급 추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(199, 13);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.TabIndex = 9;
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// FormHealthInsure
			// 
			this.ClientSize = new System.Drawing.Size(288, 430);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.dw_list);
			this.Name = "FormHealthInsure";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "건강보험 관리";
			this.Load += new System.EventHandler(this.FormHealthInsure_Load);
			this.ResumeLayout(false);
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			//아이템 체인지 이벤트
			//변경된 줄을 수정 표시

			if (this.ib_retrieve)
			{
				return;
			}

			if (this.dw_list.GetItemString(this.dw_list.CurrentRow, "row_status") != "I")
			{
				this.dw_list.SetItemString(this.dw_list.CurrentRow, "row_status", "U");
			}

		}

		/// <summary>
		/// The new row's nps_no defaults to one past the current row count: with 3 rows the new one
		/// gets 4. Its nps_index stays unset, because the insert does not write that column.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// 새 등급 추가 버튼
			int li_cnt = this.dw_list.RowCount + 1;

			int li_row = this.dw_list.InsertRow(0);
			this.dw_list.SetItemString(li_row, "row_status", "I");
			this.dw_list.SetItemDouble(li_row, "nps_no", li_cnt);
		
		}

		/// <summary>
		/// AcceptText first pushes any value still being typed into the grid, so it is saved too.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// 저장버튼 클릭시
			this.dw_list.AcceptText();

			string ls_sql = "";

			if (this.oleDbConnection1.State.ToString() == "Closed")
			{
				this.oleDbConnection1.Open();
			}


			// DataWindow rows are numbered from 1. Rows with any other row_status, including
			// unmarked rows from the last load, are skipped. Updates find their row by nps_index.
			for( int li_cnt = 1; li_cnt < this.dw_list.RowCount + 1; li_cnt ++)
			{
				if (this.dw_list.GetItemString(li_cnt, "row_status") == "I")
				{
					ls_sql = " insert ";
					ls_sql = ls_sql + " into healthInsureTable ";
					ls_sql = ls_sql + "		(nps_no, nps_standard, nps_insuremoney) ";
					ls_sql = ls_sql + "	values ";
					ls_sql = ls_sql + "		(?, ?, ?) ";

					this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);

					this.oleDbCommand1.Parameters.Add("nps_no", this.dw_list.GetItemDouble(li_cnt, "nps_no"));
					this.oleDbCommand1.Parameters.Add("nps_standard", this.dw_list.GetItemDouble(li_cnt, "nps_standard"));
					this.oleDbCommand1.Parameters.Add("nps_insuremoney", this.dw_list.GetItemDouble(li_cnt, "nps_insuremoney"));
					this.oleDbCommand1.ExecuteNonQuery();
			
				}
				else if (this.dw_list.GetItemString(li_cnt, "row_status") == "U")
				{
					ls_sql = " update ";
					ls_sql = ls_sql + "		healthInsureTable ";
					ls_sql = ls_sql + "	set ";
					ls_sql = ls_sql + "		nps_no = ?, ";
					ls_sql = ls_sql + "		nps_standard = ?, ";
					ls_sql = ls_sql + "		nps_insuremoney = ? ";
					ls_sql = ls_sql + "	where ";
					ls_sql = ls_sql + "		nps_index = ? ";

					this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);

					this.oleDbCommand1.Parameters.Add("nps_no", this.dw_list.GetItemDouble(li_cnt, "nps_no"));
					this.oleDbCommand1.Parameters.Add("nps_standard", this.dw_list.GetItemDouble(li_cnt, "nps_standard"));
					this.oleDbCommand1.Parameters.Add("nps_insuremoney", this.dw_list.GetItemDouble(li_cnt, "nps_insuremoney"));
					this.oleDbCommand1.Parameters.Add("nps_index", this.dw_list.GetItemDouble(li_cnt, "nps_index"));

					this.oleDbCommand1.ExecuteNonQuery();
			 }
			}
			
			this.oleDbConnection1.Close();

			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	
			readDw();
		}

		private void FormHealthInsure_Load(object sender, System.EventArgs e)
		{
			// 화면이 로드될때 자료를 조회
			readDw();
		}

		/// <summary>
		/// Replaces the grid contents with the table ordered by nps_no. GetInt32 requires all four
		/// columns to come back as 32-bit integers. Rows filled here carry no row_status, so they
		/// count as unchanged until edited.
		/// </summary>
		private void readDw()
		{
			// 자료를 조회하는 펑션

			string ls_sql = "";

			int li_row = 0;

			if (this.oleDbConnection1.State.ToString() == "Closed")
			{
				this.oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql = ls_sql + "		nps_index, nps_no, nps_standard, nps_insuremoney ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		healthInsureTable ";
			ls_sql = ls_sql + "	order by nps_no asc ";

			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);

			OleDbDataReader od = oleDbCommand1.ExecuteReader();

			// Set before Reset and the inserts, so none of the writes below mark a row as changed.
			this.ib_retrieve = true;

			this.dw_list.Reset();

			while( od.Read() )
			{
				li_row = this.dw_list.InsertRow(0);

				this.dw_list.SetItemDouble(li_row, "nps_index", od.GetInt32(0));
				this.dw_list.SetItemDouble(li_row, "nps_no", od.GetInt32(1));
				this.dw_list.SetItemDouble(li_row, "nps_standard", od.GetInt32(2));
				this.dw_list.SetItemDouble(li_row, "nps_insuremoney", od.GetInt32(3));
			}

			this.ib_retrieve = false;

			od.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}
	}
}
