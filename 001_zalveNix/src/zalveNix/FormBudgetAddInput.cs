/*
 * Edits supplementary revenue or expenditure budget amounts for a chosen year and supplementary
 * step (1 to 5), with one grid row per small budget code, and stores them through OleDb. readCode
 * rebuilds dw_list's rows from codeTable. loadDw must run right after it to fill each row's saved
 * amount, proof text and record key, plus the previous figure from the base budget (step 1) or
 * from the prior step; the selection handlers call the two in that order. ii_dataType picks the
 * income or output tables and ii_budgetStep picks the step; the query builders read both, so
 * handlers set them before reloading. Saving writes every row, updating rows that have a key and
 * inserting the rest, then reloads. Activated and Deactivate use dw_list's modified count to
 * decide whether to reload or to offer saving, and dw_print shares dw_list's data for printing.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Sybase.DataWindow;

namespace zalveNix
{
	/// <summary>
	/// Summary description for FormBudgetAddInput.
	/// </summary>
	public class FormBudgetAddInput : System.Windows.Forms.Form
	{
        /// <summary>
        /// Editing grid with one row per small code, filled by readCode and loadDw. It is the
        /// source for saving, Excel export and the data shared with dw_print.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_list;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        /// <summary>
        /// Each query replaces this with a new command and disposes it afterwards, so no command
        /// outlives the method that built it.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.Button buttonCalcul;
        private System.Windows.Forms.ComboBox comboBoxDataType;
        private System.Windows.Forms.Button buttonPrint;

        /// <summary>
        /// Any value other than 0 selects the Output tables. readCode also switches its code ranges
        /// and type filter on this value.
        /// </summary>
        private int ii_dataType = 0;                       // 0 -> 세입 예산, 1 -> 세출 예산
        private int ii_budgetIncome = 0;
        private System.Windows.Forms.Button buttonMemoFromBasicBudget;

        /// <summary>
        /// Read from zalveNixInformation in Activated and reload. Only 1000 shows the thousand-won
        /// unit label; any other value shows the won label.
        /// </summary>
        private int ii_budgetBase = 0;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button buttonExcel;
        private System.Windows.Forms.Label labelBudgetBase;
        private System.Windows.Forms.Button buttonDeleteAll;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// One-based step equal to comboBoxBudgetStep.SelectedIndex + 1, so index 2 means step 3.
        /// Queries, inserts and deletes use it as budgetStep. Under the parameterless constructor
        /// it stays 0 until the step combo's handler first runs.
        /// </summary>
        private int ii_budgetStep = 0;
        private System.Windows.Forms.ComboBox comboBoxBudgetStep;
        /// <summary>
        /// It shows whatever dw_list holds at print time, including edits not yet saved, because
        /// the print methods share dw_list's data into it.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_print;        //  출력전용 dw_print
        private bool ib_outputBudgetChk = false;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton radioButtonLandscape;
        private System.Windows.Forms.RadioButton radioButtonVertical;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Leaves ii_dataType at 0 and leaves the data type combo unselected. The year, and through
		/// it the first load, is set later by the Load handler.
		/// </summary>
		public FormBudgetAddInput()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The DataWindow library is looked up next to the executable, which overrides the
            // fixed path set in InitializeComponent.
            string ls_dir = Application.StartupPath;
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            dw_list.LibraryList = ls_dir + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_budgetAdd";


            //  출력전용 dw
            dw_print.LibraryList = ls_dir + "\\zalvenix.pbl";
            dw_print.DataWindowObject = "dw_printbudgetAdd";

        }

        /// <summary>
        /// Opens the form on the revenue (0) or expenditure (1) book. ai_dataType must be a valid
        /// index of comboBoxDataType, which has two items.
        /// </summary>
        public FormBudgetAddInput( int ai_dataType)
        {
            InitializeComponent();
            string ls_dir = Application.StartupPath;
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            dw_list.LibraryList = ls_dir + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_budgetadd";


            // The field is assigned before the combo index, so any handler raised by the index
            // change already sees the requested type.
            ii_dataType = ai_dataType;
            comboBoxDataType.SelectedIndex = ai_dataType;

            if( ii_dataType == 0)
            {
                this.Text = "추가경정 세입예산서";
                buttonSave.Text = "추가경정 세입예산 저장";
                
            }
            else
            {
                int li_yearIndex = comboBoxYear.SelectedIndex;
                this.Text = "추가경정 세출예산서";
                buttonSave.Text = "추가경정 세출예산 저장";
            }

            // Step 1 corresponds to combo index 0.
            ii_budgetStep = 1;
            comboBoxBudgetStep.SelectedIndex = 0;


            //  출력전용 dw
            dw_print.LibraryList = ls_dir + "\\zalvenix.pbl";
            dw_print.DataWindowObject = "dw_printbudgetAdd";


        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The controls it does not hold are
			// released by base.Dispose.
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
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.buttonDeleteAll = new System.Windows.Forms.Button();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxBudgetStep = new System.Windows.Forms.ComboBox();
            this.buttonExcel = new System.Windows.Forms.Button();
            this.buttonMemoFromBasicBudget = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.buttonCalcul = new System.Windows.Forms.Button();
            this.labelBudgetBase = new System.Windows.Forms.Label();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.dw_print = new Sybase.DataWindow.DataWindowControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
            this.radioButtonVertical = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            this.dw_list.DataWindowObject = "dw_budgetadd";
            this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_list.Location = new System.Drawing.Point(0, 0);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
            this.dw_list.Size = new System.Drawing.Size(1012, 553);
            this.dw_list.TabIndex = 2;
            this.dw_list.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
            this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            this.buttonDeleteAll.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDeleteAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDeleteAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDeleteAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDeleteAll.Location = new System.Drawing.Point(554, 11);
            this.buttonDeleteAll.Name = "buttonDeleteAll";
            this.buttonDeleteAll.Size = new System.Drawing.Size(127, 21);
            this.buttonDeleteAll.TabIndex = 19;
            this.buttonDeleteAll.Text = "현재 추경 완전 삭제";
            this.buttonDeleteAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
            this.dateTimePicker1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dateTimePicker1.Location = new System.Drawing.Point(434, 12);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(116, 21);
            this.dateTimePicker1.TabIndex = 18;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(367, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 14);
            this.label3.TabIndex = 17;
            this.label3.Text = "추경일자 :";
            this.comboBoxBudgetStep.Cursor = System.Windows.Forms.Cursors.Hand;
            this.comboBoxBudgetStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBudgetStep.Items.AddRange(new object[] {
            "1 차 예산 추경",
            "2 차 예산 추경",
            "3 차 예산 추경",
            "4 차 예산 추경",
            "5 차 예산 추경"});
            this.comboBoxBudgetStep.Location = new System.Drawing.Point(208, 10);
            this.comboBoxBudgetStep.Name = "comboBoxBudgetStep";
            this.comboBoxBudgetStep.Size = new System.Drawing.Size(134, 20);
            this.comboBoxBudgetStep.TabIndex = 16;
            this.comboBoxBudgetStep.SelectedIndexChanged += new System.EventHandler(this.comboBoxBudgetStep_SelectedIndexChanged);
            this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonExcel.Location = new System.Drawing.Point(427, 38);
            this.buttonExcel.Name = "buttonExcel";
            this.buttonExcel.Size = new System.Drawing.Size(83, 22);
            this.buttonExcel.TabIndex = 9;
            this.buttonExcel.Text = "엑셀로 저장";
            this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
            this.buttonMemoFromBasicBudget.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonMemoFromBasicBudget.Location = new System.Drawing.Point(512, 38);
            this.buttonMemoFromBasicBudget.Name = "buttonMemoFromBasicBudget";
            this.buttonMemoFromBasicBudget.Size = new System.Drawing.Size(264, 22);
            this.buttonMemoFromBasicBudget.TabIndex = 8;
            this.buttonMemoFromBasicBudget.Text = "기정 예산서의 금액과 산출 기초를 가져오기";
            this.buttonMemoFromBasicBudget.Click += new System.EventHandler(this.buttonMemoFromBasicBudget_Click);
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPrint.Location = new System.Drawing.Point(175, 38);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(68, 22);
            this.buttonPrint.TabIndex = 7;
            this.buttonPrint.Text = "인쇄";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.Items.AddRange(new object[] {
            "추가경정 세입예산",
            "추가경정 세출예산"});
            this.comboBoxDataType.Location = new System.Drawing.Point(78, 10);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(129, 20);
            this.comboBoxDataType.TabIndex = 6;
            this.comboBoxDataType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataType_SelectedIndexChanged);
            this.buttonCalcul.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCalcul.Location = new System.Drawing.Point(371, 38);
            this.buttonCalcul.Name = "buttonCalcul";
            this.buttonCalcul.Size = new System.Drawing.Size(53, 22);
            this.buttonCalcul.TabIndex = 4;
            this.buttonCalcul.Text = "계산기";
            this.buttonCalcul.Click += new System.EventHandler(this.buttonCalcul_Click);
            this.labelBudgetBase.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelBudgetBase.Location = new System.Drawing.Point(839, 43);
            this.labelBudgetBase.Name = "labelBudgetBase";
            this.labelBudgetBase.Size = new System.Drawing.Size(132, 18);
            this.labelBudgetBase.TabIndex = 2;
            this.labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
            this.labelBudgetBase.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            this.comboBoxYear.Location = new System.Drawing.Point(8, 10);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
            this.comboBoxYear.TabIndex = 1;
            this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
            this.buttonSave.BackColor = System.Drawing.Color.Tomato;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSave.ForeColor = System.Drawing.Color.White;
            this.buttonSave.Location = new System.Drawing.Point(827, 10);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(144, 22);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "추가경정 세입예산 저장";
            this.buttonSave.Click += new System.EventHandler(this.buttonAdd_Click);
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.ForeColor = System.Drawing.Color.MediumBlue;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(1008, 25);
            this.label2.TabIndex = 3;
            this.label2.Text = "산출기초란에서 내용을 입력하실때 키보드의 [엔터] 키를 누르시면 입력 공간이 자" +
                "동 확장됩니다 (마우스로 입력 줄 사이의 가로선을 이동시켜 입력 공간을 확장할수도" +
                " 있습니다)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label2.Click += new System.EventHandler(this.label2_Click);
            this.saveFileDialog1.DefaultExt = "xls";
            this.saveFileDialog1.FileName = "추가경정세입예산서";
            this.saveFileDialog1.Filter = "엑셀파일|*.xls";
            this.dw_print.DataWindowObject = "dw_budgetadd";
            this.dw_print.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_print.Location = new System.Drawing.Point(229, 137);
            this.dw_print.Name = "dw_print";
            this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
            this.dw_print.Size = new System.Drawing.Size(259, 114);
            this.dw_print.TabIndex = 5;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Controls.Add(this.radioButtonLandscape);
            this.panel1.Controls.Add(this.radioButtonVertical);
            this.panel1.Controls.Add(this.comboBoxBudgetStep);
            this.panel1.Controls.Add(this.buttonMemoFromBasicBudget);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.dateTimePicker1);
            this.panel1.Controls.Add(this.comboBoxDataType);
            this.panel1.Controls.Add(this.buttonCalcul);
            this.panel1.Controls.Add(this.comboBoxYear);
            this.panel1.Controls.Add(this.buttonExcel);
            this.panel1.Controls.Add(this.labelBudgetBase);
            this.panel1.Controls.Add(this.buttonDeleteAll);
            this.panel1.Controls.Add(this.buttonSave);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1012, 72);
            this.panel1.TabIndex = 6;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 625);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1012, 29);
            this.panel2.TabIndex = 7;
            this.panel3.Controls.Add(this.dw_list);
            this.panel3.Controls.Add(this.dw_print);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 72);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1012, 553);
            this.panel3.TabIndex = 8;
            this.radioButtonLandscape.Location = new System.Drawing.Point(91, 38);
            this.radioButtonLandscape.Name = "radioButtonLandscape";
            this.radioButtonLandscape.TabIndex = 21;
            this.radioButtonLandscape.Text = "가로 출력";
            this.radioButtonVertical.Checked = true;
            this.radioButtonVertical.Location = new System.Drawing.Point(9, 38);
            this.radioButtonVertical.Name = "radioButtonVertical";
            this.radioButtonVertical.Size = new System.Drawing.Size(78, 24);
            this.radioButtonVertical.TabIndex = 20;
            this.radioButtonVertical.TabStop = true;
            this.radioButtonVertical.Text = "세로 출력";
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1012, 654);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "FormBudgetAddInput";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "세입 예산서";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormBudgetInput_Load);
            this.Activated += new System.EventHandler(this.FormBudgetAddInput_Activated);
            this.Deactivate += new System.EventHandler(this.FormBudgetAddInput_Deactivate);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void groupBox1_Enter(object sender, System.EventArgs e)
        {
        
        }

        /// <summary>
        /// Wired to the save button in InitializeComponent. Deactivate also calls it.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            saveBudgetIncome();
        }

        private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Commits the text in the edit box to the row buffer, so computations and saves see
            // the typed value.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                dw_list.AcceptText();
            }
        }

        private void FormBudgetInput_Load(object sender, System.EventArgs e)
        {
            // The index is the year minus 2005, so 2024 gives 19. Setting it raises
            // comboBoxYear_SelectedIndexChanged, which loads the data. A year outside 2005–2099 is
            // not a valid index, and the combo throws ArgumentOutOfRangeException.
            comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
        }

        /// <summary>
        /// 조회 및 데이터 표시 메쏘드
        /// </summary>
        private void loadDw()
        {
            string ls_sql = "";
            int li_year = comboBoxYear.SelectedIndex + 2005;
            int li_budget = 0;
            int li_increase = 0;
            int li_prevBudget = 0;

            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            // Fetches the stored budgetDate of the current year and step to preset the date
            // picker. ExecuteScalar returns only the first row's value.
            ls_sql = " select ";
            ls_sql += "		budgetDate ";
            ls_sql += "	from ";

            if( ii_dataType == 0)
                ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
            else
                ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";

            ls_sql += "	where ";
            ls_sql += "		budgetYear = " + li_year.ToString();
            ls_sql += "		and noteid = ?";
            ls_sql += "		and budgetStep = " + ii_budgetStep.ToString();

            oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");

            string ls_date = "";

            // With no matching row ExecuteScalar returns null and ToString throws. The catch then
            // leaves the string empty, and the block below falls back to today's date.
            try
            {
                ls_date = oleDbCommand1.ExecuteScalar().ToString();
            }
            catch( Exception e1)
            {
                ls_date = "";
            }

            // Builds today's date as yyyyMMdd. For March 7, 2024: "2024"+"3" is "20243", length 5,
            // so it becomes "202403"; day 7 then gives "20240307".
            if( ls_date.Trim() == "")
            {
                ls_date = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString();
                
                // 1 월  ~ 9 월
                if( ls_date.Length == 5)
                    ls_date = System.DateTime.Now.Year.ToString() + "0" + System.DateTime.Now.Month.ToString();

                if( System.DateTime.Now.Day < 10)
                    ls_date += "0" + System.DateTime.Now.Day.ToString();
                else
                    ls_date += System.DateTime.Now.Day.ToString();
            }

            oleDbCommand1.Dispose();

            // Parses the string by fixed positions (4 digits of year, 2 of month, 2 of day), so a
            // stored budgetDate must be the 8-digit yyyyMMdd form that saveBudgetIncome writes.
            dateTimePicker1.Value = new System.DateTime( System.Convert.ToInt32( ls_date.Substring(0,4)) ,
                System.Convert.ToInt32( ls_date.Substring(4,2)) ,
                System.Convert.ToInt32( ls_date.Substring(6,2)) );

            // DataWindow rows are numbered from 1, so the loop runs from 1 to RowCount inclusive.
            for( int i =1 ; i < dw_list.RowCount + 1 ; i++)
            {
                // Clears the row first, so a code with no saved record shows 0 and an empty proof
                // instead of values left over from another year or step.
                dw_list.SetItemDouble( i , "budget" , 0 );
                dw_list.SetItemDouble( i , "prevBudget" ,0);
                dw_list.SetItemDouble( i , "increase" , 0);
                dw_list.SetItemString( i , "budgetproof" , "");

                ls_sql = " select ";
                ls_sql += "		biindex, budget, budgetProof, budgetDate ";
                ls_sql += "	from ";
                if( ii_dataType == 0)
                    ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                else
                    ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";


                ls_sql += "	where ";
                ls_sql += "		sCode = ? ";
                ls_sql += "		and budgetYear = " + li_year.ToString();
                ls_sql += "		and noteid = ?";
                ls_sql += "		and budgetStep = " + ii_budgetStep.ToString();

                // OleDb binds ? placeholders by position, so parameters must be added in the order
                // the ? marks appear: sCode, then noteid.
                oleDbCommand1 = new OleDbCommand( ls_sql , oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("sCode", dw_list.GetItemString( i , "sCode") ?? "");
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
                OleDbDataReader dataReader = oleDbCommand1.ExecuteReader();

                li_budget = 0;
                li_increase = 0;
                li_prevBudget = 0;
                
                // If several records match one code, year and step, the last one read supplies
                // biindex, proof and budget.
                while( dataReader.Read() )
                {
                    // biindex is set only when a record exists. saveBudgetIncome inserts rows
                    // whose biindex is null and updates the rest.
                    dw_list.SetItemDouble( i , "biindex" , dataReader.GetInt32(0));
                    dw_list.SetItemString( i , "budgetProof" , dataReader.GetString(2));

                    li_budget = dataReader.GetInt32(1);
                }
                dataReader.Close();
                oleDbCommand1.Dispose();


                // Chooses where the previous figure comes from: step 1 compares against the base
                // budget table, and step n compares against step n-1 in the add table.
                int li_step = ii_budgetStep - 1;

                if( li_step == 0)
                {
                    ls_sql = " select ";
                    ls_sql += "		budget ";
                    ls_sql += "	from ";
                    if( ii_dataType == 0)
                        ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    else
                        ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";

                    ls_sql += "	where ";
                    ls_sql += "		sCode = ? ";
                    ls_sql += "		and budgetYear = " + li_year.ToString();
                    ls_sql += "		and noteid = ?";
                }



                else
                {
                    ls_sql = " select ";
                    ls_sql += "		budget ";
                    ls_sql += "	from ";
                    if( ii_dataType == 0)
                        ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    else
                        ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";


                    ls_sql += "	where ";
                    ls_sql += "		budgetYear = " + li_year.ToString();
                    ls_sql += "		and noteid = ?";
                    ls_sql += "		and sCode = ? ";
                    ls_sql += "		and budgetStep = " + li_step.ToString();
                }


                oleDbCommand1 = new OleDbCommand( ls_sql , oleDbConnection1);
                // The parameter order differs between the branches because the ? marks come in a
                // different order in the two SQL texts.
                if( li_step == 0)
                {
                    oleDbCommand1.Parameters.AddWithValue("sCode", dw_list.GetItemString( i , "sCode") ?? "");
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
                }
                else
                {
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
                    oleDbCommand1.Parameters.AddWithValue("sCode", dw_list.GetItemString( i , "sCode") ?? "");
                }
                // No matching record makes ExecuteScalar return null, which Convert.ToInt32 turns
                // into 0. DBNull or any other conversion error is caught and also gives 0.
                try
                {
                    li_prevBudget = System.Convert.ToInt32( oleDbCommand1.ExecuteScalar() );
                }
                catch( Exception e1)
                {
                    string ls_str = e1.Message;
                    li_prevBudget = 0;
                }
                oleDbCommand1.Dispose();


                // With prev 1000 and budget 1200, increase and realincrease are both 200. With
                // budget 800, increase shows 200 and realincrease keeps -200. A negative budget
                // sets both to 0. A code with no record has budget 0, so prev 1000 gives increase
                // 1000 and realincrease -1000.
                if( li_budget >= 0 )
                {
                    li_increase = li_budget - li_prevBudget;
                    if( li_increase < 0)
                        dw_list.SetItemDouble( i , "increase" , - li_increase );
                    else
                        dw_list.SetItemDouble( i , "increase" , li_increase );
                }
                else
                {
                    li_increase = 0;
                    dw_list.SetItemDouble( i , "increase" , li_increase );
                }

                // realincrease keeps the sign that increase drops.
                dw_list.SetItemDouble( i , "realincrease" , li_increase );
                dw_list.SetItemDouble( i , "prevbudget" , li_prevBudget );
                dw_list.SetItemDouble( i , "budget" , li_budget );


            }

            oleDbConnection1.Close();
            
            // Marks the freshly loaded values as unmodified. Activated and Deactivate rely on
            // ModifiedCount, so without this every load would look like unsaved edits.
            dw_list.ResetUpdateStatus();


        }

        /// <summary>
        /// 코드값을 읽고 dw 에 추가하는 메쏘드
        /// </summary>
        public void readCode( int ai_dataType )
        {
            string ls_sql = "";
            string ls_LCode = "";
            string ls_codeText = "";
            int li_index = 0;
            int li_insertRow = 0;

            // Holds the year itself, not a combo index.
            int li_yearIndex = comboBoxYear.SelectedIndex + 2005;
            
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            // Parallel lists, where position i of codeArray matches position i of codeTextArray.
            // Large codes are added first, then medium codes, all in the same lists.
            ArrayList codeArray = new ArrayList();
            ArrayList codeTextArray = new ArrayList();

            //  대분류 읽기
            ls_sql = " select ";
            ls_sql += "		LCode, LCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		noteid = ? and ";
            
            // Picks the code table edition from the year: 2008 uses '2009', 2011 uses '2010', and
            // 2015 or any later year uses '2012'. The same choice repeats in all three queries.
            if (li_yearIndex < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_yearIndex >= 2010 && li_yearIndex < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else
            {
                ls_sql += "		c_year = '2012' and ";
            }

            // Both bounds are compared as text, so any ACode string that sorts between them
            // matches.
            if (ai_dataType == 0)
                ls_sql += "		ACode between '100' and '199' ";      // 대분류
            else
                ls_sql += "		ACode between '2000' and '2999' ";


            
            oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
            OleDbDataReader dataReader = oleDbCommand1.ExecuteReader();

            while( dataReader.Read() )
            {
                // Codes with blank text are not listed. Rows that refer to them later get the
                // "내용없음" label.
                if( dataReader.GetString(1).Trim().Length > 0)
                {
                    codeArray.Add( dataReader.GetString(0));
                    codeTextArray.Add( dataReader.GetString(1));
                }
            }

            dataReader.Close();
            oleDbCommand1.Dispose();


            //  중분류 읽기
            ls_sql = " select ";
            ls_sql += "		MCode, MCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		noteid = ? and ";

            if (li_yearIndex < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_yearIndex >= 2010 && li_yearIndex < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else
            {
                ls_sql += "		c_year = '2012' and ";
            }


            // Medium code '999' is excluded here, just as small code '999' is excluded in the row
            // query.
            ls_sql += "		MCode <> '999' ";
            if( ai_dataType == 0)
                ls_sql += "		and ACode between '10000' and '19999'";
            else
                ls_sql += "		and ACode between '2000000' and '2999999'";

            oleDbCommand1 = new OleDbCommand( ls_sql , oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
            dataReader = oleDbCommand1.ExecuteReader();

            while( dataReader.Read() )
            {
                if( dataReader.GetString(1).Trim().Length > 0)
                {
                    codeArray.Add( dataReader.GetString(0));
                    codeTextArray.Add( dataReader.GetString(1));
                }
            }

            dataReader.Close();
            oleDbCommand1.Dispose();


            //  소분류 읽기
            ls_sql = " select ";
            ls_sql += "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		noteid = ? and ";

            if (li_yearIndex < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_yearIndex >= 2010 && li_yearIndex < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else
            {
                ls_sql += "		c_year = '2012' and ";
            }


            if( ai_dataType == 0 )
                ls_sql += "		type = '1' ";
            else
                ls_sql += "		type = '2' ";
            
            
            ls_sql += "		and sCode <> '999' ";
            ls_sql += "	order by LCode asc, MCode asc, SCode asc ";
            oleDbCommand1 = new OleDbCommand( ls_sql , oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
            dataReader = oleDbCommand1.ExecuteReader();
            // Drops every row, including amounts and biindex, before rebuilding. loadDw has to
            // follow to restore them.
            dw_list.Reset();

           
            while( dataReader.Read())
            {
                // InsertRow(0) appends at the end, so grid order follows the query's ORDER BY
                // LCode, MCode, SCode.
                li_insertRow = dw_list.InsertRow(0);
                dw_list.SetItemString( li_insertRow , "acode" , dataReader.GetString(0));
                dw_list.SetItemString( li_insertRow , "lcode" , dataReader.GetString(1));
                ls_LCode =dataReader.GetString(1);
                // A large code without text gives IndexOf -1 and the label "내용없음".
                li_index = codeArray.IndexOf( ls_LCode);
                ls_codeText = li_index >= 0 ? codeTextArray[li_index].ToString() : "내용없음";
                // The label is the code, a space, and the looked-up text, for example code "1"
                // with text "X" gives "1 X".
                dw_list.SetItemString( li_insertRow , "lcodetext" , dataReader.GetString(1) + " " + ls_codeText );

                ls_LCode = dataReader.GetString(3);
                // IndexOf returns the first match across both large and medium codes. A miss
                // returns -1, the indexer below throws on it, and the catch substitutes "내용없음".
                li_index = codeArray.IndexOf( ls_LCode);
                
                try
                {
                    ls_codeText = codeTextArray[li_index].ToString();
                }
                catch( Exception e1)
                {
                    string ls_str = e1.Message;
                    ls_codeText = "내용없음";
                }


                dw_list.SetItemString( li_insertRow , "mcode" , dataReader.GetString(3));
                dw_list.SetItemString( li_insertRow , "mcodetext" , dataReader.GetString(3) + " " + ls_codeText );

                dw_list.SetItemString( li_insertRow , "scode" , dataReader.GetString(5));
                // Unlike the large and medium labels, the small code's text comes straight from
                // the same row.
                dw_list.SetItemString( li_insertRow , "scodetext" , dataReader.GetString(5) + " " + dataReader.GetString(6) );

                dw_list.GetItemString( li_insertRow , "lcode" );
                dw_list.GetItemString( li_insertRow , "mcode" );
            }

            dataReader.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

        }

        /// <summary>
        /// Resetting the step index raises the step handler when the index actually changes, and
        /// that handler reloads as well. This method then reloads again with step 1.
        /// </summary>
        private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            comboBoxBudgetStep.SelectedIndex = 0;
            readCode( ii_dataType);
            loadDw();
        }

        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            // Flags the current row with "U" whenever an edited value is accepted.
            dw_list.SetItemString( dw_list.CurrentRow , "row_status" , "U");
        }


        private void saveBudgetIncome()
        {
            string ls_sql = "";
            double nullCheck = 0;

            int li_year = comboBoxYear.SelectedIndex + 2005;
            // Commits the value still in the edit box so it is included in the total and in the
            // writes.
            dw_list.AcceptText();

            // Adds up budget over all rows. A total of 0, whether from all zeros or from 500 and
            // -500, blocks the save and points the user to the delete button.
            for(int i = 1; i < dw_list.RowCount + 1 ; i++)
            {
                nullCheck += dw_list.GetItemDouble( i  , "budget");
            } 

            if( nullCheck == 0)
            {
                MessageBox.Show("추경이 전부 0 원인 상태에서는 저장할 수 없습니다.\r\n\r\n" + "전체 삭제를 원하시는 경우는 [현재 추경 완전 삭제] 버튼을 클릭해주십시오." , FormZalveNixMain.is_ezTitle , 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            // Writes every row, edited or not, so one save stores the whole step.
            for(int i = 1; i < dw_list.RowCount + 1 ; i++)
            {
                // Formats the picker date as yyyyMMdd, the same form loadDw parses. For example,
                // 2024-03-07 gives "20240307".
                string ls_budgetDate = dateTimePicker1.Value.Year.ToString() + dateTimePicker1.Value.Month.ToString();

                // 1 월  ~ 9 월
                if( ls_budgetDate.Length == 5)
                    ls_budgetDate = dateTimePicker1.Value.Year.ToString() + "0" + dateTimePicker1.Value.Month.ToString();

                if( dateTimePicker1.Value.Day < 10)
                    ls_budgetDate += "0" + dateTimePicker1.Value.Day.ToString();
                else
                    ls_budgetDate += dateTimePicker1.Value.Day.ToString();



                // A row that loadDw matched to a stored record carries its biindex and is updated.
                // A row without one is inserted.
                if( !dw_list.IsItemNull( i , "biindex") )
                {
                    ls_sql = " update ";
                    if( ii_dataType == 0)
                        ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    else
                        ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";


                    ls_sql += " set ";
                    ls_sql += "		sCode = ?, ";
                    ls_sql += "		budget = ?, ";
                    ls_sql += "		budgetProof = ?, ";
                    ls_sql += "		budgetYear = ?, ";
                    ls_sql += "		budgetDate = ? ";
                    ls_sql += " where ";
                    // The update changes only the listed columns. noteid and budgetStep stay as
                    // first inserted.
                    ls_sql += "		biindex = " + dw_list.GetItemDouble( i , "biindex").ToString() ;

                    oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);

                    // Parameters are bound by position, so this order must match the ? marks in
                    // the SET list.
                    oleDbCommand1.Parameters.Add("sCode" , dw_list.GetItemString( i , "sCode"));
                    oleDbCommand1.Parameters.Add("budget" , dw_list.GetItemDouble( i , "budget"));
                    oleDbCommand1.Parameters.Add("budgetProof" , dw_list.GetItemString( i , "budgetProof"));
                    oleDbCommand1.Parameters.Add("budgetYear" , li_year.ToString());
                    oleDbCommand1.Parameters.Add("budgetDate", ls_budgetDate);

                    oleDbCommand1.ExecuteNonQuery();
                    oleDbCommand1.Dispose();
                }
                else
                {
                    ls_sql = " insert ";
                    ls_sql += " into ";
                    
                    if( ii_dataType == 0)
                        ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    else
                        ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                    
                    ls_sql += "		(sCode, budget, budgetProof, budgetYear, noteid, budgetStep, budgetDate) ";
                    ls_sql += " values ";
                    ls_sql += "		(?, ?, ?, ?, ?, ?, ?) ";
                    
                    oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);

                    oleDbCommand1.Parameters.Add("sCode" , dw_list.GetItemString( i , "sCode"));
                    oleDbCommand1.Parameters.Add("budget" , dw_list.GetItemDouble( i , "budget"));
                    oleDbCommand1.Parameters.Add("budgetProof" , dw_list.GetItemString( i , "budgetProof"));
                    oleDbCommand1.Parameters.Add("budgetYear" , li_year.ToString());
                    oleDbCommand1.Parameters.Add("noteid" , FormZalveNixMain.is_password);
                    // Stamps the new record with the step currently selected.
                    oleDbCommand1.Parameters.Add("budgetStep" , ii_budgetStep);
                    oleDbCommand1.Parameters.Add("budgetDate" , ls_budgetDate);

                    oleDbCommand1.ExecuteNonQuery();
                    oleDbCommand1.Dispose();
                }

            }
            oleDbConnection1.Close();

            // Reloading after the write gives newly inserted rows their biindex, so the next save
            // updates them instead of inserting duplicates.
            dw_list.ResetUpdateStatus();

            readCode( ii_dataType );
            loadDw();

            MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, 
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
        {
            // Runs on each edit change in the budget column. AcceptText commits the partial text,
            // so the increase columns track typing: prev 1000 and typed 1250 give increase 250 and
            // realincrease 250.
            if( e.ColumnName == "budget")
            {
                dw_list.AcceptText();

                int li_yearIndex = comboBoxYear.SelectedIndex;

                int li_budget = System.Convert.ToInt32(dw_list.GetItemDouble(e.RowNumber , "budget"));
                int li_increase = 0;
                int li_prevBudget = 0;
                int li_stepIndex = comboBoxBudgetStep.SelectedIndex;


                // prevBudget is the figure loadDw stored for this row.
                li_prevBudget = System.Convert.ToInt32(dw_list.GetItemDouble(e.RowNumber , "prevBudget"));
                li_increase =  li_budget - li_prevBudget ;
                if( li_increase < 0)
                    dw_list.SetItemDouble( e.RowNumber , "increase" , - li_increase );
                else
                    dw_list.SetItemDouble( e.RowNumber , "increase" , li_increase );

                dw_list.SetItemDouble( e.RowNumber , "realincrease" , li_increase );
            }
        }

        private void buttonCalcul_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("calc.exe");
        }

        private void comboBoxDataType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // This runs before ii_dataType is updated, so any reload it triggers uses the previous
            // type. The readCode and loadDw at the end then reload with the new type.
            comboBoxBudgetStep.SelectedIndex = 0;

            ii_dataType = comboBoxDataType.SelectedIndex;


            if( ii_dataType == 0)
            {
                this.Text = "추가경정 세입예산서";
                buttonSave.Text = "추가경정 세입예산 저장";
            }
            else
            {
                int li_yearIndex = comboBoxYear.SelectedIndex;

                this.Text = "추가경정 세출예산서";
                buttonSave.Text = "추가경정 세출예산 저장";
            }

            readCode( ii_dataType );
            loadDw();
        }

        private void label2_Click(object sender, System.EventArgs e)
        {
        
        }

        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            int li_year = comboBoxYear.SelectedIndex + 2005;
            int li_step = comboBoxBudgetStep.SelectedIndex + 1;

            dw_list.AcceptText();

            // The radio buttons pick the portrait or wide print layout before the data is shared.
            if (radioButtonVertical.Checked)
                dw_print.DataWindowObject = "dw_printbudgetAdd";
            else
                dw_print.DataWindowObject = "dw_printbudgetAdd_wide";

            // dw_print displays dw_list's rows instead of running its own retrieve.
            dw_list.ShareData( dw_print );

            double width1 = 720.0;
            double width2 = 986.0;

            // 720 / 986 * 100 is about 73.02, and Convert.ToInt32 rounds it to a zoom of 73
            // percent.
            double percent = (width1 / width2) * 100;
            int li_percent = System.Convert.ToInt32( percent );

            dw_print.Modify("Datawindow.zoom='" + li_percent.ToString() + "'");


            // The title carries the year and step, for example 2024 and step 2 give "2024 년 2 차
            // ...".
            if( ii_dataType == 0)
                dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_step.ToString() + " 차 추가 경정 세입 예산서'");
            else
                dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_step.ToString() + " 차 추가 경정 세출 예산서'");


            try
            {
                // Any exception from printing is reported as a printer connection problem.
                dw_print.PrintDialog();
            }
            catch( Exception e1)
            {
                MessageBox.Show("프린터 케이블 연결 또는 전원 상태에 문제가 있습니다.", FormZalveNixMain.is_ezTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Asks dw_print to evaluate pagecount() for its current layout and data. Any failure,
        /// including an unparseable result, returns 1.
        /// </summary>
        public int getPrintPages()
        {
            int li_pageCount = 1;

            try
            {
                System.Object count = dw_print.Describe("evaluate('pagecount()', " + dw_print.RowCount.ToString() + ")");
                li_pageCount = System.Convert.ToInt32( count.ToString());
            }
            catch( Exception e1)
            {
                li_pageCount = 1;
            }

            return li_pageCount;
        }

        private void buttonMemoFromBasicBudget_Click(object sender, System.EventArgs e)
        {
            int li_year = comboBoxYear.SelectedIndex + 2005;
            int li_row = 0;

            // Answering No returns before the database is touched.
            if( MessageBox.Show( li_year.ToString() + " 년도 기정 예산의 산출 기초를 불러오시겠습니까?" , FormZalveNixMain.is_ezTitle , 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
			{
				return;
			}

            string ls_sql = "";

            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            ls_sql = " select ";
            ls_sql += "		budgetProof, sCode, budget ";
            ls_sql += "	from ";

            if( ii_dataType == 0)
                ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
            else
                ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";


            ls_sql += "	where ";
            // Reads the base budget table for the whole year; the step plays no part here.
            ls_sql += "		budgetYear = " + li_year.ToString();
            ls_sql += "		and noteid = ?";

            oleDbCommand1 = new OleDbCommand( ls_sql , oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
            OleDbDataReader dataReader = oleDbCommand1.ExecuteReader();
            while( dataReader.Read())
            {
                // FindRow returns 0 when no row matches, so base-budget codes not in the current
                // code list are skipped.
                li_row = dw_list.FindRow("scode = '" + dataReader.GetString(1) + "'" , 0 , dw_list.RowCount + 1);
                if( li_row < 1)
                    continue;
                dw_list.SetItemString( li_row , "budgetProof" , dataReader.GetString(0));
                // Overwrites budget and proof only; increase and realincrease keep their old
                // values until the user edits the amount. The rows count as modified, so Activated
                // skips reloading and Deactivate offers to save.
                dw_list.SetItemDouble( li_row , "budget" , dataReader.GetInt32(2));
            }
            dataReader.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            MessageBox.Show("산출 기초를 불러왔습니다.\r\n\r\n금액과 내용을 편집 후 저장해주십시오." , FormZalveNixMain.is_ezTitle , 
                MessageBoxButtons.OK, MessageBoxIcon.Warning);


        }

        private void buttonExcel_Click(object sender, System.EventArgs e)
        {
            dw_list.AcceptText();

            // Presets the file name for the selected book type. The dialog keeps the xls extension
            // and filter set in the designer.
            if( comboBoxDataType.SelectedIndex == 0)
                saveFileDialog1.FileName = "추가경정세입예산서";
            else
                saveFileDialog1.FileName = "추가경정세출예산서";

			if( saveFileDialog1.ShowDialog() == DialogResult.Cancel )
			{
				return;
			}

			string ls_fileName = saveFileDialog1.FileName;
			if( ls_fileName.Trim() == "" )
			{
				return;
			}

			try
			{
					// Exports the grid with headings. Any exception is reported as the file being
					// open elsewhere.
					dw_list.SaveAs(ls_fileName , FileSaveAsType.Excel8 , true ,  FileSaveAsEncoding.UTF8 );
			}
			catch( Exception e1 )
			{
				MessageBox.Show("[" + ls_fileName + "] 엑셀 파일이 열려있습니다." + "\r\n" + "\r\n" +  "해당 파일을 우선 닫아주십시오." , "알림" ,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return ;
			}

			MessageBox.Show("[" + ls_fileName + "] " + "엑셀 파일을 생성하였습니다."  , "알림" ,
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return ;

        }

        private void buttonDeleteAll_Click(object sender, System.EventArgs e)
        {
            int li_year = comboBoxYear.SelectedIndex + 2005;
            // Syncs the step field with the combo before counting and deleting.
            ii_budgetStep = comboBoxBudgetStep.SelectedIndex + 1;
            // The next step: on step 2 this counts step 3 records.
            int li_step = ii_budgetStep + 1;
            
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            string ls_sql = "";
            ls_sql = " select ";
            ls_sql += "		count(*) ";
            ls_sql += "	from ";


            if( ii_dataType == 0)
                ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
            else
                ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";

            ls_sql += "	where ";
            ls_sql += "		budgetStep = " + li_step.ToString();
            ls_sql += "		and noteid = ?";
            ls_sql += "		and budgetYear = " + li_year.ToString();

            oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");

            int li_count = 0;
            try
            {
                li_count = System.Convert.ToInt32( oleDbCommand1.ExecuteScalar().ToString() );
            }
            catch( Exception e1)
            {
                li_count = 0;
            }
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            // Steps must be removed from the highest one down. Deleting a step while the next one
            // exists would leave that later step without the predecessor that
            // comboBoxBudgetStep_SelectedIndexChanged requires.
            if( li_count > 0)
            {
                MessageBox.Show( li_step.ToString() + " 차 추경이 있습니다." + "\r\n" + "\r\n"
                    + "기존 추경을 완전 삭제하기전에 " + li_step.ToString() + " 차 추경을 선택하셔서 완전 삭제를 먼저 해주십시오." , FormZalveNixMain.is_ezTitle , 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            deleteBudget();
        }

        private void deleteBudget()
        {
            string ls_sql = "";
            int li_year = comboBoxYear.SelectedIndex + 2005;

            dw_list.AcceptText();

            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            // Removes every record of the current step for this year and noteid, whatever is shown
            // in the grid.
            ls_sql = " delete from ";

            if( ii_dataType == 0)
                ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
            else
                ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";

            ls_sql += " where ";
            ls_sql += "		budgetStep = " + ii_budgetStep.ToString();
            ls_sql += "		and noteid = ?";
            ls_sql += "		and budgetYear = " + li_year.ToString();


            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
            oleDbCommand1.ExecuteNonQuery();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();


            // Clears pending edit flags, so Deactivate will not offer to save the rows just
            // deleted.
            dw_list.ResetUpdateStatus();


            // Above step 1 the combo moves down one step, and its handler loads that step. On step
            // 1 the index does not change and raises no event, so the reload is done directly.
            if( comboBoxBudgetStep.SelectedIndex > 0)
            {
                comboBoxBudgetStep.SelectedIndex = comboBoxBudgetStep.SelectedIndex - 1;
            }
            else
            {
                readCode( ii_dataType );
                loadDw();
            }
                


            MessageBox.Show("현재 추경을 완전 삭제하였습니다." , FormZalveNixMain.is_ezTitle , 
                MessageBoxButtons.OK, MessageBoxIcon.Warning);


        }

        private void comboBoxBudgetStep_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int li_year = comboBoxYear.SelectedIndex + 2005;
            ii_budgetStep = comboBoxBudgetStep.SelectedIndex + 1;

            int li_step = ii_budgetStep - 1;


            // Step 1 is always allowed because its previous figures come from the base budget.
            if( li_step == 0)
            {
                readCode( ii_dataType );
                loadDw();
                return;
            }


            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            string ls_sql = "";
            ls_sql = " select ";
            ls_sql += "		count(*) ";
            ls_sql += "	from ";


            if( ii_dataType == 0)
                ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
            else
                ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";

            ls_sql += "	where ";
            ls_sql += "		budgetStep = " + li_step.ToString();
            ls_sql += "		and noteid = ?";
            ls_sql += "		and budgetYear = " + li_year.ToString();

            oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");

            int li_count = 0;
            try
            {
                li_count = System.Convert.ToInt32( oleDbCommand1.ExecuteScalar().ToString() );
            }
            catch( Exception e1)
            {
                li_count = 0;
            }
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            // Selecting step 3 with no step 2 records shows the warning. Resetting to index 0
            // raises this handler again, which loads step 1.
            if( li_count == 0)
            {
                MessageBox.Show("기정 추경이 없습니다." + "\r\n" + "\r\n"
                    + li_step.ToString() + " 차 추경부터 작성해주십시오." , FormZalveNixMain.is_ezTitle , 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                comboBoxBudgetStep.SelectedIndex = 0;

                return;
            }
           
            readCode( ii_dataType );
	        loadDw();
        }

        private void dateTimePicker1_ValueChanged(object sender, System.EventArgs e)
        {
        
        }

        /// <summary>
        /// Runs whenever the form gains focus and, when no rows are modified, rebuilds dw_list
        /// from the database. Edits not saved when FormBudgetAddInput_Deactivate asked are kept.
        /// </summary>
        private void FormBudgetAddInput_Activated(object sender, System.EventArgs e)
        {
            if (oleDbConnection1.State == ConnectionState.Closed)
                oleDbConnection1.Open();

            string ls_sql = " select ";
            ls_sql += "		budgetBaseMoney ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            oleDbCommand1 = new OleDbCommand( ls_sql , oleDbConnection1);

            // ExecuteScalar takes budgetBaseMoney from the first row of zalveNixInformation.
            ii_budgetBase =  System.Convert.ToInt32( oleDbCommand1.ExecuteScalar().ToString() );
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            if( ii_budgetBase == 1000)
                labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
            else
                labelBudgetBase.Text = "(단위 금액 : 원)";

            if( dw_list.ModifiedCount == 0)
            {
                readCode( ii_dataType );
                loadDw();
            }
        }

        /// <summary>
        /// 단위 금액 변경시에 재조회
        /// </summary>
        public void reload()
        {
            if (oleDbConnection1.State == ConnectionState.Closed)
                oleDbConnection1.Open();

            string ls_sql = " select ";
            ls_sql += "		budgetBaseMoney ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            oleDbCommand1 = new OleDbCommand( ls_sql , oleDbConnection1);

            ii_budgetBase =  System.Convert.ToInt32( oleDbCommand1.ExecuteScalar().ToString() );
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            if( ii_budgetBase == 1000)
                labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
            else
                labelBudgetBase.Text = "(단위 금액 : 원)";

            readCode( ii_dataType );
            loadDw();
        }

        public void batchData( int ai_year)
        {
            // Setting the index raises comboBoxYear_SelectedIndexChanged, which loads that year
            // from step 1. ai_year must lie in 2005–2099.
            comboBoxYear.SelectedIndex = ai_year - 2005;
        }
        /// <summary>
        /// Prints straight to the default printer without a dialog. It uses whichever layout
        /// dw_print currently holds: the portrait one set in the constructor, or the last one
        /// chosen in buttonPrint_Click.
        /// </summary>
        public void batchPrint()
        {
            int li_year = comboBoxYear.SelectedIndex + 2005;
            int li_step = comboBoxBudgetStep.SelectedIndex + 1;

            dw_list.AcceptText();

            dw_list.ShareData( dw_print );

            double width1 = 720.0;
            double width2 = 986.0;

            double percent = (width1 / width2) * 100;
            int li_percent = System.Convert.ToInt32( percent );

            dw_print.Modify("Datawindow.zoom='" + li_percent.ToString() + "'");


            if( ii_dataType == 0)
                dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_step.ToString() + " 차 추가 경정 세입 예산서'");
            else
                dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_step.ToString() + " 차 추가 경정 세출 예산서'");


            try
            {
                dw_print.Print();
            }
            catch( Exception e1)
            {
                MessageBox.Show("프린터 케이블 연결 또는 전원 상태에 문제가 있습니다.", FormZalveNixMain.is_ezTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


        }

        private void FormBudgetAddInput_Deactivate(object sender, System.EventArgs e)
        {
            // Commits the value still being edited so it counts toward ModifiedCount.
            dw_list.AcceptText();

            if( dw_list.ModifiedCount > 0)
            {
                if( MessageBox.Show("세입 예산서에서 변경된 내용이 있습니다." + "\r\n" + "\r\n" + "저장하고 진행하시겠습니까 ?" , FormZalveNixMain.is_ezTitle , 
				    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes  )
			    {
				    // Yes runs the normal save, which still refuses a zero total. No keeps the
				    // edits pending, so Activated will not overwrite them.
				    buttonAdd_Click( this , e);
			    }

            }

        }

	}
}
