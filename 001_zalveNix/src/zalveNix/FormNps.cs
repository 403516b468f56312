using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// FormNps에 대한 요약 설명입니다.
	/// </summary>
	public class FormNps : System.Windows.Forms.Form
	{
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonSave;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private bool ib_retrieve = false;
		///// <summary>
		///// 필수 디자이너 변수입니다.
		///// </summary>
		private System.ComponentModel.Container components = null;

		public FormNps()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string ls_path = Application.StartupPath;
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			this.dw_list.LibraryList = ls_path + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_nps";
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(288, 382);
			this.dw_list.TabIndex = 6;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(8, 8);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(96, 23);
			this.buttonAdd.TabIndex = 7;
			this.buttonAdd.Text = "새 등급 추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(200, 8);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.TabIndex = 8;
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// FormNps
			// 
			this.ClientSize = new System.Drawing.Size(288, 430);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.dw_list);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormNps";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "국민연금";
			this.Load += new System.EventHandler(this.FormNps_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if(this.ib_retrieve) return;
			
			if(this.dw_list.GetItemString(this.dw_list.CurrentRow,"row_status") != "I"){
				this.dw_list.SetItemString(this.dw_list.CurrentRow,"row_status","U");
			}
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			int nRow = this.dw_list.RowCount + 1;
			int newRow = this.dw_list.InsertRow(0);
			this.dw_list.SetItemString(newRow, "row_status", "I");
			this.dw_list.SetItemDouble(newRow, "nps_no", nRow);
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			this.dw_list.AcceptText();
            
			string	ls_sql = "";
            
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed){
				this.oleDbConnection1.Open();
			}
            
			for(int i = 1; i < this.dw_list.RowCount + 1; i++){
				if(this.dw_list.GetItemString(i,"row_status") == "I"){
					ls_sql = " insert ";
					ls_sql += " into npsTable ";
					ls_sql += "		(nps_no, nps_standard, nps_insuremoney) ";
					ls_sql += "	values ";
					ls_sql += "		(?, ?, ?) ";
					this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("nps_no", this.dw_list.GetItemDouble(i,"nps_no"));
					this.oleDbCommand1.Parameters.Add("nps_standard", this.dw_list.GetItemDouble(i,"nps_standard"));
					this.oleDbCommand1.Parameters.Add("nps_insuremoney", this.dw_list.GetItemDouble(i,"nps_insuremoney"));
					this.oleDbCommand1.ExecuteNonQuery();
				}
				else if(this.dw_list.GetItemString(i,"row_status") == "U"){
					ls_sql = " update ";
					ls_sql += "		npsTable ";
					ls_sql += "	set ";
					ls_sql += "		nps_no = ?, ";
					ls_sql += "		nps_standard = ?, ";
					ls_sql += "		nps_insuremoney = ? ";
					ls_sql += "	where ";
					ls_sql += "		nps_index = ? ";
					this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.Add("nps_no", this.dw_list.GetItemDouble(i,"nps_no"));
					this.oleDbCommand1.Parameters.Add("nps_standard", this.dw_list.GetItemDouble(i,"nps_standard"));
					this.oleDbCommand1.Parameters.Add("nps_insuremoney", this.dw_list.GetItemDouble(i,"nps_insuremoney"));
					this.oleDbCommand1.Parameters.Add("nps_index", this.dw_list.GetItemDouble(i,"nps_index"));
					this.oleDbCommand1.ExecuteNonQuery();
				}
			}
#if (USE_STATICCONNECTION == false)
			this.oleDbConnection1.Close();
#endif

			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			this.readDw();
		}

		private void FormNps_Load(object sender, System.EventArgs e)
		{
			this.readDw();
		}

		private void readDw()
		{
			string	ls_sql = "";
			int		row = 0;
            
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed){
				this.oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "		nps_index, nps_no, nps_standard, nps_insuremoney ";
			ls_sql += "	from ";
			ls_sql += "		npsTable ";
			ls_sql += "	order by nps_no asc ";

			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			OleDbDataReader oleDbDataReader1 = this.oleDbCommand1.ExecuteReader();

			ib_retrieve = true;

			this.dw_list.Reset();
			while(oleDbDataReader1.Read()){
				row = this.dw_list.InsertRow(0);
				this.dw_list.SetItemDouble(row,"nps_index",oleDbDataReader1.GetInt32(0));
				this.dw_list.SetItemDouble(row,"nps_no",oleDbDataReader1.GetInt32(1));
				this.dw_list.SetItemDouble(row,"nps_standard",oleDbDataReader1.GetInt32(2));
				this.dw_list.SetItemDouble(row,"nps_insuremoney",oleDbDataReader1.GetInt32(3));
			}
			ib_retrieve = false;
			
			oleDbDataReader1.Close();
			this.oleDbCommand1.Dispose();

#if (USE_STATICCONNECTION == false)
			this.oleDbConnection1.Close();
#endif
		}
	}
}
