namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Text;
	using System.Diagnostics;
	using System.Data.OleDb;
	using WinForms = System.Windows.Forms;

	/// <summary>
	/// The grid dw_list is the only working copy of the charge data. Each time a load or save runs,
	/// it turns the combo boxes' selected indexes into a year, a month and a type.
	/// </summary>
	public class FormChargeInput : WinForms.Form
	{
		/// <summary>
		/// Index 0..11 stands for months 1..12. The code adds 1 to SelectedIndex rather than
		/// parsing the item text.
		/// </summary>
		private WinForms.ComboBox comboBoxMonth;
		/// <summary>
		/// Index i stands for year 2005 + i, so this item list and the offset 2005 used throughout
		/// must change together.
		/// </summary>
		private WinForms.ComboBox comboBoxYear;
		/// <summary>
		/// Grid columns used here are chno, chname, chcaregb and chjumin from childTable, plus
		/// chargeIndex, chmoney, chdate, o_chmoney, o_chdate and row_status filled from
		/// chargeTable. Rows are addressed 1-based.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		private WinForms.GroupBox groupBox1;
		private WinForms.Button buttonSave;
		/// <summary>
		/// When checked, the child query lists only rows with chstatus '1'.
		/// </summary>
		private WinForms.CheckBox checkBoxStatus;
		/// <summary>
		/// When checked, the child query leaves out chcaregb values '0201' and '0202'.
		/// </summary>
		private WinForms.CheckBox checkBoxChargb;
		/// <summary>
		/// Each loader and the save open this connection only when it is Closed and close it again
		/// when they finish.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced by a new command for every statement and disposed after use; the designer
		/// instance is only the first value.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		/// <summary>
		/// loadFirstName replaces the designer's month items at load with an all-children entry at
		/// index 0, then one "X**" entry per distinct first character. Any index above 0 filters
		/// the grid by that character.
		/// </summary>
		private WinForms.ComboBox comboBoxFirstName;
		private WinForms.Label label1;
		/// <summary>
		/// Shows the grid's row count after each load.
		/// </summary>
		private WinForms.Label labelCount;
		/// <summary>
		/// Index 0 selects the sCode 111 path (chargeMoney, cashTableNoteNo); index 1 selects sCode
		/// 112 (chargeEtcMoney, cashTableNoteNo2). Loading and saving both branch on this index.
		/// </summary>
		private WinForms.ComboBox comboBoxType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Replaces the designer's fixed library path with zalvenix.pbl next to the executable. It
		/// also takes the connection string from the main form.
		/// </summary>
		public FormChargeInput()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string exePath = WinForms.Application.StartupPath;
			// Read from the main form's static field. It must be set before Load, because the
			// loaders open this connection right away.
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			// StartupPath is the folder of the running executable, so the library has to sit
			// beside it.
			this.dw_list.LibraryList = exePath+@"\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_charge_input";
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxMonth = new WinForms.ComboBox();
			this.comboBoxYear = new WinForms.ComboBox();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonSave = new WinForms.Button();
			this.checkBoxStatus = new WinForms.CheckBox();
			this.checkBoxChargb = new WinForms.CheckBox();
			this.groupBox1 = new WinForms.GroupBox();
			this.comboBoxFirstName = new WinForms.ComboBox();
			this.label1 = new WinForms.Label();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.labelCount = new System.Windows.Forms.Label();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxMonth
			// 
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
			this.comboBoxMonth.Location = new System.Drawing.Point(88, 16);
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(69, 20);
			this.comboBoxMonth.TabIndex = 14;
			this.comboBoxMonth.Text = "00 월";
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
			// 
			// comboBoxYear
			// 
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
			this.comboBoxYear.Location = new System.Drawing.Point(16, 16);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
			this.comboBoxYear.TabIndex = 13;
			this.comboBoxYear.Text = "2006 년";
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_charge_input";
			this.dw_list.LibraryList = @"C:\Project\zalveNix\code\zalveNix\bin\Debug\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(8, 120);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(312, 464);
			this.dw_list.TabIndex = 11;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(192, 592);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(128, 23);
			this.buttonSave.TabIndex = 10;
			this.buttonSave.Text = "현재 내용 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// checkBoxStatus
			// 
			this.checkBoxStatus.Checked = true;
			this.checkBoxStatus.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxStatus.Location = new System.Drawing.Point(168, 44);
			this.checkBoxStatus.Name = "checkBoxStatus";
			this.checkBoxStatus.Size = new System.Drawing.Size(138, 24);
			this.checkBoxStatus.TabIndex = 15;
			this.checkBoxStatus.Text = "졸업, 퇴소 출력안함";
			this.checkBoxStatus.CheckedChanged += new System.EventHandler(this.checkBoxStatus_CheckedChanged);
			// 
			// checkBoxChargb
			// 
			this.checkBoxChargb.Checked = true;
			this.checkBoxChargb.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxChargb.Location = new System.Drawing.Point(16, 44);
			this.checkBoxChargb.Name = "checkBoxChargb";
			this.checkBoxChargb.Size = new System.Drawing.Size(154, 24);
			this.checkBoxChargb.TabIndex = 16;
			this.checkBoxChargb.Text = "저소득 1,2 층 출력안함";
			this.checkBoxChargb.CheckedChanged += new System.EventHandler(this.checkBoxChargb_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxStatus);
			this.groupBox1.Controls.Add(this.comboBoxFirstName);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.comboBoxMonth);
			this.groupBox1.Controls.Add(this.comboBoxYear);
			this.groupBox1.Controls.Add(this.checkBoxChargb);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 72);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// comboBoxFirstName
			// 
			this.comboBoxFirstName.Items.AddRange(new object[] {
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
			this.comboBoxFirstName.Location = new System.Drawing.Point(226, 16);
			this.comboBoxFirstName.Name = "comboBoxFirstName";
			this.comboBoxFirstName.Size = new System.Drawing.Size(77, 20);
			this.comboBoxFirstName.TabIndex = 17;
			this.comboBoxFirstName.Text = "전체 아동";
			this.comboBoxFirstName.SelectedIndexChanged += new System.EventHandler(this.comboBoxFirstName_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(165, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 14);
			this.label1.TabIndex = 18;
			this.label1.Text = "아동 찾기";
			// 
			// labelCount
			// 
			this.labelCount.Location = new System.Drawing.Point(8, 592);
			this.labelCount.Name = "labelCount";
			this.labelCount.TabIndex = 18;
			this.labelCount.Text = "[총 0 명]";
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] { "부모님에게 받은 [보육료 수입] 입력", "입소료, 활동비 등의 [수익자 부담급] 입력" });
			this.comboBoxType.Location = new System.Drawing.Point(8, 88);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(312, 20);
			this.comboBoxType.TabIndex = 19;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// FormChargeInput
			// 
			this.ClientSize = new System.Drawing.Size(328, 622);
			this.Controls.Add(this.comboBoxType);
			this.Controls.Add(this.labelCount);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.buttonSave);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChargeInput";
			this.StartPosition = WinForms.FormStartPosition.CenterScreen;
			this.Text = "보육료 작성";
			this.Load += new System.EventHandler(this.FormChargeInput_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Changing the year reloads the grid without asking, so unsaved edits in the grid are
		/// discarded.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			loadDw();
		}

		/// <summary>
		/// The month works the same way: any pending edits are dropped by the reload.
		/// </summary>
		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			loadDw();
		}
		
		private void FormChargeInput_Load(object sender, System.EventArgs e)
		{
			int year = DateTime.Now.Year;
			int month = DateTime.Now.Month;
			
			// Each assignment that changes an index raises SelectedIndexChanged, so the grid
			// reloads once per line. The first reload reads the month as 0 ("00"), and the first
			// two run loadDw112 because the type index is still -1. Example: 2024 gives index 19;
			// a year outside 2005..2099 gives an index the combo box rejects with
			// ArgumentOutOfRangeException.
			this.comboBoxYear.SelectedIndex = year - 2005;
			this.comboBoxMonth.SelectedIndex = month-1;
			this.comboBoxType.SelectedIndex = 0;
			
			// Runs after the grid loads. It rebuilds comboBoxFirstName while that box's index is
			// -1, so no name filter applies to the first grid.
			loadFirstName();
		}

		private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			DialogResult function_result;

			// The checkbox has already changed state when this asks. Answering No keeps the new
			// state but also the old grid, so the grid does not match the checkbox until the next
			// reload.
			function_result = MessageBox.Show("현재 화면을 새로 읽어도 되겠습니까 ?\r\n\r\n현재 화면을 새로 읽어오면 작성중인 내용이 지워집니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(function_result == DialogResult.No) return;
			
			loadDw();
		}

		/// <summary>
		/// Same confirmation and reload as checkBoxStatus, applied to the care-class filter.
		/// </summary>
		private void checkBoxChargb_CheckedChanged(object sender, System.EventArgs e)
		{
			DialogResult function_result;

			function_result = MessageBox.Show("현재 화면을 새로 읽어도 되겠습니까 ?\r\n\r\n현재 화면을 새로 읽어오면 작성중인 내용이 지워집니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(function_result == DialogResult.No) return;
			
			loadDw();
		}

		private void loadDw()
		{
			// Any index other than 0, including -1 when nothing is chosen, goes to loadDw112.
			if(this.comboBoxType.SelectedIndex == 0)
			{
				loadDw111();
			}
			else
			{
				loadDw112();
			}
		}
		/// <summary>
		/// Makes two passes over the shared connection. The first rebuilds the grid from childTable
		/// with the chosen filters. The second reads that month's chargeTable rows and writes each
		/// amount and date into the matching child's row. A child with no charge keeps empty money
		/// and date columns and does not get row_status N.
		/// </summary>
		private void loadDw111()
		{
			string sqlSelect = "";
			// The year comes from the index, so index 19 gives 2024.
			int year = this.comboBoxYear.SelectedIndex + 2005;
			string yearSub = this.comboBoxYear.SelectedItem.ToString().Substring(0, 4);
			int month = this.comboBoxMonth.SelectedIndex + 1;
			string monthSub = month.ToString();
			int rowNumber = 0;

			// Pads to two digits to match chargeMonth values: 3 becomes "03", while 11 stays "11".
			if(monthSub.Length == 1) monthSub = "0" + monthSub;

			if( this.oleDbConnection1.State == System.Data.ConnectionState.Closed ) this.oleDbConnection1.Open();

			///////////////////////////////////////////////////////////////////////
			sqlSelect  = " select ";
			sqlSelect += "		childNo, chname, chcaregb, chjumin ";
			sqlSelect += "	from ";
			sqlSelect += "		childTable" + FormZalveNixMain.is_postfix + " ";
			sqlSelect += "	where ";
			// Leaves out rows whose name is a single blank and rows not marked visible.
			sqlSelect += "		chname <> ' '";
			sqlSelect += "		and noteid = ?";
			sqlSelect += "		and chvisible = 'Y' ";
			// The filters are appended as literal conditions. Only the name filter uses a ?
			// marker, and it comes after noteid.
			if(this.checkBoxStatus.Checked == true)
			{
				sqlSelect += "		and chstatus = '1' ";
			}
			if(this.checkBoxChargb.Checked == true)
			{
				sqlSelect += "		and chcaregb <> '0201' ";
				sqlSelect += "		and chcaregb <> '0202' ";
			}
			if(this.comboBoxFirstName.SelectedIndex > 0)
			{
				sqlSelect += "		and chname like ? ";
			}
			sqlSelect += "	order by chname asc ";
			///////////////////////////////////////////////////////////////////////

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
			// OLE DB binds ? markers by position, so noteid must be added first and the name
			// pattern second, matching their order in the SQL. The names passed to Parameters.Add
			// are only labels.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			if(this.comboBoxFirstName.SelectedIndex > 0)
			{
				// Takes the first character of the selected "X**" entry and appends %, so the LIKE
				// matches every name starting with that character.
				oleDbCommand1.Parameters.Add("chname", this.comboBoxFirstName.SelectedItem.ToString().Substring(0,1) + "%");
			}

			System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();

			// Reset clears all rows before refilling, which also drops any edits not yet saved.
			this.dw_list.Reset();
			while(oleDbDataReader1.Read())
			{
				// InsertRow(0) appends a row and returns its 1-based number. The ORDER BY chname
				// keeps the grid in name order.
				rowNumber = dw_list.InsertRow( 0 );
				// chno is the key the second pass searches with FindRow, so each child row must
				// carry its childNo here.
				dw_list.SetItemDouble( rowNumber, "chno", oleDbDataReader1.GetInt32(0));
				dw_list.SetItemString( rowNumber, "chname", oleDbDataReader1.GetString(1).Trim());
				dw_list.SetItemString( rowNumber, "chcaregb", oleDbDataReader1.GetString(2));
				dw_list.SetItemString( rowNumber, "chjumin", oleDbDataReader1.GetString(3));
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();


			///////////////////////////////////////////////////////////////////////
			sqlSelect  = " select ";
			// The second pass reads chargeTable rows for the chosen year and billing month.
			// chargeMonth is the month the charge belongs to, which can differ from the month in
			// the payment date.
			sqlSelect += "		childNo, chargeIndex, chargeMoney, chargeMoneyText ";
			sqlSelect += "	from ";
			sqlSelect += "		chargeTable" + FormZalveNixMain.is_postfix + "";
			sqlSelect += "	where ";
			sqlSelect += "		chargeDateYear = '" + year.ToString() + "'";
			sqlSelect += "		and chargeMonth = '" + monthSub + "'";
			sqlSelect += "		and noteid = ?";
			///////////////////////////////////////////////////////////////////////
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				
			oleDbDataReader1 = oleDbCommand1.ExecuteReader();
				
			while(oleDbDataReader1.Read())
			{
				// FindRow returns 0 when no grid row has this childNo, for example a child hidden
				// by the filters, and a negative number on error. Both cases are skipped.
				rowNumber = dw_list.FindRow("chno = "+oleDbDataReader1.GetInt32(0), 0, dw_list.RowCount);
				if(rowNumber < 1 ) continue;
               
				try
				{
					dw_list.SetItemDouble( rowNumber, "chargeIndex", oleDbDataReader1.GetInt32(1));
					// chmoney is the editable amount, and o_chmoney keeps the loaded value for the
					// save, which adds chmoney minus o_chmoney to the voucher. Example: loaded
					// 200000 and edited to 150000 changes the voucher by -50000.
					dw_list.SetItemDouble( rowNumber, "chmoney", oleDbDataReader1.GetInt32(2));
					dw_list.SetItemDouble( rowNumber, "o_chmoney", oleDbDataReader1.GetInt32(2));
					string ls_chdate = oleDbDataReader1.GetString(3);
					// The stored text is yyyyMMdd and only its MMdd part is shown, so "20240322"
					// becomes "0322". A value of any other length is shown unchanged.
					if(ls_chdate.Length == 8) ls_chdate = ls_chdate.Substring(4, 4);
					dw_list.SetItemString( rowNumber, "chdate", ls_chdate);
					// o_chdate lets the save tell whether the payment date moved, which decides
					// whether the charge moves to another date's voucher.
					dw_list.SetItemString( rowNumber, "o_chdate", ls_chdate);
					// N marks a row loaded with an existing charge. The save skips N rows, and
					// editing one turns it into U.
					dw_list.SetItemString( rowNumber, "row_status", "N");
				}
				catch(Exception e)
				{
					// A failing row shows the message, and the loop goes on with the next charge.
					MessageBox.Show( e.Message);
				}
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			// Closing here lets the next load or save reopen the connection through its Closed
			// check.
			oleDbConnection1.Close();

			// Counts grid rows, which is the number of children listed, not the number of charges
			// found.
			this.labelCount.Text = "총 : "+this.dw_list.RowCount.ToString()+" 명";
		}

		/// <summary>
		/// Runs the same two passes as loadDw111, but the second pass reads chargeEtcMoney and
		/// chargeEtcMoneyText into the same chmoney and chdate columns. The grid layout and the
		/// save code therefore serve both types.
		/// </summary>
		private void loadDw112()
		{
			string sqlSelect = "";
			int year = this.comboBoxYear.SelectedIndex + 2005;
			string yearSub = this.comboBoxYear.SelectedItem.ToString().Substring(0, 4);
			int month = this.comboBoxMonth.SelectedIndex + 1;
			string monthSub = month.ToString();
			int rowNumber = 0;

			if(monthSub.Length == 1) monthSub = "0" + monthSub;

			if( this.oleDbConnection1.State == System.Data.ConnectionState.Closed ) this.oleDbConnection1.Open();

			///////////////////////////////////////////////////////////////////////
			sqlSelect  = " select ";
			sqlSelect += "		childNo, chname, chcaregb, chjumin ";
			sqlSelect += "	from ";
			sqlSelect += "		childTable" + FormZalveNixMain.is_postfix + " ";
			sqlSelect += "	where ";
			sqlSelect += "		chname <> ' '";
			sqlSelect += "		and noteid = ?";
			sqlSelect += "		and chvisible = 'Y' ";
			if(this.checkBoxStatus.Checked == true)
			{
				sqlSelect += "		and chstatus = '1' ";
			}
			if(this.checkBoxChargb.Checked == true)
			{
				sqlSelect += "		and chcaregb <> '0201' ";
				sqlSelect += "		and chcaregb <> '0202' ";
			}
			if(this.comboBoxFirstName.SelectedIndex > 0)
			{
				sqlSelect += "		and chname like ? ";
			}
			sqlSelect += "	order by chname asc ";
			///////////////////////////////////////////////////////////////////////

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			if(this.comboBoxFirstName.SelectedIndex > 0)
			{
				oleDbCommand1.Parameters.Add("chname", this.comboBoxFirstName.SelectedItem.ToString().Substring(0,1) + "%");
			}

			System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();

			this.dw_list.Reset();
			while(oleDbDataReader1.Read())
			{
				rowNumber = dw_list.InsertRow( 0 );
				dw_list.SetItemDouble( rowNumber, "chno", oleDbDataReader1.GetInt32(0));
				dw_list.SetItemString( rowNumber, "chname", oleDbDataReader1.GetString(1).Trim());
				dw_list.SetItemString( rowNumber, "chcaregb", oleDbDataReader1.GetString(2));
				dw_list.SetItemString( rowNumber, "chjumin", oleDbDataReader1.GetString(3));
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();


			///////////////////////////////////////////////////////////////////////
			sqlSelect  = " select ";
			// Reads the type-1 columns; the year, month and noteid filter is the same as in
			// loadDw111.
			sqlSelect += "		childNo, chargeIndex, chargeEtcMoney, chargeEtcMoneyText ";
			sqlSelect += "	from ";
			sqlSelect += "		chargeTable" + FormZalveNixMain.is_postfix + "";
			sqlSelect += "	where ";
			sqlSelect += "		chargeDateYear = '" + year.ToString() + "'";
			sqlSelect += "		and chargeMonth = '" + monthSub + "'";
			sqlSelect += "		and noteid = ?";
			///////////////////////////////////////////////////////////////////////
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				
			oleDbDataReader1 = oleDbCommand1.ExecuteReader();
				
			while(oleDbDataReader1.Read())
			{
				rowNumber = dw_list.FindRow("chno = "+oleDbDataReader1.GetInt32(0), 0, dw_list.RowCount);
				if(rowNumber < 1 ) continue;
               
				try
				{
					dw_list.SetItemDouble( rowNumber, "chargeIndex", oleDbDataReader1.GetInt32(1));
					dw_list.SetItemDouble( rowNumber, "chmoney", oleDbDataReader1.GetInt32(2));
					dw_list.SetItemDouble( rowNumber, "o_chmoney", oleDbDataReader1.GetInt32(2));
					string ls_chdate = oleDbDataReader1.GetString(3);
					if(ls_chdate.Length == 8) ls_chdate = ls_chdate.Substring(4, 4);
					dw_list.SetItemString( rowNumber, "chdate", ls_chdate);
					dw_list.SetItemString( rowNumber, "o_chdate", ls_chdate);
					dw_list.SetItemString( rowNumber, "row_status", "N");
				}
				catch(Exception e)
				{
					MessageBox.Show( e.Message);
				}
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			this.labelCount.Text = "총 : "+this.dw_list.RowCount.ToString()+" 명";
		}

		/// <summary>
		/// Returns true without looking at the grid or at any row status.
		/// </summary>
		public bool getSaveCheck()
		{
			return true;
		}

		/// <summary>
		/// Picking a name prefix reloads the grid at once, without the confirmation the checkboxes
		/// ask for.
		/// </summary>
		private void comboBoxFirstName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			loadDw();	
		}

		/// <summary>
		/// Builds the name-prefix list from every child of this noteid whose name is not a single
		/// blank. Unlike the grid query, it does not filter on chvisible, chstatus or chcaregb.
		/// </summary>
		private void loadFirstName()
		{
			string sqlSelect = "";
			string strFirstName = "";
			///////////////////////////////////////////////////////////////////////
			if( this.oleDbConnection1.State == System.Data.ConnectionState.Closed ) this.oleDbConnection1.Open();
			
			sqlSelect  = " select ";
			sqlSelect += "		chname ";
			sqlSelect += " from ";
			sqlSelect += "		childTable" + FormZalveNixMain.is_postfix + " ";
			sqlSelect += "	where ";
			sqlSelect += "		chname <> ' '";
			sqlSelect += "		and noteid = ?";
			sqlSelect += "	order by chname asc ";
			///////////////////////////////////////////////////////////////////////

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			
			// Clear also removes the designer's month items. The all-children entry is added back
			// first so that index 0 still means no filter.
			comboBoxFirstName.Items.Clear();
			comboBoxFirstName.Items.Add("전체 아동");
			while(oleDbDataReader1.Read())
			{
				strFirstName = oleDbDataReader1.GetString(0).Trim();
				// Names that are empty after trimming are skipped, which also keeps Substring(0,
				// 1) below from failing on an empty string.
				if(strFirstName == "") continue;
				// Keeps only the first character, so a name starting with X becomes "X**". The
				// load code reads back that same first character.
				strFirstName = strFirstName.Substring(0, 1) + "**";
				// IndexOf makes each prefix appear once. Because the query is ordered by chname,
				// the prefixes follow name order.
				if(comboBoxFirstName.Items.IndexOf(strFirstName) == -1)
				{
					comboBoxFirstName.Items.Add(strFirstName);
				}
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			this.comboBoxFirstName.Text = "전체 아동";
		}
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			string sqlSelect, sqlUpdate, sqlInsert;
			string temp = "";

			dw_list.AcceptText(); // 데이터 윈도우가 포커스를 잃지 않지만, 강제로 저장.

			// Row numbers are 1-based, so the loop runs from 1 to RowCount.
			for(int i=1; i < this.dw_list.RowCount+1; i++)
			{
				// Unchanged loaded charges need no checks.
				if(this.dw_list.GetItemString(i, "row_status") == "N")
					continue;
				
				if(this.dw_list.GetItemString(i, "row_status") == "I" && (this.dw_list.IsItemNull(i, "chmoney") || this.dw_list.IsItemNull(i, "chdate") || this.dw_list.GetItemString(i, "chdate").Length != 4))
					continue;
                    
				if(this.dw_list.IsItemNull(i, "chmoney"))
				{
					MessageBox.Show("수납 금액을 입력하지않은 아동이 있습니다.\r\n\r\n확인후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				if(this.dw_list.IsItemNull(i, "chdate"))
				{
					MessageBox.Show("수납 일자를 입력하지않은 아동이 있습니다.\r\n\r\n확인후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				// chdate must be exactly four characters, MMDD; for example, 22 March is "0322".
				if(this.dw_list.GetItemString(i, "chdate").Length != 4)
				{
					MessageBox.Show("수납 일자 입력이 올바르지 않은 아동이 있습니다.\r\n\r\n입력예) 3 월 22 일 : 03/02\r\n입력예) 10 월 2 일 : 10/02\r\n\r\n확인후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				// A date containing a space is rejected unless it is all spaces. For example, "03
				// 2" fails, while "    " passes this check.
				if(this.dw_list.GetItemString(i, "chdate").IndexOf(" ", 0, this.dw_list.GetItemString(i, "chdate").Length) > -1 && this.dw_list.GetItemString(i, "chdate").Trim() != "")
				{
					MessageBox.Show("수납 일자 입력이 올바르지 않은 아동이 있습니다.\r\n\r\n입력예) 3 월 22 일 : 03/02\r\n입력예) 10 월 2 일 : 10/02\r\n\r\n확인후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}



			// Opened once for the whole write pass and closed after the loop.
			if( this.oleDbConnection1.State == System.Data.ConnectionState.Closed ) this.oleDbConnection1.Open();

			for(int i=1; i < this.dw_list.RowCount+1; i++)
			{
				// Origin, New, Delete 상태가 아닌 경우
				if((this.dw_list.GetItemString(i, "row_status") == "I")
                   && !this.dw_list.IsItemNull(i, "chmoney")
                   && !this.dw_list.IsItemNull(i, "chdate"))
				{
				}
				else if(this.dw_list.GetItemString(i, "row_status") == "N")
				{
					continue;
				}
				
				if(this.dw_list.GetItemString(i, "row_status") == "I")
				{
					if(!this.dw_list.IsItemNull(i, "chmoney") && !this.dw_list.IsItemNull(i, "chdate") && this.dw_list.GetItemString(i, "chdate").Length == 4)
					{
						///////////////////////////////////////////////////////////////////////
						string proofgb = "1";
						string proofno = "";
						int proofno_length = 1;
						int hyphen_index = 0;
						int temp_value = 0;
						
						string noteDateYear = "";
						int month = this.comboBoxMonth.SelectedIndex + 1;
						string month_str = month.ToString();

						// month_str is the billing month chosen in the combo, stored later as
						// chargeMonth; 3 becomes "03".
						if(month_str.Length == 1) month_str = "0" + month_str;

						string maxNoteNo = "0";
						int odrNo = 0;
						long inputMoney = 0;
						
						string fetchConNoteNo = "";
						// The year plus the typed MMdd gives yyyyMMdd. For example, 2024 and
						// "0322" give "20240322", which Substring then splits into "2024", "03"
						// and "22".
						noteDateYear = this.comboBoxYear.SelectedItem.ToString().Substring(0, 4) + this.dw_list.GetItemString(i, "chdate");
						// The grid holds amounts as double; they are converted to a 64-bit integer
						// for noteMoney and chargeMoney.
						inputMoney = Convert.ToInt64(this.dw_list.GetItemDouble(i, "chmoney"));

						/// 통합수납부에 데이터가 있는지 읽어온다.
						sqlSelect  = " select ";
						sqlSelect += "		noteNo ";
						sqlSelect += "	from ";
						sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
						sqlSelect += "	where ";
						sqlSelect += "		dataType = '1' ";
						sqlSelect += "		and noteid = ?";
						// Looks up one voucher per payment date and type: dataType '1', sCode 111
						// or 112, and the exact year, month and day.
						if(this.comboBoxType.SelectedIndex == 0)
						{
							sqlSelect += "		and sCode = '111' ";
						}
						else
						{
							sqlSelect += "		and sCode = '112' ";
						}
						sqlSelect += "		and noteDateYear = ?";
						sqlSelect += "		and noteDateMonth = ?";
						sqlSelect += "		and noteDateDay = ?";
						
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("noteDateYear", noteDateYear.Substring(0, 4));
						oleDbCommand1.Parameters.Add("noteDateMonth", noteDateYear.Substring(4, 2));
						oleDbCommand1.Parameters.Add("noteDateDay", noteDateYear.Substring(6, 2));
						try
						{
							// ExecuteScalar returns null when no row matches, so ToString throws.
							// The catch turns the result into "", which selects the branch that
							// creates a voucher.
							fetchConNoteNo = oleDbCommand1.ExecuteScalar().ToString();
						}
						catch(Exception ex)
						{
							fetchConNoteNo = "";
						}
						oleDbCommand1.Dispose();
						/// 통합수납부에 데이터가 있는지 읽어온다.

						// 통합수납부에 데이터가 없는 경우
						if(fetchConNoteNo == "")
						{	
							// With no voucher yet, a new noteData row is created with the next
							// order number and the next proof number for the year.
							sqlSelect  = " select ";
							sqlSelect += "		max(noteNo) ";
							sqlSelect += " from ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		noteid = ?";
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							
							try
							{
								maxNoteNo = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								maxNoteNo = "0";
							}
							oleDbCommand1.Dispose();
							// max over no rows gives DBNull, whose text is empty, so an empty
							// table counts as 0.
							if(maxNoteNo == "") maxNoteNo = "0";
							// noteOrder is ten times the next noteNo. With a highest noteNo of 41
							// it becomes 420.
							odrNo = (Convert.ToInt32(maxNoteNo)+1)*10;
							///////////////////////////////////////////////////////////////////
							/// 전표번호 체크루틴
							sqlSelect  = " select ";
							sqlSelect += "		proofno ";
							sqlSelect += "	from ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							// proofgb '1' limits the scan to dataType '1' rows of the payment
							// year.
							sqlSelect += "		dataType = '" + proofgb + "'";
							sqlSelect += "		and noteDateYear = '" + noteDateYear.Substring(0, 4) + "'";
							sqlSelect += "		and noteid = ?";
							
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							
							System.Data.OleDb.OleDbDataReader oleDbDataReader11 = oleDbCommand1.ExecuteReader();
							
							// Starting at "0" means a year with no proof numbers yields "1".
							proofno = "0";
							while(oleDbDataReader11.Read())
							{
								temp = oleDbDataReader11.GetString(0);
								
								// Longer strings win, and equal lengths compare as text, which for
								// plain digits gives the numeric maximum. "10" beats "9" by
								// length, and "12" beats "11" by comparison.
								if(temp.Length > proofno.Length)
								{
									proofno = temp;
								}
								else if(temp.Length == proofno.Length && temp.CompareTo(proofno) > 0)
								{
									proofno = temp;
								}
							}
							oleDbDataReader11.Close();
							oleDbCommand1.Dispose();
							
							// A hyphen after the first character marks the yyMM-n form. Only the
							// number after the hyphen carries forward.
							if(proofno.IndexOf("-") > 0) // 대체전표번호(마지막 전표번호에 '-숫자' 가 있는경우)
							{
								proofno_length = proofno.Length;
								hyphen_index = proofno.IndexOf("-");
								// Example: "2403-7" has its hyphen at index 4, so the text after
								// it is "7" and the next value is 8.
								temp_value = Convert.ToInt32(proofno.Substring(hyphen_index+1, proofno_length-hyphen_index-1));
								temp_value++;

								// The new prefix is the payment year's last two digits plus the
								// current clock month, not the payment month. For "20240322" saved
								// in May it reads "2405", giving "2405-8".
								proofno = noteDateYear.Substring(2, 2);
								if(DateTime.Now.Month < 10)
								{	
									proofno += "0"+DateTime.Now.Month.ToString();
								}
								else
								{	
									proofno += ""+DateTime.Now.Month.ToString();
								}
								proofno = proofno + "-" + temp_value.ToString();
							}
							else
							{
								// Plain numbers are incremented, so "12" becomes "13".
								temp_value = Convert.ToInt32(proofno) + 1;
								proofno = temp_value.ToString();
							}
							/// 전표번호 체크루틴
							///////////////////////////////////////////////////////////////////
							String minus = "";
                            string dataType = "";
							string printDate = "";
							string name = "";
							string memo = "";

                            sqlSelect  = " select ";
							sqlSelect += "		chName ";
							sqlSelect += " from ";
							sqlSelect += "		childTable" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += " where ";
							// Looks the child up by childNo only; the name feeds nothing but the
							// memo text.
							sqlSelect += "		childNo = " + this.dw_list.GetItemDouble(i, "chno").ToString();
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);

							try
							{
								// A missing child shows a message, and the code continues with an
								// empty name.
								name = oleDbCommand1.ExecuteScalar().ToString().Trim();
							}
							catch(Exception ex)
							{
								MessageBox.Show(ex.Message);
								name = "";
							}
							oleDbCommand1.Dispose();

							// The memo names the single child. When more children pay on the same
							// date, the existing-voucher branch rewrites it to the counted form.
							memo = name + " 아동의 보육료 수입";

							if(this.comboBoxType.SelectedIndex == 1)
							{
								memo = name + " 아동의 수익자 부담금";
							}	
							/// 통합수납부에 데이터를 저장한다.
							minus = "N";
							// minus "N", dataType "1" and noteType 11 are fixed for every voucher
							// this form writes. printDate carries a fixed label, not a date.
							dataType = "1";
							printDate = "수입 결의서";
							sqlInsert  = " insert ";
							sqlInsert += "	into noteData" + FormZalveNixMain.is_postfix + " ";
							sqlInsert += "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
							sqlInsert += "	values ";
							sqlInsert += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

                            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlInsert, this.oleDbConnection1);

							// Values are added in the INSERT's column order, because OLE DB binds
							// the fourteen ? markers by position.
							oleDbCommand1.Parameters.Add("noteDateYear", noteDateYear.Substring(0, 4));
							oleDbCommand1.Parameters.Add("noteDateMonth", noteDateYear.Substring(4, 2));
							oleDbCommand1.Parameters.Add("noteDateDay", noteDateYear.Substring(6, 2));
							oleDbCommand1.Parameters.Add("noteMemo", memo);
							if(this.comboBoxType.SelectedIndex == 0)
							{
								oleDbCommand1.Parameters.Add("sCode", "111");
							}
							else
							{
								oleDbCommand1.Parameters.Add("sCode", "112");
							}
							oleDbCommand1.Parameters.Add("proofNo", proofno);
							oleDbCommand1.Parameters.Add("noteMoney", inputMoney);
							oleDbCommand1.Parameters.Add("minus", minus);
							oleDbCommand1.Parameters.Add("dataType", dataType);
							oleDbCommand1.Parameters.Add("printDate", printDate);
							// minus is reused only to hold the text "11", which is parsed to 11
							// for noteType; the "N" already bound above is unaffected.
							minus = "11";
							int noteType = Convert.ToInt32(minus);
							oleDbCommand1.Parameters.Add("noteType", noteType);
							oleDbCommand1.Parameters.Add("readyBudget", "N");
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							// noteOrder is sent as text, for example "420".
							oleDbCommand1.Parameters.Add("noteOrder", odrNo.ToString());
							
							try
							{
								// An insert failure is only shown. The code still goes on to read
								// max(noteNo) and insert the charge.
								oleDbCommand1.ExecuteNonQuery();
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message);
							}
							oleDbCommand1.Dispose();

							sqlSelect  = " select ";
							sqlSelect += "		max(noteNo) ";
							sqlSelect += "	from ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		noteid = ?";
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							
							try
							{
								// The highest noteNo after the insert is taken as the new
								// voucher's number and linked to the charge below.
								fetchConNoteNo = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								String err = ex.Message;
								fetchConNoteNo = "0";
							}
							oleDbCommand1.Dispose();
							/// 통합수납부에 데이터를 저장한다.
						}
						else // 통합수납부에 데이터가 있는 경우
						{
							String noteMemo = "";

							// For an existing voucher, the memo is rewritten to the counted form
							// and the total is raised.
							sqlSelect  = " select ";
							sqlSelect += "		noteMemo ";
							sqlSelect += "	from ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		noteNo = " + fetchConNoteNo;
							sqlSelect += "		and noteid = ?";
							
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							// This read has no catch, so an exception here leaves the save
							// handler.
							noteMemo = oleDbCommand1.ExecuteScalar().ToString();
							oleDbCommand1.Dispose();
							/// 용도부 문자열 변경 : 기존의 아동외 ~~ 가 있는 경우

							if(noteMemo.IndexOf("아동외") > 0)
							{
								// A memo already in counted form is cut just before the marker: "X
								// 아동외 2 명 보육료 수입" becomes "X ". A match at index 0 is not treated
								// as found.
								int cNamePos = noteMemo.IndexOf("아동외");
								noteMemo = noteMemo.Substring(0, cNamePos);
							}
							else
							{
								// A single-child memo loses its suffix, so "X 아동의 보육료 수입" becomes
								// "X ".
								if(this.comboBoxType.SelectedIndex == 0)
								{
									noteMemo = noteMemo.Replace("아동의 보육료 수입", "");
								}
								else
								{
									noteMemo = noteMemo.Replace("아동의 수익자 부담금", "");
								}
							}

							// Counts the charges already linked to this voucher through the type's
							// link column. The current charge is inserted only afterwards, so it
							// is not in this count.
							sqlSelect  = " select ";
							sqlSelect += "		count(*) ";
							sqlSelect += "	from ";
							sqlSelect += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		noteid = ?";
							if(this.comboBoxType.SelectedIndex == 0)
							{
								sqlSelect += "		and cashTableNoteNo = " + fetchConNoteNo;
							}
							else
							{
								sqlSelect += "		and cashTableNoteNo2 = " + fetchConNoteNo;
							}
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							
							// Example: one charge already linked gives "X 아동외 1 명 보육료 수입",
							// covering two children in total.
							noteMemo += "아동외 ";
							noteMemo += oleDbCommand1.ExecuteScalar().ToString();
							oleDbCommand1.Dispose();

							if(this.comboBoxType.SelectedIndex == 0)
							{
								noteMemo += " 명 보육료 수입";
							}
							else
							{
								noteMemo += " 명 수익자 부담금";
							}
							 // The voucher total is raised by chmoney minus o_chmoney from the
							 // grid.
							 int sum_money = Convert.ToInt32(this.dw_list.GetItemDouble(i, "chmoney") - this.dw_list.GetItemDouble(i, "o_chmoney"));
							 sqlSelect = " update ";
							 sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							 sqlSelect += "	set ";
							 sqlSelect += "		noteMemo = ?, ";
							 // The difference is written into the SQL text, so a negative value
							 // reads "noteMoney + -50000".
							 sqlSelect += "		noteMoney = noteMoney + " + sum_money.ToString();
							 sqlSelect += "	where ";
							 sqlSelect += "		noteNo = " + fetchConNoteNo;
							 sqlSelect += "		and noteid = ?";

							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteMemo", noteMemo);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							
							try
							{
								oleDbCommand1.ExecuteNonQuery();
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message);
							}
							oleDbCommand1.Dispose();
						}
							
						// The charge row is inserted last, once the voucher exists, so it can
						// carry the voucher's noteNo in the type's link column.
						if(this.comboBoxType.SelectedIndex == 0)
						{
							sqlInsert  = " insert ";
							sqlInsert += "	into chargeTable" + FormZalveNixMain.is_postfix + " ";
							sqlInsert += "		(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, chargeMoney, ";
							sqlInsert += "		 chargeMoneyText, payClass, cashTableNoteNo, noteid, chargeMonth) ";
							sqlInsert += "	values ";
							sqlInsert += "		(?, ?, ?, ?, ?, ";
							sqlInsert += "		 ?, ?, ?, ?, ?) ";
							
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlInsert, this.oleDbConnection1);
							
							// childNo is bound as the grid's double value.
							oleDbCommand1.Parameters.Add("childNo", this.dw_list.GetItemDouble(i, "chno"));
							oleDbCommand1.Parameters.Add("chargeDateYear", noteDateYear.Substring(0, 4));
							oleDbCommand1.Parameters.Add("chargeDateMonth", noteDateYear.Substring(4, 2));
							oleDbCommand1.Parameters.Add("chargeDateDay", noteDateYear.Substring(6, 2));
							oleDbCommand1.Parameters.Add("chargeMoney", inputMoney);
							// The yyyyMMdd date, as the ledgers read it; loadDw shows its MMdd part.
							oleDbCommand1.Parameters.Add("chargeMoneyText", noteDateYear);
							// payClass copies the child's chcaregb as it is at save time.
							oleDbCommand1.Parameters.Add("payClass", this.dw_list.GetItemString(i, "chcaregb"));
							// fetchConNoteNo holds either the existing voucher's noteNo or the one
							// read back after the insert.
							oleDbCommand1.Parameters.Add("cashTableNoteNo", Convert.ToInt32(fetchConNoteNo));
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							// chargeMonth is the billing month from the combo, while
							// chargeDateMonth comes from the typed date. The loaders filter on
							// chargeMonth.
							oleDbCommand1.Parameters.Add("chargeMonth", month_str);

							try
							{
								oleDbCommand1.ExecuteNonQuery();
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message);
							}
							oleDbCommand1.Dispose();
						}
						else
						{
							sqlInsert  = " insert ";
							sqlInsert += "	into chargeTable" + FormZalveNixMain.is_postfix + " ";
							sqlInsert += "		(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, chargeEtcMoney, ";
							sqlInsert += "		 chargeEtcMoneyText, payClass, cashTableNoteNo2, noteid, chargeMonth) ";
							sqlInsert += "	values ";
							sqlInsert += "		(?, ?, ?, ?, ?, ";
							sqlInsert += "		 ?, ?, ?, ?, ?) ";
							
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlInsert, this.oleDbConnection1);
							
							oleDbCommand1.Parameters.Add("childNo", this.dw_list.GetItemDouble(i, "chno"));
							oleDbCommand1.Parameters.Add("chargeDateYear", noteDateYear.Substring(0, 4));
							oleDbCommand1.Parameters.Add("chargeDateMonth", noteDateYear.Substring(4, 2));
							oleDbCommand1.Parameters.Add("chargeDateDay", noteDateYear.Substring(6, 2));
							oleDbCommand1.Parameters.Add("chargeEtcMoney", inputMoney);
							// Type 1 stores the same yyyyMMdd text in chargeEtcMoneyText, which
							// loadDw112 reads back.
							oleDbCommand1.Parameters.Add("chargeEtcMoneyText", noteDateYear);
							oleDbCommand1.Parameters.Add("payClass", this.dw_list.GetItemString(i, "chcaregb"));
							// The label says cashTableNoteNo, but the value binds by position to
							// cashTableNoteNo2 in the SQL.
							oleDbCommand1.Parameters.Add("cashTableNoteNo", Convert.ToInt32(fetchConNoteNo));
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.Parameters.Add("chargeMonth", month_str);

							try
							{
								oleDbCommand1.ExecuteNonQuery();
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message);
							}
							oleDbCommand1.Dispose();
						}
					}
				}
				else if(this.dw_list.GetItemString(i, "row_status") == "U")
				{
					///////////////////////////////////////////////////////////////////////
					string proofgb = "1";
					string proofno = "";
					int proofno_length = 1;
					int hyphen_index = 0;
					int temp_value = 0;
					
					int month = this.comboBoxMonth.SelectedIndex + 1;
					string monthSub = month.ToString();
					
					string maxNoteNo = "0";
					int odrNo = 0;
					long inputMoney = 0;
					int year = this.comboBoxYear.SelectedIndex + 2005;
					string yearSub = this.comboBoxYear.SelectedItem.ToString().Substring(0, 4);
					string fetchConNoteNo = "";
					string charge_index = "";
					// rowNumber here holds the child's chno, not a grid row number; it keys the
					// chargeTable lookup.
					int rowNumber = Convert.ToInt32(this.dw_list.GetItemDouble(i, "chno"));
					int inputMoney_int = 0;

					if(monthSub.Length == 1) monthSub = "0" + monthSub;

					// yearSub becomes yyyyMMdd from the combo year and the edited chdate: "2024" +
					// "0405" gives "20240405".
					yearSub = yearSub + this.dw_list.GetItemString(i, "chdate");
					inputMoney = Convert.ToInt64(this.dw_list.GetItemDouble(i, "chmoney"));
					
					string proofno_chioce = this.dw_list.GetItemString(i, "chdate");
					// Characters 2 and 3 of MMdd are the day, so "0405" gives "05".
					proofno_chioce = proofno_chioce.Substring(2, 2);

					inputMoney_int = Convert.ToInt32(this.dw_list.GetItemDouble(i, "chmoney"));

					/// 통합수납부용 charge_index 를 가져온다.
					sqlSelect  = " select ";
					// Finds the charge by child, combo year and billing month, the same key the
					// loaders use. If nothing matches, the null result throws, the message is
					// shown, and charge_index stays "".
					sqlSelect += "		chargeIndex ";
					sqlSelect += "	from ";
					sqlSelect += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
					sqlSelect += " where ";
					sqlSelect += "		childNo = " + rowNumber.ToString();
					sqlSelect += "		and chargeDateYear = '" + year.ToString() + "' ";
					sqlSelect += "		and chargeMonth = '" + monthSub + "' ";
					sqlSelect += "		and noteid = ?";
					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						charge_index = oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
						String err = ex.Message;
						charge_index = "";
						MessageBox.Show(ex.Message);
					}
					oleDbCommand1.Dispose();
					/// 통합수납부용 charge_index 를 가져온다.

					/// 통합수납부에 데이터가 있는지 읽어온다.
					sqlSelect  = " select ";
					// Reads which voucher the charge is currently linked to, through the type's
					// link column.
					if(this.comboBoxType.SelectedIndex == 0)
					{
						sqlSelect += "		cashTableNoteNo ";
					}
					else
					{
						sqlSelect += "		cashTableNoteNo2 ";
					}
					sqlSelect += "	from ";
					sqlSelect += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
					sqlSelect += " where ";
					sqlSelect += "		chargeIndex = " + charge_index;
					sqlSelect += "		and noteid = ?";
					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						// A missing row or a null link ends up as "" here, which later sends the
						// row down the relink path.
						fetchConNoteNo = oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
						String err = ex.Message;
						fetchConNoteNo = "";
					}
					oleDbCommand1.Dispose();
					/// 통합수납부에 데이터가 있는지 읽어온다.

					sqlUpdate = " update ";
					// The charge itself is rewritten first, before any voucher changes.
					sqlUpdate += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
					sqlUpdate += "	set ";
					sqlUpdate += "		childNo = ?, ";
					sqlUpdate += "		chargeDateMonth = ?, ";
					sqlUpdate += "		chargeDateDay = ?, ";
					if(this.comboBoxType.SelectedIndex == 0)
					{
						sqlUpdate += "	chargeMoney = ?, ";
						sqlUpdate += "	chargeMoneyText = ?, ";
					}
					else
					{
						sqlUpdate += "	chargeEtcMoney = ?, ";
						sqlUpdate += "	chargeEtcMoneyText = ?, ";
					}
					sqlUpdate += "		chargeMonth = ? ";
					sqlUpdate += "	where ";
					sqlUpdate += "		chargeIndex = ?";
					sqlUpdate += "		and noteid = ? ";

					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlUpdate, this.oleDbConnection1);

					try
					{
						// Parameters are bound in SET order, so the money and text values go to
						// whichever column pair the type chose above, whatever labels are used
						// here.
						oleDbCommand1.Parameters.Add("childNo", rowNumber);
						// The month comes from the edited date, so "0405" gives "04".
						oleDbCommand1.Parameters.Add("chargeDateMonth", this.dw_list.GetItemString(i, "chdate").Substring(0, 2));
						oleDbCommand1.Parameters.Add("chargeDateDay", proofno_chioce);
						oleDbCommand1.Parameters.Add("chargeEtcMoney", inputMoney_int);
						oleDbCommand1.Parameters.Add("chargeEtcMoneyText", yearSub);
						oleDbCommand1.Parameters.Add("chargeMonth", monthSub);
						oleDbCommand1.Parameters.Add("chargeIndex", Convert.ToInt32(charge_index));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

                        oleDbCommand1.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					oleDbCommand1.Dispose();
                    
					// The voucher delta is the new amount minus the loaded amount, for example
					// 180000 - 200000 = -20000.
					int sum_money = Convert.ToInt32(this.dw_list.GetItemDouble(i, "chmoney") - this.dw_list.GetItemDouble(i, "o_chmoney"));
					string old_printDate = "";

					// A changed date means the charge belongs to another date's voucher. The old
					// noteNo is kept in old_printDate, and fetchConNoteNo is set to "0" to force
					// the relink path.
					if(this.dw_list.GetItemString(i, "chdate") != this.dw_list.GetItemString(i, "o_chdate"))
					{
						old_printDate = fetchConNoteNo;
						fetchConNoteNo = "0";
					}

					// With the same date and a linked voucher, the voucher total is adjusted by
					// the delta in place.
					if(fetchConNoteNo.Trim() != "" && fetchConNoteNo.Trim() != "0")
					{
						sqlUpdate = " update ";
						sqlUpdate += "		noteData" + FormZalveNixMain.is_postfix + " ";
						sqlUpdate += "	set ";
						// Example: a total of 400000 with a delta of -20000 becomes 380000.
						sqlUpdate += "		noteMoney = noteMoney + " + sum_money.ToString();
						sqlUpdate += "	where ";
						sqlUpdate += "		noteNo = " + fetchConNoteNo;
						sqlUpdate += "		and noteid = ?";
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlUpdate, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();

						sqlSelect  = " select ";
						sqlSelect += "		noteMoney ";
						sqlSelect += "	from ";
						sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
						sqlSelect += "	where ";
						sqlSelect += "		noteNo = " + fetchConNoteNo;
						sqlSelect += "		and noteid = ?";
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

						int fetch_noteMoney = 0;

						try
						{
							// The total is read back after the update; a value that cannot be read
							// counts as 0.
							fetch_noteMoney = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
						}
						catch(Exception ex)
						{
							String err = ex.Message;
							fetch_noteMoney = 0;
						}
						oleDbCommand1.Dispose();

						// A total below 1 means nothing is left on the voucher, so its noteData
						// row is deleted.
						if((fetch_noteMoney) < 1)
						{
							sqlUpdate = " delete ";
							sqlUpdate += "		from noteData" + FormZalveNixMain.is_postfix + " ";
							sqlUpdate += " where ";
							sqlUpdate += "		noteNo = " + fetchConNoteNo;
							sqlUpdate += "		and noteid = ?";
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlUpdate, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.ExecuteNonQuery();
							oleDbCommand1.Dispose();
						}
					}
					else
					{
						// After a date change, the charge's old amount is taken off the old
						// voucher and its memo is set to a fixed text. The voucher is deleted if
						// its total drops below 1.
						if(old_printDate != "")
						{
							sqlUpdate = " update ";
							sqlUpdate += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlUpdate += "	set ";
							sqlUpdate += "		noteMemo = '보육료 수입', ";
							// o_chmoney is the amount loaded before editing. For example, 400000 -
							// 200000 leaves 200000.
							sqlUpdate += "		noteMoney = noteMoney - " + this.dw_list.GetItemDouble(i, "o_chmoney").ToString();
							sqlUpdate += "	where ";
							sqlUpdate += "		noteNo = " + old_printDate;
							sqlUpdate += "		and noteid = ?";
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlUpdate, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.ExecuteNonQuery();
							oleDbCommand1.Dispose();

							sqlSelect  = " select ";
							sqlSelect += "		noteMoney ";
							sqlSelect += "	from ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		noteNo = " + old_printDate;
							sqlSelect += "		and noteid = ?";
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							int fetch_noteMoney = 0;

							try
							{
								fetch_noteMoney = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
							}
							catch(Exception ex)
							{
								String err = ex.Message;
								fetch_noteMoney = 0;
							}
							oleDbCommand1.Dispose();

							if((fetch_noteMoney) < 1)
							{
								sqlUpdate = " delete ";
								sqlUpdate += "		from noteData" + FormZalveNixMain.is_postfix + " ";
								sqlUpdate += " where ";
								sqlUpdate += "		noteNo = " + old_printDate;
								sqlUpdate += "		and noteid = ?";
								oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlUpdate, this.oleDbConnection1);
								oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
								oleDbCommand1.ExecuteNonQuery();
								oleDbCommand1.Dispose();
							}
						}

						/// 통합수납부정보 복사
						/// 통합수납부에 데이터가 있는지 읽어온다.
						sqlSelect  = " select ";
						// The voucher for the new date is then found or created as for a new
						// charge, using yearSub in place of noteDateYear.
						sqlSelect += "		noteNo ";
						sqlSelect += "	from ";
						sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
						sqlSelect += "	where ";
						sqlSelect += "		dataType = '1' ";
						sqlSelect += "		and noteid = ?";
						if(this.comboBoxType.SelectedIndex == 0)
						{
							sqlSelect += "		and sCode = '111' ";
						}
						else
						{
							sqlSelect += "		and sCode = '112' ";
						}
						sqlSelect += "		and noteDateYear = ?";
						sqlSelect += "		and noteDateMonth = ?";
						sqlSelect += "		and noteDateDay = ?";
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						// Reached after a date change, and also when the charge had no linked
						// voucher, such as an empty link column with an unchanged date.
						oleDbCommand1.Parameters.Add("noteDateYear", yearSub.Substring(0, 4));
						oleDbCommand1.Parameters.Add("noteDateMonth", yearSub.Substring(4,2));
						oleDbCommand1.Parameters.Add("noteDateDay", yearSub.Substring(6,2));
						
						try
						{
							fetchConNoteNo = oleDbCommand1.ExecuteScalar().ToString();
						}
						catch(Exception ex)
						{
							fetchConNoteNo = "";
						}
						oleDbCommand1.Dispose();
						/// 통합수납부에 데이터가 있는지 읽어온다.
						
						if(fetchConNoteNo == "")
						{
							// The creation path matches the insert case: next noteOrder, next
							// proof number, and a memo with the child's name and the full amount.
							sqlSelect  = " select ";
							sqlSelect += "		max(noteNo) ";
							sqlSelect += " from ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		noteid = ?";
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							
							try
							{
								maxNoteNo = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								maxNoteNo = "0";
							}
							oleDbCommand1.Dispose();
							if(maxNoteNo == "") maxNoteNo = "0";
							// Same numbering as before: a highest noteNo of 41 gives noteOrder
							// 420.
							odrNo = (Convert.ToInt32(maxNoteNo)+1)*10;
							///////////////////////////////////////////////////////////////////
							/// 전표번호 체크루틴
							sqlSelect  = " select ";
							sqlSelect += "		proofno ";
							sqlSelect += "	from ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		dataType = '" + proofgb + "'";
							sqlSelect += "		and noteDateYear = '" + yearSub.Substring(0, 4) + "'";
							sqlSelect += "		and noteid = ?";
							
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							
							System.Data.OleDb.OleDbDataReader oleDbDataReader11 = oleDbCommand1.ExecuteReader();
							
							proofno = "0";
							while(oleDbDataReader11.Read())
							{
								temp = oleDbDataReader11.GetString(0);
								
								if(temp.Length > proofno.Length)
								{
									proofno = temp;
								}
								else if(temp.Length == proofno.Length && temp.CompareTo(proofno) > 0)
								{
									proofno = temp;
								}
							}
							oleDbDataReader11.Close();
							oleDbCommand1.Dispose();
							
							if(proofno.IndexOf("-") > 0) // 대체전표번호(마지막 전표번호에 '-숫자' 가 있는경우)
							{
								proofno_length = proofno.Length;
								hyphen_index = proofno.IndexOf("-");
								temp_value = Convert.ToInt32(proofno.Substring(hyphen_index+1, proofno_length-hyphen_index-1));
								temp_value++;
								
								// As above, a yyMM-n proof number takes yy from the payment date
								// and MM from the clock.
								proofno = yearSub.Substring(2, 2);
								if(DateTime.Now.Month < 10)
								{	
									proofno += "0"+DateTime.Now.Month.ToString();
								}
								else
								{	
									proofno += ""+DateTime.Now.Month.ToString();
								}
								proofno = proofno + "-" + temp_value.ToString();
							}
							else
							{
								temp_value = Convert.ToInt32(proofno) + 1;
								proofno = temp_value.ToString();
							}
							/// 전표번호 체크루틴
							///////////////////////////////////////////////////////////////////
							String minus = "";
                            String dataType = "";
							String printDate = "";
							String name = "";
							String memo = "";

							sqlSelect  = " select ";
							sqlSelect += "		chName ";
							sqlSelect += " from ";
							sqlSelect += "		childTable" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += " where ";
							sqlSelect += "		childNo = " + this.dw_list.GetItemDouble(i, "chno").ToString();
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);

							try
							{
								name = oleDbCommand1.ExecuteScalar().ToString().Trim();
							}
							catch(Exception ex)
							{
								MessageBox.Show(ex.Message);
								name = "";
							}
							oleDbCommand1.Dispose();

							memo = name + " 아동의 보육료 수입";

							if(this.comboBoxType.SelectedIndex == 1)
							{
								memo = name + " 아동의 수익자 부담금";
							}	
							/// 통합수납부에 데이터를 저장한다.
							minus = "N";
							dataType = "1";
							printDate = "수입 결의서";
							sqlInsert  = " insert ";
							sqlInsert += "	into noteData" + FormZalveNixMain.is_postfix + " ";
							sqlInsert += "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
							sqlInsert += "	values ";
							sqlInsert += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

                            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlInsert, this.oleDbConnection1);

							// noteMoney is the full edited amount, because this voucher is new.
							oleDbCommand1.Parameters.Add("noteDateYear", yearSub.Substring(0, 4));
							oleDbCommand1.Parameters.Add("noteDateMonth", yearSub.Substring(4, 2));
							oleDbCommand1.Parameters.Add("noteDateDay", yearSub.Substring(6, 2));
							oleDbCommand1.Parameters.Add("noteMemo", memo);
							if(this.comboBoxType.SelectedIndex == 0)
							{
								oleDbCommand1.Parameters.Add("sCode", "111");
							}
							else
							{
								oleDbCommand1.Parameters.Add("sCode", "112");
							}
							oleDbCommand1.Parameters.Add("proofNo", proofno);
							oleDbCommand1.Parameters.Add("noteMoney", inputMoney);
							oleDbCommand1.Parameters.Add("minus", minus);
							oleDbCommand1.Parameters.Add("dataType", dataType);
							oleDbCommand1.Parameters.Add("printDate", printDate);
							minus = "11";
							int noteType = Convert.ToInt32(minus);
							oleDbCommand1.Parameters.Add("noteType", noteType);
							oleDbCommand1.Parameters.Add("readyBudget", "N");
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.Parameters.Add("noteOrder", odrNo.ToString());
							
							try
							{
								oleDbCommand1.ExecuteNonQuery();
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message);
							}
							oleDbCommand1.Dispose();

							sqlSelect  = " select ";
							sqlSelect += "		max(noteNo) ";
							sqlSelect += "	from ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		noteid = ?";
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							
							try
							{
								// The highest noteNo after the insert becomes the link written to
								// the charge below.
								fetchConNoteNo = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								String err = ex.Message;
								fetchConNoteNo = "0";
							}
							oleDbCommand1.Dispose();
							/// 통합수납부에 데이터를 저장한다.
						}
						else // 통합수납부에 데이터가 있는 경우
						{
							// When joining an existing voucher, the memo is recounted the same way
							// as for a new charge.
							String noteMemo = "";

							sqlSelect  = " select ";
							sqlSelect += "		noteMemo ";
							sqlSelect += "	from ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		noteNo = " + fetchConNoteNo;
							sqlSelect += "		and noteid = ?";
							
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							noteMemo = oleDbCommand1.ExecuteScalar().ToString();
							oleDbCommand1.Dispose();

							/// 용도부 문자열 변경 : 기존의 아동외 ~~ 가 있는 경우
							if(noteMemo.IndexOf("아동외") > 0)
							{
								int cNamePos = noteMemo.IndexOf("아동외");
								noteMemo = noteMemo.Substring(0, cNamePos);
							}
							else
							{
								if(this.comboBoxType.SelectedIndex == 0)
								{
									noteMemo = noteMemo.Replace("아동의 보육료 수입", "");
								}
								else
								{
									noteMemo = noteMemo.Replace("아동의 수익자 부담금", "");
								}
							}

							sqlSelect  = " select ";
							sqlSelect += "		count(*) ";
							sqlSelect += "	from ";
							sqlSelect += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	where ";
							sqlSelect += "		noteid = ?";
							if(this.comboBoxType.SelectedIndex == 0)
							{
								sqlSelect += "		and cashTableNoteNo = " + fetchConNoteNo;
							}
							else
							{
								sqlSelect += "		and cashTableNoteNo2 = " + fetchConNoteNo;
							}
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							
							// The charge is relinked only at the end, so when it comes from
							// another voucher this count does not yet include it.
							noteMemo += "아동외 ";
							noteMemo += oleDbCommand1.ExecuteScalar().ToString();
							oleDbCommand1.Dispose();
							if(this.comboBoxType.SelectedIndex == 0)
							{
								noteMemo += " 명 보육료 수입";
							}
							else
							{
								noteMemo += " 명 수익자 부담금";
							}
							// After a date change the whole amount joins this voucher, since the
							// old voucher already lost the old amount. Otherwise only the delta is
							// added.
							if(this.dw_list.GetItemString(i, "chdate") != this.dw_list.GetItemString(i, "o_chdate"))
							{
								// Example: moving a 200000 charge adds 200000 here.
								sum_money = Convert.ToInt32(this.dw_list.GetItemDouble(i, "chmoney"));
							}
							else
							{
								sum_money = Convert.ToInt32(this.dw_list.GetItemDouble(i, "chmoney") - this.dw_list.GetItemDouble(i, "o_chmoney"));
							}
							sqlSelect = " update ";
							sqlSelect += "		noteData" + FormZalveNixMain.is_postfix + " ";
							sqlSelect += "	set ";
							sqlSelect += "		noteMemo = ?, ";
							sqlSelect += "		noteMoney = noteMoney + " + sum_money.ToString();
							sqlSelect += "	where ";
							sqlSelect += "		noteNo = " + fetchConNoteNo;
							sqlSelect += "		and noteid = ?";
							oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlSelect, this.oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteMemo", noteMemo);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							try
							{
								oleDbCommand1.ExecuteNonQuery();
							}
							catch (Exception ex)
							{
								MessageBox.Show(ex.Message);
							}
							oleDbCommand1.Dispose();
						}
						// Finally, the charge is linked to the voucher found or created above.
						sqlUpdate = " update ";
						sqlUpdate += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
						sqlUpdate += "	set ";
						if(this.comboBoxType.SelectedIndex == 0)
						{
							sqlUpdate += "		cashTableNoteNo = ? ";
						}
						else
						{
							sqlUpdate += "		cashTableNoteNo2 = ? ";
						}
						sqlUpdate += "	where ";
						sqlUpdate += "		chargeIndex = ?";
						sqlUpdate += "		and noteid = ? ";

						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlUpdate, this.oleDbConnection1);

						// Binds by position to whichever link column was chosen; the label does
						// not pick the column.
						oleDbCommand1.Parameters.Add("cashTableNoteNo2", Convert.ToInt32(fetchConNoteNo));
						oleDbCommand1.Parameters.Add("chargeIndex", Convert.ToInt32(charge_index));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

                        // Not wrapped in a catch, so a failure here propagates out of the click
                        // handler.
                        oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();
					}					
				}
			}
			// Closed before loadDw, which opens the connection again itself.
			oleDbConnection1.Close();

			// Reloading rereads every charge, so saved rows come back with status N and fresh
			// o_chmoney and o_chdate.
			loadDw();
			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			// Only N rows become U. Other rows keep their status, and the save writes them as new
			// charges only when that status is I.
			if(dw_list.GetItemString(e.RowNumber, "row_status") == "N")
				dw_list.SetItemString(e.RowNumber, "row_status", "U");
		}

		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Switching type reloads without confirmation. The grid then shows the other type's
			// amounts in the same columns.
			loadDw();
		}
	}
}
