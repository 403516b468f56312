/*
 * Lets the user edit, save, print, export and delete one supplementary budget round, either
 * revenue or expenditure, for a chosen year. Code rows are rebuilt from codeTable by readCode, and
 * loadDw then fills each row's amount, basis text and previous amount from the database. The
 * shared state is ii_dataType, which picks the income or output tables; ii_budgetStep, the
 * one-based round; and the year combo, whose index plus 2005 gives the year. Year, type and round
 * changes, activation and save all call readCode and then loadDw, in that order, because loadDw
 * needs the rows readCode inserts. Every query binds FormZalveNixMain.is_password as the noteid
 * parameter and adds FormZalveNixMain.is_postfix to the table names.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.Data;
	using Sybase.DataWindow;


	/// <summary>
	///    FormBudgetAddOutput에 대한 요약 설명입니다.
	/// </summary>
	public class FormBudgetAddOutput : System.Windows.Forms.Form
	{
		/// <summary>
		/// 0 selects the budgetAdd/budget Income tables and any other value the Output tables, in
		/// every query of the form.
		/// </summary>
		private int ii_dataType = 0;
		private int ii_budgetIncome = 0;
		/// <summary>
		/// Unit read from zalveNixInformation.budgetBaseMoney on activation or reload; 1000
		/// switches the unit label to thousands, any other value to plain won.
		/// </summary>
		private int ii_budgetBase = 0;
		/// <summary>
		/// One-based supplementary round: the step combo's index plus one, so index 0 is round 1
		/// and index 4 is round 5.
		/// </summary>
		private int ii_budgetStep = 0;
		private Boolean ib_outputBudgetChk = false;

		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Button buttonCalcul;
		private System.Windows.Forms.ComboBox comboBoxDataType;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.Button buttonMemoFromBasicBudget;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button buttonExcel;
		private System.Windows.Forms.Label labelBudgetBase;
		private System.Windows.Forms.Button buttonDeleteAll;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBoxBudgetStep;
		/// <summary>
		/// Print layout that is never edited directly; buttonPrint_Click and batchPrint point it at
		/// dw_list's rows through ShareData before printing.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_print;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.RadioButton radioButtonLandscape;
		private System.Windows.Forms.RadioButton radioButtonVertical;

		/// <summary>
		///    필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		///    디자인 지원에 필요한 생성자입니다.
		/// </summary>
		public FormBudgetAddOutput()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// The .pbl library holding the DataWindow objects is expected beside the executable.
			string ls_apppath = Application.StartupPath;

			oleDbConnection1.ConnectionString=FormZalveNixMain.is_cs;

			dw_list.LibraryList= ls_apppath + "\\zalvenix.pbl";
			dw_list.DataWindowObject="dw_budgetAdd";

			dw_print.LibraryList= ls_apppath + "\\zalvenix.pbl";
			dw_print.DataWindowObject="dw_printbudgetAdd";


		}

		/// <summary>
		/// Opens the form already set to a data type, 0 for revenue or 1 for expenditure, and
		/// starts at round 1.
		/// </summary>
		public FormBudgetAddOutput(int ai_dataType)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();


			string ls_apppath = Application.StartupPath;

			oleDbConnection1.ConnectionString=FormZalveNixMain.is_cs;

			dw_list.LibraryList= ls_apppath + "\\zalvenix.pbl";
			dw_list.DataWindowObject="dw_budgetadd";


			// Assigned before the combo is set so the title and save-button text below follow the
			// requested type.
			ii_dataType = ai_dataType;

			comboBoxDataType.SelectedIndex = ai_dataType;

			if(ii_dataType==0)
			{
				this.Text = "추가경정 세입예산서";
				buttonSave.Text = "추가경정 세입예산 저장";
			} else
			{
				int li_year = comboBoxYear.SelectedIndex;
				this.Text = "추가경정 세출예산서";
				buttonSave.Text = "추가경정 세출예산 저장";
			}

			// Round 1 is the first supplementary round, whose previous amounts come from the base
			// budget tables in loadDw.
			ii_budgetStep = 1;
			comboBoxBudgetStep.SelectedIndex = 0;

			dw_print.LibraryList= ls_apppath + "\\zalvenix.pbl";
			dw_print.DataWindowObject="dw_printbudgetAdd";
		}

		/// <summary>
		///    사용되고 있는 모든 리소스를 청리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed when called from Dispose; the base form handles
			// the rest.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		///    디자이너 지원에 필요한 메서드입니다.
		///    이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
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
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_budgetadd";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(1012, 556);
			this.dw_list.TabIndex = 2;
			this.dw_list.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
			// 
			// buttonDeleteAll
			// 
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
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.dateTimePicker1.Location = new System.Drawing.Point(435, 12);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(116, 21);
			this.dateTimePicker1.TabIndex = 18;
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Location = new System.Drawing.Point(368, 14);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(62, 14);
			this.label3.TabIndex = 17;
			this.label3.Text = "추경일자 :";
			// 
			// comboBoxBudgetStep
			// 
			this.comboBoxBudgetStep.Cursor = System.Windows.Forms.Cursors.Hand;
			this.comboBoxBudgetStep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBudgetStep.Items.AddRange(new object[] {
																	"1 차 예산 추경",
																	"2 차 예산 추경",
																	"3 차 예산 추경",
																	"4 차 예산 추경",
																	"5 차 예산 추경"});
			this.comboBoxBudgetStep.Location = new System.Drawing.Point(209, 10);
			this.comboBoxBudgetStep.Name = "comboBoxBudgetStep";
			this.comboBoxBudgetStep.Size = new System.Drawing.Size(134, 20);
			this.comboBoxBudgetStep.TabIndex = 16;
			this.comboBoxBudgetStep.SelectedIndexChanged += new System.EventHandler(this.comboBoxBudgetStep_SelectedIndexChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonExcel.Location = new System.Drawing.Point(429, 38);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(83, 22);
			this.buttonExcel.TabIndex = 9;
			this.buttonExcel.Text = "엑셀로 저장";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonMemoFromBasicBudget
			// 
			this.buttonMemoFromBasicBudget.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonMemoFromBasicBudget.Location = new System.Drawing.Point(514, 38);
			this.buttonMemoFromBasicBudget.Name = "buttonMemoFromBasicBudget";
			this.buttonMemoFromBasicBudget.Size = new System.Drawing.Size(264, 22);
			this.buttonMemoFromBasicBudget.TabIndex = 8;
			this.buttonMemoFromBasicBudget.Text = "기정 예산서의 금액과 산출 기초를 가져오기";
			this.buttonMemoFromBasicBudget.Click += new System.EventHandler(this.buttonMemoFromBasicBudget_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(174, 38);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(85, 22);
			this.buttonPrint.TabIndex = 7;
			this.buttonPrint.Text = "인쇄";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// comboBoxDataType
			// 
			this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDataType.Items.AddRange(new object[] {
																  "추가경정 세입예산",
																  "추가경정 세출예산"});
			this.comboBoxDataType.Location = new System.Drawing.Point(79, 10);
			this.comboBoxDataType.Name = "comboBoxDataType";
			this.comboBoxDataType.Size = new System.Drawing.Size(129, 20);
			this.comboBoxDataType.TabIndex = 6;
			this.comboBoxDataType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataType_SelectedIndexChanged);
			// 
			// buttonCalcul
			// 
			this.buttonCalcul.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonCalcul.Location = new System.Drawing.Point(373, 38);
			this.buttonCalcul.Name = "buttonCalcul";
			this.buttonCalcul.Size = new System.Drawing.Size(53, 22);
			this.buttonCalcul.TabIndex = 4;
			this.buttonCalcul.Text = "계산기";
			this.buttonCalcul.Click += new System.EventHandler(this.buttonCalcul_Click);
			// 
			// labelBudgetBase
			// 
			this.labelBudgetBase.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelBudgetBase.Location = new System.Drawing.Point(840, 43);
			this.labelBudgetBase.Name = "labelBudgetBase";
			this.labelBudgetBase.Size = new System.Drawing.Size(132, 18);
			this.labelBudgetBase.TabIndex = 2;
			this.labelBudgetBase.Text = "(단위 금액 : 1,000 원)";
			this.labelBudgetBase.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
			this.comboBoxYear.Location = new System.Drawing.Point(9, 10);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
			this.comboBoxYear.TabIndex = 1;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.BackColor = System.Drawing.Color.Tomato;
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSave.ForeColor = System.Drawing.Color.White;
			this.buttonSave.Location = new System.Drawing.Point(828, 10);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(144, 22);
			this.buttonSave.TabIndex = 0;
			this.buttonSave.Text = "추가경정 세입예산 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label2.ForeColor = System.Drawing.Color.MediumBlue;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(1008, 22);
			this.label2.TabIndex = 3;
			this.label2.Text = "산출기초란에서 내용을 입력하실때 키보드의 [엔터] 키를 누르시면 입력 공간이 자동 확장됩니다 (마우" +
				"스로 입력 줄 사이의 가로선을 이동시켜 입력 공간을 확장할수도 있습니다)";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = "추가경정세입예산서";
			this.saveFileDialog1.Filter = "엑셀파일|*.xls";
			// 
			// dw_print
			// 
			this.dw_print.DataWindowObject = "dw_budgetadd";
			this.dw_print.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_print.Location = new System.Drawing.Point(473, 332);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_print.Size = new System.Drawing.Size(259, 114);
			this.dw_print.TabIndex = 5;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.radioButtonLandscape);
			this.panel1.Controls.Add(this.radioButtonVertical);
			this.panel1.Controls.Add(this.comboBoxDataType);
			this.panel1.Controls.Add(this.labelBudgetBase);
			this.panel1.Controls.Add(this.buttonDeleteAll);
			this.panel1.Controls.Add(this.dateTimePicker1);
			this.panel1.Controls.Add(this.buttonCalcul);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.comboBoxBudgetStep);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.buttonMemoFromBasicBudget);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1012, 72);
			this.panel1.TabIndex = 6;
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 628);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1012, 26);
			this.panel2.TabIndex = 7;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.dw_list);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 72);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1012, 556);
			this.panel3.TabIndex = 8;
			// 
			// radioButtonLandscape
			// 
			this.radioButtonLandscape.Location = new System.Drawing.Point(91, 38);
			this.radioButtonLandscape.Name = "radioButtonLandscape";
			this.radioButtonLandscape.Size = new System.Drawing.Size(84, 24);
			this.radioButtonLandscape.TabIndex = 23;
			this.radioButtonLandscape.Text = "가로 출력";
			// 
			// radioButtonVertical
			// 
			this.radioButtonVertical.Checked = true;
			this.radioButtonVertical.Location = new System.Drawing.Point(7, 38);
			this.radioButtonVertical.Name = "radioButtonVertical";
			this.radioButtonVertical.Size = new System.Drawing.Size(78, 24);
			this.radioButtonVertical.TabIndex = 22;
			this.radioButtonVertical.TabStop = true;
			this.radioButtonVertical.Text = "세로 출력";
			// 
			// FormBudgetAddOutput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1012, 654);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dw_print);
			this.Name = "FormBudgetAddOutput";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "세출 예산서";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormBudgetInput_Load);
			this.Activated += new System.EventHandler(this.FormBudgetAddOutput_Activated);
			this.Deactivate += new System.EventHandler(this.FormBudgetAddOutput_Deactivate);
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
		/// Wired to the save button, and also called from Deactivate when the user agrees to save
		/// pending edits.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			saveBudgetIncome();
		}

		/// <summary>
		/// Enter commits the cell being edited, so the typed value reaches the buffer before
		/// EditChanged or a save reads it.
		/// </summary>
		private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==System.Windows.Forms.Keys.Enter)
			{
			    dw_list.AcceptText();
			}
		}


		/// <summary>
		/// Selecting the current year fires comboBoxYear_SelectedIndexChanged, which performs the
		/// first full load; for 2024 the index is 2024 - 2005 = 19.
		/// </summary>
		private void FormBudgetInput_Load(object sender, System.EventArgs e)
		{
			comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
		}


		/// <summary>
		/// Fills the rows built by readCode with this round's amounts and basis text, the previous
		/// round's amounts and the difference, and sets the picker to the round's stored date. It
		/// must run after readCode and leaves the grid unmodified.
		/// </summary>
		private void loadDw()
		{
			string ls_sql="";
			int 	li_year=comboBoxYear.SelectedIndex + 2005;
			int	li_budget=0;
			int	li_budgetIncrease=0;
			int	li_prevBudget=0;

			// Several methods share this connection and close it when they finish, so each one
			// opens it again only when it is closed.
			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			// Reads the stored date of the current round; ExecuteScalar returns the first row's
			// value when several rows match.
			ls_sql = " select ";
			ls_sql+= "		budgetDate ";
			ls_sql+= "	from ";
			if(ii_dataType==0)
			{
			    ls_sql+= "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
			} else
			{
			    ls_sql+= "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			ls_sql+= "	where ";
			ls_sql+= "		budgetYear = " + li_year.ToString();
			ls_sql+= "		and noteid = ?";
			ls_sql+= "		and budgetStep = " + ii_budgetStep.ToString();

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );
			// OleDb parameters are positional, so each Add must follow the order of the ? marks in
			// the SQL.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");

			string ls_budgetDate = "";
			try
			{
			    // No matching row makes ExecuteScalar return null, so ToString throws and the
			    // catch leaves the date empty.
			    ls_budgetDate=oleDbCommand1.ExecuteScalar().ToString();
			} catch (System.Exception)
			{
				ls_budgetDate = "";
			}

			// With no stored date, today's date is built as yyyyMMdd.
			if(ls_budgetDate.Trim()=="")
			{
				ls_budgetDate=System.DateTime.Now.Year.ToString()+System.DateTime.Now.Month.ToString();

				// A one-digit month gives five characters, which get a zero added: 2024 and March
				// gives "20243", then "202403"; day 7 then adds "07", making "20240307".
				if(ls_budgetDate.Length==5)
				{
				    ls_budgetDate = System.DateTime.Now.Year.ToString() + "0" + System.DateTime.Now.Month.ToString();
				}

				if(System.DateTime.Now.Day < 10)
				{
				    ls_budgetDate = ls_budgetDate + "0" + System.DateTime.Now.Day.ToString();
				} else
				{
					ls_budgetDate = ls_budgetDate + System.DateTime.Now.Day.ToString();
				}
			}

			oleDbCommand1.Dispose();

			// The date string must have at least eight characters in year, month, day order, which
			// the fallback above always produces.
			dateTimePicker1.Value =new System.DateTime(Convert.ToInt32(ls_budgetDate.Substring(0,4)),
			                                           Convert.ToInt32(ls_budgetDate.Substring(4,2)),
													   Convert.ToInt32(ls_budgetDate.Substring(6,2)));

			// DataWindow rows are numbered from 1, so the loop runs from 1 to RowCount inclusive.
			for(int i=1; i< dw_list.RowCount+1; i++)
			{
				// Clears the row first so a code with no stored amount shows zero and an empty
				// basis instead of leftover values.
				dw_list.SetItemDouble(i,"budget",0);
				dw_list.SetItemDouble(i,"prevBudget",0);
				dw_list.SetItemDouble(i,"increase", 0);
				dw_list.SetItemString(i,"budgetproof", "");

				// Loads this round's own record for the row's sCode from the add table.
				ls_sql = " select ";
				ls_sql+= "		biindex, budget, budgetProof, budgetDate ";
				ls_sql+= "	from ";
				if(ii_dataType==0)
				{
					ls_sql+= "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
				} else
				{
				    ls_sql+= "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
				}
				ls_sql+= "	where ";
				ls_sql+= "		sCode = ? ";
				ls_sql+= "		and budgetYear = " + li_year.ToString();
				ls_sql+= "		and noteid = ?";
				ls_sql+= "		and budgetStep = " + ii_budgetStep.ToString();

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );
				oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i,"sCode") ?? "");
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
				System.Data.OleDb.OleDbDataReader oleDbDataReader1;
				oleDbDataReader1=oleDbCommand1.ExecuteReader();

				li_budget=0;
				li_budgetIncrease=0;
				li_prevBudget=0;

				// When several records share an sCode, the basis and biindex are set on each pass
				// and the last record's amount is kept.
				while(oleDbDataReader1.Read())
				{
					dw_list.SetItemDouble(i,"biindex",Convert.ToDouble(oleDbDataReader1.GetInt32(0)));
					dw_list.SetItemString(i,"budgetProof", oleDbDataReader1.GetString(2));

					// biindex stays null for codes with no record, and saveBudgetIncome uses that
					// to choose insert over update.
					li_budget = oleDbDataReader1.GetInt32(1);
				}
				oleDbDataReader1.Close();
				oleDbCommand1.Dispose();


				// The previous amount for round 1 is the base budget total; for later rounds it is
				// the preceding round's amount.
				int  li_prevStep = ii_budgetStep - 1;
				bool lb_sCodeParam = false;

				if(li_prevStep == 0)
				{
					ls_sql = " select ";
					ls_sql+= "		sum(budget) ";
					ls_sql+= "	from ";
					if(ii_dataType==0)
					{
					    ls_sql+= "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
					} else
					{
				        ls_sql+= "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
					ls_sql+= "	where ";

					// For the year 2012 only, rows with sCode 132 to 135 read the base budget
					// under different codes, and 132 adds three codes together. These branches use
					// literal codes, so no sCode parameter is bound.
					if(li_year == 2012)
					{
						if(dw_list.GetItemString(i,"sCode")=="132")
						{
							ls_sql+= "		(sCode = '132' or sCode = '133' or sCode = '134') ";
						}
						else if(dw_list.GetItemString(i,"sCode")=="133")
						{
							ls_sql+= "		sCode = '135' ";
						}
						else if(dw_list.GetItemString(i,"sCode")=="134")
						{
							ls_sql+= "		sCode = '136' ";
						}
						else if(dw_list.GetItemString(i,"sCode")=="135")
						{
							ls_sql+= "		sCode = '137' ";
						}
						else
						{
							// lb_sCodeParam records that the query has an sCode placeholder, so
							// the matching parameter is added below.
							ls_sql+= "		sCode = ? ";
							lb_sCodeParam = true;
						}
						
					}
					else
					{
						ls_sql+= "		sCode = ? ";
						lb_sCodeParam = true;
					}
					
					ls_sql+= "		and budgetYear = " + li_year.ToString();
					ls_sql+= "		and noteid = ?";
				} else
				{
					// Reads the same sCode from the preceding round, for example round 2 when
					// round 3 is loaded.
					ls_sql = " select ";
					ls_sql+= "		budget ";
					ls_sql+= "	from ";
					if(ii_dataType==0)
					{
					    ls_sql+= "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					} else
					{
				        ls_sql+= "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					}

					ls_sql+= "	where ";
					ls_sql+= "		budgetYear = " + li_year.ToString();
					ls_sql+= "		and noteid = ?";

					ls_sql+= "		and sCode = ? ";
					ls_sql+= "		and budgetStep = " + li_prevStep.ToString();
				}

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );

				// The parameter order differs between branches because the step-0 SQL puts sCode
				// before noteid and the later-round SQL puts noteid first.
				if(li_prevStep == 0)
				{
					if(lb_sCodeParam) oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i,"sCode") ?? "");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
				} else
				{
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
					oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i,"sCode") ?? "");
				}

				try
				{
				    // A SUM over no rows returns DBNull, which Convert.ToInt32 rejects; the catch
				    // turns that and any other failure into 0.
				    li_prevBudget=Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(System.Exception e)
				{
					string ls_error=e.Message;
					li_prevBudget=0;
				}

				oleDbCommand1.Dispose();

				// A negative stored amount gives an increase of zero; otherwise the difference is
				// kept.
				if(li_budget >= 0)
				{
					li_budgetIncrease=li_budget - li_prevBudget;

					if(li_budgetIncrease<0)
					{
						// "increase" holds the absolute difference and "realincrease" the signed
						// one: an amount of 500 against a previous 800 gives increase 300 and
						// realincrease -300.
						dw_list.SetItemDouble(i,"increase",(-1)*li_budgetIncrease);
					} else
					{
						dw_list.SetItemDouble(i,"increase",li_budgetIncrease);
					}

				} else
				{
					li_budgetIncrease=0;
					dw_list.SetItemDouble(i,"increase",li_budgetIncrease);
				}

				dw_list.SetItemDouble(i,"realincrease", li_budgetIncrease);
				dw_list.SetItemDouble(i,"prevbudget",li_prevBudget);
				dw_list.SetItemDouble(i,"budget",li_budget);
			}



			oleDbConnection1.Close();
			// Clearing the update flags after filling makes ModifiedCount zero, so Activated can
			// reload later and Deactivate does not ask to save loaded values.
			dw_list.ResetUpdateStatus();
		}



		/// <summary>
		/// Rebuilds dw_list with one row per detail code of the given type, ordered by LCode, MCode
		/// and SCode. It first collects the L and M code names into parallel lists for the lookups.
		/// The code set version follows the year: before 2010 it uses '2009', 2010 and 2011 use
		/// '2010', and 2012 or later use '2012'.
		/// </summary>
		public void readCode(int ai_dataType)
		{
			string ls_sql;
			string ls_code;
			string ls_codetext;
			string ls_subCode;

			int	li_row=0;
			int	li_searchRow=0;
			int	li_year=comboBoxYear.SelectedIndex + 2005;

			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			//code 불러오기
			ArrayList codeList = new ArrayList();
			ArrayList codeNameList = new ArrayList();


			// Names of the L-level codes; revenue and expenditure are told apart by string ranges
			// of ACode.
			ls_sql = " select ";
			ls_sql+= "		LCode, LCodeText ";
			ls_sql+= " from ";
			ls_sql+= "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql+= "	where ";
			ls_sql+= "		noteid = ? and ";

			if(li_year < 2010)
			{
			   ls_sql+= "		c_year = '2009' and ";
			} else if(li_year < 2012)
			{
			   ls_sql+= "		c_year = '2010' and ";
			} else
			{
			   ls_sql+= "		c_year = '2012' and ";
			}

			if(ai_dataType==0)
			{
				ls_sql+= "		ACode between '100' and '199' ";
			} else
			{
				ls_sql+= "		ACode between '2000' and '2999' ";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			System.Data.OleDb.OleDbDataReader oleDbDataReader1;
			oleDbDataReader1=oleDbCommand1.ExecuteReader();

			while(oleDbDataReader1.Read())
			{
				// Codes with a blank name are skipped, so their rows later show the placeholder
				// text.
				if(oleDbDataReader1.GetString(1).Trim().Length>0)
				{
					codeList.Add(oleDbDataReader1.GetString(0));
					codeNameList.Add(oleDbDataReader1.GetString(1));
				}
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql+= "		MCode, MCodeText ";
			ls_sql+= " from ";
			ls_sql+= "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql+= "	where ";
			ls_sql+= "		noteid = ? and ";
			if(li_year < 2010)
			{
			   ls_sql+= "		c_year = '2009' and ";
			} else if(li_year < 2012)
			{
			   ls_sql+= "		c_year = '2010' and ";
			} else
			{
			   ls_sql+= "		c_year = '2012' and ";
			}
			// M-level names go into the same two lists, so IndexOf below returns the first match
			// across both levels.
			ls_sql+="		MCode <> '999' ";
			if(ai_dataType==0)
			{
				ls_sql+= "		and ACode between '10000' and '19999'";
			} else
			{
				ls_sql+= "		and ACode between '2000000' and '2999999'";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			oleDbDataReader1=oleDbCommand1.ExecuteReader();

			while(oleDbDataReader1.Read())
			{
				if(oleDbDataReader1.GetString(1).Trim().Length>0)
				{
					codeList.Add(oleDbDataReader1.GetString(0));
					codeNameList.Add(oleDbDataReader1.GetString(1));
				}
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql+= "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
			ls_sql+= " from ";
			ls_sql+= "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql+= "	where ";
			ls_sql+= "		noteid = ? and ";
			if(li_year < 2010)
			{
			   ls_sql+= "		c_year = '2009' and ";
			} else if(li_year < 2012)
			{
			   ls_sql+= "		c_year = '2010' and ";
			} else
			{
			   ls_sql+= "		c_year = '2012' and ";
			}

			// The detail query filters on type '1' for revenue and '2' for expenditure, and leaves
			// out sCode '999'.
			if(ai_dataType==0)
			{
				ls_sql+= "		type = '1' ";
			} else
			{
				ls_sql+= "		type = '2' ";
			}

			ls_sql+= "		and sCode <> '999' ";
			ls_sql+= "	order by LCode asc, MCode asc, SCode asc ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			oleDbDataReader1=oleDbCommand1.ExecuteReader();

			// Reset drops every existing row, including unsaved edits, before the rows are
			// rebuilt.
			dw_list.Reset();

			while(oleDbDataReader1.Read())
			{
				// InsertRow(0) adds the new row after the last one, so the grid keeps the query's
				// sort order.
				li_row = dw_list.InsertRow(0);
				dw_list.SetItemString(li_row,"acode",oleDbDataReader1.GetString(0));
				dw_list.SetItemString(li_row,"lcode",oleDbDataReader1.GetString(1));

				ls_code=oleDbDataReader1.GetString(1);
				li_searchRow = codeList.IndexOf(ls_code);

				// A code missing from the name lists shows the placeholder text in place of a
				// name.
				ls_codetext = li_searchRow >= 0 ? (string)codeNameList[li_searchRow] : "내용없음";
				dw_list.SetItemString(li_row,"lcodetext",oleDbDataReader1.GetString(1)+ " " +ls_codetext);

				ls_code=oleDbDataReader1.GetString(3);
				li_searchRow = codeList.IndexOf(ls_code);

				// For M codes a missing name gives index -1; the ArrayList indexer throws, and the
				// catch supplies the same placeholder.
				try
				{
				    ls_codetext=(string)codeNameList[li_searchRow];
				} catch (System.Exception e)
				{
					string ls_error=e.Message;
				    ls_codetext="내용없음";
				}
				
				dw_list.SetItemString(li_row,"mcode",oleDbDataReader1.GetString(3));
				dw_list.SetItemString(li_row,"mcodetext",oleDbDataReader1.GetString(3)+ " " +ls_codetext);
				dw_list.SetItemString(li_row,"scode",oleDbDataReader1.GetString(5));
				dw_list.SetItemString(li_row,"scodetext",oleDbDataReader1.GetString(5) + " " + oleDbDataReader1.GetString(6));

				ls_subCode=dw_list.GetItemString(li_row,"lcode");
				ls_subCode=dw_list.GetItemString(li_row,"mcode");
			}

			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();
		}

		/// <summary>
		/// A new year always starts at round 1 and rebuilds the grid.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// If the index actually changes, the round handler also rebuilds the grid before the
			// rebuild below.
			comboBoxBudgetStep.SelectedIndex = 0;
			readCode(ii_dataType);
			loadDw();
		}

		/// <summary>
		/// Marks the edited row with status "U" in its row_status column.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			dw_list.SetItemString(dw_list.CurrentRow,"row_status","U");
		}

		/// <summary>
		/// Writes every row of the current round: rows with a biindex are updated and the others
		/// are inserted. The date picker gives the yyyyMMdd date. When all amounts add up to zero
		/// the save is refused, and after a save the grid is rebuilt from the database.
		/// </summary>
		private void saveBudgetIncome()
		{
			string ls_sql="";
			int i;
			int	li_year=comboBoxYear.SelectedIndex + 2005;
			double ll_amount = 0;
			// Commits the cell still being edited so its value is included in the total and the
			// save.
			dw_list.AcceptText();

			for(i=1; i< dw_list.RowCount+1; i++)
			{
				ll_amount += dw_list.GetItemDouble(i,"budget");
			}

			// A zero total is refused; removing a round is left to the delete button.
			if(ll_amount==0)
			{
				MessageBox.Show("추경이 전부 0 원인 상태에서는 저장할 수 없습니다.\r\n\r\n" +
								"전체 삭제를 원하시는 경우는 [현재 추경 완전 삭제] 버튼을 클릭해주십시오.", 
								FormZalveNixMain.is_ezTitle, 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Warning);
				return;
			}


			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			for(i=1; i< dw_list.RowCount+1; i++)
			{
				// Builds the same yyyyMMdd string as loadDw, taken from the picker; for example
				// 2024-11-05 gives "202411" and then "20241105".
				string ls_budgetDate=dateTimePicker1.Value.Year.ToString()+dateTimePicker1.Value.Month.ToString();

				if(ls_budgetDate.Length==5)
				{
					ls_budgetDate=dateTimePicker1.Value.Year.ToString()+"0"+dateTimePicker1.Value.Month.ToString();
				}

				if(dateTimePicker1.Value.Day < 10)
				{
					ls_budgetDate = ls_budgetDate + "0" + dateTimePicker1.Value.Day.ToString();
				} else
				{
					ls_budgetDate = ls_budgetDate + dateTimePicker1.Value.Day.ToString();
				}


				// A non-null biindex means loadDw found a stored record for this code, so that
				// record is updated by its key.
				if(!dw_list.IsItemNull(i,"biindex")) 
				{
					ls_sql = " update ";

					if(ii_dataType == 0)
					{
						ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					} else
					{
					    ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					}

					ls_sql += " set ";
					ls_sql += "		sCode = ?, ";
					ls_sql += "		budget = ?, ";
					ls_sql += "		budgetProof = ?, ";
					ls_sql += "		budgetYear = ?, ";
					ls_sql += "		budgetDate = ? ";
					ls_sql += " where ";
					// The update does not touch noteid or budgetStep; those are set only when a
					// record is inserted.
					ls_sql += "		biindex = " + dw_list.GetItemDouble(i,"biindex").ToString() ;

					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i,"sCode"));
					oleDbCommand1.Parameters.Add("budget",dw_list.GetItemDouble(i,"budget"));
					oleDbCommand1.Parameters.Add("budgetProof",dw_list.GetItemString(i,"budgetProof"));
					oleDbCommand1.Parameters.Add("budgetYear",li_year.ToString());
					oleDbCommand1.Parameters.Add("budgetDate", ls_budgetDate);

					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();

				} else
				{
					// New records store the current round and noteid, so loadDw and deleteBudget
					// can find them later.
					ls_sql = " insert ";
					ls_sql += " into ";
					if(ii_dataType == 0)
					{
						ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					} else
					{
						ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
					ls_sql += "		(sCode, budget, budgetProof, budgetYear, noteid, budgetStep, budgetDate) ";
					ls_sql += " values ";
					ls_sql += "		(?, ?, ?, ?, ?, ?, ?) ";
					
					oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
					oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i,"sCode"));
					oleDbCommand1.Parameters.Add("budget",dw_list.GetItemDouble(i,"budget"));
					oleDbCommand1.Parameters.Add("budgetProof",dw_list.GetItemString(i,"budgetProof"));
					oleDbCommand1.Parameters.Add("budgetYear",li_year.ToString());
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("budgetStep",ii_budgetStep);
					oleDbCommand1.Parameters.Add("budgetDate", ls_budgetDate);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}

			oleDbConnection1.Close();
			dw_list.ResetUpdateStatus();
			// Rebuilding reloads biindex for the newly inserted rows, so the next save updates
			// them rather than inserting them again.
			readCode(ii_dataType);
			loadDw();

			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Recalculates the row's increase columns while its amount is typed, with the same
		/// absolute and signed split that loadDw uses.
		/// </summary>
		private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
		{
			if(e.ColumnName=="budget")
			{
				// Commits the edit so GetItemDouble below returns the typed amount and not the
				// previous buffer value.
				dw_list.AcceptText();

				int li_year=comboBoxYear.SelectedIndex + 2005;
				int li_budgetNew=System.Convert.ToInt32( dw_list.GetItemDouble(e.RowNumber,"budget") );
				int li_budgetPrev=0;

				int li_budgetIncrease=0;

				li_year=comboBoxYear.SelectedIndex + 2005;
				li_budgetPrev=System.Convert.ToInt32(dw_list.GetItemDouble(e.RowNumber,"prevBudget") );

				// Compares against prevBudget filled in by loadDw; the amounts are cut to int
				// before subtracting.
				li_budgetIncrease = li_budgetNew - li_budgetPrev;

				if(li_budgetIncrease<0)
				{
					dw_list.SetItemDouble(e.RowNumber,"increase",(-1)*li_budgetIncrease);
				} else
				{
					dw_list.SetItemDouble(e.RowNumber,"increase",li_budgetIncrease);
				}

				dw_list.SetItemDouble(e.RowNumber,"realincrease",li_budgetIncrease);
			}
		}

		private void buttonCalcul_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("calc.exe");
		}

		/// <summary>
		/// Switching between revenue and expenditure resets to round 1 and rebuilds the grid from
		/// the matching tables.
		/// </summary>
		private void comboBoxDataType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			comboBoxBudgetStep.SelectedIndex = 0;

			// The combo index is used directly as the type flag: 0 for revenue, 1 for expenditure.
			ii_dataType = comboBoxDataType.SelectedIndex;

			if(ii_dataType==0)
			{
				this.Text = "추가경정 세입예산서";
				buttonSave.Text = "추가경정 세입예산 저장";
			} else
			{
				int li_year = comboBoxYear.SelectedIndex;
				this.Text = "추가경정 세출예산서";
				buttonSave.Text = "추가경정 세출예산 저장";
			}

			readCode(ii_dataType);
			loadDw();
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Prints the grid's current rows, including unsaved edits, through dw_print, with a title
		/// made from the year and round.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			int li_year=comboBoxYear.SelectedIndex + 2005;
			int li_budgetStep = comboBoxBudgetStep.SelectedIndex + 1;
			dw_list.AcceptText();

			// The radio buttons choose the portrait layout or the wide landscape layout.
			if(radioButtonVertical.Checked)
			{
				dw_print.DataWindowObject="dw_printbudgetAdd";
			} else
			{
				dw_print.DataWindowObject="dw_printbudgetAdd_wide";
			}

			// ShareData makes dw_print show dw_list's rows without querying again.
			dw_list.ShareData(dw_print);
			double pdl_ptWidth=720;
			double pdl_dwWidth=986;
			// Scales the layout's 986 width to a 720 print width: 720 / 986 * 100 is about 73.02,
			// which rounds to a zoom of 73.
			double db_per = pdl_ptWidth / pdl_dwWidth * 100;

			int zoom = Convert.ToInt32(db_per);
			dw_print.Modify("Datawindow.zoom='" + zoom.ToString() + "'");

			if(ii_dataType==0)
			{
				dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_budgetStep.ToString() + " 차 추가 경정 세입 예산서'");
			} else
			{
				dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_budgetStep.ToString() + " 차 추가 경정 세출 예산서'");
			}

			try
			{
				// Any exception from the print dialog is reported as a printer connection or power
				// problem.
				dw_print.PrintDialog();
			}
			catch(System.Exception)
			{
				MessageBox.Show("프린터 케이블 연결 또는 전원 상태에 문제가 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// After a yes/no confirmation, copies the base budget's basis text and amount into the
		/// grid rows with the same sCode. Nothing is written to the database until the user saves.
		/// </summary>
		private void buttonMemoFromBasicBudget_Click(object sender, System.EventArgs e)
		{
			int li_year=comboBoxYear.SelectedIndex + 2005;
			int	li_row=0;
			DialogResult result;

			result = MessageBox.Show(li_year.ToString() + " 년도 기정 예산의 산출 기초를 불러오시겠습니까?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo,MessageBoxIcon.Question);

			if(result==DialogResult.No)
			{
				return;
			}

			string ls_sql = "";

			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql+= "		budgetProof, sCode, budget ";
			ls_sql+= "	from ";
			if(ii_dataType==0)
			{
				ls_sql+= "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			} else
			{
				ls_sql+= "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			ls_sql+= "	where ";
			ls_sql+= "		budgetYear = " + li_year.ToString();
			ls_sql+= "		and noteid = ?";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			System.Data.OleDb.OleDbDataReader oleDbDataReader1;
			oleDbDataReader1=oleDbCommand1.ExecuteReader();
			while(oleDbDataReader1.Read())
			{
				// FindRow returns 0 when no row has that code, so base records with no matching
				// row are ignored.
				li_row = dw_list.FindRow("scode = '" + oleDbDataReader1.GetString(1) + "'", 0, dw_list.RowCount+1);
				if(li_row > 0)
				{
					dw_list.SetItemString(li_row,"budgetProof",oleDbDataReader1.GetString(0));
					dw_list.SetItemDouble(li_row,"budget",oleDbDataReader1.GetInt32(2));
				}
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			MessageBox.Show("산출 기초를 불러왔습니다.\r\n\r\n금액과 내용을 편집 후 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			dw_list.AcceptText();

			if(comboBoxDataType.SelectedIndex==0)
			{
				saveFileDialog1.FileName="추가경정세입예산서";
			} else
			{
				saveFileDialog1.FileName="추가경정세출예산서";
			}


			// Cancelling the dialog or giving an empty file name ends the export without writing
			// anything.
			if(saveFileDialog1.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			string ls_filename=saveFileDialog1.FileName;

			if(ls_filename.Trim()=="") return;

			try
			{
				// Writes the grid to an Excel 8 file with column headers; any failure is reported
				// as the file being open.
				dw_list.SaveAs(ls_filename, Sybase.DataWindow.FileSaveAsType.Excel8, true, Sybase.DataWindow.FileSaveAsEncoding.Utf16LE);
			}
			catch(System.Exception )
			{
				MessageBox.Show("[" + ls_filename + "] 엑셀 파일이 열려있습니다.\r\n\r\n해당 파일을 우선 닫아주십시오.", "알림", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			MessageBox.Show("[" + ls_filename + "] 엑셀 파일을 생성하였습니다.", "알림", MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Deletes the current round only if the next round has no records, so rounds are removed
		/// from the highest down. For example, deleting round 2 is blocked while any round 3
		/// records exist.
		/// </summary>
		private void buttonDeleteAll_Click(object sender, System.EventArgs e)
		{
			int li_year=comboBoxYear.SelectedIndex + 2005;
			// The round is read from the combo again so deleteBudget removes exactly the round on
			// screen.
			ii_budgetStep = comboBoxBudgetStep.SelectedIndex + 1;

			int li_startBudget = ii_budgetStep + 1;

			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			string ls_sql = "";

			ls_sql = " select ";
			ls_sql+= "		count(*) ";
			ls_sql+= "	from ";
			if(ii_dataType == 0)
			{
				ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
			} else
			{
				ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			ls_sql+= "	where ";
			ls_sql+= "		budgetStep = " + li_startBudget.ToString();
			ls_sql+= "		and noteid = ?";
			ls_sql+= "		and budgetYear = " + li_year.ToString();

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			int li_step = 0;

			try
			{
				// A failed count is treated as zero, which lets the deletion go ahead.
				li_step = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(System.Exception )
			{
				li_step = 0;
			}
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			if(li_step > 0)
			{
				MessageBox.Show(li_startBudget.ToString() + " 차 추경이 있습니다.\r\n\r\n" +
					"기존 추경을 완전 삭제하기전에 " + li_startBudget.ToString() + " 차 추경을 선택하셔서 완전 삭제를 먼저 해주십시오.", 
					FormZalveNixMain.is_ezTitle, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				return;
			}

			deleteBudget();
		}

		/// <summary>
		/// Removes all records of the current round, year and noteid from the add table, then shows
		/// the previous round, or reloads round 1 if that is the one just deleted.
		/// </summary>
		private void deleteBudget()
		{
			string ls_sql="";
			int	li_year=comboBoxYear.SelectedIndex + 2005;

			dw_list.AcceptText();

			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			ls_sql = " delete from ";
			if(ii_dataType == 0)
			{
				ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
			} else
			{
				ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			ls_sql+= " where ";
			ls_sql+= "		budgetStep = " + ii_budgetStep.ToString();
			ls_sql+= "		and noteid = ?";
			ls_sql+= "		and budgetYear = " + li_year.ToString();

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();
			// Clears the update flags so the emptied round does not trigger the save prompt in
			// Deactivate.
			dw_list.ResetUpdateStatus();

			// Stepping the combo down fires its handler, which reloads the grid, so the direct
			// reload is needed only at round 1.
			if(comboBoxBudgetStep.SelectedIndex > 0)
			{
				comboBoxBudgetStep.SelectedIndex = comboBoxBudgetStep.SelectedIndex - 1;
			} else
			{
				readCode(ii_dataType);
				loadDw();
			}

			MessageBox.Show("현재 추경을 완전 삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Opens a round only when the round before it has stored records; round 1 always opens.
		/// </summary>
		private void comboBoxBudgetStep_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int li_year=comboBoxYear.SelectedIndex + 2005;
			ii_budgetStep = comboBoxBudgetStep.SelectedIndex + 1;

			int li_prevStep = ii_budgetStep - 1;

			if(li_prevStep == 0)
			{
				readCode(ii_dataType);
				loadDw();
				return;
			}

			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			string ls_sql = "";

			ls_sql = " select ";
			ls_sql+= "		count(*) ";
			ls_sql+= "	from ";
			if(ii_dataType == 0)
			{
				ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
			} else
			{
				ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			ls_sql+= "	where ";
			// Counts the preceding round's records; for round 3 this checks round 2.
			ls_sql+= "		budgetStep = " + li_prevStep.ToString();
			ls_sql+= "		and noteid = ?";
			ls_sql+= "		and budgetYear = " + li_year.ToString();

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			int li_step = 0;

			try
			{
				li_step = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(System.Exception )
			{
				li_step = 0;
			}
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			// With no preceding round, the combo is reset to round 1, which fires this handler
			// again and loads round 1.
			if(li_step == 0)
			{
				MessageBox.Show("기정 추경이 없습니다.\r\n\r\n"
					+ li_prevStep.ToString() + " 차 추경부터 작성해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning);
				comboBoxBudgetStep.SelectedIndex = 0;
				return;
			}

			readCode(ii_dataType);
			loadDw();
		}

		private void dateTimePicker1_ValueChanged(object sender, System.EventArgs e)
		{
		
		}


		/// <summary>
		/// Every activation re-reads the unit setting and, when no rows are modified, rebuilds
		/// the grid from the database.
		/// Deactivate offers to save modified rows before focus leaves.
		/// </summary>
		private void FormBudgetAddOutput_Activated(object sender, System.EventArgs e)
		{
			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			string ls_sql = "";

			ls_sql = " select ";
			ls_sql+= "		budgetBaseMoney ";
			ls_sql+= "	from ";
			ls_sql+= "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );

			// The setting is read from the first row of zalveNixInformation, with no noteid
			// filter.
			ii_budgetBase=Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			if(ii_budgetBase==1000)
			{
				labelBudgetBase.Text="(단위 금액 : 1,000 원)";
			} else
			{
				labelBudgetBase.Text="(단위 금액 : 원)";
			}

			// The grid is rebuilt only when there are no unsaved edits, so switching windows keeps
			// pending changes.
			if(dw_list.ModifiedCount == 0)
			{
				readCode(ii_dataType);
				loadDw();
			}
		}

		/// <summary>
		/// Does the same as Activated, except that it always rebuilds the grid and so drops any
		/// unsaved edits.
		/// </summary>
		public void reload()
		{
			if(oleDbConnection1.State==System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			string ls_sql = "";

			ls_sql = " select ";
			ls_sql+= "		budgetBaseMoney ";
			ls_sql+= "	from ";
			ls_sql+= "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1 );

			ii_budgetBase=Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			if(ii_budgetBase==1000)
			{
				labelBudgetBase.Text="(단위 금액 : 1,000 원)";
			} else
			{
				labelBudgetBase.Text="(단위 금액 : 원)";
			}

			readCode(ii_dataType);
			loadDw();
		}

		/// <summary>
		/// Changing the year fires its handler, which resets to round 1 and reloads, so the data is
		/// ready before batchPrint is called.
		/// </summary>
		public void batchData(int ai_year)
		{
			comboBoxYear.SelectedIndex = ai_year - 2005;
		}

		/// <summary>
		/// Prints without a dialog using whichever print layout dw_print currently has, with the
		/// same zoom and title as buttonPrint_Click.
		/// </summary>
		public void batchPrint()
		{
			int li_year=comboBoxYear.SelectedIndex + 2005;
			int li_budgetStep = comboBoxBudgetStep.SelectedIndex + 1;

			dw_list.AcceptText();

			dw_list.ShareData(dw_print);

			double pdl_ptWidth=720;
			double pdl_dwWidth=986;
			double db_per = pdl_ptWidth / pdl_dwWidth * 100;

			int zoom = Convert.ToInt32(db_per);
			dw_print.Modify("Datawindow.zoom='" + zoom.ToString() + "'");

			if(ii_dataType==0)
			{
				dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_budgetStep.ToString() + " 차 추가 경정 세입 예산서'");
			} else
			{
				dw_print.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_budgetStep.ToString() + " 차 추가 경정 세출 예산서'");
			}

			try
			{
				dw_print.Print();
			}
			catch(System.Exception)
			{
				MessageBox.Show("프린터 케이블 연결 또는 전원 상태에 문제가 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Asks the print layout for its page count by evaluating pagecount() at its last row. It
		/// falls back to 1 on any failure, so it needs dw_print to share data first, as batchPrint
		/// arranges.
		/// </summary>
		public int getPrintPages()
		{
			int li_pageRowCount = 1;

			try
			{
				li_pageRowCount = Convert.ToInt32(dw_print.Describe("evaluate('pagecount()', " + dw_print.RowCount.ToString() + ")").ToString());
			} catch(System.Exception)
			{
				li_pageRowCount = 1;
			}

			return li_pageRowCount;
		}



		/// <summary>
		/// Commits the current cell and, when rows are modified, offers to save them through the
		/// save button's handler before focus leaves the form.
		/// </summary>
		private void FormBudgetAddOutput_Deactivate(object sender, System.EventArgs e)
		{
			dw_list.AcceptText();

			if(dw_list.ModifiedCount > 0)
			{
				if (MessageBox.Show("세입 예산서에서 변경된 내용이 있습니다.\r\n\r\n저장하고 진행하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
				{
					this.buttonAdd_Click(this, e);
				}
			}
		}
	}
}
