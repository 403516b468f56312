/*
 * Shows one row per child for the year and month picked in the two combo boxes, with that month's
 * government subsidy record from the govMonth table filled in, and lets the user edit, insert,
 * delete and print those records. loadData rebuilds the grid in two steps: it lists children
 * joined to their classes, then runs a govMonth lookup for each row. A per-row row_status value
 * ties the handlers together. loadData marks rows that have a record as "N", dw_list_ItemChanged
 * turns edits into "U" or "I", and buttonSave_Click writes only "U" and "I" rows. Every action
 * that writes data opens the shared connection, closes it again and then calls loadData to rebuild
 * the grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace zalveNix
{
	/// <summary>
	/// 정부 보조금 대장 화면입니다.
	/// </summary>
	public class FormGovMonthList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonPrint;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.CheckBox checkBoxStatus;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.CheckBox checkBoxChild;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        bool ib_chk = false;

		private System.ComponentModel.Container components = null;

		public FormGovMonthList()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// The DataWindow library path is built from the startup directory at run time,
			// replacing the absolute path set in InitializeComponent.
			string work_dir = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			dw_list.LibraryList = work_dir + "\\zalvenix.pbl";
			// This overrides the "dw_charge_month" object assigned in InitializeComponent; it only
			// works because it runs after that call.
			dw_list.DataWindowObject = "dw_gov_month";		
		}

		/// <summary>
		/// Does the same setup as the parameterless constructor and also stores ab_chk in ib_chk.
		/// </summary>
		public FormGovMonthList(bool ab_chk)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string work_dir = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			dw_list.LibraryList = work_dir + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_gov_month";

			this.ib_chk = ab_chk;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormGovMonthList));
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.checkBoxStatus = new System.Windows.Forms.CheckBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.checkBoxChild = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxMonth
			// 
			this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMonth.Items.AddRange(new object[] {
															   "1 월",
															   "2 월",
															   "3 월",
															   "4 월",
															   "5 월",
															   "6 월",
															   "7 월",
															   "8 월",
															   "9 월",
															   "10 월",
															   "11 월",
															   "12 월"});
			this.comboBoxMonth.Location = new System.Drawing.Point(82, 10);
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(53, 20);
			this.comboBoxMonth.TabIndex = 14;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
			// 
			// comboBoxYear
			// 
			this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYear.Items.AddRange(new object[] {
															  "2005 년",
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
															  "207 년",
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
			this.comboBoxYear.Location = new System.Drawing.Point(10, 10);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
			this.comboBoxYear.TabIndex = 13;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_charge_month";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.VerticalScrollBar;
			this.dw_list.Size = new System.Drawing.Size(760, 624);
			this.dw_list.TabIndex = 11;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(684, 9);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(56, 23);
			this.buttonPrint.TabIndex = 15;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// checkBoxStatus
			// 
			this.checkBoxStatus.Checked = true;
			this.checkBoxStatus.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxStatus.Location = new System.Drawing.Point(140, 7);
			this.checkBoxStatus.Name = "checkBoxStatus";
			this.checkBoxStatus.Size = new System.Drawing.Size(218, 31);
			this.checkBoxStatus.TabIndex = 16;
			this.checkBoxStatus.Text = "졸업, 퇴소 아동도 나오도록 설정";
			this.checkBoxStatus.CheckedChanged += new System.EventHandler(this.checkBoxStatus_CheckedChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSave.Location = new System.Drawing.Point(624, 9);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(56, 23);
			this.buttonSave.TabIndex = 18;
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDelete.Location = new System.Drawing.Point(564, 9);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(56, 23);
			this.buttonDelete.TabIndex = 19;
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// checkBoxChild
			// 
			this.checkBoxChild.Checked = true;
			this.checkBoxChild.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxChild.Location = new System.Drawing.Point(347, 7);
			this.checkBoxChild.Name = "checkBoxChild";
			this.checkBoxChild.Size = new System.Drawing.Size(152, 30);
			this.checkBoxChild.TabIndex = 20;
			this.checkBoxChild.Text = "일반 아동 출력 안함";
			this.checkBoxChild.CheckedChanged += new System.EventHandler(this.checkBoxChild_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.checkBoxChild);
			this.panel1.Controls.Add(this.checkBoxStatus);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(760, 42);
			this.panel1.TabIndex = 21;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 42);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(760, 624);
			this.panel2.TabIndex = 22;
			// 
			// FormGovMonthList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(760, 666);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormGovMonthList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "정부 보조금 대장";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormGovMonthList_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Selects the current year and month, where year index 0 is 2005, so 2024 gives index 19.
		/// Each assignment raises SelectedIndexChanged and so calls loadData. The year assignment
		/// returns early because no month is selected yet, the month assignment loads the grid, and
		/// the explicit call at the end loads it once more.
		/// </summary>
		private void FormGovMonthList_Load(object sender, System.EventArgs e)
		{
			int y = DateTime.Now.Year;
			int m = DateTime.Now.Month;

			comboBoxYear.SelectedIndex  = y - 2005;
			comboBoxMonth.SelectedIndex = m - 1;


			this.loadData();
		}

		private void buttonRead_Click(object sender, System.EventArgs e)
		{
			this.loadData();
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception from the print dialog is reported to the user as a printer
				// connection problem.
				dw_list.PrintDialog();

			}
			catch(Exception)
			{
				MessageBox.Show("프린터 연결 상태를 확인해주십시오."
					,FormZalveNixMain.is_ezTitle
					,MessageBoxButtons.OK
					,MessageBoxIcon.Warning);

				return;
			}
		}

		/// <summary>
		/// Clears and refills dw_list for the selected year and month. It returns without doing
		/// anything until both combo boxes have a selection.
		/// </summary>
		private void loadData()
		{
			if(this.comboBoxYear.SelectedIndex < 0)
			{
				return;
			}

			if(this.comboBoxMonth.SelectedIndex < 0)
			{
				return;
			}

			string as_sql = "";
			int ll_row    = 0;

			// These index-to-value mappings mirror the item order in InitializeComponent, so index
			// 0 maps to 2005 and month index 0 maps to 1.
			int ai_year   = this.comboBoxYear.SelectedIndex  + 2005;
			int ai_month  = this.comboBoxMonth.SelectedIndex + 1;
			string as_month = "";

			// Pads the month to two digits so that yearMonth compares as yyyymm text; for example,
			// March 2024 gives "2024" + "03".
			if(ai_month < 10)
			{
				as_month = "0" + ai_month.ToString();
			}
			else
			{
				as_month = ai_month.ToString();
			}

			dw_list.Reset();

			// Writes the selected combo texts into the report title text object.
			dw_list.Modify("t_title.text = '< " + this.comboBoxYear.SelectedItem.ToString() + " " + this.comboBoxMonth.SelectedItem.ToString() + " 정부 보조금 대장 >'");

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			as_sql = " select ";
			as_sql += "		classData.classname, childData.childno, childData.chname, childData.chcaregb  ";
			as_sql += "	from ";
			// Table names carry FormZalveNixMain.is_postfix, so every query on this screen must
			// use the same suffix to reach the same tables.
			as_sql += "		childTable" + FormZalveNixMain.is_postfix + " childData, classTable" + FormZalveNixMain.is_postfix + " classData ";
			as_sql += " where ";
			as_sql += "		childData.classno = classData.classcode ";
			as_sql += "		and childData.noteid = ?";
			// When checkBoxStatus is cleared, only children whose chstatus is '1' are listed. When
			// checkBoxChild is checked, children whose chcaregb is '0101' are left out.
			if(this.checkBoxStatus.Checked == false)
			{
				as_sql += "		and childData.chstatus = '1' ";
			}
			if(this.checkBoxChild.Checked == true)
			{
				as_sql += "		and childData.chcaregb <> '0101' ";
			}
			as_sql += "		and childData.noteid = ?";
			as_sql += "		and classData.noteid = ?";

			// The three ? placeholders are positional, so three values are bound in order, each
			// set to FormZalveNixMain.is_password.
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(as_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid1", FormZalveNixMain.is_password);
			oleDbCommand1.Parameters.Add("noteid2", FormZalveNixMain.is_password);
			oleDbCommand1.Parameters.Add("noteid3", FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			while(oleDbDataReader1.Read())
			{
				// InsertRow(0) appends a row at the end. chargeno gets a temporary number here and
				// is renumbered after sorting.
				ll_row = dw_list.InsertRow(0);
				dw_list.SetItemDouble(ll_row, "chargeno", ll_row);
				dw_list.SetItemString(ll_row, "classname", oleDbDataReader1.GetString(0));
				dw_list.SetItemString(ll_row, "childname", oleDbDataReader1.GetString(2));
				dw_list.SetItemString(ll_row, "childadd",  oleDbDataReader1.GetString(3));
				dw_list.SetItemDouble(ll_row, "childno", oleDbDataReader1.GetInt32(1));
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();

			// Second pass: each listed child is looked up in govMonth for the chosen yearMonth. If
			// several records match, the last one read wins.
			for(int i = 1; i < dw_list.RowCount + 1; i++)
			{
				if(dw_list.IsItemNull(i, "childNo"))
				{
					dw_list.DeleteRow(i);
				}
				else
				{
					as_sql = " select ";
					as_sql += "		chargeMoney, gindex, chargedate ";
					as_sql += "	from ";
					as_sql += "		govMonth" + FormZalveNixMain.is_postfix + "";
					as_sql += " where ";
					as_sql += "		yearMonth = '" + ai_year.ToString() + as_month + "' ";
					as_sql += "		and childNo = " + dw_list.GetItemDouble(i, "childNo").ToString();
					as_sql += "		and noteid = ?";

					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(as_sql, oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbDataReader1 = oleDbCommand1.ExecuteReader();
					while(oleDbDataReader1.Read())
					{
						dw_list.SetItemDouble(i, "gindex", oleDbDataReader1.GetInt32(1));
						dw_list.SetItemDouble(i, "chargeMoney", oleDbDataReader1.GetInt32(0));
						dw_list.SetItemString(i, "chargedate", oleDbDataReader1.GetString(2));

						// chargedate2 exists only as a sort key. Rows with a positive amount sort
						// by their charge date, and rows with zero or a negative amount get
						// "99999999" so they sort after the dated ones.
						if(oleDbDataReader1.GetInt32(0) > 0)
						{
							dw_list.SetItemString(i, "chargedate2", oleDbDataReader1.GetString(2));
						}
						else
						{
							dw_list.SetItemString(i, "chargedate2", "99999999");
						}

						// Marks the row as holding a stored record, so a later edit turns it into
						// an update rather than an insert.
						dw_list.SetItemString(i, "row_status", "N");
					}
					oleDbDataReader1.Close();
					oleDbCommand1.Dispose();
				}
			}

			oleDbConnection1.Close();

			if(dw_list.RowCount > 0)
			{
				// After sorting, chargeno is rewritten as 1..n in display order. This is the
				// number shown in the delete prompt and in save error messages.
				dw_list.SetSort("chargedate2 a, childname a");
				dw_list.Sort();

				// 순서를 매긴다.
				for(int i = 1; i < dw_list.RowCount + 1; i++)
				{
					dw_list.SetItemDouble(i, "chargeno", i);
				}
			}
		}

		private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			loadData();
		}

		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Moves the row status on the first edit: "_" becomes "I" (new record) and "N" becomes "U"
		/// (changed record). Rows already marked "I" or "U" stay as they are.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if(dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "_")
			{
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "I");
			}
			if(dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
			{
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
			}
		}

		/// <summary>
		/// Deletes the govMonth record of the current row, matched by its gindex. Rows marked "I"
		/// or with no chargedate have no stored record, so they are refused with a message that
		/// points to the child information screen instead.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if(dw_list.RowCount == 0)
			{
				MessageBox.Show("삭제할 자료가 없습니다."
					,FormZalveNixMain.is_ezTitle
					,MessageBoxButtons.OK
					,MessageBoxIcon.Warning);

				return;
			}

			if(dw_list.CurrentRow < 1)
			{
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오."
					,FormZalveNixMain.is_ezTitle
					,MessageBoxButtons.OK
					,MessageBoxIcon.Warning);

				return;
			}

			if(dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I"){
				MessageBox.Show("정부 보조금 지원 기록이 없는 아동입니다.\r\n\r\n아동을 삭제하려면 [아동정보] 에서 [삭제] 를 클릭해주십시오."
					,FormZalveNixMain.is_ezTitle
					,MessageBoxButtons.OK
					,MessageBoxIcon.Warning);

				return;
			}

			if(dw_list.IsItemNull(dw_list.CurrentRow, "chargedate")){
				MessageBox.Show("정부 보조금 지원 기록이 없는 아동입니다.\r\n\r\n아동을 삭제하려면 [아동정보] 에서 [삭제] 를 클릭해주십시오."
					,FormZalveNixMain.is_ezTitle
					,MessageBoxButtons.OK
					,MessageBoxIcon.Warning);

				return;
			}

			string as_sql = "";

			// The connection is opened before the confirmation prompt. The No branch closes it
			// again before returning.
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			if(MessageBox.Show("[" + dw_list.GetItemDouble(dw_list.CurrentRow, "chargeno").ToString() + "] 번 자료를 정말 삭제하시겠습니까 ?\r\n\r\n삭제 내용이 현금 출납부에 바로 반영되어 현금 출납부의 금액이 재조정됩니다.\r\n\r\n수입 결의서를 이미 출력하셨다면 삭제후 새로 출력해주십시오."
				,FormZalveNixMain.is_ezTitle
				,MessageBoxButtons.YesNo
				,MessageBoxIcon.Question) == DialogResult.No){
				oleDbConnection1.Close();
				
				return;
			}

			as_sql = " delete ";
			as_sql += "		from govMonth" + FormZalveNixMain.is_postfix + " ";
			as_sql += " where ";
			as_sql += "		gindex = " + dw_list.GetItemDouble(dw_list.CurrentRow, "gindex").ToString();
			as_sql += "		and noteid = ?";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(as_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다."
				,FormZalveNixMain.is_ezTitle
				,MessageBoxButtons.OK
				,MessageBoxIcon.Warning);

			// Reloads the grid so that the deleted row's fields are cleared and the rows are
			// renumbered.
			loadData();
		}

		/// <summary>
		/// Validates and then writes every "U" and "I" row. Validation checks all rows first and
		/// stops at the first invalid one, so no row is written when any check fails.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			int ci = 0;
			int ai_month  = this.comboBoxMonth.SelectedIndex + 1;

			// AcceptText commits a pending cell edit, which raises ItemChanged and updates
			// row_status before the loop reads it.
			this.dw_list.AcceptText();

			for(int i = 1; i < dw_list.RowCount + 1; i++)
			{
				// ci counts every row, not only changed ones, so the "nothing to save" message
				// appears only when the grid is empty.
				ci ++;

				if(dw_list.GetItemString(i, "row_status") == "U" || dw_list.GetItemString(i, "row_status") == "I")
				{
					if(dw_list.IsItemNull(i, "chargeDate"))
					{
						MessageBox.Show(dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 지원 일자 입력이 올바르지않습니다.\r\n\r\n확인 후 다시 저장해주십시오."
							,FormZalveNixMain.is_ezTitle
							,MessageBoxButtons.OK
							,MessageBoxIcon.Warning);

						return;
					}
					
					// chargeDate must be exactly 8 characters long; IndexOf(" ") > 0 also rejects
					// a space found after the first character.
					if(dw_list.GetItemString(i, "chargeDate").Length != 8)
					{
						MessageBox.Show(dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 지원 일자 입력이 올바르지않습니다.\r\n\r\n확인 후 다시 저장해주십시오."
							,FormZalveNixMain.is_ezTitle
							,MessageBoxButtons.OK
							,MessageBoxIcon.Warning);

						return;						
					}

					if(dw_list.GetItemString(i, "chargeDate").IndexOf(" ") > 0)
					{
						MessageBox.Show(dw_list.GetItemDouble(i, "chargeNo").ToString() + " 번 지원 일자 입력이 올바르지않습니다.\r\n\r\n확인 후 다시 저장해주십시오."
							,FormZalveNixMain.is_ezTitle
							,MessageBoxButtons.OK
							,MessageBoxIcon.Warning);

						return;						
					}
				}
			}

			if(ci == 0)
			{
				MessageBox.Show("저장할 자료가 없습니다."
					,FormZalveNixMain.is_ezTitle
					,MessageBoxButtons.OK
					,MessageBoxIcon.Warning);

				return;
			}

			string as_sql = "";

			int ai_year   = this.comboBoxYear.SelectedIndex  + 2005;

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}


			for(int i = 1; i < dw_list.RowCount + 1; i++)
			{
				// "N" and "_" rows are unchanged or have no record, so they are skipped.
				if(dw_list.GetItemString(i, "row_status") == "N" || dw_list.GetItemString(i, "row_status") == "_")
				{
					// 저장대상 아님
				}
				else
				{
					if(dw_list.GetItemString(i, "row_status") == "U")
					{
						// Updates by gindex with the new date and amount. The date is passed as a
						// parameter, while the amount and the key are written into the SQL text.
						as_sql = " update ";
						as_sql += "		govMonth" + FormZalveNixMain.is_postfix + " ";
						as_sql += "	set ";
						as_sql += "		chargeDate = ?, ";
						as_sql += "		chargeMoney = " + dw_list.GetItemDouble(i, "chargeMoney").ToString();
						as_sql += " where ";
						as_sql += "		gindex = " + dw_list.GetItemDouble(i, "gindex").ToString();

						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(as_sql, oleDbConnection1);
						oleDbCommand1.Parameters.Add("chargeDate", dw_list.GetItemString(i, "chargeDate"));
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();
					}
					else if(dw_list.GetItemString(i, "row_status") == "I")
					{
						// The seven positional parameters must be added in the same order as the
						// column list.
						as_sql = " insert into govMonth" + FormZalveNixMain.is_postfix + " ";
						as_sql += "		(childno, chargedate, classname, childadd, chargemoney, noteid, yearMonth) ";
						as_sql += "	values ";
						as_sql += "		(?, ?, ?, ?, ?, ?, ?) ";

						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(as_sql, oleDbConnection1);
						oleDbCommand1.Parameters.Add("childno", dw_list.GetItemDouble(i, "childno"));
						oleDbCommand1.Parameters.Add("chargedate", dw_list.GetItemString(i, "chargedate"));
						oleDbCommand1.Parameters.Add("classname", dw_list.GetItemString(i, "classname"));
						oleDbCommand1.Parameters.Add("childadd", dw_list.GetItemString(i, "childadd"));
						oleDbCommand1.Parameters.Add("chargemoney", dw_list.GetItemDouble(i, "chargemoney"));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

						// Builds yearMonth in the same yyyymm form that loadData queries: November
						// 2024 gives "202411", and March 2024 gives "2024" + "0" + "3" = "202403".
						if(ai_month > 9)
						{
							oleDbCommand1.Parameters.Add("yearMonth", ai_year.ToString() + ai_month.ToString());
						}
						else
						{
							oleDbCommand1.Parameters.Add("yearMonth", ai_year.ToString() + "0" + ai_month.ToString());
						}

						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();
					}
				}
			}

			oleDbConnection1.Close();

			MessageBox.Show("저장하였습니다."
				,FormZalveNixMain.is_ezTitle
				,MessageBoxButtons.OK
				,MessageBoxIcon.Warning);

			// Reloading sets the saved rows back to "N" and refreshes gindex for newly inserted
			// records.
			this.loadData();
		}

		private void checkBoxChild_CheckedChanged(object sender, System.EventArgs e)
		{
			this.loadData();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.loadData();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.loadData();
		}
	}
}
