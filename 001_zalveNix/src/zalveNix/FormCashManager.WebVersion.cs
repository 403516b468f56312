using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using Sybase.DataWindow;
using Microsoft.VisualBasic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Resources;




namespace zalveNix
{
	/// <summary> 
	/// FormCashManager에 대한 요약 설명입니다.
	/// </summary>
	public partial class FormCashManager : System.Windows.Forms.Form
	{
        
#if WEB_VERSION
		protected SafeFile.SafeFileOpen safeFileOpen;
#endif
		private System.Windows.Forms.Button buttonMakeProofNo;
        private DateTime startDate;
        private DateTime endDate;
        private System.Windows.Forms.TextBox textBoxHistory;



#if WEB_VERSION	// 다른 빌드(웹 버전)의 생성자: MenuTopRebuild, displayData 가 이 프로그램에 없어 빌드에서 빠집니다.
		public FormCashManager()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
            //디자인 콤보박스 값 셋팅
            int year;
            // Builds the year list from summaryYear+100 down to summaryYear-100, 201 entries,
            // newest first. It is added after the designer's fixed 2005–2050 list, so years in
            // that range appear twice. For example, with 2024 the loop adds "2124 년" through "1924
            // 년".
            for (year = zalveNix.MenuTopRebuild.summaryYear + 100; year >= zalveNix.MenuTopRebuild.summaryYear - 100; year--)
            {
                this.comboBoxYear.Items.Add(year.ToString() + " 년"); //년도콤보박스의 옵션 초기화
            }

            // The text must match an item exactly, including the space before "년", or the
            // DropDownList style will not select it.
            this.comboBoxYear.Text = zalveNix.MenuTopRebuild.summaryYear + " 년";   //년도 콤보박스의 값을 기준 년도로 설정
            //월 초기화
            this.comboBoxMonth.Items.Add("전체");

            for (int i = 1; i <= 12; i++)
            {
                this.comboBoxMonth.Items.Add(i + " 월"); //월 콤보박스의 옵션 초기화
            }
            // "전체" is the first month item, so the list opens on the whole year rather than on a
            // single month.
            this.comboBoxMonth.Text = "전체"; //월 콤보박스의 값을 전체로 설정
            // Only this text is set, and it has to match an item in comboBoxDataType exactly;
            // "전체자료" is that combo's first designer item.
            this.comboBoxDataType.Text = "전체자료";

