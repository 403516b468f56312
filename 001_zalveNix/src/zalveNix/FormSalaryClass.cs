/*
 * Keeps an editable list of salary grade rows, each a grade number and five values, in step with a
 * database table whose name has FormZalveNixMain.is_postfix appended. On load, readDw fills the
 * DataWindow from that table. Edits, the add button and the reset button only mark rows in the
 * row_status column, "I" for new and "U" for changed. Saving walks every row and sends an insert
 * or an update for each marked row, then calls readDw again. The ib_retrieve flag links readDw
 * with the ItemChanged handler.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;//레지스트리 컨트롤 네임 스페이스
	using System.Data.OleDb;
	using System.ComponentModel;
	/// <summary>
	/// FormSalaryClass에 대한 요약 설명입니다.
	/// </summary>
	public class FormSalaryClass : System.Windows.Forms.Form
	{
		/// <summary>
		/// True only while readDw is filling the list; dw_list_ItemChanged then returns without
		/// marking the row.
		/// </summary>
		private bool ib_retrieve = false;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonReset;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonAuto;
		private System.Windows.Forms.Button buttonAdd;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormSalaryClass()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string is_app = Application.StartupPath;

			// The connection string comes from the main form, and the DataWindow library is looked
			// up next to the executable, replacing the path set in InitializeComponent.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = is_app + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_salaryclass";

		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너 생성 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
		/// </summary>
		private void InitializeComponent()
		{
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.buttonReset = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonAuto = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_salaryclass";
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 53);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.HorizontalVertical;
			this.dw_list.Size = new System.Drawing.Size(436, 382);
			this.dw_list.TabIndex = 5;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			this.dw_list.Click += new System.EventHandler(this.dw_list_Click);
			// 
			// buttonReset
			// 
			this.buttonReset.Location = new System.Drawing.Point(103, 14);
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Size = new System.Drawing.Size(87, 23);
			this.buttonReset.TabIndex = 6;
			this.buttonReset.Text = "호봉 초기화";
			this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(352, 15);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.TabIndex = 8;
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonAuto
			// 
			this.buttonAuto.Location = new System.Drawing.Point(223, 15);
			this.buttonAuto.Name = "buttonAuto";
			this.buttonAuto.Size = new System.Drawing.Size(124, 23);
			this.buttonAuto.TabIndex = 9;
			this.buttonAuto.Text = "호봉 자동 가져오기";
			this.buttonAuto.Visible = false;
			this.buttonAuto.Click += new System.EventHandler(this.buttonAuto_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(12, 14);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(86, 23);
			this.buttonAdd.TabIndex = 10;
			this.buttonAdd.Text = "새 호봉 추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// FormSalaryClass
			// 
			this.ClientSize = new System.Drawing.Size(437, 435);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonAuto);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonReset);
			this.Controls.Add(this.dw_list);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FormSalaryClass";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "호봉관리";
			this.Load += new System.EventHandler(this.FormSalaryClass_Load);
			this.ResumeLayout(false);

		}
		#endregion
		private void dw_list_Click(object sender, System.EventArgs e)
		{
		
		}
		private void buttonReset_Click(object sender, System.EventArgs e)
		{
			
			int ll_rows = 0;

			ll_rows = dw_list.RowCount;

			// DataWindow rows are numbered from 1, so the loop runs from 1 to RowCount inclusive;
			// with 3 rows it visits rows 1, 2 and 3.
			for (int ll_fori = 1 ; ll_fori < ll_rows + 1; ll_fori++)
			{
		
				dw_list.SetItemDouble(ll_fori , "sc_value1", 0 );
				dw_list.SetItemDouble(ll_fori , "sc_value2", 0 );
				dw_list.SetItemDouble(ll_fori , "sc_value3", 0 );
				dw_list.SetItemDouble(ll_fori , "sc_value4", 0 );
				dw_list.SetItemDouble(ll_fori , "sc_value5", 0 );

				// Rows already marked "I" keep that mark, so save still inserts them, now with
				// zeros; every other row becomes "U" so its zeros are written by an update.
				if (dw_list.GetItemString(ll_fori , "row_status") != "I" )
				{
					dw_list.SetItemString(ll_fori , "row_status", "U");
				}
			}
		}
		private void buttonAuto_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("호봉 자동 가져오기는 국가 지정 호봉수를 토대로 최신 자료를 인터넷으로 가져옵니다.\r\n\r\n호봉 자동 가져오기는 10 월달에 업데이트 예정입니다." ,FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if (ib_retrieve)
			{
				return;
			}
			// Only the current row is marked; a row still marked "I" is left as is so it is
			// inserted rather than updated.
			if (dw_list.GetItemString(dw_list.CurrentRow , "row_status") != "I" )
			{
				dw_list.SetItemString(dw_list.CurrentRow , "row_status", "U");
			}
		}
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			int ll_row = 0;
			int ll_newrow = 0;

			// The new grade number is one past the current count: with 3 rows, the row appended by
			// InsertRow(0) gets sc_no 4 and status "I". It has no "no" value until a save and
			// reload give it the table's sc_index.
			ll_row = dw_list.RowCount + 1;
			ll_newrow = dw_list.InsertRow(0);

			dw_list.SetItemString(ll_newrow , "row_status", "I");
			dw_list.SetItemDouble(ll_newrow , "sc_no", ll_row );
		}
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// AcceptText pushes a value still being edited into its row before the statuses and
			// values are read.
			dw_list.AcceptText();
			string is_sql = "";

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// Rows with neither mark, such as rows just loaded and not edited, send no statement.
			for (int ll_fori = 1 ; ll_fori < dw_list.RowCount + 1 ; ll_fori ++)
			{
				if ( dw_list.GetItemString(ll_fori, "row_status" ) == "I" )
				{
					is_sql = " insert ";
					is_sql = is_sql + " into " + "salaryclassTable" + FormZalveNixMain.is_postfix + " "; 
					is_sql = is_sql + "\t\t(sc_no, sc_value1, sc_value2, sc_value3, sc_value4, sc_value5) ";
					is_sql = is_sql + "\tvalues ";
					is_sql = is_sql + "\t\t(?, ?, ?, ?, ?, ?) ";

					oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);

					// OleDb binds ? markers by position, not by name, so these Add calls must stay
					// in the same order as the columns in the statement.
					oleDbCommand1.Parameters.Add("sc_no", dw_list.GetItemDouble(ll_fori, "sc_no"));
					oleDbCommand1.Parameters.Add("sc_value1", dw_list.GetItemDouble(ll_fori, "sc_value1"));
					oleDbCommand1.Parameters.Add("sc_value2", dw_list.GetItemDouble(ll_fori, "sc_value2"));
					oleDbCommand1.Parameters.Add("sc_value3", dw_list.GetItemDouble(ll_fori, "sc_value3"));
					oleDbCommand1.Parameters.Add("sc_value4", dw_list.GetItemDouble(ll_fori, "sc_value4"));
					oleDbCommand1.Parameters.Add("sc_value5", dw_list.GetItemDouble(ll_fori, "sc_value5"));

					oleDbCommand1.ExecuteNonQuery();

				}
				else if ( dw_list.GetItemString(ll_fori, "row_status") == "U" )
				{
					is_sql = " update ";
					is_sql = is_sql + "\t\tsalaryclassTable" + FormZalveNixMain.is_postfix + " ";
					is_sql = is_sql + "\tset ";
					is_sql = is_sql + "\t\tsc_no = ?, ";
					is_sql = is_sql + "\t\tsc_value1 = ?, ";
					is_sql = is_sql + "\t\tsc_value2 = ?, ";
					is_sql = is_sql + "\t\tsc_value3 = ?, ";
					is_sql = is_sql + "\t\tsc_value4 = ?, ";
					is_sql = is_sql + "\t\tsc_value5 = ? ";
					is_sql = is_sql + "\twhere ";
					is_sql = is_sql + "\t\tsc_index = ? ";
					
					oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);

					oleDbCommand1.Parameters.Add("sc_no", dw_list.GetItemDouble(ll_fori, "sc_no"));
					oleDbCommand1.Parameters.Add("sc_value1", dw_list.GetItemDouble(ll_fori, "sc_value1"));
					oleDbCommand1.Parameters.Add("sc_value2", dw_list.GetItemDouble(ll_fori, "sc_value2"));
					oleDbCommand1.Parameters.Add("sc_value3", dw_list.GetItemDouble(ll_fori, "sc_value3"));
					oleDbCommand1.Parameters.Add("sc_value4", dw_list.GetItemDouble(ll_fori, "sc_value4"));
					oleDbCommand1.Parameters.Add("sc_value5", dw_list.GetItemDouble(ll_fori, "sc_value5"));
					// The row's "no" column holds the sc_index read by readDw and fills the last
					// marker, the one in the where clause.
					oleDbCommand1.Parameters.Add("sc_index", dw_list.GetItemDouble(ll_fori, "no"));

					oleDbCommand1.ExecuteNonQuery();

				}
			}
			oleDbConnection1.Close();	

			MessageBox.Show("저장하였습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			// Reloading clears every row's mark, so a second save does not insert the same rows
			// again, and it gives newly inserted rows their sc_index.
			readDw();
		}
		private void readDw()
		{
			string is_sql = "";

			int ll_fori = 0;

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			is_sql = " select ";
			is_sql = is_sql + "\t\tsc_index, sc_no, sc_value1, sc_value2, sc_value3, sc_value4, sc_value5 ";
			is_sql = is_sql + "\tfrom ";
			is_sql = is_sql + "\t\tsalaryclassTable" + FormZalveNixMain.is_postfix + " ";
			is_sql = is_sql + "\torder by sc_no asc ";

			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);

			OleDbDataReader objOleDbReader ;

			objOleDbReader = oleDbCommand1.ExecuteReader();
			ib_retrieve = true;

			// Reset empties the list; each row read is then appended by InsertRow(0), keeping the
			// ascending sc_no order of the query. Loaded rows get no row_status.
			dw_list.Reset();

			while (objOleDbReader.Read())
			{
				ll_fori = dw_list.InsertRow(0);

				// Columns are read by ordinal, matching the select list: 0 is sc_index, stored in
				// "no", followed by sc_no and the five values, each read as a 32-bit integer.
				dw_list.SetItemDouble(ll_fori, "no", objOleDbReader.GetInt32(0));
				dw_list.SetItemDouble(ll_fori, "sc_no", objOleDbReader.GetInt32(1));
				dw_list.SetItemDouble(ll_fori, "sc_value1", objOleDbReader.GetInt32(2));
				dw_list.SetItemDouble(ll_fori, "sc_value2", objOleDbReader.GetInt32(3));
				dw_list.SetItemDouble(ll_fori, "sc_value3", objOleDbReader.GetInt32(4));
				dw_list.SetItemDouble(ll_fori, "sc_value4", objOleDbReader.GetInt32(5));
				dw_list.SetItemDouble(ll_fori, "sc_value5", objOleDbReader.GetInt32(6));
	
			}
			ib_retrieve = false;

			objOleDbReader.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();	
		}
		private void FormSalaryClass_Load(object sender, System.EventArgs e)
		{
			// The list is first filled when the form loads.
			readDw();
		}
	}
}
