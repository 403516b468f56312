/*
 * Shows a batch printing dialog where the user picks a year and month and ticks which ledgers and
 * reports to print. Load restores the ticks from checkBatchPrintTable plus
 * FormZalveNixMain.is_postfix and the date-order option from zalveNixInformation. Each later
 * toggle writes straight back to the database. While loading, the flags ib_retrieve and ib_load
 * stop the CheckedChanged handlers from writing back. Whenever the year or month changes,
 * checkNoteData refreshes three read-only counts of noteData rows for that month. After the form
 * closes, the caller reads the choices through the public check*, getYear, getMonth and
 * isEnterToSpace methods, and reads checkPrint to learn whether the user confirmed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace zalveNix
{
    /// <summary>
    /// Summary description for FormBatcgPrint.
    /// </summary>
    public class FormBatchPrint : System.Windows.Forms.Form
    {
        /// <summary>
        /// Items run from "2005 년" upward, so index 0 is 2005. Load, getYear and checkNoteData all
        /// convert with the same offset of 2005.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxYear;
        /// <summary>
        /// Index 0 is January. Code elsewhere turns the index into a month number by adding 1.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxMonth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonPrint;
        private System.Windows.Forms.CheckBox checkBoxCashNote;
        private System.Windows.Forms.CheckBox checkBoxReportNote;
        private System.Windows.Forms.CheckBox checkBoxAllTreeCode;
        private System.Windows.Forms.CheckBox checkBoxAllTree;
        private System.Windows.Forms.CheckBox checkBoxPayManager;
        private System.Windows.Forms.CheckBox checkBoxChargeManagerYear;
        private System.Windows.Forms.CheckBox checkBoxChargeManagerMonth;
        /// <summary>
        /// The designer disables this box, checkBoxBudgetFirst and checkBoxBudgetAll, so the user
        /// cannot toggle them. Load can still tick them from the stored row.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxBudget;
        private System.Windows.Forms.CheckBox checkBoxBudgetAdd;
        private System.Windows.Forms.CheckBox checkBoxReportBudgetAll;
        private System.Windows.Forms.CheckBox checkBoxReportBudget;
        private System.Windows.Forms.CheckBox checkBoxPrintOrderDesc;
        private System.Windows.Forms.CheckBox checkBoxGroup;
        /// <summary>
        /// Shared by every method here. Each one opens the connection if it is closed and closes it
        /// again before returning.
        /// </summary>
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        /// <summary>
        /// Replaced by a new command for each statement and disposed after that statement runs.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Windows.Forms.CheckBox checkBoxReportNote2;
        private System.Windows.Forms.CheckBox checkBoxPrintList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// This box and the other two count boxes are read-only. Only checkNoteData writes to them.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxIncomeCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxTotalCount;
        private System.Windows.Forms.TextBox textBoxOutputCount;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Starts checked, has no handler and is not stored in the database. Its value reaches the
        /// caller only through isEnterToSpace.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxEnterToSpace;
        private System.Windows.Forms.CheckBox checkBoxBudgetFirst;
        private System.Windows.Forms.CheckBox checkBoxBudgetAll;
        private System.Windows.Forms.CheckBox checkBoxOutputWithConsult;
        /// <summary>
        /// Read by checkPrint. buttonPrint_Click sets it false when the user answers No and true
        /// when the user answers Yes.
        /// </summary>
        private bool ib_ok = false ;
        /// <summary>
        /// True only while Load sets checkBoxPrintOrderDesc from zalveNixInformation.
        /// </summary>
        private bool ib_load = false ;
        /// <summary>
        /// True while Load copies the stored row into the boxes. The fourteen saveCheck handlers
        /// and checkBoxOutputWithConsult_CheckedChanged return early while it is set.
        /// </summary>
        private bool ib_retrieve = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// FormBatcgPrint 의 생성자
        /// </summary>
        public FormBatchPrint()
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();
            string ls_path;

            // db 연결

            ls_path = Application.StartupPath;
            // Only the connection string is set here. The connection is first opened in
            // FormBatchPrint_Load.
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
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

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormBatchPrint));
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.comboBoxMonth = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxCashNote = new System.Windows.Forms.CheckBox();
            this.checkBoxReportNote = new System.Windows.Forms.CheckBox();
            this.checkBoxAllTreeCode = new System.Windows.Forms.CheckBox();
            this.checkBoxAllTree = new System.Windows.Forms.CheckBox();
            this.checkBoxPayManager = new System.Windows.Forms.CheckBox();
            this.checkBoxChargeManagerYear = new System.Windows.Forms.CheckBox();
            this.checkBoxChargeManagerMonth = new System.Windows.Forms.CheckBox();
            this.checkBoxBudget = new System.Windows.Forms.CheckBox();
            this.checkBoxBudgetAdd = new System.Windows.Forms.CheckBox();
            this.checkBoxReportBudgetAll = new System.Windows.Forms.CheckBox();
            this.checkBoxReportBudget = new System.Windows.Forms.CheckBox();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.checkBoxPrintOrderDesc = new System.Windows.Forms.CheckBox();
            this.checkBoxGroup = new System.Windows.Forms.CheckBox();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.checkBoxReportNote2 = new System.Windows.Forms.CheckBox();
            this.checkBoxPrintList = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxBudgetFirst = new System.Windows.Forms.CheckBox();
            this.checkBoxBudgetAll = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxEnterToSpace = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxOutputCount = new System.Windows.Forms.TextBox();
            this.textBoxTotalCount = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxIncomeCount = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBoxOutputWithConsult = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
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
            this.comboBoxYear.Location = new System.Drawing.Point(59, 33);
            this.comboBoxYear.MaxDropDownItems = 12;
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(83, 20);
            this.comboBoxYear.TabIndex = 1;
            this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
            // 
            // comboBoxMonth
            // 
            this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            this.comboBoxMonth.Location = new System.Drawing.Point(142, 33);
            this.comboBoxMonth.MaxDropDownItems = 12;
            this.comboBoxMonth.Name = "comboBoxMonth";
            this.comboBoxMonth.Size = new System.Drawing.Size(75, 20);
            this.comboBoxMonth.TabIndex = 2;
            this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "년/월 :";
            // 
            // checkBoxCashNote
            // 
            this.checkBoxCashNote.Location = new System.Drawing.Point(17, 245);
            this.checkBoxCashNote.Name = "checkBoxCashNote";
            this.checkBoxCashNote.Size = new System.Drawing.Size(197, 24);
            this.checkBoxCashNote.TabIndex = 4;
            this.checkBoxCashNote.Text = "현금출납부";
            this.checkBoxCashNote.CheckedChanged += new System.EventHandler(this.checkBoxCashNote_CheckedChanged);
            // 
            // checkBoxReportNote
            // 
            this.checkBoxReportNote.Location = new System.Drawing.Point(17, 357);
            this.checkBoxReportNote.Name = "checkBoxReportNote";
            this.checkBoxReportNote.Size = new System.Drawing.Size(197, 24);
            this.checkBoxReportNote.TabIndex = 5;
            this.checkBoxReportNote.Text = "수입 (반납) 결의서";
            this.checkBoxReportNote.CheckedChanged += new System.EventHandler(this.checkBoxReportNote_CheckedChanged);
            // 
            // checkBoxAllTreeCode
            // 
            this.checkBoxAllTreeCode.Location = new System.Drawing.Point(17, 216);
            this.checkBoxAllTreeCode.Name = "checkBoxAllTreeCode";
            this.checkBoxAllTreeCode.Size = new System.Drawing.Size(197, 24);
            this.checkBoxAllTreeCode.TabIndex = 6;
            this.checkBoxAllTreeCode.Text = "총계정원장 (계정별 현황)";
            this.checkBoxAllTreeCode.CheckedChanged += new System.EventHandler(this.checkBoxAllTreeCode_CheckedChanged);
            // 
            // checkBoxAllTree
            // 
            this.checkBoxAllTree.Location = new System.Drawing.Point(17, 187);
            this.checkBoxAllTree.Name = "checkBoxAllTree";
            this.checkBoxAllTree.Size = new System.Drawing.Size(197, 24);
            this.checkBoxAllTree.TabIndex = 7;
            this.checkBoxAllTree.Text = "총계정원장 (총괄)";
            this.checkBoxAllTree.CheckedChanged += new System.EventHandler(this.checkBoxAllTree_CheckedChanged);
            // 
            // checkBoxPayManager
            // 
            this.checkBoxPayManager.Location = new System.Drawing.Point(17, 330);
            this.checkBoxPayManager.Name = "checkBoxPayManager";
            this.checkBoxPayManager.Size = new System.Drawing.Size(197, 24);
            this.checkBoxPayManager.TabIndex = 8;
            this.checkBoxPayManager.Text = "급여대장";
            this.checkBoxPayManager.CheckedChanged += new System.EventHandler(this.checkBoxPayManager_CheckedChanged);
            // 
            // checkBoxChargeManagerYear
            // 
            this.checkBoxChargeManagerYear.Location = new System.Drawing.Point(17, 303);
            this.checkBoxChargeManagerYear.Name = "checkBoxChargeManagerYear";
            this.checkBoxChargeManagerYear.Size = new System.Drawing.Size(197, 24);
            this.checkBoxChargeManagerYear.TabIndex = 9;
            this.checkBoxChargeManagerYear.Text = "보육료대장 (년간)";
            this.checkBoxChargeManagerYear.CheckedChanged += new System.EventHandler(this.checkBoxChargeManagerYear_CheckedChanged);
            // 
            // checkBoxChargeManagerMonth
            // 
            this.checkBoxChargeManagerMonth.Location = new System.Drawing.Point(17, 274);
            this.checkBoxChargeManagerMonth.Name = "checkBoxChargeManagerMonth";
            this.checkBoxChargeManagerMonth.Size = new System.Drawing.Size(197, 24);
            this.checkBoxChargeManagerMonth.TabIndex = 10;
            this.checkBoxChargeManagerMonth.Text = "보육료 대장 (월별)";
            this.checkBoxChargeManagerMonth.CheckedChanged += new System.EventHandler(this.checkBoxChargeManagerMonth_CheckedChanged);
            // 
            // checkBoxBudget
            // 
            this.checkBoxBudget.Enabled = false;
            this.checkBoxBudget.Location = new System.Drawing.Point(17, 78);
            this.checkBoxBudget.Name = "checkBoxBudget";
            this.checkBoxBudget.Size = new System.Drawing.Size(197, 24);
            this.checkBoxBudget.TabIndex = 11;
            this.checkBoxBudget.Text = "세입/세출 예산서";
            this.checkBoxBudget.CheckedChanged += new System.EventHandler(this.checkBoxBudget_CheckedChanged);
            // 
            // checkBoxBudgetAdd
            // 
            this.checkBoxBudgetAdd.Location = new System.Drawing.Point(17, 105);
            this.checkBoxBudgetAdd.Name = "checkBoxBudgetAdd";
            this.checkBoxBudgetAdd.Size = new System.Drawing.Size(197, 24);
            this.checkBoxBudgetAdd.TabIndex = 12;
            this.checkBoxBudgetAdd.Text = "세입/세출 추경 예산서";
            this.checkBoxBudgetAdd.CheckedChanged += new System.EventHandler(this.checkBoxBudgetAdd_CheckedChanged);
            // 
            // checkBoxReportBudgetAll
            // 
            this.checkBoxReportBudgetAll.Location = new System.Drawing.Point(17, 132);
            this.checkBoxReportBudgetAll.Name = "checkBoxReportBudgetAll";
            this.checkBoxReportBudgetAll.Size = new System.Drawing.Size(197, 24);
            this.checkBoxReportBudgetAll.TabIndex = 13;
            this.checkBoxReportBudgetAll.Text = "세입/세출 결산 총괄";
            this.checkBoxReportBudgetAll.CheckedChanged += new System.EventHandler(this.checkBoxReportBudgetAll_CheckedChanged);
            // 
            // checkBoxReportBudget
            // 
            this.checkBoxReportBudget.Location = new System.Drawing.Point(17, 161);
            this.checkBoxReportBudget.Name = "checkBoxReportBudget";
            this.checkBoxReportBudget.Size = new System.Drawing.Size(197, 24);
            this.checkBoxReportBudget.TabIndex = 14;
            this.checkBoxReportBudget.Text = "세입/세출 결산서";
            this.checkBoxReportBudget.CheckedChanged += new System.EventHandler(this.checkBoxReportBudget_CheckedChanged);
            // 
            // buttonPrint
            // 
            this.buttonPrint.BackColor = System.Drawing.Color.RoyalBlue;
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPrint.ForeColor = System.Drawing.Color.White;
            this.buttonPrint.Location = new System.Drawing.Point(221, 32);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(75, 22);
            this.buttonPrint.TabIndex = 15;
            this.buttonPrint.Text = "프린트";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // checkBoxPrintOrderDesc
            // 
            this.checkBoxPrintOrderDesc.Location = new System.Drawing.Point(12, 29);
            this.checkBoxPrintOrderDesc.Name = "checkBoxPrintOrderDesc";
            this.checkBoxPrintOrderDesc.Size = new System.Drawing.Size(232, 24);
            this.checkBoxPrintOrderDesc.TabIndex = 17;
            this.checkBoxPrintOrderDesc.Text = "결의서 출력시 최근 날짜를 먼저 출력";
            this.checkBoxPrintOrderDesc.CheckedChanged += new System.EventHandler(this.checkBoxPrintOrderDesc_CheckedChanged);
            // 
            // checkBoxGroup
            // 
            this.checkBoxGroup.Checked = true;
            this.checkBoxGroup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGroup.Location = new System.Drawing.Point(12, 58);
            this.checkBoxGroup.Name = "checkBoxGroup";
            this.checkBoxGroup.Size = new System.Drawing.Size(234, 24);
            this.checkBoxGroup.TabIndex = 18;
            this.checkBoxGroup.Text = "같은 날짜, 같은 계정의 결의서를 그룹";
            this.checkBoxGroup.CheckedChanged += new System.EventHandler(this.checkBoxGroup_CheckedChanged);
            // 
            // checkBoxReportNote2
            // 
            this.checkBoxReportNote2.Location = new System.Drawing.Point(17, 385);
            this.checkBoxReportNote2.Name = "checkBoxReportNote2";
            this.checkBoxReportNote2.Size = new System.Drawing.Size(197, 24);
            this.checkBoxReportNote2.TabIndex = 19;
            this.checkBoxReportNote2.Text = "지출 (반납) 결의서";
            this.checkBoxReportNote2.CheckedChanged += new System.EventHandler(this.checkBoxReportNote2_CheckedChanged);
            // 
            // checkBoxPrintList
            // 
            this.checkBoxPrintList.Checked = true;
            this.checkBoxPrintList.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPrintList.Location = new System.Drawing.Point(12, 87);
            this.checkBoxPrintList.Name = "checkBoxPrintList";
            this.checkBoxPrintList.Size = new System.Drawing.Size(224, 24);
            this.checkBoxPrintList.TabIndex = 20;
            this.checkBoxPrintList.Text = "첫장으로 목차를 출력";
            this.checkBoxPrintList.CheckedChanged += new System.EventHandler(this.checkBoxPrintList_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxBudgetFirst);
            this.groupBox1.Controls.Add(this.checkBoxBudgetAll);
            this.groupBox1.Controls.Add(this.checkBoxCashNote);
            this.groupBox1.Controls.Add(this.checkBoxReportNote);
            this.groupBox1.Controls.Add(this.checkBoxAllTreeCode);
            this.groupBox1.Controls.Add(this.checkBoxAllTree);
            this.groupBox1.Controls.Add(this.checkBoxPayManager);
            this.groupBox1.Controls.Add(this.checkBoxChargeManagerYear);
            this.groupBox1.Controls.Add(this.checkBoxChargeManagerMonth);
            this.groupBox1.Controls.Add(this.checkBoxBudget);
            this.groupBox1.Controls.Add(this.checkBoxBudgetAdd);
            this.groupBox1.Controls.Add(this.checkBoxReportBudgetAll);
            this.groupBox1.Controls.Add(this.checkBoxReportBudget);
            this.groupBox1.Controls.Add(this.checkBoxReportNote2);
            this.groupBox1.Location = new System.Drawing.Point(19, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(286, 423);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " 프린트 대상 양식 설정";
            // 
            // checkBoxBudgetFirst
            // 
            this.checkBoxBudgetFirst.Enabled = false;
            this.checkBoxBudgetFirst.Location = new System.Drawing.Point(17, 25);
            this.checkBoxBudgetFirst.Name = "checkBoxBudgetFirst";
            this.checkBoxBudgetFirst.Size = new System.Drawing.Size(197, 24);
            this.checkBoxBudgetFirst.TabIndex = 20;
            this.checkBoxBudgetFirst.Text = "세입/세출 예산 총칙";
            this.checkBoxBudgetFirst.CheckedChanged += new System.EventHandler(this.checkBoxBudgetFirst_CheckedChanged);
            // 
            // checkBoxBudgetAll
            // 
            this.checkBoxBudgetAll.Enabled = false;
            this.checkBoxBudgetAll.Location = new System.Drawing.Point(17, 52);
            this.checkBoxBudgetAll.Name = "checkBoxBudgetAll";
            this.checkBoxBudgetAll.Size = new System.Drawing.Size(197, 24);
            this.checkBoxBudgetAll.TabIndex = 21;
            this.checkBoxBudgetAll.Text = "세입/세출 예산 총괄";
            this.checkBoxBudgetAll.CheckedChanged += new System.EventHandler(this.checkBoxBudgetAll_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxOutputWithConsult);
            this.groupBox2.Controls.Add(this.checkBoxEnterToSpace);
            this.groupBox2.Controls.Add(this.checkBoxPrintOrderDesc);
            this.groupBox2.Controls.Add(this.checkBoxGroup);
            this.groupBox2.Controls.Add(this.checkBoxPrintList);
            this.groupBox2.Location = new System.Drawing.Point(324, 243);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(313, 201);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " 설정";
            // 
            // checkBoxEnterToSpace
            // 
            this.checkBoxEnterToSpace.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxEnterToSpace.Checked = true;
            this.checkBoxEnterToSpace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEnterToSpace.Location = new System.Drawing.Point(12, 155);
            this.checkBoxEnterToSpace.Name = "checkBoxEnterToSpace";
            this.checkBoxEnterToSpace.Size = new System.Drawing.Size(263, 34);
            this.checkBoxEnterToSpace.TabIndex = 21;
            this.checkBoxEnterToSpace.Text = "현금 출납부에서 여러 줄로 작성된 자료를 결의서에서 한 줄로 출력";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.comboBoxYear);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.textBoxOutputCount);
            this.groupBox3.Controls.Add(this.textBoxTotalCount);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.textBoxIncomeCount);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.comboBoxMonth);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.buttonPrint);
            this.groupBox3.Location = new System.Drawing.Point(324, 21);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(313, 193);
            this.groupBox3.TabIndex = 25;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " 대상 기간 설정";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(281, 113);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 16);
            this.label7.TabIndex = 29;
            this.label7.Text = "건";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(281, 140);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(25, 16);
            this.label6.TabIndex = 28;
            this.label6.Text = "건";
            // 
            // textBoxOutputCount
            // 
            this.textBoxOutputCount.Location = new System.Drawing.Point(122, 109);
            this.textBoxOutputCount.Name = "textBoxOutputCount";
            this.textBoxOutputCount.ReadOnly = true;
            this.textBoxOutputCount.Size = new System.Drawing.Size(156, 21);
            this.textBoxOutputCount.TabIndex = 27;
            this.textBoxOutputCount.Text = "";
            this.textBoxOutputCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBoxTotalCount
            // 
            this.textBoxTotalCount.Location = new System.Drawing.Point(122, 136);
            this.textBoxTotalCount.Name = "textBoxTotalCount";
            this.textBoxTotalCount.ReadOnly = true;
            this.textBoxTotalCount.Size = new System.Drawing.Size(156, 21);
            this.textBoxTotalCount.TabIndex = 26;
            this.textBoxTotalCount.Text = "";
            this.textBoxTotalCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(281, 87);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(25, 16);
            this.label5.TabIndex = 25;
            this.label5.Text = "건";
            // 
            // textBoxIncomeCount
            // 
            this.textBoxIncomeCount.Location = new System.Drawing.Point(122, 83);
            this.textBoxIncomeCount.Name = "textBoxIncomeCount";
            this.textBoxIncomeCount.ReadOnly = true;
            this.textBoxIncomeCount.Size = new System.Drawing.Size(156, 21);
            this.textBoxIncomeCount.TabIndex = 22;
            this.textBoxIncomeCount.Text = "";
            this.textBoxIncomeCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 16);
            this.label3.TabIndex = 24;
            this.label3.Text = "현금 출납부 지출 :";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 140);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 16);
            this.label1.TabIndex = 23;
            this.label1.Text = "현금 출납부 전체 :";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 16);
            this.label4.TabIndex = 21;
            this.label4.Text = "현금 출납부 수입 :";
            // 
            // checkBoxOutputWithConsult
            // 
            this.checkBoxOutputWithConsult.Location = new System.Drawing.Point(12, 118);
            this.checkBoxOutputWithConsult.Name = "checkBoxOutputWithConsult";
            this.checkBoxOutputWithConsult.Size = new System.Drawing.Size(224, 24);
            this.checkBoxOutputWithConsult.TabIndex = 22;
            this.checkBoxOutputWithConsult.Text = "지출 결의서에 품의서 출력";
            this.checkBoxOutputWithConsult.CheckedChanged += new System.EventHandler(this.checkBoxOutputWithConsult_CheckedChanged);
            // 
            // FormBatchPrint
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(655, 462);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(671, 500);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(671, 500);
            this.Name = "FormBatchPrint";
            this.Text = "일괄 출력";
            this.Load += new System.EventHandler(this.FormBatchPrint_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs when the form loads. It restores the stored ticks, selects the current month,
        /// restores the date-order option and then fills the counts, in that order.
        /// </summary>
        private void FormBatchPrint_Load(object sender, System.EventArgs e)
        {
            string ls_sql;
            object lo_return;

            // Setting Checked below raises CheckedChanged. Without this flag, each tick would call
            // saveCheck and rewrite the table halfway through the restore.
            ib_retrieve = true;

            // 데이타 베이스 연결
            if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            // sql 문 작성
            ls_sql = " select ";
            // The GetString indexes 0 to 14 below depend on this column order. For example, index
            // 0 (butgatAll) feeds checkBoxReportBudgetAll and index 14 feeds
            // checkBoxOutputWithConsult.
            ls_sql += "		butgatAll, reportBudget, baseBudget, addBudget, codeAll, codeList, cashManager, chargeManagerMonth, chargeManagerList, payManager, incomeReport, outputReport, budgetAll, budgetFirst, checkBatchOutputWithConsult ";
            ls_sql += "	from ";
            // The table name carries FormZalveNixMain.is_postfix. The same suffix is used in
            // saveCheck, in the count queries and in checkBoxOutputWithConsult_CheckedChanged.
            ls_sql += "		checkBatchPrintTable" + FormZalveNixMain.is_postfix + " ";

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1 );
            System.Data.OleDb.OleDbDataReader lo_dr2 = oleDbCommand1.ExecuteReader();

            // Every returned row is applied. A "Y" in any row ticks the box, and no value unticks
            // one, so boxes keep their designer state unless some row holds "Y".
            while(lo_dr2.Read())
            {
                if(lo_dr2.GetString(0) == "Y")
                {
                    checkBoxReportBudgetAll.Checked = true;
                }

                if(lo_dr2.GetString(1) == "Y")
                {
                    checkBoxReportBudget.Checked = true;
                }

                if(lo_dr2.GetString(2) == "Y")
                {
                    checkBoxBudget.Checked = true;
                }

                if(lo_dr2.GetString(3) == "Y")
                {
                    checkBoxBudgetAdd.Checked = true;
                }

                if(lo_dr2.GetString(4) == "Y")
                {
                    checkBoxAllTree.Checked = true;
                }

                if(lo_dr2.GetString(5) == "Y")
                {
                    checkBoxAllTreeCode.Checked = true;
                }

                if(lo_dr2.GetString(6) == "Y")
                {
                    checkBoxCashNote.Checked = true;
                }

                if(lo_dr2.GetString(7) == "Y")
                {
                    checkBoxChargeManagerMonth.Checked = true;
                }

                if(lo_dr2.GetString(8) == "Y")
                {
                    checkBoxChargeManagerYear.Checked = true;
                }

                if(lo_dr2.GetString(9) == "Y")
                {
                    checkBoxPayManager.Checked = true;
                }

                if(lo_dr2.GetString(10) == "Y")
                {
                    checkBoxReportNote.Checked = true;
                }

                if(lo_dr2.GetString(11) == "Y")
                {
                    checkBoxReportNote2.Checked = true;
                }

                if(lo_dr2.GetString(12) == "Y")
                {
                    checkBoxBudgetAll.Checked = true;
                }

                if(lo_dr2.GetString(13) == "Y")
                {
                    checkBoxBudgetFirst.Checked = true;
                }

                if(lo_dr2.GetString(14) == "Y")
                {
                    checkBoxOutputWithConsult.Checked = true;
                }

            }

            lo_dr2.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            // The flag is cleared before the combo boxes are set, so the handlers behave normally
            // from here on.
            ib_retrieve = false;

            // 현재 날자로 Combo (년/월) 을 set
            comboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;
            // For example, in 2024 the index is 19, which selects "2024 년". Each assignment raises
            // SelectedIndexChanged and so runs checkNoteData. The month is set first, so that run
            // still sees the year box at its starting index.
            comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;

            // Setting checkBoxPrintOrderDesc below raises its handler, which returns early while
            // this flag is true instead of writing the value straight back.
            ib_load = true;

            // 최근 결의서 부터 출력 설정 가저오기
            ls_sql = " select ";
            ls_sql += "		batchDateReverse ";
            ls_sql += " from ";
            ls_sql += "		zalveNixInformation ";

            if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1 );

            try
            {
                // If the query fails, or returns null so that ToString throws, the catch leaves
                // ls_sql empty and the box ends up unticked.
                lo_return = oleDbCommand1.ExecuteScalar();
                ls_sql = lo_return.ToString();
            }
            catch(Exception)
            {
                ls_sql = "";
            }

            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            // Only the exact text "Y" ticks the box. Any other stored value, or a failed read,
            // unticks it.
            if(ls_sql == "Y")
            {
                checkBoxPrintOrderDesc.Checked = true;
            }
            else
            {
                checkBoxPrintOrderDesc.Checked = false;
            }

            ib_load = false;

            // Refreshes the counts once more, now that both year and month are selected.
            checkNoteData();
        }

        /// <summary>
        /// This getter and the others like it only report a box's current state. Callers are
        /// expected to read them after the dialog closes.
        /// </summary>
        public bool checkCashNote()
        {
            return checkBoxCashNote.Checked;
        }

        public bool checkAllTree()
        {
            return checkBoxAllTree.Checked;
        }

        public bool checkAllTreeCode()
        {
            return checkBoxAllTreeCode.Checked;
        }

        /// <summary>
        /// Writes the current state of fourteen boxes into checkBatchPrintTable as 'Y' or 'N' in a
        /// single statement. Every checkbox handler below calls it, so toggling one box rewrites
        /// all fourteen columns. checkBatchOutputWithConsult is not part of this statement; its own
        /// handler writes it.
        /// </summary>
        private void saveCheck()
        {
            string ls_sql;

            // 데이타 베이스 연결
            if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            ls_sql = " update ";
            // The UPDATE has no WHERE clause, so every row in the table receives the same values.
            ls_sql += "		checkBatchPrintTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += " set ";

            if(checkBoxReportBudgetAll.Checked == true)
            {
                ls_sql += "		butgatAll = 'Y', ";
            }
            else
            {
                ls_sql += "		butgatAll = 'N', ";
            }
            if(checkBoxReportBudget.Checked == true)
            {
                ls_sql += "		reportBudget = 'Y', ";
            }
            else
            {
                ls_sql += "		reportBudget = 'N', ";
            }
            if(checkBoxBudget.Checked == true)
            {
                ls_sql += "		baseBudget = 'Y', ";
            }
            else
            {
                ls_sql += "		baseBudget = 'N', ";
            }
            if(checkBoxBudgetAdd.Checked == true)
            {
                ls_sql += "		addBudget = 'Y', ";
            }
            else
            {
                ls_sql += "		addBudget = 'N', ";
            }
            if(checkBoxAllTree.Checked == true)
            {
                ls_sql += "		codeAll = 'Y', ";
            }
            else
            {
                ls_sql += "		codeAll = 'N', ";
            }
            if(checkBoxAllTreeCode.Checked == true)
            {
                ls_sql += "		codeList = 'Y', ";
            }
            else
            {
                ls_sql += "		codeList = 'N', ";
            }
            if(checkBoxCashNote.Checked == true)
            {
                ls_sql += "		cashManager = 'Y', ";
            }
            else
            {
                ls_sql += "		cashManager = 'N', ";
            }
            if(checkBoxChargeManagerMonth.Checked == true)
            {
                ls_sql += "		chargeManagerMonth = 'Y', ";
            }
            else
            {
                ls_sql += "		chargeManagerMonth = 'N', ";
            }
            if(checkBoxChargeManagerYear.Checked == true)
            {
                ls_sql += "		chargeManagerList = 'Y', ";
            }
            else
            {
                ls_sql += "		chargeManagerList = 'N', ";
            }
            if(checkBoxPayManager.Checked == true)
            {
                ls_sql += "		payManager = 'Y', ";
            }
            else
            {
                ls_sql += "		payManager = 'N', ";
            }
            if(checkBoxReportNote.Checked == true)
            {
                ls_sql += "		incomeReport = 'Y', ";
            }
            else
            {
                ls_sql += "		incomeReport = 'N', ";
            }

            if(checkBoxBudgetAll.Checked == true)
            {
                ls_sql += "		budgetAll = 'Y', ";
            }
            else
            {
                ls_sql += "		budgetAll = 'N', ";
            }
            if(checkBoxBudgetFirst.Checked == true)
            {
                ls_sql += "		budgetFirst = 'Y', ";
            }
            else
            {
                ls_sql += "		budgetFirst = 'N', ";
            }
            if(checkBoxReportNote2.Checked == true)
            {
                // This is the last assignment, so it has no trailing comma. A new column must be
                // added before it, with a comma.
                ls_sql += "		outputReport = 'Y'  ";
            }
            else
            {
                ls_sql += "		outputReport = 'N'  ";
            }

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1 );
            // No try block here, so a failed update propagates to the CheckedChanged handler that
            // called saveCheck.
            oleDbCommand1.ExecuteNonQuery();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
        }

        public bool checkBudget()
        {
            return checkBoxBudget.Checked;
        }

        public bool checkBudgetAdd()
        {
            return checkBoxBudgetAdd.Checked;
        }

        public bool checkChargeManagerMonth()
        {
            return checkBoxChargeManagerMonth.Checked;
        }

        public bool checkChargeManagerYear()
        {
            return checkBoxChargeManagerYear.Checked;
        }

        public bool checkPayManager()
        {
            return checkBoxPayManager.Checked;
        }

        public bool checkReportBudget()
        {
            return checkBoxReportBudget.Checked;
        }

        public bool checkReportBudgetAll()
        {
            return checkBoxReportBudgetAll.Checked;
        }

        public bool checkReportNote()
        {
            return checkBoxReportNote.Checked;
        }

        public bool checkReportNote2()
        {
            return checkBoxReportNote2.Checked;
        }

        /// <summary>
        /// False when the user answered No. True once the user answered Yes, even when the
        /// empty-selection check then keeps the form open.
        /// </summary>
        public bool checkPrint()
        {
            return ib_ok;
        }

        public bool checkPrintOrderDesc()
        {
            return checkBoxPrintOrderDesc.Checked;
        }

        public bool checkGroup()
        {
            return checkBoxGroup.Checked;
        }

        public bool checkOutputWithConsult()
        {
            return checkBoxOutputWithConsult.Checked;
        }

        /// <summary>
        /// Returns the same box as checkBudgetAdd.
        /// </summary>
        public bool checjBudgetAdd()
        {
            return checkBoxBudgetAdd.Checked;
        }

        public bool checkPrintList()
        {
            return checkBoxPrintList.Checked;
        }

        public bool checkBuddgetFirst()
        {
            return checkBoxBudgetFirst.Checked;
        }

        public bool checkBudgetAll()
        {
            return checkBoxBudgetAll.Checked;
        }

        /// <summary>
        /// Asks for confirmation, records the answer in ib_ok, and closes the form unless the user
        /// said Yes but ticked nothing.
        /// </summary>
        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            // Answering No sets ib_ok false and falls through to Close, so the caller sees
            // checkPrint() == false.
            if(MessageBox.Show("정말로 출력하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == System.Windows.Forms.DialogResult.No )
            {
                ib_ok = false;
            }
            else
            {
                ib_ok = true;

                // 체크 유효성
                if(checkBoxAllTree.Checked == false
                    && checkBoxAllTreeCode.Checked == false
                    && checkBoxBudget.Checked == false
                    && checkBoxBudgetAdd.Checked == false
                    && checkBoxCashNote.Checked == false
                    && checkBoxChargeManagerMonth.Checked == false
                    && checkBoxChargeManagerYear.Checked == false
                    && checkBoxPayManager.Checked == false
                    && checkBoxReportBudget.Checked == false
                    && checkBoxReportBudgetAll.Checked == false
                    && checkBoxReportNote.Checked == false
                    && checkBoxReportNote2.Checked == false
                    )
                {
                    // The check covers twelve boxes. checkBoxBudgetFirst, checkBoxBudgetAll and
                    // checkBoxOutputWithConsult alone do not satisfy it.
                    MessageBox.Show("프린트 대상에서 출력 대상을 하나 이상 지정하셔야합니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    // Returns before Close, so the form stays open with ib_ok already true.
                    return;
                }
            }

            this.Close();
        }

        public bool isEnterToSpace()
        {
            return checkBoxEnterToSpace.Checked;
        }

        public int getYear()
        {
            // For example, index 19 gives 2024. With no selection, SelectedIndex is -1, which
            // gives 2004.
            return comboBoxYear.SelectedIndex + 2005;
        }

        public int getMonth()
        {
            // Index 0 gives 1 and index 11 gives 12.
            return comboBoxMonth.SelectedIndex + 1;
        }

        /// <summary>
        /// Stores the print order option in zalveNixInformation, which has no is_postfix suffix,
        /// not in checkBatchPrintTable with the other choices. A failed update is ignored and
        /// leaves the box as the user set it.
        /// </summary>
        private void checkBoxPrintOrderDesc_CheckedChanged(object sender, System.EventArgs e)
        {
            string ls_sql;

            // Only ib_load is checked here. Load sets this box only after ib_retrieve has already
            // been cleared.
            if(ib_load == true)				// loading 시에는 처리 안함
            {
                return;
            }

            // 데이타 베이스 연결
            if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            // sql 문 작성
            ls_sql = " update ";
            ls_sql += "		zalveNixInformation ";
            ls_sql += " set ";

            // Writes only the one column. Because there is no WHERE clause, every row of
            // zalveNixInformation gets the value.
            if(checkBoxPrintOrderDesc.Checked == true)
            {
                ls_sql += "		batchDateReverse = 'Y'";
            }
            else
            {
                ls_sql += "		batchDateReverse = 'N'";
            }

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1 );

            try
            {
                oleDbCommand1.ExecuteNonQuery();
            }
            catch(Exception)
            {
            }	

            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
        }

        /// <summary>
        /// Any change of year, including the one made in Load, refreshes the three counts.
        /// </summary>
        private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            checkNoteData();
        }

        /// <summary>
        /// Same refresh for a change of month.
        /// </summary>
        private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            checkNoteData();
        }

        /// <summary>
        /// Counts noteData rows for the selected year and month with three scalar queries (dataType
        /// '1', dataType '2', then all types) and writes the results to the three read-only boxes.
        /// All three queries share one open connection, which is closed at the end.
        /// </summary>
        private void checkNoteData()
        {
            string ls_sql;
            object lo_return;

            // 년 값 구하기
            int li_year = comboBoxYear.SelectedIndex + 2005;
            int li_month = comboBoxMonth.SelectedIndex + 1;
            int li_count = 0;
            string ls_temp;

            // 처리용 yearmonth 변수 만들기
            ls_temp = li_year.ToString() + li_month.ToString();
            // Pads the month to two digits. For 2024 and March, "20243" has five characters and
            // becomes "202403". For December, "202412" already has six and is kept.
            if(ls_temp.Length == 5)
            {
                ls_temp = li_year.ToString() + "0" + li_month.ToString();
            }

            // 데이타 베이스 연결
            if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            // 수입결의서 카운트
            ls_sql = " select ";
            ls_sql += "		count(*) ";
            ls_sql += "	from ";
            ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            // The row's year and month columns are joined in SQL and compared as text with
            // ls_temp. This only matches if the stored month is also two digits.
            ls_sql += "		noteDateYear + noteDateMonth = '" + ls_temp + "' ";
            ls_sql += "		and dataType = '1' ";
            // OleDb binds ? parameters by position, so the name passed to AddWithValue is not
            // used. The value bound here is FormZalveNixMain.is_password, matched against noteid.
            ls_sql += "		and noteid = ?";

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1 );
            oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password);

            // If the query fails or returns null, the exception is swallowed and li_count keeps
            // its earlier value of 0, so the box shows 0.
            try
            {
                lo_return = oleDbCommand1.ExecuteScalar();
                li_count = Convert.ToInt32(lo_return.ToString());
            }
            catch(Exception) 
            {

            }
            oleDbCommand1.Dispose();

            // In January, one is added to this count and to the total count, but not to the
            // dataType '2' count. For example, 4 matching rows show as 5.
            if(li_month == 1)
            {
                li_count++;
            }
            textBoxIncomeCount.Text = li_count.ToString();

            // 지출결의서 카운트
            li_count = 0;
            // The counter is reset so that a failed query shows 0, not the previous count.
            ls_sql = " select ";
            ls_sql += "		count(*) ";
            ls_sql += "	from ";
            ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		noteDateYear + noteDateMonth = '" + ls_temp + "' ";
            ls_sql += "		and dataType = '2' ";
            ls_sql += "		and noteid = ?";

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1 );
            oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password);

            try
            {
                lo_return = oleDbCommand1.ExecuteScalar();
                li_count = Convert.ToInt32(lo_return.ToString());
            }
            catch(Exception) 
            {

            }
            oleDbCommand1.Dispose();
            textBoxOutputCount.Text = li_count.ToString();

            // 전체 카운트
            li_count = 0;
            // No dataType filter here, so rows of every type for the month are counted.
            ls_sql = " select ";
            ls_sql += "		count(*) ";
            ls_sql += "	from ";
            ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		noteDateYear + noteDateMonth = '" + ls_temp + "' ";
            ls_sql += "		and noteid = ?";

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1 );
            oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password);

            try
            {
                lo_return = oleDbCommand1.ExecuteScalar();
                li_count = Convert.ToInt32(lo_return.ToString());
            }
            catch(Exception) 
            {

            }
            oleDbCommand1.Dispose();
            if(li_month == 1)
            {
                li_count++;
            }
            textBoxTotalCount.Text = li_count.ToString();

            // Closed only after all three queries; the commands were disposed one by one above.
            oleDbConnection1.Close();
        }
        /// <summary>
        /// This handler and the thirteen after it are identical. Each one skips saving during Load
        /// and otherwise calls saveCheck, which rewrites every stored tick.
        /// </summary>
        private void checkBoxReportBudgetAll_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxReportBudget_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxBudget_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxBudgetAdd_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxAllTree_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxAllTreeCode_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxCashNote_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxChargeManagerMonth_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxChargeManagerYear_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxPayManager_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxReportNote_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxReportNote2_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxBudgetFirst_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxBudgetAll_CheckedChanged(object sender, System.EventArgs e)
        {
            if(ib_retrieve == true)
            {
                return;
            }
            
            saveCheck();
        }

        private void checkBoxPrintList_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void checkBoxGroup_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Stores this option on its own, in checkBatchOutputWithConsult of every row of
        /// checkBatchPrintTable, because saveCheck leaves that column out. A failed update is
        /// ignored and the box keeps the user's choice.
        /// </summary>
        private void checkBoxOutputWithConsult_CheckedChanged(object sender, System.EventArgs e)
        {
            string ls_sql;

            if(ib_load == true)				// loading 시에는 처리 안함
            {
                return;
            }

            // This is the guard that applies during Load, because Load ticks this box inside the
            // reader loop while ib_retrieve is true.
            if(ib_retrieve == true)				// loading 시에는 처리 안함
            {
                return;
            }

            // 데이타 베이스 연결
            if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            // sql 문 작성
            ls_sql = " update ";
            ls_sql += "		checkBatchPrintTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += " set ";

            // The stored value is 'Y' when ticked and 'N' otherwise. Load reads it back with the
            // same exact match on "Y".
            if(checkBoxOutputWithConsult.Checked == true)
            {
                ls_sql += "		checkBatchOutputWithConsult = 'Y'";
            }
            else
            {
                ls_sql += "		checkBatchOutputWithConsult = 'N'";
            }

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1 );

            try
            {
                oleDbCommand1.ExecuteNonQuery();
            }
            catch(Exception)
            {
            }	

            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
        }
    }
}
