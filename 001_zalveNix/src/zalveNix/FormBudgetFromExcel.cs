/*
 * Lets the user choose an .xls workbook, assign its columns to account, budget and memo roles, and
 * check every data row before marking the import as accepted. buttonReadExcel_Click reads the
 * first row of the first sheet as plain data and fills all three combo boxes with its first 30
 * cells, after a "[자료없음]" placeholder at index 0, so a column's combo index is its zero-based
 * sheet column plus one. buttonExcel_Click reopens the file with a header row, loads the allowed
 * account names from the application database and checks each row's account and budget cells. Only
 * a full pass sets ib_check and closes the form, and the public getters expose the chosen file,
 * column indexes and unit.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace zalveNix
{
	/// <summary>
	/// FormBudgetFromExcel에 대한 요약 설명입니다.
	/// </summary>
	public class FormBudgetFromExcel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonExcel;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonReadExcel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label label8;
        private System.Data.OleDb.OleDbConnection oleDbConnection2;
        private System.Data.OleDb.OleDbCommand oleDbCommand2;
		/// <summary>
		/// Stays false until buttonExcel_Click has accepted every row, so checkApplied reports
		/// false whenever the form is closed any other way.
		/// </summary>
		private bool ib_check=false;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox comboBoxMemo;
		private string is_codeType="1";
		private System.Windows.Forms.ComboBox comboBoxBudget;
		private System.Windows.Forms.ComboBox comboBoxCode;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButton1Won;
		private System.Windows.Forms.RadioButton radioButton1000Won;
		private System.Windows.Forms.Button buttonViewExcelSample;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// as_codeType is bound as the type filter in the account-name query, and the database
        /// connection string is copied from the shared static on FormZalveNixMain.
        /// </summary>
        public FormBudgetFromExcel(string as_codeType )
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

            string ls_appPath = System.Windows.Forms.Application.StartupPath;

            this.oleDbConnection2.ConnectionString = zalveNix.FormZalveNixMain.is_cs;
            this.is_codeType = as_codeType;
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
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonExcel = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.buttonReadExcel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton1000Won = new System.Windows.Forms.RadioButton();
			this.radioButton1Won = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.comboBoxMemo = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.comboBoxBudget = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.comboBoxCode = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.buttonViewExcelSample = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonExcel
			// 
			this.buttonExcel.Location = new System.Drawing.Point(132, 227);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(108, 26);
			this.buttonExcel.TabIndex = 0;
			this.buttonExcel.Text = "예산서로 적용";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonReadExcel
			// 
			this.buttonReadExcel.Location = new System.Drawing.Point(6, 227);
			this.buttonReadExcel.Name = "buttonReadExcel";
			this.buttonReadExcel.Size = new System.Drawing.Size(120, 26);
			this.buttonReadExcel.TabIndex = 1;
			this.buttonReadExcel.Text = "엑셀 파일 불러오기";
			this.buttonReadExcel.Click += new System.EventHandler(this.buttonReadExcel_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButton1000Won);
			this.groupBox1.Controls.Add(this.radioButton1Won);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.comboBoxMemo);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.comboBoxBudget);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.comboBoxCode);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.buttonViewExcelSample);
			this.groupBox1.Location = new System.Drawing.Point(6, 14);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(234, 203);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " 엑셀 파일 설정";
			// 
			// radioButton1000Won
			// 
			this.radioButton1000Won.BackColor = System.Drawing.Color.Transparent;
			this.radioButton1000Won.Cursor = System.Windows.Forms.Cursors.Hand;
			this.radioButton1000Won.Location = new System.Drawing.Point(128, 103);
			this.radioButton1000Won.Name = "radioButton1000Won";
			this.radioButton1000Won.Size = new System.Drawing.Size(90, 24);
			this.radioButton1000Won.TabIndex = 24;
			this.radioButton1000Won.Text = "1,000 원";
			// 
			// radioButton1Won
			// 
			this.radioButton1Won.BackColor = System.Drawing.Color.Transparent;
			this.radioButton1Won.Checked = true;
			this.radioButton1Won.Cursor = System.Windows.Forms.Cursors.Hand;
			this.radioButton1Won.Location = new System.Drawing.Point(75, 103);
			this.radioButton1Won.Name = "radioButton1Won";
			this.radioButton1Won.Size = new System.Drawing.Size(47, 24);
			this.radioButton1Won.TabIndex = 23;
			this.radioButton1Won.TabStop = true;
			this.radioButton1Won.Text = "1 원";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 103);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 18);
			this.label1.TabIndex = 22;
			this.label1.Text = "엑셀단위";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(12, 141);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(220, 28);
			this.label10.TabIndex = 21;
			this.label10.Text = "엑셀 파일은 1 번줄은 제목, 2 번줄부터 자료로만 구성이 되어 있어야 합니다.";
			// 
			// comboBoxMemo
			// 
			this.comboBoxMemo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMemo.Location = new System.Drawing.Point(74, 78);
			this.comboBoxMemo.Name = "comboBoxMemo";
			this.comboBoxMemo.Size = new System.Drawing.Size(150, 20);
			this.comboBoxMemo.TabIndex = 19;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(12, 82);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(58, 18);
			this.label8.TabIndex = 10;
			this.label8.Text = "산출기초";
			// 
			// comboBoxBudget
			// 
			this.comboBoxBudget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBudget.Location = new System.Drawing.Point(74, 53);
			this.comboBoxBudget.Name = "comboBoxBudget";
			this.comboBoxBudget.Size = new System.Drawing.Size(150, 20);
			this.comboBoxBudget.TabIndex = 8;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(12, 55);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 18);
			this.label6.TabIndex = 7;
			this.label6.Text = "예      산";
			// 
			// comboBoxCode
			// 
			this.comboBoxCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCode.Location = new System.Drawing.Point(74, 28);
			this.comboBoxCode.Name = "comboBoxCode";
			this.comboBoxCode.Size = new System.Drawing.Size(150, 20);
			this.comboBoxCode.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(12, 30);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 18);
			this.label5.TabIndex = 5;
			this.label5.Text = "계      정";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "엑셀 파일|*.xls";
			// 
			// buttonViewExcelSample
			// 
			this.buttonViewExcelSample.Location = new System.Drawing.Point(12, 175);
			this.buttonViewExcelSample.Name = "buttonViewExcelSample";
			this.buttonViewExcelSample.Size = new System.Drawing.Size(215, 22);
			this.buttonViewExcelSample.TabIndex = 5;
			this.buttonViewExcelSample.Text = "엑셀 샘플 파일 열기";
			this.buttonViewExcelSample.Visible = false;
			this.buttonViewExcelSample.Click += new System.EventHandler(this.buttonViewExcelSample_Click);
			// 
			// FormBudgetFromExcel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(253, 262);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonReadExcel);
			this.Controls.Add(this.buttonExcel);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(269, 300);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(269, 300);
			this.Name = "FormBudgetFromExcel";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "엑셀에서 불러와서 예산 등록";
			this.Load += new System.EventHandler(this.FormBudgetFromExcel_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public bool checkApplied()
		{
			return ib_check;
		}

		/// <summary>
		/// Subtracting 1 drops the placeholder: the third entry (index 3) maps to sheet column 2,
		/// and the placeholder itself gives -1.
		/// </summary>
		public int getCodeIndex()
		{
			return this.comboBoxCode.SelectedIndex - 1;
		}
		public int getBudgetIndex()
		{
			return this.comboBoxBudget.SelectedIndex - 1;
		}
		public int getMemoIndex()
		{
			return this.comboBoxMemo.SelectedIndex - 1;
		}

		public string getExcelFIleName()
		{
			return this.openFileDialog1.FileName;
		}

		/// <summary>
		/// Reports the amount unit chosen by the radio buttons: 1 while "1 원" is checked, which is
		/// the default, otherwise 1000.
		/// </summary>
		public int getBudgetBase()
		{
			if(this.radioButton1Won.Checked)
				return 1;

			return 1000;
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			int li_code=this.comboBoxCode.SelectedIndex - 1;
			int li_production=this.comboBoxBudget.SelectedIndex - 1;
			int li_machinery=this.comboBoxMemo.SelectedIndex;
			
			// A negative index means the placeholder is still selected, so no column was assigned
			// to that role.
			if(li_code<0)
			{
                MessageBox.Show("계정 컬럼은 반드시 설정되어 있어야합니다.", zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(li_production < 0)
			{
                MessageBox.Show("예산 컬럼은 반드시 설정되어 있어야합니다.", zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			string ls_memo="",ls_budget="", ls_sql="";
            ArrayList ali_codeItems = new System.Collections.ArrayList();

			int li_year=DateTime.Now.Year;

			// The file name stays empty until a file has been picked through
			// buttonReadExcel_Click, and in that case the method returns without a message.
			string ls_fileName = this.openFileDialog1.FileName;
			if(ls_fileName.Trim()=="")
				return;
            oleDbConnection1.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ls_fileName +
				";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";

			try
			{
				this.oleDbConnection1.Open();
			}
			catch(Exception e1)
			{
                MessageBox.Show(e1.Message);
				return;
			}

            this.oleDbConnection2.Open();

            ls_sql = " select ";
            ls_sql += "\t\tSCodeText ";
            ls_sql += " from ";
            ls_sql += "\t\tcodeTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            ls_sql += "\twhere ";
            ls_sql += "\t\tnoteid = ? and ";
            // The current year picks c_year: before 2010 it is '2009', 2010–2011 gives '2010', and
            // 2012 onward gives '2012'; for example 2011 selects '2010'.
            if (li_year < 2010)
                ls_sql += "\t\tc_year = '2009' and ";
            else if (li_year < 2012)
                ls_sql += "\t\tc_year = '2010' and ";
            else
                ls_sql += "\t\tc_year = '2012' and ";
            ls_sql += "\t\ttype = ? ";
            ls_sql += "\t\tand sCode <> '999' ";

            // OleDb binds ? placeholders by position, so the parameters must be added in query
            // order: noteid first, then type.
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection2);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            this.oleDbCommand1.Parameters.AddWithValue("@type", is_codeType ?? "");

            System.Data.OleDb.OleDbDataReader wdr = oleDbCommand1.ExecuteReader();

            while (wdr.Read())
            {
                // Spaces are removed here and from each cell at the comparison below, so "A B" in
                // the database matches "AB" in the sheet.
                ali_codeItems.Add(wdr.GetString(0).Replace(" ", ""));
            }

            wdr.Close();
            this.oleDbCommand1.Dispose();

            oleDbConnection2.Close();

			// excel DB에서 sheet 이름 가져오기
			System.Data.DataTable dt = null;
			string ls_tableName="";
			// Only TABLE entries are requested, and the first one returned is the sheet that gets
			// read.
			dt = oleDbConnection1.GetOleDbSchemaTable(
				System.Data.OleDb.OleDbSchemaGuid.Tables, new object[]{null, null, null, "TABLE"}
				);
			ls_tableName = dt.Rows[0]["Table_Name"].ToString();


            ls_sql = " select * from [" + ls_tableName + "] ";


            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);

            System.Data.DataSet ds = new System.Data.DataSet();
			using(System.Data.OleDb.OleDbDataAdapter ada=new System.Data.OleDb.OleDbDataAdapter(ls_sql, oleDbConnection1))
			{
				try
				{
					ada.Fill(ds); // 데이터를 가져옴
				}
				catch(Exception e1)
				{
	                MessageBox.Show(e1.Message);
				}
			}

			System.Data.DataTable wTable=ds.Tables[0];
			int li_row=1;
			foreach(System.Data.DataRow dr in wTable.Rows)
			{
				li_row++;

				// ArrayList.IndexOf uses an exact, case-sensitive string match; the first
				// unmatched account closes the workbook and aborts the whole import.
				if( ali_codeItems.IndexOf( dr[li_code].ToString().Replace(" ","")) < 0)
				{
                    MessageBox.Show("엑셀 파일의 " + li_row.ToString() + " 번줄에 있는 자료가 계정명이 일치하지 않습니다." +
						"\r\n\r\n엑셀 파일에서 계정명을 확인 후 다시 엑셀 파일을 불러오기를 해주십시오." , zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					oleDbConnection1.Close();
					return;
				}

				// Strips commas, spaces, backslashes and "원", so a cell such as "1,234,000 원"
				// becomes "1234000".
				ls_budget = dr[li_production].ToString().
					Replace(",","").Replace(" ","").Replace("\\","").Replace("원","");

				// An empty budget cell counts as zero instead of failing the number check.
				if(ls_budget=="")
					ls_budget="0";

				try
				{
					// The value is parsed only to validate it; anything outside the Int32 range,
					// such as 3,000,000,000, or any non-numeric text, gets the error below.
					int i=Convert.ToInt32(ls_budget);
				}
				catch(Exception e1)
				{
                    MessageBox.Show("엑셀 파일의 " + li_row.ToString() + "  번줄에 있는 자료가 예산 금액이 숫자로 되어 있지 않습니다." +
						"\r\n\r\n엑셀 파일에서 예산 금액을 확인 후 다시 엑셀 파일을 불러오기를 해주십시오." ,zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					oleDbConnection1.Close();
					return;
				}
			}

			oleDbConnection1.Close();

			// Reached only after every row has passed both checks, and this is what checkApplied
			// returns to the caller.
			this.ib_check=true;
			this.Close();
		}

		private void buttonReadExcel_Click(object sender, System.EventArgs e)
		{
			this.openFileDialog1.ShowDialog();

			string ls_fileName = this.openFileDialog1.FileName;
			string ls_sql="";
			if(ls_fileName.Trim()=="")
				return;


            // HDR=NO makes the header row come back as ordinary data, so its captions become the
            // combo entries.
            oleDbConnection1.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ls_fileName +
				";Extended Properties=\"Excel 8.0;HDR=NO;IMEX=1\"";

			try
			{
				this.oleDbConnection1.Open();
			}
			catch(Exception e1)
			{
                MessageBox.Show(e1.Message);
				return;
			}

			// excel DB에서 sheet 이름 가져오기
			System.Data.DataTable dt = null;
			string ls_tableName="";
			dt = oleDbConnection1.GetOleDbSchemaTable(
				System.Data.OleDb.OleDbSchemaGuid.Tables, new object[]{null, null, null, "TABLE"}
				);
			ls_tableName = dt.Rows[0]["Table_Name"].ToString();

			ls_sql =  " select ";
			ls_sql += "\t\t* ";
            ls_sql += " from [" + ls_tableName + "] ";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);

			System.Data.OleDb.OleDbDataReader reader = oleDbCommand1.ExecuteReader();
			try
			{
				this.comboBoxCode.Items.Clear();
				this.comboBoxBudget.Items.Clear();
				this.comboBoxMemo.Items.Clear();

				this.comboBoxCode.Items.Add("[자료없음]");
				this.comboBoxBudget.Items.Add("[자료없음]");
				this.comboBoxMemo.Items.Add("[자료없음]");

                MessageBox.Show("엑셀파일을 불러옵니다", zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				// Only the first row is read, and the loop breaks after it; if the sheet has fewer
				// than 30 columns, reader[i] throws and the catch keeps the entries added so far.
				while(reader.Read())
				{
					for(int i=0;i<30;i++)
					{
						this.comboBoxCode.Items.Add(reader[i].ToString());
						this.comboBoxBudget.Items.Add(reader[i].ToString());
						this.comboBoxMemo.Items.Add(reader[i].ToString());

					}
					break;
				}
			}
			catch(Exception e1)
			{
                string ls_msg = e1.Message;
			}

			reader.Close();
			this.oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			// Selecting the placeholder leaves each role unassigned until the user picks a column.
			this.comboBoxCode.SelectedIndex=0;
			this.comboBoxBudget.SelectedIndex=0;
			this.comboBoxMemo.SelectedIndex=0;

            // Puts the connection back in header mode, the same setting buttonExcel_Click uses
            // when it reads the rows.
            oleDbConnection1.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ls_fileName +
				";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";
		}

		private void FormBudgetFromExcel_Load(object sender, System.EventArgs e)
		{
			
		}

		private void buttonViewExcelSample_Click(object sender, System.EventArgs e)
		{
			// The sample workbook is looked up in the executable's folder; the button that calls
			// this is hidden in the designer.
			string ls_path  = System.Windows.Forms.Application.StartupPath + "\\";
            System.Diagnostics.Process.Start(ls_path + "budgetExcelSample.xls");
		
		}
	}
}
