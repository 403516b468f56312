/*
 * Builds a month-by-month grid of account totals for a chosen year and prints it. readCode inserts
 * one row per account code for the income ('1') or expense ('2') type. loadDw then queries
 * noteData for each row and month, subtracting entries flagged minus = 'Y' from the rest, and
 * looks up the row's budget; getStartMoney supplies the balance carried in from earlier years. The
 * year combo, the type combo and form activation all run the same reload, and for the combined
 * type they load income and then append expense, with ib_allLoad keeping the combo's own change
 * event from reentering. Printing shares dw_list's rows with a separate print DataWindow.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Sybase.DataWindow;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// Summary description for FormAllCodeMonthly.
	/// </summary>
	public class FormAllCodeMonthly : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shown grid; its rows are inserted by readCode and its month, income, output and budget
		/// cells are set by loadDw.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		/// <summary>
		/// Print-only DataWindow created in the constructor and never added to the form's controls;
		/// it sees dw_list's rows only while buttonPrint_Click shares them.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_print;
		/// <summary>
		/// Shared by every query here; each method opens it when closed and closes it before
		/// returning.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced by a new command for every query and disposed right after, so it carries
		/// nothing between queries.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox comboBoxDataType;
		private System.Windows.Forms.Button buttonPrint;
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Button button1;
        private Button button2;
        private Button buttonExcel;
        private SaveFileDialog saveFileDialog1;
        private Label label3;
        private Label label1;
        private RadioButton radioButtonOriginal;
        private RadioButton radioButtonA4;
        private Button buttonModifyZoom;
        private Panel panel3;
        private RadioButton radioButtonShowBudgetNo;
        private Label label4;
        private RadioButton radioButtonShowBudgetYes;
		/// <summary>
		/// Type being loaded: 0 for income, 1 for expense; loadDw adds 1 to match the dataType
		/// column values '1' and '2'.
		/// </summary>
		private int ii_dataType = 0;
		private int ii_budgetIncome = 0;
		/// <summary>
		/// True while code itself changes the combos, so their SelectedIndexChanged handlers return
		/// without reloading.
		/// </summary>
		private bool ib_allLoad = false;
		private bool ib_outputBudgetChk = false;
		private string is_codeBaseYear = "2010";

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Takes the connection string from the main form's shared value and loads both DataWindow
		/// objects from the library beside the executable; dw_print starts on the same layout that
		/// buttonPrint_Click uses when radioButtonA4 is checked.
		/// </summary>
		public FormAllCodeMonthly()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			string ls_file = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			// Replaces the library path set in InitializeComponent with one relative to the
			// executable.
			dw_list.LibraryList = ls_file + @"\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_all_code_monthly";
			
			dw_print = new DataWindowControl();
			dw_print.LibraryList = ls_file + @"\zalvenix.pbl";
			dw_print.DataWindowObject = "dw_all_code_monthly_print2";
            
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAllCodeMonthly));
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButtonShowBudgetYes = new System.Windows.Forms.RadioButton();
            this.radioButtonShowBudgetNo = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonModifyZoom = new System.Windows.Forms.Button();
            this.radioButtonA4 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonOriginal = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonExcel = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dw_list
            // 
            this.dw_list.DataWindowObject = "dw_all_code_monthly";
            this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_list.LibraryList = "E:\\Project\\유리트 유치원장부\\code\\lanrerelKindergartenMain\\bin\\Debug\\lanrerelKindergartenMain" +
                ".pbl";
            this.dw_list.Location = new System.Drawing.Point(0, 0);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
            this.dw_list.Size = new System.Drawing.Size(1012, 657);
            this.dw_list.TabIndex = 2;
            // 
            // buttonPrint
            // 
            this.buttonPrint.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPrint.ForeColor = System.Drawing.Color.Black;
            this.buttonPrint.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrint.Image")));
            this.buttonPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrint.Location = new System.Drawing.Point(151, 8);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(72, 21);
            this.buttonPrint.TabIndex = 7;
            this.buttonPrint.Text = "     프린트";
            this.buttonPrint.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.Items.AddRange(new object[] {
            "세입",
            "세출",
            "전체"});
            this.comboBoxDataType.Location = new System.Drawing.Point(80, 9);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(69, 20);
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
            this.comboBoxYear.Location = new System.Drawing.Point(10, 9);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
            this.comboBoxYear.TabIndex = 1;
            this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.MediumBlue;
            this.label2.Location = new System.Drawing.Point(6, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(987, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "산출기초란에서 내용을 입력하실때 키보드의 [엔터] 키를 누르시면 입력 공간이 자동 확장됩니다 (마우스로 입력 줄 사이의 가로선을 이동시켜 입력 공간을 확장할수도 있습" +
                "니다)";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(-2, 660);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1024, 42);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DarkGray;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.buttonModifyZoom);
            this.panel1.Controls.Add(this.radioButtonA4);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.radioButtonOriginal);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Controls.Add(this.buttonExcel);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.comboBoxYear);
            this.panel1.Controls.Add(this.comboBoxDataType);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1012, 40);
            this.panel1.TabIndex = 5;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.radioButtonShowBudgetYes);
            this.panel3.Controls.Add(this.radioButtonShowBudgetNo);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Location = new System.Drawing.Point(641, 5);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(246, 32);
            this.panel3.TabIndex = 37;
            // 
            // radioButtonShowBudgetYes
            // 
            this.radioButtonShowBudgetYes.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonShowBudgetYes.Checked = true;
            this.radioButtonShowBudgetYes.Location = new System.Drawing.Point(54, 4);
            this.radioButtonShowBudgetYes.Name = "radioButtonShowBudgetYes";
            this.radioButtonShowBudgetYes.Size = new System.Drawing.Size(53, 24);
            this.radioButtonShowBudgetYes.TabIndex = 38;
            this.radioButtonShowBudgetYes.TabStop = true;
            this.radioButtonShowBudgetYes.Text = "출력";
            // 
            // radioButtonShowBudgetNo
            // 
            this.radioButtonShowBudgetNo.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonShowBudgetNo.Location = new System.Drawing.Point(107, 4);
            this.radioButtonShowBudgetNo.Name = "radioButtonShowBudgetNo";
            this.radioButtonShowBudgetNo.Size = new System.Drawing.Size(64, 24);
            this.radioButtonShowBudgetNo.TabIndex = 40;
            this.radioButtonShowBudgetNo.Text = "미출력";
            this.radioButtonShowBudgetNo.CheckedChanged += new System.EventHandler(this.radioButtonShowBudgetNo_CheckedChanged);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(12, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(39, 19);
            this.label4.TabIndex = 39;
            this.label4.Text = "예산 :";
            // 
            // buttonModifyZoom
            // 
            this.buttonModifyZoom.BackColor = System.Drawing.SystemColors.Control;
            this.buttonModifyZoom.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonModifyZoom.ForeColor = System.Drawing.Color.Black;
            this.buttonModifyZoom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonModifyZoom.Location = new System.Drawing.Point(225, 8);
            this.buttonModifyZoom.Name = "buttonModifyZoom";
            this.buttonModifyZoom.Size = new System.Drawing.Size(167, 21);
            this.buttonModifyZoom.TabIndex = 36;
            this.buttonModifyZoom.Text = "현재 화면 크기로 양식 조정";
            this.buttonModifyZoom.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonModifyZoom.Click += new System.EventHandler(this.buttonModifyZoom_Click);
            // 
            // radioButtonA4
            // 
            this.radioButtonA4.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonA4.Checked = true;
            this.radioButtonA4.Location = new System.Drawing.Point(515, 8);
            this.radioButtonA4.Name = "radioButtonA4";
            this.radioButtonA4.Size = new System.Drawing.Size(130, 24);
            this.radioButtonA4.TabIndex = 35;
            this.radioButtonA4.TabStop = true;
            this.radioButtonA4.Text = "A4 1 장에 맞추기";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(397, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 19);
            this.label1.TabIndex = 34;
            this.label1.Text = "출력방향 :";
            // 
            // radioButtonOriginal
            // 
            this.radioButtonOriginal.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonOriginal.Location = new System.Drawing.Point(464, 8);
            this.radioButtonOriginal.Name = "radioButtonOriginal";
            this.radioButtonOriginal.Size = new System.Drawing.Size(53, 24);
            this.radioButtonOriginal.TabIndex = 33;
            this.radioButtonOriginal.Text = "원본";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(917, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 13);
            this.label3.TabIndex = 32;
            this.label3.Text = "(기준단위 : 1,000 원)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Visible = false;
            // 
            // buttonExcel
            // 
            this.buttonExcel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonExcel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonExcel.Image = ((System.Drawing.Image)(resources.GetObject("buttonExcel.Image")));
            this.buttonExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonExcel.Location = new System.Drawing.Point(742, 21);
            this.buttonExcel.Name = "buttonExcel";
            this.buttonExcel.Size = new System.Drawing.Size(87, 21);
            this.buttonExcel.TabIndex = 31;
            this.buttonExcel.Text = "     엑셀 저장";
            this.buttonExcel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonExcel.Visible = false;
            this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button2.ForeColor = System.Drawing.Color.Black;
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.Location = new System.Drawing.Point(431, 152);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(72, 21);
            this.button2.TabIndex = 0;
            this.button2.Text = "     프린트";
            this.button2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.LightGray;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(-50, -50);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(96, 42);
            this.button1.TabIndex = 1;
            this.button1.Text = "예산 자동 산출";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dw_list);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1012, 657);
            this.panel2.TabIndex = 6;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xls";
            this.saveFileDialog1.FileName = "유리트유치원장부_총계정원장(총괄)";
            this.saveFileDialog1.Filter = "엑셀 파일 (*.xls)|*.xls";
            // 
            // FormAllCodeMonthly
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1012, 697);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox2);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Name = "FormAllCodeMonthly";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "합계 시산표";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormAllCodeMonthly_Load);
            this.Activated += new System.EventHandler(this.FormAllCodeMonthly_Activated);
            this.groupBox2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Indexes are set under ib_allLoad so the combo handlers do not load here; the data is
		/// loaded by FormAllCodeMonthly_Activated, which fires after Load on first display.
		/// </summary>
		private void FormAllCodeMonthly_Load(object sender, System.EventArgs e)
		{
			ib_allLoad = true;
			// The year list starts at 2005, so the index is the year minus 2005; 2015 selects
			// index 10.
			comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
			// Index 2 is the combined type, showing income and expense rows together.
			comboBoxDataType.SelectedIndex = 2;
			ib_allLoad = false;

			// t_bg1..t_bg7 and c_1..c_3 belong to the combined view; the single-type handlers hide
			// this same set.
			for(int i =1; i<8;i++){
				dw_list.Modify("t_bg" + (i).ToString() +".visible = '1'");
				if(i <4){
					dw_list.Modify("c_" + (i).ToString() +".visible = '1'");
				}
			}
		}

		/// <summary>
		/// Returns the balance carried into ai_year: net income minus net expense over all earlier
		/// years. Example: income 1000, minus-flagged income 100, expense 600, minus-flagged
		/// expense 50 give 1000 - 100 - 600 + 50 = 350.
		/// </summary>
		public int getStartMoney(int ai_year){
			string ls_sql = "";
			string ls_temp = "";
			int li_temp = comboBoxYear.SelectedIndex;
			Int64 li_startmoney = 0;

			if(oleDbConnection1.State == ConnectionState.Closed){
				oleDbConnection1.Open();
			}

			string ls_prevYearStartM = "";
			string ls_prevYearEndM = "";

			int li_prevYear = ai_year - 1;

			ls_prevYearStartM = li_prevYear.ToString() + "00";
			// Compared as text against the concatenated year and month, 'YYYY99' comes after every
			// month of that year; for ai_year 2015 the filter <= '201499' covers 2014 and every
			// earlier year.
			ls_prevYearEndM   = li_prevYear.ToString() + "99";

			
			//세입합계
			
			li_startmoney = 0;
			ls_sql = " select ";
			ls_sql += "\t\tsum (noteMoney) ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteDateYear + noteDateMonth <= '" + ls_prevYearEndM + "' ";
			ls_sql += "\t\tand dataType = '1' ";
			ls_sql += "\t\tand minus = 'N' ";
			ls_sql += "\t\tand noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			// OleDb binds ? placeholders by position, so the parameter name is not matched; a null
			// password is sent as an empty string.
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			
			// With no matching rows SUM yields DBNull, Convert.ToInt64 throws, and the catch makes
			// that term count as zero; the message is only kept in ls_temp.
			try{
				li_startmoney += Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}catch(Exception E){
				ls_temp = E.Message;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "\t\tsum (noteMoney) ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteDateYear + noteDateMonth <= '" + ls_prevYearEndM + "' ";
			ls_sql += "\t\tand dataType = '1' ";
			ls_sql += "\t\tand minus = 'Y' ";
			ls_sql += "\t\tand noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			try{
				li_startmoney -= Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}catch(Exception E){
				ls_temp = E.Message;
			}
			oleDbCommand1.Dispose();

			//세출합계
			ls_sql = " select ";
			ls_sql += "\t\tsum (noteMoney) ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteDateYear + noteDateMonth <= '" + ls_prevYearEndM + "' ";
			ls_sql += "\t\tand dataType = '2' ";
			ls_sql += "\t\tand minus = 'N' ";
			ls_sql += "\t\tand noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			try{
				// Expense lowers the balance, while the minus-flagged expense summed next adds
				// back.
				li_startmoney -= Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}catch(Exception E){
				ls_temp = E.Message;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "\t\tsum (noteMoney) ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteDateYear + noteDateMonth <= '" + ls_prevYearEndM + "' ";
			ls_sql += "\t\tand dataType = '2' ";
			ls_sql += "\t\tand minus = 'Y' ";
			ls_sql += "\t\tand noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			try{
				li_startmoney += Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}catch(Exception E){
				ls_temp = E.Message;
			}
			oleDbCommand1.Dispose();
			// Closes the shared connection, so a caller that keeps querying must reopen it.
			oleDbConnection1.Close();
			// The 64-bit total must fit in int; Convert.ToInt32 throws OverflowException
			// otherwise.
			return Convert.ToInt32(li_startmoney);
		}

		/// <summary>
		/// Fills the twelve month cells, the income or output total and the budget for every row of
		/// the current type. It expects rows freshly inserted by readCode and ii_dataType already
		/// set, and does nothing while either combo has no selection.
		/// </summary>
		private void loadDw(){
			if(comboBoxDataType.SelectedIndex < 0){
				return;
			}

			if(comboBoxYear.SelectedIndex < 0){
				return;
			}

			string ls_sql = "";
			int li_year = comboBoxYear.SelectedIndex + 2005;
			
			string ls_yearStartDate = li_year.ToString() + "00";
			string ls_yearEndDate = li_year.ToString() + "99";

			int li_temp = 0;
			int li_dataType = ii_dataType + 1;
			long li_sum = 0;
			double lb_sum = 0;
			bool lb_scodeParam = false;

			// Called before the connection is opened below, because getStartMoney closes it on
			// return.
			li_sum = getStartMoney(li_year);

			if(oleDbConnection1.State == ConnectionState.Closed){
				oleDbConnection1.Open();
			}
			


			// DataWindow rows are numbered from 1.
			for(int i = 1; i < dw_list.RowCount+1; i++){

				// A single-type pass skips the other type's rows, so in the combined load the
				// expense pass leaves the income rows from the first pass as they were; this
				// depends on income acodes starting with '1' and expense acodes with '2'.
				if(comboBoxDataType.SelectedIndex == 0) {
					if(dw_list.GetItemString(i,"acode").StartsWith("2")){
						continue;
					}
				} else if(comboBoxDataType.SelectedIndex == 1){
					if(dw_list.GetItemString(i,"acode").StartsWith("1")){
						continue;
					}
				}

				dw_list.SetItemDouble(i,"budget", 0);

				for(int j = 1; j < 13 ; j ++){
					

					lb_sum = 0;
					// Each month is zeroed first so months without entries show 0.
					dw_list.SetItemDouble(i, "budget" + j.ToString(),	lb_sum );

					// For the 711 row in an income pass only month 1 is filled, with the
					// carried-in balance that also becomes its income total; months 2 to 12 stay
					// zero and run no query.
					if(li_dataType == 1 && dw_list.GetItemString(i,"scode") == "711"){
						//시작잔액일경우
						if(j == 1){
							dw_list.SetItemDouble(i, "budget" + j.ToString(),	(double)li_sum);
							dw_list.SetItemDouble(i, "income",	(double)li_sum);
						}
						continue;
					}
					// Builds the exact year-month key, zero-padding months below 10: year 2015
					// month 3 gives '201503', month 11 gives '201511'.
					if(j < 10 )	{
						ls_yearEndDate = li_year.ToString() + "0" + j.ToString();
					} else {
						ls_yearEndDate = li_year.ToString() + j.ToString();
					}


					ls_sql = " select ";
					ls_sql += "\t\tsum (noteMoney) ";
					ls_sql += "\tfrom ";
					ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "\twhere ";
					lb_scodeParam = false;

					//[2012.04.10] 유아교육비 2012년 1, 2월 산출기초 텍스트 변경 처리
					if(li_year == 2012 && j < 3 && li_dataType == 2 && Convert.ToInt32(dw_list.GetItemString(i,"sCode")) > 131 && Convert.ToInt32(dw_list.GetItemString(i,"sCode")) < 136){
						// In this case expense codes 132 to 135 read other stored codes for months
						// 1 and 2: 132 sums 132, 133 and 134, while 133, 134 and 135 read 135, 136
						// and 137. These branches put no placeholder in the SQL, so no sCode
						// parameter is added.
						if(dw_list.GetItemString(i,"sCode") == "132"){
							ls_sql += " (sCode = '132' or sCode = '133' or sCode = '134') ";
						} else if(dw_list.GetItemString(i,"sCode") == "133"){
							ls_sql += "\tsCode = '135'  ";
						} else if(dw_list.GetItemString(i,"sCode") == "134"){
							ls_sql += " sCode = '136'  ";
						} else if(dw_list.GetItemString(i,"sCode") == "135"){
							ls_sql += " sCode = '137'  ";
						} else {
							ls_sql += " sCode = ?  ";
							lb_scodeParam = true;
						}
					} else {
						ls_sql += "\t\tsCode = ? ";
						lb_scodeParam = true;
					}

					ls_sql += "\t\tand dataType = '" + li_dataType.ToString() + "' ";
					ls_sql += "\t\tand minus = 'N' ";
					ls_sql += "\t\tand noteDateYear + noteDateMonth = '" + ls_yearEndDate + "'";
					ls_sql += "\t\tand noteid = ?";

					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					// Parameters follow the order of the placeholders: sCode first when present,
					// then noteid.
					if(lb_scodeParam){
						oleDbCommand1.Parameters.AddWithValue("@sCode", dw_list.GetItemString(i,"sCode") ?? "");
					}
					oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

					OleDbDataReader dr = oleDbCommand1.ExecuteReader();

					// SUM returns a single row; DBNull there means no entries and leaves lb_sum at
					// 0.
					while(dr.Read()){
						if(dr.IsDBNull(0)){
							break;
						}
						lb_sum = Convert.ToInt32(dr.GetInt32(0));
					}
					dr.Close();
					oleDbCommand1.Dispose();

					//빼기 변수
					ls_sql = " select ";
					ls_sql += "\t\tsum (noteMoney) ";
					ls_sql += "\tfrom ";
					ls_sql += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "\twhere ";
					lb_scodeParam = false;

					//[2012.04.10] 유아교육비 2012년 1, 2월 산출기초 텍스트 변경 처리
					if(li_year == 2012 && j < 3 && li_dataType == 2 && Convert.ToInt32(dw_list.GetItemString(i,"sCode")) > 131 && Convert.ToInt32(dw_list.GetItemString(i,"sCode")) < 136){
						if(dw_list.GetItemString(i,"sCode") == "132"){
							ls_sql += " (sCode = '132' or sCode = '133' or sCode = '134') ";
						} else if(dw_list.GetItemString(i,"sCode") == "133"){
							ls_sql += "\tsCode = '135'  ";
						} else if(dw_list.GetItemString(i,"sCode") == "134"){
							ls_sql += " sCode = '136'  ";
						} else if(dw_list.GetItemString(i,"sCode") == "135"){
							ls_sql += " sCode = '137'  ";
						} else {
							ls_sql += " sCode = ?  ";
							lb_scodeParam = true;
						}
					} else {
						ls_sql += "\t\tsCode = ? ";
						lb_scodeParam = true;
					}

					ls_sql += "\t\tand dataType = '" + li_dataType.ToString() + "' ";
					ls_sql += "\t\tand minus = 'Y' ";
					ls_sql += "\t\tand noteDateYear + noteDateMonth = '" + ls_yearEndDate + "'";
					ls_sql += "\t\tand noteid = ?";
					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					if(lb_scodeParam){
						oleDbCommand1.Parameters.AddWithValue("@sCode", dw_list.GetItemString(i,"sCode") ?? "");
					}
					oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

					dr = oleDbCommand1.ExecuteReader();

					// Subtracts minus-flagged entries of the same code and month: 500 entered and
					// 80 flagged minus give a cell of 420.
					while(dr.Read()){
						if(dr.IsDBNull(0)){
							break;
						}
						lb_sum -= Convert.ToInt32(dr.GetInt32(0));
					}

					dr.Close();

					oleDbCommand1.Dispose();

					dw_list.SetItemDouble(i, "budget" + j.ToString(),	lb_sum );

					// Adds onto the row's running income or output, so those columns must start
					// from a freshly inserted row on each load.
					if( li_dataType == 1){
						dw_list.SetItemDouble(i, "income", dw_list.GetItemDouble(i, "income") + lb_sum );
					} else {
						dw_list.SetItemDouble(i, "output", dw_list.GetItemDouble(i, "output") + lb_sum );
					}
				}
				
				// Budget is the base amount from the budget table, replaced below by the latest
				// additional budget step when one exists.
				lb_sum = 0;
				ls_sql = " select ";
				ls_sql += "\t\tsum(budget) ";
				ls_sql += "\tfrom ";
				// The table is chosen from the combo index, not ii_dataType; during the combined
				// load the handlers set the combo to 0 or 1 before each pass, so the two agree.
				if(comboBoxDataType.SelectedIndex == 0) {
					ls_sql += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
				} else {
					ls_sql += "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
				}
				ls_sql += "\twhere ";
				ls_sql += "\t\tbudgetYear = " + li_year.ToString();
				ls_sql += "\t\tand scode = ? ";
				ls_sql += "\t\tand noteid = ?";


				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@scode", dw_list.GetItemString(i,"scode") ?? "");
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
				OleDbDataReader dr1 = oleDbCommand1.ExecuteReader();

				while(dr1.Read()){
					if(dr1.IsDBNull(0)){
						break;
					}
					lb_sum = Convert.ToInt32(dr1.GetInt32(0));
				}
				dr1.Close();
				oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql += "\t\tmax(budgetStep) ";
				ls_sql += "\tfrom ";
				if(comboBoxDataType.SelectedIndex == 0) {
					ls_sql += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
				} else {
					ls_sql += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
				}
				ls_sql += "\twhere ";
				ls_sql += "\t\tbudgetYear = " + li_year.ToString();
				ls_sql += "\t\tand scode = ? ";
				ls_sql += "\t\tand noteid = ?";

				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@scode", dw_list.GetItemString(i,"scode") ?? "");
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
				dr1 = oleDbCommand1.ExecuteReader();

				// Stays 0 when MAX finds no rows and returns DBNull.
				li_temp = 0;
				while(dr1.Read()){
					if(dr1.IsDBNull(0)){
						break;
					}
					li_temp = Convert.ToInt32(dr1.GetInt32(0));
				}
				dr1.Close();
				oleDbCommand1.Dispose();
				
				// A later step replaces the base budget rather than adding to it: base 500 with
				// steps 1 and 2, where step 2 sums to 650, shows 650.
				if(li_temp > 0){
					ls_sql = " select ";
					ls_sql += "\t\tsum(budget) ";
					ls_sql += "\tfrom ";
					if(comboBoxDataType.SelectedIndex == 0) {
						ls_sql += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					} else {
						ls_sql += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
					ls_sql += "\twhere ";
					ls_sql += "\t\tbudgetYear = " + li_year.ToString();
					ls_sql += "\t\tand scode = ? ";
					ls_sql += "\t\tand budgetStep = " + li_temp.ToString();
					ls_sql += "\t\tand noteid = ?";

					oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("@scode", dw_list.GetItemString(i,"scode") ?? "");
					oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
					dr1 = oleDbCommand1.ExecuteReader();

					while(dr1.Read()){
						if(dr1.IsDBNull(0)){
							break;
						}
						lb_sum = Convert.ToInt32(dr1.GetInt32(0));
					}
					dr1.Close();
					oleDbCommand1.Dispose();
				}

				dw_list.SetItemDouble(i, "budget",	lb_sum );

			}

			oleDbConnection1.Close();
			// Marks the computed values as unmodified, since they are derived and not user edits.
			dw_list.ResetUpdateStatus();
		}

		/// <summary>
		/// Appends one row per code of the type ai_dataType selects (0 income, otherwise expense)
		/// from the code set for the selected year, clearing the grid first only when ab_reset is
		/// true; passing false is how the combined view adds expense rows after income rows.
		/// </summary>
		public void readCode(int ai_dataType, bool ab_reset){
			string ls_sql = "";
			int li_tempRow = 0;

			//[2012.04.10] 코드 읽어오기 구분 기준 코드 계정년도로 변경
			int li_year = comboBoxYear.SelectedIndex + 2005;

			// A failed open is only reported; the query below then fails inside its own try and is
			// reported there too.
			try{
				if(oleDbConnection1.State == ConnectionState.Closed){
					oleDbConnection1.Open();
				}
			} catch (Exception E){
				System.Windows.Forms.MessageBox.Show(E.Message);
			}
			//table 에서 코드를 불러오는 sql
			ls_sql = " select ";
			ls_sql += "\t\tACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText ";
			ls_sql += " from ";
			ls_sql += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ? and ";
			/**************************************************************************
			관리운영비 코드체계 변경
			2012.04.09
			***************************************************************************/

				if(li_year < 2010){
					// The selected year picks one of three c_year code sets: before 2010 reads
					// '2009', 2010 and 2011 read '2010', later years read '2012'.
					ls_sql += "\t\tc_year = '2009' and ";
				}else if(li_year < 2012){
					ls_sql += "\t\tc_year = '2010' and ";
				}else{
					ls_sql += "\t\tc_year = '2012' and ";
				}

			if(ai_dataType == 0){
				ls_sql += "\t\ttype = '1' ";
			} else {
				ls_sql += "\t\ttype = '2' ";
			}
			ls_sql += "\t\tand sCode <> '999' ";
			ls_sql += "\torder by LCode asc, MCode asc, SCode asc, scodetext desc ";
			
			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			
			try{
				OleDbDataReader dr = oleDbCommand1.ExecuteReader();

				// Clearing happens only after ExecuteReader succeeds, so a failed query leaves the
				// earlier rows in place.
				if(ab_reset){
					dw_list.Reset();
				}
				while(dr.Read()){
					// InsertRow(0) appends after the last row and returns the new row number.
					li_tempRow = dw_list.InsertRow(0);

					// Taken from the combo index, not ai_dataType; callers set the combo before
					// calling, so they match.
					dw_list.SetItemDouble(li_tempRow, "datatype", comboBoxDataType.SelectedIndex + 1);
					dw_list.SetItemString(li_tempRow, "acode", dr.GetString(0));
					dw_list.SetItemString(li_tempRow, "scode", dr.GetString(5));
					dw_list.SetItemString(li_tempRow, "scodetext", dr.GetString(5) + " " + dr.GetString(6));
					// acode is also stored as a number so sorting orders codes numerically; a null
					// column makes GetString throw, which the catch reports, keeping the rows
					// inserted so far.
					dw_list.SetItemDouble(li_tempRow, "noteorder", Convert.ToDouble(dr.GetString(0)));
				}
				
				dr.Close();
			} catch (Exception E){
				System.Windows.Forms.MessageBox.Show(E.Message);
			}

			oleDbCommand1.Dispose();

			if(dw_list.RowCount > 0){
				// Sorting by datatype first keeps every income row ahead of every expense row in
				// the combined view.
				dw_list.SetSort("datatype a, noteorder a");
				dw_list.Sort();
			}

			oleDbConnection1.Close();

			
		}

		/// <summary>
		/// Reloads everything for the newly chosen year using the current type.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_allLoad){
				return;
			}

			ii_dataType = comboBoxDataType.SelectedIndex;

			// Single type: one load pass, with the combined-only headers and columns hidden.
			if(comboBoxDataType.SelectedIndex < 2){
				ii_dataType = comboBoxDataType.SelectedIndex;
				readCode(ii_dataType,true);
				loadDw();
				for(int i = 1; i < 8; i++){
					dw_list.Modify("t_bg" + (i).ToString() +".visible = '0'");
					if(i <4){
						dw_list.Modify("c_" + (i).ToString() +".visible = '0'");
					}
				}
			} else {
				// Combined: ib_allLoad stops the type combo's handler while the combo is stepped
				// through 0 and 1; income is loaded with a reset, expense is appended, then the
				// combo returns to 2.
				ib_allLoad = true;
				comboBoxDataType.SelectedIndex = 0;
				ii_dataType = comboBoxDataType.SelectedIndex;
				readCode(ii_dataType,true);
				loadDw();
				comboBoxDataType.SelectedIndex = 1;
				ii_dataType = comboBoxDataType.SelectedIndex;
				readCode(ii_dataType,false);
				loadDw();
				comboBoxDataType.SelectedIndex = 2;
				ib_allLoad = false;

				for(int i = 1; i<8;i++){
					dw_list.Modify("t_bg" + (i).ToString() +".visible = '1'");
					if(i <4){
						dw_list.Modify("c_" + (i).ToString() +".visible = '1'");
					}
				}

			}

		}

		/// <summary>
		/// Same reload as the year handler, run when the user picks a type.
		/// </summary>
		private void comboBoxDataType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ib_allLoad){
				return;
			}

			if(comboBoxDataType.SelectedIndex < 2){
				ii_dataType = comboBoxDataType.SelectedIndex;
				readCode(ii_dataType,true);
				loadDw();
				for(int i = 1; i < 8; i++){
					dw_list.Modify("t_bg" + (i).ToString() +".visible = '0'");
					if(i <4){
						dw_list.Modify("c_" + (i).ToString() +".visible = '0'");
					}
				}
			} else {
				ib_allLoad = true;
				comboBoxDataType.SelectedIndex = 0;
				ii_dataType = comboBoxDataType.SelectedIndex;
				readCode(ii_dataType,true);
				loadDw();
				comboBoxDataType.SelectedIndex = 1;
				ii_dataType = comboBoxDataType.SelectedIndex;
				readCode(ii_dataType,false);
				loadDw();
				comboBoxDataType.SelectedIndex = 2;
				ib_allLoad = false;

				for(int i = 1; i<8;i++){
					dw_list.Modify("t_bg" + (i).ToString() +".visible = '1'");
					if(i <4){
						dw_list.Modify("c_" + (i).ToString() +".visible = '1'");
					}
				}
			}
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// The original layout or the fit-to-one-A4 layout, chosen by radio button.
			if(radioButtonOriginal.Checked){
				dw_print.DataWindowObject = "dw_all_code_monthly_print";
			} else {
				dw_print.DataWindowObject = "dw_all_code_monthly_print2";
			}
			// Assigning DataWindowObject loads a fresh object, so the budget column visibility is
			// applied again, to dw_print and dw_list, after the assignment.
			radioButtonShowBudgetNo_CheckedChanged(radioButtonShowBudgetNo, EventArgs.Empty);


			// The print layouts hide or show t_bg1..t_bg4 and c_1..c_3 by type, the way the grid
			// does with its own set.
			if(comboBoxDataType.SelectedIndex < 2){
				for(int i = 1; i<5;i++){
					dw_print.Modify("t_bg" + (i).ToString() +".visible = '0'");
					if(i <4){
						dw_print.Modify("c_" + (i).ToString() +".visible = '0'");
					}
				}
			}else{
				for(int i = 1; i<5;i++){
					dw_print.Modify("t_bg" + (i).ToString() +".visible = '1'");
					if(i <4){
						dw_print.Modify("c_" + (i).ToString() +".visible = '1'");
					}
				}
			}

			// Commits any value still being edited in the grid before its rows are shared.
			dw_list.AcceptText();
			// dw_print shows dw_list's rows directly rather than a copy, until ShareDataOff below.
			dw_list.ShareData(dw_print);

			if(dw_list.RowCount == 0){
				System.Windows.Forms.MessageBox.Show("프린트할 자료가 없습니다.",
					FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning
					);
				return;
			}

			int li_year = comboBoxYear.SelectedIndex + 2005;
			dw_print.SetRedrawOn();
			dw_print.Refresh();
			// The title text is built from the selected year.
			dw_print.Modify("t_title.text = '< " + li_year.ToString() + " 년 합계 시산표 >'");

			
			if(oleDbConnection1.State == ConnectionState.Closed){
				oleDbConnection1.Open();
			}


			string ls_sql = " select ";
			ls_sql += "\t\tnuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tzalveNixInformation ";

			oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
			string ls_name = "";
			try{
				// ExecuteScalar returns the first column of the first row, the facility name; with
				// no row it returns null, ToString throws and the placeholder name is used.
				ls_name = oleDbCommand1.ExecuteScalar().ToString();
			}catch(Exception){
				ls_name = "보육시설명 미설정";
			}

			// A name made only of spaces also gets the placeholder.
			if(ls_name.Replace(" ","").Trim() == ""){
				ls_name = "보육시설명 미설정";
			}
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			ls_name = "보육시설 : " + ls_name ;
			dw_print.Modify("t_name.text = '"+ ls_name +"'");

			dw_print.Modify("datawindow.zoom = '90'");

			// Any exception from the print dialog is shown as a printer connection warning instead
			// of propagating.
			try{
				dw_print.PrintDialog();
			}catch(Exception){
				System.Windows.Forms.MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n프린터 전원 또는 케이블 연결을 확인해주십시오.",
					FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}

			// Ends the sharing started above.
			dw_list.ShareDataOff();
		}

		/// <summary>
		/// Runs on every activation, including the first display after Load, so returning to this
		/// form reloads and recomputes all sums from the database.
		/// </summary>
		private void FormAllCodeMonthly_Activated(object sender, System.EventArgs e)
		{
			if(comboBoxDataType.SelectedIndex < 2){
				ii_dataType = comboBoxDataType.SelectedIndex;
				readCode(ii_dataType,true);
				loadDw();
				for(int i = 1; i < 8; i++){
					dw_list.Modify("t_bg" + (i).ToString() +".visible = '0'");
					if(i <4){
						dw_list.Modify("c_" + (i).ToString() +".visible = '0'");
					}
				}
			} else {
				ib_allLoad = true;
				comboBoxDataType.SelectedIndex = 0;
				ii_dataType = comboBoxDataType.SelectedIndex;
				readCode(ii_dataType,true);
				loadDw();
				comboBoxDataType.SelectedIndex = 1;
				ii_dataType = comboBoxDataType.SelectedIndex;
				readCode(ii_dataType,false);
				loadDw();
				comboBoxDataType.SelectedIndex = 2;
				ib_allLoad = false;

				for(int i = 1; i<8;i++){
					dw_list.Modify("t_bg" + (i).ToString() +".visible = '1'");
					if(i <4){
						dw_list.Modify("c_" + (i).ToString() +".visible = '1'");
					}
				}
			}
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{

		}

		private void buttonModifyZoom_Click(object sender, System.EventArgs e)
		{
			// 리스트의 모든 라인수 * 모든 라인 높이 + 상단 라인 높이 + 머리글(타이틀) 높이 + 하단 라인 높이
			double ld_formHeight = dw_list.RowCount * 23 + 23 + 23;
			double ld_currentH = this.panel2.Height;

			// With 20 rows the layout height is 20 * 23 + 46 = 506; a 657-pixel panel2 gives 657 /
			// 506 * 100 ≈ 129.8, which Convert.ToInt32 rounds to 130.
			double ld_zoom = ld_currentH / ld_formHeight * 100;

			int li_zoom = Convert.ToInt32(ld_zoom);

			dw_list.Modify("datawindow.zoom = '" + li_zoom.ToString() + "'");
		}

        /// <summary>
        /// Wired only to the No button, but checking either button of the pair changes No's Checked
        /// state, so it runs both ways; buttonPrint_Click also calls it directly.
        /// </summary>
        private void radioButtonShowBudgetNo_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonShowBudgetNo.Checked)
            {
                // Hiding the budget column, its header and line widens the code text from 134 to
                // 218 to use the freed space; the else branch restores the narrower widths.
                dw_list.Modify("t_30.visible = '0'");
                dw_list.Modify("t_29.visible = '0'");
                dw_list.Modify("l_5.visible = '0'");
                dw_list.Modify("budget.visible = '0'");
                dw_list.Modify("scodetext_t.width = '218'");
                dw_list.Modify("t_3.width = '222'");
                dw_list.Modify("scodetext.width = '212'");

                // The print layouts use l_55 where the grid uses t_29 and set no t_3 width.
                dw_print.Modify("t_30.visible = '0'");
                dw_print.Modify("l_55.visible = '0'");
                dw_print.Modify("l_5.visible = '0'");
                dw_print.Modify("budget.visible = '0'");
                dw_print.Modify("scodetext_t.width = '218'");
                dw_print.Modify("scodetext.width = '215'");
            }
            else
            {
                dw_list.Modify("t_30.visible = '1'");
                dw_list.Modify("t_29.visible = '1'");
                dw_list.Modify("l_5.visible = '1'");
                dw_list.Modify("budget.visible = '1'");
                dw_list.Modify("scodetext_t.width = '134'");
                dw_list.Modify("t_3.width = '138'");
                dw_list.Modify("scodetext.width = '132'");

                dw_print.Modify("t_30.visible = '1'");
                dw_print.Modify("l_55.visible = '1'");
                dw_print.Modify("l_5.visible = '1'");
                dw_print.Modify("budget.visible = '1'");
                dw_print.Modify("scodetext_t.width = '134'");
                dw_print.Modify("scodetext.width = '132'");
            }

        }
	}
}
