/*
 * Builds two kinds of yearly budget, chosen when the form is constructed. Income mode counts
 * active children by care code and age against rates typed into row 1 of dw_title. Pay mode groups
 * active staff by title and monthly salary, or takes hand-entered pay figures. The calculate
 * button fills dw_list, and the apply button turns dw_list into proof text and yearly totals, then
 * inserts or updates them in budgetIncomeTable or budgetOutputTable for the year chosen in
 * comboBoxYear. Queries on the budget, employee and child tables filter on noteid =
 * FormZalveNixMain.is_password, and most of them reuse the shared oleDbCommand1 field. Saving
 * reads only what dw_list holds, so a calculation has to run first.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace zalveNix
{
	public class FormBudgetIncomeAuto : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Result grid. Each calculation swaps its DataWindow object: dw_budget_income111_calcul
		/// for income, dw_budget_output111_calcul2 for automatic pay and dw_budget_output111_calcul
		/// for manual pay. The columns the save methods read therefore depend on which calculation
		/// ran last.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Label labelBudget;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonCalcul;
		/// <summary>
		/// Main database connection, given FormZalveNixMain.is_cs by both constructors. Methods
		/// open it only when its state is Closed and close it when their step ends, so no method
		/// relies on it staying open between clicks.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Shared command field. Every query replaces it with a new command, including the one
		/// calculPay issues in the middle of savePay, so a method must not rely on it keeping its
		/// command across a call that queries.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Label labelBudgetTitle;
		private System.Windows.Forms.Label labelChild;
		private System.Windows.Forms.RadioButton radioButton3;
		/// <summary>
		/// Rate entry grid. Load inserts its only row, and calculBudget reads every per-child rate
		/// from row 1 through column names built from a prefix and the child's age, such as s1_3 or
		/// f13_1.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_title;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox checkBoxManual;
		/// <summary>
		/// Connection to incomeTax.mdb in the startup folder. Only calculPay opens it, for the
		/// incomeTaxTable lookup, and it closes it again before returning.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ComboBox comboBoxBudgetBase;
		private System.Windows.Forms.Button button2;

		/// <summary>
		/// Yearly total in whole won from the last calculation. Each calculation resets it before
		/// adding, and labelBudget shows the same figure.
		/// </summary>
		private int ii_budget = 0;
		/// <summary>
		/// Set to true at the end of savePay or saveIncome and never cleared, so checkSave reports
		/// whether any save completed while this form was open.
		/// </summary>
		private bool ib_save = false;
		private int ii_dataType = 0 ; // 예산입력 종속 1 : 지출 / 나머지 : 수입

		private int ii_chobsAdd = 0 ;
		private int ii_timeAdd = 0 ;
		private int ii_schoolAdd = 0 ;
		private int ii_teacherAdd = 0 ;

        private string is_payMemo = "";

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Income budget for the current year. The library paths set here replace the designer
		/// values, so the DataWindow objects load from zalvenix.pbl beside the executable.
		/// </summary>
		public FormBudgetIncomeAuto()
		{
			InitializeComponent();

            // The connection strings are assigned after InitializeComponent, which creates both
            // connections empty. incomeTax.mdb is found in the same startup folder as the library.
            String ls_currentDir = System.Windows.Forms.Application.StartupPath;
            oleDbConnection1.ConnectionString		= FormZalveNixMain.is_cs;
			oleDbConnection2.ConnectionString		= "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=\"" + ls_currentDir + "\\incomeTax.mdb\";Mode=Share Deny None;Jet OLEDB:Engine Type=5;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";

			dw_title.LibraryList					= ls_currentDir + "\\zalvenix.pbl";
			dw_title.DataWindowObject				= "dw_budget_income_help_1";

			dw_list.LibraryList						= ls_currentDir + "\\zalvenix.pbl";
			dw_list.DataWindowObject				= "dw_budget_income111_calcul";

			// Items start at 2006, so the current year minus 2006 is the index: a current year of
			// 2006 + k selects item k. The list ends at 2099, which bounds the years this index
			// can reach. The save methods turn the index back into a year by adding 2006.
			this.comboBoxYear.SelectedIndex = (DateTime.Now.Year - 2006);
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
		/// <summary>
		/// Designer layout that attaches every event handler used below. radioButton1 starts
		/// checked without raising an event, because its Checked value is set before its
		/// CheckedChanged handler is attached.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCalcul = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.labelBudgetTitle = new System.Windows.Forms.Label();
			this.labelBudget = new System.Windows.Forms.Label();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.labelChild = new System.Windows.Forms.Label();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.dw_title = new Sybase.DataWindow.DataWindowControl();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxManual = new System.Windows.Forms.CheckBox();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.button1 = new System.Windows.Forms.Button();
			this.comboBoxBudgetBase = new System.Windows.Forms.ComboBox();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(88, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "예산 편성 기준 : ";
			this.label1.Visible = false;
			// 
			// buttonApply
			// 
			this.buttonApply.BackColor = System.Drawing.Color.Tomato;
			this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonApply.ForeColor = System.Drawing.Color.White;
			this.buttonApply.Location = new System.Drawing.Point(752, 16);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(248, 23);
			this.buttonApply.TabIndex = 3;
			this.buttonApply.Text = "산출된 내용을 세입 예산서에 적용하기";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCalcul
			// 
			this.buttonCalcul.BackColor = System.Drawing.Color.CornflowerBlue;
			this.buttonCalcul.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCalcul.ForeColor = System.Drawing.Color.White;
			this.buttonCalcul.Location = new System.Drawing.Point(336, 16);
			this.buttonCalcul.Name = "buttonCalcul";
			this.buttonCalcul.Size = new System.Drawing.Size(192, 23);
			this.buttonCalcul.TabIndex = 4;
			this.buttonCalcul.Text = "예산 자동 계산";
			this.buttonCalcul.Click += new System.EventHandler(this.buttonCalcul_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_budget_income111_calcul";
			this.dw_list.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(552, 106);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(448, 582);
			this.dw_list.TabIndex = 6;
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(144, 16);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(80, 24);
			this.radioButton1.TabIndex = 7;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "공립/법인";
			this.radioButton1.Visible = false;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(248, 16);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(48, 24);
			this.radioButton2.TabIndex = 8;
			this.radioButton2.Text = "민간";
			this.radioButton2.Visible = false;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// labelBudgetTitle
			// 
			this.labelBudgetTitle.Location = new System.Drawing.Point(8, 48);
			this.labelBudgetTitle.Name = "labelBudgetTitle";
			this.labelBudgetTitle.Size = new System.Drawing.Size(536, 16);
			this.labelBudgetTitle.TabIndex = 9;
			this.labelBudgetTitle.Text = "아래 표에서 금액을 산정 후 [예산 자동 계산] 을 클릭하시면 산출 기초가 자동 생성됩니다.";
			// 
			// labelBudget
			// 
			this.labelBudget.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelBudget.Location = new System.Drawing.Point(368, 16);
			this.labelBudget.Name = "labelBudget";
			this.labelBudget.Size = new System.Drawing.Size(160, 16);
			this.labelBudget.TabIndex = 10;
			this.labelBudget.Text = "0 원";
			this.labelBudget.Visible = false;
			// 
			// labelChild
			// 
			this.labelChild.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelChild.ForeColor = System.Drawing.Color.RoyalBlue;
			this.labelChild.Location = new System.Drawing.Point(544, 48);
			this.labelChild.Name = "labelChild";
			this.labelChild.Size = new System.Drawing.Size(488, 16);
			this.labelChild.TabIndex = 11;
			this.labelChild.Text = "[아동정보] 의 [생년월일] 과 [보육료기준] 이 실제와 맞아야 계산이 정확합니다";
			// 
			// comboBoxYear
			// 
			this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYear.Items.AddRange(new object[] {
															  "2006 년 예산으로",
															  "2007 년 예산으로",
															  "2008 년 예산으로",
															  "2009 년 예산으로",
															  "2010 년 예산으로",
															  "2011 년 예산으로",
															  "2012 년 예산으로",
															  "2013 년 예산으로",
															  "2014 년 예산으로",
															  "2015 년 예산으로",
															  "2016 년 예산으로",
															  "2017 년 예산으로",
															  "2018 년 예산으로",
															  "2019 년 예산으로",
															  "2020 년 예산으로",
															  "2021 년 예산으로",
															  "2022 년 예산으로",
															  "2023 년 예산으로",
															  "2024 년 예산으로",
															  "2025 년 예산으로",
															  "2026 년 예산으로",
															  "2027 년 예산으로",
															  "2028 년 예산으로",
															  "2029 년 예산으로",
															  "2030 년 예산으로",
															  "2031 년 예산으로",
															  "2032 년 예산으로",
															  "2033 년 예산으로",
															  "2034 년 예산으로",
															  "2035 년 예산으로",
															  "2036 년 예산으로",
															  "2037 년 예산으로",
															  "2038 년 예산으로",
															  "2039 년 예산으로",
															  "2040 년 예산으로",
															  "2041 년 예산으로",
															  "2042 년 예산으로",
															  "2043 년 예산으로",
															  "2044 년 예산으로",
															  "2045 년 예산으로",
															  "2046 년 예산으로",
															  "2047 년 예산으로",
															  "2048 년 예산으로",
															  "2049 년 예산으로",
															  "2050 년 예산으로",
															  "2051 년 예산으로",
															  "2052 년 예산으로",
															  "2053 년 예산으로",
															  "2054 년 예산으로",
															  "2055 년 예산으로",
															  "2056 년 예산으로",
															  "2057 년 예산으로",
															  "2058 년 예산으로",
															  "2059 년 예산으로",
															  "2060 년 예산으로",
															  "2061 년 예산으로",
															  "2062 년 예산으로",
															  "2063 년 예산으로",
															  "2064 년 예산으로",
															  "2065 년 예산으로",
															  "2066 년 예산으로",
															  "2067 년 예산으로",
															  "2068 년 예산으로",
															  "2069 년 예산으로",
															  "2070 년 예산으로",
															  "2071 년 예산으로",
															  "2072 년 예산으로",
															  "2073 년 예산으로",
															  "2074 년 예산으로",
															  "2075 년 예산으로",
															  "2076 년 예산으로",
															  "2077 년 예산으로",
															  "2078 년 예산으로",
															  "2079 년 예산으로",
															  "2080 년 예산으로",
															  "2081 년 예산으로",
															  "2082 년 예산으로",
															  "2083 년 예산으로",
															  "2084 년 예산으로",
															  "2085 년 예산으로",
															  "2086 년 예산으로",
															  "2087 년 예산으로",
															  "2088 년 예산으로",
															  "2089 년 예산으로",
															  "2090 년 예산으로",
															  "2091 년 예산으로",
															  "2092 년 예산으로",
															  "2093 년 예산으로",
															  "2094 년 예산으로",
															  "2095 년 예산으로",
															  "2096 년 예산으로",
															  "2097 년 예산으로",
															  "2098 년 예산으로",
															  "2099 년 예산으로"});
			this.comboBoxYear.Location = new System.Drawing.Point(627, 18);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(120, 20);
			this.comboBoxYear.TabIndex = 12;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(344, 16);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(48, 24);
			this.radioButton3.TabIndex = 13;
			this.radioButton3.Text = "가정";
			this.radioButton3.Visible = false;
			this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
			// 
			// dw_title
			// 
			this.dw_title.DataWindowObject = "dw_budget_income_help_1";
			this.dw_title.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_title.Location = new System.Drawing.Point(8, 72);
			this.dw_title.Name = "dw_title";
			this.dw_title.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Horizontal;
			this.dw_title.Size = new System.Drawing.Size(525, 616);
			this.dw_title.TabIndex = 14;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label3.Location = new System.Drawing.Point(533, 376);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 40);
			this.label3.TabIndex = 16;
			this.label3.Text = "→";
			// 
			// checkBoxManual
			// 
			this.checkBoxManual.Location = new System.Drawing.Point(8, 16);
			this.checkBoxManual.Name = "checkBoxManual";
			this.checkBoxManual.Size = new System.Drawing.Size(240, 24);
			this.checkBoxManual.TabIndex = 17;
			this.checkBoxManual.Text = "예산을 직접 산출하는 모드로 설정하기";
			this.checkBoxManual.CheckedChanged += new System.EventHandler(this.checkBoxManual_CheckedChanged);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(424, 16);
			this.button1.Name = "button1";
			this.button1.TabIndex = 18;
			this.button1.Text = "button1";
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// comboBoxBudgetBase
			// 
			this.comboBoxBudgetBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBudgetBase.Items.AddRange(new object[] {
																	"보육료수입",
																	"보육료보조금",
																	"기본보육료"});
			this.comboBoxBudgetBase.Location = new System.Drawing.Point(730, 72);
			this.comboBoxBudgetBase.Name = "comboBoxBudgetBase";
			this.comboBoxBudgetBase.Size = new System.Drawing.Size(150, 20);
			this.comboBoxBudgetBase.TabIndex = 19;
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.CornflowerBlue;
			this.button2.ForeColor = System.Drawing.Color.White;
			this.button2.Location = new System.Drawing.Point(883, 71);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(117, 23);
			this.button2.TabIndex = 20;
			this.button2.Text = "입력칸 추가";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// FormBudgetIncomeAuto
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(1008, 696);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.comboBoxBudgetBase);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.buttonCalcul);
			this.Controls.Add(this.checkBoxManual);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.dw_title);
			this.Controls.Add(this.radioButton3);
			this.Controls.Add(this.comboBoxYear);
			this.Controls.Add(this.labelChild);
			this.Controls.Add(this.labelBudget);
			this.Controls.Add(this.labelBudgetTitle);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.MinimizeBox = false;
			this.Name = "FormBudgetIncomeAuto";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "보육료 수입 예산 작성";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormBudgetIncomeAuto_Load);
			this.ResumeLayout(false);

		}

		//생성사 . ai_dataType : 예산 대상 (급여 지출이면 1)
		public FormBudgetIncomeAuto(int ai_dataType)
		{
			// Does the same setup as the parameterless constructor without calling it, so a change
			// to one must be copied to the other.
			InitializeComponent();
			
			String ls_currentDir = System.Windows.Forms.Application.StartupPath;
			oleDbConnection1.ConnectionString		= FormZalveNixMain.is_cs;
			oleDbConnection2.ConnectionString		= "Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;Data Source=\"" + ls_currentDir + "\\incomeTax.mdb\";Mode=Share Deny None;Jet OLEDB:Engine Type=5;Provider=\"Microsoft.Jet.OLEDB.4.0\";Jet OLEDB:System database=;Jet OLEDB:SFP=False;persist security info=False;Extended Properties=;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Create System Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;User ID=Admin;Jet OLEDB:Global Bulk Transactions=1";

			dw_title.LibraryList					= ls_currentDir + "\\zalvenix.pbl";
			dw_title.DataWindowObject				= "dw_budget_income_help_1";

			dw_list.LibraryList						= ls_currentDir + "\\zalvenix.pbl";
			dw_list.DataWindowObject				= "dw_budget_income111_calcul";

			// Unlike the parameterless constructor, this selects the year after the current one:
			// with a current year of 2006 + k it picks item k + 1.
			this.comboBoxYear.SelectedIndex = (DateTime.Now.Year - 2006) + 1;
			// Stored for buttonCalcul_Click and buttonApply_Click, which branch on 1 versus any
			// other value.
			ii_dataType = ai_dataType;

			//지출 항목이면 . . .
			if( ai_dataType == 1)
			{					
				// Pay mode retitles the form, label and buttons and returns early, so
				// checkBoxManual stays visible in pay mode.
				this.Text = "급여 지출 예산 작성";

				this.labelBudgetTitle.Text = "급여 지출 예산 : ";
				this.labelChild.Text = "자동산출은 [종사자 정보]에서 [종사자구분]과 [월급]을 바탕으로 계산합니다";
				this.buttonCalcul.Text = "급여 지출 예산 계산하기";
				this.buttonApply.Text = "계산된 예산을 세출 예산서에 적용하기";
				return;
			}

			// Any other ai_dataType hides the manual checkbox, whose handler runs the pay
			// calculation.
			this.checkBoxManual.Visible = false;
			
		}

		/// <summary>
		/// Shows the saved code-111 budget of the selected year in labelBudget and prepares
		/// dw_title for rate entry. The year is the one the constructor chose in comboBoxYear.
		/// Changing the combo later does not rerun this, because its SelectedIndexChanged handler
		/// is empty.
		/// </summary>
		private void FormBudgetIncomeAuto_Load(object sender, System.EventArgs e)
		{
			string		ls_sql			= "";
			string		ls_memo			= "";
			int			li_currentYear	= this.comboBoxYear.SelectedIndex + 2006;
			
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			ls_sql		= " select ";
			ls_sql		+= "		budget ";
			ls_sql		+= "	from ";
			// The table name is budgetIncomeTable followed by FormZalveNixMain.is_postfix twice.
			// Every table name in this form is built the same way.
			ls_sql		+= "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			ls_sql		+= "		budgetYear = " + li_currentYear.ToString() ;
			ls_sql		+= "		and noteid = ? ";
			ls_sql		+= "		and sCode = '111' ";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			// The positional ? placeholder is filled from FormZalveNixMain.is_password, the noteid
			// that scopes every budget, employee and child row this form reads or writes.
			oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
			
			try
			{
				// When no row matches, ExecuteScalar returns null and the ToString call throws, so
				// the catch turns a missing budget into "0".
				ls_memo = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception e3)
			{
				e3.Message.ToString();
				ls_memo = "0";
			}
			
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			// Formats with group separators and the culture's decimals, then drops the last three
			// characters. With two decimals, 1234567 becomes "1,234,567.00" and then "1,234,567".
			// Every amount shown or written to a memo in this form is trimmed the same way.
			string	ls_out = Convert.ToInt32(ls_memo).ToString("n");
			int	li_budget =ls_out.Length;
			ls_out = ls_out.Substring(0, li_budget - 3);

			this.labelBudget.Text =  ls_out+ " 원";
			// Inserting at row 1 of the empty dw_title creates the single row that calculBudget
			// reads all rates from. Without it, every GetItemDouble(1, ...) would address a row
			// that does not exist.
			this.dw_title.InsertRow(1);

			// Selects 보육료수입 as the group for rows that button2_Click adds. With a DropDownList
			// style the user cannot clear it afterwards, so a new row always gets a scodetext.
			this.comboBoxBudgetBase.SelectedIndex = 0;
		}

		#region 자동 계산 버튼
		/// <summary>
		/// Hidden radio button. When it becomes checked, it reruns the calculation for the current
		/// mode through buttonCalcul_Click.
		/// </summary>
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radioButton2.Checked)
				this.buttonCalcul_Click(sender, e);
		}
	
		/// <summary>
		/// radioButton1 starts checked, and both pay calculations stop with a warning while it
		/// stays checked.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radioButton1.Checked)
				this.buttonCalcul_Click(sender, e);
		}
		#endregion
		
		#region 예산 계산
		/// <summary>
		/// Calculate button. Focusing dw_list and then calling AcceptText on dw_title commits a
		/// rate still being typed, so calculBudget sees the last edit. After the calculation for
		/// the current mode, CalculateGroups refreshes dw_list's group totals.
		/// </summary>
		private void buttonCalcul_Click(object sender, System.EventArgs e)
		{
			this.dw_list.Focus();
			this.dw_title.AcceptText();
			
			if(ii_dataType == 1)
				calculPayOutput();
			else
				calculChargeIncome();

			this.dw_list.CalculateGroups();
		}

		/// <summary>
		/// Chooses the hand-entry layout or the employee-based layout from checkBoxManual.
		/// checkBoxManual_CheckedChanged also calls this directly whenever the box changes.
		/// </summary>
		private void calculPayOutput()
		{
			if(this.checkBoxManual.Checked == true)
			{
				calculPayManual();
				return;
			}

			calculPayAuto();
		}

		/// <summary>
		/// Builds the automatic pay list. Row 1 holds the per-teacher improvement amount with chk
		/// Y, and each further row groups active staff who share a title and monthly salary, with
		/// chk N. ii_budget and labelBudget carry only the twelve-month improvement total; savePay
		/// adds up the salary rows later.
		/// </summary>
		private void calculPayAuto()
		{
			int			li_totalBudget				= 0;
			int			li_teacherTotal				= 0;

			string		ls_sql						= "";

			ii_budget									= 0;
			// The DataWindow object is swapped and reset before the radioButton1 check, so dw_list
			// is left empty in the automatic layout even when that check stops the calculation.
			this.dw_list.DataWindowObject				= "dw_budget_output111_calcul2";

			this.dw_list.Reset();

			// radioButton1 is checked from InitializeComponent onward, so this warning ends the
			// calculation unless another radio button in the group has been checked since.
			if(this.radioButton1.Checked == true)
			{
					MessageBox.Show("공립/법인의 급여 지출 예산은 직접 세출예산서에서 입력해주십시오." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);  
					return;
			}

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			//처우 개선비용 계산
			ls_sql		= " select ";
			ls_sql		+= "		count (*) ";
			ls_sql		+= "	from ";
			ls_sql		+= "		employTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			// Counts staff whose empos lies between '0200' and '0299' and whose emoutdate is a
			// single space. calculPayManual and savePay run the same count, so a change here must
			// be repeated there.
			ls_sql		+= "		(empos between '0200' and '0299') ";
			ls_sql		+= "		and noteid = ? ";
			ls_sql		+= "		and emoutdate = ' '";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
			
			try
			{
				// A failing query or a non-numeric result becomes 0 teachers. The improvement row
				// is still added, with a zero count.
				li_teacherTotal =  Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch(Exception e1) 
			{
				e1.Message.ToString();
				li_teacherTotal = 0;
			}

			this.oleDbCommand1.Dispose();

			// 처우 개선비 산출내역 삽입 . 
			this.dw_list.InsertRow(1);
			// 30000 is the monthly amount per counted teacher, and savePay multiplies empmoney ×
			// empcount × 12 for this row. chk Y marks it as the improvement row, so the salary and
			// retirement passes skip it.
			this.dw_list.SetItemDouble(1, "empmoney", 30000);
			this.dw_list.SetItemDouble(1, "empcount", li_teacherTotal);
			this.dw_list.SetItemString(1, "emp", "보육교사처우개선비");
			this.dw_list.SetItemString(1, "chk", "Y");

			ls_sql		= " select ";
			ls_sql		+= "		emgb, emsalary ";
			ls_sql		+= "	from ";
			ls_sql		+= "		employTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= " where ";
			ls_sql		+= "		noteid = ? ";
			// Reads the staff-type code and salary of every row with emstatus '1'. Unlike the
			// teacher count, this filter does not look at emoutdate.
			ls_sql		+= "		and emstatus = '1' ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader	oleDbDataReader1 = this.oleDbCommand1.ExecuteReader();

			string		ls_emgb		= "";
			int			li_row				= 0;

			while(oleDbDataReader1.Read() == true)
			{
				// getEmpTitle turns the code into the title text that keys the grouping. An
				// unknown code gives an empty title.
				ls_emgb = getEmpTitle(oleDbDataReader1.GetString(0));

				// One staff row with an unmapped code aborts the whole automatic calculation:
				// dw_list is cleared, and the method returns before any totals are set.
				if(ls_emgb.Trim() == "")
				{
					MessageBox.Show("종사자정보에서 [종사자구분] 이 선택되지않은 종사자가 있습니다.\r\n\r\n급여 자동 산출을 하지않습니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);  
					this.dw_list.Reset();
					this.oleDbConnection1.Close();
					return;
				}

				// Looks for a row with the same title and salary among rows 1 to RowCount; a
				// result below 1 means none, so a row is appended. Two teachers at 2,000,000 share
				// one row with empcount 2, while a third at 2,100,000 gets a row of its own.
				li_row = this.dw_list.FindRow("emp = '" + ls_emgb + "' and empmoney = " + oleDbDataReader1.GetInt32(1).ToString() + "" , 1 , this.dw_list.RowCount);
				if(li_row < 1)
				{
					li_row = this.dw_list.InsertRow(0);
				}

				this.dw_list.SetItemString(li_row, "emp", ls_emgb);
				this.dw_list.SetItemDouble(li_row, "empmoney", oleDbDataReader1.GetInt32(1));
				this.dw_list.SetItemDouble(li_row, "empcount", this.dw_list.GetItemDouble(li_row, "empcount") + 1);	
				this.dw_list.SetItemString(li_row, "chk", "N");
			}
			oleDbDataReader1.Close();
	
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			//4. 12개월치 급여 계산
			li_totalBudget += li_teacherTotal * 30000 * 12;
			
			// Only the improvement amount enters this total: 5 counted teachers give 5 × 30,000 ×
			// 12 = 1,800,000.
			string		ls_out = li_totalBudget.ToString("n");
			int	li_budget =ls_out.Length;
			ls_out = ls_out.Substring(0, li_budget - 3);

			this.ii_budget = li_totalBudget;
			this.labelBudget.Text =  ls_out+ " 원";

			// Sets empretire to one twelfth of the monthly salary on every salary row except 원장
			// rows; the chk Y row is skipped. 2,400,000 becomes 200,000, which savePay multiplies
			// by empcount for the retirement memo.
			for(li_row = 1 ; li_row < this.dw_list.RowCount + 1 ; li_row ++)
			{
				if(this.dw_list.GetItemString(li_row, "chk") == "N" && this.dw_list.GetItemString(li_row, "emp") != "원장")
				{
					this.dw_list.SetItemDouble(li_row, "empretire", this.dw_list.GetItemDouble(li_row, "empmoney") / 12);
				}
			}
		}

		/// <summary>
		/// Maps a four-character staff code to the title text stored in dw_list's emp column. Any
		/// code not listed, null included, falls through every comparison and returns an empty
		/// string, which calculPayAuto treats as missing data.
		/// </summary>
		private string getEmpTitle(string as_empCode)
		{
			if(as_empCode == "0101")
				return "원장";
			else if(as_empCode == "0201")
				return "보육교사";
			else if(as_empCode == "0202")
				return "대체교사";
			else if(as_empCode == "0203")
				return "방과후교사";
			else if(as_empCode == "0204")
				return "특수교사";
			else if(as_empCode == "0205")
				return "시간연장교사";
			else if(as_empCode == "0206")
				return "비상근교사";
			else if(as_empCode == "0207")
				return "사회복지사";
			else if(as_empCode == "0301")
				return "간호사";
			else if(as_empCode == "0302")
				return "간호조무사";
			else if(as_empCode == "0401")
				return "영양사";
			else if(as_empCode == "0501")
				return "취사부";
			else if(as_empCode == "0601")
				return "사무원";
			else if(as_empCode == "0701")
				return "의사";
			else if(as_empCode == "0702")
				return "촉탁의사";
			else if(as_empCode == "0801")
				return "치료사";
			else if(as_empCode == "0901")
				return "전산지도원";
			else if(as_empCode == "1002")
				return "관리인";
			else if(as_empCode == "1003")
				return "위생원";
			else if(as_empCode == "1004")
				return "운전기사";

			return "";
		}
		/// <summary>
		/// Manual pay layout. dw_budget_output111_calcul gets one row whose emp and ecount columns
		/// the user fills in, and this method only writes the teacher improvement total into that
		/// row's datateacher column. The row is inserted before the radioButton1 check, so it
		/// exists even when the warning stops the method.
		/// </summary>
		private void calculPayManual()
		{
			int			li_totalBudget				= 0;
			int			li_teacherTotal				= 0;
			string		ls_sql						= "";
			
			ii_budget									= 0;
			this.dw_list.DataWindowObject				= "dw_budget_output111_calcul";

			this.dw_list.Reset();

			this.dw_list.InsertRow(1);

			if(this.radioButton1.Checked == true)
			{
				MessageBox.Show("공립/법인의 급여 지출 예산은 직접 세출예산서에서 입력해주십시오." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);  
				return;
			}

			// 처우 개선비용 계산
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql		= " select ";
			ls_sql		+= "		count (*) ";
			ls_sql		+= "	from ";
			ls_sql		+= "		employTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			ls_sql		+= "		(empos between '0200' and '0299') ";
			ls_sql		+= "		and noteid = ? ";
			ls_sql		+= "		and emoutdate = ' '";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
			
			try
			{
				li_teacherTotal =  Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch(Exception) 
			{
				li_teacherTotal = 0;
			}

			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			//4. 12개월치 급여 계산
			li_totalBudget += li_teacherTotal * 30000 * 12;
			
			// Same arithmetic as the automatic path: 3 counted teachers give 3 × 30,000 × 12 =
			// 1,080,000, which is shown in labelBudget and written to datateacher.
			string		ls_out = li_totalBudget.ToString("n");
			int	li_budget =ls_out.Length;
			ls_out = ls_out.Substring(0, li_budget - 3);

			this.ii_budget = li_totalBudget;
			this.labelBudget.Text =  ls_out+ " 원";
			this.dw_list.SetItemDouble(1, "datateacher", li_teacherTotal * 30000 * 12 );
		}

		/// <summary>
		/// Income calculation. Clears dw_list in the income layout and passes each child's birth
		/// string and care code to calculBudget, which adds the child to its group rows. It then
		/// totals childs × budget × 12 over every row.
		/// </summary>
		private void calculChargeIncome()
		{
			string		ls_sql						= "";
						
			int			li_catch					= 0;
			int			li_age						= 0;

			this.dw_list.DataWindowObject				= "dw_budget_income111_calcul";
			this.dw_list.Reset();


			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql		= " select ";
			ls_sql		+= "		chbirth, chcaregb, chobschk";
			ls_sql		+= "	from ";
			ls_sql		+= "		childTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			// Only children with chstatus '1' and chvisible 'Y' are counted.
			ls_sql		+= "		chstatus = '1' ";
			ls_sql		+= "		and chvisible = 'Y' ";
			ls_sql		+= "		and noteid = ? ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
			// The reader stays open while calculBudget runs for each child, which is possible
			// because calculBudget works only on the two DataWindows and issues no query.
			System.Data.OleDb.OleDbDataReader	oleDbDataReader1 = this.oleDbCommand1.ExecuteReader();

			while(oleDbDataReader1.Read() == true)
			{
				// A malformed birth string gives age 0 and a warning box for that child, and the
				// child is still counted at age 0.
				li_age = getAge(oleDbDataReader1.GetString(0));

				calculBudget(li_age,  oleDbDataReader1.GetString(1), oleDbDataReader1.GetString(2));
				li_catch ++;
			}
			oleDbDataReader1.Close();
			
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			this.ii_budget = 0;

			// Each row contributes childs × budget, converted to int, times 12: 3 children at
			// 400,000 add 14,400,000. Rows of all three scodetext groups are summed into one
			// figure.
			for(int li_orderCal = 1 ; li_orderCal < this.dw_list.RowCount + 1 ; li_orderCal ++)
				this.ii_budget +=	Convert.ToInt32(this.dw_list.GetItemDouble(li_orderCal, "childs") * this.dw_list.GetItemDouble(li_orderCal, "budget")) * 12;
					
			string		ls_out		= this.ii_budget.ToString("n");
			int			li_budget	= ls_out.Length;
			ls_out					= ls_out.Substring(0, li_budget - 3);

			this.labelBudget.Text =  ls_out+ " 원";

			// The message invites edits to counts and rates in dw_list. saveIncome reads those
			// edited cells, not ii_budget.
			MessageBox.Show("보육료 수입 예산이 계산되었습니다.\r\n\r\n[아동수] 또는 [기준예산] 을 정정할 부분이 있으면 마우스로 클릭후 직접 정정해주십시오.\r\n\r\n[계산된 예산을 보육료 예산에 적용하기] 버튼을 클릭하시면 보육료 수입의 예산과 산출기초가 자동 생성됩니다." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);  

		}

		/// <summary>
		/// Adds one child to every dw_list row the child qualifies for. Rows are keyed by the exact
		/// title1 text. FindRow looks for a row with that title, and InsertRow(0) appends one if
		/// none exists. Then childs goes up by one and budget holds the per-child rate read from
		/// row 1 of dw_title. One child can land in several rows under different scodetext groups: a
		/// 0203 child under five gets a 보육료수입 row, a 기본보육료 row and a 보육료보조금 row. A code that
		/// matches no branch adds nothing.
		/// </summary>
		private void calculBudget(int ai_age, string as_chcaregb, string as_chobschk)
		{
			// Index of the group row being updated, reused by every branch below.
			int			li_order					= 0;

			double		li_teacherCost				= 0;
			double		li_recentCost				= 0;
			double		li_schoolCost				= 0;
			double		li_timeCost					= 0;
			double		li_normalCost				= 0;

			// Ages above 7 are folded into 7, and getAge never returns a negative value, so rate
			// columns are addressed only with ages 0 to 7.
			if(ai_age > 7)
				ai_age = 7;

			// 보육기본료
			if (as_chcaregb == "0101" || as_chcaregb == "0203" || as_chcaregb == "0204" || as_chcaregb == "0301" || as_chcaregb == "0302" || as_chcaregb == "0303" || as_chcaregb == "0304" || as_chcaregb == "0501")
			{
				// First group: each listed code adds one 보육료수입 row. Under six, the row depends on
				// the code, and 0101, 0304 and 0501 fall through to the 일반 row. At six or seven,
				// every listed code goes to the 방과후 row.
				if(ai_age <= 5)
				{
					//다문화외100%
					if(as_chcaregb == "0203") 
					{
						li_order = dw_list.FindRow("title1 = '영유아60%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
						if(li_order < 1)
						{
							li_order = this.dw_list.InsertRow(0);
						}
						this.dw_list.SetItemString(li_order, "title1", "영유아60%(" + ai_age.ToString() + "세)");
						this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
						// The rate is the s1 column for the child's age minus the s3 column: with
						// s1_3 = 400,000 and s3_3 = 240,000, a three-year-old gets 160,000. Each
						// later child in the same row rewrites budget with the same value.
						this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s1_" + ai_age.ToString()) - dw_title.GetItemDouble(1, "s3_" + ai_age.ToString())  );
						this.dw_list.SetItemString(li_order, "scodetext", "보육료수입");
					}
					//다문화외여30%
					else if(as_chcaregb == "0204") 
					{
						li_order = dw_list.FindRow("title1 = '영유아30%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
						if(li_order < 1)
						{
							li_order = this.dw_list.InsertRow(0);
						}
						this.dw_list.SetItemString(li_order, "title1", "영유아30%(" + ai_age.ToString() + "세)");
						this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
						// The following branches repeat this pattern, subtracting s4, s9, s10 or
						// s12 from s1. Only the subtracted column and the title differ.
						this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s1_" + ai_age.ToString()) - dw_title.GetItemDouble(1, "s4_" + ai_age.ToString())  );
						this.dw_list.SetItemString(li_order, "scodetext", "보육료수입");
					}
					//두자녀다문화외60%
					else if(as_chcaregb == "0301") 
					{
						li_order = dw_list.FindRow("title1 = '두자녀60%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
						if(li_order < 1)
						{
							li_order = this.dw_list.InsertRow(0);
						}
						this.dw_list.SetItemString(li_order, "title1", "두자녀60%(" + ai_age.ToString() + "세)");
						this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
						this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s1_" + ai_age.ToString()) - dw_title.GetItemDouble(1, "s9_" + ai_age.ToString())  );
						this.dw_list.SetItemString(li_order, "scodetext", "보육료수입");
					}
					//두자녀다문화여30
					else if(as_chcaregb == "0302") 
					{
						li_order = dw_list.FindRow("title1 = '두자녀30%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
						if(li_order < 1)
						{
							li_order = this.dw_list.InsertRow(0);
						}
						this.dw_list.SetItemString(li_order, "title1", "두자녀30%(" + ai_age.ToString() + "세)");
						this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
						this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s1_" + ai_age.ToString()) - dw_title.GetItemDouble(1, "s10_" + ai_age.ToString())  );
						this.dw_list.SetItemString(li_order, "scodetext", "보육료수입");
					}
					//두자녀직장보육
					else if(as_chcaregb == "0303") 
					{
						li_order = dw_list.FindRow("title1 = '두자녀직장보육(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
						if(li_order < 1)
						{
							li_order = this.dw_list.InsertRow(0);
						}
						this.dw_list.SetItemString(li_order, "title1", "두자녀직장보육(" + ai_age.ToString() + "세)");
						this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
						this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s1_" + ai_age.ToString()) - dw_title.GetItemDouble(1, "s12_" + ai_age.ToString())  );
						this.dw_list.SetItemString(li_order, "scodetext", "보육료수입");
					}
					//일반
					else  
					{
						// The age is part of the title, so children of different ages never share
						// a row.
						li_order = dw_list.FindRow("title1 = '일반" + ai_age.ToString() + "세'", 0 , this.dw_list.RowCount);
						if(li_order < 1)
						{
							li_order = this.dw_list.InsertRow(0);
						}
						this.dw_list.SetItemString(li_order, "title1", "일반" + ai_age.ToString() + "세");
						this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
						this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s1_" + ai_age.ToString())  );
						this.dw_list.SetItemString(li_order, "scodetext", "보육료수입");
					}
				}
				
				if(ai_age > 5)
				{
					// Ages 6 and 7, where 7 also covers older children after the cap, get 방과후 rows
					// rated from the s8 column for that age.
					li_order = dw_list.FindRow("title1 = '방과후" + ai_age.ToString() + "세'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "방과후" + ai_age.ToString() + "세");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s8_" + ai_age.ToString())  );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료수입");
				}				
			}

			//기본보육료일 경우.
			if(ai_age < 5)
			{
				
				//100%
				if(as_chcaregb == "0201" || as_chcaregb == "0202" )
				{					
					// Second group, under five only. Codes 0201 and 0202 share the 100% row rated
					// from the f1<age>_1 column, for example f13_1 at age 3. Codes 0203 and 0204
					// use the f2 and f3 columns.
					li_order = dw_list.FindRow("title1 = '[기본보육료]영유아100%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[기본보육료]영유아100%(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "f1" + ai_age.ToString() + "_1") );
					this.dw_list.SetItemString(li_order, "scodetext", "기본보육료");
				}
				//다문화100%
				else if(as_chcaregb == "0203")
				{					
					li_order = dw_list.FindRow("title1 = '[기본보육료]영유아60%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[기본보육료]영유아60%(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "f2" + ai_age.ToString() + "_1") );
					this.dw_list.SetItemString(li_order, "scodetext", "기본보육료");
				}
				//다문화30%
				else if(as_chcaregb == "0204")
				{					
					li_order = dw_list.FindRow("title1 = '[기본보육료]영유아30%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[기본보육료]영유아30%(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "f3" + ai_age.ToString() + "_1") );
					this.dw_list.SetItemString(li_order, "scodetext", "기본보육료");
				}
			}
			//보조금일 경우
			if(ai_age < 5)
			{
				//100%
				if(as_chcaregb == "0201" )
				{					
					// Third group, under five only. It can count a child a second time: a 0201
					// child aged 2 lands in both [기본보육료]영유아100%(2세) and [보조금]영유아100%법정(2세), both
					// rated from f12_1.
					li_order = dw_list.FindRow("title1 = '[보조금]영유아100%법정(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]영유아100%법정(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "f1" + ai_age.ToString() + "_1") );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				else if(as_chcaregb == "0202" )
				{					
					li_order = dw_list.FindRow("title1 = '[보조금]영유아100%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]영유아100%(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "f1" + ai_age.ToString() + "_1") );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				//다문화100%
				else if(as_chcaregb == "0203")
				{					
					li_order = dw_list.FindRow("title1 = '[보조금]영유아60%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]영유아60%(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "f2" + ai_age.ToString() + "_1") );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				//다문화30%
				else if(as_chcaregb == "0204")
				{					
					li_order = dw_list.FindRow("title1 = '[보조금]영유아30%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]영유아30%(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "f3" + ai_age.ToString() + "_1") );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				//두자녀60%
				else if(as_chcaregb == "0301")
				{					
					li_order = dw_list.FindRow("title1 = '[보조금]두자녀60%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]두자녀60%(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					// The 두자녀 subsidy rows take the s9, s10 and s12 columns directly, the same
					// columns the first group subtracts from s1.
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s9_" + ai_age.ToString()) );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				//두자녀30%
				else if(as_chcaregb == "0302")
				{					
					li_order = dw_list.FindRow("title1 = '[보조금]두자녀30%(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]두자녀30%(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s10_" + ai_age.ToString()) );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				//두자녀직장보육
				else if(as_chcaregb == "0303")
				{					
					li_order = dw_list.FindRow("title1 = '[보조금]두자녀직장보육(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]두자녀직장보육(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s12_" + ai_age.ToString()) );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				//영유아만5세일 경우
				else if(as_chcaregb == "0401")
				{					
					// The 0401 to 0404 rows are reached only for ages under five, because this
					// whole block sits inside the under-five test.
					li_order = dw_list.FindRow("title1 = '[보조금]영유아만5세법정(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]영유아만5세법정(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s13_" + ai_age.ToString()) );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				//영유아만5세일 경우
				else if(as_chcaregb == "0402")
				{					
					li_order = dw_list.FindRow("title1 = '[보조금]영유아만5세(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]영유아만5세(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s14_" + ai_age.ToString()) );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				//방과후법정5세
				else if(as_chcaregb == "0403")
				{					
					li_order = dw_list.FindRow("title1 = '[보조금]방과후법정(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]방과후법정(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s7_" + ai_age.ToString()) );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
				//방과후5세
				else if(as_chcaregb == "0404")
				{					
					li_order = dw_list.FindRow("title1 = '[보조금]방과후(" + ai_age.ToString() + "세)'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]방과후(" + ai_age.ToString() + "세)");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "s8_" + ai_age.ToString()) );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
				}
			}

			//장애무상
			if(as_chcaregb == "0501" && ai_age < 5)
			{
					// All 0501 children under five share one row whose title has no age. The rate
					// is read at each child's own age, so budget holds the last child's rate.
					li_order = dw_list.FindRow("title1 = '[보조금]장애아 무상'", 0 , this.dw_list.RowCount);
					if(li_order < 1)
					{
						li_order = this.dw_list.InsertRow(0);
					}
					this.dw_list.SetItemString(li_order, "title1", "[보조금]장애아 무상");
					this.dw_list.SetItemDouble(li_order, "childs", this.dw_list.GetItemDouble(li_order, "childs") + 1);
					this.dw_list.SetItemDouble(li_order, "budget", dw_title.GetItemDouble(1, "f1" + ai_age.ToString() + "_1") );
					this.dw_list.SetItemString(li_order, "scodetext", "보육료보조금");
			}

			// REPORT 합계내역
			int	li_accountCalul = 0;
			// Report pass over every 보육료수입 row. Each FindRow call starts one row after the last
			// match, and the loop stops when FindRow returns a value below 1.
			li_accountCalul = dw_list.FindRow("scodetext = '보육료수입'", 0 , this.dw_list.RowCount);
			double	ld_thisBudget = 0;
			while(li_accountCalul > 0)
			{
				// Yearly amount of the row: 2 children at 350,000 give 2 × 350,000 × 12 =
				// 8,400,000.
				ld_thisBudget = dw_list.GetItemDouble(li_accountCalul, "childs") * dw_list.GetItemDouble(li_accountCalul, "budget") * 12;

				if(dw_list.GetItemString(li_accountCalul, "title1").StartsWith("0"))
					ld_thisBudget = ld_thisBudget - li_teacherCost*12;
				else if(dw_list.GetItemString(li_accountCalul, "title1").StartsWith("1"))
					ld_thisBudget = ld_thisBudget - li_recentCost*12;
				else if(dw_list.GetItemString(li_accountCalul, "title1").StartsWith("2"))
					ld_thisBudget = ld_thisBudget - li_schoolCost*12;
				else if(dw_list.GetItemString(li_accountCalul, "title1").StartsWith("3"))
					ld_thisBudget = ld_thisBudget - li_timeCost*12;
				else
					ld_thisBudget = ld_thisBudget - li_normalCost;

				// budgettotal is written only on 보육료수입 rows; rows of the other two groups get no
				// value here.
				this.dw_list.SetItemDouble(li_accountCalul , "budgettotal" , ld_thisBudget);

				li_accountCalul = dw_list.FindRow("scodetext = '보육료수입'", li_accountCalul + 1 , this.dw_list.RowCount + 1);
			}

			// Sorting by scodetext descending and then by title keeps each group's rows together.
			// Rows are found by title rather than by position, so sorting after each child does
			// not upset the next call's lookups.
			if(this.dw_list.RowCount > 0)
			{
				this.dw_list.CalculateGroups();
				this.dw_list.SetSort("scodetext d, title1 a");
				this.dw_list.Sort();
			}
 
			
		}

		/// <summary>
		/// Parses a yyyyMMdd-style birth string and returns an age counted from last year. If the
		/// current year is Y, a child born in month 5 of Y−4 gets (Y−1) − (Y−4) = 3, and one born
		/// in month 2 of Y−4 gets 4.
		/// </summary>
		private int getAge(string as_jumin)
		{
			string		ls_num				= as_jumin;
			int			li_year				= 0;
			int			li_month			= 0;
			int			li_day				= 0;
			int			li_age				= 0;
			int			li_irnYear			= DateTime.Now.Year - 1;

			try
			{
				li_year				= Convert.ToInt32(ls_num.Substring(0, 4));
				li_month			= Convert.ToInt32(ls_num.Substring(4, 2));
				// Because the day is parsed, a string shorter than eight characters, or with
				// non-digits in positions 6 and 7, lands in the catch.
				li_day				= Convert.ToInt32(ls_num.Substring(6, 2));

				//유아학비 지원법
				//3월1일부터 다음해 2월28일까지 . 연령 차이 .
				if(li_month > 2)
				{
					li_age			= li_irnYear - li_year;
				}
				else
				{
					li_age			= li_irnYear - li_year + 1;
				}

				//주민번호오류를 일으키는 연령 차이 해소
				if(li_age < 0)
					li_age = 0;
			}
			catch(Exception e1)
			{
				e1.Message.ToString();
				// Any parse failure, a null string included, gives age 0 and one warning box per
				// bad child.
				li_age = 0;

				MessageBox.Show("주민등록번호와 생일이 잘못 입력된 아동이 있습니다.\r\n\r\n아동 정보를 확인해주십시오." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);  
				
			}

			return li_age;
		}
		#endregion

		#region 저장
		/// <summary>
		/// Apply button. AcceptText commits a cell still being edited in dw_list, so a count or
		/// rate typed just before clicking is saved. ii_dataType then picks the pay or the income
		/// save.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			this.dw_list.AcceptText();

			if(ii_dataType == 1) // 급여 지출 일 경우
			{
				savePay();
				return;
			}

			saveIncome();
		}

		/// <summary>
		/// Turns dw_list into a pay memo and a retirement memo with yearly totals, and saves them
		/// as output codes 111 and 114. On request it also computes code 115 from every active
		/// salary through calculPay. Each code is looked up by sCode, year and noteid: a found
		/// biindex other than "0" means update, anything else means insert.
		/// </summary>
		private void savePay()
		{
			if(this.dw_list.RowCount == 0)
			{
				MessageBox.Show("저장할 예산이 없습니다.\r\n\r\n[급여 지출 예산 계산하기] 를 클릭해서 예산을 자동 산출하여주십시오." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);  
				return;
			}
			string	ls_sql				= "";
			string	ls_biindex			= "";

			// Year of the selected combo item, the reverse of the constructors' index mapping.
			int		li_budgetYear		= this.comboBoxYear.SelectedIndex + 2006;

			string	ls_memo				= "";
			string	ls_memo2				= "";
			int		ll_certain			= 0;
			int		li_length			= 0;
			string	ls_out				= "";
			int		li_cal				= 0;
			int		li_teachetCount		= 0;
			double	ld_budget			= 0;
			double	ld_retire			= 0;
			double	ld_money			= 0;

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql		= " select ";
			ls_sql		+= "		count (*) ";
			ls_sql		+= "	from ";
			ls_sql		+= "		employTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			ls_sql		+= "		(empos between '0200' and '0299') ";
			ls_sql		+= "		and noteid = ? ";
			ls_sql		+= "		and emoutdate = ' '";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
			
			try
			{
				// Recounted here rather than read from dw_list. Only the manual branch's
				// improvement line uses it.
				li_teachetCount =  Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch(Exception) 
			{
				li_teachetCount = 0;
			}

			this.oleDbCommand1.Dispose();

			//1. 급여
			//1-1. 메모 작성
			if(this.checkBoxManual.Checked == true) // 직접 산출 모드일 경우 .
			{
				ls_memo = "";

				// The manual branch builds memos only when radioButton1 is unchecked. With it
				// checked, both memos stay empty and become a single space below, and both totals
				// stay 0.
				if(this.radioButton1.Checked == false)
				{
					ld_budget = 0;
					ls_memo += "▶ 급여";
					ls_memo += "\r\n";
					ls_memo += "\r\n";
	
					// 원장 counts as one person at emp1 × 12: with emp1 = 3,000,000 the line reads
					// 36,000,000.
					ld_money	= this.dw_list.GetItemDouble(1, "emp1") * 12;
					ld_budget += ld_money;

					ls_out		= ld_money.ToString("n");
					li_length	= ls_out.Length;
					ls_out		= ls_out.Substring(0, li_length - 3);

					ls_memo += "  원장 : 1 명 x 12 달 = " + ls_out + " 원 ";
					ls_memo += "\r\n";
					ls_memo += "\r\n";

					// Each further role adds a line only when its ecount is above zero. emp4 =
					// 2,000,000 with ecount4 = 3 gives 2,000,000 × 3 × 12 = 72,000,000 added to
					// ld_budget.
					if(this.dw_list.GetItemDouble(1, "ecount2") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp2");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += "  원감 : " + this.dw_list.GetItemDouble(1, "ecount2").ToString() + " 명 x " + ls_out + " 원 x 12 달 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp2") * this.dw_list.GetItemDouble(1, "ecount2") * 12;
						ld_budget += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += ls_out + " 원";
						ls_memo += "\r\n";
						ls_memo += "\r\n";
					}
	
					if(this.dw_list.GetItemDouble(1, "ecount3") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp3");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += "  주임 : " + this.dw_list.GetItemDouble(1, "ecount3").ToString() + " 명 x " + ls_out + " 원 x 12 달 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp3") * this.dw_list.GetItemDouble(1, "ecount3") * 12;
						ld_budget += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += ls_out + " 원";
						ls_memo += "\r\n";
						ls_memo += "\r\n";
					}
	
					if(this.dw_list.GetItemDouble(1, "ecount4") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp4");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += "  교사 : " + this.dw_list.GetItemDouble(1, "ecount4").ToString() + " 명 x " + ls_out + " 원 x 12 달 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp4") * this.dw_list.GetItemDouble(1, "ecount4") * 12;
						ld_budget += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += ls_out + " 원";
						ls_memo += "\r\n";
						ls_memo += "\r\n";
					}
	
					if(this.dw_list.GetItemDouble(1, "ecount5") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp5");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += "  운전기사 : " + this.dw_list.GetItemDouble(1, "ecount5").ToString() + " 명 x " + ls_out + " 원 x 12 달 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp5") * this.dw_list.GetItemDouble(1, "ecount5") * 12;
						ld_budget += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += ls_out + " 원";
						ls_memo += "\r\n";
						ls_memo += "\r\n";
					}
	
					if(this.dw_list.GetItemDouble(1, "ecount6") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp6");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += "  취사부 : " + this.dw_list.GetItemDouble(1, "ecount6").ToString() + " 명 x " + ls_out + " 원 x 12 달 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp6") * this.dw_list.GetItemDouble(1, "ecount6") * 12;
						ld_budget += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += ls_out + " 원";
						ls_memo += "\r\n";
						ls_memo += "\r\n";
					}

					ls_memo		+=	"\r\n";
					ls_memo		+=	"\r\n";

					//1-2. 작성후 . .

					// 1) 퇴직금
					ls_memo2 = "▶ 퇴직금";
					ls_memo2 += "\r\n";
					ls_memo2 += "\r\n";

					// The retirement memo uses one month's pay per person, without × 12. The same
					// teacher line gives 2,000,000 × 3 = 6,000,000 added to ld_retire.
					ld_retire = 0;
	
					ld_money	= this.dw_list.GetItemDouble(1, "emp1");
					ld_retire += ld_money;

					ls_out		= ld_money.ToString("n");
					li_length	= ls_out.Length;
					ls_out		= ls_out.Substring(0, li_length - 3);
					
					ls_memo2 += "  원장 : 1 명 = " + ls_out + " 원 ";
					ls_memo2 += "\r\n";
					ls_memo2 += "\r\n";

					if(this.dw_list.GetItemDouble(1, "ecount2") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp2");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += "  원감 : " + this.dw_list.GetItemDouble(1, "ecount2").ToString() + " 명 x " + ls_out + " 원 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp2") * this.dw_list.GetItemDouble(1, "ecount2");
						ld_retire += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += ls_out + " 원";
						ls_memo2 += "\r\n";
						ls_memo2 += "\r\n";
					}

					if(this.dw_list.GetItemDouble(1, "ecount3") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp3");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += "  주임 : " + this.dw_list.GetItemDouble(1, "ecount3").ToString() + " 명 x " + ls_out + " 원 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp3") * this.dw_list.GetItemDouble(1, "ecount3");
						ld_retire += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += ls_out + " 원";
						ls_memo2 += "\r\n";
						ls_memo2 += "\r\n";
					}

					if(this.dw_list.GetItemDouble(1, "ecount4") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp4");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += "  교사 : " + this.dw_list.GetItemDouble(1, "ecount4").ToString() + " 명 x " + ls_out + " 원 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp4") * this.dw_list.GetItemDouble(1, "ecount4");
						ld_retire += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += ls_out + " 원";
						ls_memo2 += "\r\n";
						ls_memo2 += "\r\n";
					}

					if(this.dw_list.GetItemDouble(1, "ecount5") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp5");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += "  운전기사 : " + this.dw_list.GetItemDouble(1, "ecount5").ToString() + " 명 x " + ls_out + " 원 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp5") * this.dw_list.GetItemDouble(1, "ecount5");
						ld_retire += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += ls_out + " 원";
						ls_memo2 += "\r\n";
						ls_memo2 += "\r\n";
					}

					if(this.dw_list.GetItemDouble(1, "ecount6") > 0)
					{
						ld_money	= this.dw_list.GetItemDouble(1, "emp6");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += "  취사부 : " + this.dw_list.GetItemDouble(1, "ecount6").ToString() + " 명 x " + ls_out + " 원 = ";
						ld_money	= this.dw_list.GetItemDouble(1, "emp6") * this.dw_list.GetItemDouble(1, "ecount6");
						ld_retire += ld_money;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2 += ls_out + " 원";
						ls_memo2 += "\r\n";
						ls_memo2 += "\r\n";
					}

					ls_memo2		+=	"\r\n";
					ls_memo2		+=	"\r\n";

					// 처우 개선비
					if(li_teachetCount > 0)
					{
						// The improvement line goes into the pay memo and ld_budget: 4 teachers
						// give 30,000 × 4 × 12 = 1,440,000.
						ll_certain		=  30000 * li_teachetCount * 12;
						ld_budget		+= ll_certain;

						ls_out		= ll_certain.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);

						ls_memo += "▷ 처우 개선비 : 30,000 원 x " + li_teachetCount.ToString() + " 명 x 12 달 = " + ls_out + " 원";
						ls_memo += "\r\n";
						ls_memo += "\r\n";
					}
				}
			}
			else // 직접 산출 모드가 아닐경우 . . 
			{
				// Automatic branch. chk N rows become salary lines of empmoney × empcount × 12,
				// the chk Y row follows as the improvement line, and ld_budget sums both. Within
				// each pass, lines keep dw_list's row order.
				ld_budget = 0;
				ls_memo += "▶ 급여";
				ls_memo += "\r\n";
				ls_memo += "\r\n";

				for(li_cal = 1 ; li_cal < this.dw_list.RowCount + 1 ; li_cal ++)
				{
					if(this.dw_list.GetItemString(li_cal, "chk") == "N")
					{
						ld_money	= this.dw_list.GetItemDouble(li_cal, "empmoney");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += "  " + this.dw_list.GetItemString(li_cal, "emp") + " : " + this.dw_list.GetItemDouble(li_cal, "empcount").ToString() + " 명 x " + ls_out + " 원 = ";
						ld_money	= this.dw_list.GetItemDouble(li_cal, "empmoney") * this.dw_list.GetItemDouble(li_cal, "empcount") * 12;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += ls_out + " 원";
						ls_memo += "\r\n";
						ld_budget += ld_money;
					}
				}

				for(li_cal = 1 ; li_cal < this.dw_list.RowCount + 1 ; li_cal ++)
				{
					if(this.dw_list.GetItemString(li_cal, "chk") == "Y")
					{
						// For the improvement row, empmoney is 30,000 and empcount is the teacher
						// count, so 5 teachers give 1,800,000.
						ld_money	= this.dw_list.GetItemDouble(li_cal, "empmoney") * this.dw_list.GetItemDouble(li_cal, "empcount") * 12;
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo += "  " + this.dw_list.GetItemString(li_cal, "emp") + " : " + ls_out + "";
						ls_memo += "\r\n";
						ld_budget += ld_money;
					}
				}

				ls_memo2 = "▶ 퇴직금";
				ls_memo2 += "\r\n";
				ls_memo2 += "\r\n";

				ld_retire = 0;
				// Retirement lines use empretire × empcount from the salary rows: a row with
				// empretire 200,000 and empcount 2 adds 400,000.
				for(li_cal = 1 ; li_cal < this.dw_list.RowCount + 1 ; li_cal ++)
				{
					if(this.dw_list.GetItemString(li_cal, "chk") == "N")
					{
						ld_money	= this.dw_list.GetItemDouble(li_cal, "empretire");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2		+= "  " + this.dw_list.GetItemString(li_cal, "emp") + " : " + this.dw_list.GetItemDouble(li_cal, "empcount").ToString() + " 명 x " + ls_out + " 원 = ";
						ld_money	= this.dw_list.GetItemDouble(li_cal, "empretire") * this.dw_list.GetItemDouble(li_cal, "empcount");
						ls_out		= ld_money.ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2		+= ls_out + " 원";
						ls_memo2		+= "\r\n";
						ld_retire += ld_money;
					}
				}
			}

			// Blank memos become one space, so budgetProof never receives an empty string.
			if(ls_memo.Trim() == "")
				ls_memo = " ";
			if(ls_memo2.Trim() == "")
				ls_memo2 = " ";

			//1-3. DB 저장
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql		= " select ";
			ls_sql		+= "		biindex ";
			ls_sql		+= "	from ";
			ls_sql		+= "		budgetOutputTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			ls_sql		+= "		sCode = '111' ";
			ls_sql		+= "		and budgetYear = " + li_budgetYear.ToString() ;
			ls_sql		+= "		and noteid = ? ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);

			try
			{
				// With no matching row, ExecuteScalar returns null and the ToString call throws,
				// so ls_biindex becomes empty, which selects the insert below.
				ls_biindex = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception) 
			{
				ls_biindex = "";
			}
			this.oleDbCommand1.Dispose();

			if(ls_biindex.Trim() != "" && ls_biindex != "0") // 저장된 데이터가 있으면 . . 저장
			{
				ls_sql		= " update ";
				ls_sql		+= "		budgetOutputTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= " set ";
				ls_sql		+= "		budget = ?, ";
				ls_sql		+= "		budgetProof = ? ";
				ls_sql		+= "	where ";
				ls_sql		+= "		biindex = ? " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				// Stored budgets are in thousands: 73,800,000 won is written as 73800. ld_budget
				// is a double, so a remainder below 1000 is passed on as a fraction here rather
				// than dropped.
				this.oleDbCommand1.Parameters.Add("budget" , ld_budget / 1000);
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo);
				this.oleDbCommand1.Parameters.Add("biindex" , ls_biindex);
				this.oleDbCommand1.ExecuteNonQuery();
			}
			else
			{
				ls_sql		= " insert into budgetOutputTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= "		(sCode, budget, budgetProof, budgetYear, noteid) ";
				ls_sql		+= "	values ";
				ls_sql		+= "		(?, ?, ?, ?, ?) " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				this.oleDbCommand1.Parameters.Add("sCode" , "111");
				this.oleDbCommand1.Parameters.Add("budget" , ld_budget / 1000);
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo);
				this.oleDbCommand1.Parameters.Add("budgetYear" , li_budgetYear);
				this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
				this.oleDbCommand1.ExecuteNonQuery();
			}

			//2. 연차수당
			ls_sql		= " select ";
			ls_sql		+= "		biindex ";
			ls_sql		+= "	from ";
			ls_sql		+= "		budgetOutputTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			// Code 114 repeats the code-111 steps, with ld_retire and the retirement memo in place
			// of ld_budget and the pay memo.
			ls_sql		+= "		sCode = '114' ";
			ls_sql		+= "		and budgetYear = " + li_budgetYear.ToString() ;
			ls_sql		+= "		and noteid = ? ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);

			try
			{
				ls_biindex = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception) 
			{
				ls_biindex = "";
			}
			this.oleDbCommand1.Dispose();

			if(ls_biindex.Trim() != "" && ls_biindex != "0") // 저장된 데이터가 있으면 . . 저장
			{
				ls_sql		= " update ";
				ls_sql		+= "		budgetOutputTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= " set ";
				ls_sql		+= "		budget = ?, ";
				ls_sql		+= "		budgetProof = ? ";
				ls_sql		+= "	where ";
				ls_sql		+= "		biindex = ? " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				this.oleDbCommand1.Parameters.Add("budget" , ld_retire / 1000);
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo2);
				this.oleDbCommand1.Parameters.Add("biindex" , ls_biindex);
				this.oleDbCommand1.ExecuteNonQuery();
			}
			else
			{
				ls_sql		= " insert into budgetOutputTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= "		(sCode, budget, budgetProof, budgetYear, noteid) ";
				ls_sql		+= "	values ";
				ls_sql		+= "		(?, ?, ?, ?, ?) " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				this.oleDbCommand1.Parameters.Add("sCode" , "114");
				this.oleDbCommand1.Parameters.Add("budget" , ld_retire / 1000);
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo2);
				this.oleDbCommand1.Parameters.Add("budgetYear" , li_budgetYear);
				this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
				this.oleDbCommand1.ExecuteNonQuery();
			}

			//4. 사회보장비용 계산
			if(MessageBox.Show("[종사자 사회보험 부담비용] 을 계산하시겠습니까 ?\r\n\r\n[예] 를 누르시면 [사회비용 부담비용] 예산이 선택하신 년도에 생성됩니다.", FormZalveNixMain.is_ezTitle , MessageBoxButtons.YesNo , MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// 사회보장비용을 계산할 급여를 모두 찾는다.
				ArrayList	ar_pay			= new ArrayList();
				ArrayList	ar_pay2			= new ArrayList();

				long		ll_pay1			= 0;
				long		ll_payTotal1	= 0;

				// Salaries are read into ar_pay and the reader is closed before calculPay runs, so
				// calculPay's own query on oleDbConnection1 does not start while this reader is
				// open.
				ls_sql		= " select ";
				ls_sql		+= "		emsalary ";
				ls_sql		+= "	from ";
				ls_sql		+= "		employTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= "	where ";
				ls_sql		+= "		emstatus = '1' ";
				ls_sql		+= "		and noteid = ? ";
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
				System.Data.OleDb.OleDbDataReader	oleDbDataReader1 = this.oleDbCommand1.ExecuteReader();

				while(oleDbDataReader1.Read() == true)
				{
					try
					{
						// A salary that cannot be read as Int32 shows the error and is left out of
						// both the list and the total.
						ar_pay.Add(oleDbDataReader1.GetInt32(0));
					}
					catch(Exception e1)
					{
						MessageBox.Show(e1.Message);
					}
				}
				oleDbDataReader1.Close();

				this.oleDbCommand1.Dispose();

				for(int li_payCal = 0 ; li_payCal < ar_pay.Count ; li_payCal ++)
				{
					// Each salary's yearly amount is calculPay's monthly result × 12. ar_pay2
					// keeps it at the same index as its salary, for the memo lines below.
					ll_pay1		= this.calculPay(Convert.ToInt32(ar_pay[li_payCal].ToString())) * 12;
					ll_payTotal1	+= ll_pay1;
					ar_pay2.Add(ll_pay1);
				}

				// Disposes whatever command the shared field holds once the loop ends.
				this.oleDbCommand1.Dispose();

				// 이전에 입력된 사회보장비용 데이터 할당
				ls_sql		= " select ";
				ls_sql		+= "		biindex ";
				ls_sql		+= "	from ";
				ls_sql		+= "		budgetOutputTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= "	where ";
				ls_sql		+= "		sCode = '115' ";
				ls_sql		+= "		and budgetYear = " + li_budgetYear.ToString() ;
				ls_sql		+= "		and noteid = ? ";
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);

				try
				{
					ls_biindex = this.oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception) 
				{
					ls_biindex = "";
				}
				this.oleDbCommand1.Dispose();

				// Integer division to thousands drops the remainder: 3,456,789 becomes 3456.
				ll_payTotal1 = ll_payTotal1 / 1000;

				ls_memo2	= "종사자 급여와 년간 사회 보험비 목록";
				ls_memo2	+= "\r\n";
				ls_memo2	+= "\r\n";
				for(int li_payAdd = 0 ; li_payAdd < ar_pay.Count ; li_payAdd ++)
				{
					// One line per salary, giving the salary and its yearly amount in whole won,
					// while the stored budget is in thousands.
					ls_memo2	+= "급여 (" + ar_pay[li_payAdd].ToString() + ") 종사자의 년간 4 대보험합계 : " + ar_pay2[li_payAdd].ToString() + "\r\n";
				}

				// Code 115 is updated or inserted the same way as 111 and 114.
				if(ls_biindex.Trim() != "" && ls_biindex != "0") // 저장된 데이터가 있으면 . . 저장
				{
					ls_sql		= " update ";
					ls_sql		+= "		budgetOutputTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
					ls_sql		+= " set ";
					ls_sql		+= "		budget = ?, ";
					ls_sql		+= "		budgetProof = ? ";
					ls_sql		+= "	where ";
					ls_sql		+= "		biindex = ? " ;
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
					this.oleDbCommand1.Parameters.Add("budget" , ll_payTotal1);
					this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo2);
					this.oleDbCommand1.Parameters.Add("biindex" , ls_biindex);
					this.oleDbCommand1.ExecuteNonQuery();
				}
				else
				{
					ls_sql		= " insert into budgetOutputTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
					ls_sql		+= "		(sCode, budget, budgetProof, budgetYear, noteid) ";
					ls_sql		+= "	values ";
					ls_sql		+= "		(?, ?, ?, ?, ?) " ;
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
					this.oleDbCommand1.Parameters.Add("sCode" , "115");
					this.oleDbCommand1.Parameters.Add("budget" , ll_payTotal1);
					this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo2);
					this.oleDbCommand1.Parameters.Add("budgetYear" , li_budgetYear);
					this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
					this.oleDbCommand1.ExecuteNonQuery();
				}
				
				
			}
			this.oleDbConnection1.Close();
			
			ib_save = true;
			MessageBox.Show("세출 예산서를 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		// 사회보험부담비용 계산 . . 
		private long calculPay(int ai_pay)
		{
			// Monthly cost for one salary, built from three parts. The first is half of the
			// largest nps_insuremoney whose nps_standard is below the salary. The second is two
			// percentage amounts of the salary. The third is a looked-up income tax plus a tenth
			// of it rounded down to ten. Any exception keeps the parts added before it and returns
			// that partial sum.
			string		ls_sql					= "";

			long		ll_return				= 0;

			// 세금 데이터를 Connection
			if(this.oleDbConnection2.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection2.Open();

			try
			{
				//4대보험과 관련된 계산
				ls_sql = " select ";
				ls_sql += "		nps_insuremoney ";
				ls_sql += " from ";
				ls_sql += "		npsTable ";
				ls_sql += "	where ";
				ls_sql += "		nps_standard < " + ai_pay.ToString();
				ls_sql += "	order by nps_insuremoney desc ";
				// This query runs on oleDbConnection1, which savePay keeps open, through the
				// shared oleDbCommand1. oleDbConnection2 serves only the incomeTaxTable lookup.
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
				System.Data.OleDb.OleDbDataReader oleDbDataReader1 = this.oleDbCommand1.ExecuteReader();


				// Only the first row is used. With rows ordered by nps_insuremoney descending,
				// that is the largest amount, halved with integer division, so 181,001 gives
				// 90,500.
				while(oleDbDataReader1.Read() == true)
				{
					// 4대보험 본인부담 합계를 가져옴 . 
					ll_return = oleDbDataReader1.GetInt32(0) / 2;
					break;
				}
				oleDbDataReader1.Close();
				this.oleDbCommand1.Dispose();
				//4대보험 관련 계산 끝

				//퇴직소득세 부담비용
				int		li_returnMoney		= Convert.ToInt32(ai_pay * 2.385 / 100);
				// For a salary of 2,000,000, 2,000,000 × 2.385 / 100 = 47,700 and 2,000,000 × 45 /
				// 10000 = 9,000, and both are added. The second product is computed in int before
				// the division.
				ll_return += li_returnMoney;
				li_returnMoney = Convert.ToInt32(ai_pay * 45 / 10000);
				ll_return += li_returnMoney;
				
				//3.소득세 부담비용 ( 퇴직소득세타)
				li_returnMoney		= Convert.ToInt32(ai_pay / 1000);

				// The bracket key is the salary in thousands by integer division: 2,345,678 gives
				// 2345.
				ls_sql = " select ";
				ls_sql += "		incomeTax ";
				ls_sql += "	from ";
				ls_sql += "		incomeTaxTable ";
				ls_sql += "	where ";
				// Picks the bracket whose sfrom is at most the key and whose sto is above it. If
				// no bracket matches, ExecuteScalar returns null, the ToString call throws, and
				// the catch leaves the tax part out.
				ls_sql += "		sfrom <= " + li_returnMoney.ToString();
				ls_sql += "		and sto > " + li_returnMoney.ToString();
				this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection2);
				li_returnMoney = Convert.ToInt32(this.oleDbCommand2.ExecuteScalar().ToString() );
				this.oleDbCommand2.Dispose();

				// Adds a tenth of the tax, floored to a multiple of ten. A tax of 12,345 gives
				// 1234, then 123, then 1,230, for 13,575 in all.
				int	li_returnMoney2		= Convert.ToInt32(li_returnMoney / 10);
				li_returnMoney2		= Convert.ToInt32(li_returnMoney2	/ 10 );
				li_returnMoney2		*= 10;
				li_returnMoney		= li_returnMoney + li_returnMoney2;
				//소득세 끝 .

				// 반환금
				ll_return			+= li_returnMoney;
			}
			catch(Exception)
			{
			}
			// Reached on both success and failure, since the catch falls through to here.
			this.oleDbConnection2.Close();

			return ll_return;
		}

		/// <summary>
		/// Turns dw_list's income rows into three proof memos and yearly totals, one per scodetext
		/// group. It saves them as income codes 411 (보육료수입), 412 (보육료보조금) and 413 (기본보육료) for the
		/// selected year. Values come from dw_list as the user left it, so counts or rates changed
		/// after calculating are the ones saved.
		/// </summary>
		private void saveIncome()
		{
			if(this.dw_list.RowCount == 0)
			{
				MessageBox.Show("저장할 예산이 없습니다.\r\n\r\n[예산 자동 계산] 을 클릭해서 예산을 자동 산출하여주십시오." , FormZalveNixMain.is_ezTitle , MessageBoxButtons.OK , MessageBoxIcon.Warning);  
				return;
			}
			string	ls_sql				= "";
			string	ls_biindex			= "";

			int		li_budgetYear		= this.comboBoxYear.SelectedIndex + 2006;

			string	ls_memo				= "";
			string	ls_memo2			= "";
			string	ls_memo3			= "";
			int		li_ok				= 0;
			int		li_cal				= 0;

			int		li_proof1			= 0;
			int		li_proof2			= 0;
			int		li_proof3			= 0;

			bool	ib_proof1			= false;
			bool	ib_proof2			= false;
			bool	ib_proof3			= false;

			string	ls_out				= "";
			int		li_length			= 0;

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			// 메모 작성
			for(li_cal = 1 ; li_cal < this.dw_list.RowCount + 1 ; li_cal ++)
			{
				// Rows whose title1 is still null, such as rows added by button2_Click and never
				// filled in, are left out of both memos and totals.
				if(!this.dw_list.IsItemNull(li_cal, "title1"))
				{
					// budget × childs is converted to int before the × 12: 2 children at 350,000
					// give 8,400,000.
					li_ok			= Convert.ToInt32(this.dw_list.GetItemDouble(li_cal, "budget") * this.dw_list.GetItemDouble(li_cal, "childs")) * 12;
	
					//■■■■ 보육료 수입일 경우
					if(this.dw_list.GetItemString(li_cal, "scodetext") == "보육료수입")
					{
						// Each group writes its heading once, on its first row. A row with any
						// other scodetext adds nothing.
						if(ib_proof1 == false)
						{
							ls_memo += "[보육료 수입] 예산 산출 \r\n\r\n";
							ib_proof1 = true;
						}

						li_proof1 += li_ok;
						
						//메모 밀어 넣기
						ls_out		= this.dw_list.GetItemDouble(li_cal, "budget").ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);

						// 보육료수입 lines read title : childs 명 x budget x 12 달 = total, with the rate
						// formatted from the double. The other two groups put the rate before the
						// count and convert it to int first.
						ls_memo		= ls_memo + this.dw_list.GetItemString(li_cal, "title1") + " :  " + this.dw_list.GetItemDouble(li_cal, "childs").ToString() + " 명 x " + ls_out + " x 12 달 = ";

						ls_out		= li_ok.ToString("n");
						li_length = ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo		= ls_memo + ls_out + " 원\r\n";

					}
					//■■■■ 보조금일 경우
					else if(this.dw_list.GetItemString(li_cal, "scodetext") == "보육료보조금")
					{
						if(ib_proof2 == false)
						{
							ls_memo2 += "▶ [보육료 보조금] 예산 산출\r\n\r\n";
							ib_proof2 = true;
						}

						li_proof2 += li_ok;
						
						//메모 밀어 넣기
						ls_memo2		= ls_memo2 + this.dw_list.GetItemString(li_cal, "title1") + " :  ";
						ls_out		= Convert.ToInt32(this.dw_list.GetItemDouble(li_cal, "budget")).ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);

						ls_memo2 = ls_memo2 + ls_out + " 원 x " + this.dw_list.GetItemDouble(li_cal, "childs").ToString() + " 명 x 12 달 = ";

						ls_out		= li_ok.ToString("n");
						li_length = ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo2		= ls_memo2 + ls_out + " 원\r\n";
					}
					//기본보육료일 경우.
					else if(this.dw_list.GetItemString(li_cal, "scodetext") == "기본보육료")
					{
					
						if(ib_proof3 == false)
						{
							ls_memo3 += "[기본 보육료] 예산 산출 \r\n\r\n";
							ib_proof3 = true;
						}

						li_proof3 += li_ok;
						
						//메모 밀어 넣기
						ls_memo3		= ls_memo3 + this.dw_list.GetItemString(li_cal, "title1") + " :  ";
						ls_out		= Convert.ToInt32(this.dw_list.GetItemDouble(li_cal, "budget")).ToString("n");
						li_length	= ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);

						ls_memo3 = ls_memo3 + ls_out + " 원 x " + this.dw_list.GetItemDouble(li_cal, "childs").ToString() + " 명 x 12 달 = ";

						ls_out		= li_ok.ToString("n");
						li_length = ls_out.Length;
						ls_out		= ls_out.Substring(0, li_length - 3);
						ls_memo3		= ls_memo3 + ls_out + " 원\r\n";
					}
				}
			}

			if(ls_memo.Trim() == "")
				ls_memo = " ";
			if(ls_memo2.Trim() == "")
				ls_memo2 = " ";
			if(ls_memo3.Trim() == "")
				ls_memo3 = " ";

			// DB 저장
			//1. 보육료수입 예산 저장 .
			ls_sql		= " select ";
			ls_sql		+= "		biindex ";
			ls_sql		+= "	from ";
			ls_sql		+= "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			ls_sql		+= "		sCode = '411' ";
			ls_sql		+= "		and budgetYear = " + li_budgetYear.ToString() ;
			ls_sql		+= "		and noteid = ? ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
			
			try
			{
				ls_biindex = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception) 
			{
				ls_biindex = "";
			}

			this.oleDbCommand1.Dispose();

			if(ls_biindex.Trim() != "" && ls_biindex != "0") // 저장된 데이터가 있으면 . . 저장
			{
				ls_sql		= " update ";
				ls_sql		+= "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= " set ";
				ls_sql		+= "		budget = ?, ";
				ls_sql		+= "		budgetProof = ? ";
				ls_sql		+= "	where ";
				ls_sql		+= "		biindex = ? " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				// Integer division to thousands drops the remainder: 8,450,500 becomes 8450.
				this.oleDbCommand1.Parameters.Add("budget" , li_proof1 / 1000);
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo);
				this.oleDbCommand1.Parameters.Add("biindex" , ls_biindex);
				this.oleDbCommand1.ExecuteNonQuery();
			}
			else
			{
				ls_sql		= " insert into budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= "		(sCode, budget, budgetProof, budgetYear, noteid) ";
				ls_sql		+= "	values ";
				ls_sql		+= "		(?, ?, ?, ?, ?) " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				this.oleDbCommand1.Parameters.Add("sCode" , "411");
				this.oleDbCommand1.Parameters.Add("budget" , li_proof1 / 1000);
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo);
				this.oleDbCommand1.Parameters.Add("budgetYear" , li_budgetYear);
				this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
				this.oleDbCommand1.ExecuteNonQuery();
			}
			this.oleDbCommand1.Dispose();

			//2. 보육료보조금 예산 저장 .
			ls_sql		= " select ";
			ls_sql		+= "		biindex ";
			ls_sql		+= "	from ";
			ls_sql		+= "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			ls_sql		+= "		sCode = '412' ";
			ls_sql		+= "		and budgetYear = " + li_budgetYear.ToString() ;
			ls_sql		+= "		and noteid = ? ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
			try
			{
				ls_biindex = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception) 
			{
				ls_biindex = "";
			}
			this.oleDbCommand1.Dispose();

			if(ls_biindex.Trim() != "" && ls_biindex != "0") // 저장된 데이터가 있으면 . . 저장
			{
				ls_sql		= " update ";
				ls_sql		+= "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= " set ";
				ls_sql		+= "		budget = ?, ";
				ls_sql		+= "		budgetProof = ? ";
				ls_sql		+= "	where ";
				ls_sql		+= "		biindex = ? " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				this.oleDbCommand1.Parameters.Add("budget" , li_proof2 / 1000);
				// The stored subsidy memo loses the [보조금] prefix of every title, so
				// [보조금]영유아100%(3세) is saved as 영유아100%(3세). Code 413 does the same with [기본보육료].
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo2.Replace("[보조금]", ""));
				this.oleDbCommand1.Parameters.Add("biindex" , ls_biindex);
				this.oleDbCommand1.ExecuteNonQuery();
				this.oleDbCommand1.Dispose();
			}
			else
			{
				ls_sql		= " insert into budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= "		(sCode, budget, budgetProof, budgetYear, noteid) ";
				ls_sql		+= "	values ";
				ls_sql		+= "		(?, ?, ?, ?, ?) " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				this.oleDbCommand1.Parameters.Add("sCode" , "412");
				this.oleDbCommand1.Parameters.Add("budget" , li_proof2 / 1000);
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo2.Replace("[보조금]", ""));
				this.oleDbCommand1.Parameters.Add("budgetYear" , li_budgetYear);
				this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
				this.oleDbCommand1.ExecuteNonQuery();
				this.oleDbCommand1.Dispose();
			}

			//3. 기본보육료 예산 저장 .
			ls_sql		= " select ";
			ls_sql		+= "		biindex ";
			ls_sql		+= "	from ";
			ls_sql		+= "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
			ls_sql		+= "	where ";
			ls_sql		+= "		sCode = '413' ";
			ls_sql		+= "		and budgetYear = " + li_budgetYear.ToString() ;
			ls_sql		+= "		and noteid = ? ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
			this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
			try
			{
				ls_biindex = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception) 
			{
				ls_biindex = "";
			}
			this.oleDbCommand1.Dispose();

			if(ls_biindex.Trim() != "" && ls_biindex != "0") // 저장된 데이터가 있으면 . . 저장
			{
				ls_sql		= " update ";
				ls_sql		+= "		budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= " set ";
				ls_sql		+= "		budget = ?, ";
				ls_sql		+= "		budgetProof = ? ";
				ls_sql		+= "	where ";
				ls_sql		+= "		biindex = ? " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				this.oleDbCommand1.Parameters.Add("budget" , li_proof3 / 1000);
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo3.Replace("[기본보육료]", ""));
				this.oleDbCommand1.Parameters.Add("biindex" , ls_biindex);
				this.oleDbCommand1.ExecuteNonQuery();
				this.oleDbCommand1.Dispose();
			}
			else
			{
				ls_sql		= " insert into budgetIncomeTable" + FormZalveNixMain.is_postfix + "" + FormZalveNixMain.is_postfix + " ";
				ls_sql		+= "		(sCode, budget, budgetProof, budgetYear, noteid) ";
				ls_sql		+= "	values ";
				ls_sql		+= "		(?, ?, ?, ?, ?) " ;
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , this.oleDbConnection1);
		
				this.oleDbCommand1.Parameters.Add("sCode" , "413");
				this.oleDbCommand1.Parameters.Add("budget" , li_proof3 / 1000);
				this.oleDbCommand1.Parameters.Add("budgetProof" , ls_memo3.Replace("[기본보육료]", ""));
				this.oleDbCommand1.Parameters.Add("budgetYear" , li_budgetYear);
				this.oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
				this.oleDbCommand1.ExecuteNonQuery();
				this.oleDbCommand1.Dispose();
			}
			this.oleDbConnection1.Close();

			ib_save = true;

			MessageBox.Show("세입 예산서를 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Lets calling code learn, after the form closes, whether a save completed; it returns
		/// ib_save.
		/// </summary>
		public bool checkSave()
		{
			return ib_save;
		}
		#endregion

		#region 예산 연도 변경 이벤트

		/// <summary>
		/// Empty: changing the year neither reloads labelBudget nor recalculates. The new year
		/// takes effect when a save reads comboBoxYear.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		#endregion


		// 가정 체크 할경우 . . 
		private void radioButton3_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radioButton3.Checked == true)
				this.buttonCalcul_Click(sender, e);
		}

		/// <summary>
		/// Toggling the box reruns the pay calculation at once, in the layout the box now selects,
		/// and replaces whatever dw_list held.
		/// </summary>
		private void checkBoxManual_CheckedChanged(object sender, System.EventArgs e)
		{
			calculPayOutput();
		}

		/// <summary>
		/// Prints the rate grid. button1 is hidden in InitializeComponent.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.dw_title.Print();
		}

		// 행 추가
		private void button2_Click(object sender, System.EventArgs e)
		{
			// Adds an empty row to the group chosen in comboBoxBudgetBase, for hand entry. Redraw
			// stays off during insert, sort and group recalculation, so the grid repaints once at
			// the end.
			this.dw_list.SetRedrawOff();

			// InsertRow(0) appends a row. It has no title1, so saveIncome skips it until a title
			// is typed in.
			int	li_addrow = this.dw_list.InsertRow(0);

			if(this.comboBoxBudgetBase.SelectedIndex == 0)
			{
				this.dw_list.SetItemString(li_addrow , "scodetext", "보육료수입");
			}
			else if(this.comboBoxBudgetBase.SelectedIndex == 1)
			{
				this.dw_list.SetItemString(li_addrow , "scodetext", "보육료보조금");
			}
			else if(this.comboBoxBudgetBase.SelectedIndex == 2)
			{
				this.dw_list.SetItemString(li_addrow , "scodetext", "기본보육료");
			}

			this.dw_list.CalculateGroups();
			this.dw_list.SetSort("scodetext d, title1 a");
			this.dw_list.Sort();
			// Groups are recalculated again after Sort, which moves the new row into place within
			// its group.
			this.dw_list.CalculateGroups();

	
			this.dw_list.SetRedrawOn();
			this.dw_list.Refresh();
		}
	}
}
