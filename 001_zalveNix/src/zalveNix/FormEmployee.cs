namespace zalveNix
{
	using System;
	using System.Windows.Forms;
	using System.Data.OleDb;

	/// <summary>
	/// 종사자 관리: employTable 의 종사자 목록입니다. 보육 통합 홈페이지 엑셀에서 불러오기
	/// (FormEmployeeDataFromBH_Excel)를 이 화면을 Owner 로 열고, 불러오기가 끝나면 reload() 가 불립니다.
	/// </summary>
	public class FormEmployee : System.Windows.Forms.Form
	{
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Windows.Forms.Button buttonExcel;

		public FormEmployee()
		{
			InitializeComponent();

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = Application.StartupPath + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_employee";
		}

		private void InitializeComponent()
		{
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.Location = new System.Drawing.Point(0, 40);
			this.dw_list.Name = "dw_list";
			this.dw_list.Size = new System.Drawing.Size(760, 480);
			this.dw_list.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			// 
			// buttonExcel
			// 
			this.buttonExcel.Location = new System.Drawing.Point(8, 8);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(240, 24);
			this.buttonExcel.Text = "보육 통합 홈페이지 엑셀에서 불러오기";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// FormEmployee
			// 
			this.ClientSize = new System.Drawing.Size(760, 520);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.buttonExcel);
			this.Name = "FormEmployee";
			this.Text = "종사자 관리";
			this.Load += new System.EventHandler(this.FormEmployee_Load);
			this.ResumeLayout(false);
		}

		private void FormEmployee_Load(object sender, System.EventArgs e)
		{
			reload();
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			FormEmployeeDataFromBH_Excel formExcel = new FormEmployeeDataFromBH_Excel();
			formExcel.Owner = this;
			formExcel.ShowDialog();
		}

		/// <summary>
		/// 종사자 목록을 다시 읽습니다.
		/// </summary>
		public void reload()
		{
			string ls_sql;
			int ll_row;

			ls_sql = " select ";
			ls_sql = ls_sql + "\t\teNo, eName, emjumin, emindate, emoutdate, emstatus, bankname, bankaccount ";
			ls_sql = ls_sql + "\tfrom ";
			ls_sql = ls_sql + "\t\temployTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "\twhere noteid = ? ";
			ls_sql = ls_sql + "\torder by eNo asc ";

			oleDbConnection1.Open();
			OleDbCommand oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			OleDbDataReader objOleDbReader = oleDbCommand1.ExecuteReader();

			dw_list.Reset();
			while (objOleDbReader.Read())
			{
				ll_row = dw_list.InsertRow(0);
				dw_list.SetItemDouble(ll_row, "eNo", objOleDbReader.GetInt32(0));
				dw_list.SetItemString(ll_row, "eName", objOleDbReader.GetString(1));
				dw_list.SetItemString(ll_row, "emjumin", objOleDbReader.GetString(2));
				dw_list.SetItemString(ll_row, "emindate", objOleDbReader.GetString(3));
				dw_list.SetItemString(ll_row, "emoutdate", objOleDbReader.GetString(4));
				dw_list.SetItemString(ll_row, "emstatus", objOleDbReader.GetString(5));
				dw_list.SetItemString(ll_row, "bankname", objOleDbReader.GetString(6));
				dw_list.SetItemString(ll_row, "bankaccount", objOleDbReader.GetString(7));
			}

			objOleDbReader.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}
	}
}
