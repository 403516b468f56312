/*
 * Edits one year's income or expense budget in a DataWindow grid that has one row per sub-code,
 * and stores each row's amount and basis text in the database. Changing the year or the data type
 * first runs readCode, which rebuilds the rows from codeTable, and then loadDw, which fills each
 * row with the selected year's amount and last year's amount and computes the difference; readCode
 * must run first because loadDw only walks rows that already exist. ii_dataType chooses between
 * the income tables and the expense tables in every query. ib_retrieve mutes the change handler
 * while the code itself writes into the grid. oleDbConnection1 is opened when needed and closed at
 * the end of each operation. The form also saves each row as an update or an insert, copies an
 * earlier year's budget onto the screen through loadDw2, exports through a hidden second
 * DataWindow, and imports amounts from the first sheet of an Excel file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

namespace zalveNix
{
	/// <summary>
	/// FormBudgetOutput에 대한 요약 설명입니다.
	/// </summary>
	public class FormBudgetOutput : System.Windows.Forms.Form
	{
        /// <summary>
        /// Main grid. Each row carries scode, budget, prevBudget, increase, realincrease,
        /// budgetproof, biindex and row_status. readCode rebuilds the rows, and loadDw, loadDw2 and
        /// the Excel import overwrite their values.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_list;
        /// <summary>
        /// Application database. Its connection string comes from FormZalveNixMain.is_cs. Each
        /// method opens it if it is closed and closes it again when it finishes.
        /// </summary>
        private OleDbConnection oleDbConnection1;
        /// <summary>
        /// Reused for every query. Each query assigns a new OleDbCommand and disposes it before the
        /// next one is built.
        /// </summary>
        private OleDbCommand oleDbCommand1;
        private Button buttonSave;
        private Label label2;
        private ComboBox comboBoxYear;
        private ComboBox comboBoxDataType;
        private Button buttonPrint;
        private Button buttonBudgetCalcul;
        private Label labelGuide;
        /// <summary>
        /// Used only to read an imported workbook through the Jet provider. Its connection string
        /// is built from the chosen file name.
        /// </summary>
        private OleDbConnection oleDbConnection2;
        private OleDbCommand oleDbCommand2;
        private Button buttonBudgetDetail;
        private Button buttonBudgetDetail2;
        private CheckBox checkBoxDetail;
        private Button buttonExcel;
        private SaveFileDialog saveFileDialog1;
        private Label labelBudgetBase;
        private Button buttonCopy;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Button buttonFromExcel;
        private Panel panelCopyBudget;
        private Label label5;
        private Button buttonCancel;
        private Label label4;
        private ComboBox comboBoxStep;
        private ComboBox comboBoxYearCopyAdd;
        private RadioButton radioButton2;
        private ComboBox comboBoxYearCopy;
        private RadioButton radioButton1;
        private Label label3;
        private Button button1;
        private RadioButton radioButtonLandscape;
        private RadioButton radioButtonVertical;
        private CheckBox checkBoxUseBudgetAdd;
        /// <summary>
        /// Kept off screen at (5000, 5000). buttonExcel_Click shares dw_list's data with it so
        /// SaveAs writes the rows in the dw_budgetInput_excel layout.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_excel;

        /// <summary>
        /// 0 selects the budgetIncome tables and 1 selects the budgetOutput tables.
        /// comboBoxDataType's index is kept equal to this value.
        /// </summary>
        private int ii_dataType = 0;
        /// <summary>
        /// Income total for the selected year. It is stored whenever the form enters expense mode.
        /// </summary>
        private int ii_budgetIncome = 0;
        /// <summary>
        /// Amount unit from zalveNixInformation: 1000 for thousands of won, otherwise single won.
        /// </summary>
        private int ii_budgetBase = 0;
        /// <summary>
        /// True while loadDw or loadDw2 writes values into the grid, so dw_list_ItemChanged does
        /// not treat those writes as user edits.
        /// </summary>
        private bool ib_retrieve = false;
        private bool ib_outputBudgetChk = false;
        /// <summary>
        /// Set by a user edit in dw_list_ItemChanged and cleared after a successful save. While it
        /// is true, closing the form asks for confirmation.
        /// </summary>
        private bool ib_checkSave = false;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Leaves ii_dataType at 0 (income) and does not touch comboBoxDataType or the guide label.
		/// Rows and amounts arrive later, when Load selects the year.
		/// </summary>
		public FormBudgetOutput()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
            InitializeComponent();

            string as_path = Application.StartupPath;
            
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            
            // Replaces the fixed path set by the designer, so zalvenix.pbl must sit in the
            // executable's startup folder.
            dw_list.LibraryList = as_path + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_budgetInput";
            
            dw_excel.LibraryList = as_path + "\\zalvenix.pbl";
            dw_excel.DataWindowObject = "dw_budgetInput_excel";
        }

        /// <summary>
        /// ai_dataType 0 opens the income budget and any other value opens the expense budget. In
        /// expense mode the guide text shows the year's income total.
        /// </summary>
        public FormBudgetOutput(int ai_dataType)
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();

            string as_path = Application.StartupPath;

            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            dw_list.LibraryList = as_path + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_budgetInput";

            ii_dataType = ai_dataType;

            // Keeps the combo in step with ii_dataType, because later handlers read the type from
            // either one.
            comboBoxDataType.SelectedIndex = ai_dataType;

            if (ii_dataType == 0)
            {
                this.Text = "세입 예산서";
                labelGuide.Text = "세입 예산액과 산출기초를 입력해주십시오";
            }
            else
            {
                // comboBoxYear has no selection yet at this point, because Load sets it.
                // SelectedIndex is therefore -1 and the year computes to 2004. Once an item is
                // selected, index 5 gives 2005 + 5 = 2010.
                int ll_year = comboBoxYear.SelectedIndex + 2005;
                string ls_tempText = "";
                string ls_protoText = "";
                int ll_tempI = 0;
                int ll_tempI2 = 0;
                this.Text = "세출 예산서";
                // 세입예산에 들어있는 내용을 보여준다
                if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
                {
                    oleDbConnection1.Open();
                }
                // Adds up all income budget rows for the year that carry the same noteid.
                ls_protoText = " select ";
                ls_protoText += "		sum (budget) ";
                ls_protoText += "	from ";
                // Every table name carries FormZalveNixMain.is_postfix. Any new query here must
                // append it the same way.
                ls_protoText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                ls_protoText += "	where ";
                ls_protoText += "		budgetYear = " + ll_year.ToString();
                ls_protoText += "		and noteid = ? ";
                oleDbCommand1 = new OleDbCommand(ls_protoText, oleDbConnection1);
                // OLE DB parameters are positional, so values must be added in the order of the ?
                // markers; the names are ignored. FormZalveNixMain.is_password is bound as the
                // noteid filter.
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                try
                {
                    // SUM over no rows returns DBNull, and Convert.ToInt32 throws on DBNull. The
                    // catch below turns that case, and any other failure, into 0.
                    ll_tempI2 = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                }
                catch (Exception dwEx)
                {
                    string dw_ms = dwEx.Message;
                    ll_tempI2 = 0;
                }
                oleDbCommand1.Dispose();
                // With a culture that shows two decimal digits, 1234567 formats as "1,234,567.00"
                // (12 characters). Cutting the last 3 characters leaves "1,234,567".
                ls_tempText = ll_tempI2.ToString("n");
                ll_tempI = ls_tempText.Length;
                ls_tempText = ls_tempText.Substring(0, ll_tempI - 3);
                oleDbConnection1.Close();
                // Stored for later use. The label below shows the same total as text.
                ii_budgetIncome = ll_tempI2;

                labelGuide.Text = ll_year.ToString() + " 년의 세입 예산 합계는 " + ls_tempText + " 입니다. (세출 예산과 산출기초를 입력해주세요)";
            }

            dw_excel.LibraryList = as_path + "\\zalvenix.pbl";
            dw_excel.DataWindowObject = "dw_budgetInput_excel";
        }
        
		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components stays null in InitializeComponent, so only base.Dispose releases anything
			// here; it disposes the child controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonCopy = new System.Windows.Forms.Button();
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
			this.checkBoxUseBudgetAdd = new System.Windows.Forms.CheckBox();
			this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
			this.radioButtonVertical = new System.Windows.Forms.RadioButton();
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
			this.comboBoxYearCopy = new System.Windows.Forms.ComboBox();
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
			this.dw_list.LibraryList = @"C:\Project\zalveNix\code\zalveNix\bin\Debug\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(1012, 605);
			this.dw_list.TabIndex = 2;
			this.dw_list.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
			this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonCopy
			// 
			this.buttonCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCopy.Location = new System.Drawing.Point(240, 33);
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.Size = new System.Drawing.Size(164, 23);
			this.buttonCopy.TabIndex = 14;
			this.buttonCopy.Text = "이전 예산을 복사해오기";
			this.buttonCopy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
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
			this.checkBoxDetail.Location = new System.Drawing.Point(766, 112);
			this.checkBoxDetail.Name = "checkBoxDetail";
			this.checkBoxDetail.Size = new System.Drawing.Size(78, 24);
			this.checkBoxDetail.TabIndex = 11;
			this.checkBoxDetail.Text = "별첨 사용";
			this.checkBoxDetail.CheckedChanged += new System.EventHandler(this.checkBoxDetail_CheckedChanged);
			// 
			// buttonBudgetDetail2
			// 
			this.buttonBudgetDetail2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonBudgetDetail2.Location = new System.Drawing.Point(534, 112);
			this.buttonBudgetDetail2.Name = "buttonBudgetDetail2";
			this.buttonBudgetDetail2.Size = new System.Drawing.Size(120, 23);
			this.buttonBudgetDetail2.TabIndex = 10;
			this.buttonBudgetDetail2.Text = "수익자 부담금 별첨 확인";
			this.buttonBudgetDetail2.Click += new System.EventHandler(this.buttonBudgetDetail2_Click);
			// 
			// buttonBudgetDetail
			// 
			this.buttonBudgetDetail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonBudgetDetail.Location = new System.Drawing.Point(657, 112);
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
			this.buttonBudgetCalcul.Location = new System.Drawing.Point(724, 98);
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
			this.buttonPrint.Location = new System.Drawing.Point(164, 33);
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
			this.comboBoxDataType.Location = new System.Drawing.Point(90, 98);
			this.comboBoxDataType.Name = "comboBoxDataType";
			this.comboBoxDataType.Size = new System.Drawing.Size(79, 20);
			this.comboBoxDataType.TabIndex = 6;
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
			this.comboBoxYear.Size = new System.Drawing.Size(73, 20);
			this.comboBoxYear.TabIndex = 1;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.BackColor = System.Drawing.Color.Tomato;
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSave.ForeColor = System.Drawing.Color.White;
			this.buttonSave.Location = new System.Drawing.Point(92, 7);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(124, 22);
			this.buttonSave.TabIndex = 0;
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// labelGuide
			// 
			this.labelGuide.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.labelGuide.ForeColor = System.Drawing.Color.Black;
			this.labelGuide.Location = new System.Drawing.Point(36, 99);
			this.labelGuide.Name = "labelGuide";
			this.labelGuide.Size = new System.Drawing.Size(824, 16);
			this.labelGuide.TabIndex = 5;
			this.labelGuide.Text = "예산액과 산출기초를 입력해주십시오. [보육료수입, 보육료보조금, 기본보조금, 급여] 예산은 [예산 자동 계산하기] 만 클릭하시면 자동 산출됩니" +
    "다.";
			this.labelGuide.Visible = false;
			// 
			// labelBudgetBase
			// 
			this.labelBudgetBase.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.labelBudgetBase.Location = new System.Drawing.Point(423, 12);
			this.labelBudgetBase.Name = "labelBudgetBase";
			this.labelBudgetBase.Size = new System.Drawing.Size(159, 18);
			this.labelBudgetBase.TabIndex = 2;
			this.labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.ForeColor = System.Drawing.Color.MediumBlue;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(1008, 22);
			this.label2.TabIndex = 3;
			this.label2.Text = "산출기초란에서 내용을 입력하실때 키보드의 [엔터] 키를 누르시면 입력 공간이 자동 확장됩니다 (마우스로 입력 줄 사이의 가로" +
    "선을 이동시켜 입력 공간을 확장할수도 있습니다)";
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
			this.panel1.Controls.Add(this.checkBoxUseBudgetAdd);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.radioButtonLandscape);
			this.panel1.Controls.Add(this.radioButtonVertical);
			this.panel1.Controls.Add(this.buttonFromExcel);
			this.panel1.Controls.Add(this.labelBudgetBase);
			this.panel1.Controls.Add(this.labelGuide);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Controls.Add(this.buttonCopy);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.checkBoxDetail);
			this.panel1.Controls.Add(this.buttonBudgetDetail2);
			this.panel1.Controls.Add(this.buttonBudgetDetail);
			this.panel1.Controls.Add(this.buttonBudgetCalcul);
			this.panel1.Controls.Add(this.comboBoxDataType);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1012, 66);
			this.panel1.TabIndex = 6;
			// 
			// checkBoxUseBudgetAdd
			// 
			this.checkBoxUseBudgetAdd.Checked = true;
			this.checkBoxUseBudgetAdd.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxUseBudgetAdd.Location = new System.Drawing.Point(422, 32);
			this.checkBoxUseBudgetAdd.Name = "checkBoxUseBudgetAdd";
			this.checkBoxUseBudgetAdd.Size = new System.Drawing.Size(438, 24);
			this.checkBoxUseBudgetAdd.TabIndex = 23;
			this.checkBoxUseBudgetAdd.Text = "전년도 추경 예산이 있을 경우 전년도 예산에 전년도 추경 예산을 적용하기";
			this.checkBoxUseBudgetAdd.CheckedChanged += new System.EventHandler(this.checkBoxUseBudgetAdd_CheckedChanged);
			// 
			// radioButtonLandscape
			// 
			this.radioButtonLandscape.Location = new System.Drawing.Point(88, 34);
			this.radioButtonLandscape.Name = "radioButtonLandscape";
			this.radioButtonLandscape.TabIndex = 22;
			this.radioButtonLandscape.Text = "가로 출력";
			// 
			// radioButtonVertical
			// 
			this.radioButtonVertical.Checked = true;
			this.radioButtonVertical.Location = new System.Drawing.Point(9, 34);
			this.radioButtonVertical.Name = "radioButtonVertical";
			this.radioButtonVertical.Size = new System.Drawing.Size(78, 24);
			this.radioButtonVertical.TabIndex = 21;
			this.radioButtonVertical.TabStop = true;
			this.radioButtonVertical.Text = "세로 출력";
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
			this.panel3.Location = new System.Drawing.Point(0, 66);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1012, 605);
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
			this.panelCopyBudget.Location = new System.Drawing.Point(240, 2);
			this.panelCopyBudget.Name = "panelCopyBudget";
			this.panelCopyBudget.Size = new System.Drawing.Size(363, 165);
			this.panelCopyBudget.TabIndex = 4;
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
			this.dw_excel.LibraryList = @"C:\Project\zalveNix\code\zalveNix\bin\Debug\zalvenix.pbl";
			this.dw_excel.Location = new System.Drawing.Point(5000, 5000);
			this.dw_excel.Name = "dw_excel";
			this.dw_excel.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_excel.TabIndex = 5;
			// 
			// FormBudgetOutput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1012, 697);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "FormBudgetOutput";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "세출 예산서";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormBudgetOutput_Closing);
			this.Load += new System.EventHandler(this.FormBudgetOutput_Load);
			this.Activated += new System.EventHandler(this.FormBudgetOutput_Activated);
			this.Deactivate += new System.EventHandler(this.FormBudgetOutput_Deactivate);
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
		/// buttonSave's Click is wired to this handler. FormBudgetOutput_Deactivate also calls it
		/// when the user agrees to save.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			this.saveBudgetIncome();
		}

		private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter commits the text in the edit box into the row buffer. The typed amount or
			// basis text then reaches the grid without the user leaving the cell.
			if (e.KeyCode == Keys.Enter)
			{
				this.dw_list.AcceptText();
			}
		}

		private void FormBudgetOutput_Load(object sender, System.EventArgs e)
		{
		    // Selecting the current year raises comboBoxYear_SelectedIndexChanged, which loads
		    // codes and amounts. For 2024 the index is 2024 - 2005 = 19. Only the years 2005 to
		    // 2099 have an entry in the combo.
		    this.comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;
		}

        /// <summary>
        /// Maps a sub-code of the displayed year to the code that last year's rows are searched
        /// under. It changes the code only when the displayed year is exactly 2010 and the type is
        /// 0 (income). In that case it maps, for example, "712" to "612" and "411" to "111". Each
        /// code is mapped once and not chained, so "611" becomes "511" and not "411". Codes not
        /// listed, and every other year, pass through unchanged.
        /// </summary>
        private String checkScodeByYear(string as_code, int ai_nowYear, int ai_type)
        {
            if (ai_nowYear != 2010)
            {
                return as_code;
            }

            if (ai_type == 1)
            {
                return as_code;
            }
            else
            {
                if (as_code == "712")
                {
                    return "612";
                }
                else if (as_code == "711")
                {
                    return "611";
                }
                else if (as_code == "611")
                {
                    return "511";
                }
                else if (as_code == "612")
                {
                    return "512";
                }
                else if (as_code == "511")
                {
                    return "411";
                }
                else if (as_code == "512")
                {
                    return "413";
                }
                else if (as_code == "513")
                {
                    return "414";
                }
                else if (as_code == "521")
                {
                    return "421";
                }
                else if (as_code == "111")
                {
                    return "112";
                }
                else if (as_code == "411")
                {
                    return "111";
                }
                return as_code;
            }
        }

        /// <summary>
        /// Same code table as the three-argument version, used by loadDw2 when copying. It maps
        /// only when the source year ai_copyYear is 2009 or earlier, the target year ai_nowYear is
        /// 2010 or later, and the type is 0. Copying 2008 income into 2012 looks up row "512" under
        /// "413". Any copy from 2010 onward keeps the codes as they are.
        /// </summary>
        private String checkScodeByYear(string as_code, int ai_nowYear, int ai_type, int ai_copyYear)
        {
            if (ai_copyYear > 2009)
            {
                return as_code;
            }

            if (ai_nowYear < 2010)
            {
                return as_code;
            }

            if (ai_type == 1)
            {
                return as_code;
            }
            else
            {
                if (as_code == "712")
                {
                    return "612";
                }
                else if (as_code == "711")
                {
                    return "611";
                }
                else if (as_code == "611")
                {
                    return "511";
                }
                else if (as_code == "612")
                {
                    return "512";
                }
                else if (as_code == "511")
                {
                    return "411";
                }
                else if (as_code == "512")
                {
                    return "413";
                }
                else if (as_code == "513")
                {
                    return "414";
                }
                else if (as_code == "521")
                {
                    return "421";
                }
                else if (as_code == "111")
                {
                    return "112";
                }
                else if (as_code == "411")
                {
                    return "111";
                }
                return as_code;
            }
        }

        /// <summary>
        /// Fills each existing grid row for ai_year, or for the selected year when ai_year is 0.
        /// The current-year query supplies budget, basis text and biindex. Last year's amount comes
        /// from the base table, unless a supplementary-budget step exists for last year and the
        /// checkbox is on. In that case the amount stored for that step replaces it. The row then
        /// gets increase as the absolute difference and realincrease as the signed difference.
        /// </summary>
        private void loadDw(int ai_year)
        {
            String ls_sourceText = "";

            int ll_year = ai_year;
            int ll_lastYear = 0;

            if (ll_year == 0)
            {
                ll_year = this.comboBoxYear.SelectedIndex + 2005;
            }

            int ll_nowYear = ll_year;
            ll_lastYear = ll_year - 1;
            int ll_targetYear = 0;
            int ll_nowYearMoney = 0;
            int ll_moneyTemp = 0;

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            // Raised before any SetItem call so dw_list_ItemChanged ignores these writes. It is
            // lowered again at the end.
            this.ib_retrieve = true;

            // 화면은 일단 리셋
            for (int i = 1; i < this.dw_list.RowCount + 1; i++)
            {
                // Every row is cleared first, so a sub-code with no stored record shows 0 and
                // empty text instead of values left from the previous year or type.
                this.dw_list.SetItemDouble(i, "budget", 0);
                this.dw_list.SetItemDouble(i, "prevBudget", 0);
                this.dw_list.SetItemDouble(i, "increase", 0);
                this.dw_list.SetItemString(i, "budgetproof", "");
                this.dw_list.SetItemDouble(i, "biindex", 0);

                ls_sourceText = " select ";
                ls_sourceText += "		biindex, budget, budgetProof, scode ";
                ls_sourceText += "	from ";

                if (this.ii_dataType == 0)
                {
                    ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                }

                ls_sourceText += "	where ";
                ls_sourceText += "		sCode = ? ";
                ls_sourceText += "		and budgetYear = " + ll_year.ToString();
                ls_sourceText += "		and noteid = ? ";

                this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                // The current-year lookup uses the row's own code with no mapping. Only the
                // previous-year lookups below translate codes.
                this.oleDbCommand1.Parameters.AddWithValue("sCode", this.dw_list.GetItemString(i, "sCode"));
                this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                // If more than one record matches, each Read overwrites the row, so the last
                // record returned decides the basis text, biindex and amount.
                OleDbDataReader oleDbDataReader = oleDbCommand1.ExecuteReader();

                ll_moneyTemp = 0;
                ll_nowYearMoney = 0;
                ll_targetYear = 0;

                // 현재 선택 년도 예산 가져오기
                while (oleDbDataReader.Read())
                {
                    if (this.ii_dataType == 1)
                    {
                        this.dw_list.SetItemString(i, "budgetProof", oleDbDataReader.GetString(2));
                    }
                    else
                    {
                        this.dw_list.SetItemString(i, "budgetProof", oleDbDataReader.GetString(2));
                    }

                    // biindex identifies the stored record. saveBudgetIncome updates by this value
                    // when a record already exists.
                    this.dw_list.SetItemDouble(i, "biindex", oleDbDataReader.GetInt32(0));

                    ll_moneyTemp = oleDbDataReader.GetInt32(1);
                }

                oleDbDataReader.Close();
                this.oleDbCommand1.Dispose();

                // 이전 년도 예산 가져오기
                ls_sourceText = " select ";
                ls_sourceText += "		budget ";
                ls_sourceText += "	from ";

                if (this.ii_dataType == 0)
                {
                    ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                }

                ls_sourceText += "	where ";
                ls_sourceText += "		sCode = ? ";
                ls_sourceText += "		and budgetYear = " + ll_lastYear.ToString();
                ls_sourceText += "		and noteid = ? ";

                this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                // Last year's amount is looked up under the translated code. In 2010 income mode,
                // row "611" therefore reads 2009's "511".
                this.oleDbCommand1.Parameters.AddWithValue("sCode", this.checkScodeByYear(this.dw_list.GetItemString(i, "sCode"), ll_nowYear, this.ii_dataType));
                this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                try
                {
                    // A missing record yields null, and the conversion throws. The catch treats
                    // this as a previous amount of 0.
                    ll_nowYearMoney = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                }
                catch (Exception dwEx)
                {
                    string dw_ms = dwEx.Message;
                    ll_nowYearMoney = 0;
                }

                oleDbCommand1.Dispose();

                // For 2010 income row "411", last year's amount is the sum of 2009's "111" (from
                // the mapping above) and 2009's "412". For example, 500 + 300 = 800. If this
                // second query fails, the first amount is kept.
                if (this.dw_list.GetItemString(i, "sCode") == "411" && ll_year == 2010 && ii_dataType == 0)
                {
                    ls_sourceText = " select ";
                    ls_sourceText += "		budget ";
                    ls_sourceText += "	from ";

                    if (this.ii_dataType == 0)
                    {
                        ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                    }

                    ls_sourceText += "	where ";
                    ls_sourceText += "		sCode = '412' ";
                    ls_sourceText += "		and budgetYear = " + ll_lastYear.ToString();
                    ls_sourceText += "		and noteid = ? ";

                    this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                    try
                    {
                        ll_nowYearMoney = ll_nowYearMoney + Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception dwEx)
                    {
                        string dw_ms = dwEx.Message;
                    }

                    oleDbCommand1.Dispose();
                }

                // 전년도 추경의 가장 마지막 차수를 검색
                ls_sourceText = " select ";
                // The highest supplementary step is always read from budgetAddOutputTable, whether
                // the grid shows income or expense.
                ls_sourceText += "		max(budgetStep) ";
                ls_sourceText += "	from ";
                ls_sourceText += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                ls_sourceText += "	where ";
                ls_sourceText += "		budgetYear = " + ll_lastYear.ToString();
                ls_sourceText += "		and noteid = ? ";

                this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                int ll_lastYearStep = 0;

                try
                {
                    // MAX over no rows is DBNull, so the catch sets the step to 0 and no
                    // supplementary amount is used.
                    ll_lastYearStep = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                }
                catch (Exception aEx)
                {
                    string as_ms = aEx.Message;
                    ll_lastYearStep = 0;
                }
                oleDbCommand1.Dispose();

                // With the checkbox cleared, last year's base budget is used even when
                // supplementary steps exist.
                if (this.checkBoxUseBudgetAdd.Checked == false)
                {
                    ll_lastYearStep = 0;
                }

                // 전년도 추경 예산 존재? 그럼 또 가져온다!
                if (ll_lastYearStep > 0)
                {
                    ls_sourceText = " select ";
                    ls_sourceText += "		budget ";
                    ls_sourceText += "	from ";

                    if (this.ii_dataType == 0)
                    {
                        ls_sourceText += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sourceText += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                    }

                    ls_sourceText += "	where ";
                    ls_sourceText += "		sCode = ? ";
                    ls_sourceText += "		and budgetYear = " + ll_lastYear.ToString();
                    ls_sourceText += "		and noteid = ? ";
                    ls_sourceText += "		and budgetStep = " + ll_lastYearStep.ToString();

                    this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.AddWithValue("sCode", this.checkScodeByYear(this.dw_list.GetItemString(i, "sCode"), ll_nowYear, this.ii_dataType));
                    this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                    try
                    {
                        // DBNull prints as "" and is skipped. A null result (no row for this code
                        // in that step) throws on ToString and is caught. Either way the
                        // base-table amount stays, so a code missing from the step keeps, for
                        // example, 1000 instead of dropping to 0.
                        if (oleDbCommand1.ExecuteScalar().ToString() != "")
                        {
                            ll_nowYearMoney = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                        }
                    }
                    catch (Exception dwEx)
                    {
                        string dw_ms = dwEx.Message;
                    }

                    oleDbCommand1.Dispose();

                    // Mirrors the 2010 income "411" rule for the supplementary step: that step's
                    // "412" amount is added on top of its "111" amount.
                    if (this.dw_list.GetItemString(i, "sCode") == "411" && ll_year == 2010 && ii_dataType == 0)
                    {
                        ls_sourceText = " select ";
                        ls_sourceText += "		budget ";
                        ls_sourceText += "	from ";

                        if (this.ii_dataType == 0)
                        {
                            ls_sourceText += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                        }
                        else
                        {
                            ls_sourceText += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                        }

                        ls_sourceText += "	where ";
                        ls_sourceText += "		sCode = '412' ";
                        ls_sourceText += "		and budgetYear = " + ll_lastYear.ToString();
                        ls_sourceText += "		and noteid = ? ";
                        ls_sourceText += "		and budgetStep = " + ll_lastYearStep.ToString();

                        this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                        this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                        try
                        {
                            if (oleDbCommand1.ExecuteScalar().ToString() != "")
                            {
                                ll_nowYearMoney = ll_nowYearMoney + Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                            }
                        }
                        catch (Exception dwEx)
                        {
                            string dw_ms = dwEx.Message;
                        }

                        oleDbCommand1.Dispose();
                    }
                }

                // Budget 1200 with a previous amount of 1000 gives realincrease 200 and increase
                // 200. Budget 800 gives realincrease -200 and increase 200.
                ll_targetYear = ll_moneyTemp - ll_nowYearMoney;

                if (ll_targetYear < 0)
                {
                    this.dw_list.SetItemDouble(i, "increase", 0 - ll_targetYear);
                }
                else
                {
                    this.dw_list.SetItemDouble(i, "increase", ll_targetYear);
                }

                this.dw_list.SetItemDouble(i, "realincrease", ll_targetYear);
                this.dw_list.SetItemDouble(i, "budget", ll_moneyTemp);
                this.dw_list.SetItemDouble(i, "prevbudget", ll_nowYearMoney);
            }

            this.oleDbConnection1.Close();
            // Marks the loaded values as unmodified, so ModifiedCount is 0 after a load. Activated
            // and Deactivate rely on that to tell whether the user has changed anything.
            this.dw_list.ResetUpdateStatus();

            this.ib_retrieve = false;
        }

        /// <summary>
        /// Rebuilds dw_list with one row per sub-code of the selected type. The first two queries
        /// gather name texts for the large and middle codes into a pair of parallel lists. The
        /// third query inserts the sub-code rows in LCode, MCode, SCode order and labels each row's
        /// LCode and MCode from those lists. The code set depends on the year: before 2010 it uses
        /// c_year 2009, 2010 and 2011 use 2010, and from 2012 on it uses 2012.
        /// </summary>
        public void readCode(int ai_dataType)
        {
            String ls_sourceText = "";
            String ls_tempText = "";
            String ls_protoText = "";

            int ll_row = 0;
            int ll_num = 0;

            int ll_year = this.comboBoxYear.SelectedIndex + 2005;

            // 일단 데이타베이스 접속
            try
            {
                if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
                {
                    this.oleDbConnection1.Open();
                }
            }
            catch (Exception dwEx)
            {
                // On a connection failure the message is shown and the method carries on to the
                // queries.
                MessageBox.Show(dwEx.Message);
            }

            // One list serves both large and middle codes. IndexOf returns the first match, so a
            // large code and a middle code with the same value both get the large code's text.
            ArrayList al_code = new ArrayList();
            ArrayList al_codeText = new ArrayList();

            ls_sourceText = " select ";
            ls_sourceText += "		LCode, LCodeText ";
            ls_sourceText += " from ";
            ls_sourceText += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sourceText += "	where ";

            ls_sourceText += "		noteid = ? and ";

            if (ll_year < 2010)
            {
                ls_sourceText += "		c_year = '2009' and ";
            }
            else if (ll_year < 2012)
            {
                ls_sourceText += "		c_year = '2010' and ";
            }
            else
            {
                ls_sourceText += "		c_year = '2012' and ";
            }

            if (ai_dataType == 0)
            {
                // Income and expense are told apart by ACode range here and in the next query. The
                // third query uses the type column instead.
                ls_sourceText += "		ACode between '100' and '199' ";
            }
            else
            {
                ls_sourceText += "		ACode between '2000' and '2999' ";
            }

            this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

            OleDbDataReader oleDbDataReader;

            oleDbDataReader = this.oleDbCommand1.ExecuteReader();

            while (oleDbDataReader.Read())
            {
                // Codes with blank name text are left out, so rows that refer to them show the
                // fallback text instead.
                if (oleDbDataReader.GetString(1).Trim().Length > 0)
                {
                    al_code.Add(oleDbDataReader.GetString(0));
                    al_codeText.Add(oleDbDataReader.GetString(1));
                }
            }

            oleDbDataReader.Close();
            this.oleDbCommand1.Dispose();

            ls_sourceText = " select ";
            ls_sourceText += "		MCode, MCodeText ";
            ls_sourceText += " from ";
            ls_sourceText += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sourceText += "	where ";
            ls_sourceText += "		noteid = ? and ";

            if (ll_year < 2010)
            {
                ls_sourceText += "		c_year = '2009' and ";
            }
            else if (ll_year < 2012)
            {
                ls_sourceText += "		c_year = '2010' and ";
            }
            else
            {
                ls_sourceText += "		c_year = '2012' and ";
            }

            // Rows whose code is '999' are left out of both the middle-code names and the sub-code
            // rows.
            ls_sourceText += "		MCode <> '999' ";

            if (ai_dataType == 0)
            {
                ls_sourceText += "		and ACode between '10000' and '19999'";
            }
            else
            {
                ls_sourceText += "		and ACode between '2000000' and '2999999'";
            }

            this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

            oleDbDataReader = this.oleDbCommand1.ExecuteReader();

            while (oleDbDataReader.Read())
            {
                if (oleDbDataReader.GetString(1).Trim().Length > 0)
                {
                    al_code.Add(oleDbDataReader.GetString(0));
                    al_codeText.Add(oleDbDataReader.GetString(1));
                }
            }

            oleDbDataReader.Close();
            this.oleDbCommand1.Dispose();

            ls_sourceText = " select ";
            ls_sourceText += "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
            ls_sourceText += " from ";
            ls_sourceText += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sourceText += "	where ";
            ls_sourceText += "		noteid = ? and ";

            if (ll_year < 2010)
            {
                ls_sourceText += "		c_year = '2009' and ";
            }
            else if (ll_year < 2012)
            {
                ls_sourceText += "		c_year = '2010' and ";
            }
            else
            {
                ls_sourceText += "		c_year = '2012' and ";
            }

            if (ai_dataType == 0)
            {
                ls_sourceText += "		type = '1' ";
            }
            else
            {
                ls_sourceText += "		type = '2' ";
            }

            ls_sourceText += "		and sCode <> '999' ";
            ls_sourceText += "	order by LCode asc, MCode asc, SCode asc ";

            this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

            oleDbDataReader = this.oleDbCommand1.ExecuteReader();

            // All rows are removed before inserting. InsertRow(0) appends each new row at the end,
            // so the grid keeps the query's order.
            this.dw_list.Reset();

            while (oleDbDataReader.Read())
            {
                ll_row = this.dw_list.InsertRow(0);

                this.dw_list.SetItemString(ll_row, "acode", oleDbDataReader.GetString(0));

                this.dw_list.SetItemString(ll_row, "lcode", oleDbDataReader.GetString(1));

                ls_tempText = oleDbDataReader.GetString(1);
                ll_num = al_code.IndexOf(ls_tempText);
                // IndexOf returns -1 for an unknown code, and the ternary falls back to "내용없음".
                // The middle code below gets the same fallback through the exception that
                // al_codeText[-1] raises.
                ls_protoText = ll_num >= 0 ? al_codeText[ll_num].ToString() : "내용없음";

                this.dw_list.SetItemString(ll_row, "lcodetext", oleDbDataReader.GetString(1) + " " + ls_protoText);

                ls_tempText = oleDbDataReader.GetString(3);
                ll_num = al_code.IndexOf(ls_tempText);

                try
                {
                    ls_protoText = al_codeText[ll_num].ToString();
                }
                catch (Exception exxx)
                {
                    string msss = exxx.Message;
                    ls_protoText = "내용없음";
                }

                this.dw_list.SetItemString(ll_row, "mcode", oleDbDataReader.GetString(3));

                this.dw_list.SetItemString(ll_row, "mcodetext", oleDbDataReader.GetString(3) + " " + ls_protoText);

                this.dw_list.SetItemString(ll_row, "scode", oleDbDataReader.GetString(5));

                // The displayed sub-code text is the code, a space and its name.
                // buttonFromExcel_Click matches imported rows against this text.
                this.dw_list.SetItemString(ll_row, "scodetext", oleDbDataReader.GetString(5) + " " + oleDbDataReader.GetString(6));

                ls_tempText = this.dw_list.GetItemString(ll_row, "lcode");
                ls_protoText = this.dw_list.GetItemString(ll_row, "mcode");
            }

            oleDbDataReader.Close();
            this.oleDbCommand1.Dispose();

            // Closed here. loadDw, which normally follows, reopens the connection itself.
            this.oleDbConnection1.Close();
        }

        private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The code set depends on the year, so the rows are rebuilt before amounts are loaded.
            this.readCode(this.ii_dataType);

            this.loadDw(0);
        }

        public void reload()
        {
            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            // Same unit read and reload as on activation, for callers outside this form. The first
            // value of zalveNixInformation is used, with no noteid filter.
            string ls_sourceText = " select ";
            ls_sourceText += "		budgetBaseMoney ";
            ls_sourceText += "	from ";
            ls_sourceText += "		zalveNixInformation ";

            this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);

            // ExecuteScalar returns the first column of the first row, so if the table holds
            // several rows only one of them is used.
            this.ii_budgetBase = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());

            this.oleDbCommand1.Dispose();

            this.oleDbConnection1.Close();

            // 1000 means amounts are shown in thousands of won. Any other value is shown as single
            // won.
            if (ii_budgetBase == 1000)
            {
                labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
            }
            else
            {
                labelBudgetBase.Text = "(단위 금액 : 1 원)";
            }

            this.readCode(this.ii_dataType);

            this.loadDw(0);
        }

        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            // Writes made by loadDw and loadDw2 return here, so only user edits set the unsaved
            // flag.
            if (ib_retrieve == true)
            {
                return;
            }

            ib_checkSave = true;

            // row_status 'U' is set on CurrentRow, the row that has focus, not on the row number
            // carried in the event arguments.
            this.dw_list.SetItemString(this.dw_list.CurrentRow, "row_status", "U");
        }

        /// <summary>
        /// Writes every grid row, changed or not, for the selected year and data type. For each
        /// sub-code it counts the stored records. When one exists it updates the record identified
        /// by the row's biindex; otherwise it inserts a new one. After saving it reloads so new
        /// rows get their biindex, clears the unsaved flag, and asks the MDI parent to refresh.
        /// That last step needs the form to be an MDI child of FormZalveNixMain.
        /// </summary>
        private void saveBudgetIncome()
		{
			string ls_sourceText = "";
			int ll_budget = 0;

            // Commits any value still in the edit box, so the last cell typed is included in the
            // save.
            this.dw_list.AcceptText();

		    int ll_year = this.comboBoxYear.SelectedIndex + 2005;

            // 적용하기
            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            for (int i = 1; i < this.dw_list.RowCount + 1; i++)
            {
                ls_sourceText = " select ";
                ls_sourceText += "		count (biindex) ";
                ls_sourceText += "	from ";

                if (this.ii_dataType == 0)
                {
                    ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                }

                ls_sourceText += "	where ";
                ls_sourceText += "		budgetYear = " + ll_year.ToString();
                ls_sourceText += "		and sCode = ? ";
                ls_sourceText += "		and noteid = ? ";

                this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("sCode", this.dw_list.GetItemString(i, "sCode"));
                this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                ll_budget = 0;

                try
                {
                    // COUNT returns 0 rather than null when nothing matches. The catch only covers
                    // a failed query, which then leads to an insert.
                    ll_budget = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                }
                catch (Exception exx)
                {
                    string msgs = exx.Message;
                    ll_budget = 0;
                }

                this.oleDbCommand1.Dispose();

                // A count of 1 or more updates through biindex. Only the record loadDw last read
                // for that code is changed, even if several exist.
                if (ll_budget > 0)
                {
                    ls_sourceText = " update ";

                    if (this.ii_dataType == 0)
                    {
                        ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                    }

                    ls_sourceText += " set ";
                    ls_sourceText += "		sCode = ?, ";
                    ls_sourceText += "		budget = ?, ";

                    
                    ls_sourceText += "		budgetProof = ? ";
                    
                    ls_sourceText += " where ";
                    ls_sourceText += "		biindex = ? ";
                    ls_sourceText += "		and noteid = ? ";

                    this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);

                    // The values are added in the same order as the ? markers: sCode, budget,
                    // budgetProof, biindex, noteid.
                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    this.oleDbCommand1.Parameters.Add("budget", this.dw_list.GetItemDouble(i, "budget"));
                    this.oleDbCommand1.Parameters.Add("budgetProof", this.dw_list.GetItemString(i, "budgetProof"));
                    this.oleDbCommand1.Parameters.Add("biindex", this.dw_list.GetItemDouble(i, "biindex"));
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

                    this.oleDbCommand1.ExecuteNonQuery();

                    this.oleDbCommand1.Dispose();
                }
                else
                {
                    ls_sourceText = " insert ";
                    ls_sourceText += " into ";

                    if (this.ii_dataType == 0)
                    {
                        ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                    }

                    ls_sourceText += "		(sCode, budget, budgetProof, budgetYear, noteid) ";
                    ls_sourceText += " values ";
                    ls_sourceText += "		(?, ?, ?, ?, ?) ";

                    this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);

                    this.oleDbCommand1.Parameters.Add("sCode", this.dw_list.GetItemString(i, "sCode"));
                    this.oleDbCommand1.Parameters.Add("budget", this.dw_list.GetItemDouble(i, "budget"));
                    this.oleDbCommand1.Parameters.Add("budgetProof", this.dw_list.GetItemString(i, "budgetProof"));
                    // The year is bound as text, while the queries elsewhere embed it in the SQL
                    // as a number literal.
                    this.oleDbCommand1.Parameters.Add("budgetYear", ll_year.ToString());
                    this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

                    this.oleDbCommand1.ExecuteNonQuery();

                    this.oleDbCommand1.Dispose();
                }
            }
            
            this.oleDbConnection1.Close();

            this.dw_list.ResetUpdateStatus();

            // 수정사항 반영
            this.loadDw(0);

            // Shown after the reload, so the grid already holds the stored values when the message
            // appears.
            MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            ib_checkSave = false;

            ((FormZalveNixMain)this.MdiParent).reloadBudgetOutput();
        }

        /// <summary>
        /// Runs while the user types in the budget column, so increase and realincrease follow each
        /// keystroke and not only the finished entry.
        /// </summary>
        private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
        {
            if (e.ColumnName == "budget")
            {
                // Commits the partial text first, so GetItemDouble reads the number being typed
                // and not the value from before the edit.
                this.dw_list.AcceptText();

                int ll_year = this.comboBoxYear.SelectedIndex;

                // Convert.ToInt32 rounds the double, so a fractional entry is compared to the
                // previous amount as a whole number.
                int ll_outputBudget = Convert.ToInt32(this.dw_list.GetItemDouble(e.RowNumber, "budget"));

                int ll_prev = 0;
                int ll_now = 0;

                ll_prev = Convert.ToInt32(this.dw_list.GetItemDouble(e.RowNumber, "prevBudget"));
                // Uses the prevBudget that loadDw or loadDw2 stored. Typing 1500 against 1000
                // gives 500 in both columns, and typing 700 gives increase 300 and realincrease
                // -300.
                ll_now = ll_outputBudget - ll_prev;

                if (ll_now < 0)
                {
                    this.dw_list.SetItemDouble(e.RowNumber, "increase", 0 - ll_now);
                }
                else
                {
                    this.dw_list.SetItemDouble(e.RowNumber, "increase", ll_now);
                }

                this.dw_list.SetItemDouble(e.RowNumber, "realincrease", ll_now);

                ib_outputBudgetChk = false;
            }
        }

        private void buttonCalcul_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("calc.exe");
        }

        private void comboBoxDataType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The type follows the combo, which lists income at index 0 and expense at index 1.
            this.ii_dataType = this.comboBoxDataType.SelectedIndex;

            if (ii_dataType == 0)
            {
                // The automatic calculation button appears only in income mode and is hidden again
                // in expense mode.
                buttonBudgetCalcul.Visible = true;
                this.Text = "세입 예산서";

                if (checkBoxDetail.Checked)
                {
                    this.buttonBudgetDetail.Visible = true;
                    this.buttonBudgetDetail2.Visible = true;
                }

                this.buttonBudgetDetail.Text = "보육료수입 별첨 확인";
                labelGuide.Text = "세입 예산액과 산출기초를 입력해주십시오";
            }
            else
            {
                this.buttonBudgetCalcul.Visible = false;
                int ll_year = this.comboBoxYear.SelectedIndex + 2005;
                string ls_tempText = "";
                string ls_protoText = "";
                int ll_tempI = 0;
                int ll_tempI2 = 0;

                this.Text = "세출 예산서";

                // Only the income view has a second detail button, so expense mode hides it even
                // while the detail checkbox is on.
                if (this.checkBoxDetail.Checked)
                {
                    this.buttonBudgetDetail.Visible = true;
                    this.buttonBudgetDetail2.Visible = false;
                }

                this.buttonBudgetDetail.Text = "급여지출 별첨 확인";

                // 세입예산에 들어있는 내용을 보여준다
                try
                {
                    if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
                    {
                        this.oleDbConnection1.Open();
                    }
                }
                catch (Exception dwEx)
                {
                    MessageBox.Show(dwEx.Message);
                }



                ls_protoText = " select ";
                ls_protoText += "		sum (budget) ";
                ls_protoText += "	from ";
                ls_protoText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                ls_protoText += "	where ";
                ls_protoText += "		budgetYear = " + ll_year.ToString();
                ls_protoText += "		and noteid = ? ";

                this.oleDbCommand1 = new OleDbCommand(ls_protoText, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                try
                {
                    // As in the constructor, a DBNull sum from a year with no income rows becomes
                    // 0.
                    ll_tempI2 = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                }
                catch (Exception dwEx)
                {
                    string dw_ms = dwEx.Message;
                    ll_tempI2 = 0;
                }

                this.oleDbCommand1.Dispose();

                // Same trim as in the constructor: "1,234,567.00" becomes "1,234,567" when the
                // culture shows two decimal digits.
                ls_tempText = ll_tempI2.ToString("n");
                ll_tempI = ls_tempText.Length;
                ls_tempText = ls_tempText.Substring(0, ll_tempI - 3);

                this.oleDbConnection1.Close();

                this.ii_budgetIncome = ll_tempI2;

                labelGuide.Text = ll_year.ToString() + " 년의 세입 예산 합계는 " + ls_tempText + " 입니다.";
            }

            // Rows are rebuilt for the new type and then filled, because income and expense use
            // different code ranges and tables.
            this.readCode(this.ii_dataType);

            this.loadDw(0);
        }

        private void label2_Click(object sender, System.EventArgs e)
        {

        }

        private void buttonPrint_Click(object sender, System.EventArgs e)
		{
            int ll_year = this.comboBoxYear.SelectedIndex + 2005;
            
            // The flag is appended to the year for FormPrint. For example, 2024 with the checkbox
            // cleared passes "2024N".
            String ls_detail = "Y";

            if (checkBoxDetail.Checked == false)
            {
                ls_detail = "N";
            }

            this.dw_list.AcceptText();

            // After AcceptText, any change that has not been saved counts. Answering No cancels
            // printing, and Yes previews without saving.
            if (this.dw_list.ModifiedCount > 0)
            {
                DialogResult dlgRes = MessageBox.Show("프린트하시기전에 저장을 우선 하셔야합니다.\r\n\r\n현재 입력 내용을 저장하지않고 프린터 미리보기를 하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dlgRes == DialogResult.No)
                {
                    return;
                }
            }
            
            String dwo = "dw_printbudgetinput";
            String typeText = "";

            // The landscape radio button selects the wide print DataWindow and the wide type text.
            // The type text is the expense value in both data types.
            if (this.radioButtonLandscape.Checked == true)
            {
                dwo = "dw_printbudgetinput_wide";
            }

            typeText = "세출예산";

            if (this.radioButtonLandscape.Checked == true)
            {
                typeText = "세출예산가로";
            }

            FormPrint childForm = new FormPrint(typeText, dwo, ll_year.ToString() + ls_detail, "세출 예산서 출력");
            childForm.ShowDialog();
		}

        private void buttonBudgetCalcul_Click(object sender, System.EventArgs e)
        {
            FormBudgetIncomeAuto oFormBudget = new FormBudgetIncomeAuto(this.ii_dataType);
            oFormBudget.ShowDialog();

            // The grid is reloaded only when the automatic calculation dialog reports that it
            // saved something.
            if (oFormBudget.checkSave() == true)
            {
                this.loadDw(0);
            }
        }

        private void buttonBudgetDetail_Click(object sender, System.EventArgs e)
        {
            int ll_year = this.comboBoxYear.SelectedIndex + 2005;

            // FormBudgetDetail is opened with 1 in income mode and 2 in expense mode.
            // buttonBudgetDetail2 opens it with 3.
            if (ii_dataType == 0)
            {
                FormBudgetDetail oFormBudget = new FormBudgetDetail(1, ll_year);
                oFormBudget.ShowDialog();
            }
            else
            {
                FormBudgetDetail oFormBudget = new FormBudgetDetail(2, ll_year);
                oFormBudget.ShowDialog();
            }
        }

        private void checkBoxDetail_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxDetail.Checked)
            {
                buttonBudgetDetail.Visible = true;
                // The second detail button is shown only in income mode. Clearing the checkbox
                // hides both buttons.
                if (ii_dataType == 0)
                {
                    buttonBudgetDetail2.Visible = true;
                }
            }
            else
            {
                buttonBudgetDetail.Visible = false;
                buttonBudgetDetail2.Visible = false;
            }

            // Reloads the amounts. Unsaved changes on screen are overwritten by the stored values.
            this.loadDw(0);
        }

        private void buttonBudgetDetail2_Click(object sender, System.EventArgs e)
        {
            int ll_year = this.comboBoxYear.SelectedIndex + 2005;

            FormBudgetDetail oFormBudget = new FormBudgetDetail(3, ll_year);
            oFormBudget.ShowDialog();
        }

        private void buttonExcel_Click(object sender, System.EventArgs e)
        {
            this.dw_list.AcceptText();
            // dw_excel then shows the same rows as dw_list, including unsaved edits, in its own
            // export layout.
            this.dw_list.ShareData(dw_excel);

            if (this.comboBoxDataType.SelectedIndex == 0)
            {
                this.saveFileDialog1.FileName = "세입예산서";
            }
            else
            {
                this.saveFileDialog1.FileName = "세출예산서";
            }

            if (this.saveFileDialog1.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            string ls_fname;
            ls_fname = this.saveFileDialog1.FileName;

            if (ls_fname.Trim() == "")
            {
                return;
            }

            try
            {
                // Saves in Excel 5 format with column headers. Any exception here is reported with
                // the same file-is-open message, and the success message is skipped.
                this.dw_excel.SaveAs(ls_fname, Sybase.DataWindow.FileSaveAsType.Excel5, true, Sybase.DataWindow.FileSaveAsEncoding.Utf16LE);
            }
            catch (Exception ddEx)
            {
                string dds_ms = ddEx.Message;
                MessageBox.Show("[" + ls_fname + "] 엑셀 파일이 열려있습니다.\r\n\r\n해당 파일을 우선 닫아주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            MessageBox.Show("[" + ls_fname + "] 엑셀 파일을 생성하였습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void buttonCopy_Click(object sender, System.EventArgs e)
        {
            // Opens the copy panel. button1_Click reads the choices made there.
            this.panelCopyBudget.Visible = true;
        }

        /// <summary>
        /// Loads a copy of another year's budget onto the screen. Budget amounts and basis text
        /// come from ai_year, from the base tables when ai_step is below 1 and from the
        /// supplementary tables at that step otherwise. Last year's amount is still taken from the
        /// selected year minus 1, from the same kind of table and step. biindex is left as loadDw
        /// set it, so a later save still counts and updates records of the selected year.
        /// </summary>
        private void loadDw2(int ai_year, int ai_step)
        {
            String ls_sourceText = "";

            int ll_year = ai_year;
            int ll_lastYear = 0;

            if (ll_year == 0)
            {
                ll_year = this.comboBoxYear.SelectedIndex + 2005;
            }

            // ll_year is the source year, while the previous-year comparison stays tied to the
            // year selected on screen.
            int ll_nowYear = this.comboBoxYear.SelectedIndex + 2005;

            ll_lastYear = this.comboBoxYear.SelectedIndex + 2005 - 1;

            int ll_targetYear = 0;
            int ll_nowYearMoney = 0;
            int ll_moneyTemp = 0;

            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            ib_retrieve = true;

            // 화면은 일단 리셋
            for (int i = 1; i < this.dw_list.RowCount + 1; i++)
            {
                this.dw_list.SetItemDouble(i, "budget", 0);
                this.dw_list.SetItemDouble(i, "prevBudget", 0);
                this.dw_list.SetItemDouble(i, "increase", 0);
                this.dw_list.SetItemString(i, "budgetproof", "");

                ls_sourceText = " select ";
                ls_sourceText += "		biindex, budget, budgetProof, scode ";
                ls_sourceText += "	from ";

                // Step -1, sent by button1_Click for a base-budget copy, selects the base tables.
                // Steps 1 to 5 select the supplementary tables and add a budgetStep filter.
                if (ai_step < 1)
                {
                    if (this.ii_dataType == 0)
                    {
                        ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                    }
                }
                else
                {
                    if (this.ii_dataType == 0)
                    {
                        ls_sourceText += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sourceText += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                    }
                }

                ls_sourceText += "	where ";
                ls_sourceText += "		sCode = ? ";
                ls_sourceText += "		and budgetYear = " + ll_year.ToString();
                ls_sourceText += "		and noteid = ? ";
                if (ai_step > 0)
                {
                    ls_sourceText += "		and budgetStep = " + ai_step.ToString();
                }

                this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                // Uses the copy mapping, which depends on the source year. Copying 2009 income
                // into 2010 reads row "411" from 2009's "111".
                this.oleDbCommand1.Parameters.AddWithValue("sCode", this.checkScodeByYear(this.dw_list.GetItemString(i, "sCode"), ll_nowYear, this.ii_dataType, ll_year));
                this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                OleDbDataReader oleDbDataReader = oleDbCommand1.ExecuteReader();

                ll_moneyTemp = 0;
                ll_nowYearMoney = 0;
                ll_targetYear = 0;

                // 현재 선택 년도 예산 가져오기
                while (oleDbDataReader.Read())
                {
                    if (this.ii_dataType == 1)
                    {
                        if (checkBoxDetail.Checked == false)
                        {
                            this.dw_list.SetItemString(i, "budgetProof", oleDbDataReader.GetString(2));
                        }
                        else
                        {
                            this.dw_list.SetItemString(i, "budgetProof", oleDbDataReader.GetString(2));
                        }
                    }
                    else
                    {
                        if (checkBoxDetail.Checked)
                        {
                            this.dw_list.SetItemString(i, "budgetProof", oleDbDataReader.GetString(2));
                        }
                        else
                        {
                            this.dw_list.SetItemString(i, "budgetProof", oleDbDataReader.GetString(2));
                        }
                    }

                    ll_moneyTemp = oleDbDataReader.GetInt32(1);
                }

                oleDbDataReader.Close();
                this.oleDbCommand1.Dispose();

                // For 2010 income row "411", the source year's "412" amount is added to the copied
                // amount. Here the literal '412' is used with no mapping.
                if (this.dw_list.GetItemString(i, "sCode") == "411" && ll_nowYear == 2010 && ii_dataType == 0)
                {
                    ls_sourceText = " select ";
                    ls_sourceText += "		budget ";
                    ls_sourceText += "	from ";

                    if (ai_step < 1)
                    {
                        if (this.ii_dataType == 0)
                        {
                            ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                        }
                        else
                        {
                            ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                        }
                    }
                    else
                    {
                        if (this.ii_dataType == 0)
                        {
                            ls_sourceText += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                        }
                        else
                        {
                            ls_sourceText += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                        }
                    }

                    ls_sourceText += "	where ";
                    ls_sourceText += "		sCode = '412' ";
                    ls_sourceText += "		and budgetYear = " + ll_year.ToString();
                    ls_sourceText += "		and noteid = ? ";

                    if (ai_step > 0)
                    {
                        ls_sourceText += "		and budgetStep = " + ai_step.ToString();
                    }

                    this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                    try
                    {
                        // A missing "412" record throws during conversion and is caught, so the
                        // copied amount stays as read above.
                        ll_moneyTemp = ll_moneyTemp + Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception dwEx)
                    {
                        string dw_ms = dwEx.Message;
                    }

                    oleDbCommand1.Dispose();
                }

                // 이전 년도 예산 가져오기
                ls_sourceText = " select ";
                ls_sourceText += "		budget ";
                ls_sourceText += "	from ";

                if (ai_step < 1)
                {
                    if (this.ii_dataType == 0)
                    {
                        ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                    }
                }
                else
                {
                    if (this.ii_dataType == 0)
                    {
                        ls_sourceText += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                    }
                    else
                    {
                        ls_sourceText += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                    }
                }

                ls_sourceText += "	where ";
                ls_sourceText += "		sCode = ? ";
                ls_sourceText += "		and budgetYear = " + ll_lastYear.ToString();
                ls_sourceText += "		and noteid = ? ";
                if (ai_step > 0)
                {
                    ls_sourceText += "		and budgetStep = " + ai_step.ToString();
                }

                this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                // The previous-year lookup uses the three-argument mapping, which depends only on
                // the displayed year being 2010.
                this.oleDbCommand1.Parameters.AddWithValue("sCode", this.checkScodeByYear(this.dw_list.GetItemString(i, "sCode"), ll_nowYear, this.ii_dataType));
                this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                try
                {
                    ll_nowYearMoney = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                }
                catch (Exception dwEx)
                {
                    string dw_ms = dwEx.Message;
                    ll_nowYearMoney = 0;
                }
                
                oleDbCommand1.Dispose();

                if (this.dw_list.GetItemString(i, "sCode") == "411" && ll_nowYear == 2010 && ii_dataType == 0)
                {
                    ls_sourceText = " select ";
                    ls_sourceText += "		budget ";
                    ls_sourceText += "	from ";

                    if (ai_step < 1)
                    {
                        if (this.ii_dataType == 0)
                        {
                            ls_sourceText += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                        }
                        else
                        {
                            ls_sourceText += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                        }
                    }
                    else
                    {
                        if (this.ii_dataType == 0)
                        {
                            ls_sourceText += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                        }
                        else
                        {
                            ls_sourceText += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                        }
                    }

                    ls_sourceText += "	where ";
                    ls_sourceText += "		sCode = '412' ";
                    ls_sourceText += "		and budgetYear = " + ll_lastYear.ToString();
                    ls_sourceText += "		and noteid = ? ";

                    if (ai_step > 0)
                    {
                        ls_sourceText += "		and budgetStep = " + ai_step.ToString();
                    }

                    this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);
                    this.oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);

                    try
                    {
                        ll_nowYearMoney = ll_nowYearMoney + Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                    }
                    catch (Exception dwEx)
                    {
                        string dw_ms = dwEx.Message;
                    }

                    oleDbCommand1.Dispose();
                }

                // Same difference rule as loadDw: copied 900 against last year's 1000 gives
                // realincrease -100 and increase 100.
                ll_targetYear = ll_moneyTemp - ll_nowYearMoney;

                if (ll_targetYear < 0)
                {
                    this.dw_list.SetItemDouble(i, "increase", 0 - ll_targetYear);
                }
                else
                {
                    this.dw_list.SetItemDouble(i, "increase", ll_targetYear);
                }

                this.dw_list.SetItemDouble(i, "realincrease", ll_targetYear);
                this.dw_list.SetItemDouble(i, "budget", ll_moneyTemp);
                this.dw_list.SetItemDouble(i, "prevbudget", ll_nowYearMoney);
            }

            this.oleDbConnection1.Close();
            // The copied values are marked unmodified, so ModifiedCount is 0 even though they
            // exist only on screen until the user saves.
            this.dw_list.ResetUpdateStatus();

            this.ib_retrieve = false;
        }

        private void comboBoxYearCopy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void FormBudgetOutput_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ib_checkSave is set by user edits through ItemChanged and cleared by a save.
            // Answering No keeps the form open.
            if (this.ib_checkSave)
            {
                if (MessageBox.Show("예산을 현재 편집중입니다.\r\n\r\n정말로 예산 편집을 종료하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The unit is reread on every activation, and all rows are reloaded from the database
        /// unless the screen holds unsaved values, which Deactivate offers to save first.
        /// </summary>
        private void FormBudgetOutput_Activated(object sender, EventArgs e)
        {
            if (this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            string ls_sourceText = " select ";
            ls_sourceText += "		budgetBaseMoney ";
            ls_sourceText += "	from ";
            ls_sourceText += "		zalveNixInformation ";

            this.oleDbCommand1 = new OleDbCommand(ls_sourceText, this.oleDbConnection1);

            // Converts the first value through its string form. 1000 means thousands and anything
            // else means single won, as the label below shows.
            this.ii_budgetBase = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());

            this.oleDbCommand1.Dispose();

            this.oleDbConnection1.Close();

            if (ii_budgetBase == 1000)
            {
                labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
            }
            else
            {
                labelBudgetBase.Text = "(단위 금액 : 1 원)";
            }

            // With nothing modified, the grid is rebuilt from the database on every activation, so
            // it picks up changes saved from other forms.
            if (this.dw_list.ModifiedCount == 0)
            {
                this.readCode(this.ii_dataType);

                this.loadDw(0);
            }
        }

        /// <summary>
        /// Removes each listed three-digit sequence wherever it appears, in the order listed, so
        /// "411 Salary" becomes " Salary". It also strips digits inside names: "Item1115" loses
        /// "111" first and becomes "Item5". The importer calls it with spaces already removed to
        /// compare grid names with the Excel code column.
        /// </summary>
        private String changeScodeText(String as_text)
        {
            as_text = as_text.Replace("111", "").Replace("112", "").Replace("113", "").Replace("114", "");
            as_text = as_text.Replace("115", "").Replace("116", "").Replace("121", "").Replace("122", "");
            as_text = as_text.Replace("123", "").Replace("131", "").Replace("132", "").Replace("133", "");
            as_text = as_text.Replace("134", "").Replace("135", "").Replace("136", "").Replace("137", "");
            as_text = as_text.Replace("211", "").Replace("212", "").Replace("213", "").Replace("214", "");
            as_text = as_text.Replace("311", "").Replace("312", "").Replace("313", "").Replace("314", "");
            as_text = as_text.Replace("411", "").Replace("412", "").Replace("413", "").Replace("414", "");
            as_text = as_text.Replace("511", "").Replace("512", "").Replace("513", "").Replace("514", "");
            as_text = as_text.Replace("521", "");
            as_text = as_text.Replace("611", "").Replace("612", "");
            as_text = as_text.Replace("711", "").Replace("712", "");
            return as_text;
        }

        private void buttonFromExcel_Click(object sender, EventArgs e)
        {
            FormBudgetFromExcel oFormBudgetFromExcel = new FormBudgetFromExcel("2");
            oFormBudgetFromExcel.ShowDialog();

            if (oFormBudgetFromExcel.checkApplied())
            {
                // Clearing the checkbox first raises CheckedChanged when it was checked, and its
                // loadDw repopulates the grid. Doing this after the import would replace the
                // imported values with the stored ones.
                this.checkBoxDetail.Checked = false;
                String as_fileName = oFormBudgetFromExcel.getExcelFIleName();
                String as_sqlText = "";

                // HDR=YES treats the first sheet row as column headers. IMEX=1 reads columns with
                // mixed content as text.
                oleDbConnection2.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + as_fileName +
                ";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";

                oleDbConnection2.Open();

                DataTable dataTable = oleDbConnection2.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                // The first table in the schema listing is the only sheet read.
                string sheetName = dataTable.Rows[0]["Table_Name"].ToString();

                as_sqlText = " select * from [" + sheetName + "] ";

                oleDbCommand1 = new OleDbCommand(as_sqlText, oleDbConnection2);

                System.Data.DataSet ds = new System.Data.DataSet();

                System.Data.OleDb.OleDbDataAdapter oleAdapter = new OleDbDataAdapter(as_sqlText, oleDbConnection2);

                using (oleAdapter)
                {
                    try
                    {
                        oleAdapter.Fill(ds);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }



                DataTable dt = ds.Tables[0];

                // The indices come from FormBudgetFromExcel's column choices. A memo index of -1
                // means no basis text column is imported.
                int li_pCodeIndex, li_pBudgetIndex, li_pMemoIndex;
                li_pCodeIndex = oFormBudgetFromExcel.getCodeIndex();
                li_pBudgetIndex = oFormBudgetFromExcel.getBudgetIndex();
                li_pMemoIndex = oFormBudgetFromExcel.getMemoIndex();
                int li_row = 0, li_pTemp = 0;
                String ls_cellValue = "";
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    li_row = 0;

                    for (int i = 1; i < this.dw_list.RowCount + 1; i++)
                    {
                        // A grid row matches when its sub-code text, with spaces and the listed
                        // code digits removed, equals the sheet's code cell with spaces removed.
                        // The first matching grid row wins, and unmatched sheet rows are skipped.
                        if (this.changeScodeText(this.dw_list.GetItemString(i, "scodetext").Replace(" ", "")) == row[li_pCodeIndex].ToString().Replace(" ", ""))
                        {
                            li_row = i;
                            break;
                        }
                    }

                    if (li_row == 0)
                    {
                        continue;
                    }

                    // Thousands separators, spaces, backslashes and the won sign are removed
                    // before parsing. An empty cell counts as 0, and a row whose cell is not a
                    // number is skipped.
                    ls_cellValue = row[li_pBudgetIndex].ToString().Replace(",", "").Replace(" ", "").Replace("\\", "").Replace("원", "");

                    if (ls_cellValue == "")
                    {
                        ls_cellValue = "0";
                    }

                    try
                    {
                        // The text is parsed as a decimal and rounded to an int with ties going to
                        // the even number, so "12.5" becomes 12 and "13.5" becomes 14.
                        li_pTemp = Convert.ToInt32(Convert.ToDecimal(ls_cellValue));
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    // Converts between the file's unit and the screen's unit. With the screen in
                    // thousands and the file in won, 1234567 becomes 1234, because integer
                    // division drops the remainder. With the screen in won and the file in
                    // thousands, 1234 becomes 1234000.
                    if (ii_budgetBase == 1000)
                    {
                        if (oFormBudgetFromExcel.getBudgetBase() == 1)
                        {
                            li_pTemp = li_pTemp / 1000;
                        }
                    }
                    else
                    {
                        if (oFormBudgetFromExcel.getBudgetBase() == 1000)
                        {
                            li_pTemp = li_pTemp * 1000;
                        }
                    }

                    this.dw_list.SetItemDouble(li_row, "budget", li_pTemp);

                    if (li_pMemoIndex > -1)
                    {
                        this.dw_list.SetItemString(li_row, "budgetproof", row[li_pMemoIndex].ToString());
                    }

                    // Rows marked "N" are switched to "Y" after import. Other statuses are left
                    // unchanged.
                    if (this.dw_list.GetItemString(li_row, "row_status") == "N")
                    {
                        this.dw_list.SetItemString(li_row, "row_status", "Y");
                    }
                }

                oleDbConnection2.Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Hides the copy panel without loading anything.
            this.panelCopyBudget.Visible = false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            int li_year = this.comboBoxYearCopy.SelectedIndex + 2005;
            int li_step = this.comboBoxStep.SelectedIndex + 1;

            // A base-budget copy sends step -1, so loadDw2 reads the base tables. A supplementary
            // copy sends the chosen step, 1 to 5 from comboBoxStep, and its own year combo.
            if (radioButton1.Checked)
            {
                // With no year chosen, SelectedIndex is -1 and the year would compute to 2004, so
                // the copy stops and asks for a selection.
                if (this.comboBoxYearCopy.SelectedIndex < 0)
                {
                    MessageBox.Show("[기정예산] 란에서 복사를 해올 년도를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    comboBoxYearCopy.Focus();

                    return;
                }

                li_step = -1;
            }
            else
            {
                if (this.comboBoxYearCopyAdd.SelectedIndex < 0)
                {
                    MessageBox.Show("[추경예산] 란에서 복사를 해올 년도를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    comboBoxYearCopyAdd.Focus();

                    return;
                }

                if (this.comboBoxStep.SelectedIndex < 0)
                {
                    MessageBox.Show("[추경예산] 란에서 년도 우측에 있는 추경의 차수를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    comboBoxStep.Focus();

                    return;
                }

                li_year = this.comboBoxYearCopyAdd.SelectedIndex + 2005;
                li_step = this.comboBoxStep.SelectedIndex + 1;
            }

            // Only the screen changes. The copied values reach the database only when the user
            // presses save.
            this.loadDw2(li_year, li_step);

            this.panelCopyBudget.Visible = false;

            MessageBox.Show(li_year.ToString() + " 년의 예산 금액과 산출 기초를 화면 상으로 가져왔습니다.\r\n\r\n내용을 편집 후 [저장] 버튼을 누르셔야 실제 자료로 저장됩니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void FormBudgetOutput_Deactivate(object sender, EventArgs e)
        {
            // Commits the value still in the edit box so it counts toward ModifiedCount before the
            // check.
            this.dw_list.AcceptText();

            // The save prompt appears only when something changed. Yes runs the full save,
            // including its reload and confirmation message, and No leaves the edits on screen.
            if (this.dw_list.ModifiedCount > 0 && MessageBox.Show("세입 예산서에서 변경된 내용이 있습니다.\r\n\r\n저장하고 진행하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.buttonAdd_Click(this, e);
            }
        }

        private void checkBoxUseBudgetAdd_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the rows and reloads, so last year's amounts switch between the base budget
            // and the latest supplementary step. Unsaved edits are replaced by the stored values.
            this.readCode(this.ii_dataType);

            this.loadDw(0);
        }
    }
}
