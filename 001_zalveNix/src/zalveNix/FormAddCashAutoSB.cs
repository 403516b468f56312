/*
 * Imports fee receipts from a spreadsheet into two grids and saves them as cash-book rows in
 * noteData and charge rows in chargeTable, with every database query filtered by
 * FormZalveNixMain.is_password as noteid. On load, the child and class dropdowns of dw_chargeNote
 * and the hidden lookup grid dw_classAndChild are filled from the database. The read button calls
 * getExcel, which turns spreadsheet rows into paired cash and charge rows and resolves each child
 * by name and class against the lookup grid. The save button checks that each charge row has a
 * child, then saveData inserts the cash rows and the charge rows of the same date, linked by the
 * newest noteNo. Methods share oleDbConnection1 and oleDbCommand1, opening the connection only
 * when it is closed.
 */
#region Using directives

using System;
using System.Data.OleDb;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using Sybase.DataWindow;

#endregion

namespace  zalveNix
{

	public partial class FormAddCashAutoSB : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Runs buttonAddCash_Click, which validates the grids and saves them.
		/// </summary>
		private System.Windows.Forms.Button buttonAddCash;

		private string is_sCode = "999";

		private string is_sCodeText = "";

		private bool ib_textReset = false;

		private System.Windows.Forms.GroupBox groupBoxAdd;

		/// <summary>
		/// When true, dw_chargeNote_ItemChanged only commits the edit and skips its child and class
		/// lookups.
		/// </summary>
		private bool ib_retrieve = false;

		/// <summary>
		/// Database connection whose string comes from FormZalveNixMain.is_cs in the constructor;
		/// each query method opens it only if it is closed, and most of them close it again when
		/// they finish.
		/// </summary>
		private OleDbConnection oleDbConnection1;
		/// <summary>
		/// Shared command field; each query builds a new OleDbCommand into it and disposes it after
		/// use, so one command serves one query.
		/// </summary>
		private OleDbCommand oleDbCommand1;

		#region 현금 출납부 마이그레이션
		private System.Windows.Forms.GroupBox groupBoxList;

		private int ii_yearSum = 0;

		private int ii_monthSum = 0;

		private int ii_year = 0;

		private int ii_month = 0;
		#endregion
		/// <summary>
		/// Offset of the cursor from the form's top-left corner, captured on mouse down and used by
		/// the move handler to drag the borderless form.
		/// </summary>
		private Point ipt_mousePoint;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Button buttonReadExcel;

		/// <summary>
		/// Set to true once buttonAddCash_Click finishes a save; read through checkChargeSaved.
		/// </summary>
		private bool ib_chargeSaved = false;

		private bool ib_chargeStart = false;

		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		/// <summary>
		/// Connection to the chosen spreadsheet file; getExcel sets its connection string for each
		/// file picked and closes it once the sheet is loaded into memory.
		/// </summary>
		private OleDbConnection oleDbConnection3;

		/// <summary>
		/// Cash-book rows built by getExcel, one per nonzero amount cell; saveData turns each of
		/// its rows into a noteData insert.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_cashNote;

		/// <summary>
		/// Charge rows paired with the cash rows; its "chname" and "chclass" columns are dropdowns
		/// filled on load, and "childno" must be set on every row before a save is allowed.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_chargeNote;

		/// <summary>
		/// Hidden lookup grid of active children with their class names, filled on load and
		/// searched by getExcel to turn spreadsheet names into child numbers.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_classAndChild;

		/// <summary>
		/// Hidden grid whose rows buttonAddCash_Click marks with cashNote "N" and copies into
		/// dw_cashNote before saving.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_chargeToCashNoteList;

		private System.Windows.Forms.CheckBox checkBoxCommission;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Label labelClose;

		private System.Windows.Forms.Label label3;

		/// <summary>
		/// Checked by default; when cleared, saveData writes no noteData rows and saves charges
		/// with a cash link of "0".
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxAddCashManager;

		private System.ComponentModel.Container components = null;


		/// <summary>
		/// Runs the designer setup, then points every DataWindow at zalvenix.pbl in the startup
		/// folder. This replaces the library paths set in InitializeComponent.
		/// </summary>
		public FormAddCashAutoSB()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string	ls_path;

			ls_path = System.Windows.Forms.Application.StartupPath;

			// Has to be set before Load runs, because each of the load-time readers opens this
			// connection.
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			dw_cashNote.LibraryList = ls_path + "\\zalvenix.pbl";
			dw_cashNote.DataWindowObject = "dw_cashmanager_mini";

			dw_chargeToCashNoteList.LibraryList = ls_path + "\\zalvenix.pbl";
			dw_chargeToCashNoteList.DataWindowObject = "dw_cashmanager_mini";

			dw_chargeNote.LibraryList = ls_path + "\\zalvenix.pbl";
			// Uses "dw_charge_input2" instead of the designer's "dw_charge_input"; the Load
			// handlers call GetChild for "chname" and "chclass" on whatever object is assigned
			// here, so this assignment must come first.
			dw_chargeNote.DataWindowObject = "dw_charge_input2";

