/*
 * Shows, for one year, the children who have charge records, with a summed amount per child, and
 * opens a receipt window for each child the user ticks. readChild rebuilds the DataWindow list
 * from the database, using the selected year and the three category checkboxes. It runs again when
 * the year changes, when any checkbox changes and each time the form is activated.
 * buttonPrepare_Click turns the checkboxes into a bit flag and passes it, with the year, child
 * number and purpose text, to a FormYearChild for each ticked row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using Sybase.DataWindow;		// DataWindow.Net 추가

using System.Diagnostics;

namespace zalveNix
{
	/// <summary>
	/// FormPrintReceiptYear에 대한 요약 설명입니다.
	/// </summary>
	public class FormPrintReceiptYear : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Button buttonPrepare;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxPurpose;
		private System.Windows.Forms.CheckBox checkBox3;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Runs after InitializeComponent so that the designer's fixed library path is replaced
		/// with the folder the program starts from, and the connection uses the shared connection
		/// string.
		/// </summary>
		public FormPrintReceiptYear()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string	startup_path;

			startup_path = System.Windows.Forms.Application.StartupPath;
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = startup_path + @"\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_childlist_detail_year";
		}

		/// <summary>
		/// 사용된 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPrintReceiptYear));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBoxPurpose = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.buttonPrepare = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBoxPurpose);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(15, 13);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(472, 83);
			this.groupBox2.TabIndex = 11;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " 연말 정산 영수증";
			// 
			// textBoxPurpose
			// 
			this.textBoxPurpose.Location = new System.Drawing.Point(83, 55);
			this.textBoxPurpose.Name = "textBoxPurpose";
			this.textBoxPurpose.Size = new System.Drawing.Size(378, 21);
			this.textBoxPurpose.TabIndex = 8;
			this.textBoxPurpose.Text = "보육료 소득 공제 신청용";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(17, 59);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 17);
			this.label3.TabIndex = 7;
			this.label3.Text = "사용목적 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(18, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(435, 30);
			this.label1.TabIndex = 6;
			this.label1.Text = "목록에서 영수증 출력을 원하는 아동을 모두 선택후 오른쪽의 [영수증 출력] 버튼을 클릭해주십시오";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBox3);
			this.groupBox1.Controls.Add(this.checkBox2);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Controls.Add(this.comboBoxYear);
			this.groupBox1.Controls.Add(this.buttonPrepare);
			this.groupBox1.Location = new System.Drawing.Point(495, 13);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(311, 83);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "적용 년도";
			// 
			// checkBox3
			// 
			this.checkBox3.Location = new System.Drawing.Point(215, 18);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(90, 24);
			this.checkBox3.TabIndex = 8;
			this.checkBox3.Text = "특별 활동비";
			this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
			// 
			// checkBox2
			// 
			this.checkBox2.Location = new System.Drawing.Point(109, 18);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.TabIndex = 7;
			this.checkBox2.Text = "수익자 부담금";
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Location = new System.Drawing.Point(15, 19);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 6;
			this.checkBox1.Text = "보육료 수입";
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// comboBoxYear
			// 
			this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYear.Items.AddRange(new object[] {
															  "2006 년",
															  "2007 년",
															  "2008 년",
															  "2009 년",
															  "2010 년",
															  "2011 년",
															  "2012 년",
															  "2013 년",
															  "2014 년",
															  "2015 년",
															  "2016 년",
															  "2017 년",
															  "2018 년",
															  "2019 년",
															  "2020 년",
															  "2021 년",
															  "2022 년",
															  "2023 년",
															  "2024 년",
															  "2025 년",
															  "2026 년",
															  "2027 년",
															  "2028 년",
															  "2029 년",
															  "2030 년",
															  "2031 년",
															  "2032 년",
															  "2033 년",
															  "2034 년",
															  "2035 년",
															  "2036 년",
															  "2037 년",
															  "2038 년",
															  "2039 년",
															  "2040 년",
															  "2041 년",
															  "2042 년",
															  "2043 년",
															  "2044 년",
															  "2045 년",
															  "2046 년",
															  "2047 년",
															  "2048 년",
															  "2049 년",
															  "2050 년",
															  "2051 년",
															  "2052 년",
															  "2053 년",
															  "2054 년",
															  "2055 년",
															  "2056 년",
															  "2057 년",
															  "2058 년",
															  "2059 년",
															  "2060 년",
															  "2061 년",
															  "2062 년",
															  "2063 년",
															  "2064 년",
															  "2065 년",
															  "2066 년",
															  "2067 년",
															  "2068 년",
															  "2069 년",
															  "2070 년",
															  "2071 년",
															  "2072 년",
															  "2073 년",
															  "2074 년",
															  "2075 년",
															  "2076 년",
															  "2077 년",
															  "2078 년",
															  "2079 년",
															  "2080 년",
															  "2081 년",
															  "2082 년",
															  "2083 년",
															  "2084 년",
															  "2085 년",
															  "2086 년",
															  "2087 년",
															  "2088 년",
															  "2089 년",
															  "2090 년",
															  "2091 년",
															  "2092 년",
															  "2093 년",
															  "2094 년",
															  "2095 년",
															  "2096 년",
															  "2097 년",
															  "2098 년",
															  "2099 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(14, 47);
			this.comboBoxYear.MaxDropDownItems = 12;
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(139, 20);
			this.comboBoxYear.TabIndex = 0;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonPrepare
			// 
			this.buttonPrepare.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonPrepare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrepare.Location = new System.Drawing.Point(161, 45);
			this.buttonPrepare.Name = "buttonPrepare";
			this.buttonPrepare.Size = new System.Drawing.Size(136, 23);
			this.buttonPrepare.TabIndex = 5;
			this.buttonPrepare.Text = "영수증 출력";
			this.buttonPrepare.Click += new System.EventHandler(this.buttonPrepare_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_childlist_detail_year";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = @"C:\Project\zalveNix\code\zalveNix\bin\Debug\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(929, 415);
			this.dw_list.TabIndex = 9;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.DarkGray;
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Location = new System.Drawing.Point(0, 525);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(929, 31);
			this.label2.TabIndex = 7;
			this.label2.Text = "[보육료 대장] 에 수입이 기록된 아동만 영수증을 출력할 수 있습니다.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox2);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(929, 110);
			this.panel1.TabIndex = 12;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.DimGray;
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 110);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(929, 415);
			this.panel2.TabIndex = 13;
			// 
			// FormPrintReceiptYear
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(929, 556);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormPrintReceiptYear";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "연말정산 영수증 준비";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormPrintReceiptYear_Load);
			this.Activated += new System.EventHandler(this.FormPrintReceiptYear_Activated);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens one FormYearChild per row whose "check" column is "Y", and shows a warning if no
		/// row was ticked.
		/// </summary>
		private void buttonPrepare_Click(object sender, System.EventArgs e)
		{
			int	li_year;
			int	li_gubun = 0;
			int	li_row;
			int	li_show = 0;
			FormYearChild child;

			// Combo items start at 2006 in steps of one, so index 3 gives 2009.
			li_year = comboBoxYear.SelectedIndex + 2006;
			// Builds a bit flag from the checkboxes: checkBox1 = 1, checkBox2 = 2, checkBox3 = 4.
			// For example, checkBox1 with checkBox3 gives 5.
			if (checkBox1.Checked)
				li_gubun += 1;
			if (checkBox2.Checked)
				li_gubun += 2;
			if (checkBox3.Checked)
				li_gubun += 4;
			if (li_gubun == 0) {
				MessageBox.Show("보육료 수입 또는 수익자 부담금중 체크된 영역이 1 개 이상 있어야합니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// DataWindow rows are 1-based, so the loop runs from 1 through RowCount.
			for (li_row = 1;li_row < dw_list.RowCount+1;li_row ++) {
				if (dw_list.GetItemString(li_row, "check") == "Y") {
					child = new FormYearChild(li_year, Convert.ToInt32(dw_list.GetItemDouble(li_row, "childno")), li_gubun, textBoxPurpose.Text);
					child.Show();
					li_show ++;
				}
			}
			// 출력할 아동이 없음 ...
			if (li_show == 0)
				MessageBox.Show("연말 정산을 출력하시려는 아동을 목록에서 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void FormPrintReceiptYear_Load(object sender, System.EventArgs e)
		{
			// Setting the index raises SelectedIndexChanged, which loads the list for the current
			// year.
			comboBoxYear.SelectedIndex = DateTime.Now.Year - 2006;
		}

		/// <summary>
		/// Clears and refills dw_list. The first query sums non-9 charges for the boxes chosen
		/// among checkBox1 and checkBox2. The second query, run only when checkBox3 is set, adds
		/// each child's chargeGubun 9 charges to that child's row or creates a new row.
		/// </summary>
		private void readChild()
		{
			string	sqlSelect;
			int		li_row;
			int		li_year;
			OleDbDataReader dataReader;

			li_year = comboBoxYear.SelectedIndex + 2006;

			// The connection stays open across both queries and is closed at the end.
			if (oleDbConnection1.State == ConnectionState.Closed)
				oleDbConnection1.Open();

			sqlSelect = " select ";
			sqlSelect += "		childData.childno, childData.chname, classData.classname, ";
			// When only checkBox3 is set, this selects a constant 0, so every row of the first
			// query is skipped and the list comes only from the second query.
			if (checkBox1.Checked && !checkBox2.Checked)
				sqlSelect += "	sum(chargeData.chargeMoney + chargeData.chargeMoney2) ";
			else if (checkBox2.Checked && !checkBox1.Checked)
				sqlSelect += "	sum(chargeData.chargeEtcMoney) ";
			else if (checkBox1.Checked && checkBox2.Checked)
				sqlSelect += "	sum(chargeData.chargeMoney + chargeData.chargeMoney2 + chargeData.chargeEtcMoney) ";
			else
				sqlSelect += " 0 ";
			sqlSelect += "	from " + "		childTable" + FormZalveNixMain.is_postfix + " childData, "
				+ "classTable" + FormZalveNixMain.is_postfix + " classData, "
				+ "chargeTable" + FormZalveNixMain.is_postfix + " chargeData ";
			sqlSelect += " where ";
			sqlSelect += "		childData.classno = classData.classcode ";
			sqlSelect += "		and chargeData.chargeGubun <> 9 ";
			sqlSelect += "		and childData.noteid = ?";
			sqlSelect += "		and chargeData.childno = childData.childno ";
			sqlSelect += "		and chargeData.chargeDateYear = '" + li_year.ToString() + "' ";
			sqlSelect += "		and chargeData.noteid = ?";
			sqlSelect += "	group by ";						// 그룹을 설정
			sqlSelect += "		childData.childno, childData.chname, classData.classname ";
			sqlSelect += " order by ";
			sqlSelect += "		classData.classname asc, childData.chname asc ";

			oleDbCommand1 = new OleDbCommand(sqlSelect, oleDbConnection1);
			// OleDb binds "?" markers by position, not by name, so these two values fill the two
			// noteid markers in order. A null value is sent as an empty string.
			oleDbCommand1.Parameters.AddWithValue("@noteid1", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.Parameters.AddWithValue("@noteid2", FormZalveNixMain.is_password ?? "");
			dataReader = oleDbCommand1.ExecuteReader();

			// Reset clears the earlier list before rows are added.
			dw_list.Reset();
			while (dataReader.Read()) {
				// Children whose summed amount is zero are left out of the list.
				if (dataReader.GetInt32(3) != 0) {
					// InsertRow(0) appends a new row after the last one and returns its number.
					li_row = dw_list.InsertRow(0);
					dw_list.SetItemDouble(li_row, "childno", dataReader.GetInt32(0));
					dw_list.SetItemString(li_row, "cname", dataReader.GetString(1));
					dw_list.SetItemString(li_row, "classname", dataReader.GetString(2));
					dw_list.SetItemDouble(li_row, "money", dataReader.GetInt32(3));
				}
			}
			dataReader.Close();
			oleDbCommand1.Dispose();

			if (checkBox3.Checked) {
				sqlSelect = " select ";
				sqlSelect += "		childData.childno, childData.chname, classData.classname, ";
				sqlSelect += "	sum(chargeData.chargeMoney + chargeData.chargeMoney2) ";
				sqlSelect += "	from " + "		childTable" + FormZalveNixMain.is_postfix + " childData, "
					+ "classTable" + FormZalveNixMain.is_postfix + " classData, "
					+ "chargeTable" + FormZalveNixMain.is_postfix + " chargeData ";
				sqlSelect += " where ";
				sqlSelect += "		childData.classno = classData.classcode ";
				sqlSelect += "		and chargeData.chargeGubun = 9 ";
				sqlSelect += "		and childData.noteid = ?";
				sqlSelect += "		and chargeData.childno = childData.childno ";
				sqlSelect += "		and chargeData.chargeDateYear = '" + li_year.ToString() + "' ";
				sqlSelect += "		and chargeData.noteid = ?";
				sqlSelect += "	group by ";						// 그룹을 설정
				sqlSelect += "		childData.childno, childData.chname, classData.classname ";
				sqlSelect += " order by ";
				sqlSelect += "		classData.classname asc, childData.chname asc ";

				oleDbCommand1 = new OleDbCommand(sqlSelect, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@noteid1", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("@noteid2", FormZalveNixMain.is_password ?? "");
				dataReader = oleDbCommand1.ExecuteReader();

				while (dataReader.Read()) {
					// Looks for a row already made by the first query for this child. A result
					// above 0 is the matching row number.
					li_row = dw_list.FindRow("childNo = " + dataReader.GetInt32(0).ToString(), 1, dw_list.RowCount + 1);
					if (li_row > 0) {
						// Adds the chargeGubun 9 total to the amount already there. For example,
						// 300000 plus 50000 gives 350000.
						dw_list.SetItemDouble(li_row, "money", dw_list.GetItemDouble(li_row, "money") + dataReader.GetInt32(3));
					} else {
						li_row = dw_list.InsertRow(0);
						dw_list.SetItemDouble(li_row, "childno", dataReader.GetInt32(0));
						dw_list.SetItemString(li_row, "cname", dataReader.GetString(1));
						dw_list.SetItemString(li_row, "classname", dataReader.GetString(2));
						dw_list.SetItemDouble(li_row, "money", dataReader.GetInt32(3));
					}
				}
				dataReader.Close();
				oleDbCommand1.Dispose();
			}

			oleDbConnection1.Close();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readChild();
		}

		/// <summary>
		/// Reloads each time the form gets focus, for example after returning from a receipt
		/// window.
		/// </summary>
		private void FormPrintReceiptYear_Activated(object sender, System.EventArgs e)
		{
			readChild();
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// When the last checked box is cleared, it is checked again. That change raises this
			// handler once more, and this time it goes to the else branch and reloads the list.
			if (!checkBox1.Checked && !checkBox2.Checked && !checkBox3.Checked) {
				MessageBox.Show("수업료 구분 선택을 모두 해제할 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				checkBox1.Checked = true;
			} else
				readChild();
		}

		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Same rule as checkBox1: at least one box must stay checked, and re-checking this box
			// reloads the list.
			if (!checkBox1.Checked && !checkBox2.Checked && !checkBox3.Checked) {
				MessageBox.Show("수업료 구분 선택을 모두 해제할 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				checkBox2.Checked = true;
			} else
				readChild();
		}

		private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
		{
			// Same rule for checkBox3; re-checking it raises the handler again and reloads the
			// list.
			if (!checkBox1.Checked && !checkBox2.Checked && !checkBox3.Checked) {
				MessageBox.Show("수업료 구분 선택을 모두 해제할 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				checkBox3.Checked = true;
			} else
				readChild();
		}
	}
}