            //display data
            displayData();
            // Gives focus back to the grid once the initial load is done, so the keyboard goes
            // straight to the entries.
            this.dw_list.Focus();

		}
#endif

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormCashManager));
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.comboBoxMonth = new System.Windows.Forms.ComboBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelCash = new System.Windows.Forms.Panel();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.radioButtonDefaultDataType2 = new System.Windows.Forms.RadioButton();
            this.radioButtonDefaultDataType1 = new System.Windows.Forms.RadioButton();
            this.buttonAddNewLine = new System.Windows.Forms.Button();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelPrint = new System.Windows.Forms.Label();
            this.labelPrintAll = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.labelFromExcel = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.labelExcel = new System.Windows.Forms.Label();
            this.labelMoveUp = new System.Windows.Forms.Label();
            this.labelMoveDown = new System.Windows.Forms.Label();
            this.labelSelectAll = new System.Windows.Forms.Label();
            this.labelMakeProofNo = new System.Windows.Forms.Label();
            this.buttonAutoChargeSave = new System.Windows.Forms.Button();
            this.buttonAddPay = new System.Windows.Forms.Button();
            this.buttonAddCharge = new System.Windows.Forms.Button();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.dw_report_data = new Sybase.DataWindow.DataWindowControl();
            this.dw_print = new Sybase.DataWindow.DataWindowControl();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.dw_excel = new Sybase.DataWindow.DataWindowControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dw_printBatchTitle = new Sybase.DataWindow.DataWindowControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.labelClosePrint = new System.Windows.Forms.Label();
            this.labelPrintPreview = new System.Windows.Forms.Label();
            this.labelGuide1 = new System.Windows.Forms.Label();
            this.dw_group = new Sybase.DataWindow.DataWindowControl();
            this.dw_listCopy = new Sybase.DataWindow.DataWindowControl();
            this.checkBoxAuto = new System.Windows.Forms.CheckBox();
            this.panelCash.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // dw_list
            // 
            this.dw_list.DataWindowObject = "dw_cashmanager";
            this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_list.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_list.Location = new System.Drawing.Point(0, 0);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = ((Sybase.DataWindow.DataWindowScrollBars)(((Sybase.DataWindow.DataWindowScrollBars.Horizontal | Sybase.DataWindow.DataWindowScrollBars.Vertical) 
            | Sybase.DataWindow.DataWindowScrollBars.UseThemes)));
            this.dw_list.Size = new System.Drawing.Size(1008, 502);
            this.dw_list.TabIndex = 2;
            this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
            this.dw_list.RowFocusChanged += new Sybase.DataWindow.RowFocusChangedEventHandler(this.dw_list_RowFocusChanged);
            this.dw_list.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
            this.dw_list.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dw_list_MouseDown);
            this.dw_list.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dw_list_MouseMove);
            this.dw_list.DragDrop += new System.Windows.Forms.DragEventHandler(this.dw_list_DragDrop);
            this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
            this.dw_list.RowFocusChanging += new Sybase.DataWindow.RowFocusChangingEventHandler(this.dw_list_RowFocusChanging);
            this.dw_list.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dw_list_MouseUp);
            this.dw_list.DragEnter += new System.Windows.Forms.DragEventHandler(this.dw_list_DragEnter);
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.BackColor = System.Drawing.Color.MistyRose;
            this.buttonUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonUpdate.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.buttonUpdate.ForeColor = System.Drawing.Color.Black;
            this.buttonUpdate.Location = new System.Drawing.Point(932, 29);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(65, 23);
            this.buttonUpdate.TabIndex = 8;
            this.buttonUpdate.Text = "저장(F2)";
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDelete.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.buttonDelete.ForeColor = System.Drawing.Color.Black;
            this.buttonDelete.Location = new System.Drawing.Point(883, 29);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(47, 23);
            this.buttonDelete.TabIndex = 7;
            this.buttonDelete.Text = "삭제";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            this.buttonDelete.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonDelete_KeyDown);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BackColor = System.Drawing.Color.AliceBlue;
            this.buttonAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAdd.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.buttonAdd.ForeColor = System.Drawing.Color.Black;
            this.buttonAdd.Location = new System.Drawing.Point(315, 29);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(131, 23);
            this.buttonAdd.TabIndex = 6;
            this.buttonAdd.Text = "현금출납부 간편입력";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            this.buttonAdd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonAdd_KeyDown);
            // 
            // comboBoxYear
            // 
            this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxYear.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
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
            ""});
            this.comboBoxYear.Location = new System.Drawing.Point(46, 8);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(67, 20);
            this.comboBoxYear.TabIndex = 13;
            this.comboBoxYear.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxYear_KeyDown);
            this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
            // 
            // comboBoxMonth
            // 
            this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMonth.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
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
            this.comboBoxMonth.Location = new System.Drawing.Point(112, 8);
            this.comboBoxMonth.MaxDropDownItems = 13;
            this.comboBoxMonth.Name = "comboBoxMonth";
            this.comboBoxMonth.Size = new System.Drawing.Size(56, 20);
            this.comboBoxMonth.TabIndex = 14;
            this.comboBoxMonth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxMonth_KeyDown);
            this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(57, 41);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panelCash
            // 
            this.panelCash.BackColor = System.Drawing.SystemColors.Control;
            this.panelCash.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelCash.Controls.Add(this.checkBoxAuto);
            this.panelCash.Controls.Add(this.button4);
            this.panelCash.Controls.Add(this.button3);
            this.panelCash.Controls.Add(this.radioButtonDefaultDataType2);
            this.panelCash.Controls.Add(this.radioButtonDefaultDataType1);
            this.panelCash.Controls.Add(this.buttonAddNewLine);
            this.panelCash.Controls.Add(this.comboBoxDataType);
            this.panelCash.Controls.Add(this.comboBoxYear);
            this.panelCash.Controls.Add(this.label2);
            this.panelCash.Controls.Add(this.label4);
            this.panelCash.Controls.Add(this.labelPrint);
            this.panelCash.Controls.Add(this.labelPrintAll);
            this.panelCash.Controls.Add(this.button2);
            this.panelCash.Controls.Add(this.labelFromExcel);
            this.panelCash.Controls.Add(this.button1);
            this.panelCash.Controls.Add(this.labelExcel);
            this.panelCash.Controls.Add(this.labelMoveUp);
            this.panelCash.Controls.Add(this.labelMoveDown);
            this.panelCash.Controls.Add(this.labelSelectAll);
            this.panelCash.Controls.Add(this.labelMakeProofNo);
            this.panelCash.Controls.Add(this.buttonAutoChargeSave);
            this.panelCash.Controls.Add(this.buttonAddPay);
            this.panelCash.Controls.Add(this.buttonAddCharge);
            this.panelCash.Controls.Add(this.buttonCopy);
            this.panelCash.Controls.Add(this.dw_report_data);
            this.panelCash.Controls.Add(this.comboBoxMonth);
            this.panelCash.Controls.Add(this.buttonDelete);
            this.panelCash.Controls.Add(this.buttonAdd);
            this.panelCash.Controls.Add(this.buttonUpdate);
            this.panelCash.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCash.Location = new System.Drawing.Point(0, 0);
            this.panelCash.Name = "panelCash";
            this.panelCash.Size = new System.Drawing.Size(1008, 62);
            this.panelCash.TabIndex = 15;
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.MistyRose;
            this.button4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button4.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.button4.ForeColor = System.Drawing.Color.Black;
            this.button4.Location = new System.Drawing.Point(791, 6);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(65, 23);
            this.button4.TabIndex = 57;
            this.button4.Text = "띄어쓰기";
            this.button4.Visible = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.AliceBlue;
            this.button3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button3.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.button3.ForeColor = System.Drawing.Color.Black;
            this.button3.Location = new System.Drawing.Point(713, 29);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(119, 23);
            this.button3.TabIndex = 56;
            this.button3.Text = "필요경비 엑셀등록";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // radioButtonDefaultDataType2
            // 
            this.radioButtonDefaultDataType2.BackColor = System.Drawing.Color.AliceBlue;
            this.radioButtonDefaultDataType2.Checked = true;
            this.radioButtonDefaultDataType2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radioButtonDefaultDataType2.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.radioButtonDefaultDataType2.Location = new System.Drawing.Point(227, 0);
            this.radioButtonDefaultDataType2.Name = "radioButtonDefaultDataType2";
            this.radioButtonDefaultDataType2.Size = new System.Drawing.Size(47, 18);
            this.radioButtonDefaultDataType2.TabIndex = 55;
            this.radioButtonDefaultDataType2.TabStop = true;
            this.radioButtonDefaultDataType2.Text = "세출";
            this.radioButtonDefaultDataType2.Visible = false;
            this.radioButtonDefaultDataType2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButtonDefaultDataType2_KeyDown);
            // 
            // radioButtonDefaultDataType1
            // 
            this.radioButtonDefaultDataType1.BackColor = System.Drawing.Color.AliceBlue;
            this.radioButtonDefaultDataType1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.radioButtonDefaultDataType1.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.radioButtonDefaultDataType1.Location = new System.Drawing.Point(178, 0);
            this.radioButtonDefaultDataType1.Name = "radioButtonDefaultDataType1";
            this.radioButtonDefaultDataType1.Size = new System.Drawing.Size(47, 18);
            this.radioButtonDefaultDataType1.TabIndex = 54;
            this.radioButtonDefaultDataType1.Text = "세입";
            this.radioButtonDefaultDataType1.Visible = false;
            this.radioButtonDefaultDataType1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radioButtonDefaultDataType1_KeyDown);
            // 
            // buttonAddNewLine
            // 
            this.buttonAddNewLine.BackColor = System.Drawing.Color.AliceBlue;
            this.buttonAddNewLine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddNewLine.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAddNewLine.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.buttonAddNewLine.ForeColor = System.Drawing.Color.Black;
            this.buttonAddNewLine.Location = new System.Drawing.Point(182, 29);
            this.buttonAddNewLine.Name = "buttonAddNewLine";
            this.buttonAddNewLine.Size = new System.Drawing.Size(131, 23);
            this.buttonAddNewLine.TabIndex = 53;
            this.buttonAddNewLine.Text = "현금출납부 바로작성";
            this.buttonAddNewLine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddNewLine.Click += new System.EventHandler(this.buttonAddNewLine_Click);
            this.buttonAddNewLine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonAddNewLine_KeyDown);
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.comboBoxDataType.Items.AddRange(new object[] {
            "전체자료",
            "수입",
            "지출"});
            this.comboBoxDataType.Location = new System.Drawing.Point(46, 31);
            this.comboBoxDataType.MaxDropDownItems = 13;
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(122, 20);
            this.comboBoxDataType.TabIndex = 15;
            this.comboBoxDataType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxDataType_KeyDown);
            this.comboBoxDataType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Location = new System.Drawing.Point(7, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 15);
            this.label2.TabIndex = 51;
            this.label2.Text = "년월 :";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.Control;
            this.label4.Location = new System.Drawing.Point(7, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 15);
            this.label4.TabIndex = 52;
            this.label4.Text = "유형 :";
            // 
            // labelPrint
            // 
            this.labelPrint.BackColor = System.Drawing.SystemColors.Control;
            this.labelPrint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelPrint.Image = ((System.Drawing.Image)(resources.GetObject("labelPrint.Image")));
            this.labelPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrint.Location = new System.Drawing.Point(882, 8);
            this.labelPrint.Name = "labelPrint";
            this.labelPrint.Size = new System.Drawing.Size(115, 21);
            this.labelPrint.TabIndex = 43;
            this.labelPrint.Text = "현금출납부 출력";
            this.labelPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // labelPrintAll
            // 
            this.labelPrintAll.BackColor = System.Drawing.SystemColors.Control;
            this.labelPrintAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelPrintAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelPrintAll.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintAll.Image")));
            this.labelPrintAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrintAll.Location = new System.Drawing.Point(790, 8);
            this.labelPrintAll.Name = "labelPrintAll";
            this.labelPrintAll.Size = new System.Drawing.Size(90, 21);
            this.labelPrintAll.TabIndex = 42;
            this.labelPrintAll.Text = "결의서 출력";
            this.labelPrintAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelPrintAll.Click += new System.EventHandler(this.buttonPrintAll_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button2.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.button2.ForeColor = System.Drawing.Color.Black;
            this.button2.Location = new System.Drawing.Point(782, 107);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(99, 23);
            this.button2.TabIndex = 41;
            this.button2.Text = "현금출납부출력";
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // labelFromExcel
            // 
            this.labelFromExcel.BackColor = System.Drawing.SystemColors.Control;
            this.labelFromExcel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelFromExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelFromExcel.ForeColor = System.Drawing.Color.Black;
            this.labelFromExcel.Image = ((System.Drawing.Image)(resources.GetObject("labelFromExcel.Image")));
            this.labelFromExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFromExcel.Location = new System.Drawing.Point(660, 8);
            this.labelFromExcel.Name = "labelFromExcel";
            this.labelFromExcel.Size = new System.Drawing.Size(127, 20);
            this.labelFromExcel.TabIndex = 40;
            this.labelFromExcel.Text = "엑셀에서 가져오기";
            this.labelFromExcel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelFromExcel, "엑셀 파일에서 현금 출납부로 가져옵니다");
            this.labelFromExcel.Click += new System.EventHandler(this.buttonFromExcel_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(916, 101);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(78, 23);
            this.button1.TabIndex = 39;
            this.button1.Text = "반환금입력";
            this.button1.Visible = false;
            // 
            // labelExcel
            // 
            this.labelExcel.BackColor = System.Drawing.SystemColors.Control;
            this.labelExcel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelExcel.ForeColor = System.Drawing.Color.Black;
            this.labelExcel.Image = ((System.Drawing.Image)(resources.GetObject("labelExcel.Image")));
            this.labelExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelExcel.Location = new System.Drawing.Point(568, 8);
            this.labelExcel.Name = "labelExcel";
            this.labelExcel.Size = new System.Drawing.Size(90, 20);
            this.labelExcel.TabIndex = 38;
            this.labelExcel.Text = "엑셀로 저장";
            this.labelExcel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelExcel, "현금 출납부를 엑셀 파일로 저장합니다");
            this.labelExcel.Click += new System.EventHandler(this.buttonExcel_Click);
            // 
            // labelMoveUp
            // 
            this.labelMoveUp.BackColor = System.Drawing.SystemColors.Control;
            this.labelMoveUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelMoveUp.ForeColor = System.Drawing.Color.Black;
            this.labelMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("labelMoveUp.Image")));
            this.labelMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMoveUp.Location = new System.Drawing.Point(395, 8);
            this.labelMoveUp.Name = "labelMoveUp";
            this.labelMoveUp.Size = new System.Drawing.Size(78, 20);
            this.labelMoveUp.TabIndex = 37;
            this.labelMoveUp.Text = "한칸 위로";
            this.labelMoveUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelMoveUp, "같은 일자내에서 위치를 위로 한칸 조정합니다");
            this.labelMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // labelMoveDown
            // 
            this.labelMoveDown.BackColor = System.Drawing.SystemColors.Control;
            this.labelMoveDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelMoveDown.ForeColor = System.Drawing.Color.Black;
            this.labelMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("labelMoveDown.Image")));
            this.labelMoveDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMoveDown.Location = new System.Drawing.Point(475, 8);
            this.labelMoveDown.Name = "labelMoveDown";
            this.labelMoveDown.Size = new System.Drawing.Size(91, 20);
            this.labelMoveDown.TabIndex = 36;
            this.labelMoveDown.Text = "한칸 아래로";
            this.labelMoveDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelMoveDown, "같은 일자 내에서 위치를 아래로 한칸 조정합니다");
            this.labelMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // labelSelectAll
            // 
            this.labelSelectAll.BackColor = System.Drawing.SystemColors.Control;
            this.labelSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelSelectAll.ForeColor = System.Drawing.Color.Black;
            this.labelSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("labelSelectAll.Image")));
            this.labelSelectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSelectAll.Location = new System.Drawing.Point(287, 8);
            this.labelSelectAll.Name = "labelSelectAll";
            this.labelSelectAll.Size = new System.Drawing.Size(106, 20);
            this.labelSelectAll.TabIndex = 35;
            this.labelSelectAll.Text = "모든 자료 선택";
            this.labelSelectAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelSelectAll, "현재 화면의 모든 자료들을 선택합니다");
            this.labelSelectAll.Click += new System.EventHandler(this.buttonSelectAll_Click);
            // 
            // labelMakeProofNo
            // 
            this.labelMakeProofNo.BackColor = System.Drawing.SystemColors.Control;
            this.labelMakeProofNo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelMakeProofNo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelMakeProofNo.ForeColor = System.Drawing.Color.Black;
            this.labelMakeProofNo.Image = ((System.Drawing.Image)(resources.GetObject("labelMakeProofNo.Image")));
            this.labelMakeProofNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMakeProofNo.Location = new System.Drawing.Point(181, 8);
            this.labelMakeProofNo.Name = "labelMakeProofNo";
            this.labelMakeProofNo.Size = new System.Drawing.Size(104, 20);
            this.labelMakeProofNo.TabIndex = 34;
            this.labelMakeProofNo.Text = "증빙서 재배열";
            this.labelMakeProofNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this.labelMakeProofNo, "회계년도 동안의 증빙서를 순차적으로 재배열합니다");
            this.labelMakeProofNo.Click += new System.EventHandler(this.buttonMakeProofNo_Click);
            // 
            // buttonAutoChargeSave
            // 
            this.buttonAutoChargeSave.BackColor = System.Drawing.Color.AliceBlue;
            this.buttonAutoChargeSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAutoChargeSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAutoChargeSave.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.buttonAutoChargeSave.ForeColor = System.Drawing.Color.Black;
            this.buttonAutoChargeSave.Location = new System.Drawing.Point(606, 29);
            this.buttonAutoChargeSave.Name = "buttonAutoChargeSave";
            this.buttonAutoChargeSave.Size = new System.Drawing.Size(106, 23);
            this.buttonAutoChargeSave.TabIndex = 31;
            this.buttonAutoChargeSave.Text = "보육료 엑셀등록";
            this.buttonAutoChargeSave.Click += new System.EventHandler(this.buttonAutoChargeSave_Click);
            this.buttonAutoChargeSave.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonAutoChargeSave_KeyDown);
            // 
            // buttonAddPay
            // 
            this.buttonAddPay.BackColor = System.Drawing.Color.AliceBlue;
            this.buttonAddPay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddPay.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAddPay.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.buttonAddPay.ForeColor = System.Drawing.Color.Black;
            this.buttonAddPay.Location = new System.Drawing.Point(448, 29);
            this.buttonAddPay.Name = "buttonAddPay";
            this.buttonAddPay.Size = new System.Drawing.Size(70, 23);
            this.buttonAddPay.TabIndex = 29;
            this.buttonAddPay.Text = "급여 작성";
            this.buttonAddPay.Click += new System.EventHandler(this.buttonAddPay_Click);
            this.buttonAddPay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonAddPay_KeyDown);
            // 
            // buttonAddCharge
            // 
            this.buttonAddCharge.BackColor = System.Drawing.Color.AliceBlue;
            this.buttonAddCharge.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddCharge.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAddCharge.Font = new System.Drawing.Font("돋움체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.buttonAddCharge.ForeColor = System.Drawing.Color.Black;
            this.buttonAddCharge.Location = new System.Drawing.Point(518, 29);
            this.buttonAddCharge.Name = "buttonAddCharge";
            this.buttonAddCharge.Size = new System.Drawing.Size(86, 23);
            this.buttonAddCharge.TabIndex = 28;
            this.buttonAddCharge.Text = "보육료 작성";
            this.buttonAddCharge.Click += new System.EventHandler(this.buttonAddCharge_Click);
            this.buttonAddCharge.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonAddCharge_KeyDown);
            // 
            // buttonCopy
            // 
            this.buttonCopy.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCopy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCopy.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.buttonCopy.ForeColor = System.Drawing.Color.Black;
            this.buttonCopy.Location = new System.Drawing.Point(836, 29);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(45, 23);
            this.buttonCopy.TabIndex = 26;
            this.buttonCopy.Text = "복사";
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            this.buttonCopy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonCopy_KeyDown);
            // 
            // dw_report_data
            // 
            this.dw_report_data.BorderStyle = Sybase.DataWindow.DataWindowBorderStyle.None;
            this.dw_report_data.DataWindowObject = "dw_xml_noteData";
            this.dw_report_data.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_report_data.Location = new System.Drawing.Point(3000, 3000);
            this.dw_report_data.Name = "dw_report_data";
            this.dw_report_data.ScrollBars = ((Sybase.DataWindow.DataWindowScrollBars)(((Sybase.DataWindow.DataWindowScrollBars.Horizontal | Sybase.DataWindow.DataWindowScrollBars.Vertical) 
            | Sybase.DataWindow.DataWindowScrollBars.UseThemes)));
            this.dw_report_data.TabIndex = 19;
            this.dw_report_data.Text = "dataWindowControl1";
            this.dw_report_data.Visible = false;
            // 
            // dw_print
            // 
            this.dw_print.DataWindowObject = "dw_printcashmanager";
            this.dw_print.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_print.LibraryList = "d:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_print.Location = new System.Drawing.Point(0, 0);
            this.dw_print.Name = "dw_print";
            this.dw_print.ScrollBars = ((Sybase.DataWindow.DataWindowScrollBars)(((Sybase.DataWindow.DataWindowScrollBars.Horizontal | Sybase.DataWindow.DataWindowScrollBars.Vertical) 
            | Sybase.DataWindow.DataWindowScrollBars.UseShowScrollBar)));
            this.dw_print.Size = new System.Drawing.Size(831, 435);
            this.dw_print.TabIndex = 33;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "이지노트 웹_현금출납부";
            this.saveFileDialog1.Filter = "엑셀 파일 (*.xls)|*.xls";
            // 
            // dw_excel
            // 
            this.dw_excel.DataWindowObject = "dw_cashmanager_excel";
            this.dw_excel.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_excel.Location = new System.Drawing.Point(396, 47);
            this.dw_excel.Name = "dw_excel";
            this.dw_excel.ScrollBars = ((Sybase.DataWindow.DataWindowScrollBars)(((Sybase.DataWindow.DataWindowScrollBars.Horizontal | Sybase.DataWindow.DataWindowScrollBars.Vertical) 
            | Sybase.DataWindow.DataWindowScrollBars.UseThemes)));
            this.dw_excel.Size = new System.Drawing.Size(375, 172);
            this.dw_excel.TabIndex = 31;
            this.dw_excel.Visible = false;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 10;
            this.toolTip1.ReshowDelay = 100;
            // 
            // dw_printBatchTitle
            // 
            this.dw_printBatchTitle.DataWindowObject = "dw_cashmanager_excel";
            this.dw_printBatchTitle.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_printBatchTitle.Location = new System.Drawing.Point(3000, 3000);
            this.dw_printBatchTitle.Name = "dw_printBatchTitle";
            this.dw_printBatchTitle.ScrollBars = ((Sybase.DataWindow.DataWindowScrollBars)(((Sybase.DataWindow.DataWindowScrollBars.Horizontal | Sybase.DataWindow.DataWindowScrollBars.Vertical) 
            | Sybase.DataWindow.DataWindowScrollBars.UseThemes)));
            this.dw_printBatchTitle.Size = new System.Drawing.Size(375, 172);
            this.dw_printBatchTitle.TabIndex = 36;
            this.dw_printBatchTitle.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.labelGuide1);
            this.panel2.Controls.Add(this.dw_group);
            this.panel2.Controls.Add(this.dw_list);
            this.panel2.Controls.Add(this.dw_printBatchTitle);
            this.panel2.Controls.Add(this.dw_excel);
            this.panel2.Controls.Add(this.dw_listCopy);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 62);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1008, 502);
            this.panel2.TabIndex = 38;
            this.panel2.TabStop = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Location = new System.Drawing.Point(47, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(833, 476);
            this.panel1.TabIndex = 40;
            this.panel1.Visible = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dw_print);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 39);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(831, 435);
            this.panel4.TabIndex = 60;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.CornflowerBlue;
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.labelClosePrint);
            this.panel3.Controls.Add(this.labelPrintPreview);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(831, 39);
            this.panel3.TabIndex = 59;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(14, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(168, 16);
            this.label5.TabIndex = 59;
            this.label5.Text = "현금 출납부 프린트 미리보기";
            // 
            // labelClosePrint
            // 
            this.labelClosePrint.BackColor = System.Drawing.SystemColors.Control;
            this.labelClosePrint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelClosePrint.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelClosePrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelClosePrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelClosePrint.Location = new System.Drawing.Point(748, 7);
            this.labelClosePrint.Name = "labelClosePrint";
            this.labelClosePrint.Size = new System.Drawing.Size(74, 26);
            this.labelClosePrint.TabIndex = 58;
            this.labelClosePrint.Text = "닫기";
            this.labelClosePrint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelClosePrint.Click += new System.EventHandler(this.labelClosePrint_Click);
            // 
            // labelPrintPreview
            // 
            this.labelPrintPreview.BackColor = System.Drawing.SystemColors.Control;
            this.labelPrintPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPrintPreview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelPrintPreview.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("labelPrintPreview.Image")));
            this.labelPrintPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPrintPreview.Location = new System.Drawing.Point(670, 7);
            this.labelPrintPreview.Name = "labelPrintPreview";
            this.labelPrintPreview.Size = new System.Drawing.Size(77, 26);
            this.labelPrintPreview.TabIndex = 57;
            this.labelPrintPreview.Text = "   프린트";
            this.labelPrintPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPrintPreview.Click += new System.EventHandler(this.labelPrintPreview_Click);
            // 
            // labelGuide1
            // 
            this.labelGuide1.BackColor = System.Drawing.Color.LightYellow;
            this.labelGuide1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelGuide1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelGuide1.Location = new System.Drawing.Point(397, 179);
            this.labelGuide1.Name = "labelGuide1";
            this.labelGuide1.Size = new System.Drawing.Size(293, 58);
            this.labelGuide1.TabIndex = 39;
            this.labelGuide1.Text = "여러 줄을 한번에 선택시에는 시작 줄의 선택란에서 마우스 버튼을 클릭한 상태에서 마우스를 이동 후 종료 줄에서 마우스 버튼을 놓으면 한번에 여러 줄이 선택됩니다.";
            this.labelGuide1.Visible = false;
            // 
            // dw_group
            // 
            this.dw_group.DataWindowObject = "dw_cashmanager";
            this.dw_group.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_group.Location = new System.Drawing.Point(3000, 3000);
            this.dw_group.Name = "dw_group";
            this.dw_group.ScrollBars = ((Sybase.DataWindow.DataWindowScrollBars)(((Sybase.DataWindow.DataWindowScrollBars.Horizontal | Sybase.DataWindow.DataWindowScrollBars.Vertical) 
            | Sybase.DataWindow.DataWindowScrollBars.UseShowScrollBar)));
            this.dw_group.Size = new System.Drawing.Size(30, 30);
            this.dw_group.TabIndex = 37;
            // 
            // dw_listCopy
            // 
            this.dw_listCopy.DataWindowObject = "dw_cashmanager";
            this.dw_listCopy.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_listCopy.Location = new System.Drawing.Point(3000, 3000);
            this.dw_listCopy.Name = "dw_listCopy";
            this.dw_listCopy.ScrollBars = ((Sybase.DataWindow.DataWindowScrollBars)(((Sybase.DataWindow.DataWindowScrollBars.Horizontal | Sybase.DataWindow.DataWindowScrollBars.Vertical) 
            | Sybase.DataWindow.DataWindowScrollBars.UseThemes)));
            this.dw_listCopy.Size = new System.Drawing.Size(449, 310);
            this.dw_listCopy.TabIndex = 38;
            // 
            // checkBoxAuto
            // 
            this.checkBoxAuto.Checked = true;
            this.checkBoxAuto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAuto.Location = new System.Drawing.Point(287, 79);
            this.checkBoxAuto.Name = "checkBoxAuto";
            this.checkBoxAuto.TabIndex = 58;
            this.checkBoxAuto.Text = "checkBox1";
            // 
            // FormCashManager
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(1008, 564);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelCash);
            this.Name = "FormCashManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "현금 출납부";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormCashManager_Closing);
            this.Load += new System.EventHandler(this.FormCashManager_Load);
            this.Activated += new System.EventHandler(this.FormCashManager_Activated);
            this.panelCash.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		
