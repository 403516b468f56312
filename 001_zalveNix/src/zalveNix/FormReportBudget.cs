/*
 * Shows a yearly income or expenditure settlement report in the dw_list DataWindow, fills each
 * account row from OleDb queries, and lets the user edit remarks, print, or export to Excel. A
 * change of year, month range or report type, or any activation with no unsaved edits, runs
 * readCode to rebuild the rows from codeTable. It then runs loadDw, which hands off to loadIncome
 * or loadOutput to compute each row's amounts. All queries share oleDbConnection1 and the
 * reassigned oleDbCommand1, and ib_retrieve mutes the month and type handlers while code sets
 * selections. Printing and export share dw_list's data with the hidden dw_print and dw_excel
 * controls.
 */
namespace zalveNix
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Diagnostics;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Sybase.DataWindow;

    /// <summary>
    /// Besides the two constructors, batchData, batchPrint, readCode and getPrintPages are public,
    /// so another form can load a given year and print without user input; getPrintPages reads
    /// dw_print, which only holds rows after batchPrint or buttonPrint has shared them into it.
    /// </summary>
    public class FormReportBudget : Form
    {
        /// <summary>
        /// Holds one row per detail code built by readCode; the load methods write its scode-keyed
        /// columns such as budget, prevbudget, increase, realincrease, budgetproof and row_status,
        /// and save, print and export read them back.
        /// </summary>
        private DataWindowControl dw_list;
        private OleDbConnection oleDbConnection1;
        private OleDbCommand oleDbCommand1;
        private Label label2;
        private ComboBox comboBoxYear;
        private GroupBox groupBox2;
        private ComboBox comboBoxDataType;
        private Button buttonPrint;
        /// <summary>
        /// Invisible at design time; its library and DataWindowObject are set only when printing,
        /// and it shows dw_list's rows through ShareData.
        /// </summary>
        private DataWindowControl dw_print;
        private Label label3;
        private Button buttonSave;
        private SaveFileDialog saveFileDialog1;
        private Button buttonSaveExcel;
        private Label labelBudgetBase;
        private Panel panel1;
        private Panel panel2;
        private ComboBox comboBoxMonthFrom;
        private Label label1;
        private ComboBox comboBoxMonthTo;
        /// <summary>
        /// Placed at (2000, 2000), beyond the designed 1012 by 612 panel; it serves only as the
        /// SaveAs source for the Excel export.
        /// </summary>
        private DataWindowControl dw_excel;
        /// <summary>
        /// 0 selects the income report and any other value the expenditure report; it decides which
        /// load method runs, which code ranges readCode reads and which print object is used.
        /// </summary>
        private int ii_dataType;
        /// <summary>
        /// The ceiling that dw_list_EditChanged compares the summed budget column against.
        /// </summary>
        private int ii_budgetIncome;
        /// <summary>
        /// Divisor applied to summed note amounts before they are shown; starts at 1 and is reread
        /// from budgetBaseMoney by FormReportBudget_Activated and batchData. With 1000, a sum of
        /// 2,500,000 shows as 2500.
        /// </summary>
        private int ii_budgetBase;
        /// <summary>
        /// Follows ii_budgetBase: true exactly when the base read from the database is 1000.
        /// </summary>
        private bool ib_budget1000;
        /// <summary>
        /// While true, the month and type combo handlers skip their reload, so code can set several
        /// selections and reload once at the end.
        /// </summary>
        private bool ib_retrieve;
        /// <summary>
        /// Set true by dw_list_EditChanged when the summed budgets exceed ii_budgetIncome, and
        /// reset to false at the start of each budget edit.
        /// </summary>
        private bool ib_outputBudgetChk;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose only reaches
        /// base.Dispose.
        /// </summary>
        private Container components;

        /// <summary>
        /// Opens with report type 0 and leaves comboBoxDataType without a selection; unlike the
        /// other constructor it sets neither the combo nor the title, so the designer's income
        /// title stays.
        /// </summary>
        public FormReportBudget()
        {
            this.ii_dataType = 0;
            this.ii_budgetIncome = 0;
            this.ii_budgetBase = 1;
            this.ib_budget1000 = false;
            this.ib_retrieve = false;
            this.ib_outputBudgetChk = false;
            this.components = null;
            this.InitializeComponent();
            string startupPath = Application.StartupPath;
            // Every method opens and closes this one connection, so the string taken from the main
            // form must be set before any query runs.
            this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            // Replaces the designer's library path with zalvenix.pbl in the application's startup
            // folder and switches both grids to the report objects; dw_print is configured later,
            // at print time.
            this.dw_list.LibraryList = startupPath + @"\zalvenix.pbl";
            this.dw_list.DataWindowObject = "dw_report_budgetInput";
            this.dw_excel.LibraryList = startupPath + @"\zalvenix.pbl";
            this.dw_excel.DataWindowObject = "dw_report_budgetInput_excel";
            this.ib_retrieve = true;
            this.ii_dataType = 0;
            this.ib_retrieve = false;
        }

        /// <summary>
        /// Fixes the report type at creation: 0 for income, anything else for expenditure.
        /// </summary>
        public FormReportBudget(int ai_dataType)
        {
            this.ii_dataType = 0;
            this.ii_budgetIncome = 0;
            this.ii_budgetBase = 1;
            this.ib_budget1000 = false;
            this.ib_retrieve = false;
            this.ib_outputBudgetChk = false;
            this.components = null;
            this.InitializeComponent();
            string startupPath = Application.StartupPath;
            this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            this.dw_list.LibraryList = startupPath + @"\zalvenix.pbl";
            this.dw_list.DataWindowObject = "dw_report_budgetInput";
            this.dw_excel.LibraryList = startupPath + @"\zalvenix.pbl";
            this.dw_excel.DataWindowObject = "dw_report_budgetInput_excel";
            this.ib_retrieve = true;
            this.ii_dataType = ai_dataType;
            // ib_retrieve is true here, so the SelectedIndexChanged this raises does not reload;
            // rows are first loaded by the Load and Activated handlers. The combo has two items,
            // so any ai_dataType other than 0 or 1 makes ComboBox throw
            // ArgumentOutOfRangeException.
            this.comboBoxDataType.SelectedIndex = ai_dataType;
            // Same title rule as comboBoxDataType_SelectedIndexChanged, so the window title always
            // names the report type being shown.
            if (this.ii_dataType == 0)
            {
                this.Text = "세입 결산서";
            }
            else
            {
                this.Text = "세출 결산서";
            }
            this.ib_retrieve = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: panel1 with the year, month and button controls docks at the top,
        /// panel2 fills the rest with dw_list docked inside, and groupBox2 with the help text sits
        /// at y 619. The library paths and objects given here to dw_list and dw_excel are
        /// overwritten by the constructors, and dw_print's by the print code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormReportBudget));
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.buttonSaveExcel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.labelBudgetBase = new System.Windows.Forms.Label();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dw_print = new DataWindowControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxMonthTo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxMonthFrom = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dw_excel = new Sybase.DataWindow.DataWindowControl();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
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
            this.dw_list.Size = new System.Drawing.Size(1012, 612);
            this.dw_list.TabIndex = 2;
            this.dw_list.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
            this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            this.dw_list.Click += new System.EventHandler(this.dw_list_Click);
            // 
            // buttonSaveExcel
            // 
            this.buttonSaveExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSaveExcel.Location = new System.Drawing.Point(356, 8);
            this.buttonSaveExcel.Name = "buttonSaveExcel";
            this.buttonSaveExcel.Size = new System.Drawing.Size(71, 22);
            this.buttonSaveExcel.TabIndex = 10;
            this.buttonSaveExcel.Text = "엑셀 저장";
            this.buttonSaveExcel.Click += new System.EventHandler(this.buttonSaveExcel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Location = new System.Drawing.Point(283, 8);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(70, 22);
            this.buttonSave.TabIndex = 9;
            this.buttonSave.Text = "비고 저장";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(430, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(413, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "(예산액 : 추경을 포함한 예산, 예산현액 : 전용된 증감액을 포함한 예산액)";
            // 
            // buttonPrint
            // 
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPrint.Location = new System.Drawing.Point(211, 8);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(69, 22);
            this.buttonPrint.TabIndex = 7;
            this.buttonPrint.Text = "출력";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.Items.AddRange(new object[] {
            "세입 결산서",
            "세출 결산서"});
            this.comboBoxDataType.Location = new System.Drawing.Point(868, 17);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(95, 20);
            this.comboBoxDataType.TabIndex = 6;
            this.comboBoxDataType.Visible = false;
            this.comboBoxDataType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataType_SelectedIndexChanged);
            // 
            // labelBudgetBase
            // 
            this.labelBudgetBase.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelBudgetBase.Location = new System.Drawing.Point(843, 13);
            this.labelBudgetBase.Name = "labelBudgetBase";
            this.labelBudgetBase.Size = new System.Drawing.Size(134, 18);
            this.labelBudgetBase.TabIndex = 2;
            this.labelBudgetBase.Text = "(단위 금액 : 1 원)";
            this.labelBudgetBase.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            this.comboBoxYear.Location = new System.Drawing.Point(9, 9);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
            this.comboBoxYear.TabIndex = 1;
            this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.MediumBlue;
            this.label2.Location = new System.Drawing.Point(13, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(987, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "산출기초란에서 내용을 입력하실때 키보드의 [엔터] 키를 누르시면 입력 공간이 자동 확장됩니다 (마우스로 입력 줄 사이의 가로선을 이동시켜 입력 공간을 확장할수도 있습니다)";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(-2, 619);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1024, 75);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            // 
            // dw_print
            // 
            this.dw_print.DataWindowObject = "dw_cashmanager";
            this.dw_print.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_print.Location = new System.Drawing.Point(136, 242);
            this.dw_print.Name = "dw_print";
            this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.VerticalAndHorizontal;
            this.dw_print.Size = new System.Drawing.Size(752, 417);
            this.dw_print.TabIndex = 5;
            this.dw_print.Visible = false;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xls";
            this.saveFileDialog1.FileName = "결산서";
            this.saveFileDialog1.Filter = "엑셀파일|*.xls";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.comboBoxMonthTo);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.comboBoxMonthFrom);
            this.panel1.Controls.Add(this.buttonSaveExcel);
            this.panel1.Controls.Add(this.buttonSave);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Controls.Add(this.labelBudgetBase);
            this.panel1.Controls.Add(this.comboBoxYear);
            this.panel1.Controls.Add(this.comboBoxDataType);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1012, 42);
            this.panel1.TabIndex = 6;
            // 
            // comboBoxMonthTo
            // 
            this.comboBoxMonthTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMonthTo.Items.AddRange(new object[] {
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
            this.comboBoxMonthTo.Location = new System.Drawing.Point(149, 9);
            this.comboBoxMonthTo.Name = "comboBoxMonthTo";
            this.comboBoxMonthTo.Size = new System.Drawing.Size(53, 20);
            this.comboBoxMonthTo.TabIndex = 13;
            this.comboBoxMonthTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonthTo_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(133, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 23);
            this.label1.TabIndex = 12;
            this.label1.Text = "~";
            // 
            // comboBoxMonthFrom
            // 
            this.comboBoxMonthFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMonthFrom.Items.AddRange(new object[] {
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
            this.comboBoxMonthFrom.Location = new System.Drawing.Point(79, 9);
            this.comboBoxMonthFrom.Name = "comboBoxMonthFrom";
            this.comboBoxMonthFrom.Size = new System.Drawing.Size(53, 20);
            this.comboBoxMonthFrom.TabIndex = 11;
            this.comboBoxMonthFrom.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonthFrom_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dw_excel);
            this.panel2.Controls.Add(this.dw_list);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 42);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1012, 612);
            this.panel2.TabIndex = 7;
            // 
            // dw_excel
            // 
            this.dw_excel.DataWindowObject = "dw_budgetinput";
            this.dw_excel.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_excel.Location = new System.Drawing.Point(2000, 2000);
            this.dw_excel.Name = "dw_excel";
            this.dw_excel.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
            this.dw_excel.Size = new System.Drawing.Size(338, 326);
            this.dw_excel.TabIndex = 3;
            // 
            // FormReportBudget
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1012, 654);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dw_print);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormReportBudget";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "세입 결산서";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormBudgetInput_Load);
            this.Activated += new System.EventHandler(this.FormReportBudget_Activated);
            this.groupBox2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enter commits the cell through AcceptText, so the typed value reaches the row buffer and
        /// ItemChanged can flag the row before focus moves on.
        /// </summary>
        private void dw_list_DataWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.dw_list.AcceptText();
            }
        }

        private void FormBudgetInput_Load(object sender, EventArgs e)
        {
            // Index 0 is 2006, so a current year of 2024 maps to index 18. Setting it runs
            // comboBoxYear_SelectedIndexChanged, which performs the first load. A year outside
            // 2006 to 2099 gives an index the 94-item list lacks, and ComboBox throws
            // ArgumentOutOfRangeException.
            this.comboBoxYear.SelectedIndex = DateTime.Now.Year - 2006;
        }

        /// <summary>
        /// Only fills amounts into the rows readCode has already built and never adds or removes
        /// rows, so readCode must run first whenever the year, end month or type changes.
        /// </summary>
        private void loadDw()
        {
            if (this.ii_dataType == 0)
            {
                this.loadIncome();
            }
            else
            {
                this.loadOutput();
            }
        }

        /// <summary>
        /// For each expenditure row, loads the saved remark, the base budget, the budget of the
        /// year's latest revision step, transfers dated after that step, and the net spending for
        /// the year. prevbudget receives the resulting current budget, and increase and
        /// realincrease both receive the spending scaled by ii_budgetBase.
        /// </summary>
        private void loadOutput()
        {
            string selectStatement = "";
            // The year comes from the combo index, where index 0 is 2006; the month combos play no
            // part in this method.
            int year = this.comboBoxYear.SelectedIndex + 2006;
            double budget = 0.0;
            double currentBudget = 0.0;
            double spent = 0.0;
            int change = 0;
            int budgetStep = 0;
            // Opened once for the whole loop and closed after it; every query in the loop runs on
            // this connection.
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }
            // DataWindow rows are 1-based, so i runs from 1 to RowCount inclusive.
            for (int i = 1; i < (this.dw_list.RowCount + 1); i++)
            {
                // Clearing first makes a row with no matching data show zeros and an empty remark;
                // this matters when buttonSave calls loadDw without readCode rebuilding the rows.
                this.dw_list.SetItemDouble(i, "budget", 0.0);
                this.dw_list.SetItemDouble(i, "prevBudget", 0.0);
                this.dw_list.SetItemDouble(i, "increase", 0.0);
                this.dw_list.SetItemString(i, "budgetproof", "");
                this.dw_list.SetItemDouble(i, "biindex", 0.0);
                selectStatement = " select ";
                selectStatement = selectStatement + "\t\tbudgetproof ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\treportBudgetMemo" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\tsCode = ? ";
                selectStatement = selectStatement + "\t\tand budgetYear = " + year;
                selectStatement = selectStatement + "\t\tand budgetType = 'O' ";
                selectStatement = selectStatement + "\t\tand noteid = ?";
                // OleDb binds the '?' markers by position, not by name, so the parameters must be
                // added in the order the markers appear: sCode, then noteid.
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                try
                {
                    // With no memo row ExecuteScalar returns null, ToString throws, and the catch
                    // stores a single space; row_status is then left as it was.
                    this.dw_list.SetItemString(i, "budgetproof", this.oleDbCommand1.ExecuteScalar().ToString());
                    this.dw_list.SetItemString(i, "row_status", "N");
                }
                catch (Exception)
                {
                    this.dw_list.SetItemString(i, "budgetproof", " ");
                }
                this.oleDbCommand1.Dispose();
                // Rows with an existing remark row, even a blank one, are marked "N", so
                // buttonSave updates them instead of inserting, as in loadIncome.
                if (this.dw_list.GetItemString(i, "budgetproof").Trim() != "")
                {
                    this.dw_list.SetItemString(i, "row_status", "N");
                }

                selectStatement = " select ";
                selectStatement = selectStatement + "\t\tbiindex, budget, budgetProof ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\tsCode = ? ";
                selectStatement = selectStatement + "\t\tand budgetYear = " + year;
                selectStatement = selectStatement + "\t\tand noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                // Only biindex and budget are read; if several rows match, the last one read wins,
                // and with none budget stays 0 and biindex keeps the 0 written above.
                OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();
                budget = 0.0;
                spent = 0.0;
                currentBudget = 0.0;
                while (reader.Read())
                {
                    this.dw_list.SetItemDouble(i, "biindex", reader.GetInt32(0));
                    budget = reader.GetInt32(1);
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                this.dw_list.SetItemDouble(i, "budget", budget);
                // currentBudget starts at the base budget, may then be replaced by a revision
                // step's figure, and is finally adjusted by transfers.
                currentBudget = budget;
                change = 0;

                selectStatement = " select ";
                // max() returns one row even when nothing matches; both columns are then NULL, the
                // loop breaks, and budgetStep stays 0 with budgetDate '00000000', so the transfer
                // queries below take every transfer of the year.
                selectStatement = selectStatement + "\t\tmax(budgetStep), max(budgetDate) ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\tbudgetYear = " + year;
                selectStatement = selectStatement + "\t\tand noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                budgetStep = 0;
                reader = this.oleDbCommand1.ExecuteReader();
                string budgetDate = "00000000";
                while (reader.Read())
                {
                    if (reader.IsDBNull(0))
                    {
                        break;
                    }
                    budgetStep = reader.GetInt32(0);
                    // budgetDate is kept as text so it can be compared with changeDate as a string
                    // in the transfer queries.
                    budgetDate = reader.GetString(1);
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                // The step is the highest one of the year across all codes, not just this row's
                // code. If this code has no row at that step, ExecuteScalar returns null and the
                // current budget keeps the base budget.
                if (budgetStep > 0)
                {
                    selectStatement = " select ";
                    selectStatement = selectStatement + "\t\tbudget ";
                    selectStatement = selectStatement + "\tfrom ";
                    selectStatement = selectStatement + "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                    selectStatement = selectStatement + "\twhere ";
                    selectStatement = selectStatement + "\t\tbudgetYear = " + year;
                    selectStatement = selectStatement + "\t\tand noteid = ?";
                    selectStatement = selectStatement + "\t\tand sCode = ? ";
                    selectStatement = selectStatement + "\t\tand budgetStep = " + budgetStep;
                    this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                    try
                    {
                        object stepBudget = this.oleDbCommand1.ExecuteScalar();
                        if (stepBudget != null)
                        {
                            currentBudget = Convert.ToInt32(stepBudget);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    this.oleDbCommand1.Dispose();
                }

                // Transfers out of this code in the selected year and dated after the latest step.
                // changeDate is compared as text: for 2024 the range is '20240000' to '20249999'.
                // Example: base 1,000,000 with no step and one outgoing transfer of 50,000 leaves
                // 950,000.
                selectStatement = " select ";
                selectStatement = selectStatement + "\t\tfromChange ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\tfromSCode = ? ";
                selectStatement = selectStatement + "\t\tand (changeDate between '" + year + "0000' and '" + year + "9999') ";
                selectStatement = selectStatement + "\t\tand changeDate > ? ";
                selectStatement = selectStatement + "\t\tand noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("fromSCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.Add("changeDate", budgetDate);
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                reader = this.oleDbCommand1.ExecuteReader();
                while (reader.Read())
                {
                    try
                    {
                        change = reader.GetInt32(0);
                        // Zero or negative amounts are ignored, and a NULL that makes GetInt32
                        // throw is skipped without stopping the loop.
                        if (change > 0)
                        {
                            currentBudget -= change;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                change = 0;
                selectStatement = " select ";
                // Transfers into this code under the same date rules are added; in the example
                // above, an incoming 20,000 brings the current budget to 970,000.
                selectStatement = selectStatement + "\t\ttoChange ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\ttoSCode = ? ";
                selectStatement = selectStatement + "\t\tand (changeDate between '" + year + "0000' and '" + year + "9999') ";
                selectStatement = selectStatement + "\t\tand changeDate > ? ";
                selectStatement = selectStatement + "\t\tand noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("toSCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.Add("changeDate", budgetDate);
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                reader = this.oleDbCommand1.ExecuteReader();
                while (reader.Read())
                {
                    try
                    {
                        change = reader.GetInt32(0);
                        if (change > 0)
                        {
                            currentBudget += change;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                reader.Close();
                this.oleDbCommand1.Dispose();
                // Spending is the year's sum of dataType '2' notes flagged minus 'N', less the sum
                // of those flagged 'Y', matched on noteDateYear alone. Example: 3,000,000 less
                // 100,000 gives 2,900,000.
                selectStatement = " select ";
                selectStatement = selectStatement + "\t\tsum (noteMoney) ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\tsCode = ? ";
                selectStatement = selectStatement + "\t\tand dataType = '2' ";
                selectStatement = selectStatement + "\t\tand noteDateYear = '" + year + "'";
                selectStatement = selectStatement + "\t\tand minus = 'N' ";
                selectStatement = selectStatement + "\t\tand noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                spent = 0.0;
                try
                {
                    spent = Convert.ToDouble(this.oleDbCommand1.ExecuteScalar());
                }
                catch (Exception)
                {
                    spent = 0.0;
                }
                this.oleDbCommand1.Dispose();

                selectStatement = " select ";
                selectStatement = selectStatement + "\t\tsum (noteMoney) ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\tsCode = ? ";
                selectStatement = selectStatement + "\t\tand dataType = '2' ";
                selectStatement = selectStatement + "\t\tand noteDateYear = '" + year + "'";
                selectStatement = selectStatement + "\t\tand minus = 'Y' ";
                selectStatement = selectStatement + "\t\tand noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                try
                {
                    // If this query fails, including on a NULL sum, spent keeps the 'N' total.
                    spent -= Convert.ToDouble(this.oleDbCommand1.ExecuteScalar());
                }
                catch (Exception)
                {
                }
                this.oleDbCommand1.Dispose();
                // Only the spending total is divided: with base 1000, 2,900,000 becomes 2900,
                // while prevbudget is written from currentBudget as computed above.
                spent /= this.ii_budgetBase;
                this.dw_list.SetItemDouble(i, "increase", spent);
                this.dw_list.SetItemDouble(i, "realincrease", spent);
                this.dw_list.SetItemDouble(i, "prevbudget", currentBudget);
            }
            this.oleDbConnection1.Close();
            // Clears the modified flags raised by the SetItem calls, so ModifiedCount is 0 and
            // FormReportBudget_Activated may reload next time; row_status is an ordinary column
            // and keeps its value.
            this.dw_list.ResetUpdateStatus();
        }

        /// <summary>
        /// Returns the net balance of all notes dated in years before ai_year, across every code:
        /// type '1' notes flagged 'N', less type '1' flagged 'Y', less type '2' flagged 'N', plus
        /// type '2' flagged 'Y'. It neither opens nor closes the connection, so the caller must
        /// have it open, as loadIncome does.
        /// </summary>
        private long calculRemain(int ai_year)
        {
            string selectStatement = "";
            long remain = 0L;
            selectStatement = " select ";
            selectStatement = selectStatement + "\t\tsum (noteMoney) ";
            selectStatement = selectStatement + "\tfrom ";
            selectStatement = selectStatement + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            selectStatement = selectStatement + "\twhere ";
            // noteDateYear is compared as a string, which orders four-digit years the same way as
            // numbers.
            selectStatement = selectStatement + "\t\tnoteDateYear  < '" + ai_year + "' ";
            selectStatement = selectStatement + "\t\tand dataType = '1' ";
            selectStatement = selectStatement + "\t\tand minus = 'N' ";
            selectStatement = selectStatement + "\t\tand noteid = ?";
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                // A NULL first sum makes Convert throw and remain starts at 0; each later failing
                // query leaves remain as it was.
                remain = Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch (Exception)
            {
                remain = 0L;
            }
            this.oleDbCommand1.Dispose();
            selectStatement = " select ";
            selectStatement = selectStatement + "\t\tsum (noteMoney) ";
            selectStatement = selectStatement + "\tfrom ";
            selectStatement = selectStatement + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            selectStatement = selectStatement + "\twhere ";
            selectStatement = selectStatement + "\t\tnoteDateYear < '" + ai_year + "' ";
            selectStatement = selectStatement + "\t\tand dataType = '1' ";
            selectStatement = selectStatement + "\t\tand minus = 'Y' ";
            selectStatement = selectStatement + "\t\tand noteid = ?";
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                remain -= Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch (Exception)
            {
            }
            this.oleDbCommand1.Dispose();
            selectStatement = " select ";
            selectStatement = selectStatement + "\t\tsum (noteMoney) ";
            selectStatement = selectStatement + "\tfrom ";
            selectStatement = selectStatement + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            selectStatement = selectStatement + "\twhere ";
            selectStatement = selectStatement + "\t\tnoteDateYear < '" + ai_year + "' ";
            selectStatement = selectStatement + "\t\tand dataType = '2' ";
            selectStatement = selectStatement + "\t\tand minus = 'N' ";
            selectStatement = selectStatement + "\t\tand noteid = ?";
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                remain -= Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch (Exception)
            {
            }
            this.oleDbCommand1.Dispose();
            selectStatement = " select ";
            selectStatement = selectStatement + "\t\tsum (noteMoney) ";
            selectStatement = selectStatement + "\tfrom ";
            selectStatement = selectStatement + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            selectStatement = selectStatement + "\twhere ";
            selectStatement = selectStatement + "\t\tnoteDateYear < '" + ai_year + "' ";
            selectStatement = selectStatement + "\t\tand dataType = '2' ";
            selectStatement = selectStatement + "\t\tand minus = 'Y' ";
            selectStatement = selectStatement + "\t\tand noteid = ?";
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                // Example for ai_year 2024: 10,000,000 minus 200,000 minus 8,000,000 plus 100,000
                // gives 1,900,000.
                remain += Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
            }
            catch (Exception)
            {
            }
            this.oleDbCommand1.Dispose();
            return remain;
        }

        /// <summary>
        /// For each income row, loads the remark, the budget (replaced by the latest revision
        /// step's figure when one exists) and the amount received in the chosen month range.
        /// prevbudget holds the scaled receipts, and increase and realincrease hold budget minus
        /// receipts.
        /// </summary>
        private void loadIncome()
        {
            string selectStatement = "";
            int year = this.comboBoxYear.SelectedIndex + 2006;
            double budget = 0.0;
            double income = 0.0;
            double increase = 0.0;
            int budgetStep = 0;
            int monthFrom = this.comboBoxMonthFrom.SelectedIndex + 1;
            int monthTo = this.comboBoxMonthTo.SelectedIndex + 1;
            // Builds YYYYMM00 and YYYYMM32 bounds so whole months are covered whatever the day.
            // Month 3 of 2024 first gives '2024300', seven characters, which is rebuilt as
            // '20240300'; month 11 gives '20241132' directly.
            string dateFrom = year.ToString() + monthFrom.ToString() + "00";
            if (dateFrom.Length == 7)
            {
                dateFrom = year.ToString() + "0" + monthFrom.ToString() + "00";
            }
            string dateTo = year.ToString() + monthTo.ToString() + "32";
            if (dateTo.Length == 7)
            {
                dateTo = year.ToString() + "0" + monthTo.ToString() + "32";
            }
            // The connection stays open for the whole loop, including the calculRemain call, which
            // relies on it being open.
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }
            for (int i = 1; i < (this.dw_list.RowCount + 1); i++)
            {
                this.dw_list.SetItemDouble(i, "budget", 0.0);
                this.dw_list.SetItemDouble(i, "prevBudget", 0.0);
                this.dw_list.SetItemDouble(i, "increase", 0.0);
                this.dw_list.SetItemString(i, "budgetproof", "");
                this.dw_list.SetItemDouble(i, "biindex", 0.0);

                selectStatement = " select ";
                selectStatement = selectStatement + "\t\tbudgetproof ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\treportBudgetMemo" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\tsCode = ? ";
                selectStatement = selectStatement + "\t\tand budgetYear = " + year;
                // Income remarks are stored under budgetType 'I'; the expenditure report reads and
                // writes 'O'.
                selectStatement = selectStatement + "\t\tand budgetType = 'I' ";
                selectStatement = selectStatement + "\t\tand noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                try
                {
                    // With no memo row ToString on null throws, the remark becomes a single space
                    // and row_status is left unchanged.
                    this.dw_list.SetItemString(i, "budgetproof", this.oleDbCommand1.ExecuteScalar().ToString());
                    this.dw_list.SetItemString(i, "row_status", "N");
                }
                catch (Exception)
                {
                    this.dw_list.SetItemString(i, "budgetproof", " ");
                }
                this.oleDbCommand1.Dispose();

                selectStatement = " select ";
                selectStatement = selectStatement + "\t\tbiindex, budget, budgetProof ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\tsCode = ? ";
                selectStatement = selectStatement + "\t\tand budgetYear = " + year;
                selectStatement = selectStatement + "\t\tand noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                // Only biindex and budget are read; with several matches the last row wins, and
                // with none budget stays 0.
                OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();
                budget = 0.0;
                increase = 0.0;
                income = 0.0;
                while (reader.Read())
                {
                    this.dw_list.SetItemDouble(i, "biindex", reader.GetInt32(0));
                    budget = reader.GetInt32(1);
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                // Unlike loadOutput, only the highest step is read here, without its date, and no
                // transfers are applied to income.
                selectStatement = " select ";
                selectStatement = selectStatement + "\t\tmax(budgetStep) ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                selectStatement = selectStatement + "\twhere ";
                selectStatement = selectStatement + "\t\tbudgetYear = " + year;
                selectStatement = selectStatement + "\t\tand noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                budgetStep = 0;
                try
                {
                    // With no step rows the scalar is DBNull, Convert.ToInt32 throws and the catch
                    // keeps 0.
                    budgetStep = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar());
                }
                catch (Exception)
                {
                    budgetStep = 0;
                }
                this.oleDbCommand1.Dispose();

                // The step figure replaces budget itself; if this code has no row at that step,
                // ExecuteScalar returns null and the base budget stands.
                if (budgetStep > 0)
                {
                    selectStatement = " select ";
                    selectStatement = selectStatement + "\t\tbudget ";
                    selectStatement = selectStatement + "\tfrom ";
                    selectStatement = selectStatement + "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    selectStatement = selectStatement + "\twhere ";
                    selectStatement = selectStatement + "\t\tbudgetYear = " + year;
                    selectStatement = selectStatement + "\t\tand noteid = ?";
                    selectStatement = selectStatement + "\t\tand sCode = ? ";
                    selectStatement = selectStatement + "\t\tand budgetStep = " + budgetStep;
                    this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                    try
                    {
                        object stepBudget = this.oleDbCommand1.ExecuteScalar();
                        if (stepBudget != null)
                        {
                            budget = Convert.ToInt32(stepBudget);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    this.oleDbCommand1.Dispose();
                }

                // Compares with the scodetext that readCode builds as SCode, a space and
                // SCodeText; only the row whose text equals this literal takes its receipts from
                // calculRemain over all earlier years instead of the month range.
                if (this.dw_list.GetItemString(i, "scodetext") == "711 전년도이월금")
                {
                    // Convert.ToInt32 throws OverflowException when the carry-over lies outside
                    // the int range, and nothing in this method catches it.
                    income = Convert.ToInt32(this.calculRemain(year));
                }
                else
                {
                    selectStatement = " select ";
                    selectStatement = selectStatement + "\t\tsum (noteMoney) ";
                    selectStatement = selectStatement + "\tfrom ";
                    selectStatement = selectStatement + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    selectStatement = selectStatement + "\twhere ";
                    selectStatement = selectStatement + "\t\tsCode = ? ";
                    selectStatement = selectStatement + "\t\tand dataType = '1' ";
                    selectStatement = selectStatement + "\t\tand minus = 'N' ";
                    selectStatement = selectStatement + "\t\tand noteid = ?";
                    // The three date columns are concatenated and compared as text; for months 3
                    // to 11 of 2024, a note forming '20240715' falls inside and one forming
                    // '20241201' does not.
                    selectStatement = selectStatement + "\t\tand noteDateYear + noteDateMonth + noteDateDay between '" + dateFrom + "' and '" + dateTo + "' ";
                    this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        income = Convert.ToDouble(this.oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception)
                    {
                        income = 0.0;
                    }
                    this.oleDbCommand1.Dispose();

                    selectStatement = " select ";
                    selectStatement = selectStatement + "\t\tsum (noteMoney) ";
                    selectStatement = selectStatement + "\tfrom ";
                    selectStatement = selectStatement + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    selectStatement = selectStatement + "\twhere ";
                    selectStatement = selectStatement + "\t\tsCode = ? ";
                    selectStatement = selectStatement + "\t\tand dataType = '1' ";
                    selectStatement = selectStatement + "\t\tand minus = 'Y' ";
                    selectStatement = selectStatement + "\t\tand noteid = ?";
                    selectStatement = selectStatement + "\t\tand noteDateYear + noteDateMonth + noteDateDay between '" + dateFrom + "' and '" + dateTo + "' ";
                    this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        // If this query fails, income keeps the 'N' total.
                        income -= Convert.ToDouble(this.oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception)
                    {
                    }
                    this.oleDbCommand1.Dispose();
                }

                income /= this.ii_budgetBase;
                // Example with base 1: budget 5,000,000 and receipts 4,200,000 give an increase of
                // 800,000.
                increase = budget - income;
                this.dw_list.SetItemDouble(i, "increase", increase);
                this.dw_list.SetItemDouble(i, "realincrease", increase);
                this.dw_list.SetItemDouble(i, "budget", budget);
                // The receipts total goes into prevbudget; printing and export read these same
                // columns through ShareData.
                this.dw_list.SetItemDouble(i, "prevbudget", income);
            }
            this.oleDbConnection1.Close();
            // Clears the modified flags so FormReportBudget_Activated sees no pending edits
            // afterwards.
            this.dw_list.ResetUpdateStatus();
        }

        /// <summary>
        /// Rebuilds dw_list from codeTable. It first collects the names of the L-level and M-level
        /// group codes, then inserts one row per detail code and labels each row's group codes with
        /// their names.
        /// </summary>
        public void readCode(int ai_dataType)
        {
            string selectStatement = "";
            string code = "";
            string codeText = "";
            int row = 0;
            int index = 0;
            int year = this.comboBoxYear.SelectedIndex + 2006;
            // monthTo and year together pick the code set; monthFrom plays no part here.
            int monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

            if (this.oleDbConnection1.State == ConnectionState.Closed) this.oleDbConnection1.Open();
            // L and M codes share these two parallel lists; IndexOf returns the first match, so if
            // an M code has the same string as an L code, the L name, added first, is used for
            // both.
            ArrayList codes = new ArrayList();
            ArrayList codeTexts = new ArrayList();

            selectStatement = " select ";
            selectStatement = selectStatement + "\t\tLCode, LCodeText ";
            selectStatement = selectStatement + " from ";
            selectStatement = selectStatement + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            selectStatement = selectStatement + "\twhere ";
            selectStatement = selectStatement + "\t\tnoteid = ? and ";
            // The code set depends on the report end month as well as the year. Before 2010 it is
            // '2009'; 2010 and 2011 use '2010'; in 2012 a range ending in January or February
            // still uses '2010', otherwise '2012'. The same ladder appears in all three queries
            // and they must stay identical.
            if (year < 2010)
            {
                selectStatement = selectStatement + "\t\tc_year = '2009' and ";
            }
            else if (year < 2012)
            {
                selectStatement = selectStatement + "\t\tc_year = '2010' and ";
            }
            else if (year == 2012 && monthTo < 3)
            {
                selectStatement = selectStatement + "\t\tc_year = '2010' and ";
            }
            else
            {
                selectStatement = selectStatement + "\t\tc_year = '2012' and ";
            }
            // These are text bounds, not numeric ones: '1500' falls between '100' and '199'
            // because it is compared character by character.
            if (ai_dataType == 0)
            {
                selectStatement = selectStatement + "\t\tACode between '100' and '199' ";
            }
            else
            {
                selectStatement = selectStatement + "\t\tACode between '2000' and '2999' ";
            }
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            OleDbDataReader reader = this.oleDbCommand1.ExecuteReader();
            while (reader.Read())
            {
                // Codes with a blank name are left out, so lookups for them later fall back to the
                // fixed text.
                if (reader.GetString(1).Trim().Length > 0)
                {
                    codes.Add(reader.GetString(0));
                    codeTexts.Add(reader.GetString(1));
                }
            }
            reader.Close();
            this.oleDbCommand1.Dispose();

            selectStatement = " select ";
            selectStatement = selectStatement + "\t\tMCode, MCodeText ";
            selectStatement = selectStatement + " from ";
            selectStatement = selectStatement + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            selectStatement = selectStatement + "\twhere ";
            selectStatement = selectStatement + "\t\tnoteid = ? and ";
            if (year < 2010)
            {
                selectStatement = selectStatement + "\t\tc_year = '2009' and ";
            }
            else if (year < 2012)
            {
                selectStatement = selectStatement + "\t\tc_year = '2010' and ";
            }
            else if (year == 2012 && monthTo < 3)
            {
                selectStatement = selectStatement + "\t\tc_year = '2010' and ";
            }
            else
            {
                selectStatement = selectStatement + "\t\tc_year = '2012' and ";
            }
            // MCode '999' rows are excluded here, as sCode '999' rows are excluded from the detail
            // query.
            selectStatement = selectStatement + "\t\tMCode <> '999' ";
            if (ai_dataType == 0)
            {
                selectStatement = selectStatement + "\t\tand ACode between '10000' and '19999'";
            }
            else
            {
                selectStatement = selectStatement + "\t\tand ACode between '2000000' and '2999999'";
            }
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            reader = this.oleDbCommand1.ExecuteReader();
            while (reader.Read())
            {
                if (reader.GetString(1).Trim().Length > 0)
                {
                    codes.Add(reader.GetString(0));
                    codeTexts.Add(reader.GetString(1));
                }
            }
            reader.Close();
            this.oleDbCommand1.Dispose();

            selectStatement = " select ";
            selectStatement = selectStatement + "\t\tACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
            selectStatement = selectStatement + " from ";
            selectStatement = selectStatement + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            selectStatement = selectStatement + "\twhere ";
            selectStatement = selectStatement + "\t\tnoteid = ? and ";
            if (year < 2010)
            {
                selectStatement = selectStatement + "\t\tc_year = '2009' and ";
            }
            else if (year < 2012)
            {
                selectStatement = selectStatement + "\t\tc_year = '2010' and ";
            }
            else if (year == 2012 && monthTo < 3)
            {
                selectStatement = selectStatement + "\t\tc_year = '2010' and ";
            }
            else
            {
                selectStatement = selectStatement + "\t\tc_year = '2012' and ";
            }
            // type '1' selects income rows and '2' expenditure rows; the result is ordered by
            // LCode, MCode and SCode, and dw_list keeps that order.
            if (ai_dataType == 0)
            {
                selectStatement = selectStatement + "\t\ttype = '1' ";
            }
            else
            {
                selectStatement = selectStatement + "\t\ttype = '2' ";
            }
            selectStatement = selectStatement + "\t\tand sCode <> '999' ";
            selectStatement = selectStatement + "\torder by LCode asc, MCode asc, SCode asc ";
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            reader = this.oleDbCommand1.ExecuteReader();
            // Reset drops every row, including edits not yet saved; InsertRow(0) then appends each
            // new row after the last one.
            this.dw_list.Reset();
            while (reader.Read())
            {
                row = this.dw_list.InsertRow(0);
                this.dw_list.SetItemString(row, "acode", reader.GetString(0));
                this.dw_list.SetItemString(row, "lcode", reader.GetString(1));
                code = reader.GetString(1);
                // IndexOf returns -1 when a row's LCode or MCode has no named group entry. Both
                // misses are caught and shown with a fixed fallback text.
                index = codes.IndexOf(code);
                try
                {
                    codeText = codeTexts[index].ToString();
                }
                catch (Exception)
                {
                    codeText = "내용없음";
                }
                // Shown as the code, a space and the name found above, or the fallback text when
                // the lookup failed.
                this.dw_list.SetItemString(row, "lcodetext", reader.GetString(1) + " " + codeText);
                code = reader.GetString(3);
                index = codes.IndexOf(code);
                try
                {
                    codeText = codeTexts[index].ToString();
                }
                catch (Exception)
                {
                    codeText = "내용없음";
                }
                this.dw_list.SetItemString(row, "mcode", reader.GetString(3));
                this.dw_list.SetItemString(row, "mcodetext", reader.GetString(3) + " " + codeText);
                this.dw_list.SetItemString(row, "scode", reader.GetString(5));
                this.dw_list.SetItemString(row, "scodetext", reader.GetString(5) + " " + reader.GetString(6));
            }
            reader.Close();
            this.oleDbCommand1.Dispose();
            // The amount columns are left unset here; every caller follows with loadDw.
            this.oleDbConnection1.Close();
        }

        /// <summary>
        /// Each year change resets the range to January through December under ib_retrieve, so the
        /// month handlers do not reload, and then reloads once. This handler does not check
        /// ib_retrieve itself.
        /// </summary>
        private void comboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ib_retrieve = true;
            this.comboBoxMonthFrom.SelectedIndex = 0;
            this.comboBoxMonthTo.SelectedIndex = 11;
            this.ib_retrieve = false;
            this.readCode(this.ii_dataType);
            this.loadDw();
        }

        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            // 'N' marks a row whose memo row exists, and any edit turns it into 'U'. buttonSave
            // updates every row that is not 'I', so 'N' and 'U' both lead to an update. The row is
            // taken from CurrentRow, the row being edited.
            if (this.dw_list.GetItemString(this.dw_list.CurrentRow, "row_status") == "N")
            {
                this.dw_list.SetItemString(this.dw_list.CurrentRow, "row_status", "U");
            }
        }

        /// <summary>
        /// Runs on each keystroke in the budget column; AcceptText commits the partial text so
        /// GetItemDouble reads it.
        /// </summary>
        private void dw_list_EditChanged(object sender, EditChangedEventArgs e)
        {
            if (e.ColumnName == "budget")
            {
                this.dw_list.AcceptText();
                int budget = Convert.ToInt32(this.dw_list.GetItemDouble(e.RowNumber, "budget"));
                int prevBudget = 0;
                int difference = 0;
                prevBudget = Convert.ToInt32(this.dw_list.GetItemDouble(e.RowNumber, "prevBudget"));
                // Example: budget 900 against prevBudget 1,000 gives a difference of -100;
                // increase stores 100 and realincrease stores -100.
                difference = budget - prevBudget;

                if (difference < 0)
                {
                    this.dw_list.SetItemDouble(e.RowNumber, "increase", -difference);
                }
                else
                {
                    this.dw_list.SetItemDouble(e.RowNumber, "increase", difference);
                }

                this.dw_list.SetItemDouble(e.RowNumber, "realincrease", difference);
                this.ib_outputBudgetChk = false;

                int total = 0;
                string totalText = "";
                string incomeText = "";
                // Sums the budget column of every row after each keystroke; Convert.ToInt32 rounds
                // each double to the nearest integer.
                for (int i = 1; i < (this.dw_list.RowCount + 1); i++)
                {
                    total += Convert.ToInt32(this.dw_list.GetItemDouble(i, "budget"));
                }
                // The 'n' format adds group separators and, with the usual two decimals, a '.00'
                // tail that Substring drops: 1234567 becomes '1,234,567.00' and then '1,234,567'.
                totalText = total.ToString("n");
                totalText = totalText.Substring(0, totalText.Length - 3);
                incomeText = this.ii_budgetIncome.ToString("n");
                incomeText = incomeText.Substring(0, incomeText.Length - 3);

                // Only a strictly larger sum warns; an equal sum passes. The flag stays true until
                // the next budget edit clears it.
                if (total > this.ii_budgetIncome)
                {
                    MessageBox.Show("세출 예산 합계[" + totalText + "]가 세입 예산 합계[" + incomeText + "]를 초과하였습니다.\r\n\r\n예산을 조정해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.ib_outputBudgetChk = true;
                }
            }
        }

        private void buttonCalcul_Click(object sender, EventArgs e)
        {
            // Starts the Windows calculator through the shell.
            Process.Start("calc.exe");
        }

        private void comboBoxDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while ib_retrieve is set, as in the constructor. A change then sets the
            // type, the title, the rows and the amounts, in that order.
            if (!this.ib_retrieve)
            {
                this.ii_dataType = this.comboBoxDataType.SelectedIndex;
                if (this.ii_dataType == 0)
                {
                    this.Text = "세입 결산서";
                }
                else
                {
                    this.Text = "세출 결산서";
                }

                this.readCode(this.ii_dataType);
                this.loadDw();
            }
        }

        private void label2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Prepares the form for unattended use. It selects ai_year with the full-year range,
        /// rereads the unit base and its label, then rebuilds rows and amounts. ai_year must lie
        /// between 2006 and 2099, or the year combo throws.
        /// </summary>
        public void batchData(int ai_year)
        {
            this.ib_retrieve = true;
            // If this changes the index, comboBoxYear_SelectedIndexChanged runs at once, reloads
            // with the base held at that moment and sets ib_retrieve back to false. The reload at
            // the end repeats it with the base read below.
            this.comboBoxYear.SelectedIndex = ai_year - 2006;
            this.comboBoxMonthFrom.SelectedIndex = 0;
            this.comboBoxMonthTo.SelectedIndex = 11;
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }
            string selectStatement = " select ";
            selectStatement = selectStatement + "\t\tbudgetBaseMoney ";
            selectStatement = selectStatement + "\tfrom ";
            selectStatement = selectStatement + "\t\tzalveNixInformation ";
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            // ExecuteScalar returns the first row's value; with no row ToString throws, and a
            // non-numeric value makes Convert throw.
            this.ii_budgetBase = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
            // Only 1000 has its own label; every other base shows the plain unit label.
            if (this.ii_budgetBase == 1000)
            {
                this.labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
            }
            else
            {
                this.labelBudgetBase.Text = "(단위 금액 : 원)";
            }
            if (this.ii_budgetBase == 1000)
            {
                this.ib_budget1000 = true;
            }
            else
            {
                this.ib_budget1000 = false;
            }
            this.ib_retrieve = false;
            this.readCode(this.ii_dataType);
            this.loadDw();
        }

        /// <summary>
        /// Prints the report the same way buttonPrint does, but without a confirmation or a print
        /// dialog, through Print. ai_nowPrintPage is handed to setPrintPage when there are rows.
        /// </summary>
        public void batchPrint(int ai_nowPrintPage)
        {
            string startupPath = Application.StartupPath;

            string selectStatement = "";
            int year = this.comboBoxYear.SelectedIndex + 2006;
            // Setting DataWindowObject loads a fresh report object, so the title Modify has to
            // follow it.
            this.dw_print.LibraryList = startupPath + @"\zalvenix.pbl";
            if (this.ii_dataType == 0)
            {
                this.dw_print.DataWindowObject = "dw_print_reportbudgetinput";
                this.dw_print.Modify("t_title.text = '" + year + " 년  세 입 결 산 서'");
            }
            else
            {
                this.dw_print.DataWindowObject = "dw_print_reportbudgetoutput";
                this.dw_print.Modify("t_title.text = '" + year + " 년  세 출 결 산 서'");
            }
            // AcceptText first, so a cell still being edited is included in the rows that are
            // shared.
            this.dw_list.AcceptText();
            try
            {
                // ShareData makes dw_print show dw_list's rows; if it fails, the message is shown
                // and nothing prints.
                this.dw_list.ShareData(this.dw_print);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                return;
            }
            if (this.dw_print.RowCount > 0)
            {
                this.setPrintPage(ai_nowPrintPage);
            }
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }
            selectStatement = " select ";
            selectStatement = selectStatement + "\t\tnuseryName ";
            selectStatement = selectStatement + "\tfrom ";
            selectStatement = selectStatement + "\t\tzalveNixInformation ";
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            // Takes the facility name from the first row of zalveNixInformation; with no row
            // ToString throws.
            string nurseryName = this.oleDbCommand1.ExecuteScalar().ToString();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
            // Year, month and day are written without zero padding, so month 5 appears as 5, not
            // 05.
            string printDate = "출력일 : " + DateTime.Now.Year.ToString() + " 년 " + DateTime.Now.Month.ToString() + " 월 " + DateTime.Now.Day + " 일 ";
            this.dw_print.Modify("t_date.text = '" + printDate + "'");
            this.dw_print.Modify("t_name.text = '보육시설 : " + nurseryName + "'");
            // Income prints at 91% zoom and expenditure at 83%.
            if (this.ii_dataType == 0)
            {
                this.dw_print.Modify("Datawindow.zoom='91'");
            }
            else
            {
                this.dw_print.Modify("Datawindow.zoom='83'");
            }
            try
            {
                // Any exception from Print is reported as a printer connection problem.
                this.dw_print.Print();
            }
            catch (Exception)
            {
                MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n프린터를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Asks dw_print to evaluate pagecount() at its last row. The result means something only
        /// after batchPrint or buttonPrint has shared rows into it. Any failure, including a
        /// non-numeric answer from Describe, yields 1.
        /// </summary>
        public int getPrintPages()
        {
            int pages = 1;
            try
            {
                pages = Convert.ToInt32(this.dw_print.Describe("evaluate('pagecount()', " + this.dw_print.RowCount.ToString() + ")").ToString());
            }
            catch (Exception)
            {
                pages = 1;
            }
            return pages;
        }

        /// <summary>
        /// batchPrint calls this only when dw_print holds at least one row after ShareData.
        /// </summary>
        public void setPrintPage(int ai_nowPage)
        {
        }

        /// <summary>
        /// Prepares dw_print the same way batchPrint does, but asks first and ends in PrintDialog
        /// so the user picks the printer; it does not call setPrintPage.
        /// </summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            string startupPath = Application.StartupPath;
            int year = this.comboBoxYear.SelectedIndex + 2006;
            // Any answer other than No, including closing the box, goes on to print.
            if (MessageBox.Show("프린터로 결산서를 출력하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No)
            {
                this.dw_print.LibraryList = startupPath + @"\zalvenix.pbl";
                if (this.ii_dataType == 0)
                {
                    this.dw_print.DataWindowObject = "dw_print_reportbudgetinput";
                    this.dw_print.Modify("t_title.text = '" + year.ToString() + " 년  세 입 결 산 서'");
                }
                else
                {
                    this.dw_print.DataWindowObject = "dw_print_reportbudgetoutput";
                    this.dw_print.Modify("t_title.text = '" + year.ToString() + " 년  세 출 결 산 서'");
                }
                this.dw_list.AcceptText();
                try
                {
                    this.dw_list.ShareData(this.dw_print);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                    return;
                }
                if (this.oleDbConnection1.State == ConnectionState.Closed)
                {
                    this.oleDbConnection1.Open();
                }
                string selectStatement = " select ";
                selectStatement = selectStatement + "\t\tnuseryName ";
                selectStatement = selectStatement + "\tfrom ";
                selectStatement = selectStatement + "\t\tzalveNixInformation ";
                this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                string nurseryName = this.oleDbCommand1.ExecuteScalar().ToString();
                this.oleDbCommand1.Dispose();
                this.oleDbConnection1.Close();
                string printDate = "출력일 : " + DateTime.Now.Year.ToString() + " 년 " + DateTime.Now.Month.ToString() + " 월 " + DateTime.Now.Day + " 일 ";
                this.dw_print.Modify("t_date.text = '" + printDate + "'");
                this.dw_print.Modify("t_name.text = '보육시설 : " + nurseryName + "'");
                if (this.ii_dataType == 0)
                {
                    this.dw_print.Modify("Datawindow.zoom='91'");
                }
                else
                {
                    this.dw_print.Modify("Datawindow.zoom='83'");
                }
                try
                {
                    this.dw_print.PrintDialog();
                }
                catch (Exception)
                {
                    MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n프린터를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void dw_list_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes the remark of every row to reportBudgetMemo, whether or not it was modified. Rows
        /// whose row_status is 'I' are inserted and all others updated; afterwards the amounts are
        /// reloaded.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            string selectStatement = "";
            int year = this.comboBoxYear.SelectedIndex + 2006;
            string budgetType = "";
            // AcceptText first, so a remark still in the edit control is saved too.
            this.dw_list.AcceptText();
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }
            for (int i = 1; i < (this.dw_list.RowCount + 1); i++)
            {
                if (this.dw_list.GetItemString(i, "row_status") == "I")
                {
                    selectStatement = " insert into reportBudgetMemo" + FormZalveNixMain.is_postfix + " ";
                    selectStatement = selectStatement + "\t\t(budgetYear, sCode, budgetType, budgetproof, noteid) ";
                    selectStatement = selectStatement + "\tvalues ";
                    // Values bind by position, so the Add calls must follow the column list:
                    // budgetYear, sCode, budgetType, budgetproof, noteid.
                    selectStatement = selectStatement + "\t\t(?, ?, ?, ?, ?) ";
                    this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.Add("budgetYear", year);
                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    // The type comes from comboBoxDataType's index: 0 gives 'I' and any other
                    // index gives 'O'.
                    if (this.comboBoxDataType.SelectedIndex == 0)
                    {
                        budgetType = "I";
                    }
                    else
                    {
                        budgetType = "O";
                    }
                    this.oleDbCommand1.Parameters.Add("budgetType", budgetType);
                    this.oleDbCommand1.Parameters.Add("budgetproof", this.dw_list.GetItemString(i, "budgetproof"));
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                }
                else
                {
                    selectStatement = " update";
                    selectStatement = selectStatement + "\t\treportBudgetMemo" + FormZalveNixMain.is_postfix + " ";
                    selectStatement = selectStatement + "\tset ";
                    selectStatement = selectStatement + "\t\tbudgetproof = ? ";
                    selectStatement = selectStatement + "\twhere ";
                    selectStatement = selectStatement + "\t\tsCode = ? ";
                    selectStatement = selectStatement + "\t\tand budgetYear = " + year;
                    if (this.comboBoxDataType.SelectedIndex == 0)
                    {
                        selectStatement = selectStatement + "\t\tand budgetType = 'I' ";
                    }
                    else
                    {
                        selectStatement = selectStatement + "\t\tand budgetType = 'O' ";
                    }
                    selectStatement = selectStatement + "\t\tand noteid = ?";
                    this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                    // Parameter order again follows the markers: budgetproof, then sCode, then
                    // noteid.
                    this.oleDbCommand1.Parameters.Add("budgetproof", this.dw_list.GetItemString(i, "budgetproof"));
                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                }
                try
                {
                    // A failing row shows its error and the loop goes on; the success message
                    // below appears either way.
                    this.oleDbCommand1.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
                this.oleDbCommand1.Dispose();
            }
            this.oleDbConnection1.Close();
            MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            // loadDw rereads the remarks, which sets 'N' where memo rows now exist, and clears the
            // modified flags, so FormReportBudget_Activated may reload again.
            this.loadDw();
        }

        /// <summary>
        /// Exports dw_list's current rows as an Excel file through dw_excel, after adding period,
        /// unit and facility headers.
        /// </summary>
        private void buttonSaveExcel_Click(object sender, EventArgs e)
        {
            this.dw_list.AcceptText();
            // The rows are shared before the dialog opens, so a cancelled save still leaves
            // dw_excel showing dw_list's rows.
            this.dw_list.ShareData(this.dw_excel);
            if (this.comboBoxDataType.SelectedIndex == 0)
            {
                this.saveFileDialog1.FileName = "세입결산서";
            }
            else
            {
                this.saveFileDialog1.FileName = "세출결산서";
            }
            if (this.saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                string fileName = this.saveFileDialog1.FileName;
                // A blank file name ends the export without any message.
                if (!fileName.Trim().Equals(""))
                {
                    if (this.oleDbConnection1.State == ConnectionState.Closed)
                    {
                        this.oleDbConnection1.Open();
                    }
                    string selectStatement = " select ";
                    selectStatement = selectStatement + "\t\tnuseryName ";
                    selectStatement = selectStatement + "\tfrom ";
                    selectStatement = selectStatement + "\t\tzalveNixInformation ";
                    this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
                    string nurseryName = this.oleDbCommand1.ExecuteScalar().ToString();
                    this.oleDbCommand1.Dispose();
                    this.oleDbConnection1.Close();
                    int monthFrom = this.comboBoxMonthFrom.SelectedIndex + 1;
                    int monthTo = this.comboBoxMonthTo.SelectedIndex + 1;
                    int year = this.comboBoxYear.SelectedIndex + 2006;
                    // Example: year 2024 with months 3 to 11 gives a period header for 2024 from
                    // month 3 to month 11, taken from the combos as they stand now.
                    this.dw_excel.Modify("t_date.text = '기간 : " + year.ToString() + " 년 " + monthFrom + " 월 ~ " + monthTo.ToString() + " 월'");
                    // The unit label is copied as shown on screen, so the file states the same
                    // unit the amounts were divided by.
                    this.dw_excel.Modify("t_base.text = '" + this.labelBudgetBase.Text + "'");
                    this.dw_excel.Modify("t_name.text = '보육시설 : " + nurseryName + "'");
                    try
                    {
                        // Saves with column headings as UTF-16 little-endian text; any exception
                        // is reported as the file being open and ends the export.
                        this.dw_excel.SaveAs(fileName, FileSaveAsType.Excel, true, FileSaveAsEncoding.UTF16LittleEndian);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("[" + fileName + "] 엑셀 파일이 열려있습니다.\r\n\r\n해당 파일을 우선 닫아주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    MessageBox.Show("[" + fileName + "] 엑셀 파일을 생성하였습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Runs on every activation, not just the first. It rereads the base, rebuilds the rows and
        /// reloads amounts, but only while no row holds an edit not yet saved; then the rows and
        /// the base they are shown in are kept as they are.
        /// </summary>
        private void FormReportBudget_Activated(object sender, EventArgs e)
        {
            // AcceptText first, so a half-typed cell also counts in ModifiedCount.
            this.dw_list.AcceptText();
            // loadDw clears the modified flags, so only edits made since the last load or save
            // stop this reload; readCode's Reset would otherwise discard them.
            if (this.dw_list.ModifiedCount > 0)
            {
                return;
            }
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }
            string selectStatement = " select ";
            selectStatement = selectStatement + "\t\tbudgetBaseMoney ";
            selectStatement = selectStatement + "\tfrom ";
            selectStatement = selectStatement + "\t\tzalveNixInformation ";
            this.oleDbCommand1 = new OleDbCommand(selectStatement, this.oleDbConnection1);
            this.ii_budgetBase = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
            if (this.ii_budgetBase == 1000)
            {
                this.labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
            }
            else
            {
                this.labelBudgetBase.Text = "(단위 금액 : 원)";
            }
            // readCode runs before loadDw here as everywhere else, because loadDw only fills rows
            // that already exist.
            this.readCode(this.ii_dataType);
            if (this.ii_budgetBase == 1000)
            {
                this.ib_budget1000 = true;
            }
            else
            {
                this.ib_budget1000 = false;
            }
            this.loadDw();
        }

        private void comboBoxMonthFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while ib_retrieve is set, so comboBoxYear_SelectedIndexChanged can set both
            // months without a reload for each. The month range changes the income receipts and,
            // through monthTo, the code set that readCode uses.
            if (!this.ib_retrieve)
            {
                this.readCode(this.ii_dataType);
                this.loadDw();
            }
        }

        private void comboBoxMonthTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same as the start-month handler; of the two months, only monthTo affects readCode's
            // choice of code set.
            if (!this.ib_retrieve)
            {
                this.readCode(this.ii_dataType);
                this.loadDw();
            }
        }
    }
}
