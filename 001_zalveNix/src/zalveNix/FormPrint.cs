/*
 * Shows a borderless print-preview window around a DataWindow for a voucher or ledger, lets the
 * user set print options, print it, and write edits back to the cash records. Each of the two
 * detailed constructors reads the stamp flag and facility name from zalveNixInformation, picks the
 * DataWindow object, sets page layout, then hands off to preparePrintDw (note number) or
 * preparePrintDw2 (date, memo, proof numbers). Option handlers either restyle the DataWindow
 * through Modify or swap its object and reload. ib_retrieve suppresses edit tracking during a
 * reload. Callers can drive it through setCheck, setEnterToSpace, printDw and checkSaved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using Microsoft.Win32;


namespace zalveNix
{
	/// <summary>
	/// 인쇄화면
	/// </summary>
	/// 
	public partial class FormPrint : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.ComboBox comboBoxPage;
		private System.Windows.Forms.Button buttonSetPrint;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Cursor offset from the form's top-left corner, captured on mouse-down and kept constant
		/// while dragging.
		/// </summary>
		private System.Drawing.Point ipt_mousePoint;
		private System.Windows.Forms.CheckBox checkBoxSpace;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.CheckBox checkBoxPum;
		private System.Windows.Forms.Button buttonSave;
		/// <summary>
		/// True only while reloadVoucher is reloading, so ItemChanged events fired by the reload
		/// are not counted as user edits.
		/// </summary>
		private bool ib_retrieve = false;
		private bool ib_print = false;
		private bool ib_edited = false;
		private bool ib_sendFromPrint = false;
		/// <summary>
		/// An empty value makes reloadVoucher call preparePrintDw2 and makes buttonSave_Click
		/// update by proof number instead of note number.
		/// </summary>
		private string is_noteNo = "";
		private string is_printName = "";
		/// <summary>
		/// Set after a successful save and exposed through checkSaved.
		/// </summary>
		private bool ib_saved = false;
		private string is_name = "";
		private System.Windows.Forms.CheckBox checkBoxStamp;
		private System.Windows.Forms.ComboBox comboBoxOutputType2;
		private System.Windows.Forms.CheckBox checkBoxChildClass;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelClose;
		/// <summary>
		/// When true, buttonSave_Click leaves the memo (reportMemo) out of the update.
		/// </summary>
		private bool ib_payCheck = false;
		private bool ib_stamp1Chk = true;
		private bool ib_stamp2Chk = true;
		private bool ib_stamp3Chk = true;
		private bool ib_stamp4Chk = true;
		private bool ib_stamp5Chk = true;
		private string is_date = "";
		private string is_noteMemo = "";
		private string is_proofNo = "";
		private int ii_money = 0;
		private string is_sCode = "";
		private int ii_chargeListSort = 0;
		private System.Windows.Forms.CheckBox checkBoxPrintBack;
		private int ii_zoom = 100;
		public bool ib_auto = false;
		private System.Windows.Forms.CheckBox checkBoxEnterToSpace;
		private bool ib_saveNew = false;
		private bool ib_printoutput = false;
		private System.Windows.Forms.CheckBox checkBoxUseBudgetAdd;
		/// <summary>
		/// True when zalveNixInformation.stampWongamChk is "Y". Voucher forms then use the "_w"
		/// DataWindow variant.
		/// </summary>
		private bool ib_wongamStamp = false;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls, so the connection string and DataWindow object stay at their
		/// designer values.
		/// </summary>
		public FormPrint()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 결의서 생성 시 사용
		/// </summary>
		/// <param name="as_printName"></param>
		/// <param name="as_dwNname"></param>
		/// <param name="as_noteNo"></param>
		/// <param name="as_title"></param>
		public FormPrint(string as_printName, string as_dwNname, string as_noteNo, string as_title)
		{
			InitializeComponent();

			// 급여 화면(FormPayListSum)은 같은 대장을 "급여대장" 으로 부른다.
			if (as_printName == "급여대장")
				as_printName = "봉급대장";

			string ls_path = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			string ls_sql = "";

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			/*********************************************
			 * zalveNixInformation 정보를 가져온다.
			 *********************************************/        
			ls_sql = " select ";
			// ExecuteScalar returns the first column of the first row. Convert.ToString turns a
			// null or DBNull result into "", which leaves the flag false.
			ls_sql += "		stampWongamChk ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);

			if(Convert.ToString(oleDbCommand1.ExecuteScalar()).Trim() == "Y" )
				this.ib_wongamStamp = true;
			else
				this.ib_wongamStamp = false;


			oleDbCommand1.Dispose();

			oleDbConnection1.Close();


			/*********************************************
			 *	작성자 이름 가져 오기
			 * *******************************************/
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			/*********************************************
			 * zalveNixInformation 정보를 가져온다.
			 *********************************************/        
			ls_sql = " select ";
			// ExecuteScalar keeps only the first column (nuseryName). With no row it returns null,
			// ToString throws, and the catch substitutes the placeholder name.
			ls_sql += "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);

            try
            {
                this.is_name = this.oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception)
            {
                this.is_name = "보육시설명 미설정";
            }


            // A name made only of spaces also counts as unset.
            if (this.is_name.Replace(" ", "").Trim() == "")
				this.is_name = "보육시설명 미설정";

			this.is_name = "보육시설 : " +  this.is_name;

			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			dw_list.LibraryList = ls_path + "\\zalvenix.pbl";

			// Only titles containing "결의" switch to the "_w" stamp variant. Other prints always
			// use the object name as given.
			if (as_title.IndexOf("결의") > -1)
			{
				if (ib_wongamStamp)
					dw_list.DataWindowObject = as_dwNname + "_w";
				else
					dw_list.DataWindowObject = as_dwNname;
			}
			else
				dw_list.DataWindowObject = as_dwNname;


			this.Text = as_title;
			this.labelTitle.Text = as_title;

			// Each SelectedIndex assignment fires comboBoxPage_SelectedIndexChanged. Index 0 gives
			// portrait, and index 1 below gives landscape for the listed ledgers.
			comboBoxPage.SelectedIndex = 0;

			if(as_printName == "봉급대장")
				comboBoxPage.SelectedIndex = 1;


			if(as_printName == "비품대장")
				comboBoxPage.SelectedIndex = 1;
		
			// Any print name starting with 보육료대장 replaces the passed object with dw_printcharge.
			if(as_printName.StartsWith("보육료대장"))
			{
				comboBoxPage.SelectedIndex = 1;
				dw_list.DataWindowObject = "dw_printcharge";
			}
		
			if(as_printName == "결산총괄")
			{
					// comboBoxYear lists 2005 onward, so the index is year minus 2005 (2024 gives
					// 19). is_printName is still empty here, so the year handler does not reload
					// yet.
					this.comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;
					this.comboBoxYear.Visible = true;


					// comboBoxPage is turned into a year list for 2006 to 2099. Its texts then
					// match neither orientation, so selecting one never changes orientation.
					this.comboBoxPage.Items.Clear();


					for(int i=2006;i<2100;i++)
					{
						this.comboBoxPage.Items.Add(i.ToString() + " 년");
					}

					int ai_nowYear = DateTime.Now.Year;

					this.comboBoxPage.SelectedIndex = ai_nowYear - 2006;

			}

			if(as_printName == "예산총칙")
			{
					this.comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;
					this.comboBoxYear.Visible = true;


			}


			if(as_printName == "지출")
			{
				this.ib_printoutput = true;
			}

			// Carried-over balances from the previous year hide saving and the proposal option.
			if(as_noteNo.StartsWith("전년도이월금"))
			{
				this.buttonSave.Visible = false;
				this.checkBoxPum.Visible = false;
			}


			// Must be set before preparePrintDw. Event handlers fired earlier in the constructor
			// skip reloading while it is empty.
			this.is_printName = as_printName;

			this.preparePrintDw(as_noteNo, as_printName);
		}

		public void setPrintPage(int ai_nowPage)
		{
			// Writes the page number into row 1's print_page column.
			this.dw_list.SetItemDouble(1, "print_page", ai_nowPage);
            
        }
		
		
		/// <summary>
		/// 결의서 수정 시 사용
		/// </summary>
		/// <param name="as_printName"></param>
		/// <param name="as_dwNname"></param>
		/// <param name="as_title"></param>
		/// <param name="as_date"></param>
		/// <param name="as_memo"></param>
		/// <param name="ai_money"></param>
		/// <param name="as_proofNo"></param>
		/// <param name="as_sCode"></param>
		public FormPrint(string as_printName, string as_dwNname, string as_title, string as_date, 
			string as_memo, double ai_money, string as_proofNo, string as_sCode)
		{
			InitializeComponent();

			string ls_path = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			string ls_sql = "";

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			/*********************************************
			 * zalveNixInformation 정보를 가져온다.
			 *********************************************/        
			ls_sql = " select ";
			ls_sql += "		stampWongamChk ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);

			if(Convert.ToString(oleDbCommand1.ExecuteScalar()).Trim() == "Y" )
				this.ib_wongamStamp = true;
			else
				this.ib_wongamStamp = false;


			oleDbCommand1.Dispose();

			oleDbConnection1.Close();


			/*********************************************
			 *	작성자 이름 가져 오기
			 * *******************************************/
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			/*********************************************
			 * zalveNixInformation 정보를 가져온다.
			 *********************************************/        
			ls_sql = " select ";
			ls_sql += "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);


			try{this.is_name = this.oleDbCommand1.ExecuteScalar().ToString();}
			catch(Exception){this.is_name = "보육시설명 미설정";}


			
			if (this.is_name.Replace(" ", "").Trim() == "")
				this.is_name = "보육시설명 미설정";

			this.is_name = "보육시설 : " +  this.is_name;

			oleDbCommand1.Dispose();

			oleDbConnection1.Close();


			dw_list.LibraryList = ls_path + "\\zalvenix.pbl";

			if (as_title.IndexOf("결의") > -1)
			{
				if (ib_wongamStamp)
					dw_list.DataWindowObject = as_dwNname + "_w";
				else
					dw_list.DataWindowObject = as_dwNname;
			}
			else
				dw_list.DataWindowObject = as_dwNname;


			this.Text = as_title;
			this.labelTitle.Text = as_title;

			comboBoxPage.SelectedIndex = 0;

			if(as_printName == "지출")
			{
				this.ib_printoutput = true;
			}


			this.is_printName = as_printName;
			this.is_date = as_date;
			this.is_noteMemo = as_memo;
			this.is_proofNo = as_proofNo;
			// Convert.ToInt32 rounds the double to the nearest integer and throws
			// OverflowException outside the int range.
			this.ii_money = Convert.ToInt32(ai_money);
			this.is_sCode = as_sCode;


			// is_noteNo stays empty on this path, which marks the form as a grouped edit for
			// reloadVoucher and buttonSave_Click.
			this.preparePrintDw2(as_printName);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPrint));
			this.button1 = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.comboBoxPage = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxEnterToSpace = new System.Windows.Forms.CheckBox();
			this.checkBoxPrintBack = new System.Windows.Forms.CheckBox();
			this.checkBoxChildClass = new System.Windows.Forms.CheckBox();
			this.checkBoxStamp = new System.Windows.Forms.CheckBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.comboBoxOutputType2 = new System.Windows.Forms.ComboBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.checkBoxPum = new System.Windows.Forms.CheckBox();
			this.buttonSetPrint = new System.Windows.Forms.Button();
			this.checkBoxSpace = new System.Windows.Forms.CheckBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelClose = new System.Windows.Forms.Label();
			this.checkBoxUseBudgetAdd = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.Honeydew;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Location = new System.Drawing.Point(782, 16);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(63, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "프린트";
			this.button1.Click += new System.EventHandler(this.button1_new_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_cashmanager";
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(1, 97);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(878, 612);
			this.dw_list.TabIndex = 3;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// comboBoxPage
			// 
			this.comboBoxPage.Items.AddRange(new object[] {
															  "세로 인쇄",
															  "가로 인쇄"});
			this.comboBoxPage.Location = new System.Drawing.Point(785, 17);
			this.comboBoxPage.Name = "comboBoxPage";
			this.comboBoxPage.Size = new System.Drawing.Size(90, 20);
			this.comboBoxPage.TabIndex = 5;
			this.comboBoxPage.Text = "세로 인쇄";
			this.comboBoxPage.Visible = false;
			this.comboBoxPage.SelectedIndexChanged += new System.EventHandler(this.comboBoxPage_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.checkBoxEnterToSpace);
			this.groupBox1.Controls.Add(this.checkBoxPrintBack);
			this.groupBox1.Controls.Add(this.checkBoxChildClass);
			this.groupBox1.Controls.Add(this.checkBoxStamp);
			this.groupBox1.Controls.Add(this.comboBoxYear);
			this.groupBox1.Controls.Add(this.comboBoxOutputType2);
			this.groupBox1.Controls.Add(this.buttonSave);
			this.groupBox1.Controls.Add(this.checkBoxPum);
			this.groupBox1.Controls.Add(this.buttonSetPrint);
			this.groupBox1.Controls.Add(this.checkBoxSpace);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.comboBoxPage);
			this.groupBox1.Location = new System.Drawing.Point(11, 37);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(856, 48);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// checkBoxEnterToSpace
			// 
			this.checkBoxEnterToSpace.Location = new System.Drawing.Point(583, 19);
			this.checkBoxEnterToSpace.Name = "checkBoxEnterToSpace";
			this.checkBoxEnterToSpace.Size = new System.Drawing.Size(108, 18);
			this.checkBoxEnterToSpace.TabIndex = 15;
			this.checkBoxEnterToSpace.Text = "엔터 무효화";
			this.checkBoxEnterToSpace.Visible = false;
			this.checkBoxEnterToSpace.CheckedChanged += new System.EventHandler(this.checkBoxEnterToSpace_CheckedChanged);
			// 
			// checkBoxPrintBack
			// 
			this.checkBoxPrintBack.Checked = true;
			this.checkBoxPrintBack.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxPrintBack.Location = new System.Drawing.Point(317, 15);
			this.checkBoxPrintBack.Name = "checkBoxPrintBack";
			this.checkBoxPrintBack.Size = new System.Drawing.Size(98, 26);
			this.checkBoxPrintBack.TabIndex = 14;
			this.checkBoxPrintBack.Text = "뒷면도 출력";
			this.checkBoxPrintBack.Visible = false;
			// 
			// checkBoxChildClass
			// 
			this.checkBoxChildClass.Location = new System.Drawing.Point(317, 15);
			this.checkBoxChildClass.Name = "checkBoxChildClass";
			this.checkBoxChildClass.Size = new System.Drawing.Size(98, 26);
			this.checkBoxChildClass.TabIndex = 13;
			this.checkBoxChildClass.Text = "아동 반 출력";
			this.checkBoxChildClass.Visible = false;
			this.checkBoxChildClass.CheckedChanged += new System.EventHandler(this.checkBoxChildClass_CheckedChanged);
			// 
			// checkBoxStamp
			// 
			this.checkBoxStamp.Checked = true;
			this.checkBoxStamp.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxStamp.Location = new System.Drawing.Point(417, 19);
			this.checkBoxStamp.Name = "checkBoxStamp";
			this.checkBoxStamp.Size = new System.Drawing.Size(77, 18);
			this.checkBoxStamp.TabIndex = 12;
			this.checkBoxStamp.Text = "도장 출력";
			this.checkBoxStamp.Visible = false;
			this.checkBoxStamp.CheckedChanged += new System.EventHandler(this.checkBoxStamp_CheckedChanged);
			// 
			// comboBoxYear
			// 
			this.comboBoxYear.Cursor = System.Windows.Forms.Cursors.Hand;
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
			this.comboBoxYear.Location = new System.Drawing.Point(125, 18);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(90, 20);
			this.comboBoxYear.TabIndex = 8;
			this.comboBoxYear.Visible = false;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// comboBoxOutputType2
			// 
			this.comboBoxOutputType2.Items.AddRange(new object[] {
																	 "봉급 결의서",
																	 "구입 결의서",
																	 "수선 결의서",
																	 "공사 결의서",
																	 "여비 결의서",
																	 "해당 없음"});
			this.comboBoxOutputType2.Location = new System.Drawing.Point(412, 38);
			this.comboBoxOutputType2.Name = "comboBoxOutputType2";
			this.comboBoxOutputType2.Size = new System.Drawing.Size(135, 20);
			this.comboBoxOutputType2.TabIndex = 11;
			this.comboBoxOutputType2.Text = "결의서 종류 재설정";
			this.comboBoxOutputType2.Visible = false;
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSave.Location = new System.Drawing.Point(12, 16);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(111, 23);
			this.buttonSave.TabIndex = 10;
			this.buttonSave.Text = "결의서 내용 저장";
			this.buttonSave.Visible = false;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// checkBoxPum
			// 
			this.checkBoxPum.Location = new System.Drawing.Point(225, 15);
			this.checkBoxPum.Name = "checkBoxPum";
			this.checkBoxPum.Size = new System.Drawing.Size(89, 26);
			this.checkBoxPum.TabIndex = 9;
			this.checkBoxPum.Text = "품의서 설정";
			this.checkBoxPum.Visible = false;
			this.checkBoxPum.CheckedChanged += new System.EventHandler(this.checkBoxPum_CheckedChanged);
			// 
			// buttonSetPrint
			// 
			this.buttonSetPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSetPrint.Location = new System.Drawing.Point(701, 16);
			this.buttonSetPrint.Name = "buttonSetPrint";
			this.buttonSetPrint.Size = new System.Drawing.Size(80, 23);
			this.buttonSetPrint.TabIndex = 6;
			this.buttonSetPrint.Text = "프린터 설정";
			this.buttonSetPrint.Visible = false;
			this.buttonSetPrint.Click += new System.EventHandler(this.buttonSetPrint_Click);
			// 
			// checkBoxSpace
			// 
			this.checkBoxSpace.Location = new System.Drawing.Point(500, 19);
			this.checkBoxSpace.Name = "checkBoxSpace";
			this.checkBoxSpace.Size = new System.Drawing.Size(78, 18);
			this.checkBoxSpace.TabIndex = 7;
			this.checkBoxSpace.Text = "용지 여백";
			this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.checkBoxSpace_CheckedChanged);
			// 
			// labelTitle
			// 
			this.labelTitle.BackColor = System.Drawing.Color.Transparent;
			this.labelTitle.Location = new System.Drawing.Point(31, 10);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(763, 11);
			this.labelTitle.TabIndex = 7;
			this.labelTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPrint_MouseMove);
			this.labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPrint_MouseDown);
			// 
			// labelClose
			// 
			this.labelClose.BackColor = System.Drawing.Color.Transparent;
			this.labelClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelClose.Location = new System.Drawing.Point(852, 9);
			this.labelClose.Name = "labelClose";
			this.labelClose.Size = new System.Drawing.Size(21, 16);
			this.labelClose.TabIndex = 8;
			this.labelClose.Click += new System.EventHandler(this.labelClose_Click);
			// 
			// checkBoxUseBudgetAdd
			// 
			this.checkBoxUseBudgetAdd.Checked = true;
			this.checkBoxUseBudgetAdd.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUseBudgetAdd.Location = new System.Drawing.Point(208, 343);
			this.checkBoxUseBudgetAdd.Name = "checkBoxUseBudgetAdd";
			this.checkBoxUseBudgetAdd.Size = new System.Drawing.Size(464, 24);
			this.checkBoxUseBudgetAdd.TabIndex = 18;
			this.checkBoxUseBudgetAdd.Text = "전년도 추경 예산이 있을 경우 전년도 예산에 전년도 추경 예산을 적용하기";
			this.checkBoxUseBudgetAdd.Visible = false;
			// 
			// FormPrint
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(880, 710);
			this.Controls.Add(this.labelClose);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.checkBoxUseBudgetAdd);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPrint";
			this.Text = "FormPrint";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPrint_MouseDown);
			this.Load += new System.EventHandler(this.FormPrint_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPrint_MouseMove);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 양식을 실제 출력한다..
		/// </summary>
		public void printDw(bool ab_chk)
		{

			// true opens the DataWindow print dialog. false prints straight to the current
			// printer. Either failure is reported in a message box, not rethrown.
			if (ab_chk)
			{
				//마진을 조정하는 대화상자
				try
				{
					this.dw_list.PrintDialog();
				}
				catch(Exception pe)
				{
					string error_Msg = pe.Message;
					
					System.Windows.Forms.MessageBox.Show("현재 프린터 연결에 문제가 있습니다.\r\n\r\n프린터 연결을 확인해주십시오.\r\n\r\n" + pe.Message, FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
				try
				{
					this.dw_list.Print();
				}
				catch(Exception pe)
				{
					string error_Msg = pe.Message;

					System.Windows.Forms.MessageBox.Show("현재 프린터 연결에 문제가 있습니다.\r\n\r\n프린터 연결을 확인해주십시오.\r\n\r\n" + pe.Message, FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void FormPrint_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 프린트 버튼 : 편집 중인 내용을 확정한 뒤 출력한다.
		/// </summary>
		private void button1_new_Click(object sender, System.EventArgs e)
		{
			// AcceptText commits the value still being typed into the DataWindow, so it appears in
			// the printout.
			dw_list.AcceptText();
			button1_Click(sender, e);
		}

		private void buttonSetPrint_Click(object sender, System.EventArgs e)
		{
			dw_list.AcceptText();
			printDw(true);
		}

		private void labelClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		// 테두리가 없는 창이라 제목줄을 끌어서 옮긴다.
		private void FormPrint_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Example: form at (100,50), press at screen (130,60), offset (30,10). Moving the
			// cursor to (200,90) puts the form at (170,80).
			ipt_mousePoint = new Point(MousePosition.X - this.Left, MousePosition.Y - this.Top);
		}

		private void FormPrint_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				SetDesktopLocation(MousePosition.X - ipt_mousePoint.X, MousePosition.Y - ipt_mousePoint.Y);
			}
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			// Changes caused by a reload are not user edits.
			if (ib_retrieve)
				return;

			ib_edited = true;
		}

		// 가로 / 세로 인쇄 (결산총괄에서는 년도 목록이라 방향을 바꾸지 않는다)
		private void comboBoxPage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// In DataWindow print orientation, 1 is landscape and 2 is portrait.
			if (comboBoxPage.Text == "가로 인쇄")
				dw_list.Modify("DataWindow.Print.Orientation = '1'");
			else if (comboBoxPage.Text == "세로 인쇄")
				dw_list.Modify("DataWindow.Print.Orientation = '2'");
		}

		// 결산총괄, 예산총칙 : 고른 년도로 다시 불러온다.
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only these two prints depend on the year, so other prints ignore the year list.
			if (is_printName == "결산총괄" || is_printName == "예산총칙")
				preparePrintDw(is_noteNo, is_printName);
		}

		// 결의서를 현재 설정(품의서, 엔터 무효화, 아동 반)으로 다시 불러온다. 생성 중에는 하지 않는다.
		private void reloadVoucher()
		{
			// An empty print name means the constructor has not finished, so option changes fired
			// during setup do not trigger a reload.
			if (is_printName == "")
				return;

			ib_retrieve = true;
			if (is_noteNo != "")
				preparePrintDw(is_noteNo, is_printName);
			else
				preparePrintDw2(is_printName);
			ib_retrieve = false;

			// Reapplies the stamp checkbox to the reloaded DataWindow, whose stamp pictures would
			// otherwise show their default visibility.
			checkBoxStamp_CheckedChanged(this, null);
		}

		private void checkBoxStamp_CheckedChanged(object sender, System.EventArgs e)
		{
			string ls_visible = checkBoxStamp.Checked ? "1" : "0";

			// One Modify call sets all four stamp pictures (p_1, p_2, p_12, p_22) together, with 1
			// for visible and 0 for hidden.
			dw_list.Modify("p_1.visible = '" + ls_visible + "' p_2.visible = '" + ls_visible + "' p_12.visible = '" + ls_visible + "' p_22.visible = '" + ls_visible + "'");
		}

		private void checkBoxSpace_CheckedChanged(object sender, System.EventArgs e)
		{
			// Top and left margins are both set to 500 when checked and reset to 0 when unchecked.
			string ls_margin = checkBoxSpace.Checked ? "500" : "0";

			dw_list.Modify("DataWindow.Print.Margin.Top = '" + ls_margin + "' DataWindow.Print.Margin.Left = '" + ls_margin + "'");
		}

		// 품의서 설정 : 지출결의서를 품의서가 붙은 양식(_pum)으로 바꾼다.
		private void checkBoxPum_CheckedChanged(object sender, System.EventArgs e)
		{
			string ls_dw = dw_list.DataWindowObject;

			// Strips any existing suffix before adding one, so toggling never stacks them.
			// Example: "x_w" checked gives "x_pum", and unchecking with the stamp flag gives "x_w"
			// again.
			if (ls_dw.EndsWith("_pum"))
				ls_dw = ls_dw.Substring(0, ls_dw.Length - 4);
			if (ls_dw.EndsWith("_w"))
				ls_dw = ls_dw.Substring(0, ls_dw.Length - 2);

			if (checkBoxPum.Checked)
				ls_dw += "_pum";
			else if (ib_wongamStamp)
				ls_dw += "_w";

			dw_list.DataWindowObject = ls_dw;
			reloadVoucher();
		}

		private void checkBoxEnterToSpace_CheckedChanged(object sender, System.EventArgs e)
		{
			reloadVoucher();
		}

		private void checkBoxChildClass_CheckedChanged(object sender, System.EventArgs e)
		{
			reloadVoucher();
		}

		/// <summary>
		/// 결의서 내용 저장 : 결의서에서 고친 날짜, 주소, 성명, 근거 등을 현금출납 자료에 다시 쓴다.
		/// 결의서 수정(묶음) 출력이면 결의서의 증빙번호마다 쓰고, 적요는 쓰지 않는다.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			dw_list.AcceptText();

			// The grouped-edit constructor leaves is_noteNo empty. A non-numeric note number makes
			// the save quietly do nothing.
			bool lb_group = is_noteNo == "";
			int li_noteNo = 0;
			if (!lb_group && !int.TryParse(is_noteNo, out li_noteNo))
				return;

			string[] la_columns = { "year1", "year2", "year3", "year4", "year5", "year6", "year7", "year8", "year9", "year10", "year11",
									  "a_address", "a_name", "exeNo", "budgetMoney", "budgetProof", "name1", "name2" };
			System.Collections.ArrayList la_values = new System.Collections.ArrayList();
			string ls_sql = "";

			foreach (string ls_column in la_columns)
			{
				// Columns that come back null are left out, so only columns with values are
				// written.
				string ls_value = dw_list.GetItemString(1, ls_column);
				if (ls_value == null)
					continue;
				// OleDb parameters are positional, so values must be added in the same order as
				// the "?" marks built here, followed by the key and noteid.
				ls_sql += (ls_sql == "" ? "" : ", ") + ls_column + " = ?";
				la_values.Add(ls_value);
			}

			// 급여 내역을 덧붙인 적요는 저장하지 않는다.
			if (!lb_group && !ib_payCheck && dw_list.GetItemString(1, "notememo") != null)
			{
				ls_sql += (ls_sql == "" ? "" : ", ") + "reportMemo = ?";
				la_values.Add(dw_list.GetItemString(1, "notememo"));
			}

			// Nothing to write, so the method returns before opening the connection.
			if (ls_sql == "")
				return;

			ls_sql = " update noteData" + FormZalveNixMain.is_postfix + " set " + ls_sql;

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			// In grouped mode each space-separated proof number gets its own update. Example: "12
			// 15" runs two updates for the year taken from the first four characters of is_date.
			string[] la_keys = lb_group ? is_proofNo.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[] { is_noteNo };

			foreach (string ls_key in la_keys)
			{
				oleDbCommand1 = new OleDbCommand(ls_sql + (lb_group ? " where proofNo = ? and noteDateYear = ? and noteid = ?" : " where noteNo = ? and noteid = ?"), oleDbConnection1);
				foreach (string ls_value in la_values)
					oleDbCommand1.Parameters.AddWithValue("?", ls_value);
				if (lb_group)
				{
					oleDbCommand1.Parameters.AddWithValue("?", ls_key);
					oleDbCommand1.Parameters.AddWithValue("?", is_date.Substring(0, 4));
				}
				else
					oleDbCommand1.Parameters.AddWithValue("?", li_noteNo);
				// Every update is also restricted to the current noteid, which comes from
				// FormZalveNixMain.is_password.
				oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}

			oleDbConnection1.Close();

			// Marks the save as done and clears the pending-edit flag.
			ib_saved = true;
			ib_edited = false;

			MessageBox.Show("결의서 내용을 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// 결의서 내용을 저장했으면 true (현금출납부가 다시 읽는다)
		/// </summary>
		public bool checkSaved()
		{
			return ib_saved;
		}

		/// <summary>
		/// 일괄 출력 : 품의서 설정과 도장 출력을 정한다.
		/// </summary>
		public void setCheck(bool ab_pum, bool ab_stamp)
		{
			// Setting Checked fires the CheckedChanged handlers only when the value actually
			// changes. A change to the proposal setting swaps the form and reloads.
			checkBoxPum.Checked = ab_pum;
			checkBoxStamp.Checked = ab_stamp;
		}

		/// <summary>
		/// 일괄 출력 : 적요의 줄바꿈을 빈칸으로 바꿔 출력할지 정한다.
		/// </summary>
		public void setEnterToSpace(bool ab_check)
		{
			// A change reloads the voucher through reloadVoucher.
			checkBoxEnterToSpace.Checked = ab_check;
		}

		/// <summary>
		/// 금액을 한글로 : 1,500,000 -> "일백오십만"
		/// </summary>
		private string getKoreanMoney(long al_money)
		{
			string[] la_number = { "", "일", "이", "삼", "사", "오", "육", "칠", "팔", "구" };
			string[] la_unit = { "", "십", "백", "천" };
			string[] la_bigUnit = { "", "만", "억", "조", "경" };

			// Zero is the only input that returns "영". Math.Abs throws OverflowException for
			// long.MinValue.
			if (al_money == 0)
				return "영";

			string ls_digits = Math.Abs(al_money).ToString();
			string ls_korean = "";

			for (int i = 0; i < ls_digits.Length; i++)
			{
				// li_pos is the power of ten of the current digit. li_pos % 4 picks 십/백/천 and
				// li_pos / 4 picks 만/억/조/경. Ones are spelled out, so 10 becomes "일십".
				int li_pos = ls_digits.Length - 1 - i;
				int li_digit = ls_digits[i] - '0';

				if (li_digit > 0)
					ls_korean += la_number[li_digit] + la_unit[li_pos % 4];

				// 네 자리마다 만, 억, 조 (그 네 자리가 모두 0이면 붙이지 않는다)
				if (li_pos % 4 == 0 && li_pos > 0 && ls_digits.Substring(Math.Max(0, i - 3), i - Math.Max(0, i - 3) + 1).Trim('0') != "")
					ls_korean += la_bigUnit[li_pos / 4];
			}

			// The sign is added back as a leading "-", not as a Korean word.
			return (al_money < 0 ? "-" : "") + ls_korean;
		}
	}
}
