/*
 * Windows Forms screen for a monthly pay ledger. It loads pay rows for a chosen year or month from
 * payTable into a Sybase DataWindow and lets the user confirm signatures, correct, delete, copy,
 * print and export them. Amounts are also kept in step with the linked cash-book notes in
 * noteData. readDw is the central loader: the combo boxes, the layout radio button, Load, reload,
 * and the delete and save paths all call it to rebuild dw_list. Edits are tracked in the grid's
 * row_status column and in o_ columns that hold the loaded amounts, which updateNote compares
 * against to find how far each linked note must move. All SQL goes through oleDbConnection1 and
 * the reused oleDbCommand1 field, and most statements add the FormZalveNixMain.is_postfix suffix
 * to table names and bind a noteid value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;

namespace zalveNix
{
	/// <summary>
	/// FormPayList에 대한 요약 설명입니다.
	/// </summary>
	public class FormPayList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Editable grid bound to dw_paylist or dw_paylist_expand. Besides the pay items it carries
		/// bookkeeping columns: row_status, the o_ originals, payIndex, cashtablenoteno and the n_
		/// link numbers. The delete, save and copy handlers read these back.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		/// <summary>
		/// True only while readDw is filling dw_list. Both DataWindow event handlers return
		/// immediately while it is set, so rows written by the loader are not treated as user edits
		/// or signature clicks.
		/// </summary>
		private bool ib_retrieve = false;
		/// <summary>
		/// Set to true after a completed delete or save and never set back to false in this class.
		/// getSaveCheck exposes it, so a caller can tell whether this form changed stored data at
		/// any point during its life.
		/// </summary>
		private bool ib_save = false;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxCopyMonth;
		private System.Windows.Forms.ComboBox comboBoxCopyYear;
		private System.Windows.Forms.Button buttonCopy;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Its connection string comes from FormZalveNixMain.is_cs. Most methods open it when it is
		/// closed and close it at the end of their work, so it is not held open between user
		/// actions.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced by a new OleDbCommand for every statement and disposed right after it. Because
		/// the field is shared, one statement must finish before the next command is built on it,
		/// and a data reader must be closed before another command runs.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		/// <summary>
		/// radioButton1 and radioButton2 choose which computed DataWindow field sets the cash-book
		/// amounts. With radioButton2 checked (the default) net pay from compute_realpay is used;
		/// otherwise the pay total from compute_paytotal is used.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.Button buttonExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary>
		/// Scratch DataWindow used only by saveExcel. It is refilled with a text copy of the list
		/// and a header row, then written out with SaveAs.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_excel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// When checked, updateNote also applies the change in amounts to the linked noteData rows.
		/// When its sibling is checked, only the payTable row is rewritten.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonWithCashManager;
		private System.Windows.Forms.RadioButton radioButtonNoWithCashManager;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel panel4;
		/// <summary>
		/// Selects the expanded DataWindow and print layouts. In that mode readDw reads the
		/// c_minus1 to c_minus4 columns and updateNote writes them back.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonExpandType;
		private System.Windows.Forms.RadioButton radioButtonBasicType;

		/// <summary>
		/// Points the form at the shared connection string and the pbl library beside the
		/// executable, then selects the current year and month.
		/// </summary>
		public FormPayList()
		{
			// Must come first, because it creates every control and component the lines below
			// configure.
			InitializeComponent();

			string appPath;

			appPath = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// Runtime values replace the design-time library paths set in InitializeComponent, so
			// the DataWindow definitions are looked up in zalvenix.pbl in the startup folder.
			dw_list.LibraryList = appPath + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_paylist";

			dw_excel.LibraryList = appPath + "\\zalvenix.pbl";
			// The export grid uses its own dw_paylist_excel object, not the list layout it was
			// given in the designer.
			dw_excel.DataWindowObject = "dw_paylist_excel";


			// The month list starts with an all-months entry at index 0, so each month number is
			// its own index: March gives 3. Both combos already have their SelectedIndexChanged
			// handlers attached, so each assignment that changes the index runs readDw before the
			// form is shown.
			comboBoxMonth.SelectedIndex = System.DateTime.Now.Month;  
			// The year list runs from 2005 to 2060, so the index is the year minus 2005: 2024
			// gives 19. A year outside that span gives an index outside the list.
			comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
		}
		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's components container is released here. Child controls, including
			// both DataWindows, are disposed by base.Dispose as children of the form.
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
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPayList));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.buttonExcel = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxCopyYear = new System.Windows.Forms.ComboBox();
			this.comboBoxCopyMonth = new System.Windows.Forms.ComboBox();
			this.buttonCopy = new System.Windows.Forms.Button();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.dw_excel = new Sybase.DataWindow.DataWindowControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.radioButtonNoWithCashManager = new System.Windows.Forms.RadioButton();
			this.radioButtonWithCashManager = new System.Windows.Forms.RadioButton();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.radioButtonExpandType = new System.Windows.Forms.RadioButton();
			this.radioButtonBasicType = new System.Windows.Forms.RadioButton();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_paylist";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(1008, 474);
			this.dw_list.TabIndex = 4;
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// buttonExcel
			// 
			this.buttonExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonExcel.Location = new System.Drawing.Point(260, 12);
			this.buttonExcel.Name = "buttonExcel";
			this.buttonExcel.Size = new System.Drawing.Size(43, 23);
			this.buttonExcel.TabIndex = 5;
			this.buttonExcel.Text = "엑셀";
			this.buttonExcel.Click += new System.EventHandler(this.buttonExcel_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(205, 12);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(51, 23);
			this.buttonPrint.TabIndex = 2;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// comboBoxMonth
			// 
			this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMonth.Items.AddRange(new object[] {
															   "전체",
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
			this.comboBoxMonth.Location = new System.Drawing.Point(133, 12);
			this.comboBoxMonth.MaxDropDownItems = 13;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(68, 20);
			this.comboBoxMonth.TabIndex = 4;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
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
			this.comboBoxYear.Location = new System.Drawing.Point(62, 12);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(68, 20);
			this.comboBoxYear.TabIndex = 3;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.BackColor = System.Drawing.Color.RoyalBlue;
			this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonUpdate.ForeColor = System.Drawing.Color.White;
			this.buttonUpdate.Location = new System.Drawing.Point(930, 10);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(63, 46);
			this.buttonUpdate.TabIndex = 1;
			this.buttonUpdate.Text = "정정";
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDelete.Location = new System.Drawing.Point(865, 10);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(62, 46);
			this.buttonDelete.TabIndex = 0;
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(185, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(20, 18);
			this.label2.TabIndex = 9;
			this.label2.Text = "로";
			// 
			// comboBoxCopyYear
			// 
			this.comboBoxCopyYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCopyYear.Items.AddRange(new object[] {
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
			this.comboBoxCopyYear.Location = new System.Drawing.Point(62, 41);
			this.comboBoxCopyYear.Name = "comboBoxCopyYear";
			this.comboBoxCopyYear.Size = new System.Drawing.Size(68, 20);
			this.comboBoxCopyYear.TabIndex = 7;
			// 
			// comboBoxCopyMonth
			// 
			this.comboBoxCopyMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCopyMonth.Items.AddRange(new object[] {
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
			this.comboBoxCopyMonth.Location = new System.Drawing.Point(132, 41);
			this.comboBoxCopyMonth.MaxDropDownItems = 13;
			this.comboBoxCopyMonth.Name = "comboBoxCopyMonth";
			this.comboBoxCopyMonth.Size = new System.Drawing.Size(52, 20);
			this.comboBoxCopyMonth.TabIndex = 8;
			// 
			// buttonCopy
			// 
			this.buttonCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCopy.Location = new System.Drawing.Point(205, 39);
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.Size = new System.Drawing.Size(98, 23);
			this.buttonCopy.TabIndex = 7;
			this.buttonCopy.Text = "장부 복사";
			this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
			// 
			// radioButton2
			// 
			this.radioButton2.Checked = true;
			this.radioButton2.Location = new System.Drawing.Point(671, 43);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(102, 18);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "실수령액 기준";
			// 
			// radioButton1
			// 
			this.radioButton1.Location = new System.Drawing.Point(564, 43);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(103, 18);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.Text = "지급합계 기준";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.FileName = "이지노트_급여대장";
			this.saveFileDialog1.Filter = "엑셀 파일 (*.xls)|*.xls";
			// 
			// dw_excel
			// 
			this.dw_excel.DataWindowObject = "dw_paylist";
			this.dw_excel.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_excel.Location = new System.Drawing.Point(419, 226);
			this.dw_excel.Name = "dw_excel";
			this.dw_excel.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_excel.Size = new System.Drawing.Size(196, 191);
			this.dw_excel.TabIndex = 8;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.radioButton1);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.buttonCopy);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.buttonExcel);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonUpdate);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.comboBoxCopyYear);
			this.panel1.Controls.Add(this.comboBoxCopyMonth);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.radioButton2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1008, 92);
			this.panel1.TabIndex = 9;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.radioButtonNoWithCashManager);
			this.panel3.Controls.Add(this.radioButtonWithCashManager);
			this.panel3.Location = new System.Drawing.Point(532, 11);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(313, 27);
			this.panel3.TabIndex = 12;
			// 
			// radioButtonNoWithCashManager
			// 
			this.radioButtonNoWithCashManager.Location = new System.Drawing.Point(202, 4);
			this.radioButtonNoWithCashManager.Name = "radioButtonNoWithCashManager";
			this.radioButtonNoWithCashManager.Size = new System.Drawing.Size(197, 18);
			this.radioButtonNoWithCashManager.TabIndex = 14;
			this.radioButtonNoWithCashManager.Text = "급여 대장만 조정";
			this.radioButtonNoWithCashManager.CheckedChanged += new System.EventHandler(this.radioButtonNoWithCashManager_CheckedChanged);
			// 
			// radioButtonWithCashManager
			// 
			this.radioButtonWithCashManager.Checked = true;
			this.radioButtonWithCashManager.Location = new System.Drawing.Point(4, 4);
			this.radioButtonWithCashManager.Name = "radioButtonWithCashManager";
			this.radioButtonWithCashManager.Size = new System.Drawing.Size(197, 18);
			this.radioButtonWithCashManager.TabIndex = 13;
			this.radioButtonWithCashManager.TabStop = true;
			this.radioButtonWithCashManager.Text = "연동된 현금출납부도 함께 조정";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(329, 17);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(232, 13);
			this.label5.TabIndex = 11;
			this.label5.Text = "급여 대장 정정시 현금 출납부 연동 :";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(329, 45);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(247, 12);
			this.label4.TabIndex = 10;
			this.label4.Text = "급여 대장 정정시 현금 출납부 연동 방식 :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(15, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 12);
			this.label1.TabIndex = 8;
			this.label1.Text = "년/월 :";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(20, 45);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 12);
			this.label3.TabIndex = 9;
			this.label3.Text = "복사 :";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 92);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1008, 474);
			this.panel2.TabIndex = 10;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(329, 70);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(232, 13);
			this.label6.TabIndex = 13;
			this.label6.Text = "급여 대장 양식 :";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.radioButtonExpandType);
			this.panel4.Controls.Add(this.radioButtonBasicType);
			this.panel4.Location = new System.Drawing.Point(422, 64);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(530, 27);
			this.panel4.TabIndex = 15;
			// 
			// radioButtonExpandType
			// 
			this.radioButtonExpandType.Location = new System.Drawing.Point(272, 4);
			this.radioButtonExpandType.Name = "radioButtonExpandType";
			this.radioButtonExpandType.Size = new System.Drawing.Size(256, 18);
			this.radioButtonExpandType.TabIndex = 14;
			this.radioButtonExpandType.Text = "전체 급여 대장 (원 부담의 공제액도 출력)";
			this.radioButtonExpandType.CheckedChanged += new System.EventHandler(this.radioButtonExpandType_CheckedChanged);
			// 
			// radioButtonBasicType
			// 
			this.radioButtonBasicType.Checked = true;
			this.radioButtonBasicType.Location = new System.Drawing.Point(4, 4);
			this.radioButtonBasicType.Name = "radioButtonBasicType";
			this.radioButtonBasicType.Size = new System.Drawing.Size(268, 18);
			this.radioButtonBasicType.TabIndex = 13;
			this.radioButtonBasicType.TabStop = true;
			this.radioButtonBasicType.Text = "기본 급여 대장 (종사자 부담 공제액만 출력)";
			// 
			// FormPayList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 566);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dw_excel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormPayList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "급여 대장";
			this.Load += new System.EventHandler(this.FormPayList_Load);
			this.Activated += new System.EventHandler(this.FormPayList_Activated);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Refills the drop-down child of the ename column with every employee number and name for
		/// the current noteid, so the picker in dw_list matches employTable before pay rows are
		/// loaded. Any database error is swallowed, leaving the child with whatever rows were added
		/// before the failure.
		/// </summary>
		private void readChildDDDW()
		{
			Sybase.DataWindow.DataWindowChild child;
			string ls_sql;
			int i;
			bool lb_check = false;

			child = dw_list.GetChild("ename");

			// lb_check records whether this method had to open the connection. The close at the
			// end runs only when lb_check is false, that is when the connection was already open
			// on entry. When this method opens the connection it stays open, and readDw reuses it
			// and closes it at its end.
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) lb_check = true;

			if (lb_check) oleDbConnection1.Open();
				
			try
			{
				ls_sql = " select ";
				ls_sql = ls_sql + "		eNo, eName ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		employTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + " where noteid = ?";


		
				oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);

				OleDbDataReader oleDbDataReader;                         	

				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbDataReader = oleDbCommand1.ExecuteReader();

				child.Reset();
				
				while (oleDbDataReader.Read()) 
				{
					// InsertRow(0) appends after the last row, so the drop-down keeps the reader's
					// order. eno is stored through SetItemDouble because it is a numeric column.
					i = child.InsertRow(0);
					child.SetItemDouble(i, "eno", System.Convert.ToDouble(oleDbDataReader.GetInt32(0)));
					child.SetItemString(i, "eName", oleDbDataReader.GetString(1));
				}

				// Makes row 1 current when at least one employee was found. With no employees the
				// child stays empty.
				if (child.RowCount > 0) child.SetRow(1);

				oleDbDataReader.Close();
				oleDbCommand1.Dispose();
			}
			catch (System.Exception ex)
			{
				string last_err = ex.Message;
			}

			if (!lb_check) oleDbConnection1.Close();
		
			// AcceptText commits any pending edit in dw_list before Refresh redraws the grid with
			// the new drop-down values.
			dw_list.AcceptText();
			dw_list.Refresh();

		}

		/// <summary>
		/// Rebuilds dw_list from payTable for the selected period. It refreshes the employee
		/// drop-down, queries pay rows joined to employTable, and copies each column into the grid
		/// by ordinal. A second copy of the amounts goes into the o_ columns as the baseline for
		/// later correction deltas. At the end it closes the connection and clears the DataWindow
		/// update flags, so a fresh load counts as unmodified.
		/// </summary>
		private void readDw()
		{
			string ls_sql = "";
			string ls_yearMonth = "";
			int jj_year;
			int jj_month;
			int li_row = 0;

			// Runs first and may leave the connection open; the state check below then reuses it
			// instead of opening a second time.
			readChildDDDW();

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();


			// Turns the combo indexes back into numbers: year index 19 gives 2024, and month index
			// 0 means the whole year.
			jj_year = comboBoxYear.SelectedIndex + 2005;
			jj_month = comboBoxMonth.SelectedIndex;


			// The filter prefix is the year alone or the year plus a two-digit month. 2024 with
			// month 3 gives "202403" and with month 11 gives "202411". With month 0 it gives
			// "2024", which the LIKE below matches against every paydate in that year.
			ls_yearMonth = jj_year.ToString();

			if (jj_month != 0) 
			{
				if (jj_month < 10) ls_yearMonth = ls_yearMonth + "0" + jj_month.ToString();
				else ls_yearMonth = ls_yearMonth + jj_month.ToString();
			}



			// The ordinal reads below depend on this select order: 0 payno to 20 minus7, then 21
			// the employee name, 22 plus6, 23 to 25 the three linked note numbers and 26 to 29
			// c_minus1 to c_minus4. Adding a column anywhere but at the end shifts every index
			// after it.
			ls_sql = " select ";
			ls_sql = ls_sql + "		p.payno, p.paydate, p.eName, p.eClass, p.pay, p.payPlus, p.minus1, p.minus2, p.minus3, p.minus4, ";
			ls_sql = ls_sql + "		p.paySign, p.cashTableNoteNo, p.payIndex, p.retireMoney, p.plus2, p.plus3, p.plus4, p.minus5, p.minus6, p.plus5, p.minus7, e.ename, p.plus6, p.cashNoteJesudang, p.cashNoteJikchaek, p.cashNoteRetireMoney, p.c_minus1, p.c_minus2, p.c_minus3, p.c_minus4 ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		payTable" + FormZalveNixMain.is_postfix + " p, employTable" + FormZalveNixMain.is_postfix + " e ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		p.paydate like '" + ls_yearMonth  + "%'";
			// p.ename holds an employee number matched to e.eno. Rows are ordered by the
			// employee's eorder, emgb and eclass and then by that number.
			ls_sql = ls_sql + "		and p.ename = e.eno ";
			ls_sql = ls_sql + "		and p.noteid = ?";
			ls_sql = ls_sql + "	order by e.eorder asc, e.emgb asc, e.eclass desc, p.eName asc ";

			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			// Only the noteid value is bound as a parameter. The table suffix and the date prefix
			// are written into the SQL text.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			OleDbDataReader oleDbDataReader;                         	

			oleDbDataReader = oleDbCommand1.ExecuteReader();


			// Set before the grid is cleared and filled so that ItemChanged and ItemFocusChanged
			// ignore the rows being written.
			ib_retrieve = true;

			dw_list.Reset();

			while (oleDbDataReader.Read()) 
			{
				// InsertRow(0) appends, so the grid follows the query's ORDER BY.
				li_row = dw_list.InsertRow(0);

				// payNo receives the stored p.payno, which the correction writes back. The
				// delete prompt shows this value; the sign update goes by payIndex.
				dw_list.SetItemDouble(li_row, "payNo", System.Convert.ToDouble(oleDbDataReader.GetInt32(0)));   
				dw_list.SetItemString(li_row, "paydate", oleDbDataReader.GetString(1));
				// eName keeps the employee number, which the ename drop-down displays. The
				// readable name read at ordinal 21 goes into enamedata at the end of the row.
				dw_list.SetItemDouble(li_row, "eName", System.Convert.ToDouble(oleDbDataReader.GetInt32(2)));
				dw_list.SetItemDouble(li_row, "eClass", System.Convert.ToDouble(oleDbDataReader.GetInt32(3)));
				dw_list.SetItemDouble(li_row, "pay", System.Convert.ToDouble(oleDbDataReader.GetInt32(4)));
				dw_list.SetItemDouble(li_row, "payPlus", System.Convert.ToDouble(oleDbDataReader.GetInt32(5)));


				dw_list.SetItemDouble(li_row, "plus2", System.Convert.ToDouble(oleDbDataReader.GetInt32(14)));
				dw_list.SetItemDouble(li_row, "plus3", System.Convert.ToDouble(oleDbDataReader.GetInt32(15)));
				dw_list.SetItemDouble(li_row, "plus4", System.Convert.ToDouble(oleDbDataReader.GetInt32(16)));
				dw_list.SetItemDouble(li_row, "plus5", System.Convert.ToDouble(oleDbDataReader.GetInt32(19)));




				dw_list.SetItemDouble(li_row, "minus1", System.Convert.ToDouble(oleDbDataReader.GetInt32(6)));   
				dw_list.SetItemDouble(li_row, "minus2", System.Convert.ToDouble(oleDbDataReader.GetInt32(7)));   
				dw_list.SetItemDouble(li_row, "minus3", System.Convert.ToDouble(oleDbDataReader.GetInt32(8)));   
				dw_list.SetItemDouble(li_row, "minus4", System.Convert.ToDouble(oleDbDataReader.GetInt32(9)));  
				dw_list.SetItemDouble(li_row, "minus5", System.Convert.ToDouble(oleDbDataReader.GetInt32(17)));
				dw_list.SetItemDouble(li_row, "minus6", System.Convert.ToDouble(oleDbDataReader.GetInt32(18)));
				dw_list.SetItemDouble(li_row, "minus7", System.Convert.ToDouble(oleDbDataReader.GetInt32(20)));

				dw_list.SetItemString(li_row, "paySign", oleDbDataReader.GetString(10));

				dw_list.SetItemDouble(li_row, "cashTableNoteNo", System.Convert.ToDouble(oleDbDataReader.GetInt32(11)));
				dw_list.SetItemDouble(li_row, "payIndex", System.Convert.ToDouble(oleDbDataReader.GetInt32(12)));
				dw_list.SetItemDouble(li_row, "retiremoney", System.Convert.ToDouble(oleDbDataReader.GetInt32(13)));

				// The o_ columns duplicate the loaded amounts. updateNote compares edited values
				// against them to work out how much to move in the linked cash-book notes, through
				// compute_base_o and compute_realmoney_o and through direct differences such as
				// payplus minus o_payplus.
				dw_list.SetItemDouble(li_row, "o_retiremoney", System.Convert.ToDouble(oleDbDataReader.GetInt32(13)));

				dw_list.SetItemDouble(li_row, "o_minus1", System.Convert.ToDouble(oleDbDataReader.GetInt32(6)));   
				dw_list.SetItemDouble(li_row, "o_minus2", System.Convert.ToDouble(oleDbDataReader.GetInt32(7)));   
				dw_list.SetItemDouble(li_row, "o_minus3", System.Convert.ToDouble(oleDbDataReader.GetInt32(8)));   
				dw_list.SetItemDouble(li_row, "o_minus4", System.Convert.ToDouble(oleDbDataReader.GetInt32(9)));   
				dw_list.SetItemDouble(li_row, "o_minus5", System.Convert.ToDouble(oleDbDataReader.GetInt32(17)));
				dw_list.SetItemDouble(li_row, "o_minus6", System.Convert.ToDouble(oleDbDataReader.GetInt32(18)));
				dw_list.SetItemDouble(li_row, "o_minus7", System.Convert.ToDouble(oleDbDataReader.GetInt32(20)));

				dw_list.SetItemDouble(li_row, "o_pay", System.Convert.ToDouble(oleDbDataReader.GetInt32(4)));
				dw_list.SetItemDouble(li_row, "o_payPlus", System.Convert.ToDouble(oleDbDataReader.GetInt32(5)));

				dw_list.SetItemDouble(li_row, "o_plus2", System.Convert.ToDouble(oleDbDataReader.GetInt32(14)));
				dw_list.SetItemDouble(li_row, "o_plus3", System.Convert.ToDouble(oleDbDataReader.GetInt32(15)));
				dw_list.SetItemDouble(li_row, "o_plus4", System.Convert.ToDouble(oleDbDataReader.GetInt32(16)));
				dw_list.SetItemDouble(li_row, "o_plus5", System.Convert.ToDouble(oleDbDataReader.GetInt32(19)));

			    dw_list.SetItemDouble(li_row, "plus6", System.Convert.ToDouble(oleDbDataReader.GetInt32(22)));
				dw_list.SetItemDouble(li_row, "o_plus6", System.Convert.ToDouble(oleDbDataReader.GetInt32(22)));

				// n_jesudang, n_jikchaek and n_retiremoney hold the noteData numbers linked to
				// this pay row for payplus, plus6 and retiremoney. The delete and copy paths treat
				// a value of 0 as no separate note.
				dw_list.SetItemDouble(li_row, "n_jesudang", System.Convert.ToDouble(oleDbDataReader.GetInt32(23)));
				dw_list.SetItemDouble(li_row, "n_jikchaek", System.Convert.ToDouble(oleDbDataReader.GetInt32(24)));
				dw_list.SetItemDouble(li_row, "n_retiremoney", System.Convert.ToDouble(oleDbDataReader.GetInt32(25)));

				// The c_minus values are read only for the expanded layout, whose DataWindow
				// object has those columns. In the basic layout they are left unset.
				if (this.radioButtonExpandType.Checked == true)
				{
					dw_list.SetItemDouble(li_row, "c_minus1", System.Convert.ToDouble(oleDbDataReader.GetInt32(26)));   
					dw_list.SetItemDouble(li_row, "c_minus2", System.Convert.ToDouble(oleDbDataReader.GetInt32(27)));   
					dw_list.SetItemDouble(li_row, "c_minus3", System.Convert.ToDouble(oleDbDataReader.GetInt32(28)));   
					dw_list.SetItemDouble(li_row, "c_minus4", System.Convert.ToDouble(oleDbDataReader.GetInt32(29)));  
				}

				dw_list.SetItemString(li_row, "enamedata", oleDbDataReader.GetString(21));
			}

			oleDbDataReader.Close();
			oleDbCommand1.Dispose();

			ib_retrieve = false;

			// Closed here whether or not the connection was open when readDw started.
			oleDbConnection1.Close();
			// The SetItem calls above raise modified flags. Clearing them makes ModifiedCount in
			// buttonPrint_Click count only later user edits.
			dw_list.ResetUpdateStatus();
		}

		/// <summary>
		/// Load triggers another full reload, although the constructor's combo assignments have
		/// already loaded once.
		/// </summary>
		private void FormPayList_Load(object sender, System.EventArgs e)
		{
			this.readDw();
		}

		/// <summary>
		/// Each month change reloads at once with the year still selected; the all-months entry
		/// loads the whole year.
		/// </summary>
		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.readDw();
		}

		
		/// <summary>
		/// Public entry point that reruns readDw with the current year and month selection.
		/// </summary>
		public void reload()
		{
			this.readDw();
		}

		/// <summary>
		/// Changing the year reloads at once with the current month selection kept.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.readDw();
		}

		/// <summary>
		/// Runs the signature confirmation. When focus enters the paysign cell of a row still
		/// marked 미확인, the user is asked whether the employee stamped the printed ledger. A Yes
		/// writes 확인 to payTable for that row's payIndex and to the grid. A No changes nothing, so
		/// the question comes back the next time focus enters that cell.
		/// </summary>
		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			if (ib_retrieve) return;
	
			
			if (e.ColumnName  == "paysign" && dw_list.GetItemString(dw_list.CurrentRow, "paysign") == "미확인")
			{
				
				if(MessageBox.Show("[" + dw_list.GetItemString(dw_list.CurrentRow, "eName") 
					+ "] 종사자가 봉급 대장의 프린터 인쇄물에 날인을 하였습니까 ?",
					FormZalveNixMain.is_ezTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{

					String	ls_sql = "";

					// Opens the connection only if it is closed, and closes it once the single
					// update has run.
					if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();


					ls_sql = " update ";
					ls_sql = ls_sql + "		payTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "	set ";
					ls_sql = ls_sql + "		paySign = '확인' ";
					ls_sql = ls_sql + " where ";
					// The row is addressed by payIndex, written into the SQL text, together with
					// the bound noteid.
					ls_sql = ls_sql + "		payIndex = " + dw_list.GetItemDouble(dw_list.CurrentRow, "payIndex").ToString();
					ls_sql = ls_sql + "		and noteid = ?";

					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();

					oleDbConnection1.Close();

					// The grid is updated only after ExecuteNonQuery returns. An exception from
					// the update leaves the handler before this line, so the cell keeps its old
					// value.
					dw_list.SetItemString(dw_list.CurrentRow, "paysign", "확인");
					
				}
			}
		}

		/// <summary>
		/// Deletes the current pay row and takes its amounts back out of the linked cash-book
		/// notes. The main note loses the row's amount, and each of the three item notes loses its
		/// own item. Any note whose balance falls below 1 is removed, and then the payTable row
		/// goes. Pending inserts or edits block the delete, so the values read from the grid match
		/// what is stored.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{

			// Commits the cell being edited, so a change it made to row_status is counted below.
			dw_list.AcceptText();

			int i;
			int jj_temp = 0;
			for(i = 1; i < dw_list.RowCount + 1 ; i ++)
			{
				if (dw_list.GetItemString(i, "row_status") == "I") jj_temp ++;
				if (dw_list.GetItemString(i, "row_status") == "U") jj_temp ++;
			}

			if (jj_temp > 0)
			{
				MessageBox.Show("현재 정정중인 내용이 있습니다.\r\n\r\n현재 내용을 저장 후 삭제를 다시 클릭해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (dw_list.RowCount == 0)
			{
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I")
			{
				dw_list.DeleteRow(dw_list.CurrentRow);
			}

			string	ls_sql;


			string ls_nDate;
			string ls_CashTableNoteNo;
			string ls_ename;

			string ls_n_jesudang;
			string ls_n_jikchaek;
			string ls_n_retireMoney;

			int li_monenyminus;

			// The note numbers, links and name are collected once, so every statement below works
			// on the same row.
			ls_nDate = dw_list.GetItemDouble(dw_list.CurrentRow, "payNo").ToString();
			ls_CashTableNoteNo = dw_list.GetItemDouble(dw_list.CurrentRow, "cashtablenoteno").ToString();
			ls_ename = dw_list.GetItemString(dw_list.CurrentRow, "eName");

			ls_n_jesudang = dw_list.GetItemDouble(dw_list.CurrentRow, "n_jesudang").ToString();
			ls_n_jikchaek = dw_list.GetItemDouble(dw_list.CurrentRow, "n_jikchaek").ToString();
			ls_n_retireMoney = dw_list.GetItemDouble(dw_list.CurrentRow, "n_retiremoney").ToString();

			li_monenyminus = 0;

			if (dw_list.CurrentRow < 1)
			{
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			String ls_Evaluate;
			String ls_Evaluate2;
			int li_money;

			// A No answer leaves both tables untouched, since nothing has been written before this
			// point.
			if(MessageBox.Show("[" + ls_nDate + "] 번 자료 [종사자:" + ls_ename + "] 급여 내용을 정말 삭제하시겠습니까 ?" + "\r\n\r\n"
				+"삭제 내용이 현금 출납부에 바로 반영되어 현금 출납부의 금액이 재조정됩니다.\r\n\r\n"
				+"지출 결의서를 이미 출력하셨다면 삭제후 새로 출력해주십시오.", FormZalveNixMain.is_ezTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.No)
			{
				return;
			}


			// Evaluate runs a computed field for one row through Describe and returns its value as
			// text, which is then converted to int. The two expressions give the pay total and the
			// net pay.
			ls_Evaluate = "Evaluate('compute_paytotal'," + dw_list.CurrentRow.ToString() +")";							//지급합계 기준
			ls_Evaluate2 = "Evaluate('compute_realpay'," + dw_list.CurrentRow.ToString() +")";						//실지급액 기준


			li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate).ToString());

			// With radioButton2 checked, the net-pay figure replaces the pay total.
			if (radioButton2.Checked) li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate2).ToString());

			// Items that have their own linked note are taken out of the main note's amount,
			// because they are subtracted from those notes separately below. Example: net pay
			// 2,000,000, with payplus 300,000 and plus6 100,000 both linked, gives 1,600,000 to
			// subtract from the main note.
			if (ls_n_jesudang != "0" && ls_n_jesudang != "") li_money = li_money - System.Convert.ToInt32(dw_list.GetItemDouble(dw_list.CurrentRow, "payplus"));
			if (ls_n_jikchaek != "0" && ls_n_jikchaek != "") li_money = li_money - System.Convert.ToInt32(dw_list.GetItemDouble(dw_list.CurrentRow, "plus6"));




			// One connection serves the whole chain of statements. Each command is disposed before
			// the next one is built on the shared field.
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			ls_sql = " update ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	set ";
			// The amount and the note number are written into the SQL text; only noteid is bound.
			ls_sql = ls_sql + "		noteMoney = noteMoney - " + li_money.ToString();
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteNo = " + ls_CashTableNoteNo;
			ls_sql = ls_sql + "		and noteid = ?";
		
			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			//현재 데이타의 금액이 0 이하인지 알아낸다.

			ls_sql = " select ";
			ls_sql = ls_sql + "		noteMoney ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteNo = " + ls_CashTableNoteNo;
			ls_sql = ls_sql + "		and noteid = ?";

		
			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			// Reads the balance left after the subtraction. When no row matches, ExecuteScalar
			// returns null, ToString throws, and the catch sets 0, so the delete below also runs.
			li_monenyminus = 0;
			try
			{
				li_monenyminus = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(Exception ex)
			{
				string last_err = ex.Message;
				li_monenyminus = 0; 
			}

			oleDbCommand1.Dispose();

			// A balance below 1 removes the note. Example: 1,600,000 taken from a note of
			// 1,600,000 leaves 0 and deletes it, while a note of 3,200,000 that also carries
			// another row's pay keeps 1,600,000.
			if (li_monenyminus < 1) 
			{
				ls_sql = " delete ";
				ls_sql = ls_sql + "		from noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + " where ";
				ls_sql = ls_sql + "		noteNo = " + ls_CashTableNoteNo;
				ls_sql = ls_sql + "		and noteid = ?";
		
				oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}



			ls_sql = " update ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	set ";
			// The same subtract, read back and delete sequence now runs on the note linked through
			// n_jesudang, using payplus. With no link the number is 0, so these statements address
			// noteNo 0.
			ls_sql = ls_sql + "		noteMoney = noteMoney - " + System.Convert.ToInt32(dw_list.GetItemDouble(dw_list.CurrentRow, "payplus")).ToString();
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteNo = " + ls_n_jesudang;
			ls_sql = ls_sql + "		and noteid = ?";
		
			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			//현재 데이타의 금액이 0 이하인지 알아낸다.

			ls_sql = " select ";
			ls_sql = ls_sql + "		noteMoney ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteNo = " + ls_n_jesudang;
			ls_sql = ls_sql + "		and noteid = ?";

		
			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			li_monenyminus = 0;
			try
			{
				li_monenyminus = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(Exception ex)
			{
				string last_err = ex.Message;
				li_monenyminus = 0;
			}

			oleDbCommand1.Dispose();

			if (li_monenyminus < 1) 
			{
				ls_sql = " delete ";
				ls_sql = ls_sql + "		from noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + " where ";
				ls_sql = ls_sql + "		noteNo = " + ls_n_jesudang;
				ls_sql = ls_sql + "		and noteid = ?";
		
				oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}


			ls_sql = " update ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	set ";
			// The same sequence for the note linked through n_jikchaek, using plus6.
			ls_sql = ls_sql + "		noteMoney = noteMoney - " + System.Convert.ToInt32(dw_list.GetItemDouble(dw_list.CurrentRow, "plus6")).ToString();
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteNo = " + ls_n_jikchaek;
			ls_sql = ls_sql + "		and noteid = ?";
		
			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();




			//현재 데이타의 금액이 0 이하인지 알아낸다.

			ls_sql = " select ";
			ls_sql = ls_sql + "		noteMoney ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteNo = " + ls_n_jikchaek;
			ls_sql = ls_sql + "		and noteid = ?";

		
			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			li_monenyminus = 0;
			try
			{
				li_monenyminus = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(Exception ex)
			{
				string last_err = ex.Message;
				li_monenyminus = 0;
			}

			oleDbCommand1.Dispose();

			if (li_monenyminus < 1) 
			{
				ls_sql = " delete ";
				ls_sql = ls_sql + "		from noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + " where ";
				ls_sql = ls_sql + "		noteNo = " + ls_n_jikchaek;
				ls_sql = ls_sql + "		and noteid = ?";
		
				oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}





			ls_sql = " update ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	set ";
			// The same sequence for the note linked through n_retiremoney, using retiremoney.
			// Unlike payplus and plus6, retiremoney was never subtracted from the main note's
			// amount above.
			ls_sql = ls_sql + "		noteMoney = noteMoney - " + System.Convert.ToInt32(dw_list.GetItemDouble(dw_list.CurrentRow, "retiremoney")).ToString();
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteNo = " + ls_n_retireMoney;
			ls_sql = ls_sql + "		and noteid = ?";
		
			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();



			//현재 데이타의 금액이 0 이하인지 알아낸다.

			ls_sql = " select ";
			ls_sql = ls_sql + "		noteMoney ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteNo = " + ls_n_retireMoney;
			ls_sql = ls_sql + "		and noteid = ?";

		
			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			li_monenyminus = 0;
			try
			{
				li_monenyminus = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}
			catch(Exception ex)
			{
				string last_err = ex.Message;
				li_monenyminus = 0;
			}

			oleDbCommand1.Dispose();

			if (li_monenyminus < 1) 
			{
				ls_sql = " delete ";
				ls_sql = ls_sql + "		from noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + " where ";
				ls_sql = ls_sql + "		noteNo = " + ls_n_retireMoney;
				ls_sql = ls_sql + "		and noteid = ?";
		
				oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}


			// The pay row is removed by payIndex, the table's key.
			ls_sql = " delete ";
			ls_sql = ls_sql + "		from payTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + " where ";
			ls_sql = ls_sql + "		payIndex = " + dw_list.GetItemDouble(dw_list.CurrentRow, "payIndex").ToString();
			ls_sql = ls_sql + "		and noteid = ?";

		
			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();





			// The reload shows the grid without the deleted row and resets the o_ baselines for
			// the rows that remain.
			oleDbConnection1.Close();
			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			this.readDw();

			// The main form is told to reload its cash view through reloadCashByPay. It is found
			// through MdiParent or, when this form is not an MDI child, through its Owner's
			// MdiParent.
			ib_save = true;

			((FormZalveNixMain)(this.MdiParent ?? this.Owner.MdiParent)).reloadCashByPay();
		}

		/// <summary>
		/// Reports whether a delete or save has completed since the form was created.
		/// </summary>
		public bool getSaveCheck()
		{
			return ib_save;
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if (ib_retrieve) return;

			// Only an ename change needs a lookup; edits to other columns just mark the row below.
			if (e.ColumnName == "ename")
			{
				string ls_sql = "";

				ls_sql = " select ";
				ls_sql = ls_sql + "		eClass ";
				ls_sql = ls_sql + "	from ";
				ls_sql = ls_sql + "		employTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + " where ";
				ls_sql = ls_sql + "		eno = ?";
				ls_sql = ls_sql + "		and noteid = ?";

				int li_eclass = 0;


				if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();

				oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			
				try
				{
					// e.Data is the new cell text, the chosen employee number. A null scalar
					// converts to 0, and an exception leaves li_eclass at 0, so an employee not
					// found sets eclass to 0.
					oleDbCommand1.Parameters.Add("eno", System.Convert.ToDouble(e.Data));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					li_eclass = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar());
				}
				catch(Exception ex)
				{
				  string last_err = ex.Message;
				}

				oleDbCommand1.Dispose();

				oleDbConnection1.Close();

				dw_list.SetItemDouble(e.RowNumber, "eclass", li_eclass);
			}

			if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") != "I") 
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
		}

		/// <summary>
		/// The correction button saves through updateNote.
		/// </summary>
		private void buttonUpdate_Click(object sender, System.EventArgs e)
		{
			this.updateNote();
		}

		private void updateNote()
		{

			
			string	ls_sql;
			string	ls_date;
			string	ls_empty = "";
			
			int li_tranData = 0;
			int li_year;
			int li_i;
			int li_count;

			string ls_noteNo = "0";
			string ls_cashtable_n_jesudanginsert = "0";
			string ls_cashtable_n_jikchaekinsert = "0";
			string ls_cashtable_n_retireMoneyinsert = "0";

			// Commits the cell being edited, so its value and the U flag set by ItemChanged are
			// seen by both passes.
			dw_list.AcceptText();

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();


			for (li_i = 1 ; li_i < dw_list.RowCount + 1 ;li_i ++)
			{
				if (dw_list.GetItemString(li_i, "row_status") == "I")
				{
					// New rows need a date and an employee; these checks return before any write.
					if (dw_list.IsItemNull(li_i, "paydate") == true)
					{
						MessageBox.Show("일자를 입력하지않은 내역이 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}

					if (dw_list.IsItemNull(li_i, "ename") == true)
					{
						MessageBox.Show("이름을 선택하지않은 내역이 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}

					li_tranData ++;
				}
				
				if (dw_list.GetItemString(li_i, "row_status") == "U")
				{
					ls_date = dw_list.GetItemString(li_i, "payDate");

					// Dates on edited rows must be exactly eight characters, contain no space and
					// parse as an integer. "20240325" passes, while "2024/3/25" fails on length.
					// The parsed number itself is not range-checked.
					if (ls_date.Length != 8)
					{
						MessageBox.Show("[" + dw_list.GetItemString(li_i, "noteMemo") + "] 자료의 일자를 확인후 다시 저장을 해주십시오." + "\r\n\r\n"
							+"예1) 2005 년 1 월 6 일 : 2005/01/06" + "\r\n"
							+"예2) 2005 년 10 월 6 일 : 2005/10/06" + "\r\n"
							+"예3) 2005 년 12 월 20 일 : 2005/12/20", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						oleDbConnection1.Close();
						return;
					}
					else if (ls_date.IndexOf(" ") > - 1)
					{
						MessageBox.Show("[" + dw_list.GetItemString(li_i, "noteMemo") + "] 자료의 일자를 확인후 다시 저장을 해주십시오." + "\r\n\r\n"
							+"예1) 2005 년 1 월 6 일 : 2005/01/06" + "\r\n"
							+"예2) 2005 년 10 월 6 일 : 2005/10/06" + "\r\n"
							+"예3) 2005 년 12 월 20 일 : 2005/12/20", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						oleDbConnection1.Close();
						return;
					}

					try
					{
						li_year = System.Convert.ToInt32(ls_date);
					} 
					catch (System.Exception ex)
					{
						string last_err = ex.Message;
						MessageBox.Show("[" + dw_list.GetItemString(li_i, "noteMemo") + "] 자료의 일자를 확인후 다시 저장을 해주십시오." + "\r\n\r\n"
							+"예1) 2005 년 1 월 6 일 : 2005/01/06" + "\r\n"
							+"예2) 2005 년 10 월 6 일 : 2005/10/06" + "\r\n"
							+"예3) 2005 년 12 월 20 일 : 2005/12/20", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

						oleDbConnection1.Close();
						return;
					}

					li_tranData ++;

					// payNo must be at least 1, because the update below writes it back to
					// payTable.
					if (dw_list.GetItemDouble(li_i, "payNo") < 1) 
					{
						MessageBox.Show("봉급대장 번호에 0 보다 큰 숫자를 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						oleDbConnection1.Close();
						return;
					}


					// Counts other payTable rows, those with a different payIndex, that already
					// use this payNo for the same noteid.
					ls_sql = " select ";
					ls_sql = ls_sql + "		count(payNo) ";
					ls_sql = ls_sql + "	from ";
					ls_sql = ls_sql + "		payTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "	where ";
					ls_sql = ls_sql + "		payNo = " + dw_list.GetItemDouble(li_i, "payNo").ToString();
					ls_sql = ls_sql + "		and payIndex <> " + dw_list.GetItemDouble(li_i, "payIndex").ToString();
					ls_sql = ls_sql + "		and noteid = ?";


					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					li_count = -1;

					try
					{
						li_count = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception ex)
					{
						string last_err = ex.Message;
						li_count = -1; 
					}

					oleDbCommand1.Dispose();
				}

			}

			if (li_tranData == 0)
			{
				MessageBox.Show("내용이 정정된 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}							


			// The selected combo year limits the proof-number scan for new notes to that year.
			int li_year2 = comboBoxYear.SelectedIndex + 2005;
			string ls_n_Date;
			string ls_nProof;
			int li_MaxnProof;
			int li_lastInt;
			int li_n_lastInt;
			string ls_minus;
			string ls_dataType;
			string ls_printDate;

			string ls_payNo = "0";
			int li_payNo = 0;


			ls_noteNo = "0";

			String ls_Evaluate;
			String ls_Evaluate2;
			String ls_Evaluate_o;
			String ls_Evaluate2_o;
			int li_money;
			int li_oney;

			ls_Evaluate = "Evaluate('compute_paytotal'," + dw_list.CurrentRow.ToString() +")";						//지급합계 기준
			ls_Evaluate2 = "Evaluate('compute_realpay'," + dw_list.CurrentRow.ToString() +")";						//실지급액 기준
			ls_Evaluate_o = "Evaluate('o_base'," + dw_list.CurrentRow.ToString() +")";								//원 지급합계 기준
			ls_Evaluate2_o = "Evaluate('o_realmoney'," + dw_list.CurrentRow.ToString() +")";						//원 실지급액 기준

			// These figures use the current row. li_money is recomputed for each row inside the
			// loop, and li_oney for each U row, before either is used.
			li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate).ToString());
			if (radioButton2.Checked == true) li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate2).ToString());
			li_oney = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate).ToString());
			if (radioButton2.Checked == true) li_oney = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate2).ToString());

			for (li_i = 1 ; li_i < dw_list.RowCount + 1 ;li_i ++)
			{
				// Per-row amount on the basis chosen by radioButton1 or radioButton2.
				ls_Evaluate = "Evaluate('compute_paytotal'," + li_i.ToString() +")";						//지급합계 기준
				ls_Evaluate2 = "Evaluate('compute_realpay'," + li_i.ToString() +")";						//실지급액 기준

				li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate).ToString());
				if (radioButton2.Checked == true) li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate2).ToString());

				if (dw_list.GetItemString(li_i, "row_status") == "I")
				{
					//새로운 지출결의서를 만들어줌

					ls_sql = " select ";
					ls_sql = ls_sql + "		max(noteNo) ";
					ls_sql = ls_sql + " from ";
					ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "	where ";
					ls_sql = ls_sql + "		noteid = ?";



					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						ls_noteNo = oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
						string last_err = ex.Message;
						ls_noteNo = "0";
					}

					oleDbCommand1.Dispose();

					// max(noteNo) returns DBNull when noteData has no rows for this noteid, and
					// its ToString is "", which is treated as 0. The new note's noteOrder is ten
					// times the next number: a maximum of 41 gives 420.
					if (ls_noteNo == "") ls_noteNo = "0";
					li_MaxnProof = (System.Convert.ToInt32(ls_noteNo) + 1) * 10;


					// Collects every proof number on dataType '2' notes of the selected year, to
					// find the largest one.
					ls_sql = " select ";
					ls_sql = ls_sql + "		proofno ";
					ls_sql = ls_sql + "	from ";
					ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "	where ";
					ls_sql = ls_sql + "		dataType = '2'";
					ls_sql = ls_sql + "		and noteDateYear = '" + li_year2.ToString() + "'";
					ls_sql = ls_sql + "		and noteid = ?";



					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					OleDbDataReader oleDbProofNoReader;  
					oleDbProofNoReader = oleDbCommand1.ExecuteReader();

					int li_temp;
					int li_proof;

					li_temp = 0;
					li_proof = 0;

					ls_nProof = "0";

					while (oleDbProofNoReader.Read()) 
					{
						ls_empty = oleDbProofNoReader.GetString(0);
						// A longer string counts as larger without parsing. Equal or shorter
						// strings are compared as integers. When either is not numeric, only an
						// equal-length string that sorts higher replaces the current maximum.
						// Example: "9", then "12", then "2403-7" ends at "2403-7".
						if (ls_empty.Length > ls_nProof.Length)
						{
							ls_nProof = ls_empty;
						}
						else
						{
							try
							{
								li_temp = System.Convert.ToInt32(ls_empty);										//현재 지출 결의서 번호
								li_proof  = System.Convert.ToInt32(ls_nProof);											//현재 가장큰 지출 결의서 번호

								if (li_temp > li_proof) ls_nProof = ls_empty;
							}
							catch
							{
								if (ls_empty.Length == ls_nProof.Length && ls_empty.CompareTo(ls_nProof) > 0) ls_nProof = ls_empty;
							}
						}
					}

					oleDbProofNoReader.Close();
					oleDbCommand1.Dispose();





					// A dash after the first character marks a prefix-dash-sequence number. The
					// digits after the first dash are incremented and prefixed with the two-digit
					// year and month from the clock, not from the pay date. Example: a maximum of
					// "2403-7" while the clock reads April 2024 gives "2404-8".
					if (ls_nProof.IndexOf("-") > 0) 
					{
						li_lastInt = ls_nProof.Length;
						li_n_lastInt = ls_nProof.IndexOf("-");
						try
						{
							li_proof = System.Convert.ToInt32(ls_nProof.Substring(li_n_lastInt + 1, li_lastInt - li_n_lastInt - 1));
						}
						catch
						{
							// If the part after the dash does not parse, a warning is shown, and
							// li_proof keeps the value the scan left in it before being
							// incremented.
							MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						li_proof ++;

						ls_n_Date = System.DateTime.Now.Year.ToString().Substring(2,2);
						if (System.DateTime.Now.Month < 10) ls_n_Date = ls_n_Date + "0" + System.DateTime.Now.Month.ToString();
						else ls_n_Date = ls_n_Date + System.DateTime.Now.Month.ToString();

						ls_n_Date = ls_n_Date + "-" + li_proof.ToString();
					}
					else
					{
						// Without a dash the whole proof number is parsed and incremented: "15"
						// gives "16", and a year with no proof numbers starts from "0" and gives
						// "1".
						try
						{
							li_proof = System.Convert.ToInt32(ls_nProof);
						}
						catch
						{
							MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						li_proof ++;
						ls_n_Date = li_proof.ToString();
					}



					// Fixed values for pay vouchers created here: minus N, dataType '2' (the type
					// the proof scan and the copy lookups filter on) and the printDate text.
					// Further down come noteType 20, readyBudget N and sCode 111.
					ls_minus = "N";
					ls_dataType = "2";
					ls_printDate = "지출 결의서";


					ls_sql = " insert ";
					ls_sql = ls_sql + "	into noteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
					ls_sql = ls_sql + "	values ";
					ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";



					// OleDb binds ? placeholders by position, not by name, so the Add calls must
					// follow the column list order. paydate is sliced as yyyyMMdd into year, month
					// and day.
					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteDateYear", dw_list.GetItemString(li_i, "paydate").Substring(0,4));
					oleDbCommand1.Parameters.Add("noteDateMonth", dw_list.GetItemString(li_i, "paydate").Substring(4,2));
					oleDbCommand1.Parameters.Add("noteDateDay", dw_list.GetItemString(li_i, "paydate").Substring(6,2));
					oleDbCommand1.Parameters.Add("noteMemo", "봉급 지출");
					oleDbCommand1.Parameters.Add("sCode", "111");
					oleDbCommand1.Parameters.Add("proofNo", ls_n_Date);
					// The voucher amount here is pay plus payplus, whichever basis radio button is
					// checked.
					oleDbCommand1.Parameters.Add("noteMoney", dw_list.GetItemDouble(li_i, "pay") + dw_list.GetItemDouble(li_i, "payplus"));
				    oleDbCommand1.Parameters.Add("minus", ls_minus);
					oleDbCommand1.Parameters.Add("dataType", ls_dataType);
					oleDbCommand1.Parameters.Add("printDate", ls_printDate);

					ls_empty = "20";
					oleDbCommand1.Parameters.Add("noteType", System.Convert.ToInt32(ls_empty));
					oleDbCommand1.Parameters.Add("readyBudget", "N");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("noteOrder", li_MaxnProof.ToString());

				
					try
					{
						// A failed insert is shown in a message, and the statements below still
						// run.
						oleDbCommand1.ExecuteNonQuery();
					}
					catch(System.Exception ex)
					{
						MessageBox.Show(ex.Message);
					}

					oleDbCommand1.Dispose();


					ls_noteNo = "0";
					ls_payNo = "0";
					li_payNo = 0;


					ls_sql = " select ";
					ls_sql = ls_sql + "		max(noteNo) ";
					ls_sql = ls_sql + "	from ";
					ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "	where ";
					ls_sql = ls_sql + "		noteid = ?";



					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						// The new note's number is taken as the highest noteNo for this noteid,
						// read right after the insert.
						ls_noteNo = oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception ex)
					{
						string last_err = ex.Message;
						ls_noteNo = "0";
					}

					oleDbCommand1.Dispose();



					ls_sql = " select ";
					ls_sql = ls_sql + "		max (payNo) ";
					ls_sql = ls_sql + "	from ";
					ls_sql = ls_sql + "		payTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + " where ";
					ls_sql = ls_sql + "		noteid = ?";

	               
					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						// payNo for the new row is the highest existing payNo plus one. With no
						// rows the empty result fails to convert, the catch gives 0, and the row
						// gets 1.
						li_payNo = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception ex)
					{
						string last_err = ex.Message;
						li_payNo = 0;
					}

					oleDbCommand1.Dispose();

					li_payNo ++;

					ls_payNo = li_payNo.ToString();


					// The insert names thirteen columns and adds thirteen parameters. By position,
					// the last one fills retireMoney even though it is named noteid.
					ls_sql = " insert ";
					ls_sql = ls_sql + "		into payTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "		(payNo, payDate, eName, eClass, pay, payPlus, ";
					ls_sql = ls_sql + "		minus1, minus2, minus3, minus4, cashTableNoteNo, noteid, retireMoney) ";
					ls_sql = ls_sql + "	values ";
					ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ";
					ls_sql = ls_sql + "		?, ?, ?, ?, ?, ?, ?) ";


					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("payNo", ls_payNo);
					oleDbCommand1.Parameters.Add("payDate", dw_list.GetItemString(li_i, "paydate"));
					oleDbCommand1.Parameters.Add("eName", dw_list.GetItemDouble(li_i, "ename"));
					oleDbCommand1.Parameters.Add("eClass", dw_list.GetItemDouble(li_i, "eclass"));
					oleDbCommand1.Parameters.Add("pay", dw_list.GetItemDouble(li_i, "pay"));
					oleDbCommand1.Parameters.Add("payPlus", dw_list.GetItemDouble(li_i, "payplus"));
					oleDbCommand1.Parameters.Add("minus1", dw_list.GetItemDouble(li_i, "minus1"));
					oleDbCommand1.Parameters.Add("minus2", dw_list.GetItemDouble(li_i, "minus2"));
					oleDbCommand1.Parameters.Add("minus3", dw_list.GetItemDouble(li_i, "minus3"));
					oleDbCommand1.Parameters.Add("minus4", dw_list.GetItemDouble(li_i, "minus4"));
					oleDbCommand1.Parameters.Add("cashTableNoteNo", ls_noteNo);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("noteid", dw_list.GetItemDouble(li_i, "retiremoney"));
					

					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();

				
					
				}

				else if (dw_list.GetItemString(li_i, "row_status") == "U")
				{
					// For an edited row the linked note numbers come from the row itself, and no
					// new note is created.
					ls_noteNo = dw_list.GetItemDouble(li_i, "cashtablenoteno").ToString();		//기본 정보입력
					ls_cashtable_n_jesudanginsert = dw_list.GetItemDouble(li_i, "n_jesudang").ToString();
					ls_cashtable_n_jikchaekinsert = dw_list.GetItemDouble(li_i, "n_jikchaek").ToString();
					ls_cashtable_n_retireMoneyinsert = dw_list.GetItemDouble(li_i, "n_retiremoney").ToString();

					ls_Evaluate = "Evaluate('compute_paytotal'," + li_i.ToString() +")";								//지급합계 기준
					ls_Evaluate2 = "Evaluate('compute_realpay'," + li_i.ToString() +")";								//실지급액 기준

					li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate).ToString());
					if (radioButton2.Checked == true) li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate2).ToString());

					try
					{
						// compute_base_o and compute_realmoney_o evaluate the loaded amounts. If
						// Describe returns text that does not convert, the message is shown and
						// li_oney keeps its earlier value.
						ls_Evaluate_o = "Evaluate('compute_base_o'," + li_i.ToString() +")";								//지급합계 기준
						ls_Evaluate2_o = "Evaluate('compute_realmoney_o'," + li_i.ToString() +")";						//실지급액 기준

						li_oney = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate_o).ToString());
						if (radioButton2.Checked == true) li_oney = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate2_o).ToString());
					}
					catch(Exception ex)																				//원 데이타가 없을경우
					{					
						MessageBox.Show(ex.Message);
					}

					//이미 연동되어있는 현금출납부에 있던 금액에서 현재 금액을 뺸 만큼 더해줌

					li_tranData = li_money - li_oney;										//늘어난만큼 현금출납부도 늘린다.




					// The main delta starts as the new total minus the loaded total. Changes in
					// payplus and plus6 that belong to their own linked notes are then taken back
					// out of it. Example on the net-pay basis: 2,000,000 loaded and 2,100,000 now,
					// because payplus rose from 300,000 to 400,000. The delta of 100,000 plus
					// 300,000 minus 400,000 leaves 0 for the main note, and the payplus note gets
					// +100,000 further down.
					if (ls_cashtable_n_jesudanginsert != "0" && ls_cashtable_n_jesudanginsert != "")
						li_tranData  = li_tranData + System.Convert.ToInt32(dw_list.GetItemDouble(li_i, "o_payplus")) - System.Convert.ToInt32(dw_list.GetItemDouble(li_i, "payplus"));
					if (ls_cashtable_n_jikchaekinsert != "0" && ls_cashtable_n_jikchaekinsert != "")
						li_tranData  = li_tranData + System.Convert.ToInt32(dw_list.GetItemDouble(li_i, "o_plus6")) - System.Convert.ToInt32(dw_list.GetItemDouble(li_i, "plus6"));

					
					//현금출납부 급여대장과 연동해줌 (연동을 끊지 않을 경우)

					if (this.radioButtonWithCashManager.Checked == true)
					{

						//급여 항목을 정정함

						ls_sql = " update ";
						// The delta is added, so lowered pay shrinks the note. The balance is then
						// read back, and the note is deleted once it is below 1, the same rule as
						// in buttonDelete_Click.
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	set ";
						ls_sql = ls_sql + "		noteMoney = noteMoney + " + li_tranData.ToString();
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteNo = " + ls_noteNo;
						ls_sql = ls_sql + "		and noteid = ?";

		
						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();

						//현재 데이타의 금액이 0 이하인지 알아낸다.

						ls_sql = " select ";
						ls_sql = ls_sql + "		noteMoney ";
						ls_sql = ls_sql + "	from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteNo = " + ls_noteNo;
						ls_sql = ls_sql + "		and noteid = ?";

		
						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						// From here li_tranData holds the balance read back, not the delta. A
						// missing row or failed read gives 0.
						li_tranData = 0;
						try
						{
							li_tranData = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
						}
						catch(Exception ex)
						{
							string last_err = ex.Message;
							li_tranData = 0; 
						}

						oleDbCommand1.Dispose();

						if (li_tranData < 1) 
						{
							ls_sql = " delete ";
							ls_sql = ls_sql + "		from noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteNo = " + ls_noteNo;
							ls_sql = ls_sql + "		and noteid = ?";
		
							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.ExecuteNonQuery();
							oleDbCommand1.Dispose();
						}




						// Each item note moves by its own item's change, new minus loaded: payplus
						// of 400,000 against o_payplus of 300,000 adds 100,000. A lowered item
						// subtracts, and the note is removed once its balance drops below 1.
						li_tranData = System.Convert.ToInt32(dw_list.GetItemDouble(li_i, "payplus") - dw_list.GetItemDouble(li_i, "o_payplus"));





						ls_sql = " update ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	set ";
						ls_sql = ls_sql + "		noteMoney = noteMoney + " + li_tranData.ToString();
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteNo = " + ls_cashtable_n_jesudanginsert;
						ls_sql = ls_sql + "		and noteid = ?";
		
						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();

						//현재 데이타의 금액이 0 이하인지 알아낸다.

						ls_sql = " select ";
						ls_sql = ls_sql + "		noteMoney ";
						ls_sql = ls_sql + "	from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteNo = " + ls_cashtable_n_jesudanginsert;
						ls_sql = ls_sql + "		and noteid = ?";

		
						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						li_tranData = 0;
						try
						{
							li_tranData = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
						}
						catch(Exception ex)
						{
							string last_err = ex.Message;
							li_tranData = 0;
						}

						oleDbCommand1.Dispose();

						if (li_tranData < 1) 
						{
							ls_sql = " delete ";
							ls_sql = ls_sql + "		from noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteNo = " + ls_cashtable_n_jesudanginsert;
							ls_sql = ls_sql + "		and noteid = ?";
		
							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.ExecuteNonQuery();
							oleDbCommand1.Dispose();
						}

						// The same for plus6 against o_plus6 on the n_jikchaek note.
						li_tranData = System.Convert.ToInt32(dw_list.GetItemDouble(li_i, "plus6") - dw_list.GetItemDouble(li_i, "o_plus6"));


						ls_sql = " update ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	set ";
						ls_sql = ls_sql + "		noteMoney = noteMoney + " + li_tranData.ToString();
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteNo = " + ls_cashtable_n_jikchaekinsert;
						ls_sql = ls_sql + "		and noteid = ?";
		
						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();

						//현재 데이타의 금액이 0 이하인지 알아낸다.

						ls_sql = " select ";
						ls_sql = ls_sql + "		noteMoney ";
						ls_sql = ls_sql + "	from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteNo = " + ls_cashtable_n_jikchaekinsert;
						ls_sql = ls_sql + "		and noteid = ?";

		
						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						li_tranData = 0;
						try
						{
							li_tranData = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
						}
						catch(Exception ex)
						{
							string last_err = ex.Message;
							li_tranData = 0;
						}

						oleDbCommand1.Dispose();

						if (li_tranData < 1) 
						{
							ls_sql = " delete ";
							ls_sql = ls_sql + "		from noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteNo = " + ls_cashtable_n_jikchaekinsert;
							ls_sql = ls_sql + "		and noteid = ?";
		
							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.ExecuteNonQuery();
							oleDbCommand1.Dispose();
						}



						// The same for retiremoney against o_retiremoney on the n_retiremoney
						// note. retiremoney never entered the main note's delta.
						li_tranData = System.Convert.ToInt32(dw_list.GetItemDouble(li_i, "retiremoney") - dw_list.GetItemDouble(li_i, "o_retiremoney"));


						ls_sql = " update ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	set ";
						ls_sql = ls_sql + "		noteMoney = noteMoney + " + li_tranData.ToString();
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteNo = " + ls_cashtable_n_retireMoneyinsert;
						ls_sql = ls_sql + "		and noteid = ?";
		
						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();

						//현재 데이타의 금액이 0 이하인지 알아낸다.

						ls_sql = " select ";
						ls_sql = ls_sql + "		noteMoney ";
						ls_sql = ls_sql + "	from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteNo = " + ls_cashtable_n_retireMoneyinsert;
						ls_sql = ls_sql + "		and noteid = ?";

		
						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						li_tranData = 0;
						try
						{
							li_tranData = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
						}
						catch(Exception ex)
						{
							string last_err = ex.Message;
							li_tranData = 0;
						}

						oleDbCommand1.Dispose();

						if (li_tranData < 1) 
						{
							ls_sql = " delete ";
							ls_sql = ls_sql + "		from noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteNo = " + ls_cashtable_n_retireMoneyinsert;
							ls_sql = ls_sql + "		and noteid = ?";
		
							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.ExecuteNonQuery();
							oleDbCommand1.Dispose();
						}
					}



					// The payTable row is rewritten in full, keyed by payIndex, so an edited payNo
					// and payDate replace the stored ones.
					ls_sql = " update ";
					ls_sql = ls_sql + "		payTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "	set ";
					ls_sql = ls_sql + "		payNo = ?, ";
					ls_sql = ls_sql + "		payDate = ?, ";
					ls_sql = ls_sql + "		eName = ?, ";
					ls_sql = ls_sql + "		eClass = ?, ";
					ls_sql = ls_sql + "		pay = ?, ";
					ls_sql = ls_sql + "		payPlus = ?, ";
					ls_sql = ls_sql + "		minus1 = ?, ";
					ls_sql = ls_sql + "		minus2 = ?, ";
					ls_sql = ls_sql + "		minus3 = ?, ";
					ls_sql = ls_sql + "		minus4 = ?, ";

					// The c_minus placeholders and their parameters are added under the same
					// condition, so the positional counts stay equal: 21 placeholders in the basic
					// layout and 25 in the expanded one.
					if (radioButtonExpandType.Checked)
					{
						ls_sql = ls_sql + "		c_minus1 = ?, ";
						ls_sql = ls_sql + "		c_minus2 = ?, ";
						ls_sql = ls_sql + "		c_minus3 = ?, ";
						ls_sql = ls_sql + "		c_minus4 = ?, ";
					}


					ls_sql = ls_sql + "		retireMoney = ?, ";
					ls_sql = ls_sql + "		plus2 = ?, ";
					ls_sql = ls_sql + "		plus3 = ?, ";
					ls_sql = ls_sql + "		plus4 = ?, ";
					ls_sql = ls_sql + "		minus5 = ?, ";
					ls_sql = ls_sql + "		minus6 = ?, ";
					ls_sql = ls_sql + "		minus7 = ?, ";
					ls_sql = ls_sql + "		plus5 = ?, ";
					ls_sql = ls_sql + "		plus6 = ? ";

					ls_sql = ls_sql + "	where ";
					ls_sql = ls_sql + "		payIndex = ?";
					ls_sql = ls_sql + "		and noteid = ? ";          
		
		
					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);

					// Parameters are added in exactly the order of the SET list, then payIndex and
					// noteid for the WHERE clause.
					oleDbCommand1.Parameters.Add("payNo", dw_list.GetItemDouble(li_i, "payNo"));
					oleDbCommand1.Parameters.Add("payDate", dw_list.GetItemString(li_i, "payDate"));
					oleDbCommand1.Parameters.Add("eName", dw_list.GetItemDouble(li_i, "eName"));
					oleDbCommand1.Parameters.Add("eClass", dw_list.GetItemDouble(li_i, "eClass"));
					oleDbCommand1.Parameters.Add("pay", dw_list.GetItemDouble(li_i, "pay"));
					oleDbCommand1.Parameters.Add("payPlus", dw_list.GetItemDouble(li_i, "payPlus"));
					oleDbCommand1.Parameters.Add("minus1", dw_list.GetItemDouble(li_i, "minus1"));
					oleDbCommand1.Parameters.Add("minus2", dw_list.GetItemDouble(li_i, "minus2"));
					oleDbCommand1.Parameters.Add("minus3", dw_list.GetItemDouble(li_i, "minus3"));
					oleDbCommand1.Parameters.Add("minus4", dw_list.GetItemDouble(li_i, "minus4"));

					if (radioButtonExpandType.Checked)
					{
						oleDbCommand1.Parameters.Add("c_minus1", dw_list.GetItemDouble(li_i, "c_minus1"));
						oleDbCommand1.Parameters.Add("c_minus2", dw_list.GetItemDouble(li_i, "c_minus2"));
						oleDbCommand1.Parameters.Add("c_minus3", dw_list.GetItemDouble(li_i, "c_minus3"));
						oleDbCommand1.Parameters.Add("c_minus4", dw_list.GetItemDouble(li_i, "c_minus4"));
					}

					oleDbCommand1.Parameters.Add("retireMoney", dw_list.GetItemDouble(li_i, "retireMoney"));
					oleDbCommand1.Parameters.Add("plus2", dw_list.GetItemDouble(li_i, "plus2"));
					oleDbCommand1.Parameters.Add("plus3", dw_list.GetItemDouble(li_i, "plus3"));

					oleDbCommand1.Parameters.Add("plus4", dw_list.GetItemDouble(li_i, "plus4"));
					oleDbCommand1.Parameters.Add("minus5", dw_list.GetItemDouble(li_i, "minus5"));
					oleDbCommand1.Parameters.Add("minus6", dw_list.GetItemDouble(li_i, "minus6"));
					oleDbCommand1.Parameters.Add("minus7", dw_list.GetItemDouble(li_i, "minus7"));

					oleDbCommand1.Parameters.Add("plus5", dw_list.GetItemDouble(li_i, "plus5"));
					oleDbCommand1.Parameters.Add("plus6", dw_list.GetItemDouble(li_i, "plus6"));

					oleDbCommand1.Parameters.Add("payIndex", dw_list.GetItemDouble(li_i, "payIndex"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						// A failed update is reported, and the loop moves on to the next row.
						oleDbCommand1.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						string last_err = ex.Message;
						MessageBox.Show(ex.Message);
					}

					oleDbCommand1.Dispose();
				}
			}

			// Closes before readDw reloads the grid. The reload makes the saved values the new o_
			// baseline for the next correction.
			oleDbConnection1.Close();

			this.readDw();
			MessageBox.Show("현재 내용을 저장하였습니다."
				+ "\r\n\r\n"
				+ "봉급 대장에서 금액을 조정하면 현금 출납부의 급여 지출 금액이 함께 조정됩니다."
				+ "\r\n\r\n"
				+ "지출 결의서를 이미 인쇄하셨다면 새로 인쇄해주십시오."
				, FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

			((FormZalveNixMain)(this.MdiParent ?? this.Owner.MdiParent)).reloadCashByPay();

			ib_save = true;
		}

		/// <summary>
		/// Opens FormPrint for the selected period after warning about unsaved edits. The print
		/// DataWindow depends on the layout and on whether the row count is a multiple of 11. With
		/// 22 rows dw_printPayList2 (or dw_printPayList2_expand) is used; with 23 rows
		/// dw_printPayList (or dw_printPayList_expand) is used.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{

			int jj_year;
			int jj_month;

			jj_year = comboBoxYear.SelectedIndex + 2005;
			jj_month = comboBoxMonth.SelectedIndex;

			string ls_month;

			ls_month = jj_year.ToString();

			// ModifiedCount counts rows changed since readDw's ResetUpdateStatus. No cancels the
			// print; Yes goes on without saving.
			if (dw_list.ModifiedCount > 0)
			{
				if(MessageBox.Show("정정된 내용이 있습니다."
					+ "\r\n\r\n"
					+"프린터를 하기전에 우선 저장을하셔야합니다."
					+ "\r\n\r\n"
					+"정정된 내용을 적용하지않고 프린트하시겠습니까 ?", FormZalveNixMain.is_ezTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.No)
				{
					return;
				}
			}

			// The same period string as readDw: "2024" for the whole year or "202403" for a single
			// month.
			if (jj_month > 0) 
			{
				if (jj_month < 10) ls_month = ls_month + "0" + jj_month.ToString();
				else ls_month = ls_month + jj_month.ToString();
			}


			if (this.radioButtonExpandType.Checked == true)
			{
				if (dw_list.RowCount % 11 == 0)
				{
					FormPrint formPrint = new FormPrint("봉급대장", "dw_printPayList2_expand", ls_month, "봉급대장 출력");

					formPrint.ShowDialog();
				}
				else
				{
					FormPrint formPrint = new FormPrint("봉급대장", "dw_printPayList_expand", ls_month, "봉급대장 출력");

					formPrint.ShowDialog();
				}
			}
			else
			{
				if (dw_list.RowCount % 11 == 0)
				{
					FormPrint formPrint = new FormPrint("봉급대장", "dw_printPayList2", ls_month, "봉급대장 출력");

					formPrint.ShowDialog();
				}
				else
				{
					FormPrint formPrint = new FormPrint("봉급대장", "dw_printPayList", ls_month, "봉급대장 출력");

					formPrint.ShowDialog();
				}
			}
		}		

		/// <summary>
		/// Sets the period for batch work: year 2024 becomes index 19, and month 0 selects the
		/// whole year. Each assignment that changes an index reloads the grid through the combo's
		/// SelectedIndexChanged handler.
		/// </summary>
		public void batchData(int ai_year, int ai_month)
		{
			comboBoxYear.SelectedIndex = ai_year - 2005;
			comboBoxMonth.SelectedIndex = ai_month;
		}

		/// <summary>
		/// Prints the selected period through FormPrint.batchPrint with the basic dw_printPayList
		/// layout, whatever the layout radio button or row count, and disposes the FormPrint
		/// afterwards.
		/// </summary>
		public void batchPrint()
		{

			int jj_year;
			int	jj_month;

			jj_year = comboBoxYear.SelectedIndex + 2005;
			jj_month = comboBoxMonth.SelectedIndex;

			string ls_month;

			ls_month = jj_year.ToString();

			if (jj_month > 0) 
			{
				if (jj_month < 10) ls_month = ls_month + "0" + jj_month.ToString();
				else ls_month = ls_month + jj_month.ToString();
			}


			FormPrint formPrint= new FormPrint("봉급대장", "dw_printPayList", ls_month, "봉급대장 출력");
			formPrint.batchPrint();
			formPrint.Dispose();
		}

		/// <summary>
		/// Builds the same FormPrint as batchPrint, asks it for its page count, and disposes it
		/// before returning that count.
		/// </summary>
		public int getPrintPages()
		{

			int jj_year;
			int	jj_month;

			jj_year = comboBoxYear.SelectedIndex + 2005;
			jj_month = comboBoxMonth.SelectedIndex;

			string ls_month;

			ls_month = jj_year.ToString();

			if (jj_month > 0) 
			{
				if (jj_month < 10) ls_month = ls_month + "0" + jj_month.ToString();
				else ls_month = ls_month + jj_month.ToString();
			}

			FormPrint formPrint= new FormPrint("봉급대장", "dw_printPayList", ls_month, "봉급대장 출력");


			int li_re;

			li_re = formPrint.getPrintPages();

			formPrint.Dispose();

			return li_re;
		}

		private void buttonRetireCalcul_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sets the grid's zoom to 80 percent through a DataWindow Modify expression.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			dw_list.Modify("datawindow.zoom = '80'");
		}

		/// <summary>
		/// Copies every row of the shown month into another month as new payTable rows, and can
		/// also create or extend cash-book notes for each pay date. Rows with the same target date
		/// share notes. The first row creates a note for each sCode (111 for main pay, 113, 122 and
		/// 114 for the three items), and later rows find it by date and sCode and add their amount
		/// to it.
		/// </summary>
		private void buttonCopy_Click(object sender, System.EventArgs e)
		{
			// Index 0 is the all-months entry, and copying needs a single source month.
			if (this.comboBoxMonth.SelectedIndex == 0)
			{
                MessageBox.Show("[전체월] 로 선택되어있습니다." + "\r\n\r\n"
					+ "왼쪽에 있는 년/월에서 월을 특정월로 선택해주십시오." , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}


			// SelectedIndex stays -1 until the user picks an entry, because the constructor does
			// not set these two combos.
			if (this.comboBoxCopyYear.SelectedIndex < 0)
			{
                MessageBox.Show("복사할 년도를 선택해주십시오." , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (this.comboBoxCopyMonth.SelectedIndex < 0)
			{
                MessageBox.Show("복사할 월을 선택해주십시오." , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (dw_list.RowCount == 0)
			{
                MessageBox.Show("복사할 내용이 없습니다." , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			int i;
			int jj_temp = 0;

			for(i = 1; i < dw_list.RowCount + 1 ; i ++)
			{
				if (dw_list.GetItemString(i, "row_status") == "I") jj_temp ++;
				if (dw_list.GetItemString(i, "row_status") == "U") jj_temp ++;
			}

			if (jj_temp > 0)
			{
				MessageBox.Show("현재 작성중인 내용을 우선 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			int li_copyYear = comboBoxCopyYear.SelectedIndex + 2005;
			// The copy month list has no all-months entry, so the month is the index plus one:
			// index 4 gives 5, padded to "05".
			int li_copymonth = comboBoxCopyMonth.SelectedIndex + 1;
			
			string ls_cmonth;

			ls_cmonth = li_copymonth.ToString();

			if (ls_cmonth.Length == 1) ls_cmonth = "0" + ls_cmonth;			

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			string ls_sql = "";
			string ls_noteNo = "";

			string ls_tempNo = "0";
			string ls_proof = "";
			string ls_empty = "";
			string ls_n_Date = "";
			string ls_minus = "";
			string ls_dataType = "";
			string ls_printDate = "";
			string ls_nDate = "";

			int li_noteOrder = 0;
			int li_lastInt = 0;
			int li_n_lastInt = 0;
			int li_nMoney;
			double i_money = 0;

			string ls_maxNoteNo = "0";
			int li_maxPayNo = 0;

			string ls_n_jesudang = "0";
			string ls_n_jikchaek = "0";
			string ls_n_retireMoney = "0";

			string ls_cashtable_n_jesudanginsert = "0";
			string ls_cashtable_n_jikchaekinsert = "0";
			string ls_cashtable_n_retireMoneyinsert = "0";
			string ls_cashTableNoteNo = "0";

			// paydate strings are yyyyMMdd, so an ascending sort puts the earliest pay date in row
			// 1, which the note branch uses for the day of the month.
			dw_list.SetSort("paydate a");
			dw_list.Sort();


			string ls_Evaluate;
			string ls_Evaluate2;
			int li_money;

			ls_Evaluate = "Evaluate('compute_paytotal'," + dw_list.CurrentRow.ToString() +")";							//지급합계 기준
			ls_Evaluate2 = "Evaluate('compute_realpay'," + dw_list.CurrentRow.ToString() +")";							//실지급액 기준

			li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate).ToString());
			if (radioButton2.Checked == true) li_money = System.Convert.ToInt32(dw_list.Describe(ls_Evaluate2).ToString());



			bool lb_cash;

			lb_cash = false;

			// Yes takes the branch that creates or extends notes and records their numbers. No
			// inserts plain pay rows with cashTableNoteNo 0.
			if(MessageBox.Show("급여 대장을 복사하면서 현금 출납부도 기존 급여 대장의 생성 원칙에 맞춰 함께 등록하시겠습니까 ?", FormZalveNixMain.is_ezTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				lb_cash = true;
			}
			else
			{
				lb_cash = false;
			}



			

			for(i = 1; i < dw_list.RowCount + 1 ; i ++)
			{
				// The link numbers are reset for each row, so an item without its own note stores
				// 0.
				ls_cashtable_n_jesudanginsert = "0";
				ls_cashtable_n_jikchaekinsert = "0";
				ls_cashtable_n_retireMoneyinsert = "0";
				ls_cashTableNoteNo = "0";

				if (lb_cash)
				{
					ls_n_jesudang = dw_list.GetItemDouble(i, "n_jesudang").ToString();		//기본 정보입력
					ls_n_jikchaek = dw_list.GetItemDouble(i, "n_jikchaek").ToString();
					ls_n_retireMoney = dw_list.GetItemDouble(i, "n_retiremoney").ToString();

					// The target date joins the copy year and month with the day taken from row
					// 1's paydate. Copying to 2024 month 5 with a first paydate of 20240425 gives
					// 20240525 for every row in this branch.
					ls_nDate = li_copyYear.ToString() + ls_cmonth + dw_list.GetItemString(1, "paydate").Substring(6,2);      //가공된 급여 날짜


					//먼저 당일에 봉급 지출결의서가 있는지 찾는다.
					//SCODE가 111(봉급지출) 인 것만 찾는다.


					ls_sql = " select ";
					ls_sql = ls_sql + "		noteNo ";
					ls_sql = ls_sql + "	from ";
					ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + " where ";
					ls_sql = ls_sql + "		dataType = '2' ";
					ls_sql = ls_sql + "		and scode = '111' ";
					ls_sql = ls_sql + "		and noteid = ?";
					// The stored date parts are concatenated in SQL and compared with the
					// eight-character target date, to find an existing main-pay voucher with sCode
					// 111 on that day.
					ls_sql = ls_sql + "		and noteDateYear + noteDateMonth + noteDateDay = ?";


					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("noteDate", ls_nDate);

					try
					{
						// No match gives a null scalar, ToString throws, and the catch stores "",
						// which the next test treats as no voucher.
						ls_tempNo = oleDbCommand1.ExecuteScalar().ToString();
					}
					catch
					{
						ls_tempNo = "";
					}

					oleDbCommand1.Dispose();



					if (ls_tempNo.Trim() == "" || ls_tempNo.Trim() == "0")
					{
						//새로운 지출결의서를 만들어줌

						ls_sql = " select ";
						ls_sql = ls_sql + "		max(noteNo) ";
						ls_sql = ls_sql + " from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteid = ?";



						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

						try
						{
							ls_noteNo = oleDbCommand1.ExecuteScalar().ToString();
						}
						catch(Exception ex)
						{
							string last_err = ex.Message;
							ls_noteNo = "0";
						}

						oleDbCommand1.Dispose();

						if (ls_noteNo == "") ls_noteNo = "0";
						// The same note-order rule as updateNote: ten times one more than the
						// highest noteNo.
						li_noteOrder = (System.Convert.ToInt32(ls_noteNo) + 1) * 10;


						// The proof-number scan and increment match updateNote, but are limited to
						// the target date's year instead of the combo year.
						ls_sql = " select ";
						ls_sql = ls_sql + "		proofno ";
						ls_sql = ls_sql + "	from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		dataType = '2'";
						ls_sql = ls_sql + "		and noteDateYear = ?";
						ls_sql = ls_sql + "		and noteid = ?";



						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteDateYear", ls_nDate.Substring(0, 4));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

						OleDbDataReader oleDbProofNoReader;  
						oleDbProofNoReader = oleDbCommand1.ExecuteReader();

						int li_temp;
						int li_proof;

						li_temp = 0;
						li_proof = 0;

						ls_proof = "0";

						while (oleDbProofNoReader.Read()) 
						{
							ls_empty = oleDbProofNoReader.GetString(0);
							if (ls_empty.Length > ls_proof.Length)
							{
								ls_proof = ls_empty;
							}
							else
							{
								try
								{
									li_temp = System.Convert.ToInt32(ls_empty);										//현재 지출 결의서 번호
									li_proof  = System.Convert.ToInt32(ls_proof);											//현재 가장큰 지출 결의서 번호

									if (li_temp > li_proof) ls_proof = ls_empty;
								}
								catch
								{
									if (ls_empty.Length == ls_proof.Length && ls_empty.CompareTo(ls_proof) > 0) ls_proof = ls_empty;
								}
							}
						}

						oleDbProofNoReader.Close();
						oleDbCommand1.Dispose();


						if (ls_proof.IndexOf("-") > 0) 
						{
							li_lastInt = ls_proof.Length;
							li_n_lastInt = ls_proof.IndexOf("-");
							try
							{
								li_proof = System.Convert.ToInt32(ls_proof.Substring(li_n_lastInt + 1, li_lastInt - li_n_lastInt - 1));
							}
							catch
							{
								MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							li_proof ++;

							ls_n_Date = System.DateTime.Now.Year.ToString().Substring(2,2);
							if (System.DateTime.Now.Month < 10) ls_n_Date = ls_n_Date + "0" + System.DateTime.Now.Month.ToString();
							else ls_n_Date = ls_n_Date + System.DateTime.Now.Month.ToString();

							ls_n_Date = ls_n_Date + "-" + li_proof.ToString();
						}
						else
						{
							try
							{
								li_proof = System.Convert.ToInt32(ls_proof);
							}
							catch
							{
								MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							li_proof ++;
							ls_n_Date = li_proof.ToString();
						}


						// Amount for a new main voucher: the pay total with thousands separators
						// removed, or the net pay under radioButton2. For example "2,300,000"
						// becomes 2300000.
						li_nMoney = System.Convert.ToInt32(dw_list.Describe("Evaluate('compute_paytotal'," + i.ToString() + ")").ToString().Replace(",",""));
						if (radioButton2.Checked == true) 
						{
							i_money = System.Convert.ToDouble(dw_list.Describe("Evaluate('compute_realpay'," + i.ToString() + ")").ToString());
							li_nMoney = System.Convert.ToInt32(i_money);
						}


						// When either item has its own note, the amount switches to net pay
						// whatever the radio choice, and those items are then taken out. Example:
						// net 2,000,000 less payplus 300,000 with n_jesudang linked gives
						// 1,700,000.
						if (ls_n_jesudang != "0" || ls_n_jikchaek != "0")
						{
						    i_money = System.Convert.ToDouble(dw_list.Describe("Evaluate('compute_realpay'," + i.ToString() + ")").ToString());
							li_nMoney = System.Convert.ToInt32(i_money);

							if (ls_n_jesudang != "0") li_nMoney = li_nMoney - System.Convert.ToInt32(dw_list.GetItemDouble(i, "payplus"));
							if (ls_n_jikchaek != "0") li_nMoney = li_nMoney - System.Convert.ToInt32(dw_list.GetItemDouble(i, "plus6"));
						}




						ls_minus = "N";
						ls_dataType = "2";
						ls_printDate = "지출 결의서";


						ls_sql = " insert ";
						ls_sql = ls_sql + "	into noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
						ls_sql = ls_sql + "	values ";
						ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";


						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteDateYear", ls_nDate.Substring(0,4));
						oleDbCommand1.Parameters.Add("noteDateMonth", ls_nDate.Substring(4,2));
						oleDbCommand1.Parameters.Add("noteDateDay", ls_nDate.Substring(6,2));

						// The memo is built from the target date's month and day parts.
						oleDbCommand1.Parameters.Add("noteMemo", ls_nDate.Substring(4,2) + " 월 급여 ( " + ls_nDate.Substring(6,2) + " 일 지급분)");
						oleDbCommand1.Parameters.Add("sCode", "111");
						oleDbCommand1.Parameters.Add("proofNo", ls_n_Date);
						oleDbCommand1.Parameters.Add("noteMoney", li_nMoney);
						oleDbCommand1.Parameters.Add("minus", ls_minus);
						oleDbCommand1.Parameters.Add("dataType", ls_dataType);
						oleDbCommand1.Parameters.Add("printDate", ls_printDate);

						ls_minus = "20";
						oleDbCommand1.Parameters.Add("noteType", System.Convert.ToInt32(ls_minus));
						oleDbCommand1.Parameters.Add("readyBudget", "N");
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("noteOrder", li_noteOrder.ToString());

						try
						{
							oleDbCommand1.ExecuteNonQuery();
						}
						catch(System.Exception ex)
						{
							MessageBox.Show(ex.Message);
						}

						oleDbCommand1.Dispose();



						ls_tempNo = "0";
						ls_maxNoteNo = "0";
						li_maxPayNo = 0;


						ls_sql = " select ";
						ls_sql = ls_sql + "		max(noteNo) ";
						ls_sql = ls_sql + "	from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteid = ?";



						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

						try
						{
							// The highest noteNo right after the insert becomes this row's
							// cashTableNoteNo.
							ls_cashTableNoteNo = oleDbCommand1.ExecuteScalar().ToString();
						}
						catch(Exception ex)
						{
							string last_err = ex.Message;
							ls_cashTableNoteNo = "0";
						}

						oleDbCommand1.Dispose();
					}
					else
					{


						//기존에 만들어진 지출결의서에 금액을 추가해줘야 한다.

						li_nMoney = System.Convert.ToInt32(dw_list.Describe("Evaluate('compute_paytotal'," + i.ToString() + ")").ToString().Replace(",",""));
						// The same amount rule as for a new voucher decides what is added to the
						// existing one.
						if (radioButton2.Checked == true) 
						{
							i_money = System.Convert.ToDouble(dw_list.Describe("Evaluate('compute_realpay'," + i.ToString() + ")").ToString());
							li_nMoney = System.Convert.ToInt32(i_money);
						}


						if (ls_n_jesudang != "0" || ls_n_jikchaek != "0")
						{
						    i_money = System.Convert.ToDouble(dw_list.Describe("Evaluate('compute_realpay'," + i.ToString() + ")").ToString());
							li_nMoney = System.Convert.ToInt32(i_money);

							if (ls_n_jesudang != "0") li_nMoney = li_nMoney - System.Convert.ToInt32(dw_list.GetItemDouble(i, "payplus"));
							if (ls_n_jikchaek != "0") li_nMoney = li_nMoney - System.Convert.ToInt32(dw_list.GetItemDouble(i, "plus6"));
						}



						ls_sql = " update ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + "	set ";
						ls_sql = ls_sql + "		noteMoney = noteMoney + ? ";
						ls_sql = ls_sql + "	where ";
						ls_sql = ls_sql + "		noteNo = " + ls_tempNo;



						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteMoney", li_nMoney);
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();
       

						// The existing voucher becomes this row's cashTableNoteNo, so several
						// copied rows on one date point at the same note.
						ls_cashTableNoteNo = ls_tempNo;
					}

					//제수당 회계건을 생성하거나 제수당이 있으면 금액을 증가시킴

					if (ls_n_jesudang != "0" && dw_list.GetItemDouble(i, "payplus") != 0)
					{
						// Only items that had their own note in the source row and have a nonzero
						// amount get one in the target month. The lookup matches sCode 113 on the
						// same date.
						ls_sql = " select ";
						ls_sql = ls_sql + "		noteNo ";
						ls_sql = ls_sql + "	from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + " where ";
						ls_sql = ls_sql + "		dataType = '2' ";
						ls_sql = ls_sql + "		and scode = '113' ";
						ls_sql = ls_sql + "		and noteid = ?";
						ls_sql = ls_sql + "		and noteDateYear + noteDateMonth + noteDateDay = ?";


						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("noteDate", ls_nDate);

						try
						{
							ls_tempNo = oleDbCommand1.ExecuteScalar().ToString();
						}
						catch
						{
							ls_tempNo = "";
						}

						oleDbCommand1.Dispose();



						if (ls_tempNo.Trim() == "" || ls_tempNo.Trim() == "0")
						{
							//새로운 지출결의서를 만들어줌

							ls_sql = " select ";
							ls_sql = ls_sql + "		max(noteNo) ";
							ls_sql = ls_sql + " from ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		noteid = ?";



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							try
							{
								ls_noteNo = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								string last_err = ex.Message;
								ls_noteNo = "0";
							}

							oleDbCommand1.Dispose();

							if (ls_noteNo == "") ls_noteNo = "0";
							li_noteOrder = (System.Convert.ToInt32(ls_noteNo) + 1) * 10;


							ls_sql = " select ";
							ls_sql = ls_sql + "		proofno ";
							ls_sql = ls_sql + "	from ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		dataType = '2'";
							ls_sql = ls_sql + "		and noteDateYear = ?";
							ls_sql = ls_sql + "		and noteid = ?";



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteDateYear", ls_nDate.Substring(0, 4));
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							OleDbDataReader oleDbProofNoReader;  
							oleDbProofNoReader = oleDbCommand1.ExecuteReader();

							int li_temp;
							int li_proof;

							li_temp = 0;
							li_proof = 0;

							ls_proof = "0";

							while (oleDbProofNoReader.Read()) 
							{
								ls_empty = oleDbProofNoReader.GetString(0);
								if (ls_empty.Length > ls_proof.Length)
								{
									ls_proof = ls_empty;
								}
								else
								{
									try
									{
										li_temp = System.Convert.ToInt32(ls_empty);										//현재 지출 결의서 번호
										li_proof  = System.Convert.ToInt32(ls_proof);											//현재 가장큰 지출 결의서 번호

										if (li_temp > li_proof) ls_proof = ls_empty;
									}
									catch
									{
										if (ls_empty.Length == ls_proof.Length && ls_empty.CompareTo(ls_proof) > 0) ls_proof = ls_empty;
									}
								}
							}

							oleDbProofNoReader.Close();
							oleDbCommand1.Dispose();


							if (ls_proof.IndexOf("-") > 0) 
							{
								li_lastInt = ls_proof.Length;
								li_n_lastInt = ls_proof.IndexOf("-");
								try
								{
									li_proof = System.Convert.ToInt32(ls_proof.Substring(li_n_lastInt + 1, li_lastInt - li_n_lastInt - 1));
								}
								catch
								{
									MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								li_proof ++;

								ls_n_Date = System.DateTime.Now.Year.ToString().Substring(2,2);
								if (System.DateTime.Now.Month < 10) ls_n_Date = ls_n_Date + "0" + System.DateTime.Now.Month.ToString();
								else ls_n_Date = ls_n_Date + System.DateTime.Now.Month.ToString();

								ls_n_Date = ls_n_Date + "-" + li_proof.ToString();
							}
							else
							{
								try
								{
									li_proof = System.Convert.ToInt32(ls_proof);
								}
								catch
								{
									MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								li_proof ++;
								ls_n_Date = li_proof.ToString();
							}


							//현재 지출

							li_nMoney = System.Convert.ToInt32(dw_list.GetItemDouble(i, "payplus"));

							// The voucher for this item carries only the item's amount, here
							// payplus, on the same proof-number rules as the main voucher.
							ls_minus = "N";
							ls_dataType = "2";
							ls_printDate = "지출 결의서";


							ls_sql = " insert ";
							ls_sql = ls_sql + "	into noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
							ls_sql = ls_sql + "	values ";
							ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";


							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteDateYear", ls_nDate.Substring(0,4));
							oleDbCommand1.Parameters.Add("noteDateMonth", ls_nDate.Substring(4,2));
							oleDbCommand1.Parameters.Add("noteDateDay", ls_nDate.Substring(6,2));

							oleDbCommand1.Parameters.Add("noteMemo", "제수당");
							oleDbCommand1.Parameters.Add("sCode", "113");
							oleDbCommand1.Parameters.Add("proofNo", ls_n_Date);
							oleDbCommand1.Parameters.Add("noteMoney", li_nMoney);
							oleDbCommand1.Parameters.Add("minus", ls_minus);
							oleDbCommand1.Parameters.Add("dataType", ls_dataType);
							oleDbCommand1.Parameters.Add("printDate", ls_printDate);

							ls_minus = "20";
							oleDbCommand1.Parameters.Add("noteType", System.Convert.ToInt32(ls_minus));
							oleDbCommand1.Parameters.Add("readyBudget", "N");
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.Parameters.Add("noteOrder", li_noteOrder.ToString());

							try
							{
								oleDbCommand1.ExecuteNonQuery();
							}
							catch(System.Exception ex)
							{
								MessageBox.Show(ex.Message);
							}

							oleDbCommand1.Dispose();

							ls_sql = " select ";
							ls_sql = ls_sql + "		max(noteNo) ";
							ls_sql = ls_sql + "	from ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		noteid = ?";



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							try
							{
								ls_cashtable_n_jesudanginsert = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								string last_err = ex.Message;
								ls_cashtable_n_jesudanginsert = "0";
							}

							oleDbCommand1.Dispose();
						}
						else
						{
							//기존에 만들어진 지출결의서에 금액을 추가해줘야 한다.

							li_nMoney = System.Convert.ToInt32(dw_list.GetItemDouble(i, "payplus"));


							ls_sql = " update ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	set ";
							ls_sql = ls_sql + "		noteMoney = noteMoney + ? ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		noteNo = " + ls_tempNo;



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteMoney", li_nMoney);
							oleDbCommand1.ExecuteNonQuery();
							oleDbCommand1.Dispose();

							ls_cashtable_n_jesudanginsert = ls_tempNo;
						}            
					}



					//직책급 회계건을 생성하거나 직책급이 있으면 금액을 증가시킴

					if (ls_n_jikchaek != "0" && dw_list.GetItemDouble(i, "plus6") != 0)
					{
						// The same find-or-create pattern for plus6, using sCode 122.
						ls_sql = " select ";
						ls_sql = ls_sql + "		noteNo ";
						ls_sql = ls_sql + "	from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + " where ";
						ls_sql = ls_sql + "		dataType = '2' ";
						ls_sql = ls_sql + "		and scode = '122' ";
						ls_sql = ls_sql + "		and noteid = ?";
						ls_sql = ls_sql + "		and noteDateYear + noteDateMonth + noteDateDay = ?";


						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("noteDate", ls_nDate);

						try
						{
							ls_tempNo = oleDbCommand1.ExecuteScalar().ToString();
						}
						catch
						{
							ls_tempNo = "";
						}

						oleDbCommand1.Dispose();



						if (ls_tempNo.Trim() == "" || ls_tempNo.Trim() == "0")
						{
							//새로운 지출결의서를 만들어줌

							ls_sql = " select ";
							ls_sql = ls_sql + "		max(noteNo) ";
							ls_sql = ls_sql + " from ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		noteid = ?";



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							try
							{
								ls_noteNo = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								string last_err = ex.Message;
								ls_noteNo = "0";
							}

							oleDbCommand1.Dispose();

							if (ls_noteNo == "") ls_noteNo = "0";
							li_noteOrder = (System.Convert.ToInt32(ls_noteNo) + 1) * 10;


							ls_sql = " select ";
							ls_sql = ls_sql + "		proofno ";
							ls_sql = ls_sql + "	from ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		dataType = '2'";
							ls_sql = ls_sql + "		and noteDateYear = ?";
							ls_sql = ls_sql + "		and noteid = ?";



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteDateYear", ls_nDate.Substring(0, 4));
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							OleDbDataReader oleDbProofNoReader;  
							oleDbProofNoReader = oleDbCommand1.ExecuteReader();

							int li_temp;
							int li_proof;

							li_temp = 0;
							li_proof = 0;

							ls_proof = "0";

							while (oleDbProofNoReader.Read()) 
							{
								ls_empty = oleDbProofNoReader.GetString(0);
								if (ls_empty.Length > ls_proof.Length)
								{
									ls_proof = ls_empty;
								}
								else
								{
									try
									{
										li_temp = System.Convert.ToInt32(ls_empty);										//현재 지출 결의서 번호
										li_proof  = System.Convert.ToInt32(ls_proof);											//현재 가장큰 지출 결의서 번호

										if (li_temp > li_proof) ls_proof = ls_empty;
									}
									catch
									{
										if (ls_empty.Length == ls_proof.Length && ls_empty.CompareTo(ls_proof) > 0) ls_proof = ls_empty;
									}
								}
							}

							oleDbProofNoReader.Close();
							oleDbCommand1.Dispose();


							if (ls_proof.IndexOf("-") > 0) 
							{
								li_lastInt = ls_proof.Length;
								li_n_lastInt = ls_proof.IndexOf("-");
								try
								{
									li_proof = System.Convert.ToInt32(ls_proof.Substring(li_n_lastInt + 1, li_lastInt - li_n_lastInt - 1));
								}
								catch
								{
									MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								li_proof ++;

								ls_n_Date = System.DateTime.Now.Year.ToString().Substring(2,2);
								if (System.DateTime.Now.Month < 10) ls_n_Date = ls_n_Date + "0" + System.DateTime.Now.Month.ToString();
								else ls_n_Date = ls_n_Date + System.DateTime.Now.Month.ToString();

								ls_n_Date = ls_n_Date + "-" + li_proof.ToString();
							}
							else
							{
								try
								{
									li_proof = System.Convert.ToInt32(ls_proof);
								}
								catch
								{
									MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								li_proof ++;
								ls_n_Date = li_proof.ToString();
							}


							//현재 지출

							li_nMoney = System.Convert.ToInt32(dw_list.GetItemDouble(i, "plus6"));

							ls_minus = "N";
							ls_dataType = "2";
							ls_printDate = "지출 결의서";


							ls_sql = " insert ";
							ls_sql = ls_sql + "	into noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
							ls_sql = ls_sql + "	values ";
							ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";


							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteDateYear", ls_nDate.Substring(0,4));
							oleDbCommand1.Parameters.Add("noteDateMonth", ls_nDate.Substring(4,2));
							oleDbCommand1.Parameters.Add("noteDateDay", ls_nDate.Substring(6,2));

							oleDbCommand1.Parameters.Add("noteMemo", "직책급");
							oleDbCommand1.Parameters.Add("sCode", "122");
							oleDbCommand1.Parameters.Add("proofNo", ls_n_Date);
							oleDbCommand1.Parameters.Add("noteMoney", li_nMoney);
							oleDbCommand1.Parameters.Add("minus", ls_minus);
							oleDbCommand1.Parameters.Add("dataType", ls_dataType);
							oleDbCommand1.Parameters.Add("printDate", ls_printDate);

							ls_minus = "20";
							oleDbCommand1.Parameters.Add("noteType", System.Convert.ToInt32(ls_minus));
							oleDbCommand1.Parameters.Add("readyBudget", "N");
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.Parameters.Add("noteOrder", li_noteOrder.ToString());

							try
							{
								oleDbCommand1.ExecuteNonQuery();
							}
							catch(System.Exception ex)
							{
								MessageBox.Show(ex.Message);
							}

							oleDbCommand1.Dispose();

							ls_sql = " select ";
							ls_sql = ls_sql + "		max(noteNo) ";
							ls_sql = ls_sql + "	from ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		noteid = ?";



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							try
							{
								ls_cashtable_n_jikchaekinsert = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								string last_err = ex.Message;
								ls_cashtable_n_jikchaekinsert = "0";
							}

							oleDbCommand1.Dispose();
						}
						else
						{
							//기존에 만들어진 지출결의서에 금액을 추가해줘야 한다.

							li_nMoney = System.Convert.ToInt32(dw_list.GetItemDouble(i, "plus6"));


							ls_sql = " update ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	set ";
							ls_sql = ls_sql + "		noteMoney = noteMoney + ? ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		noteNo = " + ls_tempNo;



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteMoney", li_nMoney);
							oleDbCommand1.ExecuteNonQuery();
							oleDbCommand1.Dispose();

							ls_cashtable_n_jikchaekinsert = ls_tempNo;
						}            
					}



					//퇴직금 회계건을 생성하거나 퇴직금이 있으면 금액을 증가시킴

					if (ls_n_retireMoney != "0" && dw_list.GetItemDouble(i, "retiremoney") != 0)
					{
						// The same find-or-create pattern for retiremoney, using sCode 114.
						ls_sql = " select ";
						ls_sql = ls_sql + "		noteNo ";
						ls_sql = ls_sql + "	from ";
						ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + " where ";
						ls_sql = ls_sql + "		dataType = '2' ";
						ls_sql = ls_sql + "		and scode = '114' ";
						ls_sql = ls_sql + "		and noteid = ?";
						ls_sql = ls_sql + "		and noteDateYear + noteDateMonth + noteDateDay = ?";


						oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("noteDate", ls_nDate);

						try
						{
							ls_tempNo = oleDbCommand1.ExecuteScalar().ToString();
						}
						catch
						{
							ls_tempNo = "";
						}

						oleDbCommand1.Dispose();



						if (ls_tempNo.Trim() == "" || ls_tempNo.Trim() == "0")
						{
							//새로운 지출결의서를 만들어줌

							ls_sql = " select ";
							ls_sql = ls_sql + "		max(noteNo) ";
							ls_sql = ls_sql + " from ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		noteid = ?";



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							try
							{
								ls_noteNo = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								string last_err = ex.Message;
								ls_noteNo = "0";
							}

							oleDbCommand1.Dispose();

							if (ls_noteNo == "") ls_noteNo = "0";
							li_noteOrder = (System.Convert.ToInt32(ls_noteNo) + 1) * 10;


							ls_sql = " select ";
							ls_sql = ls_sql + "		proofno ";
							ls_sql = ls_sql + "	from ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		dataType = '2'";
							ls_sql = ls_sql + "		and noteDateYear = ?";
							ls_sql = ls_sql + "		and noteid = ?";



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteDateYear", ls_nDate.Substring(0, 4));
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							OleDbDataReader oleDbProofNoReader;  
							oleDbProofNoReader = oleDbCommand1.ExecuteReader();

							int li_temp;
							int li_proof;

							li_temp = 0;
							li_proof = 0;

							ls_proof = "0";

							while (oleDbProofNoReader.Read()) 
							{
								ls_empty = oleDbProofNoReader.GetString(0);
								if (ls_empty.Length > ls_proof.Length)
								{
									ls_proof = ls_empty;
								}
								else
								{
									try
									{
										li_temp = System.Convert.ToInt32(ls_empty);										//현재 지출 결의서 번호
										li_proof  = System.Convert.ToInt32(ls_proof);											//현재 가장큰 지출 결의서 번호

										if (li_temp > li_proof) ls_proof = ls_empty;
									}
									catch
									{
										if (ls_empty.Length == ls_proof.Length && ls_empty.CompareTo(ls_proof) > 0) ls_proof = ls_empty;
									}
								}
							}

							oleDbProofNoReader.Close();
							oleDbCommand1.Dispose();


							if (ls_proof.IndexOf("-") > 0) 
							{
								li_lastInt = ls_proof.Length;
								li_n_lastInt = ls_proof.IndexOf("-");
								try
								{
									li_proof = System.Convert.ToInt32(ls_proof.Substring(li_n_lastInt + 1, li_lastInt - li_n_lastInt - 1));
								}
								catch
								{
									MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								li_proof ++;

								ls_n_Date = System.DateTime.Now.Year.ToString().Substring(2,2);
								if (System.DateTime.Now.Month < 10) ls_n_Date = ls_n_Date + "0" + System.DateTime.Now.Month.ToString();
								else ls_n_Date = ls_n_Date + System.DateTime.Now.Month.ToString();

								ls_n_Date = ls_n_Date + "-" + li_proof.ToString();
							}
							else
							{
								try
								{
									li_proof = System.Convert.ToInt32(ls_proof);
								}
								catch
								{
									MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
								li_proof ++;
								ls_n_Date = li_proof.ToString();
							}


							//현재 지출

							li_nMoney = System.Convert.ToInt32(dw_list.GetItemDouble(i, "retiremoney"));

							ls_minus = "N";
							ls_dataType = "2";
							ls_printDate = "지출 결의서";


							ls_sql = " insert ";
							ls_sql = ls_sql + "	into noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
							ls_sql = ls_sql + "	values ";
							ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";


							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteDateYear", ls_nDate.Substring(0,4));
							oleDbCommand1.Parameters.Add("noteDateMonth", ls_nDate.Substring(4,2));
							oleDbCommand1.Parameters.Add("noteDateDay", ls_nDate.Substring(6,2));

							oleDbCommand1.Parameters.Add("noteMemo", "퇴직금");
							oleDbCommand1.Parameters.Add("sCode", "114");
							oleDbCommand1.Parameters.Add("proofNo", ls_n_Date);
							oleDbCommand1.Parameters.Add("noteMoney", li_nMoney);
							oleDbCommand1.Parameters.Add("minus", ls_minus);
							oleDbCommand1.Parameters.Add("dataType", ls_dataType);
							oleDbCommand1.Parameters.Add("printDate", ls_printDate);

							ls_minus = "20";
							oleDbCommand1.Parameters.Add("noteType", System.Convert.ToInt32(ls_minus));
							oleDbCommand1.Parameters.Add("readyBudget", "N");
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.Parameters.Add("noteOrder", li_noteOrder.ToString());

							try
							{
								oleDbCommand1.ExecuteNonQuery();
							}
							catch(System.Exception ex)
							{
								MessageBox.Show(ex.Message);
							}

							oleDbCommand1.Dispose();

							ls_sql = " select ";
							ls_sql = ls_sql + "		max(noteNo) ";
							ls_sql = ls_sql + "	from ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		noteid = ?";



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							try
							{
								ls_cashtable_n_retireMoneyinsert = oleDbCommand1.ExecuteScalar().ToString();
							}
							catch(Exception ex)
							{
								string last_err = ex.Message;
								ls_cashtable_n_retireMoneyinsert = "0";
							}

							oleDbCommand1.Dispose();
						}
						else
						{
							//기존에 만들어진 지출결의서에 금액을 추가해줘야 한다.

							li_nMoney = System.Convert.ToInt32(dw_list.GetItemDouble(i, "retiremoney"));


							ls_sql = " update ";
							ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + "	set ";
							ls_sql = ls_sql + "		noteMoney = noteMoney + ? ";
							ls_sql = ls_sql + "	where ";
							ls_sql = ls_sql + "		noteNo = " + ls_tempNo;



							oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
							oleDbCommand1.Parameters.Add("noteMoney", li_nMoney);
							oleDbCommand1.ExecuteNonQuery();
							oleDbCommand1.Dispose();

							ls_cashtable_n_retireMoneyinsert = ls_tempNo;
						}            
					}



					// payNo continues from the highest existing one, the same rule as updateNote.
					ls_sql = " select ";
					ls_sql = ls_sql + "		max (payNo) ";
					ls_sql = ls_sql + "	from ";
					ls_sql = ls_sql + "		payTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + " where ";
					ls_sql = ls_sql + "		noteid = ?";

	               
					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						li_maxPayNo = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception ex)
					{
						string last_err = ex.Message;
						li_maxPayNo = 0;
					}

					oleDbCommand1.Dispose();

					li_maxPayNo ++;

					ls_maxNoteNo = li_maxPayNo.ToString();




					// The insert names 24 columns, and the parameters follow them in order, ending
					// with the three item note numbers, which are 0 where no note was made.
					ls_sql = " insert ";
					ls_sql = ls_sql + "		into payTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "		(payNo, payDate, eName, eClass, pay, payPlus, ";
					ls_sql = ls_sql + "		minus1, minus2, minus3, minus4, cashTableNoteNo, noteid, retireMoney, ";
					ls_sql = ls_sql + "		plus2, plus3, plus4, minus5, minus6, plus5, minus7,plus6, cashNoteJesudang, cashNoteJikchaek, cashNoteRetireMoney) ";
					ls_sql = ls_sql + "	values ";
					ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ";
					ls_sql = ls_sql + "		?, ?, ?, ?, ?, ?, ?, ";
					ls_sql = ls_sql + "		?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";


					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("payNo", ls_maxNoteNo);
					oleDbCommand1.Parameters.Add("payDate", ls_nDate);
					oleDbCommand1.Parameters.Add("eName", dw_list.GetItemDouble(i, "ename"));
					oleDbCommand1.Parameters.Add("eClass", dw_list.GetItemDouble(i, "eclass"));
					oleDbCommand1.Parameters.Add("pay", dw_list.GetItemDouble(i, "pay"));
					oleDbCommand1.Parameters.Add("payPlus", dw_list.GetItemDouble(i, "payplus"));
					oleDbCommand1.Parameters.Add("minus1", dw_list.GetItemDouble(i, "minus1"));
					oleDbCommand1.Parameters.Add("minus2", dw_list.GetItemDouble(i, "minus2"));
					oleDbCommand1.Parameters.Add("minus3", dw_list.GetItemDouble(i, "minus3"));
					oleDbCommand1.Parameters.Add("minus4", dw_list.GetItemDouble(i, "minus4"));
					oleDbCommand1.Parameters.Add("cashTableNoteNo", ls_cashTableNoteNo);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("retireMoney", dw_list.GetItemDouble(i, "retiremoney"));
					oleDbCommand1.Parameters.Add("plus2", dw_list.GetItemDouble(i, "plus2"));
					oleDbCommand1.Parameters.Add("plus3", dw_list.GetItemDouble(i, "plus3"));
					oleDbCommand1.Parameters.Add("plus4", dw_list.GetItemDouble(i, "plus4"));
					oleDbCommand1.Parameters.Add("minus5", dw_list.GetItemDouble(i, "minus5"));
					oleDbCommand1.Parameters.Add("minus6", dw_list.GetItemDouble(i, "minus6"));
					oleDbCommand1.Parameters.Add("plus5", dw_list.GetItemDouble(i, "plus5"));
					oleDbCommand1.Parameters.Add("minus7", dw_list.GetItemDouble(i, "minus7"));
					oleDbCommand1.Parameters.Add("plus6", dw_list.GetItemDouble(i, "plus6"));
					oleDbCommand1.Parameters.Add("cashNoteJesudang", ls_cashtable_n_jesudanginsert);
					oleDbCommand1.Parameters.Add("cashNoteJikchaek", ls_cashtable_n_jikchaekinsert);
					oleDbCommand1.Parameters.Add("cashNoteRetireMoney", ls_cashtable_n_retireMoneyinsert);

					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
				else
				{
					// Without note linking, the row gets cashTableNoteNo 0 and keeps its own day:
					// 20240418 copied to 2024 month 5 becomes 20240518.
					ls_sql = " select ";
					ls_sql = ls_sql + "		max (payNo) ";
					ls_sql = ls_sql + "	from ";
					ls_sql = ls_sql + "		payTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + " where ";
					ls_sql = ls_sql + "		noteid = ?";

	               
					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try
					{
						li_maxPayNo = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception ex)
					{
						string last_err = ex.Message;
						li_maxPayNo = 0;
					}

					oleDbCommand1.Dispose();

					li_maxPayNo ++;

					ls_maxNoteNo = li_maxPayNo.ToString();


					// Twenty-one columns and placeholders; the cashNote columns are left out of
					// this insert.
					ls_sql = " insert ";
					ls_sql = ls_sql + "		into payTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql = ls_sql + "		(payNo, payDate, eName, eClass, pay, payPlus, ";
					ls_sql = ls_sql + "		minus1, minus2, minus3, minus4, cashTableNoteNo, noteid, retireMoney, plus2, plus3, plus4, minus5, minus6, minus7, plus5, plus6) ";
					ls_sql = ls_sql + "	values ";
					ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ";
					ls_sql = ls_sql + "		?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";


					oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
					oleDbCommand1.Parameters.Add("payNo", ls_maxNoteNo);
					oleDbCommand1.Parameters.Add("payDate", li_copyYear.ToString() + ls_cmonth + dw_list.GetItemString(i, "paydate").Substring(6,2));
					oleDbCommand1.Parameters.Add("eName", dw_list.GetItemDouble(i, "ename"));
					oleDbCommand1.Parameters.Add("eClass", dw_list.GetItemDouble(i, "eclass"));
					oleDbCommand1.Parameters.Add("pay", dw_list.GetItemDouble(i, "pay"));
					oleDbCommand1.Parameters.Add("payPlus", dw_list.GetItemDouble(i, "payplus"));
					oleDbCommand1.Parameters.Add("minus1", dw_list.GetItemDouble(i, "minus1"));
					oleDbCommand1.Parameters.Add("minus2", dw_list.GetItemDouble(i, "minus2"));
					oleDbCommand1.Parameters.Add("minus3", dw_list.GetItemDouble(i, "minus3"));
					oleDbCommand1.Parameters.Add("minus4", dw_list.GetItemDouble(i, "minus4"));
					oleDbCommand1.Parameters.Add("cashTableNoteNo", "0");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("retireMoney", dw_list.GetItemDouble(i, "retiremoney"));
					oleDbCommand1.Parameters.Add("plus2", dw_list.GetItemDouble(i, "plus2"));
					oleDbCommand1.Parameters.Add("plus3", dw_list.GetItemDouble(i, "plus3"));
					oleDbCommand1.Parameters.Add("plus4", dw_list.GetItemDouble(i, "plus4"));
					oleDbCommand1.Parameters.Add("minus5", dw_list.GetItemDouble(i, "minus5"));
					oleDbCommand1.Parameters.Add("minus6", dw_list.GetItemDouble(i, "minus6"));
					oleDbCommand1.Parameters.Add("minus7", dw_list.GetItemDouble(i, "minus7"));
					oleDbCommand1.Parameters.Add("plus5", dw_list.GetItemDouble(i, "plus5"));
					oleDbCommand1.Parameters.Add("plus6", dw_list.GetItemDouble(i, "plus6"));

					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}

			// Closed once, after all rows have been copied.
			oleDbConnection1.Close();
			MessageBox.Show("현재 월의 급여 대장을 " + li_copyYear.ToString() + " 년 " + li_copymonth.ToString() + " 월로 복사하였습니다."
			                 +"\r\n\r\n복사된 급여는 현금 출납부에서 같을 일자별로 합산되어 자동 생성됩니다."
							 , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Only shows a message telling the user to click the pay-entry button in the cash-book
		/// screen.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("현금 출납부에서 [급여 작성] 버튼을 클릭해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void buttonExcel_Click(object sender, System.EventArgs e)
		{
			saveExcel();
		}

		/// <summary>
		/// Exports the grid to an Excel file chosen by the user. Each row is copied as text into
		/// dw_excel, together with a header row of column titles and computed totals, and SaveAs
		/// then writes the file.
		/// </summary>
		private void saveExcel()
		{
			string ls_excelName = "";

			string appPath;
			// A leftover tmpData.tmp next to the executable is deleted first. If it is locked, the
			// export stops with a message.
			appPath = Application.StartupPath + "\\tmpData.tmp";

			

			if(File.Exists(appPath))
			{
				try
				{
					File.Delete(appPath);
				}
				catch(Exception ex)
				{				
					string last_err = ex.Message;
					MessageBox.Show("파일이 열려있어서 파일을 저장하는데 문제가 있습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			
			

			int nRow = 0;
			int i;

			
			// Cancelling the dialog, or an empty name, ends the export with nothing written.
			if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
			ls_excelName = saveFileDialog1.FileName;

			if (ls_excelName.Trim() == "") return;

			// The target is removed first, so a file held open by another program is reported
			// before any work is done. File.Delete does nothing when the file does not exist.
			try
			{
				File.Delete(ls_excelName);
			}
			catch(Exception)
			{
				MessageBox.Show("파일이 열려있어서 파일을 저장하는데 문제가 있습니다." + "\r\n\r\n"
				               + "열려있는 파일을 우선 닫은 후 다시 엑셀 저장을 해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
		

			

			// Row 1 holds the column titles as data. SaveAs is called with its heading flag off,
			// so these strings become the first line of the sheet.
			dw_excel.Reset();

			nRow = dw_excel.InsertRow(1);

			dw_excel.SetItemString(1, "성명", "성명");
			dw_excel.SetItemString(1, "호봉", "호봉");
			dw_excel.SetItemString(1, "일자", "일자");
			dw_excel.SetItemString(1, "기본급", "기본급");
			dw_excel.SetItemString(1, "제수당", "제수당");
			dw_excel.SetItemString(1, "특수근무", "특수근무");
			dw_excel.SetItemString(1, "처우개선비", "처우개선비");
			dw_excel.SetItemString(1, "추가수당", "추가수당");
			dw_excel.SetItemString(1, "기타수당", "기타수당");
			dw_excel.SetItemString(1, "직책급", "직책급");
			dw_excel.SetItemString(1, "지급합계", "지급합계");
			dw_excel.SetItemString(1, "국민연금", "국민연금");
			dw_excel.SetItemString(1, "건강보험", "건강보험");
			dw_excel.SetItemString(1, "고용보험", "고용보험");
			dw_excel.SetItemString(1, "주민세", "주민세");
			dw_excel.SetItemString(1, "소득세", "소득세");
			dw_excel.SetItemString(1, "기타공제", "기타공제");
			dw_excel.SetItemString(1, "요양보험", "요양보험");
			dw_excel.SetItemString(1, "공제합계", "공제합계");
			dw_excel.SetItemString(1, "실수령액", "실수령액");
			dw_excel.SetItemString(1, "퇴직적립금", "퇴직적립금");



			

			nRow = dw_excel.InsertRow(2);

			double ll_sum;
			double ll_minus;
			double ll_realmonery;
			

			for(i = 1; i < dw_list.RowCount + 1 ; i ++)
			{

				// Each list row is appended, and every value is written as text.
				nRow = dw_excel.InsertRow(0);

				// A failure on one row is ignored, leaving that sheet row partly filled.
				try
				{
					dw_excel.SetItemString(nRow, "성명", dw_list.GetItemString(i, "enamedata").ToString());
					dw_excel.SetItemString(nRow, "호봉", dw_list.GetItemDouble(i, "eclass").ToString());
					dw_excel.SetItemString(nRow, "일자", dw_list.GetItemString(i, "paydate").ToString());
					dw_excel.SetItemString(nRow, "기본급", dw_list.GetItemDouble(i, "pay").ToString());
					dw_excel.SetItemString(nRow, "제수당", dw_list.GetItemDouble(i, "payplus").ToString());
					dw_excel.SetItemString(nRow, "특수근무", dw_list.GetItemDouble(i, "plus2").ToString());
					dw_excel.SetItemString(nRow, "처우개선비", dw_list.GetItemDouble(i, "plus3").ToString());
					dw_excel.SetItemString(nRow, "추가수당", dw_list.GetItemDouble(i, "plus4").ToString());
					dw_excel.SetItemString(nRow, "기타수당", dw_list.GetItemDouble(i, "plus5").ToString());
					dw_excel.SetItemString(nRow, "직책급", dw_list.GetItemDouble(i, "plus6").ToString());

					// The pay total is pay, payplus and plus2 to plus6 added together: 2,000,000 +
					// 300,000 + 100,000 = 2,400,000 when the other items are 0.
					ll_sum = dw_list.GetItemDouble(i, "pay") 
						+ dw_list.GetItemDouble(i, "payplus")
						+ dw_list.GetItemDouble(i, "plus2") 
						+ dw_list.GetItemDouble(i, "plus3") 
						+ dw_list.GetItemDouble(i, "plus4")
						+ dw_list.GetItemDouble(i, "plus5") 
						+ dw_list.GetItemDouble(i, "plus6");

					dw_excel.SetItemString(nRow, "지급합계", ll_sum.ToString());

					dw_excel.SetItemString(nRow, "국민연금", dw_list.GetItemDouble(i, "minus1").ToString());
					dw_excel.SetItemString(nRow, "건강보험", dw_list.GetItemDouble(i, "minus2").ToString());
					dw_excel.SetItemString(nRow, "고용보험", dw_list.GetItemDouble(i, "minus3").ToString());
					// The sheet order differs from the column numbers: minus7 is written before
					// minus4.
					dw_excel.SetItemString(nRow, "주민세", dw_list.GetItemDouble(i, "minus7").ToString());
					dw_excel.SetItemString(nRow, "소득세", dw_list.GetItemDouble(i, "minus4").ToString());
					dw_excel.SetItemString(nRow, "기타공제", dw_list.GetItemDouble(i, "minus5").ToString());
					dw_excel.SetItemString(nRow, "요양보험", dw_list.GetItemDouble(i, "minus6").ToString());

					ll_minus = 0;
					int x;
					// x runs from 1 to 7, so the deduction total covers minus1 to minus7 but not
					// the c_minus columns. Net pay is the total minus the deductions: 2,400,000 -
					// 250,000 = 2,150,000.
					for (x = 1; x < 8 ; x ++)
					{
						ll_minus = ll_minus + dw_list.GetItemDouble(i, "minus" + x.ToString());
					}

					dw_excel.SetItemString(nRow, "공제합계", ll_minus.ToString());

					ll_realmonery = ll_sum - ll_minus;

					dw_excel.SetItemString(nRow, "실수령액", ll_realmonery.ToString());

					dw_excel.SetItemString(nRow, "퇴직적립금", dw_list.GetItemDouble(i, "retiremoney").ToString());
				}
				catch(Exception)
				{
					
				}
			}


			

			try
			{
				// Saves in Excel format with the heading flag off. A failure is reported as the
				// file being open and ends the export.
				dw_excel.SaveAs(ls_excelName, Sybase.DataWindow.FileSaveAsType.Excel, false);
			}
			catch(Exception ex)
			{
				string last_err = ex.Message;
				MessageBox.Show("저장하려는 파일이 이미 열려있는 상태입니다." + "\r\n\r\n"
                              	+ "해당 파일을 닫고 다시 파일 저장을 하십시오." + "\r\n\r\n"
				                + "또는 저장시 파일 이름을 바꿔서 저장하십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
		}

		private void groupBoxTitle_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// While the ledger-only option is chosen, the two basis buttons are disabled, since in
		/// updateNote their choice affects only the note adjustments that this option skips. They
		/// keep their checked state, which buttonDelete_Click and buttonCopy_Click still read.
		/// </summary>
		private void radioButtonNoWithCashManager_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonNoWithCashManager.Checked == true)
			{
				this.radioButton1.Enabled = false;
				this.radioButton2.Enabled = false;
			}
			else
			{
				this.radioButton1.Enabled = true;
				this.radioButton2.Enabled = true;
			}
		}

		/// <summary>
		/// Reloads the column titles each time the form becomes active.
		/// </summary>
		private void FormPayList_Activated(object sender, System.EventArgs e)
		{
			loadPayTitle();
		}

		/// <summary>
		/// Sets the six allowance column headers from zalveNixInformation.
		/// </summary>
		private void loadPayTitle()
		{
			String ls_sql;

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();
			// zalveNixInformation is read without a note id filter. If there are several rows, the
			// last row's titles remain.
			ls_sql = " select ";
			ls_sql = ls_sql + "		payTitle1, payTitle2, payTitle3,  payTitle4, payTitle5, payTitle6, jesudangChk ";
			ls_sql = ls_sql + " from ";
			ls_sql = ls_sql + "		zalveNixInformation ";

			oleDbCommand1 = new OleDbCommand(ls_sql,  oleDbConnection1);
			OleDbDataReader oleDbDataReader;                         	

			oleDbDataReader = oleDbCommand1.ExecuteReader();


			while(oleDbDataReader.Read())
			{
				// i from 1 to 6 reads ordinals 0 to 5 into the paytitle_1 to paytitle_6 text
				// objects. Spaces are removed, and the value is placed inside single quotes in the
				// Modify expression.
				for (int i = 1; i < 7 ; i ++)
				{
					dw_list.Modify("paytitle_" + i.ToString() + ".text = '" + oleDbDataReader.GetString(i - 1).Replace(" ", "") + "'");
				}
			}

			oleDbDataReader.Close();
			oleDbCommand1.Dispose();

			// Closed here even when it was open on entry.
			oleDbConnection1.Close();
		}

		/// <summary>
		/// Switching layouts swaps the DataWindow object, which drops the loaded rows. readDw then
		/// refills the grid, including the c_minus columns for the expanded layout.
		/// </summary>
		private void radioButtonExpandType_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.radioButtonExpandType.Checked == true)
			{
				dw_list.DataWindowObject = "dw_paylist_expand";
			}
			else
			{
				dw_list.DataWindowObject = "dw_paylist";
			}

			this.readDw();
		}

	}
}
