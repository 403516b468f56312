/*
 * Lets the user list, add, rename and delete group rows in one of four group tables, chosen by
 * ii_type and filtered by the noteid value FormZalveNixMain.is_password. The constructors point
 * the DataWindow at zalvenix.pbl beside the executable and call loadGroup, which rebuilds the list
 * from the table; delete and save write to the database and then call loadGroup again. A
 * row_status column drives the writes: buttonAdd marks new rows "I", dw_list_ItemChanged turns "N"
 * into "U", and buttonSave inserts or updates by that mark. Each database step opens the shared
 * connection if it is closed and closes it afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace zalveNix
{
	public class FormFixtureGroup : System.Windows.Forms.Form
	{
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonSave;
		private OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;

		/// <summary>
		/// Set to true by buttonSave_Click after any insert or update and never reset, so checkSave
		/// stays true for the rest of the form's life.
		/// </summary>
		private bool ib_saved = false;
		/// <summary>
		/// Picks the table in every statement: 0 fixtureGroup, 1 bookGroup, 2 toyGroup, 3
		/// movieGroup, each followed by FormZalveNixMain.is_postfix.
		/// </summary>
		private int ii_type = 0 ;	// 0 : 비품, 1: 도서, 2 : 장난감,  3 : 영화
		/// <summary>
		/// 필수적인 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormFixtureGroup()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string ls_path = Application.StartupPath ;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			// Replaces the LibraryList set in InitializeComponent with the library file in the
			// running executable's folder.
			dw_list.LibraryList = ls_path + @"\zalvenix.pbl" ;
			dw_list.DataWindowObject = "dw_fixtureGroup" ;
			// Runs only after the connection string and DataWindow object are set, since it opens
			// the connection and fills dw_list.
			loadGroup() ;
		}
		public FormFixtureGroup(int ai_type)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			string ls_path = Application.StartupPath ;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = ls_path + @"\zalvenix.pbl" ;
			dw_list.DataWindowObject = "dw_fixtureGroup" ;
			// ii_type must be set before loadGroup because it chooses the table queried; the
			// parameterless constructor keeps the default 0.
			this.ii_type = ai_type ;
			loadGroup() ;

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormFixtureGroup));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_fixtureGroup";
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(8, 72);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(160, 248);
			this.dw_list.TabIndex = 5;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(8, 8);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(72, 24);
			this.buttonAdd.TabIndex = 6;
			this.buttonAdd.Text = "그룹 추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(94, 8);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.TabIndex = 7;
			this.buttonDelete.Text = "그룹 삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(8, 40);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(160, 24);
			this.buttonSave.TabIndex = 8;
			this.buttonSave.Text = "추가, 정정된 내용 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// FormFixtureGroup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(176, 330);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonSave,
																		  this.buttonDelete,
																		  this.buttonAdd,
																		  this.dw_list});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormFixtureGroup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "비품 그룹 관리";
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Returns ib_saved, so a caller that opened this dialog can learn whether any group was
		/// inserted or updated.
		/// </summary>
		public bool checkSave() {
			return this.ib_saved ;
		}
		/// <summary>
		/// Reads gindex and gname for the current noteid, ordered by name; Reset discards any
		/// unsaved rows, so callers run this only after their writes.
		/// </summary>
		private void loadGroup() {
			string ls_sql = "" ;
			int ll_row = 0 ;

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}

			ls_sql = " select " ;
			ls_sql += "		gindex, gname " ;
			ls_sql += "	from " ;

			if(this.ii_type == 0) {
				ls_sql += "		fixtureGroup" + FormZalveNixMain.is_postfix + " " ;
			} else if(this.ii_type == 1) {
				ls_sql += "		bookGroup" + FormZalveNixMain.is_postfix + " " ;
			} else if(this.ii_type == 2) {
				ls_sql += "		toyGroup" + FormZalveNixMain.is_postfix + " " ;
			} else if(this.ii_type == 3) {
				ls_sql += "		movieGroup" + FormZalveNixMain.is_postfix + " " ;
			}
			ls_sql += "	where " ;
			ls_sql += "		noteid = ? " ;
			ls_sql += " order by " ;
			ls_sql += "		gname asc " ;

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", (object)FormZalveNixMain.is_password);
			OleDbDataReader dr = oleDbCommand1.ExecuteReader();

			dw_list.Reset();
			while(dr.Read()) {
				// InsertRow(0) appends at the end, so the rows keep the query's name order.
				ll_row = dw_list.InsertRow(0) ;
				// gindex is read as a 32-bit integer but stored with SetItemDouble; delete and
				// update read it back with GetItemDouble.
				dw_list.SetItemDouble(ll_row, "gindex", dr.GetInt32(0)) ;
				dw_list.SetItemString(ll_row, "gname", dr.GetString(1)) ;
			}

			dr.Close();

			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			string ls_sql = "" ;

			// AcceptText moves any edit still in the edit control into the row before CurrentRow
			// and gname are read.
			dw_list.AcceptText();

			if(dw_list.RowCount == 0) {
				MessageBox.Show("삭제할 내용이 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return ;
			}
			// DataWindow rows start at 1, so a CurrentRow below 1 means no row is selected.
			if(dw_list.CurrentRow < 1) {
				MessageBox.Show("삭제할 그룹을 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return ;
			}
			if(MessageBox.Show("[" + dw_list.GetItemString(dw_list.CurrentRow, "gname") + "] 그룹을 정말 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return ;
			}
			// Status "I" marks a row added in this dialog and never saved, so it is only dropped
			// from the list.
			if(dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I") {
				dw_list.DeleteRow(dw_list.CurrentRow) ;

				return ;
			}

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			
			ls_sql = " delete from " ;
			
			if(this.ii_type == 0) {
				ls_sql += "		fixtureGroup" + FormZalveNixMain.is_postfix + " " ;
			} else if(this.ii_type == 1) {
				ls_sql += "		bookGroup" + FormZalveNixMain.is_postfix + " " ;
			} else if(this.ii_type == 2) {
				ls_sql += "		toyGroup" + FormZalveNixMain.is_postfix + " " ;
			} else if(this.ii_type == 3) {
				ls_sql += "		movieGroup" + FormZalveNixMain.is_postfix + " " ;
			}
			ls_sql += "	where " ;
			ls_sql += "		gindex = ? " ;

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			// Only the selected row's gindex is sent; the loadGroup call afterwards reloads the
			// list and drops any other added or edited rows not yet saved.
			oleDbCommand1.Parameters.Add("gindex", (object)dw_list.GetItemDouble(dw_list.CurrentRow, "gindex"));
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			loadGroup() ;

		}
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// The new row goes to the top at position 1 and is marked "I" so buttonSave inserts
			// it; the insert supplies only gname and noteid, so gindex stays empty here.
			dw_list.InsertRow(1) ;
			dw_list.SetColumn("gname") ;
			dw_list.SetRow(1) ;
			dw_list.SetItemString(1, "row_status", "I") ;
			dw_list.SetColumn("gname") ;

		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			string ls_sql = "" ;
			dw_list.AcceptText() ;

			// 체크해본다.
			for(int i = 1 ; i < dw_list.RowCount + 1 ; i++) {
				// Every row needs a non-blank gname and no two rows may share one; the inner loop
				// compares each row with every later row, so rows A, B, A stop at row 1 against
				// row 3. Names are compared as stored, so "A" and "A " count as different.
				if(dw_list.IsItemNull(i, "gname")) {
					MessageBox.Show("이름이 입력되지 않은 그룹이 있습니다.\r\n\r\n확인후 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}
				if(dw_list.GetItemString(i, "gname").Trim() == "") {
					MessageBox.Show("이름이 입력되지 않은 그룹이 있습니다.\r\n\r\n확인후 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}
				for(int j = i + 1 ; j < dw_list.RowCount + 1 ; j++) {
					if(dw_list.GetItemString(i, "gname") == dw_list.GetItemString(j, "gname")) {
						MessageBox.Show("이름이 중복되는 그룹이 있습니다.\r\n\r\n확인후 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return ;
					}
				}
			}
			// All checks finish before the connection opens, so a rejected save writes nothing.
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			for(int i = 1 ; i < dw_list.RowCount + 1 ; i++) {
				// Rows whose status is neither "I" nor "U" are skipped.
				if(dw_list.GetItemString(i, "row_status") ==  "I") {
					// 신규
					ls_sql = " insert into " ;
					
					if(this.ii_type == 0) {
						ls_sql += "		fixtureGroup" + FormZalveNixMain.is_postfix + " " ;
					} else if(this.ii_type == 1) {
						ls_sql += "		bookGroup" + FormZalveNixMain.is_postfix + " " ;
					} else if(this.ii_type == 2) {
						ls_sql += "		toyGroup" + FormZalveNixMain.is_postfix + " " ;
					} else if(this.ii_type == 3) {
						ls_sql += "		movieGroup" + FormZalveNixMain.is_postfix + " " ;
					}
					ls_sql += "		(gname, noteid) " ;
					ls_sql += "	values " ;
					ls_sql += "		(?, ?) " ;

					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.Add("gname", dw_list.GetItemString(i, "gname"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();

					this.ib_saved = true ;
				} else if(dw_list.GetItemString(i, "row_status") ==  "U") {
					// 정정
					ls_sql = " update " ;
					
					if(this.ii_type == 0) {
						ls_sql += "		fixtureGroup" + FormZalveNixMain.is_postfix + " " ;
					} else if(this.ii_type == 1) {
						ls_sql += "		bookGroup" + FormZalveNixMain.is_postfix + " " ;
					} else if(this.ii_type == 2) {
						ls_sql += "		toyGroup" + FormZalveNixMain.is_postfix + " " ;
					} else if(this.ii_type == 3) {
						ls_sql += "		movieGroup" + FormZalveNixMain.is_postfix + " " ;
					}
					ls_sql += " set " ;
					ls_sql += "		gname = ? " ;
					ls_sql += "	where " ;
					ls_sql += "		gindex = ? " ;

					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.Add("gname", dw_list.GetItemString(i, "gname"));
					// The key goes to the database as a double, as read from the DataWindow.
					oleDbCommand1.Parameters.Add("gindex", dw_list.GetItemDouble(i, "gindex"));
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();

					this.ib_saved = true ;
				}
			}
			oleDbConnection1.Close();
			// Reloading clears the list, so the marked rows are replaced by rows read back from
			// the table.
			loadGroup() ;
			// ib_saved reflects any write since the form opened, not only this click.
			if(this.ib_saved) {
				MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			} else {
				MessageBox.Show("추가 또는 정정된 내용이 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			// Only "N" rows become "U"; "I" rows keep their mark so an edited new row is still
			// inserted rather than updated.
			if(dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N") {
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U") ;
			}
		}
	}
}
