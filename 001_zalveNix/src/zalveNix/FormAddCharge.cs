/*
 * Saves fee receipts entered in a grid into chargeTable and, when the auto option is on, also
 * writes matching cash-book entries into noteData. Everything runs through two DataWindow grids
 * and one shared OleDb connection. On load the form fills the class and child dropdowns of dw_list
 * and reads the stored auto-cash-book setting. The user adds rows pre-filled with the default
 * date, the default type and the load-time year and month, then picks a child; dw_list_ItemChanged
 * or dw_list_RowFocusChanged then fill dw_detail with that child's yearly payments through
 * readDetail. Saving, by button or F2, checks each row and then writes the rows one by one, or
 * grouped by receipt date and type, linking each charge to the note it produced through the latest
 * noteNo. The ib_retrieve flag silences the grid's row handlers while rows are deleted in code,
 * and after a save the owning FormCashManager is told to reload.
 */
using System;
using System.Management;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Sybase.DataWindow;
using System.Diagnostics;
using System.Data.OleDb;
using System.Collections.Generic;

namespace zalveNix
{
    /// <summary>
    /// FormAddCharge에 대한 요약 설명입니다.
    /// </summary>
    public class FormAddCharge : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the save; its KeyUp also goes to FormAddCharge_KeyUp, so releasing F2 while this
        /// button has focus saves as well.
        /// </summary>
        private System.Windows.Forms.Button buttonAddCash;
        private System.Windows.Forms.GroupBox groupBoxAdd;
        private System.Windows.Forms.Label labelStep5_2;
        /// <summary>
        /// Shared by every database method in the form. Each method opens it only when it is
        /// closed, and most close it before returning, which is why FormAddCharge_Load opens it
        /// again after readChildClassDw and readChildDDDW have run.
        /// </summary>
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        /// <summary>
        /// A single command field that is replaced by a new OleDbCommand for each statement and
        /// disposed after it; a handler that runs in the middle of another method's work replaces
        /// the instance that method was using.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        /// <summary>
        /// Input grid with one row per receipt. The save reads childno, chname, chclass, c_year,
        /// c_month, chdate (eight characters, yyyyMMdd), chmoney, chargeGubun and payClass from
        /// each row; rows are 1-based.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_list;
        private System.Windows.Forms.GroupBox groupBoxDetail;
        private System.Windows.Forms.Button buttonDetailAdd;
        private System.Windows.Forms.Button buttonDetailDelete;
        private System.Windows.Forms.GroupBox groupBoxList;
        /// <summary>
        /// The three radio buttons pick how the save uses the cash book: radioButton3 (checked by
        /// default) adds a group's total to an existing same-day note of the same kind,
        /// radioButton1 groups rows and always creates a new note, and radioButton2 writes one note
        /// per row.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Read-only status grid for the selected child, rebuilt by readDetail. It holds one row
        /// per fee type, and extra rows when a month has more than one payment, with monthNN amount
        /// and monthNNtext date columns plus o_ twins of each.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_detail;
        private System.Windows.Forms.GroupBox groupBoxChildCharge;
        /// <summary>
        /// When checked, the save also writes noteData entries. Its value is stored in
        /// zalveNixInformation by its CheckedChanged handler and read back in FormAddCharge_Load.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxAutoWithCashManager;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// The selected index becomes the chargeGubun of each new row in buttonDetailAdd_Click:
        /// 0→6, 1→1, 2→2, 3→8, 4→9.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxDefaultType;
        /// <summary>
        /// Holds yyyy/MM/dd; buttonDetailAdd_Click strips the slashes to form a new row's chdate,
        /// so "2011/02/22" becomes "20110222".
        /// </summary>
        private System.Windows.Forms.TextBox textBoxDefaultDate;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Starts with a placeholder text. The save treats the placeholder and a blank box alike
        /// and generates the memo itself; any other text is used verbatim as the memo of every note
        /// written.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxCashNote;

        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Account code chosen for the row or group being saved. It is compared afterwards with the
        /// local codes ls_sCode, ls_sCodeEtc and ls_sCode2 to pick the chargeTable columns; the
        /// initial "999" matches none of them.
        /// </summary>
        string is_sCode = "999";
        string is_sCodeText = "";
        bool ib_textReset = false;
        /// <summary>
        /// True only around the DeleteRow calls made in code, so that dw_list_ItemChanged,
        /// dw_list_RowFocusChanged and dw_list_RowFocusChanging return at once instead of querying
        /// or changing the selection during the delete.
        /// </summary>
        bool ib_retrieve = false;

        int ii_yearSum = 0;
        int ii_monthSum = 0;
        /// <summary>
        /// Becomes true once the save has written a charge or updated a note; buttonAddCash_Click
        /// then asks the owner to reload, and checkChargeSaved exposes the value to callers.
        /// </summary>
        bool ib_chargeSaved = false;
        /// <summary>
        /// ii_year and ii_month are set once at load to the current year and month. They become the
        /// c_year and c_month of every new row and the year shown in the detail caption.
        /// </summary>
        int ii_year = 0;
        int ii_month = 0;
        bool ib_chargeStart = false;

        /// <summary>
        /// Builds the controls and points both grids at their DataWindow objects; see the overload
        /// below for the shared steps.
        /// </summary>
        public FormAddCharge()
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();
            // The designer stores an absolute library path. Both grids are repointed here to
            // zalvenix.pbl in the executable's folder, so that file must sit beside the program
            // and contain dw_charge_input and dw_charge_status.
            string prefix = System.Windows.Forms.Application.StartupPath;
            // The connection string comes from FormZalveNixMain.is_cs and must be set before any
            // handler opens the connection.
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            dw_list.LibraryList = prefix + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_charge_input";

