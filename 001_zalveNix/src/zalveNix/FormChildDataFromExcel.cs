/*
 * Imports rows from the first sheet of an .xls workbook into the application's child table,
 * letting the user choose which spreadsheet column feeds each child field. buttonReadExcel_Click
 * opens the workbook through oleDbConnection1. It then fills every mapping combo box with a
 * "[자료없음]" entry followed by the values of the first data row, one item per column. saveChild
 * reopens that same connection, validates every row, and only when all pass inserts or updates one
 * child record per row through oleDbConnection2. The read has to come before the save, because
 * only the read sets the Excel connection string and the combo items. checkChCareGb and
 * button1_Click share one fee-category code table.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Management;

namespace zalveNix
{
	/// <summary>
	/// Dialog form; after a save it casts its Owner to FormChild and calls readDwList, so it must
	/// be shown with a FormChild as owner.
	/// </summary>
	public class FormChildDataFromExcel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonExcel;
		/// <summary>
		/// Connection to the workbook; buttonReadExcel_Click sets its connection string and
		/// saveChild reuses it unchanged.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Reassigned for each Excel query and also for the class lookups that saveChild runs
		/// against oleDbConnection2.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonReadExcel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxTotalCount;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBoxChName;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox comboBoxChJumin;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ComboBox comboBoxChpJumin;
		private System.Windows.Forms.ComboBox comboBoxChpJob;
		private System.Windows.Forms.ComboBox comboBoxChpTel;
		private System.Windows.Forms.ComboBox comboBoxChpMail;
		private System.Windows.Forms.ComboBox comboBoxChpName;
		private System.Windows.Forms.ComboBox comboBoxChIndate;
		private System.Windows.Forms.ComboBox comboBoxChAddr;
		private System.Windows.Forms.ComboBox comboBoxChZip;
		/// <summary>
		/// Connection to the application database; saveChild gives it FormZalveNixMain.is_cs just
		/// before opening it.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.ComboBox comboBoxClass;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.ComboBox comboBoxBase;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Returned by checkApplied; starts false.
		/// </summary>
		private bool ib_check = false;
		private System.ComponentModel.Container components = null;
		public FormChildDataFromExcel()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Standard designer disposal: the component container is released only on an explicit
		/// dispose, then the base form cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the controls. Each mapping combo box is a DropDownList, so the user can only pick
		/// among the items the read step adds. Each combo's meaning comes from the label beside it:
		/// comboBoxChZip sits beside the discharge-date label and comboBoxChpJumin beside the
		/// home-phone label, which matches the fields saveChild writes from them.
		/// </summary>
		private void InitializeComponent() {
			this.buttonExcel = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.buttonReadExcel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBoxClass = new System.Windows.Forms.ComboBox();
			this.label16 = new System.Windows.Forms.Label();
			this.comboBoxChpJumin = new System.Windows.Forms.ComboBox();
			this.comboBoxChpJob = new System.Windows.Forms.ComboBox();
			this.comboBoxChpTel = new System.Windows.Forms.ComboBox();
			this.comboBoxChpMail = new System.Windows.Forms.ComboBox();
			this.comboBoxChpName = new System.Windows.Forms.ComboBox();
			this.comboBoxChZip = new System.Windows.Forms.ComboBox();
			this.comboBoxChIndate = new System.Windows.Forms.ComboBox();
			this.comboBoxChAddr = new System.Windows.Forms.ComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBoxChJumin = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.comboBoxChName = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxTotalCount = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.label17 = new System.Windows.Forms.Label();
			this.comboBoxBase = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// buttonExcel
			this.buttonExcel.Location = new System.Drawing.Point(322, 344);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(112, 26);
			this.buttonExcel.TabIndex = 0;
			this.buttonExcel.Text = "아동 정보로 저장";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// buttonReadExcel
			this.buttonReadExcel.Location = new System.Drawing.Point(198, 344);
			this.buttonReadExcel.Name = "buttonReadExcel";
			this.buttonReadExcel.Size = new System.Drawing.Size(118, 26);
			this.buttonReadExcel.TabIndex = 1;
			this.buttonReadExcel.Text = "엑셀에서 불러오기";
			this.buttonReadExcel.Click += new System.EventHandler(this.buttonReadExcel_Click);
			// label1
			this.label1.Location = new System.Drawing.Point(14, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(408, 32);
			this.label1.TabIndex = 2;
			this.label1.Text = "아동의 주민등록번호를 체크하여 "+FormZalveNixMain.is_ezTitle+"에 없는 아동은 새로 등록하고, "+FormZalveNixMain.is_ezTitle+"에 있는 아동은 엑셀에 있는 정보로 업데이트합니다.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// groupBox1
			this.groupBox1.Controls.Add(this.comboBoxBase);
			this.groupBox1.Controls.Add(this.label17);
			this.groupBox1.Controls.Add(this.comboBoxClass);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.comboBoxChpJumin);
			this.groupBox1.Controls.Add(this.comboBoxChpJob);
			this.groupBox1.Controls.Add(this.comboBoxChpTel);
			this.groupBox1.Controls.Add(this.comboBoxChpMail);
			this.groupBox1.Controls.Add(this.comboBoxChpName);
			this.groupBox1.Controls.Add(this.comboBoxChZip);
			this.groupBox1.Controls.Add(this.comboBoxChIndate);
			this.groupBox1.Controls.Add(this.comboBoxChAddr);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.comboBoxChJumin);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.comboBoxChName);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Location = new System.Drawing.Point(14, 14);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(422, 316);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "아동과 엑셀 데이터 타입 일치 확인";
			// comboBoxClass
			this.comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClass.Location = new System.Drawing.Point(72, 264);
			this.comboBoxClass.Name = "comboBoxClass";
			this.comboBoxClass.Size = new System.Drawing.Size(114, 20);
			this.comboBoxClass.TabIndex = 28;
			// label16
			this.label16.Location = new System.Drawing.Point(12, 266);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(58, 18);
			this.label16.TabIndex = 27;
			this.label16.Text = "반";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// comboBoxChpJumin
			this.comboBoxChpJumin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChpJumin.Location = new System.Drawing.Point(288, 240);
			this.comboBoxChpJumin.Name = "comboBoxChpJumin";
			this.comboBoxChpJumin.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChpJumin.TabIndex = 26;
			// comboBoxChpJob
			this.comboBoxChpJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChpJob.Location = new System.Drawing.Point(288, 216);
			this.comboBoxChpJob.Name = "comboBoxChpJob";
			this.comboBoxChpJob.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChpJob.TabIndex = 25;
			// comboBoxChpTel
			this.comboBoxChpTel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChpTel.Location = new System.Drawing.Point(288, 190);
			this.comboBoxChpTel.Name = "comboBoxChpTel";
			this.comboBoxChpTel.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChpTel.TabIndex = 24;
			// comboBoxChpMail
			this.comboBoxChpMail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChpMail.Location = new System.Drawing.Point(288, 166);
			this.comboBoxChpMail.Name = "comboBoxChpMail";
			this.comboBoxChpMail.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChpMail.TabIndex = 23;
			// comboBoxChpName
			this.comboBoxChpName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChpName.Location = new System.Drawing.Point(288, 142);
			this.comboBoxChpName.Name = "comboBoxChpName";
			this.comboBoxChpName.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChpName.TabIndex = 22;
			// comboBoxChZip
			this.comboBoxChZip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChZip.Location = new System.Drawing.Point(72, 239);
			this.comboBoxChZip.Name = "comboBoxChZip";
			this.comboBoxChZip.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChZip.TabIndex = 21;
			// comboBoxChIndate
			this.comboBoxChIndate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChIndate.Location = new System.Drawing.Point(72, 214);
			this.comboBoxChIndate.Name = "comboBoxChIndate";
			this.comboBoxChIndate.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChIndate.TabIndex = 20;
			// comboBoxChAddr
			this.comboBoxChAddr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChAddr.Location = new System.Drawing.Point(72, 189);
			this.comboBoxChAddr.Name = "comboBoxChAddr";
			this.comboBoxChAddr.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChAddr.TabIndex = 19;
			// label15
			this.label15.Location = new System.Drawing.Point(206, 242);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(74, 18);
			this.label15.TabIndex = 17;
			this.label15.Text = "집 전화번호";
			// label14
			this.label14.Location = new System.Drawing.Point(206, 218);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(74, 18);
			this.label14.TabIndex = 16;
			this.label14.Text = "보호자 직업";
			// label13
			this.label13.Location = new System.Drawing.Point(206, 194);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(74, 18);
			this.label13.TabIndex = 15;
			this.label13.Text = "보호자 전화";
			// label12
			this.label12.Location = new System.Drawing.Point(206, 168);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(74, 18);
			this.label12.TabIndex = 14;
			this.label12.Text = "보호자 메일";
			// label11
			this.label11.Location = new System.Drawing.Point(206, 144);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(74, 18);
			this.label11.TabIndex = 13;
			this.label11.Text = "보호자 이름";
			// label10
			this.label10.Location = new System.Drawing.Point(12, 242);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(58, 18);
			this.label10.TabIndex = 12;
			this.label10.Text = "퇴소일자";
			// label9
			this.label9.Location = new System.Drawing.Point(12, 217);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(58, 18);
			this.label9.TabIndex = 11;
			this.label9.Text = "입소일자";
			// label8
			this.label8.Location = new System.Drawing.Point(10, 192);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(58, 18);
			this.label8.TabIndex = 10;
			this.label8.Text = "주      소";
			// label7
			this.label7.Location = new System.Drawing.Point(14, 100);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(398, 29);
			this.label7.TabIndex = 9;
			this.label7.Text = "엑셀의 첫 줄(Row) 는 컬럼 제목으로 설정됩니다.";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// comboBoxChJumin
			this.comboBoxChJumin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChJumin.Location = new System.Drawing.Point(72, 164);
			this.comboBoxChJumin.Name = "comboBoxChJumin";
			this.comboBoxChJumin.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChJumin.TabIndex = 8;
			// label6
			this.label6.Location = new System.Drawing.Point(10, 167);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 18);
			this.label6.TabIndex = 7;
			this.label6.Text = "주민등록";
			// comboBoxChName
			this.comboBoxChName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChName.Location = new System.Drawing.Point(72, 140);
			this.comboBoxChName.Name = "comboBoxChName";
			this.comboBoxChName.Size = new System.Drawing.Size(114, 20);
			this.comboBoxChName.TabIndex = 6;
			// label5
			this.label5.Location = new System.Drawing.Point(10, 142);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 18);
			this.label5.TabIndex = 5;
			this.label5.Text = "아동이름";
			// label3
			this.label3.Location = new System.Drawing.Point(14, 28);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(392, 32);
			this.label3.TabIndex = 3;
			this.label3.Text = ""+FormZalveNixMain.is_ezTitle+"의 자료와 엑셀의 자료를 일치시키신후에 [아동정보 저장] 을 누르시면 엑셀의 자료를 불러와서 아동 정보로 저장하게됩니다.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// label4
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label4.Location = new System.Drawing.Point(8, 22);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(416, 110);
			this.label4.TabIndex = 4;
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// label2
			this.label2.Location = new System.Drawing.Point(16, 348);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "엑셀 아동수";
			// textBoxTotalCount
			this.textBoxTotalCount.Location = new System.Drawing.Point(98, 344);
			this.textBoxTotalCount.Name = "textBoxTotalCount";
			this.textBoxTotalCount.Size = new System.Drawing.Size(56, 21);
			this.textBoxTotalCount.TabIndex = 4;
			this.textBoxTotalCount.Text = "0";
			// openFileDialog1
			this.openFileDialog1.Filter = "엑셀 파일|*.xls";
			// label17
			this.label17.Location = new System.Drawing.Point(206, 266);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(74, 18);
			this.label17.TabIndex = 29;
			this.label17.Text = "보육료 기준";
			// comboBoxBase
			this.comboBoxBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBase.Location = new System.Drawing.Point(288, 264);
			this.comboBoxBase.Name = "comboBoxBase";
			this.comboBoxBase.Size = new System.Drawing.Size(114, 20);
			this.comboBoxBase.TabIndex = 30;
			// button1
			this.button1.Location = new System.Drawing.Point(210, 288);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(190, 22);
			this.button1.TabIndex = 5;
			this.button1.Text = "\'보육료 기준\' 코드표";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// FormChildDataFromExcel
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(452, 390);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonReadExcel);
			this.Controls.Add(this.buttonExcel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxTotalCount);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChildDataFromExcel";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "엑셀에서 불러와서 자료 생성";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		public bool checkApplied() {
			return ib_check;
		}
		/// <summary>
		/// A click runs the whole import; see saveChild.
		/// </summary>
		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			saveChild();
		}
		/// <summary>
		/// Opens a workbook and loads the choices for the column mapping; each sheet column becomes
		/// one item at the same position in every combo box.
		/// </summary>
		private void buttonReadExcel_Click(object sender, System.EventArgs e)
		{
			this.openFileDialog1.ShowDialog();
			string ls_file = openFileDialog1.FileName;
			string ls_sql = "";
			DataTable dtSchema;
			string tableNameExcel;
			int li_count;
			// An empty file name, such as after cancelling the dialog with no earlier choice, ends
			// here before any connection is touched.
			if (ls_file.Trim() == "") return;
			// Jet reads the .xls file with HDR=YES, so the first sheet row supplies column names
			// and the reader's rows start at the second sheet row.
			this.oleDbConnection1.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;"
				+"Data Source=" + ls_file
				+";Extended Properties=\"Excel 8.0;HDR=YES\"";

			// Any failure to open is reported with the exception text, and the combos keep their
			// previous items.
			try	{
				this.oleDbConnection1.Open();
			} catch(Exception ee) {
				MessageBox.Show(ee.Message);
				return;
			}

			// Only the first row of the schema result is used, so the import reads one sheet of
			// the workbook.
			dtSchema = oleDbConnection1.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
				new object[] {null, null, null, "TABLE"});
			tableNameExcel = dtSchema.Rows[0]["Table_Name"].ToString();

			ls_sql = " select ";
			ls_sql += "		* ";						
			ls_sql += " from [" + tableNameExcel + "] ";
			this.oleDbCommand1 = new OleDbCommand (ls_sql, oleDbConnection1);
			OleDbDataReader dr = this.oleDbCommand1.ExecuteReader();
			try	{
				this.comboBoxChName.Items.Clear();
				this.comboBoxChJumin.Items.Clear();
				this.comboBoxChAddr.Items.Clear();
				this.comboBoxChIndate.Items.Clear();
				this.comboBoxChZip.Items.Clear();
				this.comboBoxChpName.Items.Clear();
				this.comboBoxChpMail.Items.Clear();
				this.comboBoxChpJob.Items.Clear();
				this.comboBoxChpJumin.Items.Clear();
				this.comboBoxChpTel.Items.Clear();
				this.comboBoxClass.Items.Clear();
				this.comboBoxBase.Items.Clear();

				// Item 0 in every combo is the "no data" entry. saveChild subtracts 1 from
				// SelectedIndex, so this entry maps to -1 (field not imported) and item k maps to
				// column k-1.
				this.comboBoxChName.Items.Add("[자료없음]");
				this.comboBoxChJumin.Items.Add("[자료없음]");
				this.comboBoxChAddr.Items.Add("[자료없음]");
				this.comboBoxChIndate.Items.Add("[자료없음]");
				this.comboBoxChZip.Items.Add("[자료없음]");
				this.comboBoxChpName.Items.Add("[자료없음]");
				this.comboBoxChpJob.Items.Add("[자료없음]");
				this.comboBoxChpMail.Items.Add("[자료없음]");
				this.comboBoxChpTel.Items.Add("[자료없음]");
				this.comboBoxChpJumin.Items.Add("[자료없음]");
				this.comboBoxClass.Items.Add("[자료없음]");
				this.comboBoxBase.Items.Add("[자료없음]");

				MessageBox.Show("엑셀파일을 불러옵니다", FormZalveNixMain.is_ezTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Only the first data row is used: the for loop adds the values in columns 0 to 29
				// to all twelve combos, and the break leaves the while loop after that row. If the
				// sheet has fewer than 30 columns, the indexer throws at the first missing column
				// and the catch stops filling, keeping the items added so far. An empty sheet
				// leaves only the "no data" items.
				while (dr.Read()) {
					for (int i = 0; i < 30; i++) {
						this.comboBoxChName.Items.Add(dr[i].ToString());
						this.comboBoxChJumin.Items.Add(dr[i].ToString());
						this.comboBoxChAddr.Items.Add(dr[i].ToString());
						this.comboBoxChIndate.Items.Add(dr[i].ToString());
						this.comboBoxChZip.Items.Add(dr[i].ToString());
						this.comboBoxChpName.Items.Add(dr[i].ToString());
						this.comboBoxChpJumin.Items.Add(dr[i].ToString());
						this.comboBoxChpMail.Items.Add(dr[i].ToString());
						this.comboBoxChpTel.Items.Add(dr[i].ToString());
						this.comboBoxChpJob.Items.Add(dr[i].ToString());
						this.comboBoxClass.Items.Add(dr[i].ToString());
						this.comboBoxBase.Items.Add(dr[i].ToString());
					} break;
				}
			} catch(Exception e1) {
				string exception = e1.Message;
			}
			dr.Close();
			this.oleDbCommand1.Dispose();
			// Selecting index 0 resets every mapping to "no data", so after each read the user
			// must choose the columns again.
			this.comboBoxChName.SelectedIndex = 0;
			this.comboBoxChJumin.SelectedIndex = 0;
			this.comboBoxChAddr.SelectedIndex = 0;
			this.comboBoxChIndate.SelectedIndex = 0;
			this.comboBoxChZip.SelectedIndex = 0;
			this.comboBoxChpName.SelectedIndex = 0;
			this.comboBoxChpMail.SelectedIndex = 0;
			this.comboBoxChpTel.SelectedIndex = 0;
			this.comboBoxChpJumin.SelectedIndex = 0;
			this.comboBoxChpJob.SelectedIndex = 0;
			this.comboBoxClass.SelectedIndex = 0;
			this.comboBoxBase.SelectedIndex = 0;

			ls_sql = " select ";
			ls_sql += "		count(*) ";						
			ls_sql += " from [" + tableNameExcel + "] ";
			this.oleDbCommand1 = new OleDbCommand (ls_sql, oleDbConnection1);
			// count(*) counts data rows only, since HDR=YES excludes the header row; the result is
			// shown as the number of children in the file.
			li_count = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			this.textBoxTotalCount.Text = li_count.ToString();
		}
		/// <summary>
		/// Maps a fee-category display name, or a 3- or 4-digit code from the code table, to its
		/// 4-digit code. Matching is exact and case-sensitive, and the caller trims the text
		/// first. Any unknown text, including empty,
		/// gives "0101".
		/// </summary>
		private string checkChCareGb(string as_data) {
			// 일반아동
			if (as_data == "일반아동") return "0101";

			// 영유아(100%)법정  0201
			if (as_data == "영유아(100%)법정") return "0201";

			// 영유아(100%) 0202
			if (as_data == "영유아(100%)") return "0202";

			// 영유아(60%) 0203
			if (as_data == "영유아(60%)") return "0203";

			// 영유아(30%) 0204
			if (as_data == "영유아(30%)") return "0204";

			// 두자녀(60%) 0301
			if (as_data == "두자녀(60%)") return "0301";

			// 두자녀(30%) 0302
			if (as_data == "두자녀(30%)") return "0302";

			// 두자녀(직장보육) 0303
			if (as_data == "두자녀(직장보육)") return "0303";

			// 영유아(만5세아법정기존) 0401
			if (as_data == "영유아(만5세아법정기존)") return "0401";

			// 영유아(신만5세아) 0402
			if (as_data == "영유아(신만5세아)") return "0402";

			// 영유아(방과후법정) 0403
			if (as_data == "영유아(방과후법정)") return "0403";

			// 영유아(방과후) 0404
			if (as_data == "영유아(방과후)") return "0404";

			// 장애아동 0501
			if (as_data == "장애아동") return "0501";

			// 3 또는 4 자리 코드
			string[] codes = {"0101", "0201", "0202", "0203", "0204", "0301", "0302", "0303", "0401", "0402", "0403", "0404", "0501"};
			// Each code also matches without its leading zero: for "203", "0203".Substring(1)
			// equals "203", so "0203" is returned; "101" likewise gives "0101".
			foreach (string code in codes) {
				if (as_data == code || as_data == code.Substring(1)) return code;
			}

			// Reached for empty text, unknown names and codes outside the table, such as "0999".
			return "0101";
		}
		/// <summary>
		/// Imports every data row in two passes over the same sheet. The first pass only validates:
		/// any bad row shows a message, closes both connections and returns, so nothing is written
		/// unless every row passes. The second pass looks up each child and either inserts a new
		/// record or updates the one found. Cells are read by column position from the combo
		/// selections, so the sheet must still have the layout it had when it was read.
		/// </summary>
		private void saveChild() {
			string ls_sql = "";
			string ls_sql2 = "";
			string ls_startPath;
			ls_startPath = Application.StartupPath;
			string ls_jumin_uncheck = "";
			// Each count is a column index: SelectedIndex minus 1 for the leading "no data" item,
			// so -1 means "not mapped". Before any read the combos are empty, SelectedIndex is -1
			// and the count is -2, which the required-field checks below also reject.
			int li_nameCount = this.comboBoxChName.SelectedIndex -1;
			int li_juminCount = this.comboBoxChJumin.SelectedIndex -1;
			int li_addrCount = this.comboBoxChAddr.SelectedIndex -1;
			int li_indateCount = this.comboBoxChIndate.SelectedIndex -1;
			int li_zipCount = this.comboBoxChZip.SelectedIndex -1;
			int li_chpnameCount = this.comboBoxChpName.SelectedIndex -1;
			int li_chpmailCount = this.comboBoxChpMail.SelectedIndex -1;
			int li_chptelCount = this.comboBoxChpTel.SelectedIndex -1;
			int li_chpjobCount = this.comboBoxChpJob.SelectedIndex -1;
			int li_classCount = this.comboBoxClass.SelectedIndex -1;
			int li_baseCount = this.comboBoxBase.SelectedIndex -1;
			int li_ii = 0;
			// Takes its column from comboBoxChpJumin, the combo beside the home-phone label, and
			// feeds the chtel field.
			int li_chptel = this.comboBoxChpJumin.SelectedIndex -1;

			// The ID-number and name columns are required because both identify an existing child
			// in the lookup below; every other field falls back to a blank or a default.
			if (li_juminCount < 0) {
				MessageBox.Show("아동 주민 등록번호는 꼭 선택되어져야합니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (li_nameCount < 0) {
				MessageBox.Show("아동 이름은 꼭 선택되어져야합니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// 값이 제대로 들어왔는지, 안들어왔는지 체크!!


			this.oleDbConnection2.ConnectionString = FormZalveNixMain.is_cs;

			// Opening oleDbConnection1 relies on the connection string left by
			// buttonReadExcel_Click.
			this.oleDbConnection1.Open();
			this.oleDbConnection2.Open();

			DataTable dtSchema = oleDbConnection1.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
				new object[] {null, null, null, "TABLE"});
			string tableNameExcel = dtSchema.Rows[0]["Table_Name"].ToString();

			ls_sql = " select ";
			ls_sql += "		* ";						
			ls_sql += " from [" + tableNameExcel + "] ";
			this.oleDbCommand1 = new OleDbCommand (ls_sql, oleDbConnection1);
			OleDbDataReader dr = this.oleDbCommand1.ExecuteReader();
			while (dr.Read()) {
				// Hyphens and outer spaces are dropped, so "123456-1234567" becomes the 13-digit
				// "1234561234567".
				ls_jumin_uncheck = dr[li_juminCount].ToString().Trim().Replace("-", "");
				li_ii++;
				// Fewer than 13 characters fails; longer values pass here and are cut to 13 in the
				// second pass. li_ii is the 1-based data row number shown in the message.
				if (ls_jumin_uncheck.Length < 13) {
					MessageBox.Show("[" + li_ii.ToString() + "] 주민등록번호 입력 형식이 올바르지않은 자료가 있습니다.\r\n\r\n엑셀 파일을 편집하여주십시오..\r\n\r\n123456-1234567 또는 1234561234567 형식으로 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dr.Close();
					this.oleDbCommand1.Dispose();
					this.oleDbConnection1.Close();
					this.oleDbConnection2.Close();
					return;
				}
				try	{
					// Parsing as double only checks that the text is numeric; the value itself is
					// discarded.
					double ldb_uncheck = Convert.ToDouble(ls_jumin_uncheck);
				} catch(Exception e) {
					MessageBox.Show("[" + li_ii.ToString() + "] 주민등록번호 입력 형식이 올바르지않은 자료가 있습니다.\r\n\r\n엑셀 파일을 편집하여 주십시오.\r\n\r\n123456-1234567 또는 1234561234567 형식으로 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					dr.Close();
					this.oleDbCommand1.Dispose();
					this.oleDbConnection1.Close();
					this.oleDbConnection2.Close();
					return;
				}
					
				// The admission date is checked only when mapped. Dots, hyphens, slashes and
				// spaces are removed and the text is cut to 8 characters, so "2007.01.20" and
				// "2007-01-20" both become "20070120". Text shorter than 8 characters after that,
				// or text that is not numeric, fails.
				if (li_indateCount >= 0) {
					ls_jumin_uncheck = dr[li_indateCount].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
					if (ls_jumin_uncheck.Length > 8) ls_jumin_uncheck = ls_jumin_uncheck.Substring(0, 8);
					if (ls_jumin_uncheck.Length != 8) {
						MessageBox.Show("입소일자 입력 형식이 올바르지않은 자료가 있습니다.\r\n\r\n엑셀 파일을 편집하여주십시오.\r\n\r\n20070120 등으로 년월일 형식으로 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						dr.Close();
						this.oleDbCommand1.Dispose();
						this.oleDbConnection1.Close();
						this.oleDbConnection2.Close();
						return;
					}
					try	{
						double ldb_uncheck = Convert.ToDouble(ls_jumin_uncheck);
					} catch(Exception e) {
						MessageBox.Show("입소일자 입력 형식이 올바르지않은 자료가 있습니다.\r\n\r\n엑셀 파일을 편집하여주십시오.\r\n\r\n20070120 등으로 년월일 형식으로 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						dr.Close();
						this.oleDbCommand1.Dispose();
						this.oleDbConnection1.Close();
						this.oleDbConnection2.Close();
						return;
					}
				}
			}
			// The validation reader is closed before the second pass reopens the sheet with a new
			// reader on the same connection.
			dr.Close();
			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		* ";						
			ls_sql += " from [" + tableNameExcel + "] ";
			this.oleDbCommand1 = new OleDbCommand (ls_sql, oleDbConnection1);
			dr = this.oleDbCommand1.ExecuteReader();
			string ls_childNo = "";
			string ls_chbirth = "";
			string ls_classNo = " ";
			string ls_chcaregb = "";
			// Second pass: the same cleaning is applied again to each row, so inserted and updated
			// values match what was validated.
			while (dr.Read()) {
				ls_jumin_uncheck = dr[li_juminCount].ToString().Trim().Replace("-", "");
				// Keeps the first 13 characters, so "12345612345678" becomes "1234561234567".
				if (ls_jumin_uncheck.Length > 13) ls_jumin_uncheck = ls_jumin_uncheck.Substring(0, 13);
				ls_sql2 = " select ";
				ls_sql2 += "		childNo ";
				ls_sql2 += " from ";
				ls_sql2 += "		childTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql2 += " where ";
				ls_sql2 += "		chname = ? ";
				ls_sql2 += "		and chjumin = ? ";
				ls_sql2 += "		and chstatus = '1' ";
				ls_sql2 += "		and noteid = ? ";
				// An existing child must match the name, the cleaned ID number, active status '1'
				// and the noteid value FormZalveNixMain.is_password; ExecuteScalar yields the
				// childNo of the first matching row.
				this.oleDbCommand2 = new OleDbCommand(ls_sql2, oleDbConnection2);
				this.oleDbCommand2.Parameters.Add("chname", dr[li_nameCount].ToString());
				this.oleDbCommand2.Parameters.Add("chjumin", ls_jumin_uncheck);
				this.oleDbCommand2.Parameters.Add("noteid", FormZalveNixMain.is_password);
				ls_childNo = "";
				try
				{
					// With no match ExecuteScalar returns null, ToString throws, and the catch
					// leaves childNo empty, which selects the insert branch.
					ls_childNo = this.oleDbCommand2.ExecuteScalar().ToString();
				}
				catch (Exception ie)
				{
					ls_childNo = "";
				}
				this.oleDbCommand2.Dispose();

				ls_classNo = " ";
				// The class cell is matched with LIKE '%text%' against class names for the same
				// noteid, and the first hit's classCode is used. No hit, or an unmapped column,
				// leaves a single space.
				if (li_classCount >= 0) {
					ls_sql = " select ";
					ls_sql += "		classCode ";
					ls_sql += "	from ";
					ls_sql += "		classTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "	where ";
					ls_sql += "		className like ? ";
					ls_sql += "		and noteid = ? ";

					this.oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection2);
					this.oleDbCommand1.Parameters.Add("className", "%" + dr[li_classCount].ToString().Trim() + "%");
					this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try	{
						ls_classNo = this.oleDbCommand1.ExecuteScalar().ToString().Trim();
					} catch(Exception e44) {
						ls_classNo = " ";
					}
					this.oleDbCommand1.Dispose();
				}

				string ls_chindate = "";
				// Insert branch: OleDb parameters are positional, so each Add must follow the
				// column order of the insert list.
				if (ls_childNo == "") {
					ls_sql2 = " insert into childTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql2 += "		(chname, chcaregb, chstatus, chjumin, chbirth, chthree, noteid, chsidate, classNo, chtel, chvisible, chindate, chaddr, zipcode, choutdate, chpname, chpmail, chptel, chpjob) ";
					ls_sql2 += " values ";
					ls_sql2 += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

					this.oleDbCommand2 = new OleDbCommand(ls_sql2, oleDbConnection2);
					this.oleDbCommand2.Parameters.Add("chname", dr[li_nameCount].ToString());

					if (li_baseCount < 0) {
						this.oleDbCommand2.Parameters.Add("chcaregb", "0101");
					} else {
						// On insert the fee-category cell is read as a display name or a code and
						// mapped by checkChCareGb. The update branch reads it only as a 3- or
						// 4-digit code.
						ls_chcaregb = checkChCareGb(dr[li_baseCount].ToString().Trim());
						this.oleDbCommand2.Parameters.Add("chcaregb", ls_chcaregb);
					}
					this.oleDbCommand2.Parameters.Add("chstatus", "1");
					this.oleDbCommand2.Parameters.Add("chjumin", ls_jumin_uncheck);
					// The birth date is "20" plus the first six characters of the raw ID cell, so
					// "050312-3..." gives "20050312".
					ls_chbirth = "20" + dr[li_juminCount].ToString().Substring(0, 6);
					this.oleDbCommand2.Parameters.Add("chbirth", ls_chbirth);
					this.oleDbCommand2.Parameters.Add("chthree", " ");
					this.oleDbCommand2.Parameters.Add("noteid", FormZalveNixMain.is_password);
					this.oleDbCommand2.Parameters.Add("chsidate", ls_classNo);
					this.oleDbCommand2.Parameters.Add("classNo", ls_classNo);
					// Unmapped optional fields are stored as a single space rather than an empty
					// string.
					if (li_chptel < 0) {
						this.oleDbCommand2.Parameters.Add("chtel", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chtel", dr[li_chptel].ToString().Replace("-", ""));
					}
					this.oleDbCommand2.Parameters.Add("chvisible", "Y");
					// The admission date gets the same cleaning and 8-character cut as in
					// validation.
					if (li_indateCount > -1) ls_chindate = dr[li_indateCount].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
					if (ls_chindate.Length > 8) ls_chindate = ls_chindate.Substring(0, 8);
					if (li_indateCount < 0) {
						this.oleDbCommand2.Parameters.Add("chindate", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chindate", ls_chindate);
					}

					if (li_addrCount < 0) {
						this.oleDbCommand2.Parameters.Add("chaddr", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chaddr", dr[li_addrCount].ToString());
					}
					this.oleDbCommand2.Parameters.Add("zipcode", " ");
					// The column chosen in comboBoxChZip fills choutdate, cleaned like the
					// admission date but not validated; on insert, zipcode is a blank.
					if (li_zipCount < 0) {
						this.oleDbCommand2.Parameters.Add("choutdate", " ");
					} else {
						string ls_choutdate = dr[li_zipCount].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
						this.oleDbCommand2.Parameters.Add("choutdate", ls_choutdate.Length > 8 ? ls_choutdate.Substring(0, 8) : ls_choutdate);
					}
					if (li_chpnameCount < 0) {
						this.oleDbCommand2.Parameters.Add("chpname", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chpname", dr[li_chpnameCount].ToString());
					}
					if (li_chpmailCount < 0) {
						this.oleDbCommand2.Parameters.Add("chpmail", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chpmail", dr[li_chpmailCount].ToString());
					}
					if (li_chptelCount < 0) {
						this.oleDbCommand2.Parameters.Add("chptel", " ");
					} else {
						// Guardian phone numbers lose hyphens and dots, so "010-1234.5678" becomes
						// "01012345678".
						this.oleDbCommand2.Parameters.Add("chptel", dr[li_chptelCount].ToString().Replace("-", "").Replace(".", ""));
					}
					if (li_chpjobCount < 0) {
						this.oleDbCommand2.Parameters.Add("chpjob", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chpjob", dr[li_chpjobCount].ToString());
					}

					this.oleDbCommand2.ExecuteNonQuery();
					this.oleDbCommand2.Dispose();
				} else {
					// Update branch: the found childNo selects the row, and parameter order must
					// follow the SET list and end with childNo. Class, status and noteid keep
					// their stored values.
					ls_sql2 = " update ";
					ls_sql2 += "	childTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql2 += " set ";
					ls_sql2 += "		chname = ?, ";
					ls_sql2 += "		chjumin = ?, ";
					ls_sql2 += "		chBirth = ?, ";
					ls_sql2 += "		chindate = ?, ";
					ls_sql2 += "		chaddr = ?, ";
					ls_sql2 += "		choutdate = ?, ";
					ls_sql2 += "		chpname = ?, ";
					ls_sql2 += "		chpmail = ?, ";
					ls_sql2 += "		chptel = ?, ";
					ls_sql2 += "		chtel = ?, ";
					ls_sql2 += "		chpjob = ?,  ";
					ls_sql2 += "		chcaregb = ?  ";
					ls_sql2 += " where ";
					ls_sql2 += "		childNo = ? ";

					this.oleDbCommand2 = new OleDbCommand(ls_sql2, oleDbConnection2);
					this.oleDbCommand2.Parameters.Add("chname", dr[li_nameCount].ToString());
					this.oleDbCommand2.Parameters.Add("chjumin", ls_jumin_uncheck);
					ls_chbirth = "20" + dr[li_juminCount].ToString().Substring(0, 6);
					this.oleDbCommand2.Parameters.Add("chbirth", ls_chbirth);
					ls_chindate = " ";
					if (li_indateCount > -1) ls_chindate = dr[li_indateCount].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
					if (ls_chindate.Length > 8) ls_chindate = ls_chindate.Substring(0, 8);
					if (li_indateCount < 0) {
						this.oleDbCommand2.Parameters.Add("chindate", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chindate", ls_chindate);
					}
					if (li_addrCount < 0) {
						this.oleDbCommand2.Parameters.Add("chaddr", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chaddr", dr[li_addrCount].ToString());
					}
					if (li_zipCount < 0) {
						this.oleDbCommand2.Parameters.Add("choutdate", " ");
					} else {
						string ls_choutdate = dr[li_zipCount].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
						this.oleDbCommand2.Parameters.Add("choutdate", ls_choutdate.Length > 8 ? ls_choutdate.Substring(0, 8) : ls_choutdate);
					}
					if (li_chpnameCount < 0) {
						this.oleDbCommand2.Parameters.Add("chpname", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chpname", dr[li_chpnameCount].ToString());
					}
					if (li_chpmailCount < 0) {
						this.oleDbCommand2.Parameters.Add("chpmail", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chpmail", dr[li_chpmailCount].ToString());
					}
					if (li_chptelCount < 0) {
						this.oleDbCommand2.Parameters.Add("chptel", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chptel", dr[li_chptelCount].ToString().Replace("-", "").Replace(".", ""));
					}
					if (li_chptel < 0) {
						this.oleDbCommand2.Parameters.Add("chtel", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chtel", dr[li_chptel].ToString().Replace("-", "").Replace(".", ""));
					}
					if (li_chpjobCount < 0) {
						this.oleDbCommand2.Parameters.Add("chpjob", " ");
					} else {
						this.oleDbCommand2.Parameters.Add("chpjob", dr[li_chpjobCount].ToString());
					}
					if (li_baseCount < 0) {
						this.oleDbCommand2.Parameters.Add("chcaregb", "0101");
					} else {
						// The raw, untrimmed cell is judged by length: 4 characters are stored as
						// they are, 3 get a leading zero ("203" gives "0203"), and anything else
						// becomes "0101". The value is not checked against the code table.
						if (dr[li_baseCount].ToString().Length != 4 && dr[li_baseCount].ToString().Length != 3) {
							this.oleDbCommand2.Parameters.Add("chcaregb", "0101");
						} else {
							if (dr[li_baseCount].ToString().Length == 4) {
								this.oleDbCommand2.Parameters.Add("chcaregb", dr[li_baseCount].ToString().Substring(0, 4));
							} else {
								// 3 자리수일경우
								this.oleDbCommand2.Parameters.Add("chcaregb", "0" + dr[li_baseCount].ToString().Substring(0, 3));
							}
						}
					}
					this.oleDbCommand2.Parameters.Add("childNo", ls_childNo);
					// A failed update shows the error with the child's name as caption, and the
					// loop goes on to the next row.
					try	{
						this.oleDbCommand2.ExecuteNonQuery();
					} catch(Exception e) {
						MessageBox.Show(e.Message, dr[li_nameCount].ToString());
					}
					this.oleDbCommand2.Dispose();
				}
			}
			// Both connections are closed only after the last row; then the owning FormChild
			// reloads its list through readDwList before the completion message.
			dr.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			this.oleDbConnection2.Close();
			((FormChild) this.Owner).readDwList();

			MessageBox.Show("엑셀에서 아동을 불러와서 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Shows the fee-category code table that checkChCareGb and the update branch accept,
		/// including the 3-digit forms.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("아래 코드표로 저장된 경우 보육료 기준으로 들어갑니다.\r\n" +
				"코드표가 정확하지 않을경우 일반아동(0101) 로 저장됩니다.\r\n\r\n" +
				"[코드표]\r\n\r\n" +
				"0101 : 일반 아동\r\n" +
				"0201 또는 201 : 영유아 100%(법정)\r\n" +
				"0202 또는 202 : 영유아 100%\r\n" +
				"0203 또는 203 : 영유아 60%\r\n" +
				"0204 또는 204 : 영유아 30%\r\n" +
				"0301 또는 301 : 두자녀 60%\r\n" +
				"0302 또는 302 : 두자녀 30%\r\n" +
				"0303 또는 303 : 두자녀 직장보육수당\r\n" +
				"0401 또는 401 : 영유아 (만5세아 법정)\r\n" +
				"0402 또는 402 : 영유아 (신 만5세아)\r\n" +
				"0403 또는 403 : 영유아 (방과후법정)\r\n" +
				"0404 또는 404 : 영유아 (방과후)\r\n" +
				"0501 또는 501 : 장애아동", 
				FormZalveNixMain.is_ezTitle);
				
		}
	}
}
