/*
 * Lists one month's children with their class, charge date and amount in a DataWindow, and writes
 * edited rows back to the charge table. loadData fills the list from the child and class tables,
 * filtered by the shared noteid value. A checkbox picks the filter: current status, or a leave
 * date after the chosen month. The year, month, type and status controls each call loadData again.
 * On save, each row is checked, updated in the charge table, and the note balance is adjusted by
 * the change in amount; then the list and the main form are refreshed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
	
namespace zalveNix
{
	public class FormAutoCharge : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private Sybase.DataWindow.DataWindowControl dw_excel;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.CheckBox checkBoxStatus;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.CheckBox checkBoxGroup;
		/// <summary>
		/// Set only by the second constructor from its argument.
		/// </summary>
		bool ib_chk			= false;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True only while FormAutoCharge_Load sets the combo indices, so the year and month
		/// handlers skip their reload then.
		/// </summary>
		bool ib_load = false;

		public FormAutoCharge()
		{
			// Must run first because it creates the controls; it also sets a fixed designer
			// library path, which the next lines replace with the path under the startup folder.
			InitializeComponent();
			string appPath		= Application.StartupPath;
			this.oleDbConnection1.ConnectionString 	= FormZalveNixMain.is_cs;

			this.dw_list.LibraryList 		= appPath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject 	= "dw_auto_charge";
		}
	
		public FormAutoCharge(bool ab_chk)
		{
			InitializeComponent();
			string appPath		= Application.StartupPath;
			this.oleDbConnection1.ConnectionString 	= FormZalveNixMain.is_cs;

			this.dw_list.LibraryList 		= appPath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject 	= "dw_charge_month";

			// This second DataWindow is created here but never added to Controls, so it stays
			// hidden.
			this.dw_excel					= new Sybase.DataWindow.DataWindowControl();
			this.dw_excel.LibraryList 		= appPath + "\\zalvenix.pbl";
			this.dw_excel.DataWindowObject 	= "dw_charge_month_excel";

			ib_chk	= ab_chk;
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
		private void InitializeComponent()
		{
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.checkBoxStatus = new System.Windows.Forms.CheckBox();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.checkBoxGroup = new System.Windows.Forms.CheckBox();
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
			this.comboBoxMonth.Location = new System.Drawing.Point(75, 11);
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
			this.comboBoxYear.Location = new System.Drawing.Point(9, 11);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(64, 20);
			this.comboBoxYear.TabIndex = 13;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_auto_charge";
			this.dw_list.LibraryList = "E:" + "\\" + "Project" + "\\" + FormZalveNixMain.is_ezTitle + "\\" + "code" + "\\" + "zalveNix" + "\\" +
				"bin" + "\\" + "Debug" + "\\" + "zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(8, 59);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(456, 600);
			this.dw_list.TabIndex = 11;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// checkBoxStatus
			// 
			this.checkBoxStatus.Checked = true;
			this.checkBoxStatus.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxStatus.Location = new System.Drawing.Point(9, 37);
			this.checkBoxStatus.Name = "checkBoxStatus";
			this.checkBoxStatus.Size = new System.Drawing.Size(176, 19);
			this.checkBoxStatus.TabIndex = 16;
			this.checkBoxStatus.Text = "이번달 졸업, 퇴소도 출력";
			this.checkBoxStatus.CheckedChanged += new System.EventHandler(this.checkBoxStatus_CheckedChanged);
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] {
															  "보육료 수입",
															  "수익자 부담금"});
			this.comboBoxType.Location = new System.Drawing.Point(130, 11);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(99, 20);
			this.comboBoxType.TabIndex = 17;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(414, 8);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(50, 23);
			this.buttonSave.TabIndex = 18;
			this.buttonSave.Text = "저 장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(361, 8);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(50, 23);
			this.buttonDelete.TabIndex = 19;
			this.buttonDelete.Text = "삭 제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = FormZalveNixMain.is_ezTitle + "_월별보육료";
			this.saveFileDialog1.Filter = "엑셀파일|*.xls";
			// 
			// checkBoxGroup
			// 
			this.checkBoxGroup.Checked = true;
			this.checkBoxGroup.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxGroup.Location = new System.Drawing.Point(180, 37);
			this.checkBoxGroup.Name = "checkBoxGroup";
			this.checkBoxGroup.Size = new System.Drawing.Size(272, 19);
			this.checkBoxGroup.TabIndex = 20;
			this.checkBoxGroup.Text = "수납 일자 같은 경우 현금출납부에 그룹";
			// 
			// FormAutoCharge
			// 
			this.ClientSize = new System.Drawing.Size(472, 666);
			this.Controls.Add(this.checkBoxGroup);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.comboBoxType);
			this.Controls.Add(this.checkBoxStatus);
			this.Controls.Add(this.comboBoxMonth);
			this.Controls.Add(this.comboBoxYear);
			this.Controls.Add(this.dw_list);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAutoCharge";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "월별 보육료 일괄 저장";
			this.Load += new System.EventHandler(this.FormAutoCharge_Load);
			this.Closed += new System.EventHandler(this.FormAutoCharge_Closed);
			this.ResumeLayout(false);

		}
		#endregion
		
		private void FormAutoCharge_Load(object sender, System.EventArgs e)
		{
			// Setting SelectedIndex below raises SelectedIndexChanged; the flag keeps the year and
			// month handlers from reloading meanwhile.
			ib_load	= true;
			int		y		= System.DateTime.Now.Year;
			int		m		= System.DateTime.Now.Month;
			// The year list starts at 2005, so index is year minus 2005, e.g. 2024 gives index 19.
			comboBoxYear.SelectedIndex		= y - 2005;
			comboBoxMonth.SelectedIndex
									= m - 1;
			comboBoxType.SelectedIndex
									= 0;
	
			loadData();
			ib_load	= false;
		}

		private void loadData()
		{
			string	sqlStr			= "";
			int		insertRow		= 0;
			// Builds sy as yyyyMM00: for 2024 and month 3, "20243" has length 5, gets a zero
			// inserted to "202403", then "00" gives "20240300"; month 11 gives "20241100"
			// directly.
			int		y		= comboBoxYear.SelectedIndex		+ 2005;
			int		m		= comboBoxMonth.SelectedIndex		+ 1;
			string	sy				= y.ToString() + 
									  m.ToString();
			if (sy.Length == 5) 
				sy					= y.ToString() + "0" +
									  m.ToString();
			sy						= sy + "00";

			// Redraw stays off while rows are rebuilt and sorted, and is turned back on at the
			// end.
			this.dw_list.SetRedrawOff();

			this.dw_list.Reset();


			if(this.oleDbConnection1.State.Equals(ConnectionState.Closed))	//데이터 베이스와의 연결이 끊겨있는 상태라면
			{
				this.oleDbConnection1.Open();						// 연결을 연다.
			}
			
			sqlStr		= 
										" select ";
			sqlStr		= sqlStr +
									  "			classData.classname, childData.chsidate, childData.chpincome, childData.chname ";
			sqlStr		= sqlStr +
									  "		from ";
			sqlStr		= sqlStr +
									  "		childTable" + FormZalveNixMain.is_postfix + " childData, classTable" + FormZalveNixMain.is_postfix + " classData ";
			sqlStr		= sqlStr +
									  "		where ";
			sqlStr		= sqlStr +
									  " 	childData.classno 	= classData.classcode ";
			sqlStr	= sqlStr +
									  "		and childData.noteid		= ? ";
			// Unchecked keeps only children with status '1'. Checked keeps those with a blank
			// leave date or one that compares as a string above sy. For example, "20240301" passes
			// for March 2024, so children who leave during the month stay listed.
			if (checkBoxStatus.Checked == false)
				sqlStr	= sqlStr +
									  "		and childData.chstatus		= '1' ";
			else
				sqlStr	= sqlStr +
									  "		and (childData.choutdate = ' ' or childData.choutdate > '" + sy + "') ";


			this.oleDbCommand1					= new OleDbCommand(sqlStr, this.oleDbConnection1);
			// OleDb binds "?" placeholders by position, not by name, so this single parameter
			// fills the one noteid placeholder; a null value becomes an empty string.
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader odr					= this.oleDbCommand1.ExecuteReader();
			
			while (odr.Read())
			{
				// InsertRow(0) adds the row at the end and returns its row number, which the
				// setters below use.
				insertRow				= this.dw_list.InsertRow(0);

				// The charge date is the chosen yyyyMM plus the child's stored day, e.g. "202403"
				// + "15" = "20240315".
				this.dw_list.SetItemString(insertRow, "chargedate"		, 
					sy.Substring(0, 6) + odr.GetString(1));
				this.dw_list.SetItemString(insertRow, "classname"		, 
					odr.GetString(0));
				this.dw_list.SetItemString(insertRow, "childname"		, 
					odr.GetString(3));

				this.dw_list.SetItemDouble(insertRow, "chargemoney"		, 
					odr.GetInt32(2));
			}

			odr.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			// DataWindow rows are numbered from 1 to RowCount. A space in a charge date means the
			// child's stored day was blank. The hint is shown at most once per load because of the
			// break.
			for (int i = 1; i < this.dw_list.RowCount + 1; i++) {
				if (this.dw_list.GetItemString(i, "chargedate").IndexOf(" ") > -1) {
					System.Windows.Forms.MessageBox.Show
								("[아동 관리] -> [아동 정보] 에서 [보육료 납부일] 과 [보육료 납부액] 을 설정하시면 자동 입력됩니다.",
									FormZalveNixMain.is_ezTitle,
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);
					break;
				}
			}
			if (dw_list.RowCount > 0) {				// 열 정렬
				this.dw_list.SetSort("chargedate a, childname a");
				this.dw_list.Sort();
			}
			this.dw_list.SetRedrawOn();
		}
		
	
		private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			loadData();
		}
	
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			loadData();
		}
	
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
	
		}
	
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if (this.dw_list.RowCount == 0) {
				System.Windows.Forms.MessageBox.Show
								("삭제할 자료가 없습니다.",
									FormZalveNixMain.is_ezTitle,
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);
				return;
			}
			if (this.dw_list.CurrentRow < 1) {
				System.Windows.Forms.MessageBox.Show
								("삭제할 자료를 우선 선택해주십시오.",
									FormZalveNixMain.is_ezTitle,
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);
				return;
			}
			// Removes the row from the list only; no SQL runs here, so the deleted row is simply
			// not updated on the next save.
			this.dw_list.DeleteRow(this.dw_list.CurrentRow);
		}
	
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// Commits any edit still pending in the list so the checks and updates below read the
			// typed value.
			this.dw_list.AcceptText();
			if (this.dw_list.RowCount == 0) {
				System.Windows.Forms.MessageBox.Show
								("저장할 자료가 없습니다.",
									FormZalveNixMain.is_ezTitle,
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);
				return;
			}
			// Every row must hold exactly eight characters with no space, e.g. "20240415", before
			// anything is written; the first bad row stops the save with its chargeNo in the
			// message.
			for (int i = 1; i < this.dw_list.RowCount + 1; i++) {
				if (this.dw_list.GetItemString(i, "chargeDate").Length != 8) {
					System.Windows.Forms.MessageBox.Show
									(this.dw_list.GetItemDouble(i, "chargeNo").ToString() + 
									 " 번 수납 일자 입력이 올바르지않습니다." +
										"\r\n\r\n확인 후 다시 저장해주십시오." + 
										"\r\n\r\n예) 2008/04/20",
										FormZalveNixMain.is_ezTitle,
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
					return;
				}
				if (this.dw_list.GetItemString(i, "chargeDate").IndexOf(" ") > -1) {
					System.Windows.Forms.MessageBox.Show
									(this.dw_list.GetItemDouble(i, "chargeNo").ToString() + 
									 " 번 수납 일자 입력이 올바르지않습니다." +
									 "\r\n\r\n확인 후 다시 저장해주십시오." + 
									 "\r\n\r\n예) 2008/04/20",
									FormZalveNixMain.is_ezTitle,
									MessageBoxButtons.OK,
									MessageBoxIcon.Warning);
					return;
				}
			}
			string					sqlStr			= "";
			string					inId			= "";
			string					ye				= "";

			int						tmpInt			= 0;

			if (this.oleDbConnection1.State.Equals(ConnectionState.Closed))	//데이터 베이스와의 연결이 끊겨있는 상태라면
			{
				this.oleDbConnection1.Open();						// 연결을 연다.
			}

			for (int i = 1; i < this.dw_list.RowCount + 1; i++) {
				ye							= this.dw_list.GetItemDouble(i, "chargeIndex").ToString();
				sqlStr						= " update ";
				sqlStr						= sqlStr +
									  "		chargeTable" + FormZalveNixMain.is_postfix + " ";
				sqlStr						= sqlStr +
									  "	set ";
				// Both branches set the same date, payClass and month columns. Type 0 writes the
				// money text and amount to chargeMoneyText and chargeMoney; the other type writes
				// them to chargeEtcMoneyText and chargeEtcMoney. The amount and chargeIndex are
				// pasted into the SQL text, not bound.
				if (this.comboBoxType.SelectedIndex == 0) {
					sqlStr					= sqlStr +
									  "		chargeDateYear 			= ?, ";
					sqlStr					= sqlStr +
									  "		chargeDateMonth 		= ?, ";
					sqlStr					= sqlStr +
									  "		chargeDateDay	 		= ?, ";
					sqlStr					= sqlStr +
									  "		payClass 				= ?, ";
					sqlStr					= sqlStr +
									  "		chargeMonth 			= ?, ";
					sqlStr					= sqlStr +
									  "		chargeMoneyText 		= ?, ";
					sqlStr					= sqlStr +
									  "		chargeMoney 			= " + this.dw_list.GetItemDouble(i, "chargeMoney");
				} else {
					sqlStr					= sqlStr +
									  "		chargeDateYear 			= ?, ";
					sqlStr					= sqlStr +
									  "		chargeDateMonth 		= ?, ";
					sqlStr					= sqlStr +
									  "		chargeDateDay	 		= ?, ";
					sqlStr					= sqlStr +
									  "		payClass 				= ?, ";
					sqlStr					= sqlStr +
									  "		chargeMonth 			= ?, ";
					sqlStr					= sqlStr +
									  "		chargeEtcMoneyText 		= ?, ";
					sqlStr					= sqlStr +
									  "		chargeEtcMoney 			= " + this.dw_list.GetItemDouble(i, "chargeMoney");
				} 
				sqlStr						= sqlStr + 
						 				  "	where ";
				sqlStr						= sqlStr +
									  "		chargeIndex = " + ye;
				sqlStr						= sqlStr +
									  "		and noteid 		= ? ";
		
		
				this.oleDbCommand1			= new OleDbCommand(sqlStr, this.oleDbConnection1);
				// These seven AddWithValue calls must stay in the same order as the seven "?"
				// marks above, since OleDb matches them by position. The date "20240415" is split
				// into "2024", "04" and "15".
				this.oleDbCommand1.Parameters.AddWithValue("@chargeDateYear", this.dw_list.GetItemString(i, "chargeDate").Substring(0, 4));
				this.oleDbCommand1.Parameters.AddWithValue("@chargeDateMonth", this.dw_list.GetItemString(i, "chargeDate").Substring(4, 2));
				this.oleDbCommand1.Parameters.AddWithValue("@chargeDateDay", this.dw_list.GetItemString(i, "chargeDate").Substring(6, 2));
				this.oleDbCommand1.Parameters.AddWithValue("@payClass", this.dw_list.GetItemString(i, "childadd") ?? "");
				this.oleDbCommand1.Parameters.AddWithValue("@chargeMonth", this.dw_list.GetItemString(i, "c_month") ?? "");
				// The money text is the month and day part of the date, e.g. "0415".
				this.oleDbCommand1.Parameters.AddWithValue("@chargeMoneyText", this.dw_list.GetItemString(i, "chargeDate").Substring(4, 4));
				this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
				this.oleDbCommand1.ExecuteNonQuery();
				this.oleDbCommand1.Dispose();

				try {
					// The difference between the edited and original amounts is added to
					// noteMoney, e.g. 150000 - 120000 adds 30000. Any exception in this step is
					// caught, and the loop goes on to the next row.
					tmpInt				= Convert.ToInt32(this.dw_list.GetItemDouble(i, "chargemoney") - 
									   this.dw_list.GetItemDouble(i, "o_chargemoney"));
					sqlStr					= " update ";
					sqlStr					= sqlStr +
									  "		noteData" + FormZalveNixMain.is_postfix + " ";
					sqlStr					= sqlStr +
									  "	set ";
					sqlStr					= sqlStr +
									  "		noteMoney 	= noteMoney + " + tmpInt.ToString();
					sqlStr					= sqlStr + 
											  "	where ";
					sqlStr					= sqlStr +
									  "		noteNo = " + inId;
					sqlStr					= sqlStr +
									  "		and noteid 		= ? ";
			
			
					this.oleDbCommand1			= new OleDbCommand(sqlStr, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
					this.oleDbCommand1.ExecuteNonQuery();
					this.oleDbCommand1.Dispose();
					
				} catch (Exception msg) {
					string	mm		= msg.Message;
				}
			}

			this.oleDbConnection1.Close();
			
			System.Windows.Forms.MessageBox.Show
							("정정하였습니다.",
								FormZalveNixMain.is_ezTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
			// The reload shows the saved state.
			loadData();
			((FormZalveNixMain) this.MdiParent).readDw();
		}
	
		private void FormAutoCharge_Closed(object sender, System.EventArgs e)
		{
	
		}
	
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skipped during Load so that setting the initial index does not trigger a reload.
			if (ib_load)	return;
			loadData();
		}
	
		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ib_load)	return;
			loadData();
		}

		
	}
}