            dw_detail.LibraryList = prefix + "\\zalvenix.pbl";
            // This replaces the designer's dw_charge object, so readDetail writes into
            // dw_charge_status columns.
            dw_detail.DataWindowObject = "dw_charge_status";
        }
        /// <summary>
        /// Performs the same setup as the parameterless constructor; a true argument also sets
        /// ib_chargeStart.
        /// </summary>
        public FormAddCharge(bool ab_chk)
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();
            string prefix = System.Windows.Forms.Application.StartupPath;
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            dw_list.LibraryList = prefix + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_charge_input";

            dw_detail.LibraryList = prefix + "\\zalvenix.pbl";
            dw_detail.DataWindowObject = "dw_charge_status";
            // With false the flag keeps its initial value of false.
            if (ab_chk)
            {
                ib_chargeStart = true;
            }
        }

        /// <summary>
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container; the OleDb objects are closed by the methods
            // that use them.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAddCharge));
            this.labelStep5_2 = new System.Windows.Forms.Label();
            this.buttonAddCash = new System.Windows.Forms.Button();
            this.groupBoxAdd = new System.Windows.Forms.GroupBox();
            this.textBoxCashNote = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.groupBoxList = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonDetailDelete = new System.Windows.Forms.Button();
            this.buttonDetailAdd = new System.Windows.Forms.Button();
            this.checkBoxAutoWithCashManager = new System.Windows.Forms.CheckBox();
            this.groupBoxDetail = new System.Windows.Forms.GroupBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBoxChildCharge = new System.Windows.Forms.GroupBox();
            this.dw_detail = new Sybase.DataWindow.DataWindowControl();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxDefaultDate = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxDefaultType = new System.Windows.Forms.ComboBox();
            this.groupBoxAdd.SuspendLayout();
            this.groupBoxList.SuspendLayout();
            this.groupBoxDetail.SuspendLayout();
            this.groupBoxChildCharge.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelStep5_2
            // 
            this.labelStep5_2.Location = new System.Drawing.Point(11, 25);
            this.labelStep5_2.Name = "labelStep5_2";
            this.labelStep5_2.Size = new System.Drawing.Size(326, 16);
            this.labelStep5_2.TabIndex = 7;
            this.labelStep5_2.Text = "▶ [보육료 구분] 에 따라 계정이 자동 설정됩니다.";
            // 
            // buttonAddCash
            // 
            this.buttonAddCash.BackColor = System.Drawing.Color.CornflowerBlue;
            this.buttonAddCash.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAddCash.ForeColor = System.Drawing.Color.White;
            this.buttonAddCash.Location = new System.Drawing.Point(742, 23);
            this.buttonAddCash.Name = "buttonAddCash";
            this.buttonAddCash.Size = new System.Drawing.Size(80, 79);
            this.buttonAddCash.TabIndex = 12;
            this.buttonAddCash.Text = "저장 (F2)";
            this.buttonAddCash.Click += new System.EventHandler(this.buttonAddCash_Click);
            this.buttonAddCash.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddCharge_KeyUp);
            // 
            // groupBoxAdd
            // 
            this.groupBoxAdd.Controls.Add(this.textBoxCashNote);
            this.groupBoxAdd.Controls.Add(this.label5);
            this.groupBoxAdd.Controls.Add(this.label1);
            this.groupBoxAdd.Controls.Add(this.labelStep5_2);
            this.groupBoxAdd.Location = new System.Drawing.Point(8, 17);
            this.groupBoxAdd.Name = "groupBoxAdd";
            this.groupBoxAdd.Size = new System.Drawing.Size(339, 86);
            this.groupBoxAdd.TabIndex = 15;
            this.groupBoxAdd.TabStop = false;
            this.groupBoxAdd.Text = " 안내";
            this.groupBoxAdd.Enter += new System.EventHandler(this.groupBoxAdd_Enter);
            // 
            // textBoxCashNote
            // 
            this.textBoxCashNote.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.textBoxCashNote.Location = new System.Drawing.Point(177, 61);
            this.textBoxCashNote.Name = "textBoxCashNote";
            this.textBoxCashNote.Size = new System.Drawing.Size(155, 21);
            this.textBoxCashNote.TabIndex = 105;
            this.textBoxCashNote.Text = "미입력시 적요 자동 생성";
            this.textBoxCashNote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxCashNote_MouseDown);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(11, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(174, 16);
            this.label5.TabIndex = 106;
            this.label5.Text = "▷ 현금 출납부 등록시 적요 :";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(11, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(312, 16);
            this.label1.TabIndex = 104;
            this.label1.Text = "▶ 반환금은 [금액] 란 앞에 - 를 붙이시면 됩니다.";
            // 
            // dw_list
            // 
            this.dw_list.DataWindowObject = "dw_charge_input";
            this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_list.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_list.Location = new System.Drawing.Point(3, 17);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
            this.dw_list.Size = new System.Drawing.Size(809, 286);
            this.dw_list.TabIndex = 0;
            this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
            this.dw_list.RowFocusChanged += new Sybase.DataWindow.RowFocusChangedEventHandler(this.dw_list_RowFocusChanged);
            this.dw_list.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
            this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
            this.dw_list.RowFocusChanging += new Sybase.DataWindow.RowFocusChangingEventHandler(this.dw_list_RowFocusChanging);
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            this.dw_list.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dw_list_KeyUp);
            // 
            // groupBoxList
            // 
            this.groupBoxList.Controls.Add(this.dw_list);
            this.groupBoxList.Location = new System.Drawing.Point(8, 128);
            this.groupBoxList.Name = "groupBoxList";
            this.groupBoxList.Size = new System.Drawing.Size(815, 306);
            this.groupBoxList.TabIndex = 18;
            this.groupBoxList.TabStop = false;
            this.groupBoxList.Text = "보육료 대장 기록 내역";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label3.Location = new System.Drawing.Point(534, 127);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(280, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "  (팁:아동 이름을 키보드로 입력하셔도 됩니다.)";
            // 
            // buttonDetailDelete
            // 
            this.buttonDetailDelete.BackColor = System.Drawing.Color.Tomato;
            this.buttonDetailDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDetailDelete.ForeColor = System.Drawing.Color.White;
            this.buttonDetailDelete.Location = new System.Drawing.Point(195, 123);
            this.buttonDetailDelete.Name = "buttonDetailDelete";
            this.buttonDetailDelete.Size = new System.Drawing.Size(51, 22);
            this.buttonDetailDelete.TabIndex = 11;
            this.buttonDetailDelete.Text = "삭제";
            this.buttonDetailDelete.Click += new System.EventHandler(this.buttonDetailDelete_Click);
            this.buttonDetailDelete.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddCharge_KeyUp);
            // 
            // buttonDetailAdd
            // 
            this.buttonDetailAdd.BackColor = System.Drawing.Color.Tomato;
            this.buttonDetailAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDetailAdd.ForeColor = System.Drawing.Color.White;
            this.buttonDetailAdd.Location = new System.Drawing.Point(143, 123);
            this.buttonDetailAdd.Name = "buttonDetailAdd";
            this.buttonDetailAdd.Size = new System.Drawing.Size(51, 22);
            this.buttonDetailAdd.TabIndex = 10;
            this.buttonDetailAdd.Text = "추가";
            this.buttonDetailAdd.Click += new System.EventHandler(this.buttonDetailAdd_Click);
            this.buttonDetailAdd.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddCharge_KeyUp);
            // 
            // checkBoxAutoWithCashManager
            // 
            this.checkBoxAutoWithCashManager.Checked = true;
            this.checkBoxAutoWithCashManager.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoWithCashManager.Location = new System.Drawing.Point(22, 12);
            this.checkBoxAutoWithCashManager.Name = "checkBoxAutoWithCashManager";
            this.checkBoxAutoWithCashManager.Size = new System.Drawing.Size(161, 24);
            this.checkBoxAutoWithCashManager.TabIndex = 2;
            this.checkBoxAutoWithCashManager.Text = "현금 출납부도 자동 생성";
            this.checkBoxAutoWithCashManager.CheckedChanged += new System.EventHandler(this.checkBoxAutoWithCashManager_CheckedChanged);
            // 
            // groupBoxDetail
            // 
            this.groupBoxDetail.Controls.Add(this.radioButton3);
            this.groupBoxDetail.Controls.Add(this.radioButton2);
            this.groupBoxDetail.Controls.Add(this.radioButton1);
            this.groupBoxDetail.Location = new System.Drawing.Point(358, 17);
            this.groupBoxDetail.Name = "groupBoxDetail";
            this.groupBoxDetail.Size = new System.Drawing.Size(374, 86);
            this.groupBoxDetail.TabIndex = 19;
            this.groupBoxDetail.TabStop = false;
            this.groupBoxDetail.Text = " 현금 출납부 연동 방식 설정";
            // 
            // radioButton3
            // 
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(12, 17);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(348, 23);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "수납일과 구분이 같은 자료 등록시 기존 현금출납부로 합산";
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(12, 58);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(289, 23);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "기존 현금 출납부 자동 합산하지않고 각각 등록";
            this.radioButton2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddCharge_KeyUp);
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(12, 37);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(360, 23);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "수납일과 구분이 같은 자료는 그룹하여 현금출납부 새로 등록";
            this.radioButton1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddCharge_KeyUp);
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(590, 22);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1, 2);
            this.groupBox2.TabIndex = 113;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "groupBox2";
            // 
            // groupBoxChildCharge
            // 
            this.groupBoxChildCharge.Controls.Add(this.dw_detail);
            this.groupBoxChildCharge.Location = new System.Drawing.Point(8, 444);
            this.groupBoxChildCharge.Name = "groupBoxChildCharge";
            this.groupBoxChildCharge.Size = new System.Drawing.Size(815, 235);
            this.groupBoxChildCharge.TabIndex = 114;
            this.groupBoxChildCharge.TabStop = false;
            this.groupBoxChildCharge.Text = " 선택 아동 보육료 현황 ";
            // 
            // dw_detail
            // 
            this.dw_detail.DataWindowObject = "dw_charge";
            this.dw_detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_detail.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_detail.Location = new System.Drawing.Point(3, 17);
            this.dw_detail.Name = "dw_detail";
            this.dw_detail.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
            this.dw_detail.Size = new System.Drawing.Size(809, 215);
            this.dw_detail.TabIndex = 5;
            this.dw_detail.DataWindowKeyDown += new Sybase.DataWindow.DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(246, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 12);
            this.label2.TabIndex = 115;
            this.label2.Text = " 기본일자:";
            // 
            // textBoxDefaultDate
            // 
            this.textBoxDefaultDate.Location = new System.Drawing.Point(308, 124);
            this.textBoxDefaultDate.Name = "textBoxDefaultDate";
            this.textBoxDefaultDate.Size = new System.Drawing.Size(70, 21);
            this.textBoxDefaultDate.TabIndex = 116;
            this.textBoxDefaultDate.Text = "0000/00/00";
            this.textBoxDefaultDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBoxDefaultDate_MouseDown);
            this.textBoxDefaultDate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBoxDefaultDate_MouseUp);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(378, 127);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 12);
            this.label4.TabIndex = 117;
            this.label4.Text = " 기본구분:";
            // 
            // comboBoxDefaultType
            // 
            this.comboBoxDefaultType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDefaultType.Items.AddRange(new object[] {
            "보육료",
            "입소비",
            "현장학습비",
            "기타필요경비",
            "특별활동비"});
            this.comboBoxDefaultType.Location = new System.Drawing.Point(440, 123);
            this.comboBoxDefaultType.Name = "comboBoxDefaultType";
            this.comboBoxDefaultType.Size = new System.Drawing.Size(97, 20);
            this.comboBoxDefaultType.TabIndex = 118;
            this.comboBoxDefaultType.SelectedIndexChanged += new System.EventHandler(this.comboBoxDefaultType_SelectedIndexChanged);
            // 
            // FormAddCharge
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(827, 684);
            this.Controls.Add(this.comboBoxDefaultType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxDefaultDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonDetailDelete);
            this.Controls.Add(this.buttonDetailAdd);
            this.Controls.Add(this.checkBoxAutoWithCashManager);
            this.Controls.Add(this.groupBoxChildCharge);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBoxDetail);
            this.Controls.Add(this.groupBoxList);
            this.Controls.Add(this.groupBoxAdd);
            this.Controls.Add(this.buttonAddCash);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddCharge";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = FormZalveNixMain.is_ezTitle + " 현금 출납부 작성";
            this.Load += new System.EventHandler(this.FormAddCharge_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormAddCharge_KeyUp);
            this.groupBoxAdd.ResumeLayout(false);
            this.groupBoxList.ResumeLayout(false);
            this.groupBoxDetail.ResumeLayout(false);
            this.groupBoxChildCharge.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void textBoxDate_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        private void readEmployDDDW()
        {
            //페이지 사람 목록
            Sybase.DataWindow.DataWindowChild ldwc_child;
            string ls_sql;
            int i;
            bool lb_open = false;

            ldwc_child = dw_list.GetChild("ename");
            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                lb_open = true;
            }
            if (lb_open)
            {
                oleDbConnection1.Open();
            }

            try
            {
                ls_sql = " select ";
                ls_sql = ls_sql + "		eNo, eName ";
                ls_sql = ls_sql + "	from ";
                ls_sql = ls_sql + "		employTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql = ls_sql + "	where ";
                ls_sql = ls_sql + "		noteid = '" + FormZalveNixMain.is_password + "'";

                oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                OleDbDataReader myReader = oleDbCommand1.ExecuteReader();
                ldwc_child.Reset();
                while (myReader.Read())
                {
                    i = ldwc_child.InsertRow(0);
                    ldwc_child.SetItemDouble(i, "eno", myReader.GetInt32(0));
                    ldwc_child.SetItemString(i, "eName", myReader.GetString(1));
                }
                if (ldwc_child.RowCount > 0)
                {
                    ldwc_child.SetRow(1);
                }
                myReader.Close();
                oleDbCommand1.Dispose();
            }
            catch (System.Exception err)
            {
                string ls = err.Message;
            }
            if (!(lb_open))
            {
                oleDbConnection1.Close();
            }
            dw_list.AcceptText();
            dw_list.Refresh();
        }
        /// <summary>
        /// Prepares the form in a fixed order: the default date and type, the load-time year and
        /// month, both dropdowns, then the stored auto-cash-book setting.
        /// </summary>
        private void FormAddCharge_Load(object sender, System.EventArgs e)
        {
            // Index 0 makes new rows type 6 until the user picks another default.
            comboBoxDefaultType.SelectedIndex = 0;
            // Builds yyyy/MM/dd by hand. For 2011 and month 2 the first pass gives "2011/2", six
            // characters, so it is rebuilt as "2011/02"; for month 12, "2011/12" has seven
            // characters and is kept.
            string ls_date = System.DateTime.Now.Year.ToString() + "/" + System.DateTime.Now.Month.ToString();
            if (ls_date.Length == 6)
            {
                ls_date = System.DateTime.Now.Year.ToString() + "/0" + System.DateTime.Now.Month.ToString();
            }
            // A day below 10 gets a leading zero, so day 5 yields "/05" and the text reads
            // "2011/02/05".
            if (System.DateTime.Now.Day < 10)
            {
                ls_date = ls_date + "/0" + System.DateTime.Now.Day.ToString();
            }
            else
            {
                ls_date = ls_date + "/" + System.DateTime.Now.Day.ToString();
            }
            textBoxDefaultDate.Text = ls_date;
            // The constructor has already set this; it is set again before the dropdowns are
            // filled, since GetChild needs the object loaded.
            dw_list.DataWindowObject = "dw_charge_input";
            // These values stay fixed for the life of the form even if the default date box is
            // changed, so c_year and c_month of new rows always reflect the load date.
            ii_month = System.DateTime.Now.Month;
            ii_year = System.DateTime.Now.Year;
            // Both helpers close the connection when they finish, so it is reopened just below for
            // the settings query.
            readChildClassDw();
            readChildDDDW();
            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            // zalveNixInformation is read without a where clause, so ExecuteScalar takes the first
            // column of the first row.
            string ls_sql = " select ";
            ls_sql = ls_sql + "		autoCashNoteWithCharge ";
            ls_sql = ls_sql + "	from ";
            ls_sql = ls_sql + "		zalveNixInformation ";
            oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            try
            {
                // With no row, ExecuteScalar yields null and ToString throws; the empty catch then
                // leaves the checkbox at its designer default of checked.
                if (oleDbCommand1.ExecuteScalar().ToString() == "Y")
                {
                    // Changing Checked here runs checkBoxAutoWithCashManager_CheckedChanged, which
                    // writes the same value back, replaces oleDbCommand1 and closes the
                    // connection; the Dispose and Close below still run without harm.
                    checkBoxAutoWithCashManager.Checked = true;
                }
                else
                {
                    checkBoxAutoWithCashManager.Checked = false;
                }
            }
            catch (System.Exception)
            {
            }
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
        }

        /// <summary>
        /// Validates all rows, writes them in one of two modes, notifies the owner, and clears the
        /// grid; see the comments below for each stage.
        /// </summary>
        private void buttonAddCash_Click(object sender, System.EventArgs e)
        {
            string ls_sql = "";
            string ls_ChargeReady = "";
            // In the demo edition the form closes before any check or write.
            if (FormZalveNixMain.is_versionType == "Demo")
            {
                System.Windows.Forms.MessageBox.Show("체험판에서는 현금 출납부 작성이 제한됩니다.\r\n\r\n" +
                                                     "정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                this.Close();
                return;
            }
            // Commits a cell still being edited so the checks below read its value.
            dw_list.AcceptText();
            if (dw_list.RowCount == 0)
            {
                System.Windows.Forms.MessageBox.Show("저장할 자료가 없습니다.\r\n\r\n" +
                                                     "[추가] 버튼을 ", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            // Rows are checked in grid order, and the first problem stops the save before any
            // database work, so nothing is written while any row is invalid.
            for (int z = 1; z < (dw_list.RowCount + 1); z++)
            {
                // childno is set by dw_list_ItemChanged only once a child resolves; a row whose
                // typed name never matched stays null here.
                if (dw_list.IsItemNull(z, "childno"))
                {
                    // Each failing check removes the old highlight, makes the bad row current,
                    // scrolls to it and highlights it, then shows a message and returns.
                    dw_list.SelectRow(dw_list.CurrentRow, false);
                    dw_list.SetRow(z);
                    dw_list.ScrollToRow(z);
                    dw_list.Focus();
                    dw_list.SelectRow(z, true);
                    System.Windows.Forms.MessageBox.Show("[아동 이름] 에서 아동을 선택해주십시오", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (dw_list.IsItemNull(z, "chmoney"))
                {
                    dw_list.SelectRow(dw_list.CurrentRow, false);
                    dw_list.SetRow(z);
                    dw_list.ScrollToRow(z);
                    dw_list.Focus();
                    dw_list.SelectRow(z, true);
                    System.Windows.Forms.MessageBox.Show("수납 금액이 입력되지않은 아동이 있습니다.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                // A zero amount is rejected, so only fees (positive) or refunds (negative) reach
                // the save paths; the grouping path relies on this when it treats every amount not
                // above zero as a refund.
                if ((dw_list.GetItemDouble(z, "chmoney") == 0))
                {
                    dw_list.SelectRow(dw_list.CurrentRow, false);
                    dw_list.SetRow(z);
                    dw_list.ScrollToRow(z);
                    dw_list.Focus();
                    dw_list.SelectRow(z, true);
                    System.Windows.Forms.MessageBox.Show("수납 금액이 입력되지않은 아동이 있습니다.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }

                if (dw_list.IsItemNull(z, "chargeGubun"))
                {
                    dw_list.SelectRow(dw_list.CurrentRow, false);
                    dw_list.SetRow(z);
                    dw_list.ScrollToRow(z);
                    dw_list.Focus();
                    dw_list.SelectRow(z, true);
                    dw_list.SetColumn("chargeGubun");
                    System.Windows.Forms.MessageBox.Show("[구분] 에서 보육료에 대한 구분을 선택해주십시오", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (dw_list.IsItemNull(z, "chdate"))
                {
                    dw_list.SelectRow(dw_list.CurrentRow, false);
                    dw_list.SetRow(z);
                    dw_list.ScrollToRow(z);
                    dw_list.Focus();
                    dw_list.SelectRow(z, true);
                    dw_list.SetColumn("chargeGubun");
                    System.Windows.Forms.MessageBox.Show("[수납일] 에서 보육료를 수납한 날짜를 입력해주십시오", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                // chdate must be exactly eight characters with no spaces, for example "20110222";
                // every Substring(0,4), (4,2) and (6,2) below depends on that shape.
                if (dw_list.GetItemString(z, "chdate").Length != 8)
                {
                    dw_list.SelectRow(dw_list.CurrentRow, false);
                    dw_list.SetRow(z);
                    dw_list.ScrollToRow(z);
                    dw_list.Focus();
                    dw_list.SelectRow(z, true);
                    dw_list.SetColumn("chargeGubun");
                    System.Windows.Forms.MessageBox.Show("[수납일] 에 입력된 날짜가 올바르지 않은 자료가 있습니다.\r\n\r\n" +
                                                         "확인 후 다시 입력해주십시오.\r\n\r\n예)2011 년 2 월 22 일 : 2011/02/22", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
                if (dw_list.GetItemString(z, "chdate").IndexOf(" ") > -1)
                {
                    dw_list.SelectRow(dw_list.CurrentRow, false);
                    dw_list.SetRow(z);
                    dw_list.ScrollToRow(z);
                    dw_list.Focus();
                    dw_list.SelectRow(z, true);
                    dw_list.SetColumn("chargeGubun");
                    System.Windows.Forms.MessageBox.Show("[수납일] 에 입력된 날짜가 올바르지 않은 자료가 있습니다.\r\n\r\n" +
                                                         "확인 후 다시 입력해주십시오.\r\n\r\n예)2011 년 2 월 22 일 : 2011/02/22", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return;
                }
            }
            string tempDate = "";

            // One connection serves all the writes. Each statement takes effect on its own, so a
            // failure shown in a message box leaves the earlier inserts in place.
            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            string ls_noteNo = "1";
            string ls_proofNoMax = "";
            // Only notes with dataType '1', the value every insert below writes, take part in
            // proof-number numbering.
            int li_proofnoRetrieve = 1;
            int li_dashPos = 0;
            int li_proofLength = 0;
            int li_proofnoMax = 0;
            string ls_proofNo2 = "";
            string ls_maxNoteNoForNoteData = "0";
            int li_noteOrder = 0;
            string ls_memo = "";
            //2010년 미만일 경우 111 계정과 112 계정을 사용하고, 2010년 이상인 경우 411 계정을 사용하게 된다.
            string ls_sCode = "411";
            // These defaults follow the 2010-or-later rule; each row or group resets ls_sCode and
            // ls_sCodeEtc from its own year, while ls_sCode2 stays "112".
            string ls_sCodeEtc = "111";
            string ls_sCode2 = "112";
            int ii;

            OleDbDataReader myReader;
            int li_proofnoStart;
            int li_proofnoEnd;
            string ls_tempNote;
            string ls_tempNote2;
            string ls_tempNote3;
            string ls_regist_dd;
            string ls_groupDate;
            string ls_groupGubun;
            double ldb_sumMoney;
            int li_groupStart;
            int li_groupCount;
            int li_groupEnd;
            int li_childCount;
            string ls_childName;
            string tempRegistDate;
            bool lb_chargeFailed = false;

            //각 행을 현금 출납부에 각각 등록
            if (radioButton2.Checked == true || checkBoxAutoWithCashManager.Checked == false)
            {
                // Per-row mode runs when radioButton2 is checked or auto cash book is off. Each
                // row gets its own note (only with the checkbox on) and its own chargeTable row,
                // and negative amounts are kept as refunds.
                for (ii = 1; ii < (dw_list.RowCount + 1); ii++)
                {
                    ls_memo = "";
                    ls_sql = " select ";
                    ls_sql = ls_sql + "		chname ";
                    ls_sql = ls_sql + "	from ";
                    ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql = ls_sql + "	where ";
                    // childno is a double in the grid; a whole value such as 15 prints as "15",
                    // which the query uses as a number literal.
                    ls_sql = ls_sql + "		childNo = " + dw_list.GetItemDouble(ii, "childno").ToString();
                    oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                    // The child's name is kept for the generated memo, for example the name
                    // followed by the fee label.
                    ls_memo = oleDbCommand1.ExecuteScalar().ToString();//선택한 아동의 이름 검색
                    oleDbCommand1.Dispose();

                    // The account codes follow the receipt year: "20091105" gives year 2009, below
                    // 2010, so ls_sCode becomes "111" and ls_sCodeEtc "112"; "20110222" gives
                    // "411" and "111".
                    tempDate = dw_list.GetItemString(ii, "chdate");
                    //2010년 이하 계정
                    if (Convert.ToInt32(tempDate.Substring(0, 4)) < 2010)
                    {
                        ls_sCodeEtc = "112";
                        ls_sCode = "111";
                    }
                    else
                    {
                        ls_sCode = "411";
                        ls_sCodeEtc = "111";
                    }

                    // Type 6 takes ls_sCode, type 9 takes ls_sCode2 ("112"), and types 1, 2 and 8
                    // take ls_sCodeEtc. For a 2011 receipt, type 6 gives "411" and type 1 gives
                    // "111".
                    if (dw_list.GetItemDouble(ii, "chargeGubun") == 6)//보육료
                    {
                        is_sCode = ls_sCode;
                    }
                    else if (dw_list.GetItemDouble(ii, "chargeGubun") == 9)//특별활동비는 112 계정
                    {
                        is_sCode = ls_sCode2;
                    }
                    else
                    {
                        is_sCode = ls_sCodeEtc;
                    }

                    // The note and its proof number are made only when the checkbox is on;
                    // otherwise the charge is stored with link "0".
                    if (checkBoxAutoWithCashManager.Checked == true)
                    {
                        //노트 데이타 테이블의 노트넘버
                        ls_sql = " select ";
                        // The highest noteNo for this noteid sets the display order of the new
                        // note.
                        ls_sql = ls_sql + "		max(noteNo) ";
                        ls_sql = ls_sql + " from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		noteid = '" + FormZalveNixMain.is_password + "'";

                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        try
                        {
                            ls_maxNoteNoForNoteData = oleDbCommand1.ExecuteScalar().ToString();
                        }
                        catch (System.Exception err)
                        {
                            string ls = err.Message;
                            ls_maxNoteNoForNoteData = "0";
                        }
                        oleDbCommand1.Dispose();
                        // max over no rows yields DBNull, which becomes "" and then "0". noteOrder
                        // is (max+1)*10, so a max of 57 gives 580 and an empty table gives 10,
                        // placing the new note after all existing ones.
                        if (ls_maxNoteNoForNoteData == "") ls_maxNoteNoForNoteData = "0";
                        //적요순서 지정
                        li_noteOrder = ((Convert.ToInt32(ls_maxNoteNoForNoteData) + 1) * 10);
                        //증빙서 번호 검색(연도별 증빙서 번호 시작 지점)
                        ls_sql = " select ";
                        // Proof numbers are counted per year, so only notes dated in the receipt's
                        // year are read.
                        ls_sql = ls_sql + "		proofno ";
                        ls_sql = ls_sql + "	from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		dataType = '" + li_proofnoRetrieve.ToString() + "'";
                        ls_sql = ls_sql + "		and noteDateYear = ? ";
                        ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.Add("noteDateYear", tempDate.Substring(0, 4));
                        myReader = oleDbCommand1.ExecuteReader();
                        li_proofnoStart = 0;
                        li_proofnoEnd = 0;
                        // The search starts from "1", so with no notes that year the number issued
                        // is "2".
                        ls_proofNoMax = "1";
                        while (myReader.Read())
                        {
                            ls_proofNo2 = myReader.GetString(0);//증빙서 번호
                            // A longer string counts as larger; if lengths allow, numbers compare
                            // by value. With values "5", "12" and "1102-7" the pick moves
                            // 1→5→12→1102-7.
                            if (ls_proofNo2.Length > ls_proofNoMax.Length)
                            {
                                //증빙서 번호의 길이가 더 길면 최신 증빙서넘버로 선출함.
                                ls_proofNoMax = ls_proofNo2;
                            }
                            else
                            {
                                try
                                {
                                    li_proofnoStart = Convert.ToInt32(ls_proofNo2);
                                    li_proofnoEnd = Convert.ToInt32(ls_proofNoMax);
                                    if (li_proofnoStart > li_proofnoEnd)
                                    {
                                        ls_proofNoMax = ls_proofNo2;
                                    }
                                }
                                catch (System.Exception)
                                {
                                    // Values that do not parse, such as "1102-7" against "1102-9",
                                    // compare as strings only when their lengths are equal, so
                                    // "1102-9" wins over "1102-7" while "1102-10" has already won
                                    // by length.
                                    if ((ls_proofNo2.Length == ls_proofNoMax.Length) && (ls_proofNo2.CompareTo(ls_proofNoMax) > 0))
                                    {
                                        ls_proofNoMax = ls_proofNo2;
                                    }
                                }
                            }
                        }
                        myReader.Close();
                        oleDbCommand1.Dispose();
                        //증빙서 번호에 - 가 포함되어 있다면 - 다음의 번호가 부여되게 됨.
                        if ((ls_proofNoMax.IndexOf("-") > 0))
                        {
                            // Dashed numbers continue after the dash, prefixed with the current
                            // clock's yyMM rather than the receipt date. With a maximum of
                            // "1102-7" and a clock in March 2011, the new number is "1103-8".
                            li_proofLength = ls_proofNoMax.Length;
                            li_dashPos = ls_proofNoMax.IndexOf("-");
                            try
                            {
                                // Everything after the first dash must parse as an integer;
                                // otherwise the message below appears and the previous
                                // li_proofnoMax (0 on first use) plus one is used.
                                li_proofnoMax = Convert.ToInt32(ls_proofNoMax.Substring(li_dashPos + 1, li_proofLength - li_dashPos - 1));
                            }
                            catch (System.Exception)
                            {
                                System.Windows.Forms.MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }

                            li_proofnoMax = li_proofnoMax + 1;

                            // "2011" gives "11", and a month below 10 is padded, so March gives
                            // "1103".
                            ls_noteNo = System.DateTime.Now.Year.ToString().Substring(2, 2);
                            if (System.DateTime.Now.Month < 10)
                            {
                                //월을 한자리 숫자일 경우 두자리로 맞춰줌
                                ls_noteNo = ls_noteNo + "0" + System.DateTime.Now.Month.ToString();
                            }
                            else
                            {
                                ls_noteNo = ls_noteNo + System.DateTime.Now.Month.ToString();
                            }
                            ls_noteNo = ls_noteNo + "-" + li_proofnoMax.ToString();
                        }
                        else
                        {
                            //증빙서 번호에 - 가 없을 경우 전체 증빙서 번호에 1을 더해줌.
                            try
                            {
                                // A plain number simply increases by one, so "12" becomes "13".
                                li_proofnoMax = Convert.ToInt32(ls_proofNoMax);
                            }
                            catch (System.Exception)
                            {
                                System.Windows.Forms.MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                            li_proofnoMax = li_proofnoMax + 1;
                            ls_noteNo = li_proofnoMax.ToString();
                        }

                        //노트자료 테이블 등록
                        ls_tempNote2 = "1";
                        // Every note from this form has dataType "1" and the income form label; a
                        // refund switches the label to the return form further down.
                        ls_tempNote3 = "수입 결의서";

                        // OleDb binds ? markers by position, so the Parameters.Add calls must
                        // follow this column list exactly; the names passed to Add are not used
                        // for matching.
                        ls_sql = " insert ";
                        ls_sql = ls_sql + "	into noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
                        ls_sql = ls_sql + "	values ";
                        ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
                        oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                        // For "20110222" these give "2011", "02" and "22".
                        oleDbCommand1.Parameters.Add("noteDateYear", tempDate.Substring(0, 4));
                        oleDbCommand1.Parameters.Add("noteDateMonth", tempDate.Substring(4, 2));
                        oleDbCommand1.Parameters.Add("noteDateDay", tempDate.Substring(6, 2));
                        // These are the memo labels, which differ from checkGubun's grid labels: 6
                        // gives "보육료", 9 gives "특별활동", 1 and 2 their own labels, and any other
                        // value "기타필요경비".
                        if (dw_list.GetItemDouble(ii, "chargeGubun") == 6)
                        {
                            ls_tempNote = "보육료";
                        }
                        else if (dw_list.GetItemDouble(ii, "chargeGubun") == 9)
                        {
                            ls_tempNote = "특별활동";
                        }
                        else if (dw_list.GetItemDouble(ii, "chargeGubun") == 1)
                        {
                            ls_tempNote = "입소비";
                        }
                        else if (dw_list.GetItemDouble(ii, "chargeGubun") == 2)
                        {
                            ls_tempNote = "현장학습비";
                        }
                        else
                        {
                            ls_tempNote = "기타필요경비";
                        }
                        // The generated memo is the child's name, a space and the label; any other
                        // text in the box is used for every note of the save.
                        if (textBoxCashNote.Text.Trim() == "미입력시 적요 자동 생성" || textBoxCashNote.Text.Trim() == "")
                        {
                            oleDbCommand1.Parameters.Add("noteMemo", ls_memo + " " + ls_tempNote);
                        }
                        else
                        {
                            oleDbCommand1.Parameters.Add("noteMemo", textBoxCashNote.Text);
                        }
                        oleDbCommand1.Parameters.Add("sCode", is_sCode);
                        oleDbCommand1.Parameters.Add("proofNo", ls_noteNo);
                        //반환금은 반납 결의서로 등록
                        if (Convert.ToInt32(dw_list.GetItemDouble(ii, "chmoney")) < 0)
                        {
                            // A refund is stored as a positive amount with minus "Y", so -30000
                            // becomes 30000. Convert.ToInt32 rounds the double to the nearest
                            // integer, with halves going to even.
                            oleDbCommand1.Parameters.Add("noteMoney", -Convert.ToInt32(dw_list.GetItemDouble(ii, "chmoney")));
                            oleDbCommand1.Parameters.Add("minus", "Y");
                            ls_tempNote3 = "반납 결의서";
                        }
                        else
                        {
                            oleDbCommand1.Parameters.Add("noteMoney", Convert.ToInt32(dw_list.GetItemDouble(ii, "chmoney")));
                            oleDbCommand1.Parameters.Add("minus", "N");
                        }
                        // The remaining values are fixed for every note this form writes: dataType
                        // "1", the form label, noteType 10, readyBudget "N", the current noteid,
                        // and noteOrder as text.
                        oleDbCommand1.Parameters.Add("dataType", ls_tempNote2);
                        oleDbCommand1.Parameters.Add("printDate", ls_tempNote3);
                        oleDbCommand1.Parameters.Add("noteType", 10);
                        oleDbCommand1.Parameters.Add("readyBudget", "N");
                        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.Add("noteOrder", li_noteOrder.ToString());
                        // A failed note insert is only reported; it neither stops the loop nor
                        // sets lb_chargeFailed.
                        try
                        {
                            oleDbCommand1.ExecuteNonQuery();
                        }
                        catch (System.Exception err)
                        {
                            System.Windows.Forms.MessageBox.Show(err.Message);
                        }
                        oleDbCommand1.Dispose();

                        //노트 자료 검색
                        ls_sql = " select ";
                        // Reading max(noteNo) again picks up the number of the note just inserted,
                        // which becomes the cashTableNoteNo link of the charge.
                        ls_sql = ls_sql + "		max(noteNo) ";
                        ls_sql = ls_sql + "	from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		noteid = '" + FormZalveNixMain.is_password + "'";
                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        try
                        {
                            ls_ChargeReady = oleDbCommand1.ExecuteScalar().ToString();//노트 번호
                        }
                        catch (System.Exception err)
                        {
                            string ls = err.Message;
                            ls_ChargeReady = "0";
                        }
                        oleDbCommand1.Dispose();
                    }
                    else
                    {
                        // Without a note the charge carries link "0".
                        ls_ChargeReady = "0";
                    }

                    // The full chdate is kept for chargeMoneyText and for the day part.
                    ls_regist_dd = dw_list.GetItemString(ii, "chdate");
                    ls_sql = " insert ";
                    ls_sql = ls_sql + "		into chargeTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql = ls_sql + "		(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, ";
                    // The fourth to sixth columns depend on is_sCode, and each choice names three
                    // columns, so the eleven positional values always line up. In 2011, "411" or
                    // "112" selects the chargeMoney set and "111" the Etc set; in 2009, type 9
                    // gives "112", which equals ls_sCodeEtc and so selects the Etc set.
                    if (is_sCode == ls_sCode)
                    {
                        ls_sql = ls_sql + "		 chargeMoney, chargeMoneyText, cashTableNoteNo, ";
                    }
                    else if (is_sCode == ls_sCodeEtc)
                    {
                        ls_sql = ls_sql + "		 chargeEtcMoney, chargeEtcMoneyText, cashTableNoteNo2, ";
                    }
                    else if (is_sCode == ls_sCode2)
                    {
                        ls_sql = ls_sql + "		 chargeMoney, chargeMoneyText, cashTableNoteNo, ";
                    }
                    ls_sql = ls_sql + "		 payClass, noteid, chargeMonth, chargeGubun) ";
                    ls_sql = ls_sql + "	values ";
                    ls_sql = ls_sql + "		(?, ?, ?, ?, ";
                    ls_sql = ls_sql + "		 ?, ?, ?, ?, ?, ?, ?) ";
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    oleDbCommand1.Parameters.Add("childNo", dw_list.GetItemDouble(ii, "childno"));
                    // Year and month come from c_year and c_month (the month the fee covers, which
                    // defaults to the load month), while the day comes from the receipt date.
                    oleDbCommand1.Parameters.Add("chargeDateYear", dw_list.GetItemString(ii, "c_year"));
                    oleDbCommand1.Parameters.Add("chargeDateMonth", dw_list.GetItemString(ii, "c_month"));
                    oleDbCommand1.Parameters.Add("chargeDateDay", ls_regist_dd.Substring(6, 2));
                    oleDbCommand1.Parameters.Add("chargeMoney", dw_list.GetItemDouble(ii, "chmoney"));
                    // readDetail later shows characters 4 to 7 of this value, so "20110222"
                    // appears as "0222".
                    oleDbCommand1.Parameters.Add("chargeMoneyText", ls_regist_dd);
                    oleDbCommand1.Parameters.Add("cashTableNoteNo", ls_ChargeReady);
                    oleDbCommand1.Parameters.Add("payClass", dw_list.GetItemString(ii, "payClass"));
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    oleDbCommand1.Parameters.Add("chargeMonth", dw_list.GetItemString(ii, "c_month"));
                    // chargeGubun is stored as the grid's double, for example 6.
                    oleDbCommand1.Parameters.Add("chargeGubun", dw_list.GetItemDouble(ii, "chargegubun"));
                    try
                    {
                        oleDbCommand1.ExecuteNonQuery();
                        // Only a successful insert sets ib_chargeSaved, and a failure sets
                        // lb_chargeFailed, which suppresses the final "saved" message.
                        ib_chargeSaved = true;
                    }
                    catch (System.Exception err)
                    {
                        lb_chargeFailed = true;
                        System.Windows.Forms.MessageBox.Show(err.Message);
                    }
                    oleDbCommand1.Dispose();
                }
            }
            else
            //수납일과 구분이 같은 자료를 묶어서 등록
            {
                //반환금(0 이하 금액)은 각각 등록한 후 목록에서 제거
                for (ii = 1; ii < (dw_list.RowCount + 1); ii++)
                {
                    // This branch runs only with the checkbox on, in radioButton1 or radioButton3
                    // mode. Zero was rejected earlier, so these are the refunds; each is written
                    // as its own note and charge, using the steps of the per-row mode.
                    if (!(dw_list.GetItemDouble(ii, "chmoney") > 0))
                    {
                        ls_memo = "";

                        ls_sql = " select ";
                        ls_sql = ls_sql + "		chname ";
                        ls_sql = ls_sql + "	from ";
                        ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		childNo = " + dw_list.GetItemDouble(ii, "childno").ToString();
                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        ls_memo = oleDbCommand1.ExecuteScalar().ToString();//해당 아동 이름 검색
                        oleDbCommand1.Dispose();

                        tempDate = dw_list.GetItemString(ii, "chdate");
                        //2010년 이전인지 검색
                        if (Convert.ToInt32(tempDate.Substring(0, 4)) < 2010)
                        {
                            ls_sCodeEtc = "112";
                            ls_sCode = "111";
                        }
                        else
                        {
                            ls_sCode = "411";
                            ls_sCodeEtc = "111";
                        }

                        if (dw_list.GetItemDouble(ii, "chargeGubun") == 6)
                        {
                            is_sCode = ls_sCode;
                        }
                        else if (dw_list.GetItemDouble(ii, "chargeGubun") == 9)
                        {
                            is_sCode = ls_sCode2;
                        }
                        else
                        {
                            is_sCode = ls_sCodeEtc;
                        }

                        ls_sql = " select ";
                        ls_sql = ls_sql + "		max(noteNo) ";
                        ls_sql = ls_sql + " from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		noteid = '" + FormZalveNixMain.is_password + "'";

                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        try
                        {
                            ls_maxNoteNoForNoteData = oleDbCommand1.ExecuteScalar().ToString();
                        }
                        catch (System.Exception err)
                        {
                            string ls = err.Message;
                            ls_maxNoteNoForNoteData = "0";
                        }
                        oleDbCommand1.Dispose();
                        if (ls_maxNoteNoForNoteData == "") ls_maxNoteNoForNoteData = "0";
                        li_noteOrder = ((Convert.ToInt32(ls_maxNoteNoForNoteData) + 1) * 10);

                        ls_sql = " select ";
                        ls_sql = ls_sql + "		proofno ";
                        ls_sql = ls_sql + "	from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		dataType = '" + li_proofnoRetrieve.ToString() + "'";
                        ls_sql = ls_sql + "		and noteDateYear = ? ";
                        ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.Add("noteDateYear", tempDate.Substring(0, 4));
                        myReader = oleDbCommand1.ExecuteReader();
                        ls_proofNoMax = "1";
                        while (myReader.Read())
                        {
                            ls_proofNo2 = myReader.GetString(0);
                            if (ls_proofNo2.Length > ls_proofNoMax.Length)
                            {
                                ls_proofNoMax = ls_proofNo2;
                            }
                            else
                            {
                                try
                                {
                                    li_proofnoStart = Convert.ToInt32(ls_proofNo2);
                                    li_proofnoEnd = Convert.ToInt32(ls_proofNoMax);
                                    if (li_proofnoStart > li_proofnoEnd)
                                    {
                                        ls_proofNoMax = ls_proofNo2;
                                    }
                                }
                                catch (System.Exception)
                                {
                                    if ((ls_proofNo2.Length == ls_proofNoMax.Length) && (ls_proofNo2.CompareTo(ls_proofNoMax) > 0))
                                    {
                                        ls_proofNoMax = ls_proofNo2;
                                    }
                                }
                            }
                        }
                        myReader.Close();
                        oleDbCommand1.Dispose();
                        if ((ls_proofNoMax.IndexOf("-") > 0))
                        {
                            li_proofLength = ls_proofNoMax.Length;
                            li_dashPos = ls_proofNoMax.IndexOf("-");
                            try
                            {
                                li_proofnoMax = Convert.ToInt32(ls_proofNoMax.Substring(li_dashPos + 1, li_proofLength - li_dashPos - 1));
                            }
                            catch (System.Exception)
                            {
                                System.Windows.Forms.MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                            li_proofnoMax = li_proofnoMax + 1;
                            ls_noteNo = System.DateTime.Now.Year.ToString().Substring(2, 2);
                            if (System.DateTime.Now.Month < 10)
                            {
                                ls_noteNo = ls_noteNo + "0" + System.DateTime.Now.Month.ToString();
                            }
                            else
                            {
                                ls_noteNo = ls_noteNo + System.DateTime.Now.Month.ToString();
                            }
                            ls_noteNo = ls_noteNo + "-" + li_proofnoMax.ToString();
                        }
                        else
                        {
                            try
                            {
                                li_proofnoMax = Convert.ToInt32(ls_proofNoMax);
                            }
                            catch (System.Exception)
                            {
                                System.Windows.Forms.MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                            li_proofnoMax = li_proofnoMax + 1;
                            ls_noteNo = li_proofnoMax.ToString();
                        }

                        //노트자료 테이블 등록
                        ls_tempNote2 = "1";
                        ls_tempNote3 = "수입 결의서";

                        ls_sql = " insert ";
                        ls_sql = ls_sql + "	into noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
                        ls_sql = ls_sql + "	values ";
                        ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
                        oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                        oleDbCommand1.Parameters.Add("noteDateYear", tempDate.Substring(0, 4));
                        oleDbCommand1.Parameters.Add("noteDateMonth", tempDate.Substring(4, 2));
                        oleDbCommand1.Parameters.Add("noteDateDay", tempDate.Substring(6, 2));
                        if (dw_list.GetItemDouble(ii, "chargeGubun") == 6)
                        {
                            ls_tempNote = "보육료";
                        }
                        else if (dw_list.GetItemDouble(ii, "chargeGubun") == 9)
                        {
                            ls_tempNote = "특별활동";
                        }
                        else if (dw_list.GetItemDouble(ii, "chargeGubun") == 1)
                        {
                            ls_tempNote = "입소비";
                        }
                        else if (dw_list.GetItemDouble(ii, "chargeGubun") == 2)
                        {
                            ls_tempNote = "현장학습비";
                        }
                        else
                        {
                            ls_tempNote = "기타필요경비";
                        }
                        if (textBoxCashNote.Text.Trim() == "미입력시 적요 자동 생성" || textBoxCashNote.Text.Trim() == "")
                        {
                            oleDbCommand1.Parameters.Add("noteMemo", ls_memo + " " + ls_tempNote);
                        }
                        else
                        {
                            oleDbCommand1.Parameters.Add("noteMemo", textBoxCashNote.Text);
                        }
                        oleDbCommand1.Parameters.Add("sCode", is_sCode);
                        oleDbCommand1.Parameters.Add("proofNo", ls_noteNo);
                        if (Convert.ToInt32(dw_list.GetItemDouble(ii, "chmoney")) < 0)
                        {
                            oleDbCommand1.Parameters.Add("noteMoney", -Convert.ToInt32(dw_list.GetItemDouble(ii, "chmoney")));
                            oleDbCommand1.Parameters.Add("minus", "Y");
                            ls_tempNote3 = "반납 결의서";
                        }
                        else
                        {
                            oleDbCommand1.Parameters.Add("noteMoney", Convert.ToInt32(dw_list.GetItemDouble(ii, "chmoney")));
                            oleDbCommand1.Parameters.Add("minus", "N");
                        }
                        oleDbCommand1.Parameters.Add("dataType", ls_tempNote2);
                        oleDbCommand1.Parameters.Add("printDate", ls_tempNote3);
                        oleDbCommand1.Parameters.Add("noteType", 10);
                        oleDbCommand1.Parameters.Add("readyBudget", "N");
                        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.Add("noteOrder", li_noteOrder.ToString());
                        try
                        {
                            oleDbCommand1.ExecuteNonQuery();
                        }
                        catch (System.Exception err)
                        {
                            System.Windows.Forms.MessageBox.Show(err.Message);
                        }
                        oleDbCommand1.Dispose();

                        //노트 자료 검색
                        ls_sql = " select ";
                        ls_sql = ls_sql + "		max(noteNo) ";
                        ls_sql = ls_sql + "	from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		noteid = '" + FormZalveNixMain.is_password + "'";
                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        try
                        {
                            ls_ChargeReady = oleDbCommand1.ExecuteScalar().ToString();
                        }
                        catch (System.Exception err)
                        {
                            string ls = err.Message;
                            ls_ChargeReady = "0";
                        }
                        oleDbCommand1.Dispose();

                        ls_regist_dd = dw_list.GetItemString(ii, "chdate");
                        ls_sql = " insert ";
                        ls_sql = ls_sql + "		into chargeTable" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "		(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, ";
                        // The checks here test ls_sCode2 before ls_sCodeEtc, so a 2009 type-9
                        // refund ("112") selects the chargeMoney columns in this branch.
                        if (is_sCode == ls_sCode)
                        {
                            ls_sql = ls_sql + "		 chargeMoney, chargeMoneyText, cashTableNoteNo, ";
                        }
                        else if (is_sCode == ls_sCode2)
                        {
                            ls_sql = ls_sql + "		 chargeMoney, chargeMoneyText, cashTableNoteNo, ";
                        }
                        else if (is_sCode == ls_sCodeEtc)
                        {
                            ls_sql = ls_sql + "		 chargeEtcMoney, chargeEtcMoneyText, cashTableNoteNo2, ";
                        }
                        ls_sql = ls_sql + "		 payClass, noteid, chargeMonth, chargeGubun) ";
                        ls_sql = ls_sql + "	values ";
                        ls_sql = ls_sql + "		(?, ?, ?, ?, ";
                        ls_sql = ls_sql + "		 ?, ?, ?, ?, ?, ?, ?) ";
                        oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                        oleDbCommand1.Parameters.Add("childNo", dw_list.GetItemDouble(ii, "childno"));
                        oleDbCommand1.Parameters.Add("chargeDateYear", dw_list.GetItemString(ii, "c_year"));
                        oleDbCommand1.Parameters.Add("chargeDateMonth", dw_list.GetItemString(ii, "c_month"));
                        oleDbCommand1.Parameters.Add("chargeDateDay", ls_regist_dd.Substring(6, 2));
                        oleDbCommand1.Parameters.Add("chargeMoney", dw_list.GetItemDouble(ii, "chmoney"));
                        oleDbCommand1.Parameters.Add("chargeMoneyText", ls_regist_dd);
                        oleDbCommand1.Parameters.Add("cashTableNoteNo", ls_ChargeReady);
                        oleDbCommand1.Parameters.Add("payClass", dw_list.GetItemString(ii, "payClass"));
                        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.Add("chargeMonth", dw_list.GetItemString(ii, "c_month"));
                        oleDbCommand1.Parameters.Add("chargeGubun", dw_list.GetItemDouble(ii, "chargegubun"));
                        try
                        {
                            oleDbCommand1.ExecuteNonQuery();
                        }
                        catch (System.Exception err)
                        {
                            lb_chargeFailed = true;
                            System.Windows.Forms.MessageBox.Show(err.Message);
                        }
                        oleDbCommand1.Dispose();

                        // The written refund is deleted from the grid under the ib_retrieve guard,
                        // and ii is stepped back so the row that slid into this index is examined.
                        // With rows 1 to 4 and row 2 negative, row 3 becomes row 2 and is checked
                        // next.
                        ib_chargeSaved = true;
                        ib_retrieve = true;
                        dw_list.DeleteRow(ii);
                        ib_retrieve = false;
                        ii--;
                    }
                }
                //보육료가 먼저 오도록 정렬
                for (ii = 1; ii < (dw_list.RowCount + 1); ii++)
                {
                    // Type 6 is set to 0 for the sort so it comes first within each date, and it
                    // is restored right after. On one date, types 9, 6 and 1 become 9, 0 and 1,
                    // sort to 0, 1 and 9, and end as 6, 1 and 9.
                    if (dw_list.GetItemDouble(ii, "chargegubun") == 6)
                    {
                        dw_list.SetItemDouble(ii, "chargegubun", 0);
                    }
                }
                if (dw_list.RowCount > 0)
                {
                    // Sorting by chdate then type makes rows that belong to one group adjacent,
                    // which the single pass below requires.
                    dw_list.SetSort("chdate a, chargegubun a");
                    dw_list.Sort();
                }
                for (ii = 1; ii < (dw_list.RowCount + 1); ii++)
                {
                    if (dw_list.GetItemDouble(ii, "chargegubun") == 0)
                    {
                        dw_list.SetItemDouble(ii, "chargegubun", 6);
                    }
                }
                // Group state: ls_groupDate and ls_groupGubun identify the open group,
                // li_groupStart is its first row, ldb_sumMoney its total, and li_childCount counts
                // rows whose name differs from ls_childName. li_groupEnd turns non-zero only when
                // row RowCount is reached.
                ls_groupDate = "";
                ls_groupGubun = "";
                ldb_sumMoney = 0;
                li_groupStart = 0;
                li_groupCount = 0;
                li_groupEnd = 0;
                li_childCount = 0;
                ls_childName = "";
                // Example: A(20110222, 6, 100000), B(20110222, 6, 150000), C(20110222, 9, 30000).
                // Row 1 opens the group; row 2 matches, giving a sum of 250000; row 3 changes type
                // at the last row, so A and B are written as one note of 250000 with two charges,
                // and C is then replayed alone as its own note of 30000.
                for (int i = 1; i < (dw_list.RowCount + 1); i++)
                {
                    ls_memo = "";
                    tempDate = dw_list.GetItemString(i, "chdate");
                    //2010년 이전인가를 검색하는 부분
                    if (Convert.ToInt32(tempDate.Substring(0, 4)) < 2010)
                    {
                        // The codes follow the year of the current row i, which the code choice at
                        // the group's first row then uses.
                        ls_sCodeEtc = "112";
                        ls_sCode = "111";
                    }
                    else
                    {
                        ls_sCode = "411";
                        ls_sCodeEtc = "111";
                    }

                    // A new date closes the open group; the name of row i becomes the base for
                    // counting children in the next group.
                    if (ls_groupDate != dw_list.GetItemString(i, "chdate"))//날짜가 다를 경우
                    {
                        ls_childName = dw_list.GetItemString(i, "chname");
                        // The first row only opens the group. The pass then continues to row 2
                        // without writing anything, so no proof number is taken for an empty
                        // group.
                        if (ls_groupDate == "")
                        {
                            //첫번째 행이면 실행을 패스한다. 그리하여 증빙서 번호의 중복을 예방
                            ls_groupDate = dw_list.GetItemString(i, "chdate");
                            ls_groupGubun = dw_list.GetItemDouble(i, "chargeGubun").ToString();
                            ldb_sumMoney = dw_list.GetItemDouble(i, "chmoney");
                            li_groupStart = 1;
                            li_groupCount = 1;
                            li_childCount = 1;
                            if (dw_list.RowCount != 1)
                            {
                                continue;
                            }
                            // With a single row the group is emptied and i is stepped back, so the
                            // next pass revisits row 1 as a matching row, adds its amount and
                            // writes it as a one-row group.
                            ldb_sumMoney = 0;
                            li_groupCount = 0;
                            i = i - 1;
                            continue;
                        }
                        // Reaching the last row with a break sets li_groupEnd to 1, meaning the
                        // last row still has to be replayed as its own group after the open group
                        // is written.
                        if (i == dw_list.RowCount)
                        {
                            if (li_groupEnd == 0)
                            {
                                li_groupEnd = 1; //하나의 행일경우
                            }
                            else
                            {
                                li_groupEnd = 2;
                            }
                        }
                    }
                    else if (ls_groupGubun != dw_list.GetItemDouble(i, "chargeGubun").ToString())//구분이 다를 경우
                    {
                        // A change of type on the same date also closes the open group;
                        // li_groupEnd is handled as for a date change.
                        if (i == dw_list.RowCount)
                        {
                            if (li_groupEnd == 0)
                            {
                                li_groupEnd = 1; //하나의 행일경우
                            }
                            else
                            {
                                li_groupEnd = 2;
                            }
                        }
                        ls_childName = dw_list.GetItemString(i, "chname");
                    }
                    else
                    {
                        //구분, 날짜가 같을 경우 묶어서 합산함.
                        ldb_sumMoney = ldb_sumMoney + dw_list.GetItemDouble(i, "chmoney");
                        // A matching row joins the open group. Its amount is added, and a
                        // different name from the group's first child raises li_childCount, which
                        // later chooses the memo form.
                        li_groupCount = li_groupCount + 1;
                        if (ls_childName != dw_list.GetItemString(i, "chname"))
                        {
                            li_childCount = li_childCount + 1;
                        }
                        // The group stays open until a break or the last row; at the last row
                        // li_groupEnd becomes 2 and the group is written including that row.
                        if (i < dw_list.RowCount)
                        {
                            continue;
                        }
                        li_groupEnd = 2;
                    }
                    // The memo name comes from the group's first row.
                    ls_sql = " select ";
                    ls_sql = ls_sql + "		chname ";
                    ls_sql = ls_sql + "	from ";
                    ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql = ls_sql + "	where ";
                    ls_sql = ls_sql + "		childNo = " + dw_list.GetItemDouble(li_groupStart, "childno").ToString();
                    oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                    ls_memo = oleDbCommand1.ExecuteScalar().ToString();
                    oleDbCommand1.Dispose();
                    if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 6)
                    {
                        is_sCode = ls_sCode;
                    }
                    else if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 9)
                    {
                        is_sCode = ls_sCode2;
                    }
                    else
                    {
                        is_sCode = ls_sCodeEtc;
                    }
                    // ls_ChargeReady of "0" means no note is linked yet; a match or a new note
                    // below replaces it.
                    li_proofnoStart = 0;
                    li_proofnoEnd = 0;
                    ls_tempNote = "";
                    ls_tempNote2 = "";
                    ls_tempNote3 = "";
                    ls_ChargeReady = "0";

                    //구분이 다를 경우, 수납일이 다를 경우
                    //이전 값을 노트 자료에 저장한다.
                    if (radioButton3.Checked)
                    {
                        // In radioButton3 mode, an income note of the same date and kind is looked
                        // for first. The kind is matched by the fixed codes '411', '112' or '111'
                        // chosen from the group's type, and minus must be 'N'.
                        tempRegistDate = dw_list.GetItemString(li_groupStart, "chdate").Trim();
                        //노트데이타 테이블에 있는지 검색
                        ls_sql = " select ";
                        ls_sql = ls_sql + "		noteNo ";
                        ls_sql = ls_sql + "	from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		dataType = '1' ";
                        ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                        if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 6)
                            ls_sql = ls_sql + "		and sCode = '411' ";
                        else if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 9)
                            ls_sql = ls_sql + "		and sCode = '112' ";
                        else
                            ls_sql = ls_sql + "		and sCode = '111' ";
                        ls_sql = ls_sql + "		and minus = 'N' ";
                        ls_sql = ls_sql + "		and noteDateYear = ? ";
                        ls_sql = ls_sql + "		and noteDateMonth = ? ";
                        ls_sql = ls_sql + "		and noteDateDay = ? ";
                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.Add("noteDateYear", tempRegistDate.Substring(0, 4));
                        oleDbCommand1.Parameters.Add("noteDateMonth", tempRegistDate.Substring(4, 2));
                        oleDbCommand1.Parameters.Add("noteDateDay", tempRegistDate.Substring(6, 2));
                        try
                        {
                            // With several matches ExecuteScalar returns the first noteNo; with
                            // none it yields null, ToString throws, and the catch leaves "0".
                            ls_ChargeReady = oleDbCommand1.ExecuteScalar().ToString();
                        }
                        catch (System.Exception)
                        {
                            ls_ChargeReady = "0";
                        }
                        oleDbCommand1.Dispose();
                        if (ls_ChargeReady.Trim() == "") ls_ChargeReady = "0";
                        //만약 자료가 이미 등록되어있다면 기존 자료에 합산
                        if (ls_ChargeReady != "0")
                        {
                            // The group's total is added to the found note, so an existing 200000
                            // plus a group of 150000 gives 350000. The memo becomes the first
                            // child's name, " 외 " and the label, since the note now covers more
                            // than one payment.
                            ls_sql = " update ";
                            ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                            ls_sql = ls_sql + "	set ";
                            ls_sql = ls_sql + "		noteMoney = noteMoney + " + ldb_sumMoney.ToString() + ", ";
                            if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 6)
                            {
                                ls_tempNote = "보육료";
                            }
                            else if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 9)
                            {
                                ls_tempNote = "특별활동";
                            }
                            else if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 1)
                            {
                                ls_tempNote = "입소비";
                            }
                            else if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 2)
                            {
                                ls_tempNote = "현장학습비";
                            }
                            else
                            {
                                ls_tempNote = "기타필요경비";
                            }
                            li_groupCount = li_groupCount - 1;
                            ls_sql = ls_sql + "		noteMemo = ? ";
                            ls_sql = ls_sql + "	where ";
                            ls_sql = ls_sql + "		noteNo = " + ls_ChargeReady;
                            ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                            if (textBoxCashNote.Text.Trim() == "미입력시 적요 자동 생성" || textBoxCashNote.Text.Trim() == "")
                            {
                                oleDbCommand1.Parameters.Add("noteMemo", ls_memo + " 외 " + ls_tempNote);
                            }
                            else
                            {
                                oleDbCommand1.Parameters.Add("noteMemo", textBoxCashNote.Text);
                            }
                            try
                            {
                                oleDbCommand1.ExecuteNonQuery();
                            }
                            catch (System.Exception err)
                            {
                                System.Windows.Forms.MessageBox.Show(err.Message);
                            }
                            oleDbCommand1.Dispose();
                            // After a merge no new note is made; the charges below link to the
                            // found noteNo, and the child count restarts for the next group.
                            ib_chargeSaved = true;
                            li_childCount = 1;
                        }
                    }
                    //묶여진 자료가 기존 노트 데이타에 없을 경우 새로등록
                    if (ls_ChargeReady == "0")
                    {
                        //노트 자료 검색
                        ls_sql = " select ";
                        // This runs for radioButton1 and for radioButton3 when nothing matched. It
                        // repeats the per-row mode's noteOrder and proof-number steps, but the
                        // year filter uses the current row i.
                        ls_sql = ls_sql + "		max(noteNo) ";
                        ls_sql = ls_sql + " from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		noteid = '" + FormZalveNixMain.is_password + "'";

                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        try
                        {
                            ls_maxNoteNoForNoteData = oleDbCommand1.ExecuteScalar().ToString();
                        }
                        catch (System.Exception err)
                        {
                            string ls = err.Message;
                            ls_maxNoteNoForNoteData = "0";
                        }
                        oleDbCommand1.Dispose();
                        if (ls_maxNoteNoForNoteData == "") ls_maxNoteNoForNoteData = "0";
                        li_noteOrder = ((Convert.ToInt32(ls_maxNoteNoForNoteData) + 1) * 10);

                        ls_sql = " select ";
                        ls_sql = ls_sql + "		proofno ";
                        ls_sql = ls_sql + "	from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		dataType = '" + li_proofnoRetrieve.ToString() + "'";
                        ls_sql = ls_sql + "		and noteDateYear = ? ";
                        ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.Add("noteDateYear", tempDate.Substring(0, 4));
                        myReader = oleDbCommand1.ExecuteReader();
                        ls_proofNoMax = "1";
                        while (myReader.Read())
                        {
                            //증빙서 번호검색 최근 증빙서 넘버 선출
                            ls_proofNo2 = myReader.GetString(0);
                            if (ls_proofNo2.Length > ls_proofNoMax.Length)
                            {
                                ls_proofNoMax = ls_proofNo2;
                            }
                            else
                            {
                                try
                                {
                                    li_proofnoStart = Convert.ToInt32(ls_proofNo2);
                                    li_proofnoEnd = Convert.ToInt32(ls_proofNoMax);
                                    if (li_proofnoStart > li_proofnoEnd)
                                    {
                                        ls_proofNoMax = ls_proofNo2;
                                    }
                                }
                                catch (System.Exception)
                                {
                                    if ((ls_proofNo2.Length == ls_proofNoMax.Length) && (ls_proofNo2.CompareTo(ls_proofNoMax) > 0))
                                    {
                                        ls_proofNoMax = ls_proofNo2;
                                    }
                                }
                            }
                        }
                        myReader.Close();
                        oleDbCommand1.Dispose();
                        if ((ls_proofNoMax.IndexOf("-") > 0))
                        {
                            //증빙서 번호 - 다음 순서를 부여함.
                            li_proofLength = ls_proofNoMax.Length;
                            li_dashPos = ls_proofNoMax.IndexOf("-");
                            try
                            {
                                li_proofnoMax = Convert.ToInt32(ls_proofNoMax.Substring(li_dashPos + 1, li_proofLength - li_dashPos - 1));
                            }
                            catch (System.Exception)
                            {
                                System.Windows.Forms.MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                            li_proofnoMax = li_proofnoMax + 1;
                            ls_noteNo = System.DateTime.Now.Year.ToString().Substring(2, 2);

                            if (System.DateTime.Now.Month < 10)
                            {
                                ls_noteNo = ls_noteNo + "0" + System.DateTime.Now.Month.ToString();
                            }
                            else
                            {
                                ls_noteNo = ls_noteNo + System.DateTime.Now.Month.ToString();
                            }
                            ls_noteNo = ls_noteNo + "-" + li_proofnoMax.ToString();
                        }
                        else
                        {
                            try
                            {
                                li_proofnoMax = Convert.ToInt32(ls_proofNoMax);
                            }
                            catch (System.Exception)
                            {
                                System.Windows.Forms.MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                            li_proofnoMax = li_proofnoMax + 1;
                            ls_noteNo = li_proofnoMax.ToString();
                        }

                        //노트자료 테이블 등록
                        ls_tempNote2 = "1";
                        ls_tempNote3 = "수입 결의서";

                        ls_sql = " insert ";
                        ls_sql = ls_sql + "	into noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
                        ls_sql = ls_sql + "	values ";
                        ls_sql = ls_sql + "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
                        oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                        // The note's date comes from the group's own date, not from row i.
                        oleDbCommand1.Parameters.Add("noteDateYear", ls_groupDate.Substring(0, 4));
                        oleDbCommand1.Parameters.Add("noteDateMonth", ls_groupDate.Substring(4, 2));
                        oleDbCommand1.Parameters.Add("noteDateDay", ls_groupDate.Substring(6, 2));
                        if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 6)
                        {
                            ls_tempNote = "보육료";
                        }
                        else if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 9)
                        {
                            ls_tempNote = "특별활동";
                        }
                        else if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 1)
                        {
                            ls_tempNote = "입소비";
                        }
                        else if (dw_list.GetItemDouble(li_groupStart, "chargeGubun") == 2)
                        {
                            ls_tempNote = "현장학습비";
                        }
                        else
                        {
                            ls_tempNote = "기타필요경비";
                        }

                        if (textBoxCashNote.Text.Trim() == "미입력시 적요 자동 생성" || textBoxCashNote.Text.Trim() == "")
                        {
                            // The memo shows a single name when the group holds one child, for
                            // example two payments for the same child, and the first name, " 외 "
                            // and the label when other children's rows joined.
                            if (li_childCount <= 1)
                            {
                                oleDbCommand1.Parameters.Add("noteMemo", ls_memo + " " + ls_tempNote);
                            }
                            else
                            {
                                li_groupCount = li_groupCount - 1;
                                oleDbCommand1.Parameters.Add("noteMemo", ls_memo + " 외 " + ls_tempNote);
                            }
                        }
                        else
                        {
                            oleDbCommand1.Parameters.Add("noteMemo", textBoxCashNote.Text);
                        }
                        li_childCount = 1;
                        oleDbCommand1.Parameters.Add("sCode", is_sCode);
                        oleDbCommand1.Parameters.Add("proofNo", ls_noteNo);
                        // noteMoney is the group's total, and minus is always "N" because refunds
                        // were written and removed earlier.
                        oleDbCommand1.Parameters.Add("noteMoney", ldb_sumMoney);
                        oleDbCommand1.Parameters.Add("minus", "N");
                        oleDbCommand1.Parameters.Add("dataType", ls_tempNote2);
                        oleDbCommand1.Parameters.Add("printDate", ls_tempNote3);
                        oleDbCommand1.Parameters.Add("noteType", 10);
                        oleDbCommand1.Parameters.Add("readyBudget", "N");
                        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.Add("noteOrder", li_noteOrder.ToString());
                        try
                        {
                            oleDbCommand1.ExecuteNonQuery();
                        }
                        catch (System.Exception err)
                        {
                            System.Windows.Forms.MessageBox.Show(err.Message);
                        }
                        oleDbCommand1.Dispose();

                        //노트 자료 검색
                        ls_sql = " select ";
                        ls_sql = ls_sql + "		max(noteNo) ";
                        ls_sql = ls_sql + "	from ";
                        ls_sql = ls_sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "	where ";
                        ls_sql = ls_sql + "		noteid = '" + FormZalveNixMain.is_password + "'";
                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        try
                        {
                            ls_ChargeReady = oleDbCommand1.ExecuteScalar().ToString();
                        }
                        catch (System.Exception err)
                        {
                            string ls = err.Message;
                            ls_ChargeReady = "0";
                        }
                        oleDbCommand1.Dispose();
                    }

                    // At the last row the bound is moved past it, so the insert loop below
                    // includes that row and the outer loop then ends.
                    if (li_groupEnd == 2 || li_groupEnd == 0)
                    {
                        if (i == dw_list.RowCount)
                        {
                            i = dw_list.RowCount + 1;
                        }
                    }

                    //묶여진 행들을 보육료 대장에 등록
                    for (int j = li_groupStart; j < i; j++)
                    {
                        // Each row from the group's first row up to, but not including, i gets its
                        // own charge linked to the group's note; the columns are chosen as in the
                        // refund branch.
                        ls_sql = " insert ";
                        ls_sql = ls_sql + "		into chargeTable" + FormZalveNixMain.is_postfix + " ";
                        ls_sql = ls_sql + "		(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, ";
                        if (is_sCode == ls_sCode)
                        {
                            ls_sql = ls_sql + "		 chargeMoney, chargeMoneyText, cashTableNoteNo, ";
                        }
                        else if (is_sCode == ls_sCode2)
                        {
                            ls_sql = ls_sql + "		 chargeMoney, chargeMoneyText, cashTableNoteNo, ";
                        }
                        else if (is_sCode == ls_sCodeEtc)
                        {
                            ls_sql = ls_sql + "		 chargeEtcMoney, chargeEtcMoneyText, cashTableNoteNo2, ";
                        }
                        ls_sql = ls_sql + "		 payClass, noteid, chargeMonth, chargeGubun) ";
                        ls_sql = ls_sql + "	values ";
                        ls_sql = ls_sql + "		(?, ?, ?, ?, ";
                        ls_sql = ls_sql + "		 ?, ?, ?, ?, ?, ?, ?) ";
                        oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                        oleDbCommand1.Parameters.Add("childNo", dw_list.GetItemDouble(j, "childno"));
                        oleDbCommand1.Parameters.Add("chargeDateYear", dw_list.GetItemString(j, "c_year"));
                        oleDbCommand1.Parameters.Add("chargeDateMonth", dw_list.GetItemString(j, "c_month"));
                        // Rows in a group share one date, so the group date serves as each row's
                        // day and chargeMoneyText.
                        oleDbCommand1.Parameters.Add("chargeDateDay", ls_groupDate.Substring(6, 2));
                        oleDbCommand1.Parameters.Add("chargeMoney", dw_list.GetItemDouble(j, "chmoney"));
                        oleDbCommand1.Parameters.Add("chargeMoneyText", ls_groupDate);
                        oleDbCommand1.Parameters.Add("cashTableNoteNo", ls_ChargeReady);
                        oleDbCommand1.Parameters.Add("payClass", dw_list.GetItemString(j, "payClass"));
                        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.Add("chargeMonth", dw_list.GetItemString(j, "c_month"));
                        // ls_groupGubun holds the double's text, for example "6", which converts
                        // back to 6.
                        oleDbCommand1.Parameters.Add("chargeGubun", Convert.ToInt32(ls_groupGubun));
                        try
                        {
                            oleDbCommand1.ExecuteNonQuery();
                        }
                        catch (System.Exception err)
                        {
                            lb_chargeFailed = true;
                            System.Windows.Forms.MessageBox.Show(err.Message);
                        }
                        oleDbCommand1.Dispose();
                    }

                    ib_chargeSaved = true;
                    // Row i broke the group, so it becomes the first row of the next group with
                    // its own amount, date and type.
                    if (i < dw_list.RowCount)
                    {
                        li_groupStart = i;
                        ldb_sumMoney = dw_list.GetItemDouble(i, "chmoney");
                        ls_groupDate = dw_list.GetItemString(i, "chdate");
                        ls_groupGubun = dw_list.GetItemDouble(i, "chargeGubun").ToString();
                    }
                    else if (li_groupEnd == 1)
                    {
                        // The last row broke the group, so it is replayed alone: the sum starts at
                        // 0 and i is stepped back, so the next pass adds its amount in the
                        // matching branch and writes it with li_groupEnd 2.
                        i = dw_list.RowCount;
                        li_groupCount = li_groupCount - 1;
                        li_groupStart = i;
                        ldb_sumMoney = 0;
                        ls_groupDate = dw_list.GetItemString(i, "chdate");
                        ls_groupGubun = dw_list.GetItemDouble(i, "chargeGubun").ToString();
                        i = i - 1;
                    }
                }
            }
            if (ib_chargeSaved)
            {
                ((FormCashManager)this.Owner).reloadCharge();
            }
            // The owner is notified after the connection is closed. The form's Owner must be a
            // FormCashManager, since both calls cast to that type.
            oleDbConnection1.Close();
            ((FormCashManager)this.Owner).readDwMain(true);
            // Only chargeTable failures suppress this message; a failed noteData write does not.
            if (!lb_chargeFailed)
            {
                System.Windows.Forms.MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            // The grid is cleared after every save attempt that reached the writes, including one
            // with failures.
            dw_list.Reset();
        }
        /// <summary>
        /// Tells the caller whether any charge or note was written while the form was open.
        /// </summary>
        public bool checkChargeSaved()
        {
            return ib_chargeSaved;
        }
        private void labelStep1_2_Click(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Finds the first dw_detail row from ai_row on whose gubun equals as_gubun and whose
        /// as_column value is 0, so a second payment for the same month goes on a new line. It
        /// returns 0 when no such row exists.
        /// </summary>
        public int checkRow(int ai_row, double adb_childNo, string as_column, string as_gubun)
        {
            // Commits any pending edit so GetItemDouble reads current values.
            dw_detail.AcceptText();
            for (int z = ai_row; z < (dw_detail.RowCount + 1); z++)
            {
                if (as_gubun == dw_detail.GetItemString(z, "gubun"))
                {
                    if (dw_detail.GetItemDouble(z, as_column) == 0)
                    {
                        return z;
                    }
                }
                else
                {
                    continue;
                }
            }
            return 0;
        }
        /// <summary>
        /// Maps a stored type to the gubun label shown in dw_detail: 1, 2, 8 and 9 have their own
        /// labels, and every other value, including 6 and 0, is "보육료". readDetail and checkRow
        /// compare gubun against these exact spellings, such as "현장 학습비" with a space.
        /// </summary>
        private string checkGubun(int ai_gubun)
        {
            if ((ai_gubun == 1))
            {
                return "입소비";
            }
            else if ((ai_gubun == 2))
            {
                return "현장 학습비";
            }
            else if (ai_gubun == 8)
            {
                return "기타필요경비";
            }
            else if (ai_gubun == 9)
            {
                return "특별활동비";
            }
            else
            {
                return "보육료";
            }
        }
        /// <summary>
        /// Rebuilds dw_detail as a twelve-month grid of every charge for the current dw_list row's
        /// child in that row's c_year, with one line per type and extra lines for repeated months,
        /// then sorts it into a fixed type order.
        /// </summary>
        private void readDetail()
        {
            string ls_sql = "";
            string ls_month = "";
            string ls_monthForMonthText = "";
            string ls_monthForMonthTextP = "";
            string ls_monthSource = "";
            string ls_memo = "";
            string ls_payClass;
            double ldb_childNo;
            int li_detailRow;
            int li_tempRow;
            OleDbDataReader myReader;
            dw_detail.Reset();

            // With no rows, or no resolved child on the current row, the detail stays empty.
            if (dw_list.RowCount < 1)
            {
                return;
            }

            if ((dw_list.IsItemNull(dw_list.CurrentRow, "childno")))
            {
                return;
            }
            // The year shown comes from c_year of the current row, which is the covered year
            // rather than the receipt date.
            int ii_childYear = Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "c_year"));
            li_detailRow = dw_list.CurrentRow;

            // For 2011 the range runs from "201101" to "201112". Year and month are joined and
            // compared as strings, so both must be fixed-width for the between test to hold.
            ls_monthForMonthText = ii_childYear.ToString() + "01";
            ls_monthForMonthTextP = ii_childYear.ToString() + "12";
            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            //메모 검색
            ls_sql = " select ";
            // The yearly memo for the child comes from chargeMemoTable; when there is no row,
            // ExecuteScalar's null makes ToString throw and the memo becomes a single space.
            ls_sql = ls_sql + "		cMemo ";
            ls_sql = ls_sql + "	from ";
            ls_sql = ls_sql + "		chargeMemoTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql = ls_sql + "	where ";
            ls_sql = ls_sql + "		cMemoYear = '" + ls_monthForMonthText.Substring(0, 4) + "' ";
            ls_sql = ls_sql + "		and childNo = " + dw_list.GetItemDouble(li_detailRow, "childno").ToString();
            ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            try
            {
                ls_memo = oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (System.Exception)
            {
                ls_memo = " ";
            }
            oleDbCommand1.Dispose();

            //보육료 검색
            ls_sql = " select ";
            // Reader column indexes used below: 0 childNo, 2 and 3 date month and day, 4
            // chargeMoney, 5 chargeEtcMoney, 6 and 7 the two date texts, 8 chargeMonth, 14
            // chargegubun. A charge is read when either its first or its second year-month pair
            // falls in the year.
            ls_sql = ls_sql + "		childNo, chargeIndex, chargeDateMonth, chargeDateDay, ";
            ls_sql = ls_sql + "		chargeMoney, chargeEtcMoney, chargeMoneyText, chargeEtcMoneyText, ";
            ls_sql = ls_sql + "		chargeMonth, chargeDateMonth2, chargeDateDay2, chargeMoney2, chargeMoneyText2, chargeDateYear, chargegubun ";
            ls_sql = ls_sql + "	from ";
            ls_sql = ls_sql + "		chargeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql = ls_sql + "	where ";
            ls_sql = ls_sql + "		((chargeDateYear + chargeDateMonth between '" + ls_monthForMonthText + "' and '" + ls_monthForMonthTextP + "') or ";
            ls_sql = ls_sql + "		(chargeDateYear2 + chargeDateMonth2 between '" + ls_monthForMonthText + "' and '" + ls_monthForMonthTextP + "')) ";
            ls_sql = ls_sql + "		and childNo = " + dw_list.GetItemDouble(dw_list.CurrentRow, "childno").ToString();
            ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
            // Charges come in receipt-date order, so the earliest payment for a month fills the
            // first line and later ones move to extra lines.
            ls_sql = ls_sql + "	order by chargeMoneyText asc, chargeEtcMoneyText asc ";
            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            // Row 1 is the base line and carries the year's memo and the child number; its gubun
            // is not assigned in this method.
            li_detailRow = 1;
            dw_detail.InsertRow(1);
            dw_detail.SetItemString(li_detailRow, "chargememo", ls_memo);
            dw_detail.SetItemString(li_detailRow, "o_chargememo", ls_memo);
            dw_detail.SetItemDouble(li_detailRow, "childno", dw_list.GetItemDouble(dw_list.CurrentRow, "childno"));
            myReader = oleDbCommand1.ExecuteReader();
            li_tempRow = 0;
            while (myReader.Read())
            {
                ldb_childNo = myReader.GetInt32(0);
                // chargeMonth names the column, so "03" selects month03 and month03text.
                ls_month = "month" + myReader.GetString(8);
                ls_monthSource = ls_month + "text";
                // A non-zero chargeMoney places types 0, 6 and 9; a zero chargeMoney places types
                // 1, 2 and 8 from chargeEtcMoney. Other combinations are not shown.
                if (myReader.GetInt32(4) != 0)
                {
                    if (myReader.GetInt32(14) == 0 || myReader.GetInt32(14) == 6)
                    {
                        // The base line takes the amount only if its gubun is "보육료" and that month
                        // is still empty; every value is written to the column and to its o_ twin.
                        if (dw_detail.GetItemDouble(li_detailRow, ls_month) == 0 && dw_detail.GetItemString(li_detailRow, "gubun") == "보육료")
                        {
                            dw_detail.SetItemDouble(li_detailRow, ls_month, myReader.GetInt32(4));
                            dw_detail.SetItemDouble(li_detailRow, "o_" + ls_month, myReader.GetInt32(4));
                            // Without a date text the month and day columns are joined, for
                            // example "02" and "22" giving "0222"; otherwise characters 4 to 7 of
                            // the text are taken, so "20110222" also gives "0222".
                            if (myReader.IsDBNull(6) || myReader.GetString(6).Trim() == "")
                            {
                                dw_detail.SetItemString(li_detailRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                                dw_detail.SetItemString(li_detailRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            }
                            else
                            {
                                dw_detail.SetItemString(li_detailRow, ls_monthSource, myReader.GetString(6).Substring(4, 4));
                                dw_detail.SetItemString(li_detailRow, "o_" + ls_monthSource, myReader.GetString(6).Substring(4, 4));
                            }
                        }
                        else
                        {
                            // Otherwise the amount goes to the first "보육료" line with that month
                            // empty, or to a new line inserted after the base line. Two March
                            // payments therefore end up on two lines.
                            ldb_childNo = dw_list.GetItemDouble(dw_list.CurrentRow, "childno");
                            ls_payClass = dw_list.GetItemString(dw_list.CurrentRow, "payclass");
                            li_tempRow = checkRow(li_detailRow, ldb_childNo, ls_month, "보육료");
                            if ((li_tempRow == 0))
                            {
                                li_tempRow = dw_detail.InsertRow(li_detailRow + 1);
                                dw_detail.SetItemDouble(li_tempRow, "childno", dw_list.GetItemDouble(dw_list.CurrentRow, "childno"));
                            }
                            dw_detail.SetItemString(li_tempRow, "payclass", ls_payClass);
                            dw_detail.SetItemString(li_tempRow, "gubun", checkGubun(myReader.GetInt32(14)));
                            // gubunOrder fixes the sort position of the line: 1 for this type,
                            // then 2, 3, 4 and 5 for the types below.
                            dw_detail.SetItemDouble(li_tempRow, "gubunOrder", 1);
                            dw_detail.SetItemDouble(li_tempRow, ls_month, myReader.GetInt32(4));
                            dw_detail.SetItemDouble(li_tempRow, "o_" + ls_month, myReader.GetInt32(4));
                            if (myReader.IsDBNull(6) || myReader.GetString(6).Trim() == "")
                            {
                                dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                                dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            }
                            else
                            {
                                dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(6).Substring(4, 4));
                                dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(6).Substring(4, 4));
                            }
                        }
                    }
                    else if (myReader.GetInt32(14) == 9)
                    {
                        // Type 9 follows the same steps under the "특별활동비" label with gubunOrder 5.
                        if (dw_detail.GetItemDouble(li_detailRow, ls_month) == 0 && dw_detail.GetItemString(li_detailRow, "gubun") == "특별활동비")
                        {
                            dw_detail.SetItemDouble(li_detailRow, ls_month, myReader.GetInt32(4));
                            dw_detail.SetItemDouble(li_detailRow, "o_" + ls_month, myReader.GetInt32(4));
                            if (myReader.IsDBNull(6) || myReader.GetString(6).Trim() == "")
                            {
                                dw_detail.SetItemString(li_detailRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                                dw_detail.SetItemString(li_detailRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            }
                            else
                            {
                                dw_detail.SetItemString(li_detailRow, ls_monthSource, myReader.GetString(6).Substring(4, 4));
                                dw_detail.SetItemString(li_detailRow, "o_" + ls_monthSource, myReader.GetString(6).Substring(4, 4));
                            }
                        }
                        else
                        {
                            ldb_childNo = dw_list.GetItemDouble(dw_list.CurrentRow, "childno");
                            ls_payClass = dw_list.GetItemString(dw_list.CurrentRow, "payclass");
                            li_tempRow = checkRow(li_detailRow, ldb_childNo, ls_month, "특별활동비");
                            if ((li_tempRow == 0))
                            {
                                li_tempRow = dw_detail.InsertRow(li_detailRow + 1);
                                dw_detail.SetItemDouble(li_tempRow, "childno", dw_list.GetItemDouble(dw_list.CurrentRow, "childno"));
                            }
                            dw_detail.SetItemString(li_tempRow, "payclass", ls_payClass);
                            dw_detail.SetItemString(li_tempRow, "gubun", checkGubun(myReader.GetInt32(14)));
                            dw_detail.SetItemDouble(li_tempRow, "gubunOrder", 5);
                            dw_detail.SetItemDouble(li_tempRow, ls_month, myReader.GetInt32(4));
                            dw_detail.SetItemDouble(li_tempRow, "o_" + ls_month, myReader.GetInt32(4));
                            if (myReader.IsDBNull(6) || myReader.GetString(6).Trim() == "")
                            {
                                dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                                dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            }
                            else
                            {
                                dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(6).Substring(4, 4));
                                dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(6).Substring(4, 4));
                            }
                        }
                    }
                }
                else if (myReader.GetInt32(14) == 1)
                {
                    if (dw_detail.GetItemDouble(li_detailRow, ls_month) == 0 && dw_detail.GetItemString(li_detailRow, "gubun") == "입소비")
                    {
                        dw_detail.SetItemString(li_tempRow, "gubun", checkGubun(myReader.GetInt32(14)));
                        dw_detail.SetItemDouble(li_tempRow, "gubunOrder", 2);
                        dw_detail.SetItemDouble(li_detailRow, ls_month, myReader.GetInt32(5));
                        dw_detail.SetItemDouble(li_detailRow, "o_" + ls_month, myReader.GetInt32(5));
                        if (myReader.IsDBNull(7) || myReader.GetString(7).Trim() == "")
                        {
                            dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                        }
                        else
                        {
                            dw_detail.SetItemString(li_detailRow, ls_monthSource, myReader.GetString(7).Substring(4, 4));
                            dw_detail.SetItemString(li_detailRow, "o_" + ls_monthSource, myReader.GetString(7).Substring(4, 4));
                        }
                    }
                    else
                    {
                        // Type 1 is placed from chargeEtcMoney on a "입소비" line, found or inserted
                        // as above, with gubunOrder 2.
                        ldb_childNo = dw_list.GetItemDouble(dw_list.CurrentRow, "childno");
                        ls_payClass = dw_list.GetItemString(dw_list.CurrentRow, "payclass");
                        li_tempRow = checkRow(li_detailRow, ldb_childNo, ls_month, "입소비");
                        if ((li_tempRow == 0))
                        {
                            li_tempRow = dw_detail.InsertRow(li_detailRow + 1);
                            dw_detail.SetItemDouble(li_tempRow, "childno", dw_list.GetItemDouble(dw_list.CurrentRow, "childno"));
                        }
                        dw_detail.SetItemDouble(li_tempRow, "childno", ldb_childNo);
                        dw_detail.SetItemString(li_tempRow, "payclass", ls_payClass);
                        dw_detail.SetItemString(li_tempRow, "gubun", checkGubun(myReader.GetInt32(14)));
                        dw_detail.SetItemDouble(li_tempRow, "gubunOrder", 2);
                        dw_detail.SetItemDouble(li_tempRow, ls_month, myReader.GetInt32(5));
                        dw_detail.SetItemDouble(li_tempRow, "o_" + ls_month, myReader.GetInt32(5));
                        if (myReader.IsDBNull(7) || myReader.GetString(7).Trim() == "")
                        {
                            dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                        }
                        else
                        {
                            dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(7).Substring(4, 4));
                            dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(7).Substring(4, 4));
                        }
                    }
                }
                else if (myReader.GetInt32(14) == 2)
                {
                    if (dw_detail.GetItemDouble(li_detailRow, ls_month) == 0 && dw_detail.GetItemString(li_detailRow, "gubun") == "현장 학습비")
                    {
                        dw_detail.SetItemString(li_tempRow, "gubun", checkGubun(myReader.GetInt32(14)));
                        dw_detail.SetItemDouble(li_tempRow, "gubunOrder", 3);
                        dw_detail.SetItemDouble(li_detailRow, ls_month, myReader.GetInt32(5));
                        dw_detail.SetItemDouble(li_detailRow, "o_" + ls_month, myReader.GetInt32(5));
                        if (myReader.IsDBNull(7) || myReader.GetString(7).Trim() == "")
                        {
                            dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                        }
                        else
                        {
                            dw_detail.SetItemString(li_detailRow, ls_monthSource, myReader.GetString(7).Substring(4, 4));
                            dw_detail.SetItemString(li_detailRow, "o_" + ls_monthSource, myReader.GetString(7).Substring(4, 4));
                        }
                    }
                    else
                    {
                        // Type 2 uses the "현장 학습비" label with gubunOrder 3.
                        ldb_childNo = dw_list.GetItemDouble(dw_list.CurrentRow, "childno");
                        ls_payClass = dw_list.GetItemString(dw_list.CurrentRow, "payclass");
                        li_tempRow = checkRow(li_detailRow, ldb_childNo, ls_month, "현장 학습비");
                        if ((li_tempRow == 0))
                        {
                            li_tempRow = dw_detail.InsertRow(li_detailRow + 1);
                            dw_detail.SetItemDouble(li_tempRow, "childno", dw_list.GetItemDouble(dw_list.CurrentRow, "childno"));
                        }
                        dw_detail.SetItemDouble(li_tempRow, "childno", ldb_childNo);
                        dw_detail.SetItemString(li_tempRow, "payclass", ls_payClass);
                        dw_detail.SetItemString(li_tempRow, "gubun", checkGubun(myReader.GetInt32(14)));
                        dw_detail.SetItemDouble(li_tempRow, "gubunOrder", 3);
                        dw_detail.SetItemDouble(li_tempRow, ls_month, myReader.GetInt32(5));
                        dw_detail.SetItemDouble(li_tempRow, "o_" + ls_month, myReader.GetInt32(5));
                        if (myReader.IsDBNull(7) || myReader.GetString(7).Trim() == "")
                        {
                            dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                        }
                        else
                        {
                            dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(7).Substring(4, 4));
                            dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(7).Substring(4, 4));
                        }
                    }
                }
                else if (myReader.GetInt32(14) == 8)
                {
                    if (dw_detail.GetItemDouble(li_detailRow, ls_month) == 0 && dw_detail.GetItemString(li_detailRow, "gubun") == "현장 학습비")
                    {
                        dw_detail.SetItemString(li_tempRow, "gubun", checkGubun(myReader.GetInt32(14)));
                        dw_detail.SetItemDouble(li_tempRow, "gubunOrder", 4);
                        dw_detail.SetItemDouble(li_detailRow, ls_month, myReader.GetInt32(5));
                        dw_detail.SetItemDouble(li_detailRow, "o_" + ls_month, myReader.GetInt32(5));
                        if (myReader.IsDBNull(7) || myReader.GetString(7).Trim() == "")
                        {
                            dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                        }
                        else
                        {
                            dw_detail.SetItemString(li_detailRow, ls_monthSource, myReader.GetString(7).Substring(4, 4));
                            dw_detail.SetItemString(li_detailRow, "o_" + ls_monthSource, myReader.GetString(7).Substring(4, 4));
                        }
                    }
                    else
                    {
                        // Type 8 uses the "기타필요경비" label with gubunOrder 4.
                        ldb_childNo = dw_list.GetItemDouble(dw_list.CurrentRow, "childno");
                        ls_payClass = dw_list.GetItemString(dw_list.CurrentRow, "payclass");
                        li_tempRow = checkRow(li_detailRow, ldb_childNo, ls_month, "기타필요경비");
                        if ((li_tempRow == 0))
                        {
                            li_tempRow = dw_detail.InsertRow(li_detailRow + 1);
                            dw_detail.SetItemDouble(li_tempRow, "childno", dw_list.GetItemDouble(dw_list.CurrentRow, "childno"));
                        }
                        dw_detail.SetItemDouble(li_tempRow, "childno", ldb_childNo);
                        dw_detail.SetItemString(li_tempRow, "payclass", ls_payClass);
                        dw_detail.SetItemString(li_tempRow, "gubun", checkGubun(myReader.GetInt32(14)));
                        dw_detail.SetItemDouble(li_tempRow, "gubunOrder", 4);
                        dw_detail.SetItemDouble(li_tempRow, ls_month, myReader.GetInt32(5));
                        dw_detail.SetItemDouble(li_tempRow, "o_" + ls_month, myReader.GetInt32(5));
                        if (myReader.IsDBNull(7) || myReader.GetString(7).Trim() == "")
                        {
                            dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                            dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(2) + myReader.GetString(3));
                        }
                        else
                        {
                            dw_detail.SetItemString(li_tempRow, ls_monthSource, myReader.GetString(7).Substring(4, 4));
                            dw_detail.SetItemString(li_tempRow, "o_" + ls_monthSource, myReader.GetString(7).Substring(4, 4));
                        }
                    }
                }
            }
            myReader.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
            if (dw_detail.RowCount > 0)
            {
                // Sorting by childno and then gubunOrder puts the lines in type order, and
                // CalculateGroups recomputes the group breaks after rows were inserted out of
                // place.
                dw_detail.SetSort("childno a, gubunOrder a");
                dw_detail.Sort();
                dw_detail.CalculateGroups();
            }
        }
        public int checkRow(int ai_row, string as_column, string as_gubun)
        {
            dw_detail.AcceptText();
            for (int z = 1; z < (dw_detail.RowCount + 1); z++)
            {
                if (as_gubun == dw_detail.GetItemString(z, "gubun"))
                {
                    if (dw_detail.GetItemDouble(z, as_column) == 0)
                    {
                        return z;
                    }
                }
                else
                {
                    continue;
                }
            }
            return 0;
        }
        /// <summary>
        /// Fills the chname dropdown of dw_list with visible children of status '1' in name order;
        /// each entry stores the child number as its value and shows the name with the birth date.
        /// </summary>
        private void readChildDDDW()
        {
            Sybase.DataWindow.DataWindowChild ldwc_child;
            string ls_sql;
            OleDbDataReader myReader;
            // The child list lives in the dropdown of the chname column, so picking an entry puts
            // the child number into chname, which dw_list_ItemChanged parses back.
            ldwc_child = dw_list.GetChild("chname");
            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            ls_sql = " select ";
            ls_sql = ls_sql + "		childNo, chName, chBirth ";
            ls_sql = ls_sql + "	from ";
            ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql = ls_sql + "	where ";
            ls_sql = ls_sql + "		noteid = '" + FormZalveNixMain.is_password + "'";
            ls_sql = ls_sql + "		and chvisible = 'Y' ";
            ls_sql = ls_sql + "		and chstatus = '1'";
            ls_sql = ls_sql + " order by ";
            ls_sql = ls_sql + "		chName asc";

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            int li_tempRow;
            // ExecuteReader sits outside the try, so a failing query reaches FormAddCharge_Load;
            // errors while reading rows are swallowed.
            myReader = oleDbCommand1.ExecuteReader();
            ldwc_child.Reset();
            try
            {
                while (myReader.Read())
                {
                    // InsertRow(0) appends after the last row, which keeps the name order of the
                    // query.
                    li_tempRow = ldwc_child.InsertRow(0);
                    ldwc_child.SetItemString(li_tempRow, "childno", myReader.GetInt32(0).ToString());
                    // chBirth is read as yyyyMMdd, so "20080315" shows as "(2008/03/15)" after
                    // five spaces. A shorter value throws in Substring, and the catch then stops
                    // filling the remaining entries.
                    ldwc_child.SetItemString(li_tempRow, "cnamebirth", myReader.GetString(1) + "     (" + myReader.GetString(2).Substring(0, 4) + "/" + myReader.GetString(2).Substring(4, 2) + "/" + myReader.GetString(2).Substring(6, 2) + ")");
                    ldwc_child.SetItemString(li_tempRow, "cname", myReader.GetString(1));
                }
                if (ldwc_child.RowCount > 0)
                {
                    ldwc_child.SetRow(1);
                }
            }
            catch (System.Exception err)
            {
                string ls = err.Message;
            }
            myReader.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
            dw_list.AcceptText();
            dw_list.Refresh();
        }

        /// <summary>
        /// Deletes the current dw_list row after confirmation; nothing is written to the database.
        /// </summary>
        private void buttonDetailDelete_Click(object sender, System.EventArgs e)
        {
            if (dw_list.RowCount == 0)
            {
                System.Windows.Forms.MessageBox.Show("삭제할 내용이 없습니다.\r\n\r\n" +
                                                     "[새 입력줄 추가] 버튼을 클릭후 내용을 입력해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }
            if (System.Windows.Forms.MessageBox.Show("정말로 삭제하시겠습니까 ?", "알림", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }
            else
            {
                // The guard keeps the row-focus handlers from querying or reselecting while the
                // row is removed.
                ib_retrieve = true;
                dw_list.DeleteRow(dw_list.CurrentRow);
                ib_retrieve = false;
            }
        }

        /// <summary>
        /// Adds a blank receipt row at the top, makes it the only highlighted and current row,
        /// clears the detail, and fills in the defaults from the form.
        /// </summary>
        private void buttonDetailAdd_Click(object sender, System.EventArgs e)
        {
            if (dw_list.CurrentRow > 0)
            {
                dw_list.SelectRow(dw_list.CurrentRow, false);
            }
            groupBoxChildCharge.Text = " 아동 이름을 입력 또는 선택해주십시오 ";
            // InsertRow(1) inserts before the first row, so new rows always appear at the top.
            dw_list.InsertRow(1);
            dw_list.SelectRow(1, true);
            dw_list.SetRow(1);
            dw_detail.Reset();

            // The default date without slashes becomes chdate, so "2011/02/22" is stored as
            // "20110222" and passes the save's eight-character check.
            string ls_year = textBoxDefaultDate.Text.Replace("/", "");
            dw_list.SetItemString(1, "chdate", ls_year);
            dw_list.SetItemString(1, "c_year", ii_year.ToString());
            // The month is padded to two digits, because readDetail compares year and month as
            // joined strings.
            if (ii_month < 10)
            {
                dw_list.SetItemString(1, "c_month", "0" + ii_month.ToString());
            }
            else
            {
                dw_list.SetItemString(1, "c_month", ii_month.ToString());
            }
            // The combo index picks the stored type code; an index outside 0 to 4 leaves
            // chargegubun empty, which the save then rejects.
            if (comboBoxDefaultType.SelectedIndex == 0)
            {
                dw_list.SetItemDouble(1, "chargegubun", 6);
            }
            else if (comboBoxDefaultType.SelectedIndex == 1)
            {
                dw_list.SetItemDouble(1, "chargegubun", 1);
            }
            else if (comboBoxDefaultType.SelectedIndex == 2)
            {
                dw_list.SetItemDouble(1, "chargegubun", 2);
            }
            else if (comboBoxDefaultType.SelectedIndex == 3)
            {
                dw_list.SetItemDouble(1, "chargegubun", 8);
            }
            else if (comboBoxDefaultType.SelectedIndex == 4)
            {
                dw_list.SetItemDouble(1, "chargegubun", 9);
            }

        }

        /// <summary>
        /// Resolves the child when chname or c_year changes. A numeric chname is a child number
        /// from the dropdown; any other text is a typed name that must match exactly one visible
        /// child. Either way it fills childno, class, and the detail.
        /// </summary>
        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            // AcceptText is called before the guard check so that GetItem reads the value just
            // entered.
            dw_list.AcceptText();
            if (ib_retrieve == true)
            {
                return;
            }
            string ls_sql = "";
            int li_temp = 0;
            string ls_temp = "";
            int li_childNo = 0;
            int dataYear = ii_year;
            OleDbDataReader myReader;

            if (e.ColumnName == "chname" || e.ColumnName == "c_year")
            {
                if (dw_list.IsItemNull(dw_list.CurrentRow, "chname"))
                {
                    return;
                }
                // A typed name made only of digits also parses and is treated as a child number.
                try
                {
                    li_childNo = Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "chname"));
                }
                catch (System.Exception)
                {
                    li_childNo = 0;
                }
                if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
                {
                    oleDbConnection1.Open();
                }
                if (li_childNo > 0)
                {
                    // A dropdown pick has no lookup to fail, so the child number is stored
                    // directly.
                    dw_list.SetItemDouble(dw_list.CurrentRow, "childno", li_childNo);

                    // The class comes from childTable without the visibility filter; with no match
                    // the class is set to an empty string.
                    ls_sql = " select ";
                    ls_sql = ls_sql + "		classNo ";
                    ls_sql = ls_sql + "	from ";
                    ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql = ls_sql + "	where ";
                    ls_sql = ls_sql + "		childno = " + li_childNo.ToString();
                    ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                    ls_sql = ls_sql + "		and chstatus = '1' ";
                    oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                    try
                    {
                        ls_temp = oleDbCommand1.ExecuteScalar().ToString();
                    }
                    catch (System.Exception)
                    {
                        ls_temp = "";
                    }
                    dw_list.SetItemString(dw_list.CurrentRow, "chclass", ls_temp);
                    oleDbCommand1.Dispose();

                    // The care type becomes payclass and chpincome becomes the default amount,
                    // which the user can still change in the chmoney column.
                    ls_sql = " select ";
                    ls_sql = ls_sql + "		chname, chcaregb, chpincome ";
                    ls_sql = ls_sql + "	from ";
                    ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql = ls_sql + "	where ";
                    ls_sql = ls_sql + "		childno =  " + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString();
                    ls_sql = ls_sql + "		and chvisible = 'Y' ";
                    ls_sql = ls_sql + "		and chstatus = '1' ";
                    ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                    oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                    myReader = oleDbCommand1.ExecuteReader();

                    while (myReader.Read())
                    {
                        ls_temp = myReader.GetString(0);
                        dw_list.SetItemString(dw_list.CurrentRow, "payclass", myReader.GetString(1));
                        dw_list.SetItemDouble(dw_list.CurrentRow, "chmoney", (Convert.ToInt32(myReader.GetInt32(2))));
                    }
                    myReader.Close();
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();
                    // Focus moves to the amount, the next field to fill after choosing a child.
                    dw_list.SetColumn("chmoney");
                    li_temp = Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "c_year"));
                    groupBoxChildCharge.Text = " " + ls_temp + " 아동의 " + li_temp.ToString() + " 년 보육료/수익자 부담금/특별활동비 납입 현황 ";
                    readDetail();
                    return;
                }
                else
                {
                    // A typed name is first counted among visible children of status '1', trimmed,
                    // so that a missing name and a duplicate name get their own messages.
                    ls_sql = " select ";
                    ls_sql = ls_sql + "		count (*) ";
                    ls_sql = ls_sql + "	from ";
                    ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql = ls_sql + "	where ";
                    ls_sql = ls_sql + "		chname = ? ";
                    ls_sql = ls_sql + "		and chvisible = 'Y' ";
                    ls_sql = ls_sql + "		and chstatus = '1' ";
                    ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                    oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("chname", dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString().Trim());
                    try
                    {
                        li_temp = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                    }
                    catch (System.Exception)
                    {
                        li_temp = 0;
                    }
                    oleDbCommand1.Dispose();
                    // With no match the name and childno are cleared, so the save's childno check
                    // stops on this row until a valid child is chosen.
                    if (li_temp == 0)
                    {
                        dw_detail.Reset();
                        groupBoxChildCharge.Text = " 선택된 아동이 없습니다 ";
                        System.Windows.Forms.MessageBox.Show("[" + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString() + "] 으로 등록된 아동은 없습니다.\r\n\r\n아동 정보를 확인해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        dw_list.SetItemString(dw_list.CurrentRow, "chname", "");
                        dw_list.SetItemNull(dw_list.CurrentRow, "childno");
                        oleDbCommand1.Dispose();
                        oleDbConnection1.Close();
                        return;
                    }


                    // With two or more matches the row is left unresolved and the user is asked to
                    // pick from the dropdown, where entries differ by birth date.
                    if (li_temp > 1)
                    {
                        dw_detail.Reset();
                        groupBoxChildCharge.Text = " 선택된 아동이 없습니다 ";
                        System.Windows.Forms.MessageBox.Show("[" + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString() + "] 으로 등록된 아동이 2 명 이상 있습니다.\r\n\r\n" +
                                                             "[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        oleDbCommand1.Dispose();
                        oleDbConnection1.Close();
                        return;
                    }

                    // Exactly one match remains, so ExecuteScalar returns that child's number.
                    ls_sql = " select ";
                    ls_sql = ls_sql + "		childNo ";
                    ls_sql = ls_sql + "	from ";
                    ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql = ls_sql + "	where ";
                    ls_sql = ls_sql + "		chname = ? ";
                    ls_sql = ls_sql + "		and chvisible = 'Y' ";
                    ls_sql = ls_sql + "		and chstatus = '1' ";
                    ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                    oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("chname", dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString().Trim());
                    try
                    {
                        li_childNo = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                    }
                    catch (System.Exception)
                    {
                        li_childNo = 0;
                    }
                    dw_list.SetItemDouble(dw_list.CurrentRow, "childno", li_childNo);
                    oleDbCommand1.Dispose();

                    ls_sql = " select ";
                    ls_sql = ls_sql + "		classNo ";
                    ls_sql = ls_sql + "	from ";
                    ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql = ls_sql + "	where ";
                    ls_sql = ls_sql + "		chname = ? ";
                    ls_sql = ls_sql + "		and chvisible = 'Y' ";
                    ls_sql = ls_sql + "		and chstatus = '1' ";
                    ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                    oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("chname", dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString().Trim());
                    try
                    {
                        ls_temp = oleDbCommand1.ExecuteScalar().ToString();
                    }
                    catch (System.Exception)
                    {
                        ls_temp = "";
                    }
                    dw_list.SetItemString(dw_list.CurrentRow, "chclass", ls_temp);
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();
                    dw_list.SetColumn("chmoney");
                    // The caption uses the load year, while readDetail uses the row's c_year.
                    groupBoxChildCharge.Text = " " + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString() + " 아동의 " + dataYear.ToString() + " 년 보육료/수익자 부담금 납입 현황 ";
                    readDetail();
                }
            }
        }

        private void dw_list_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Serves both grids, so F2 pressed inside either one saves.
        /// </summary>
        private void dw_list_DataWindowKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                buttonAddCash_Click(sender, e);
            }
        }

        private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
        {
            if (ib_retrieve == true)
            {
                return;
            }
        }

        private void label11_Click(object sender, System.EventArgs e)
        {

        }

        private void comboBoxType_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ib_textReset = false;
        }

        private void buttonWriteInType_Click(object sender, System.EventArgs e)
        {
            FormInputByOutput fibo = new FormInputByOutput();
            fibo.ShowDialog();
            ((FormCashManager)this.Owner).readDwMain(true);
        }

        private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
        {

        }

        /// <summary>
        /// Fills the chclass dropdown of dw_list with every class of the current noteid, so the
        /// class code set by dw_list_ItemChanged shows as a class name.
        /// </summary>
        private void readChildClassDw()
        {
            Sybase.DataWindow.DataWindowChild ldwc_child;
            string ls_sql;
            OleDbDataReader myReader;
            ldwc_child = dw_list.GetChild("chclass");
            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            try
            {
                ls_sql = " select ";
                ls_sql = ls_sql + "		classcode, classname ";
                ls_sql = ls_sql + "	from ";
                ls_sql = ls_sql + "		classTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql = ls_sql + "	where ";
                ls_sql = ls_sql + "		noteid = '" + FormZalveNixMain.is_password + "'";
                oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                int li_tempRow;
                myReader = oleDbCommand1.ExecuteReader();
                ldwc_child.Reset();
                while (myReader.Read())
                {
                    // Rows are appended in query order; any error while reading is swallowed and
                    // the dropdown keeps what was read so far.
                    li_tempRow = ldwc_child.InsertRow(0);
                    ldwc_child.SetItemString(li_tempRow, "classno", myReader.GetString(0));
                    ldwc_child.SetItemString(li_tempRow, "classname", myReader.GetString(1));
                }
                if (ldwc_child.RowCount > 0)
                {
                    ldwc_child.SetRow(1);
                }
                myReader.Close();
                oleDbCommand1.Dispose();
            }
            catch (System.Exception err)
            {
                string ls = err.Message;
            }
            // The connection is closed even when the query failed.
            oleDbConnection1.Close();
            dw_list.AcceptText();
            dw_list.Refresh();
        }

        /// <summary>
        /// Reloads the detail for the newly current row, unless rows are being deleted in code.
        /// </summary>
        private void dw_list_RowFocusChanged(object sender, Sybase.DataWindow.RowFocusChangedEventArgs e)
        {
            if (ib_retrieve == true)
            {
                return;
            }
            string ls_sql = "";
            string ls_temp = "";
            int dataYear = ii_year;
            dw_detail.Reset();

            if (dw_list.RowCount > 0)
            {
                // A row without a child gets a prompt caption; readDetail then leaves the detail
                // empty.
                if ((dw_list.IsItemNull(dw_list.CurrentRow, "childno")))
                {
                    groupBoxChildCharge.Text = " 아동을 입력 또는 선택해주십시오 ";
                }
                else
                {
                    if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
                    {
                        oleDbConnection1.Open();
                    }
                    ls_sql = " select ";
                    ls_sql = ls_sql + "		chname ";
                    ls_sql = ls_sql + "	from ";
                    ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
                    ls_sql = ls_sql + "	where ";
                    // The caption shows the child's name from childTable and the load year.
                    ls_sql = ls_sql + "		childno =  " + dw_list.GetItemDouble(dw_list.CurrentRow, "childno").ToString();
                    ls_sql = ls_sql + "		and chvisible = 'Y' ";
                    ls_sql = ls_sql + "		and noteid = '" + FormZalveNixMain.is_password + "'";
                    oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                    ls_temp = oleDbCommand1.ExecuteScalar().ToString();
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();
                    groupBoxChildCharge.Text = " " + ls_temp + " 아동의 " + dataYear.ToString() + " 년 보육료/수익자 부담금 납입 현황 ";
                }
                readDetail();
            }
        }

        /// <summary>
        /// Moves the highlight from the old row to the new one. The bounds checks skip row numbers
        /// that are 0 or past the end, which occur while rows are inserted or deleted.
        /// </summary>
        private void dw_list_RowFocusChanging(object sender, Sybase.DataWindow.RowFocusChangingEventArgs e)
        {
            if (ib_retrieve == true)
            {
                return;
            }
            if (e.CurrentRowNumber < (dw_list.RowCount + 1))
            {
                if (e.CurrentRowNumber > 0)
                {
                    if (dw_list.RowCount > 0)
                    {
                        dw_list.SelectRow(e.CurrentRowNumber, false);
                    }
                }
            }
            if (e.NewRowNumber > 0)
            {
                if (dw_list.RowCount > 0)
                {
                    dw_list.SelectRow(e.NewRowNumber, true);
                }
            }


        }

        /// <summary>
        /// Wired to the form, the three buttons and radioButton1 and radioButton2, so releasing F2
        /// while any of them has focus runs the save.
        /// </summary>
        private void FormAddCharge_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                buttonAddCash_Click(sender, e);
            }
        }

        private void groupBoxAdd_Enter(object sender, System.EventArgs e)
        {

        }

        private void checkBoxAuto_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Enables the memo area only when notes are written, and stores the choice. The radio
        /// buttons stay enabled but are ignored by the save while the box is unchecked.
        /// </summary>
        private void checkBoxAutoWithCashManager_CheckedChanged(object sender, System.EventArgs e)
        {
            string ls_sql;
            if (checkBoxAutoWithCashManager.Checked)
            {
                groupBoxAdd.Enabled = true;
            }
            else
            {
                groupBoxAdd.Enabled = false;
            }

            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            // The update has no where clause, so every row of zalveNixInformation gets the new
            // value.
            ls_sql = " update ";
            ls_sql = ls_sql + "		zalveNixInformation ";
            ls_sql = ls_sql + "	set ";
            if (checkBoxAutoWithCashManager.Checked == true)
            {
                ls_sql = ls_sql + "		autoCashNoteWithCharge = 'Y' ";
            }
            else
            {
                ls_sql = ls_sql + "		autoCashNoteWithCharge = 'N' ";
            }

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            // This statement is not inside a try, so a database error surfaces from the checkbox
            // event itself.
            oleDbCommand1.ExecuteNonQuery();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
        }

        private void textBoxDefaultDate_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Opens FormCalendar at the month in the default date box, and writes the picked date back
        /// as yyyy/MM/dd when the user applies it.
        /// </summary>
        private void textBoxDefaultDate_MouseUp(object sender, MouseEventArgs e)
        {
            string ls_year = "";
            string ls = textBoxDefaultDate.Text.Replace("/", "");
            // Fewer than six characters after removing slashes falls back to the current year and
            // month, so an empty box opens on today's month.
            if (ls.Length < 6)
            {
                ls = System.DateTime.Now.ToString("yyyyMM");
            }
            // The first six characters give yyyyMM, so "2011/02/22" opens February 2011.
            ls_year = ls.Replace("/", "").Substring(0, 6);
            FormCalendar fc = new FormCalendar(ls_year);
            fc.ShowDialog();
            if (fc.getApplyChecked())
            {
                // The calendar returns yyyyMMdd, so "20110305" becomes "2011/03/05".
                string ls_result = fc.getSelectedDateShortForm();
                textBoxDefaultDate.Text = ls_result.Substring(0, 4) + "/" + ls_result.Substring(4, 2) + "/" + ls_result.Substring(6, 2);
            }
            // Focus returns to the grid so typing can continue on the current row.
            dw_list.Focus();
        }

        /// <summary>
        /// The first click clears the placeholder so the user can type a memo; leaving the box
        /// empty still yields generated memos.
        /// </summary>
        private void textBoxCashNote_MouseDown(object sender, MouseEventArgs e)
        {
            if (textBoxCashNote.Text.Trim() == "미입력시 적요 자동 생성")
            {
                textBoxCashNote.Text = "";
            }
        }

        private void comboBoxDefaultType_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

    }
}