			dw_classAndChild.LibraryList = ls_path + "\\zalvenix.pbl";
			// The lookup grid gets its own object, which must offer the columns
			// loadChildClassAndBirth writes: classname, chname, chjumin6, childno and classno.
			dw_classAndChild.DataWindowObject= "dw_class_child";
		}

		/// <summary>
		/// Clean up any resources being used.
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAddCashAutoSB));
			this.buttonAddCash = new System.Windows.Forms.Button();
			this.groupBoxAdd = new System.Windows.Forms.GroupBox();
			this.dw_chargeToCashNoteList = new Sybase.DataWindow.DataWindowControl();
			this.dw_cashNote = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.dw_chargeNote = new Sybase.DataWindow.DataWindowControl();
			this.groupBoxList = new System.Windows.Forms.GroupBox();
			this.dw_classAndChild = new Sybase.DataWindow.DataWindowControl();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonReadExcel = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.oleDbConnection3 = new System.Data.OleDb.OleDbConnection();
			this.checkBoxCommission = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.labelClose = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.checkBoxAddCashManager = new System.Windows.Forms.CheckBox();
			this.groupBoxAdd.SuspendLayout();
			this.groupBoxList.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonAddCash
			// 
			this.buttonAddCash.BackColor = System.Drawing.Color.RoyalBlue;
			this.buttonAddCash.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonAddCash.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonAddCash.ForeColor = System.Drawing.Color.White;
			this.buttonAddCash.Location = new System.Drawing.Point(749, 39);
			this.buttonAddCash.Name = "buttonAddCash";
			this.buttonAddCash.Size = new System.Drawing.Size(102, 25);
			this.buttonAddCash.TabIndex = 14;
			this.buttonAddCash.Text = "저장";
			this.buttonAddCash.Click += new System.EventHandler(this.buttonAddCash_Click);
			// 
			// groupBoxAdd
			// 
			this.groupBoxAdd.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxAdd.Controls.Add(this.dw_chargeToCashNoteList);
			this.groupBoxAdd.Controls.Add(this.dw_cashNote);
			this.groupBoxAdd.Location = new System.Drawing.Point(15, 93);
			this.groupBoxAdd.Name = "groupBoxAdd";
			this.groupBoxAdd.Size = new System.Drawing.Size(364, 494);
			this.groupBoxAdd.TabIndex = 15;
			this.groupBoxAdd.TabStop = false;
			this.groupBoxAdd.Text = " 현금 출납부 등록 내용";
			// 
			// dw_chargeToCashNoteList
			// 
			this.dw_chargeToCashNoteList.DataWindowObject = "dw_cashmanager_mini";
			this.dw_chargeToCashNoteList.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_chargeToCashNoteList.Location = new System.Drawing.Point(12, 99);
			this.dw_chargeToCashNoteList.Name = "dw_chargeToCashNoteList";
			this.dw_chargeToCashNoteList.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_chargeToCashNoteList.Size = new System.Drawing.Size(342, 288);
			this.dw_chargeToCashNoteList.TabIndex = 24;
			this.dw_chargeToCashNoteList.Visible = false;
			// 
			// dw_cashNote
			// 
			this.dw_cashNote.DataWindowObject = "dw_cashmanager_mini";
			this.dw_cashNote.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_cashNote.Location = new System.Drawing.Point(13, 26);
			this.dw_cashNote.Name = "dw_cashNote";
			this.dw_cashNote.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_cashNote.Size = new System.Drawing.Size(339, 458);
			this.dw_cashNote.TabIndex = 23;
			// 
			// dw_chargeNote
			// 
			this.dw_chargeNote.DataWindowObject = "dw_charge_input";
			this.dw_chargeNote.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_chargeNote.Location = new System.Drawing.Point(10, 26);
			this.dw_chargeNote.Name = "dw_chargeNote";
			this.dw_chargeNote.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_chargeNote.Size = new System.Drawing.Size(440, 458);
			this.dw_chargeNote.TabIndex = 17;
			this.dw_chargeNote.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_chargeNote_ItemChanged);
			// 
			// groupBoxList
			// 
			this.groupBoxList.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxList.Controls.Add(this.dw_classAndChild);
			this.groupBoxList.Controls.Add(this.dw_chargeNote);
			this.groupBoxList.Location = new System.Drawing.Point(391, 93);
			this.groupBoxList.Name = "groupBoxList";
			this.groupBoxList.Size = new System.Drawing.Size(461, 494);
			this.groupBoxList.TabIndex = 18;
			this.groupBoxList.TabStop = false;
			this.groupBoxList.Text = "보육료 대장 등재 내용 (실제 부모님 납부 금액) ";
			// 
			// dw_classAndChild
			// 
			this.dw_classAndChild.DataWindowObject = "dw_charge_input";
			this.dw_classAndChild.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_classAndChild.Location = new System.Drawing.Point(109, 309);
			this.dw_classAndChild.Name = "dw_classAndChild";
			this.dw_classAndChild.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_classAndChild.Size = new System.Drawing.Size(196, 203);
			this.dw_classAndChild.TabIndex = 23;
			this.dw_classAndChild.Visible = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label1.Location = new System.Drawing.Point(27, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(596, 13);
			this.label1.TabIndex = 23;
			this.label1.Text = "보육 통합 시스템에서 필요 경비 수납 내역 엑셀 파일을 받아서 읽어오시면 장부가 즉시 생성됩니다.";
			this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormAddCashAutoSB_MouseMove);
			this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormAddCashAutoSB_MouseDown);
			// 
			// buttonReadExcel
			// 
			this.buttonReadExcel.BackColor = System.Drawing.Color.RoyalBlue;
			this.buttonReadExcel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonReadExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonReadExcel.ForeColor = System.Drawing.Color.White;
			this.buttonReadExcel.Location = new System.Drawing.Point(644, 39);
			this.buttonReadExcel.Name = "buttonReadExcel";
			this.buttonReadExcel.Size = new System.Drawing.Size(102, 25);
			this.buttonReadExcel.TabIndex = 24;
			this.buttonReadExcel.Text = "엑셀 파일 읽기";
			this.buttonReadExcel.Click += new System.EventHandler(this.buttonReadExcel_Click);
			// 
			// checkBoxCommission
			// 
			this.checkBoxCommission.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxCommission.Location = new System.Drawing.Point(670, 51);
			this.checkBoxCommission.Name = "checkBoxCommission";
			this.checkBoxCommission.Size = new System.Drawing.Size(429, 24);
			this.checkBoxCommission.TabIndex = 25;
			this.checkBoxCommission.Text = "엑셀 파일 읽어오기 클릭시 총 수수료도 계산하기 (수수료와 지급금 분리)";
			this.checkBoxCommission.CheckedChanged += new System.EventHandler(this.checkBoxCommission_CheckedChanged);
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label2.Location = new System.Drawing.Point(28, 46);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(582, 13);
			this.label2.TabIndex = 26;
			this.label2.Text = "▶ 필요경비 납부 내역만 관리하며, 수수료에 대한 부분은 현금 출납부에서 직접 등록" +
				"해주십시오.";
			// 
			// labelClose
			// 
			this.labelClose.BackColor = System.Drawing.Color.Transparent;
			this.labelClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelClose.Location = new System.Drawing.Point(841, 9);
			this.labelClose.Name = "labelClose";
			this.labelClose.Size = new System.Drawing.Size(19, 11);
			this.labelClose.TabIndex = 27;
			this.labelClose.Click += new System.EventHandler(this.labelClose_Click);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label3.Location = new System.Drawing.Point(28, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(582, 13);
			this.label3.TabIndex = 28;
			this.label3.Text = "▶ 퇴소 아동의 경우는 [아동 정보] 에서 해당 아동을 임시로 현원으로 정정 후 진행해" +
				"주십시오.";
			// 
			// checkBoxAddCashManager
			// 
			this.checkBoxAddCashManager.BackColor = System.Drawing.Color.White;
			this.checkBoxAddCashManager.Checked = true;
			this.checkBoxAddCashManager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAddCashManager.Location = new System.Drawing.Point(154, 91);
			this.checkBoxAddCashManager.Name = "checkBoxAddCashManager";
			this.checkBoxAddCashManager.Size = new System.Drawing.Size(183, 24);
			this.checkBoxAddCashManager.TabIndex = 29;
			this.checkBoxAddCashManager.Text = "현금 출납부에도 자동 등록";
			// 
			// FormAddCashAutoSB
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(866, 600);
			this.Controls.Add(this.checkBoxAddCashManager);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.labelClose);
			this.Controls.Add(this.buttonReadExcel);
			this.Controls.Add(this.buttonAddCash);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.checkBoxCommission);
			this.Controls.Add(this.groupBoxList);
			this.Controls.Add(this.groupBoxAdd);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FormAddCashAutoSB";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "현금 출납부 추가";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormAddCashAutoSB_MouseDown);
			this.Load += new System.EventHandler(this.FormAddCashAutoSB_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormAddCashAutoSB_MouseMove);
			this.groupBoxAdd.ResumeLayout(false);
			this.groupBoxList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void textBoxDate_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

		}

		/// <summary>
		/// Fills the lookups before any spreadsheet is read; getExcel matches names only against
		/// dw_classAndChild, so an import run while that grid is empty finds no child for any row.
		/// </summary>
		private void FormAddCashAutoSB_Load(object sender, System.EventArgs e)
		{
			// Dropdown of child names for the "chname" column of dw_chargeNote.
			this.readChildDDDW();
			// Dropdown of classes for the "chclass" column.
			this.readChildClassDw();

			// Hidden class-and-child table searched later by getExcel.
			this.loadChildClassAndBirth();
		}

		/// <summary>
		/// Fills the "chname" dropdown child of dw_chargeNote with the visible, status '1' children
		/// of the current noteid in name order. Each entry stores childno as text, the plain name
		/// in "cname" and a display string in "cnamebirth": the name, five spaces and the birth
		/// date split from yyyyMMdd, so "20150307" shows as "(2015/03/07)". A read error ends the
		/// loop and is discarded, leaving the entries read so far.
		/// </summary>
		private void readChildDDDW()
		{
			DataWindowChild dwc;

			// Handle to the dropdown's own data; rows inserted into it become the choices of the
			// "chname" column.
			dwc = dw_chargeNote.GetChild("chname");

			//connect
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// The table name carries the FormZalveNixMain.is_postfix suffix, as in every query of
			// this form.
			System.String cmdString =
				" select "
				+ "\t\tchildNo, chName, chBirth "
				+ "\tfrom "
				+ "\t\tchildTable"+ FormZalveNixMain.is_postfix + " "
				+ "\twhere "
				+ "\t\tnoteid = ?"
				+ "\t\tand chvisible = 'Y' "
				+ "\t\tand chstatus = '1'"
				+ " order by "
				+ "\t\tchName asc";

			oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
			// OleDb binds "?" markers by position, so the parameter name is only a label and the
			// order of Add calls must match the order of markers.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

			int ll_row;

			OleDbDataReader Orderreader = oleDbCommand1.ExecuteReader();

			// Cleared first so that a second call replaces the list instead of appending to it.
			dwc.Reset();

			try {
				while (Orderreader.Read()) {

					// InsertRow(0) appends after the last row and returns the new row's number.
					ll_row = dwc.InsertRow(0);

					dwc.SetItemString(ll_row, "childno", Orderreader.GetInt32(0).ToString());

					// Requires chBirth to hold at least eight characters; a shorter or null value
					// throws and ends the loop through the catch below.
					dwc.SetItemString(
						ll_row,
						"cnamebirth",
						Orderreader.GetString(1)
						+ "     ("
						+ Orderreader.GetString(2).Substring(0, 4)
						+ "/"
						+ Orderreader.GetString(2).Substring(4, 2)
						+ "/"
						+ Orderreader.GetString(2).Substring(6, 2)
						+ ")");

					dwc.SetItemString(ll_row, "cname", Orderreader.GetString(1));

				}

				// Selects the first entry when the list is not empty.
				if(dwc.RowCount > 0 ){
					dwc.SetRow(1);
				}

			} catch (Exception e1) {

				System.String str = e1.Message;

			}

			Orderreader.Close();

			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			// Commits any pending edit and redraws so the refreshed dropdown shows.
			dw_chargeNote.AcceptText();
			dw_chargeNote.Refresh();
		}

		/// <summary>
		/// Resolves the child when "chname" or "c_year" changes on the current row. A value that
		/// parses as an integer is taken as a child number picked from the dropdown, and its class
		/// is read by number. Any other text is searched as a name: no match clears the cell, two
		/// or more ask the user to pick from the list, and exactly one fills childno and chclass
		/// and moves input to "chmoney".
		/// </summary>
		private void dw_chargeNote_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			// Commits the edit so the reads below see the new value rather than the previous one.
			dw_chargeNote.AcceptText();

			if(this.ib_retrieve)
			{
				return;
			}

			System.String cmdString;

			int ll_cnt = 0;
			System.String chclass = "";

			int childno = 0;

			if(e.ColumnName == "chname" || e.ColumnName == "c_year")
			{
				// Nothing to resolve while no child is entered.
				if(dw_chargeNote.IsItemNull(dw_chargeNote.CurrentRow, "chname")){
					return;
				}

				try {
					// The dropdown stores child numbers, so a pick such as "37" parses to 37;
					// typed text such as a name throws and leaves 0, which selects the name search
					// below.
					childno = System.Convert.ToInt32(dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname"));
				} catch(Exception e1) {

					System.String str = e1.Message;
					childno = 0;
				}

				if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
				{
					oleDbConnection1.Open();
				}

				if(childno > 0 )
				{
					// Written before the class lookup, so childno is set even if that lookup
					// fails.
					dw_chargeNote.SetItemDouble(dw_chargeNote.CurrentRow, "childno", childno);

					// The child number is concatenated into the SQL, with only noteid bound as a
					// parameter; this lookup filters on chstatus '1' while the name search below
					// filters on chvisible 'Y'.
					cmdString =
						" select "
						+ "\t\tclassNo "
						+ "\tfrom "
						+ "\t\tchildTable"+ FormZalveNixMain.is_postfix + " "
						+ "\twhere "
						+ "\t\tchildno = " + childno.ToString()
						+ "\t\tand noteid = ?"
						+ "\t\tand chstatus = '1' ";

					oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try {
						// ExecuteScalar returns null when no active child has this number, and
						// ToString on null throws, so the class ends up as an empty string.
						chclass = oleDbCommand1.ExecuteScalar().ToString();
					} catch (Exception e1) {
						String str = e1.Message;
						chclass = "";
					}

					dw_chargeNote.SetItemString(dw_chargeNote.CurrentRow, "chclass", chclass);

					oleDbCommand1.Dispose();

				} else {
					// Counts visible children whose name contains the entered text; the count
					// picks one of the three outcomes below.
					cmdString =
						" select "
						+ "\t\tcount (*) "
						+ "\tfrom "
						+ "\t\tchildTable"+ FormZalveNixMain.is_postfix + " "
						+ "\twhere "
						+ "\t\tchname like ?"
						+ "\t\tand chvisible = 'Y' "
						+ "\t\tand noteid = ?";

					oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
					// Wildcards on both sides make this a substring match, so a short entry can
					// match several children and lead to the two-or-more message.
					oleDbCommand1.Parameters.Add("chname", "%" + dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname").ToString().Trim() + "%");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try {
						// A failed count is treated as no match.
						ll_cnt = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
					} catch(Exception e1) {
						ll_cnt = 0;
						System.String str = e1.Message;

					}
					oleDbCommand1.Dispose();



					// No match: warn, then blank the name and null childno so the row cannot be
					// saved until a child is chosen.
					if(ll_cnt == 0)	{

						MessageBox.Show(
							"["
							+ dw_chargeNote.GetItemString(
							dw_chargeNote.CurrentRow,
							"chname"
							).ToString()
							+ "] 으로 등록된 아동은 없습니다.\r\n\r\n"
							+ "아동 정보를 확인해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation);

						dw_chargeNote.SetItemString(dw_chargeNote.CurrentRow, "chname", "");	
						dw_chargeNote.SetItemNull(dw_chargeNote.CurrentRow, "childno");

						oleDbCommand1.Dispose();
						oleDbConnection1.Close();

						return;

					}

					// Ambiguous: the entry stays as typed and childno keeps whatever it held, so
					// the user has to pick from the dropdown.
					if(ll_cnt > 1) {


						MessageBox.Show(
							"["
							+ dw_chargeNote.GetItemString(
							dw_chargeNote.CurrentRow,
							"chname"
							).ToString()
							+ "] 으로 등록된 아동이 2 명 이상 있습니다.\r\n\r\n"
							+ "[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation);

						oleDbCommand1.Dispose();
						oleDbConnection1.Close();

						return;

					}

					// Same filter as the count, which found exactly one row, so ExecuteScalar
					// returns that child's number.
					cmdString =
						" select "
						+ "\t\tchildNo "
						+ "\tfrom "
						+ "\t\tchildTable"+ FormZalveNixMain.is_postfix + " "
						+ "\twhere "
						+ "\t\tchname like ?"
						+ "\t\tand chvisible = 'Y' "
						+ "\t\tand noteid = ?";
					oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("chname", "%" + dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname").ToString().Trim() + "%");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try {
						childno = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
					} catch(Exception e1) {
						childno = 0;
						System.String str = e1.Message;

					}
					dw_chargeNote.SetItemDouble(dw_chargeNote.CurrentRow, "childno", childno);
					oleDbCommand1.Dispose();

					// The class is read with the same name filter rather than by the number just
					// found.
					cmdString =
						" select "
						+ "\t\tclassNo "
						+ "\tfrom "
						+ "\t\tchildTable"+ FormZalveNixMain.is_postfix + " "
						+ "\twhere "
						+ "\t\tchname like ?"
						+ "\t\tand chvisible = 'Y' "
						+ "\t\tand noteid = ?";
					oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("chname", "%" + dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname").ToString().Trim() + "%");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try {
						chclass = oleDbCommand1.ExecuteScalar().ToString();
					} catch(Exception e1) {
						chclass = "";
						System.String str = e1.Message;

					}
					dw_chargeNote.SetItemString(dw_chargeNote.CurrentRow, "chclass", chclass);
					oleDbCommand1.Dispose();

					oleDbConnection1.Close();

					// Moves input to the amount column once the child is resolved.
					dw_chargeNote.SetColumn("chmoney");
				}
			}
		}

		/// <summary>
		/// Fills the hidden dw_classAndChild grid with each status '1' child joined to its class by
		/// classcode = classNo, both tables restricted to the current noteid. Each row keeps the
		/// class name, child name, up to six characters of chjumin, child number and class number.
		/// getExcel later matches spreadsheet rows on the exact pair of child name and class name.
		/// Any error is swallowed, leaving the rows read up to that point.
		/// </summary>
		private void loadChildClassAndBirth()
		{
			// Cleared so that reloading does not duplicate rows.
			this.dw_classAndChild.Reset();

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			try {

				//변수 선언 부분
				int ll_row;

				System.String cmdString;

				cmdString =
					" select "
					+ "\t\tct.classname, ch.chname, ch.chjumin, ch.childno, ch.classno "
					+ "\tfrom "
					+ "\t\tclassTable" + FormZalveNixMain.is_postfix + " ct, childTable" + FormZalveNixMain.is_postfix + " ch"
					+ "\twhere "
					+ "\t\tct.classcode = ch.classNo "
					+ "\t\tand ch.chstatus = '1' "
					+ "\t\tand ct.noteid = ?"
					+ "\t\tand ch.noteid = ?";

				oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
				// The same value is bound twice because each "?" is its own positional marker, one
				// per table.
				oleDbCommand1.Parameters.Add("ctNoteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("chNoteid", FormZalveNixMain.is_password);

				OleDbDataReader sqlreader = oleDbCommand1.ExecuteReader();

				while(sqlreader.Read())
				{
					ll_row = this.dw_classAndChild.InsertRow(0);

					this.dw_classAndChild.SetItemString(ll_row, "classname", sqlreader.GetString(0));

					this.dw_classAndChild.SetItemString(ll_row, "chname", sqlreader.GetString(1));

					// A chjumin shorter than six characters is stored as it is, and a null one as
					// an empty string.
					string ls_jumin = sqlreader.IsDBNull(2) ? "" : sqlreader.GetString(2);
					this.dw_classAndChild.SetItemString(ll_row, "chjumin6", ls_jumin.Length > 6 ? ls_jumin.Substring(0,6) : ls_jumin);

					// GetInt32 here and GetString for the class number require those column types;
					// a mismatch throws into the catch and ends the fill.
					this.dw_classAndChild.SetItemDouble(ll_row, "childno", sqlreader.GetInt32(3));

					// Kept as text; getExcel copies it into the "chclass" column unchanged.
					this.dw_classAndChild.SetItemString(ll_row, "classno", sqlreader.GetString(4));
				}

				sqlreader.Close();
				oleDbCommand1.Dispose();

			} catch (Exception e1) {

				System.String str = e1.Message;
			}

			oleDbConnection1.Close();

		}

		/// <summary>
		/// Fills the "chclass" dropdown of dw_chargeNote with the class code and name of each class
		/// for the current noteid, selecting the first entry when any exist. Read errors are
		/// discarded.
		/// </summary>
		private void readChildClassDw()
		{

			DataWindowChild dwc;

			dwc = this.dw_chargeNote.GetChild("chclass");

			//connect
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			try {

				//변수 선언 부분
				int ll_row;

				System.String cmdString;

				cmdString =
					" select "
					+ "\t\tclasscode, classname "
					+ "\tfrom "
					+ "\t\tclassTable" + FormZalveNixMain.is_postfix + " "
					+ "\twhere "
					+ "\t\tnoteid = ?";


				oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				OleDbDataReader sqlreader = oleDbCommand1.ExecuteReader();

				// The reset comes after the query runs, so a failing query leaves the previous
				// list in place.
				dwc.Reset();

				while (sqlreader.Read()) {

					ll_row = dwc.InsertRow(0);

					dwc.SetItemString(ll_row, "classno", sqlreader.GetString(0));

					dwc.SetItemString(ll_row, "classname", sqlreader.GetString(1));

				}

				if(dwc.RowCount > 0 ){
					dwc.SetRow(1);
				}

				sqlreader.Close();

				oleDbCommand1.Dispose();

			} catch (Exception e1) {

				System.String str = e1.Message;

			}

			oleDbConnection1.Close();

			dw_chargeNote.AcceptText();
			dw_chargeNote.Refresh();

		}

		/// <summary>
		/// Clears both grids and reads a spreadsheet through getExcel. On success it walks
		/// dw_cashNote, summing the income of rows whose memo starts with "필요" while their notedate
		/// stays the same, deleting the summed rows and writing the total and the memo "필요경비" into
		/// the row that is kept. It relies on getExcel's sort by memo then date, which keeps equal
		/// dates adjacent. Example: incomes 10 and 20 on date A then 5 on date B leave two rows, A
		/// with 30 and B with 5.
		/// </summary>
		private void buttonReadExcel_Click(object sender, System.EventArgs e)
		{
			dw_cashNote.Reset();

			dw_chargeNote.Reset();

			if (this.getExcel())
			{

				System.String cmdString = "";

				double commission = 0;

				int row = 0;		//base Row for minus
				int row2 = 0;		//base row for income

				int ll_lastRow = 0;

				int ll_minusCount = 0;

				bool lb_ccm = true;

				int ll_totalrow = 0;

				lb_ccm = true;

				// Merging needs at least two rows; a single row is left as read.
				if(dw_cashNote.RowCount > 1)
				{

					commission = 0;
					// Row 1 becomes the first base row; cmdString here holds the base row's date,
					// not SQL.
					row2 = row + 1;

					cmdString = dw_cashNote.GetItemString(row2, "notedate");
					row = row2;
					for(
						int i = row2;
						i < dw_cashNote.RowCount + 1;
						i++
						)
					{
						// Rows with any other memo are passed over and neither summed nor deleted.
						if(dw_cashNote.GetItemString(i, "notememo").StartsWith("필요"))
						{
							// The date changed, so the run from the base up to the row before i is
							// collapsed. In the example, at i = 3 one row is deleted at the base,
							// the old row 2 moves up to row 1 and takes the total 30.
							if(cmdString != dw_cashNote.GetItemString(i, "notedate"))
							{

								// Number of rows to drop so that one row of the finished run
								// survives; with base 1 and i = 3 this is 1.
								ll_lastRow = i - row - 1;
								for(
									int j = 0;
									j < ll_lastRow;
									j++
									)
								{


									// Deleting at the same index removes successive rows as they
									// shift up, and i steps back so it still points at the row
									// that broke the run.
									dw_cashNote.DeleteRow(row);
									i--;
								}
								// The surviving row receives the run's total.
								dw_cashNote.SetItemDouble(row, "income", commission);

								ll_lastRow = ll_lastRow - 1;

								if(lb_ccm)
								{
									ll_totalrow = ll_lastRow + 2;
								} else {
									ll_totalrow = ll_lastRow + 1;
								}

								if(ll_totalrow > 1){
									if(ll_totalrow == ll_lastRow + 2) {
										ll_totalrow = ll_lastRow + 1;
									}
									dw_cashNote.SetItemString(row, "notememo", "필요경비");
								} else {
									dw_cashNote.SetItemString(row, "notememo", "필요경비");
								}

								// The row that broke the run becomes the next base, and its own
								// income starts the new total.
								row = row + 1;

								commission = dw_cashNote.GetItemDouble(row, "income");
								cmdString = dw_cashNote.GetItemString(row, "notedate");

								// Remembers the last matching row, which the closing step uses to
								// size the last run.
								ll_minusCount = i;

							} else {
								// Same date: add this row to the running total.
								commission = commission + dw_cashNote.GetItemDouble(i, "income");

								ll_minusCount = i;
							}
						}
					}
					// Closes the last run, which never meets a date change inside the loop; a zero
					// total leaves it untouched. In the example, base row 2 with date B and last
					// match 2 deletes nothing and writes 5.
					if(commission > 0  && row > 0)
					{
						// Rows after the base that belong to the last run.
						ll_lastRow = ll_minusCount - row;
						for(
							int j = 0;
							j < ll_lastRow;
							j++
							)
						{


							dw_cashNote.DeleteRow(row);
						}
						dw_cashNote.SetItemDouble(row, "income", commission);

						ll_lastRow = ll_lastRow - 1;

						if(lb_ccm)
						{
							ll_totalrow = ll_lastRow + 2;
							lb_ccm = false;
						} else {
							ll_totalrow = ll_lastRow + 1;
						}

						if(ll_totalrow > 1){
							if(ll_totalrow == ll_lastRow + 2) {
								ll_totalrow = ll_lastRow + 1;
							}
							dw_cashNote.SetItemString(row, "notememo", "필요경비");
						} else {
							dw_cashNote.SetItemString(row, "notememo", "필요경비");
						}
					}
				}
				lb_ccm = true;

				// Shown only after a successful read.
				MessageBox.Show(
					"엑셀 파일을 불러왔습니다."
					+ "\r\n\r\n[적요] 와 [아동이름] 은 정정 가능하며 나머지 일자, 금액, 수납일자는 엑셀 파일을 기준으로"
					+ " 하기 때문에 정정을 지원하지 않습니다."
					+ "\r\n\r\n[저장] 버튼을 클릭시 현금 출납부와 보육료 대장이 각각 등록됩니다."
					+ "\r\n\r\n내용을 확인 후 저장해주십시오.",
					"알림",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Asks for a spreadsheet file and fills dw_cashNote and dw_chargeNote from its first
		/// table, returning false on cancel or any failure. The first data row and rows whose first
		/// cell is "합계" or empty are skipped, and a row whose column 15 contains "취소" produces
		/// nothing. Columns 8, 9 and 10 hold amounts: each nonzero one adds a cash row and a charge
		/// row of the same amount and date, with a fixed memo and a chargegubun of 6, 2 or 8.
		/// Column 14 is the payment date, column 3 the child name and column 2 the class name.
		/// </summary>
		private bool getExcel()
		{

			// Cancelling leaves the grids empty, since the caller has already reset them.
			if( openFileDialog1.ShowDialog() == DialogResult.Cancel)
				return false;

			System.String excelFile = openFileDialog1.FileName;

			System.String cmdString = "";

			string tableName = "";

			int childNo = 0;
			string classNo = "";

			// The Jet OLE DB provider with "Excel 8.0" reads .xls workbooks; HDR=YES takes the
			// first sheet row as column names and IMEX=1 reads mixed columns as text, which is why
			// amounts and dates are handled as strings below.
			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\""
				+ excelFile + "\";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";

			try {
				// Fails when the file is not a readable workbook or is locked; the user gets
				// advice and false is returned.
				oleDbConnection3.Open();
			} catch(Exception e1) {
				System.String str = e1.Message;

				MessageBox.Show(
					"지정하신 엑셀 파일을 여는데 문제가 있습니다."
					+ "\r\n\r\n"
					+ "1) 보육 통합 정보 시스템에서 받은 원본 엑셀 파일이 맞는지 확인해주십시오."
					+ "\r\n\r\n"
					+ "2) 해당 파일을 엑셀 프로그램에서 열어서 엑셀 통합 규격 또는"
					+ " 엑셀 97-2003 통합 문서 형식으로 다시 저장해주십시오."
					+ "\r\n\r\n\r\n"
					+ "규격에 맞춰 엑셀 파일을 받으셔도 엑셀 파일 읽는 것이 원활하지 않다면"
					+ " 고객센터로 문의해주십시오.",
					"알림",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return false;
			}

			DataTable DataSchema;


			// Lists the workbook's tables; only the first one listed is read.
			DataSchema = oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,new object[]{null,null,null,"TABLE"});
			tableName = DataSchema.Rows[0]["Table_Name"].ToString();


			// The name is bracketed because sheet table names can contain spaces and a trailing
			// "$".
			cmdString = " select * from ["+tableName+"] ";

			oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection3);

			DataSet dataset1 = new DataSet();


			var adapter = new OleDbDataAdapter(cmdString, this.oleDbConnection3);

			try{
				// Loads the whole sheet into memory so the file connection can be closed before
				// the rows are processed.
				adapter.Fill(dataset1);
			} catch (Exception e1) {
				MessageBox.Show(e1.Message);
				oleDbCommand1.Dispose();
				oleDbConnection3.Close();
				return false;
			} finally {
				if (adapter != null)
					((IDisposable)adapter).Dispose();
			}

			// Cells are read by position below, so the sheet's column layout has to match those
			// positions.
			DataTable tabel1 = dataset1.Tables[0];

			//base datawindow setting

			dw_chargeNote.Reset();

			int row = 0;
			int row2 = 0;
			int year2 = DateTime.Now.Year;
			oleDbCommand1.Dispose();
			oleDbConnection3.Close();

			//base excel file load

			int rowLevel = 0;
			int rowLevel2 = 0;

			// Redraw is suspended while many rows are inserted.
			dw_chargeNote.SetRedrawOff();

			try {

				foreach (System.Data.DataRow dr in tabel1.Rows)

				{
					// Counts sheet rows so that the check below can skip the first data row.
					rowLevel++;

					// A blank first cell or "합계" marks a row with no receipt; it is skipped and
					// reading continues.
					if(rowLevel >= 2 && dr[0].ToString() != "합계"  && dr[0].ToString() != "")
					{

						rowLevel2 = 0;

						// Rows whose column 15 mentions "취소" are treated as cancelled and add
						// nothing.
						if(dr[15].ToString().Trim().IndexOf("취소") <= -1)
						{

							// A missing payment date aborts the whole import: both grids are
							// cleared and false is returned, even for rows already added.
							if(dr[14].ToString().Trim() == "")
							{
								MessageBox.Show(
									"결제일자가 기재되지 않은 자료가 있습니다."
									+ "\r\n\r\n결제 일자는 꼭 기재되어 있어야합니다."
									+ "\r\n\r\n엑셀 파일에서 결제 일자를 기재후 다시 불러와주십시오.",
									FormZalveNixMain.is_ezTitle,
									MessageBoxButtons.OK,
									MessageBoxIcon.Exclamation);

								dw_cashNote.Reset();
								dw_chargeNote.Reset();

								return false;

							}
							// The cell is compared as text, so an empty cell is not "0" and
							// reaches Convert.ToInt32, which throws into the outer catch.
							if(dr[8].ToString() != "0")
							{

								row = dw_cashNote.InsertRow(0);

								dw_cashNote.SetItemString(row, "cashNote", "Y");

								// Thousands separators are removed first, so "120,000" becomes
								// 120000; any other non-digit throws and ends the import through
								// the catch.
								dw_cashNote.SetItemDouble(row, "income", Convert.ToInt32(dr[8].ToString().Replace(",", "")));

								// Dots are removed, so "2015.03.07" is stored as "20150307", the
								// yyyyMMdd form saveData slices.
								dw_cashNote.SetItemString(row, "notedate", dr[14].ToString().Replace(".", ""));

								dw_cashNote.SetItemString(row, "notememo", "입소비");

								dw_cashNote.SetItemString(row, "chname", dr[3].ToString());

								///////////////////////////////////////////////////////////
								///////////////////////////////////////////////////////////

								row2 = dw_chargeNote.InsertRow(0);

								// Type 6 marks this amount column; columns 9 and 10 use 2 and 8.
								dw_chargeNote.SetItemDouble(row2, "chargegubun", 6);

								dw_chargeNote.SetItemDouble(row2, "chmoney", Convert.ToInt32(dr[8].ToString().Replace(",", "")));

								dw_chargeNote.SetItemString(row2, "chdate", dr[14].ToString().Replace(".", ""));

								// Year and month are cut from the raw date, which assumes a
								// four-digit year followed by one separator: "2015.03.07" gives
								// "2015" and "03".
								dw_chargeNote.SetItemString(row2, "c_year", dr[14].ToString().Substring(0, 4));

								dw_chargeNote.SetItemString(row2, "c_month", dr[14].ToString().Substring(5, 2));

								// Linear search of the lookup grid; a match needs both the exact
								// child name and the exact class name, with no trimming.
								for(
									int k = 1;
									k < this.dw_classAndChild.RowCount + 1;
									k++
									)
								{
									if(this.dw_classAndChild.GetItemString(k, "chname") == dr[3].ToString()
										&& this.dw_classAndChild.GetItemString(k,"classname") == dr[2].ToString()
										)
									{
										// The last match wins, but its values are used only when
										// exactly one row matched.
										childNo = System.Convert.ToInt32(this.dw_classAndChild.GetItemDouble(k, "childno"));
										rowLevel2++;
										classNo = this.dw_classAndChild.GetItemString(k,"classno");}
								}

								// Ambiguous or unknown child: continue moves on to the next sheet
								// row, so its later amount columns are not imported, and the
								// charge row just added keeps a null childno, which
								// buttonAddCash_Click refuses to save.
								if(rowLevel2 > 1)
								{

									MessageBox.Show(
										"["
										+ dr[3].ToString().Trim()
										+ "] 으로 등록된 같은 반, 같은 이름의 아동이 2 명 이상 있습니다."
										+ "\r\n\r\n[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.",
										FormZalveNixMain.is_ezTitle,
										MessageBoxButtons.OK,
										MessageBoxIcon.Exclamation);

									continue;
								}

								if(rowLevel2 == 0)
								{

									MessageBox.Show(
										"["
										+ dr[3].ToString().Trim()
										+ "] 이름으로 등록된 아동은 없습니다."
										+ "\r\n\r\n[아동관리->아동 반 관리] 에서 반 이름을 확인하시고 [아동관리->"
										+ "아동정보] 에서 등록된 아동 정보(아동이름, 반, 주민등록번호)를 확인해주십시오."
										+ "\r\n\r\n반과 아동이 등록되지 않은 경우 우선 반과 아동을 등록 후 엑셀 가져오기를 다시 해주십시오.",
										FormZalveNixMain.is_ezTitle,
										MessageBoxButtons.OK,
										MessageBoxIcon.Exclamation);

									continue;
								}

								// "chname" holds the child number, the same value the dropdown
								// stores for a pick.
								dw_chargeNote.SetItemString(row2, "chname", childNo.ToString());
								dw_chargeNote.SetItemDouble(row2, "childno", System.Convert.ToDouble(childNo));
								dw_chargeNote.SetItemString(row2, "chclass", classNo);
							}

							// 현장 학습비
							rowLevel2 = 0;
							// Same steps as the column 8 block, with memo "현장 학습비" and chargegubun
							// 2.
							if(dr[9].ToString() != "0")
							{

								row = dw_cashNote.InsertRow(0);

								dw_cashNote.SetItemString(row, "cashNote", "Y");

								dw_cashNote.SetItemDouble(row, "income", Convert.ToInt32(dr[9].ToString().Replace(",", "")));

								dw_cashNote.SetItemString(row, "notedate", dr[14].ToString().Replace(".", ""));

								dw_cashNote.SetItemString(row, "notememo", "현장 학습비");

								dw_cashNote.SetItemString(row, "chname", dr[3].ToString());

								///////////////////////////////////////////////////////////

								row2 = dw_chargeNote.InsertRow(0);

								dw_chargeNote.SetItemDouble(row2, "chargegubun", 2);

								dw_chargeNote.SetItemDouble(row2, "chmoney", Convert.ToInt32(dr[9].ToString().Replace(",", "")));

								dw_chargeNote.SetItemString(row2, "chdate", dr[14].ToString().Replace(".", ""));

								dw_chargeNote.SetItemString(row2, "c_year", dr[14].ToString().Substring(0, 4));

								dw_chargeNote.SetItemString(row2, "c_month", dr[14].ToString().Substring(5, 2));

								for(
									int k = 1;
									k < this.dw_classAndChild.RowCount + 1;
									k++
									)
								{
									if(
										this.dw_classAndChild.GetItemString(k, "chname") == dr[3].ToString()
										&& this.dw_classAndChild.GetItemString(k,"classname") == dr[2].ToString()
										)
									{
										childNo = System.Convert.ToInt32(this.dw_classAndChild.GetItemDouble(k, "childno"));
										rowLevel2++;
										classNo = this.dw_classAndChild.GetItemString(k,"classno");
									}
								}

								if(rowLevel2 > 1)
								{
									MessageBox.Show(
										"["
										+ dr[3].ToString().Trim()
										+ "] 으로 등록된 같은 반, 같은 이름의 아동이 2 명 이상 있습니다."
										+ "\r\n\r\n[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.",
										FormZalveNixMain.is_ezTitle,
										MessageBoxButtons.OK,
										MessageBoxIcon.Exclamation);

									continue;
								}

								if(rowLevel2 == 0)
								{
									MessageBox.Show(
										"["
										+ dr[3].ToString().Trim()
										+ "] 이름으로 등록된 아동은 없습니다."
										+ "\r\n\r\n[아동관리->아동 반 관리] 에서 반 이름을 확인하시고 [아동관리->아동정보]"
										+ " 에서 등록된 아동 정보(아동이름, 반, 주민등록번호)를 확인해주십시오."
										+ "\r\n\r\n반과 아동이 등록되지 않은 경우 우선 반과 아동을 등록 후 엑셀 가져오기를 다시 해주십시오.",
										FormZalveNixMain.is_ezTitle,
										MessageBoxButtons.OK,
										MessageBoxIcon.Exclamation);
									continue;
								}

								dw_chargeNote.SetItemString(row2, "chname", childNo.ToString());
								dw_chargeNote.SetItemDouble(row2, "childno", System.Convert.ToDouble(childNo));
								dw_chargeNote.SetItemString(row2, "chclass", classNo);
							}

							// Same steps again for column 10, with memo "기타필요경비" and chargegubun
							// 8.
							rowLevel2 = 0;
							if(dr[10].ToString() != "0")
							{

								row = dw_cashNote.InsertRow(0);

								dw_cashNote.SetItemString(row, "cashNote", "Y");

								dw_cashNote.SetItemDouble(row, "income", Convert.ToInt32(dr[10].ToString().Replace(",", "")));

								dw_cashNote.SetItemString(row, "notedate", dr[14].ToString().Replace(".", ""));

								dw_cashNote.SetItemString(row, "notememo", "기타필요경비");

								dw_cashNote.SetItemString(row, "chname", dr[3].ToString());

								///////////////////////////////////////////////////////////

								row2 = dw_chargeNote.InsertRow(0);

								dw_chargeNote.SetItemDouble(row2, "chargegubun", 8);

								dw_chargeNote.SetItemDouble(row2, "chmoney", Convert.ToInt32(dr[10].ToString().Replace(",", "")));

								dw_chargeNote.SetItemString(row2, "chdate", dr[14].ToString().Replace(".", ""));

								dw_chargeNote.SetItemString(row2, "c_year", dr[14].ToString().Substring(0, 4));

								dw_chargeNote.SetItemString(row2, "c_month", dr[14].ToString().Substring(5, 2));

								for(
									int k = 1;
									k < this.dw_classAndChild.RowCount + 1;
									k++
									)
								{
									if(this.dw_classAndChild.GetItemString(k, "chname") == dr[3].ToString()
										&& this.dw_classAndChild.GetItemString(k,"classname") == dr[2].ToString()
										)
									{
										childNo = System.Convert.ToInt32(this.dw_classAndChild.GetItemDouble(k, "childno"));
										rowLevel2++;
										classNo = this.dw_classAndChild.GetItemString(k,"classno");}
								}
								if(rowLevel2 > 1)
								{

									MessageBox.Show(
										"["
										+ dr[3].ToString().Trim()
										+ "] 으로 등록된 같은 반, 같은 이름의 아동이 2 명 이상 있습니다."
										+ "\r\n\r\n[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.",
										FormZalveNixMain.is_ezTitle,
										MessageBoxButtons.OK,
										MessageBoxIcon.Exclamation);
									continue;
								}
								if(rowLevel2 == 0)
								{

									MessageBox.Show(
										"["
										+ dr[3].ToString().Trim()
										+ "] 이름으로 등록된 아동은 없습니다."
										+ "\r\n\r\n[아동관리->아동 반 관리] 에서 반 이름을 확인하시고 [아동관리->아동정보]"
										+ " 에서 등록된 아동 정보(아동이름, 반, 주민등록번호)를 확인해주십시오."
										+ "\r\n\r\n반과 아동이 등록되지 않은 경우 우선 반과 아동을 등록 후 엑셀 가져오기를 다시 해주십시오.",
										FormZalveNixMain.is_ezTitle,
										MessageBoxButtons.OK,
										MessageBoxIcon.Exclamation);
									continue;
								}

								dw_chargeNote.SetItemString(row2, "chname", childNo.ToString());
								dw_chargeNote.SetItemDouble(row2, "childno", System.Convert.ToDouble(childNo));
								dw_chargeNote.SetItemString(row2, "chclass", classNo);
							}
						}
					}
				}
			} catch (Exception e1) {
				// Any exception while reading rows, such as a bad amount or a short date, discards
				// everything read so far and returns false.
				dw_cashNote.Reset();
				dw_chargeNote.Reset();

				MessageBox.Show(
					"지정하신 엑셀 파일을 여는데 문제가 있습니다[2].\r\n\r\n"
					+ "보육 통합 정보 시스템에서 받은 원본 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n"
					+ "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n"
					+ "엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.",
					"알림",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return false;
			}

			dw_cashNote.SetRedrawOn();
			dw_cashNote.Refresh();
			dw_cashNote.Invalidate(false);
			if(dw_cashNote.RowCount > 0 ){
				// Sorting by memo then date keeps rows with the same memo and date adjacent, which
				// the merge pass in buttonReadExcel_Click depends on.
				dw_cashNote.SetSort("notememo a, notedate a");
				dw_cashNote.Sort();
			}

			dw_chargeNote.SetRedrawOn();
			dw_chargeNote.Refresh();
			dw_chargeNote.Invalidate(false);
			if(dw_chargeNote.RowCount > 0 ){
				// Charge rows are ordered by date, then by the child value.
				dw_chargeNote.SetSort("chdate a, chname a");
				dw_chargeNote.Sort();
			}

			return true;

		}

		private void buttonAddCash_Click(object sender, System.EventArgs e)
		{
			// Commits cells still being edited so the checks and saveData read the latest values.
			dw_chargeNote.AcceptText();
			dw_cashNote.AcceptText();

			if(
				dw_chargeNote.RowCount == 0
				&& dw_cashNote.RowCount == 0
				)
			{
				MessageBox.Show(
					"저장할 자료가 없습니다."
					+ "\r\n\r\n[엑셀 파일 읽기] 를 클릭하여 엑셀 파일을 우선 불러주십시오.",
					FormZalveNixMain.is_ezTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				return;
			}

			dw_chargeNote.SetRedrawOff();
			dw_cashNote.SetRedrawOff();

			// Marks the copied rows with cashNote "N", the rows saveCharge handles and
			// saveCashNote2 skips.
			for(
				int i = 1;
				i < dw_chargeToCashNoteList.RowCount + 1;
				i++
				)
			{
				dw_chargeToCashNoteList.SetItemString(i, "cashNote", "N");
			}

			if(dw_chargeToCashNoteList.RowCount > 0) {
				// RowsCopy inserts these rows before row 1 of dw_cashNote; the sort below puts
				// them in date order.
				dw_chargeToCashNoteList.RowsCopy(1, dw_chargeToCashNoteList.RowCount, DataBuffer.Primary,
				                                 dw_cashNote, 1, DataBuffer.Primary);
			}

			// Date then memo order makes saveData attach each date's charge rows to the first cash
			// row of that date.
			dw_cashNote.SetSort("notedate a, notememo a");
			dw_cashNote.Sort();

			for(
				int i = 1;
				i < dw_chargeNote.RowCount + 1;
				i++
				)
			{
				// A null childno means the child was never resolved; the row is focused and the
				// save stops before anything is written.
				if(dw_chargeNote.IsItemNull(i, "childno"))
				{
					dw_chargeNote.SetRow(i);
					dw_chargeNote.ScrollToRow(i);
					dw_chargeNote.Focus();

					// Redraw was switched off above, so it is restored before returning.
					dw_chargeNote.SetRedrawOn();
					dw_cashNote.SetRedrawOn();

					dw_chargeNote.Refresh();
					dw_cashNote.Refresh();

					MessageBox.Show(
						"아동 이름을 선택하지 않은 자료가 있습니다."
						+ "\r\n\r\n아동 이름을 선택 후 저장을 다시 해주십시오.",
						FormZalveNixMain.is_ezTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning);

					return;

				}
			}

			// saveData writes first so the owner's reload sees the new rows; the owner has to be a
			// FormCashManager or the cast throws.
			this.saveData();
			((FormCashManager)this.Owner).readDwMain(true);

			MessageBox.Show(
				"저장하였습니다."
				+ "\r\n\r\n현재 화면은 초기화되며, 저장하신 내용은 현금 출납부와 보육료 대장 에서"
				+ " 확인과 관리 가능합니다.",
				FormZalveNixMain.is_ezTitle,
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);


			dw_chargeNote.SetRedrawOn();
			dw_cashNote.SetRedrawOn();

			// Clearing the grids means a second click finds nothing and stops at the empty-grid
			// check instead of inserting the same rows again.
			dw_cashNote.Reset();
			dw_chargeToCashNoteList.Reset();

			dw_chargeNote.Reset();

			ib_chargeSaved = true;
		}

		/// <summary>
		/// Reports whether buttonAddCash_Click has finished a save.
		/// </summary>
		public bool checkChargeSaved()
		{
			return ib_chargeSaved;
		}

		/// <summary>
		/// Writes the grids to the database. For each cash row it derives an account code from the
		/// year, a sort order from the largest noteNo and the next proof number for that year, and
		/// inserts a noteData row when checkBoxAddCashManager is checked. It then inserts each
		/// still-unsaved charge row with the same date, linked to the newest noteNo, and removes it
		/// from the grid. Finally it asks the owning FormCashManager to reload its charges.
		/// </summary>
		private void saveData()
		{
			System.String cmdString = "";

			#region demo time
			int ll_maxData;

			// Any version type other than "Register" is limited: more than 20 noteData rows for
			// this noteid shows a message and closes the form.
			if(FormZalveNixMain.is_versionType != "Register")
			{

				ll_maxData = 0;

				//connect
				if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
				{
					oleDbConnection1.Open();
				}

				cmdString = " select count(*) from noteData"+ FormZalveNixMain.is_postfix + " ";
				cmdString = cmdString
					+ "\twhere noteid = ?";

				oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try {
					// A failed count is taken as 0, which passes the limit.
					ll_maxData = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				} catch(Exception e1) {
					String str = e1.Message;
					ll_maxData = 0;
				}

				oleDbCommand1.Dispose();

				oleDbConnection1.Close();

				if(ll_maxData > 20) {
					MessageBox.Show(
						"체험판에서는 현금 출납부 작성이 제한됩니다."
						+"\r\n\r\n"
						+"정품 구입은 고객센터로 (전화:"+ FormZalveNixMain.is_ezTel + ") 문의주십시오.",
						FormZalveNixMain.is_ezTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
						);

					this.Close();
				}

			}

			#endregion
			//connect
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			System.String proofNo = "1";
			System.String proofNo2 = "";
			int proofNo2_len = 0;
			int proofNo2_dash = 0;
			int proofNo2_num = 0;
			System.String proofNo2_num2 = "0";
			int cashOrder = 0;
			System.String proofNo2_comp = "";
			System.String sCode = "111";

			System.String proofDate = "";

			for(
				int i = 1;
				i < this.dw_cashNote.RowCount + 1;
				i ++
				)
			{

				// notedate is expected as yyyyMMdd; the substrings taken below for year, month and
				// day need at least eight characters.
				proofDate = this.dw_cashNote.GetItemString(i, "notedate");

				// Dates before 2010 get code "112", later ones "111".
				if(System.Convert.ToInt32(proofDate.Substring(0,4)) < 2010 )
				{
					sCode = "112";
				} else {
					sCode = "111";
				}

				// The largest noteNo over all of this noteid's rows sets the new row's noteOrder.
				cmdString =
					" select "
					+ "\t\tmax(noteNo) "
					+ " from "
					+ "\t\tnoteData"+ FormZalveNixMain.is_postfix + " "
					+ "\twhere "
					+ "\t\tnoteid = ?";

				oleDbCommand1 = new OleDbCommand(cmdString,this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try {
					proofNo2_num2 = oleDbCommand1.ExecuteScalar().ToString();
				} catch(Exception e1) {
					String str = e1.Message;
					proofNo2_num2 = "0";
				}
				oleDbCommand1.Dispose();

				// On an empty table max returns DBNull, whose ToString is "", so the count starts
				// from 0.
				if(proofNo2_num2 == "")
				{
					proofNo2_num2 = "0";
				}

				// Order is ten times the next noteNo: a maximum of 41 gives 420, and an empty
				// table gives 10.
				cashOrder = (System.Convert.ToInt32(proofNo2_num2) + 1) * 10;

				// Collects each proof number of dataType '1' in the row's year so the largest can
				// be found.
				cmdString =
					" select "
					+ "\t\tproofno "
					+ "\tfrom "
					+ "\t\tnoteData"+ FormZalveNixMain.is_postfix + " "
					+ "\twhere "
					+ "\t\tdataType = '1'"
					+ "\t\tand noteDateYear = ?"
					+ "\t\tand noteid = ?" ;

				oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
				// Year is the first four characters of notedate.
				oleDbCommand1.Parameters.Add("noteDateYear", proofDate.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				OleDbDataReader sqlreader = oleDbCommand1.ExecuteReader();

				// 최대값 구하기
				int comp_No = 0;
				int comp_oldNo = 0;

				proofNo2 = "1";

				while (sqlreader.Read()) {
					proofNo2_comp = sqlreader.GetString(0);

					// A longer string wins outright ("10" beats "9"). Equal or shorter lengths
					// compare as integers, falling back to string comparison of equal lengths
					// when either side is not numeric. proofNo2 starts at "1", so a year with no
					// proof numbers yields "2".
					if(proofNo2_comp.Length > proofNo2.Length)	{
						proofNo2 = proofNo2_comp;
					} else {
						try {
							comp_No = System.Convert.ToInt32(proofNo2_comp);
							comp_oldNo = System.Convert.ToInt32(proofNo2);

							if(comp_No > comp_oldNo) {
								proofNo2 = proofNo2_comp;
							}
						} catch(Exception e1) {
							String str = e1.Message;

							// 더 큰 증빙서 번호가 아닐 경우 A(100) 이 더 크게됨
							if(proofNo2_comp.Length == proofNo2.Length && proofNo2_comp.CompareTo(proofNo2) > 0) {
								proofNo2 = proofNo2_comp;
							}
						}
					}
				}

				//닫기
				sqlreader.Close();

				oleDbCommand1.Dispose();

				// A dash after the first character marks a prefixed number such as "1503-7": the
				// part after the dash is incremented and prefixed with the current year and month,
				// so in March 2016 this yields "1603-8".
				if(System.Convert.ToBoolean(proofNo2.IndexOf("-") > 0))
				{

					proofNo2_len = proofNo2.Length;

					proofNo2_dash = proofNo2.IndexOf("-");

					try {
						// The part after the dash; a non-numeric suffix shows a message and leaves
						// the counter as it was before the increment below.
						proofNo2_num = System.Convert.ToInt32(proofNo2.Substring(proofNo2_dash + 1, proofNo2_len - proofNo2_dash - 1));
					} catch(Exception e1) {

						System.String str = e1.Message;

						MessageBox.Show(
							"표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다."
							+ "\r\n\r\n"
							+ "저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);

					}
					proofNo2_num++;

					// Two-digit year from the clock, not from the row's date.
					proofNo = DateTime.Now.Year.ToString().Substring(2, 2);

					// Pads the month to two digits, so 3 becomes "03".
					if(System.DateTime.Now.Month < 10)
					{
						proofNo = proofNo + "0" + System.DateTime.Now.Month.ToString();
					} else {
						proofNo = proofNo + System.DateTime.Now.Month.ToString();
					}

					proofNo = proofNo + "-" + proofNo2_num.ToString();

				} else {
					// Without a dash, the whole number is parsed as an integer; "12" becomes
					// "13".
					try {
						proofNo2_num = System.Convert.ToInt32(proofNo2) + 1;
					} catch(Exception e1) {

						System.String str = e1.Message;

						MessageBox.Show(
							"표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다."
							+ "\r\n\r\n"
							+ "저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);

						// After a failed parse the counter keeps its previous value and is
						// incremented from there.
						proofNo2_num++;
					}

					proofNo = proofNo2_num.ToString();

				}

				System.String noteDateYear = proofDate;

				// Convert.ToInt64 rounds the grid's double to the nearest whole number.
				System.Int64 noteMoney = System.Convert.ToInt64(dw_cashNote.GetItemDouble(i, "income"));

				System.String noteMinus = "";
				System.String dataType = "";
				System.String printdate = "";
				// Rows with minus "Y" are stored as returns; dataType is "1" in both cases.
				if(this.dw_cashNote.GetItemString(i, "minus") == "Y")
				{
					noteMinus = "Y";
				} else {
					noteMinus = "N";
				}

				// The label stored in printDate follows the same flag.
				if(this.dw_cashNote.GetItemString(i, "minus") == "Y")
				{
					dataType = "1";
					printdate = "반납 결의서";
				} else {
					dataType = "1";
					printdate = "수입 결의서";
				}

				System.Int32 ai_noteMemo;

				// With the checkbox cleared no cash row is written, but the charge rows below are
				// still saved.
				if(checkBoxAddCashManager.Checked)
				{
					// Fourteen positional markers; the Add calls below must follow the column
					// order exactly.
					cmdString =
						" insert "
						+ "\tinto noteData"+ FormZalveNixMain.is_postfix + " "
						+ "\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) "
						+ "\tvalues "
						+ "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
					oleDbCommand1 =
						new OleDbCommand(
							cmdString,
							this.oleDbConnection1);

					oleDbCommand1.Parameters.Add("noteDateYear", noteDateYear.Substring(0,4));
					oleDbCommand1.Parameters.Add("noteDateMonth", noteDateYear.Substring(4,2));
					oleDbCommand1.Parameters.Add("noteDateDay", noteDateYear.Substring(6,2));

					// A blank memo is stored as a single space rather than an empty string.
					if(dw_cashNote.GetItemString(i, "notememo").Trim() == "") {
						oleDbCommand1.Parameters.Add("noteMemo", " ");
					} else {
						oleDbCommand1.Parameters.Add("noteMemo", dw_cashNote.GetItemString(i, "notememo").Trim());
					}

					oleDbCommand1.Parameters.Add("sCode", sCode);
					oleDbCommand1.Parameters.Add("proofNo", proofNo);
					oleDbCommand1.Parameters.Add("noteMoney", noteMoney);

					oleDbCommand1.Parameters.Add("minus", noteMinus);

					oleDbCommand1.Parameters.Add("dataType", dataType);

					oleDbCommand1.Parameters.Add("printDate", printdate);

					// noteMinus is reused to carry the fixed noteType 10.
					noteMinus = "10";

					ai_noteMemo = System.Convert.ToInt32(noteMinus);

					oleDbCommand1.Parameters.Add("noteType", ai_noteMemo);
					oleDbCommand1.Parameters.Add("readyBudget", "N");

					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					oleDbCommand1.Parameters.Add("noteOrder", cashOrder.ToString());

					try
					{
						// A failed insert shows its message and the method goes on with the next
						// step.
						oleDbCommand1.ExecuteNonQuery();
					}
					catch (Exception e1)
					{
						MessageBox.Show(e1.Message);
					}

					oleDbCommand1.Dispose();
				}

				System.String lastNo = "0";

				if(checkBoxAddCashManager.Checked)
				{
					// Read right after the insert, so it is taken as the new row's number, which
					// links the charge rows below to this cash row.
					cmdString =
						" select "
						+ "\t\tmax(noteNo) "
						+ "\tfrom "
						+ "\t\tnoteData"+ FormZalveNixMain.is_postfix + " "
						+ "\twhere "
						+ "\t\tnoteid = ?";

					oleDbCommand1 = new OleDbCommand(cmdString,this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					try {
						lastNo = oleDbCommand1.ExecuteScalar().ToString();
					} catch(Exception e1) {
						String str = e1.Message;
						lastNo  = "0";
					}

					oleDbCommand1.Dispose();
				} else {
					lastNo = "0";
				}

				// Each charge row whose chdate equals this cash row's date is saved and removed,
				// so it attaches to the first cash row of that date in sort order. Example: with
				// two cash rows on 20150307, the charge rows of that date all link to whichever
				// cash row sorts first.
				for(int j = 1; j < dw_chargeNote.RowCount + 1; j ++ ) {

					if(noteDateYear == dw_chargeNote.GetItemString(j, "chdate"))
					{
						cmdString =
							" insert "
							+ "\t\tinto chargeTable"+ FormZalveNixMain.is_postfix + " "
							+ "\t\t(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, "
							+ "\t\t chargeEtcMoney, chargeEtcMoneyText, cashTableNoteNo2, "
							+ "\t\t payClass, noteid, chargeMonth, chargeGubun) "
							+ "\tvalues "
							+ "\t\t(?, ?, ?, ?, "
							+ "\t\t?, ?, ?, ?, ?, ?, ?) ";
						oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);

						oleDbCommand1.Parameters.Add("childNo", dw_chargeNote.GetItemDouble(j, "childno"));
						oleDbCommand1.Parameters.Add("chargeDateYear", dw_chargeNote.GetItemString(j, "c_year"));
						oleDbCommand1.Parameters.Add("chargeDateMonth", dw_chargeNote.GetItemString(j, "c_month"));
						// The day comes from the cash date; year and month come from the charge
						// row's own columns.
						oleDbCommand1.Parameters.Add("chargeDateDay", noteDateYear.Substring(6,2));

						oleDbCommand1.Parameters.Add("chargeMoney", 	dw_chargeNote.GetItemDouble(j, "chmoney"));
						// The full date string goes to chargeEtcMoneyText, while chmoney goes to
						// chargeEtcMoney.
						oleDbCommand1.Parameters.Add("chargeMoneyText", noteDateYear);
						oleDbCommand1.Parameters.Add("cashTableNoteNo", lastNo);
						oleDbCommand1.Parameters.Add("payClass", dw_chargeNote.GetItemString(j, "payClass"));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

						oleDbCommand1.Parameters.Add("chargeMonth", dw_chargeNote.GetItemString(j, "c_month"));

						oleDbCommand1.Parameters.Add("chargeGubun", dw_chargeNote.GetItemDouble(j, "chargeGubun"));

						// Insert errors are shown, and the row is still removed from the grid.
						try
						{
							oleDbCommand1.ExecuteNonQuery();
						}
						catch (Exception e1)
						{
							MessageBox.Show(e1.Message);
						}

						oleDbCommand1.Dispose();

						// Removing the row and stepping j back keeps the loop on the row that
						// moved into this index.
						dw_chargeNote.DeleteRow(j);
						j--;
					}

				}
			}

			oleDbConnection1.Close();

			((FormCashManager)this.Owner).reloadCharge();
		}

		/// <summary>
		/// Inserts a noteData row for each dw_cashNote row whose cashNote is "Y", deriving code,
		/// order and proof number as saveData does, without touching charges or the grid. Its trial
		/// check asks the owner's MDI parent for the version type and limits only "Demo".
		/// </summary>
		private void saveCashNote2()
		{
			System.String cmdString = "";

			#region demo time
			int ll_maxData;

			if(((FormZalveNixMain)this.Owner.MdiParent).getVersionType() == "Demo")
			{

				ll_maxData = 0;

				//connect
				if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
				{
					oleDbConnection1.Open();
				}

				cmdString = " select count(*) from noteData"+ FormZalveNixMain.is_postfix + " ";
				cmdString = cmdString
					+ "\twhere noteid = ?";

				oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try {
					ll_maxData = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				} catch(Exception e1) {
					String str = e1.Message;
					ll_maxData = 0;
				}

				oleDbCommand1.Dispose();

				oleDbConnection1.Close();

				if(ll_maxData > 20) {
					MessageBox.Show(
						"체험판에서는 현금 출납부 작성이 제한됩니다."
						+"\r\n\r\n"
						+"정품 구입은 고객센터로 (전화:"+ FormZalveNixMain.is_ezTel + ") 문의주십시오.",
						FormZalveNixMain.is_ezTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
						);

					this.Close();
				}

			}

			#endregion
			//connect
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			System.String proofNo = "1";
			System.String proofNo2 = "";
			int proofNo2_len = 0;
			int proofNo2_dash = 0;
			int proofNo2_num = 0;
			System.String proofNo2_num2 = "0";
			int cashOrder = 0;
			System.String proofNo2_comp = "";
			System.String sCode = "111";

			System.String proofDate = "";

			for(
				int i = 1;
				i < this.dw_cashNote.RowCount + 1;
				i ++
				)
			{
				// Rows built from the spreadsheet carry "Y"; copied rows marked "N" are left to
				// saveCharge.
				if(this.dw_cashNote.GetItemString(i, "cashNote") != "Y" ) { continue; }

				proofDate = this.dw_cashNote.GetItemString(i, "notedate");

				if(System.Convert.ToInt32(proofDate.Substring(0,4)) < 2010 )
				{
					sCode = "112";
				} else {
					sCode = "111";
				}

				#region save to cash
				cmdString =
					" select "
					+ "\t\tmax(noteNo) "
					+ " from "
					+ "\t\tnoteData"+ FormZalveNixMain.is_postfix + " "
					+ "\twhere "
					+ "\t\tnoteid = ?";

				oleDbCommand1 = new OleDbCommand(cmdString,this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try {
					proofNo2_num2 = oleDbCommand1.ExecuteScalar().ToString();
				} catch(Exception e1) {
					String str = e1.Message;
					proofNo2_num2 = "0";
				}
				oleDbCommand1.Dispose();

				if(proofNo2_num2 == "")
				{
					proofNo2_num2 = "0";
				}

				cashOrder = (System.Convert.ToInt32(proofNo2_num2) + 1) * 10;

				cmdString =
					" select "
					+ "\t\tproofno "
					+ "\tfrom "
					+ "\t\tnoteData"+ FormZalveNixMain.is_postfix + " "
					+ "\twhere "
					+ "\t\tdataType = '1'"
					+ "\t\tand noteDateYear = ?"
					+ "\t\tand noteid = ?" ;

				oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteDateYear", proofDate.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				OleDbDataReader sqlreader = oleDbCommand1.ExecuteReader();

				// 최대값 구하기
				int comp_No = 0;
				int comp_oldNo = 0;

				proofNo2 = "1";

				while (sqlreader.Read()) {
					proofNo2_comp = sqlreader.GetString(0);

					if(proofNo2_comp.Length > proofNo2.Length)	{
						proofNo2 = proofNo2_comp;
					} else {
						try {
							comp_No = System.Convert.ToInt32(proofNo2_comp);
							comp_oldNo = System.Convert.ToInt32(proofNo2);

							if(comp_No > comp_oldNo) {
								proofNo2 = proofNo2_comp;
							}
						} catch(Exception e1) {
							String str = e1.Message;

							// 더 큰 증빙서 번호가 아닐 경우 A(100) 이 더 크게됨
							if(proofNo2_comp.CompareTo(proofNo2) > 0) {
								proofNo2 = proofNo2_comp;
							}
						}
					}
				}

				//닫기
				sqlreader.Close();

				oleDbCommand1.Dispose();

				if(System.Convert.ToBoolean(proofNo2.IndexOf("-") > 0))
				{

					proofNo2_len = proofNo2.Length;

					proofNo2_dash = proofNo2.IndexOf("-");

					try {
						proofNo2_num = System.Convert.ToInt32(proofNo2.Substring(proofNo2_dash + 1, proofNo2_len - proofNo2_dash - 1));
					} catch(Exception e1) {

						System.String str = e1.Message;

						MessageBox.Show(
							"표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다."
							+ "\r\n\r\n"
							+ "저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);

					}
					proofNo2_num++;

					proofNo = DateTime.Now.Year.ToString().Substring(2, 2);

					if(System.DateTime.Now.Month < 10)
					{
						proofNo = proofNo + "0" + System.DateTime.Now.Month.ToString();
					} else {
						proofNo = proofNo + System.DateTime.Now.Month.ToString();
					}

					proofNo = proofNo + "-" + proofNo2_num.ToString();

				} else {
					proofNo2_num = System.Convert.ToInt32(proofNo2) + 1;

					proofNo = proofNo2_num.ToString();

				}

				System.String noteDateYear = proofDate;

				System.Int64 noteMoney = System.Convert.ToInt64(dw_cashNote.GetItemDouble(i, "income"));

				System.String noteMinus = "";
				System.String dataType = "";
				System.String printdate = "";
				if(this.dw_cashNote.GetItemString(i, "minus") == "Y")
				{
					noteMinus = "Y";
				} else {
					noteMinus = "N";
				}

				if(this.dw_cashNote.GetItemString(i, "minus") == "Y")
				{
					dataType = "1";
					printdate = "반납 결의서";
				} else {
					dataType = "1";
					printdate = "수입 결의서";
				}

				System.Int32 ai_noteMemo;

				cmdString =
					" insert "
					+ "\tinto noteData"+ FormZalveNixMain.is_postfix + " "
					+ "\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) "
					+ "\tvalues "
					+ "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
				oleDbCommand1 =
					new OleDbCommand(
						cmdString,
						this.oleDbConnection1);

				oleDbCommand1.Parameters.Add("noteDateYear", noteDateYear.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteDateMonth", noteDateYear.Substring(4,2));
				oleDbCommand1.Parameters.Add("noteDateDay", noteDateYear.Substring(6,2));

				if(dw_cashNote.GetItemString(i, "notememo").Trim() == "") {
					oleDbCommand1.Parameters.Add("noteMemo", " ");
				} else {
					oleDbCommand1.Parameters.Add("noteMemo", dw_cashNote.GetItemString(i, "notememo").Trim());
				}

				oleDbCommand1.Parameters.Add("sCode", sCode);
				oleDbCommand1.Parameters.Add("proofNo", proofNo);
				oleDbCommand1.Parameters.Add("noteMoney", noteMoney);

				oleDbCommand1.Parameters.Add("minus", noteMinus);

				oleDbCommand1.Parameters.Add("dataType", dataType);

				oleDbCommand1.Parameters.Add("printDate", printdate);

				noteMinus = "10";

				ai_noteMemo = System.Convert.ToInt32(noteMinus);

				oleDbCommand1.Parameters.Add("noteType", ai_noteMemo);
				oleDbCommand1.Parameters.Add("readyBudget", "N");

				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				oleDbCommand1.Parameters.Add("noteOrder", cashOrder.ToString());

				try
				{
					oleDbCommand1.ExecuteNonQuery();
				}
				catch (Exception e1)
				{
					MessageBox.Show(e1.Message);
				}

				oleDbCommand1.Dispose();

				#endregion
			}

			oleDbConnection1.Close();


		}

		/// <summary>
		/// Handles the dw_cashNote rows not marked "Y": each gets a noteData row as in
		/// saveCashNote2, then each charge row with the same date is inserted into chargeMoney,
		/// chargeMoneyText and cashTableNoteNo, linked to the newest noteNo. Charge rows stay in
		/// the grid, so one that matches several cash rows of that date is inserted once for each
		/// of them.
		/// </summary>
		private void saveCharge() {

			System.String cmdString = "";

			#region demo time
			int ll_maxData;

			if(((FormZalveNixMain)this.Owner.MdiParent).getVersionType() == "Demo")
			{

				ll_maxData = 0;

				//connect
				if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
				{
					oleDbConnection1.Open();
				}

				cmdString = " select count(*) from noteData"+ FormZalveNixMain.is_postfix + " ";
				cmdString = cmdString
					+ "\twhere noteid = ?";

				oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try {
					ll_maxData = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				} catch(Exception e1) {
					String str = e1.Message;
					ll_maxData = 0;
				}

				oleDbCommand1.Dispose();

				oleDbConnection1.Close();

				if(ll_maxData > 20) {
					MessageBox.Show(
						"체험판에서는 현금 출납부 작성이 제한됩니다."
						+"\r\n\r\n"
						+"정품 구입은 고객센터로 (전화:"+ FormZalveNixMain.is_ezTel + ") 문의주십시오.",
						FormZalveNixMain.is_ezTitle,
						MessageBoxButtons.OK,
						MessageBoxIcon.Warning
						);

					this.Close();
				}

			}

			#endregion
			//connect
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			System.String proofNo = "1";
			System.String proofNo2 = "";
			int proofNo2_len = 0;
			int proofNo2_dash = 0;
			int proofNo2_num = 0;
			System.String proofNo2_num2 = "0";
			int cashOrder = 0;
			System.String proofNo2_comp = "";
			System.String sCode = "111";

			System.String proofDate = "";

			for(
				int i = 1;
				i < this.dw_cashNote.RowCount + 1;
				i ++
				)
			{
				// Only rows not marked "Y", such as those copied in from dw_chargeToCashNoteList,
				// are handled here.
				if(this.dw_cashNote.GetItemString(i, "cashNote") == "Y" ) { continue; }

				proofDate = this.dw_cashNote.GetItemString(i, "notedate");

				if(System.Convert.ToInt32(proofDate.Substring(0,4)) < 2010 )
				{
					sCode = "112";
				} else {
					sCode = "111";
				}

				#region save to cash
				cmdString =
					" select "
					+ "\t\tmax(noteNo) "
					+ " from "
					+ "\t\tnoteData"+ FormZalveNixMain.is_postfix + " "
					+ "\twhere "
					+ "\t\tnoteid = ?";

				oleDbCommand1 = new OleDbCommand(cmdString,this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try {
					proofNo2_num2 = oleDbCommand1.ExecuteScalar().ToString();
				} catch(Exception e1) {
					String str = e1.Message;
					proofNo2_num2 = "0";
				}
				oleDbCommand1.Dispose();

				if(proofNo2_num2 == "")
				{
					proofNo2_num2 = "0";
				}

				cashOrder = (System.Convert.ToInt32(proofNo2_num2) + 1) * 10;

				cmdString =
					" select "
					+ "\t\tproofno "
					+ "\tfrom "
					+ "\t\tnoteData"+ FormZalveNixMain.is_postfix + " "
					+ "\twhere "
					+ "\t\tdataType = '1'"
					+ "\t\tand noteDateYear = ?"
					+ "\t\tand noteid = ?" ;

				oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteDateYear", proofDate.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				OleDbDataReader sqlreader = oleDbCommand1.ExecuteReader();

				// 최대값 구하기
				int comp_No = 0;
				int comp_oldNo = 0;

				proofNo2 = "1";

				while (sqlreader.Read()) {
					proofNo2_comp = sqlreader.GetString(0);

					if(proofNo2_comp.Length > proofNo2.Length)	{
						proofNo2 = proofNo2_comp;
					} else {
						try {
							comp_No = System.Convert.ToInt32(proofNo2_comp);
							comp_oldNo = System.Convert.ToInt32(proofNo2);

							if(comp_No > comp_oldNo) {
								proofNo2 = proofNo2_comp;
							}
						} catch(Exception e1) {
							String str = e1.Message;

							// 더 큰 증빙서 번호가 아닐 경우 A(100) 이 더 크게됨
							if(proofNo2_comp.CompareTo(proofNo2) > 0) {
								proofNo2 = proofNo2_comp;
							}
						}
					}
				}

				//닫기
				sqlreader.Close();

				oleDbCommand1.Dispose();

				if(System.Convert.ToBoolean(proofNo2.IndexOf("-") > 0))
				{

					proofNo2_len = proofNo2.Length;

					proofNo2_dash = proofNo2.IndexOf("-");

					try {
						proofNo2_num = System.Convert.ToInt32(proofNo2.Substring(proofNo2_dash + 1, proofNo2_len - proofNo2_dash - 1));
					} catch(Exception e1) {

						System.String str = e1.Message;

						MessageBox.Show(
							"표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다."
							+ "\r\n\r\n"
							+ "저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.",
							FormZalveNixMain.is_ezTitle,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);

					}
					proofNo2_num++;

					proofNo = DateTime.Now.Year.ToString().Substring(2, 2);

					if(System.DateTime.Now.Month < 10)
					{
						proofNo = proofNo + "0" + System.DateTime.Now.Month.ToString();
					} else {
						proofNo = proofNo + System.DateTime.Now.Month.ToString();
					}

					proofNo = proofNo + "-" + proofNo2_num.ToString();

				} else {
					proofNo2_num = System.Convert.ToInt32(proofNo2) + 1;

					proofNo = proofNo2_num.ToString();

				}

				System.String noteDateYear = proofDate;

				System.Int64 noteMoney = System.Convert.ToInt64(dw_cashNote.GetItemDouble(i, "income"));

				System.String noteMinus = "";
				System.String dataType = "";
				System.String printdate = "";
				if(this.dw_cashNote.GetItemString(i, "minus") == "Y")
				{
					noteMinus = "Y";
				} else {
					noteMinus = "N";
				}

				if(this.dw_cashNote.GetItemString(i, "minus") == "Y")
				{
					dataType = "1";
					printdate = "반납 결의서";
				} else {
					dataType = "1";
					printdate = "수입 결의서";
				}

				System.Int32 ai_noteMemo;

				cmdString =
					" insert "
					+ "\tinto noteData"+ FormZalveNixMain.is_postfix + " "
					+ "\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) "
					+ "\tvalues "
					+ "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
				oleDbCommand1 =
					new OleDbCommand(
						cmdString,
						this.oleDbConnection1);

				oleDbCommand1.Parameters.Add("noteDateYear", noteDateYear.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteDateMonth", noteDateYear.Substring(4,2));
				oleDbCommand1.Parameters.Add("noteDateDay", noteDateYear.Substring(6,2));

				if(dw_cashNote.GetItemString(i, "notememo").Trim() == "") {
					oleDbCommand1.Parameters.Add("noteMemo", " ");
				} else {
					oleDbCommand1.Parameters.Add("noteMemo", dw_cashNote.GetItemString(i, "notememo").Trim());
				}

				oleDbCommand1.Parameters.Add("sCode", sCode);
				oleDbCommand1.Parameters.Add("proofNo", proofNo);
				oleDbCommand1.Parameters.Add("noteMoney", noteMoney);

				oleDbCommand1.Parameters.Add("minus", noteMinus);

				oleDbCommand1.Parameters.Add("dataType", dataType);

				oleDbCommand1.Parameters.Add("printDate", printdate);

				noteMinus = "10";

				ai_noteMemo = System.Convert.ToInt32(noteMinus);

				oleDbCommand1.Parameters.Add("noteType", ai_noteMemo);
				oleDbCommand1.Parameters.Add("readyBudget", "N");

				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				oleDbCommand1.Parameters.Add("noteOrder", cashOrder.ToString());

				try
				{
					oleDbCommand1.ExecuteNonQuery();
				}
				catch (Exception e1)
				{
					MessageBox.Show(e1.Message);
				}

				oleDbCommand1.Dispose();

				#endregion
				#region charge save
				// Read after the cash insert, so it names the row just written.
				string cashTableNoteNo = "0";
				cmdString =
					" select "
					+ "\t\tmax(noteNo) "
					+ "\tfrom "
					+ "\t\tnoteData"+ FormZalveNixMain.is_postfix + " "
					+ "\twhere "
					+ "\t\tnoteid = ?";

				oleDbCommand1 = new OleDbCommand(cmdString,this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

				try {
					cashTableNoteNo = oleDbCommand1.ExecuteScalar().ToString();
				} catch(Exception e1) {
					String str = e1.Message;
					cashTableNoteNo  = "0";
				}

				oleDbCommand1.Dispose();

				for(int j = 1; j < dw_chargeNote.RowCount + 1; j ++ ) {

					if(noteDateYear == dw_chargeNote.GetItemString(j, "chdate"))
					{
						cmdString =
							" insert "
							+ "\t\tinto chargeTable"+ FormZalveNixMain.is_postfix + " "
							+ "\t\t(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, "
							+ "\t\t chargeMoney, chargeMoneyText, cashTableNoteNo, "
							+ "\t\t payClass, noteid, chargeMonth, chargeGubun) "
							+ "\tvalues "
							+ "\t\t(?, ?, ?, ?, "
							+ "\t\t?, ?, ?, ?, ?, ?, ?) ";
						oleDbCommand1 = new OleDbCommand(cmdString, this.oleDbConnection1);

						oleDbCommand1.Parameters.Add("childNo", dw_chargeNote.GetItemDouble(j, "childno"));
						oleDbCommand1.Parameters.Add("chargeDateYear", dw_chargeNote.GetItemString(j, "c_year"));
						oleDbCommand1.Parameters.Add("chargeDateMonth", dw_chargeNote.GetItemString(j, "c_month"));
						oleDbCommand1.Parameters.Add("chargeDateDay", noteDateYear.Substring(6,2));

						oleDbCommand1.Parameters.Add("chargeMoney", 	dw_chargeNote.GetItemDouble(j, "chmoney"));
						oleDbCommand1.Parameters.Add("chargeMoneyText", noteDateYear);
						oleDbCommand1.Parameters.Add("cashTableNoteNo", cashTableNoteNo);
						oleDbCommand1.Parameters.Add("payClass", dw_chargeNote.GetItemString(j, "payClass"));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

						oleDbCommand1.Parameters.Add("chargeMonth", dw_chargeNote.GetItemString(j, "c_month"));

						oleDbCommand1.Parameters.Add("chargeGubun", dw_chargeNote.GetItemDouble(j, "chargeGubun"));

						// Insert errors here are swallowed without a message.
						try
						{
							oleDbCommand1.ExecuteNonQuery();
						}
						catch (Exception)
						{
						}

						oleDbCommand1.Dispose();
					}

				}
				#endregion
			}

			oleDbConnection1.Close();
		}
		private void checkBoxCommission_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// The form has no border, so this label serves as its close button.
		/// </summary>
		private void labelClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Records where inside the form the press happened; both the form and label1 route here,
		/// so either one can start a drag.
		/// </summary>
		private void FormAddCashAutoSB_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ipt_mousePoint = new Point(Cursor.Position.X - this.Left, Cursor.Position.Y - this.Top);
		}

		/// <summary>
		/// Keeps the grabbed point under the cursor: with the form at (100, 50) and a press at
		/// (130, 60) the offset is (30, 10), and moving the cursor to (200, 90) puts the form at
		/// (170, 80).
		/// </summary>
		private void FormAddCashAutoSB_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left) {
				int x = Cursor.Position.X - ipt_mousePoint.X;
				int y = Cursor.Position.Y - ipt_mousePoint.Y;
				this.SetDesktopLocation(x, y);
			}
		}
	}
}
