/*
 * Runs a Windows Forms screen where the revenue budget (data type 0) or expenditure budget (data
 * type 1) for one year is entered, printed, exported to Excel, imported from Excel, or copied from
 * an earlier year. Choosing a year or data type calls readCode, which rebuilds the grid's
 * account-code rows from codeTable, and then loadDw, which fills each row with that year's stored
 * amount, the previous year's amount and the difference. saveBudgetIncome writes every grid row
 * back with an update or insert and then calls loadDw again. Every query filters on
 * FormZalveNixMain.is_password as noteid and appends FormZalveNixMain.is_postfix to the table
 * names. The ib_retrieve flag keeps programmatic fills from being counted as user edits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Sybase.DataWindow;

namespace zalveNix
{
	public class FormBudgetInput : System.Windows.Forms.Form
	{
		/// <summary>
		/// Main editing grid; each row is one account code with budget, prevBudget, increase,
		/// realincrease, budgetproof, biindex and row_status columns.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		/// <summary>
		/// Shared database connection. Each method opens it if closed and closes it when done, so a
		/// method that calls another, such as saveBudgetIncome calling loadDw, gets it reopened by
		/// the callee.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.ComboBox comboBoxDataType;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.Button buttonBudgetCalcul;
		private System.Windows.Forms.Label labelGuide;
		/// <summary>
		/// Separate connection pointed at the chosen Excel file during import, so the main
		/// connection's string is left untouched.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		/// <summary>
		/// 0 selects the income tables and codes, 1 the output tables and codes; every query
		/// branches on this value.
		/// </summary>
		private int ii_dataType = 0;
		/// <summary>
		/// Revenue total for the selected year, stored when the form is in expenditure mode.
		/// </summary>
		private int ii_budgetIncome = 0;
		/// <summary>
		/// Unit read from zalveNixInformation. A value of 1000 means amounts are entered in
		/// thousands of won; any other value means won.
		/// </summary>
		private int ii_budgetBase = 0;
		private System.Windows.Forms.Button buttonBudgetDetail;
		/// <summary>
		/// True while loadDw or loadDw2 writes into the grid, so dw_list_ItemChanged ignores those
		/// writes and does not flag unsaved edits.
		/// </summary>
		private bool ib_retrieve = false;
		private System.Windows.Forms.Button buttonBudgetDetail2;
		private System.Windows.Forms.CheckBox checkBoxDetail;
		private System.Windows.Forms.Button buttonExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Label labelBudgetBase;
		private System.Windows.Forms.ComboBox comboBoxYearCopy;
		private System.Windows.Forms.Button buttonCopy;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private bool ib_outputBudgetChk = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonFromExcel;
		/// <summary>
		/// Set by a user edit in the grid, cleared after a save, and checked on closing to ask for
		/// confirmation.
		/// </summary>
		private bool ib_checkSave = false;
		private System.Windows.Forms.Panel panelCopyBudget;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBoxYearCopyAdd;
		private System.Windows.Forms.ComboBox comboBoxStep;
		private System.Windows.Forms.CheckBox checkBoxUseBudgetAdd;
		private System.Windows.Forms.RadioButton radioButtonVertical;
		private System.Windows.Forms.RadioButton radioButtonLandscape;
		/// <summary>
		/// Off-screen grid (placed at 5000,5000) that holds the Excel export layout and takes its
		/// rows from dw_list through ShareData.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_excel;

		/// <summary>
		/// Default constructor: points the grids at zalvenix.pbl in the startup folder and leaves
		/// the data type at 0 (income).
		/// </summary>
		public FormBudgetInput()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			string ls_currPath = System.Windows.Forms.Application.StartupPath;

			//통합정보 셋업
			oleDbConnection1.ConnectionString 	= FormZalveNixMain.is_cs;    

			dw_list.LibraryList					= ls_currPath + "\\zalvenix.pbl";
			dw_list.DataWindowObject			= "dw_budgetInput";
			dw_excel.LibraryList				= ls_currPath + "\\zalvenix.pbl";
			dw_excel.DataWindowObject			= "dw_budgetInput_excel";
		}

		/// <summary>
		/// Constructor that also fixes the data type; for expenditure it looks up that year's
		/// revenue total so the guide label can show it.
		/// </summary>
		public FormBudgetInput(int ai_dataType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			string ls_currPath = System.Windows.Forms.Application.StartupPath;

			//통합정보 셋업
			oleDbConnection1.ConnectionString 	= FormZalveNixMain.is_cs;    

			dw_list.LibraryList					= ls_currPath + "\\zalvenix.pbl";
			dw_list.DataWindowObject			= "dw_budgetInput";

			ii_dataType = ai_dataType;
			// Changing the selection from none to 0 or 1 raises
			// comboBoxDataType_SelectedIndexChanged, which repeats the type setup and reloads
			// codes and amounts.
			comboBoxDataType.SelectedIndex	= ai_dataType;

			if ( ii_dataType == 0 )// 세입 예산
			{ 
				this.Text = "세입 예산서";
				labelGuide.Text = "세입 예산액과 산출기초를 입력해주십시오";
			}
			else // 세출 예산.
			{
				int li_yearIndex	= comboBoxYear.SelectedIndex;
				int li_year			= li_yearIndex + 2005;

				string ls_income	= "";
				string ls_incomeComma		= "";
				int li_pos			= 0;
				int li_income		= 0;

				this.Text			= "세출 예산서";

				// 세입총액을 가져온다.

				if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
				{
					oleDbConnection1.Open();
				}

				// The string named ls_incomeComma first holds the SQL text and is reused afterward
				// for the formatted amount.
				ls_incomeComma += " select ";
				ls_incomeComma += "		sum (budget) ";
				ls_incomeComma += "	from ";
				ls_incomeComma += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
				ls_incomeComma += "	where ";
				ls_incomeComma += "		budgetYear = " + li_year.ToString();
				ls_incomeComma += "		and noteid = ?";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_incomeComma,oleDbConnection1);
				// OleDb parameters are positional, so each Add must follow the order of the ?
				// marks in the SQL.
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try
				{
					// A SUM over no rows returns DBNull, Convert.ToInt32 throws, and the catch
					// turns that into 0.
					li_income	= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch ( Exception e)
				{
					string s = e.Message;
					li_income	= 0;
				}
				oleDbCommand1.Dispose();

				// With the usual two decimal digits, 1234567 formats as "1,234,567.00", and
				// cutting the last three characters leaves "1,234,567".
				ls_incomeComma	= li_income.ToString("n");
				li_pos			= ls_incomeComma.Length;
				ls_incomeComma	= ls_incomeComma.Substring(0,li_pos-3);

				oleDbConnection1.Close();

				ii_budgetIncome = li_income;

				labelGuide.Text = li_year.ToString() + " 년의 세입 예산 합계는 " + ls_incomeComma + " 입니다. (세출 예산과 산출기초를 입력해주세요)";
			}

			dw_excel.LibraryList				= ls_currPath + "\\zalvenix.pbl";
			dw_excel.DataWindowObject			= "dw_budgetInput_excel";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonCopy = new System.Windows.Forms.Button();
			this.comboBoxYearCopy = new System.Windows.Forms.ComboBox();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.checkBoxDetail = new System.Windows.Forms.CheckBox();
			this.buttonBudgetDetail2 = new System.Windows.Forms.Button();
			this.buttonBudgetDetail = new System.Windows.Forms.Button();
			this.buttonBudgetCalcul = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.comboBoxDataType = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.labelGuide = new System.Windows.Forms.Label();
			this.labelBudgetBase = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
			this.radioButtonVertical = new System.Windows.Forms.RadioButton();
			this.checkBoxUseBudgetAdd = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonFromExcel = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panelCopyBudget = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBoxStep = new System.Windows.Forms.ComboBox();
			this.comboBoxYearCopyAdd = new System.Windows.Forms.ComboBox();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.dw_excel = new Sybase.DataWindow.DataWindowControl();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panelCopyBudget.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_budgetinput";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(1012, 600);
			this.dw_list.TabIndex = 2;
			this.dw_list.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
			this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonCopy
			// 
			this.buttonCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCopy.Location = new System.Drawing.Point(240, 38);
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.Size = new System.Drawing.Size(164, 23);
			this.buttonCopy.TabIndex = 14;
			this.buttonCopy.Text = "이전 예산을 복사해오기";
			this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
			// 
			// comboBoxYearCopy
			// 
			this.comboBoxYearCopy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYearCopy.Items.AddRange(new object[] {
																	"2005 년에서",
																	"2006 년에서",
																	"2007 년에서",
																	"2008 년에서",
																	"2009 년에서",
																	"2010 년에서",
																	"2011 년에서",
																	"2012 년에서",
																	"2013 년에서",
																	"2014 년에서",
																	"2015 년에서",
																	"2016 년에서",
																	"2017 년에서",
																	"2018 년에서",
																	"2019 년에서",
																	"2020 년에서",
																	"2021 년에서",
																	"2022 년에서",
																	"2023 년에서",
																	"2024 년에서",
																	"2025 년에서",
																	"2026 년에서",
																	"2027 년에서",
																	"2028 년에서",
																	"2029 년에서",
																	"2030 년에서",
																	"2031 년에서",
																	"2032 년에서",
																	"2033 년에서",
																	"2034 년에서",
																	"2035 년에서",
																	"2036 년에서",
																	"2037 년에서",
																	"2038 년에서",
																	"2039 년에서",
																	"2040 년에서",
																	"2041 년에서",
																	"2042 년에서",
																	"2043 년에서",
																	"2044 년에서",
																	"2045 년에서",
																	"2046 년에서",
																	"2047 년에서",
																	"2048 년에서",
																	"2049 년에서",
																	"2050 년에서",
																	"2051 년에서",
																	"2052 년에서",
																	"2053 년에서",
																	"2054 년에서",
																	"2055 년에서",
																	"2056 년에서",
																	"2057 년에서",
																	"2058 년에서",
																	"2059 년에서",
																	"2060 년에서",
																	"2061 년에서",
																	"2062 년에서",
																	"2063 년에서",
																	"2064 년에서",
																	"2065 년에서",
																	"2066 년에서",
																	"2067 년에서",
																	"2068 년에서",
																	"2069 년에서",
																	"2070 년에서",
																	"2071 년에서",
																	"2072 년에서",
																	"2073 년에서",
																	"2074 년에서",
																	"2075 년에서",
																	"2076 년에서",
																	"2077 년에서",
																	"2078 년에서",
																	"2079 년에서",
																	"2080 년에서",
																	"2081 년에서",
																	"2082 년에서",
																	"2083 년에서",
																	"2084 년에서",
																	"2085 년에서",
																	"2086 년에서",
																	"2087 년에서",
																	"2088 년에서",
																	"2089 년에서",
																	"2090 년에서",
																	"2091 년에서",
																	"2092 년에서",
																	"2093 년에서",
																	"2094 년에서",
																	"2095 년에서",
																	"2096 년에서",
																	"2097 년에서",
																	"2098 년에서",
																	"2099 년에서"});
			this.comboBoxYearCopy.Location = new System.Drawing.Point(102, 44);
			this.comboBoxYearCopy.Name = "comboBoxYearCopy";
			this.comboBoxYearCopy.Size = new System.Drawing.Size(88, 20);
			this.comboBoxYearCopy.TabIndex = 13;
			this.comboBoxYearCopy.SelectedIndexChanged += new System.EventHandler(this.comboBoxYearCopy_SelectedIndexChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonExcel.Location = new System.Drawing.Point(240, 7);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(70, 22);
			this.buttonExcel.TabIndex = 12;
			this.buttonExcel.Text = "엑셀 저장";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// checkBoxDetail
			// 
			this.checkBoxDetail.Checked = true;
			this.checkBoxDetail.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDetail.Location = new System.Drawing.Point(659, 9);
			this.checkBoxDetail.Name = "checkBoxDetail";
			this.checkBoxDetail.Size = new System.Drawing.Size(78, 24);
			this.checkBoxDetail.TabIndex = 11;
			this.checkBoxDetail.Text = "별첨 사용";
			this.checkBoxDetail.CheckedChanged += new System.EventHandler(this.checkBoxDetail_CheckedChanged);
			// 
			// buttonBudgetDetail2
			// 
			this.buttonBudgetDetail2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonBudgetDetail2.Location = new System.Drawing.Point(425, 8);
			this.buttonBudgetDetail2.Name = "buttonBudgetDetail2";
			this.buttonBudgetDetail2.Size = new System.Drawing.Size(115, 23);
			this.buttonBudgetDetail2.TabIndex = 10;
			this.buttonBudgetDetail2.Text = "수익자부담금 별첨 확인";
			this.buttonBudgetDetail2.Click += new System.EventHandler(this.buttonBudgetDetail2_Click);
			// 
			// buttonBudgetDetail
			// 
			this.buttonBudgetDetail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonBudgetDetail.Location = new System.Drawing.Point(546, 8);
			this.buttonBudgetDetail.Name = "buttonBudgetDetail";
			this.buttonBudgetDetail.Size = new System.Drawing.Size(103, 23);
			this.buttonBudgetDetail.TabIndex = 9;
			this.buttonBudgetDetail.Text = "보육료수입 별첨 확인";
			this.buttonBudgetDetail.Click += new System.EventHandler(this.buttonBudgetDetail_Click);
			// 
			// buttonBudgetCalcul
			// 
			this.buttonBudgetCalcul.BackColor = System.Drawing.SystemColors.Control;
			this.buttonBudgetCalcul.ForeColor = System.Drawing.Color.Black;
			this.buttonBudgetCalcul.Location = new System.Drawing.Point(745, 8);
			this.buttonBudgetCalcul.Name = "buttonBudgetCalcul";
			this.buttonBudgetCalcul.Size = new System.Drawing.Size(105, 23);
			this.buttonBudgetCalcul.TabIndex = 8;
			this.buttonBudgetCalcul.Text = "예산 자동 계산하기";
			this.buttonBudgetCalcul.Visible = false;
			this.buttonBudgetCalcul.Click += new System.EventHandler(this.buttonBudgetCalcul_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(162, 38);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(52, 22);
			this.buttonPrint.TabIndex = 7;
			this.buttonPrint.Text = "인쇄";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// comboBoxDataType
			// 
			this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDataType.Items.AddRange(new object[] {
																  "세입 예산",
																  "세출 예산"});
			this.comboBoxDataType.Location = new System.Drawing.Point(46, 89);
			this.comboBoxDataType.Name = "comboBoxDataType";
			this.comboBoxDataType.Size = new System.Drawing.Size(79, 20);
			this.comboBoxDataType.TabIndex = 6;
			this.comboBoxDataType.Visible = false;
			this.comboBoxDataType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataType_SelectedIndexChanged);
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
			this.comboBoxYear.Location = new System.Drawing.Point(9, 8);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(72, 20);
			this.comboBoxYear.TabIndex = 1;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.BackColor = System.Drawing.Color.Tomato;
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSave.ForeColor = System.Drawing.Color.White;
			this.buttonSave.Location = new System.Drawing.Point(90, 7);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(124, 22);
			this.buttonSave.TabIndex = 0;
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// labelGuide
			// 
			this.labelGuide.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelGuide.ForeColor = System.Drawing.Color.Black;
			this.labelGuide.Location = new System.Drawing.Point(26, 114);
			this.labelGuide.Name = "labelGuide";
			this.labelGuide.Size = new System.Drawing.Size(820, 16);
			this.labelGuide.TabIndex = 5;
			this.labelGuide.Text = "예산액과 산출기초를 입력해주십시오. [보육료수입, 보육료보조금, 기본보조금, 급여] 예산은 [예산 자동 계산하기] 만 클릭하시면 자동 산출됩니다.";
			this.labelGuide.Visible = false;
			// 
			// labelBudgetBase
			// 
			this.labelBudgetBase.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelBudgetBase.Location = new System.Drawing.Point(856, 43);
			this.labelBudgetBase.Name = "labelBudgetBase";
			this.labelBudgetBase.Size = new System.Drawing.Size(133, 18);
			this.labelBudgetBase.TabIndex = 2;
			this.labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
			this.labelBudgetBase.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.ForeColor = System.Drawing.Color.MediumBlue;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(1008, 22);
			this.label2.TabIndex = 3;
			this.label2.Text = "산출기초란에서 내용을 입력하실때 키보드의 [엔터] 키를 누르시면 입력 공간이 자동 확장됩니다 (마우스로 입력 줄 사이의 가로선을 이동시켜 입력 공간을 확장" +
				"할수도 있습니다)";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = "예산서";
			this.saveFileDialog1.Filter = "엑셀파일|*.xls";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.labelBudgetBase);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.radioButtonLandscape);
			this.panel1.Controls.Add(this.radioButtonVertical);
			this.panel1.Controls.Add(this.checkBoxUseBudgetAdd);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.buttonFromExcel);
			this.panel1.Controls.Add(this.labelGuide);
			this.panel1.Controls.Add(this.buttonBudgetDetail2);
			this.panel1.Controls.Add(this.checkBoxDetail);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.buttonCopy);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.comboBoxDataType);
			this.panel1.Controls.Add(this.buttonBudgetCalcul);
			this.panel1.Controls.Add(this.buttonBudgetDetail);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1012, 71);
			this.panel1.TabIndex = 6;
			// 
			// radioButtonLandscape
			// 
			this.radioButtonLandscape.Location = new System.Drawing.Point(88, 38);
			this.radioButtonLandscape.Name = "radioButtonLandscape";
			this.radioButtonLandscape.TabIndex = 19;
			this.radioButtonLandscape.Text = "가로 출력";
			this.radioButtonLandscape.CheckedChanged += new System.EventHandler(this.radioButtonLandscape_CheckedChanged);
			// 
			// radioButtonVertical
			// 
			this.radioButtonVertical.Checked = true;
			this.radioButtonVertical.Location = new System.Drawing.Point(9, 38);
			this.radioButtonVertical.Name = "radioButtonVertical";
			this.radioButtonVertical.Size = new System.Drawing.Size(78, 24);
			this.radioButtonVertical.TabIndex = 18;
			this.radioButtonVertical.TabStop = true;
			this.radioButtonVertical.Text = "세로 출력";
			// 
			// checkBoxUseBudgetAdd
			// 
			this.checkBoxUseBudgetAdd.Checked = true;
			this.checkBoxUseBudgetAdd.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUseBudgetAdd.Location = new System.Drawing.Point(425, 39);
			this.checkBoxUseBudgetAdd.Name = "checkBoxUseBudgetAdd";
			this.checkBoxUseBudgetAdd.Size = new System.Drawing.Size(438, 24);
			this.checkBoxUseBudgetAdd.TabIndex = 17;
			this.checkBoxUseBudgetAdd.Text = "전년도 추경 예산이 있을 경우 전년도 예산에 전년도 추경 예산을 적용하기";
			this.checkBoxUseBudgetAdd.CheckedChanged += new System.EventHandler(this.checkBoxUseBudgetAdd_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(31, 141);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(820, 16);
			this.label1.TabIndex = 16;
			this.label1.Text = "예산액과 산출기초를 입력해주십시오. [보육료수입, 보육료보조금, 기본보조금, 급여] 예산은 [예산 자동 계산하기] 만 클릭하시면 자동 산출됩니다.";
			this.label1.Visible = false;
			// 
			// buttonFromExcel
			// 
			this.buttonFromExcel.BackColor = System.Drawing.Color.Khaki;
			this.buttonFromExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonFromExcel.Location = new System.Drawing.Point(313, 7);
			this.buttonFromExcel.Name = "buttonFromExcel";
			this.buttonFromExcel.Size = new System.Drawing.Size(91, 22);
			this.buttonFromExcel.TabIndex = 15;
			this.buttonFromExcel.Text = "엑셀 가져오기";
			this.buttonFromExcel.Click += new System.EventHandler(this.buttonFromExcel_Click);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 671);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1012, 26);
			this.panel2.TabIndex = 7;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.panelCopyBudget);
			this.panel3.Controls.Add(this.dw_list);
			this.panel3.Controls.Add(this.dw_excel);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 71);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1012, 600);
			this.panel3.TabIndex = 8;
			// 
			// panelCopyBudget
			// 
			this.panelCopyBudget.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelCopyBudget.Controls.Add(this.label5);
			this.panelCopyBudget.Controls.Add(this.buttonCancel);
			this.panelCopyBudget.Controls.Add(this.label4);
			this.panelCopyBudget.Controls.Add(this.comboBoxStep);
			this.panelCopyBudget.Controls.Add(this.comboBoxYearCopyAdd);
			this.panelCopyBudget.Controls.Add(this.radioButton2);
			this.panelCopyBudget.Controls.Add(this.comboBoxYearCopy);
			this.panelCopyBudget.Controls.Add(this.radioButton1);
			this.panelCopyBudget.Controls.Add(this.label3);
			this.panelCopyBudget.Controls.Add(this.button1);
			this.panelCopyBudget.Location = new System.Drawing.Point(242, 1);
			this.panelCopyBudget.Name = "panelCopyBudget";
			this.panelCopyBudget.Size = new System.Drawing.Size(363, 165);
			this.panelCopyBudget.TabIndex = 3;
			this.panelCopyBudget.Visible = false;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Gainsboro;
			this.label5.Location = new System.Drawing.Point(-1, -1);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(361, 29);
			this.label5.TabIndex = 21;
			this.label5.Text = "이전에 작성해둔 예산서를 현재 년도로 복사해올 수 있습니다";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonCancel
			// 
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCancel.Location = new System.Drawing.Point(260, 116);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(85, 23);
			this.buttonCancel.TabIndex = 20;
			this.buttonCancel.Text = "취소";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(284, 77);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(73, 23);
			this.label4.TabIndex = 19;
			this.label4.Text = "복사해오기";
			// 
			// comboBoxStep
			// 
			this.comboBoxStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStep.Items.AddRange(new object[] {
															  "1 차로",
															  "2 차로",
															  "3 차로",
															  "4 차로",
															  "5 차로"});
			this.comboBoxStep.Location = new System.Drawing.Point(192, 73);
			this.comboBoxStep.Name = "comboBoxStep";
			this.comboBoxStep.Size = new System.Drawing.Size(88, 20);
			this.comboBoxStep.TabIndex = 18;
			// 
			// comboBoxYearCopyAdd
			// 
			this.comboBoxYearCopyAdd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYearCopyAdd.Items.AddRange(new object[] {
																		 "2005 년에서",
																		 "2006 년에서",
																		 "2007 년에서",
																		 "2008 년에서",
																		 "2009 년에서",
																		 "2010 년에서",
																		 "2011 년에서",
																		 "2012 년에서",
																		 "2013 년에서",
																		 "2014 년에서",
																		 "2015 년에서",
																		 "2016 년에서",
																		 "2017 년에서",
																		 "2018 년에서",
																		 "2019 년에서",
																		 "2020 년에서",
																		 "2021 년에서",
																		 "2022 년에서",
																		 "2023 년에서",
																		 "2024 년에서",
																		 "2025 년에서",
																		 "2026 년에서",
																		 "2027 년에서",
																		 "2028 년에서",
																		 "2029 년에서",
																		 "2030 년에서",
																		 "2031 년에서",
																		 "2032 년에서",
																		 "2033 년에서",
																		 "2034 년에서",
																		 "2035 년에서",
																		 "2036 년에서",
																		 "2037 년에서",
																		 "2038 년에서",
																		 "2039 년에서",
																		 "2040 년에서",
																		 "2041 년에서",
																		 "2042 년에서",
																		 "2043 년에서",
																		 "2044 년에서",
																		 "2045 년에서",
																		 "2046 년에서",
																		 "2047 년에서",
																		 "2048 년에서",
																		 "2049 년에서",
																		 "2050 년에서",
																		 "2051 년에서",
																		 "2052 년에서",
																		 "2053 년에서",
																		 "2054 년에서",
																		 "2055 년에서",
																		 "2056 년에서",
																		 "2057 년에서",
																		 "2058 년에서",
																		 "2059 년에서",
																		 "2060 년에서",
																		 "2061 년에서",
																		 "2062 년에서",
																		 "2063 년에서",
																		 "2064 년에서",
																		 "2065 년에서",
																		 "2066 년에서",
																		 "2067 년에서",
																		 "2068 년에서",
																		 "2069 년에서",
																		 "2070 년에서",
																		 "2071 년에서",
																		 "2072 년에서",
																		 "2073 년에서",
																		 "2074 년에서",
																		 "2075 년에서",
																		 "2076 년에서",
																		 "2077 년에서",
																		 "2078 년에서",
																		 "2079 년에서",
																		 "2080 년에서",
																		 "2081 년에서",
																		 "2082 년에서",
																		 "2083 년에서",
																		 "2084 년에서",
																		 "2085 년에서",
																		 "2086 년에서",
																		 "2087 년에서",
																		 "2088 년에서",
																		 "2089 년에서",
																		 "2090 년에서",
																		 "2091 년에서",
																		 "2092 년에서",
																		 "2093 년에서",
																		 "2094 년에서",
																		 "2095 년에서",
																		 "2096 년에서",
																		 "2097 년에서",
																		 "2098 년에서",
																		 "2099 년에서"});
			this.comboBoxYearCopyAdd.Location = new System.Drawing.Point(102, 73);
			this.comboBoxYearCopyAdd.Name = "comboBoxYearCopyAdd";
			this.comboBoxYearCopyAdd.Size = new System.Drawing.Size(88, 20);
			this.comboBoxYearCopyAdd.TabIndex = 17;
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(14, 72);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.TabIndex = 16;
			this.radioButton2.Text = "추경 예산 :";
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(14, 43);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.TabIndex = 15;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "기정 예산 :";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(193, 48);
			this.label3.Name = "label3";
			this.label3.TabIndex = 14;
			this.label3.Text = "복사해오기";
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Location = new System.Drawing.Point(172, 116);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(85, 23);
			this.button1.TabIndex = 17;
			this.button1.Text = "예산 복사";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// dw_excel
			// 
			this.dw_excel.DataWindowObject = "dw_budgetinput";
			this.dw_excel.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_excel.Location = new System.Drawing.Point(5000, 5000);
			this.dw_excel.Name = "dw_excel";
			this.dw_excel.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_excel.TabIndex = 4;
			// 
			// FormBudgetInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1012, 697);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "FormBudgetInput";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "세입 예산서";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormBudgetInput_Closing);
			this.Load += new System.EventHandler(this.FormBudgetInput_Load);
			this.Activated += new System.EventHandler(this.FormBudgetInput_Activated);
			this.Deactivate += new System.EventHandler(this.FormBudgetInput_Deactivate);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panelCopyBudget.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}


		/// <summary>
		/// The Save button handler; FormBudgetInput_Deactivate also calls it to save before focus
		/// leaves the form.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			saveBudgetIncome();
		}

		/// <summary>
		/// Pressing Enter commits the cell being edited, so the value reaches the row before the
		/// next action reads it.
		/// </summary>
		private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Enter)
			{
				dw_list.AcceptText();
			}
		}

		/// <summary>
		/// Selecting the current year, e.g. 2024 gives index 19, raises
		/// comboBoxYear_SelectedIndexChanged, which builds the rows and loads the amounts.
		/// </summary>
		private void FormBudgetInput_Load(object sender, System.EventArgs e)
		{
			comboBoxYear.SelectedIndex	= System.DateTime.Now.Year - 2005;
		}

		/// <summary>
		/// Returns the code under which a row's previous-year amount is stored. Codes change only
		/// when the displayed year is 2010 and the type is not 1; otherwise the input comes back
		/// unchanged. Each test returns at once, so "712" becomes "612" and is not mapped again to
		/// "512"; codes not listed pass through.
		/// </summary>
		private string checkScodeByYear(string as_code, int ai_nowYear, int ai_type)
		{
			if ( ai_nowYear != 2010) return as_code;

			if ( ai_type == 1) return as_code;

			if ( as_code == "712") return "612";

			if ( as_code == "711") return "611";

			if ( as_code == "611") return "511";

			if ( as_code == "612") return "512";

			if ( as_code == "511") return "411";

			if ( as_code == "512") return "413";

			if ( as_code == "513") return "414";

			if ( as_code == "521") return "421";

			if ( as_code == "111") return "112";

			if ( as_code == "411") return "111";

			return as_code;
		}

		/// <summary>
		/// Copy variant: applies the same code table only when copying from a year of 2009 or
		/// earlier into a displayed year of 2010 or later, for a type other than 1. For example,
		/// copying 2008 into 2011 turns "511" into "411", while copying 2010 into 2011 keeps "511".
		/// </summary>
		private string checkScodeByYear(string as_code, int ai_nowYear, int ai_type, int ai_copyYear)
		{
			if ( ai_copyYear > 2009) return as_code;

			if ( ai_nowYear < 2010) return as_code;

			if ( ai_type == 1) return as_code;

			if ( as_code == "712") return "612";

			if ( as_code == "711") return "611";

			if ( as_code == "611") return "511";

			if ( as_code == "612") return "512";

			if ( as_code == "511") return "411";

			if ( as_code == "512") return "413";

			if ( as_code == "513") return "414";

			if ( as_code == "521") return "421";

			if ( as_code == "111") return "112";

			if ( as_code == "411") return "111";

			return as_code;
		}

		/// <summary>
		/// Fills the amount columns of the rows that readCode built; ai_year 0 means the year
		/// chosen in comboBoxYear. Each row runs several queries in turn, and later queries
		/// overwrite or add to the prior-year figure, so the order of the steps sets the final
		/// prevbudget.
		/// </summary>
		private void loadDw(int ai_year)
		{
			string ls_sql	= "";
			int li_year			= ai_year;

			if ( li_year == 0)
			{
				li_year			= comboBoxYear.SelectedIndex + 2005;
			}

			// 현재 분류년도 -1 년에 해당하는 예산을 로드해서 표시하도록 합니다.
			int li_loadYear		= li_year - 1;
			int li_prevBudget	= 0;
			int li_budget		= 0;
			int li_increase		= 0;

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			// Stops dw_list_ItemChanged from treating the writes below as user edits.
			ib_retrieve			= true;

			// step 1 : 해당 년도의 내용을 가져온다.
			for ( int i = 1 ; i < dw_list.RowCount + 1 ; i++ )
			{
				// Clears the row first so a code with no stored row for the year shows zero, an
				// empty basis and biindex 0.
				dw_list.SetItemDouble(i, "budget", 0.0);
				dw_list.SetItemDouble(i, "prevBudget", 0.0);
				dw_list.SetItemDouble(i, "increase", 0.0);
				dw_list.SetItemString(i, "budgetproof", "");
				dw_list.SetItemDouble(i, "biindex", 0.0);

				ls_sql = " select ";
				ls_sql += "		biindex, budget, budgetProof, scode ";
				ls_sql += "	from ";
				if ( ii_dataType == 0)
				{
					ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
				}
				else
				{
					ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
				}
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = " + li_year.ToString();
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
				// Looks up the current year with the row's own code, with no year mapping.
				oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i, "sCode"));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				System.Data.OleDb.OleDbDataReader odr = oleDbCommand1.ExecuteReader();
				
				li_budget	= 0;
				li_increase	= 0;
				li_prevBudget	= 0;

				// If several rows match, the values from the last one read stay in the grid.
				while ( odr.Read() )
				{
					if ( ii_dataType == 1 )
					{
						dw_list.SetItemString(i, "budgetProof", odr.GetString(2));
					}
					else
					{
						dw_list.SetItemString(i, "budgetProof", odr.GetString(2));
					}

					// biindex is the key the save routine uses in its UPDATE ... WHERE biindex, so
					// it must come from this load.
					dw_list.SetItemDouble(i, "biindex",	(double)  odr.GetInt32(0));
					li_budget		=	odr.GetInt32(1);
				}
				odr.Close();
				oleDbCommand1.Dispose();

				// When "use attachment" is checked, the basis text of the listed codes is replaced
				// with the marker "별첨" (attachment) rather than the stored text.
				if ( ii_dataType == 1 )
				{
					if ( checkBoxDetail.Checked && dw_list.GetItemString(i, "sCode") == "111" )
					{
						dw_list.SetItemString(i, "budgetProof", "별첨");
					}
				}
				else
				{
					if ( checkBoxDetail.Checked )
					{
						if ( dw_list.GetItemString(i, "sCode") == "411" || dw_list.GetItemString(i, "sCode") == "111")
						{
							dw_list.SetItemString(i, "budgetProof", "별첨");
						}
					}
				}

				//전년도 예산 자료를 가져와서 일단 조회만해본다.
				ls_sql = " select ";
				ls_sql += "		budget ";
				ls_sql += "	from ";
				if ( ii_dataType == 0)
				{
					ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
				}
				else
				{
					ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
				}
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = " + li_loadYear.ToString();
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
				// The previous year is read under the code returned by checkScodeByYear, so in
				// 2010 income rows compare with the older code numbering.
				oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_list.GetItemString(i, "sCode"), li_year, ii_dataType));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try
				{
					li_prevBudget	= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch (Exception e )
				{
					string s = e.Message;
					li_prevBudget		= 0;
				}
				oleDbCommand1.Dispose();

				// For income code 411 in 2010, the previous year's code 412 amount is added on, so
				// 411 is compared with the sum of both old rows.
				if ( dw_list.GetItemString(i, "sCode") == "411" && li_year == 2010 && ii_dataType == 0)
				{
					ls_sql = " select ";
					ls_sql += "		budget ";
					ls_sql += "	from ";
					if ( ii_dataType == 0)
					{
						ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
					}
					else
					{
						ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
					ls_sql += "	where ";
					ls_sql += "		sCode = '412' ";
					ls_sql += "		and budgetYear = " + li_loadYear.ToString();
					ls_sql += "		and noteid = ?";

					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						li_prevBudget	+= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
					}
					catch (Exception e )
					{
						string s = e.Message;
						li_prevBudget		= li_prevBudget;
					}
					oleDbCommand1.Dispose();
				}

				// 전년도 추경 예산 가져오기.
				ls_sql = " select ";
				// Finds the highest supplementary-budget step of the previous year. No rows gives
				// DBNull, the conversion throws, and the step becomes 0. This lookup reads the
				// income supplementary table for both data types.
				ls_sql += "		max(budgetStep) ";
				ls_sql += "	from ";
				ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		budgetYear = " + li_loadYear.ToString();
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				int li_maxStep		= 0;

				try
				{
					li_maxStep	= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch ( Exception )
				{
					li_maxStep		= 0;
				}
				oleDbCommand1.Dispose();

				// With "apply previous year's supplementary budget" unchecked, the step is forced
				// to 0, so the base budget above stays the comparison figure.
				if ( !checkBoxUseBudgetAdd.Checked)
				{
					li_maxStep		= 0;
				}

				// When a step exists, the supplementary amount at that step replaces the base
				// prior-year amount, but only when the query returns a non-empty value.
				if ( li_maxStep > 0 )
				{
					// 전년도 추경 예산 가져오기.
					ls_sql = " select ";
					ls_sql += "		budget ";
					ls_sql += "	from ";
					
					if ( ii_dataType == 0)
					{
						ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					}
					else
					{
						ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					}

					ls_sql += "	where ";
					ls_sql += "		sCode = ? ";
					ls_sql += "		and budgetYear = " + li_loadYear.ToString();
					ls_sql += "		and noteid = ?";
					ls_sql += "		and budgetStep = " + li_maxStep.ToString();

					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_list.GetItemString(i, "sCode"), li_year, ii_dataType));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						if ( oleDbCommand1.ExecuteScalar().ToString() != "")
						{
							li_prevBudget	= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
						}
					}
					catch ( Exception e)
					{
						string s = e.Message;
					}
					oleDbCommand1.Dispose();

					// Same 411-plus-412 merge as above, applied to the supplementary figures.
					if ( dw_list.GetItemString(i, "sCode") == "411" && li_year == 2010 && ii_dataType == 0)
					{
						ls_sql = " select ";
						ls_sql += "		budget ";
						ls_sql += "	from ";
						if ( ii_dataType == 0)
						{
							ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
						}
						else
						{
							ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
						}
						ls_sql += "	where ";
						ls_sql += "		sCode = '412' ";
						ls_sql += "		and budgetYear = " + li_loadYear.ToString();
						ls_sql += "		and noteid = ?";
						ls_sql += "		and budgetStep = " + li_maxStep.ToString();

						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

						try
						{
							if ( oleDbCommand1.ExecuteScalar().ToString() != "")
							{
								li_prevBudget	+= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
							}
						}
						catch (Exception e )
						{
							string s = e.Message;
						}
						oleDbCommand1.Dispose();
					}
				}

				// Example: budget 500 and previous 800 give -300, so increase holds 300 and
				// realincrease holds -300; increase keeps the size and realincrease keeps the
				// sign.
				li_increase 		= li_budget - li_prevBudget;

				if ( li_increase < 0)
				{
					dw_list.SetItemDouble(i, "increase", (double) (-li_increase));
				}
				else
				{
					dw_list.SetItemDouble(i, "increase", (double) li_increase);
				}
				dw_list.SetItemDouble(i, "realincrease", (double) li_increase);
				dw_list.SetItemDouble(i, "budget",	(double) li_budget);
				dw_list.SetItemDouble(i, "prevbudget", (double) li_prevBudget);
			}// end for

			oleDbConnection1.Close();

			// Marks every loaded value as unmodified, so ModifiedCount is 0 after a load and the
			// Activated, Deactivate and print checks see no pending edits.
			dw_list.ResetUpdateStatus();
			ib_retrieve			= false;
			return;
		}

		/// <summary>
		/// 현재 년도의 세입/개출 정보를 로드한다
		/// </summary>
		public void readCode( int ai_dataType)
		{
			// 표시될 코드 리스트를 가져온다.

			string ls_sql		= "";

			string ls_lcode		= "";
			string ls_lcodeText	= "";
			int li_idx			= 0;
			int li_pos			= 0;

			// Rebuilds the grid rows for the selected year and the given type. The code set comes
			// from c_year: years before 2010 use '2009', 2010 and 2011 use '2010', and 2012 and
			// later use '2012', so 2011 reads the '2010' codes.
			int li_yearIndex	= comboBoxYear.SelectedIndex;
			int li_year			= li_yearIndex + 2005;

			try
			{
				if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
				{
					oleDbConnection1.Open();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}

			// Parallel lists: codeaCode holds L and M codes, and codesCode holds their texts at
			// the same index, so IndexOf on the first gives the position in the second.
			System.Collections.ArrayList codeaCode = new ArrayList();
			System.Collections.ArrayList codesCode = new ArrayList();
			
			// 분류년도에 해닷하는 코드를 읽어들인다.
			ls_sql				= " select ";
			ls_sql				+= "		LCode, LCodeText ";
			ls_sql				+= " from ";
			ls_sql				+= "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql				+= "	where ";
			ls_sql				+= "		noteid = ? and ";

			if ( li_year < 2010 )
			{
				ls_sql			+= "		c_year = '2009' and ";
			}
			else
			{
				if ( li_year < 2012 )
				{
					ls_sql			+= "		c_year = '2010' and ";
				}
				else
				{
					ls_sql			+= "		c_year = '2012' and ";
				}
			}

			// Both bounds are strings, so the range test compares text, not numbers.
			if ( ai_dataType == 0)
			{
				ls_sql			+= "		ACode between '100' and '199' ";
			}
			else
			{
				ls_sql			+= "		ACode between '2000' and '2999' ";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader odr = oleDbCommand1.ExecuteReader();
			while ( odr.Read() )
			{
				// Codes with a blank text are left out, so a lookup for them falls back to the
				// "내용없음" (no content) text below.
				if (odr.GetString(1).Trim().Length > 0)
				{
					codeaCode.Add(odr.GetString(0));
					codesCode.Add(odr.GetString(1));
				}
			}
			odr.Close();
			oleDbCommand1.Dispose();

			// 분류년도에 해닷하는 코드를 읽어들인다.
			ls_sql				= " select ";
			ls_sql				+= "		MCode, MCodeText ";
			ls_sql				+= " from ";
			ls_sql				+= "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql				+= "	where ";
			ls_sql				+= "		noteid = ? and ";

			if ( li_year < 2010 )
			{
				ls_sql			+= "		c_year = '2009' and ";
			}
			else
			{
				if ( li_year < 2012 )
				{
					ls_sql			+= "		c_year = '2010' and ";
				}
				else
				{
					ls_sql			+= "		c_year = '2012' and ";
				}
			}

			// Code '999' is excluded here and from the row query below.
			ls_sql				+= "		MCode <> '999' ";

			if ( ai_dataType == 0)
			{
				ls_sql			+= "		and ACode between '10000' and '19999'";
			}
			else
			{
				ls_sql			+= "		and ACode between '2000000' and '2999999'";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			odr = oleDbCommand1.ExecuteReader();
			while ( odr.Read() )
			{
				if ( odr.GetString(1).Trim().Length > 0 )
				{
					codeaCode.Add(odr.GetString(0));
					codesCode.Add(odr.GetString(1));
				}
			}
			odr.Close();
			oleDbCommand1.Dispose();
			// 기존 코드에서 대분류,중분류 코드의 경우는 코드 테이블로부터 가져온다
			ls_sql				= " select ";
			ls_sql				+= "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
			ls_sql				+= " from ";
			ls_sql				+= "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql				+= "	where ";
			ls_sql				+= "		noteid = ? and ";

			if ( li_year < 2010 )
			{
				ls_sql			+= "		c_year = '2009' and ";
			}
			else
			{
				if ( li_year < 2012 )
				{
					ls_sql			+= "		c_year = '2010' and ";
				}
				else
				{
					ls_sql			+= "		c_year = '2012' and ";
				}
			}

			// Rows come from type '1' codes for income and type '2' codes for expenditure, ordered
			// by L, M and S code.
			if ( ai_dataType == 0)
			{
				ls_sql			+= "		type = '1' ";
			}
			else
			{
				ls_sql			+= "		type = '2' ";
			}

			ls_sql				+= "		and sCode <> '999' ";

			ls_sql				+= "	order by LCode asc, MCode asc, SCode asc ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			odr = oleDbCommand1.ExecuteReader();

			// Removing every row discards any unsaved edits, so callers run this only when a
			// reload is wanted.
			dw_list.Reset();
			
			while ( odr.Read() )
			{
				// InsertRow(0) appends at the end, so grid rows follow the query's ORDER BY.
				li_idx = dw_list.InsertRow(0);
				dw_list.SetItemString(li_idx, "acode", odr.GetString(0));
				dw_list.SetItemString(li_idx, "lcode", odr.GetString(1));
				ls_lcode = odr.GetString(1);
				// A missing L code gives -1 and is caught by the conditional; a missing M code
				// below gives -1 too, indexing throws, and the catch supplies the same fallback
				// text.
				li_pos = codeaCode.IndexOf(ls_lcode);

				ls_lcodeText		= li_pos >= 0 ? codesCode[li_pos].ToString() : "내용없음";
				dw_list.SetItemString(li_idx, "lcodetext", odr.GetString(1) + " " + ls_lcodeText);
				ls_lcode = odr.GetString(3);
				li_pos = codeaCode.IndexOf(ls_lcode);

				try
				{
					ls_lcodeText		= codesCode[li_pos].ToString();
				}
				catch (Exception e )
				{
					string s = e.Message;
					ls_lcodeText		= "내용없음";
				}
				dw_list.SetItemString(li_idx, "mcode", odr.GetString(3));
				dw_list.SetItemString(li_idx, "mcodetext", odr.GetString(3) + " " + ls_lcodeText);
				dw_list.SetItemString(li_idx, "scode", odr.GetString(5));
				dw_list.SetItemString(li_idx, "scodetext", odr.GetString(5) + " " + odr.GetString(6));
			
				ls_lcode = dw_list.GetItemString(li_idx, "lcode");
				ls_lcode = dw_list.GetItemString(li_idx, "mcode");
			}
			odr.Close();
			oleDbCommand1.Dispose();

			// Rows hold only codes and texts here; amounts are left for loadDw, which callers run
			// next.
			oleDbConnection1.Close();
			
		}

		/// <summary>
		/// Any year change rebuilds the rows first, because loadDw fills the rows that already
		/// exist.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readCode(ii_dataType);
			loadDw(0);
		}

		/// <summary>
		/// Public entry that rereads the amount unit, selects the current year and reloads codes
		/// and amounts.
		/// </summary>
		public void reload()
		{
			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			// 기본 예산 단위 가져오기.
			string ls_sql = " select ";
			ls_sql += "		budgetBaseMoney ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
			// Expects exactly one usable value in zalveNixInformation; a null result makes
			// ToString throw and stops the reload.
			ii_budgetBase = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			// Only 1000 shows the thousand-won label; any other value shows the one-won label.
			if ( ii_budgetBase == 1000 )
			{
				labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
			}

			else
			{
				labelBudgetBase.Text = "(단위 금액 : 1 원)";
			}

			comboBoxYear.SelectedIndex	= System.DateTime.Now.Year - 2005;
			readCode(ii_dataType);
			loadDw(0);
		}

		/// <summary>
		/// Skips changes made while loading; otherwise flags unsaved work and marks the current row
		/// "U".
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if ( ib_retrieve )
			{
				return;
			}

			ib_checkSave = true;
			dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
		}

		// 가장 기본적인 것.... 예산을 저장한다.
		private void saveBudgetIncome()
		{
			// Writes every grid row back for the selected year, whether or not it was edited. Each
			// row is counted by year and code; an existing row is updated through its biindex and
			// a missing one is inserted. Afterward the grid is reloaded and the main form
			// refreshes its budget figures.
			string ls_sql		= "";
			int li_cnt			= 0;

			int li_year			= comboBoxYear.SelectedIndex + 2005;

			// Commits a pending cell edit so the value being typed is included in the save.
			dw_list.AcceptText();

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}

			for ( int i = 1 ; i < dw_list.RowCount + 1 ; i++ )
			{
				ls_sql = " select ";
				ls_sql += "		count (biindex) ";
				ls_sql += "	from ";
				if ( ii_dataType == 0)
				{
					ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
				}
				else
				{
					ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
				}
				ls_sql += "	where ";
				ls_sql += "		budgetYear = " + li_year.ToString();
				ls_sql += "		and sCode = ? ";
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i, "sCode"));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				// Reset per row so a failed count query leads to the insert branch.
				li_cnt				= 0;
				
				try
				{
					li_cnt			= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch ( Exception e)
				{
					string s = e.Message;
					li_cnt			= 0;
				}
				oleDbCommand1.Dispose();
				// 몇몇 항목은 해당 년도에 예산에 이미 존재할 시 update 를
				// 그외는 insert
				if ( li_cnt > 0 )
				{
					// Codes 111 (either type) and 411 (income) skip budgetProof while "use
					// attachment" is checked, so the "별첨" marker shown in the grid is not written
					// over the stored basis.
					if ( dw_list.GetItemString(i, "scode") == "111" ||
						(dw_list.GetItemString(i, "scode") == "411" && ii_dataType == 0))
					{
						ls_sql = " update ";
						if ( ii_dataType == 0)
						{
							ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
						}
						else
						{
							ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
						}
						ls_sql += " set ";
						ls_sql += "		sCode = ?, ";
						// The SET list and the parameter list below both depend on the same
						// checkbox, so the ? marks and the Add calls stay in step.
						if ( !checkBoxDetail.Checked)
						{
							ls_sql += "		budgetProof = ?, ";
						}
						ls_sql += "		budget = ? ";
						ls_sql += " where ";
						ls_sql += "		biindex = ? ";
						ls_sql += "		and noteid = ? ";
						
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
						oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i, "sCode"));
						if ( !checkBoxDetail.Checked)
						{
							oleDbCommand1.Parameters.Add("budgetProof", dw_list.GetItemString(i, "budgetProof"));
						}
						oleDbCommand1.Parameters.Add("budget", dw_list.GetItemDouble(i, "budget"));
						// The row is found by the biindex that loadDw stored and by noteid, not by
						// year and code.
						oleDbCommand1.Parameters.Add("biindex", dw_list.GetItemDouble(i, "biindex"));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					}
					else
					{
						ls_sql = " update ";
						if ( ii_dataType == 0)
						{
							ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
						}
						else
						{
							ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
						}
						ls_sql += " set ";
						ls_sql += "		sCode = ?, ";
						ls_sql += "		budget = ?, ";
						ls_sql += "		budgetProof = ? ";
						ls_sql += " where ";
						ls_sql += "		biindex = ? ";
						ls_sql += "		and noteid = ? ";
						
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
						oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i, "sCode"));
						oleDbCommand1.Parameters.Add("budget", dw_list.GetItemDouble(i, "budget"));
						oleDbCommand1.Parameters.Add("budgetProof", dw_list.GetItemString(i, "budgetProof"));
						oleDbCommand1.Parameters.Add("biindex", dw_list.GetItemDouble(i, "biindex"));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					}
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}// end if
				else
				{
					ls_sql = " insert ";
					ls_sql += " into ";
					if ( ii_dataType == 0)
					{
						ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
					}
					else
					{
						ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
					// budgetYear is passed as text; the new row's biindex is not set here, and
					// loadDw reads it back on the reload after the save.
					ls_sql += "		(sCode, budget, budgetProof, budgetYear, noteid) ";
					ls_sql += " values ";
					ls_sql += "		(?, ?, ?, ?, ?) ";
					
					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i, "sCode"));
					oleDbCommand1.Parameters.Add("budget", dw_list.GetItemDouble(i, "budget"));
					oleDbCommand1.Parameters.Add("budgetProof", dw_list.GetItemString(i, "budgetProof"));
					oleDbCommand1.Parameters.Add("budgetYear", li_year.ToString());
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}// end for

			oleDbConnection1.Close();

			// Clears modification flags before reloading, so loadDw starts from an unmodified
			// grid.
			dw_list.ResetUpdateStatus();

			// Reloading picks up the biindex of newly inserted rows, so a later save updates them.
			loadDw(0);

			MessageBox.Show("저장하였습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			// The cast below requires this form to be open as an MDI child of FormZalveNixMain.
			ib_checkSave		= false;
			// 메인에 있는 예산 갱신.
			((FormZalveNixMain) this.MdiParent).reloadBudgetIncome();
		}

		/// <summary>
		/// While an amount is being typed, commits it and recomputes that row's difference from
		/// prevBudget without touching the database.
		/// </summary>
		private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
		{
			if ( e.ColumnName == "budget")
			{
				dw_list.AcceptText();
				int li_year = comboBoxYear.SelectedIndex;
				int li_outputBudget = 0;
				int li_prevBudget = 0;
				int li_increase = 0;

				// Amounts are held as doubles in the grid and rounded to int for the difference.
				li_outputBudget		= System.Convert.ToInt32(dw_list.GetItemDouble(e.RowNumber, "budget"));
				li_prevBudget		= System.Convert.ToInt32(dw_list.GetItemDouble(e.RowNumber, "prevBudget"));
				// Example: typing 1200 over a previous 1000 gives increase 200 and realincrease
				// 200; typing 900 gives increase 100 and realincrease -100.
				li_increase			= li_outputBudget - li_prevBudget;

				if ( li_increase < 0)
				{
					dw_list.SetItemDouble(e.RowNumber, "increase", (double) (-li_increase));
				}
				else
				{
					dw_list.SetItemDouble(e.RowNumber, "increase", (double) li_increase);
				}
				
				dw_list.SetItemDouble(e.RowNumber, "realincrease", (double) li_increase);
				ib_outputBudgetChk	= false;
				li_year = comboBoxYear.SelectedIndex;
			}
		}

		/// <summary>
		/// Starts the system calculator.
		/// </summary>
		private void buttonCalcul_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("calc.exe");
		}

		/// <summary>
		/// Switches between income (0) and expenditure (1): updates the title, the auto-calculation
		/// button and the attachment buttons, then rebuilds rows and amounts for the new type.
		/// </summary>
		private void comboBoxDataType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ii_dataType			= comboBoxDataType.SelectedIndex;
			
			if ( ii_dataType == 0)
			{
				buttonBudgetCalcul.Visible	= true;
				this.Text						= "세입 예산서";
				
				// The attachment buttons are shown only when "use attachment" is checked;
				// expenditure hides the second one.
				if ( checkBoxDetail.Checked )
				{
					buttonBudgetDetail.Visible	= true;
					buttonBudgetDetail2.Visible	= true;
				}
					
				buttonBudgetDetail.Text		= "보육료수입 별첨 확인";
				labelGuide.Text					= "세입 예산액과 산출기초를 입력해주십시오";
			}
			else
			{
				buttonBudgetCalcul.Visible	= false;
				int li_yearIndex	= comboBoxYear.SelectedIndex;
				int li_year			= li_yearIndex + 2005;

				string ls_income	= "";
				string ls_incomeComma		= "";
				int li_pos			= 0;
				int li_income		= 0;

				this.Text						= "세출 예산서";
				
				if ( checkBoxDetail.Checked )
				{
					buttonBudgetDetail.Visible	= true;
					buttonBudgetDetail2.Visible	= false;
				}

				buttonBudgetDetail.Text		= "급여지출 별첨 확인";

				// 세입총액을 가져온다.
				try
				{
					if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
					{
						oleDbConnection1.Open();
					}
				}
				catch (Exception e1)
				{
					MessageBox.Show(e1.Message);
				}

				// Same revenue-total query as the typed constructor: a DBNull sum becomes 0 and
				// the trailing ".00" is removed from the formatted figure.
				ls_incomeComma += " select ";
				ls_incomeComma += "		sum (budget) ";
				ls_incomeComma += "	from ";
				ls_incomeComma += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
				ls_incomeComma += "	where ";
				ls_incomeComma += "		budgetYear = " + li_year.ToString();
				ls_incomeComma += "		and noteid = ?";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_incomeComma,oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try
				{
					li_income	= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch ( Exception e2)
				{
					string s = e2.Message;
					li_income	= 0;
				}
				oleDbCommand1.Dispose();

				ls_incomeComma	= li_income.ToString("n");
				li_pos			= ls_incomeComma.Length;
				ls_incomeComma	= ls_incomeComma.Substring(0,li_pos-3);

				oleDbConnection1.Close();

				ii_budgetIncome = li_income;

				labelGuide.Text = li_year.ToString() + " 년의 세입 예산 합계는 " + ls_incomeComma + " 입니다.";
			}
			// Rows must be rebuilt because income and expenditure use different code sets.
			readCode(ii_dataType);
			loadDw(0);
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Opens a print preview of the selected year, warning first if grid edits have not been
		/// saved.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			int li_year			= comboBoxYear.SelectedIndex + 2005;
			// The "Y"/"N" attachment flag is appended to the year, e.g. "2024Y", and passed to
			// FormPrint as one argument.
			string ls_detail	= "Y";

			if ( !checkBoxDetail.Checked )
			{
				ls_detail		= "N";
			}

			dw_list.AcceptText();

			// Printing reads saved data, so unsaved edits are not shown; answering No cancels the
			// preview.
			if ( dw_list.ModifiedCount > 0 )
			{
				if ( MessageBox.Show("프린트하시기전에 저장을 우선 하셔야합니다.\r\n\r\n현재 입력 내용을 저장하지않고 프린터 미리보기를 하시겠습니까 ?",
					FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
				{
					return;
				}
			}

			string ls_dwObject	= "dw_printbudgetinput";
			string ls_budgetType	= "";

			// Landscape picks the wide print layout and adds "가로" (landscape) to the budget type
			// passed to FormPrint.
			if ( radioButtonLandscape.Checked )
				ls_dwObject = "dw_printbudgetinput_wide";

			if ( ii_dataType == 0 )
			{
				ls_budgetType	= "세입예산";

				if ( radioButtonLandscape.Checked )
					ls_budgetType	= "세입예산가로";
								
				FormPrint	fp = new FormPrint(ls_budgetType, ls_dwObject, li_year.ToString() + ls_detail, "세입 예산서 출력");
				// Passes the supplementary-budget choice on so the printout can use the same
				// previous-year figures as the grid.
				fp.setUseBudgetAdd(checkBoxUseBudgetAdd.Checked);
				fp.ShowDialog();
			}
			else
			{
				ls_budgetType	= "세출예산";

				if ( radioButtonLandscape.Checked )
					ls_budgetType	= "세출예산가로";

				FormPrint	fp = new FormPrint(ls_budgetType, ls_dwObject, li_year.ToString() + ls_detail, "세출 예산서 출력");
				fp.setUseBudgetAdd(checkBoxUseBudgetAdd.Checked);
				fp.ShowDialog();
			}
		}

		/// <summary>
		/// Opens the automatic budget calculation dialog for the current type and reloads amounts
		/// only if that dialog reports a save.
		/// </summary>
		private void buttonBudgetCalcul_Click(object sender, System.EventArgs e)
		{
			FormBudgetIncomeAuto	fbi = new FormBudgetIncomeAuto(ii_dataType);
			fbi.ShowDialog();

			if ( fbi.checkSave() )
			{
				loadDw(0);
			}
		}

		/// <summary>
		/// Opens the attachment detail form for the selected year: kind 1 for income, kind 2 for
		/// expenditure.
		/// </summary>
		private void buttonBudgetDetail_Click(object sender, System.EventArgs e)
		{
			int li_yearIndex	= comboBoxYear.SelectedIndex;
			int li_year			= li_yearIndex + 2005;

			if ( ii_dataType == 0)
			{
				FormBudgetDetail	fbd = new FormBudgetDetail(1, li_year);
				fbd.ShowDialog();
			}
			else
			{
				FormBudgetDetail	fbd = new FormBudgetDetail(2, li_year);
				fbd.ShowDialog();
			}

		}

		/// <summary>
		/// Shows or hides the attachment buttons, then reloads, because loadDw decides from this
		/// checkbox whether the listed codes show "별첨".
		/// </summary>
		private void checkBoxDetail_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( checkBoxDetail.Checked )
			{
				buttonBudgetDetail.Visible	= true;
				
				if ( ii_dataType == 0)
				{
					buttonBudgetDetail2.Visible	= true;
				}
			}
			else
			{
				buttonBudgetDetail.Visible	= false;
				buttonBudgetDetail2.Visible	= false;
			}

			loadDw(0);
		}

		/// <summary>
		/// Opens attachment detail kind 3 for the selected year; the button is shown only in income
		/// mode.
		/// </summary>
		private void buttonBudgetDetail2_Click(object sender, System.EventArgs e)
		{
			int li_yearIndex	= comboBoxYear.SelectedIndex;
			int li_year			= li_yearIndex + 2005;

			FormBudgetDetail	fbd = new FormBudgetDetail(3, li_year);
			fbd.ShowDialog();
		}

		/// <summary>
		/// Exports the grid to an .xls file through the hidden export grid, with a default file
		/// name by budget type.
		/// </summary>
		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			dw_list.AcceptText();
			// ShareData makes dw_excel show dw_list's rows in its own layout, so the export
			// contains the current grid contents, including unsaved edits.
			dw_list.ShareData(dw_excel);

			if ( comboBoxDataType.SelectedIndex == 0 )
			{
				saveFileDialog1.FileName = "세입예산서";
			}
			else
			{
				saveFileDialog1.FileName = "세출예산서";
			}

			if ( saveFileDialog1.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			string ls_result 		= saveFileDialog1.FileName;

			if ( ls_result.Trim() == "")
			{
				return;
			}

			try
			{
				// The save type and encoding are passed as numeric enum values; any exception is
				// reported as the target file being open in another program.
				dw_excel.SaveAs(ls_result, (Sybase.DataWindow.FileSaveAsType) 14, true, (Sybase.DataWindow.FileSaveAsEncoding) 2);
			}
			catch (Exception)
			{
				MessageBox.Show("[" + ls_result + "] 엑셀 파일이 열려있습니다.\r\n\r\n해당 파일을 우선 닫아주십시오.",
					"알림",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			MessageBox.Show("[" + ls_result + "] 엑셀 파일을 생성하였습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Shows the copy panel; the copy itself runs from button1_Click.
		/// </summary>
		private void buttonCopy_Click(object sender, System.EventArgs e)
		{
			panelCopyBudget.Visible		= true;
		}

		/// <summary>
		/// Copy load: fills the grid with amounts and basis from the source year ai_year, taken
		/// from the supplementary table at ai_step when ai_step &gt; 0 and from the base table
		/// otherwise. The previous-year column is always computed for the displayed year minus one,
		/// so the differences compare the copied amounts with the displayed year's history.
		/// </summary>
		private void loadDw2(int ai_year, int ai_step)
		{
			string ls_sql	= "";
			int li_year			= ai_year;

			if ( li_year == 0)
			{
				li_year			= comboBoxYear.SelectedIndex + 2005;
			}

			// 현재 분류년도 -1 년에 해당하는 예산을 로드해서 표시하도록 합니다.
			int li_year2		= comboBoxYear.SelectedIndex + 2005;
			// Prior year of the displayed year, not of the source year; e.g. copying 2008 into
			// 2011 compares with 2010.
			int li_loadYear		= li_year2 - 1;
			int ls_prevBudget	= 0;
			int li_budget		= 0;
			int li_increase		= 0;

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			// Suppresses the ItemChanged handler while filling the grid.
			ib_retrieve			= true;

			// step 1 : 해당 년도의 내용을 가져온다.
			for ( int i = 1 ; i < dw_list.RowCount + 1 ; i++ )
			{
				dw_list.SetItemDouble(i, "budget", 0.0);
				dw_list.SetItemDouble(i, "prevBudget", 0.0);
				dw_list.SetItemDouble(i, "increase", 0.0);
				// biindex is left as loaded, so a later save still updates the displayed year's
				// stored rows rather than the source year's.
				dw_list.SetItemString(i, "budgetproof", "");

				ls_sql = " select ";
				ls_sql += "		biindex, budget, budgetProof, scode ";
				ls_sql += "	from ";
				if ( ai_step < 1)
				{
					if ( ii_dataType == 0)
					{
						ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
					}
					else
					{
						ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
				}
				else
				{
					if ( ii_dataType == 0)
					{
						ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					}
					else
					{
						ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
				}
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = " + li_year.ToString();
				ls_sql += "		and noteid = ?";

				if ( ai_step > 0)
				{
					ls_sql += "		and budgetStep = " + ai_step.ToString();
				}

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
				// Source rows are looked up with the copy variant of the mapping, so codes change
				// only when crossing from 2009 or earlier into 2010 or later.
				oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_list.GetItemString(i, "sCode"), li_year2, ii_dataType, li_year));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				System.Data.OleDb.OleDbDataReader odr = oleDbCommand1.ExecuteReader();
				
				li_budget	= 0;
				li_increase	= 0;
				ls_prevBudget	= 0;

				// The source row's own code (column 3) decides whether "별첨" replaces its basis
				// when "use attachment" is checked.
				while ( odr.Read() )
				{
					if ( ii_dataType == 1 )
					{
						if ( checkBoxDetail.Checked )
						{
							if ( odr.GetString(3) == "111" )
							{
								dw_list.SetItemString(i, "budgetProof", "별첨");
							}
							else
							{
								dw_list.SetItemString(i, "budgetProof", odr.GetString(2));
							}
						}
						else
						{
							dw_list.SetItemString(i, "budgetProof", odr.GetString(2));
						}
					}
					else
					{
						if ( checkBoxDetail.Checked )
						{
							if ( odr.GetString(3) == "411" || odr.GetString(3) == "111")
							{
								dw_list.SetItemString(i, "budgetProof", "별첨");
							}
							else
							{
								dw_list.SetItemString(i, "budgetProof", odr.GetString(2));
							}
						}
						else
						{
							dw_list.SetItemString(i, "budgetProof", odr.GetString(2));
						}
					}

					li_budget		=	odr.GetInt32(1);
				}
				odr.Close();
				oleDbCommand1.Dispose();

				// When the displayed year is 2010 and the type is income, the source year's 412
				// amount is added to row 411, and the same merge is applied to the previous-year
				// figure below.
				if ( dw_list.GetItemString(i, "sCode") == "411" && li_year2 == 2010 && ii_dataType == 0)
				{
					ls_sql = " select ";
					ls_sql += "		budget ";
					ls_sql += "	from ";
					if ( ai_step < 1)
					{
						if ( ii_dataType == 0)
						{
							ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
						}
						else
						{
							ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
						}
					}
					else
					{
						if ( ii_dataType == 0)
						{
							ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
						}
						else
						{
							ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
						}
					}
					ls_sql += "	where ";
					ls_sql += "		sCode = '412' ";
					ls_sql += "		and budgetYear = " + li_year.ToString();
					ls_sql += "		and noteid = ?";

					if ( ai_step > 0)
					{
						ls_sql += "		and budgetStep = " + ai_step.ToString();
					}

					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						li_budget	+= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
					}
					catch (Exception e )
					{
						string s = e.Message;
						li_budget		= li_budget;
					}
					oleDbCommand1.Dispose();
				}

				//전년도 예산 자료를 가져와서 일단 조회만해본다.
				ls_sql = " select ";
				ls_sql += "		budget ";
				ls_sql += "	from ";
				if ( ai_step < 1)
				{
					if ( ii_dataType == 0)
					{
						ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
					}
					else
					{
						ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
				}
				else
				{
					if ( ii_dataType == 0)
					{
						ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					}
					else
					{
						ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
				}
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = " + li_loadYear.ToString();
				ls_sql += "		and noteid = ?";

				if ( ai_step > 0)
				{
					ls_sql += "		and budgetStep = " + ai_step.ToString();
				}

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
				// The previous year uses the display-year mapping, as in loadDw, and the step
				// filter applies to this query as well.
				oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_list.GetItemString(i, "sCode"), li_year2, ii_dataType));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try
				{
					ls_prevBudget	= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch (Exception e )
				{
					string s = e.Message;
					ls_prevBudget		= 0;
				}
				oleDbCommand1.Dispose();

				if ( dw_list.GetItemString(i, "sCode") == "411" && li_year2 == 2010 && ii_dataType == 0)
				{
					ls_sql = " select ";
					ls_sql += "		budget ";
					ls_sql += "	from ";
					if ( ai_step < 1)
					{
						if ( ii_dataType == 0)
						{
							ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
						}
						else
						{
							ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
						}
					}
					else
					{
						if ( ii_dataType == 0)
						{
							ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
						}
						else
						{
							ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
						}
					}
					ls_sql += "	where ";
					ls_sql += "		sCode = '412' ";
					ls_sql += "		and budgetYear = " + li_loadYear.ToString();
					ls_sql += "		and noteid = ?";

					if ( ai_step > 0)
					{
						ls_sql += "		and budgetStep = " + ai_step.ToString();
					}

					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						ls_prevBudget	+= System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
					}
					catch (Exception e )
					{
						string s = e.Message;
						ls_prevBudget		= ls_prevBudget;
					}
					oleDbCommand1.Dispose();
				}

				// Same absolute and signed difference as in loadDw: copied 700 against a previous
				// 1000 gives increase 300 and realincrease -300.
				li_increase 		= li_budget - ls_prevBudget;

				if ( li_increase < 0)
				{
					dw_list.SetItemDouble(i, "increase", (double) (-li_increase));
				}
				else
				{
					dw_list.SetItemDouble(i, "increase", (double) li_increase);
				}
				dw_list.SetItemDouble(i, "realincrease", (double) li_increase);
				dw_list.SetItemDouble(i, "budget",	(double) li_budget);
				dw_list.SetItemDouble(i, "prevbudget", (double) ls_prevBudget);
			}// end for

			oleDbConnection1.Close();

			// Copied values are marked unmodified, so ModifiedCount reads 0 after a copy.
			dw_list.ResetUpdateStatus();
			ib_retrieve			= false;
			return;
		}

		private void comboBoxYearCopy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Asks for confirmation before closing only when ib_checkSave is set; answering No cancels
		/// the close.
		/// </summary>
		private void FormBudgetInput_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( ib_checkSave )
			{
				if ( MessageBox.Show("예산을 현재 편집중입니다.\r\n\r\n정말로 예산 편집을 종료하시겠습니까 ?",FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
				{
					e.Cancel	= true;
				}
			}
		}

		/// <summary>
		/// Every activation rereads the unit and, when no rows are modified, reloads codes and
		/// amounts, so the grid shows stored data again after another form has been used.
		/// </summary>
		private void FormBudgetInput_Activated(object sender, System.EventArgs e)
		{
			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			// 기본 예산 단위 가져오기.
			string ls_sql = " select ";
			ls_sql += "		budgetBaseMoney ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection1);
			ii_budgetBase = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			if ( ii_budgetBase == 1000 )
			{
				labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
			}

			else
			{
				labelBudgetBase.Text = "(단위 금액 : 1 원)";
			}
			// Rows are rebuilt only when there are no pending edits, so a user's unsaved input is
			// not thrown away on reactivation.
			if ( dw_list.ModifiedCount == 0 )
			{
				readCode(ii_dataType);
				loadDw(0);
			}
		}

		// 변경되는 계정과목 코드에 대하여 텍스트 전환
		private string changeScodeText(string as_text)
		{
			// Removes each listed code number wherever it appears in the text, so a grid label
			// such as "111 Name" with spaces stripped becomes "Name" and can be compared with a
			// plain Excel label.
			as_text			= as_text.Replace("111", "").Replace(
				"112", "")
				.Replace("113", "")
				.Replace("114", "")
				.Replace("115", "")
				.Replace("116", "");

			as_text			= as_text.Replace("121", "")
				.Replace("122", "")
				.Replace("123", "")
				.Replace("131", "")
				.Replace("132", "")
				.Replace("133", "")
				.Replace("134", "")
				.Replace("135", "")
				.Replace("136", "")
				.Replace("137", "");

			as_text			= as_text.Replace("211", "")
				.Replace("212", "")
				.Replace("213", "")
				.Replace("214", "");

			as_text			= as_text.Replace("311", "")
				.Replace("312", "")
				.Replace("313", "")
				.Replace("314", "");

			as_text			= as_text.Replace("411", "")
				.Replace("412", "")
				.Replace("413", "")
				.Replace("414", "");

			as_text			= as_text.Replace("511", "")
				.Replace("512", "")
				.Replace("513", "")
				.Replace("514", "")
				.Replace("521", "");

			as_text			= as_text.Replace("611", "")
				.Replace("612", "");

			as_text			= as_text.Replace("711", "")
				.Replace("712", "");
			return as_text;
		}

		/// <summary>
		/// Imports amounts, and optionally basis text, from an Excel sheet chosen in
		/// FormBudgetFromExcel, matching sheet rows to grid rows by account text. Only the grid
		/// changes; nothing is stored until Save.
		/// </summary>
		private void buttonFromExcel_Click(object sender, System.EventArgs e)
		{
			FormBudgetFromExcel fbe = new FormBudgetFromExcel("1");
			fbe.ShowDialog();

			if ( fbe.checkApplied() )
			{
				// Unchecking raises checkBoxDetail_CheckedChanged, which reloads stored values
				// before the imported ones overwrite matching rows.
				checkBoxDetail.Checked = false;

				string ls_excelFIleName = fbe.getExcelFIleName();
				string ls_sql			= "";
				// 엑셀 파일 분석을 시작한다.
				oleDbConnection2.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
					+ ls_excelFIleName
					+ ";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";

				// Jet reads the file as a database: HDR=YES takes the first row as column names,
				// and IMEX=1 reads mixed-type columns as text.
				oleDbConnection2.Open();
				System.Data.DataTable objDataTable;

				objDataTable = oleDbConnection2.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

				// Only the first table listed in the schema is imported.
				string sheetname = objDataTable.Rows[0]["Table_Name"].ToString();
				ls_sql = " select ";
				ls_sql += "		* ";
				ls_sql += " from [" + sheetname + "] ";

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql,oleDbConnection2);
				System.Data.OleDb.OleDbDataReader odr = oleDbCommand1.ExecuteReader();

				// Column positions chosen in the dialog; a memo index of -1 means no basis column
				// is imported.
				int li_column = fbe.getCodeIndex();
				int li_budget = fbe.getBudgetIndex();
				int li_memo   = fbe.getMemoIndex();
				
				int li_dwPos	= 0;
				int li_money	= 0;
				string ls_temp	= "";

				while ( odr.Read() )
				{
					li_dwPos	= 0;

					// Linear search for the first grid row whose code-stripped, space-free text
					// equals the cell's space-free text; rows with no match are skipped.
					for ( int i = 1 ; i < dw_list.RowCount + 1; i++ )
					{
						if ( changeScodeText(dw_list.GetItemString(i, "scodetext").Replace(" ", "")) == 
							odr[li_column].ToString().Replace(" ", ""))
						{
							li_dwPos	= i;
							break;
						}
					}

					if ( li_dwPos < 1 )
					{
						continue;
					}

					// Strips commas, spaces, backslashes and the "원" (won) sign; e.g. "1,234,000원"
					// becomes "1234000".
					ls_temp		= odr[li_budget].ToString().Replace(",","").Replace(" ", "").Replace("\\", "").Replace("원", "");

					if ( ls_temp == "")
					{
						ls_temp	= "0";
					}

					try
					{
						// Going through decimal accepts values such as "1500.0"; text that still
						// fails to parse skips the row instead of stopping the import.
						li_money	= System.Convert.ToInt32(System.Convert.ToDecimal(ls_temp));
					}
					catch ( Exception )
					{
						continue;
					}

					// Converts between the file's unit and the stored unit: a won-based file into
					// a thousand-won grid divides with integer truncation, so 1,234,567 becomes
					// 1234, and a thousand-won file into a won grid multiplies by 1000.
					if ( ii_budgetBase == 1000 )
					{
						if ( fbe.getBudgetBase() == 1 )
						{
							li_money	= li_money/1000;
						}
					}
					else // 1원
					{
						if ( fbe.getBudgetBase() == 1000 )
						{
							li_money	= li_money* 1000;
						}
					}

					dw_list.SetItemDouble(li_dwPos, "budget", li_money);

					if ( li_memo > -1 )
					{
						dw_list.SetItemString(li_dwPos, "budgetproof", odr[li_memo].ToString());
					}

					// Rows marked "N" become "Y"; rows with any other status keep it.
					if ( dw_list.GetItemString(li_dwPos, "row_status") == "N" )
					{
						dw_list.SetItemString(li_dwPos, "row_status", "Y");
					}
				}
				odr.Close();
				oleDbCommand1.Dispose();
				
				oleDbConnection2.Close();
			}
		}

		/// <summary>
		/// Hides the copy panel without copying anything.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			panelCopyBudget.Visible	= false;
		}

		/// <summary>
		/// Runs the copy: radioButton1 copies a base budget (step -1) from comboBoxYearCopy, and
		/// radioButton2 copies supplementary step 1 to 5 from comboBoxYearCopyAdd. Each path checks
		/// that its selections exist before loading.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			// 예산 복사.
			int li_year			= comboBoxYearCopy.SelectedIndex + 2005;
			int li_step			= comboBoxStep.SelectedIndex + 1;

			if ( radioButton1.Checked )
			{
				if ( comboBoxYearCopy.SelectedIndex < 0)
				{
					MessageBox.Show("[기정예산] 란에서 복사를 해올 년도를 우선 선택해주십시오.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxYearCopy.Focus();
					return;
				}

				// A step below 1 makes loadDw2 read the base budget tables.
				li_step			= -1;
			}
			else
			{
				if ( comboBoxYearCopyAdd.SelectedIndex < 0)
				{
					MessageBox.Show("[추경예산] 란에서 복사를 해올 년도를 우선 선택해주십시오.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxYearCopyAdd.Focus();
					return;
				}

				if ( comboBoxStep.SelectedIndex < 0)
				{
					MessageBox.Show("[추경예산] 란에서 년도 우측에 있는 추경의 차수를 우선 선택해주십시오.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK, MessageBoxIcon.Warning);
					comboBoxStep.Focus();
					return;
				}

				li_year			= comboBoxYearCopyAdd.SelectedIndex + 2005;
				li_step			= comboBoxStep.SelectedIndex + 1;
			}

			// Unchecking first may trigger a reload, so loadDw2 must run after it or its copied
			// values would be replaced.
			checkBoxDetail.Checked = false;
			loadDw2(li_year, li_step);
			panelCopyBudget.Visible	= false;

			MessageBox.Show(li_year.ToString() + " 년의 예산 금액과 산출 기초를 화면 상으로 가져왔습니다.\r\n\r\n내용을 편집 후 [저장] 버튼을 누르셔야 실제 자료로 저장됩니다.",
				FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// When focus leaves the form with pending grid edits, offers to save them through the same
		/// path as the Save button.
		/// </summary>
		private void FormBudgetInput_Deactivate(object sender, System.EventArgs e)
		{
			// Commits the cell being edited so ModifiedCount includes it.
			dw_list.AcceptText();
			if ( dw_list.ModifiedCount > 0 )
			{
				if ( MessageBox.Show("세입 예산서에서 변경된 내용이 있습니다.\r\n\r\n저장하고 진행하시겠습니까 ?",FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
				{
					buttonAdd_Click(this, e);
				}
			}
		}

		/// <summary>
		/// The choice changes which previous-year figure loadDw uses, so rows and amounts are
		/// reloaded.
		/// </summary>
		private void checkBoxUseBudgetAdd_CheckedChanged(object sender, System.EventArgs e)
		{
			readCode(ii_dataType);
			loadDw(0);		
		}

		private void radioButtonLandscape_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
