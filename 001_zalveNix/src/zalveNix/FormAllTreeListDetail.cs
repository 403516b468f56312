/*
 * Builds a general-ledger view over an OLE DB database and shows it in a DataWindow grid, in two
 * modes. The account summary fills one row per sub-code. readCode inserts the rows first, and
 * readDwForAllTreeList then fills budget, month, range and year-to-date totals into them by
 * matching datatype and scode. The per-account detail, readDwForAllTree, inserts its own rows:
 * budget, supplementary budget, transfer, sum-to-date and voucher rows, then sorts them and runs
 * two passes that fill the running budget, cumulative totals and remaining budget. All SQL runs on
 * one shared connection and one shared command field. Values are queued through sqlParam and
 * attached by newCommand, so placeholders and values must be added in the same order. Control
 * events call readDw to reload whenever the type, year, month range, layout or chosen account
 * changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;

namespace zalveNix
{
	/// <summary>
	/// General ledger form with two views. The account summary uses the dw_alltreelist layouts and
	/// lists one row per sub-code. The per-account detail uses dw_alltree and lists the records of
	/// one sub-code. Every query is scoped by noteid = FormZalveNixMain.is_password, and its table
	/// names carry the suffix FormZalveNixMain.is_postfix.
	/// </summary>
	public class FormAllTreeListDetail : System.Windows.Forms.Form
	{
		/// <summary>
		/// Main grid. The layout object assigned to it decides which loader runs: readDw treats
		/// "dw_alltree" as the per-account detail and any other object as the summary.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		/// <summary>
		/// One shared connection. Each method opens it when it is closed and closes it at the end,
		/// so methods that call each other reopen it as needed. The constructor sets its connection
		/// string from FormZalveNixMain.is_cs.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Shared command field. Each query replaces it with a new command from newCommand and
		/// disposes it after use, so only one command is live at a time.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		/// <summary>
		/// Index 0 selects income accounts and index 1 expenditure accounts. Several methods add 1
		/// to get the '1' or '2' stored in datatype and type columns.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxType;
		/// <summary>
		/// Its text doubles as state. The placeholder written by radioButton2_CheckedChanged means
		/// no sub-code is chosen yet; readDw and several queries test for it. Any other text means
		/// a sub-code is active.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxTree;
		private System.Windows.Forms.Label labelTreeTitle;
		/// <summary>
		/// Start month of the range. Index 0 is January. Code reads SelectedIndex + 1 as the start
		/// month, and SelectedIndex alone as the last month before the start.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxMonth;
		/// <summary>
		/// Sub-code chosen in the detail view. "" means none. "999" is treated as no sub-code. "0"
		/// is written when a 2012 expenditure selection is invalidated by a period change.
		/// </summary>
		private string is_sCode = "";
		/// <summary>
		/// Set to true while readDwForAllTree and batchData run and back to false when they finish.
		/// </summary>
		private bool ib_retrieve = false;
		/// <summary>
		/// Year selector. Index 0 is 2005, so the year is SelectedIndex + 2005 and the list ends at
		/// 2060.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.CheckBox checkBoxTreeSum;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelMonthRange;
		/// <summary>
		/// End month of the range, using the same 0-based indexing as comboBoxMonth.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxMonthTo;
		private System.Windows.Forms.Button buttonSaveExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary>
		/// Hidden grid used only for printing. It takes a print layout and shares dw_list's data
		/// instead of running its own queries.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_print;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton radioButtonBudget;
		private System.Windows.Forms.RadioButton radioButtonRemain;
		/// <summary>
		/// When true, amounts read from the budget, supplementary-budget and transfer tables are
		/// multiplied by 1000 before display. Voucher amounts from noteData are not scaled.
		/// Activated sets it from budgetBaseMoney; before that it holds the constructor argument.
		/// </summary>
		private bool ib_budget1000 = false;
		private System.Windows.Forms.RadioButton radioButtonBasic;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Value of lineType from zalveNixInformation. When it is 0, the detail view strips CR and
		/// LF from each memo and cuts it to 25 characters; any other value shows the memo
		/// unchanged.
		/// </summary>
		private int ii_lineType = 0;
		/// <summary>
		/// Constructor argument. When it is 1, Load and Activated switch the form to the
		/// per-account detail view.
		/// </summary>
		private int ii_type = 0;
		/// <summary>
		/// Queue of parameter values, in the order their "?" placeholders appear in the SQL text
		/// being built. newCommand drains it.
		/// </summary>
		private ArrayList ia_sqlParams = new ArrayList();
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// ai_type 0 opens the summary view and 1 opens the per-account view. ab_budget1000 sets
		/// the initial thousand-unit scaling of budget amounts.
		/// </summary>
		public FormAllTreeListDetail(bool ab_budget1000, int ai_type)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// The DataWindow library is loaded from the executable's own folder, replacing the
			// paths set in the designer code.
			string ls_curDir = System.Windows.Forms.Application.StartupPath;
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs; 
			// These SelectedIndex assignments raise the change handlers wired in
			// InitializeComponent when the index changes, and each of those handlers calls readDw.
			this.comboBoxType.SelectedIndex = 0;
			// Defaults the range to the current month at both ends. For example, in May both
			// combos get index 4.
			this.comboBoxMonth.SelectedIndex = System.DateTime.Now.Month - 1;
			this.comboBoxMonthTo.SelectedIndex = System.DateTime.Now.Month - 1;
			this.radioButton1.Checked = true;
			this.dw_list.LibraryList = ls_curDir + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_alltreelist";
			this.dw_print.LibraryList = ls_curDir + "\\zalvenix.pbl";
			this.dw_print.DataWindowObject = "dw_alltreelist";
			this.ib_budget1000 = ab_budget1000;
			// The current year maps to its index by subtracting 2005. For example, 2024 becomes
			// index 19.
			this.comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
			// Checks the view radio that matches ai_type. Values other than 0 and 1 leave
			// radioButton1 as checked above.
			if( ai_type == 0 )
			{
				this.radioButton1.Checked = true;
			}
			else if( ai_type == 1 )
			{
				this.radioButton2.Checked = true;
			}
			this.ii_type = ai_type;
			// Explicit load after all selectors are set, so the grid matches the final selection
			// even if some handlers fired earlier with partial state.
			this.readDw();
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAllTreeListDetail));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.panel1 = new System.Windows.Forms.Panel();
			this.radioButtonBasic = new System.Windows.Forms.RadioButton();
			this.radioButtonRemain = new System.Windows.Forms.RadioButton();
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
			this.dw_print = new Sybase.DataWindow.DataWindowControl();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_alltreelist_with_budget";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.HorizontalVertical;
			this.dw_list.Size = new System.Drawing.Size(895, 562);
			this.dw_list.TabIndex = 2;
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] {
															  "수입 계정",
															  "지출 계정"});
			this.comboBoxType.Location = new System.Drawing.Point(51, 10);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(78, 20);
			this.comboBoxType.TabIndex = 3;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioButtonBasic);
			this.panel1.Controls.Add(this.radioButtonRemain);
			this.panel1.Controls.Add(this.radioButtonBudget);
			this.panel1.Location = new System.Drawing.Point(391, 36);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(396, 25);
			this.panel1.TabIndex = 20;
			this.panel1.Visible = false;
			// 
			// radioButtonBasic
			// 
			this.radioButtonBasic.Location = new System.Drawing.Point(287, 2);
			this.radioButtonBasic.Name = "radioButtonBasic";
			this.radioButtonBasic.Size = new System.Drawing.Size(96, 18);
			this.radioButtonBasic.TabIndex = 2;
			this.radioButtonBasic.Text = "최소 출력";
			this.radioButtonBasic.CheckedChanged += new System.EventHandler(this.radioButtonBasic_CheckedChanged);
			// 
			// radioButtonRemain
			// 
			this.radioButtonRemain.Location = new System.Drawing.Point(138, 2);
			this.radioButtonRemain.Name = "radioButtonRemain";
			this.radioButtonRemain.Size = new System.Drawing.Size(151, 18);
			this.radioButtonRemain.TabIndex = 1;
			this.radioButtonRemain.Text = "예산과 남은 예산 출력";
			this.radioButtonRemain.CheckedChanged += new System.EventHandler(this.radioButtonRemain_CheckedChanged);
			// 
			// radioButtonBudget
			// 
			this.radioButtonBudget.Location = new System.Drawing.Point(4, 2);
			this.radioButtonBudget.Name = "radioButtonBudget";
			this.radioButtonBudget.Size = new System.Drawing.Size(132, 18);
			this.radioButtonBudget.TabIndex = 0;
			this.radioButtonBudget.Text = "예산과 집행율 출력";
			this.radioButtonBudget.CheckedChanged += new System.EventHandler(this.radioButtonBudget_CheckedChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(285, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(130, 15);
			this.label4.TabIndex = 19;
			this.label4.Text = "총괄 출력시 설정 :";
			this.label4.Visible = false;
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(396, 10);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(79, 19);
			this.radioButton1.TabIndex = 9;
			this.radioButton1.Text = "계정 총괄";
			this.radioButton1.Visible = false;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(580, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 15);
			this.label3.TabIndex = 18;
			this.label3.Text = "양식 :";
			this.label3.Visible = false;
			// 
			// buttonSaveExcel
			// 
			this.buttonSaveExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSaveExcel.Location = new System.Drawing.Point(791, 37);
			this.buttonSaveExcel.Name = "buttonSaveExcel";
			this.buttonSaveExcel.Size = new System.Drawing.Size(63, 23);
			this.buttonSaveExcel.TabIndex = 16;
			this.buttonSaveExcel.Text = "엑셀저장";
			this.buttonSaveExcel.Click += new System.EventHandler(this.buttonSaveExcel_Click);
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
			this.comboBoxMonthTo.Location = new System.Drawing.Point(212, 38);
			this.comboBoxMonthTo.MaxDropDownItems = 13;
			this.comboBoxMonthTo.Name = "comboBoxMonthTo";
			this.comboBoxMonthTo.Size = new System.Drawing.Size(57, 20);
			this.comboBoxMonthTo.TabIndex = 15;
			this.comboBoxMonthTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonthTo_SelectedIndexChanged_1);
			// 
			// labelMonthRange
			// 
			this.labelMonthRange.Location = new System.Drawing.Point(192, 42);
			this.labelMonthRange.Name = "labelMonthRange";
			this.labelMonthRange.Size = new System.Drawing.Size(13, 18);
			this.labelMonthRange.TabIndex = 14;
			this.labelMonthRange.Text = "~";
			// 
			// checkBoxTreeSum
			// 
			this.checkBoxTreeSum.Location = new System.Drawing.Point(555, 8);
			this.checkBoxTreeSum.Name = "checkBoxTreeSum";
			this.checkBoxTreeSum.Size = new System.Drawing.Size(105, 24);
			this.checkBoxTreeSum.TabIndex = 11;
			this.checkBoxTreeSum.Text = "관항목별 합계";
			this.checkBoxTreeSum.Visible = false;
			this.checkBoxTreeSum.CheckedChanged += new System.EventHandler(this.checkBoxTreeSum_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 16);
			this.label2.TabIndex = 13;
			this.label2.Text = "일자 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 16);
			this.label1.TabIndex = 12;
			this.label1.Text = "종류 :";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(475, 10);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(91, 19);
			this.radioButton2.TabIndex = 10;
			this.radioButton2.Text = "계정별 현황";
			this.radioButton2.Visible = false;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// textBoxTree
			// 
			this.textBoxTree.Cursor = System.Windows.Forms.Cursors.Hand;
			this.textBoxTree.Enabled = false;
			this.textBoxTree.Location = new System.Drawing.Point(130, 10);
			this.textBoxTree.Name = "textBoxTree";
			this.textBoxTree.Size = new System.Drawing.Size(139, 21);
			this.textBoxTree.TabIndex = 7;
			this.textBoxTree.Text = "";
			this.textBoxTree.TextChanged += new System.EventHandler(this.textBoxTree_TextChanged);
			this.textBoxTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBoxTree_MouseUp);
			// 
			// labelTreeTitle
			// 
			this.labelTreeTitle.Enabled = false;
			this.labelTreeTitle.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelTreeTitle.Location = new System.Drawing.Point(636, 14);
			this.labelTreeTitle.Name = "labelTreeTitle";
			this.labelTreeTitle.Size = new System.Drawing.Size(154, 16);
			this.labelTreeTitle.TabIndex = 6;
			this.labelTreeTitle.Text = "계정별 현황시 선택 계정 :";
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
			this.comboBoxMonth.Location = new System.Drawing.Point(130, 37);
			this.comboBoxMonth.MaxDropDownItems = 13;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(57, 20);
			this.comboBoxMonth.TabIndex = 5;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(790, 10);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(63, 23);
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
			this.comboBoxYear.Location = new System.Drawing.Point(51, 37);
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
			// dw_print
			// 
			this.dw_print.DataWindowObject = "dw_alltree";
			this.dw_print.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_print.Location = new System.Drawing.Point(243, 150);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.HorizontalVertical;
			this.dw_print.Size = new System.Drawing.Size(307, 243);
			this.dw_print.TabIndex = 5;
			this.dw_print.Visible = false;
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.buttonSaveExcel);
			this.panel2.Controls.Add(this.comboBoxMonthTo);
			this.panel2.Controls.Add(this.labelMonthRange);
			this.panel2.Controls.Add(this.checkBoxTreeSum);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.radioButton2);
			this.panel2.Controls.Add(this.textBoxTree);
			this.panel2.Controls.Add(this.labelTreeTitle);
			this.panel2.Controls.Add(this.comboBoxMonth);
			this.panel2.Controls.Add(this.buttonPrint);
			this.panel2.Controls.Add(this.comboBoxYear);
			this.panel2.Controls.Add(this.comboBoxType);
			this.panel2.Controls.Add(this.panel1);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.radioButton1);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(895, 71);
			this.panel2.TabIndex = 6;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.dw_list);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 71);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(895, 562);
			this.panel3.TabIndex = 7;
			// 
			// FormAllTreeListDetail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(895, 633);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.dw_print);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormAllTreeListDetail";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "총계정 원장";
			this.Load += new System.EventHandler(this.FormAllTreeListDetail_Load);
			this.Activated += new System.EventHandler(this.FormAllTreeListDetail_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// SQL 파라미터 값 등록 후 자리표시자 반환
		private string sqlParam( object ao_value )
		{
			// Queues a value and returns the OLE DB positional placeholder. Callers concatenate
			// the returned "?" into the SQL text at the spot the value belongs. Because OLE DB
			// binds parameters by position, the order of sqlParam calls must match the placeholder
			// order in the final text.
			this.ia_sqlParams.Add( ao_value );

			return "?";
		}

		// 등록된 파라미터를 붙여 명령 생성
		private OleDbCommand newCommand( string as_sql )
		{
			// Builds a command on the shared connection and attaches every queued value in queue
			// order. For example, "noteid = ? and acode = ?" gets is_password first and the
			// account code second.
			OleDbCommand lc_command = new OleDbCommand( as_sql, this.oleDbConnection1 );

			foreach( object lo_value in this.ia_sqlParams )
			{
				// The "?" name is not used by the OLE DB provider; only the order of Parameters
				// matters.
				lc_command.Parameters.AddWithValue( "?", lo_value );
			}

			// Emptying the queue makes the next query start with no values. A sqlParam call that
			// is not followed by newCommand would shift its value into the next command's
			// parameter list.
			this.ia_sqlParams.Clear();

			return lc_command;
		}

		/// <summary>
		/// Lets the user pick an account in FormCodeTree, converts the chosen account code into a
		/// sub-code, and reloads the detail grid for it.
		/// </summary>
		private void textBoxTree_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The message tells the user to choose income or expenditure first; nothing else runs.
			if( this.comboBoxType.SelectedIndex == 2 )
			{
				MessageBox.Show( "[전체계정] 으로 상세 계정 현황을 확인하실 수 없습니다." + "\r\n\r\n" + "[수입계정] 또는 [지출계정] 을 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle ,MessageBoxButtons.OK,MessageBoxIcon.Exclamation );

				return;
			}

			int li_year = this.comboBoxYear.SelectedIndex + 2005;
			int li_month = this.comboBoxMonth.SelectedIndex;
			// End month, 1-based. It is passed to the dialog and used below by the period rule
			// that picks the code set.
			int li_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;


			// The dialog receives the type index, the year and the end month, so it can offer
			// codes from the set that matches the period.
			FormCodeTree lw_inst = new FormCodeTree(this.comboBoxType.SelectedIndex, li_year, li_monthTo);

			lw_inst.ShowDialog();

			// An empty account code means no account was chosen, and the current selection is
			// kept.
			string ls_acode = lw_inst.getACode();

			if( ls_acode == "" )
				return;

			string ls_sql = "";

			if( this.oleDbConnection1.State == ConnectionState.Closed )
				this.oleDbConnection1.Open();

            ls_sql = " select "; 
            ls_sql = ls_sql + "		scode "; 
            ls_sql = ls_sql + " from "; 
            ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " "; 
            ls_sql = ls_sql + "	where "; 
            // The noteid value is queued first because its placeholder comes before the acode
            // placeholder added below.
            ls_sql = ls_sql + "		noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";
			
			// Rule for choosing the code set by period. Years before 2010 use the 2009 set and
			// 2010–2011 use the 2010 set. In 2012, a range ending in January or February
			// still uses the 2010 set; any later end month or year uses the 2012 set. Every code-table
			// query in this form repeats this rule and must keep it identical, or sub-codes would
			// be looked up in a different set than the one they were picked from.
			if( li_year < 2010 )
			{
				ls_sql = ls_sql + "		c_year = '2009' and ";
			}
			else if( li_year < 2012 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_monthTo < 3 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else
			{
				ls_sql = ls_sql + "		c_year = '2012' and ";
			}
			ls_sql = ls_sql + "		acode = " + this.sqlParam( ls_acode );
			
			// The command is built only after the SQL text is complete, so both queued values are
			// attached in text order.
			this.oleDbCommand1 = this.newCommand( ls_sql );

			bool lb_changed = false;

			try
			{
				// ExecuteScalar returns the first column of the first row. When no row matches it
				// returns null, ToString throws, the catch swallows the exception, and lb_changed
				// stays false while is_sCode keeps its previous value.
				this.is_sCode = this.oleDbCommand1.ExecuteScalar().ToString();

				// A sub-code of "999" is not treated as a selectable account, so the grid is not
				// reloaded for it.
				if( this.is_sCode != "999" )
					lb_changed = true;
			}
			catch(Exception ex)
			{
				ex.Message.ToString();
			}

			finally
			{
				// The finally block disposes the command and closes the connection whether or not
				// the lookup succeeded.
				this.oleDbCommand1.Dispose();
				this.oleDbConnection1.Close();
			}

			//2012년 -> 2010년 세출 계정의 2012년 2월 부여금상 착오 경정에 대한 특별조치
			if( lw_inst.getCodeType() == 2 )
			{
				if( lw_inst.getCodeSCodeYear() == 3 )
				{
					int li_yearInfo = this.comboBoxYear.SelectedIndex + 2005;
					int li_monthInfoFrom = this.comboBoxMonth.SelectedIndex;
					int li_monthInfoTo = this.comboBoxMonthTo.SelectedIndex + 1;

					if( li_yearInfo == 2012 && li_monthInfoTo < 3 )
					{
						if( this.is_sCode == "135" )
						{
							this.is_sCode = "137";
						}
						else if( this.is_sCode == "134" )
						{
							this.is_sCode = "136";
						}
						else if( this.is_sCode == "133" )
						{
							this.is_sCode = "135";
						}
						else if( this.is_sCode == "132" )
						{
							// Code 132 cannot be shown for this period. The method returns before
							// reloading, and is_sCode stays "132".
							MessageBox.Show( "2012 년 3 월 이후에 생성된 세출의 132 번 계정을 선택하셨습니다." + "\r\n\r\n" + "132 번 계정은 2012 년 2 월까지 관리되던 132, 133,134 번 계정이 통합된 계정입니다." + "\r\n\r\n" + "그런데 조회 기간은 2012 년 3 월 이전으로 정확한 계정별 현황이 나올 수 없습니다." + "\r\n\r\n" + "계정을 다시 선택하시고, 계정 선택 화면에서 2010 년 계정으로 설정 후 원하시는 계정을 다시 선택해주십시오.", FormZalveNixMain.is_ezTitle ,MessageBoxButtons.OK,MessageBoxIcon.Exclamation );

							return;
						}
					}
				}
			}

			if( lb_changed )
			{
				// getFullPath returns "" when is_sCode is empty or "999", and the text box is then
				// left unchanged.
				string ls_fullpath = this.getFullPath();

				if( ls_fullpath != "" )
				{
					// Writing a text other than the placeholder makes readDw choose
					// readDwForAllTree whenever dw_list holds "dw_alltree".
					this.textBoxTree.Text = ls_fullpath;
					this.readDw();
				}
			}

			// Turns grid redraw back on, which readDwForAllTree turns off while it loads.
			this.dw_list.SetRedrawOn();
			this.dw_list.Refresh();
		}

		/// <summary>
		/// Reads the code-table row for is_sCode under the period's code set, then the texts of its
		/// L and M parent codes. It returns "" for no sub-code and otherwise the value of
		/// ls_fullPath at the end of the method.
		/// </summary>
		private string getFullPath()
		{
			string ls_lcode = "";
			string ls_mcode = "";
			string ls_scodeText = "";
			string ls_fullPath = "";

			// Type index 0 or 1 becomes the type value '1' or '2' used in the code table.
			int li_type = this.comboBoxType.SelectedIndex + 1;
			int li_year = this.comboBoxYear.SelectedIndex + 2005;
			int li_month = this.comboBoxMonth.SelectedIndex;
			int li_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			// "" and "999" stand for no sub-code; both return "" and run no query.
			if( this.is_sCode == "" || this.is_sCode == "999" )
				return "";

			string ls_sql = "";

			if( this.oleDbConnection1.State == ConnectionState.Closed )
				this.oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql = ls_sql + "		lcode, mcode, scodeText ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";

			if( li_year < 2010 )
			{
				ls_sql = ls_sql + "		c_year = '2009' and ";
			}
			else if( li_year < 2012 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_monthTo < 3 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else
			{
				ls_sql = ls_sql + "		c_year = '2012' and ";
			}

			ls_sql = ls_sql + "		scode = " + this.sqlParam( this.is_sCode );

			// The integer is embedded as a literal, so the clause reads type = '1' or type = '2'.
			ls_sql = ls_sql + "		and type = '" + li_type.ToString() + "'";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			OleDbDataReader odr = this.oleDbCommand1.ExecuteReader();

			// When several rows match, the last row read supplies the three values. When none
			// match, they stay "".
			while( odr.Read() )
			{
				ls_lcode = odr.GetString(0);
				ls_mcode = odr.GetString(1);
				ls_scodeText = odr.GetString(2);
			}

			odr.Close();

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		lcodeText ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";

			if( li_year < 2010 )
			{
				ls_sql = ls_sql + "		c_year = '2009' and ";
			}
			else if( li_year < 2012 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_monthTo < 3 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else
			{
				ls_sql = ls_sql + "		c_year = '2012' and ";
			}

			// The L-level text is found by the L code read from the sub-code row, skipping rows
			// whose L text is a single blank.
			ls_sql = ls_sql + "		lcode = " + this.sqlParam( ls_lcode );

			ls_sql = ls_sql + "		and lcodetext <> ' ' ";

			ls_sql = ls_sql + "		and type = '" + li_type.ToString() + "'";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			ls_fullPath = this.oleDbCommand1.ExecuteScalar().ToString();

			this.oleDbCommand1.Dispose();


			ls_sql = " select ";
			ls_sql = ls_sql + "		mcodeText ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";

			if( li_year < 2010 )
			{
				ls_sql = ls_sql + "		c_year = '2009' and ";
			}
			else if( li_year < 2012 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_monthTo < 3 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else
			{
				ls_sql = ls_sql + "		c_year = '2012' and ";
			}

			ls_sql = ls_sql + "		mcode = " + this.sqlParam( ls_mcode );
			ls_sql = ls_sql + "		and mcodetext <> ' ' ";
			ls_sql = ls_sql + "		and type = '" + li_type.ToString() + "'";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			// Appends the M-level text after the L-level text, separated by an arrow.
			ls_fullPath = ls_fullPath + " → " + this.oleDbCommand1.ExecuteScalar().ToString();

			this.oleDbCommand1.Dispose();

			// The returned value is the sub-code text read by the first query. The text box
			// therefore shows the sub-code's name.
			ls_fullPath = ls_scodeText;

			this.oleDbConnection1.Close();

			return ls_fullPath;
		}

		/// <summary>
		/// Chooses a loader from the grid's current layout and the text box state, then turns
		/// redraw on and repaints.
		/// </summary>
		public void readDw()
		{
			// "dw_alltree" is the detail layout. The summary layouts (dw_alltreelist,
			// dw_alltreelist_with_budget, dw_alltreelist_with_remain) all go to
			// readDwForAllTreeList.
			if( this.dw_list.DataWindowObject == "dw_alltree" )
			{
				// The placeholder text means the detail view is open but no sub-code is chosen; in
				// that case readDwForAllTreeAll is called instead of readDwForAllTree.
				if( this.textBoxTree.Text != "계정 선택" )
				{
					this.readDwForAllTree();
				}
				else
				{
					this.readDwForAllTreeAll();
				}
			}
			else
			{
				this.readDwForAllTreeList();
			}

			this.dw_list.SetRedrawOn();
			this.dw_list.Refresh();
		}

		// 총계정원장 조회시 계정선택 안했을 경우 출력
		public void readDwForAllTreeList()
		{
			// Fills the summary grid. Rows come from readCode, and then grouped sums from noteData
			// and budget tables are written into the matching rows.
			try
			{
				// If the grid cannot be reset, for example because its layout object is not
				// loaded, the method returns without querying.
				this.dw_list.Reset();
			}
			catch(Exception)
			{
				return;
			}

			// Rows must exist before any amount is written, because every later step finds its row
			// by datatype and scode with FindRow.
			this.readCode();

			int li_year = this.comboBoxYear.SelectedIndex + 2005;
			int li_month = this.comboBoxMonth.SelectedIndex + 1;
			int li_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			string ls_sql = "";
			int li_amt = 0;

			int li_node = 0;
			int li_budget = 0;
			long ll_amt = 0;

			int li_type = 0;

			li_type = this.comboBoxType.SelectedIndex;

			ArrayList lc_code = new ArrayList();
			ArrayList lc_codeText = new ArrayList();

			if( this.oleDbConnection1.State == ConnectionState.Closed )
				this.oleDbConnection1.Open();

			// Builds a YYYYMM key. The year is four digits, so a length of 5 means a one-digit
			// month that needs a leading zero: 2012 and month 3 give "20123", then "201203".
			string ls_startDate = li_year.ToString() + li_month.ToString();

			if( ls_startDate.Length == 5 )
			{
				ls_startDate = li_year.ToString() + "0" + li_month.ToString();
			}

			string ls_endDate = li_year.ToString() + li_monthTo.ToString();

			if( ls_endDate.Length == 5 )
			{
				ls_endDate = li_year.ToString() + "0" + li_monthTo.ToString();
			}

			//이월금 구하기
			int li_month2 = li_month - 1;
			// "YYYY00" sorts before every real month of the year, so it works as an inclusive
			// lower bound for the year.
			string ls_startDate2 = li_year.ToString() + "00";

			//이전월 기준
			li_month2 = li_month - 1;
			int li_year2 = li_year;

			if( li_month2 == 0 )
			{
				li_year2--;
				li_month2 = 12;
			}

			string ls_endDate2 = li_year2.ToString() + li_month2.ToString();

			if( li_month2 < 10 )
			{
				ls_endDate2 = li_year2.ToString() + "0" + li_month2.ToString();
			}

			OleDbDataReader odr;

			// Budget figures are filled only when a budget-showing layout option is selected.
			if( this.radioButtonBudget.Checked || this.radioButtonRemain.Checked )
			{
				int li_row;
				string ls_scode;

				// DataWindow rows are numbered from 1, so the loop runs from 1 through RowCount
				// inclusive.
				for( li_row = 1;li_row < this.dw_list.RowCount + 1;li_row++ )
				{
					// Rows without a sub-code are skipped because every query below filters by it.
					if( ! this.dw_list.IsItemNull( li_row, "scode" ) )
					{
						ls_scode = this.dw_list.GetItemString( li_row, "scode" );

						//그 해 계정과목별 예산액 합계
						ls_sql = " select ";
						ls_sql = ls_sql + "		sum(budget) ";
						ls_sql = ls_sql + " from ";

						// The row's datatype picks the table: '1' reads income budgets, any other
						// value reads expenditure budgets.
						if( this.dw_list.GetItemString( li_row, "datatype" ) == "1" )
						{
							ls_sql = ls_sql + "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
						}
						else
						{
							ls_sql = ls_sql + "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
						}

						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		budgetYear = " + li_year.ToString();
						ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

						// The summary radio handlers clear the text box, so in this view the
						// filter normally applies and each row gets its own sub-code's yearly
						// budget.
						if( this.textBoxTree.Text != "계정 선택" )
						{
							ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode ) + " ";
						}

						this.oleDbCommand1 = this.newCommand( ls_sql );

						try
						{
							// A null sum turns into "" through ToString, and Convert.ToInt32
							// throws on it. The catch below then sets the budget to 0.
							if( this.ib_budget1000 )
							{
								li_budget = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() ) * 1000;
							}
							else	
							{
								li_budget = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
							}
						}
						catch(Exception e)
						{
							e.Message.ToString();
							li_budget = 0;
						}

						this.oleDbCommand1.Dispose();
						
						//추경예산액 합계
						ls_sql = " select ";
						ls_sql = ls_sql + "		bt.budget, bt.scode, ct.scodetext, bt.budgetStep, bt.budgetDate ";
						ls_sql = ls_sql + "	from ";

						if( this.dw_list.GetItemString( li_row, "datatype" ) == "1" )
						{
							ls_sql = ls_sql + "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
						}
						else
						{
							ls_sql = ls_sql + "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
						}
					
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		bt.noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";
						ls_sql = ls_sql + "		ct.noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";
						
						if( li_year < 2010 )
						{
							ls_sql = ls_sql + "		c_year = '2009' and ";
						}
						else if( li_year < 2012 )
						{
							ls_sql = ls_sql + "		c_year = '2010' and ";
						}
						else if( li_year == 2012 && li_monthTo < 3 )
						{
							ls_sql = ls_sql + "		c_year = '2010' and ";
						}
						else
						{
							ls_sql = ls_sql + "		c_year = '2012' and ";
						}
					
						ls_sql = ls_sql + "		bt.budgetYear = " + li_year.ToString();
						ls_sql = ls_sql + "		and ct.scode = bt.scode ";
						ls_sql = ls_sql + "		and bt.scode = " + this.sqlParam( ls_scode ) + " ";
						ls_sql = ls_sql + "		and bt.noteid = " + this.sqlParam( FormZalveNixMain.is_password );

						// The code-table join is restricted to the row's own datatype, so income
						// and expenditure codes with the same sub-code number do not mix.
						ls_sql = ls_sql + "		and ct.type = " + this.sqlParam( this.dw_list.GetItemString( li_row, "datatype" ) ) + " ";

						this.oleDbCommand1 = this.newCommand( ls_sql );

						ll_amt = 0;

						//추경예산액 추가
						try
						{
							odr = this.oleDbCommand1.ExecuteReader();

							while ( odr.Read() )
							{
								try
								{
									if( this.ib_budget1000 )
									{
										li_budget = odr.GetInt32(0) * 1000;
									}
									else	
									{
										li_budget = odr.GetInt32(0);
									}
								}
								catch(Exception ex)
								{
									MessageBox.Show( ex.Message );
								}
							}

							odr.Close();
						}
						catch(Exception ex)
						{
							MessageBox.Show( ex.Message );
						}

						//과목전용분
						this.oleDbCommand1.Dispose();

						// Transfers between budget items apply only to expenditure. Amounts moved
						// out of this sub-code are subtracted and amounts moved in are added.
						if( this.comboBoxType.SelectedIndex == 1 )
						{
							ls_sql = " select ";
							ls_sql = ls_sql + "		fromChange, changeDate ";
							ls_sql = ls_sql + "	from ";
							ls_sql = ls_sql + "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		fromSCode = " + this.sqlParam( ls_scode ) + " ";
							// changeDate is compared as text. "YYYY0000" to "YYYY9999" covers
							// every eight-character date of the selected year.
							ls_sql = ls_sql + "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
							ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

							this.oleDbCommand1 = this.newCommand( ls_sql );

							odr = this.oleDbCommand1.ExecuteReader();

							li_amt = 0;

							while ( odr.Read() )
							{
								// Zero transfer rows are skipped and leave the budget unchanged.
								if( odr.GetInt32(0) != 0 )
								{
									try
									{
										li_amt = odr.GetInt32(0);

										if( this.ib_budget1000 )
										{
											li_amt *= 1000;
										}

										li_budget = li_budget - li_amt;
									}
									catch(Exception e)
									{
										e.Message.ToString();
									}
								}
							}

							odr.Close();

							this.oleDbCommand1.Dispose();

							ls_sql = " select ";
							ls_sql = ls_sql + "		toChange, changeDate ";
							ls_sql = ls_sql + "	from ";
							ls_sql = ls_sql + "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		toSCode = " + this.sqlParam( ls_scode ) + " ";
							ls_sql = ls_sql + "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
							ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

							this.oleDbCommand1 = this.newCommand( ls_sql );

							odr = this.oleDbCommand1.ExecuteReader();

							while ( odr.Read() )
							{
								if( odr.GetInt32(0) != 0 )
								{
									try
									{
										li_amt = odr.GetInt32(0);

										if( this.ib_budget1000 )
										{
											li_amt *= 1000;
										}

										li_budget = li_budget + li_amt;
									}
									catch(Exception e)
									{
										e.Message.ToString();
									}
								}
							}

							odr.Close();

							this.oleDbCommand1.Dispose();
						}

						// The resulting figure is written to the row's budget column.
						this.dw_list.SetItemDouble( li_row, "budget", li_budget );
					}
				}
			}

			//월 합계
			ls_sql = " select ";
			ls_sql = ls_sql + "		datatype, sCode, sum(noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			// noteDateYear + noteDateMonth concatenates into a six-character key such as "201203".
			// The between test is a text comparison, so it depends on months being stored as two
			// digits.
			ls_sql = ls_sql + "		(noteDateYear + noteDateMonth between '" + ls_startDate2 + "' and '" + ls_endDate2 + "') ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			ls_sql = ls_sql + "		and minus = 'N' ";

			ls_sql = ls_sql + "	group by ";
			ls_sql = ls_sql + "		datatype, sCode ";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			odr = this.oleDbCommand1.ExecuteReader();

			while ( odr.Read() )
			{
				// Each grouped result is matched to its summary row by datatype and sub-code.
				// Results with no matching row, such as codes not loaded by readCode, are dropped.
				li_node = this.dw_list.FindRow( "datatype = '" + odr.GetString(0) + "' and scode = '" + odr.GetString(1) + "'", 0, this.dw_list.RowCount );

				if( li_node >= 1 )
				{
					this.dw_list.SetItemString( li_node, "datatype", odr.GetString(0) );

					if( odr.GetString(0) == "1" )
					{
						this.dw_list.SetItemDouble( li_node, "monthincome", odr.GetInt32(2) );
					}
					else
					{
						// Expenditure month totals are written only when the start month is later
						// than January. For a January start the before-range is empty anyway.
						if( this.comboBoxMonth.SelectedIndex > 0 )
							this.dw_list.SetItemDouble( li_node, "monthoutput", odr.GetInt32(2) );
					}
				}
			}

			odr.Close();

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		datatype, sCode, sum(noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";

			ls_sql = ls_sql + "		(noteDateYear + noteDateMonth between '" + ls_startDate2 + "' and '" + ls_endDate2 + "') ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			ls_sql = ls_sql + "		and minus = 'Y' ";

			ls_sql = ls_sql + "	group by ";
			ls_sql = ls_sql + "		datatype, sCode ";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			odr = this.oleDbCommand1.ExecuteReader();

			while ( odr.Read() )
			{
				li_node = this.dw_list.FindRow( "datatype = '" + odr.GetString(0) + "' and scode = '" + odr.GetString(1) + "'", 0, this.dw_list.RowCount );

				if( li_node >= 1 )
				{
					this.dw_list.SetItemString( li_node, "datatype", odr.GetString(0) );

					if( odr.GetString(0) == "1" )
					{
						// Netting works by reading back the value the matching 'N' query wrote and
						// subtracting the 'Y' sum from it.
						this.dw_list.SetItemDouble( li_node, "monthincome", this.dw_list.GetItemDouble( li_node, "monthincome" ) - odr.GetInt32(2) );
					}
					else
					{
						if( this.comboBoxMonth.SelectedIndex > 0 )
							this.dw_list.SetItemDouble( li_node, "monthoutput", this.dw_list.GetItemDouble( li_node, "monthoutput" ) - odr.GetInt32(2) );
					}
				}
			}

			odr.Close();

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		datatype, sCode, sum(noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		(noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "') ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			ls_sql = ls_sql + "		and minus = 'N' ";

			ls_sql = ls_sql + "	group by ";
			ls_sql = ls_sql + "		datatype, sCode ";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			odr = this.oleDbCommand1.ExecuteReader();

			while ( odr.Read() )
			{
				li_node = this.dw_list.FindRow( "datatype = '" + odr.GetString(0) + "' and scode = '" + odr.GetString(1) + "'", 0, this.dw_list.RowCount );

				if( li_node >= 1 )
				{
					this.dw_list.SetItemString( li_node, "datatype", odr.GetString(0) );

					if( odr.GetString(0) == "1" )
					{
						this.dw_list.SetItemDouble( li_node, "income", odr.GetInt32(2) );
					}
					else
					{
						this.dw_list.SetItemDouble( li_node, "output", odr.GetInt32(2) );
					}
				}
			}

			odr.Close();

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		datatype, sCode, sum(noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		(noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "') ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			ls_sql = ls_sql + "		and minus = 'Y' ";

			ls_sql = ls_sql + "	group by ";
			ls_sql = ls_sql + "		datatype, sCode ";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			odr = this.oleDbCommand1.ExecuteReader();

			while ( odr.Read() )
			{
				li_node = this.dw_list.FindRow( "datatype = '" + odr.GetString(0) + "' and scode = '" + odr.GetString(1) + "'", 0, this.dw_list.RowCount );

				if( li_node >= 1 )
				{
					this.dw_list.SetItemString( li_node, "datatype", odr.GetString(0) );

					if( odr.GetString(0) == "1" )
					{
						this.dw_list.SetItemDouble( li_node, "income", this.dw_list.GetItemDouble( li_node, "income" ) - odr.GetInt32(2) );
					}
					else
					{
						this.dw_list.SetItemDouble( li_node, "output", this.dw_list.GetItemDouble( li_node, "output" ) - odr.GetInt32(2) );
					}
				}
			}

			odr.Close();

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		datatype, sCode, sum(noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			// Year-to-date covers "YYYY00" through the end month, so scodetotal includes the
			// months before the start as well as the selected range.
			ls_sql = ls_sql + "		(noteDateYear + noteDateMonth between '" + ls_startDate2 + "' and '" + ls_endDate + "') ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			ls_sql = ls_sql + "		and minus = 'N' ";

			ls_sql = ls_sql + "	group by ";
			ls_sql = ls_sql + "		datatype, sCode ";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			odr = this.oleDbCommand1.ExecuteReader();

			while ( odr.Read() )
			{
				li_node = this.dw_list.FindRow( "datatype = '" + odr.GetString(0) + "' and scode = '" + odr.GetString(1) + "'", 0, this.dw_list.RowCount );

				if( li_node >= 1 )
				{
					this.dw_list.SetItemDouble( li_node, "scodetotal", odr.GetInt32(2) );
				}
			}

			odr.Close();

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		datatype, sCode, sum(noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		(noteDateYear + noteDateMonth between '" + ls_startDate2 + "' and '" + ls_endDate + "') ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
			ls_sql = ls_sql + "		and minus = 'Y' ";

			ls_sql = ls_sql + "	group by ";
			ls_sql = ls_sql + "		datatype, sCode ";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			odr = this.oleDbCommand1.ExecuteReader();

			while ( odr.Read() )
			{
				li_node = this.dw_list.FindRow( "datatype = '" + odr.GetString(0) + "' and scode = '" + odr.GetString(1) + "'", 0, this.dw_list.RowCount );

				if( li_node >= 1 )
				{
					this.dw_list.SetItemDouble( li_node, "scodetotal", this.dw_list.GetItemDouble( li_node, "scodetotal" ) - odr.GetInt32(2) );
				}
			}

			odr.Close();

			this.oleDbCommand1.Dispose();

			ll_amt = 0;
			
			// Locates the income row that receives the carry-forward balance: sub-code 611 for
			// years before 2010, and 711 from 2010 on.
			if( li_year < 2010 )
			{
				li_node = this.dw_list.FindRow( "datatype = '1' and scode = '611'", 1, this.dw_list.RowCount );
			}
			else
			{
				li_node = this.dw_list.FindRow( "datatype = '1' and scode = '711'", 1, this.dw_list.RowCount );
			}

			// "(year-1)99" is above every month key of the previous year, so "<=" takes all
			// earlier years. For 2012 the bound is "201199".
			ls_startDate = "";
            li_year2 = li_year - 1;
			ls_startDate = li_year2.ToString() + "99";

			ls_sql = " select ";
			ls_sql = ls_sql + "		sum (noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			// The four queries compute the net balance at the end of the previous year as income
			// 'N' minus income 'Y' minus expenditure 'N' plus expenditure 'Y'. For example, 5,000
			// net income and 3,000 net expenditure give 2,000. A null sum makes Convert.ToInt64
			// throw, and the catch leaves ll_amt unchanged, so an empty group adds nothing.
			ls_sql = ls_sql + "		noteDateYear + noteDateMonth <= '" + ls_startDate + "' ";
			ls_sql = ls_sql + "		and dataType = '1' ";
			ls_sql = ls_sql + "		and minus = 'N' ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			this.oleDbCommand1 = this.newCommand( ls_sql );
			
			try
			{
				ll_amt = ll_amt + Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
			}
			catch(Exception e)
			{
				e.Message.ToString();
			}

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		sum (noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteDateYear + noteDateMonth <= '" + ls_startDate + "' ";
			ls_sql = ls_sql + "		and dataType = '1' ";
			ls_sql = ls_sql + "		and minus = 'Y' ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			this.oleDbCommand1 = this.newCommand( ls_sql );

			try
			{
				ll_amt = ll_amt - Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
			}
			catch(Exception e)
			{
				e.Message.ToString();
			}

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		sum (noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteDateYear + noteDateMonth <= '" + ls_startDate + "' ";
			ls_sql = ls_sql + "		and dataType = '2' ";
			ls_sql = ls_sql + "		and minus = 'N' ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			this.oleDbCommand1 = this.newCommand( ls_sql );

			try
			{
				ll_amt = ll_amt - Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
			}
			catch(Exception e)
			{
				e.Message.ToString();
			}

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		sum (noteMoney) ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteDateYear + noteDateMonth <= '" + ls_startDate + "' ";
			ls_sql = ls_sql + "		and dataType = '2' ";
			ls_sql = ls_sql + "		and minus = 'Y' ";
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			this.oleDbCommand1 = this.newCommand( ls_sql );
			
			try
			{
				ll_amt = ll_amt + Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
			}
			catch(Exception e)
			{
				e.Message.ToString();
			}

			this.oleDbCommand1.Dispose();

			// The prior-year balance is kept separately before current-year income is added to
			// ll_amt.
			long ll_prevAmt = ll_amt;

			// For starts after January, net income of the current year up to the month before the
			// start is added. SelectedIndex is that month: an April start (index 3) sums "YYYY00"
			// through "YYYY03". Only income is added here.
			if( this.comboBoxMonth.SelectedIndex != 0 )
			{
				int li_month3 = this.comboBoxMonth.SelectedIndex;

				if( li_month3 < 10 )
				{
					ls_startDate = li_year.ToString() + "0" + li_month3.ToString();
				}
				else
				{
					ls_startDate = li_year.ToString() + li_month3.ToString();
				}

				ls_startDate2 = li_year.ToString() + "00";

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		dataType = '1' ";
				ls_sql = ls_sql + "		and minus = 'N' ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
				ls_sql = ls_sql + "		and noteDateYear + noteDateMonth between '" + ls_startDate2 + "' and '" + ls_startDate + "' ";

				this.oleDbCommand1 = this.newCommand( ls_sql );
			
				try
				{
					ll_amt = ll_amt + Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
				}

				this.oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		dataType = '1' ";
				ls_sql = ls_sql + "		and minus = 'Y' ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
				ls_sql = ls_sql + "		and noteDateYear + noteDateMonth between '" + ls_startDate2 + "' and '" + ls_startDate + "' ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					ll_amt = ll_amt - Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
				}

				this.oleDbCommand1.Dispose();
			}

			// With a January start, the carry row's income column shows the prior-year balance
			// itself.
			if( this.comboBoxMonth.SelectedIndex == 0 )
			{
				if( this.comboBoxType.SelectedIndex == 0 || this.comboBoxType.SelectedIndex == 2 )
				{
					if( li_node > 0 )
					{
						this.dw_list.SetItemDouble( li_node, "income", ll_prevAmt );
					}
				}
			}

			// For the income type, the carry row's year-to-date total is overwritten with the
			// prior-year balance, replacing the grouped sum written above.
			if( this.comboBoxType.SelectedIndex == 0 || this.comboBoxType.SelectedIndex == 2 )
			{
				if( li_node > 0 )
				{
					this.dw_list.SetItemDouble( li_node, "scodetotal", ll_prevAmt );
				}
			}

			//이월금 입력
			if( li_node > 0 )
			{
				if( this.comboBoxMonth.SelectedIndex < 1 )
				{
					ll_amt = 0;
				}

				for( int li_row = 1;li_row < this.dw_list.RowCount + 1;li_row++ )
				{
					this.dw_list.SetItemDouble( li_row, "prevyearremain", ll_amt );
				}
			}

			this.oleDbConnection1.Close();

			this.dw_list.SetRedrawOn();
		}

		// 총계정원장 조회시 계정선택 안할 경우 불러오는 코드
		public void readCode()
		{
            int li_year = this.comboBoxYear.SelectedIndex + 2005;
            int li_month = this.comboBoxMonth.SelectedIndex;
            int li_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			string ls_sql = "";
			string ls_code = "";
			string ls_codeText = "";
			int li_node = 0;
			int li_type = 0;

			li_type = this.comboBoxType.SelectedIndex;

			try
			{
				// A failure to open is shown in a message box, and the method goes on to run its
				// queries.
				if( this.oleDbConnection1.State == ConnectionState.Closed )
					this.oleDbConnection1.Open();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show( e.Message );
			}

			ArrayList lc_code = new ArrayList();
			ArrayList lc_codeText = new ArrayList();
			
			ls_sql = " select ";
			ls_sql = ls_sql + "		LCode, LCodeText ";
			ls_sql = ls_sql + " from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";

			// Same period-to-code-set rule as in textBoxTree_MouseUp. All queries here must use
			// the same c_year so the lookup lists and the rows come from one set.
			if( li_year < 2010 )
			{
				ls_sql = ls_sql + "		c_year = '2009' and ";
			}
			else if( li_year < 2012 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_monthTo < 3 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else
			{
				ls_sql = ls_sql + "		c_year = '2012' and ";
			}

			// These ACode bounds pick L-level entries for the type. The comparison is on text, not
			// numbers.
			if( li_type == 0 )
			{
				ls_sql = ls_sql + "		ACode between '100' and '199' ";
			}
			else if( li_type == 1 )
			{
				ls_sql = ls_sql + "		ACode between '2000' and '2999' ";
			}
			else if( li_type == 2 )
			{
				ls_sql = ls_sql + "		ACode between '100' and '2999' ";
			}

			this.oleDbCommand1 = this.newCommand( ls_sql );

			OleDbDataReader odr = this.oleDbCommand1.ExecuteReader();

			while( odr.Read() )
			{
				// Entries with blank text are left out, so rows whose parent text is blank fall
				// back to the default text below.
				if( odr.GetString(1).Trim().Length > 0 )
				{
					lc_code.Add( odr.GetString(0) );
					lc_codeText.Add( odr.GetString(1) );
				}
			}

			odr.Close();

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		MCode, MCodeText ";
			ls_sql = ls_sql + " from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";

			if( li_year < 2010 )
			{
				ls_sql = ls_sql + "		c_year = '2009' and ";
			}
			else if( li_year < 2012 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_monthTo < 3 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else
			{
				ls_sql = ls_sql + "		c_year = '2012' and ";
			}

			ls_sql = ls_sql + "		MCode <> '999' ";
			
			// M-level entries are picked by longer ACode bounds, again compared as text.
			if( li_type == 0 )
			{
				ls_sql = ls_sql + "		and ACode between '10000' and '19999'";
			}
			else if( li_type == 1 )
			{
				ls_sql = ls_sql + "		and ACode between '2000000' and '2999999'";
			}
			else if( li_type == 2 )
			{
				ls_sql = ls_sql + "		and ACode between '10000' and '2999999'";
			}

			this.oleDbCommand1 = this.newCommand( ls_sql );

			odr = this.oleDbCommand1.ExecuteReader();

			while( odr.Read() )
			{
				if( odr.GetString(1).Trim().Length > 0 )
				{
					// M codes and texts are added to the same lists as the L codes, and both
					// lookups below search these combined lists with IndexOf, which returns the
					// first match.
					lc_code.Add( odr.GetString(0) );
					lc_codeText.Add( odr.GetString(1) );
				}
			}

			odr.Close();

			this.oleDbCommand1.Dispose();
			
			ls_sql = " select ";
			ls_sql = ls_sql + "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content, type ";
			ls_sql = ls_sql + " from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";

			if( li_year < 2010 )
			{
				ls_sql = ls_sql + "		c_year = '2009' and ";
			}
			else if( li_year < 2012 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_monthTo < 3 )
			{
				ls_sql = ls_sql + "		c_year = '2010' and ";
			}
			else
			{
				ls_sql = ls_sql + "		c_year = '2012' and ";
			}

			ls_sql = ls_sql + "		sCode <> '999' ";
			
			// Only index 0 and 1 add a type filter; any other index leaves both types in the
			// result.
			if( li_type == 0 )
			{
				ls_sql = ls_sql + "		and type = '1' ";
			}
			else if( li_type == 1 )
			{
				ls_sql = ls_sql + "		and type = '2' ";
			}

			// Ordering by L, M and S code, together with appending rows at the end, keeps the grid
			// in code order, which the trailer groups rely on.
			ls_sql = ls_sql + "	order by LCode asc, MCode asc, SCode asc ";

			this.oleDbCommand1 = this.newCommand( ls_sql );

			odr = this.oleDbCommand1.ExecuteReader();

			int li_index;

			while( odr.Read() )
			{
				// InsertRow(0) appends a new row after the last one.
				li_node = this.dw_list.InsertRow(0);
				this.dw_list.SetItemString( li_node, "acode", odr.GetString(0) );
				this.dw_list.SetItemString( li_node, "lcode", odr.GetString(1) );

				ls_code = odr.GetString(1);
				li_index = lc_code.IndexOf( ls_code );

				// A missing L code gets the default text instead of failing.
				ls_codeText = ( li_index >= 0 ) ? lc_codeText[li_index].ToString() : "내용없음";

				this.dw_list.SetItemString( li_node, "lcodetext", odr.GetString(1) + " " + ls_codeText );

				// The code-table type ('1' or '2') becomes the row's datatype, which FindRow later
				// matches against noteData's datatype.
				this.dw_list.SetItemString( li_node, "datatype", odr.GetString(8) );

				ls_code = odr.GetString(3);
				// IndexOf returns -1 for a missing M code, the indexer then throws
				// ArgumentOutOfRangeException, and the catch substitutes the default text.
				li_index = lc_code.IndexOf( ls_code );

				try
				{
					ls_codeText = lc_codeText[li_index].ToString();
				}
				catch(Exception e)
				{
					e.Message.ToString();
					ls_codeText = "내용없음";
				}

				this.dw_list.SetItemString( li_node, "mcode", odr.GetString(3) );
				this.dw_list.SetItemString( li_node, "mcodetext", odr.GetString(3) + " " + ls_codeText );

				this.dw_list.SetItemString( li_node, "scode", odr.GetString(5) );
				this.dw_list.SetItemString( li_node, "scodetext", odr.GetString(5) + " " + odr.GetString(6) );

				ls_code = this.dw_list.GetItemString( li_node, "lcode" );
				ls_code = this.dw_list.GetItemString( li_node, "mcode" );
			}

			odr.Close();

			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}

		// 총계정원장 조회시 계정선택 했을 경우 출력 <공통>
		public void readDwForAllTreeAll()
		{
		}

		// 총계정원장 조회시 계정선택 했을 경우 출력
		public void readDwForAllTree()
		{
			string ls_sql = "";
			string ls_startDate = "";
			int li_year = this.comboBoxYear.SelectedIndex + 2005;
			int li_type = this.comboBoxType.SelectedIndex + 1;
			int li_month = this.comboBoxMonth.SelectedIndex + 1;
			int li_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;
			int li_amt = 0;
			int li_budget = 0;
			int li_insertRow = 0;
			int li_remain = 0;
			long ll_budget = 0;
			long ll_remain = 0;
			bool lb_addBudget = false;
			ArrayList lc_code = new ArrayList();
			ArrayList lc_codeText = new ArrayList();

			string ls_addBudgetDate = "";

			if( this.oleDbConnection1.State == ConnectionState.Closed )
				this.oleDbConnection1.Open();

			this.ib_retrieve = true;

			// Redraw stays off until the end of the method, so the many row inserts are not
			// painted one by one.
			this.dw_list.SetRedrawOff();

			// Assigning the layout again and resetting drops all rows from the previous load.
			this.dw_list.DataWindowObject = "dw_alltree";

			this.dw_list.Reset();

			// Local copy of the sub-code, used by every query below.
			string ls_scode = this.is_sCode;

			if( this.comboBoxType.SelectedIndex == 0 )
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		count(biindex) ";
				ls_sql = ls_sql + " from ";
				ls_sql = ls_sql + "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		count(biindex) ";
				ls_sql = ls_sql + " from ";
				ls_sql = ls_sql + "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}

			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		budgetYear = " + li_year.ToString();
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			if( this.textBoxTree.Text != "계정 선택" )
			{
				ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode ) + " ";
			}

			this.oleDbCommand1 = this.newCommand( ls_sql );

			string ls_countRow = "";

			try
			{
				ls_countRow = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception e)
			{
				e.Message.ToString();
				ls_countRow = "0";
			}

			this.oleDbCommand1.Dispose();
            
            // Yearly base budget for the sub-code, from the income or expenditure budget table
            // depending on the type.
            if( this.comboBoxType.SelectedIndex == 0 )
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		sum(budget) ";
				ls_sql = ls_sql + " from ";
				ls_sql = ls_sql + "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		sum(budget) ";
				ls_sql = ls_sql + " from ";
				ls_sql = ls_sql + "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}

			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		budgetYear = " + li_year.ToString();
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			if( this.textBoxTree.Text != "계정 선택" )
			{
				// For expenditure in a range ending before March 2012, sub-codes map to the budget
				// codes used in that period: 132 to '132', 133 and 134 to '1320', 135 to '133',
				// 136 to '134', 137 to '135'. Other codes are queried unchanged.
				if( this.comboBoxType.SelectedIndex == 1
					&& li_year == 2012 && li_monthTo < 3 )
				{
					if( ls_scode == "132" )
					{
						ls_sql = ls_sql + "		and sCode = '132' ";
					}
					else if( ls_scode == "133" )
					{
						ls_sql = ls_sql + "		and sCode = '1320' ";
					}
					else if( ls_scode == "134" )
					{
						ls_sql = ls_sql + "		and sCode = '1320' ";
					}
					else if( ls_scode == "135" )
					{
						ls_sql = ls_sql + "		and sCode = '133' ";
					}
					else if( ls_scode == "136" )
					{
						ls_sql = ls_sql + "		and sCode = '134' ";
					}
					else if( ls_scode == "137" )
					{
						ls_sql = ls_sql + "		and sCode = '135' ";
					}
					else
					{
						ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode );
					}
				}
				else
				{
					ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode ) + " ";
				}
			}

			this.oleDbCommand1 = this.newCommand( ls_sql );

			try
			{
				// A null sum gives "" and a FormatException, which the catch turns into a budget
				// of 0.
				ll_budget = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch(Exception e)
			{
				e.Message.ToString();
				ll_budget = 0;
			}

			this.oleDbCommand1.Dispose();

			// The thousand-unit scaling is applied after the read, so the 0 fallback stays 0.
			if( this.ib_budget1000 )
				ll_budget = ll_budget * 1000;
			
			// Counts supplementary-budget rows for the year; the step below runs only when there
			// are any.
			ls_sql = " select ";
			ls_sql = ls_sql + "		count(*) ";
			ls_sql = ls_sql + "	from ";

			if( li_type == 1 )
			{
				ls_sql = ls_sql + "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				ls_sql = ls_sql + "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
			}

			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		budgetYear = " + li_year.ToString();
			ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

			this.oleDbCommand1 = this.newCommand( ls_sql );

			int li_row = 0;

			OleDbDataReader odr = this.oleDbCommand1.ExecuteReader();

			li_row = 0;

			while ( odr.Read() )
			{
				if( odr.IsDBNull(0) )
					break;

				li_row = odr.GetInt32(0);
			}

			odr.Close();

			this.oleDbCommand1.Dispose();

			// 추경분 리포팅
			int li_node = 0;

			if( li_row > 0 )
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		bt.budget, bt.scode, ct.scodetext, bt.budgetStep, bt.budgetDate ";
				ls_sql = ls_sql + "	from ";

				if( li_type == 1 )
				{
					ls_sql = ls_sql + "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
				}
				else
				{
					ls_sql = ls_sql + "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
				}
			
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		bt.noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";
				ls_sql = ls_sql + "		ct.noteid = " + this.sqlParam( FormZalveNixMain.is_password ) + " and ";
				
				if( li_year < 2010 )
				{
					ls_sql = ls_sql + "		c_year = '2009' and ";
				}
				else if( li_year < 2012 )
				{
					ls_sql = ls_sql + "		c_year = '2010' and ";
				}
				else if( li_year == 2012 && li_monthTo < 3 )
				{
					ls_sql = ls_sql + "		c_year = '2010' and ";
				}
				else
				{
					ls_sql = ls_sql + "		c_year = '2012' and ";
				}

				ls_sql = ls_sql + "		bt.budgetYear = " + li_year.ToString();
				ls_sql = ls_sql + "		and ct.scode = bt.scode ";
				ls_sql = ls_sql + "		and bt.sCode = " + this.sqlParam( ls_scode ) + " ";
				ls_sql = ls_sql + "		and bt.noteid = " + this.sqlParam( FormZalveNixMain.is_password );

				ls_sql = ls_sql + "		and ct.type = '" + li_type.ToString() + "' ";

				// The ct.type filter uses the 1-based type, so only code-table rows of the
				// selected type are joined.
				this.oleDbCommand1 = this.newCommand( ls_sql );

				ll_remain = 0;

				try
				{
					odr = this.oleDbCommand1.ExecuteReader();

					while ( odr.Read() )
					{
						// 2012년 2월까지 조회시 2012년 3월 이후 지출 추경분은 제외
						if( li_type == 2
							&& Convert.ToInt32( odr.GetString(4) ) >= 20120300
							 && li_year == 2012 && li_monthTo < 3 )
						{
							// The break ends the whole read, so no supplementary row that comes
							// after the first excluded one in the result is shown either.
							break;
						}

						li_insertRow = this.dw_list.InsertRow(0);
						
						try
						{
							if( this.ib_budget1000 )
							{
								this.dw_list.SetItemDouble( li_insertRow, "budget", odr.GetInt32(0) * 1000 );
								// ll_remain takes the amount of the supplementary row just read.
								ll_remain = odr.GetInt32(0) * 1000;
							}
							else	
							{
								this.dw_list.SetItemDouble( li_insertRow, "budget", odr.GetInt32(0) );
								ll_remain = odr.GetInt32(0);
							}

							// "02" marks a supplementary-budget row; the running-budget pass at
							// the end treats its amount as the whole budget from that row on.
							this.dw_list.SetItemString( li_insertRow, "proofno", "02" );
							// budgetDate is an eight-character date. Characters 4–7 give MMDD and
							// 0–5 give YYYYMM: "20120315" gives notedate "0315" and yearMonth
							// "201203".
							this.dw_list.SetItemString( li_insertRow, "notedate", odr.GetString(4).Substring( 4, 4 ) );

							// For a single-month range the row is placed in the selected month, so
							// it sorts and groups with that month's vouchers.
							if( this.comboBoxMonth.SelectedIndex != this.comboBoxMonthTo.SelectedIndex )
							{
								this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(4).Substring( 0, 6 ) );
							}
							else
							{
								int li_yearMonth = this.comboBoxMonth.SelectedIndex + 1;

								if( li_yearMonth < 10 )
								{
									this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(4).Substring( 0, 4 ) + "0" + li_yearMonth.ToString() );
								}
								else
								{
									this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(4).Substring( 0, 4 ) + li_yearMonth.ToString() );
								}
							}

							this.dw_list.SetItemString( li_insertRow, "notememo", odr.GetInt32(3).ToString() + "차 추경예산액" );

							if( odr.GetInt32(3) == 1 )
							{
								// The first step's year-month is kept; the opening budget row uses
								// it when vouchers begin after that month.
								ls_addBudgetDate = this.dw_list.GetItemString( li_insertRow, "yearmonth" );
							}
						}
						catch(Exception e)
						{
							MessageBox.Show( e.Message );
						}
					}

					odr.Close();
				}
				catch(Exception e)
				{
					MessageBox.Show( e.Message );
				}

				this.oleDbCommand1.Dispose();
			}

			if( this.dw_list.RowCount > 0 )
			{
				// Sorting by yearmonth, proofno and notedate puts the budget rows in date order
				// before the transfer and voucher rows are added.
				this.dw_list.SetSort( "yearmonth a, proofno a, notedate a " );
				this.dw_list.Sort();
				this.dw_list.CalculateGroups();
			}

			//편성분 수정
			if( this.comboBoxType.SelectedIndex == 1 )
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		fromChange, changeDate ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		fromSCode = " + this.sqlParam( ls_scode ) + " ";
				ls_sql = ls_sql + "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

				this.oleDbCommand1 = this.newCommand( ls_sql );

				odr = this.oleDbCommand1.ExecuteReader();

				li_amt = 0;

				while ( odr.Read() )
				{
					if( odr.GetInt32(0) != 0 )
					{
						try
						{
							li_amt = odr.GetInt32(0);

							if( this.ib_budget1000 )
							{
								li_amt = li_amt * 1000;
							}

							if ( li_amt != 0 )
							{
								li_node = 0;

								for( li_row = 1;li_row < this.dw_list.RowCount + 1;li_row++ )
								{
									if( Convert.ToInt32( this.dw_list.GetItemString( li_row, "notedate" ) ) < Convert.ToInt32( odr.GetString(1).Substring(4,4) ) )
									{
										li_node = li_row;
										break;
									}
								}

								li_insertRow = this.dw_list.InsertRow(0);

								try
								{
									// The row stores the negated amount, so the running-budget
									// pass can simply add "04" amounts.
									this.dw_list.SetItemDouble( li_insertRow, "budget", -li_amt );
									ll_remain = ll_remain - li_amt;
									this.dw_list.SetItemString( li_insertRow, "proofno", "04" );
									this.dw_list.SetItemString( li_insertRow, "notedate", odr.GetString(1).Substring( 4, 4 ) );

									if( this.comboBoxMonth.SelectedIndex != this.comboBoxMonthTo.SelectedIndex )
									{
										this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1).Substring( 0, 6 ) );
									}
									else
									{
										int li_yearMonth = this.comboBoxMonth.SelectedIndex + 1;

										if( li_yearMonth < 10 )
										{
											this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1).Substring( 0, 4 ) + "0" + li_yearMonth.ToString() );
										}
										else
										{
											this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1).Substring( 0, 4 ) + li_yearMonth.ToString() );
										}
									}

									this.dw_list.SetItemString( li_insertRow, "notememo", "과목 예산 전용" );
								}
								catch(Exception ex)
								{
									MessageBox.Show( ex.Message );
								}
							}
						}
						catch(Exception e)
						{
							e.Message.ToString();
						}
					}
				}

				odr.Close();

				this.oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql = ls_sql + "		toChange, changeDate ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		toSCode = " + this.sqlParam( ls_scode ) + " ";
				ls_sql = ls_sql + "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

				this.oleDbCommand1 = this.newCommand( ls_sql );

				odr = this.oleDbCommand1.ExecuteReader();

				while ( odr.Read() )
				{
					if( odr.GetInt32(0) != 0 )
					{
						try
						{
							li_amt = odr.GetInt32(0);

							if( this.ib_budget1000 )
							{
								li_amt = li_amt * 1000;
							}

							if ( li_amt != 0 )
							{
								li_node = 0;

								for( li_row = 1;li_row < this.dw_list.RowCount + 1;li_row++ )
								{
									if( Convert.ToInt32( this.dw_list.GetItemString( li_row, "notedate" ) ) < Convert.ToInt32( odr.GetString(1).Substring(4,4) ) )
									{
										li_node = li_row;
										break;
									}
								}

								li_insertRow = this.dw_list.InsertRow(0);

								try
								{
									// Incoming transfers are stored as positive amounts.
									this.dw_list.SetItemDouble( li_insertRow, "budget", li_amt );
									ll_remain = ll_remain + li_amt;
									this.dw_list.SetItemString( li_insertRow, "proofno", "04" );
									this.dw_list.SetItemString( li_insertRow, "notedate", odr.GetString(1).Substring( 4, 4 ) );

									if( this.comboBoxMonth.SelectedIndex != this.comboBoxMonthTo.SelectedIndex )
									{
										this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1).Substring( 0, 6 ) );
									}
									else
									{
										int li_yearMonth = this.comboBoxMonth.SelectedIndex + 1;

										if( li_yearMonth < 10 )
										{
											this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1).Substring( 0, 4 ) + "0" + li_yearMonth.ToString() );
										}
										else
										{
											this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1).Substring( 0, 4 ) + li_yearMonth.ToString() );
										}
									}

									this.dw_list.SetItemString( li_insertRow, "notememo", "과목 예산 전용" );
								}
								catch(Exception ex)
								{
									MessageBox.Show( ex.Message );
								}
							}

						}
						catch(Exception e)
						{
							e.Message.ToString();
						}
					}
				}

				odr.Close();

				this.oleDbCommand1.Dispose();
			}

			li_type = this.comboBoxType.SelectedIndex + 1;

            //이월금 계산
			li_amt = 0;
            
			// SelectedIndex equals the last month before the start. An April start (index 3) gives
			// the end key "YYYY03", and a January start gives "YYYY00".
			li_month = this.comboBoxMonth.SelectedIndex;
			ls_startDate = li_year.ToString() + "00";
			string ls_endDate = "";

			if( li_month < 0 )
			{
				li_month = 0;
			}

			if( li_month < 10 )
			{
				ls_endDate = li_year.ToString() + "0" + li_month.ToString();
			}
			else
			{
				ls_endDate = li_year.ToString() + li_month.ToString();
			}
			
			// The plain path sums the sub-code's vouchers from the start of the year to the month
			// before the start. It covers income, other years, and 2012 ranges ending before
			// March. Only 2012 expenditure ranges ending in March or later take the split path.
			if( li_type == 1 || li_year != 2012 || ( li_year == 2012 && li_monthTo < 3 ) )
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "' ";
				ls_sql = ls_sql + "		and dataType = '" + li_type.ToString() + "' ";

				if( this.textBoxTree.Text != "계정 선택" )
				{
					ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode ) + " ";
				}

				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
				ls_sql = ls_sql + "		and minus = 'N' ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					// A null sum makes the conversion throw, and li_amt falls back to 0. In the
					// 'Y' query below, the fallback leaves li_amt as it is.
					li_amt = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
					li_amt = 0;
				}

				this.oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "' ";
				ls_sql = ls_sql + "		and dataType = '" + li_type.ToString() + "' ";

				if( this.textBoxTree.Text != "계정 선택" )
				{
					ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode ) + " ";
				}

				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
				ls_sql = ls_sql + "		and minus = 'Y' ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					li_amt = li_amt - Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
					li_amt = li_amt;
				}

				this.oleDbCommand1.Dispose();
			}
			else
			{
				li_month = this.comboBoxMonth.SelectedIndex;
				ls_startDate = li_year.ToString() + "00";

				// A start in January or February keeps the end month set above, before the start.
				if( li_month > 2 )
				{
					ls_endDate = li_year.ToString() + "02";
				}

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "' ";
				ls_sql = ls_sql + "		and dataType = '" + li_type.ToString() + "' ";

				// The January–February 2012 months are summed under the codes used then: 132 takes
				// 132, 133 and 134 together; 133 takes 135; 134 takes 136; 135 takes 137.
				if( ls_scode == "132" )
				{
					ls_sql = ls_sql + "		and (sCode = '132' or sCode = '133' or sCode = '134') ";
				}
				else if( ls_scode == "133" )
				{
					ls_sql = ls_sql + "		and sCode = '135' ";
				}
				else if( ls_scode == "134" )
				{
					ls_sql = ls_sql + "		and sCode = '136' ";
				}
				else if( ls_scode == "135" )
				{
					ls_sql = ls_sql + "		and sCode = '137' ";
				}
				else
				{
					ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode );
				}

				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
				ls_sql = ls_sql + "		and minus = 'N' ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					li_amt = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
					li_amt = 0;
				}

				this.oleDbCommand1.Dispose();
			
				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "' ";
				ls_sql = ls_sql + "		and dataType = '" + li_type.ToString() + "' ";

				if( ls_scode == "132" )
				{
					ls_sql = ls_sql + "		and (sCode = '132' or sCode = '133' or sCode = '134') ";
				}
				else if( ls_scode == "133" )
				{
					ls_sql = ls_sql + "		and sCode = '135' ";
				}
				else if( ls_scode == "134" )
				{
					ls_sql = ls_sql + "		and sCode = '136' ";
				}
				else if( ls_scode == "135" )
				{
					ls_sql = ls_sql + "		and sCode = '137' ";
				}
				else
				{
					ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode );
				}

				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
				ls_sql = ls_sql + "		and minus = 'Y' ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					li_amt = li_amt - Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
					li_amt = li_amt;
				}

				this.oleDbCommand1.Dispose();

				li_month = this.comboBoxMonth.SelectedIndex;
				// The second leg covers March 2012 up to the month before the start, under the
				// selected code.
				ls_startDate = li_year.ToString() + "03";

				if( li_month < 0 )
				{
					li_month = 0;
				}

				if( li_month < 10 )
				{
					// For a start in January through March, this end key falls below "201203", and
					// the second leg matches no rows. A February start (index 1) gives "201201".
					ls_endDate = li_year.ToString() + "0" + li_month.ToString();
				}
				else
				{
					ls_endDate = li_year.ToString() + li_month.ToString();
				}
			
				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "' ";
				ls_sql = ls_sql + "		and dataType = '" + li_type.ToString() + "' ";
				ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode ) + " ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
				ls_sql = ls_sql + "		and minus = 'N' ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					li_amt = li_amt + Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
					li_amt = li_amt;
				}

				this.oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "' ";
				ls_sql = ls_sql + "		and dataType = '" + li_type.ToString() + "' ";
				ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode ) + " ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
				ls_sql = ls_sql + "		and minus = 'Y' ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					li_amt = li_amt - Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
					li_amt = li_amt;
				}

				this.oleDbCommand1.Dispose();
			}

			//총계정원장
			li_month = this.comboBoxMonth.SelectedIndex + 1;

			// li_row2 counts changes of voucher month. When it stays 0, the summary band is hidden
			// later.
			int li_row2 = 0;
			long ll_budgetSum = 0;
			int li_outputSum = 0;
			int li_incomeSum = 0;
			string ls_prevMonth = "";
			bool lb_sumAdded = false;
			int li_readCount = 0;
			string ls_endDate2 = "";

			// The single-query path covers everything except 2012 expenditure ranges that start in
			// January or February and end in March or later. That case splits the vouchers at the
			// March boundary, because the codes differ before and after it.
			if( li_type == 1 || li_year != 2012 || ( li_year == 2012 && li_monthTo < 3 ) || ( li_year == 2012 && li_month > 2 ) )
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		noteNo, noteDateYear, noteDateMonth, noteDateDay, noteMemo, ";
				ls_sql = ls_sql + "		sCode, proofNo, noteMoney, minus, dataType, printDate, noteOrder ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";

				// The summary band is shown only for ranges of more than one month.
				if( this.comboBoxMonth.SelectedIndex != this.comboBoxMonthTo.SelectedIndex )
				{
					this.dw_list.Modify( "DataWindow.Summary.Height='22'" );
				}
				else
				{
					this.dw_list.Modify( "DataWindow.Summary.Height='0'" );
				}

				if( li_month < 10 )
				{
					ls_startDate = li_year.ToString() + "0" + li_month.ToString();
				}
				else
				{
					ls_startDate = li_year.ToString() + li_month.ToString();
				}

				ls_endDate2 = li_year.ToString();

				if( li_monthTo < 10 )
				{
					ls_endDate2 = ls_endDate2 + "0" + li_monthTo.ToString();
				}
				else
				{
					ls_endDate2 = ls_endDate2 + li_monthTo.ToString();
				}

				ls_sql = ls_sql + "		dataType = '" + li_type.ToString() + "' ";

				if( this.textBoxTree.Text != "계정 선택" )
				{
					ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode ) + " ";
				}

				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
			
				ls_sql = ls_sql + "		and noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate2 + "' ";
			
				ls_sql = ls_sql + " order by ";
				ls_sql = ls_sql + "		noteDateYear asc, noteDateMonth asc, noteDateDay asc, noteNo asc ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				odr = this.oleDbCommand1.ExecuteReader();

				// A January start has no months before it, so no sum-to-date row is added.
				if( this.comboBoxMonth.SelectedIndex < 1 )
				{
					lb_sumAdded = true;
				}

				li_readCount = 0;

				while ( odr.Read() )
				{
					if( ls_prevMonth != odr.GetString(2) && ls_prevMonth != "" )
					{
						li_row2++;
					}

					ls_prevMonth = odr.GetString(2);

					// A row is appended for the voucher. On the first record it is removed again,
					// so the budget and sum rows can go in first.
					li_insertRow = this.dw_list.InsertRow(0);

					li_readCount++;

					// On the first voucher only, the base-budget row "01" is inserted at the top
					// with notedate "0000", which sorts ahead of any MMDD date.
					if( ! lb_addBudget )
					{
						this.dw_list.DeleteRow( li_insertRow );
						li_insertRow = this.dw_list.InsertRow(1);

						this.dw_list.SetItemString( li_insertRow, "notememo", "기정 예산액" );
						this.dw_list.SetItemString( li_insertRow, "proofno", "01" );
						this.dw_list.SetItemDouble( li_insertRow, "budget", ll_budget );
						ll_budgetSum = ll_budgetSum + ll_budget;

						this.dw_list.SetItemString( li_insertRow, "noteDate", "0000" );
						int li_yearMonth = this.comboBoxMonth.SelectedIndex + 1;
						string ls_notedate = odr.GetString(1) + odr.GetString(2);

						// The budget row goes into the first supplementary month when the first
						// voucher is later than it, and otherwise into the start month.
						if( ls_addBudgetDate != "" )
						{
							if( Convert.ToInt32( ls_notedate ) > Convert.ToInt32( ls_addBudgetDate ) )
							{
								this.dw_list.SetItemString( li_insertRow, "yearMonth", ls_addBudgetDate );
							}
							else if( li_yearMonth < 10 )
							{
								this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + "0" + li_yearMonth.ToString() );
							}
							else
							{
								this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + li_yearMonth.ToString() );
							}
						}
						else
						{
							if( li_yearMonth < 10 )
							{
								this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + "0" + li_yearMonth.ToString() );
							}
							else
							{
								this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + li_yearMonth.ToString() );
							}
						}
					
						// Without supplementary rows, ll_remain is still 0, and the running
						// remainder starts from the base budget.
						if( ll_remain == 0 )
						{
							ll_remain = ll_budget;
						}

						lb_addBudget = true;

						li_insertRow = this.dw_list.InsertRow(0);
					}

					// On the first voucher, the sum-to-date row "03" is inserted with li_amt and
					// notedate "0001", so it sorts after the budget row and before vouchers of the
					// same month.
					if( ! lb_sumAdded )
					{
						this.dw_list.DeleteRow( li_insertRow );
						li_insertRow = this.dw_list.InsertRow(1);

						// The label shows the last month included: an April start shows 3.
						int li_yearMonth = this.comboBoxMonth.SelectedIndex;
						int li_selectBudget = Convert.ToInt32( this.dw_list.GetItemDouble( 1, "budget" ) );

						this.dw_list.SetItemString( li_insertRow, "notememo", li_yearMonth.ToString() + " 월까지의 합계금" );
						this.dw_list.SetItemString( li_insertRow, "proofno", "03" );

						if( li_type == 1 )
						{
							this.dw_list.SetItemDouble( li_insertRow, "income", li_amt );
						}
						else
						{
							this.dw_list.SetItemDouble( li_insertRow, "output", li_amt );
						}

						// Example: a budget of 1,000,000 and 300,000 spent before the start leave
						// 700,000 on this row.
						ll_remain = ll_remain - li_amt;
						
						this.dw_list.SetItemDouble( li_insertRow, "remain", ll_remain );

						lb_sumAdded = true;

						this.dw_list.SetItemString( li_insertRow, "noteDate", "0001" );
						this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + odr.GetString(2) );

						li_insertRow = this.dw_list.InsertRow(0);
					}

					this.dw_list.SetItemString( li_insertRow, "noteDate", odr.GetString(2) + odr.GetString(3) );
					this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + odr.GetString(2) );

					// A lineType of 0 keeps memos on one line of at most 25 characters.
					if( this.ii_lineType == 0 )
					{
						if( odr.GetString(4).Replace( "\r", "" ).Replace( "\n", "" ).Length > 25 )
						{
							this.dw_list.SetItemString( li_insertRow, "noteMemo", odr.GetString(4).Replace( "\r", "" ).Replace( "\n", "" ).Substring( 0, 25 ) );
						}
						else
						{
							this.dw_list.SetItemString( li_insertRow, "noteMemo", odr.GetString(4).Replace( "\r", "" ).Replace( "\n", "" ) );
						}
					}
					else
					{
						this.dw_list.SetItemString( li_insertRow, "noteMemo", odr.GetString(4) );
					}

					this.dw_list.SetItemString( li_insertRow, "proofno", odr.GetString(6) );
					this.dw_list.SetItemDouble( li_insertRow, "noteOrder", odr.GetInt32(11) );
				
					// Voucher datatype '1' is income. The listed amount goes to income, and the
					// signed amount goes to realincome.
					if( odr.GetString(9) == "1" )
					{
						li_budget = odr.GetInt32(7);

						// minus = 'Y' marks a reversing entry. Its amount counts negatively in the
						// real column and in the running totals.
						if( odr.GetString(8) == "Y" )
						{
							li_remain = -li_budget;
						}
						else
						{
							li_remain = li_budget;
						}

						this.dw_list.SetItemDouble( li_insertRow, "income", li_budget );

						if( li_insertRow > 0 )
						{
							this.dw_list.SetItemDouble( li_insertRow, "realincome", li_remain );
						}

						// Continuing the example, a 50,000 voucher with minus 'N' brings the
						// remainder from 700,000 to 650,000.
						ll_remain = ll_remain - li_remain;
						li_incomeSum = li_incomeSum + li_remain;
					}
					else
					{
						li_budget = odr.GetInt32(7);

						if( odr.GetString(8) == "Y" )
						{
							li_remain = -li_budget;
						}
						else
						{
							li_remain = li_budget;
						}

						this.dw_list.SetItemDouble( li_insertRow, "output", li_budget );

						if( li_insertRow > 0 )
						{
							this.dw_list.SetItemDouble( li_insertRow, "realoutput", li_remain );
						}

						ll_remain = ll_remain - li_remain;
						li_outputSum = li_outputSum + li_remain;
					}

					// The running totals on each voucher row are provisional; the passes at the
					// end of the method rewrite incomesum, outputsum and remain.
					this.dw_list.SetItemDouble( li_insertRow, "budgetSum", ll_budgetSum );
					this.dw_list.SetItemDouble( li_insertRow, "incomeSum", li_incomeSum );
					this.dw_list.SetItemDouble( li_insertRow, "outputSum", li_outputSum );
 
					this.dw_list.SetItemDouble( li_insertRow, "remain", ll_remain );
				}
			}
			else
			{
				// First leg: vouchers from the start month through February 2012, under the codes
				// of that period.
				ls_endDate = li_year.ToString() + "02";

				li_year = this.comboBoxYear.SelectedIndex + 2005;
				li_month = this.comboBoxMonth.SelectedIndex + 1;

				if( li_month < 10 )
				{
					ls_startDate = li_year.ToString() + "0" + li_month.ToString();
				}
				else
				{
					ls_startDate = li_year.ToString() + li_month.ToString();
				}

				ls_sql = " select ";
				ls_sql = ls_sql + "		noteNo, noteDateYear, noteDateMonth, noteDateDay, noteMemo, ";
				ls_sql = ls_sql + "		sCode, proofNo, noteMoney, minus, dataType, printDate, noteOrder ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";

				if( this.comboBoxMonth.SelectedIndex != this.comboBoxMonthTo.SelectedIndex )
				{
					this.dw_list.Modify( "DataWindow.Summary.Height='22'" );
				}
				else
				{
					this.dw_list.Modify( "DataWindow.Summary.Height='0'" );
				}

				ls_sql = ls_sql + "		dataType = '" + li_type.ToString() + "' ";

				if( this.textBoxTree.Text != "계정 선택" )
				{
					// The same code mapping as for the sum of the months before the start, so both
					// count the same vouchers.
					if( ls_scode == "132" )
					{
						ls_sql = ls_sql + "		and (sCode = '132' or sCode = '133' or sCode = '134') ";
					}
					else if( ls_scode == "133" )
					{
						ls_sql = ls_sql + "		and sCode = '135' ";
					}
					else if( ls_scode == "134" )
					{
						ls_sql = ls_sql + "		and sCode = '136' ";
					}
					else if( ls_scode == "135" )
					{
						ls_sql = ls_sql + "		and sCode = '137' ";
					}
					else
					{
						ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode );
					}
				}

				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
			
				ls_sql = ls_sql + "		and noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "' ";
			
				ls_sql = ls_sql + " order by ";
				ls_sql = ls_sql + "		noteDateYear asc, noteDateMonth asc, noteDateDay asc, noteNo asc ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				odr = this.oleDbCommand1.ExecuteReader();

				if( this.comboBoxMonth.SelectedIndex < 1 )
				{
					lb_sumAdded = true;
				}

				li_readCount = 0;

				while ( odr.Read() )
				{
					if( ls_prevMonth != odr.GetString(2) && ls_prevMonth != "" )
					{
						li_row2++;
					}

					ls_prevMonth = odr.GetString(2);

					li_insertRow = this.dw_list.InsertRow(0);

					li_readCount++;

					if( ! lb_addBudget )
					{
						this.dw_list.DeleteRow( li_insertRow );
						li_insertRow = this.dw_list.InsertRow(1);

						this.dw_list.SetItemString( li_insertRow, "notememo", "기정 예산액" );
						this.dw_list.SetItemString( li_insertRow, "proofno", "01" );
						this.dw_list.SetItemDouble( li_insertRow, "budget", ll_budget );
						ll_budgetSum = ll_budgetSum + ll_budget;

						this.dw_list.SetItemString( li_insertRow, "noteDate", "0000" );
						int li_yearMonth = this.comboBoxMonth.SelectedIndex + 1;
                        string ls_notedate = odr.GetString(1) + odr.GetString(2);

						if( ls_addBudgetDate != "" )
						{
                            if( Convert.ToInt32( ls_notedate ) > Convert.ToInt32( ls_addBudgetDate ) )
                            {
                                this.dw_list.SetItemString( li_insertRow, "yearMonth", ls_addBudgetDate );
                            }
                            else if( li_yearMonth < 10 )
					        {
						        this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + "0" + li_yearMonth.ToString() );
					        }
					        else
					        {
						        this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + li_yearMonth.ToString() );
					        }
					    }
					    else
					    {
						    if( li_yearMonth < 10 )
						    {
							    this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + "0" + li_yearMonth.ToString() );
						    }
						    else
						    {
							    this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + li_yearMonth.ToString() );
						    }
					    }

						if( ll_remain == 0 )
						{
							ll_remain = ll_budget;
						}

						lb_addBudget = true;

						li_insertRow = this.dw_list.InsertRow(0);
					}

					if( ! lb_sumAdded )
					{
						this.dw_list.DeleteRow( li_insertRow );
						li_insertRow = this.dw_list.InsertRow(1);

						int li_yearMonth = this.comboBoxMonth.SelectedIndex;
						int li_selectBudget = Convert.ToInt32( this.dw_list.GetItemDouble( 1, "budget" ) );

						this.dw_list.SetItemString( li_insertRow, "notememo", li_yearMonth.ToString() + " 월까지의 합계금" );
						this.dw_list.SetItemString( li_insertRow, "proofno", "03" );

						if( li_type == 1 )
						{
							this.dw_list.SetItemDouble( li_insertRow, "income", li_amt );
						}
						else
						{
							this.dw_list.SetItemDouble( li_insertRow, "output", li_amt );
						}

						ll_remain = ll_remain - li_amt;
						
						this.dw_list.SetItemDouble( li_insertRow, "remain", ll_remain );

						lb_sumAdded = true;

						this.dw_list.SetItemString( li_insertRow, "noteDate", "0001" );
						this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + odr.GetString(2) );

						li_insertRow = this.dw_list.InsertRow(0);
					}
				
					this.dw_list.SetItemString( li_insertRow, "noteDate", odr.GetString(2) + odr.GetString(3) );
					this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + odr.GetString(2) );

					if( this.ii_lineType == 0 )
					{
						if( odr.GetString(4).Replace( "\r", "" ).Replace( "\n", "" ).Length > 25 )
						{
							this.dw_list.SetItemString( li_insertRow, "noteMemo", odr.GetString(4).Replace( "\r", "" ).Replace( "\n", "" ).Substring( 0, 25 ) );
						}
						else
						{
							this.dw_list.SetItemString( li_insertRow, "noteMemo", odr.GetString(4).Replace( "\r", "" ).Replace( "\n", "" ) );
						}
					}
					else
					{
						this.dw_list.SetItemString( li_insertRow, "noteMemo", odr.GetString(4) );
					}

					this.dw_list.SetItemString( li_insertRow, "proofno", odr.GetString(6) );
					this.dw_list.SetItemDouble( li_insertRow, "noteOrder", odr.GetInt32(11) );

					if( odr.GetString(9) == "1" )
					{
						li_budget = odr.GetInt32(7);

						if( odr.GetString(8) == "Y" )
						{
							li_remain = -li_budget;
						}
						else
						{
							li_remain = li_budget;
						}

						this.dw_list.SetItemDouble( li_insertRow, "income", li_budget );

						if( li_insertRow > 0 )
						{
							this.dw_list.SetItemDouble( li_insertRow, "realincome", li_remain );
						}

						ll_remain = ll_remain - li_remain;
						li_incomeSum = li_incomeSum + li_remain;
					}
					else
					{
						li_budget = odr.GetInt32(7);

						if( odr.GetString(8) == "Y" )
						{
							li_remain = -li_budget;
						}
						else
						{
							li_remain = li_budget;
						}

						this.dw_list.SetItemDouble( li_insertRow, "output", li_budget );

						if( li_insertRow > 0 )
						{
							this.dw_list.SetItemDouble( li_insertRow, "realoutput", li_remain );
						}

						ll_remain = ll_remain - li_remain;
						li_outputSum = li_outputSum + li_remain;
					}

					this.dw_list.SetItemDouble( li_insertRow, "budgetSum", ll_budgetSum );
					this.dw_list.SetItemDouble( li_insertRow, "incomeSum", li_incomeSum );
					this.dw_list.SetItemDouble( li_insertRow, "outputSum", li_outputSum );
 
					this.dw_list.SetItemDouble( li_insertRow, "remain", ll_remain );
				}

				odr.Close();

				this.oleDbCommand1.Dispose();

				// Second leg: March 2012 through the end month, under the selected code. The flags
				// and totals carry over from the first leg, so the budget and sum rows are
				// inserted once.
				ls_endDate = li_year.ToString();

				if( li_monthTo < 10 )
				{
					ls_endDate = ls_endDate + "0" + li_monthTo.ToString();
				}
				else
				{
					ls_endDate = ls_endDate + li_monthTo.ToString();
				}

				li_year = this.comboBoxYear.SelectedIndex + 2005;
				li_month = this.comboBoxMonth.SelectedIndex + 1;

				ls_startDate = li_year.ToString() + "03";

				ls_sql = " select ";
				ls_sql = ls_sql + "		noteNo, noteDateYear, noteDateMonth, noteDateDay, noteMemo, ";
				ls_sql = ls_sql + "		sCode, proofNo, noteMoney, minus, dataType, printDate, noteOrder ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";

				if( this.comboBoxMonth.SelectedIndex != this.comboBoxMonthTo.SelectedIndex )
				{
					this.dw_list.Modify( "DataWindow.Summary.Height='22'" );
				}
				else
				{
					this.dw_list.Modify( "DataWindow.Summary.Height='0'" );
				}

				ls_sql = ls_sql + "		dataType = '" + li_type.ToString() + "' ";

				if( this.textBoxTree.Text != "계정 선택" )
				{
					ls_sql = ls_sql + "		and sCode = " + this.sqlParam( ls_scode ) + " ";
				}

				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
			
				ls_sql = ls_sql + "		and noteDateYear + noteDateMonth between '" + ls_startDate + "' and '" + ls_endDate + "' ";
			
				ls_sql = ls_sql + " order by ";
				ls_sql = ls_sql + "		noteDateYear asc, noteDateMonth asc, noteDateDay asc, noteNo asc ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				odr = this.oleDbCommand1.ExecuteReader();

				// Only a January start forces the flag here. Otherwise it keeps the value it had
				// after the first leg.
				if( this.comboBoxMonth.SelectedIndex < 1 )
				{
					lb_sumAdded = true;
				}

				while ( odr.Read() )
				{
					if( ls_prevMonth != odr.GetString(2) && ls_prevMonth != "" )
					{
						li_row2++;
					}

					ls_prevMonth = odr.GetString(2);

					li_insertRow = this.dw_list.InsertRow(0);

					li_readCount++;

					if( ! lb_addBudget )
					{
						this.dw_list.DeleteRow( li_insertRow );
						li_insertRow = this.dw_list.InsertRow(1);

						this.dw_list.SetItemString( li_insertRow, "notememo", "기정 예산액" );
						this.dw_list.SetItemString( li_insertRow, "proofno", "01" );
						this.dw_list.SetItemDouble( li_insertRow, "budget", ll_budget );
						ll_budgetSum = ll_budgetSum + ll_budget;

						this.dw_list.SetItemString( li_insertRow, "noteDate", "0000" );
						int li_yearMonth = this.comboBoxMonth.SelectedIndex + 1;
                        string ls_notedate = odr.GetString(1) + odr.GetString(2);

						if( ls_addBudgetDate != "" )
						{
                            if( Convert.ToInt32( ls_notedate ) > Convert.ToInt32( ls_addBudgetDate ) )
                            {
                                this.dw_list.SetItemString( li_insertRow, "yearMonth", ls_addBudgetDate );
                            }
                            else if( li_yearMonth < 10 )
					        {
						        this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + "0" + li_yearMonth.ToString() );
					        }
					        else
					        {
						        this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + li_yearMonth.ToString() );
					        }
					    }
					    else
					    {
						    if( li_yearMonth < 10 )
						    {
							    this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + "0" + li_yearMonth.ToString() );
						    }
						    else
						    {
							    this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + li_yearMonth.ToString() );
						    }
					    }

						if( ll_remain == 0 )
						{
							ll_remain = ll_budget;
						}

						lb_addBudget = true;

						li_insertRow = this.dw_list.InsertRow(0);
					}

					if( ! lb_sumAdded )
					{
						this.dw_list.DeleteRow( li_insertRow );
						li_insertRow = this.dw_list.InsertRow(1);

						int li_yearMonth = this.comboBoxMonth.SelectedIndex;
						int li_selectBudget = Convert.ToInt32( this.dw_list.GetItemDouble( 1, "budget" ) );

						this.dw_list.SetItemString( li_insertRow, "notememo", li_yearMonth.ToString() + " 월까지의 합계금" );
						this.dw_list.SetItemString( li_insertRow, "proofno", "03" );

						if( li_type == 1 )
						{
							this.dw_list.SetItemDouble( li_insertRow, "income", li_amt );
						}
						else
						{
							this.dw_list.SetItemDouble( li_insertRow, "output", li_amt );
						}

						ll_remain = ll_remain - li_amt;
						
						this.dw_list.SetItemDouble( li_insertRow, "remain", ll_remain );

						lb_sumAdded = true;

						this.dw_list.SetItemString( li_insertRow, "noteDate", "0001" );
						this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + odr.GetString(2) );

						li_insertRow = this.dw_list.InsertRow(0);
					}
				
					this.dw_list.SetItemString( li_insertRow, "noteDate", odr.GetString(2) + odr.GetString(3) );
					this.dw_list.SetItemString( li_insertRow, "yearMonth", odr.GetString(1) + odr.GetString(2) );

					if( this.ii_lineType == 0 )
					{
						if( odr.GetString(4).Replace( "\r", "" ).Replace( "\n", "" ).Length > 25 )
						{
							this.dw_list.SetItemString( li_insertRow, "noteMemo", odr.GetString(4).Replace( "\r", "" ).Replace( "\n", "" ).Substring( 0, 25 ) );
						}
						else
						{
							this.dw_list.SetItemString( li_insertRow, "noteMemo", odr.GetString(4).Replace( "\r", "" ).Replace( "\n", "" ) );
						}
					}
					else
					{
						this.dw_list.SetItemString( li_insertRow, "noteMemo", odr.GetString(4) );
					}

					this.dw_list.SetItemString( li_insertRow, "proofno", odr.GetString(6) );
					this.dw_list.SetItemDouble( li_insertRow, "noteOrder", odr.GetInt32(11) );

					if( odr.GetString(9) == "1" )
					{
						li_budget = odr.GetInt32(7);

						if( odr.GetString(8) == "Y" )
						{
							li_remain = -li_budget;
						}
						else
						{
							li_remain = li_budget;
						}

						this.dw_list.SetItemDouble( li_insertRow, "income", li_budget );

						if( li_insertRow > 0 )
						{
							this.dw_list.SetItemDouble( li_insertRow, "realincome", li_remain );
						}

						ll_remain = ll_remain - li_remain;
						li_incomeSum = li_incomeSum + li_remain;
					}
					else
					{
						li_budget = odr.GetInt32(7);

						if( odr.GetString(8) == "Y" )
						{
							li_remain = -li_budget;
						}
						else
						{
							li_remain = li_budget;
						}

						this.dw_list.SetItemDouble( li_insertRow, "output", li_budget );

						if( li_insertRow > 0 )
						{
							this.dw_list.SetItemDouble( li_insertRow, "realoutput", li_remain );
						}

						ll_remain = ll_remain - li_remain;
						li_outputSum = li_outputSum + li_remain;
					}

					this.dw_list.SetItemDouble( li_insertRow, "budgetSum", ll_budgetSum );
					this.dw_list.SetItemDouble( li_insertRow, "incomeSum", li_incomeSum );
					this.dw_list.SetItemDouble( li_insertRow, "outputSum", li_outputSum );
 
					this.dw_list.SetItemDouble( li_insertRow, "remain", ll_remain );
				}
			}

			//		Check Reporting Row | 설정할 Row 값 체크
			if( li_type == 1 )
			{
				li_incomeSum = li_incomeSum + li_amt;
			}
			else
			{
				li_outputSum = li_outputSum + li_amt;
			}

			// The adjusted total is written to the last row inserted, but only when there are more
			// than two rows and the start is after January.
			if( this.dw_list.RowCount > 2 && this.comboBoxMonth.SelectedIndex > 0 )
			{
				if( li_type == 1 )
				{
					this.dw_list.SetItemDouble( li_insertRow, "incomeSum", li_incomeSum );
				}
				else
				{
					this.dw_list.SetItemDouble( li_insertRow, "outputSum", li_outputSum );
				}
			}

			this.ib_retrieve = false;

			odr.Close();

			this.oleDbCommand1.Dispose();

			string ls_source = "";
			// For income sub-code 711, a prior-year carry row is added with proofno "0" and
			// notedate "0101".
			if( li_type == 1  && ls_scode == "711" )
			{
				ll_remain = 0;
                
				ls_source = "";
				// li_month is reused to hold the previous year: for 2012 the key bound is
				// "201199".
				li_month = li_year - 1;
				ls_source = li_month.ToString() + "99";

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth <= '" + ls_source + "' ";
				ls_sql = ls_sql + "		and dataType = '1' ";
				ls_sql = ls_sql + "		and minus = 'N' ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

				this.oleDbCommand1 = this.newCommand( ls_sql );
			
				try
				{
					// Same four-query net balance as in readDwForAllTreeList. Empty sums leave
					// ll_remain unchanged through the swallowed conversion error.
					ll_remain = ll_remain + Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
				}

				this.oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth <= '" + ls_source + "' ";
				ls_sql = ls_sql + "		and dataType = '1' ";
				ls_sql = ls_sql + "		and minus = 'Y' ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					ll_remain = ll_remain - Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
				}

				this.oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth <= '" + ls_source + "' ";
				ls_sql = ls_sql + "		and dataType = '2' ";
				ls_sql = ls_sql + "		and minus = 'N' ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					ll_remain = ll_remain - Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
				}

				this.oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum (noteMoney) ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		noteDateYear + noteDateMonth <= '" + ls_source + "' ";
				ls_sql = ls_sql + "		and dataType = '2' ";
				ls_sql = ls_sql + "		and minus = 'Y' ";
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );

				this.oleDbCommand1 = this.newCommand( ls_sql );
			
				try
				{
					ll_remain = ll_remain + Convert.ToInt64( this.oleDbCommand1.ExecuteScalar() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
				}

				this.oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql = ls_sql + "		sum(budget) ";
				ls_sql = ls_sql + " from ";
				ls_sql = ls_sql + "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		budgetYear = " + li_year.ToString();
				ls_sql = ls_sql + "		and noteid = " + this.sqlParam( FormZalveNixMain.is_password );
				ls_sql = ls_sql + "		and sCode = '711' ";

				this.oleDbCommand1 = this.newCommand( ls_sql );

				try
				{
					ll_budget = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch(Exception e)
				{
					e.Message.ToString();
					ll_budget = 0;
				}

				this.oleDbCommand1.Dispose();

				li_insertRow = this.dw_list.InsertRow(0);
				this.dw_list.SetItemString( li_insertRow, "treename", "전년도 이월금" );
				this.dw_list.SetItemString( li_insertRow, "notememo", "전년도 이월금" );
				this.dw_list.SetItemString( li_insertRow, "proofno", "0" );
				this.dw_list.SetItemString( li_insertRow, "notedate", "0101" );
				this.dw_list.SetItemDouble( li_insertRow, "income", ll_remain );
				this.dw_list.SetItemDouble( li_insertRow, "remain", ll_remain );

				if( this.ib_budget1000 )
				{
					// Only the budget figure is scaled here; the carried balance comes from
					// voucher sums and is not scaled.
					this.dw_list.SetItemDouble( li_insertRow, "budget", ll_budget * 1000 );
				}
				else
				{
					this.dw_list.SetItemDouble( li_insertRow, "budget", ll_budget );
				}
			}

			// When no voucher was read, rows other than the prior-year carry row are deleted.
			if( li_readCount == 0 )
			{
				for( li_row = 1;li_row < this.dw_list.RowCount + 1;li_row++ )
				{
					if( this.dw_list.IsItemNull( li_row, "treename" ) && this.dw_list.GetItemString( li_row, "proofno" ) != "0" )
					{
						this.dw_list.DeleteRow(li_row);
					}
					else if( this.dw_list.GetItemString( li_row, "treename" ) != "전년도 이월금" && this.dw_list.GetItemString( li_row, "proofno" ) != "0" )
					{
						this.dw_list.DeleteRow(li_row);
					}
				}
			}

			if( li_row2 < 1 )
			{
				// No change of voucher month means at most one month has vouchers, so the summary
				// band is collapsed.
				this.dw_list.Modify( "datawindow.summary.height='0'" );
			}

			this.oleDbCommand1.Dispose();

			if( this.dw_list.RowCount > 0 )
			{
				// Final order is by yearmonth, notedate and noteOrder. In a month, "0000" budget
				// rows come before the "0001" sum row, which comes before voucher dates.
				this.dw_list.SetSort( "yearmonth a, notedate a, noteOrder a " );
				this.dw_list.Sort();
				this.dw_list.CalculateGroups();
			}

			double	rv_budget = 0;

			int li_rowBudget;

			// Running-budget pass. "01" and "02" rows reset the running budget to their own amount
			// and copy the previous row's cumulative totals. "04" rows add their amount and show
			// the new total. Other rows show the current total. Example: base 1,000,000, then a
			// "02" of 1,200,000, then a "04" of -100,000 gives 1,100,000 on later rows.
			for( li_rowBudget = 1;li_rowBudget < this.dw_list.RowCount + 1;li_rowBudget++ )
			{
				if( this.dw_list.GetItemString( li_rowBudget, "proofno" ) == "01" ||
					this.dw_list.GetItemString( li_rowBudget, "proofno" ) == "02" )
				{
					rv_budget = this.dw_list.GetItemDouble( li_rowBudget, "budget" );

					if( li_rowBudget != 1 )
					{
						this.dw_list.SetItemDouble( li_rowBudget, "incomesum" , this.dw_list.GetItemDouble( li_rowBudget - 1, "incomesum" ) );
						this.dw_list.SetItemDouble( li_rowBudget, "outputsum" , this.dw_list.GetItemDouble( li_rowBudget - 1, "outputsum" ) );
					}
				}
				else if( this.dw_list.GetItemString( li_rowBudget, "proofno" ) == "04" )
				{
					rv_budget = rv_budget + this.dw_list.GetItemDouble( li_rowBudget, "budget" );
					this.dw_list.SetItemDouble( li_rowBudget, "budget", rv_budget );
				}
				else
				{
					this.dw_list.SetItemDouble( li_rowBudget, "budget", rv_budget );
				}
			}

			double rv_income = 0;
			double rv_remain = 0;
			int li_rowIncome;

			// Cumulative pass. "03" rows add their income or output figure, and other rows add
			// their signed realincome or realoutput. The total is written to incomesum or
			// outputsum, and remain is the row's budget minus it. Example: budget 1,000,000, sum
			// row 300,000 and a 50,000 voucher give 350,000 and a remain of 650,000.
			for( li_rowIncome = 1;li_rowIncome < this.dw_list.RowCount + 1;li_rowIncome++ )
			{
				// Index 0 accumulates the income columns; any other type accumulates the output
				// columns.
				if( this.comboBoxType.SelectedIndex == 0 )
				{
					if( this.dw_list.GetItemString( li_rowIncome, "proofno" ) == "03" )
					{
						rv_income = rv_income + this.dw_list.GetItemDouble( li_rowIncome, "income" );
					}
					else
					{
						rv_income = rv_income + this.dw_list.GetItemDouble( li_rowIncome, "realincome" );
					}

					this.dw_list.SetItemDouble( li_rowIncome, "incomesum" , rv_income );
				}
				else
				{
					if( this.dw_list.GetItemString( li_rowIncome, "proofno" ) == "03" )
					{
						rv_income = rv_income + this.dw_list.GetItemDouble( li_rowIncome, "output" );
					}
					else
					{
						rv_income = rv_income + this.dw_list.GetItemDouble( li_rowIncome, "realoutput" );
					}

					this.dw_list.SetItemDouble( li_rowIncome, "outputsum" , rv_income );
				}

				rv_remain = this.dw_list.GetItemDouble( li_rowIncome, "budget" ) - rv_income;

				this.dw_list.SetItemDouble( li_rowIncome, "remain", rv_remain );
			}

			this.dw_list.SetRedrawOn();

			this.oleDbConnection1.Close();
		}

		// 콤보 상자의 월을 바꾸면 적재
		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int li_year = this.comboBoxYear.SelectedIndex + 2005;
			int li_month = this.comboBoxMonth.SelectedIndex;
			int li_monthTo = this.comboBoxMonthTo.SelectedIndex;

			// In 2012 expenditure, sub-codes 131–137 depend on whether the range crosses March. A
			// period change therefore clears the choice, sets is_sCode to "0" and asks for a new
			// pick.
			if( li_year == 2012
				&& this.comboBoxType.SelectedIndex == 1
				&& this.is_sCode != ""
				&& Convert.ToInt32( this.is_sCode ) > 130
				 && Convert.ToInt32( this.is_sCode ) < 138 )
			{
				this.is_sCode = "0";
				this.textBoxTree.Text = "다시 선택해주세요.";
			}

			this.readDw();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int li_year = this.comboBoxYear.SelectedIndex + 2005;

			if( li_year == 2012
				&& this.comboBoxType.SelectedIndex == 1
				&& this.is_sCode != ""
				&& Convert.ToInt32( this.is_sCode ) > 130
				 && Convert.ToInt32( this.is_sCode ) < 138 )
			{
				this.is_sCode = "0";
				this.textBoxTree.Text = "다시 선택해주세요.";
			}

			// In the summary view the code rows are rebuilt for the new year's code set before the
			// reload.
			if( this.radioButton1.Checked )
			{
				this.readCode();
			}

			this.readDw();
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// In the detail view with no sub-code chosen, is_sCode becomes "999", which
			// getFullPath treats as no selection.
			if( this.radioButton2.Checked && this.is_sCode == "" )
			{
				this.is_sCode = "999";
			}

			if( MessageBox.Show("총계정원장을 프린터로 출력하시겠습니까 ?",FormZalveNixMain.is_ezTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No )
			{
				return;
			}

			int li_year = this.comboBoxYear.SelectedIndex + 2005;
			int li_month = 0;
			int li_monthTo = 0;

			li_month = this.comboBoxMonth.SelectedIndex + 1;

			li_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			// The summary view prints with one of three list layouts chosen by the layout radios.
			// The detail view prints with dw_printAllTree.
			if( radioButton1.Checked )
			{
				dw_list.AcceptText();
				dw_print.Modify( "datawindow.zoom = '100'" );

				if( this.radioButtonBudget.Checked )
				{
					dw_print.DataWindowObject = "dw_printAllTreeList_with_budget";
				}
				else if( this.radioButtonBasic.Checked )
				{
					dw_print.DataWindowObject = "dw_printAllTreeList2";
				}
				else
				{
					dw_print.DataWindowObject = "dw_printAllTreeList_with_remain";
					dw_print.Modify( "datawindow.zoom = '95'" );
				}

				// ShareData lets dw_print show dw_list's rows without querying, so the print
				// matches what is on screen.
				dw_list.ShareData(dw_print);

				if( this.comboBoxType.SelectedIndex == 0 )
				{
					dw_print.Modify( "t_title.text = '총 계 정 원 장 (수 입)'");
				}
				else if( this.comboBoxType.SelectedIndex == 1 )
				{
					dw_print.Modify( "t_title.text = '총 계 정 원 장 (지 출)'");
				}
				else if( this.comboBoxType.SelectedIndex == 2 )
				{
					dw_print.Modify( "t_title.text = '총 계 정 원 장 (수입/지출)'");
				}

				// Equal start and end indexes print one month; otherwise the range is printed as a
				// span.
				if( this.comboBoxMonthTo.SelectedIndex == this.comboBoxMonth.SelectedIndex )
				{
					dw_print.Modify( "t_month.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + " 월'");
				}
				else
				{
					dw_print.Modify( "t_month.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + " 월 ~ " + li_monthTo.ToString() + " 월'");
				}
			}
			else
			{
				dw_print.DataWindowObject = "dw_printAllTree";
				dw_list.ShareData(dw_print);
				dw_print.Modify( "t_scodetext.text = '" + this.textBoxTree.Text + "'");

				if( this.comboBoxType.SelectedIndex == 0 )
				{
					dw_print.Modify( "t_title.text = '총 계 정 원 장 (수 입)'");
				}
				else
				{
					dw_print.Modify( "t_title.text = '총 계 정 원 장 (지 출)'");
				}
			
				// The detail grid's summary-band height is copied, so the print shows or hides the
				// summary band the same way the grid does.
				string ls_newDWhandle = dw_list.Describe("DataWindow.Summary.Height").ToString().Trim();

				dw_print.Modify("DataWindow.Summary.Height='" + ls_newDWhandle + "'");
				
				int li_zoom = 81;

				dw_print.Modify("DataWindow.Print.Orientation= '0'");
				dw_print.Modify("Datawindow.zoom='" + li_zoom.ToString() + "'");
			}

			if( this.oleDbConnection1.State == ConnectionState.Closed )
				this.oleDbConnection1.Open();

			// ExecuteScalar returns only the first column of the first row, the facility name.
			string ls_sql = " select ";
			ls_sql = ls_sql + "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		zalveNixInformation ";

			this.oleDbCommand1 = this.newCommand( ls_sql );	
			
			string ls_nusery = "";
			
			try
			{
				ls_nusery = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception)
			{
				ls_nusery = "보육시설명 미설정";
			}

			// A missing name, a failed query, or a name of only spaces prints the default label.
			if( ls_nusery.Replace( " ", "" ).Trim() == "" )
			{
				ls_nusery = "보육시설명 미설정";
			}
				
			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			ls_nusery = "보육시설 : " + ls_nusery;

			this.dw_print.Modify( "t_name.text = '" + ls_nusery + "'" );
			
			dw_print.CalculateGroups();
			dw_print.Refresh();

			try
			{
				dw_print.PrintDialog();
			}
			catch( Exception )
			{
				MessageBox.Show( "프린터 연결에 문제가 있습니다." + "\r\n\r\n" + "케이블 연결 또는 프린터 전원을 확인해주십시오.", FormZalveNixMain.is_ezTitle ,MessageBoxButtons.OK,MessageBoxIcon.Exclamation );
			}
		}

		// 총계정원장 조회
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.radioButton1.Checked )
			{
				this.textBoxTree.Text = "";
				this.textBoxTree.Enabled = false;
				this.labelTreeTitle.Enabled = false;

				this.checkBoxTreeSum.Enabled = true;

				if( radioButtonBudget.Checked )
				{
					this.dw_list.DataWindowObject = "dw_alltreelist_with_budget";
				}
				else if( radioButtonRemain.Checked )
				{
					this.dw_list.DataWindowObject = "dw_alltreelist_with_budget";
				}
				else
				{
					this.dw_list.DataWindowObject = "dw_alltreelist";
				}

				this.readDw();
			}
		}

		/// <summary>
		/// Opens the detail view. Setting Checked fires the handler only when the value changes, so
		/// the handler is also called directly.
		/// </summary>
		public void setTreeDetail()
		{
			this.radioButton2.Checked = true;
			this.radioButton2_CheckedChanged( this, null );
		}

		// 계정별 상세 조회
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Income or expenditure must be selected first. The view falls back to the summary
			// radio and a message is shown.
			if( this.comboBoxType.SelectedIndex == 2 )
			{
				this.radioButton1.Checked = true;

				MessageBox.Show( "[전체계정] 으로 상세 계정 현황을 확인하실 수 없습니다." + "\r\n\r\n" + "[수입계정] 또는 [지출계정] 을 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle ,MessageBoxButtons.OK,MessageBoxIcon.Exclamation );

				return;
			}

			if( this.radioButton2.Checked )
			{
				// The placeholder text marks that no sub-code is chosen yet. readDw then calls
				// readDwForAllTreeAll.
				this.textBoxTree.Text = "계정 선택";

				this.textBoxTree.Enabled = true;
				this.labelTreeTitle.Enabled = true;

				this.checkBoxTreeSum.Checked = false;
				this.checkBoxTreeSum.Enabled = false;

				// The end-month selector and its separator are made visible for range queries.
				this.labelMonthRange.Visible = true;
				this.comboBoxMonthTo.Visible = true;

				this.dw_list.DataWindowObject = "dw_alltree";

				this.readDw();
			}
		}

		// 관항목별 합계 체크
		private void checkBoxTreeSum_CheckedChanged(object sender, System.EventArgs e)
		{
			// Applies only to the plain dw_alltreelist layout. Group trailer bands 1 and 2, which
			// hold the L and M group sums, are collapsed or shown at 22 units.
			if( this.dw_list.DataWindowObject == "dw_alltreelist" )
			{
				if( ! this.checkBoxTreeSum.Checked )
				{
					this.dw_list.Modify( "DataWindow.Trailer.1.Height = '0'" );
					this.dw_list.Modify( "DataWindow.Trailer.2.Height = '0'" );
					this.dw_list.Modify( "DataWindow.Summary.Height = '1'" );
				}
				else
				{
					this.dw_list.Modify( "DataWindow.Trailer.1.Height = '22'" );
					this.dw_list.Modify( "DataWindow.Trailer.2.Height = '22'" );

					this.dw_list.Modify( "DataWindow.Summary.Height = '22'" );
				}
			}
		}

		// 수입계정/지출계정 선택시 선택 계정 초기화
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Codes differ between income and expenditure, so the chosen sub-code is cleared
			// before the reload.
			this.is_sCode = "";
			this.textBoxTree.Text = "";
			this.readDw();
		}

		private void textBoxTree_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void comboBoxYearTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.readDw();	
		}

		private void comboBoxMonthTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{		
		}

		/// <summary>
		/// End-month change. It uses the same 2012 reset rule as the start month, then reloads.
		/// </summary>
		private void comboBoxMonthTo_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			int li_year = this.comboBoxYear.SelectedIndex + 2005;

			if( li_year == 2012
				&& this.comboBoxType.SelectedIndex == 1
				&& this.is_sCode != ""
				&& Convert.ToInt32( this.is_sCode ) > 130
				 && Convert.ToInt32( this.is_sCode ) < 138 )
			{
				this.is_sCode = "0";
				this.textBoxTree.Text = "다시 선택해주세요.";
			}

			this.readDw();
		}
		
		/// <summary>
		/// Exports the grid's current rows to an Excel file at the chosen path. If the save throws,
		/// for example because the file is open elsewhere, a message is shown.
		/// </summary>
		private void buttonSaveExcel_Click(object sender, System.EventArgs e)
		{
			if( this.saveFileDialog1.ShowDialog() == DialogResult.Cancel )
			{
				return;
			}

			string ls_filename = this.saveFileDialog1.FileName;

			try
			{
				this.dw_list.SaveAs( ls_filename, Sybase.DataWindow.FileSaveAsType.Excel, true, Sybase.DataWindow.FileSaveAsEncoding.SystemCodePage );
			}
			catch(Exception)
			{
				System.Windows.Forms.MessageBox.Show( "엑셀로 저장하는데 문제가 있습니다." + "\r\n\r\n" + "해당 엑셀 파일이 열려있다면 닫아주십시오.", "알림" ,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
		}

		private void checkBoxWithBudget_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sets the summary view to the given type (1-based), year and single month. Each
		/// SelectedIndex change raises its handler, which reloads, so the grid may be reloaded
		/// several times.
		/// </summary>
		public void batchData( int ai_type, int ai_year, int ai_month )
		{
			this.ib_retrieve = true;

			this.radioButton1.Checked = true;
			this.comboBoxType.SelectedIndex = ai_type - 1;
			this.comboBoxYear.SelectedIndex = ai_year - 2005;
			this.comboBoxMonth.SelectedIndex = ai_month - 1;

			this.ib_retrieve = false;

			this.comboBoxMonthTo.SelectedIndex = ai_month - 1;

			this.checkBoxWithBudget_CheckedChanged( this, null );
		}

		/// <summary>
		/// Prints the summary without a dialog. The facility name, the title for the type and the
		/// month label are set on dw_print before it shares dw_list's data.
		/// </summary>
		public void batchPrint()
		{
			if( this.oleDbConnection1.State == ConnectionState.Closed )
				this.oleDbConnection1.Open();

			string ls_sql = " select ";
			ls_sql = ls_sql + "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		zalveNixInformation ";

			this.oleDbCommand1 = this.newCommand( ls_sql );	
			
			string ls_nusery = "";
			
			try
			{
				ls_nusery = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception)
			{
				ls_nusery = "보육시설명 미설정";
			}

			if( ls_nusery.Replace( " ", "" ).Trim() == "" )
			{
				ls_nusery = "보육시설명 미설정";
			}
				
			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			ls_nusery = "보육시설 : " + ls_nusery;

			this.dw_print.Modify( "t_name.text = '" + ls_nusery + "'" );

			int li_year = this.comboBoxYear.SelectedIndex + 2005;
			int li_month = 0;
			int li_monthTo = 0;

			li_month = this.comboBoxMonth.SelectedIndex + 1;

			li_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			this.dw_list.AcceptText();

			// The budget option selects the budget layout and the remain option the remain layout;
			// the basic option falls through to dw_printAllTreeList2.
			if( this.radioButtonBudget.Checked )
			{
				this.dw_print.DataWindowObject = "dw_printAllTreeList_with_budget";
			}
			else if( this.radioButtonRemain.Checked )
			{
				this.dw_print.DataWindowObject = "dw_printAllTreeList_with_remain";
			}
			else
			{
				this.dw_print.DataWindowObject = "dw_printAllTreeList2";
			}

			this.dw_list.ShareData(dw_print);

			if( this.comboBoxType.SelectedIndex == 0 )
			{
				this.dw_print.Modify( "t_title.text = '총 계 정 원 장 (수 입)'");
			}
			else if( this.comboBoxType.SelectedIndex == 1 )
			{
				this.dw_print.Modify( "t_title.text = '총 계 정 원 장 (지 출)'");
			}
			else if( this.comboBoxType.SelectedIndex == 2 )
			{
				this.dw_print.Modify( "t_title.text = '총 계 정 원 장 (수입/지출)'");
			}

			if( this.comboBoxMonthTo.SelectedIndex == this.comboBoxMonth.SelectedIndex )
			{
				this.dw_print.Modify( "t_month.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + " 월'");
			}
			else
			{
				this.dw_print.Modify( "t_month.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + " 월 ~ " + li_monthTo.ToString() + " 월'");
			}

			dw_print.CalculateGroups();
			dw_print.Refresh();

			try
			{
				this.dw_print.Print();
			}
			catch( Exception )
			{
				MessageBox.Show( "프린터 연결에 문제가 있습니다." + "\r\n\r\n" + "케이블 연결 또는 프린터 전원을 확인해주십시오.", FormZalveNixMain.is_ezTitle ,MessageBoxButtons.OK,MessageBoxIcon.Exclamation );
			}
		}

		/// <summary>
		/// Reads lineType before the first detail load, then selects the budget layout option,
		/// which reloads the summary. With ii_type 1 it switches to the detail view.
		/// </summary>
		private void FormAllTreeListDetail_Load(object sender, System.EventArgs e)
		{
			//사업장코드 단위 라인 구분

			string ls_sql = "";
			
			if( this.oleDbConnection1.State == ConnectionState.Closed )
				this.oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql = ls_sql + "		lineType ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		zalveNixInformation ";

			this.oleDbCommand1 = this.newCommand( ls_sql );	
			
			this.ii_lineType = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
				
			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			this.checkBoxWithBudget_CheckedChanged( sender, e );

			// Checking this radio raises radioButtonBudget_CheckedChanged, which selects the
			// summary view and reloads with the budget layout.
			this.radioButtonBudget.Checked = true;

			if( this.ii_type == 1 )
			{
				this.setTreeDetail();
			}
		}

		/// <summary>
		/// Each of the three layout radios selects the summary view, clears the account text,
		/// assigns its layout object and reloads.
		/// </summary>
		private void radioButtonBudget_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.radioButtonBudget.Checked )
			{
				this.radioButton1.Checked = true;

				this.textBoxTree.Text = "";
				this.textBoxTree.Enabled = false;
				this.labelTreeTitle.Enabled = false;

				this.checkBoxTreeSum.Enabled = true;

				this.dw_list.DataWindowObject = "dw_alltreelist_with_budget";

				this.readDw();
			}
		}

		private void radioButtonBasic_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.radioButtonBasic.Checked )
			{
				this.radioButton1.Checked = true;

				this.textBoxTree.Text = "";
				this.textBoxTree.Enabled = false;
				this.labelTreeTitle.Enabled = false;

				this.checkBoxTreeSum.Enabled = true;

				this.dw_list.DataWindowObject = "dw_alltreelist";

				this.readDw();
			}
		}

		private void radioButtonRemain_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.radioButtonRemain.Checked )
			{
				this.radioButton1.Checked = true;

				this.textBoxTree.Text = "";
				this.textBoxTree.Enabled = false;
				this.labelTreeTitle.Enabled = false;

				this.checkBoxTreeSum.Enabled = true;

				this.dw_list.DataWindowObject = "dw_alltreelist_with_remain";

				this.readDw();
			}
		}

		/// <summary>
		/// Runs each time the form becomes active. It refreshes lineType and the thousand-unit flag
		/// from zalveNixInformation and then reloads.
		/// </summary>
		private void FormAllTreeListDetail_Activated(object sender, System.EventArgs e)
		{
			//사업장코드 단위 라인 구분

			string ls_sql = "";
			
			if( this.oleDbConnection1.State == ConnectionState.Closed )
				this.oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql = ls_sql + "		lineType ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		zalveNixInformation ";

			this.oleDbCommand1 = this.newCommand( ls_sql );	
			
			this.ii_lineType = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString() );
				
			this.oleDbCommand1.Dispose();
			
			ls_sql = " select ";
			ls_sql = ls_sql + "		budgetBaseMoney ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		zalveNixInformation ";

			int li_checker = 0;

			this.oleDbCommand1 = this.newCommand( ls_sql );
			
			try
			{
				// budgetBaseMoney must be exactly 1000 to turn scaling on. A read or conversion
				// failure also defaults to 1000, which turns scaling on.
				li_checker = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar().ToString().Trim() );
			}
			catch(Exception)
			{
				li_checker = 1000;
			}
				
			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			if( li_checker == 1000 )
			{
				this.ib_budget1000 = true;
			}
			else
			{
				this.ib_budget1000 = false;
			}

			// With ii_type 1 the per-account view is set up again on activation when it is not
			// already shown.
			if( this.ii_type == 1 && ! this.radioButton2.Checked )
			{
				this.setTreeDetail();
			}
			
			// The reload uses the values just read, so a change to budgetBaseMoney or lineType
			// shows on the next activation.
			this.readDw();
		}
	}
}
