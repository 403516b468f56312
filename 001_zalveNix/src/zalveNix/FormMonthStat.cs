/*
 * Builds a ledger for one year and a month range in the dw_list DataWindow, then prints it or
 * saves it as an Excel file. Every selection handler ends in readDw. readDw picks a loader by the
 * DataWindow object: readDwForAllTreeList writes one summary row per small account, and
 * readDwForAllTree writes an entry-by-entry ledger for the account in is_sCode. All queries are
 * built as strings against tables whose names end in FormZalveNixMain.is_postfix, and they share
 * one OleDb connection that each method opens when closed and closes when finished. The code-table
 * edition is chosen from the year and end month, and checkYear2012Code refuses ranges that would
 * mix two editions. FormMonthStat_Activated rereads display settings (memo line type, budget
 * scale, stamp images) and reloads each time the form is activated.
 */
#region 산출물 warning 제거를 위한 using 문
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Sybase.DataWindow;
using System.Management;
using System.Diagnostics;
#endregion
namespace zalveNix
{
    /// <summary>
    /// Monthly ledger form. It fills dw_list with accounts, budgets and entries for one year and a
    /// month range, then prints it or saves it to Excel. Every query is limited to the current note
    /// by filtering noteid on FormZalveNixMain.is_password.
    /// </summary>
    public class FormMonthStat : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds every row the form shows, prints or exports. The loaders write into it column by
		/// column and readDw rewrites its heading, so the DataWindow object must have the columns
		/// named in the loaders, such as scode, datatype, budget, income, monthincome, realincome
		/// and remain.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		/// <summary>
		/// Shared by every query in the form. readCode closes it at its end, so
		/// readDwForAllTreeList calls readCode before running its own open check.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced by a new command for each query and disposed right after, so it never carries
		/// state from one query to the next.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		/// <summary>
		/// Index 0 selects income accounts, 1 expense accounts and 2 all accounts. The loaders add
		/// 1 to get the datatype '1' or '2' stored with entries, budgets and codes. The control is
		/// hidden, so the index set in the constructor stays until batchData changes it.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxType;
		/// <summary>
		/// Its text also works as a mode flag. The exact text "전체 계정 선택" (select all accounts)
		/// drops the sCode filter from the budget and entry queries; any other text is the label of
		/// the chosen account.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxTree;
		private System.Windows.Forms.Label labelTreeTitle;
		/// <summary>
		/// From-month. SelectedIndex + 1 is the month number, and SelectedIndex alone is the number
		/// of the month before it.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxMonth;
		/// <summary>
		/// Year list starting at 2005, one item per year, so the year is SelectedIndex + 2005.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Button buttonPrint;
		/// <summary>
		/// List layout (summary per account). The three mode buttons and comboBoxType changes
		/// switch back to it.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButton1;
		/// <summary>
		/// Detail layout for one account. It can only be selected for income or expense, not for
		/// all accounts.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.CheckBox checkBoxTreeSum;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelMonthRange;
		/// <summary>
		/// End month of the range. The code-table edition ladder is keyed on this month, not on the
		/// from-month.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxMonthTo;
		private System.Windows.Forms.Button buttonSaveExcel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// With this button or radioButtonRemain checked, readDwForAllTreeList looks up budgets.
		/// radioButtonBasic leaves the budget column empty.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonBudget;
		private System.Windows.Forms.RadioButton radioButtonRemain;
		private System.Windows.Forms.RadioButton radioButtonBasic;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// ab_budget1000 seeds ib_budget1000 here. FormMonthStat_Activated rereads the setting from
		/// the database each time the form is activated and overwrites this value.
		/// </summary>
		public FormMonthStat(bool ab_budget1000)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//

			InitializeComponent();

			// The DataWindow library is loaded from the folder of the running executable.
			String ls_app_pathname;
			ls_app_pathname = Application.StartupPath;
            
			// Every query in the form runs on this connection string, which the main form shares.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// Each assignment to SelectedIndex or Checked below raises that control's change
			// handler, and those handlers call readDw. readDw can therefore run before later
			// settings, such as the year and the library path, are in place. The readDw call at
			// the end runs once all of them are set.
			comboBoxType.SelectedIndex = 2; 
			// Zero-based month: current month 7 gives index 6. Both ends start at the current
			// month, which gives a one-month report.
			comboBoxMonth.SelectedIndex = System.DateTime.Now.Month - 1;
			comboBoxMonthTo.SelectedIndex = System.DateTime.Now.Month - 1;
			radioButton1.Checked = true;	
		
			// Replaces the library path set at design time with the copy next to the executable.
			dw_list.LibraryList = ls_app_pathname + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_print_month_stat";

		    ib_budget1000 = ab_budget1000;

            // One item per year from 2005: year 2024 gives index 19. The list ends at 2060, so the
            // current year must fall within 2005–2060 for this index to exist.
            comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
		    
		    radioButton1.Checked = true;
		    
		    // 0 keeps FormMonthStat_Load and FormMonthStat_Activated from switching to the detail
		    // layout through setTreeDetail.
		    ii_type = 0;

