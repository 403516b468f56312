/*
 * Fills a Sybase DataWindow ledger view from an OLE DB database in one of two modes. The first is
 * a per-account list of budgets, earlier-month totals, range totals and year-to-date totals:
 * readCode builds the account rows and readDwForAllTreeList fills the amounts. The second is a
 * dated listing for the single sub-account held in is_sCode, built by readDwForAllTree. readDw
 * chooses between the modes from dw_list's current DataWindowObject, so every handler sets that
 * object before it calls readDw. Every query filters noteid by FormZalveNixMain.is_password and
 * appends FormZalveNixMain.is_postfix to table names, and the year and month combo boxes decide
 * the date windows and which c_year code set is read. Printing and Excel export attach dw_print or
 * dw_excel to dw_list's rows with ShareData, while the fields is_sCode, ib_budget1000 and
 * ii_lineType carry the chosen account, the thousand-unit budget scaling and the memo layout
 * between handlers and loaders.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;

namespace zalveNix
{
	/// <summary>
	/// Built with a budget-scale flag and a mode number: mode 0 opens the account list and mode 1
	/// opens the single-account detail. The Load and Activated handlers re-read settings from
	/// zalveNixInformation before the view is refilled.
	/// </summary>
	public class FormAllTreeList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Main grid. readDw checks its DataWindowObject name to pick a loader, so the name
		/// "dw_alltree" means detail mode and any other name means list mode.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		/// <summary>
		/// Each loader opens this connection when it is Closed and closes it when done, so callers
		/// do not manage it. The connection string is copied from FormZalveNixMain.is_cs in the
		/// constructor.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced by a new OleDbCommand for each query and disposed after use, so it holds at
		/// most the statement currently running.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		/// <summary>
		/// Index 0 is income accounts, 1 is expense accounts and 2 is both. Most queries use index
		/// + 1 as the '1'/'2' type or datatype value, while readCode uses the raw index.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxType;
		/// <summary>
		/// In detail mode this holds either the placeholder text written by
		/// radioButton2_CheckedChanged or the chosen account's text. Several queries compare its
		/// text with that placeholder to decide whether to filter by sCode.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxTree;
		private System.Windows.Forms.Label labelTreeTitle;
		/// <summary>
		/// Start month of the range, where index + 1 is the month number. Index 0 (January)
		/// switches off the earlier-months rows and totals in both loaders.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxMonth;
		/// <summary>
		/// Index + 2005 is the year; the items run from 2005 to 2060.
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
		/// End month of the range. When the year is 2012, it also decides the c_year code set:
		/// before March reads '2010', March or later reads '2012'.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxMonthTo;
		private System.Windows.Forms.Button buttonSaveExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Sub-account code picked through FormCodeTree, where an empty value means nothing is
		/// chosen. getFullPath treats "999" like an empty code, and the month and year handlers
		/// reset the field to "0" in some 2012 expense cases.
		/// </summary>
		private string is_sCode = "";
		/// <summary>
		/// Hidden control. Its layout is chosen when printing, and it shows dw_list's rows through
		/// ShareData instead of retrieving its own.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_print;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Raised while readDwForAllTree and batchData run, and lowered before they finish.
		/// </summary>
		private bool ib_retrieve = false;
		/// <summary>
		/// When true, budget and transfer amounts are multiplied by 1000 before display.
		/// FormAllTreeList_Activated sets it again from budgetBaseMoney on every activation.
		/// </summary>
		private bool ib_budget1000 = false;

		/// <summary>
		/// Read from zalveNixInformation.lineType on load and on activation. A value of 0 makes
		/// readDwForAllTree strip line breaks and cut memos to 25 characters.
		/// </summary>
		private int ii_lineType = 0;
		/// <summary>
		/// These three buttons pick the list layout: budget with execution rate, budget with
		/// remaining budget, or minimal. Checking any of them forces list mode and reloads.
		/// </summary>
		private RadioButton radioButtonBudget;
		private RadioButton radioButtonRemain;
		private RadioButton radioButtonBasic;
		private Panel panel2;
		private Panel panel3;
		/// <summary>
		/// Placed at (5000, 5000) so it stays out of sight. It serves only as the Excel export
		/// layout, sharing dw_list's rows.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_excel;
		/// <summary>
		/// Mode passed to the constructor. A value of 1 makes the Load and Activated handlers
		/// switch to the detail view.
		/// </summary>
		private int ii_type = 0;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Designer setup runs first so the controls and the event wiring exist. Each later
		/// SelectedIndex or Checked assignment can raise a wired handler that calls readDw.
		/// </summary>
		public FormAllTreeList(bool ab_budget1000, int ai_type)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// The DataWindow library is loaded from the folder of the running executable. This
			// replaces the design-time paths set in InitializeComponent.
			string pas_Path = Application.StartupPath;

			// Must be set before the combo assignments below, because the handlers they raise
			// reach readDw, which opens this connection.
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// Raises comboBoxType_SelectedIndexChanged, which clears is_sCode and the tree box and
			// then calls readDw.
			this.comboBoxType.SelectedIndex = 0;
			// The month index is the current month minus one, so January is index 0; the end month
			// starts on the same month.
			this.comboBoxMonth.SelectedIndex = DateTime.Now.Month - 1;
			this.comboBoxMonthTo.SelectedIndex = DateTime.Now.Month - 1;

			// Raises radioButton1_CheckedChanged, which assigns a list DataWindow object and
			// reloads.
			this.radioButton1.Checked = true;					

			// Each control gets its own object from the same library. dw_print starts with the
			// list layout and receives its print layout at print time.
			this.dw_list.LibraryList = pas_Path + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_alltreelist";

			this.dw_excel.LibraryList = pas_Path + "\\zalvenix.pbl";
			this.dw_excel.DataWindowObject = "dw_alltreelist_excel";

			this.dw_print.LibraryList = pas_Path + "\\zalvenix.pbl";
			this.dw_print.DataWindowObject = "dw_alltreelist";

			// Assigned after the handlers raised above have already called readDw, so those calls
			// saw the field's default value.
			ib_budget1000 = ab_budget1000;

			// The year index counts from 2005; for example, 2013 selects index 8.
			this.comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;

			// Mode 0 checks the list button and mode 1 checks the detail button. Checking
			// radioButton2 runs its handler, which switches dw_list to "dw_alltree" and reloads.
			if(ai_type == 0)this.radioButton1.Checked = true;
			else if(ai_type == 1)this.radioButton2.Checked = true;
			// Kept so the Load and Activated handlers can switch to detail mode after the form is
			// shown.
			ii_type = ai_type;

			// Final load, now that the library paths and the budget flag are in place.
			this.readDw();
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메소드입니다. 
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAllTreeList));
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
			this.dw_print = new Sybase.DataWindow.DataWindowControl();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.dw_excel = new Sybase.DataWindow.DataWindowControl();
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
            "지출 계정",
            "전체 계정"});
			this.comboBoxType.Location = new System.Drawing.Point(53, 10);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(78, 20);
			this.comboBoxType.TabIndex = 3;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioButtonRemain);
			this.panel1.Controls.Add(this.radioButtonBasic);
			this.panel1.Controls.Add(this.radioButtonBudget);
			this.panel1.Location = new System.Drawing.Point(393, 11);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(373, 25);
			this.panel1.TabIndex = 20;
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
			// radioButtonBasic
			// 
			this.radioButtonBasic.Location = new System.Drawing.Point(289, 2);
			this.radioButtonBasic.Name = "radioButtonBasic";
			this.radioButtonBasic.Size = new System.Drawing.Size(96, 18);
			this.radioButtonBasic.TabIndex = 2;
			this.radioButtonBasic.Text = "최소 출력";
			this.radioButtonBasic.CheckedChanged += new System.EventHandler(this.radioButtonBasic_CheckedChanged);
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
			this.label4.Location = new System.Drawing.Point(351, 14);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(67, 15);
			this.label4.TabIndex = 19;
			this.label4.Text = "설정 :";
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(236, 11);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(79, 19);
			this.radioButton1.TabIndex = 9;
			this.radioButton1.Text = "계정 총괄";
			this.radioButton1.Visible = false;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(193, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 15);
			this.label3.TabIndex = 18;
			this.label3.Text = "양식 :";
			this.label3.Visible = false;
			// 
			// buttonSaveExcel
			// 
			this.buttonSaveExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSaveExcel.Location = new System.Drawing.Point(793, 36);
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
			this.comboBoxMonthTo.Location = new System.Drawing.Point(214, 38);
			this.comboBoxMonthTo.MaxDropDownItems = 13;
			this.comboBoxMonthTo.Name = "comboBoxMonthTo";
			this.comboBoxMonthTo.Size = new System.Drawing.Size(57, 20);
			this.comboBoxMonthTo.TabIndex = 15;
			this.comboBoxMonthTo.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonthTo_SelectedIndexChanged_1);
			// 
			// labelMonthRange
			// 
			this.labelMonthRange.Location = new System.Drawing.Point(194, 42);
			this.labelMonthRange.Name = "labelMonthRange";
			this.labelMonthRange.Size = new System.Drawing.Size(13, 18);
			this.labelMonthRange.TabIndex = 14;
			this.labelMonthRange.Text = "~";
			// 
			// checkBoxTreeSum
			// 
			this.checkBoxTreeSum.Location = new System.Drawing.Point(215, 8);
			this.checkBoxTreeSum.Name = "checkBoxTreeSum";
			this.checkBoxTreeSum.Size = new System.Drawing.Size(105, 24);
			this.checkBoxTreeSum.TabIndex = 11;
			this.checkBoxTreeSum.Text = "관항목별 합계";
			this.checkBoxTreeSum.CheckedChanged += new System.EventHandler(this.checkBoxTreeSum_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 16);
			this.label2.TabIndex = 13;
			this.label2.Text = "일자 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 16);
			this.label1.TabIndex = 12;
			this.label1.Text = "종류 :";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(315, 11);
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
			this.textBoxTree.Location = new System.Drawing.Point(681, 11);
			this.textBoxTree.Name = "textBoxTree";
			this.textBoxTree.Size = new System.Drawing.Size(97, 21);
			this.textBoxTree.TabIndex = 7;
			this.textBoxTree.Text = "";
			this.textBoxTree.Visible = false;
			this.textBoxTree.TextChanged += new System.EventHandler(this.textBoxTree_TextChanged);
			this.textBoxTree.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBoxTree_MouseUp);
			// 
			// labelTreeTitle
			// 
			this.labelTreeTitle.Enabled = false;
			this.labelTreeTitle.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelTreeTitle.Location = new System.Drawing.Point(525, 13);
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
			this.comboBoxMonth.Location = new System.Drawing.Point(132, 37);
			this.comboBoxMonth.MaxDropDownItems = 13;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(57, 20);
			this.comboBoxMonth.TabIndex = 5;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(793, 10);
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
			this.comboBoxYear.Location = new System.Drawing.Point(53, 37);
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
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(895, 71);
			this.panel2.TabIndex = 6;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.dw_excel);
			this.panel3.Controls.Add(this.dw_list);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 71);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(895, 562);
			this.panel3.TabIndex = 7;
			// 
			// dw_excel
			// 
			this.dw_excel.DataWindowObject = "dw_alltreelist_with_budget";
			this.dw_excel.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_excel.Location = new System.Drawing.Point(5000, 5000);
			this.dw_excel.Name = "dw_excel";
			this.dw_excel.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.HorizontalVertical;
			this.dw_excel.Size = new System.Drawing.Size(368, 213);
			this.dw_excel.TabIndex = 3;
			// 
			// FormAllTreeList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(895, 633);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.dw_print);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormAllTreeList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "총계정 원장";
			this.Load += new System.EventHandler(this.FormAllTreeList_Load);
			this.Activated += new System.EventHandler(this.FormAllTreeList_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lets the user pick an account in FormCodeTree and turns its code into a sub-account code
		/// stored in is_sCode. The view then reloads with that account's text in the box. Any step
		/// that fails leaves the view as it was and only redraws.
		/// </summary>
		private void textBoxTree_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Index 2 mixes income and expense accounts. The detail listing reads one budget table
			// and one datatype, so a single type must be chosen first.
			if(this.comboBoxType.SelectedIndex == 2)
			{
				MessageBox.Show("[전체계정] 으로 상세 계정 현황을 확인하실 수 없습니다.\r\n\r\n[수입계정] 또는 [지출계정] 을 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The year (index + 2005) and end month (index + 1) feed both the tree dialog and the
			// c_year choice below.
			int ai_year = this.comboBoxYear.SelectedIndex + 2005;
			int ai_month = this.comboBoxMonth.SelectedIndex + 1;
			int ai_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			// The dialog receives the type index, year and end month so it can offer the code set
			// of that period. ShowDialog blocks until the dialog closes.
			FormCodeTree w_codetree = new FormCodeTree(this.comboBoxType.SelectedIndex, ai_year, ai_monthTo);
			w_codetree.ShowDialog();

			string as_acode = w_codetree.getACode();

			// An empty code means the dialog closed without a choice, and nothing else happens.
			if(as_acode == "") return;

			string sqlcmd = "";

			// The connection may still be open from an earlier step, so it is opened only when
			// Closed.
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			sqlcmd = " select ";
			sqlcmd += "\t\tscode ";
			sqlcmd += " from ";
			sqlcmd += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteid = ? and ";
			// Code sets are stored per c_year: years before 2010 read '2009', 2010 and 2011 read
			// '2010', 2012 with an end month of January or February still reads '2010', and later
			// periods read '2012'. For example, 2012 with end month 2 gives '2010', and end month
			// 3 gives '2012'. Every codeTable query in this form repeats the same ladder.
			if(ai_year < 2010) sqlcmd += "\t\tc_year = '2009' and ";
			else if(ai_year < 2012) sqlcmd += "\t\tc_year = '2010' and ";
			else if(ai_year == 2012 && ai_monthTo < 3) sqlcmd += "\t\tc_year = '2010' and ";
			else sqlcmd += "\t\tc_year = '2012' and ";
			sqlcmd += "\t\tacode = ?";

			// OLE DB binds '?' markers by position, so the parameters must be added in marker
			// order: noteid first, then acode.
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			this.oleDbCommand1.Parameters.AddWithValue("@acode", as_acode);

			bool ib_result = false;

			try
			{
				// ExecuteScalar returns null when no row matches, and ToString on it throws. The
				// catch then leaves ib_result false, and the pick is ignored.
				this.is_sCode = this.oleDbCommand1.ExecuteScalar().ToString();
				// A result of "999" is not accepted as a sub-account.
				if(this.is_sCode != "999") ib_result = true;
			}
			catch(Exception de_e)
			{
				string errorMessage = de_e.Message;
			}

			// Disposed and closed before getFullPath runs; getFullPath opens the connection again
			// itself.
			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			if(ib_result == true)
			{
				// getFullPath returns an empty string for an unusable code. In that case the box
				// and the list keep their previous contents.
				string as_fullpath = this.getFullPath();
				if(as_fullpath != "")
				{
					this.textBoxTree.Text = as_fullpath;
					this.readDw();
				}
			}

			// Redraw is switched back on even when no reload happened, since readDwForAllTree
			// turns redraw off while it works.
			this.dw_list.SetRedrawOn();

			this.dw_list.Refresh();
		}

		/// <summary>
		/// Builds the display text for is_sCode from codeTable. It reads the row's lcode, mcode and
		/// scodeText for the current type and period, then looks up the lcode and mcode headings
		/// and joins them with an arrow. The value finally returned is the scodeText alone. An
		/// empty or "999" code returns an empty string without touching the database.
		/// </summary>
		private string getFullPath()
		{
			string ls_lcode = "";
			string ls_mcode = "";
			string ls_returnValue = "";
			string ls_scodeText = "";

			// Type index 0 or 1 becomes '1' or '2', matching codeTable's type column. Index 2 is
			// blocked earlier by textBoxTree_MouseUp.
			int li_type = this.comboBoxType.SelectedIndex + 1;
			int ai_year = this.comboBoxYear.SelectedIndex + 2005;
			int ai_month = this.comboBoxMonth.SelectedIndex + 1;
			int ai_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			if(this.is_sCode == "" || this.is_sCode == "999") return "";

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			string sqlcmd = " select ";
			sqlcmd += "\t\tlcode, mcode, scodeText ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteid = ? and ";
			if(ai_year < 2010) sqlcmd += "\t\tc_year = '2009' and ";
			else if(ai_year < 2012) sqlcmd += "\t\tc_year = '2010' and ";
			else if(ai_year == 2012 && ai_monthTo < 3) sqlcmd += "\t\tc_year = '2010' and ";
			else sqlcmd += "\t\tc_year = '2012' and ";
			sqlcmd += "\t\tscode = ?";
			// Unlike noteid and scode, the type is written into the text. It can only be a small
			// integer taken from the combo index.
			sqlcmd += "\t\tand type = '" + li_type.ToString() + "'";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			this.oleDbCommand1.Parameters.AddWithValue("@scode", this.is_sCode);
			System.Data.OleDb.OleDbDataReader rs = this.oleDbCommand1.ExecuteReader();

			// If several rows match, the last one read wins. If none match, all three values stay
			// empty.
			while(rs.Read())
			{
				ls_lcode = rs.GetString(0);
				ls_mcode = rs.GetString(1);
				ls_scodeText = rs.GetString(2);
			}

			rs.Close();

			this.oleDbCommand1.Dispose();

			sqlcmd = " select ";
			sqlcmd += "\t\tlcodeText ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteid = ? and ";
			if(ai_year < 2010) sqlcmd += "\t\tc_year = '2009' and ";
			else if(ai_year < 2012) sqlcmd += "\t\tc_year = '2010' and ";
			else if(ai_year == 2012 && ai_monthTo < 3) sqlcmd += "\t\tc_year = '2010' and ";
			else sqlcmd += "\t\tc_year = '2012' and ";
			sqlcmd += "\t\tlcode = ?";
			// Rows whose heading text is a single space are skipped, so the row carrying the
			// heading itself is found.
			sqlcmd += "\t\tand lcodetext <> ' ' ";
			sqlcmd += "\t\tand type = '" + li_type.ToString() + "'";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			this.oleDbCommand1.Parameters.AddWithValue("@lcode", ls_lcode);

			// With no heading row, ExecuteScalar returns null and ToString throws. This method has
			// no catch, so the exception reaches the caller.
			ls_returnValue = this.oleDbCommand1.ExecuteScalar().ToString();

			this.oleDbCommand1.Dispose();

			sqlcmd = " select ";
			sqlcmd += "\t\tmcodeText ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteid = ? and ";
			if(ai_year < 2010) sqlcmd += "\t\tc_year = '2009' and ";
			else if(ai_year < 2012) sqlcmd += "\t\tc_year = '2010' and ";
			else if(ai_year == 2012 && ai_monthTo < 3) sqlcmd += "\t\tc_year = '2010' and ";
			else sqlcmd += "\t\tc_year = '2012' and ";
			sqlcmd += "\t\tmcode = ?";
			sqlcmd += "\t\tand mcodetext <> ' ' ";
			sqlcmd += "\t\tand type = '" + li_type.ToString() + "'";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			this.oleDbCommand1.Parameters.AddWithValue("@mcode", ls_mcode);

			// Appends the mcode heading after the lcode heading, with an arrow between them.
			ls_returnValue += " → " + this.oleDbCommand1.ExecuteScalar().ToString();

			this.oleDbCommand1.Dispose();

			// The returned value becomes the sub-account text read by the first query, and that is
			// what textBoxTree_MouseUp shows in the box.
			ls_returnValue = ls_scodeText;

			this.oleDbConnection1.Close();

			return ls_returnValue;
		}

		/// <summary>
		/// Single entry point for refreshing dw_list. The object name "dw_alltree" routes to the
		/// detail loaders, and any other name routes to the list loader. In detail mode, the
		/// placeholder text from radioButton2_CheckedChanged sends the call to readDwForAllTreeAll,
		/// and any other text (a chosen account) sends it to readDwForAllTree.
		/// </summary>
		public void readDw()
		{			
			if(this.dw_list.DataWindowObject == "dw_alltree")
			{
				if(this.textBoxTree.Text != "전체 계정 선택")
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

			// Turning redraw on and refreshing here makes the result visible whichever loader ran.
			this.dw_list.SetRedrawOn();

			this.dw_list.Refresh();
		}
		
		/// <summary>
		/// Fills the account list by clearing dw_list and letting readCode insert one row per
		/// sub-account. It then writes per-row values in stages: the year's budget (base, latest
		/// supplementary step, expense transfers), earlier-month totals in monthincome and
		/// monthoutput, range totals in income and output, year-to-date totals in scodetotal, and
		/// finally the prior-year balance. Every stage finds rows with FindRow on datatype and
		/// scode, so totals for codes without a row are dropped.
		/// </summary>
		public void readDwForAllTreeList()
		{
			try
			{
				// Reset throws when dw_list has no usable DataWindow object. The method then
				// returns without querying.
				this.dw_list.Reset();
			}
			catch(Exception de_e)
			{
				return;
			}

			// The combined type shows the extra columns c_1..c_3 and texts t_bg1..t_bg7, and a
			// single type hides them. Modify takes each property expression as a string.
			if(this.comboBoxType.SelectedIndex == 2)
			{
				for(int i = 1; i < 4; i++)
				{
					this.dw_list.Modify("c_" + i.ToString() + ".visible = '1'");
				}
				
				for(int i = 1; i < 8; i++)
				{
					this.dw_list.Modify("t_bg" + i.ToString() + ".visible = '1'");
				}
			}
			else
			{
				for(int i = 1; i < 4; i++)
				{
					this.dw_list.Modify("c_" + i.ToString() + ".visible = '0'");
				}
				
				for(int i = 1; i < 8; i++)
				{
					this.dw_list.Modify("t_bg" + i.ToString() + ".visible = '0'");
				}
			}

			// readCode opens and closes the connection itself, so the connection is opened again
			// just below.
			this.readCode();

			int ai_year = this.comboBoxYear.SelectedIndex + 2005;
			int ai_month = this.comboBoxMonth.SelectedIndex + 1;
			int ai_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			string sqlcmd = "";
			int li_rownum = 0;
			int li_findInt = 0;
			long ll_ia = 0;
			long ll_budget = 0;

			string s_lcode = "";
			int li_type = this.comboBoxType.SelectedIndex + 1;

			ArrayList as_lcode = new ArrayList();
			ArrayList as_lcodetext = new ArrayList();

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			// Builds the yyyyMM start key. For 2013 and month 3, the first attempt gives '20133',
			// whose length of 5 triggers the zero-padded '201303'; month 11 gives '201311' and is
			// kept.
			string as_startDate = ai_year.ToString() + ai_month.ToString();

			if(as_startDate.Length == System.Convert.ToInt32(5))
			{
				as_startDate = ai_year.ToString() + "0" + ai_month.ToString();
			}

			string as_endDate = ai_year.ToString() + ai_monthTo.ToString();

			if(as_endDate.Length == System.Convert.ToInt32(5))
			{
				as_endDate = ai_year.ToString() + "0" + ai_monthTo.ToString();
			}

			// Works out the month before the start month for the earlier-months window, wrapping
			// into December of the previous year. A January 2013 start gives '201212', and an
			// April start gives '201303'.
			int yearMonthWithMinus = ai_month - 1;

			// 'yyyy00' sorts below every month of the year, so it is the lower bound of the
			// year-to-date windows.
			string as_yearMonthStart = ai_year.ToString() + "00";

			yearMonthWithMinus = ai_month - 1;
			int nextYear = ai_year;
			if(yearMonthWithMinus == 0)
			{
				nextYear = nextYear - 1;
				yearMonthWithMinus = 12;
			}
			// With a January start this upper bound ('201212' for 2013) lies below the lower bound
			// '201300'. The earlier-months queries using it therefore return no rows.
			string as_searchDate3 = nextYear.ToString() + yearMonthWithMinus.ToString();
			if(yearMonthWithMinus < 10)
			{
				as_searchDate3 = nextYear.ToString() + "0" + yearMonthWithMinus.ToString();
			}

			//예산액을 설정
			if(this.radioButtonBudget.Checked || this.radioButtonRemain.Checked)
			{
				// Budgets are computed only for the two layouts that show them; the minimal layout
				// skips this loop. DataWindow rows are numbered from 1, hence the loop runs
				// 1..RowCount.
				for(int i = 1; i < this.dw_list.RowCount + 1; i++)
				{
					// Rows without a sub-account code carry no budget and are skipped.
					if(this.dw_list.IsItemNull(i, "scode")) continue;

					string as_scode = this.dw_list.GetItemString(i, "scode");

					sqlcmd = " select ";
					sqlcmd += "\t\tsum(budget) ";
					sqlcmd += " from ";
					// Rows with datatype '1' read the income budget table; every other datatype
					// reads the expense budget table.
					if(this.dw_list.GetItemString(i, "datatype") == "1")
					{
						sqlcmd += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
					}
					else
					{
						sqlcmd += "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
					sqlcmd += "\twhere ";
					sqlcmd += "\t\tbudgetYear = " + ai_year.ToString();
					sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
					// In list mode the tree box is empty, so this test is true and the sum is
					// limited to the row's own sub-account.
					if(this.textBoxTree.Text != "전체 계정 선택")
					{
						sqlcmd += "\t\tand sCode = '" + as_scode + "' ";
					}

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

					try
					{
						// sum() over no rows yields DBNull, whose string is empty, so
						// Convert.ToInt32 throws and the catch sets the budget to 0. With
						// ib_budget1000, a stored 350 becomes 350000.
						if(ib_budget1000 == true)
						{
							ll_budget = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString()) * 1000;
						}
						else
						{
							ll_budget = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
						}
					}
					catch(Exception de_e)
					{						
						string errorMessage = de_e.Message;
						ll_budget = 0;
					}

					this.oleDbCommand1.Dispose();

					// Finds the highest supplementary step of the year in the matching add-table.
					// The query is not limited to this sub-account, so one step number applies to
					// every row of the same datatype.
					sqlcmd = " select ";
					sqlcmd += "\t\tmax(budgetStep)";
					sqlcmd += "\tfrom ";
					if(this.dw_list.GetItemString(i, "datatype") == "1")
					{
						sqlcmd += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					}
					else
					{
						sqlcmd += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
					sqlcmd += "\twhere ";
					sqlcmd += "\t\tbudgetYear = " + ai_year.ToString();
					sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
					int li_budgetStep = 0;

					System.Data.OleDb.OleDbDataReader rs;

					rs = this.oleDbCommand1.ExecuteReader();								
					
					// max() returns one row. A DBNull value means no steps exist, and
					// li_budgetStep stays 0.
					while(rs.Read())
					{
						if(rs.IsDBNull(0))
						{
							break;
						}
						li_budgetStep = rs.GetInt32(0);
					}

					rs.Close();

					this.oleDbCommand1.Dispose();

					//추경예산의 경우
					if(li_budgetStep > 0)
					{
						//추경예산 계산
						sqlcmd = " select ";
						// When steps exist, the base budget is replaced by this sub-account's
						// amount at the highest step. If the sub-account has no row at that step,
						// the base figure stays.
						sqlcmd += "\t\tbt.budget, bt.scode, ct.scodetext, bt.budgetStep, bt.budgetDate ";
						sqlcmd += "\tfrom ";
						if(this.dw_list.GetItemString(i, "datatype") == "1")
						{
							sqlcmd += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
						}
						else
						{
							sqlcmd += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
						}
						sqlcmd += "\twhere ";
						sqlcmd += "\t\tbt.noteid = '" + FormZalveNixMain.is_password + "' and ";
						sqlcmd += "\t\tct.noteid = '" + FormZalveNixMain.is_password + "' and ";
						// Limits the joined codeTable rows to the period's code set, using the
						// same year ladder as the other codeTable queries.
						if(ai_year < 2010) sqlcmd += "\t\tc_year = '2009' and ";
						else if(ai_year < 2012) sqlcmd += "\t\tc_year = '2010' and ";
						else if(ai_year == 2012 && ai_monthTo < 3) sqlcmd += "\t\tc_year = '2010' and ";
						else sqlcmd += "\t\tc_year = '2012' and ";
						sqlcmd += "\t\tbt.budgetYear = " + ai_year.ToString();
						sqlcmd += "\t\tand ct.scode = bt.scode ";
						sqlcmd += "\t\tand bt.sCode = '" + as_scode + "' ";
						sqlcmd += "\t\tand bt.budgetStep = " + li_budgetStep.ToString();
						sqlcmd += "\t\tand bt.noteid = '" + FormZalveNixMain.is_password + "'";
						// The type condition keeps the join on codeTable rows of the row's own
						// datatype.
						sqlcmd += "\t\tand ct.type = '" + this.dw_list.GetItemString(i, "datatype") + "' ";

						this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

						ll_ia = 0;

						try
						{
							rs = this.oleDbCommand1.ExecuteReader();

							while(rs.Read())
							{
								//2012년 3월 이후의 추경예산액은 2월까지 조회할 때 반영하지 않는다.
								if(this.dw_list.GetItemString(i, "datatype") == "2" && System.Convert.ToInt32(rs.GetString(4)) >= 20120300 && ai_year == 2012 && ai_monthTo < 3) break;

								try
								{
									// Each row read overwrites ll_budget, so the last row returned
									// for the step wins.
									if(ib_budget1000 == true)
									{
										ll_budget = rs.GetInt32(0) * 1000;
									}
									else
									{
										ll_budget = rs.GetInt32(0);
									}
								}
								catch(Exception de_e)
								{
									MessageBox.Show(de_e.Message);
								}
							}

							rs.Close();
						}
						catch(Exception de_e)
						{
							// A failing reader is reported in a message box, and the row keeps the
							// budget it had.
							MessageBox.Show(de_e.Message);
						}
						
						this.oleDbCommand1.Dispose();
						
					}

					//과목전용 한 것을 찾아서 업데이트 해야 한다.
					if(this.dw_list.GetItemString(i, "datatype") == "2")
					{
						// Expense rows are adjusted by budget transfers recorded in the year:
						// amounts moved away from this sub-account are subtracted, and amounts
						// moved into it are added. The changeDate window 'yyyy0000'..'yyyy9999'
						// covers any eight-character date of that year.
						sqlcmd = " select ";
						sqlcmd += "\t\tfromChange, changeDate ";
						sqlcmd += "\tfrom ";
						sqlcmd += "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
						sqlcmd += "\twhere ";
						sqlcmd += "\t\tfromSCode = '" + as_scode + "' ";
						sqlcmd += "\t\tand (changeDate between '" + ai_year.ToString() + "0000' and '" + ai_year.ToString() + "9999') ";
						sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
						
						this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

						rs = this.oleDbCommand1.ExecuteReader();

						int li_chAmount = 0;

						while(rs.Read())
						{
							// Zero amounts are skipped. With ib_budget1000 each amount is scaled
							// like the budget, so 20 becomes 20000 before it is subtracted.
							if(rs.GetInt32(0) != 0)
							{
								try
								{
									li_chAmount = rs.GetInt32(0);
									if(this.ib_budget1000 == true)
									{
										li_chAmount = li_chAmount * 1000;
									}
									ll_budget -= li_chAmount;
								}
								catch(Exception de_e)
								{
									string errorMessage = de_e.Message;
								}
							}
						}

						rs.Close();

						this.oleDbCommand1.Dispose();

						sqlcmd = " select ";
						sqlcmd += "\t\ttoChange, changeDate ";
						sqlcmd += "\tfrom ";
						sqlcmd += "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
						sqlcmd += "\twhere ";
						// Reads transfers whose target is this sub-account and adds them. A
						// transfer of 50 between two listed expense rows therefore leaves their
						// combined budget unchanged.
						sqlcmd += "\t\ttoSCode = '" + as_scode + "' ";
						sqlcmd += "\t\tand (changeDate between '" + ai_year.ToString() + "0000' and '" + ai_year.ToString() + "9999') ";
						sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
						
						this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

						rs = this.oleDbCommand1.ExecuteReader();

						while(rs.Read())
						{
							if(rs.GetInt32(0) != 0)
							{
								try
								{
									li_chAmount = rs.GetInt32(0);
									if(this.ib_budget1000 == true)
									{
										li_chAmount = li_chAmount * 1000;
									}
									ll_budget += li_chAmount;
								}
								catch(Exception de_e)
								{
									string errorMessage = de_e.Message;
								}
							}
						}

						rs.Close();

						this.oleDbCommand1.Dispose();
					}

					// The long is narrowed to int before being stored through SetItemDouble, so
					// the budget must fit in an int.
					this.dw_list.SetItemDouble(i, "budget", (int)ll_budget);
				}
			}

			//2012년 3월 이후는 이월금 처리를 새로운 방법으로 적용해야한다.
			if(ai_year != 2012 || ai_monthTo < 3)
			{
				// Earlier-months totals for every year except 2012 viewed into March or later. Net
				// sums per datatype and sub-account run from the start of the year through the
				// month before the start month. This query adds entries with minus = 'N', and the
				// next query subtracts those with minus = 'Y'.
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				// The concatenated year and month text is compared as a string against
				// six-character bounds, such as '201300' to '201303' for an April 2013 start.
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_searchDate3 + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				System.Data.OleDb.OleDbDataReader rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					// FindRow searches rows 0..RowCount and returns the first row matching the
					// expression. A result of 0 or less means the list has no row for this code,
					// and the total is dropped.
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						// Income totals replace monthincome. Expense totals are added to
						// monthoutput, and only when the start month is after January, so a
						// January start leaves monthoutput untouched.
						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "monthincome", rs.GetInt32(2));
						}
						else
						{
							if(this.comboBoxMonth.SelectedIndex > 0)
							{
								this.dw_list.SetItemDouble(li_rownum, "monthoutput", this.dw_list.GetItemDouble(li_rownum, "monthoutput") + rs.GetInt32(2));
							}
						}
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				// Sums of entries flagged minus = 'Y' are subtracted from the values just written,
				// leaving net figures per row.
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_searchDate3 + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "monthincome", this.dw_list.GetItemDouble(li_rownum, "monthincome") - rs.GetInt32(2));
						}
						else
						{
							if(this.comboBoxMonth.SelectedIndex > 0)
							{
								this.dw_list.SetItemDouble(li_rownum, "monthoutput", this.dw_list.GetItemDouble(li_rownum, "monthoutput") - rs.GetInt32(2));
							}
						}
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();
			}
			else
			{
				// For 2012 with the range reaching March or later, income and expense take
				// separate paths. Income uses the plain earlier-months window, limited to datatype
				// '1', the same way as the branch above.
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_searchDate3 + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\t\tand datatype = '1' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				System.Data.OleDb.OleDbDataReader rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "monthincome", rs.GetInt32(2));
						}
						else
						{
							if(this.comboBoxMonth.SelectedIndex > 0)
							{
								this.dw_list.SetItemDouble(li_rownum, "monthoutput", this.dw_list.GetItemDouble(li_rownum, "monthoutput") + rs.GetInt32(2));
							}
						}
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_searchDate3 + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\t\tand datatype = '1' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "monthincome", this.dw_list.GetItemDouble(li_rownum, "monthincome") - rs.GetInt32(2));
						}
						else
						{
							if(this.comboBoxMonth.SelectedIndex > 0)
							{
								this.dw_list.SetItemDouble(li_rownum, "monthoutput", this.dw_list.GetItemDouble(li_rownum, "monthoutput") - rs.GetInt32(2));
							}
						}
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();

				//==========================================================================================================
				//전월이월금
				//==========================================================================================================
				as_searchDate3 = nextYear.ToString() + yearMonthWithMinus.ToString();

				if(yearMonthWithMinus < 10)
				{
					as_searchDate3 = nextYear.ToString() + "0" + yearMonthWithMinus.ToString();
				}

				// Expense earlier-months totals in 2012 are split at February. This first window
				// runs from 'yyyy00' up to the earlier of February and the month before the start
				// month. For a May start it becomes '201200'..'201202', and the window below
				// covers '201203'..'201204'.
				if(yearMonthWithMinus > 2)
				{
					as_searchDate3 = nextYear.ToString() + "02";
				}

				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_searchDate3 + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\t\tand datatype = '2' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					// In this window expense codes are redirected before lookup: 132, 133 and 134
					// all add into the row with code 132, 135 into 133, 136 into 134 and 137 into
					// 135. Other codes find their own row.
					if(rs.GetString(1) == "132" || rs.GetString(1) == "133" || rs.GetString(1) == "134")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '132'  ", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "135")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '133'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "136")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '134'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "137")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '135'", 0, this.dw_list.RowCount);
					}
					else
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);
					}

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "monthincome", rs.GetInt32(2));
						}
						else
						{
							if(this.comboBoxMonth.SelectedIndex > 0)
							{
								this.dw_list.SetItemDouble(li_rownum, "monthoutput", this.dw_list.GetItemDouble(li_rownum, "monthoutput") + rs.GetInt32(2));
							}
						}
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_searchDate3 + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\t\tand datatype = '2' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					if(rs.GetString(1) == "132" || rs.GetString(1) == "133" || rs.GetString(1) == "134")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '132'  ", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "135")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '133'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "136")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '134'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "137")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '135'", 0, this.dw_list.RowCount);
					}
					else
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);
					}

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "monthincome", this.dw_list.GetItemDouble(li_rownum, "monthincome") - rs.GetInt32(2));
						}
						else
						{
							if(this.comboBoxMonth.SelectedIndex > 0)
							{
								this.dw_list.SetItemDouble(li_rownum, "monthoutput", this.dw_list.GetItemDouble(li_rownum, "monthoutput") - rs.GetInt32(2));
							}
						}
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				//==========================================================================================================
				//전월이월금 (3월 이후)
				//==========================================================================================================
				if(yearMonthWithMinus >= 3)
				{
					// Second expense window, from March to the month before the start month, with
					// the same code redirection. With a January start both windows fall in the
					// previous year, but monthoutput changes only when the start month is after
					// January, so they add nothing.
					string as_searchDate4 = nextYear.ToString() + "03";

					as_searchDate3 = nextYear.ToString() + yearMonthWithMinus.ToString();

					if(yearMonthWithMinus < 10)
					{
						as_searchDate3 = nextYear.ToString() + "0" + yearMonthWithMinus.ToString();
					}
					
					sqlcmd = " select ";
					sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
					sqlcmd += "\tfrom ";
					sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					sqlcmd += "\twhere ";
					sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_searchDate4 + "' and '" + as_searchDate3 + "') ";
					sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
					sqlcmd += "\t\tand minus = 'N' ";
					sqlcmd += "\t\tand datatype = '2' ";
					sqlcmd += "\tgroup by ";
					sqlcmd += "\t\tdatatype, sCode ";
				
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

					rs = this.oleDbCommand1.ExecuteReader();

					while(rs.Read())
					{
						if(rs.GetString(1) == "132" || rs.GetString(1) == "133" || rs.GetString(1) == "134")
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '132'  ", 0, this.dw_list.RowCount);
						}
						else if(rs.GetString(1) == "135")
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '133'", 0, this.dw_list.RowCount);
						}
						else if(rs.GetString(1) == "136")
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '134'", 0, this.dw_list.RowCount);
						}
						else if(rs.GetString(1) == "137")
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '135'", 0, this.dw_list.RowCount);
						}
						else
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);
						}

						if(li_rownum >= 1)
						{
							this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

							if(rs.GetString(0) == "1")
							{
								this.dw_list.SetItemDouble(li_rownum, "monthincome", rs.GetInt32(2));
							}
							else
							{
								if(this.comboBoxMonth.SelectedIndex > 0)
								{
									this.dw_list.SetItemDouble(li_rownum, "monthoutput", this.dw_list.GetItemDouble(li_rownum, "monthoutput") + rs.GetInt32(2));
								}
							}
						}
					}

					rs.Close();

					this.oleDbCommand1.Dispose();

					sqlcmd = " select ";
					sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
					sqlcmd += "\tfrom ";
					sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					sqlcmd += "\twhere ";
					sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_searchDate4 + "' and '" + as_searchDate3 + "') ";
					sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
					sqlcmd += "\t\tand minus = 'Y' ";
					sqlcmd += "\t\tand datatype = '2' ";
					sqlcmd += "\tgroup by ";
					sqlcmd += "\t\tdatatype, sCode ";
				
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

					rs = this.oleDbCommand1.ExecuteReader();

					while(rs.Read())
					{
						if(rs.GetString(1) == "132" || rs.GetString(1) == "133" || rs.GetString(1) == "134")
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '132'  ", 0, this.dw_list.RowCount);
						}
						else if(rs.GetString(1) == "135")
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '133'", 0, this.dw_list.RowCount);
						}
						else if(rs.GetString(1) == "136")
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '134'", 0, this.dw_list.RowCount);
						}
						else if(rs.GetString(1) == "137")
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '135'", 0, this.dw_list.RowCount);
						}
						else
						{
							li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);
						}

						if(li_rownum >= 1)
						{
							this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

							if(rs.GetString(0) == "1")
							{
								this.dw_list.SetItemDouble(li_rownum, "monthincome", this.dw_list.GetItemDouble(li_rownum, "monthincome") - rs.GetInt32(2));
							}
							else
							{
								if(this.comboBoxMonth.SelectedIndex > 0)
								{
									this.dw_list.SetItemDouble(li_rownum, "monthoutput", this.dw_list.GetItemDouble(li_rownum, "monthoutput") - rs.GetInt32(2));
								}
							}
						}
					}

					rs.Close();

					this.oleDbCommand1.Dispose();
				}
			}

			if(ai_year != 2012 || ai_monthTo < 3)
			{
				//=============================================
				// 당월 합계 (수입)
				//=============================================
				sqlcmd = " select ";
				// Range totals for every year except 2012 past February. Net amounts from the
				// start month to the end month are written into income or output, replacing any
				// earlier value. The minus = 'Y' query below then subtracts flagged entries.
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				System.Data.OleDb.OleDbDataReader rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "income", rs.GetInt32(2));
						}
						else
						{
							this.dw_list.SetItemDouble(li_rownum, "output", rs.GetInt32(2));
						}
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();

				//=============================================
				// 당월 합계 (수입 차감)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "income", this.dw_list.GetItemDouble(li_rownum, "income") - rs.GetInt32(2));
						}
						else
						{
							this.dw_list.SetItemDouble(li_rownum, "output", this.dw_list.GetItemDouble(li_rownum, "output") - rs.GetInt32(2));
						}
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();

				//=============================================
				// 대분류 소계
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				// scodetotal is the year-to-date net from 'yyyy00' through the end month; for a
				// March–May 2013 range it spans '201300'..'201305'.
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemDouble(li_rownum, "scodetotal", rs.GetInt32(2));
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				//=============================================
				// 대분류 소계 (차감)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemDouble(li_rownum, "scodetotal", this.dw_list.GetItemDouble(li_rownum, "scodetotal") - rs.GetInt32(2));
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();
			}
			else
			{
				// For 2012 ranges reaching March or later, range and year-to-date totals come from
				// two windows: one up to February and one from March on. In the first window,
				// income and expense are queried separately.
				as_startDate = ai_year.ToString() + ai_month.ToString();

				if(as_startDate.Length == System.Convert.ToInt32(5))
				{
					as_startDate = ai_year.ToString() + "0" + ai_month.ToString();
				}

				// The first window ends at February, so a January–May 2012 range reads
				// '201201'..'201202' here. If the start month is after February, this window is
				// empty.
				as_endDate = ai_year.ToString() + "02";

				//=============================================
				// 당월 합계 (수입, 2월까지)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\t\tand dataType = '1' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				System.Data.OleDb.OleDbDataReader rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "income", rs.GetInt32(2));
						}
						else
						{
							this.dw_list.SetItemDouble(li_rownum, "output", rs.GetInt32(2));
						}
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				//=============================================
				// 당월 합계 (수입 차감, 2월까지)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\t\tand dataType = '1' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "income", this.dw_list.GetItemDouble(li_rownum, "income") - rs.GetInt32(2));
						}
						else
						{
							this.dw_list.SetItemDouble(li_rownum, "output", this.dw_list.GetItemDouble(li_rownum, "output") - rs.GetInt32(2));
						}
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();

				//=============================================
				// 대분류 소계 (수입)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\t\tand dataType = '1' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemDouble(li_rownum, "scodetotal", rs.GetInt32(2));
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				//=============================================
				// 대분류 소계 (수입 차감)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\t\tand dataType = '1' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemDouble(li_rownum, "scodetotal", this.dw_list.GetItemDouble(li_rownum, "scodetotal") - rs.GetInt32(2));
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();

				//=============================================
				// 당월 합계 (지출, 2월까지)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\t\tand dataType = '2' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					// Expense amounts up to February use the same code redirection as the
					// earlier-months totals. They are added rather than written, because several
					// source codes can land on one row.
					if(rs.GetString(1) == "132" || rs.GetString(1) == "133" || rs.GetString(1) == "134")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '132'  ", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "135")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '133'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "136")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '134'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "137")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '135'", 0, this.dw_list.RowCount);
					}
					else
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);
					}

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "income", rs.GetInt32(2));
						}
						else
						{
							this.dw_list.SetItemDouble(li_rownum, "output", this.dw_list.GetItemDouble(li_rownum, "output") + rs.GetInt32(2));
						}
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				//=============================================
				// 당월 합계 (지출 차감, 2월까지)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\t\tand dataType = '2' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					if(rs.GetString(1) == "132" || rs.GetString(1) == "133" || rs.GetString(1) == "134")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '132'  ", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "135")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '133'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "136")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '134'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "137")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '135'", 0, this.dw_list.RowCount);
					}
					else
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);
					}

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "income", this.dw_list.GetItemDouble(li_rownum, "income") - rs.GetInt32(2));
						}
						else
						{
							this.dw_list.SetItemDouble(li_rownum, "output", this.dw_list.GetItemDouble(li_rownum, "output") - rs.GetInt32(2));
						}
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();

				//=============================================
				// 대분류 소계 (지출)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\t\tand dataType = '2' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					if(rs.GetString(1) == "132" || rs.GetString(1) == "133" || rs.GetString(1) == "134")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '132'  ", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "135")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '133'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "136")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '134'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "137")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '135'", 0, this.dw_list.RowCount);
					}
					else
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);
					}

					if(li_rownum >= 1)
					{
						// Expense year-to-date amounts are added to scodetotal rather than
						// written, so redirected codes add up in their target row.
						this.dw_list.SetItemDouble(li_rownum, "scodetotal", this.dw_list.GetItemDouble(li_rownum, "scodetotal") + rs.GetInt32(2));
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				//=============================================
				// 대분류 소계 (지출 차감)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_yearMonthStart + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\t\tand dataType = '2' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					if(rs.GetString(1) == "132" || rs.GetString(1) == "133" || rs.GetString(1) == "134")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '132'  ", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "135")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '133'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "136")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '134'", 0, this.dw_list.RowCount);
					}
					else if(rs.GetString(1) == "137")
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '135'", 0, this.dw_list.RowCount);
					}
					else
					{
						li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);
					}

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemDouble(li_rownum, "scodetotal", this.dw_list.GetItemDouble(li_rownum, "scodetotal") - rs.GetInt32(2));
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				// The second window runs from March to the end month; for an end month of May it
				// is '201203'..'201205'.
				as_startDate = ai_year.ToString() + "03";

				as_endDate = ai_year.ToString() + ai_monthTo.ToString();

				if(as_endDate.Length == System.Convert.ToInt32(5))
				{
					as_endDate = ai_year.ToString() + "0" + ai_monthTo.ToString();
				}

				//=============================================
				// 당월 합계 (3월 이후)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							// Values from the second window are added to what the first window
							// left in income, output and scodetotal.
							this.dw_list.SetItemDouble(li_rownum, "income", this.dw_list.GetItemDouble(li_rownum, "income") + rs.GetInt32(2));
						}
						else
						{
							this.dw_list.SetItemDouble(li_rownum, "output", this.dw_list.GetItemDouble(li_rownum, "output") + rs.GetInt32(2));
						}
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				//=============================================
				// 당월 합계 (3월 이후 차감)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(0));

						if(rs.GetString(0) == "1")
						{
							this.dw_list.SetItemDouble(li_rownum, "income", this.dw_list.GetItemDouble(li_rownum, "income") - rs.GetInt32(2));
						}
						else
						{
							this.dw_list.SetItemDouble(li_rownum, "output", this.dw_list.GetItemDouble(li_rownum, "output") - rs.GetInt32(2));
						}
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();

				//=============================================
				// 대분류 소계 (3월 이후)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemDouble(li_rownum, "scodetotal", this.dw_list.GetItemDouble(li_rownum, "scodetotal") + rs.GetInt32(2));
					}
				}

				rs.Close();

				this.oleDbCommand1.Dispose();

				//=============================================
				// 대분류 소계 (3월 이후 차감)
				//=============================================
				sqlcmd = " select ";
				sqlcmd += "\t\tdatatype, sCode, sum(noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\t(noteDateYear + noteDateMonth between '" + as_startDate + "' and '" + as_endDate + "') ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\tgroup by ";
				sqlcmd += "\t\tdatatype, sCode ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					li_rownum = this.dw_list.FindRow("datatype = '" + rs.GetString(0) + "' and scode = '" + rs.GetString(1) + "'", 0, this.dw_list.RowCount);

					if(li_rownum >= 1)
					{
						this.dw_list.SetItemDouble(li_rownum, "scodetotal", this.dw_list.GetItemDouble(li_rownum, "scodetotal") - rs.GetInt32(2));
					}
				}

				rs.Close();				

				this.oleDbCommand1.Dispose();
			}

			//=============================================================================================
			//전년도 이월금
			//=============================================================================================
			long ll_ia2 = 0;

			// The balance carried from earlier years belongs to the income row with code '611'
			// before 2010 and '711' from 2010 on. FindRow returns 0 or less when that row is not
			// in the list.
			if(ai_year < 2010)
			{
				li_rownum = this.dw_list.FindRow("datatype = '1' and scode = '611'", 1, this.dw_list.RowCount);
			}
			else
			{
				li_rownum = this.dw_list.FindRow("datatype = '1' and scode = '711'", 1, this.dw_list.RowCount);
			}

			ll_ia = 0;

			string as_startDate7 = "";

			int nextYear2 = ai_year - 1;
			// 'yyyy99' of the previous year lies above every month key of that year, so the sums
			// below cover all entries up to its end. For 2013 the bound is '201299'.
			as_startDate7 = nextYear2.ToString() + "99";

			sqlcmd = " select ";
			sqlcmd += "\t\tsum (noteMoney) ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteDateYear + noteDateMonth <= '" + as_startDate7 + "' ";
			sqlcmd += "\t\tand dataType = '1' ";
			sqlcmd += "\t\tand minus = 'N' ";
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			try
			{
				// The carried balance is income minus flagged income, minus expense, plus flagged
				// expense. Convert.ToInt64 throws on a DBNull sum (no rows), and the catch then
				// skips that term.
				ll_ia += System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
			}
			catch(Exception e)
			{
				string errorMessage = e.Message;
			}
			
			this.oleDbCommand1.Dispose();

			sqlcmd = " select ";
			sqlcmd += "\t\tsum (noteMoney) ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteDateYear + noteDateMonth <= '" + as_startDate7 + "' ";
			sqlcmd += "\t\tand dataType = '1' ";
			sqlcmd += "\t\tand minus = 'Y' ";
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			try
			{
				ll_ia -= System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
			}
			catch(Exception e)
			{
				string errorMessage = e.Message;
			}
				
			this.oleDbCommand1.Dispose();

			sqlcmd = " select ";
			sqlcmd += "\t\tsum (noteMoney) ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteDateYear + noteDateMonth <= '" + as_startDate7 + "' ";
			sqlcmd += "\t\tand dataType = '2' ";
			sqlcmd += "\t\tand minus = 'N' ";
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			try
			{
				ll_ia -= System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
			}
			catch(Exception e)
			{
				string errorMessage = e.Message;
			}
			
			this.oleDbCommand1.Dispose();

			sqlcmd = " select ";
			sqlcmd += "\t\tsum (noteMoney) ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteDateYear + noteDateMonth <= '" + as_startDate7 + "' ";
			sqlcmd += "\t\tand dataType = '2' ";
			sqlcmd += "\t\tand minus = 'Y' ";
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			try
			{
				ll_ia += System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
			}
			catch(Exception e)
			{
				string errorMessage = e.Message;
			}
				
			this.oleDbCommand1.Dispose();

			// ll_ia2 keeps the balance from earlier years alone, while ll_ia goes on to include
			// this year's income before the start month.
			ll_ia2 = ll_ia;

			//해당월의 수입을 이월금에 누적
			if(ai_month != 1)
			{
				// For a start after January, this year's net income from 'yyyy00' to the previous
				// month is added to ll_ia; an April 2013 start reads '201300'..'201303'. Expense
				// entries are not part of this addition.
				int li_month = ai_month - 1;

				string as_endDate3 = "";

				if(li_month < 10)
				{
					as_endDate3 = ai_year.ToString() + "0" + li_month.ToString();
				}
				else
				{
					as_endDate3 = ai_year.ToString() + li_month.ToString();
				}

				string as_startDate3 = ai_year.ToString() + "00";

				sqlcmd = " select ";
				sqlcmd += "\t\tsum (noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\tdataType = '1' ";
				sqlcmd += "\t\tand minus = 'N' ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand noteDateYear + noteDateMonth between '" + as_startDate3 + "' and '" + as_endDate3 + "' ";
				
				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
				try
				{
					ll_ia += System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
				}
				catch(Exception e)
				{
					string errorMessage = e.Message;
				}
				
				this.oleDbCommand1.Dispose();

				sqlcmd = " select ";
				sqlcmd += "\t\tsum (noteMoney) ";
				sqlcmd += "\tfrom ";
				sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				sqlcmd += "\twhere ";
				sqlcmd += "\t\tdataType = '1' ";
				sqlcmd += "\t\tand minus = 'Y' ";
				sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
				sqlcmd += "\t\tand noteDateYear + noteDateMonth between '" + as_startDate3 + "' and '" + as_endDate3 + "' ";

				this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
				try
				{
					ll_ia -= System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
				}
				catch(Exception e)
				{
					string errorMessage = e.Message;
				}
									
				this.oleDbCommand1.Dispose();
			}

			// With a January start, the carry-over row also shows the earlier-years balance as its
			// income. This write and the scodetotal write below apply only to the income and
			// combined views.
			if(ai_month == 1)
			{
				if(this.comboBoxType.SelectedIndex == 0 || this.comboBoxType.SelectedIndex == 2) //수입금 MAX
				{
					if(li_rownum > 0)
					{
						this.dw_list.SetItemDouble(li_rownum, "income", ll_ia2);
					}
				}
			}

			if(this.comboBoxType.SelectedIndex == 0 || this.comboBoxType.SelectedIndex == 2) //수입금 MAX
			{
				if(li_rownum > 0)
				{
					// The carry-over row's year-to-date total becomes the earlier-years balance,
					// replacing the value written by the scodetotal queries.
					this.dw_list.SetItemDouble(li_rownum, "scodetotal", ll_ia2);
				}
			}

			// prevyearremain is copied to every row: 0 for a January start, otherwise the
			// earlier-years balance plus this year's income before the start month. Nothing is
			// written when the carry-over row is missing.
			if(li_rownum > 0)
			{
				if(this.comboBoxMonth.SelectedIndex < 1)
				{
					ll_ia = 0;
				}
				for(int i = 1; i < this.dw_list.RowCount + 1; i++)
				{
					this.dw_list.SetItemDouble(i, "prevyearremain", ll_ia);
				}
			}

			this.oleDbConnection1.Close();

			// Redraw is switched on here as well as in readDw.
			this.dw_list.SetRedrawOn();
		}

		/// <summary>
		/// Inserts one dw_list row per sub-account of the selected type and period, with codes and
		/// heading text for each level. The first two queries collect (code, text) pairs for the
		/// lcode and mcode levels into parallel ArrayLists. The third returns the sub-accounts in
		/// lcode, mcode, scode order, and each row's headings are found in those lists with
		/// IndexOf.
		/// </summary>
		public void readCode()
		{
			int ai_year = this.comboBoxYear.SelectedIndex + 2005;
			int ai_month = this.comboBoxMonth.SelectedIndex + 1;
			int ai_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			string sqlcmd = "";
			string ls_lcode = "";
			string ls_text = "";
			string ls_acode = "";
			int li_rownum = 0;
			int findint = 0;
			// Unlike the loaders, this method uses the raw combo index: 0 for income, 1 for
			// expense, 2 for both.
			int li_type = this.comboBoxType.SelectedIndex;

			// A failed open is shown to the user and the method carries on, so the first
			// ExecuteReader then throws to the caller.
			try
			{
				if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
					this.oleDbConnection1.Open();
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}

			ArrayList as_lcode = new ArrayList();
			ArrayList as_lcodetext = new ArrayList();

			sqlcmd = " select ";
			sqlcmd += "\t\tLCode, LCodeText ";
			sqlcmd += " from ";
			sqlcmd += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteid = '" + FormZalveNixMain.is_password + "' and ";
			if(ai_year < 2010) sqlcmd += "\t\tc_year = '2009' and ";
			else if(ai_year < 2012) sqlcmd += "\t\tc_year = '2010' and ";
			else if(ai_year == 2012 && ai_monthTo < 3) sqlcmd += "\t\tc_year = '2010' and ";
			else sqlcmd += "\t\tc_year = '2012' and ";
			if(li_type == 0)
			{
				// lcode heading rows are picked by ACode ranges compared as text: '100'..'199' for
				// income, '2000'..'2999' for expense, and '100'..'2999' for both. The mcode query
				// below applies longer bounds the same way.
				sqlcmd += "\t\tACode between '100' and '199' ";
			}
			else if(li_type == 1)
			{
				sqlcmd += "\t\tACode between '2000' and '2999' ";
			}
			else if(li_type == 2)
			{
				sqlcmd += "\t\tACode between '100' and '2999' ";
			}

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
			System.Data.OleDb.OleDbDataReader rs = this.oleDbCommand1.ExecuteReader();

			while(rs.Read())
			{
				// Rows whose heading text is blank are skipped, so only real headings enter the
				// lookup lists.
				if(rs.GetString(1).Trim().Length > 0)
				{
					as_lcode.Add(rs.GetString(0));
					as_lcodetext.Add(rs.GetString(1));
				}
			}

			rs.Close();

			this.oleDbCommand1.Dispose();

			sqlcmd = " select ";
			sqlcmd += "\t\tMCode, MCodeText ";
			sqlcmd += " from ";
			sqlcmd += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteid = '" + FormZalveNixMain.is_password + "' and ";
			if(ai_year < 2010) sqlcmd += "\t\tc_year = '2009' and ";
			else if(ai_year < 2012) sqlcmd += "\t\tc_year = '2010' and ";
			else if(ai_year == 2012 && ai_monthTo < 3) sqlcmd += "\t\tc_year = '2010' and ";
			else sqlcmd += "\t\tc_year = '2012' and ";
			sqlcmd += "\t\tMCode <> '999' ";
			if(li_type == 0)
			{
				sqlcmd += "\t\tand ACode between '10000' and '19999'";
			}
			else if(li_type == 1)
			{
				sqlcmd += "\t\tand ACode between '2000000' and '2999999'";
			}
			else if(li_type == 2)
			{
				sqlcmd += "\t\tand ACode between '10000' and '2999999'";
			}

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
			rs = this.oleDbCommand1.ExecuteReader();

			while(rs.Read())
			{
				if(rs.GetString(1).Trim().Length > 0)
				{
					// mcode headings go into the same lists as lcode headings, and IndexOf returns
					// the first equal code. A code string present at both levels therefore
					// resolves to its lcode text.
					as_lcode.Add(rs.GetString(0));
					as_lcodetext.Add(rs.GetString(1));
				}
			}

			rs.Close();

			this.oleDbCommand1.Dispose();

			sqlcmd = " select ";
			sqlcmd += "\t\tACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content, type ";
			sqlcmd += " from ";
			sqlcmd += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteid = '" + FormZalveNixMain.is_password + "' and ";
			if(ai_year < 2010) sqlcmd += "\t\tc_year = '2009' and ";
			else if(ai_year < 2012) sqlcmd += "\t\tc_year = '2010' and ";
			else if(ai_year == 2012 && ai_monthTo < 3) sqlcmd += "\t\tc_year = '2010' and ";
			else sqlcmd += "\t\tc_year = '2012' and ";
			// "999" sub-accounts are left out. The type filter is added only for indexes 0 and 1,
			// so the combined type takes rows of both types.
			sqlcmd += "\t\tsCode <> '999' ";
			if(li_type == 0)
			{
				sqlcmd += "\t\tand type = '1' ";
			}
			else if(li_type == 1)
			{
				sqlcmd += "\t\tand type = '2' ";
			}
			sqlcmd += "\torder by LCode asc, MCode asc, SCode asc ";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
			rs = this.oleDbCommand1.ExecuteReader();

			while(rs.Read())
			{
				// InsertRow(0) appends at the end, so dw_list keeps the query's lcode, mcode,
				// scode order.
				li_rownum = this.dw_list.InsertRow(0);

				this.dw_list.SetItemString(li_rownum, "acode", rs.GetString(0));

				this.dw_list.SetItemString(li_rownum, "lcode", rs.GetString(1));

				ls_lcode = rs.GetString(1);

				findint = as_lcode.IndexOf(ls_lcode);

				// A missing lcode heading shows a fixed placeholder text instead.
				ls_text = findint >= 0 ? as_lcodetext[findint].ToString() : "내용없음";

				this.dw_list.SetItemString(li_rownum, "lcodetext", rs.GetString(1) + " " + ls_text);

				// datatype takes codeTable's type column, which lets later FindRow calls match
				// ledger sums by datatype and scode.
				this.dw_list.SetItemString(li_rownum, "datatype", rs.GetString(8));

				ls_lcode = rs.GetString(3);

				findint = as_lcode.IndexOf(ls_lcode);

				// IndexOf returns -1 for a missing mcode heading, and the ArrayList indexer then
				// throws. The catch falls back to the same placeholder text.
				try
				{
					ls_text = as_lcodetext[findint].ToString();
				}
				catch(Exception e)
				{
					string errorMessage = e.Message;
					ls_text = "내용없음";
				}

				this.dw_list.SetItemString(li_rownum, "mcode", rs.GetString(3));

				this.dw_list.SetItemString(li_rownum, "mcodetext", rs.GetString(3) + " " + ls_text);

				this.dw_list.SetItemString(li_rownum, "scode", rs.GetString(5));

				this.dw_list.SetItemString(li_rownum, "scodetext", rs.GetString(5) + " " + rs.GetString(6));

				ls_acode = this.dw_list.GetItemString(li_rownum, "lcode");
				ls_acode += this.dw_list.GetItemString(li_rownum, "mcode");
			}

		rs.Close();

		this.oleDbCommand1.Dispose();

		// The connection is closed here, so callers that query afterwards open it again.
		this.oleDbConnection1.Close();
	}
		
		
		public void readDwForAllTreeAll()
		{
		}

		/// <summary>
		/// Fills the detail listing for the sub-account in is_sCode after switching dw_list to
		/// "dw_alltree". It adds budget-change rows (supplementary steps as proofno '02', transfers
		/// as '04'), an opening budget row '01', a row '03' with the total before the start month,
		/// and one row per ledger entry in the range. For code '711' it also adds a carry-over row.
		/// After sorting, two passes over all rows rebuild the budget level, the cumulative totals
		/// and the remaining amount.
		/// </summary>
		public void readDwForAllTree()
		{
			string sqlcmd = "";
			string ls_temp = "";

			int ai_year = this.comboBoxYear.SelectedIndex + 2005;
			int ai_month = this.comboBoxMonth.SelectedIndex + 1;
			int ai_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;

			int ai_type = this.comboBoxType.SelectedIndex + 1;

			int li_rownum = 0;
			int li_findInt = 0;
			int li_budgetStep = 0;
			long ll_ia = 0;
			long ll_budget = 0;

			string as_sCode = this.is_sCode;

			//2010.12.28 초기값 설정을 여기(중복 출력 벗어나기 위해)에서 함.
			long budget = 0;
			bool ib_i = false;

			string s_lcode = "";
			string sss = "";
			string ls_budgetYearMonth = "";

			int li_row = 0;

			ArrayList as_lcode = new ArrayList();
			ArrayList as_lcodetext = new ArrayList();

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			// Raised while the listing is built and lowered before the carry-over row and final
			// passes.
			this.ib_retrieve = true;

			// Drawing stays off until the SetRedrawOn at the end, so the many inserts and sorts
			// are not painted one by one.
			this.dw_list.SetRedrawOff();

			//2010.06.09 예산 과목의 이동/대체/전용을 보여주기 위해 일부러 데이터윈도우를 바꿔버린다.
			this.dw_list.DataWindowObject = "dw_alltree";
			this.dw_list.Reset();

			as_sCode = this.is_sCode;

			sqlcmd = " select ";
			sqlcmd += "\t\tcount(biindex) ";
			sqlcmd += " from ";
			if(this.comboBoxType.SelectedIndex == 0)
			{
				sqlcmd += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				sqlcmd += "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tbudgetYear = " + ai_year.ToString();
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			if(this.textBoxTree.Text != "전체 계정 선택")
			{
				sqlcmd += "\t\tand sCode = '" + as_sCode + "' ";
			}

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
			
			string li_rowCount = "";

			try
			{
				li_rowCount = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception de_e)
			{
				string errorMessage = de_e.Message;
				li_rowCount = "0";
			}

			this.oleDbCommand1.Dispose();

			// Base budget for the year and sub-account. No rows gives DBNull, whose empty string
			// makes Convert.ToInt32 throw, and the catch sets 0.
			sqlcmd = " select ";
			sqlcmd += "\t\tsum(budget) ";
			sqlcmd += " from ";
			if(this.comboBoxType.SelectedIndex == 0)
			{
				sqlcmd += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				sqlcmd += "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tbudgetYear = " + ai_year.ToString();
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			if(this.textBoxTree.Text != "전체 계정 선택")
			{
				sqlcmd += "\t\tand sCode = '" + as_sCode + "' ";
			}

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			try
			{
				budget = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(Exception de_e)
			{
				string errorMessage = de_e.Message;
				budget = 0;
			}

			this.oleDbCommand1.Dispose();

			// Scaled once here, so a stored 1200 becomes 1200000 with ib_budget1000.
			if(this.ib_budget1000 == true)
			{
				budget = budget * 1000;
			}

			// Reads all supplementary steps of the year for this sub-account, each joined to its
			// codeTable row of the same type.
			sqlcmd = " select ";
			sqlcmd += "\t\tbt.budget, bt.scode, ct.scodetext, bt.budgetStep, bt.budgetDate ";
			sqlcmd += "\tfrom ";
			if(ai_type == 1)
			{
				sqlcmd += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
			}
			else
			{
				sqlcmd += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
			}
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tbt.noteid = '" + FormZalveNixMain.is_password + "' and ";
			sqlcmd += "\t\tct.noteid = '" + FormZalveNixMain.is_password + "' and ";
			if(ai_year < 2010) sqlcmd += "\t\tc_year = '2009' and ";
			else if(ai_year < 2012) sqlcmd += "\t\tc_year = '2010' and ";
			else if(ai_year == 2012 && ai_monthTo < 3) sqlcmd += "\t\tc_year = '2010' and ";
			else sqlcmd += "\t\tc_year = '2012' and ";
			sqlcmd += "\t\tbt.budgetYear = " + ai_year.ToString();
			sqlcmd += "\t\tand ct.scode = bt.scode ";
			sqlcmd += "\t\tand bt.scode = '" + as_sCode + "' ";
			sqlcmd += "\t\tand bt.noteid = '" + FormZalveNixMain.is_password + "'";
			sqlcmd += "\t\tand ct.type = '" + ai_type.ToString() + "' ";

			System.Data.OleDb.OleDbDataReader rs;

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			ll_ia = 0;

			try
			{
				rs = this.oleDbCommand1.ExecuteReader();

				while(rs.Read())
				{
					// Each step becomes its own row with proofno '02'. Its budget is the step
					// amount, and ll_ia tracks the last amount read.
					li_rownum = this.dw_list.InsertRow(0);

					try
					{
						if(this.ib_budget1000 == true)
						{
							this.dw_list.SetItemDouble(li_rownum, "budget", (rs.GetInt32(0) * 1000));
							ll_ia = (rs.GetInt32(0) * 1000);
						}
						else
						{
							this.dw_list.SetItemDouble(li_rownum, "budget", rs.GetInt32(0));
							ll_ia = rs.GetInt32(0);
						}

						this.dw_list.SetItemString(li_rownum, "proofno", "02");
						// budgetDate is read as yyyyMMdd, so "20130315" gives notedate "0315" and
						// yearMonth "201303". When the start and end months match, yearMonth is
						// forced to the shown month so the row falls in that month's group.
						this.dw_list.SetItemString(li_rownum, "notedate", rs.GetString(4).Substring(4, 4));

						if(this.comboBoxMonth.SelectedIndex != this.comboBoxMonthTo.SelectedIndex)
						{
							this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(4).Substring(0, 6));
						}
						else
						{
							int yearMonthAdd = this.comboBoxMonth.SelectedIndex + 1;
							if(yearMonthAdd < 10)
							{
								this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(4).Substring(0, 4) + "0" + yearMonthAdd.ToString());
							}
							else
							{
								this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(4).Substring(0, 4) + yearMonthAdd.ToString());
							}
						}
						this.dw_list.SetItemString(li_rownum, "notememo", rs.GetInt32(3).ToString() + "차 추경예산액");
						// Step 1's yearMonth is remembered so the opening budget row can be placed
						// in the same month.
						if(rs.GetInt32(3) == 1)
							ls_budgetYearMonth = this.dw_list.GetItemString(li_rownum, "yearmonth");
					}
					catch(Exception de_e)
					{
						MessageBox.Show(de_e.Message);
					}
				}

				rs.Close();
			}
			catch(Exception de_e)
			{
				MessageBox.Show(de_e.Message);
			}

			this.oleDbCommand1.Dispose();

			// An intermediate sort and group calculation; the final order is set again once all
			// rows exist.
			if(this.dw_list.RowCount > 0)
			{
				this.dw_list.SetSort("yearmonth a, proofno a, notedate a ");
				this.dw_list.Sort();
				this.dw_list.CalculateGroups();
			}

			// Transfers away from the sub-account during the year become rows with a negative
			// budget and proofno '04'. Zero amounts are skipped.
			sqlcmd = " select ";
			sqlcmd += "\t\tfromChange, changeDate ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tfromSCode = '" + as_sCode + "' ";
			sqlcmd += "\t\tand (changeDate between '" + ai_year.ToString() + "0000' and '" + ai_year.ToString() + "9999') ";
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
						
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			rs = this.oleDbCommand1.ExecuteReader();

			int li_chAmount = 0;

			while(rs.Read())
			{
				if(rs.GetInt32(0) != 0)
				{
					try
					{
						li_chAmount = rs.GetInt32(0);
						if(this.ib_budget1000 == true)
						{
							li_chAmount = li_chAmount * 1000;
						}

						if(li_chAmount != 0)
						{
							li_rownum = 0;
							for(int i = 1; i < this.dw_list.RowCount + 1; i++)
							{
								if(System.Convert.ToInt32(this.dw_list.GetItemString(i, "notedate")) < System.Convert.ToInt32(rs.GetString(1).Substring(4, 4)))
								{
									li_rownum = i;
									break;
								}
							}

							li_rownum = this.dw_list.InsertRow(0);

							try
							{
								// The negative amount is stored and also taken off ll_ia; a
								// transfer of 200 away leaves ll_ia 200 lower.
								this.dw_list.SetItemDouble(li_rownum, "budget", (li_chAmount * -1));
								ll_ia = ll_ia - li_chAmount;

								//09.09.09 증감처리가 항상 별도 라인으로 아랫쪽에 가도록 한다.
								this.dw_list.SetItemString(li_rownum, "proofno", "04");
								// notedate is the MMdd part of changeDate, which places the row by
								// day within its month.
								this.dw_list.SetItemString(li_rownum, "notedate", rs.GetString(1).Substring(4, 4));

								if(this.comboBoxMonth.SelectedIndex != this.comboBoxMonthTo.SelectedIndex)
								{
									this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1).Substring(0, 6));
								}
								else
								{
									int yearMonthAdd = this.comboBoxMonth.SelectedIndex + 1;
									if(yearMonthAdd < 10)
									{
										this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1).Substring(0, 4) + "0" + yearMonthAdd.ToString());
									}
									else
									{
										this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1).Substring(0, 4) + yearMonthAdd.ToString());
									}
								}

								this.dw_list.SetItemString(li_rownum, "notememo", "과목 예산 전용");
							}
							catch(Exception de_e)
							{
								MessageBox.Show(de_e.Message);
							}
						}
					}
					catch(Exception de_e)
					{
						string errorMessage = de_e.Message;
					}
				}
			}

			rs.Close();

			this.oleDbCommand1.Dispose();


			// Transfers into the sub-account become positive '04' rows and are added to ll_ia.
			sqlcmd = " select ";
			sqlcmd += "\t\ttoChange, changeDate ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\ttoSCode = '" + as_sCode + "' ";
			sqlcmd += "\t\tand (changeDate between '" + ai_year.ToString() + "0000' and '" + ai_year.ToString() + "9999') ";
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
						
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			rs = this.oleDbCommand1.ExecuteReader();

			while(rs.Read())
			{
				if(rs.GetInt32(0) != 0)
				{
					try
					{
						li_chAmount = rs.GetInt32(0);
						if(this.ib_budget1000 == true)
						{
							li_chAmount = li_chAmount * 1000;
						}

						if(li_chAmount != 0)
						{
							li_rownum = 0;
							for(int i = 1; i < this.dw_list.RowCount + 1; i++)
							{
								if(System.Convert.ToInt32(this.dw_list.GetItemString(i, "notedate")) < System.Convert.ToInt32(rs.GetString(1).Substring(4, 4)))
								{
									li_rownum = i;
									break;
								}
							}

							li_rownum = this.dw_list.InsertRow(0);

							try
							{
								this.dw_list.SetItemDouble(li_rownum, "budget", li_chAmount);
								ll_ia = ll_ia + li_chAmount;

								this.dw_list.SetItemString(li_rownum, "proofno", "04");
								this.dw_list.SetItemString(li_rownum, "notedate", rs.GetString(1).Substring(4, 4));

								if(this.comboBoxMonth.SelectedIndex != this.comboBoxMonthTo.SelectedIndex)
								{
									this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1).Substring(0, 6));
								}
								else
								{
									int yearMonthAdd = this.comboBoxMonth.SelectedIndex + 1;
									if(yearMonthAdd < 10)
									{
										this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1).Substring(0, 4) + "0" + yearMonthAdd.ToString());
									}
									else
									{
										this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1).Substring(0, 4) + yearMonthAdd.ToString());
									}
								}
								this.dw_list.SetItemString(li_rownum, "notememo", "과목 예산 전용");
							}
							catch(Exception de_e)
							{
								MessageBox.Show(de_e.Message);
							}
						}
					}
					catch(Exception de_e)
					{
						string errorMessage = de_e.Message;
					}
				}
			}

			rs.Close();

			this.oleDbCommand1.Dispose();

			int li_type = this.comboBoxType.SelectedIndex + 1;
			int budget2 = 0;

			//당월 합계
			sqlcmd = " select ";
			sqlcmd += "\t\tsum (noteMoney) ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			// Net total of this type before the start month. mo is the start index, which equals
			// the previous month number, so an April 2013 start reads '201300'..'201303'. A
			// January start gives 'yyyy00' for both bounds.
			int mo = this.comboBoxMonth.SelectedIndex;
			string dd = ai_year.ToString() + "00";
			if(mo < 0) mo = 0;
			if(mo < 10) sss = ai_year.ToString() + "0" + mo.ToString();
			else sss = ai_year.ToString() + mo.ToString();
			sqlcmd += "\t\tnoteDateYear + noteDateMonth between '" + dd + "' and '" + sss + "' ";
			sqlcmd += "\t\tand dataType = '" + li_type.ToString() + "' ";
			if(this.textBoxTree.Text != "전체 계정 선택")
			{
				sqlcmd += "\t\tand sCode = '" + as_sCode + "' ";
			}
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			sqlcmd += "\t\tand minus = 'N' ";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			try
			{
				// A DBNull sum makes Convert.ToInt32 throw, and the catch sets 0.
				budget2 = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(Exception de_e)
			{
				string errorMessage = de_e.Message;
				budget2 = 0;
			}

			this.oleDbCommand1.Dispose();

			sqlcmd = " select ";
			sqlcmd += "\t\tsum (noteMoney) ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tnoteDateYear + noteDateMonth between '" + dd + "' and '" + sss + "' ";
			sqlcmd += "\t\tand dataType = '" + li_type.ToString() + "' ";
			if(this.textBoxTree.Text != "전체 계정 선택")
			{
				sqlcmd += "\t\tand sCode = '" + as_sCode + "' ";
			}
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			sqlcmd += "\t\tand minus = 'Y' ";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

			try
			{
				// If the flagged-entries sum fails to convert, budget2 keeps the unflagged total.
				budget2 = budget2 - System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(Exception de_e)
			{
				string errorMessage = de_e.Message;
				budget2 = budget2;
			}
				
			this.oleDbCommand1.Dispose();

			//-------------------------------------
			//전체 일자 처리 2009년 수정
			sqlcmd = " select ";
			sqlcmd += "\t\tnoteNo, noteDateYear, noteDateMonth, noteDateDay, noteMemo, ";
			sqlcmd += "\t\tsCode, proofNo, noteMoney, minus, dataType, printDate, noteOrder ";
			sqlcmd += "\tfrom ";
			sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			sqlcmd += "\twhere ";
			// A single-month range hides the summary band (height 0); a multi-month range shows it
			// at height 22.
			if(this.comboBoxMonth.SelectedIndex == this.comboBoxMonthTo.SelectedIndex)
			{
				this.dw_list.Modify("DataWindow.Summary.Height='0'");
			}
			else
			{
				this.dw_list.Modify("DataWindow.Summary.Height='22'");
			}

			// Range bounds for the entries, so March–May 2013 gives '201303'..'201305'.
			if(ai_month < 10) sss = ai_year.ToString() + "0" + ai_month.ToString();
			else sss = ai_year.ToString() + ai_month.ToString();

			string dg = ai_year.ToString();
			if(ai_monthTo < 10) dg = dg + "0" + ai_monthTo.ToString();
			else dg = dg + ai_monthTo.ToString();

			// This query does not filter on minus. Each entry's sign is applied row by row below.
			sqlcmd += "\t\tdataType = '" + li_type.ToString() + "' ";
			if(this.textBoxTree.Text != "전체 계정 선택")
			{
				sqlcmd += "\t\tand sCode = '" + as_sCode + "' ";
			}
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			sqlcmd += "\t\tand noteDateYear + noteDateMonth between '" + sss + "' and '" + dg + "' ";
			sqlcmd += " order by ";
			sqlcmd += "\t\tnoteDateYear asc, noteDateMonth asc, noteDateDay asc, noteNo asc ";
			
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);
			rs = this.oleDbCommand1.ExecuteReader();

			int memocount = 0;
			long sum_budget = 0;
			int sum_income = 0;
			int sum_output = 0;
			int li_money = 0;
			int li_realMoney = 0;
			string oldproofdate = "";
			bool b_i = false;
			string li_rowindex = "";

			// A January start has no earlier total, so the '03' row is treated as already written.
			if(this.comboBoxMonth.SelectedIndex < 1) b_i = true;

			string resultString = "";
			
			while(rs.Read())
			{
				// memocount counts month changes between consecutive entries and stays 0 when all
				// entries share one month.
				if(oldproofdate != rs.GetString(2) && oldproofdate != "") memocount = memocount + 1;

				oldproofdate = rs.GetString(2);

				li_rownum = this.dw_list.InsertRow(0);

				// On the first entry, the row just appended is removed and the opening budget row
				// '01' is inserted at position 1 instead. Its notedate "0000" sorts it ahead of
				// the entries of its month.
				if(ib_i == false)
				{
					this.dw_list.DeleteRow(li_rownum);

					li_rownum = this.dw_list.InsertRow(1);

					this.dw_list.SetItemString(li_rownum, "notememo", "기정 예산액");
					this.dw_list.SetItemString(li_rownum, "proofno", "01");
					this.dw_list.SetItemDouble(li_rownum, "budget", budget);
					sum_budget = sum_budget + budget;

					this.dw_list.SetItemString(li_rownum, "noteDate", "0000");
					//가장 첫 담당월의 경우 기정예산의 날짜에 대한 처리를 잘해줘야 한다.
					int itemp11 = this.comboBoxMonth.SelectedIndex + 1;

					string ss2 = rs.GetString(1) + rs.GetString(2);
					
					// The opening row goes into the first supplementary step's month when the
					// first entry lies after that month; otherwise it goes into the start month.
					// With step 1 in '201304' and a first entry in '201305', it gets '201304'. A
					// first entry in '201303' with start month 3 gives '201303'.
					if(ls_budgetYearMonth != "")
					{
						if(System.Convert.ToInt32(ss2) > System.Convert.ToInt32(ls_budgetYearMonth))
						{
							this.dw_list.SetItemString(li_rownum, "yearMonth", ls_budgetYearMonth);
						}
						else if(itemp11 < 10) this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1) + "0" + itemp11.ToString());
						else this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1) + itemp11.ToString());
					}
					else if(itemp11 < 10) this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1) + "0" + itemp11.ToString());
					else this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1) + itemp11.ToString());

					// If no budget-change row set ll_ia, the running remainder starts from the
					// base budget.
					if(ll_ia == 0) ll_ia = budget;

					ib_i = true;

					// A fresh row is appended for the current entry once the opening row is
					// placed.
					li_rownum = this.dw_list.InsertRow(0);
				}

				// For a start after January, row '03' at position 1 carries the net total before
				// the start month, in income or output, with its remainder. Its notedate "0001"
				// sorts it right after the opening row.
				if(b_i == false)
				{
					this.dw_list.DeleteRow(li_rownum);

					li_rownum = this.dw_list.InsertRow(1);

					int itemp13 = this.comboBoxMonth.SelectedIndex;
					int j = System.Convert.ToInt32(this.dw_list.GetItemDouble(1, "budget"));
					// The label uses the start index, which equals the previous month number (3
					// for an April start).
					this.dw_list.SetItemString(li_rownum, "notememo", itemp13.ToString() + " 월까지의 합계금");
					this.dw_list.SetItemString(li_rownum, "proofno", "03");
					if(li_type == 1)
						this.dw_list.SetItemDouble(li_rownum, "income", budget2);
					else
						this.dw_list.SetItemDouble(li_rownum, "output", budget2);

					ll_ia = ll_ia - budget2;
					this.dw_list.SetItemDouble(li_rownum, "remain", ll_ia);
					b_i = true;

					this.dw_list.SetItemString(li_rownum, "noteDate", "0001");
					this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1) + rs.GetString(2));

					li_rownum = this.dw_list.InsertRow(0);
				}

				this.dw_list.SetItemString(li_rownum, "noteDate", rs.GetString(2) + rs.GetString(3));
				this.dw_list.SetItemString(li_rownum, "yearMonth", rs.GetString(1) + rs.GetString(2));

				if(ii_lineType == 0)
				{
					// With lineType 0, line breaks are removed and memos longer than 25 characters
					// are cut to 25, keeping each entry on one line.
					if(rs.GetString(4).Replace("\r", "").Replace("\n", "").Length > 25)
					{
						this.dw_list.SetItemString(li_rownum, "noteMemo", rs.GetString(4).Replace("\r", "").Replace("\n", "").Substring(0, 25));
					}
					else
					{
						this.dw_list.SetItemString(li_rownum, "noteMemo", rs.GetString(4).Replace("\r", "").Replace("\n", ""));
					}
				}
				else
				{
					this.dw_list.SetItemString(li_rownum, "noteMemo", rs.GetString(4));
				}
					
				this.dw_list.SetItemString(li_rownum, "proofno", rs.GetString(6));
				this.dw_list.SetItemDouble(li_rownum, "noteOrder", rs.GetInt32(11));
				// income and output keep the stored amount, while realincome and realoutput hold
				// it negated for entries flagged minus = 'Y'. The running remainder and the type
				// sums use the signed value.
				if(rs.GetString(9) == "1")
				{
					li_money = rs.GetInt32(7);

					if(rs.GetString(8) == "Y")
					{
						li_realMoney = -li_money;
					}
					else
					{
						li_realMoney = li_money;
					}

					this.dw_list.SetItemDouble(li_rownum, "income", li_money);
					if(li_rownum > 0) this.dw_list.SetItemDouble(li_rownum, "realincome", li_realMoney);
					ll_ia = ll_ia - li_realMoney;
					sum_income = sum_income + li_realMoney;
				}
				else
				{
					li_money = rs.GetInt32(7);

					if(rs.GetString(8) == "Y")
					{
						li_realMoney = -li_money;
					}
					else
					{
						li_realMoney = li_money;
					}

					this.dw_list.SetItemDouble(li_rownum, "output", li_money);
					if(li_rownum > 0) this.dw_list.SetItemDouble(li_rownum, "realoutput", li_realMoney);
					ll_ia = ll_ia - li_realMoney;
					sum_output = sum_output + li_realMoney;
				}

				// Each entry row gets the running budget, income and output sums and the
				// remainder. The passes after sorting recompute the sums and remainder.
				this.dw_list.SetItemDouble(li_rownum, "budgetSum", sum_budget);
				this.dw_list.SetItemDouble(li_rownum, "incomeSum", sum_income);
				this.dw_list.SetItemDouble(li_rownum, "outputSum", sum_output);
				this.dw_list.SetItemDouble(li_rownum, "remain", ll_ia);
			}

			// The earlier total is added to the sum of the listing's type. It is written on the
			// last inserted row when there are more than two rows and the start is after January.
			if(li_type == 1)
			{
				sum_income = sum_income + budget2;
			}
			else
			{
				sum_output = sum_output + budget2;
			}

			if(this.dw_list.RowCount > 2 && this.comboBoxMonth.SelectedIndex > 0)
			{
				if(li_type == 1)
				{
					this.dw_list.SetItemDouble(li_rownum, "incomeSum", sum_income);
				}
				else
				{
					this.dw_list.SetItemDouble(li_rownum, "outputSum", sum_output);
				}
			}

			// Lowered once the entry rows are in place; the carry-over row and the final passes
			// follow.
			ib_retrieve = false;

			rs.Close();
	
			this.oleDbCommand1.Dispose();

			if(li_type == 1)
			{
				// For income code '711', a carry-over row is appended. ll_ia is rebuilt as the net
				// of all income and expense entries up to the end of the previous year. The row's
				// budget is the year's '711' budget, scaled by 1000 when ib_budget1000 is set.
				if(as_sCode == "711")
				{
					ll_ia = 0;
					string as_startDate7 = "";

					int nextYear2 = ai_year - 1;
					as_startDate7 = nextYear2.ToString() + "99";

					sqlcmd = " select ";
					sqlcmd += "\t\tsum (noteMoney) ";
					sqlcmd += "\tfrom ";
					sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					sqlcmd += "\twhere ";
					sqlcmd += "\t\tnoteDateYear + noteDateMonth <= '" + as_startDate7 + "' ";
					sqlcmd += "\t\tand dataType = '1' ";
					sqlcmd += "\t\tand minus = 'N' ";
					sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

					try
					{
						ll_ia += System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
					}
					catch(Exception e)
					{
						string errorMessage = e.Message;
					}
			
					this.oleDbCommand1.Dispose();

					sqlcmd = " select ";
					sqlcmd += "\t\tsum (noteMoney) ";
					sqlcmd += "\tfrom ";
					sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					sqlcmd += "\twhere ";
					sqlcmd += "\t\tnoteDateYear + noteDateMonth <= '" + as_startDate7 + "' ";
					sqlcmd += "\t\tand dataType = '1' ";
					sqlcmd += "\t\tand minus = 'Y' ";
					sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

					try
					{
						ll_ia -= System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
					}
					catch(Exception e)
					{
						string errorMessage = e.Message;
					}
				
					this.oleDbCommand1.Dispose();

					sqlcmd = " select ";
					sqlcmd += "\t\tsum (noteMoney) ";
					sqlcmd += "\tfrom ";
					sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					sqlcmd += "\twhere ";
					sqlcmd += "\t\tnoteDateYear + noteDateMonth <= '" + as_startDate7 + "' ";
					sqlcmd += "\t\tand dataType = '2' ";
					sqlcmd += "\t\tand minus = 'N' ";
					sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

					try
					{
						ll_ia -= System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
					}
					catch(Exception e)
					{
						string errorMessage = e.Message;
					}
			
					this.oleDbCommand1.Dispose();

					sqlcmd = " select ";
					sqlcmd += "\t\tsum (noteMoney) ";
					sqlcmd += "\tfrom ";
					sqlcmd += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					sqlcmd += "\twhere ";
					sqlcmd += "\t\tnoteDateYear + noteDateMonth <= '" + as_startDate7 + "' ";
					sqlcmd += "\t\tand dataType = '2' ";
					sqlcmd += "\t\tand minus = 'Y' ";
					sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

					try
					{
						ll_ia += System.Convert.ToInt64(this.oleDbCommand1.ExecuteScalar());
					}
					catch(Exception e)
					{
						string errorMessage = e.Message;
					}
				
					this.oleDbCommand1.Dispose();
					
					sqlcmd = " select ";
					sqlcmd += "\t\tsum(budget) ";
					sqlcmd += " from ";
					sqlcmd += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
					sqlcmd += "\twhere ";
					sqlcmd += "\t\tbudgetYear = " + ai_year.ToString();
					sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
					sqlcmd += "\t\tand sCode = '711' ";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sqlcmd, this.oleDbConnection1);

					try
					{
						budget = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception de_e)
					{
						string errorMessage = de_e.Message;
						budget = 0;
					}

					this.oleDbCommand1.Dispose();

					li_rownum = this.dw_list.InsertRow(0);

					this.dw_list.SetItemString(li_rownum, "treename", "전년도 이월금");
					this.dw_list.SetItemString(li_rownum, "notememo", "전년도 이월금");
					// proofno '0' and notedate "0101" are the values the sort and the budget pass
					// below see for this row.
					this.dw_list.SetItemString(li_rownum, "proofno", "0");
					this.dw_list.SetItemString(li_rownum, "notedate", "0101");
					this.dw_list.SetItemDouble(li_rownum, "income", ll_ia);
					this.dw_list.SetItemDouble(li_rownum, "remain", ll_ia);

					if(this.ib_budget1000 == true)
					{
						this.dw_list.SetItemDouble(li_rownum, "budget", budget * 1000);
					}
					else
					{
						this.dw_list.SetItemDouble(li_rownum, "budget", budget);
					}
				}
			}

			//2개 이상의 행이 있으면 대분류 소계를 표시한다.
			if(memocount < 1)
			{
				// When all entries fall in one month, the summary band is hidden.
				this.dw_list.Modify("datawindow.summary.height='0'");
			}

			//2009년 종류 증가
			sqlcmd = " select ";
			sqlcmd += "\t\tbudget ";
			sqlcmd += " from ";
			if(ai_type == 1)
			{
				sqlcmd += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				sqlcmd += "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			sqlcmd += "\twhere ";
			sqlcmd += "\t\tbudgetYear = " + ai_year.ToString();
			sqlcmd += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";
			if(this.textBoxTree.Text != "전체 계정 선택")
			{
				sqlcmd += "\t\tand sCode = '" + as_sCode + "' ";
			}

			this.oleDbCommand1.Dispose();

			// Final order is by yearMonth, then notedate, then noteOrder, so each month starts
			// with its "0000" and "0001" rows before the dated entries.
			if(this.dw_list.RowCount > 0)
			{
				this.dw_list.SetSort("yearmonth a, notedate a, noteOrder a ");
				this.dw_list.Sort();
				this.dw_list.CalculateGroups();
			}

			double ldc_remainPrev = 0;

			// First pass: rows '01' and '02' set the current budget level and, after row 1, copy
			// the previous row's sums. Rows '04' add their amount to the level and show the
			// result, and all other rows show the current level. For example, a base of 1000000
			// followed by a '04' row of -200000 makes the following rows show 800000.
			for(int i2 = 1; i2 < this.dw_list.RowCount + 1; i2++)
			{
				if(this.dw_list.GetItemString(i2, "proofno") == "01" || this.dw_list.GetItemString(i2, "proofno") == "02")
				{
					ldc_remainPrev = this.dw_list.GetItemDouble(i2, "budget");
					if(i2 != 1)
					{
						this.dw_list.SetItemDouble(i2, "incomesum", this.dw_list.GetItemDouble(i2 - 1, "incomesum"));
						this.dw_list.SetItemDouble(i2, "outputsum", this.dw_list.GetItemDouble(i2 - 1, "outputsum"));
					}
				}
				else
				{
					if(this.dw_list.GetItemString(i2, "proofno") == "04")
					{
						ldc_remainPrev = ldc_remainPrev + this.dw_list.GetItemDouble(i2, "budget");
						this.dw_list.SetItemDouble(i2, "budget", ldc_remainPrev);
					}
					else
					{
						this.dw_list.SetItemDouble(i2, "budget", ldc_remainPrev);
					}
				}
			}

			double ldc_tempIncomeSum = 0;
			double ldc_tempRemain = 0;

			// Second pass: a cumulative total runs over all rows, using income or output on the
			// '03' row and realincome or realoutput elsewhere. remain is the row's budget level
			// minus that total, so a budget of 800000 with entries of 100000 and 50000 gives
			// remains of 700000 and 650000.
			for(int li_loop = 1; li_loop < this.dw_list.RowCount + 1; li_loop++)
			{
				// Index 0 adds up income into incomesum; any other type adds up output into
				// outputsum.
				if(this.comboBoxType.SelectedIndex == 0)
				{
					if(this.dw_list.GetItemString(li_loop, "proofno") == "03")
					{
						ldc_tempIncomeSum = ldc_tempIncomeSum + this.dw_list.GetItemDouble(li_loop, "income");
					}
					else
					{
						ldc_tempIncomeSum = ldc_tempIncomeSum + this.dw_list.GetItemDouble(li_loop, "realincome");
					}
					this.dw_list.SetItemDouble(li_loop, "incomesum", ldc_tempIncomeSum);
				}
				else
				{
					if(this.dw_list.GetItemString(li_loop, "proofno") == "03")
					{
						ldc_tempIncomeSum = ldc_tempIncomeSum + this.dw_list.GetItemDouble(li_loop, "output");
					}
					else
					{
						ldc_tempIncomeSum = ldc_tempIncomeSum + this.dw_list.GetItemDouble(li_loop, "realoutput");
					}
					this.dw_list.SetItemDouble(li_loop, "outputsum", ldc_tempIncomeSum);
				}

				ldc_tempRemain = this.dw_list.GetItemDouble(li_loop, "budget") - ldc_tempIncomeSum;
				this.dw_list.SetItemDouble(li_loop, "remain", ldc_tempRemain);
			}

			this.dw_list.SetRedrawOn();

			this.oleDbConnection1.Close();
		}

		/// <summary>
		/// For the 2012 expense view, a chosen code from 131 to 137 is cleared to "0", and the box
		/// asks for a new choice. A code that is not a number, such as the empty one left after a
		/// type change, makes Convert.ToInt32 throw and gets the same reset. The view is then
		/// reloaded.
		/// </summary>
		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int ai_year = this.comboBoxYear.SelectedIndex + 2005;

			if(ai_year == 2012 && this.comboBoxType.SelectedIndex == 1)
			{
				try
				{
					if(System.Convert.ToInt32(this.is_sCode) > 130 && System.Convert.ToInt32(this.is_sCode) < 138)
					{
						this.is_sCode = "0";
						this.textBoxTree.Text = "다시 선택해주세요.";
					}
				}
				catch(Exception de_e)
				{
					this.is_sCode = "0";
					this.textBoxTree.Text = "다시 선택해주세요.";
				}
			}

			this.readDw();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// In list mode readCode runs before readDw. readDwForAllTreeList resets dw_list before
			// it calls readCode again.
			if(this.radioButton1.Checked == true)
			{
				this.readCode();
			}

			int ai_year = this.comboBoxYear.SelectedIndex + 2005;

			if(ai_year == 2012 && this.comboBoxType.SelectedIndex == 1)
			{
				try
				{
					if(System.Convert.ToInt32(this.is_sCode) > 130 && System.Convert.ToInt32(this.is_sCode) < 138)
					{
						this.is_sCode = "0";
						this.textBoxTree.Text = "다시 선택해주세요.";
					}
				}
				catch(Exception de_e)
				{
					this.is_sCode = "0";
					this.textBoxTree.Text = "다시 선택해주세요.";
				}
			}
			
			this.readDw();
		}

		/// <summary>
		/// Prints the current view after a Yes/No confirmation. List mode picks a print layout from
		/// the three layout buttons. Detail mode uses "dw_printAllTree" with the account text and
		/// dw_list's summary height. Both paths share dw_list's rows, set titles, column visibility
		/// and the facility name, then open the print dialog.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// In detail mode with no account chosen, is_sCode becomes "999".
			if(this.radioButton2.Checked == true && this.is_sCode == "")
			{
				this.is_sCode = "999";
			}

			if(MessageBox.Show("총계정원장을 프린터로 출력하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			int ii_type = this.comboBoxType.SelectedIndex;

			int ai_year = this.comboBoxYear.SelectedIndex + 2005;

			int ai_month = 0;
			int ai_monthTo = 0;
			string ed_month = "";
			string ed_monthTo = "";

			ai_month = this.comboBoxMonth.SelectedIndex + 1;
			if(ai_month < 10)
			{
				ed_month = "0" + ai_month.ToString();
			}
			else
			{
				ed_month = ai_month.ToString();
			}

			ai_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;
			if(ai_monthTo < 10)
			{
				ed_monthTo = "0" + ai_monthTo.ToString();
			}
			else
			{
				ed_monthTo = ai_monthTo.ToString();
			}

			bool ib_sum = this.checkBoxTreeSum.Checked;

			if(this.radioButton1.Checked == true)
			{
				this.dw_list.AcceptText();

				// Zoom is reset to 100 before the layout is chosen; the remaining-budget layout is
				// then set to 95.
				this.dw_print.Modify("datawindow.zoom = '100'");

				if(radioButtonBudget.Checked == true)
				{
					this.dw_print.DataWindowObject = "dw_printAllTreeList_with_budget";
				}
				else if(radioButtonBasic.Checked == true) // basic
				{
					this.dw_print.DataWindowObject = "dw_printAllTreeList2";
				}
				else
				{
					this.dw_print.DataWindowObject = "dw_printAllTreeList_with_remain";
					this.dw_print.Modify("datawindow.zoom = '95'");
				}

				// ShareData comes after the layout is assigned, so dw_print shows dw_list's rows
				// through the chosen layout.
				this.dw_list.ShareData(this.dw_print);

				if(this.comboBoxType.SelectedIndex == 0)
				{
					this.dw_print.Modify("t_title.text = '총 계 정 원 장 (수 입)'");
				}
				else if(this.comboBoxType.SelectedIndex == 1)
				{
					this.dw_print.Modify("t_title.text = '총 계 정 원 장 (지 출)'");
				}
				else if(this.comboBoxType.SelectedIndex == 2)
				{
					this.dw_print.Modify("t_title.text = '총 계 정 원 장 (수입/지출)'");
				}

				// The period text shows one month when the start and end match, and a month range
				// otherwise.
				if(this.comboBoxMonthTo.SelectedIndex == this.comboBoxMonth.SelectedIndex)
				{
					this.dw_print.Modify("t_month.text = '" + ai_year.ToString() + " 년 " + ai_month.ToString() + " 월'");
				}
				else
				{
					this.dw_print.Modify("t_month.text = '" + ai_year.ToString() + " 년 " + ai_month.ToString() + " 월 ~ " + ai_monthTo.ToString() + " 월'");
				}
			}
			else
			{
				this.dw_print.DataWindowObject = "dw_printAllTree";
				this.dw_list.ShareData(this.dw_print);

				this.dw_print.Modify("t_scodetext.text = '" + this.textBoxTree.Text + "'");

				if(this.comboBoxType.SelectedIndex == 0)
				{
					this.dw_print.Modify("t_title.text = '총 계 정 원 장 (수 입)'");
				}
				else
				{
					this.dw_print.Modify("t_title.text = '총 계 정 원 장 (지 출)'");
				}

				// The summary height is copied so the printout hides or shows the summary band the
				// same way dw_list does.
				string ls_summaryHeight = this.dw_list.Describe("DataWindow.Summary.Height").ToString().Trim();
				this.dw_print.Modify("DataWindow.Summary.Height='" + ls_summaryHeight + "'");

				int ii_zoom = 81;

				// Orientation '0' and zoom 81 are set for the detail printout.
				this.dw_print.Modify("DataWindow.Print.Orientation= '0'");
				this.dw_print.Modify("Datawindow.zoom='" + ii_zoom.ToString() + "'");
			}

			// Column visibility follows the type, as in readDwForAllTreeList, except that the
			// print layouts have t_bg1..t_bg10.
			if(this.comboBoxType.SelectedIndex == 2)
			{
				for(int i = 1; i < 4; i++)
				{
					this.dw_print.Modify("c_" + i.ToString() + ".visible = '1'");
				}
				
				for(int i = 1; i < 11; i++)
				{
					this.dw_print.Modify("t_bg" + i.ToString() + ".visible = '1'");
				}
			}
			else
			{
				for(int i = 1; i < 4; i++)
				{
					this.dw_print.Modify("c_" + i.ToString() + ".visible = '0'");
				}
				
				for(int i = 1; i < 11; i++)
				{
					this.dw_print.Modify("t_bg" + i.ToString() + ".visible = '0'");
				}
			}

			string ls_sql = "";
			string ls_bName = "보육시설명 미설정";

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql += "\t\tnuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tzalveNixInformation ";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

			try
			{
				// ExecuteScalar returns the first column of the first row, which here is
				// nuseryName. No row gives null, ToString throws, and the default label is kept.
				ls_bName = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception ex)
			{
				ls_bName = "보육시설명 미설정";
			}

			// A name made only of spaces also falls back to the default label.
			if(ls_bName.Replace(" ", "").Trim() == "")
			{
				ls_bName = "보육시설명 미설정";
			}

			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			ls_bName = "보육시설 : " + ls_bName;

			this.dw_print.Modify("t_name.text = '" + ls_bName + "'");

			this.dw_print.CalculateGroups();

			this.dw_print.Refresh();

			try
			{
				// PrintDialog throws when the printer cannot be reached, and the user gets a
				// warning instead.
				this.dw_print.PrintDialog();
			}
			catch(Exception ex)
			{
				MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n케이블 연결 또는 프린터 전원을 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Switches to list mode: clears and disables the account box, enables the sum checkbox,
		/// picks the list object from the layout buttons and reloads. Here the remaining-budget
		/// choice maps to "dw_alltreelist_with_budget".
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButton1.Checked == true)
			{
				this.textBoxTree.Text = "";
				this.textBoxTree.Enabled = false;
				this.labelTreeTitle.Enabled = false;
				this.checkBoxTreeSum.Enabled = true;
				if(radioButtonBudget.Checked == true)
				{
					this.dw_list.DataWindowObject = "dw_alltreelist_with_budget";
				}
				else if(radioButtonRemain.Checked == true)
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
		/// Called from the Load and Activated handlers when the form was opened in mode 1. Calling
		/// the handler directly makes the detail setup and reload run even if radioButton2 was
		/// already checked and no CheckedChanged event fires.
		/// </summary>
		public void setTreeDetail()
		{
			this.radioButton2.Checked = true;
			this.radioButton2_CheckedChanged(this, null);
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Detail mode needs a single type. With the combined type the form falls back to list
			// mode and shows a warning.
			if(this.comboBoxType.SelectedIndex == 2)
			{
				this.radioButton1.Checked = true;
				MessageBox.Show("[전체계정] 으로 상세 계정 현황을 확인하실 수 없습니다.\r\n\r\n[수입계정] 또는 [지출계정] 을 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(this.radioButton2.Checked == true)
			{
				// The placeholder text written here makes readDw use readDwForAllTreeAll until an
				// account is picked.
				this.textBoxTree.Text = "전체 계정 선택";
				this.textBoxTree.Enabled = true;
				this.labelTreeTitle.Enabled = true;
				this.checkBoxTreeSum.Checked = false;
				this.checkBoxTreeSum.Enabled = false;
				this.labelMonthRange.Visible = true;
				this.comboBoxMonthTo.Visible = true;
				// Switching the object is what sends readDw down the detail path.
				this.dw_list.DataWindowObject = "dw_alltree";

				this.readDw();
			}
		}

		private void checkBoxTreeSum_CheckedChanged(object sender, EventArgs e)
		{
			// Only the list objects have group trailers. Unchecked hides both trailers and shrinks
			// the summary to height 1; checked shows all three at height 22.
			if(this.dw_list.DataWindowObject.StartsWith("dw_alltreelist") == true)
			{
				if(this.checkBoxTreeSum.Checked == false)
				{
					this.dw_list.Modify("DataWindow.Trailer.1.Height = '0'");
					this.dw_list.Modify("DataWindow.Trailer.2.Height = '0'");
					this.dw_list.Modify("DataWindow.Summary.Height = '1'");
				}
				else
				{
					this.dw_list.Modify("DataWindow.Trailer.1.Height = '22'");
					this.dw_list.Modify("DataWindow.Trailer.2.Height = '22'");
					this.dw_list.Modify("DataWindow.Summary.Height = '22'");

				}
			}
		}

		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A type change drops the chosen account and clears the box before reloading.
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
		/// Applies the same 2012 expense code reset as the start-month handler, then reloads. For
		/// 2012 the end month also decides which c_year code set the queries read.
		/// </summary>
		private void comboBoxMonthTo_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			int ai_year = this.comboBoxYear.SelectedIndex + 2005;

			if(ai_year == 2012 && this.comboBoxType.SelectedIndex == 1)
			{
				try
				{
					if(System.Convert.ToInt32(this.is_sCode) > 130 && System.Convert.ToInt32(this.is_sCode) < 138)
					{
						this.is_sCode = "0";
						this.textBoxTree.Text = "다시 선택해주세요.";
					}
				}
				catch(Exception de_e)
				{
					this.is_sCode = "0";
					this.textBoxTree.Text = "다시 선택해주세요.";
				}
			}

			this.readDw();
		}

		/// <summary>
		/// Exports the current rows to an .xls file. dw_excel, holding "dw_alltreelist_excel",
		/// shares dw_list's rows, and SaveAs writes them in Excel5 format with ANSI encoding. A
		/// failure, such as the file being open elsewhere, shows a warning.
		/// </summary>
		private void buttonSaveExcel_Click(object sender, System.EventArgs e)
		{
			if(this.saveFileDialog1.ShowDialog() == DialogResult.Cancel) return;

			string as_fileName = this.saveFileDialog1.FileName;

			this.dw_list.ShareData(this.dw_excel);

            try
            {
                this.dw_excel.SaveAs(as_fileName, Sybase.DataWindow.FileSaveAsType.Excel5, true, Sybase.DataWindow.FileSaveAsEncoding.Ansi);
            }
            catch(Exception de_e)
            {
                MessageBox.Show("엑셀로 저장하는데 문제가 있습니다.\r\n\r\n해당 엑셀 파일이 열려있다면 닫아주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

		private void checkBoxWithBudget_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Sets list mode and the period from 1-based values; (1, 2013, 4) selects income, year
		/// index 8 and month index 3. Each assignment that changes a selection raises its handler
		/// and reloads, and the end month is set last to the same month.
		/// </summary>
		public void batchData(int ai_type, int ai_year, int ai_month)
		{
			this.ib_retrieve = true;

			this.radioButton1.Checked = true;

			this.comboBoxType.SelectedIndex = ai_type - 1;
			this.comboBoxYear.SelectedIndex = ai_year - 2005;
			this.comboBoxMonth.SelectedIndex = ai_month - 1;

			this.ib_retrieve = false;

			this.comboBoxMonthTo.SelectedIndex = ai_month - 1;
			this.checkBoxWithBudget_CheckedChanged(this, null);
		}

		/// <summary>
		/// Prints the list view without confirmation or dialog. The facility name is read first,
		/// the layout follows the layout buttons, and Print sends dw_print directly.
		/// </summary>
		public void batchPrint()
		{
			string ls_sql = "";
			string ls_bName = "보육시설명 미설정";

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql += "\t\tnuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tzalveNixInformation ";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

			try
			{
				ls_bName = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception ex)
			{
				ls_bName = "보육시설명 미설정";
			}

			if(ls_bName.Replace(" ", "").Trim() == "")
			{
				ls_bName = "보육시설명 미설정";
			}

			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			ls_bName = "보육시설 : " + ls_bName;

			int ii_type = this.comboBoxType.SelectedIndex + 1;

			int ai_year = this.comboBoxYear.SelectedIndex + 2005;

			int ai_month = 0;
			int ai_monthTo = 0;
			string ed_month = "";
			string ed_monthTo = "";

			ai_month = this.comboBoxMonth.SelectedIndex + 1;
			if(ai_month < 10)
			{
				ed_month = "0" + ai_month.ToString();
			}
			else
			{
				ed_month = ai_month.ToString();
			}

			ai_monthTo = this.comboBoxMonthTo.SelectedIndex + 1;
			if(ai_monthTo < 10)
			{
				ed_monthTo = "0" + ai_monthTo.ToString();
			}
			else
			{
				ed_monthTo = ai_monthTo.ToString();
			}
			bool ib_sum = this.checkBoxTreeSum.Checked;

			this.dw_list.AcceptText();

				if(radioButtonBudget.Checked == true)
				{
					this.dw_print.DataWindowObject = "dw_printAllTreeList_with_budget";
				}
				else if(radioButtonRemain.Checked == true)
				{
					this.dw_print.DataWindowObject = "dw_printAllTreeList_with_remain";
				}
				else // basic
				{
					this.dw_print.DataWindowObject = "dw_printAllTreeList2";
				}

			// Here the name label is set before ShareData, while buttonPrint_Click sets it
			// afterwards.
			this.dw_print.Modify("t_name.text = '" + ls_bName + "'");

			this.dw_list.ShareData(this.dw_print);

			if(this.comboBoxType.SelectedIndex == 0)
			{
				this.dw_print.Modify("t_title.text = '총 계 정 원 장 (수 입)'");
			}
			else if(this.comboBoxType.SelectedIndex == 1)
			{
				this.dw_print.Modify("t_title.text = '총 계 정 원 장 (지 출)'");
			}
			else if(this.comboBoxType.SelectedIndex == 2)
			{
				this.dw_print.Modify("t_title.text = '총 계 정 원 장 (수입/지출)'");
			}

			if(this.comboBoxMonthTo.SelectedIndex == this.comboBoxMonth.SelectedIndex)
			{
				this.dw_print.Modify("t_month.text = '" + ai_year.ToString() + " 년 " + ai_month.ToString() + " 월'");
			}
			else
			{
				this.dw_print.Modify("t_month.text = '" + ai_year.ToString() + " 년 " + ai_month.ToString() + " 월 ~ " + ai_monthTo.ToString() + " 월'");
			}
			
			this.dw_print.CalculateGroups();

			this.dw_print.Refresh();

			try
			{
				this.dw_print.Print();
			}
			catch(Exception ex)
			{
				MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n케이블 연결 또는 프린터 전원을 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Asks dw_print to evaluate pagecount() for its row count. A failure or a non-numeric
		/// result returns 1.
		/// </summary>
		public int getPrintPages()
		{
			int li_returnValue = 1;

			try
			{
				li_returnValue = System.Convert.ToInt32(dw_print.Describe("evaluate('pagecount()', " + dw_print.RowCount.ToString() + ")").ToString());
			}
			catch(Exception ex)
			{
				li_returnValue = 1;
			}

			return li_returnValue;
		}

		/// <summary>
		/// Reads lineType, selects the budget layout (whose handler loads the list) and, in mode 1,
		/// switches to the detail view. If zalveNixInformation has no row, ExecuteScalar returns
		/// null and ToString throws out of this handler.
		/// </summary>
		private void FormAllTreeList_Load(object sender, System.EventArgs e)
		{
			string ls_sql = "";
			
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql += "\t\tlineType ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tzalveNixInformation ";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

			this.ii_lineType = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());

			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			this.checkBoxWithBudget_CheckedChanged(sender, e);
			// Checking this raises radioButtonBudget_CheckedChanged, which sets list mode and
			// reloads.
			this.radioButtonBudget.Checked = true;

			if(this.ii_type == 1)
			{
				this.setTreeDetail();
			}
		}

		/// <summary>
		/// Each layout handler forces list mode first, and checking radioButton1 may run that
		/// button's handler and reload. The layout's own object is then assigned and the list
		/// loaded again, so the object set here is the one that stays.
		/// </summary>
		private void radioButtonBudget_CheckedChanged(object sender, EventArgs e)
		{
			if(this.radioButtonBudget.Checked == true)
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

		private void radioButtonBasic_CheckedChanged(object sender, EventArgs e)
		{
			if(this.radioButtonBasic.Checked == true)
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

		/// <summary>
		/// Only this handler assigns "dw_alltreelist_with_remain"; radioButton1_CheckedChanged maps
		/// the same choice to the budget object.
		/// </summary>
		private void radioButtonRemain_CheckedChanged(object sender, EventArgs e)
		{
			if(this.radioButtonRemain.Checked == true)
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
		/// Runs on every activation: it refreshes lineType and the budget unit, switches to detail
		/// mode when opened in mode 1 and not yet there, and reloads the view.
		/// </summary>
		private void FormAllTreeList_Activated(object sender, EventArgs e)
		{
			string ls_sql = "";

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed)
				this.oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql += "\t\tlineType ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tzalveNixInformation ";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

			this.ii_lineType = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());

			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "\t\tbudgetBaseMoney ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tzalveNixInformation ";

			int li_ib = 0;

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

			try
			{
				// A budgetBaseMoney that is missing or not a number counts as 1000, which switches
				// scaling on. Only a value of exactly 1000 sets ib_budget1000.
				li_ib = System.Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString().Trim());
			}
			catch(Exception ex)
			{
				li_ib = 1000;
			}

			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			if(li_ib == 1000)
			{
				this.ib_budget1000 = true;
			}
			else
			{
				this.ib_budget1000 = false;
			}

			// Checking radioButton2 first keeps later activations from running the detail setup
			// again.
			if(this.ii_type == 1 && this.radioButton2.Checked == false)
			{
				this.setTreeDetail();
			}
			
			// The view is reloaded on each activation, so the figures match the database when the
			// form comes to the front.
			this.readDw();
		}
	}
}
