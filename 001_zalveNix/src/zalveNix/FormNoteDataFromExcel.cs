/*
 * Imports cash-book rows from an .xls file into noteData over two OleDb connections:
 * oleDbConnection1 reads the sheet through Jet and oleDbConnection2 writes to the application
 * database. buttonReadExcel_Click must run first. It stores the sheet name in is_tableNameExcel
 * and fills six combos with the sheet's column names, so the user can map each field to a column.
 * buttonExcel_Click checks the version type and calls saveNote, which reads the sheet again,
 * inserts one row per sheet row and then has the owning FormCashManager re-read its grid. Rows
 * with a bad date or no amount are skipped, and each bad date shows its own message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// 엑셀 파일(.xls)의 첫 시트에서 현금 출납부 자료를 가져옵니다. 시트의 열을 날짜, 적요, 관항목 코드,
	/// 수입, 지출, 증빙서 번호에 골라 맞추면 각 줄을 noteData 에 저장하고 현금 출납부를 다시 읽습니다.
	/// </summary>
	public class FormNoteDataFromExcel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonReadExcel;
		private System.Windows.Forms.Button buttonExcel;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox comboBoxDate;
		private System.Windows.Forms.ComboBox comboBoxMemo;
		private System.Windows.Forms.ComboBox comboBoxSCode;
		private System.Windows.Forms.ComboBox comboBoxIncome;
		private System.Windows.Forms.ComboBox comboBoxOutput;
		private System.Windows.Forms.ComboBox comboBoxProofNo;
		private System.Windows.Forms.TextBox textBoxTotalCount;
		/// <summary>
		/// Empty until a sheet has been read; saveNote refuses to run while it is empty.
		/// </summary>
		private string is_tableNameExcel = "";
		private System.ComponentModel.Container components = null;

		public FormNoteDataFromExcel()
		{
			InitializeComponent();
		}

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

		private void InitializeComponent()
		{
			this.buttonReadExcel = new System.Windows.Forms.Button();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBoxDate = new System.Windows.Forms.ComboBox();
			this.comboBoxMemo = new System.Windows.Forms.ComboBox();
			this.comboBoxSCode = new System.Windows.Forms.ComboBox();
			this.comboBoxIncome = new System.Windows.Forms.ComboBox();
			this.comboBoxOutput = new System.Windows.Forms.ComboBox();
			this.comboBoxProofNo = new System.Windows.Forms.ComboBox();
			this.textBoxTotalCount = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 열 고르기: 이름표와 콤보를 한 줄씩
			System.Windows.Forms.Label[] la_labels = { label1, label2, label3, label4, label5, label6 };
			System.Windows.Forms.ComboBox[] la_combos = { comboBoxDate, comboBoxMemo, comboBoxSCode, comboBoxIncome, comboBoxOutput, comboBoxProofNo };
			string[] la_texts = { "날짜 (년월일)", "적요", "관항목 코드", "수입 금액", "지출 금액", "증빙서 번호" };
			string[] la_names = { "comboBoxDate", "comboBoxMemo", "comboBoxSCode", "comboBoxIncome", "comboBoxOutput", "comboBoxProofNo" };
			for (int i = 0; i < la_combos.Length; i++)
			{
				la_labels[i].Location = new System.Drawing.Point(16, 28 + i * 30);
				la_labels[i].Size = new System.Drawing.Size(100, 20);
				la_labels[i].Text = la_texts[i];
				la_combos[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				la_combos[i].Location = new System.Drawing.Point(120, 24 + i * 30);
				la_combos[i].Name = la_names[i];
				la_combos[i].Size = new System.Drawing.Size(200, 20);
				la_combos[i].TabIndex = i;
				this.groupBox1.Controls.Add(la_labels[i]);
				this.groupBox1.Controls.Add(la_combos[i]);
			}
			// groupBox1
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(340, 210);
			this.groupBox1.Text = "엑셀 열 선택";
			// label7
			this.label7.Location = new System.Drawing.Point(12, 236);
			this.label7.Size = new System.Drawing.Size(60, 20);
			this.label7.Text = "자료 수 :";
			// textBoxTotalCount
			this.textBoxTotalCount.Location = new System.Drawing.Point(76, 232);
			this.textBoxTotalCount.Name = "textBoxTotalCount";
			this.textBoxTotalCount.ReadOnly = true;
			this.textBoxTotalCount.Size = new System.Drawing.Size(60, 21);
			// buttonReadExcel
			this.buttonReadExcel.Location = new System.Drawing.Point(12, 266);
			this.buttonReadExcel.Name = "buttonReadExcel";
			this.buttonReadExcel.Size = new System.Drawing.Size(160, 26);
			this.buttonReadExcel.Text = "엑셀 파일 불러오기";
			this.buttonReadExcel.Click += new System.EventHandler(this.buttonReadExcel_Click);
			// buttonExcel
			this.buttonExcel.Location = new System.Drawing.Point(192, 266);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(160, 26);
			this.buttonExcel.Text = "현금 출납부로 저장";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// openFileDialog1
			this.openFileDialog1.Filter = "엑셀 파일 (*.xls)|*.xls";
			// FormNoteDataFromExcel
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(366, 306);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.textBoxTotalCount);
			this.Controls.Add(this.buttonReadExcel);
			this.Controls.Add(this.buttonExcel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormNoteDataFromExcel";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "엑셀에서 가져오기";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Same order as the layout loop in InitializeComponent, so all six combos are filled
		/// alike.
		/// </summary>
		private ComboBox[] getCombos()
		{
			return new ComboBox[] { comboBoxDate, comboBoxMemo, comboBoxSCode, comboBoxIncome, comboBoxOutput, comboBoxProofNo };
		}

		// 엑셀 파일의 첫 시트를 열고, 그 열 이름으로 콤보를 채웁니다. 0 번은 "[자료없음]" 입니다.
		private void buttonReadExcel_Click(object sender, System.EventArgs e)
		{
			// An empty or blank file name ends the method before any connection is made.
			this.openFileDialog1.ShowDialog();
			string ls_file = openFileDialog1.FileName;
			if (ls_file.Trim() == "") return;

			// HDR=YES makes Jet treat the first sheet row as column names. Those names become the
			// combo items, and that row is not read as data.
			this.oleDbConnection1.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;"
				+ "Data Source=" + ls_file
				+ ";Extended Properties=\"Excel 8.0;HDR=YES\"";
			try {
				this.oleDbConnection1.Open();
			} catch(Exception ee) {
				MessageBox.Show(ee.Message);
				return;
			}

			// Only objects of type TABLE are listed. The name in the first schema row is used as
			// the sheet, in brackets, in both queries.
			DataTable dtSchema = oleDbConnection1.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
				new object[] {null, null, null, "TABLE"});
			is_tableNameExcel = dtSchema.Rows[0]["Table_Name"].ToString();

			this.oleDbCommand1 = new OleDbCommand(" select * from [" + is_tableNameExcel + "] ", oleDbConnection1);
			OleDbDataReader dr = this.oleDbCommand1.ExecuteReader();
			// Sheet column i becomes item i + 1, behind the placeholder; saveNote subtracts 1 from
			// SelectedIndex to get the column index back.
			foreach (ComboBox cb in getCombos()) {
				cb.Items.Clear();
				cb.Items.Add("[자료없음]");
				for (int i = 0; i < dr.FieldCount; i++) cb.Items.Add(dr.GetName(i));
				cb.SelectedIndex = 0;
			}
			dr.Close();
			this.oleDbCommand1.Dispose();

			this.oleDbCommand1 = new OleDbCommand(" select count(*) from [" + is_tableNameExcel + "] ", oleDbConnection1);
			// The count excludes the header row, because HDR=YES turns that row into column names.
			this.textBoxTotalCount.Text = this.oleDbCommand1.ExecuteScalar().ToString();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			// Only the "Register" version type may write to the cash book. Any other value shows a
			// warning with is_ezTel and returns before saveNote.
			if (FormZalveNixMain.is_versionType != "Register")
			{
				MessageBox.Show(FormZalveNixMain.is_ezTitle + " 체험판에서는 현금 출납부 작성은 제한됩니다." +
					"\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			saveNote();
		}

		// 금액 칸을 숫자로 읽습니다. 빈 칸이나 숫자가 아닌 칸은 0 입니다.
		private int getMoney(OleDbDataReader dr, int ai_col)
		{
			// A negative column means the combo was left on its placeholder, which gives 0. Commas
			// and spaces are removed before parsing: " 1,500 " gives 1500 and "-3,000" gives
			// -3000. Text such as "abc" throws and gives 0, and Convert.ToInt32 rounds 12.5 to the
			// even neighbour, 12.
			if (ai_col < 0) return 0;
			try {
				return Convert.ToInt32(Convert.ToDouble(dr[ai_col].ToString().Replace(",", "").Trim()));
			} catch(Exception) {
				return 0;
			}
		}

		private void saveNote()
		{
			// Item 0 is the placeholder, so each value is the sheet column index, or -1 when
			// unset. Choosing the third item, index 2, gives column 1.
			int li_dateCol = comboBoxDate.SelectedIndex - 1;
			int li_memoCol = comboBoxMemo.SelectedIndex - 1;
			int li_sCodeCol = comboBoxSCode.SelectedIndex - 1;
			int li_incomeCol = comboBoxIncome.SelectedIndex - 1;
			int li_outputCol = comboBoxOutput.SelectedIndex - 1;
			int li_proofNoCol = comboBoxProofNo.SelectedIndex - 1;
			string ls_date, ls_dataType, ls_minus, ls_printDate, ls_max;
			int li_money, li_row = 0, li_saved = 0;

			if (is_tableNameExcel == "") {
				MessageBox.Show("엑셀 파일을 우선 불러와 주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Date and memo columns are required, plus at least one of income or output. sCode and
			// proofNo are optional and are stored as a single space when unset.
			if (li_dateCol < 0 || li_memoCol < 0 || (li_incomeCol < 0 && li_outputCol < 0)) {
				MessageBox.Show("날짜, 적요와 수입 또는 지출 금액은 꼭 선택되어져야합니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The Excel connection keeps its string from the last buttonReadExcel_Click; the
			// application connection gets FormZalveNixMain.is_cs here.
			this.oleDbConnection2.ConnectionString = FormZalveNixMain.is_cs;
			this.oleDbConnection1.Open();
			this.oleDbConnection2.Open();
			this.oleDbCommand1 = new OleDbCommand(" select * from [" + is_tableNameExcel + "] ", oleDbConnection1);
			OleDbDataReader dr = this.oleDbCommand1.ExecuteReader();
			while (dr.Read()) {
				// li_row counts every sheet row read, skipped ones too, so the number in the date
				// warning is the row's position below the header.
				li_row++;
				// 날짜는 구분자를 빼고 앞 8 자리(yyyyMMdd)를 씁니다. "2008.01.20", "2008-01-20" 모두 "20080120".
				ls_date = dr[li_dateCol].ToString().Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");
				// A value with a time part, such as "2008-01-20 00:00:00", becomes
				// "2008012000:00:00" and is cut to "20080120". Fewer than 8 digits fails
				// ParseExact, and the row is skipped with a warning.
				if (ls_date.Length > 8) ls_date = ls_date.Substring(0, 8);
				try {
					DateTime.ParseExact(ls_date, "yyyyMMdd", null);
				} catch(Exception) {
					MessageBox.Show("[" + li_row.ToString() + "] 날짜 입력 형식이 올바르지않아 건너뜁니다.\r\n\r\n20080120 등으로 년월일 형식으로 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					continue;
				}

				// 수입 금액이 있으면 수입(1), 아니면 지출(2) 자료입니다. 금액이 없는 줄은 건너뜁니다.
				li_money = getMoney(dr, li_incomeCol);
				ls_dataType = "1";
				// Income wins when both amounts are nonzero; only a zero income falls through to
				// the output column. If income is 0 and output is 5000, the row is stored with
				// dataType "2".
				if (li_money == 0) {
					li_money = getMoney(dr, li_outputCol);
					ls_dataType = "2";
				}
				if (li_money == 0) continue;

				ls_minus = "N";
				ls_printDate = (ls_dataType == "1") ? "수입 결의서" : "지출 결의서";
				// A negative amount is stored as its absolute value with minus "Y". For income
				// -3000, noteMoney is 3000, minus is "Y" and printDate is the return label, while
				// dataType stays "1".
				if (li_money < 0) {
					li_money = -li_money;
					ls_minus = "Y";
					ls_printDate = "반납 결의서";
				}

				// 정렬순서는 현금 출납부의 저장과 같이 (가장 큰 noteNo + 1) * 10 입니다.
				this.oleDbCommand2 = new OleDbCommand(" select max(noteNo) from noteData" + FormZalveNixMain.is_postfix + " where noteid = ? ", oleDbConnection2);
				this.oleDbCommand2.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
				ls_max = this.oleDbCommand2.ExecuteScalar().ToString();
				this.oleDbCommand2.Dispose();
				if (ls_max == "") ls_max = "0";

				this.oleDbCommand2 = new OleDbCommand(" insert into noteData" + FormZalveNixMain.is_postfix + " " +
					"		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) " +
					" values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ", oleDbConnection2);
				// The yyyyMMdd text is split into year, month and day strings: "20080120" gives
				// "2008", "01" and "20".
				this.oleDbCommand2.Parameters.Add("noteDateYear", ls_date.Substring(0, 4));
				this.oleDbCommand2.Parameters.Add("noteDateMonth", ls_date.Substring(4, 2));
				this.oleDbCommand2.Parameters.Add("noteDateDay", ls_date.Substring(6, 2));
				this.oleDbCommand2.Parameters.Add("noteMemo", dr[li_memoCol].ToString().Trim());
				this.oleDbCommand2.Parameters.Add("sCode", (li_sCodeCol < 0) ? " " : dr[li_sCodeCol].ToString().Trim());
				this.oleDbCommand2.Parameters.Add("proofNo", (li_proofNoCol < 0) ? " " : dr[li_proofNoCol].ToString().Trim());
				this.oleDbCommand2.Parameters.Add("noteMoney", li_money);
				this.oleDbCommand2.Parameters.Add("minus", ls_minus);
				this.oleDbCommand2.Parameters.Add("dataType", ls_dataType);
				this.oleDbCommand2.Parameters.Add("printDate", ls_printDate);
				// noteType holds the same 1 or 2 as dataType, but as a number. readyBudget is "N"
				// for every imported row.
				this.oleDbCommand2.Parameters.Add("noteType", Convert.ToInt32(ls_dataType));
				this.oleDbCommand2.Parameters.Add("readyBudget", "N");
				this.oleDbCommand2.Parameters.Add("noteid", FormZalveNixMain.is_password);
				this.oleDbCommand2.Parameters.Add("noteOrder", (Convert.ToInt32(ls_max) + 1) * 10);
				this.oleDbCommand2.ExecuteNonQuery();
				this.oleDbCommand2.Dispose();
				li_saved++;
			}
			// Once every row is read, both connections close. Owner is then cast to
			// FormCashManager to call readDw, so this form must be opened with a FormCashManager
			// as its Owner. The final count covers inserted rows only.
			dr.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			this.oleDbConnection2.Close();
			((FormCashManager) this.Owner).readDw();

			MessageBox.Show("엑셀에서 " + li_saved.ToString() + " 건의 자료를 불러와서 현금 출납부에 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
