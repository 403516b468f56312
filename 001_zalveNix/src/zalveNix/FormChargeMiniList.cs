/*
 * Shows one year of fee records per child in a grid and lets the user print it. The list can be
 * filtered by class and child status, and the ledger type picks which fees are read. On load, the
 * form fills the class list, selects the current year and ledger type, and then calls readDw.
 * Every filter change calls readDw again, which rebuilds the grid from the child table, the memo
 * table and the charge table. Each query is scoped to FormZalveNixMain.is_password through the
 * noteid column and to the table suffix FormZalveNixMain.is_postfix. Two grid events write back:
 * picking a child copies that child's pClass, and confirming a sign-off updates payTable.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Sybase.DataWindow;

namespace zalveNix
{
	public class FormChargeMiniList : System.Windows.Forms.Form
	{
		#region Fields (20)

		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.ComboBox comboBoxClass;
		private System.Windows.Forms.ComboBox comboBoxListType;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.ComboBox comboBoxChildState;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.RadioButton radioButtonAccount;
		private System.Windows.Forms.RadioButton radioButtonManager;
		/// <summary>
		/// Set to true while readDw fills the grid. Both grid event handlers return at once while
		/// it is set, so programmatic edits never run their lookups or updates.
		/// </summary>
		private bool ib_retrieve = false;
		private bool ib_save = false;
		/// <summary>
		/// Stays false until FormChargeMiniList_Load has filled the combo boxes. Until then, readDw
		/// returns at once, so the selection-change events raised during construction and loading
		/// do no database work.
		/// </summary>
		private bool ib_readReady = false;

		#endregion Fields




		#region Constructors (1)

		public FormChargeMiniList()
		{
			InitializeComponent();
			
			string app_path = Application.StartupPath;
			// The connection string comes from the main form, so this form opens the same database
			// on every query.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			
			// Replaces the library path set in InitializeComponent with the pbl file next to the
			// running executable.
			dw_list.LibraryList = app_path + "\\" + "zalvenix.pbl";
			dw_list.DataWindowObject = "dw_printcharge2_mini_list";

			// Selects the second status option, which limits the list to children with chstatus
			// '1'. readDw ignores the change event here because neither the class list nor
			// ib_readReady is set yet.
			comboBoxChildState.SelectedIndex = 1;
		}

		#endregion Constructors




		#region Methods (20)

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				dw_list.PrintDialog();
			}
			catch(Exception)
			{
				// Any exception from the print dialog is reported as a printer connection problem,
				// and the grid is left unchanged.
				MessageBox.Show("프린터 연결에 문제가 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		private void checkBoxChildState_CheckedChanged(object sender, System.EventArgs e)
		{
			readDw();
		}
		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readDw();
		}
		private void comboBoxChildState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readDw();
		}
		private void comboBoxListType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The year list starts at 2006, so the selected index is an offset from that year. For
			// example, index 3 gives 2009.
			int li_year = comboBoxYear.SelectedIndex + 2006;
			
			// Ledger types 0, 1 and 2 each get their own title. Any other index leaves the current
			// title as it is.
			if(comboBoxListType.SelectedIndex == 0)
			{
				dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년  보 육 료  대 장'");
			}
			else if(comboBoxListType.SelectedIndex == 1)
			{
				dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년  수 익 자 부 담 금  대 장'");
			}
			else if(comboBoxListType.SelectedIndex == 2)
			{
				dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년  특 별  활 동 비  대 장'");
			}
			
			readDw();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readDw();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This uses the same title logic as the ledger-type handler, except that every index
			// other than 0 and 2 gets the type-1 title.
			int li_year = comboBoxYear.SelectedIndex + 2006;

			if(comboBoxListType.SelectedIndex == 0)
			{
				dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년  보 육 료  대 장'");
			}
			else if(comboBoxListType.SelectedIndex == 2)
			{
				dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년  특 별  활 동 비  대 장'");
			}
			else
			{
				dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년  수 익 자 부 담 금  대 장'");
			}
			
			readDw();
		}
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
		private void dw_list_Click(object sender, System.EventArgs e)
		{
		
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			// Skipped while readDw is filling the grid.
			if(ib_retrieve)
				return;
			
			
			// When the user picks a child, the child's pClass is looked up and copied into the
			// payclass column of the same row.
			if(e.ColumnName == "childno")
			{				
				string ls_sql = "";
				
				ls_sql = " select ";
				ls_sql += "		pClass ";
				ls_sql += "	from ";
				ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += " where ";
				ls_sql += "		childno = ?";
				ls_sql += "		and noteid = ?";
				
				string ls_pClass = "";
				
				if(oleDbConnection1.State == ConnectionState.Closed)
				{
					oleDbConnection1.Open();
				}
				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				// OleDb binds '?' placeholders by position, so these parameters must be added in
				// the same order as childno and noteid appear in the SQL.
				oleDbCommand1.Parameters.AddWithValue("@childno", e.Data ?? "");
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
				try
				{
					// ExecuteScalar returns null when no child matches, so ToString throws. The
					// catch then leaves ls_pClass empty, and an empty payclass is written.
					ls_pClass = oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception e1)
				{ 
					string ls_Msg = e1.Message;
				}
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
				
				dw_list.SetItemString(e.RowNumber, "payclass", ls_pClass);
			}
			
			// Any column change, not only childno, marks the current row with row_status "U".
			dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
		}

		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			if(ib_retrieve)
				return;
			
			// Moving focus into the paysign column while it reads "미확인" asks whether the worker
			// has sealed the printout.
			if(e.ColumnName == "paysign")
			{
				if(dw_list.GetItemString(dw_list.CurrentRow, "paysign") == "미확인")
				{
					if(MessageBox.Show("[" + dw_list.GetItemString(dw_list.CurrentRow, "eName") + "] 종사자가 봉급 대장의 프린터 인쇄물에 날인을 하였습니까 ?", 
						FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
					{
						string ls_sql = "";
					
						if(oleDbConnection1.State == ConnectionState.Closed)
						{
							oleDbConnection1.Open();
						}
					
						ls_sql  = " update ";
						ls_sql += "		payTable" + FormZalveNixMain.is_postfix + " ";
						ls_sql += "	set ";
						ls_sql += "		paySign = '확인' ";
						ls_sql += " where ";
						// payNo is read from the current grid row as a double and written into the
						// SQL text. Only noteid is passed as a parameter.
						ls_sql += "		payNo = " + dw_list.GetItemDouble(dw_list.CurrentRow, "payNo").ToString();
						ls_sql += "		and noteid = ?";
						oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
						oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();

						oleDbConnection1.Close();
						
						// The grid cell is changed only after ExecuteNonQuery returns, so the
						// prompt no longer appears for this row.
						dw_list.SetItemString(dw_list.CurrentRow, "paysign", "확인");
					}
				}
			}
		}

		private void FormChargeMiniList_Activated(object sender, System.EventArgs e)
		{
		
		}

		private void FormChargeMiniList_Load(object sender, System.EventArgs e)
		{
			
			
			string ls_sql = "";
			
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "		className ";
			ls_sql += "	from ";
			ls_sql += "		classTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ?";
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader dr_classname = oleDbCommand1.ExecuteReader();
			
			// Index 0 is always the "전체반" entry. readDw treats SelectedIndex 0 as "no class
			// filter", so real class names start at index 1.
			comboBoxClass.Items.Clear();
			comboBoxClass.Items.Add("전체반");
			while(dr_classname.Read())
			{
				comboBoxClass.Items.Add(dr_classname.GetString(0));
			}
			
			dr_classname.Close();
			oleDbCommand1.Dispose();
			
			oleDbConnection1.Close();
			
			if(comboBoxClass.Items.Count > 0)
			{
				comboBoxClass.SelectedIndex = 0;
			}

			// This sets the year index from the current calendar year. For example, 2009 - 2006
			// gives index 3.
			comboBoxYear.SelectedIndex = DateTime.Now.Year - 2006;

			// The flag is raised only here, after the class and year are chosen, so the steps
			// below are the first ones able to load data.
			ib_readReady = true;
			comboBoxChildState.SelectedIndex = 1;
			// Changing the ledger type fires its handler, which sets the title and calls readDw.
			// The explicit call after it reads the data once more.
			comboBoxListType.SelectedIndex = 0;
			readDw();
		}

		private void FormPayList_Load(object sender, System.EventArgs e)
		{
			
			
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChargeMiniList));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.comboBoxClass = new System.Windows.Forms.ComboBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxChildState = new System.Windows.Forms.ComboBox();
			this.comboBoxListType = new System.Windows.Forms.ComboBox();
			this.radioButtonAccount = new System.Windows.Forms.RadioButton();
			this.radioButtonManager = new System.Windows.Forms.RadioButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_printcharge2_mini_list";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(1008, 622);
			this.dw_list.TabIndex = 4;
			this.dw_list.Click += new System.EventHandler(this.dw_list_Click);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			// 
			// comboBoxClass
			// 
			this.comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClass.Location = new System.Drawing.Point(162, 10);
			this.comboBoxClass.Name = "comboBoxClass";
			this.comboBoxClass.Size = new System.Drawing.Size(126, 20);
			this.comboBoxClass.TabIndex = 6;
			this.comboBoxClass.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(726, 8);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(71, 23);
			this.buttonPrint.TabIndex = 2;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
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
															  "2060 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(51, 10);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(68, 20);
			this.comboBoxYear.TabIndex = 3;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.comboBoxClass);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.comboBoxChildState);
			this.panel1.Controls.Add(this.comboBoxListType);
			this.panel1.Controls.Add(this.radioButtonAccount);
			this.panel1.Controls.Add(this.radioButtonManager);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1008, 42);
			this.panel1.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(543, 13);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(38, 21);
			this.label4.TabIndex = 17;
			this.label4.Text = "양식 :";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(300, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(38, 21);
			this.label3.TabIndex = 16;
			this.label3.Text = "상태 :";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(132, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 21);
			this.label2.TabIndex = 15;
			this.label2.Text = "반 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 21);
			this.label1.TabIndex = 14;
			this.label1.Text = "년도 :";
			// 
			// comboBoxChildState
			// 
			this.comboBoxChildState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxChildState.Items.AddRange(new object[] {
																	"모든 아동 출력",
																	"퇴소, 졸업 아동 출력안함",
																	"퇴소, 졸업 일자 체크하여 출력"});
			this.comboBoxChildState.Location = new System.Drawing.Point(342, 10);
			this.comboBoxChildState.Name = "comboBoxChildState";
			this.comboBoxChildState.Size = new System.Drawing.Size(188, 20);
			this.comboBoxChildState.TabIndex = 13;
			this.comboBoxChildState.SelectedIndexChanged += new System.EventHandler(this.comboBoxChildState_SelectedIndexChanged);
			// 
			// comboBoxListType
			// 
			this.comboBoxListType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxListType.Items.AddRange(new object[] {
																  "보육료 대장",
																  "수익자 부담금 대장",
																  "특별활동비 대장"});
			this.comboBoxListType.Location = new System.Drawing.Point(584, 10);
			this.comboBoxListType.Name = "comboBoxListType";
			this.comboBoxListType.Size = new System.Drawing.Size(131, 20);
			this.comboBoxListType.TabIndex = 11;
			this.comboBoxListType.SelectedIndexChanged += new System.EventHandler(this.comboBoxListType_SelectedIndexChanged);
			// 
			// radioButtonAccount
			// 
			this.radioButtonAccount.Checked = true;
			this.radioButtonAccount.Location = new System.Drawing.Point(627, 110);
			this.radioButtonAccount.Name = "radioButtonAccount";
			this.radioButtonAccount.Size = new System.Drawing.Size(84, 24);
			this.radioButtonAccount.TabIndex = 10;
			this.radioButtonAccount.TabStop = true;
			this.radioButtonAccount.Text = "회계 우선";
			this.radioButtonAccount.Visible = false;
			this.radioButtonAccount.CheckedChanged += new System.EventHandler(this.radioButtonAccount_CheckedChanged);
			// 
			// radioButtonManager
			// 
			this.radioButtonManager.Location = new System.Drawing.Point(559, 104);
			this.radioButtonManager.Name = "radioButtonManager";
			this.radioButtonManager.Size = new System.Drawing.Size(78, 24);
			this.radioButtonManager.TabIndex = 9;
			this.radioButtonManager.Text = "관리 우선";
			this.radioButtonManager.Visible = false;
			this.radioButtonManager.CheckedChanged += new System.EventHandler(this.radioButtonManager_CheckedChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 42);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1008, 622);
			this.panel2.TabIndex = 7;
			// 
			// FormChargeMiniList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 664);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormChargeMiniList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "년간 보육료 대장 (간편 출력)";
			this.Activated += new System.EventHandler(this.FormChargeMiniList_Activated);
			this.Load += new System.EventHandler(this.FormChargeMiniList_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Runs only for the button that became checked. It swaps the DataWindow object to match
		/// the ledger type and reloads. This button is checked at design time and hidden.
		/// </summary>
		private void radioButtonAccount_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonAccount.Checked)
			{
				if(comboBoxListType.SelectedIndex == 0)
				{
					dw_list.DataWindowObject = "dw_charge_mini";
				}
				else
				{
					dw_list.DataWindowObject = "dw_charge";
				}

				readDw();
			}
		}

		/// <summary>
		/// The manager layout uses the March-to-February range that readDw applies when this button
		/// is checked.
		/// </summary>
		private void radioButtonManager_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonManager.Checked)
			{
				if(comboBoxListType.SelectedIndex == 0)
				{
					dw_list.DataWindowObject = "dw_charge_3to2_mini";
				}
				else
				{
					dw_list.DataWindowObject = "dw_charge_3to2";
				}

				readDw();
			}
		}

		/// <summary>
		/// Rebuilds the two drop-down lists in the grid. payclass gets five fixed code and name
		/// pairs. childNo gets every child for this noteid, sorted by name.
		/// </summary>
		private void readChildDDDW()
		{
			string ls_sql = "";
			
			Sybase.DataWindow.DataWindowChild dwc_childclass;
			
			dwc_childclass = dw_list.GetChild("payclass");
			
			dwc_childclass.Reset();
			
			// InsertRow(0) appends a new row, so the five payclass entries keep the order written
			// here.
			int currRow = dwc_childclass.InsertRow(0);
			dwc_childclass.SetItemString(currRow, "pclasscode", "0101");
			dwc_childclass.SetItemString(currRow, "pclassname", "일반아동");
			
			currRow = dwc_childclass.InsertRow(0);
			dwc_childclass.SetItemString(currRow, "pclasscode", "0201");
			dwc_childclass.SetItemString(currRow, "pclassname", "영유아");
			
			currRow = dwc_childclass.InsertRow(0);
			dwc_childclass.SetItemString(currRow, "pclasscode", "0202");
			dwc_childclass.SetItemString(currRow, "pclassname", "만5세아");
			
			currRow = dwc_childclass.InsertRow(0);
			dwc_childclass.SetItemString(currRow, "pclasscode", "0203");
			dwc_childclass.SetItemString(currRow, "pclassname", "장애아");
			
			currRow = dwc_childclass.InsertRow(0);
			dwc_childclass.SetItemString(currRow, "pclasscode", "0204");
			dwc_childclass.SetItemString(currRow, "pclassname", "다문화");
			
			// CHILD NO DDDW //
		
			dwc_childclass = dw_list.GetChild("childNo");
			
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "		childNo, chName, chBirth ";
			ls_sql += "	from ";
			ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += " where ";
			ls_sql += "		noteid = ?";
			ls_sql += " order by ";
			ls_sql += "		chName asc";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader dr_cNo = oleDbCommand1.ExecuteReader();
			
			dwc_childclass.Reset();
			
			try
			{
				while (dr_cNo.Read())
				{
					int currRow2 = dwc_childclass.InsertRow(0);
					dwc_childclass.SetItemDouble(currRow2, "childno", dr_cNo.GetInt32(0));

					// chBirth is expected to be an eight-character yyyymmdd string. For example,
					// "20150307" is shown as "name (2015/03/07)". A shorter value makes Substring
					// throw, and the catch stops filling at that row.
					dwc_childclass.SetItemString(currRow2, "cnamebirth", 
						dr_cNo.GetString(1)
						+ " (" 
						+ dr_cNo.GetString(2).Substring(0, 4) + "/" + dr_cNo.GetString(2).Substring(4, 2) + "/" + dr_cNo.GetString(2).Substring(6, 2) 
						+ ")");
				}
				
				if(dwc_childclass.RowCount > 0)
				{
					dwc_childclass.SetRow(1);
				}
			}
			catch(Exception e1)
			{ 
				string ls_Msg = e1.Message;
			}
			dr_cNo.Close();
			oleDbCommand1.Dispose();
		
			// The connection is closed here. readDw opens it again right after this method
			// returns.
			oleDbConnection1.Close();

			dw_list.AcceptText();
			dw_list.Refresh();
		}
		/// <summary>
		/// Rebuilds the whole grid from the current filters. It lists the matching children, then
		/// reads each child's memo and that year's charges into month columns.
		/// </summary>
		private void readDw()
		{
			// Returns before ib_readReady is set or before the class list has a selection, so
			// early selection events do nothing.
			if(comboBoxClass.SelectedIndex < 0)
			{
				return;
			}

			if(!ib_readReady)
			{
				return;
			}

			string ls_sql = "";
			
			int li_start_year;
			
			int li_end_year;
			
			int curRow = 0;
			
			li_start_year =  comboBoxYear.SelectedIndex + 2006;
			
			li_end_year = li_start_year + 1 ;
			
			string ls_nYear = "";
			string ls_nMonth = "";
			
			string ls_cnextYear = "";
			string ls_cnextMonth = "";
			
			string ls_classCode = "";
			
			ls_nYear = li_start_year.ToString();
			ls_nMonth = "01";
			
			ls_cnextYear = li_start_year.ToString();
			ls_cnextMonth = "12";
			
			// The default range is January to December of the chosen year. With the manager option
			// the range shifts to March through the next February. For example, year 2009 gives
			// 200903 to 201002.
			if(radioButtonManager.Checked)
			{
				ls_nMonth = "03";
				ls_cnextYear = li_end_year.ToString();
				ls_cnextMonth = "02";
			}
			
			// This builds a yyyymm00 string, such as "20090100". It is compared with choutdate
			// when the third status option is chosen.
			string ls_CurrDate = ls_nYear + ls_nMonth + "00";
			
			readChildDDDW();
				
			if(oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
			
			// A class name other than "전체반" is turned into its classCode. If the lookup fails, the
			// code is an empty string and the filter matches nothing.
			if(comboBoxClass.SelectedIndex != 0)
			{
				ls_sql = " select ";
				ls_sql += "		classCode ";
				ls_sql += " from ";
				ls_sql += "		classTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		className = ?";
				ls_sql += "		and noteid = ?";
				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@className", comboBoxClass.SelectedItem.ToString());
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
				try
				{
					ls_classCode = oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception e1)
				{		
					string ls_Msg = e1.Message;
					ls_classCode = "";
				}
				oleDbCommand1.Dispose();
			}
			
			ls_sql = " select ";
			ls_sql += "		childNo, chcaregb ";
			ls_sql += "	from ";
			ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += " where ";
			ls_sql += "		noteid = ?";
			ls_sql += "		and chvisible = 'Y' ";
	
			// Status index 0 adds no condition. Index 1 keeps children with chstatus '1'. Index 2
			// checks the out date against ls_CurrDate.
			if(comboBoxChildState.SelectedIndex == 1)
			{
				ls_sql += "		and chstatus = '1' ";
			}
			else if(comboBoxChildState.SelectedIndex == 2)
			{
				ls_sql += "		and (choutdate > ? or choutdate < '1') ";
			}
			
			if(comboBoxClass.SelectedIndex != 0)
			{
				ls_sql += "		and classNo = ? ";
			}
				
			ls_sql += " order by chName asc ";
				
			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			// Parameters are added in the same order as their '?' placeholders appear: noteid,
			// then the optional choutdate, then the optional classNo.
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			if(comboBoxChildState.SelectedIndex == 2)
			{
				oleDbCommand1.Parameters.AddWithValue("@choutdate", ls_CurrDate);
			}
			if(comboBoxClass.SelectedIndex != 0)
			{
				oleDbCommand1.Parameters.AddWithValue("@classNo", ls_classCode);
			}
			OleDbDataReader dr_cNo = oleDbCommand1.ExecuteReader();
			
			ib_retrieve = true;
			dw_list.Reset();
			
			while (dr_cNo.Read())
			{
				curRow = dw_list.InsertRow(0);
				dw_list.SetItemDouble(curRow, "childno", dr_cNo.GetInt32(0));
				dw_list.SetItemString(curRow, "payclass", dr_cNo.GetString(1));
				// chargeno is set to the grid row number, so rows are numbered 1, 2, 3 in name
				// order.
				dw_list.SetItemDouble(curRow, "chargeno", curRow);
			}
			dr_cNo.Close();
			oleDbCommand1.Dispose();
			
			string ls_col = "";
			string ls_col_text = "";		
		
			string ls_month = "";
			
			string ls_month2 = "";
				
			string ls_etc_month = "";
			string ls_etc_month_text = "";

			string ls_chargeMemo = "";

			if(dw_list.RowCount > 0)
			{
				// Grid rows are 1-based, so the loop runs from 1 through RowCount inclusive.
				for(int i =1; i < dw_list.RowCount +1; i++)
				{
					//보육료 메모 가져 옴...
					ls_sql = " select ";
					ls_sql += "		cMemo ";
					ls_sql += "	from ";
					ls_sql += "		chargeMemoTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "	where ";
					ls_sql += "		cMemoYear = ? ";
					ls_sql += "		and childNo = " + dw_list.GetItemDouble(i, "childno").ToString();
					ls_sql += "		and noteid = ?";
					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("@cMemoYear", ls_nYear);
					oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
					
					try
					{
						// If there is no memo row, ExecuteScalar returns null, and the catch
						// stores a single space instead.
						ls_chargeMemo = oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception e1)
					{		
						string e2 = e1.Message;
						ls_chargeMemo = " ";
					}
					oleDbCommand1.Dispose();
					
					dw_list.SetItemString(i, "chargememo", ls_chargeMemo);
					
					ls_sql = " select ";
					ls_sql += "		childNo, chargeIndex, chargeDateMonth, chargeDateDay, ";
					ls_sql += "		chargeMoney, chargeEtcMoney, chargeMoneyText, chargeEtcMoneyText, ";
					ls_sql += "		chargeMonth, chargeDateMonth2, chargeDateDay2, chargeMoney2, chargeMoneyText2 ";
					ls_sql += "	from ";
					ls_sql += "		chargeTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "	where ";
					// A charge counts if either its first or its second yyyymm date falls inside
					// the range. The range is bound twice, as four positional parameters.
					ls_sql += "		((chargeDateYear + chargeDateMonth between ? and ?) or ";
					ls_sql += "		(chargeDateYear2 + chargeDateMonth2 between ? and ?)) ";
					ls_sql += "		and childNo = " + dw_list.GetItemDouble(i, "childno").ToString();
	
					// chargegubun 6 selects ledger type 0 and 9 selects type 2. Type 1 takes every
					// other chargegubun.
					if(comboBoxListType.SelectedIndex == 0)
					{
						ls_sql += "		and chargegubun = 6 ";
					}
					else if (comboBoxListType.SelectedIndex == 2)
					{
						ls_sql += "		and chargegubun = 9 ";
					}
					else 
					{
						ls_sql += "		and chargegubun <> 6 and chargegubun <> 9 ";
					}
					ls_sql += "		and noteid = ?";
					
					ls_sql += "	order by chargeIndex asc ";
					
					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("@from1", ls_nYear + ls_nMonth);
					oleDbCommand1.Parameters.AddWithValue("@to1", ls_cnextYear + ls_cnextMonth);
					oleDbCommand1.Parameters.AddWithValue("@from2", ls_nYear + ls_nMonth);
					oleDbCommand1.Parameters.AddWithValue("@to2", ls_cnextYear + ls_cnextMonth);
					oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
				
					try
					{
						dr_cNo = oleDbCommand1.ExecuteReader();
					}
					catch(Exception e2)
					{
						MessageBox.Show(e2.Message);
					}
					
					while (dr_cNo.Read())
					{
						// For ledger types 0 and 2, chargeMonth picks the column. For example,
						// month "03" gives month03, with month203 as its second slot. The first
						// charge of a month fills month03 and, when present, month203 from
						// chargeMoney2. A later charge in the same month only overwrites month203.
						if(comboBoxListType.SelectedIndex == 0 || comboBoxListType.SelectedIndex == 2)
						{
							ls_col = "month" + dr_cNo.GetString(8);
							ls_col_text = ls_col + "text";

							ls_month = "month" + dr_cNo.GetString(8);

							ls_month2 = "month2" + dr_cNo.GetString(8);


							if(dw_list.GetItemDouble(i, ls_month) == 0)
							{
								if(dr_cNo.GetInt32(4) > 0 && dr_cNo.GetInt32(4) != 0)
								{
									dw_list.SetItemDouble(i, ls_month, dr_cNo.GetInt32(4));
								}
								
								if(dr_cNo.GetInt32(11) > 0 && dr_cNo.GetInt32(11) != 0)
								{
									dw_list.SetItemDouble(i, ls_month2, dr_cNo.GetInt32(11));
								}
							}
							else
							{
								if(dr_cNo.GetInt32(4) != 0)
								{
									dw_list.SetItemDouble(i, ls_month2, dr_cNo.GetInt32(4));
								}
							}
						}
						else
						{
							// For ledger type 1, amounts go into the monthNNetc column. If that
							// column already holds an amount, the month2NNetc column is used
							// instead.
							ls_etc_month = "month" + dr_cNo.GetString(8) + "etc";
							ls_etc_month_text = ls_etc_month + "text";

							if(dw_list.GetItemDouble(i, ls_etc_month) > 0 && comboBoxListType.SelectedIndex != 0)
							{
								ls_etc_month = "month2" + dr_cNo.GetString(8) + "etc";
								ls_etc_month_text = ls_etc_month + "text";
							}
							
							if(dr_cNo.GetInt32(5) != 0)
							{
								dw_list.SetItemDouble(i, ls_etc_month, dr_cNo.GetInt32(5));
							}

							ls_col_text = ls_etc_month_text;
						}

						// A chargeEtcMoneyText of eight or more characters is shortened to
						// characters 4 to 7. For example, "20090315" becomes "0315". Note that for
						// types 0 and 2 the text goes to the monthNNtext column, not the month2
						// column.
						if(dr_cNo.GetString(7).Trim() != "")
						{
							if(dr_cNo.GetString(7).Length >= 8)
							{
								dw_list.SetItemString(i, ls_col_text, 		dr_cNo.GetString(7).Substring(4, 4));
							}
							else
							{
								dw_list.SetItemString(i, ls_col_text, 		dr_cNo.GetString(7));
							}
						}
					}
					dr_cNo.Close();
					oleDbCommand1.Dispose();
				
				}
			}
			
			// The flag is cleared and the connection closed only after every row is filled. The
			// first row is then made current.
			ib_retrieve = false;
			oleDbConnection1.Close();
			
			if(dw_list.RowCount > 0)
			{
				dw_list.SetRow(1);
			}
		}

		/// <summary>
		/// Public entry that reruns readDw with the current filter settings.
		/// </summary>
		public void reload()
		{
			readDw();
			
		}



		#endregion Methods
	}
}
