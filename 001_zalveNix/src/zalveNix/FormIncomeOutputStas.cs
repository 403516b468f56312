/*
 * Builds a five-row report for a chosen year and month range: the first column shows money
 * received, the second shows money spent, and each row covers one category. The form fills the
 * report from OleDb sum queries over the noteData table and displays it in a Sybase DataWindow.
 * The year and month combo boxes, the reload button and each activation of the form all lead to
 * readDw. readDw calls readData, which parses the three text-box inputs, clears the DataWindow and
 * inserts rows 1 to 5 in order, then sets the period header. buttonPrint_Click looks up the
 * facility name for the printed header and opens the print dialog. All queries share one
 * connection, which each method opens and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using Sybase.DataWindow;

namespace zalveNix
{
	/// <summary>
	/// The top panel (panel2) holds the period and meal-cost inputs. The bottom panel (panel3)
	/// holds dw_list, which shows the report rows.
	/// </summary>
	public class FormIncomeOutputStas : System.Windows.Forms.Form
	{
        /// <summary>
        /// DataWindow that shows the report. Its library and object are reassigned in the
        /// constructor, so the designer's path and object name are replaced at run time.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_list;
        /// <summary>
        /// Shared by readData, buttonPrint_Click and getChildCount. Each opens it only when it is
        /// Closed and closes it when done.
        /// </summary>
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        /// <summary>
        /// Replaced by a new command for every query and disposed after each ExecuteScalar, so it
        /// never keeps state between queries.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.TextBox textBoxTree;
        private System.Windows.Forms.Label labelTreeTitle;
        private System.Windows.Forms.ComboBox comboBoxMonth;
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.CheckBox checkBoxTreeSum;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelMonthRange;
		private System.Windows.Forms.ComboBox comboBoxMonthTo;
		private System.Windows.Forms.Button buttonSaveExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton radioButtonBudget;
		private System.Windows.Forms.RadioButton radioButtonRemain;
		private System.Windows.Forms.RadioButton radioButtonBasic;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxFoodMoney;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBoxFoodDay;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox textBoxChildCount;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button buttonReload;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;

        /// <summary>
        /// buttonPrint_Click sets this to "999" when radioButton2 is checked and it is still empty.
        /// </summary>
        private string is_sCode = "";
        /// <summary>
        /// While true, readDw returns at once. The constructor sets it so that the
        /// SelectedIndexChanged events raised by its own setup do not load data against a
        /// half-initialised form.
        /// </summary>
        private bool ib_retrieve = false;
        private bool ib_budget1000 = false;
        private int ii_lineType = 0;
        private int ii_type = 0;
        /// <summary>
        /// Set by readData just before it shows an input warning. Closing that message box
        /// re-activates the form, and the Activated handler uses this flag to skip exactly one
        /// reload, then clears it.
        /// </summary>
        private bool ib_warnShown = false;
		/// <summary>
		/// 필수적인 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The setup order matters here. The connection string and the retrieve guard must be in
		/// place before the combo-box indexes are set, because setting an index fires handlers that
		/// call readDw.
		/// </summary>
		public FormIncomeOutputStas()
		{
			//
			// Windows 폼 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			// The DataWindow library is loaded from the executable's folder, so zalvenix.pbl must
			// sit next to the program.
			string szDir = Application.StartupPath;
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            ib_retrieve = true;
            // Index 2 is the third item of comboBoxType.
            comboBoxType.SelectedIndex = 2;
            comboBoxMonth.SelectedIndex = 0;
            // The default range runs from January (index 0) to the current month. For example, in
            // May the end index is 4, giving months 1 to 5.
            comboBoxMonthTo.SelectedIndex = DateTime.Now.Month - 1;
            radioButton1.Checked = true;
            dw_list.LibraryList = szDir + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_print_income_output_stas";
			// Item i of comboBoxYear is the year 2005 + i, so 2024 maps to index 19. A current
			// year outside 2005–2060 gives an index outside the list, and setting SelectedIndex
			// then throws.
			comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;
			radioButton1.Checked = true;
			ii_type = 0;
			// The guard is lifted only after every control has its value, so the first real load
			// comes from the Activated event.
			ib_retrieve = false;
        }

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormIncomeOutputStas));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.panel1 = new System.Windows.Forms.Panel();
			this.radioButtonRemain = new System.Windows.Forms.RadioButton();
			this.radioButtonBasic = new System.Windows.Forms.RadioButton();
			this.radioButtonBudget = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.buttonSaveExcel = new System.Windows.Forms.Button();
			this.comboBoxMonthTo = new System.Windows.Forms.ComboBox();
			this.labelMonthRange = new System.Windows.Forms.Label();
			this.checkBoxTreeSum = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.textBoxTree = new System.Windows.Forms.TextBox();
			this.labelTreeTitle = new System.Windows.Forms.Label();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label12 = new System.Windows.Forms.Label();
			this.buttonReload = new System.Windows.Forms.Button();
			this.textBoxChildCount = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.textBoxFoodDay = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxFoodMoney = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_print_month_stat";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(1008, 534);
			this.dw_list.TabIndex = 2;
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] {
															  "수입 계정",
															  "지출 계정",
															  "전체 계정"});
			this.comboBoxType.Location = new System.Drawing.Point(622, 131);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(78, 20);
			this.comboBoxType.TabIndex = 3;
			this.comboBoxType.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioButtonRemain);
			this.panel1.Controls.Add(this.radioButtonBasic);
			this.panel1.Controls.Add(this.radioButtonBudget);
			this.panel1.Location = new System.Drawing.Point(359, 126);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(373, 25);
			this.panel1.TabIndex = 20;
			this.panel1.Visible = false;
			// 
			// radioButtonRemain
			// 
			this.radioButtonRemain.Location = new System.Drawing.Point(138, 2);
			this.radioButtonRemain.Name = "radioButtonRemain";
			this.radioButtonRemain.Size = new System.Drawing.Size(151, 18);
			this.radioButtonRemain.TabIndex = 1;
			this.radioButtonRemain.Text = "예산과 남은 예산 출력";
			// 
			// radioButtonBasic
			// 
			this.radioButtonBasic.Location = new System.Drawing.Point(289, 2);
			this.radioButtonBasic.Name = "radioButtonBasic";
			this.radioButtonBasic.Size = new System.Drawing.Size(96, 18);
			this.radioButtonBasic.TabIndex = 2;
			this.radioButtonBasic.Text = "최소 출력";
			// 
			// radioButtonBudget
			// 
			this.radioButtonBudget.Location = new System.Drawing.Point(4, 2);
			this.radioButtonBudget.Name = "radioButtonBudget";
			this.radioButtonBudget.Size = new System.Drawing.Size(132, 18);
			this.radioButtonBudget.TabIndex = 0;
			this.radioButtonBudget.Text = "예산과 집행율 출력";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(325, 131);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(67, 15);
			this.label4.TabIndex = 19;
			this.label4.Text = "설정 :";
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(773, 132);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(79, 19);
			this.radioButton1.TabIndex = 9;
			this.radioButton1.Text = "계정 총괄";
			this.radioButton1.Visible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(730, 134);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 15);
			this.label3.TabIndex = 18;
			this.label3.Text = "양식 :";
			this.label3.Visible = false;
			// 
			// buttonSaveExcel
			// 
			this.buttonSaveExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSaveExcel.Location = new System.Drawing.Point(812, 123);
			this.buttonSaveExcel.Name = "buttonSaveExcel";
			this.buttonSaveExcel.Size = new System.Drawing.Size(63, 23);
			this.buttonSaveExcel.TabIndex = 16;
			this.buttonSaveExcel.Text = "엑셀저장";
			this.buttonSaveExcel.Visible = false;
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
			this.comboBoxMonthTo.Location = new System.Drawing.Point(213, 10);
			this.comboBoxMonthTo.MaxDropDownItems = 13;
			this.comboBoxMonthTo.Name = "comboBoxMonthTo";
			this.comboBoxMonthTo.Size = new System.Drawing.Size(57, 20);
			this.comboBoxMonthTo.TabIndex = 15;
			this.comboBoxMonthTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonthTo_SelectedIndexChanged_1);
			// 
			// labelMonthRange
			// 
			this.labelMonthRange.Location = new System.Drawing.Point(193, 14);
			this.labelMonthRange.Name = "labelMonthRange";
			this.labelMonthRange.Size = new System.Drawing.Size(13, 18);
			this.labelMonthRange.TabIndex = 14;
			this.labelMonthRange.Text = "~";
			// 
			// checkBoxTreeSum
			// 
			this.checkBoxTreeSum.Location = new System.Drawing.Point(467, 128);
			this.checkBoxTreeSum.Name = "checkBoxTreeSum";
			this.checkBoxTreeSum.Size = new System.Drawing.Size(105, 24);
			this.checkBoxTreeSum.TabIndex = 11;
			this.checkBoxTreeSum.Text = "관항목별 합계";
			this.checkBoxTreeSum.Visible = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(11, 14);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 16);
			this.label2.TabIndex = 13;
			this.label2.Text = "일자 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(581, 134);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 16);
			this.label1.TabIndex = 12;
			this.label1.Text = "종류 :";
			this.label1.Visible = false;
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(852, 132);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(91, 19);
			this.radioButton2.TabIndex = 10;
			this.radioButton2.Text = "계정별 현황";
			this.radioButton2.Visible = false;
			// 
			// textBoxTree
			// 
			this.textBoxTree.Cursor = System.Windows.Forms.Cursors.Hand;
			this.textBoxTree.Enabled = false;
			this.textBoxTree.Location = new System.Drawing.Point(220, 125);
			this.textBoxTree.Name = "textBoxTree";
			this.textBoxTree.Size = new System.Drawing.Size(97, 21);
			this.textBoxTree.TabIndex = 7;
			this.textBoxTree.Text = "";
			this.textBoxTree.Visible = false;
			// 
			// labelTreeTitle
			// 
			this.labelTreeTitle.Enabled = false;
			this.labelTreeTitle.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelTreeTitle.Location = new System.Drawing.Point(64, 127);
			this.labelTreeTitle.Name = "labelTreeTitle";
			this.labelTreeTitle.Size = new System.Drawing.Size(154, 16);
			this.labelTreeTitle.TabIndex = 6;
			this.labelTreeTitle.Text = "계정별 현황시 선택 계정 :";
			this.labelTreeTitle.Visible = false;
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
			this.comboBoxMonth.Location = new System.Drawing.Point(131, 9);
			this.comboBoxMonth.MaxDropDownItems = 13;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(57, 20);
			this.comboBoxMonth.TabIndex = 5;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(274, 8);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(63, 22);
			this.buttonPrint.TabIndex = 8;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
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
															  "2060 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(52, 9);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(78, 20);
			this.comboBoxYear.TabIndex = 4;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = "총계정원장.xls";
			this.saveFileDialog1.Filter = "엑셀파일|*.xls";
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.label12);
			this.panel2.Controls.Add(this.buttonReload);
			this.panel2.Controls.Add(this.textBoxChildCount);
			this.panel2.Controls.Add(this.label10);
			this.panel2.Controls.Add(this.label8);
			this.panel2.Controls.Add(this.textBoxFoodDay);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.textBoxFoodMoney);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Controls.Add(this.checkBoxTreeSum);
			this.panel2.Controls.Add(this.labelTreeTitle);
			this.panel2.Controls.Add(this.comboBoxMonth);
			this.panel2.Controls.Add(this.buttonPrint);
			this.panel2.Controls.Add(this.comboBoxYear);
			this.panel2.Controls.Add(this.comboBoxType);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.radioButton1);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.buttonSaveExcel);
			this.panel2.Controls.Add(this.comboBoxMonthTo);
			this.panel2.Controls.Add(this.labelMonthRange);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.radioButton2);
			this.panel2.Controls.Add(this.textBoxTree);
			this.panel2.Controls.Add(this.label11);
			this.panel2.Controls.Add(this.label9);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1008, 99);
			this.panel2.TabIndex = 6;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(18, 71);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(675, 16);
			this.label12.TabIndex = 32;
			this.label12.Text = "▶ 기타 운영비 한도 = 411 보육료 수입 + 512 기본 보육료 합계의 15 %  ";
			// 
			// buttonReload
			// 
			this.buttonReload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonReload.Location = new System.Drawing.Point(562, 40);
			this.buttonReload.Name = "buttonReload";
			this.buttonReload.Size = new System.Drawing.Size(63, 23);
			this.buttonReload.TabIndex = 30;
			this.buttonReload.Text = "재계산";
			this.buttonReload.Click += new System.EventHandler(this.buttonReload_Click);
			// 
			// textBoxChildCount
			// 
			this.textBoxChildCount.Location = new System.Drawing.Point(177, 39);
			this.textBoxChildCount.Name = "textBoxChildCount";
			this.textBoxChildCount.Size = new System.Drawing.Size(35, 21);
			this.textBoxChildCount.TabIndex = 28;
			this.textBoxChildCount.Text = "22.1";
			this.textBoxChildCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(144, 44);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(53, 16);
			this.label10.TabIndex = 27;
			this.label10.Text = "현원";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(535, 44);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(38, 16);
			this.label8.TabIndex = 26;
			this.label8.Text = "일";
			// 
			// textBoxFoodDay
			// 
			this.textBoxFoodDay.Location = new System.Drawing.Point(497, 39);
			this.textBoxFoodDay.Name = "textBoxFoodDay";
			this.textBoxFoodDay.Size = new System.Drawing.Size(35, 21);
			this.textBoxFoodDay.TabIndex = 25;
			this.textBoxFoodDay.Text = "22.1";
			this.textBoxFoodDay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(447, 44);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(135, 16);
			this.label7.TabIndex = 24;
			this.label7.Text = "월 평균";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(412, 44);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(38, 16);
			this.label6.TabIndex = 23;
			this.label6.Text = "원 x";
			// 
			// textBoxFoodMoney
			// 
			this.textBoxFoodMoney.Location = new System.Drawing.Point(369, 39);
			this.textBoxFoodMoney.Name = "textBoxFoodMoney";
			this.textBoxFoodMoney.Size = new System.Drawing.Size(40, 21);
			this.textBoxFoodMoney.TabIndex = 22;
			this.textBoxFoodMoney.Text = "1,745";
			this.textBoxFoodMoney.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.textBoxFoodMoney.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFoodMoney_KeyPress);
			this.textBoxFoodMoney.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxFoodMoney_KeyUp);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(246, 44);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(141, 16);
			this.label5.TabIndex = 21;
			this.label5.Text = "아동 1 명당 급간식비";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(20, 44);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(136, 16);
			this.label11.TabIndex = 31;
			this.label11.Text = "▶ 급식비 산출 근거 :";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(215, 44);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(38, 16);
			this.label9.TabIndex = 29;
			this.label9.Text = "명 x";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.dw_list);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 99);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(1008, 534);
			this.panel3.TabIndex = 7;
			// 
			// FormIncomeOutputStas
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 633);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormIncomeOutputStas";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "필수 소진 계정의 세입 대비 대출 현황";
			this.Load += new System.EventHandler(this.FormIncomeOutputStas_Load);
			this.Activated += new System.EventHandler(this.FormIncomeOutputStas_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
        /// <summary>
        /// Rebuilds the whole report. It calls readData for the rows, then writes the period header
        /// into the DataWindow text object t_month.
        /// </summary>
        public void readDw()
        {

            // This is true only during the constructor.
            if (ib_retrieve)
            {
                return;
            }
            // Retrieve that data.
			dw_list.SetRedrawOff();

			// If an input is not numeric, readData returns before resetting the DataWindow. In
			// that case the previous rows stay, and only the header below is refreshed.
			readData();

            int ii_month = 0;
            int ii_monthTo = 0;
			// The year and months are taken from the list indexes: year = index + 2005 and month =
			// index + 1.
			int ii_year = comboBoxYear.SelectedIndex + 2005;
			ii_month = comboBoxMonth.SelectedIndex + 1;
			ii_monthTo = comboBoxMonthTo.SelectedIndex + 1;

			// Commits any pending edit in the DataWindow before its text object is modified.
			dw_list.AcceptText();
			// When the start and end months match, the header shows a single month. Otherwise it
			// shows a range in the order the combo boxes hold, which may be descending. The
			// queries in readData always use the ascending order.
			if (comboBoxMonthTo.SelectedIndex == comboBoxMonth.SelectedIndex)
			{
				this.dw_list.Modify("t_month.text = '" + "기간 : " + ii_year + " 년 " + ii_month + " 월'");
			}
			else
			{
				this.dw_list.Modify("t_month.text = '" + "기간 : " + ii_year + " 년 " + ii_month + " 월 ~ " + ii_monthTo + " 월'");
			}

			// Redraw is turned back on here too, because readData returns early on invalid input
			// without re-enabling it.
			dw_list.SetRedrawOn();
			this.dw_list.Refresh();
        }
        /// <summary>
        /// Fills five fixed rows. Each row has a caption (scodetext), an income code and amount,
        /// and an output code and amount. Most amounts are net sums: the sum with minus = 'N' minus
        /// the sum with minus = 'Y', for one scode and datatype over the period. Income columns use
        /// datatype '1' and output columns use datatype '2'. The meal row's income is computed from
        /// the text boxes instead of queried.
        /// </summary>
        public void readData()
        {
            double ld_num;
			double ld_day;
			double ld_child;
            try
            {
                // Commas and spaces are removed first, so the formatted "1,745" parses as 1745.
                // Any other non-numeric text throws and is reported below.
                ld_num = Convert.ToDouble(textBoxFoodMoney.Text.Replace(",", "").Replace(" ", ""));
            }
            catch(Exception)
            {
                // The flag is set before the modal box opens, because the re-activation that it
                // suppresses happens when the box closes.
                ib_warnShown = true;
                MessageBox.Show("[아동 1 명당 급간식비] 는 숫자로만 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
			try
			{
				ld_day = Convert.ToDouble(textBoxFoodDay.Text.Replace(",", "").Replace(" ", ""));
			}
			catch(Exception)
			{
				ib_warnShown = true;
				MessageBox.Show("[월 평균 일] 은 숫자로만 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			try
			{
				ld_child = Convert.ToDouble(textBoxChildCount.Text.Replace(",", "").Replace(" ", ""));
			}
			catch(Exception)
			{
				ib_warnShown = true;
				MessageBox.Show("[현원] 은 숫자로만 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
            
			try
            {
                // Clears all rows so the InsertRow calls below always rebuild rows 1 to 5 from an
                // empty DataWindow.
                this.dw_list.Reset();
            }
            catch (Exception)
            {
                return;
            }

			int ii_year = comboBoxYear.SelectedIndex + 2005;
            // Min and Max make the query range ascending even if the user picks the end month
            // before the start month. For example, indexes 8 and 2 give months 3 to 9.
            int ii_month = Math.Min(comboBoxMonth.SelectedIndex, comboBoxMonthTo.SelectedIndex) + 1;
			int ii_monthTo = Math.Max(comboBoxMonth.SelectedIndex, comboBoxMonthTo.SelectedIndex) + 1;
            string is_sql = "";

            // The connection is opened only if closed, so a connection left open by another path
            // is reused rather than opened twice.
            if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();
			string is_operation;
			string is_operationTo;

			// The period key is year followed by month. A one-digit month gives a five-character
			// string, which is then padded: 2024 and 3 give "20243", which becomes "202403". This
			// keeps the string comparison in the between clause in calendar order.
			is_operation = ii_year.ToString() + ii_month.ToString();
			if (is_operation.Length == 5) is_operation = ii_year.ToString() + "0" + ii_month.ToString();
			is_operationTo = ii_year.ToString() + ii_monthTo.ToString();
			if (is_operationTo.Length == 5) is_operationTo = ii_year.ToString() + "0" + ii_monthTo.ToString();

			double ld_temp = 0;

			// Row numbers here are fixed positions. Each SetItem call below relies on its row
			// already having been inserted.
			dw_list.InsertRow(1);
			dw_list.SetItemString(1, "scodetext", "기타필요경비");

			ld_temp = 0;
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			// noteDateYear and noteDateMonth are concatenated in SQL and compared as strings
			// against the padded keys, so both ends of the range are inclusive.
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			// The single ? placeholder is bound by position to FormZalveNixMain.is_password
			// through the @noteid parameter, so each sum is limited to that noteid.
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '111' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp = 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '111' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				// The second query of each pair subtracts the minus = 'Y' entries. For example, N
				// entries of 500,000 and Y entries of 20,000 give 480,000 in the cell.
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			// The code shown in the row is the scode that was queried, so each amount can be
			// traced back to its account.
			dw_list.SetItemString(1, "incomescode", "111");
			dw_list.SetItemDouble(1, "income", ld_temp);

			ld_temp = 0;
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '214' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp = 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '214' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			dw_list.SetItemString(1, "outputscode", "214");
			dw_list.SetItemDouble(1, "output", ld_temp);


			// Row 2 repeats the same pattern: scode 112 for income and scode 215 for output.
			dw_list.InsertRow(2);
			dw_list.SetItemString(2, "scodetext", "특별활동비");
			
			ld_temp = 0;
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '112' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp = 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '112' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			dw_list.SetItemString(2, "incomescode", "112");
			dw_list.SetItemDouble(2, "income", ld_temp);

			ld_temp = 0;
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '215' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp = 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '215' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			dw_list.SetItemString(2, "outputscode", "215");
			dw_list.SetItemDouble(2, "output", ld_temp);


			dw_list.InsertRow(3);
			dw_list.SetItemString(3, "scodetext", "급간식비");

			ld_temp = 0;
			// The meal row's income is children × cost per child × days per month × number of
			// months. For example, 22.1 × 1745 × 22.1 × 3 months (March to May) = 2,556,826.35.
			ld_temp = ld_child * ld_num * ld_day * (ii_monthTo - ii_month + 1);
			// "산출" marks this amount as computed rather than queried. The output column of this
			// row still comes from scode 211.
			dw_list.SetItemString(3, "incomescode", "산출");
			dw_list.SetItemDouble(3, "income", ld_temp);

			ld_temp = 0;
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '211' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp = 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '211' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			dw_list.SetItemString(3, "outputscode", "211");
			dw_list.SetItemDouble(3, "output", ld_temp);


			// Row 4 puts scode 612 in the income column (datatype '1') and scode 412 in the output
			// column (datatype '2').
			dw_list.InsertRow(4);
			dw_list.SetItemString(4, "scodetext", "차입금");
							
			ld_temp = 0;
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '612' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp = 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '612' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			dw_list.SetItemString(4, "incomescode", "612");
			dw_list.SetItemDouble(4, "income", ld_temp);

			ld_temp = 0;
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '412' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp = 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '412' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			dw_list.SetItemString(4, "outputscode", "412");
			dw_list.SetItemDouble(4, "output", ld_temp);


			// Row 5's income adds two net sums, one for scode 411 and one for scode 512. The
			// output column is the net of scode 137.
			dw_list.InsertRow(5);
			dw_list.SetItemString(5, "scodetext", "기타운영비 한도");

			ld_temp = 0;
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '411' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp = 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '411' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			// From here the accumulator keeps adding to the 411 result instead of restarting. For
			// example, a net 411 of 3,000,000 and a net 512 of 1,000,000 give 4,000,000.
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '512' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp += Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp += 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '1' ";
			is_sql += "		and scode = '512' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			// The label "보육" replaces a single code, because this amount combines two accounts.
			dw_list.SetItemString(5, "incomescode", "보육");
			dw_list.SetItemDouble(5, "income", ld_temp);

			ld_temp = 0;
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'N' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '137' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp = 0;
			}
			oleDbCommand1.Dispose();
			is_sql = " select ";
			is_sql += "		sum(noteMoney) ";
			is_sql += "	from ";
			is_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		(noteDateYear + noteDateMonth between '" + is_operation + "' and '" + is_operationTo + "') ";
			is_sql += "		and noteid = ?";
			is_sql += "		and minus = 'Y' ";
			is_sql += "		and datatype = '2' ";
			is_sql += "		and scode = '137' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				ld_temp -= Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_temp -= 0;
			}
			oleDbCommand1.Dispose();
			dw_list.SetItemString(5, "outputscode", "137");
			dw_list.SetItemDouble(5, "output", ld_temp);

            // The connection is closed only on this normal path. The early input-warning returns
            // happen before it is opened.
            oleDbConnection1.Close();

			// This also turns redraw back on when readData is called on its own.
			dw_list.SetRedrawOn();
			this.dw_list.Refresh();
        }
        private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            readDw();
        }

        private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            readDw();
        }

        /// <summary>
        /// Prepares the print header and prints the current rows. It does not call readData, so it
        /// prints whatever the last load produced.
        /// </summary>
        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            // This assignment happens only when radioButton2 is checked and is_sCode is still
            // empty.
            if (radioButton2.Checked && is_sCode == "")
            {
                is_sCode = "999";
            }
            int ii_year = comboBoxYear.SelectedIndex + 2005;
            int ii_month = 0;
			int ii_monthTo = 0;
			ii_month = comboBoxMonth.SelectedIndex + 1;
			ii_monthTo = comboBoxMonthTo.SelectedIndex + 1;

            dw_list.AcceptText();
			// This header leaves out the "기간 : " prefix that readDw writes. The screen keeps the
			// shorter text until the next readDw.
			if (comboBoxMonthTo.SelectedIndex == comboBoxMonth.SelectedIndex)
			{
				this.dw_list.Modify("t_month.text = '" + ii_year + " 년 " + ii_month + " 월'");
			}
			else
			{
				this.dw_list.Modify("t_month.text = '" + ii_year + " 년 " + ii_month + " 월 ~ " + ii_monthTo + " 월'");
			}

            if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();
            // Six columns are selected, but ExecuteScalar returns only the first column of the
            // first row, so only nuseryName is used.
            string is_sql = " select ";
            is_sql += "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
            is_sql += "	from ";
            is_sql += "		zalveNixInformation ";
            oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
            
            String ls_temp = "";
            try
            {
                // A missing row, a null value or a query error all fall back to the "not set"
                // placeholder text.
                ls_temp = (oleDbCommand1.ExecuteScalar()).ToString();
            }
            catch (Exception)
            {
                ls_temp = "보육시설명 미설정";
            }
            // Spaces are removed before the empty check, so a name made only of spaces also gets
            // the placeholder.
            if (ls_temp.Replace(" ", "").Trim() == "") ls_temp = "보육시설명 미설정";
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
            ls_temp = "보육시설 : " + ls_temp;
            dw_list.Modify("t_name.text = '" + ls_temp + "'");

            try
            {
                // If the print dialog throws, the user sees a warning to check the cable and power
                // instead of an unhandled exception.
                dw_list.PrintDialog();
            }
            catch (Exception)
            {
                MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n케이블 연결 또는 프린터 전원을 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        
        private void comboBoxYearTo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            readDw();
        }

        private void comboBoxMonthTo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        private void comboBoxMonthTo_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            readDw();
        }
        public void batchData(int ai_type, int ai_year, int ai_month)
        {
        }
        public void batchPrint()
        {
        }

		private void FormIncomeOutputStas_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Counts rows in childTable for the current noteid where chstatus is '1' and chvisible is
		/// 'Y', then writes the count into the head-count box used by the meal formula.
		/// </summary>
		private void getChildCount()
		{
			string is_sql = "";
			double ld_childCount = 0;

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			is_sql = " select ";
			is_sql += "		count (*) ";
			is_sql += "	from ";
			is_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
			is_sql += "	where ";
			is_sql += "		noteid = ?";
			is_sql += "		and chstatus = '1' ";
			is_sql += "		and chvisible = 'Y' ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			try
			{
				// If the query or the conversion fails, the count falls back to 0.
				ld_childCount = Convert.ToDouble((oleDbCommand1.ExecuteScalar()).ToString());
			}
			catch(Exception)
			{
				ld_childCount = 0;
			}
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			// This overwrites any value typed into textBoxChildCount. Because it runs on every
			// activation, a manual head count lasts only until the form is activated again.
			this.textBoxChildCount.Text = ld_childCount.ToString();

		}

		private void FormIncomeOutputStas_Activated(object sender, System.EventArgs e)
		{
			// Focus returning from an input warning does not trigger another load.
			if (ib_warnShown)
			{
				ib_warnShown = false;
				return;
			}
			// The head count must be refreshed before readDw, because readData reads it from the
			// text box.
			getChildCount();
			readDw();
		}

		private void textBoxFoodMoney_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits and backspace (character 8) get through. Commas are never typed, because
			// the KeyUp handler inserts them.
			if (! Char.IsDigit(e.KeyChar) && e.KeyChar != 8)
			{//숫자의 입력만 받는다.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Reformats the cost with thousands separators after each key and keeps the cursor next to
		/// the digit just typed.
		/// </summary>
		private void textBoxFoodMoney_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			long ll_cost = 0;
			try
			{
				try
				{
					// Values above Int32's maximum (2,147,483,647) or an empty box fail to convert
					// and become 0, so the box then shows "0".
					ll_cost = Convert.ToInt32(this.textBoxFoodMoney.Text.Replace(",", ""));
				}
				catch(Exception)
				{
					ll_cost = 0;
				}

				int li_SelectionStart = this.textBoxFoodMoney.SelectionStart;//커서의 위치
				int li_TextLength = this.textBoxFoodMoney.Text.Length;//전체 글자수
				this.textBoxFoodMoney.Text = String.Format("{0:#,##0}", ll_cost);//텍스트에 표시(3자리 마다 ,를 표시)

				// If formatting added a comma, the cursor moves one place right. For example,
				// typing the fourth digit of "1745" with the cursor at 4 gives "1,745" (length 5),
				// so the cursor moves to 5.
				if (li_TextLength < this.textBoxFoodMoney.Text.Length)
				{
					li_SelectionStart = li_SelectionStart + 1;//커서의 이동
				}
				this.textBoxFoodMoney.SelectionStart = li_SelectionStart;//커서의 이동
			}
			catch(Exception error)
			{
				MessageBox.Show(error.Message);
			}
		}

		/// <summary>
		/// Recomputes the report after the user edits the head count, cost or days, because editing
		/// those text boxes does not trigger a reload.
		/// </summary>
		private void buttonReload_Click(object sender, System.EventArgs e)
		{
			this.readDw();
		}

        
	}
}
