/*
 * Shows a settlement report for one year and month range, either for income or for spending, and
 * lets the user edit and save a budgetproof memo for each code. readCode builds one grid row per
 * sub-code from codeTable, then loadDw (loadIncome or loadOutput) fills each row's budget,
 * adjusted budget and recorded amounts from the database, so every reload path calls the two in
 * that order. Every query except those on zalveNixInformation is limited by a noteid parameter
 * taken from FormZalveNixMain.is_password and reads tables whose names end in
 * FormZalveNixMain.is_postfix. The methods share one OleDb connection and one command field, as
 * well as the data type, the unit divisor and a flag that silences combo handlers while code
 * changes them. Printing and Excel export reuse the grid's rows through ShareData with hidden
 * DataWindows.
 */
namespace zalveNix
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Sybase.DataWindow;

    /// <summary>
    /// Holds one visible grid, dw_list, and two hidden DataWindows that borrow its rows through
    /// ShareData: dw_print for the printer and dw_excel for the spreadsheet file.
    /// </summary>
    public class FormReportBudgetOutput : Form
    {
        /// <summary>
        /// Any value other than 0 takes the spending path in loadDw, readCode, the memo save and
        /// printing. The constructor that takes a type copies it here and into the hidden type
        /// combo.
        /// </summary>
        private int ii_dataType = 0;                // 0: 세입결산서, 1: 세출결산서
        private int ii_budgetIncome = 0;            // 세입 예산 합계
        /// <summary>
        /// Divisor applied to amounts read from noteData in the loads. It starts at 1, so the load
        /// started by the Load handler uses plain won. FormReportBudgetOutput_Activated then
        /// replaces it with budgetBaseMoney and reloads.
        /// </summary>
        private int ii_budgetBase = 1;              // 예산 기준 단위
        private bool ib_budget1000 = false;         // 예산을 1000 단위로
        /// <summary>
        /// While true, the month and type combo handlers return at once, so code that sets several
        /// combos in a row reloads once rather than once per change. The year handler does not look
        /// at it.
        /// </summary>
        private bool ib_retrieve = false;           // 자료를 읽중일때..
        private bool ib_outputBudgetChk = false;    // 출력 예산을 체크했는지 여부

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Rows come from readCode and their amounts from loadDw. It is the only DataWindow the
        /// user edits.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_list;
        /// <summary>
        /// Each operation opens it only when Closed and closes it when done. calculRemain never
        /// opens it, so it must be called while loadIncome holds it open.
        /// </summary>
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        /// <summary>
        /// Reassigned to a new command for every query and disposed after it, so no command
        /// outlives the statement it ran.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBoxDataType;
        private System.Windows.Forms.Button buttonPrint;
        /// <summary>
        /// Hidden. buttonPrint_Click and batchPrint point it at a print layout and share dw_list's
        /// rows into it.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_print;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button buttonSaveExcel;
        private System.Windows.Forms.Label labelBudgetBase;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox comboBoxMonthTo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxMonthFrom;
        /// <summary>
        /// Placed at (2000, 2000), outside the 1012 by 612 panel, so it never shows.
        /// buttonSaveExcel_Click shares dw_list's rows into it and saves it as a spreadsheet.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_excel;

        /// <summary>
        /// Opens the report for income, since ii_dataType stays 0 and the hidden type combo keeps
        /// no selection.
        /// </summary>
        public FormReportBudgetOutput()
        {
            // Windows Form 디자이너 지원에 필요합니다.
            InitializeComponent();

            String ls_currentDir = Application.StartupPath;

            // Takes the connection string held by the main form, so the main form must set it
            // before this form is built.
            this.oleDbConnection1.ConnectionString = zalveNix.FormZalveNixMain.is_cs;

            // The library path is set again at run time, replacing the designer path, so
            // zalvenix.pbl must sit in the startup folder.
            this.dw_list.LibraryList = ls_currentDir + "\\zalvenix.pbl";
            // The designer's DataWindow objects are replaced here, and dw_list and dw_excel get
            // separate layouts for the screen and the spreadsheet.
            this.dw_list.DataWindowObject = "dw_report_budgetOutput";
            this.dw_excel.LibraryList = ls_currentDir + "\\zalvenix.pbl";
            this.dw_excel.DataWindowObject = "dw_report_budgetOutput_excel";

            this.ib_retrieve = true;
            this.ii_dataType = 0;
            this.ib_retrieve = false;
        }

        /// <summary>
        /// ai_dataType must be 0 or 1, the two items of the type combo. Any larger value makes the
        /// SelectedIndex assignment below throw.
        /// </summary>
        public FormReportBudgetOutput(int ai_dataType)
        {
            // Windows Form 디자이너 지원에 필요합니다.
            InitializeComponent();

            String ls_currentDir = Application.StartupPath;

            this.oleDbConnection1.ConnectionString = zalveNix.FormZalveNixMain.is_cs;

            this.dw_list.LibraryList = ls_currentDir + "\\zalvenix.pbl";
            this.dw_list.DataWindowObject = "dw_report_budgetOutput";
            this.dw_excel.LibraryList = ls_currentDir + "\\zalvenix.pbl";
            this.dw_excel.DataWindowObject = "dw_report_budgetOutput_excel";

            // Setting the combo fires comboBoxDataType_SelectedIndexChanged, which would read
            // codes and load rows before a year is chosen. The flag makes that handler return at
            // once, and the Load handler does the first read.
            this.ib_retrieve = true;
            this.ii_dataType = ai_dataType;
            this.comboBoxDataType.SelectedIndex = ai_dataType;
            this.ib_retrieve = false;
        }

        /// <summary>
        /// 사용되고 있는 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the component container. The base call then disposes
            // the form and its controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메소드입니다.
        /// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormReportBudgetOutput));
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
            this.dw_print = new Sybase.DataWindow.DataWindowControl();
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
            this.buttonSaveExcel.Location = new System.Drawing.Point(350, 8);
            this.buttonSaveExcel.Name = "buttonSaveExcel";
            this.buttonSaveExcel.Size = new System.Drawing.Size(69, 22);
            this.buttonSaveExcel.TabIndex = 10;
            this.buttonSaveExcel.Text = "엑셀 저장";
            this.buttonSaveExcel.Click += new System.EventHandler(this.buttonSaveExcel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Location = new System.Drawing.Point(279, 8);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(69, 22);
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
            this.buttonPrint.Location = new System.Drawing.Point(210, 8);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(67, 22);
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
            this.comboBoxDataType.Location = new System.Drawing.Point(865, 18);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(95, 20);
            this.comboBoxDataType.TabIndex = 6;
            this.comboBoxDataType.Visible = false;
            this.comboBoxDataType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataType_SelectedIndexChanged);
            // 
            // labelBudgetBase
            // 
            this.labelBudgetBase.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
            this.labelBudgetBase.Location = new System.Drawing.Point(843, 13);
            this.labelBudgetBase.Name = "labelBudgetBase";
            this.labelBudgetBase.Size = new System.Drawing.Size(134, 18);
            this.labelBudgetBase.TabIndex = 2;
            this.labelBudgetBase.Text = "(단위 금액 : 1 원)";
            this.labelBudgetBase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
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
            this.panel1.Controls.Add(this.comboBoxDataType);
            this.panel1.Controls.Add(this.labelBudgetBase);
            this.panel1.Controls.Add(this.comboBoxYear);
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
            this.comboBoxMonthTo.TabIndex = 16;
            this.comboBoxMonthTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonthTo_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(133, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 23);
            this.label1.TabIndex = 15;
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
            this.comboBoxMonthFrom.TabIndex = 14;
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
            this.dw_excel.Size = new System.Drawing.Size(134, 380);
            this.dw_excel.TabIndex = 3;
            // 
            // FormReportBudgetOutput
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1012, 654);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dw_print);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormReportBudgetOutput";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "세출 결산서";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormBudgetInput_Load);
            this.Activated += new System.EventHandler(this.FormReportBudgetOutput_Activated);
            this.groupBox2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void groupBox1_Enter(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Enter commits the cell being typed into the DataWindow buffer, so the value is in place
        /// before the next cell takes focus.
        /// </summary>
        private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ( e.KeyCode == Keys.Enter )
            {
                dw_list.AcceptText();
            }
        }

        /// <summary>
        /// The year list starts at 2006, so the index is the current year minus 2006; for 2024 that
        /// is 18. Setting it fires comboBoxYear_SelectedIndexChanged, which reads codes and loads
        /// the rows. A year outside 2006 to 2099 gives an index the list cannot take, and the
        /// assignment throws.
        /// </summary>
        private void FormBudgetInput_Load(object sender, System.EventArgs e)
        {
            this.comboBoxYear.SelectedIndex = DateTime.Now.Year - 2006;
        }

        /// <summary>
        /// Fills amounts into rows that readCode has already built. Every caller here runs readCode
        /// first, because both loads walk dw_list's existing rows and add none.
        /// </summary>
        private void loadDw()
        {
            if (this.ii_dataType == 0)
                loadIncome();
            else
                loadOutput();
        }

        /// <summary>
        /// For each row, sets budget to the base spending budget and prevbudget to that budget
        /// after the latest supplementary amount and any later transfers between codes. It sets
        /// increase and realincrease to the spending recorded in noteData for the chosen months. It
        /// opens the connection itself and runs several queries for each row.
        /// </summary>
        private void loadOutput()
        {
            String ls_sql = "";

            int ii_year = this.comboBoxYear.SelectedIndex + 2006;
            double li_budget;
            double li_prevBudget;
            double li_diff;
            int li_budgetAddStep = 0;
            int li_money = 0;

            int li_fromMonth = this.comboBoxMonthFrom.SelectedIndex + 1;
            int li_toMonth   = this.comboBoxMonthTo.SelectedIndex + 1;
            // Bounds are built as yyyymmdd text with day 00 and day 32, so every real day of the
            // chosen months falls between them. Month 3 of 2012 first gives 2012300, seven
            // characters long, and is rebuilt as 20120300; month 12 gives 20121232 at once.
            String ls_fromDate = ii_year.ToString() + li_fromMonth.ToString() + "00";
            if (ls_fromDate.Length == 7)
                ls_fromDate = ii_year.ToString() + "0" + li_fromMonth.ToString() + "00";
            String ls_toDate   = ii_year.ToString() + li_toMonth.ToString() + "32";
            if (ls_toDate.Length == 7)
                ls_toDate = ii_year.ToString() + "0" + li_toMonth.ToString() + "32";

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
            // DataWindow rows are numbered from 1, so the loop runs up to RowCount inclusive. With
            // no rows the loop does nothing, but the connection is still opened and closed.
            for ( int i=1; i < (this.dw_list.RowCount+1); i++ )
            {
                // Each row is cleared first, so a failed or empty query below leaves zeros or
                // blanks rather than the values of the previous load.
                this.dw_list.SetItemDouble(i, "budget", 0);
                this.dw_list.SetItemDouble(i, "prevBudget", 0);
                this.dw_list.SetItemDouble(i, "increase", 0);
                this.dw_list.SetItemString(i, "budgetproof", "");
                this.dw_list.SetItemDouble(i, "biindex",0);

                ls_sql  = " select ";
                ls_sql += "\t\tbudgetproof ";
                ls_sql += "\tfrom ";
                ls_sql += "\t\treportBudgetMemo" + FormZalveNixMain.is_postfix + " ";
                ls_sql += "\twhere ";
                ls_sql += "\t\tsCode = ? ";
                ls_sql += "\t\tand budgetYear = " + ii_year.ToString();
                ls_sql += "\t\tand budgetType = 'O' ";
                ls_sql += "\t\tand noteid = ?";
                oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                // With no memo for this code, ExecuteScalar returns null and ToString throws. The
                // catch then shows a blank and leaves row_status untouched. A memo that is found
                // marks the row N, which buttonSave_Click saves as an update.
                try
                {
                    this.dw_list.SetItemString(i, "budgetproof", oleDbCommand1.ExecuteScalar().ToString());
                    this.dw_list.SetItemString(i, "row_status", "N");
                }
                catch (Exception e)
                {
                    this.dw_list.SetItemString(i, "budgetproof", " ");
                }
                oleDbCommand1.Dispose();

                ls_sql  = " select ";
                ls_sql += "\t\tbiindex, budget, budgetProof ";
                ls_sql += "\tfrom ";
                ls_sql += "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql += "\twhere ";
                ls_sql += "\t\tsCode = ? ";
                ls_sql += "\t\tand budgetYear = " + ii_year.ToString();
                ls_sql += "\t\tand noteid = ?";
                oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                // If several rows match, the last one read wins. With none, budget stays 0 and
                // biindex keeps the 0 set above. GetInt32 needs integer columns and throws on a
                // null value, and nothing here catches that.
                OleDbDataReader dr = oleDbCommand1.ExecuteReader();
                li_budget = 0;
                li_prevBudget = 0;
                li_diff = 0;
                while (dr.Read())
                {
                    this.dw_list.SetItemDouble(i, "biindex",dr.GetInt32(0));
                    li_budget = dr.GetInt32(1);
                }
                dr.Close();
				oleDbCommand1.Dispose();
                this.dw_list.SetItemDouble(i, "budget", li_budget);
                // prevbudget starts from the base budget and is then changed by the supplementary
                // step and the transfers below.
                li_prevBudget = li_budget;

                li_budgetAddStep = 0;
                // Reads the highest step and the latest date among all supplementary entries of
                // the year, across every code and not only this row's code.
                ls_sql  = " select ";
                ls_sql += "\t\tmax(budgetStep), max(budgetDate) ";
                ls_sql += "\tfrom ";
                ls_sql += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql += "\twhere ";
                ls_sql += "\t\tbudgetYear = " + ii_year.ToString();
                ls_sql += "\t\tand noteid = ?";
                oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                li_money = 0;
                li_budgetAddStep = 0;
                dr = oleDbCommand1.ExecuteReader();
                // Stays 00000000 when no supplementary entry exists, so the transfer queries below
                // then count every transfer of the year.
                String ls_lastRetrieCompleteDate = "00000000";
                while (dr.Read())
                {
                    // An aggregate over no rows still returns one row of nulls. That case keeps
                    // step 0 and leaves the date at its default.
                    if (dr.IsDBNull(0))
                    {
                        li_budgetAddStep = 0;
                        break;
                    }
                    li_budgetAddStep = dr.GetInt32(0);
                    ls_lastRetrieCompleteDate = dr.GetString(1);
                    // In 2012, when the latest supplementary date is on or after 20120300 and the
                    // report ends in January or February, the step is cleared and no supplementary
                    // amount is used. The date is still kept: with a latest date of 20120415 and
                    // an end month of 2, the step becomes 0, and transfers count only after
                    // 20120415. budgetDate must be all digits for Convert.ToInt32.
                    if (Convert.ToInt32(ls_lastRetrieCompleteDate) >= 20120300 && ii_year == 2012 && li_toMonth < 3)
                        li_budgetAddStep = 0;
                }
                dr.Close();
                oleDbCommand1.Dispose();

                if (li_budgetAddStep > 0)
                {
                    ls_sql  = " select ";
                    ls_sql += "\t\tbudget ";
                    ls_sql += "\tfrom ";
                    ls_sql += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\twhere ";
                    ls_sql += "\t\tbudgetYear = " + ii_year.ToString();
                    ls_sql += "\t\tand noteid = ?";
                    ls_sql += "\t\tand sCode = ? ";
                    ls_sql += "\t\tand budgetStep = " + li_budgetAddStep.ToString();
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    try
                    {
                        // The latest supplementary amount goes into prevbudget, while the budget
                        // column keeps the base budget. With no entry for this code ExecuteScalar
                        // returns null, and a DBNull amount throws; both keep the base budget.
                        object lo_budget = oleDbCommand1.ExecuteScalar();
                        if (lo_budget != null) li_prevBudget = Convert.ToInt32(lo_budget);
                    }
                    catch (Exception e)
                    {
                        String ll = e.Message;
                    }
                    oleDbCommand1.Dispose();
                }

                // 전용 소요 금액
                ls_sql  = " select ";
                // Transfers out of this code lower prevbudget when they are dated within the year,
                // compared as text, and after the latest supplementary date. For a prevbudget of
                // 1,000,000, a transfer out of 200,000 and a transfer in of 50,000 give 850,000.
                ls_sql += "\t\tfromChange ";
                ls_sql += "\tfrom ";
                ls_sql += "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql += "\twhere ";
                ls_sql += "\t\tfromSCode = ? ";
                ls_sql += "\t\tand (changeDate between '" + ii_year.ToString() + "0000' and '" + ii_year.ToString() + "9999') ";
                ls_sql += "\t\tand changeDate > '" + ls_lastRetrieCompleteDate + "' ";
                ls_sql += "\t\tand noteid = ?";
                oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                oleDbCommand1.Parameters.Add("fromSCode", this.dw_list.GetItemString(i, "sCode"));
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                dr = oleDbCommand1.ExecuteReader();
                li_diff = 0;
                while (dr.Read())
                {
                    // Only positive amounts count. A null amount makes GetInt32 throw, and the
                    // catch skips that row.
                    try
                    {
                        li_diff = dr.GetInt32(0);
                        if (li_diff > 0)
                            li_prevBudget -= li_diff;
                    }
                    catch (Exception e)
                    {
                        String ll = e.Message;
                    }
                }
                dr.Close();
                oleDbCommand1.Dispose();

                // 전용 증가
                li_diff = 0;
                // Transfers into this code raise prevbudget under the same date rules.
                ls_sql  = " select ";
                ls_sql += "\t\ttoChange ";
                ls_sql += "\tfrom ";
                ls_sql += "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql += "\twhere ";
                ls_sql += "\t\ttoSCode = ? ";
                ls_sql += "\t\tand (changeDate between '" + ii_year.ToString() + "0000' and '" + ii_year.ToString() + "9999') ";
                ls_sql += "\t\tand changeDate > '" + ls_lastRetrieCompleteDate + "' ";
                ls_sql += "\t\tand noteid = ?";
                oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                oleDbCommand1.Parameters.Add("toSCode", this.dw_list.GetItemString(i, "sCode"));
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                dr = oleDbCommand1.ExecuteReader();
                while (dr.Read())
                {
                    try
                    {
                        li_diff = dr.GetInt32(0);
                        if (li_diff > 0)
                            li_prevBudget += li_diff;
                    }
                    catch (Exception e)
                    {
                        String ll = e.Message;
                    }
                }
                dr.Close();
                oleDbCommand1.Dispose();

                // True except for 2012 when the range starts in January or February and ends in
                // March or later. For 2012, months 1 to 12 take the else branch, while 1 to 2 and
                // 3 to 12 stay here.
                if (ii_year != 2012 || (ii_year == 2012 && li_toMonth < 3 || ii_year == 2012 && li_fromMonth > 2 ))
                {
                    ls_sql  = " select ";
                    ls_sql += "\t\tsum (noteMoney) ";
                    ls_sql += "\tfrom ";
                    ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\twhere ";
                    ls_sql += "\t\tsCode = ? ";
                    ls_sql += "\t\tand dataType = '2' ";
                    ls_sql += "\t\tand minus = 'N' ";
                    ls_sql += "\t\tand noteid = ?";
                    // noteDateYear, noteDateMonth and noteDateDay are joined and compared as text
                    // with the eight-character bounds built above.
                    ls_sql += "\t\tand noteDateYear + noteDateMonth + noteDateDay between '" + ls_fromDate + "' and '" + ls_toDate + "' ";
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    li_diff = 0;
                    try
                    {
                        li_diff = Convert.ToDouble(oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception e)
                    {
                        String ll = e.Message;
                        li_diff = 0;
                    }
                    oleDbCommand1.Dispose();

                    ls_sql  = " select ";
                    ls_sql += "\t\tsum (noteMoney) ";
                    ls_sql += "\tfrom ";
                    ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\twhere ";
                    ls_sql += "\t\tsCode = ? ";
                    ls_sql += "\t\tand dataType = '2' ";
                    ls_sql += "\t\tand minus = 'Y' ";
                    ls_sql += "\t\tand noteid = ?";
                    ls_sql += "\t\tand noteDateYear + noteDateMonth + noteDateDay between '" + ls_fromDate + "' and '" + ls_toDate + "' ";
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        li_diff -= Convert.ToDouble(oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception e2)
                    {
                        String ll = e2.Message;
                    }
                    oleDbCommand1.Dispose();

                    // Only the noteData amount is divided, and budget and prevbudget are written
                    // as read. With a base of 1000, 280,000 becomes 280.
                    li_diff = li_diff/this.ii_budgetBase;
                }
                else
                {
                    // Splits the range at the end of February. The part up to 20120299 reads
                    // noteData under the code ids chosen below. The part from 20120300 reads it
                    // under the row's own code. The two sums are added.
                    String ls_sCode = this.dw_list.GetItemString(i, "sCode");
                    // OleDb binds ? placeholders by position. The queries for 132 to 135 carry
                    // their codes as literals and keep only the noteid placeholder, so an added
                    // sCode parameter would bind to noteid.
                    bool lb_sCodeParam = ls_sCode != "132" && ls_sCode != "133" && ls_sCode != "134" && ls_sCode != "135";

                    // The range start is rebuilt the same way as above. The end is fixed at
                    // 20120299, past any February day.
                    ls_fromDate = ii_year.ToString() + li_fromMonth.ToString() + "00";
                    if (ls_fromDate.Length == 7)
                        ls_fromDate = ii_year.ToString() + "0" + li_fromMonth.ToString() + "00";
                    ls_toDate   = ii_year.ToString() + "0299";

                    ls_sql  = " select ";
                    ls_sql += "\t\tsum (noteMoney) ";
                    ls_sql += "\tfrom ";
                    ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\twhere ";
                    // Row 132 sums codes 132, 133 and 134. Rows 133, 134 and 135 read 135, 136 and
                    // 137. Any other row reads its own code through the parameter. The same choice
                    // is repeated for the Y query below, and the two must stay equal.
                    if ( this.dw_list.GetItemString(i, "sCode") == "132" )
                        ls_sql += "\t\t(sCode = '132' or sCode = '133' or sCode = '134') ";
					else if ( this.dw_list.GetItemString(i, "sCode") == "133" )
						ls_sql += "\t\tsCode = '135' ";
					else if ( this.dw_list.GetItemString(i, "sCode") == "134" )
						ls_sql += "\t\tsCode = '136' ";
					else if ( this.dw_list.GetItemString(i, "sCode") == "135" )
						ls_sql += "\t\tsCode = '137' ";
					else
                        ls_sql += "\t\tsCode = ?";
                    ls_sql += "\t\tand dataType = '2' ";
                    ls_sql += "\t\tand minus = 'N' ";
                    ls_sql += "\t\tand noteid = ?";
                    ls_sql += "\t\tand noteDateYear + noteDateMonth + noteDateDay between '" + ls_fromDate + "' and '" + ls_toDate + "' ";
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    if ( lb_sCodeParam )
                        oleDbCommand1.Parameters.Add("sCode", ls_sCode);
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    li_diff = 0;
                    try
                    {
                        li_diff = Convert.ToDouble(oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception e)
                    {
                        String ll = e.Message;
                        li_diff = 0;
                    }
                    oleDbCommand1.Dispose();

                    ls_sql  = " select ";
                    ls_sql += "\t\tsum (noteMoney) ";
                    ls_sql += "\tfrom ";
                    ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\twhere ";
                    if ( this.dw_list.GetItemString(i, "sCode") == "132" )
                        ls_sql += "\t\t(sCode = '132' or sCode = '133' or sCode = '134') ";
					else if ( this.dw_list.GetItemString(i, "sCode") == "133" )
						ls_sql += "\t\tsCode = '135' ";
					else if ( this.dw_list.GetItemString(i, "sCode") == "134" )
						ls_sql += "\t\tsCode = '136' ";
					else if ( this.dw_list.GetItemString(i, "sCode") == "135" )
						ls_sql += "\t\tsCode = '137' ";
					else
                        ls_sql += "\t\tsCode = ?";
                    ls_sql += "\t\tand dataType = '2' ";
                    ls_sql += "\t\tand minus = 'Y' ";
                    ls_sql += "\t\tand noteid = ?";
                    ls_sql += "\t\tand noteDateYear + noteDateMonth + noteDateDay between '" + ls_fromDate + "' and '" + ls_toDate + "' ";
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    if ( lb_sCodeParam )
                        oleDbCommand1.Parameters.Add("sCode", ls_sCode);
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        li_diff -= Convert.ToDouble(oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception e2)
                    {
                        String ll = e2.Message;
                    }
                    oleDbCommand1.Dispose();

                    // The second part starts at 20120300 and ends at the end month, built as
                    // before; with month 12 that is 20121232.
                    ls_fromDate = ii_year.ToString() + "0300";
                    ls_toDate   = ii_year.ToString() + li_toMonth.ToString() + "32";
                    if (ls_toDate.Length == 7)
                        ls_toDate = ii_year.ToString() + "0" + li_toMonth.ToString() + "32";
                    #region 
                    ls_sql  = " select ";
                    ls_sql += "\t\tsum (noteMoney) ";
                    ls_sql += "\tfrom ";
                    ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\twhere ";
                    ls_sql += "\t\tsCode = ? ";
                    ls_sql += "\t\tand dataType = '2' ";
                    ls_sql += "\t\tand minus = 'N' ";
                    ls_sql += "\t\tand noteid = ?";
                    ls_sql += "\t\tand noteDateYear + noteDateMonth + noteDateDay between '" + ls_fromDate + "' and '" + ls_toDate + "' ";
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        // Added to the first part. With a first part of 100,000, an N sum of
                        // 250,000 and a Y sum of 30,000 here, the total is 320,000.
                        li_diff += Convert.ToDouble(oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception e)
                    {
                        String ll = e.Message;
                        // A failed or empty sum adds nothing and keeps the first part.
                        li_diff += 0;
                    }
                    oleDbCommand1.Dispose();

                    ls_sql  = " select ";
                    ls_sql += "\t\tsum (noteMoney) ";
                    ls_sql += "\tfrom ";
                    ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\twhere ";
                    ls_sql += "\t\tsCode = ? ";
                    ls_sql += "\t\tand dataType = '2' ";
                    ls_sql += "\t\tand minus = 'Y' ";
                    ls_sql += "\t\tand noteid = ?";
                    ls_sql += "\t\tand noteDateYear + noteDateMonth + noteDateDay between '" + ls_fromDate + "' and '" + ls_toDate + "' ";
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        li_diff -= Convert.ToDouble(oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception e2)
                    {
                        String ll = e2.Message;
                    }
                    oleDbCommand1.Dispose();
                    #endregion

                    li_diff = li_diff/this.ii_budgetBase;
                }

                // increase and realincrease both receive the same spending amount here. Only
                // dw_list_EditChanged makes increase differ, by storing it as an absolute value.
                this.dw_list.SetItemDouble(i, "increase", li_diff);
                this.dw_list.SetItemDouble(i, "realincrease", li_diff);
                this.dw_list.SetItemDouble(i, "prevbudget", li_prevBudget);
            }
            this.oleDbConnection1.Close();
            // Marks every row as unmodified, so the values written by this load are not counted as
            // edits and FormReportBudgetOutput_Activated may reload later.
            this.dw_list.ResetUpdateStatus();
        }
			
        /// <summary>
        /// Carry-over from earlier years: income (dataType 1) N less Y, minus spending (dataType 2)
        /// N less Y, over every year before ai_year. Income of 10,000,000 N and 500,000 Y, with
        /// spending of 8,000,000 N and 200,000 Y, gives 9,500,000 − 7,800,000 = 1,700,000. It never
        /// opens the connection.
        /// </summary>
        private long calculRemain(int ai_year)
        {
            String ls_sql = "";
            long   ll_retrundMoney = 0;

            ls_sql  = " select ";
            ls_sql += "\t\tsum (noteMoney) ";
            ls_sql += "\tfrom ";
            ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "\twhere ";
            // noteDateYear is compared as text with the four-digit year, which orders four-digit
            // years correctly.
            ls_sql += "\t\tnoteDateYear  < '" + ai_year.ToString() + "' ";
            ls_sql += "\t\tand dataType = '1' ";
            ls_sql += "\t\tand minus = 'N' ";
            ls_sql += "\t\tand noteid = ?";
            oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                ll_retrundMoney = Convert.ToInt64(oleDbCommand1.ExecuteScalar());
            }
            catch (Exception e)
            {
                String ll = e.Message;
                // An empty first sum starts the total at 0. Later empty sums leave the total as it
                // is.
                ll_retrundMoney = 0;
            }
            oleDbCommand1.Dispose();

            ls_sql  = " select ";
            ls_sql += "\t\tsum (noteMoney) ";
            ls_sql += "\tfrom ";
            ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "\twhere ";
            ls_sql += "\t\tnoteDateYear < '" + ai_year.ToString() + "' ";
            ls_sql += "\t\tand dataType = '1' ";
            ls_sql += "\t\tand minus = 'Y' ";
            ls_sql += "\t\tand noteid = ?";
            oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                ll_retrundMoney -= Convert.ToInt64(oleDbCommand1.ExecuteScalar());
            }
            catch (Exception e2)
            {
                String ll = e2.Message;
            }
            oleDbCommand1.Dispose();

            ls_sql  = " select ";
            ls_sql += "\t\tsum (noteMoney) ";
            ls_sql += "\tfrom ";
            ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "\twhere ";
            ls_sql += "\t\tnoteDateYear < '" + ai_year.ToString() + "' ";
            ls_sql += "\t\tand dataType = '2' ";
            ls_sql += "\t\tand minus = 'N' ";
            ls_sql += "\t\tand noteid = ?";
            oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                ll_retrundMoney -= Convert.ToInt64(oleDbCommand1.ExecuteScalar());
            }
            catch (Exception e3)
            {
                String ll = e3.Message;
            }
            oleDbCommand1.Dispose();

            ls_sql  = " select ";
            ls_sql += "\t\tsum (noteMoney) ";
            ls_sql += "\tfrom ";
            ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "\twhere ";
            ls_sql += "\t\tnoteDateYear < '" + ai_year.ToString() + "' ";
            ls_sql += "\t\tand dataType = '2' ";
            ls_sql += "\t\tand minus = 'Y' ";
            ls_sql += "\t\tand noteid = ?";
            oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                // Added, because the spending total is N less Y and that whole total is
                // subtracted.
                ll_retrundMoney += Convert.ToInt64(oleDbCommand1.ExecuteScalar());
            }
            catch (Exception e4)
            {
                String ll = e4.Message;
            }
            oleDbCommand1.Dispose();

            return ll_retrundMoney;
        }

        /// <summary>
        /// For each row, sets budget to the base income budget or to the latest supplementary
        /// step's amount. It sets prevbudget to the income recorded in noteData for the year,
        /// divided by ii_budgetBase, and increase to the difference between the two. The month
        /// combos play no part here, so income always covers the full year.
        /// </summary>
        private void loadIncome()
        {
            String ls_sql = "";

            int ii_year = this.comboBoxYear.SelectedIndex + 2006;
            double li_budget;
            double li_prevBudget;
            double li_diff;
            int li_money = 0;

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
            for ( int i=1; i < (this.dw_list.RowCount+1); i++ )
            {
                this.dw_list.SetItemDouble(i, "budget", 0);
                this.dw_list.SetItemDouble(i, "prevBudget", 0);
                this.dw_list.SetItemDouble(i, "increase", 0);
                this.dw_list.SetItemString(i, "budgetproof", "");
                this.dw_list.SetItemDouble(i, "biindex",0);

                ls_sql  = " select ";
                ls_sql += "\t\tbudgetproof ";
                ls_sql += "\tfrom ";
                ls_sql += "\t\treportBudgetMemo" + FormZalveNixMain.is_postfix + " ";
                ls_sql += "\twhere ";
                ls_sql += "\t\tsCode = ? ";
                ls_sql += "\t\tand budgetYear = " + ii_year.ToString();
                ls_sql += "\t\tand budgetType = 'I' ";
                ls_sql += "\t\tand noteid = ?";
                oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                try
                {
                    this.dw_list.SetItemString(i, "budgetproof", oleDbCommand1.ExecuteScalar().ToString());
                    this.dw_list.SetItemString(i, "row_status", "N");
                }
                catch (Exception e)
                {
                    this.dw_list.SetItemString(i, "budgetproof", " ");
                }
                // A row with an existing memo row, even a blank one, is marked "N", as in the
                // spending load.
                if (this.dw_list.GetItemString(i, "budgetproof").Trim() != "")
                    this.dw_list.SetItemString(i, "row_status", "N");
                oleDbCommand1.Dispose();

                ls_sql  = " select ";
                ls_sql += "\t\tbiindex, budget, budgetProof ";
                ls_sql += "\tfrom ";
                ls_sql += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql += "\twhere ";
                ls_sql += "\t\tsCode = ? ";
                ls_sql += "\t\tand budgetYear = " + ii_year.ToString();
                ls_sql += "\t\tand noteid = ?";
                oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                OleDbDataReader dr = oleDbCommand1.ExecuteReader();
                li_budget = 0;
                li_prevBudget = 0;
                li_diff = 0;
                while (dr.Read())
                {
                    this.dw_list.SetItemDouble(i, "biindex",dr.GetInt32(0));
                    li_budget = dr.GetInt32(1);
                }
                dr.Close();
				oleDbCommand1.Dispose();

                // Reads the latest supplementary step across all codes of the year. With none, max
                // returns DBNull, Convert.ToInt32 throws, and the step stays 0. Unlike loadOutput,
                // there is no 2012 month rule here.
                ls_sql  = " select ";
                ls_sql += "\t\tmax(budgetStep) ";
                ls_sql += "\tfrom ";
                ls_sql += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql += "\twhere ";
                ls_sql += "\t\tbudgetYear = " + ii_year.ToString();
                ls_sql += "\t\tand noteid = ?";
                oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                li_money = 0;
                try
                {
                    li_money = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                }
                catch (Exception e)
                {
                    li_money = 0;
                }
                oleDbCommand1.Dispose();
                if (li_money > 0)
                {
                    ls_sql  = " select ";
                    ls_sql += "\t\tbudget ";
                    ls_sql += "\tfrom ";
                    ls_sql += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\twhere ";
                    ls_sql += "\t\tbudgetYear = " + ii_year.ToString();
                    ls_sql += "\t\tand noteid = ?";
                    ls_sql += "\t\tand sCode = ? ";
                    ls_sql += "\t\tand budgetStep = " + li_money.ToString();
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    try
                    {
                        // For income the latest supplementary budget replaces the budget column
                        // itself. A missing row or a failed read keeps the base budget.
                        object lo_budget = oleDbCommand1.ExecuteScalar();
                        if (lo_budget != null) li_budget = Convert.ToInt32(lo_budget);
                    }
                    catch (Exception e)
                    {
                        String ll = e.Message;
                    }
                    oleDbCommand1.Dispose();
                }

				// readCode builds scodetext as the code, a space and its name, so this row is
				// found only when both match this text exactly.
				if ( this.dw_list.GetItemString(i, "scodetext") == "611 전년도이월금" )
				{
					// The carry-over comes back as a long. Convert.ToInt32 throws on a total
					// outside the Int32 range, and nothing here catches it.
					li_prevBudget = Convert.ToInt32(this.calculRemain(ii_year));
				}
				else
				{
					// Income entries (dataType 1) of the chosen year only, N less Y. An empty N
					// sum gives 0, and an empty Y sum leaves the total unchanged.
					ls_sql  = " select ";
					ls_sql += "\t\tsum (noteMoney) ";
					ls_sql += "\tfrom ";
					ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "\twhere ";
					ls_sql += "\t\tsCode = ? ";
					ls_sql += "\t\tand dataType = '1' ";
					ls_sql += "\t\tand noteDateYear = '" + ii_year.ToString() + "'";
					ls_sql += "\t\tand minus = 'N' ";
					ls_sql += "\t\tand noteid = ?";
					oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						li_prevBudget = Convert.ToDouble(oleDbCommand1.ExecuteScalar());
					}
					catch (Exception e)
					{
						String ll = e.Message;
						li_prevBudget = 0;
					}
					oleDbCommand1.Dispose();

					ls_sql  = " select ";
					ls_sql += "\t\tsum (noteMoney) ";
					ls_sql += "\tfrom ";
					ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "\twhere ";
					ls_sql += "\t\tsCode = ? ";
					ls_sql += "\t\tand dataType = '1' ";
					ls_sql += "\t\tand noteDateYear = '" + ii_year.ToString() + "'";
					ls_sql += "\t\tand minus = 'Y' ";
					ls_sql += "\t\tand noteid = ?";
					oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						li_prevBudget -= Convert.ToDouble(oleDbCommand1.ExecuteScalar());
					}
					catch (Exception e)
					{
						String ll = e.Message;
					}
					oleDbCommand1.Dispose();
				}
				// The result of either branch is divided, but budget is not. With a base of 1000,
				// 4,200,000 of income becomes 4,200.
				li_prevBudget = li_prevBudget/this.ii_budgetBase;

                // A budget of 5,000 and income of 4,200 give 800. Income above the budget gives a
                // negative value.
                li_diff = li_budget - li_prevBudget;

                this.dw_list.SetItemDouble(i, "increase", li_diff);
                this.dw_list.SetItemDouble(i, "realincrease", li_diff);
                this.dw_list.SetItemDouble(i, "budget", li_budget);
                this.dw_list.SetItemDouble(i, "prevbudget", li_prevBudget);
            }
            this.oleDbConnection1.Close();
            this.dw_list.ResetUpdateStatus();
        }

        /// <summary>
        /// Rebuilds dw_list's rows from codeTable: one row per sub-code, with its LCode and MCode
        /// names looked up from two earlier queries. Amount columns are left for loadDw, so every
        /// caller runs loadDw after this. An ai_dataType of 0 picks income codes, and any other
        /// value picks spending codes.
        /// </summary>
        public void readCode(int ai_dataType)
        {
            String ls_sql = "";
            String ls_code = "";
            String ls_text = "";
            int li_index = 0;
            int li_row = 0;
            int ii_year = this.comboBoxYear.SelectedIndex + 2006;
            // The end month takes part only in choosing the code set below.
            int ii_month = this.comboBoxMonthTo.SelectedIndex + 1;

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();

            // Parallel lists: the name at index k belongs to the code at index k. LCode and MCode
            // entries share one list, so IndexOf returns the first entry for a code string that
            // appears in both.
            System.Collections.ArrayList al_code = new System.Collections.ArrayList();
            System.Collections.ArrayList al_codeText = new System.Collections.ArrayList();

            ls_sql  = " select ";
            ls_sql += "\t\tLCode, LCodeText ";
            ls_sql += " from ";
            ls_sql += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "\twhere ";
            ls_sql += "\t\tnoteid = ? and ";
			// The code set depends on the period. Before 2010 it uses '2009', and 2010 and 2011
			// use '2010'. In 2012, an end month of January or February still uses '2010';
			// later months use '2012', as do later years. For example, 2012 ending in month 2
			// reads '2010', and 2012 ending in month 3 reads '2012'. The two queries below
			// repeat this choice, and all three must stay equal.
			if ( ii_year < 2010 )
				ls_sql += "\t\tc_year = '2009' and ";
			else if ( ii_year < 2012 )
				ls_sql += "\t\tc_year = '2010' and ";
			else if ( ii_year == 2012 && ii_month < 3 )
				ls_sql += "\t\tc_year = '2010' and ";
			else
				ls_sql += "\t\tc_year = '2012' and ";

            // LCode names are read from rows with ACode between 100 and 199 for income, or between
            // 2000 and 2999 for spending.
            if ( ai_dataType == 0 )
                ls_sql += "\t\tACode between '100' and '199' ";
            else
                ls_sql += "\t\tACode between '2000' and '2999' ";
            oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            OleDbDataReader dr = oleDbCommand1.ExecuteReader();
            while (dr.Read())
            {
                // Names that are empty after trimming are left out, so such codes fall back to the
                // placeholder text below.
                if (dr.GetString(1).Trim().Length > 0)
                {
                    al_code.Add(dr.GetString(0));
                    al_codeText.Add(dr.GetString(1));
                }
            }
            dr.Close();
            oleDbCommand1.Dispose();

            ls_sql  = " select ";
            ls_sql += "\t\tMCode, MCodeText ";
            ls_sql += " from ";
            ls_sql += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "\twhere ";
            ls_sql += "\t\tnoteid = ? and ";
			if ( ii_year < 2010 )
				ls_sql += "\t\tc_year = '2009' and ";
			else if ( ii_year < 2012 )
				ls_sql += "\t\tc_year = '2010' and ";
			else if ( ii_year == 2012 && ii_month < 3 )
				ls_sql += "\t\tc_year = '2010' and ";
			else
				ls_sql += "\t\tc_year = '2012' and ";
            // MCode 999 is excluded here, and sCode 999 is excluded in the row query below.
            ls_sql += "\t\tMCode <> '999' ";
            if ( ai_dataType == 0 )
                ls_sql += "\t\tand ACode between '10000' and '19999'";
            else
                ls_sql += "\t\tand ACode between '2000000' and '2999999'";
            oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            dr = oleDbCommand1.ExecuteReader();
            while (dr.Read())
            {
                if (dr.GetString(1).Trim().Length > 0)
                {
                    al_code.Add(dr.GetString(0));
                    al_codeText.Add(dr.GetString(1));
                }
            }
            dr.Close();
            oleDbCommand1.Dispose();

            ls_sql  = " select ";
            ls_sql += "\t\tACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
            ls_sql += " from ";
            ls_sql += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "\twhere ";
            ls_sql += "\t\tnoteid = ? and ";
			if ( ii_year < 2010 )
				ls_sql += "\t\tc_year = '2009' and ";
			else if ( ii_year < 2012 )
				ls_sql += "\t\tc_year = '2010' and ";
			else if ( ii_year == 2012 && ii_month < 3 )
				ls_sql += "\t\tc_year = '2010' and ";
			else
				ls_sql += "\t\tc_year = '2012' and ";

            // Type 1 gives income rows and type 2 gives spending rows.
            if ( ai_dataType == 0 )
                ls_sql += "\t\ttype = '1' ";
            else
                ls_sql += "\t\ttype = '2' ";
            ls_sql += "\t\tand sCode <> '999' ";
            ls_sql += "\torder by LCode asc, MCode asc, SCode asc ";
            oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            dr = oleDbCommand1.ExecuteReader();
            // Clears the previous rows, and with them any memo edits not yet saved.
            this.dw_list.Reset();
            while ( dr.Read() )
            {
                // InsertRow(0) appends each row at the end, so the grid keeps the LCode, MCode,
                // SCode order of the query.
                li_row = this.dw_list.InsertRow(0);
                this.dw_list.SetItemString(li_row, "acode", dr.GetString(0));
                this.dw_list.SetItemString(li_row, "lcode", dr.GetString(1));
                ls_code = dr.GetString(1);
                // IndexOf gives -1 for a missing LCode; like the MCode lookup below, the name
                // then shows as "내용없음".
                li_index = al_code.IndexOf(ls_code);
                ls_text = li_index >= 0 ? al_codeText[li_index].ToString() : "내용없음";
                this.dw_list.SetItemString(li_row, "lcodetext", dr.GetString(1) + " " + ls_text);
                ls_code = dr.GetString(3);
                // A missing MCode gives -1, and the indexer throws. The catch then uses the
                // placeholder text.
                li_index = al_code.IndexOf(ls_code);
                try {
                    ls_text = al_codeText[li_index].ToString();
                } catch(Exception ex){
                    ls_text = "내용없음";
                }
                this.dw_list.SetItemString(li_row, "mcode", dr.GetString(3));
                this.dw_list.SetItemString(li_row, "mcodetext", dr.GetString(3) + " " + ls_text);
                this.dw_list.SetItemString(li_row, "scode", dr.GetString(5));
                // This text is what loadIncome matches to find the carry-over row.
                this.dw_list.SetItemString(li_row, "scodetext", dr.GetString(5) + " " + dr.GetString(6));
                String aa = this.dw_list.GetItemString(li_row,"lcode");
                String bb = this.dw_list.GetItemString(li_row,"mcode");
            }
            dr.Close();
            oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
        }

        /// <summary>
        /// Resets the range to the whole year, January to December, under the guard so the two
        /// month handlers do not each reload. It then reads codes and amounts once.
        /// </summary>
        private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.ib_retrieve = true;
            this.comboBoxMonthFrom.SelectedIndex = 0;
            this.comboBoxMonthTo.SelectedIndex = 11;
            this.ib_retrieve = false;
            this.readCode(ii_dataType);
            loadDw();
        }

        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
                dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
        }

        /// <summary>
        /// Only edits to budget recompute the row's difference and check the total against
        /// ii_budgetIncome.
        /// </summary>
        private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
        {
            if ( e.ColumnName == "budget" )
            {
                // Commits the typed value first, so GetItemDouble reads the new budget rather than
                // the previous one.
                this.dw_list.AcceptText();
                int ii_nowYear = this.comboBoxYear.SelectedIndex;
                // Convert.ToInt32 rounds the double, and amounts beyond the Int32 range throw.
                int li_budget = Convert.ToInt32(this.dw_list.GetItemDouble(e.RowNumber, "budget"));
                int li_prevBudget = 0;
                int li_diff = 0;
                li_prevBudget = Convert.ToInt32(this.dw_list.GetItemDouble(e.RowNumber, "prevBudget"));
                li_diff = li_budget - li_prevBudget;
                // increase holds the size of the difference, and realincrease keeps its sign. A
                // budget of 5,000 and a prevBudget of 6,000 give an increase of 1,000 and a
                // realincrease of -1,000.
                if ( li_diff < 0)
                    this.dw_list.SetItemDouble(e.RowNumber, "increase", -li_diff);
                else
                    this.dw_list.SetItemDouble(e.RowNumber, "increase", li_diff);
                this.dw_list.SetItemDouble(e.RowNumber, "realincrease", li_diff);

                ib_outputBudgetChk = false;
                int li_tot = 0;
                String ls_tot = "";
                String ls_tot2 = "";
                int li_length = 0;
                int li_length2 = 0;
                for ( int i=1; i < (this.dw_list.RowCount+1); i++ )
                {
                    // The total covers every row, including the one just edited.
                    li_tot += Convert.ToInt32(this.dw_list.GetItemDouble(i, "budget"));
                }

                // The n format adds group separators and decimals. With a culture that writes two
                // decimals, 12345 becomes 12,345.00, and cutting the last three characters leaves
                // 12,345.
                ls_tot = li_tot.ToString("n");
                li_length = ls_tot.Length;
                ls_tot = ls_tot.Substring(0, li_length - 3);

                ls_tot2 = ii_budgetIncome.ToString("n");
                li_length2 = ls_tot2.Length;
                ls_tot2 = ls_tot2.Substring(0, li_length2 - 3);

                // A total exactly equal to the limit is accepted. Only a total above it shows the
                // warning and sets ib_outputBudgetChk.
                if (li_tot > ii_budgetIncome)
                {
                    MessageBox.Show("세출 예산 합계[" + ls_tot + "]가 세입 예산 합계[" + ls_tot2 + "]를 초과하였습니다." +
                        "\r\n\r\n예산을 조정해주십시오.",
                        FormZalveNixMain.is_ezTitle, 
                        System.Windows.Forms.MessageBoxButtons.OK, 
                        System.Windows.Forms.MessageBoxIcon.Warning
                        );
                    ib_outputBudgetChk = true;
                }
            }
        }

        private void buttonCalcul_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("calc.exe");
        }

        /// <summary>
        /// Ignored while the constructor sets the combo. Otherwise, switching the type rebuilds the
        /// rows for the new kind and reloads the amounts.
        /// </summary>
        private void comboBoxDataType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.ib_retrieve) return;

            this.ii_dataType = this.comboBoxDataType.SelectedIndex;
            this.readCode(ii_dataType);
            loadDw();
        }

        private void label2_Click(object sender, System.EventArgs e)
        {
        
        }

        public void setPrintPage(int ai_nowPage)
        {

        }

        /// <summary>
        /// Asks first. On Yes, it loads the income or spending print layout into dw_print and
        /// shares dw_list's rows into it. It then fills in the title, the print date and the
        /// facility name and opens the print dialog.
        /// </summary>
        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            String ls_currentDir = Application.StartupPath;
            int li_year = this.comboBoxYear.SelectedIndex + 2006;

            if ( MessageBox.Show(
                "프린터로 결산서를 출력하시겠습니까 ?",
                FormZalveNixMain.is_ezTitle, 
                System.Windows.Forms.MessageBoxButtons.YesNo, 
                System.Windows.Forms.MessageBoxIcon.Warning
                ) == DialogResult.No )
                return;

            // Setting DataWindowObject loads a fresh layout, so the Modify calls that follow must
            // come after it.
            this.dw_print.LibraryList = ls_currentDir + "\\zalvenix.pbl";
            if ( this.ii_dataType == 0 )
            {
                this.dw_print.DataWindowObject = "dw_print_reportbudgetinput";
                this.dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년  세 입 결 산 서'");
            }
            else
            {
                this.dw_print.DataWindowObject = "dw_print_reportbudgetoutput";
                this.dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년  세 출 결 산 서'");
            }

            // Commits a pending cell edit so the shared rows carry it.
            this.dw_list.AcceptText();
            try
            {
                // ShareData makes dw_print show dw_list's rows. If it throws, the message is shown
                // and nothing is printed.
                this.dw_list.ShareData(this.dw_print);
            }catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
            // The facility name is read without a noteid filter. ExecuteScalar takes the first
            // column of the first row returned.
            String ls_sql = " select ";
            ls_sql += "\t\tnuseryName ";
            ls_sql += "\tfrom ";
            ls_sql += "\t\tzalveNixInformation ";
            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            // zalveNixInformation must return a row. A null from ExecuteScalar makes ToString
            // throw here, outside any try.
            String ls_name = this.oleDbCommand1.ExecuteScalar().ToString();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();

            // The print date uses today's year, month and day without zero padding.
            String ls_date = "출력일 : " + DateTime.Now.Year.ToString() + " 년 " + DateTime.Now.Month.ToString() + " 월 " + DateTime.Now.Day + " 일 ";
            dw_print.Modify("t_date.text = '" + ls_date + "'");

            dw_print.Modify("t_name.text = '보육시설 : " + ls_name + "'");
            if ( this.ii_dataType == 0 )
            {
                double ld_a4X = 720;
                double ld_a4Y = 1020;
                double ld_per = ld_a4X/ld_a4Y * 100;
                
                int li_zoom = System.Convert.ToInt32(ld_per);
                li_zoom = 91;
                dw_print.Modify("Datawindow.zoom='"+li_zoom.ToString()+"'");
            }
            else
            {
                double ld_a4X = 67;
                int li_zoom = System.Convert.ToInt32(ld_a4X);
                li_zoom = 83;
                dw_print.Modify("Datawindow.zoom='"+li_zoom.ToString()+"'");
            }

            try
            {
                // PrintDialog lets the user pick a printer. Any exception is reported as a printer
                // connection problem.
                dw_print.PrintDialog();
            }
            catch (Exception ee)
            {
                String la_message = ee.Message;
                MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n프린터를 확인해주십시오.",
                    FormZalveNixMain.is_ezTitle, 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Warning
                    );
                return;
            }
        }

        private void dw_list_Click(object sender, System.EventArgs e)
        {
        }

        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            String ls_sql = "";
            int ii_year = this.comboBoxYear.SelectedIndex + 2006;
            String ls_dataType = "";

            this.dw_list.AcceptText();

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
            for ( int i=1; i < (this.dw_list.RowCount+1); i++ )
            {
                if ( this.dw_list.GetItemString(i, "row_status") == "I" )
                {
                    ls_sql  = " insert into reportBudgetMemo" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\t\t(budgetYear, sCode, budgetType, budgetproof, noteid) ";
                    ls_sql += "\tvalues ";
                    // Placeholders bind by position, so the parameters are added in column order:
                    // year, code, type, memo, noteid.
                    ls_sql += "\t\t(?, ?, ?, ?, ?) ";
                    this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.Add("budgetYear", ii_year);
                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    // budgetType comes from ii_dataType here, the same value that chose the rows
                    // that loadDw read.
                    if ( this.ii_dataType == 0 )
                        ls_dataType = "I";
                    else
                        ls_dataType = "O";
                    this.oleDbCommand1.Parameters.Add("budgetType", ls_dataType);
                    this.oleDbCommand1.Parameters.Add("budgetproof", this.dw_list.GetItemString(i, "budgetproof"));
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                }
                else
                {
                    // An update whose key has no memo row changes nothing and raises no error.
                    ls_sql  = " update";
                    ls_sql += "\t\treportBudgetMemo" + FormZalveNixMain.is_postfix + " ";
                    ls_sql += "\tset ";
                    ls_sql += "\t\tbudgetproof = ? ";
                    ls_sql += "\twhere ";
                    ls_sql += "\t\tsCode = ? ";
                    ls_sql += "\t\tand budgetYear = " + ii_year.ToString();
                    if ( this.ii_dataType == 0 )
                        ls_sql += "\t\tand budgetType = 'I' ";
                    else
                        ls_sql += "\t\tand budgetType = 'O' ";
                    ls_sql += "\t\tand noteid = ?";
                    this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    // Added in the order of the placeholders: memo, code, then noteid. The year
                    // and type are written into the text as literals.
                    this.oleDbCommand1.Parameters.Add("budgetproof", this.dw_list.GetItemString(i, "budgetproof"));
                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                }

                try
                {
                    // A failing row shows its message, and the loop goes on with the next row.
                    oleDbCommand1.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                this.oleDbCommand1.Dispose();
            }
            this.oleDbConnection1.Close();
            // Shown after the loop whether or not some rows failed.
            MessageBox.Show("저장하였습니다.",
                FormZalveNixMain.is_ezTitle, 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Warning
                );
            // Reloading reads the memos back and marks the ones found as N. ResetUpdateStatus
            // clears the modified flags so Activated can reload later.
            loadDw();
        }

        /// <summary>
        /// Shares dw_list's rows into the off-screen dw_excel and asks for a file name. It fills in
        /// the period, the unit and the facility name, then saves the file as Excel with UTF-8
        /// encoding.
        /// </summary>
        private void buttonSaveExcel_Click(object sender, System.EventArgs e)
        {
            this.dw_list.AcceptText();
            this.dw_list.ShareData(this.dw_excel);
            // The default name follows the hidden type combo. Index 0 gives the income name, and
            // any other index gives the spending name, including the -1 left by the parameterless
            // constructor.
            if ( this.comboBoxDataType.SelectedIndex == 0 )
                this.saveFileDialog1.FileName = "세입결산서";
            else
                this.saveFileDialog1.FileName = "세출결산서";

            // Cancel and an all-blank name both stop before any database access.
            if ( this.saveFileDialog1.ShowDialog() == DialogResult.Cancel  ) return;

            String fileName = this.saveFileDialog1.FileName;
            if ( fileName.Trim() == "" ) return;

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
            String ls_sql = " select ";
            ls_sql += "\t\tnuseryName ";
            ls_sql += "\tfrom ";
            ls_sql += "\t\tzalveNixInformation ";
            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            String ls_name = this.oleDbCommand1.ExecuteScalar().ToString();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();

            int li_fromMonth = this.comboBoxMonthFrom.SelectedIndex + 1;
            int li_toMonth   = this.comboBoxMonthTo.SelectedIndex + 1;
            int li_year = this.comboBoxYear.SelectedIndex + 2006;
            // The period text comes from the combos, for example 2024 년 1 월 ~ 12 월. The unit text
            // is copied from labelBudgetBase as Activated set it.
            this.dw_excel.Modify("t_date.text = '기간 : " + li_year.ToString() + " 년 " + li_fromMonth + " 월 ~ " + li_toMonth.ToString() + " 월'");
            this.dw_excel.Modify("t_base.text = '" + this.labelBudgetBase.Text + "'");

            this.dw_excel.Modify("t_name.text = '보육시설 : " + ls_name + "'");

            try
            {
                this.dw_excel.SaveAs(fileName,Sybase.DataWindow.FileSaveAsType.Excel, true, Sybase.DataWindow.FileSaveAsEncoding.UTF8);
            }
            catch(Exception e2)
            {
                // Any exception from SaveAs brings this message about the file being open.
                MessageBox.Show("[" + fileName + "] 엑셀 파일이 열려있습니다.\r\n\r\n해당 파일을 우선 닫아주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MessageBox.Show("[" + fileName + "] 엑셀 파일을 생성하였습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        }

        /// <summary>
        /// This runs on every activation, not only the first. It re-reads the unit and reloads all
        /// rows, but only while no row holds an edit not yet saved; then the rows and the unit they
        /// are shown in are kept as they are.
        /// </summary>
        private void FormReportBudgetOutput_Activated(object sender, System.EventArgs e)
        {
            this.dw_list.AcceptText();
            if (this.dw_list.ModifiedCount > 0) return;
            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
            String sql = " select ";
            sql += "\t\tbudgetBaseMoney ";
            sql += "\tfrom ";
            sql += "\t\tzalveNixInformation ";

            this.oleDbCommand1 = new OleDbCommand(sql, this.oleDbConnection1);
            // budgetBaseMoney must be an integer in text form, and a null makes ToString throw. A
            // value of 0 makes the double divisions in the loads give infinity or NaN instead of
            // throwing.
            this.ii_budgetBase = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();

            // Only a value of exactly 1000 gets the thousand-won label. Every other value gets the
            // plain won label.
            if ( this.ii_budgetBase == 1000 )
                this.labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
            else
                this.labelBudgetBase.Text = "(단위 금액 : 원)";

            // Codes are re-read before loadDw, because both loads fill the rows that readCode
            // builds.
            this.readCode( this.ii_dataType );

			if ( this.ii_budgetBase == 1000 )
				this.ib_budget1000 = true;
			else
				this.ib_budget1000 = false;

            this.loadDw();
        }

        /// <summary>
        /// Guarded, so the year handler's reset of both months does not reload the rows twice.
        /// </summary>
        private void comboBoxMonthFrom_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.ib_retrieve) return;
            this.readCode(ii_dataType);
            loadDw();
        }

        /// <summary>
        /// The end month also picks the code set in readCode. In 2012, moving it across February
        /// switches between the 2010 and 2012 codes.
        /// </summary>
        private void comboBoxMonthTo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.ib_retrieve) return;
            this.readCode(ii_dataType);
            loadDw();
        }

        /// <summary>
        /// Selects a year and the full January-to-December range for a batch run, then reads codes
        /// and loads the rows. A year outside 2006 to 2099 makes the index assignment throw. The
        /// year handler ignores ib_retrieve, so a changed year loads the rows there too, and the
        /// calls below then load them again.
        /// </summary>
        public void batchData(int ai_year)
        {
            this.ib_retrieve = true;
            this.comboBoxYear.SelectedIndex = ai_year - 2006;
            this.comboBoxMonthFrom.SelectedIndex = 0;
            this.comboBoxMonthTo.SelectedIndex = 11;
            this.ib_retrieve = false;
            this.readCode(ii_dataType);
            loadDw();
        }

        /// <summary>
        /// Has the same setup as buttonPrint_Click but asks no question and shows no printer
        /// dialog. Print sends the report straight out, and a failure only shows the printer
        /// message. It expects batchData, or another load, to have filled dw_list first.
        /// </summary>
        public void batchPrint(int ai_nowPrintPage)
        {
            String ls_currentDir = Application.StartupPath;
            int li_year = this.comboBoxYear.SelectedIndex + 2006;

            this.dw_print.LibraryList = ls_currentDir + "\\zalvenix.pbl";
            if ( this.ii_dataType == 0 )
            {
                this.dw_print.DataWindowObject = "dw_print_reportbudgetinput";
                this.dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년  세 입 결 산 서'");
            }
            else
            {
                this.dw_print.DataWindowObject = "dw_print_reportbudgetoutput";
                this.dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년  세 출 결 산 서'");
            }

            this.dw_list.AcceptText();
            try
            {
                this.dw_list.ShareData(this.dw_print);
            }catch(Exception e)
            {
                MessageBox.Show(e.Message);
                return;
            }
            if ( this.dw_print.RowCount > 0 )
                this.setPrintPage(ai_nowPrintPage);

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed) this.oleDbConnection1.Open();
            String ls_sql = " select ";
            ls_sql += "\t\tnuseryName ";
            ls_sql += "\tfrom ";
            ls_sql += "\t\tzalveNixInformation ";
            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            String ls_name = this.oleDbCommand1.ExecuteScalar().ToString();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();

            String ls_date = "출력일 : " + DateTime.Now.Year.ToString() + " 년 " + DateTime.Now.Month.ToString() + " 월 " + DateTime.Now.Day + " 일 ";
            dw_print.Modify("t_date.text = '" + ls_date + "'");

            dw_print.Modify("t_name.text = '보육시설 : " + ls_name + "'");
            if ( this.ii_dataType == 0 )
            {
                double ld_a4X = 720;
                double ld_a4Y = 1020;
                double ld_per = ld_a4X/ld_a4Y * 100;
                
                int li_zoom = System.Convert.ToInt32(ld_per);
                li_zoom = 91;
                dw_print.Modify("Datawindow.zoom='"+li_zoom.ToString()+"'");
            }
            else
            {
                double ld_a4X = 67;
                int li_zoom = System.Convert.ToInt32(ld_a4X);
                li_zoom = 83;
                dw_print.Modify("Datawindow.zoom='"+li_zoom.ToString()+"'");
            }
            try
            {
                dw_print.Print();
            }
            catch (Exception ee)
            {
                String la_message = ee.Message;
                MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n프린터를 확인해주십시오.",
                    FormZalveNixMain.is_ezTitle, 
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Warning
                    );
            }
        }

        /// <summary>
        /// Reads the page count of dw_print's current layout. It is meaningful only after
        /// batchPrint or buttonPrint_Click has set that layout and shared the rows.
        /// </summary>
        public int getPrintPages()
        {
            int li_rc = 1;
            try
            {
                // Describe evaluates pagecount() at the last row and returns it as text, such as
                // "3", which becomes 3. Any exception during the call or the conversion gives 1.
                li_rc = System.Convert.ToInt32(this.dw_print.Describe("evaluate('pagecount()', " + this.dw_print.RowCount.ToString() + ")").ToString());
            } 
            catch(Exception e1)
            {
                li_rc = 1;
            }
            return li_rc;
        }
    }
}
