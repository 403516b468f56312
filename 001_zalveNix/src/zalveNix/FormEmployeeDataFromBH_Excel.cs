/*
 * Imports staff records from an .xls workbook into the program's employee table. People not yet on
 * file are inserted and those already there are updated. All the work happens in one button
 * handler. It opens the chosen workbook through the Jet OLE DB provider on one connection and the
 * program database, via the shared connection string on FormZalveNixMain, on a second, then reads
 * the first worksheet row by row. Each row is matched to an existing employee by name and resident
 * number, and to a class code by class name, before one insert or update runs. At the end the
 * owning FormEmployee form reloads and checkApplied reports true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace zalveNix {
	public class FormEmployeeDataFromBH_Excel : System.Windows.Forms.Form {
		
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonReadExcel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		/// <summary>
		/// Starts false and becomes true only after the import loop has finished and the owner has
		/// been reloaded; callers read it through checkApplied.
		/// </summary>
		private bool ib_check = false;
		
		private System.ComponentModel.Container components = null;
		
		public FormEmployeeDataFromBH_Excel()
		{
			InitializeComponent();

			string as_path = Application.StartupPath;

			// Only the database connection is set here; the workbook connection gets its string in
			// the click handler once a file is picked.
			this.oleDbConnection2.ConnectionString = FormZalveNixMain.is_cs;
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

		#region Windows Form Designer generated code
		private void InitializeComponent () {
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.buttonReadExcel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonReadExcel
			// 
			this.buttonReadExcel.Location = new System.Drawing.Point(162, 170);
			this.buttonReadExcel.Name = "buttonReadExcel";
			this.buttonReadExcel.Size = new System.Drawing.Size(274, 26);
			this.buttonReadExcel.TabIndex = 1;
			this.buttonReadExcel.Text = "엑셀 (97-2003 규격) 에서 불러와서 저장하기";
			this.buttonReadExcel.Click += new System.EventHandler(this.buttonReadExcel_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Location = new System.Drawing.Point(14, 14);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(422, 142);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "보육 통합 홈페이지에서 종사자 불러오기";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(18, 62);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(390, 32);
			this.label3.TabIndex = 3;
			this.label3.Text = "보육 통합 홈페이지에서 받은 종사자 엑셀 파일을 불러오시면 됩니다.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label4.Location = new System.Drawing.Point(8, 22);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(404, 112);
			this.label4.TabIndex = 4;
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "엑셀 파일|*.xls";
			// 
			// FormEmployeeDataFromBH_Excel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(452, 208);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonReadExcel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEmployeeDataFromBH_Excel";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "보육 통합 홈페이지의 엑셀에서 불러와서 종사자 자료 생성";
			this.Load += new System.EventHandler(this.FormEmployeeDataFromBH_Excel_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lets the opening form ask, after this dialog closes, whether an import ran to the end;
		/// any early return leaves it false.
		/// </summary>
		public bool checkApplied()
		{
			return this.ib_check;
		}

		/// <summary>
		/// Keeps two connections open together: the workbook reader stays open while the lookup,
		/// insert and update commands run one at a time on the database connection, each built
		/// fresh and disposed per use.
		/// </summary>
		private void buttonReadExcel_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.ShowDialog();

			string as_filename = openFileDialog1.FileName;

			string ls_sql = "";

			// An empty file name, as when nothing was picked, ends the handler before any
			// connection is opened.
			if( as_filename.Trim() == "" )
			{
				return;
			}

			// HDR=YES makes Jet treat the sheet's first row as column headers, so the reader
			// returns data rows only; the columns below are still read by position, not by header
			// name.
			this.oleDbConnection1.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + as_filename + ";Extended Properties=\"Excel 8.0;HDR=YES\"";
			try
			{
				this.oleDbConnection1.Open();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return ;
			}

			try
			{
			this.oleDbConnection2.Open();
			}
			catch (Exception ex)
			{
			MessageBox.Show(ex.Message);
			return ;
			}

			DataTable dtExcelSchema;

			// The schema query lists worksheets and named ranges as tables; only the first entry
			// listed is read.
			dtExcelSchema = this.oleDbConnection1.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
			string SheetName = dtExcelSchema.Rows[0]["Table_Name"].ToString();
			ls_sql = " select ";
			ls_sql = ls_sql + "		* ";
			ls_sql = ls_sql + " from [" + SheetName + "] ";

			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			OleDbDataReader od = this.oleDbCommand1.ExecuteReader();

			string ls_eno = "";
			string ls_birth = "";
			string ls_class = " ";
			string ls_gb = "";
			string ls_jumin = "";
			string ls_sql2 = "";
			string ls_indate;
			double ldb_zero;

			while (od.Read()) 
			{
				// The resident number comes from column index 2 with dashes removed and is cut to
				// 13 characters. Rows left with fewer than 6 characters are skipped, because the
				// birth date below takes the first six.
				ls_jumin = od[2].ToString().Trim().Replace("-", "");
				if (ls_jumin.Length > 13)
				{
					ls_jumin = ls_jumin.Substring(0, 13);
				}
				if (ls_jumin.Length < 6)
				{
					continue;
				}

				// 이름과 주민번호로 기존 종사자를 찾는다
				ls_sql2 = " select ";
				ls_sql2 = ls_sql2 + "\t\teNo ";
				ls_sql2 = ls_sql2 + " from ";
				ls_sql2 = ls_sql2 + "\t\temployTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql2 = ls_sql2 + " where ";
				ls_sql2 = ls_sql2 + "\t\teName = ? ";
				ls_sql2 = ls_sql2 + "\t\tand emjumin = ?";

				// Column index 3 is the name. ExecuteScalar returns null when no row matches, so
				// ToString throws and the catch leaves ls_eno empty, which sends the row to the
				// insert branch; with several matches the first eNo returned is used.
				this.oleDbCommand2 = new OleDbCommand(ls_sql2, this.oleDbConnection2);
				this.oleDbCommand2.Parameters.Add("eName", od[3].ToString());
				this.oleDbCommand2.Parameters.Add("emjumin", ls_jumin);

				ls_eno = "";
				try
				{
					ls_eno = this.oleDbCommand2.ExecuteScalar().ToString();
				}
				catch (Exception)
				{
					ls_eno = "";
				}
				this.oleDbCommand2.Dispose();

				// 반 이름으로 반 코드를 찾는다
				ls_class = " ";
				ls_sql = " select ";
				ls_sql = ls_sql + "\t\tclassCode ";
				ls_sql = ls_sql + "\tfrom ";
				ls_sql = ls_sql + "\t\tclassTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "\twhere ";
				ls_sql = ls_sql + "\t\tclassName like ? ";
				ls_sql = ls_sql + "\t\tand noteid = ?";

				this.oleDbCommand2 = new OleDbCommand(ls_sql, this.oleDbConnection2);
				// Column index 11 holds the class name, wrapped in % on both sides so a partial
				// name can match; only classes whose noteid equals FormZalveNixMain.is_password
				// count. No match leaves a single space as the class code.
				this.oleDbCommand2.Parameters.Add("className", "%" + od[11].ToString().Trim() + "%");
				this.oleDbCommand2.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try
				{
					ls_class = this.oleDbCommand2.ExecuteScalar().ToString().Trim();
				}
				catch (Exception)
				{
					ls_class = " ";
				}
				this.oleDbCommand2.Dispose();

				ls_indate = "";
				// Reset for every row, so in the update branch, which never raises ldb_zero to 1,
				// unparsable numbers fall back to 0.
				ldb_zero = 0;

				if (ls_eno == "")
				{
					// 신규 종사자 추가
					ls_sql2 = " insert ";
					ls_sql2 = ls_sql2 + "\tinto employTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql2 = ls_sql2 + "\t\t(emjumin, eName, emClass, embirth, embirgb, emgb, empos, emrate, ";
					ls_sql2 = ls_sql2 + "\t\temindate, emoutdate, emstatus, zipcode, ";
					ls_sql2 = ls_sql2 + "\t\temaddr, eclass, emtel, noteid, bankname, bankaccount, emeichk, emcichk, emlicense, retireBank, retireAccount, emfamily, emchild) ";
					ls_sql2 = ls_sql2 + "\tvalues ";
					ls_sql2 = ls_sql2 + "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ";
					ls_sql2 = ls_sql2 + "\t\t?, ?, ?, ?, ";
					ls_sql2 = ls_sql2 + "\t\t?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

					// OLE DB binds ? placeholders by position, not by name, so the order of the
					// Parameters.Add calls must follow the column list exactly: 25 columns, 25
					// values.
					this.oleDbCommand2 = new OleDbCommand(ls_sql2, this.oleDbConnection2);

					ldb_zero = 0;

					this.oleDbCommand2.Parameters.Add("emjumin", ls_jumin);
					this.oleDbCommand2.Parameters.Add("eName", od[3].ToString());
					this.oleDbCommand2.Parameters.Add("eClass", ls_class);

					// The century is always taken as 19: a resident number starting 850312 gives
					// 19850312. The flag stored beside it is always S.
					ls_birth = "19" + ls_jumin.Substring(0, 6);
					this.oleDbCommand2.Parameters.Add("embirth", ls_birth);
					this.oleDbCommand2.Parameters.Add("embirgb", "S");

					// Column index 5 is the position title, turned into a code by checkChCareGb;
					// the same code fills both emgb and empos.
					ls_gb = checkChCareGb(od[5].ToString().Trim());
					this.oleDbCommand2.Parameters.Add("emgb", ls_gb);
					ls_gb = checkChCareGb(od[5].ToString().Trim());
					this.oleDbCommand2.Parameters.Add("empos", ls_gb);

					try
					{
						// Because binding is positional, this third value, though named empos,
						// lands in emrate. Column index 9 must parse as an integer; anything else,
						// including a blank cell, stores 0.
						this.oleDbCommand2.Parameters.Add("empos", Convert.ToInt32(od[9].ToString().Trim()));
					}
					catch (Exception)
					{
						this.oleDbCommand2.Parameters.Add("empos", ldb_zero);
					}

					// The start date comes from column index 18 with dots, dashes, slashes and
					// spaces stripped, then cut to eight characters. So 2010.03.02 becomes
					// 20100302, and any time text after the date is dropped.
					ls_indate = od[18].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
					if (ls_indate.Length > 8)
					{
						ls_indate = ls_indate.Substring(0, 8);
					}
					this.oleDbCommand2.Parameters.Add("emindate", ls_indate);

					// A blank leaving date in column index 19 gives status 1 and a single-space
					// leaving date. Any other value gives status 2 and a date normalized like the
					// start date.
					if (od[19].ToString().Replace("-", "").Replace(".", "").Trim() == "")
					{
						this.oleDbCommand2.Parameters.Add("emoutdate", " ");
						this.oleDbCommand2.Parameters.Add("emstatus", "1");
					}
					else
					{
						string ls_outdate = od[19].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
						if (ls_outdate.Length > 8)
						{
							ls_outdate = ls_outdate.Substring(0, 8);
						}
						this.oleDbCommand2.Parameters.Add("emoutdate", ls_outdate);
						this.oleDbCommand2.Parameters.Add("emstatus", "2");
					}

					// Columns 30, 31, 29, 25 and 26 supply the zip code, address, phone, bank name
					// and account, each with its dashes removed.
					this.oleDbCommand2.Parameters.Add("zipcode", od[30].ToString().Replace("-", "").Trim());
					this.oleDbCommand2.Parameters.Add("emaddr", od[31].ToString().Replace("-", "").Trim());

					try
					{
						// Column index 10 feeds eclass and falls back to 0 when it is not an
						// integer.
						this.oleDbCommand2.Parameters.Add("eclass", Convert.ToInt32(od[10].ToString().Trim()));
					}
					catch (Exception)
					{
						this.oleDbCommand2.Parameters.Add("eclass", ldb_zero);
					}

					this.oleDbCommand2.Parameters.Add("emtel", od[29].ToString().Replace("-", "").Trim());
					this.oleDbCommand2.Parameters.Add("noteid", FormZalveNixMain.is_password);
					this.oleDbCommand2.Parameters.Add("bankname", od[25].ToString().Replace("-", "").Trim());
					this.oleDbCommand2.Parameters.Add("bankaccount", od[26].ToString().Replace("-", "").Trim());
					// Fields the sheet does not supply get fixed defaults, on insert only: N for
					// both flags, a single space for the licence and retirement fields, and 1 for
					// the family and child counts.
					this.oleDbCommand2.Parameters.Add("emeichk", "N");
					this.oleDbCommand2.Parameters.Add("emcichk", "N");
					this.oleDbCommand2.Parameters.Add("emlicense", " ");
					this.oleDbCommand2.Parameters.Add("retireBank", " ");
					this.oleDbCommand2.Parameters.Add("retireAccount", " ");

					ldb_zero = 1;
					this.oleDbCommand2.Parameters.Add("emfamily", ldb_zero);
					this.oleDbCommand2.Parameters.Add("emchild", ldb_zero);

					try
					{
						// A failed insert shows its message and the loop goes on, so one bad row
						// does not stop the rest; updates behave the same way.
						this.oleDbCommand2.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					this.oleDbCommand2.Dispose();
				}
				else
				{
					// 기존 종사자 수정
					ls_sql2 = " update ";
					ls_sql2 = ls_sql2 + "\temployTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql2 = ls_sql2 + " set ";
					ls_sql2 = ls_sql2 + "\t\temjumin = ?, ";
					ls_sql2 = ls_sql2 + "\t\teName = ?, ";
					ls_sql2 = ls_sql2 + "\t\temClass = ?, ";
					ls_sql2 = ls_sql2 + "\t\tembirth = ?, ";
					ls_sql2 = ls_sql2 + "\t\tembirgb = ?, ";
					ls_sql2 = ls_sql2 + "\t\temgb = ?, ";
					ls_sql2 = ls_sql2 + "\t\tempos = ?, ";
					ls_sql2 = ls_sql2 + "\t\temrate = ?, ";
					ls_sql2 = ls_sql2 + "\t\temindate = ?, ";
					ls_sql2 = ls_sql2 + "\t\temoutdate = ?, ";
					ls_sql2 = ls_sql2 + "\t\temstatus = ?, ";
					ls_sql2 = ls_sql2 + "\t\tzipcode = ?, ";
					ls_sql2 = ls_sql2 + "\t\temaddr = ?, ";
					ls_sql2 = ls_sql2 + "\t\teclass = ?, ";
					ls_sql2 = ls_sql2 + "\t\temtel = ?, ";
					ls_sql2 = ls_sql2 + "\t\tnoteid = ?, ";
					ls_sql2 = ls_sql2 + "\t\tbankname = ?, ";
					ls_sql2 = ls_sql2 + "\t\tbankaccount = ? ";
					ls_sql2 = ls_sql2 + " where ";
					ls_sql2 = ls_sql2 + "\teNo = ? ";

					// The update rewrites the same 18 fields as the insert except the fixed
					// defaults, so values already stored for those, such as the family counts, are
					// kept. The eNo from the lookup is bound last to match the final placeholder.
					this.oleDbCommand2 = new OleDbCommand(ls_sql2, this.oleDbConnection2);

					this.oleDbCommand2.Parameters.Add("emjumin", ls_jumin);
					this.oleDbCommand2.Parameters.Add("eName", od[3].ToString());
					this.oleDbCommand2.Parameters.Add("eClass", ls_class);

					ls_birth = "19" + ls_jumin.Substring(0, 6);
					this.oleDbCommand2.Parameters.Add("embirth", ls_birth);
					this.oleDbCommand2.Parameters.Add("embirgb", "S");

					ls_gb = checkChCareGb(od[5].ToString().Trim());
					this.oleDbCommand2.Parameters.Add("emgb", ls_gb);
					ls_gb = checkChCareGb(od[5].ToString().Trim());
					this.oleDbCommand2.Parameters.Add("empos", ls_gb);

					try
					{
						this.oleDbCommand2.Parameters.Add("empos", Convert.ToInt32(od[9].ToString().Trim()));
					}
					catch (Exception)
					{
						this.oleDbCommand2.Parameters.Add("empos", ldb_zero);
					}

					ls_indate = od[18].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
					if (ls_indate.Length > 8)
					{
						ls_indate = ls_indate.Substring(0, 8);
					}
					this.oleDbCommand2.Parameters.Add("emindate", ls_indate);

					if (od[19].ToString().Replace("-", "").Replace(".", "").Trim() == "")
					{
						this.oleDbCommand2.Parameters.Add("emoutdate", " ");
						this.oleDbCommand2.Parameters.Add("emstatus", "1");
					}
					else
					{
						string ls_outdate = od[19].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
						if (ls_outdate.Length > 8)
						{
							ls_outdate = ls_outdate.Substring(0, 8);
						}
						this.oleDbCommand2.Parameters.Add("emoutdate", ls_outdate);
						this.oleDbCommand2.Parameters.Add("emstatus", "2");
					}

					this.oleDbCommand2.Parameters.Add("zipcode", od[30].ToString().Replace("-", "").Trim());
					this.oleDbCommand2.Parameters.Add("emaddr", od[31].ToString().Replace("-", "").Trim());

					try
					{
						this.oleDbCommand2.Parameters.Add("eclass", Convert.ToInt32(od[10].ToString().Trim()));
					}
					catch (Exception)
					{
						this.oleDbCommand2.Parameters.Add("eclass", ldb_zero);
					}

					this.oleDbCommand2.Parameters.Add("emtel", od[29].ToString().Replace("-", "").Trim());
					this.oleDbCommand2.Parameters.Add("noteid", FormZalveNixMain.is_password);
					this.oleDbCommand2.Parameters.Add("bankname", od[25].ToString().Replace("-", "").Trim());
					this.oleDbCommand2.Parameters.Add("bankaccount", od[26].ToString().Replace("-", "").Trim());
					this.oleDbCommand2.Parameters.Add("eNo", ls_eno);

					try
					{
						this.oleDbCommand2.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					this.oleDbCommand2.Dispose();
				}
			}

			this.oleDbConnection1.Close();
			this.oleDbConnection2.Close();

			// The cast needs this form to have been shown with a FormEmployee as its Owner;
			// otherwise it throws before the success message.
			ib_check = true;
			((FormEmployee)(this.Owner)).reload();
			MessageBox.Show("종사자 정보가 생성되었습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			
			this.Close();
		}


		/// <summary>
		/// Maps the three position titles it knows to their codes. Any other text, including an
		/// empty cell, gets 0201, the same code as the second title.
		/// </summary>
		private String checkChCareGb(string as_data)
		{
	
			if (as_data == "시설장") {
				return "0101";
			}
			else if (as_data == "보육교사")
			{
				return "0201";
			}
			else if (as_data == "시간연장 보육교사")
			{
				return "0205";
			}
			return "0201";
		}
		
		private void button1_Click(object sender, System.EventArgs e)
		{
	
			MessageBox.Show("아래 코드표로 저장된 경우 보육료 기준으로 들어갑니다.\r\n코드표가 정확하지 않을경우 일반아동(0101) 로 저장됩니다.\r\n\r\n[코드표]\r\n\r\n0101 : 일반 아동\r\n0201 또는 201 : 영유아 100%(법정)\r\n0202 또는 202 : 영유아 100%\r\n0203 또는 203 : 영유아 60%\r\n0204 또는 204 : 영유아 30%\r\n0301 또는 301 : 두자녀 60%\r\n0302 또는 302 : 두자녀 30%\r\n0303 또는 303 : 두자녀 직장보육수당\r\n0401 또는 401 : 영유아 (만5세아 법정)\r\n0402 또는 402 : 영유아 (신 만5세아)\r\n0403 또는 403 : 영유아 (방과후법정)\r\n0404 또는 404 : 영유아 (방과후)\r\n0501 또는 501 : 장애아동"
				, FormZalveNixMain.is_ezTitle);
		}

		private void FormEmployeeDataFromBH_Excel_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