#if WEB_VERSION	// 다른 빌드(웹 버전)의 Load 와 설정: A200DBConnect, A201StaticVars, A205XmlClass, A221MakeAcntTitle, MenuTopRebuild, iFlagReturn, printData 가 없어 빌드에서 빠집니다.
        //상단 시작 문서 출력시 이지노트 웹 문서 파일 경로는 항상 이것으로 설정합니다.
        string fnFileDocFullPath = A201StaticVars.vanNoteWebDocPath + "zalveNix_web_doc.cms";

        string fnConfigPath = A205XmlClass.getConfigFileSavedPath(A201StaticVars.vanNoteWebDocPath + "zalveNix_web_doc.cms");
        //init setting varabiles. end


       

        //현금출납부 form이 load될 때 실행한다.
        private void FormCashManager_Load(object sender, System.EventArgs e)
        {
            // 제목에 이지노트웹 버전 표시
            this.Text = "현금출납부" + "(이지노트 웹 버전 : " + zalveNix.MenuTopRebuild.progWebVersion + ")";

            //여기에서 화면 사이즈에 따라 프린트 위치를 결정한다.
            this.labelPrintAll.Left = this.Width - 120;
            // Both print labels are placed relative to the current form width, and this happens
            // before the form is resized to the working area further down. Because of that order
            // they use the width from before the resize.
            this.labelPrint.Left = this.Width - 332; 
            //취합 출납부 출력 시에 필요한 대이터를 읽어들여 놓는다.
	        dw_report_data.SetTransObject(A200DBConnect.oleDBTrans);
	        dw_report_data.Retrieve();
            // Copies every row of dw_report_data into dw_listCopy; when dw_report_data holds no
            // rows, the range is 1..0 and nothing is copied. This runs before any later step reads
            // dw_listCopy.
            dw_report_data.RowsCopy(1, dw_report_data.RowCount, Sybase.DataWindow.DataWindowBuffer.Primary, this.dw_listCopy, 1, Sybase.DataWindow.DataWindowBuffer.Primary);

            //현재 기관의 설정을 조회한다.
            int fnRow = 0;
            // The returned row is stored but never read in this method.
            fnRow = zalveNix.A221MakeAcntTitle.searchBasicCode(A201StaticVars.nowAccbookCode, "acc_basic");
            init_inputDefaultDataType();        //기본 자료유형 설정

            // Fills the primary screen's working area and sits at its top-left corner, which
            // overrides the CenterScreen start position.
            this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
            this.Left = 0;
            this.Top = 0;

            //프린트 바로가기 또는 단축키가 실행될 경우 데이터를
            //다시 가져오기 위해서 추가(예산현황의 경우와 동일한 경우)
            if (this.iFlagReturn == 5) 
            {
                // This runs only when iFlagReturn is 5. The data is reloaded before printData so
                // the printout reflects the current year, month and type.
                displayData();
                this.printData();
                // Focus goes to button3 first and then to the radio button. Only the last Focus
                // call decides where focus finally ends up.
                this.button3.Focus();
                this.radioButtonDefaultDataType2.Focus();      
            }
        }




        //라디오 버튼의 기본값을 기본 자료유형에 따라 설정합니다.
        private void init_inputDefaultDataType()
        {
            // Any value other than "세입", including null or empty, selects 세출. This matches the
            // designer default, where radioButtonDefaultDataType2 starts checked.
            if (A201StaticVars.vanDefaultDataType == "세입")
            {
                this.radioButtonDefaultDataType1.Checked = true; //라디오 버튼을 세입으로 설정
                this.radioButtonDefaultDataType2.Checked = false; //세출 라디오 버튼 해제
            }
            else
            {
                this.radioButtonDefaultDataType1.Checked = false; //세입 라디오 버튼 해제
                this.radioButtonDefaultDataType2.Checked = true; //라디오 버튼을 세출으로 설정
            }
           


        }
#endif

    }
}