		    readDw();
		}

		/// <summary>
		/// 사용되고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds only objects that need disposal, and it is released only on an
			// explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드 
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		/// 
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMonthStat));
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
            this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.NoScrollBar;
            this.dw_list.Size = new System.Drawing.Size(895, 591);
            this.dw_list.TabIndex = 2;
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Items.AddRange(new object[] {
            "수입 계정",
            "지출 계정",
            "전체 계정"});
            this.comboBoxType.Location = new System.Drawing.Point(603, 50);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(78, 20);
            this.comboBoxType.TabIndex = 3;
            this.comboBoxType.Visible = false;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonRemain);
            this.panel1.Controls.Add(this.radioButtonBasic);
            this.panel1.Controls.Add(this.radioButtonBudget);
            this.panel1.Location = new System.Drawing.Point(340, 45);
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
            this.label4.Location = new System.Drawing.Point(306, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 15);
            this.label4.TabIndex = 19;
            this.label4.Text = "설정 :";
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(754, 51);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(79, 19);
            this.radioButton1.TabIndex = 9;
            this.radioButton1.Text = "계정 총괄";
            this.radioButton1.Visible = false;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(711, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 15);
            this.label3.TabIndex = 18;
            this.label3.Text = "양식 :";
            this.label3.Visible = false;
            // 
            // buttonSaveExcel
            // 
            this.buttonSaveExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSaveExcel.Location = new System.Drawing.Point(793, 42);
            this.buttonSaveExcel.Name = "buttonSaveExcel";
            this.buttonSaveExcel.Size = new System.Drawing.Size(63, 23);
            this.buttonSaveExcel.TabIndex = 16;
            this.buttonSaveExcel.Text = "엑셀저장";
            this.buttonSaveExcel.Visible = false;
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
            this.checkBoxTreeSum.Location = new System.Drawing.Point(448, 47);
            this.checkBoxTreeSum.Name = "checkBoxTreeSum";
            this.checkBoxTreeSum.Size = new System.Drawing.Size(105, 24);
            this.checkBoxTreeSum.TabIndex = 11;
            this.checkBoxTreeSum.Text = "관항목별 합계";
            this.checkBoxTreeSum.Visible = false;
            this.checkBoxTreeSum.CheckedChanged += new System.EventHandler(this.checkBoxTreeSum_CheckedChanged);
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
            this.label1.Location = new System.Drawing.Point(562, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 16);
            this.label1.TabIndex = 12;
            this.label1.Text = "종류 :";
            this.label1.Visible = false;
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(833, 51);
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
            this.textBoxTree.Location = new System.Drawing.Point(201, 44);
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
            this.labelTreeTitle.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.labelTreeTitle.Location = new System.Drawing.Point(45, 46);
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
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPrint.Location = new System.Drawing.Point(274, 8);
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
            this.panel2.Size = new System.Drawing.Size(895, 42);
            this.panel2.TabIndex = 6;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dw_list);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 42);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(895, 591);
            this.panel3.TabIndex = 7;
            // 
            // FormMonthStat
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(895, 633);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMonthStat";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "월별 대차표";
            this.Load += new System.EventHandler(this.FormMonthStat_Load);
            this.Activated += new System.EventHandler(this.FormMonthStat_Activated);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
		/// <summary>
		/// Small account code chosen through textBoxTree_MouseUp and used by readDwForAllTree as
		/// its sCode filter. An empty value means no account; getFullPath treats '999' the same
		/// way. A change of comboBoxType clears it.
		/// </summary>
		private string is_sCode = "";
		/// <summary>
		/// Raised while readDwForAllTree builds its rows and while batchData changes the
		/// selections.
		/// </summary>
		private bool   ib_retrieve = false;
		/// <summary>
		/// When true, amounts from the budget, supplementary and transfer tables are multiplied by
		/// 1000 before they are shown. Entry amounts from noteData are never scaled.
		/// </summary>
		private bool ib_budget1000 = false;

		/// <summary>
		/// 0 makes readDwForAllTree flatten each entry memo to a single line of at most 25
		/// characters. Any other value keeps memos whole.
		/// </summary>
		private int ii_lineType = 0;
		/// <summary>
		/// 1 makes FormMonthStat_Load and FormMonthStat_Activated switch to the detail layout.
		/// </summary>
		private int ii_type = 0;

		/// <summary>
		/// Makes a value safe inside a single-quoted SQL literal by doubling each quote: it's
		/// becomes it''s. Null becomes an empty literal rather than throwing.
		/// </summary>
		private static string toSqlText( string as_value )
		{
			if( as_value == null )
			{
				return "";
			}
			return as_value.Replace( "'", "''" );
		}
		
		/// <summary>
		/// Runs when the account box is clicked. It lets the user pick an account in FormCodeTree,
		/// turns the returned code into a small code, labels the box and reloads. The type must be
		/// income or expense, because the tree and the detail queries filter on a single datatype.
		/// </summary>
		private void textBoxTree_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if( comboBoxType.SelectedIndex == 2 )
			{
				MessageBox.Show( "[전체계정] 으로 상세 계정 현황을 확인하실 수 없습니다." + "\r\n" + "\r\n" +
								 "[수입계정] 또는 [지출계정] 을 우선 선택해주십시오.",
								 FormZalveNixMain.is_ezTitle,
								 MessageBoxButtons.OK,
								 MessageBoxIcon.Warning );
				return;
			}
			
			int li_year;
			int li_tomonth;

			// Year and end month drive both the tree dialog and the code-table edition. For
			// example, 2012 with end month 2 still reads the 2010 edition.
			li_year = comboBoxYear.SelectedIndex + 2005;
			li_tomonth = comboBoxMonthTo.SelectedIndex + 1;

			FormCodeTree formCodeTree = new FormCodeTree( comboBoxType.SelectedIndex, li_year, li_tomonth );
			formCodeTree.ShowDialog();
			
			// An empty code means the dialog closed without a choice, so nothing changes.
			string ls_acode = formCodeTree.getACode();
			if( ls_acode == "" ) return;
			
			string ls_sql = "";

			// The connection can already be open from another path, so it is opened only when
			// closed.
			if( oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
		
			ls_sql = " select ";
			ls_sql += "		scode ";
			ls_sql += " from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
			
			// This picks the code table edition. Years before 2010 use '2009' and 2010–2011 use
			// '2010'. A range ending in January or February of 2012 uses '2010'; anything
			// else uses '2012'. The same ladder is repeated in every code-table query in this form
			// and must stay identical everywhere, or codes from different editions get mixed.
			if( li_year < 2010 )
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if( li_year >= 2010 && li_year < 2012 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_tomonth < 3 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			
			ls_sql += "		acode = '" + toSqlText( ls_acode ) + "'";

			// Looks up the small code for the chosen account code, restricted to the current note
			// and the edition picked above.
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			bool lb_sCode = false;
			try
			{
				// When no row matches, ExecuteScalar returns null and ToString throws. The catch
				// then leaves is_sCode at its previous value and lb_sCode false, so nothing
				// reloads.
				is_sCode = oleDbCommand1.ExecuteScalar().ToString();
				
				// '999' is not taken as a selectable account, so the box and the report stay as
				// they were.
				if( is_sCode != "999" )
				{
					lb_sCode = true;
				}
			}
			catch(System.Exception ex)
			{
				string ls_message = ex.Message;
			}
			// Closed here because getFullPath opens the connection again on its own.
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			if( lb_sCode == true )
			{
				// getFullPath reads is_sCode, so it must be called after the assignment above. An
				// empty result leaves the box and the report unchanged.
				string ls_fullPath = getFullPath();
				if( ls_fullPath != "" )
				{
					textBoxTree.Text = ls_fullPath;
					readDw();
				}
			}

			dw_list.SetRedrawOn();
			dw_list.Refresh();
		}

		/// <summary>
		/// Returns the label shown in textBoxTree for is_sCode: the scodeText of the matching
		/// code-table row within the selected type and edition. When several rows match, the label
		/// comes from the last row read. Returns "" when no account is set or the code is '999'.
		/// </summary>
		private string getFullPath()
		{
			string ls_sql = "";
			
			string ls_LCode = "";
			string ls_MCode = "";
			string ls_FullPath = "";
			
			string ls_LCodeText = "";

			// Type index plus one gives the stored type: income 1, expense 2.
			int li_datatype = comboBoxType.SelectedIndex + 1;
			int li_year = comboBoxYear.SelectedIndex + 2005;
			int li_tomonth = comboBoxMonthTo.SelectedIndex + 1;

			// Checked before the connection is opened, so an empty or '999' code returns without
			// touching the database.
			if( is_sCode == "" || is_sCode == "999" )
			{
				return "";
			}

			if( oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
		
			ls_sql = " select ";
			ls_sql += "		lcode, mcode, scodeText ";
			ls_sql += "	from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
			
			if( li_year < 2010 )
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if( li_year >= 2010 && li_year < 2012 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_tomonth < 3 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			
			ls_sql += "		scode = '" + toSqlText( is_sCode ) + "'";
			ls_sql += "		and type = '" + li_datatype.ToString() + "'";
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				

			// The loop keeps the last row read. If nothing matches, the codes and the label stay
			// empty.
			System.Data.OleDb.OleDbDataReader myReader = oleDbCommand1.ExecuteReader();
			while(myReader.Read())
			{
				ls_LCode = myReader.GetString(0);
				ls_MCode = myReader.GetString(1);
				ls_FullPath = myReader.GetString(2);
			}
			myReader.Close();
			oleDbCommand1.Dispose();
			
			ls_sql = " select ";
			ls_sql += "		lcodeText ";
			ls_sql += "	from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
			
			if( li_year < 2010 )
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if( li_year >= 2010 && li_year < 2012 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_tomonth < 3 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			
			ls_sql += "		lcode = '" + toSqlText( ls_LCode ) + "'";
			ls_sql += "		and lcodetext <> ' ' ";
			ls_sql += "		and type = '" + li_datatype.ToString() + "'";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			ls_LCodeText = oleDbCommand1.ExecuteScalar().ToString();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		mcodeText ";
			ls_sql += "	from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
			
			if( li_year < 2010 )
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if( li_year >= 2010 && li_year < 2012 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_tomonth < 3 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			
			ls_sql += "		mcode = '" + toSqlText( ls_MCode ) + "'";
			ls_sql += "		and mcodetext <> ' ' ";
			ls_sql += "		and type = '" + li_datatype.ToString() + "'";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			ls_LCodeText = ls_LCodeText + " → " + oleDbCommand1.ExecuteScalar().ToString();
			oleDbCommand1.Dispose();
			
			ls_LCodeText = ls_FullPath;
			oleDbConnection1.Close();

			return ls_LCodeText;
		}
		/// <summary>
		/// Central reload called by the selection handlers, the constructor and
		/// FormMonthStat_Activated. It runs the loader that matches the DataWindow object, then
		/// rewrites the period heading. Drawing is suspended first so that the many SetItem calls
		/// do not repaint row by row.
		/// </summary>
		public void readDw()
		{
			dw_list.SetRedrawOff();

			// 'dw_alltree' gets the entry-by-entry ledger for is_sCode. Any other object,
			// including the 'dw_print_month_stat' set in the constructor, gets the summary per
			// account.
			if( dw_list.DataWindowObject == "dw_alltree" )
			{ 
				if( textBoxTree.Text != "전체 계정 선택" )
				{
					readDwForAllTree();
				}
				else
				{
					readDwForAllTreeAll();
				}
			}
			else
			{
				readDwForAllTreeList();
			}

			int li_datatype = comboBoxType.SelectedIndex;

			int li_year = comboBoxYear.SelectedIndex + 2005;
			int li_month = 0;
            int li_tomonth = 0;

			li_month = (comboBoxMonth.SelectedIndex + 1);
			string ls_month = li_month.ToString();
			if( li_month < 10 )
			{
				ls_month = "0" + ls_month;
			}		
			
			li_tomonth = comboBoxMonthTo.SelectedIndex + 1;
			string ls_tomonth = li_tomonth.ToString();
			if( li_tomonth < 10 )
			{
				ls_tomonth = "0" + ls_tomonth;
			}
			// Commits any pending cell edit before the heading text is changed.
			dw_list.AcceptText();
			// Example: year 2024 with months 3 to 5 gives the heading "기간 : 2024 년 3 월 ~ 5 월".
			// When both months are equal, the range part is dropped.
			if( comboBoxMonthTo.SelectedIndex == comboBoxMonth.SelectedIndex )
			{
				dw_list.Modify("t_month.text = '기간 : " + li_year.ToString() + " 년 " + li_month.ToString() + " 월'" );
			} 
			else
			{
				dw_list.Modify("t_month.text = '기간 : " + li_year.ToString() + " 년 " + li_month.ToString() + " 월 ~ " + li_tomonth.ToString() + " 월'");				
			}

			// Drawing is turned back on even when the loader already did so, because
			// readDwForAllTreeList can return early.
			dw_list.SetRedrawOn();
			dw_list.Refresh();


		}

		/// <summary>
		/// Builds one row per small account through readCode, then fills them in four stages. First
		/// the budget (only in the budget and remaining modes). Then year-to-date sums into
		/// monthincome and monthoutput, and sums for the selected range into income and output.
		/// Last, the balance from earlier years goes on one income row. Every sum adds entries with
		/// minus 'N' and subtracts entries with minus 'Y'. Both normal exits close the connection.
		/// </summary>
		public void readDwForAllTreeList()
		{
			try
			{
				// If the reset fails, the method stops before touching the database and the old
				// rows stay.
				dw_list.Reset();
			}
			catch( Exception ex )
			{
				return;
			}
			
			// readCode appends the account rows and closes the connection, which is why the
			// connection is opened again below.
			readCode();

			int li_year = comboBoxYear.SelectedIndex + 2005;
			int li_month = comboBoxMonth.SelectedIndex + 1;
			int li_tomonth = comboBoxMonthTo.SelectedIndex + 1;
			string ls_sql = "";

			int li_index = 0;
			int li_income = 0;
			
			long   ll_remain = 0;
			int li_datatype = comboBoxType.SelectedIndex + 1;
			
			System.Collections.ArrayList arraysCode = new System.Collections.ArrayList();
			System.Collections.ArrayList arraysText = new System.Collections.ArrayList();
			
			// 검색 조건을 설정하고 Retrieve 한다.
			if( oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
			
			// A four-digit year plus a one-digit month gives five characters, which means the
			// month needs a leading zero: 2024 and 3 give '20243', then '202403'. Padding makes
			// the text comparison put 202403 before 202410.
			string ls_sYearMonth = li_year.ToString() + li_month.ToString();
			
			if( ls_sYearMonth.Length == 5 )
			{
				ls_sYearMonth = li_year.ToString() + "0" + li_month.ToString();
			}
			
			string ls_sYearMonth2 = li_year.ToString() + li_tomonth.ToString();

			if( ls_sYearMonth2.Length == 5 )
			{
				ls_sYearMonth2 = li_year.ToString() + "0" + li_tomonth.ToString();
			}

			// 전달 또는 연말에 검색할 범위
			int li_yearMonth = li_month - 1;

			// Year plus '00' sorts before every month of that year. The range from ls_sYearMonth1
			// to ls_sYearMonth3 therefore covers January through the end month: 2024 with end
			// month 5 gives '202400' to '202405'.
			string ls_sYearMonth1 = li_year.ToString() + "00";
			li_yearMonth = li_month - 1;
			int li_yearMonth2 = li_year;
			if( li_yearMonth == 0 )
			{
				li_yearMonth2 = li_year - 1;
				li_yearMonth = 12;
			}
			
			string ls_sYearMonth3 = li_year.ToString() + li_tomonth.ToString();
			if( li_tomonth < 10 )
			{
				ls_sYearMonth3 = li_year.ToString() + "0" + li_tomonth.ToString();
			}

			System.Data.OleDb.OleDbDataReader myReader;	

			int li_missing = 0;
			// Budgets are looked up only in the two budget display modes. The minimal mode leaves
			// the budget column empty.
			if( radioButtonBudget.Checked == true || radioButtonRemain.Checked == true )
			{	// 예산 입력
				// DataWindow rows are numbered from 1. Rows without a small code get no budget.
				for( int ll_row = 1; ll_row < dw_list.RowCount + 1; ll_row++ )
				{
					if( dw_list.IsItemNull( ll_row, "scode" ) == true )
					{
						continue;
					}
					string ls_code = dw_list.GetItemString( ll_row, "scode" );

					ls_sql = " select ";
					ls_sql += "		sum(budget) ";
					ls_sql += " from ";

					// A row type of '1' reads the income budget table; any other type reads the
					// expense table.
					if( dw_list.GetItemString( ll_row, "datatype" ) == "1" )
					{
						ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
					} 
					else
					{
						ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
					
					ls_sql += "	where ";
					ls_sql += "		budgetYear = " + li_year.ToString();
					ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
					
					// In the list layout the account box is blank, so the sum is limited to this
					// row's small code.
					if( textBoxTree.Text != "전체 계정 선택" )
					{
						ls_sql += "		and sCode = '" + toSqlText( ls_code ) + "' ";
					}				
			
					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				

					// sum() over no rows returns DBNull, whose text is empty. Convert.ToInt32 then
					// throws and the catch sets the budget to 0. Example with the 1000 scale: a
					// stored 350 becomes 350,000.
					try
					{
						if( ib_budget1000 == true )
						{
							li_income = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString()) * 1000;
						}
						else
						{
							li_income = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
						}
					}
					catch( Exception ex )
					{
						string ls_message = ex.Message;
						li_income = 0;
					}
					oleDbCommand1.Dispose();

					// 기존 버젼 추경예산
					ls_sql = " select ";
					ls_sql += "		max(budgetStep)";
					ls_sql += "	from ";

					if( dw_list.GetItemString( ll_row, "datatype" ) == "1" )
					{
						ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					} 
					else
					{
						ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					}
					
					ls_sql += "	where ";
					ls_sql += "		budgetYear = " + li_year.ToString();
					ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";

					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
					li_missing = 0;
					myReader = oleDbCommand1.ExecuteReader();
					{
						while(myReader.Read())
						{
							// A max over no rows comes back as one DBNull row. The break leaves
							// li_missing at 0, so no supplementary lookup runs.
							if( myReader.IsDBNull(0) == true )
							{
								break;
							}
							li_missing = myReader.GetInt32(0);							
						}
					}
					myReader.Close();
					oleDbCommand1.Dispose();
	
					// When a step exists, this code's budget at that latest step replaces the base
					// budget. If the code has no row at that step, the base figure stays. Example:
					// base 1,000 and step 2 listing 1,200 gives 1,200.
					if( li_missing > 0 )
					{
						ls_sql = " select ";
						ls_sql += "		bt.budget, bt.scode, ct.scodetext, bt.budgetStep, bt.budgetDate ";
						ls_sql += "	from ";					

						if( dw_list.GetItemString( ll_row, "datatype" ) == "1" )
						{
							ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
						} 
						else
						{
							ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
						}
					
						ls_sql += "	where ";
						ls_sql += "		bt.noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
						ls_sql += "		ct.noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
						
						if( li_year < 2010 )
						{
							ls_sql += "		c_year = '2009' and ";
						}
						else if( li_year >= 2010 && li_year < 2012 )
						{
							ls_sql += "		c_year = '2010' and ";
						}
						else if( li_year == 2012 && li_tomonth < 3 )
						{
							ls_sql += "		c_year = '2010' and ";
						}
						else
						{
							ls_sql += "		c_year = '2012' and ";
						}
						
						ls_sql += "		bt.budgetYear = " + li_year.ToString();
						ls_sql += "		and ct.scode = bt.scode ";
						ls_sql += "		and bt.scode = '" + toSqlText( ls_code ) + "' ";
						ls_sql += "		and bt.budgetStep = " + li_missing.ToString();
						ls_sql += "		and bt.noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
						ls_sql += "		and ct.type = '" + toSqlText( dw_list.GetItemString( ll_row, "datatype" ) ) + "' ";
					
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
						try
						{
							myReader = oleDbCommand1.ExecuteReader();
							{
								while(myReader.Read())
								{ 
									try
									{
										if( ib_budget1000 == true )
										{
											li_income = myReader.GetInt32(0) * 1000;
										}
										else
										{
											li_income = myReader.GetInt32(0);
										}
									}
									catch( Exception ex )
									{
										MessageBox.Show( ex.Message );
									}
								}
							}
							myReader.Close();
						}
						catch( Exception Ex )
						{
							MessageBox.Show( Ex.Message );
						}
						oleDbCommand1.Dispose();
					}

					// Transfers between expense items change only expense rows: amounts moved out
					// of the code are subtracted and amounts moved in are added. Example: 1,200
					// with 200 moved out and 50 moved in gives 1,050.
					if( dw_list.GetItemString( ll_row, "datatype" ) == "2" )
					{
						ls_sql = " select ";
						ls_sql += "		fromChange, changeDate ";
						ls_sql += "	from ";					
						ls_sql += "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
						ls_sql += "	where ";
						ls_sql += "		fromSCode = '" + toSqlText( ls_code ) + "' ";
						// Dates are compared as text. 'YYYY0000' to 'YYYY9999' covers every
						// eight-character date that starts with the selected year.
						ls_sql += "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
						ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 							
						myReader = oleDbCommand1.ExecuteReader();

						int li_temp = 0;
						while(myReader.Read())
						{ 
							// Zero amounts are skipped and change nothing.
							if( myReader.GetInt32(0) == 0 )
							{
								continue;
							}
							try
							{
								li_temp = myReader.GetInt32(0);
								if( ib_budget1000 == true )
								{
									li_temp = li_temp * 1000;
								}
							
								li_income = li_income - li_temp;
							}
							catch( Exception ex )
							{
								string ls_message = ex.Message;
							}
						}
						myReader.Close();
						oleDbCommand1.Dispose();

						ls_sql = " select ";
						ls_sql += "		toChange, changeDate ";
						ls_sql += "	from ";
						ls_sql += "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
						ls_sql += "	where ";
						ls_sql += "		toSCode = '" + toSqlText( ls_code ) + "' ";
						ls_sql += "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
						ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 							
						myReader = oleDbCommand1.ExecuteReader();

						while(myReader.Read())
						{ 
							if( myReader.GetInt32(0) == 0 )
							{
								continue;
							}
							try
							{
								li_temp = myReader.GetInt32(0);
								if( ib_budget1000 == true )
								{
									li_temp = li_temp * 1000;
								}
							
								li_income = li_income + li_temp;
							}
							catch( Exception ex )
							{
								string ls_message = ex.Message;
							}
						}
										
						myReader.Close();
						oleDbCommand1.Dispose();
					}				

					// Each row that reached this point gets a figure, 0 when no budget was found.
					dw_list.SetItemDouble( ll_row, "budget", li_income );
				}
			}

			// Year-to-date sums of ordinary entries, per type and small code from January through
			// the end month, go into monthincome or monthoutput. The next query subtracts the
			// minus 'Y' entries from them.
			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		(noteDateYear + noteDateMonth between '" + ls_sYearMonth1 + "' and '" + ls_sYearMonth3 + "') ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			myReader = oleDbCommand1.ExecuteReader();

			while(myReader.Read())
			{
				// FindRow searches every row for the type and code pair. Sums for codes that have
				// no row in the list are dropped.
				li_index = dw_list.FindRow( "datatype = '" + myReader.GetString(0) + 
					"' and scode = '" + myReader.GetString(1) + "'", 0, dw_list.RowCount );
				
				if( li_index >= 1 )
				{
					dw_list.SetItemString( li_index, "datatype", myReader.GetString(0) );
					
					if( myReader.GetString(0) == "1" )
					{
						dw_list.SetItemDouble( li_index, "monthincome", myReader.GetInt32(2) );
					} 
					else
					{
						dw_list.SetItemDouble( li_index, "monthoutput", myReader.GetInt32(2) );
					}
				}
			}
			myReader.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		(noteDateYear + noteDateMonth between '" + ls_sYearMonth1 + "' and '" + ls_sYearMonth3 + "') ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			myReader = oleDbCommand1.ExecuteReader();

			while(myReader.Read())
			{
				li_index = dw_list.FindRow( "datatype = '" + myReader.GetString(0) + 
					"' and scode = '" + myReader.GetString(1) + "'", 0, dw_list.RowCount );
				
				if( li_index >= 1 )
				{
					dw_list.SetItemString( li_index, "datatype", myReader.GetString(0) );
					
					if( myReader.GetString(0) == "1" )
					{
						// A code with only minus entries still has a null column, so the negated
						// sum is written instead of subtracted.
						if( dw_list.IsItemNull( li_index, "monthincome" ) == true )
						{
							dw_list.SetItemDouble( li_index, "monthincome", -myReader.GetInt32(2) );
						}
						else
						{
							dw_list.SetItemDouble( li_index, "monthincome", dw_list.GetItemDouble( li_index, "monthincome" ) - myReader.GetInt32(2) );
						}
					}
					else
					{
						if( dw_list.IsItemNull( li_index, "monthoutput" ) == true )
						{
							dw_list.SetItemDouble( li_index, "monthoutput", -myReader.GetInt32(2) );
						}
						else
						{
							dw_list.SetItemDouble( li_index, "monthoutput", dw_list.GetItemDouble( li_index, "monthoutput" ) - myReader.GetInt32(2) );
						}
					}						
				}
			}
			myReader.Close();
			oleDbCommand1.Dispose();

			// The same two sums over the from-month through end-month range go into income and
			// output, the columns for the selected period.
			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";

			ls_sql += "		(noteDateYear + noteDateMonth between '" + ls_sYearMonth + "' and '" + ls_sYearMonth2 + "') ";

			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			ls_sql += "		and minus = 'N' ";
			
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			myReader = oleDbCommand1.ExecuteReader();

			while(myReader.Read())
			{
				li_index = dw_list.FindRow( "datatype = '" + myReader.GetString(0) + 
					"' and scode = '" + myReader.GetString(1) + "'", 0, dw_list.RowCount );
				
				if( li_index >= 1 )
				{
					dw_list.SetItemString( li_index, "datatype", myReader.GetString(0) );
					
					if( myReader.GetString(0) == "1" )
					{
						dw_list.SetItemDouble( li_index, "income", myReader.GetInt32(2) );
					} 
					else
					{
						dw_list.SetItemDouble( li_index, "output", myReader.GetInt32(2) );
					}
				}
			}
			myReader.Close();
			oleDbCommand1.Dispose();
			
			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";

			ls_sql += "		(noteDateYear + noteDateMonth between '" + ls_sYearMonth + "' and '" + ls_sYearMonth2 + "') ";

			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			myReader = oleDbCommand1.ExecuteReader();

			while(myReader.Read())
			{
				li_index = dw_list.FindRow( "datatype = '" + myReader.GetString(0) + 
					"' and scode = '" + myReader.GetString(1) + "'", 0, dw_list.RowCount );
				
				if( li_index >= 1 )
				{
					dw_list.SetItemString( li_index, "datatype", myReader.GetString(0) );
					
					if( myReader.GetString(0) == "1" )
					{
						dw_list.SetItemDouble( li_index, "income", dw_list.GetItemDouble( li_index, "income" ) - myReader.GetInt32(2) );
					} 
					else
					{
						dw_list.SetItemDouble( li_index, "output", dw_list.GetItemDouble( li_index, "output" ) - myReader.GetInt32(2) );
					}
				}
			}
			myReader.Close();
			oleDbCommand1.Dispose();
			ll_remain = 0;
			// The carried balance goes on the income row with small code '611' before 2010 and
			// '711' from 2010. Without such a row, for example when only expense accounts are
			// listed, the method ends here.
			if( li_year < 2010 )
			{
				li_index = dw_list.FindRow( "datatype = '1' and scode = '611'", 1, dw_list.RowCount );
			}
			else
			{
				li_index = dw_list.FindRow( "datatype = '1' and scode = '711'", 1, dw_list.RowCount );
			}
				
			if( li_index < 1 ) 
			{
				oleDbConnection1.Close();
				dw_list.SetRedrawOn();
				return;
			}

			string ls_ymd1 = "";

			// '(year-1)99' is above every month key of the earlier years, so the four sums below
			// cover all entries before the selected year.
			li_yearMonth2 = li_year - 1;
			ls_ymd1 = li_yearMonth2.ToString() + "99";

            
			// Balance from earlier years = income N − income Y − expense N + expense Y. Example:
			// 1,000 − 50 − 700 + 20 = 270.
			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_ymd1 + "' ";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

			// An empty sum comes back as DBNull, which Convert.ToInt64 rejects. The catch then
			// leaves the total unchanged, so a missing part counts as zero.
			try
			{
				ll_remain = ll_remain + Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}
			catch( Exception Ex )
			{
				string ls_message = Ex.Message;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_ymd1 + "' ";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

			try
			{
				ll_remain = ll_remain - Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}
			catch( Exception Ex )
			{
				string ls_message = Ex.Message;
			}
			oleDbCommand1.Dispose();

            
			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_ymd1 + "' ";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

			try
			{
				ll_remain = ll_remain - Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}
			catch( Exception Ex )
			{
				string ls_message = Ex.Message;
			}

			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_ymd1 + "' ";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

			try
			{
				ll_remain = ll_remain + Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}
			catch( Exception Ex )
			{
				string ls_message = Ex.Message;
			}

			oleDbCommand1.Dispose();
        
			// li_remain keeps the balance up to the end of the previous year; it is the value
			// written to the carry-over row below.
			long li_remain = ll_remain;
		
			int li_month1;

			// The zero-based from-month index equals the number of the previous month: a March
			// start gives index 2 and '202402'. A January start gives '202400', so the range below
			// becomes '202400' to '202400'.
			li_month1 = comboBoxMonth.SelectedIndex;
			if( li_month1 < 10 )
			{
				ls_ymd1 = li_year.ToString() + "0" + li_month1.ToString();
			}
			else
			{
				ls_ymd1 = li_year.ToString() + li_month1.ToString();
			}	
			
			string ls_ymd2 = "";

			ls_ymd2 = li_year.ToString() + "00";

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		dataType = '1' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			ls_sql += "		and noteDateYear + noteDateMonth between '" + ls_ymd2 + "' and '" + ls_ymd1 + "' ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

			try
			{
				ll_remain = ll_remain + Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}
			catch( Exception Ex )
			{
				string ls_message = Ex.Message;
			}

			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		dataType = '1' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			ls_sql += "		and noteDateYear + noteDateMonth between '" + ls_ymd2 + "' and '" + ls_ymd1 + "' ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

			try
			{
				ll_remain = ll_remain - Convert.ToInt64(oleDbCommand1.ExecuteScalar());
			}
			catch( Exception Ex )
			{
				string ls_message = Ex.Message;
			}
			oleDbCommand1.Dispose();

			// When the range starts in January, the balance goes into both the period column and
			// the year-to-date income column, and only when income or all accounts are shown.
			// Later start months put it in the year-to-date column only.
			if( comboBoxMonth.SelectedIndex == 0 )
			{
			if( ( comboBoxType.SelectedIndex == 0 || comboBoxType.SelectedIndex == 2 ) && li_index > 0 )
			{
				dw_list.SetItemDouble( li_index, "income", li_remain );
				dw_list.SetItemDouble( li_index, "monthincome", li_remain );
			}
			}
			else
			{
				dw_list.SetItemDouble( li_index, "monthincome", li_remain );
			}
			
			// Closed here so that the next caller's open check opens it fresh.
			oleDbConnection1.Close();

			dw_list.SetRedrawOn();
		}

		/// <summary>
		/// Appends one row per small account of the selected type and edition, ordered by large,
		/// middle and small code. The large and middle labels are written as code followed by text.
		/// It does not reset dw_list, and it closes the connection at the end; readDwForAllTreeList
		/// resets the rows before calling it.
		/// </summary>
		public void readCode()
		{
			int li_year = comboBoxYear.SelectedIndex + 2005;
			// The edition ladder in this method is keyed on the end month.
			int li_month = comboBoxMonthTo.SelectedIndex + 1;

			string ls_sql = "";
			string ls_code = "";
			string ls_lcodeText = "";
			
			int li_Row = 0;
			int li_index = 0;
			int li_datatype = comboBoxType.SelectedIndex;
		
			// A failure to open is reported in a message box, and the method goes on to its
			// queries.
			try
			{
				if( oleDbConnection1.State == System.Data.ConnectionState.Closed )
				{
					oleDbConnection1.Open();
				}
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message );
			}

			// Parallel lists: arraysCode[i] is a large or middle code and arraysText[i] is its
			// label. Large codes are added first, so when a middle code has the same value as a
			// large code, IndexOf returns the large code's label.
			System.Collections.ArrayList arraysCode = new System.Collections.ArrayList();
			System.Collections.ArrayList arraysText = new System.Collections.ArrayList();

			ls_sql = " select ";
			ls_sql += "		LCode, LCodeText ";
			ls_sql += " from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
			
			if( li_year < 2010 )
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if( li_year >= 2010 && li_year < 2012 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_month < 3 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}


			// The ACode range selects large codes by type: '100' to '199' for income, '2000' to
			// '2999' for expense, and the span of both for all accounts.
			if( li_datatype == 0 )
			{
				ls_sql += "		ACode between '100' and '199' ";
			}
				
			if( li_datatype == 1 )
			{
				ls_sql += "		ACode between '2000' and '2999' ";
			}
	
			if( li_datatype == 2 )
			{
				ls_sql += "		ACode between '100' and '2999' ";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			System.Data.OleDb.OleDbDataReader myReader = oleDbCommand1.ExecuteReader();
			while(myReader.Read())
			{
				// Codes with blank text are left out of the lists, so they show '내용없음' (no
				// content) below.
				if( myReader.GetString(1).Trim().Length > 0 )
				{
					arraysCode.Add( myReader.GetString(0) );
					arraysText.Add( myReader.GetString(1) );
				}
			}
			myReader.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		MCode, MCodeText ";
			ls_sql += " from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
			
			if( li_year < 2010 )
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if( li_year >= 2010 && li_year < 2012 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_month < 3 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			
			// Middle codes use longer ACode ranges for the same types, and '999' middle codes are
			// excluded.
			ls_sql += "		MCode <> '999' ";
			
			if( li_datatype == 0 )
			{
				ls_sql += "		and ACode between '10000' and '19999'";
			}
				
			if( li_datatype == 1 )
			{
				ls_sql += "		and ACode between '2000000' and '2999999'";
			}
	
			if( li_datatype == 2 )
			{
				ls_sql += "		and ACode between '10000' and '2999999'";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			myReader = oleDbCommand1.ExecuteReader();
			while(myReader.Read())
			{
				if( myReader.GetString(1).Trim().Length > 0 )
				{
					arraysCode.Add( myReader.GetString(0) );
					arraysText.Add( myReader.GetString(1) );
				}
			}
			myReader.Close();			
			oleDbCommand1.Dispose();
			
			ls_sql = " select ";
			ls_sql += "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content, type ";
			ls_sql += " from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
			
			if( li_year < 2010 )
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if( li_year >= 2010 && li_year < 2012 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_month < 3 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		c_year = '2012' and ";
			}
			
			ls_sql += "		sCode <> '999' ";
			
			// All accounts (index 2) adds no type filter, so income and expense rows both appear.
			if( li_datatype == 0 )
			{
				ls_sql += "		and type = '1' ";
			}
				
			if( li_datatype == 1 )
			{
				ls_sql += "		and type = '2' ";
			}
			// The order by large, middle and small code is also the row order, because each row is
			// appended at the end.
			ls_sql += "	order by LCode asc, MCode asc, SCode asc ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			myReader = oleDbCommand1.ExecuteReader();

			while(myReader.Read())
			{
				// InsertRow(0) appends after the last row and returns the new row's number.
				li_index = dw_list.InsertRow( 0 );
				
				dw_list.SetItemString( li_index, "acode", myReader.GetString(0) );

				dw_list.SetItemString( li_index, "lcode", myReader.GetString(1) );
				ls_code = myReader.GetString(1);
				li_Row = arraysCode.IndexOf( ls_code );
				// A large code without a label gets '내용없음'.
				ls_lcodeText = li_Row >= 0 ? arraysText[li_Row].ToString() : "내용없음";
				dw_list.SetItemString( li_index, "lcodetext", myReader.GetString(1) + " " + ls_lcodeText );
				
				// Column 8 is the code's type, '1' or '2'. The entry sums later match on this
				// value together with scode.
				dw_list.SetItemString( li_index, "datatype", myReader.GetString(8) );
				
				ls_code = myReader.GetString(3);
				li_Row = arraysCode.IndexOf( ls_code );
				// IndexOf returns -1 for a middle code with no label. Indexing with -1 throws, and
				// the catch supplies '내용없음'.
				try
				{
					ls_lcodeText = arraysText[li_Row].ToString();
				}
				catch( Exception ex )
				{
					string ls_message = ex.Message;
					ls_lcodeText = "내용없음";
				}
				
				dw_list.SetItemString( li_index, "mcode", myReader.GetString(3) );
				dw_list.SetItemString( li_index, "mcodetext", myReader.GetString(3) + " " + ls_lcodeText );

				dw_list.SetItemString( li_index, "scode", myReader.GetString(5) );
				dw_list.SetItemString( li_index, "scodetext", myReader.GetString(6) );
				
				string ls_lcode = dw_list.GetItemString( li_index, "lcode" );
				string ls_mcode = dw_list.GetItemString( li_index, "mcode" );
			}
			myReader.Close();			
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();
		}

		public void readDwForAllTreeAll()
		{
		}
		
		/// <summary>
		/// Builds the entry-by-entry ledger for is_sCode and the selected type. Each row's proofno
		/// gives its role: '0' balance carried from earlier years, '01' base budget, '02'
		/// supplementary step, '03' total before the from-month, '04' transfer; entry rows keep
		/// their own proof number. After sorting, one pass fills the budget in force on each row
		/// and another fills the running total and remain, where remain = budget − total.
		/// </summary>
		public void readDwForAllTree()
		{
			string ls_sql = "";
			string ls_ymd1 = "";
			
			int li_year = comboBoxYear.SelectedIndex + 2005;
			int li_tomonth = comboBoxMonthTo.SelectedIndex + 1;

			int li_row = 0;
		
			int li_datatype = comboBoxType.SelectedIndex + 1;
			long   li_budget = 0;
			string ls_sCode = is_sCode;
			long   li_remain = 0;
			bool lb_budgetInput = false;
			
			System.Collections.ArrayList arraysCode = new System.Collections.ArrayList();
			System.Collections.ArrayList arraysText = new System.Collections.ArrayList();

			string ls_yearMonth = "";

			if( oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
		
			// Set while the rows are rebuilt and cleared after the main entry loop.
			ib_retrieve = true;
			dw_list.SetRedrawOff();
			dw_list.Reset();

			ls_sCode = is_sCode;
			
			ls_sql = " select ";
			ls_sql += "		count(biindex) ";
			ls_sql += " from ";
			
			if( comboBoxType.SelectedIndex == 0 )
			{
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			
			ls_sql += "	where ";
			ls_sql += "		budgetYear = " + li_year.ToString();
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			
			if( textBoxTree.Text != "전체 계정 선택" )
			{
				ls_sql += "		and sCode = '" + toSqlText( ls_sCode ) + "' ";
			}				
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			string ls_count = "";
			try
			{
				ls_count = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch( Exception ex )
			{
				string ls_message = ex.Message;
				ls_count = "0";
			}
			oleDbCommand1.Dispose();

			// Base budget of the year for this code, or for the whole type while the box still
			// shows the all-accounts text.
			ls_sql = " select ";
			ls_sql += "		sum(budget) ";
			ls_sql += " from ";
			
			if( comboBoxType.SelectedIndex == 0 )
			{
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			
			ls_sql += "	where ";
			ls_sql += "		budgetYear = " + li_year.ToString();
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			
			if( textBoxTree.Text != "전체 계정 선택" )
			{
				ls_sql += "		and sCode = '" + toSqlText( ls_sCode ) + "' ";
			}				
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			try
			{
				// DBNull or no matching row makes the conversion throw, and the catch gives 0.
				li_budget = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			}
			catch( Exception ex )
			{
				string ls_message = ex.Message;
				li_budget = 0;
			}
			oleDbCommand1.Dispose();

			// Scaling is applied once here, before the base figure is used anywhere below.
			if( ib_budget1000 == true )
			{
				li_budget = li_budget * 1000;
			}

			// Every supplementary step of this code for the year becomes a '02' row carrying that
			// step's full budget.
			ls_sql = " select ";
			ls_sql += "		bt.budget, bt.scode, ct.scodetext, bt.budgetStep, bt.budgetDate ";
			ls_sql += "	from ";

			if( li_datatype == 1 )
			{
				ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " bt, ";
				ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ct";
			} 
			else
			{
				ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " bt, ";
				ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ct";
			}
			
			ls_sql += "	where ";
			ls_sql += "		bt.noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
			ls_sql += "		ct.noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "' and ";
			
			if( li_year < 2010 )
			{
				ls_sql += "		ct.c_year = '2009' and ";
			}
			else if( li_year >= 2010 && li_year < 2012 )
			{
				ls_sql += "		ct.c_year = '2010' and ";
			}
			else if( li_year == 2012 && li_tomonth < 3 )
			{
				ls_sql += "		ct.c_year = '2010' and ";
			}
			else
			{
				ls_sql += "		ct.c_year = '2012' and ";
			}
			
			ls_sql += "		bt.budgetYear = " + li_year.ToString();
			ls_sql += "		and ct.scode = bt.scode ";
			ls_sql += "		and bt.scode = '" + toSqlText( ls_sCode ) + "' ";
			ls_sql += "		and bt.noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			ls_sql += "		and ct.type = '" + li_datatype + "' ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			li_remain = 0;
			System.Data.OleDb.OleDbDataReader myReader;
			
			try
			{			
				myReader = oleDbCommand1.ExecuteReader();
				while(myReader.Read())
				{ 
					li_row = dw_list.InsertRow( 0 );
					try
					{
						if( ib_budget1000 == true )
						{
							dw_list.SetItemDouble( li_row, "budget", myReader.GetInt32(0) * 1000 );
							li_remain = myReader.GetInt32(0) * 1000;
						}
						else
						{
							dw_list.SetItemDouble( li_row, "budget", myReader.GetInt32(0) );
							li_remain = myReader.GetInt32(0);
						}
						
						dw_list.SetItemString( li_row, "proofno", "02" );
						
						// Characters 4–7 of budgetDate are stored as notedate and characters 0–5
						// as yearMonth, the same layout that entry rows use (month and day; year
						// and month).
						dw_list.SetItemString( li_row, "notedate", myReader.GetString(4).Substring( 4, 4) );

						// In a one-month view every row is put in the from-month's group, whatever
						// its own date. In a range view each row keeps its own month.
						if( comboBoxMonth.SelectedIndex != comboBoxMonthTo.SelectedIndex )
						{
							dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(4).Substring(0,6) );
						}
						else
						{
							int li_temp2 = comboBoxMonth.SelectedIndex + 1;

							if( li_temp2 < 10 )
							{
								dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(4).Substring(0, 4) + "0" + li_temp2.ToString() );
							}
							else
							{
								dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(4).Substring(0, 4) + li_temp2.ToString() );
							}
						}

						dw_list.SetItemString( li_row, "notememo", myReader.GetInt32(3).ToString() + "차 추경예산액" );
						
						// Step 1's month is kept so that the base budget row can be grouped with
						// it when entries start later.
						if( myReader.GetInt32(3) == 1 )
						{
							ls_yearMonth = dw_list.GetItemString( li_row, "yearmonth" );
						}
					}
					catch( Exception ex )
					{
						MessageBox.Show( ex.Message );
					}
				}
				myReader.Close();
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message );
			}
			oleDbCommand1.Dispose();

			// This sort is provisional. The final order is set after every row has been added.
			if( dw_list.RowCount > 0 )
			{
				dw_list.SetSort("yearmonth a, proofno a, notedate a ");
				dw_list.Sort();
				dw_list.CalculateGroups();
			}

			// Transfers out of this code become '04' rows with a negative budget. Transfers into
			// it, in the next query, become positive '04' rows. Zero amounts, before or after
			// scaling, produce no row.
			ls_sql = " select ";
			ls_sql += "		fromChange, changeDate ";
			ls_sql += "	from ";
			ls_sql += "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		fromSCode = '" + toSqlText( ls_sCode ) + "' ";
			ls_sql += "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			myReader = oleDbCommand1.ExecuteReader();

			int li_temp = 0;
			while(myReader.Read())
			{ 
				if( myReader.GetInt32(0) == 0 )
				{
					continue;
				}
				try
				{
					li_temp = myReader.GetInt32(0);
					if( ib_budget1000 == true )
					{
						li_temp = li_temp * 1000;
					}
					
					if( li_temp == 0 )
					{
						continue;
					}
					
					li_row = 0;
					for( int li_index = 1; li_index < dw_list.RowCount + 1; li_index++ )
					{
						if( Convert.ToInt32( dw_list.GetItemString( li_index, "notedate" ) ) < Convert.ToInt32( myReader.GetString(1).Substring( 4, 4) ) )
						{
							li_row = li_index;
							break;
						}
					}
 
					li_row = dw_list.InsertRow( 0 );

					try
					{
						dw_list.SetItemDouble( li_row, "budget", -li_temp );
						li_remain = li_remain - li_temp;
						
						dw_list.SetItemString( li_row, "proofno", "04" );
						
						dw_list.SetItemString( li_row, "notedate", myReader.GetString(1).Substring(4, 4) );
						
						if( comboBoxMonth.SelectedIndex != comboBoxMonthTo.SelectedIndex )
						{
							dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1).Substring(0,6) );
						}
						else
						{
							int li_temp2 = comboBoxMonth.SelectedIndex + 1;

							if( li_temp2 < 10 )
							{
								dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1).Substring(0, 4) + "0" + li_temp2.ToString() );
							}
							else
							{
								dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1).Substring(0, 4) + li_temp2.ToString() );
							}
						}

						dw_list.SetItemString( li_row, "notememo", "과목 예산 전용" );
						

					}
					catch( Exception ex )
					{
						MessageBox.Show( ex.Message );
					}
				}
				catch( Exception ex )
				{
					string ls_message = ex.Message;
				}
			}									
			myReader.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		toChange, changeDate ";
			ls_sql += "	from ";
			ls_sql += "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		toSCode = '" + toSqlText( ls_sCode ) + "' ";
			ls_sql += "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			myReader = oleDbCommand1.ExecuteReader();

			while(myReader.Read())
			{ 
				if( myReader.GetInt32(0) == 0 )
				{
					continue;
				}
				try
				{
					li_temp = myReader.GetInt32(0);
					if( ib_budget1000 == true )
					{
						li_temp = li_temp * 1000;
					}
					
					if( li_temp == 0 )
					{
						continue;
					}
				
					li_row = 0;
					for( int li_index = 1; li_index < dw_list.RowCount + 1; li_index++ )
					{
						if( Convert.ToInt32( dw_list.GetItemString( li_index, "notedate" ) ) < Convert.ToInt32( myReader.GetString(1).Substring( 4, 4) ) )
						{
							li_row = li_index;
							break;
						}
					}
 
					li_row = dw_list.InsertRow( 0 );

					try
					{
						dw_list.SetItemDouble( li_row, "budget", li_temp );
						li_remain = li_remain + li_temp;
						
						dw_list.SetItemString( li_row, "proofno", "04" );
						dw_list.SetItemString( li_row, "notedate", myReader.GetString(1).Substring(4,4) );
						
						if( comboBoxMonth.SelectedIndex != comboBoxMonthTo.SelectedIndex )
						{
							dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1).Substring(0,6) );
						}
						else
						{
							int li_temp2 = comboBoxMonth.SelectedIndex + 1;
							if( li_temp2 < 10 )
							{
								dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1).Substring(0,4) + "0" + li_temp2.ToString() );
							}
							else
							{
								dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1).Substring(0,4) + li_temp2.ToString() );
							}
						}

						dw_list.SetItemString( li_row, "notememo", "과목 예산 전용" );
					}
					catch( Exception ex )
					{
						MessageBox.Show( ex.Message );
					}
				}
				catch( Exception ex )
				{
					string ls_message = ex.Message;
				}
			}									
			myReader.Close();
			oleDbCommand1.Dispose();
		
			
			// li_sum is the net total of this code's entries from the start of the year up to the
			// month before the from-month.
			li_datatype = comboBoxType.SelectedIndex + 1;

			int li_sum = 0;

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";

			int li_Month;
			// The zero-based from-month index is the previous month's number: a start in month 4
			// gives '202403'. A January start gives '202400', which no month key reaches, so the
			// total is 0.
			li_Month = comboBoxMonth.SelectedIndex;

			string ls_ymd = "";

			ls_ymd = li_year.ToString() + "00";
			if( li_Month < 0 )
			{
				li_Month = 0;
			}

			if( li_Month < 10 )
			{
				ls_ymd1 = li_year.ToString() + "0" + li_Month.ToString();
			}
			else
			{
				ls_ymd1 = li_year.ToString() + li_Month.ToString();
			}

			ls_sql += "		noteDateYear + noteDateMonth between '" + ls_ymd + "' and '" + ls_ymd1 + "' ";

			ls_sql += "		and dataType = '" + li_datatype + "' ";

			if( textBoxTree.Text != "전체 계정 선택" )
			{
				ls_sql += "		and sCode = '" + toSqlText( ls_sCode ) + "' ";
			}
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			ls_sql += "		and minus = 'N' ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
	
			try
			{
				li_sum = Convert.ToInt32( oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch( Exception ex )
			{
				string ls_message = ex.Message;
				li_sum = 0;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear + noteDateMonth between '" + ls_ymd + "' and '" + ls_ymd1 + "' ";
			
			ls_sql += "		and dataType = '" + li_datatype + "' ";
			
			if( textBoxTree.Text != "전체 계정 선택" )
			{
				ls_sql += "		and sCode = '" + toSqlText( ls_sCode ) + "' ";
			}

			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			ls_sql += "		and minus = 'Y' ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				

			try
			{
				li_sum = li_sum - Convert.ToInt32( oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch( Exception ex )
			{
				string ls_message = ex.Message;
				li_sum = li_sum;
			}
			oleDbCommand1.Dispose();
			
			ls_sql = " select ";
			ls_sql += "		noteNo, noteDateYear, noteDateMonth, noteDateDay, noteMemo, ";
			ls_sql += "		sCode, proofNo, noteMoney, minus, dataType, printDate, noteOrder ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";

			// The summary band is shown only for multi-month views. It is hidden again later if
			// every entry falls in one month.
			if( comboBoxMonth.SelectedIndex != comboBoxMonthTo.SelectedIndex )
			{
				dw_list.Modify( "DataWindow.Summary.Height='22'" );
			}
			else
			{
				dw_list.Modify( "DataWindow.Summary.Height='0'" );
			}

			int li_month;

			li_month = comboBoxMonth.SelectedIndex + 1;
			if( li_month < 10 )
			{
				ls_ymd1 = li_year.ToString() + "0" + li_month.ToString();
			}
			else
			{
				ls_ymd1 = li_year.ToString() + li_month.ToString();
			}	
				
			ls_sql += "		dataType = '" + li_datatype + "' ";
			
			if( textBoxTree.Text != "전체 계정 선택" )
			{
				ls_sql += "		and sCode = '" + toSqlText( ls_sCode ) + "' ";
			}
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			
			string ls_ymd2 = "";

			ls_ymd2 = li_year.ToString();
			if( li_tomonth < 10 )
			{
				ls_ymd2 = ls_ymd2 + "0" + li_tomonth.ToString();
			}
			else
			{
				ls_ymd2 = ls_ymd2 + li_tomonth.ToString();
			}

			// Entries from the from-month through the end month, in date and entry-number order.
			// The running remain in the loop depends on this order.
			ls_sql += "		and noteDateYear + noteDateMonth between '" + ls_ymd1 + "' and '" + ls_ymd2 + "' ";

			ls_sql += " order by ";
			ls_sql += "		noteDateYear asc, noteDateMonth asc, noteDateDay asc, noteNo asc ";
			
			int li_ReadRowCount = 0;
			long li_sumMoney = 0;
			int li_sumIncome = 0;
			int li_sumOutput = 0;

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			myReader = oleDbCommand1.ExecuteReader();
			
			int li_incomeTemp = 0;
			int li_outputTemp = 0;
			string ls_temp = "";

			// lb_temp false means a '03' total row must still be added. A January start needs
			// none.
			bool lb_temp = false;

			if( comboBoxMonth.SelectedIndex < 1 )
			{
				lb_temp = true;
			}

			int li_summary = 0;
			while(myReader.Read())
			{
				// li_ReadRowCount counts changes of month: entries in March and April give 1, and
				// entries all in one month give 0.
				if( ls_temp != myReader.GetString(2) )
				{
					if( ls_temp != "" )
					{
						li_ReadRowCount++;
					}
				}				
				
				ls_temp = myReader.GetString(2);

					li_row = dw_list.InsertRow(0);

					// On the first entry, the new row is dropped and the base budget row '01' is
					// inserted at row 1 with noteDate '0000', so it sorts ahead of the month's
					// entries. Both this row and the '03' row are created only inside the loop, so
					// a period with no entries shows neither.
					if( lb_budgetInput == false )
					{
						dw_list.DeleteRow( li_row ); // 필요없는 첫줄 제거

						li_row = dw_list.InsertRow(1);
						dw_list.SetItemString( li_row, "notememo", "기정 예산액" );
						dw_list.SetItemString( li_row, "proofno", "01" );
						
						// 기정예산액
						dw_list.SetItemDouble( li_row, "budget", li_budget );
						li_sumMoney = li_sumMoney + li_budget;

						dw_list.SetItemString( li_row, "noteDate", "0000" );

						int li_temp2 = comboBoxMonth.SelectedIndex + 1;
						string ls_yymm = myReader.GetString(1) + myReader.GetString(2);
						// If the first entry falls after the month of supplementary step 1, the
						// base row is grouped with that step's month; otherwise it is grouped with
						// the from-month. Example: step 1 in 202402 and first entry in 202405 put
						// the base row in 202402.
						if( ls_yearMonth != "" )
						{
							if( Convert.ToInt32(ls_yymm) > Convert.ToInt32( ls_yearMonth ) )
							{
								dw_list.SetItemString( li_row, "yearMonth", ls_yearMonth );
							}
							else
							{
								if( li_temp2 < 10 )
								{
									dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1) + "0" + li_temp2.ToString() );
								}
								else
								{
									dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1) + li_temp2.ToString() );
								}
							}
						}
						else
						{
							if( li_temp2 < 10 )
							{
								dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1) + "0" + li_temp2.ToString() );
							}
							else
							{
								dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1) + li_temp2.ToString() );
							}
						}

						// A running remain that is still zero at this point is seeded with the
						// base budget.
						if( li_remain == 0 )
						{
							li_remain = li_budget;
						}

						lb_budgetInput = true;
						li_row = dw_list.InsertRow( 0 );
					}
							
					// The '03' row holds the total before the from-month. It is inserted at row 1
					// with noteDate '0001', so it sorts right after the base row within the first
					// entry's month. Example: a start in month 4 gives the label '3 월까지의 합계금'
					// (total through month 3).
					if( lb_temp == false )
					{
						dw_list.DeleteRow( li_row );

						li_row = dw_list.InsertRow(1);
						li_month = comboBoxMonth.SelectedIndex;
						long ll_keep = Convert.ToInt32( dw_list.GetItemDouble( 1, "budget" ) );
						dw_list.SetItemString( li_row, "notememo", li_month.ToString() + " 월까지의 합계금" );
						dw_list.SetItemString( li_row, "proofno", "03" );

						if( li_datatype == 1 )
						{
							dw_list.SetItemDouble( li_row, "income", li_sum );
						}
						else
						{
							dw_list.SetItemDouble( li_row, "output", li_sum );
						}
						li_remain = li_remain - li_sum;
						dw_list.SetItemDouble( li_row, "remain", li_remain );
						lb_temp = true;
						dw_list.SetItemString( li_row, "noteDate", "0001" );
						dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1) + myReader.GetString(2) );

						li_row = dw_list.InsertRow( 0 );
					}

				dw_list.SetItemString( li_row, "noteDate", myReader.GetString(2) + myReader.GetString(3) );
				dw_list.SetItemString( li_row, "yearMonth", myReader.GetString(1) + myReader.GetString(2) );
					
				// Only this memo handling depends on ii_lineType; the rest of the row is filled
				// the same way in both line types.
				if( ii_lineType == 0 )
				{
					if( myReader.GetString(4).Replace("\r", "").Replace("\n", "").Length > 25 )
					{
						dw_list.SetItemString( li_row, "noteMemo", myReader.GetString(4).Replace("\r", "").Replace("\n", "").Substring( 0, 25 ) );
					}
					else
					{
						dw_list.SetItemString( li_row, "noteMemo", myReader.GetString(4).Replace("\r", "").Replace("\n", "") );
					}
				}
				else
				{
					dw_list.SetItemString( li_row, "noteMemo", myReader.GetString(4) );
				}

				dw_list.SetItemString( li_row, "proofno", myReader.GetString(6) );
				dw_list.SetItemDouble( li_row, "noteOrder", myReader.GetInt32( 11 ) );
				
				// Type '1' fills the income columns, any other type the output columns. The plain
				// column shows the stored amount, while realincome or realoutput shows it negated
				// for minus 'Y' entries, and only this signed value moves remain and the running
				// sum. Example: remain 800 and a 100 entry with minus 'Y' give realincome −100 and
				// remain 900.
				if( myReader.GetString(9) == "1" )
				{
					li_incomeTemp = myReader.GetInt32( 7 );

					if( myReader.GetString(8) == "Y" )
					{
						li_summary = -li_incomeTemp;
					}
					else
					{
						li_summary = li_incomeTemp;
					}

					dw_list.SetItemDouble( li_row, "income", li_incomeTemp );
					
					if( li_row > 0 )
					{
						dw_list.SetItemDouble( li_row, "realincome", li_summary );
					}
					
					li_remain = li_remain - li_summary;
					
					li_sumIncome = li_sumIncome + li_summary;
				}
				else
				{
					li_outputTemp = myReader.GetInt32( 7 );
					if( myReader.GetString(8) == "Y" )
					{
						li_summary = -li_outputTemp;
					}
					else
					{
						li_summary = li_outputTemp;
					}

					dw_list.SetItemDouble( li_row, "output", li_outputTemp );
					
					if( li_row > 0 )
					{
						dw_list.SetItemDouble( li_row, "realoutput", li_summary );
					}					
					li_remain = li_remain - li_summary;
					
					li_sumOutput = li_sumOutput + li_summary;
				}

				dw_list.SetItemDouble( li_row, "budgetSum", li_sumMoney );
				dw_list.SetItemDouble( li_row, "incomeSum", li_sumIncome );
				dw_list.SetItemDouble( li_row, "outputSum", li_sumOutput );
				dw_list.SetItemDouble( li_row, "remain", li_remain );
			}

			// The total before the from-month joins the running sum, which is written to the last
			// row of a multi-month view that does not start in January.
			if( li_datatype == 1 )
			{
				li_sumIncome = li_sumIncome + li_sum;
			}
			else
			{
				li_sumOutput = li_sumOutput + li_sum;
			}

			if( dw_list.RowCount > 2 && comboBoxMonth.SelectedIndex > 0 )
			{
				if( li_datatype == 1 )
				{
					dw_list.SetItemDouble( li_row, "incomeSum", li_sumIncome );
				} 
				else
				{
					dw_list.SetItemDouble( li_row, "outputSum", li_sumOutput );
				}
			}

			
			ib_retrieve = false;

			myReader.Close();
			oleDbCommand1.Dispose();
			
			// 전년도 잔액인 2가지를 계산하여 표시  
			if( li_datatype == 1 && ls_sCode == "711" )
			{
				li_remain = 0;

				string ls_YearMonth = "";
		
				// li_Month is reused here to hold the previous year, which gives the upper key
				// '(year-1)99'.
				li_Month = li_year - 1;
				ls_YearMonth = li_Month.ToString() + "99";
			
				// 기존 잔액
				ls_sql = " select ";
				ls_sql += "		sum (noteMoney) ";
				ls_sql += "	from ";
				ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_YearMonth + "' ";
				ls_sql += "		and dataType = '1' ";
				ls_sql += "		and minus = 'N' ";
				ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

				try
				{
					li_remain = li_remain + Convert.ToInt64(oleDbCommand1.ExecuteScalar());
				}
				catch( Exception Ex )
				{
					string ls_message = Ex.Message;
				}
				oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql += "		sum (noteMoney) ";
				ls_sql += "	from ";
				ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_YearMonth + "' ";
				ls_sql += "		and dataType = '1' ";
				ls_sql += "		and minus = 'Y' ";
				ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

				try
				{
					li_remain = li_remain - Convert.ToInt64(oleDbCommand1.ExecuteScalar());
				}
				catch( Exception Ex )
				{
					string ls_message = Ex.Message;
				}
				oleDbCommand1.Dispose();

            
				ls_sql = " select ";
				ls_sql += "		sum (noteMoney) ";
				ls_sql += "	from ";
				ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_YearMonth + "' ";
				ls_sql += "		and dataType = '2' ";
				ls_sql += "		and minus = 'N' ";
				ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

				try
				{
					li_remain = li_remain - Convert.ToInt64(oleDbCommand1.ExecuteScalar());
				}
				catch( Exception Ex )
				{
					string ls_message = Ex.Message;
				}

				oleDbCommand1.Dispose();

				ls_sql = " select ";
				ls_sql += "		sum (noteMoney) ";
				ls_sql += "	from ";
				ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_YearMonth + "' ";
				ls_sql += "		and dataType = '2' ";
				ls_sql += "		and minus = 'Y' ";
				ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 			

				try
				{
					li_remain = li_remain + Convert.ToInt64(oleDbCommand1.ExecuteScalar());
				}
				catch( Exception Ex )
				{
					string ls_message = Ex.Message;
				}

				oleDbCommand1.Dispose();
			
				// 잔액 합계
				ls_sql = " select ";
				ls_sql += "		sum(budget) ";
				ls_sql += " from ";
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		budgetYear = " + li_year.ToString();
				ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
				ls_sql += "		and sCode = '711' ";
				
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
				try
				{
					li_budget = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch( Exception ex )
				{
					string ls_message = ex.Message;
					li_budget = 0;
				}
				oleDbCommand1.Dispose();

				li_row = dw_list.InsertRow( 0 );
				dw_list.SetItemString( li_row, "treename", "전년도 이월금" );

				dw_list.SetItemString( li_row, "notememo", "전년도 이월금" );
				dw_list.SetItemString( li_row, "proofno", "0" );
				dw_list.SetItemString( li_row, "notedate", "0101" );
				dw_list.SetItemDouble( li_row, "income", li_remain );
				dw_list.SetItemDouble( li_row, "remain", li_remain );

				if( ib_budget1000 == true )
				{
					dw_list.SetItemDouble( li_row, "budget", li_budget * 1000 );
				}
				else
				{
					dw_list.SetItemDouble( li_row, "budget", li_budget );
				}
			}

			// When every entry falls in one month (no change of month counted), the summary band
			// is hidden.
			if( li_ReadRowCount < 1 )
			{
				dw_list.Modify("datawindow.summary.height='0'");
			}

			ls_sql = " select ";
			ls_sql += "		budget ";
			ls_sql += " from ";
			
			if( comboBoxType.SelectedIndex == 0 )
			{
				ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			
			ls_sql += "	where ";
			ls_sql += "		budgetYear = " + li_year.ToString();
			ls_sql += "		and noteid = '" + toSqlText( FormZalveNixMain.is_password ) + "'";
			
			if( textBoxTree.Text != "전체 계정 선택" )
			{
				ls_sql += "		and sCode = '" + toSqlText( ls_sCode ) + "' ";
			}
			oleDbCommand1.Dispose();

			// Final order: by month, then notedate ('0000' base budget, '0001' earlier total, then
			// month and day), then entry order.
			if( dw_list.RowCount > 0 )
			{
				dw_list.SetSort("yearmonth a, notedate a, noteOrder a ");
				dw_list.Sort();
				dw_list.CalculateGroups();
			}

			// Budget pass over the sorted rows. Rows '01' and '02' set the figure to their own
			// budget. Rows '04' add their transfer and show the new figure. All other rows show
			// the current figure. Example: base 1,000 and a transfer of −200 give 800 on that row
			// and after it; a later step of 1,500 resets the figure to 1,500.
			double ll_budgetKeep = 0;

			for( int li_index = 1; li_index < dw_list.RowCount + 1; li_index++ )
			{
				if( dw_list.GetItemString( li_index, "proofno" ) == "01" ||
					dw_list.GetItemString( li_index, "proofno" ) == "02")
				{
					ll_budgetKeep = dw_list.GetItemDouble( li_index, "budget");
					
					// Budget rows copy the running totals of the row above, so the totals column
					// has no gap.
					if( li_index != 1 )
					{
						dw_list.SetItemDouble( li_index, "incomesum", dw_list.GetItemDouble( li_index - 1, "incomesum") );
						dw_list.SetItemDouble( li_index, "outputsum", dw_list.GetItemDouble( li_index - 1, "outputsum") );
					}
				}
				else if( dw_list.GetItemString( li_index, "proofno" ) == "04" )
				{
					ll_budgetKeep = ll_budgetKeep + dw_list.GetItemDouble( li_index, "budget");

					dw_list.SetItemDouble( li_index, "budget", ll_budgetKeep);
				}
				else			
				{
					dw_list.SetItemDouble( li_index, "budget", ll_budgetKeep);
				}
			}

			// Totals pass for the selected type. The '03' row adds its earlier total and every
			// other row adds its signed amount, with remain = row budget − total. Example: budget
			// 800, a '03' total of 300 and an entry of 100 give totals 300 and 400 and remains 500
			// and 400.
			double ll_sum = 0;
			double ll_remain = 0;
			
			for( int li_index = 1; li_index < dw_list.RowCount + 1; li_index++ )
			{
				if( comboBoxType.SelectedIndex == 0 )
				{
					if( dw_list.GetItemString( li_index, "proofno" ) == "03" )
					{
						ll_sum = ll_sum + dw_list.GetItemDouble( li_index, "income" );
					}
					else
					{
						ll_sum = ll_sum + dw_list.GetItemDouble( li_index, "realincome" );
					}
					dw_list.SetItemDouble( li_index, "incomesum", ll_sum );
				}
				else
				{
					if( dw_list.GetItemString( li_index, "proofno" ) == "03" )
					{
						ll_sum = ll_sum + dw_list.GetItemDouble( li_index, "output" );
					}
					else
					{
						ll_sum = ll_sum + dw_list.GetItemDouble( li_index, "realoutput" );
					}
					dw_list.SetItemDouble( li_index, "outputsum", ll_sum );
				}

				ll_remain = dw_list.GetItemDouble( li_index, "budget" ) - ll_sum;
				dw_list.SetItemDouble( li_index, "remain", ll_remain );
			}

			dw_list.SetRedrawOn();
			oleDbConnection1.Close();
			
		}

		/// <summary>
		/// The 2012 range check runs first, and a refused range is not loaded.
		/// </summary>
		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( checkYear2012Code() == false )
			{
				return;
			}
			readDw();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( checkYear2012Code() == false )
			{
				return;
			}

			// In the list layout the account rows are read here as well, before readDw reloads
			// them.
			if( radioButton1.Checked == true)
			{
				readCode();
			}

			readDw();
		}

		/// <summary>
		/// Sets the print headings, then opens the print dialog. The period heading here has no '기간
		/// : ' prefix, so the printed title shows only the year and months.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			string ls_sql = "";

			// In the detail layout with no account chosen, '999' is stored, which getFullPath
			// treats as no account.
			if( radioButton2.Checked == true && is_sCode == "" )
			{
				is_sCode = "999";
			}
			
			int li_datatype = comboBoxType.SelectedIndex;

			int li_year = comboBoxYear.SelectedIndex + 2005;

			int li_month = 0;
            int li_tomonth = 0;

			li_month = (comboBoxMonth.SelectedIndex + 1);
			if( li_month < 10 )
			{
				string ls_month = "0" + li_month.ToString();
			}		
			
			li_tomonth = comboBoxMonthTo.SelectedIndex + 1;
			string ls_tomonth = li_tomonth.ToString();
			if( li_tomonth < 10 )
			{
				ls_tomonth = "0" + ls_tomonth;
			}
			dw_list.AcceptText();
			if( comboBoxMonthTo.SelectedIndex == comboBoxMonth.SelectedIndex )
			{
				dw_list.Modify("t_month.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + " 월'" );
			} 
			else
			{
				dw_list.Modify("t_month.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + " 월 ~ " + li_tomonth.ToString() + " 월'");				
			}

			if( oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			
			string ls_title = "";

			try
			{
				// ExecuteScalar returns only the first column of the first row, the facility name.
				// A missing row throws, and both that case and a blank name use '보육시설명 미설정'
				// (facility name not set).
				ls_title = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch( Exception ex )
			{
				ls_title = "보육시설명 미설정";
			}
			
			if( ls_title.Replace(" ", "").Trim() == "" )
			{
				ls_title = "보육시설명 미설정";
			}

			oleDbCommand1.Dispose();

			
			oleDbConnection1.Close();

			ls_title = "보육시설 : " + ls_title;

			dw_list.Modify("t_name.text = '" + ls_title + "'" );

			try
			{
				// Any error from the print dialog is reported as a printer connection problem.
				dw_list.PrintDialog();
			}
			catch( Exception Ex )
			{
				MessageBox.Show( "프린터 연결에 문제가 있습니다." + "\r\n" + "\r\n" +
					"케이블 연결 또는 프린터 전원을 확인해주십시오.",
					FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning );
			}
		}

		/// <summary>
		/// Switches to the list layout. The account box is cleared and locked, so the list queries
		/// filter by each row's own code. The reload runs only on the button being checked, not on
		/// it being cleared.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if( radioButton1.Checked == true )
			{
				textBoxTree.Text = "";
				textBoxTree.Enabled = false;
				labelTreeTitle.Enabled = false;
				checkBoxTreeSum.Enabled = true;
				readDw();
			}
		}
		
		/// <summary>
		/// Sets the detail button and then calls its handler directly as well.
		/// </summary>
		public void setTreeDetail()
		{
			radioButton2.Checked = true;
			radioButton2_CheckedChanged(this, null);
		}
		
		/// <summary>
		/// The detail layout needs a single type. With all accounts selected, it falls back to the
		/// list layout and warns. Otherwise the account box gets the all-accounts text, which makes
		/// the detail queries skip the sCode filter until an account is picked.
		/// </summary>
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			if( comboBoxType.SelectedIndex == 2 )
			{
				radioButton1.Checked = true;
				MessageBox.Show( "[전체계정] 으로 상세 계정 현황을 확인하실 수 없습니다." + "\r\n" + "\r\n" +
								 "[수입계정] 또는 [지출계정] 을 우선 선택해주십시오.",
								 FormZalveNixMain.is_ezTitle,
								 MessageBoxButtons.OK,
								 MessageBoxIcon.Warning );
				return;
			}

			if( radioButton2.Checked == true )
			{
				textBoxTree.Text = "전체 계정 선택";
				textBoxTree.Enabled = true;
				labelTreeTitle.Enabled = true;
				
				checkBoxTreeSum.Checked = false;
				checkBoxTreeSum.Enabled = false;

				labelMonthRange.Visible = true;
				comboBoxMonthTo.Visible = true;

				readDw();
			}
		}

		/// <summary>
		/// The trailer changes apply only to the 'dw_alltreelist' object. Checking the box shows
		/// both group trailers and the summary band at height 22; clearing it sets the trailers to
		/// 0 and the summary to 1.
		/// </summary>
		private void checkBoxTreeSum_CheckedChanged(object sender, System.EventArgs e)
		{
			if( dw_list.DataWindowObject == "dw_alltreelist" )
			{
				if( checkBoxTreeSum.Checked == false )
				{
					dw_list.Modify("DataWindow.Trailer.1.Height = '0'" );
					dw_list.Modify("DataWindow.Trailer.2.Height = '0'" );
					dw_list.Modify("DataWindow.Summary.Height = '1'" );
				}
				else
				{
					dw_list.Modify("DataWindow.Trailer.1.Height = '22'" );
					dw_list.Modify("DataWindow.Trailer.2.Height = '22'" );
					dw_list.Modify("DataWindow.Summary.Height = '22'" );
				}
			}
		}

		/// <summary>
		/// A code chosen for the old type no longer applies, so the code and its label are cleared
		/// before reloading.
		/// </summary>
		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			is_sCode = "";
			textBoxTree.Text = "";
			readDw();
		}

		private void textBoxTree_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void comboBoxYearTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			readDw();
		}

		private void comboBoxMonthTo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Returns false and warns when a 2012 range starts before March and ends after February.
		/// Such a range would mix the two code-table editions, since the edition is picked from the
		/// end month. Examples for 2012: January to April is refused; January to February passes
		/// and reads '2010'; March to April passes and reads '2012'.
		/// </summary>
		public bool checkYear2012Code()
		{
			int li_year = comboBoxYear.SelectedIndex + 2005;
			int li_tomonth = comboBoxMonthTo.SelectedIndex + 1;
			int li_frommonth = comboBoxMonth.SelectedIndex + 1;

			if( li_year == 2012 && li_frommonth < 3 && li_tomonth > 2 )
			{
				MessageBox.Show( "보건복지부의 새 계정이 2012 년 3 월 현금출납부 부터 적용이 되고 있습니다." + "\r\n" + "\r\n" +
					"1~2 월과 3 월 이후로 나누서 조회해주십시오.",
					FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning );
				
				return false;
			}
			return true;
		}

		/// <summary>
		/// This is the handler wired to the end-month list; it applies the same range check before
		/// reloading.
		/// </summary>
		private void comboBoxMonthTo_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			if( checkYear2012Code() == false )
			{
				return;
			}

			readDw();
		}

		/// <summary>
		/// Writes the rows currently shown as an Excel file at the path chosen in the dialog. A
		/// failure, for example when the file is already open, shows a message and returns.
		/// </summary>
		private void buttonSaveExcel_Click(object sender, System.EventArgs e)
		{
			if( saveFileDialog1.ShowDialog() == DialogResult.Cancel )
			{
				return;
			}
		
			string ls_fileName = saveFileDialog1.FileName;

			try
			{
				dw_list.SaveAs( ls_fileName, FileSaveAsType.Excel, true, FileSaveAsEncoding.UTF16LittleEndian );
			}
			catch( Exception ex )
			{
				MessageBox.Show( "엑셀로 저장하는데 문제가 있습니다." + "\r\n" + "\r\n" +
								 "해당 엑셀 파일이 열려있다면 닫아주십시오.",
								 "알림",
								 MessageBoxButtons.OK,
								 MessageBoxIcon.Warning );
				return;
			}
		}

		private void checkBoxWithBudget_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sets the list layout and a single-month report in one call. ai_type is 1-based (1
		/// income, 2 expense, 3 all), ai_year is a calendar year (2024 gives index 19) and ai_month
		/// a month number. Each assignment raises its own handler, and those handlers reload.
		/// </summary>
		public void batchData( int ai_type, int ai_year, int ai_month )
		{
			ib_retrieve = true;
			radioButton1.Checked = true;
			comboBoxType.SelectedIndex = ai_type - 1;
			comboBoxYear.SelectedIndex = ai_year - 2005;
			comboBoxMonth.SelectedIndex = ai_month - 1;
			ib_retrieve = false;
			// Assigned last so that the from-month and end month end equal, which gives a
			// one-month report.
			comboBoxMonthTo.SelectedIndex = ai_month - 1;
            checkBoxWithBudget_CheckedChanged(this, null);
		}

		public void batchPrint()
		{
		}

		/// <summary>
		/// Reads the memo line type, then checks the budget mode, whose handler loads the list with
		/// budgets.
		/// </summary>
		private void FormMonthStat_Load(object sender, System.EventArgs e)
		{
			string ls_sql = "";
			
			if( oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "		lineType ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			
			// There is no catch here, so a missing or non-numeric lineType raises out of the Load
			// handler.
			ii_lineType = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			
			oleDbCommand1.Dispose();
		
			oleDbConnection1.Close();

			checkBoxWithBudget_CheckedChanged( sender, e );
			
			// Checking this button raises its handler, which selects the list layout and reloads.
			radioButtonBudget.Checked = true;

			if( ii_type == 1 )
			{
				setTreeDetail();
			}
		}

		/// <summary>
		/// Budget-and-execution mode: list layout, account box cleared, budgets looked up by
		/// readDwForAllTreeList.
		/// </summary>
		private void radioButtonBudget_CheckedChanged(object sender, System.EventArgs e)
		{
			if( radioButtonBudget.Checked == true )
			{
				radioButton1.Checked = true;
				textBoxTree.Text = "";
				textBoxTree.Enabled = false;
				labelTreeTitle.Enabled = false;
				checkBoxTreeSum.Enabled = true;
				readDw();
			}
		}

		/// <summary>
		/// Minimal mode: the same list layout without budget lookups.
		/// </summary>
		private void radioButtonBasic_CheckedChanged(object sender, System.EventArgs e)
		{
			if( radioButtonBasic.Checked == true )
			{
				radioButton1.Checked = true;
				textBoxTree.Text = "";
				textBoxTree.Enabled = false;
				labelTreeTitle.Enabled = false;
				checkBoxTreeSum.Enabled = true;
				readDw();
			}
		}

		/// <summary>
		/// Budget-and-remaining mode: list layout with budgets looked up, the same as the budget
		/// mode on the loading side.
		/// </summary>
		private void radioButtonRemain_CheckedChanged(object sender, System.EventArgs e)
		{
			if( radioButtonRemain.Checked == true )
			{
				radioButton1.Checked = true;
				textBoxTree.Text = "";
				textBoxTree.Enabled = false;
				labelTreeTitle.Enabled = false;
				checkBoxTreeSum.Enabled = true;
				readDw();
			}
		}

		/// <summary>
		/// Runs on each activation, including when the form regains focus after a dialog. It
		/// rereads the memo line type and the budget scale, reloads the rows, then applies the
		/// stamp titles and images to the DataWindow.
		/// </summary>
		private void FormMonthStat_Activated(object sender, System.EventArgs e)
		{
			string ls_sql = "";
			
			if( oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "		lineType ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";
			
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			
			ii_lineType = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());

			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		budgetBaseMoney ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";
	
			int li_budget1000 = 0;

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			try
			{
				// A missing or non-numeric setting falls back to 1000, so budgets are scaled by
				// default. Any other number turns scaling off.
				li_budget1000 = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString().Trim());
			}
			catch( Exception Ex )
			{
				li_budget1000 = 1000;
			}
			    
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			
			if( li_budget1000 == 1000 )
			{
				ib_budget1000 = true;
			}
			else
			{
				ib_budget1000 = false;
			}

				
			if( ii_type == 1 )
			{
				setTreeDetail();
			}

			// Reload after the settings above, so the budget scale and memo handling apply to the
			// new rows.
			readDw();
			
			if( oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
			
			ls_sql = " select ";
			ls_sql += "		stamp1 ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			
			string ls_chief = "";
			
			try
			{
				// stamp1 holds the path of the image used as the head's stamp. An empty or
				// unreadable value leaves the picture unchanged.
				ls_chief = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch( Exception ex )
			{
				ls_chief = "";
			}
			
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		stamp1Chk, stamp2Chk, stamp3Chk, stamp4Chk, stampTitle1, stampTitle2, stampTitle3, stampType ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			System.Data.OleDb.OleDbDataReader myReader = oleDbCommand1.ExecuteReader();

			while(myReader.Read())
			{

				string ls_ilban = "";
				string ls_siljang = "";

				if( myReader.GetString(0) == "Y" )
				{
					ls_ilban = "Y";
				}
				else
				{
					ls_ilban = "N";
				}

				if( myReader.GetString(1) == "Y" )
				{
					ls_siljang = "Y";
				}
				else
				{
					ls_siljang = "N";
				}
			
				// Columns 4 and 5, stampTitle1 and stampTitle2, become the texts of take_t and
				// chief_t. With several rows, the last row's titles remain.
				dw_list.Modify("take_t.text = '" + myReader.GetString(4) + "'");
				dw_list.Modify("chief_t.text = '" + myReader.GetString(5) + "'");
			}
			myReader.Close();
			oleDbCommand1.Dispose();

			if( ls_chief != "" )
			{
				try
				{
					// If Modify throws, a message is shown and the handler ends, so the second
					// stamp is not applied.
					dw_list.Modify("p_1.Filename = '" + ls_chief + "'"); // 이미지 사용
				}
				catch( Exception ex )
				{
					MessageBox.Show( "시설장 도장으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다."+ "\r\n" + "\r\n" +
									 "[" + FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.",
									 FormZalveNixMain.is_ezTitle,
									 MessageBoxButtons.OK,
									 MessageBoxIcon.Warning );
					return;
				}
			}

			ls_sql = " select ";
			ls_sql += "		stamp2 ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql , oleDbConnection1); 				
			
			string ls_chulna = "";
			
			try
			{
				// stamp2 holds the image path for the person in charge, applied to p_2 the same
				// way as p_1.
				ls_chulna = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch( Exception ex )
			{
				ls_chulna = "";
			}
			
			oleDbCommand1.Dispose();
		
			oleDbConnection1.Close();

			if( ls_chulna != "" )
			{
				try
				{
					dw_list.Modify("p_2.Filename = '" + ls_chulna + "'"); // 이미지 사용
				}
				catch( Exception ex )
				{
					MessageBox.Show( "담당자 도장으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다."+ "\r\n" + "\r\n" +
						"[" + FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.",
						FormZalveNixMain.is_ezTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning );
				}
			}
		}
	}
}
