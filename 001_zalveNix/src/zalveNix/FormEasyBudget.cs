/*
 * Lets the user fill in one year's income and expenditure budgets in two side-by-side DataWindow
 * grids and shows whether the two totals balance. Choosing a year, which also happens on every
 * activation, does four things in order: it reads the amount unit, rebuilds both grids' rows from
 * codeTable through readIncomeCode and readOutputBudget, fills amounts and previous-year figures
 * with loadBudgetIncome and loadBudgetOutput, and calls determineStatus. Rows must exist before
 * amounts can be loaded. Editing, the calculation dialog, reset and the copy panel change only the
 * grids, and determineStatus recomputes totals and balance labels after each change. Saving
 * updates or inserts each row, matched by year, sCode and noteid, then reloads, while the shared
 * ib_retrieve flag keeps grid event handlers quiet during every load.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Microsoft.Win32;

namespace zalveNix
{
	/// <summary>
	/// Summary description for FormEasyBudget.
	/// </summary>
	public class FormEasyBudget : System.Windows.Forms.Form
	{
        /// <summary>
        /// Year selector whose index maps to a year as index + 2005, so index 0 is 2005 and the
        /// last item is 2099; every loader and saver in this class derives the working year this
        /// way rather than parsing the item text.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button buttonCopyFromYear;
        private System.Windows.Forms.Button buttonExtractBudget;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Income grid. It and dw_output load the same DataWindow object, so both expose the
        /// columns acode, lcode, mcode, scode, their text columns, budget, prevbudget, increase,
        /// realincrease, budgetproof and biindex that the methods below read and write by name.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_income;
        private Sybase.DataWindow.DataWindowControl dw_output;
        /// <summary>
        /// Opened on demand by each method when it is closed and closed again at that method's end;
        /// the connection string is assigned in the constructor.
        /// </summary>
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        /// <summary>
        /// Shared command object; each query replaces it with a new OleDbCommand and disposes it
        /// after use, so only one command is in use at a time on oleDbConnection1.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Windows.Forms.Label labelTotalOutput;
        private System.Windows.Forms.Label labelTotalIncome;
        /// <summary>
        /// Shows the surplus amount, or is cleared when the totals are equal; checkSaveBudget
        /// treats an empty text here as balanced, so this label also carries state.
        /// </summary>
        private System.Windows.Forms.Label labelReport2;
        /// <summary>
        /// Its leading word is read back by buttonHowTo_Click to pick the advice to show, so the
        /// texts set in determineStatus must keep those opening words.
        /// </summary>
        private System.Windows.Forms.Label labelReport1;
        private System.Windows.Forms.Button buttonHowTo;
        /// <summary>
        /// Overlay shown by buttonCopyFromYear and hidden again by the cancel button or after a
        /// completed copy.
        /// </summary>
        private System.Windows.Forms.Panel panelCopyBudget;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Supplementary budget round; index + 1 gives the step number 1 to 5 used as budgetStep in
        /// the supplementary tables.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxStep;
        /// <summary>
        /// Source year for copying a supplementary budget, mapped as index + 2005 like
        /// comboBoxYear.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxYearCopyAdd;
        private System.Windows.Forms.RadioButton radioButton2;
        /// <summary>
        /// Source year for copying the regular budget; read only while radioButton1 is checked.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxYearCopy;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Used as a caption only; its text is set on each year change to reflect ii_budgetBase.
        /// </summary>
        private System.Windows.Forms.Button buttonBudgetStandard;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button buttonCopyBudgetFromPrev;
        /// <summary>
        /// When checked, focusing a budget cell in either grid opens FormAutoBudget for that row.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxShowBudgetProof;
        private System.Windows.Forms.Button buttonGoToBudgetOutput;
        private System.Windows.Forms.Button buttonGoToBudgetIncome;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelIcon;
        /// <summary>
        /// Icons for the balance indicator; determineStatus picks index 0 when income is larger, 1
        /// when expenditure is larger and 2 when they match.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// True while rows are being filled in code. The ItemChanged and ItemFocusChanged handlers
		/// return early while it is set, so loading neither recomputes totals cell by cell nor
		/// opens the calculation dialog. Each loader sets it before touching its grid and clears it
		/// at the end.
		/// </summary>
		bool ib_retrieve = false;
		int ii_prevIncomeRow = 0;
        /// <summary>
        /// Grid amounts are stored in units of ii_budgetBase, and totals are shown in won. For
        /// example, with base 1000, a grid value of 2500 means 2,500,000 won. The value is re-read
        /// from zalveNixInformation on every year change.
        /// </summary>
        int ii_budgetBase = 1;

        int ii_prevOutputRow = 0;

		/// <summary>
		/// Sets the connection string from FormZalveNixMain.is_cs and points both grids at the
		/// DataWindow library in the startup folder. No data is read here; the first load happens
		/// when the Load handler selects the current year.
		/// </summary>
		public FormEasyBudget()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			string ls_curdir;
			ls_curdir = System.Windows.Forms.Application.StartupPath;
			
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			
			// The library path set in the designer is replaced at runtime, so zalvenix.pbl must
			// sit in the startup folder.
			this.dw_income.LibraryList = ls_curdir + "\\zalvenix.pbl";
			this.dw_income.DataWindowObject = "dw_easy_budget";
			this.dw_output.LibraryList = ls_curdir + "\\zalvenix.pbl";
			this.dw_output.DataWindowObject = "dw_easy_budget";
			
		}

        /// <summary>
        /// Disposes the designer components, which include imageList1, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. A top panel holds the year, save, reset, copy and auto-calculate
        /// controls, and three panels docked left hold the income grid, the summary box and the
        /// output grid. The hidden copy panel is added first, so it sits in front of the others.
        /// Grid, button and form events are wired here to the handlers in this class.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormEasyBudget));
            this.buttonCopyFromYear = new System.Windows.Forms.Button();
            this.buttonExtractBudget = new System.Windows.Forms.Button();
            this.dw_income = new Sybase.DataWindow.DataWindowControl();
            this.dw_output = new Sybase.DataWindow.DataWindowControl();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button8 = new System.Windows.Forms.Button();
            this.buttonBudgetStandard = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.checkBoxShowBudgetProof = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.buttonGoToBudgetOutput = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelIcon = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonHowTo = new System.Windows.Forms.Button();
            this.labelReport1 = new System.Windows.Forms.Label();
            this.labelReport2 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelTotalIncome = new System.Windows.Forms.Label();
            this.labelTotalOutput = new System.Windows.Forms.Label();
            this.buttonGoToBudgetIncome = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.panelCopyBudget = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxStep = new System.Windows.Forms.ComboBox();
            this.comboBoxYearCopyAdd = new System.Windows.Forms.ComboBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.comboBoxYearCopy = new System.Windows.Forms.ComboBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonCopyBudgetFromPrev = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelCopyBudget.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCopyFromYear
            // 
            this.buttonCopyFromYear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCopyFromYear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCopyFromYear.Location = new System.Drawing.Point(666, 9);
            this.buttonCopyFromYear.Name = "buttonCopyFromYear";
            this.buttonCopyFromYear.Size = new System.Drawing.Size(169, 23);
            this.buttonCopyFromYear.TabIndex = 0;
            this.buttonCopyFromYear.Text = "이전 예산서에서 복사해오기";
            this.buttonCopyFromYear.Click += new System.EventHandler(this.buttonCopyFromYear_Click);
            // 
            // buttonExtractBudget
            // 
            this.buttonExtractBudget.BackColor = System.Drawing.Color.LightSteelBlue;
            this.buttonExtractBudget.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonExtractBudget.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonExtractBudget.Location = new System.Drawing.Point(860, 9);
            this.buttonExtractBudget.Name = "buttonExtractBudget";
            this.buttonExtractBudget.Size = new System.Drawing.Size(145, 23);
            this.buttonExtractBudget.TabIndex = 2;
            this.buttonExtractBudget.Text = "예산을 자동 산출하기";
            this.buttonExtractBudget.Click += new System.EventHandler(this.buttonExtractBudget_Click);
            // 
            // dw_income
            // 
            this.dw_income.DataWindowObject = "dw_easy_budget";
            this.dw_income.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_income.LibraryList = "D:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_income.Location = new System.Drawing.Point(0, 0);
            this.dw_income.Name = "dw_income";
            this.dw_income.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
            this.dw_income.Size = new System.Drawing.Size(407, 573);
            this.dw_income.TabIndex = 10;
            this.dw_income.Text = "dataWindowControl1";
            this.dw_income.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_income_ItemFocusChanged);
            this.dw_income.RowFocusChanged += new Sybase.DataWindow.RowFocusChangedEventHandler(this.dw_income_RowFocusChanged);
            this.dw_income.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dw_income_MouseDown);
            this.dw_income.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dw_income_KeyDown);
            this.dw_income.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dw_income_MouseUp);
            this.dw_income.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_income_ItemChanged);
            this.dw_income.Click += new System.EventHandler(this.dw_income_Click);
            // 
            // dw_output
            // 
            this.dw_output.DataWindowObject = "dw_easy_budget";
            this.dw_output.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_output.LibraryList = "D:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_output.Location = new System.Drawing.Point(0, 0);
            this.dw_output.Name = "dw_output";
            this.dw_output.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
            this.dw_output.Size = new System.Drawing.Size(407, 573);
            this.dw_output.TabIndex = 11;
            this.dw_output.Text = "dataWindowControl2";
            this.dw_output.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_output_ItemFocusChanged);
            this.dw_output.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_output_ItemChanged);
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
            this.comboBoxYear.Location = new System.Drawing.Point(81, 11);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
            this.comboBoxYear.TabIndex = 12;
            this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(9, 15);
            this.label6.Name = "label6";
            this.label6.TabIndex = 13;
            this.label6.Text = "예산 년도 :";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.button8);
            this.panel1.Controls.Add(this.buttonBudgetStandard);
            this.panel1.Controls.Add(this.button6);
            this.panel1.Controls.Add(this.buttonReset);
            this.panel1.Controls.Add(this.buttonSave);
            this.panel1.Controls.Add(this.comboBoxYear);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.buttonExtractBudget);
            this.panel1.Controls.Add(this.buttonCopyFromYear);
            this.panel1.Controls.Add(this.checkBoxShowBudgetProof);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1021, 70);
            this.panel1.TabIndex = 16;
            // 
            // button8
            // 
            this.button8.BackColor = System.Drawing.Color.DarkGray;
            this.button8.Location = new System.Drawing.Point(600, 40);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(405, 30);
            this.button8.TabIndex = 21;
            this.button8.Text = "< 세출 예산 >";
            // 
            // buttonBudgetStandard
            // 
            this.buttonBudgetStandard.BackColor = System.Drawing.Color.LightGray;
            this.buttonBudgetStandard.Location = new System.Drawing.Point(407, 40);
            this.buttonBudgetStandard.Name = "buttonBudgetStandard";
            this.buttonBudgetStandard.Size = new System.Drawing.Size(193, 29);
            this.buttonBudgetStandard.TabIndex = 20;
            this.buttonBudgetStandard.Text = "예산 작성 단위 : 1,000 원";
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.DarkGray;
            this.button6.Location = new System.Drawing.Point(0, 40);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(406, 28);
            this.button6.TabIndex = 19;
            this.button6.Text = "< 세입 예산 >";
            // 
            // buttonReset
            // 
            this.buttonReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonReset.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonReset.Location = new System.Drawing.Point(600, 9);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(60, 23);
            this.buttonReset.TabIndex = 18;
            this.buttonReset.Text = "초기화";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.LightSteelBlue;
            this.buttonSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSave.ForeColor = System.Drawing.Color.Black;
            this.buttonSave.Location = new System.Drawing.Point(152, 9);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(73, 23);
            this.buttonSave.TabIndex = 17;
            this.buttonSave.Text = "저장";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // checkBoxShowBudgetProof
            // 
            this.checkBoxShowBudgetProof.Checked = true;
            this.checkBoxShowBudgetProof.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowBudgetProof.Location = new System.Drawing.Point(232, 8);
            this.checkBoxShowBudgetProof.Name = "checkBoxShowBudgetProof";
            this.checkBoxShowBudgetProof.Size = new System.Drawing.Size(261, 24);
            this.checkBoxShowBudgetProof.TabIndex = 22;
            this.checkBoxShowBudgetProof.Text = "예산액 클릭시 산출 기초 작성 화면 띄우기";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dw_income);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 70);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(407, 573);
            this.panel2.TabIndex = 17;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.buttonGoToBudgetOutput);
            this.panel4.Controls.Add(this.groupBox2);
            this.panel4.Controls.Add(this.buttonGoToBudgetIncome);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(407, 70);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(194, 573);
            this.panel4.TabIndex = 19;
            // 
            // buttonGoToBudgetOutput
            // 
            this.buttonGoToBudgetOutput.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonGoToBudgetOutput.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonGoToBudgetOutput.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonGoToBudgetOutput.Location = new System.Drawing.Point(15, 401);
            this.buttonGoToBudgetOutput.Name = "buttonGoToBudgetOutput";
            this.buttonGoToBudgetOutput.Size = new System.Drawing.Size(165, 33);
            this.buttonGoToBudgetOutput.TabIndex = 24;
            this.buttonGoToBudgetOutput.Text = "세출예산서 메뉴로 이동";
            this.buttonGoToBudgetOutput.Click += new System.EventHandler(this.buttonGoToBudgetOutput_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelIcon);
            this.groupBox2.Controls.Add(this.buttonHowTo);
            this.groupBox2.Controls.Add(this.labelReport1);
            this.groupBox2.Controls.Add(this.labelReport2);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.labelTotalIncome);
            this.groupBox2.Controls.Add(this.labelTotalOutput);
            this.groupBox2.Location = new System.Drawing.Point(15, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(165, 330);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " 예산 분석 (1 원 단위)";
            // 
            // labelIcon
            // 
            this.labelIcon.BackColor = System.Drawing.Color.Transparent;
            this.labelIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelIcon.ImageList = this.imageList1;
            this.labelIcon.Location = new System.Drawing.Point(13, 79);
            this.labelIcon.Name = "labelIcon";
            this.labelIcon.Size = new System.Drawing.Size(138, 138);
            this.labelIcon.TabIndex = 13;
            this.labelIcon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(138, 138);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buttonHowTo
            // 
            this.buttonHowTo.BackColor = System.Drawing.Color.LightCoral;
            this.buttonHowTo.Location = new System.Drawing.Point(12, 289);
            this.buttonHowTo.Name = "buttonHowTo";
            this.buttonHowTo.Size = new System.Drawing.Size(138, 23);
            this.buttonHowTo.TabIndex = 12;
            this.buttonHowTo.Text = "예산 조정 안내";
            this.buttonHowTo.Click += new System.EventHandler(this.buttonHowTo_Click);
            // 
            // labelReport1
            // 
            this.labelReport1.Location = new System.Drawing.Point(12, 235);
            this.labelReport1.Name = "labelReport1";
            this.labelReport1.Size = new System.Drawing.Size(149, 19);
            this.labelReport1.TabIndex = 11;
            this.labelReport1.Text = "세입이 세출을 초과합니다";
            // 
            // labelReport2
            // 
            this.labelReport2.Location = new System.Drawing.Point(12, 257);
            this.labelReport2.Name = "labelReport2";
            this.labelReport2.Size = new System.Drawing.Size(146, 15);
            this.labelReport2.TabIndex = 10;
            this.labelReport2.Text = "초과 : 0,000,000,000 원";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 19);
            this.label2.TabIndex = 11;
            this.label2.Text = "세출 :";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 19);
            this.label1.TabIndex = 10;
            this.label1.Text = "세입 :";
            // 
            // labelTotalIncome
            // 
            this.labelTotalIncome.Location = new System.Drawing.Point(15, 29);
            this.labelTotalIncome.Name = "labelTotalIncome";
            this.labelTotalIncome.Size = new System.Drawing.Size(135, 19);
            this.labelTotalIncome.TabIndex = 9;
            this.labelTotalIncome.Text = "0 원";
            this.labelTotalIncome.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTotalOutput
            // 
            this.labelTotalOutput.Location = new System.Drawing.Point(15, 53);
            this.labelTotalOutput.Name = "labelTotalOutput";
            this.labelTotalOutput.Size = new System.Drawing.Size(135, 19);
            this.labelTotalOutput.TabIndex = 8;
            this.labelTotalOutput.Text = "0 원";
            this.labelTotalOutput.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonGoToBudgetIncome
            // 
            this.buttonGoToBudgetIncome.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonGoToBudgetIncome.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonGoToBudgetIncome.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonGoToBudgetIncome.Location = new System.Drawing.Point(15, 357);
            this.buttonGoToBudgetIncome.Name = "buttonGoToBudgetIncome";
            this.buttonGoToBudgetIncome.Size = new System.Drawing.Size(165, 33);
            this.buttonGoToBudgetIncome.TabIndex = 23;
            this.buttonGoToBudgetIncome.Text = "세입 예산서 메뉴로 이동";
            this.buttonGoToBudgetIncome.Click += new System.EventHandler(this.buttonGoToBudgetIncome_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dw_output);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(601, 70);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(407, 573);
            this.panel3.TabIndex = 20;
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
            this.panelCopyBudget.Controls.Add(this.buttonCopyBudgetFromPrev);
            this.panelCopyBudget.Location = new System.Drawing.Point(645, 35);
            this.panelCopyBudget.Name = "panelCopyBudget";
            this.panelCopyBudget.Size = new System.Drawing.Size(363, 165);
            this.panelCopyBudget.TabIndex = 21;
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
            // buttonCopyBudgetFromPrev
            // 
            this.buttonCopyBudgetFromPrev.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCopyBudgetFromPrev.Location = new System.Drawing.Point(172, 116);
            this.buttonCopyBudgetFromPrev.Name = "buttonCopyBudgetFromPrev";
            this.buttonCopyBudgetFromPrev.Size = new System.Drawing.Size(85, 23);
            this.buttonCopyBudgetFromPrev.TabIndex = 17;
            this.buttonCopyBudgetFromPrev.Text = "예산 복사";
            this.buttonCopyBudgetFromPrev.Click += new System.EventHandler(this.buttonCopyBudgetFromPrev_Click);
            // 
            // FormEasyBudget
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1021, 643);
            this.Controls.Add(this.panelCopyBudget);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "FormEasyBudget";
            this.Text = "세입/세출 예산서 간단하게 작성하기";
            this.Load += new System.EventHandler(this.FormEasyBudget_Load);
            this.Activated += new System.EventHandler(this.FormEasyBudget_Activated);
            this.Deactivate += new System.EventHandler(this.FormEasyBudget_Deactivate);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelCopyBudget.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		/// <summary>
		/// Rebuilds dw_income's rows from codeTable for the selected year's code set. The first two
		/// queries collect names for L and M codes into one pair of parallel lists. The third query
		/// returns every income detail code (type '1', sCode not '999') in L, M, S order, and each
		/// becomes one grid row whose text columns read as the code followed by its name. The grid
		/// is reset, so amounts on screen are lost and a budget loader must run afterwards.
		/// </summary>
		public void readIncomeCode()
		{
			string ls_sql = "";
			string ls_lcode, ls_mcode, ls_lcodetext;
			int li_listrow = 0;
			int li_row = 0;
			// The year decides only which c_year code set the queries read.
			int li_year = comboBoxYear.SelectedIndex+2005;

			// Opens the connection only if it is closed; it is closed again at the end of this
			// method.
			if(oleDbConnection1.State == ConnectionState.Closed)oleDbConnection1.Open();

			// al_lcode and al_lcodetext are parallel lists: index n of one holds a code and the
			// same index of the other holds its name. L and M codes share these lists, so IndexOf
			// returns the first entry with a matching code regardless of level.
			ArrayList al_lcode = new ArrayList();
			ArrayList al_lcodetext = new ArrayList();

			ls_sql = " select ";
			ls_sql += "		LCode, LCodeText ";
			ls_sql += " from ";
			ls_sql += "		codeTable"+FormZalveNixMain.is_postfix+" ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? and ";
            // Code sets are stored per c_year. Selected years up to 2009 read '2009', 2010 and
            // 2011 read '2010', and 2012 onward read '2012'; for example, 2011 uses the '2010'
            // codes. The same choice is repeated in each query of this method and of
            // readOutputBudget.
            if (li_year < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else 
            {
                ls_sql += "		c_year = '2012' and ";
            }
			// Selects the L-level names of the income range; the M-level query below uses the
			// wider bounds '10000' to '19999'.
			ls_sql += "		ACode between '100' and '199' ";
			
			// OLE DB binds ? markers by position, not by parameter name, so the noteid parameter
			// fills the only marker here; later queries must add parameters in the same order as
			// their markers appear.
			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			OleDbDataReader dr = oleDbCommand1.ExecuteReader();
			while(dr.Read())
			{
				// Rows with a blank name are skipped, so a code without text is not found later
				// and its row shows the placeholder instead.
				if(dr.GetString(1).Trim().Length > 0)
				{
					al_lcode.Add(dr.GetString(0));
					al_lcodetext.Add(dr.GetString(1));
				}
			}
			dr.Close();
			oleDbCommand1.Dispose();
            
			ls_sql = " select ";
			ls_sql += "		MCode, MCodeText ";
			ls_sql += " from ";
			ls_sql += "		codeTable"+FormZalveNixMain.is_postfix+" ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? and ";
            if (li_year < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else 
            {
                ls_sql += "		c_year = '2012' and ";
            }
			ls_sql += "		MCode <> '999' ";
			ls_sql += "		and ACode between '10000' and '19999'";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			dr = oleDbCommand1.ExecuteReader();
			while(dr.Read())
			{
				if(dr.GetString(1).Trim().Length > 0)
				{
					al_lcode.Add(dr.GetString(0));
					al_lcodetext.Add(dr.GetString(1));
				}
			}
			dr.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
			ls_sql += " from ";
			ls_sql += "		codeTable"+FormZalveNixMain.is_postfix+" ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? and ";
            if (li_year < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else 
            {
                ls_sql += "		c_year = '2012' and ";
            }
			ls_sql += "		type = '1' ";
			ls_sql += "		and sCode <> '999' ";
			ls_sql += "	order by LCode asc, MCode asc, SCode asc ";
			
			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			dr = oleDbCommand1.ExecuteReader();

			// Set before Reset and InsertRow, so the grid events raised while rows are filled are
			// ignored.
			ib_retrieve = true;

			dw_income.Reset();

			while(dr.Read())
			{
				// InsertRow(0) appends a new row at the end, so grid order follows the ORDER BY on
				// LCode, MCode and SCode.
				li_listrow = dw_income.InsertRow(0);
				dw_income.SetItemString(li_listrow,"acode",dr.GetString(0));
				dw_income.SetItemString(li_listrow,"lcode",dr.GetString(1));

				ls_lcode = dr.GetString(1);
				// An LCode without text gives IndexOf -1 and the placeholder "내용없음".
				li_row = al_lcode.IndexOf(ls_lcode);

				ls_lcodetext = li_row >= 0 ? (string)al_lcodetext[li_row] : "내용없음";

				dw_income.SetItemString(li_listrow,"lcodetext",dr.GetString(1)+" "+ls_lcodetext);
				
				ls_lcode = dr.GetString(3);
				li_row = al_lcode.IndexOf(ls_lcode);
                // A missing M code falls back to the same placeholder text.
                try
                {
                    ls_lcodetext = (string)al_lcodetext[li_row];
                }
                catch (Exception)
                {
                    ls_lcodetext = "내용없음";
                }
                dw_income.SetItemString(li_listrow, "mcode", dr.GetString(3));
				dw_income.SetItemString(li_listrow,"mcodetext",dr.GetString(3)+" "+ls_lcodetext);
				
				// The S code's name comes from the same result row, so it needs no lookup in the
				// lists.
				dw_income.SetItemString(li_listrow,"scode",dr.GetString(5));
				dw_income.SetItemString(li_listrow,"scodetext",dr.GetString(5)+" "+dr.GetString(6));

				ls_lcode = dw_income.GetItemString(li_listrow,"lcode");
				ls_mcode = dw_income.GetItemString(li_listrow,"mcode");
			}
			dr.Close();
			oleDbCommand1.Dispose();
			// Closed here, so each later method reopens the connection as needed; ib_retrieve is
			// cleared only after every row is filled.
			oleDbConnection1.Close();
			ib_retrieve = false;
		}

		/// <summary>
		/// Does the same three-step rebuild as readIncomeCode for dw_output, using the expenditure
		/// ranges. L names come from ACode between '2000' and '2999', M names from ACode between
		/// '2000000' and '2999999', and detail rows are of type '2'. The grid is reset here too, so
		/// budget amounts must be loaded afterwards.
		/// </summary>
		public void readOutputBudget()
		{
			string ls_sql = "";
			string ls_lcode, ls_mcode, ls_lcodetext;
			int li_listrow = 0;
			int li_row = 0;
			int li_year = comboBoxYear.SelectedIndex+2005;

			if(oleDbConnection1.State == ConnectionState.Closed)oleDbConnection1.Open();

			ArrayList al_lcode = new ArrayList();
			ArrayList al_lcodetext = new ArrayList();

			ls_sql = " select ";
			ls_sql += "		LCode, LCodeText ";
			ls_sql += " from ";
			ls_sql += "		codeTable"+FormZalveNixMain.is_postfix+" ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? and ";
            // Same c_year bands as the income reader; changing the bands in one method but not the
            // other would put the two grids on different code sets.
            if (li_year < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else 
            {
                ls_sql += "		c_year = '2012' and ";
            }
			ls_sql += "		ACode between '2000' and '2999' ";
			
			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			OleDbDataReader dr = oleDbCommand1.ExecuteReader();
			while(dr.Read())
			{
				if(dr.GetString(1).Trim().Length > 0)
				{
					al_lcode.Add(dr.GetString(0));
					al_lcodetext.Add(dr.GetString(1));
				}
			}
			dr.Close();
			oleDbCommand1.Dispose();
            
			ls_sql = " select ";
			ls_sql += "		MCode, MCodeText ";
			ls_sql += " from ";
			ls_sql += "		codeTable"+FormZalveNixMain.is_postfix+" ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? and ";
            if (li_year < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else 
            {
                ls_sql += "		c_year = '2012' and ";
            }
			ls_sql += "		MCode <> '999' ";
			ls_sql += "		and ACode between '2000000' and '2999999'";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			dr = oleDbCommand1.ExecuteReader();
			while(dr.Read())
			{
				if(dr.GetString(1).Trim().Length > 0)
				{
					al_lcode.Add(dr.GetString(0));
					al_lcodetext.Add(dr.GetString(1));
				}
			}
			dr.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
			ls_sql += " from ";
			ls_sql += "		codeTable"+FormZalveNixMain.is_postfix+" ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? and ";
            if (li_year < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else 
            {
                ls_sql += "		c_year = '2012' and ";
            }
			ls_sql += "		type = '2' ";
			ls_sql += "		and sCode <> '999' ";
			ls_sql += "	order by LCode asc, MCode asc, SCode asc ";
			
			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			dr = oleDbCommand1.ExecuteReader();

			// Grid events stay suppressed from here until every expenditure row is filled.
			ib_retrieve = true;

			dw_output.Reset();
			
			while(dr.Read())
			{
				li_listrow = dw_output.InsertRow(0);
				dw_output.SetItemString(li_listrow,"acode",dr.GetString(0));
				dw_output.SetItemString(li_listrow,"lcode",dr.GetString(1));

				ls_lcode = dr.GetString(1);
				li_row = al_lcode.IndexOf(ls_lcode);

				// An L code without a named entry yields the placeholder instead of an index
				// error.
				ls_lcodetext = li_row >= 0 ? (string)al_lcodetext[li_row] : "내용없음";

				dw_output.SetItemString(li_listrow,"lcodetext",dr.GetString(1)+" "+ls_lcodetext);
				
				ls_lcode = dr.GetString(3);
				li_row = al_lcode.IndexOf(ls_lcode);
                // IndexOf returns -1 for an M code without a named entry; the indexer then throws
                // and the catch substitutes the placeholder.
                try
                {
                    ls_lcodetext = (string)al_lcodetext[li_row];
                }
                catch (Exception)
                {
                    ls_lcodetext = "내용없음";
                }
                dw_output.SetItemString(li_listrow, "mcode", dr.GetString(3));
				dw_output.SetItemString(li_listrow,"mcodetext",dr.GetString(3)+" "+ls_lcodetext);
				
				dw_output.SetItemString(li_listrow,"scode",dr.GetString(5));
				dw_output.SetItemString(li_listrow,"scodetext",dr.GetString(5)+" "+dr.GetString(6));

				ls_lcode = dw_output.GetItemString(li_listrow,"lcode");
				ls_mcode = dw_output.GetItemString(li_listrow,"mcode");
			}
			dr.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			ib_retrieve = false;
		}

		/// <summary>
		/// Central reload: reads the amount unit, rebuilds both grids' rows, loads the selected
		/// year's amounts and previous-year comparisons, and refreshes the totals. It runs on Load
		/// through the SelectedIndex assignment and again on every Activated, so returning to the
		/// form replaces the grids with what is stored.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(oleDbConnection1.State == ConnectionState.Closed)oleDbConnection1.Open();

			string ls_sql = " select ";
			ls_sql += "		budgetBaseMoney ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			// ExecuteScalar returns the first column of the first row, so zalveNixInformation is
			// read as a single settings row. The unit is read before any load because
			// determineStatus and the calculation dialogs depend on it.
			ii_budgetBase = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

            // Any unit other than 1000 is captioned as 1 won, while ii_budgetBase keeps the stored
            // value for the arithmetic.
            if (ii_budgetBase == 1000)
            {
                buttonBudgetStandard.Text = "예산 작성 단위 : 1,000 원";
            }
            else
            {
                buttonBudgetStandard.Text = "예산 작성 단위 : 1 원";
            }
			// Rows must exist before amounts are loaded, because the load methods loop over the
			// grid's current rows; that is why the code readers run first.
			readIncomeCode();
			readOutputBudget();
			int li_year = comboBoxYear.SelectedIndex+2005;
			// Passes the year explicitly; a 0 would also resolve to the selector's year inside the
			// loaders.
			loadBudgetIncome(li_year);
			loadBudgetOutput(li_year);
			determineStatus();
		}

		/// <summary>
		/// Selecting the current year's index raises SelectedIndexChanged, which performs the first
		/// load. For example, the year 2020 gives index 15. The list covers 2005 to 2099, so the
		/// index is valid only for system years in that span.
		/// </summary>
		private void FormEasyBudget_Load(object sender, System.EventArgs e)
		{
			comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
		}

		/// <summary>
		/// Clears every budget amount and calculation text in both grids after confirmation.
		/// Nothing is written to the database until Save, and determineStatus then shows zero
		/// totals and a balanced state.
		/// </summary>
		private void buttonReset_Click(object sender, System.EventArgs e)
		{
			if(System.Windows.Forms.MessageBox.Show("현재 화면상의 모든 내용들을 초기화합니다.\r\n\r\n"
				+"실제 자료는 초기화되지 않으며 저장을 클릭시 초기화된 내용이 자료 파일에도 적용됩니다.\r\n\r\n"
				+"\r\n"
				+"정말로 초기화하시겠습니까 ?",FormZalveNixMain.is_ezTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question)
				== DialogResult.No)
			{
				return;
			}
			// DataWindow rows are numbered from 1, so these loops run from 1 to RowCount
			// inclusive.
			for(int i=1;i<dw_income.RowCount+1;i++)
			{
				dw_income.SetItemDouble(i,"budget",0);
				dw_income.SetItemString(i,"budgetproof","");
			}
			for(int i=1;i<dw_output.RowCount+1;i++)
			{
				dw_output.SetItemDouble(i,"budget",0);
				dw_output.SetItemString(i,"budgetproof","");
			}
			determineStatus();
			
System.Windows.Forms.MessageBox.Show("초기화하였습니다.\r\n\r\n화면상으로만 초기화하였으며 실제 자료까지 초기화되지는 않았습니다.\r\n\r\n"
				+"저장을 클릭시 실제 자료에도 적용됩니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			panelCopyBudget.Visible = false;
		}

		private void buttonCopyFromYear_Click(object sender, System.EventArgs e)
		{
			panelCopyBudget.Visible = true;
		}

		/// <summary>
		/// Copies amounts and calculation texts from an earlier regular or supplementary budget
		/// into the grids without saving them. The regular option needs only a source year and
		/// passes step -1, which loadIncome2 and loadOutput2 treat as the base tables. The
		/// supplementary option needs a year and a round from 1 to 5 and reads the supplementary
		/// tables filtered by that budgetStep.
		/// </summary>
		private void buttonCopyBudgetFromPrev_Click(object sender, System.EventArgs e)
		{
			int li_copyyear;
			int li_copystep;
			// Both values are computed before validation; with the supplementary option they are
			// recomputed after its checks, so an unselected combo (index -1) never reaches the
			// loaders.
			li_copyyear = comboBoxYearCopy.SelectedIndex+2005;
			li_copystep = comboBoxStep.SelectedIndex+1;
			
			if(radioButton1.Checked)
			{
				if(comboBoxYearCopy.SelectedIndex < 0)
				{
					System.Windows.Forms.MessageBox.Show("[기정예산] 란에서 복사를 해올 년도를 우선 선택해주십시오.",
						FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					comboBoxYearCopy.Focus();
					return;
				}
				// Any step below 1 selects budgetIncomeTable and budgetOutputTable and drops the
				// budgetStep filter.
				li_copystep = -1;
			}
			else
			{
				if(comboBoxYearCopyAdd.SelectedIndex < 0)
				{
					System.Windows.Forms.MessageBox.Show("[추경예산] 란에서 복사를 해올 년도를 우선 선택해주십시오.",
						FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					comboBoxYearCopyAdd.Focus();
					return;
				}
				if(comboBoxStep.SelectedIndex < 0)
				{
					System.Windows.Forms.MessageBox.Show("[추경예산] 란에서 년도 우측에 있는 추경의 차수를 우선 선택해주십시오.",
						FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					comboBoxStep.Focus();
					return;
				}
				li_copyyear = comboBoxYearCopyAdd.SelectedIndex+2005;
				li_copystep = comboBoxStep.SelectedIndex+1;
			}
			// loadDw2 fills income and then expenditure; determineStatus must follow because the
			// loaders run with ib_retrieve set, so ItemChanged does not refresh the totals.
			loadDw2(li_copyyear, li_copystep);
			determineStatus();
			
			panelCopyBudget.Visible = false;
			
System.Windows.Forms.MessageBox.Show(li_copyyear.ToString()+" 년의 예산 금액과 산출 기초를 화면 상으로 가져왔습니다.\r\n\r\n"
				+"내용을 편집 후 [저장] 버튼을 누르셔야 실제 자료로 저장됩니다.",
				FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}
		/// <summary>
		/// Fills both grids from the chosen source year and step; the target remains the year in
		/// comboBoxYear.
		/// </summary>
		private void loadDw2(int ai_copyYear, int ai_copyStep)
		{
			loadIncome2(ai_copyYear, ai_copyStep);
			loadOutput2(ai_copyYear, ai_copyStep);
		}
		/// <summary>
		/// For each income row, reads the source year's amount and calculation text and compares it
		/// with the amount stored for the year before the selected year. Where the code sets
		/// differ, the row's sCode is mapped to the source year's code. li_prevYear holds the
		/// selected year and li_prev2Year the year before it. biindex is left as loaded for the
		/// selected year, so a later save still matches the selected year's records.
		/// </summary>
		private void loadIncome2(int ai_year, int ai_step)
		{
			string ls_sql = "";

			int li_year = ai_year;
			// A year of 0 means the selected year.
			if(li_year == 0)li_year = comboBoxYear.SelectedIndex + 2005;

			int li_prevYear = comboBoxYear.SelectedIndex + 2005;
			int li_prev2Year = (comboBoxYear.SelectedIndex + 2005)-1;
			int li_budget = 0;
			int li_prevBudget = 0;
			int li_increase = 0;

			if(oleDbConnection1.State == ConnectionState.Closed)oleDbConnection1.Open();

			// Grid events stay off while every row is rewritten.
			ib_retrieve = true;
			for(int i=1;i<dw_income.RowCount+1;i++)
			{
				// Each row is zeroed first, so a row without a source record shows 0 and an empty
				// calculation text.
				dw_income.SetItemDouble(i,"budget",0);
				dw_income.SetItemDouble(i,"prevBudget",0);
				dw_income.SetItemDouble(i,"increase",0);
				dw_income.SetItemString(i,"budgetproof","");

				ls_sql = " select ";
				ls_sql += "		biindex, budget, budgetProof, scode ";
				ls_sql += "	from ";
                // Steps below 1 read the base income table; steps of 1 and up read the
                // supplementary table and add a budgetStep filter below. The same choice is
                // repeated in each query of this loop.
                if (ai_step < 1)
                {
                    ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				// Years and steps are integers concatenated into the SQL, while sCode and noteid
				// go through ? parameters in marker order.
				ls_sql += "		and budgetYear = "+li_year.ToString();
				ls_sql += "		and noteid = ?";
                if (ai_step > 0)
                {
                    ls_sql += "		and budgetStep = " + ai_step.ToString();
                }

				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				// The four-argument mapping changes codes only when the source year is 2009 or
				// earlier and the selected year is 2010 or later. For example, copying into 2012
				// from 2008, a row with sCode 611 is looked up as 511.
				oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_income.GetItemString(i,"sCode"),li_prevYear,0,li_year));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				OleDbDataReader dr = oleDbCommand1.ExecuteReader();

				li_budget = 0;
				li_prevBudget = 0;
				li_increase = 0;
				// If several records match, the loop keeps the last one's amount and text.
				while(dr.Read())
				{
					dw_income.SetItemString(i,"budgetProof",dr.GetString(2));
					li_budget = dr.GetInt32(1);
				}
				dr.Close();
				oleDbCommand1.Dispose();

				//2010년 보조금 관리사업비와 국고보조금 합산 목 -> 여기서 합쳐줌
				if(dw_income.GetItemString(i,"sCode") == "411" && li_prevYear == 2010)
				{
					// Runs only when the selected year is 2010. The source year's 412 amount is
					// added to row 411; with no 412 record ExecuteScalar returns null, which
					// Convert.ToInt32 turns into 0, so the sum stays unchanged.
					ls_sql = " select ";
					ls_sql += "		budget ";
					ls_sql += "	from ";
                    if (ai_step < 1)
                    {
                        ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
					ls_sql += "	where ";
					ls_sql += "		sCode = '412' ";
					ls_sql += "		and budgetYear = "+li_year.ToString();
					ls_sql += "		and noteid = ?";
                    if (ai_step > 0)
                    {
                        ls_sql += "		and budgetStep = " + ai_step.ToString();
                    }

					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						// A DBNull amount makes Convert.ToInt32 throw, and the catch keeps the
						// amount gathered so far.
						li_budget += Convert.ToInt32(oleDbCommand1.ExecuteScalar());
					}
					catch(Exception exc)
					{
                        string ls_memo = exc.Message;
                        li_budget = li_budget;
					}
					oleDbCommand1.Dispose();
				}
				ls_sql = " select ";
				ls_sql += "		budget ";
				ls_sql += "	from ";
                if (ai_step < 1)
                {
                    ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				// The comparison year is the one before the selected year, read from the same base
				// or supplementary table and step as the source.
				ls_sql += "		and budgetYear = "+li_prev2Year.ToString();
				ls_sql += "		and noteid = ?";
                if (ai_step > 0)
                {
                    ls_sql += "		and budgetStep = " + ai_step.ToString();
                }
				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				// The three-argument mapping changes codes only when the selected year is 2010;
				// for example, an income row 111 in 2010 is compared with 2009's 112.
				oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_income.GetItemString(i,"sCode"),li_prevYear,0));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try
				{
					// No matching record gives null, which Convert.ToInt32 turns into 0; a DBNull
					// value throws, and the catch also sets 0.
					li_prevBudget = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(Exception exc)
				{
                    string ls_memo = exc.Message;
                    li_prevBudget = 0;
				}
				oleDbCommand1.Dispose();

				//2010년 보조금 관리사업비와 국고보조금 합산 목 -> 여기서 합쳐줌
				if(dw_income.GetItemString(i,"sCode") == "411" && li_prevYear == 2010)
				{
					ls_sql = " select ";
					ls_sql += "		budget ";
					ls_sql += "	from ";
                    if (ai_step < 1)
                    {
                        ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
					ls_sql += "	where ";
					ls_sql += "		sCode = '412' ";
					ls_sql += "		and budgetYear = "+li_prev2Year.ToString();
					ls_sql += "		and noteid = ?";
                    if (ai_step > 0)
                    {
                        ls_sql += "		and budgetStep = " + ai_step.ToString();
                    }

					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						li_prevBudget += Convert.ToInt32(oleDbCommand1.ExecuteScalar());
					}
					catch(Exception exc)
					{
                        string ls_memo = exc.Message;
                        li_prevBudget = li_prevBudget;
					}
					oleDbCommand1.Dispose();
				}

                // increase holds the size of the change and realincrease the signed change. For
                // example, 500 against 800 stores 300 in increase and -300 in realincrease.
                li_increase = li_budget - li_prevBudget;
                if (li_increase < 0)
                {
                    dw_income.SetItemDouble(i, "increase", -li_increase);
                }
				else
				{
					dw_income.SetItemDouble(i,"increase",li_increase);
				}
				dw_income.SetItemDouble(i,"realincrease",li_increase);
				dw_income.SetItemDouble(i,"budget",li_budget);
				dw_income.SetItemDouble(i,"prevbudget",li_prevBudget);
			}
			oleDbConnection1.Close();
			// Clears the modification flags, so copied values do not count toward ModifiedCount in
			// the Deactivate check until the user edits a cell.
			dw_income.ResetUpdateStatus();
			ib_retrieve = false;
		}

		/// <summary>
		/// Expenditure counterpart of loadIncome2, using the base and supplementary output tables.
		/// Both code mappings are called with type 1, which leaves codes unchanged, and there is no
		/// 412 step, so each row compares its own code across years.
		/// </summary>
		private void loadOutput2(int ai_year, int ai_step)
		{
			string ls_sql = "";

			int li_year = ai_year;
			if(li_year == 0)li_year = comboBoxYear.SelectedIndex + 2005;

			int li_prevYear = comboBoxYear.SelectedIndex + 2005;
			int li_prev2Year = (comboBoxYear.SelectedIndex + 2005)-1;
			int li_budget = 0;
			int li_prevBudget = 0;
			int li_increase = 0;

			if(oleDbConnection1.State == ConnectionState.Closed)oleDbConnection1.Open();

			ib_retrieve = true;
			for(int i=1;i<dw_output.RowCount+1;i++)
			{
				dw_output.SetItemDouble(i,"budget",0);
				dw_output.SetItemDouble(i,"prevBudget",0);
				dw_output.SetItemDouble(i,"increase",0);
				dw_output.SetItemString(i,"budgetproof","");

				ls_sql = " select ";
				ls_sql += "		biindex, budget, budgetProof, scode ";
				ls_sql += "	from ";
                if (ai_step < 1)
                {
                    ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                }
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = "+li_year.ToString();
				ls_sql += "		and noteid = ?";
                if (ai_step > 0)
                {
                    ls_sql += "		and budgetStep = " + ai_step.ToString();
                }

				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				// Type 1 makes checkScodeByYear return the code unchanged for any pair of years.
				oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_output.GetItemString(i,"sCode"),li_prevYear,1,li_year));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				OleDbDataReader dr = oleDbCommand1.ExecuteReader();

				li_budget = 0;
				li_prevBudget = 0;
				li_increase = 0;
				while(dr.Read())
				{
					dw_output.SetItemString(i,"budgetProof",dr.GetString(2));
					li_budget = dr.GetInt32(1);
				}
				dr.Close();
				oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql += "		budget ";
				ls_sql += "	from ";
                if (ai_step < 1)
                {
                    ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                }
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = "+li_prev2Year.ToString();
				ls_sql += "		and noteid = ?";
                if (ai_step > 0)
                {
                    ls_sql += "		and budgetStep = " + ai_step.ToString();
                }
				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_output.GetItemString(i,"sCode"),li_prevYear,1));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try
				{
					li_prevBudget = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(Exception exc)
				{
                    string ls_memo = exc.Message;
                    li_prevBudget = 0;
				}
				oleDbCommand1.Dispose();

				// Same split as for income: the size of the change goes to increase and the signed
				// difference to realincrease.
				li_increase = li_budget - li_prevBudget;
				if(li_increase < 0)
				{
					dw_output.SetItemDouble(i,"increase",-li_increase);
				}
				else
				{
					dw_output.SetItemDouble(i,"increase",li_increase);
				}
				dw_output.SetItemDouble(i,"realincrease",li_increase);
				dw_output.SetItemDouble(i,"budget",li_budget);
				dw_output.SetItemDouble(i,"prevbudget",li_prevBudget);
			}
			oleDbConnection1.Close();
			// After this the grid reports no modified rows.
			dw_output.ResetUpdateStatus();
			ib_retrieve = false;
		}
		
		/// <summary>
		/// Totals both grids in won, then updates the total labels, the icon and the two report
		/// labels. AcceptText first commits any value still being typed, so the sums include it.
		/// Methods that set amounts in code call this afterwards to keep the labels current.
		/// </summary>
		void determineStatus()
		{
			dw_income.AcceptText();
			dw_output.AcceptText();
			double ld_income = 0;
			double ld_output = 0;
			for(int i=1;i<dw_income.RowCount+1;i++)
			{
				// Grid values are in units of ii_budgetBase; for example, 2500 with base 1000 adds
				// 2,500,000.
				ld_income = ld_income + dw_income.GetItemDouble(i,"budget")*ii_budgetBase;
			}
			for(int i=1;i<dw_output.RowCount+1;i++)
			{
				ld_output = ld_output + dw_output.GetItemDouble(i,"budget")*ii_budgetBase;
			}

            // The "n" format writes group separators and, in cultures with two decimal digits, a
            // two-digit fraction; cutting the last three characters removes that fraction. For
            // example, 2500000 becomes "2,500,000.00" and then "2,500,000".
            string ls_money2 = ld_income.ToString("n");
            ls_money2 = ls_money2.Substring(0, ls_money2.Length - 3);
			this.labelTotalIncome.Text = ls_money2+" 원";

			ls_money2 = ld_output.ToString("n");
            ls_money2 = ls_money2.Substring(0, ls_money2.Length - 3);
            this.labelTotalOutput.Text = ls_money2 + " 원";
			
			this.labelIcon.BorderStyle = BorderStyle.None;
			// Equal totals clear labelReport2, which checkSaveBudget reads as balanced.
			if(ld_income == ld_output)
			{
				this.labelIcon.ImageIndex = 2;
				this.labelReport1.Text = "세입과 세출이 일치합니다";
				this.labelReport2.Text = "";
			}
			else if(ld_income > ld_output)
			{
				// The surplus is income minus expenditure; for example, 3,000,000 against
				// 2,400,000 shows 600,000 won as the excess.
				double ld_money = ld_income - ld_output;
				ls_money2 = ld_money.ToString("n");
                ls_money2 = ls_money2.Substring(0, ls_money2.Length - 3);
                this.labelIcon.ImageIndex = 0;
				this.labelReport1.Text = "세입이 세출을 초과합니다";
                this.labelReport2.Text = "초과 : " + ls_money2 + " 원";
			}
			else if(ld_income < ld_output)
			{
				// In this branch expenditure is larger, so subtracting income from it keeps the
				// shown amount positive.
				ls_money2 = (ld_output - ld_income).ToString("n");
                ls_money2 = ls_money2.Substring(0, ls_money2.Length - 3);
                this.labelIcon.ImageIndex = 1;
				this.labelReport1.Text = "세출이 세입을 초과합니다";
				this.labelReport2.Text = "초과 : "+ls_money2+" 원";
			}
		}
		/// <summary>
		/// Maps a 2010 income code to the code used to look up the previous year's records. A code
		/// changes only when ai_nowYear is 2010 and ai_type is not 1. Each test returns at once, so
		/// mappings never chain; for example, 611 becomes 511 and not 411. Codes not listed pass
		/// through unchanged.
		/// </summary>
		private string checkScodeByYear(string as_code, int ai_nowYear, int ai_type)
		{
			if(ai_nowYear != 2010)
			{
				return as_code;
			}
			else
			{
				// Callers pass 1 for expenditure rows, whose codes are never remapped.
				if(ai_type == 1)return as_code;
				if(as_code == "712")
				{
					return "612";
				}
				if(as_code == "711")
				{
					return "611";
				}
				if(as_code == "611")
				{
					return "511";
				}
				if(as_code == "612")
				{
					return "512";
				}
				if(as_code == "511")
				{
					return "411";
				}
				if(as_code == "512")
				{
					return "413";
				}
				if(as_code == "513")
				{
					return "414";
				}
				if(as_code == "521")
				{
					return "421";
				}
				if(as_code == "111")
				{
					return "112";
				}
				if(as_code == "411")
				{
					return "111";
				}
				return as_code;
			}
		}
		/// <summary>
		/// Commits pending cell edits and, if either grid has modified rows, offers to save before
		/// focus leaves. Activated reloads both grids from the database, so this prompt comes
		/// before on-screen edits would be replaced. Saving from here goes through
		/// buttonSave_Click, including its balance check.
		/// </summary>
		private void FormEasyBudget_Deactivate(object sender, System.EventArgs e)
		{
			dw_income.AcceptText();
			dw_output.AcceptText();
			if (dw_income.ModifiedCount > 0 || dw_output.ModifiedCount>0)
			{
				if (System.Windows.Forms.MessageBox.Show("작성중인 예산서에서 변경된 내용이 있습니다.\r\n\r\n저장하고 진행하시겠습니까 ?", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					this.buttonSave_Click(this, e);
				}
			}
		}

		/// <summary>
		/// Reloads everything whenever the form is activated, so the grids show whatever is stored,
		/// including changes made in other forms.
		/// </summary>
		private void FormEasyBudget_Activated(object sender, System.EventArgs e)
		{
			this.comboBoxYear_SelectedIndexChanged(sender, e);
		}

		/// <summary>
		/// Opens FormAutoBudgetIncome modally. Both grids are reloaded and the totals refreshed
		/// only if it reports applied, with 0 resolving to the selected year. The code rows are not
		/// rebuilt here.
		/// </summary>
		private void buttonExtractBudget_Click(object sender, System.EventArgs e)
		{
			FormAutoBudgetIncome fabi = new FormAutoBudgetIncome();
			fabi.ShowDialog();
			if (fabi.checkApplied())
			{
				loadBudgetIncome(0);
				loadBudgetOutput(0);
				determineStatus();
			}
		}

		/// <summary>
		/// Chooses the advice from labelReport1's first word as determineStatus sets it; the last
		/// branch covers the text that determineStatus sets when the totals match.
		/// </summary>
		private void buttonHowTo_Click(object sender, System.EventArgs e)
		{
            if (labelReport1.Text.StartsWith("세출이"))
            {
                System.Windows.Forms.MessageBox.Show("세출 예산이 세입 예산을 초과하고 있습니다.\r\n\r\n"
                    + "세출 예산을 줄이시거나 세입 예산을 늘려주십시오."
                    , FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else if (labelReport1.Text.StartsWith("세입이"))
            {
                System.Windows.Forms.MessageBox.Show("세입 예산이 세출 예산을 초과하고 있습니다.\r\n\r\n"
                    + "세입 예산을 줄이시거나 세출 예산을 늘려주십시오."
                    , FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("세입과 세출의 예산이 일치합니다.\r\n\r\n"
                    + "예산 책정에 문제가 없다면 이대로 저장하시면 됩니다."
                    , FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
		}

		/// <summary>
		/// Saving writes both grids and then reloads them. The reload is needed because a newly
		/// inserted row gets its biindex from the database. Until the grid holds that key, a second
		/// save could not update the row. The MdiParent cast requires this form to be shown as an
		/// MDI child of FormZalveNixMain.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			// Declining the imbalance prompt returns without writing anything.
			if (checkSaveBudget())
			{
				saveBudgetIncome();
				saveBudgetOutput();
				int li_year = comboBoxYear.SelectedIndex + 2005;
				loadBudgetIncome(li_year);
				loadBudgetOutput(li_year);

				System.Windows.Forms.MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				((FormZalveNixMain)this.MdiParent).reloadBudgetIncome();
				((FormZalveNixMain)this.MdiParent).reloadBudgetOutput();
			}
		}

		/// <summary>
		/// Fills dw_income with the stored amounts, calculation texts and biindex keys for the
		/// year, plus a comparison amount for the year before. The comparison uses the previous
		/// year's highest supplementary step when one exists, otherwise the base budget. For
		/// example, if the previous year has steps 1 and 2 in budgetAddIncomeTable, step 2's amount
		/// replaces the base amount for the row.
		/// </summary>
		private void loadBudgetIncome(int ai_year)
		{
			string ls_sql = "";

			int li_year = ai_year;
			// A year of 0, as buttonExtractBudget passes, means the selected year.
			if(li_year == 0)li_year = comboBoxYear.SelectedIndex + 2005;

			int li_prevYear = li_year-1;
			int li_budget = 0;
			int li_prevBudget = 0;
			int li_increase = 0;

			if(oleDbConnection1.State == ConnectionState.Closed)oleDbConnection1.Open();

			ib_retrieve = true;
			for(int i=1;i<dw_income.RowCount+1;i++)
			{
				dw_income.SetItemDouble(i,"budget",0);
				dw_income.SetItemDouble(i,"prevBudget",0);
				dw_income.SetItemDouble(i,"increase",0);
				dw_income.SetItemString(i,"budgetproof","");
				// biindex 0 marks a row with no stored record for the year; the reader below
				// overwrites it when a record exists.
				dw_income.SetItemDouble(i,"biindex",0);

				ls_sql = " select ";
				ls_sql += "		biindex, budget, budgetProof, scode ";
				ls_sql += "	from ";
				ls_sql += "		budgetIncomeTable"+FormZalveNixMain.is_postfix+" ";
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = "+li_year.ToString();
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				// The current-year lookup uses the row's own code; only the previous-year lookups
				// go through checkScodeByYear.
				oleDbCommand1.Parameters.Add("sCode", dw_income.GetItemString(i,"sCode"));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				OleDbDataReader dr = oleDbCommand1.ExecuteReader();

				li_budget = 0;
				li_prevBudget = 0;
				li_increase = 0;
				while(dr.Read())
				{
					dw_income.SetItemString(i,"budgetProof",dr.GetString(2));
					dw_income.SetItemDouble(i,"biindex",dr.GetInt32(0));
					li_budget = dr.GetInt32(1);
				}
				dr.Close();
				oleDbCommand1.Dispose();
				
				ls_sql = " select ";
				ls_sql += "		budget ";
				ls_sql += "	from ";
				ls_sql += "		budgetIncomeTable"+FormZalveNixMain.is_postfix+" ";
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = "+li_prevYear.ToString();
				ls_sql += "		and noteid = ?";
				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				// Mapped with the selected year, so for 2010 the 2009 record is found under its
				// older code.
				oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_income.GetItemString(i,"sCode"),li_year,0));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try
				{
					li_prevBudget = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(Exception exc)
				{
                    string ls_memo = exc.Message;
                    li_prevBudget = 0;
				}
				oleDbCommand1.Dispose();

				//2010년 보조금 관리사업비와 국고보조금 합산 목 -> 여기서 합쳐줌
				if(dw_income.GetItemString(i,"sCode") == "411" && li_year == 2010)
				{
					// Row 411 in 2010 also adds the previous year's base 412 amount to the
					// comparison.
					ls_sql = " select ";
					ls_sql += "		budget ";
					ls_sql += "	from ";
					ls_sql += "		budgetIncomeTable"+FormZalveNixMain.is_postfix+" ";
					ls_sql += "	where ";
					ls_sql += "		sCode = '412' ";
					ls_sql += "		and budgetYear = "+li_prevYear.ToString();
					ls_sql += "		and noteid = ?";

					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						li_prevBudget += Convert.ToInt32(oleDbCommand1.ExecuteScalar());
					}
					catch(Exception exc)
					{
                        string ls_memo = exc.Message;
                        li_prevBudget = li_prevBudget;
					}
					oleDbCommand1.Dispose();
				}
				ls_sql = " select ";
				// Highest supplementary step stored for the previous year. With none, MAX returns
				// NULL, Convert.ToInt32 throws on DBNull, and the step stays 0.
				ls_sql += "		max(budgetStep) ";
				ls_sql += "	from ";
				ls_sql += "		budgetAddIncomeTable"+FormZalveNixMain.is_postfix+" ";
				ls_sql += "	where ";
				ls_sql += "		budgetYear = "+li_prevYear.ToString();
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				int li_step = 0;
				try
				{
					li_step = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(Exception)
				{
                    li_step = 0;
				}
				oleDbCommand1.Dispose();

				if(li_step > 0)
				{
					ls_sql = " select ";
					ls_sql += "		budget ";
					ls_sql += "	from ";
					ls_sql += "		budgetAddIncomeTable"+FormZalveNixMain.is_postfix+" ";
					ls_sql += "	where ";
					ls_sql += "		sCode = ? ";
					ls_sql += "		and budgetYear = "+li_prevYear.ToString();
					ls_sql += "		and noteid = ?";
					ls_sql += "		and budgetStep = "+li_step.ToString();
					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_income.GetItemString(i,"sCode"),li_year,0));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
                        // With no record for this step and code, ExecuteScalar returns null and
                        // ToString throws, so the catch leaves the base amount in place; otherwise
                        // the step amount replaces it. The query runs a second time to read the
                        // value.
                        if (oleDbCommand1.ExecuteScalar().ToString() != "")
                        {
                            li_prevBudget = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                        }
					}
					catch(Exception exc)
					{
                        string ls_memo = exc.Message;
					}
					oleDbCommand1.Dispose();

					//2010년 보조금 관리사업비와 국고보조금 합산 목 -> 여기서 합쳐줌
					if(dw_income.GetItemString(i,"sCode") == "411" && li_year == 2010)
					{
						ls_sql = " select ";
						ls_sql += "		budget ";
						ls_sql += "	from ";
						ls_sql += "		budgetAddIncomeTable"+FormZalveNixMain.is_postfix+" ";
						ls_sql += "	where ";
						ls_sql += "		sCode = '412' ";
						ls_sql += "		and budgetYear = "+li_prevYear.ToString();
						ls_sql += "		and noteid = ?";
						ls_sql += "		and budgetStep = "+li_step.ToString();

						oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						try
						{
							// Same pattern for the step's 412 amount, which is added to the
							// comparison for row 411.
							if (oleDbCommand1.ExecuteScalar().ToString() != "")
                            {
							    li_prevBudget += Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                            }
						}
						catch(Exception exc)
						{
                            string ls_memo = exc.Message;
						}
						oleDbCommand1.Dispose();
					}
				}
				// Signed change against the comparison amount; for example, 1200 against 1000
				// stores 200 in both increase and realincrease.
				li_increase = li_budget - li_prevBudget;
				if(li_increase < 0)
				{
					dw_income.SetItemDouble(i,"increase",-li_increase);
				}
				else
				{
					dw_income.SetItemDouble(i,"increase",li_increase);
				}
				dw_income.SetItemDouble(i,"realincrease",li_increase);
				dw_income.SetItemDouble(i,"budget",li_budget);
				dw_income.SetItemDouble(i,"prevbudget",li_prevBudget);
			}
			oleDbConnection1.Close();
			// Loaded values count as unmodified, so Deactivate prompts only after user edits.
			dw_income.ResetUpdateStatus();
			ib_retrieve = false;
		}
		/// <summary>
		/// Same as loadBudgetIncome for dw_output and the output tables, without the 411 and 412
		/// combination. Codes go to checkScodeByYear with type 1 and so stay unchanged.
		/// </summary>
		private void loadBudgetOutput(int ai_year)
		{
			string ls_sql = "";

			int li_year = ai_year;
			if(li_year == 0)li_year = comboBoxYear.SelectedIndex + 2005;

			int li_prevYear = li_year-1;
			int li_budget = 0;
			int li_prevBudget = 0;
			int li_increase = 0;

			if(oleDbConnection1.State == ConnectionState.Closed)oleDbConnection1.Open();

			ib_retrieve = true;
			for(int i=1;i<dw_output.RowCount+1;i++)
			{
				dw_output.SetItemDouble(i,"budget",0);
				dw_output.SetItemDouble(i,"prevBudget",0);
				dw_output.SetItemDouble(i,"increase",0);
				dw_output.SetItemString(i,"budgetproof","");
				dw_output.SetItemDouble(i,"biindex",0);

				ls_sql = " select ";
				ls_sql += "		biindex, budget, budgetProof, scode ";
				ls_sql += "	from ";
				ls_sql += "		budgetOutputTable"+FormZalveNixMain.is_postfix+" ";
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = "+li_year.ToString();
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.Add("sCode", dw_output.GetItemString(i,"sCode"));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				OleDbDataReader dr = oleDbCommand1.ExecuteReader();

				li_budget = 0;
				li_prevBudget = 0;
				li_increase = 0;
				while(dr.Read())
				{
					dw_output.SetItemString(i,"budgetProof",dr.GetString(2));
					dw_output.SetItemDouble(i,"biindex",dr.GetInt32(0));
					li_budget = dr.GetInt32(1);
				}
				dr.Close();
				oleDbCommand1.Dispose();
				
				ls_sql = " select ";
				ls_sql += "		budget ";
				ls_sql += "	from ";
				ls_sql += "		budgetOutputTable"+FormZalveNixMain.is_postfix+" ";
				ls_sql += "	where ";
				ls_sql += "		sCode = ? ";
				ls_sql += "		and budgetYear = "+li_prevYear.ToString();
				ls_sql += "		and noteid = ?";
				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_output.GetItemString(i,"sCode"),li_year,1));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try
				{
					li_prevBudget = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(Exception exc)
				{
                    string ls_memo = exc.Message;
                    li_prevBudget = 0;
				}
				oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql += "		max(budgetStep) ";
				ls_sql += "	from ";
				ls_sql += "		budgetAddOutputTable"+FormZalveNixMain.is_postfix+" ";
				ls_sql += "	where ";
				ls_sql += "		budgetYear = "+li_prevYear.ToString();
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				int li_step = 0;
				try
				{
					li_step = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(Exception)
				{
                    li_step = 0;
				}
				oleDbCommand1.Dispose();

				// The previous year's highest supplementary step, when present, supplies the
				// comparison amount instead of the base budget.
				if(li_step > 0)
				{
					ls_sql = " select ";
					ls_sql += "		budget ";
					ls_sql += "	from ";
					ls_sql += "		budgetAddOutputTable"+FormZalveNixMain.is_postfix+" ";
					ls_sql += "	where ";
					ls_sql += "		sCode = ? ";
					ls_sql += "		and budgetYear = "+li_prevYear.ToString();
					ls_sql += "		and noteid = ?";
					ls_sql += "		and budgetStep = "+li_step.ToString();
					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", checkScodeByYear(dw_output.GetItemString(i,"sCode"),li_year,1));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
                        // A missing step record makes ToString throw on null, and the catch keeps
                        // the base comparison amount.
                        if (oleDbCommand1.ExecuteScalar().ToString() != "")
                        {
                            li_prevBudget = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                        }
					}
					catch(Exception exc)
					{
                        string ls_memo = exc.Message;
					}
					oleDbCommand1.Dispose();
				}

				li_increase = li_budget - li_prevBudget;
				if(li_increase < 0)
				{
					dw_output.SetItemDouble(i,"increase",-li_increase);
				}
				else
				{
					dw_output.SetItemDouble(i,"increase",li_increase);
				}
				dw_output.SetItemDouble(i,"realincrease",li_increase);
				dw_output.SetItemDouble(i,"budget",li_budget);
				dw_output.SetItemDouble(i,"prevbudget",li_prevBudget);
			}
			oleDbConnection1.Close();
			dw_output.ResetUpdateStatus();
			ib_retrieve = false;
		}

		/// <summary>
		/// When a row's budget cell gains focus and the option is checked, opens FormAutoBudget
		/// with the row's code, name and current calculation text. If that dialog reports a save,
		/// its total in won is divided by ii_budgetBase into grid units; for example, 2,500,000
		/// with base 1000 stores 2500. Its text replaces budgetproof. Focus then moves to
		/// budgetproof, so the budget cell no longer holds focus.
		/// </summary>
		private void dw_output_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			// Suppressed during loads, when focus changes come from code.
			if (ib_retrieve) return;
			if (e.ColumnName != "budget") return;
			int li_row = this.dw_output.CurrentRow;
			if (li_row < 0 || li_row > this.dw_output.RowCount) return;

			if (e.ColumnName == "budget" && checkBoxShowBudgetProof.Checked)
			{
				string ls_codeText = this.dw_output.GetItemString(li_row, "scodetext");
				string ls_code     = this.dw_output.GetItemString(li_row, "scode");
				FormAutoBudget fab = new FormAutoBudget(ls_code, ls_codeText, this.dw_output.GetItemString(li_row, "budgetproof"));
				fab.ShowDialog();
				if (fab.checkSave())
				{
					this.dw_output.SetItemDouble(li_row, "budget", fab.getBudget() / ii_budgetBase);
					this.dw_output.SetItemString(li_row, "budgetproof", fab.getText());
					// Totals are refreshed right after the amounts are set in code.
					this.determineStatus();
					System.Windows.Forms.MessageBox.Show("산출한 내용을 화면상으로 표현되었습니다.\r\n\r\n상단의 [저장] 버튼을 클릭하셔야 실제 자료로 저장됩니다."
						, FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				this.dw_output.Focus();
				this.dw_output.SetColumn("budgetproof");
			}
		}

		/// <summary>
		/// Wired in the designer; this and the following income grid handlers perform no action.
		/// </summary>
		private void dw_income_RowFocusChanged(object sender, Sybase.DataWindow.RowFocusChangedEventArgs e)
		{
		
		}

		private void dw_income_Click(object sender, System.EventArgs e)
		{

		}

		private void dw_income_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}

		private void dw_income_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
		}

		private void dw_income_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}
		/// <summary>
		/// Returns true when labelReport2 is empty, which determineStatus sets only for equal
		/// totals; otherwise it asks whether to save anyway and returns false on No. It reads the
		/// label rather than recomputing, so determineStatus must have run after the last amount
		/// change.
		/// </summary>
		private bool checkSaveBudget()
		{
			if (this.labelReport2.Text.Trim() == "") return true;
			if (System.Windows.Forms.MessageBox.Show("세입과 세출 예산이 일치하지 않습니다.\r\n\r\n그래도 저장하시겠습니까 ?", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Writes every income row for the selected year, not only changed ones. For each row it
		/// counts stored records with the same year, sCode and noteid. If any exist it updates the
		/// record whose biindex the grid holds; otherwise it inserts a new one. Amounts are stored
		/// in grid units, not multiplied by ii_budgetBase.
		/// </summary>
		private void saveBudgetIncome()
		{
			string ls_sql = "";
			int li_row = 0;

			int li_budgetYear = comboBoxYear.SelectedIndex + 2005;

			// Commits a value still being typed, so it is included in the save.
			dw_income.AcceptText();

			if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();
			for (int i = 1; i < dw_income.RowCount + 1; i++)
			{
				ls_sql = " select ";
				ls_sql += "		count (biindex) ";
				ls_sql += "	from ";
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		budgetYear = " + li_budgetYear.ToString();
				ls_sql += "		and sCode = ? ";
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.Add("sCode", dw_income.GetItemString(i, "sCode"));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				li_row = 0;
				try
				{
					// A failed count is treated as 0 and leads to an insert.
					li_row = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch (Exception exc)
				{
                    string ls_memo = exc.Message;
                    li_row = 0;
				}
				oleDbCommand1.Dispose();

				if (li_row > 0)
				{
                    // Rows 111 and 411 use a statement that lists budgetProof before budget, and
                    // their parameters are added in that same order because OLE DB binds them by
                    // position.
                    if (dw_income.GetItemString(i, "scode") == "111" || dw_income.GetItemString(i, "scode") == "411")
                    {
                        ls_sql = " update ";
                        ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                        ls_sql += " set ";
                        ls_sql += "		sCode = ?, ";
                        ls_sql += "		budgetProof = ?, ";
                        ls_sql += "		budget = ? ";
                        ls_sql += " where ";
                        ls_sql += "		biindex = ? ";
                        ls_sql += "		and noteid = ? ";

                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.Add("sCode", dw_income.GetItemString(i, "sCode"));
                        oleDbCommand1.Parameters.Add("budgetProof", dw_income.GetItemString(i, "budgetProof"));
                        oleDbCommand1.Parameters.Add("budget", dw_income.GetItemDouble(i, "budget"));
                        // The WHERE uses the biindex from the last load, which is why
                        // buttonSave_Click reloads the grids after saving.
                        oleDbCommand1.Parameters.Add("biindex", dw_income.GetItemDouble(i, "biindex"));
                        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    }
                    else
                    {
                        ls_sql = " update ";
                        ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                        ls_sql += " set ";
                        ls_sql += "		sCode = ?, ";
                        ls_sql += "		budget = ?, ";
                        ls_sql += "		budgetProof = ? ";
                        ls_sql += " where ";
                        ls_sql += "		biindex = ? ";
                        ls_sql += "		and noteid = ? ";

                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.Add("sCode", dw_income.GetItemString(i, "sCode"));
                        oleDbCommand1.Parameters.Add("budget", dw_income.GetItemDouble(i, "budget"));
                        oleDbCommand1.Parameters.Add("budgetProof", dw_income.GetItemString(i, "budgetProof"));
                        oleDbCommand1.Parameters.Add("biindex", dw_income.GetItemDouble(i, "biindex"));
                        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    }
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
				else
				{
					ls_sql = " insert ";
					ls_sql += " into ";
					ls_sql += "		budgetIncomeTable"+FormZalveNixMain.is_postfix+" ";
					ls_sql += "		(sCode, budget, budgetProof, budgetYear, noteid) ";
					ls_sql += " values ";
					ls_sql += "		(?, ?, ?, ?, ?) ";

					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", dw_income.GetItemString(i,"sCode"));
					oleDbCommand1.Parameters.Add("budget", dw_income.GetItemDouble(i,"budget"));
					oleDbCommand1.Parameters.Add("budgetProof", dw_income.GetItemString(i,"budgetProof"));
					// budgetYear is passed as a string; biindex is not supplied, so the inserted
					// record gets its key from the database.
					oleDbCommand1.Parameters.Add("budgetYear", li_budgetYear.ToString());
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}
			oleDbConnection1.Close();
			// Marks the grid unmodified, so Deactivate no longer prompts for these rows.
			dw_income.ResetUpdateStatus();
		}
		/// <summary>
		/// Same count-then-update-or-insert pass for dw_output against the output table; here every
		/// row uses one column and parameter order.
		/// </summary>
		private void saveBudgetOutput()
		{
			string ls_sql = "";
			int li_row = 0;

			int li_budgetYear = comboBoxYear.SelectedIndex + 2005;

			dw_output.AcceptText();

			if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();
			for (int i = 1; i < dw_output.RowCount + 1; i++)
			{
				ls_sql = " select ";
				ls_sql += "		count (biindex) ";
				ls_sql += "	from ";
				ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		budgetYear = " + li_budgetYear.ToString();
				ls_sql += "		and sCode = ? ";
				ls_sql += "		and noteid = ?";

				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.Add("sCode", dw_output.GetItemString(i, "sCode"));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				li_row = 0;
				try
				{
					li_row = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch (Exception exc)
				{
                    string ls_memo = exc.Message;
                    li_row = 0;
				}
				oleDbCommand1.Dispose();

				if (li_row > 0)
				{
					ls_sql = " update ";
					ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += " set ";
					ls_sql += "		sCode = ?, ";
					ls_sql += "		budget = ?, ";
					ls_sql += "		budgetProof = ? ";
					ls_sql += " where ";
					ls_sql += "		biindex = ? ";
					ls_sql += "		and noteid = ? ";

					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", dw_output.GetItemString(i, "sCode"));
					oleDbCommand1.Parameters.Add("budget", dw_output.GetItemDouble(i, "budget"));
					oleDbCommand1.Parameters.Add("budgetProof", dw_output.GetItemString(i, "budgetProof"));
					oleDbCommand1.Parameters.Add("biindex", dw_output.GetItemDouble(i, "biindex"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
				else
				{
					ls_sql = " insert ";
					ls_sql += " into ";
					ls_sql += "		budgetOutputTable"+FormZalveNixMain.is_postfix+" ";
					ls_sql += "		(sCode, budget, budgetProof, budgetYear, noteid) ";
					ls_sql += " values ";
					ls_sql += "		(?, ?, ?, ?, ?) ";

					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", dw_output.GetItemString(i,"sCode"));
					oleDbCommand1.Parameters.Add("budget", dw_output.GetItemDouble(i,"budget"));
					oleDbCommand1.Parameters.Add("budgetProof", dw_output.GetItemString(i,"budgetProof"));
					oleDbCommand1.Parameters.Add("budgetYear", li_budgetYear.ToString());
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}
			oleDbConnection1.Close();
			dw_output.ResetUpdateStatus();
		}

		/// <summary>
		/// Income counterpart of dw_output_ItemFocusChanged: the same dialog, the same conversion
		/// from won to grid units, and the same move of focus to budgetproof.
		/// </summary>
		private void dw_income_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			if (ib_retrieve) return;
			if (e.ColumnName != "budget") return;
			int li_row = this.dw_income.CurrentRow;
			// Negative rows and rows past RowCount are ignored.
			if (li_row < 0 || li_row > this.dw_income.RowCount) return;

			if (e.ColumnName == "budget" && checkBoxShowBudgetProof.Checked)
			{
				string ls_codeText = this.dw_income.GetItemString(li_row, "scodetext");
				string ls_code     = this.dw_income.GetItemString(li_row, "scode");
				FormAutoBudget fab = new FormAutoBudget(ls_code, ls_codeText, this.dw_income.GetItemString(li_row, "budgetproof"));
				fab.ShowDialog();
				if (fab.checkSave())
				{
					// getBudget is in won; dividing by ii_budgetBase gives the grid value, so with
					// base 1 the amount is stored as it is.
					this.dw_income.SetItemDouble(li_row, "budget", fab.getBudget() / ii_budgetBase);
					this.dw_income.SetItemString(li_row, "budgetproof", fab.getText());
					this.determineStatus();
					System.Windows.Forms.MessageBox.Show("산출한 내용을 화면상으로 표현되었습니다.\r\n\r\n상단의 [저장] 버튼을 클릭하셔야 실제 자료로 저장됩니다."
						, FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				this.dw_income.Focus();
				this.dw_income.SetColumn("budgetproof");
			}
		}
		/// <summary>
		/// Requires this form to be an MDI child of FormZalveNixMain; the click is passed to that
		/// form's menu handler.
		/// </summary>
		private void buttonGoToBudgetOutput_Click(object sender, System.EventArgs e)
		{
			((FormZalveNixMain)this.MdiParent).menuItemBudgetOutput_Click(sender,e);
		}

		/// <summary>
		/// Same forwarding for the income menu, with the same MDI parent requirement.
		/// </summary>
		private void buttonGoToBudgetIncome_Click(object sender, System.EventArgs e)
		{
			((FormZalveNixMain)this.MdiParent).menuItemBudgetIncome_Click(sender,e);
		}

		/// <summary>
		/// Typed edits refresh the totals at once; ignored while loaders fill the grid.
		/// </summary>
		private void dw_output_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if (ib_retrieve) return;
			this.determineStatus();
		}

		private void dw_income_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if (ib_retrieve) return;
			this.determineStatus();
		}


		/// <summary>
		/// Maps an income code when copying from a source year of 2009 or earlier into a selected
		/// year of 2010 or later. A source year from 2010 on, a selected year before 2010 or an
		/// expenditure row (type 1) leaves the code unchanged. The table is the same as in the
		/// three-argument version, so 512 becomes 413, but here the selected year need not be
		/// exactly 2010.
		/// </summary>
		private string checkScodeByYear(string as_code, int ai_nowYear, int ai_type, int ai_copyYear)
		{
			if(ai_copyYear > 2009) return as_code;

			if(ai_nowYear < 2010)
			{
				return as_code;
			}
			else
			{
				if(ai_type == 1) return as_code;
				if(as_code == "712") 
				{
					return "612";
				}
				if(as_code == "711") 
				{
					return "611";
				}
				if(as_code == "611") 
				{
					return "511";
				}
				if(as_code == "612") 
				{
					return "512";
				}
				if(as_code == "511") 
				{
					return "411";
				}
				if(as_code == "512") 
				{
					return "413";
				}
				if(as_code == "513") 
				{
					return "414";
				}
				if(as_code == "521") 
				{
					return "421";
				}
				if(as_code == "111") 
				{
					return "112";
				}
				if(as_code == "411") 
				{
					return "111";
				}
				return as_code;
			}
		}
	}
}
