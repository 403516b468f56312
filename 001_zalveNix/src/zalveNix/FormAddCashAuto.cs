/*
 * Imports a childcare payment spreadsheet and turns it into cash book rows and fee ledger rows,
 * which the user can check before saving them to the database. On load, the form fills the child
 * and class dropdowns of dw_chargeNote and a hidden lookup grid of active children. Reading a file
 * fills dw_cashNote with subsidy and commission rows and dw_chargeNote with parent payments, then
 * folds same-date rows into one row each and builds per-date payment totals in the hidden
 * dw_chargeToCashNoteList. Saving copies those totals into dw_cashNote, requires every payment row
 * to have a child, and calls saveData to insert noteData and chargeTable rows. Every database
 * method shares oleDbConnection1 and oleDbCommand1: each opens the connection if it is closed,
 * replaces the command for each query, and closes the connection again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

namespace zalveNix
{
	/// <summary>
	/// FormAddCashAuto에 대한 요약 설명입니다.
	/// </summary>
	public partial class FormAddCashAuto : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonAddCash;
		string is_sCode = "999";
		string is_sCodeText = "";
		private System.Windows.Forms.GroupBox groupBoxAdd;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.GroupBox groupBoxList;
		bool ib_textReset = false;
		/// <summary>
		/// Offset of the mouse from the form's top-left corner, in screen pixels, taken on mouse
		/// down and used while dragging the borderless form.
		/// </summary>
		System.Drawing.Point ipt_mousePoint;
		bool ib_retrieve = false;
		int ii_yearSum = 0;
		int ii_monthSum = 0;
		int ii_year = 0;
		int ii_month = 0;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonReadExcel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Data.OleDb.OleDbConnection oleDbConnection3;
		/// <summary>
		/// Set to true only after buttonAddCash_Click finishes a successful save; the owner can
		/// read it through checkChargeSaved.
		/// </summary>
		bool ib_chargeSaved = false;
		private Sybase.DataWindow.DataWindowControl dw_cashNote;
		private Sybase.DataWindow.DataWindowControl dw_chargeNote;
		private Sybase.DataWindow.DataWindowControl dw_classAndChild;
		private Sybase.DataWindow.DataWindowControl dw_chargeToCashNoteList;
		bool ib_chargeStart = false;
		private System.Windows.Forms.CheckBox checkBoxCommission;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelClose;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox checkBoxAddCashManager;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormAddCashAuto()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// Library paths are rebuilt from the startup folder, replacing the designer's absolute
			// paths, so zalvenix.pbl must sit beside the executable. dw_chargeNote switches to
			// dw_charge_input2 here.
			string as_currdir = System.Windows.Forms.Application.StartupPath;
			// The designer connection string is replaced at run time with the one held by
			// FormZalveNixMain, so every query here targets that database.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			
			dw_cashNote.LibraryList = as_currdir + "\\zalvenix.pbl";
			dw_cashNote.DataWindowObject = "dw_cashmanager_mini";
			dw_chargeToCashNoteList.LibraryList = as_currdir + "\\zalvenix.pbl";
			dw_chargeToCashNoteList.DataWindowObject = "dw_cashmanager_mini";
			dw_chargeNote.LibraryList = as_currdir + "\\zalvenix.pbl";
			dw_chargeNote.DataWindowObject = "dw_charge_input2";
			dw_classAndChild.LibraryList = as_currdir + "\\zalvenix.pbl";
			dw_classAndChild.DataWindowObject = "dw_class_child";
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAddCashAuto));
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
			this.groupBoxAdd.Text = " 보조금 받은 내역 (현금 출납부에 등록)";
			// 
			// dw_chargeToCashNoteList
			// 
			this.dw_chargeToCashNoteList.DataWindowObject = "dw_cashmanager_mini";
			this.dw_chargeToCashNoteList.LibraryList = @"E:\Project\code\zalveNix\bin\Debug\zalvenix.pbl";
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
			this.dw_cashNote.LibraryList = @"E:\Project\code\zalveNix\bin\Debug\zalvenix.pbl";
			this.dw_cashNote.Location = new System.Drawing.Point(13, 26);
			this.dw_cashNote.Name = "dw_cashNote";
			this.dw_cashNote.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_cashNote.Size = new System.Drawing.Size(339, 458);
			this.dw_cashNote.TabIndex = 23;
			// 
			// oleDbConnection1
			// 
			this.oleDbConnection1.ConnectionString = @"Provider=ASAProv.90;Data Source=ZalveNix";
			// 
			// oleDbCommand1
			// 
			this.oleDbCommand1.CommandTimeout = 50;
			// 
			// dw_chargeNote
			// 
			this.dw_chargeNote.DataWindowObject = "dw_charge_input";
			this.dw_chargeNote.LibraryList = @"E:\Project\code\zalveNix\bin\Debug\zalvenix.pbl";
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
			this.groupBoxList.Text = " 부모님 실제 납부 내용 (보육료 대장과 현금출납부에 등록)";
			// 
			// dw_classAndChild
			// 
			this.dw_classAndChild.DataWindowObject = "dw_charge_input";
			this.dw_classAndChild.LibraryList = @"E:\Project\code\zalveNix\bin\Debug\zalvenix.pbl";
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
			this.label1.Text = "보육 통합 시스템에서 보육료, 보조금 수납 내역 엑셀 파일을 받아서 읽어오시면 장부가 즉시 생성됩니다.";
			this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormAddCashAuto_MouseMove);
			this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormAddCashAuto_MouseDown);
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
			this.checkBoxCommission.Checked = true;
			this.checkBoxCommission.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxCommission.Location = new System.Drawing.Point(670, 51);
			this.checkBoxCommission.Name = "checkBoxCommission";
			this.checkBoxCommission.Size = new System.Drawing.Size(429, 24);
			this.checkBoxCommission.TabIndex = 25;
			this.checkBoxCommission.Text = "엑셀 파일 읽어오기 클릭시 총 수수료도 계산하기 (수수료와 지급금 분리)";
			this.checkBoxCommission.Visible = false;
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
			this.label2.Text = "▶ 보조금과 보육료 납부 내역만 관리하며, 수수료에 대한 부분은 현금 출납부에서 직접 등록해주십시오.";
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
			this.label3.Text = "▶ 퇴소 아동의 경우는 [아동 정보] 에서 해당 아동을 임시로 현원으로 정정 후 진행해주십시오.";
			// 
			// checkBoxAddCashManager
			// 
			this.checkBoxAddCashManager.BackColor = System.Drawing.Color.White;
			this.checkBoxAddCashManager.Checked = true;
			this.checkBoxAddCashManager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAddCashManager.Location = new System.Drawing.Point(643, 66);
			this.checkBoxAddCashManager.Name = "checkBoxAddCashManager";
			this.checkBoxAddCashManager.Size = new System.Drawing.Size(219, 24);
			this.checkBoxAddCashManager.TabIndex = 29;
			this.checkBoxAddCashManager.Text = "현금 출납부도 자동으로 자료 생성";
			// 
			// FormAddCashAuto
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
			this.Name = "FormAddCashAuto";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "현금 출납부 추가";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormAddCashAuto_MouseDown);
			this.Load += new System.EventHandler(this.FormAddCashAuto_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormAddCashAuto_MouseMove);
			this.groupBoxAdd.ResumeLayout(false);
			this.groupBoxList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void textBoxDate_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		
		}

		/// <summary>
		/// Fills lookups that later steps need: the child and class dropdowns used when a payment
		/// row is edited, and the hidden child table that getExcel matches spreadsheet rows
		/// against.
		/// </summary>
		private void FormAddCashAuto_Load(object sender, System.EventArgs e)
		{
			// Each of the three loaders opens the shared connection if needed and closes it at the
			// end, so none of them depends on another leaving it open.
			readChildDDDW();
			readChildClassDw();
			loadChildClassAndBirth();
		}

		/// <summary>
		/// Rebuilds the chname dropdown of dw_chargeNote from visible, active children of the
		/// current noteid, in name order. The dropdown keeps childno as its data value and shows
		/// the name with a formatted birth date, which is why the chname cell holds a number once a
		/// child is picked.
		/// </summary>
		private void readChildDDDW()
		{
			/* 아동 이름 DDDW 읽기 */
			Sybase.DataWindow.DataWindowChild dwchild_name;
			dwchild_name = dw_chargeNote.GetChild("chname");
			
			// The connection is shared by every method in the form, so it is opened only when
			// closed; opening an already open OleDbConnection throws.
			if ( oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
		
			string ls_sqlSentence = " select ";
			ls_sqlSentence += "\t\tchildNo, chName, chBirth ";
			ls_sqlSentence += "\tfrom ";
			ls_sqlSentence += "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
			ls_sqlSentence += "\twhere ";
			ls_sqlSentence += "\t\tnoteid = ?";
			ls_sqlSentence += "\t\tand chvisible = 'Y' ";
			ls_sqlSentence += "\t\tand chstatus = '1'";
			ls_sqlSentence += " order by ";
			ls_sqlSentence += "\t\tchName asc";
		
			this.oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
			// OleDbCommand binds ? placeholders by position, not by parameter name, so parameters
			// must be added in the same order as the ? marks in the SQL.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			int ll_row;

			OleDbDataReader objResult = oleDbCommand1.ExecuteReader();
			
			// The dropdown is cleared only after the query has run, so the rows it shows are
			// replaced by the new result instead of being added to the old list.
			dwchild_name.Reset();

			try
			{
				while(objResult.Read())
				{
					// InsertRow(0) appends after the last row in a DataWindow, so rows keep the
					// chName ascending order of the query.
					ll_row = dwchild_name.InsertRow(0);
					dwchild_name.SetItemString(ll_row, "childno", objResult.GetInt32(0).ToString());
					// chBirth is cut as yyyyMMdd, so a stored value like yyyyMMdd becomes "name
					// (yyyy/MM/dd)"; a birth value shorter than eight characters makes Substring
					// throw, and that is caught below.
					dwchild_name.SetItemString(ll_row, "cnamebirth", objResult.GetString(1) + "     (" + objResult.GetString(2).Substring(0,4) + "/" + objResult.GetString(2).Substring(4,2) + "/" + objResult.GetString(2).Substring(6,2) + ")");
					dwchild_name.SetItemString(ll_row, "cname", objResult.GetString(1));
				}
			
				// Row 1 is made current only when at least one child was read; with an empty
				// result the dropdown stays empty.
				if ( dwchild_name.RowCount > 0 )
				{
					dwchild_name.SetRow(1);
				}
			}
			catch(Exception e )
			{
				// A failure while reading ends the loop; rows added before it stay in the dropdown
				// and the reader, command and connection are still closed below.
				string message = e.Message;
			}
			objResult.Close();
			this.oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			// AcceptText and Refresh make the parent DataWindow take in the new dropdown contents
			// at once.
			dw_chargeNote.AcceptText();
			dw_chargeNote.Refresh();
		}

		/// <summary>
		/// When the child name or year cell of a payment row changes, this resolves the child and
		/// fills childno and chclass. A picked dropdown value is a childno; typed text is searched
		/// as part of a name and must match exactly one visible child.
		/// </summary>
		private void dw_chargeNote_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			// The edited value is committed first so the GetItemString calls below read the new
			// text and not the value the cell held before.
			dw_chargeNote.AcceptText();
			// While ib_retrieve is true, cell changes are ignored so that filling the grid does
			// not run these lookups.
			if ( ib_retrieve == true ) return ;
		
			string ls_sqlSentence = "";
			int ll_ChildCount = 0;
			string ls_classCode = "";
			int ll_childNo = 0;
		
			if ( e.ColumnName == "chname" || e.ColumnName == "c_year")
			{
				// A null chname means no child was chosen or typed, so there is nothing to look
				// up.
				if ( dw_chargeNote.IsItemNull(dw_chargeNote.CurrentRow, "chname") == true ) return ;
			
				try
				{
					// A value picked from the dropdown is a childno in text form; typed names fail
					// the conversion and fall to 0, which sends them to the name search below.
					ll_childNo = Convert.ToInt32(dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname"));
				}
				catch(Exception)
				{
					ll_childNo = 0;
				}
			
				if ( this.oleDbConnection1.State == ConnectionState.Closed )
				{
					oleDbConnection1.Open();
				}
			
				// A positive number is taken as a known childno: it is copied to childno and its
				// classNo is read from the active row of that child.
				if ( ll_childNo > 0 ) 
				{ 
					dw_chargeNote.SetItemDouble(dw_chargeNote.CurrentRow, "childno", ll_childNo);

					ls_sqlSentence = " select ";
					ls_sqlSentence += "\t\tclassNo ";
					ls_sqlSentence += "\tfrom ";
					ls_sqlSentence += "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
					ls_sqlSentence += "\twhere ";
					ls_sqlSentence += "\t\tchildno = " + ll_childNo.ToString();
					ls_sqlSentence += "\t\tand noteid = ?";
					ls_sqlSentence += "\t\tand chstatus = '1' ";
			
					oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				
					try
					{
						// ExecuteScalar gives null when no row matches, and calling ToString on it
						// throws, so an unknown or inactive child leaves chclass empty.
						ls_classCode =  this.oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception)
					{
						ls_classCode = "";
					}
					dw_chargeNote.SetItemString(dw_chargeNote.CurrentRow, "chclass", ls_classCode);
					this.oleDbCommand1.Dispose();
					return ;
				}
				else
				{
					// The typed text is counted against visible children of this noteid first, so
					// a missing or ambiguous name is reported before any value is written.
					ls_sqlSentence = " select ";
					ls_sqlSentence += "\t\tcount (*) ";
					ls_sqlSentence += "\tfrom ";
					ls_sqlSentence += "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
					ls_sqlSentence += "\twhere ";
					ls_sqlSentence += "\t\tchname like ?";
					ls_sqlSentence += "\t\tand chvisible = 'Y' ";
					ls_sqlSentence += "\t\tand noteid = ?";
			
					this.oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
					// The trimmed text is wrapped in % wildcards, so typing part of a name matches
					// every visible name that contains it; two children whose names share that
					// part give a count of 2.
					oleDbCommand1.Parameters.Add("chname", "%" + dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname").ToString().Trim() + "%");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				
					try
					{
						ll_ChildCount = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
					}
					catch(Exception)
					{
						ll_ChildCount = 0;
					}

					this.oleDbCommand1.Dispose();
				
					// No match: the typed name and childno are cleared so the row cannot be saved
					// with an unknown child.
					if ( ll_ChildCount == 0 ) 
					{
						MessageBox.Show("[" + dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname").ToString() + "] 으로 등록된 아동은 없습니다.\r\n\r\n아동 정보를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						dw_chargeNote.SetItemString(dw_chargeNote.CurrentRow, "chname", "");
						dw_chargeNote.SetItemNull(dw_chargeNote.CurrentRow, "childno");
						this.oleDbCommand1.Dispose();
						oleDbConnection1.Close();
						return ;
					} 
					else if ( ll_ChildCount > 1 )
					{
						MessageBox.Show("[" + dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname").ToString() + "] 으로 등록된 아동이 2 명 이상 있습니다.\r\n\r\n[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						this.oleDbCommand1.Dispose();
						oleDbConnection1.Close();
						return ;
					}
					else
					{
						// Exactly one match: the same LIKE filter is run again to read that
						// child's childNo and then its classNo, so both belong to the single
						// counted row.
						ls_sqlSentence = " select ";
						ls_sqlSentence += "\t\tchildNo ";
						ls_sqlSentence += "\tfrom ";
						ls_sqlSentence += "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
						ls_sqlSentence += "\twhere ";
						ls_sqlSentence += "\t\tchname like ?";
						ls_sqlSentence += "\t\tand chvisible = 'Y' ";
						ls_sqlSentence += "\t\tand noteid = ?";
			
						this.oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("chname", "%" + dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname").ToString().Trim() + "%");
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				
						try
						{
							ll_childNo = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
						}
						catch(Exception)
						{
							// A failed read stores 0 in childno, which is not null, so
							// buttonAddCash_Click will not stop on this row.
							ll_childNo = 0;
						}
						dw_chargeNote.SetItemDouble(dw_chargeNote.CurrentRow, "childno", ll_childNo);

						this.oleDbCommand1.Dispose();
					
						ls_sqlSentence = " select ";
						ls_sqlSentence += "\t\tclassNo ";
						ls_sqlSentence += "\tfrom ";
						ls_sqlSentence += "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
						ls_sqlSentence += "\twhere ";
						ls_sqlSentence += "\t\tchname like ?";
						ls_sqlSentence += "\t\tand chvisible = 'Y' ";
						ls_sqlSentence += "\t\tand noteid = ?";
			
						oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("chname", "%" + dw_chargeNote.GetItemString(dw_chargeNote.CurrentRow, "chname").ToString().Trim() + "%");
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				
						try
						{
							ls_classCode =  this.oleDbCommand1.ExecuteScalar().ToString();
						}
						catch(Exception)
						{
							ls_classCode = "";
						}
						dw_chargeNote.SetItemString(dw_chargeNote.CurrentRow, "chclass", ls_classCode);
						this.oleDbCommand1.Dispose();
		
						oleDbConnection1.Close();
						// Moves the cursor to the amount column once the child is resolved.
						dw_chargeNote.SetColumn("chmoney");
						return ;
					}
				}
			}
		}

		/// <summary>
		/// Fills the hidden dw_classAndChild grid with class name, child name, the first part of
		/// the resident number, childno and classno for every active child of this noteid. getExcel
		/// walks this grid to match each spreadsheet row to one child.
		/// </summary>
		private void loadChildClassAndBirth()
		{
			dw_classAndChild.Reset();

			int ll_row;

			if ( this.oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
		
			try
			{
				string ls_sqlSentence =  " select ";
				ls_sqlSentence += "\t\tct.classname, ch.chname, ch.chjumin, ch.childno, ch.classno ";
				ls_sqlSentence += "\tfrom ";
				// Children are joined to classes on classcode = classNo, and both tables are
				// filtered by the same noteid, so a child whose class is missing from classTable
				// does not appear and cannot be matched.
				ls_sqlSentence += "\t\tclassTable" + FormZalveNixMain.is_postfix + " ct, childTable" + FormZalveNixMain.is_postfix + " ch";
				ls_sqlSentence += "\twhere ";
				ls_sqlSentence += "\t\tct.classcode = ch.classNo ";
				ls_sqlSentence += "\t\tand ch.chstatus = '1' ";
				ls_sqlSentence += "\t\tand ct.noteid = ?";
				ls_sqlSentence += "\t\tand ch.noteid = ?";

				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("ctNoteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("chNoteid", FormZalveNixMain.is_password);
			
				OleDbDataReader objResult = oleDbCommand1.ExecuteReader();
			
				while(objResult.Read())
				{
					ll_row = dw_classAndChild.InsertRow(0);
					dw_classAndChild.SetItemString(ll_row, "classname", objResult.GetString(0));
					dw_classAndChild.SetItemString(ll_row, "chname", objResult.GetString(1));
					// The first six characters of chjumin are read as yyMMdd by the not-found
					// message in getExcel. A shorter value is stored as it is, and a null one as an
					// empty string.
					string ls_jumin = objResult.IsDBNull(2) ? "" : objResult.GetString(2);
					dw_classAndChild.SetItemString(ll_row, "chjumin6", ls_jumin.Length > 6 ? ls_jumin.Substring(0,6) : ls_jumin);
					// childno is read as a 32-bit integer and classno as a string; a type other
					// than those makes the getter throw, which ends the loop through the catch
					// below.
					dw_classAndChild.SetItemDouble(ll_row, "childno", objResult.GetInt32(3));
					dw_classAndChild.SetItemString(ll_row, "classno", objResult.GetString(4));
				}
			
				objResult.Close();

				this.oleDbCommand1.Dispose();
			}
			catch(Exception e)
			{
				String errMsg = e.Message;
			}

			oleDbConnection1.Close();
		}

		/// <summary>
		/// Rebuilds the chclass dropdown of dw_chargeNote from every class of this noteid, storing
		/// classcode as classno so that ItemChanged and getExcel can write a classno into chclass.
		/// </summary>
		private void readChildClassDw()
		{
			Sybase.DataWindow.DataWindowChild dwchild_class;
			dwchild_class = dw_chargeNote.GetChild("chclass");
			
			if ( this.oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
		
			try
			{
				string ls_sqlSentence =  " select ";
				ls_sqlSentence += "\t\tclasscode, classname ";
				ls_sqlSentence += "\tfrom ";
				ls_sqlSentence += "\t\tclassTable" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence += "\twhere ";
				ls_sqlSentence += "\t\tnoteid = ?";
				this.oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				int ll_row;

				OleDbDataReader objResult = oleDbCommand1.ExecuteReader();
			
				// Clearing after the query succeeds means a failed query keeps the previous class
				// list.
				dwchild_class.Reset();

				while(objResult.Read())
				{
					ll_row = dwchild_class.InsertRow(0);
					dwchild_class.SetItemString(ll_row, "classno", objResult.GetString(0));
					dwchild_class.SetItemString(ll_row, "classname", objResult.GetString(1));
				}
			
				if ( dwchild_class.RowCount > 0 )
				{
					dwchild_class.SetRow(1);
				}

				objResult.Close();
				this.oleDbCommand1.Dispose();
			}
			catch(Exception e)
			{
				String errMsg = e.Message;
			}
			oleDbConnection1.Close();
			dw_chargeNote.AcceptText();
			dw_chargeNote.Refresh();
		}

		/// <summary>
		/// Reads a spreadsheet through getExcel, then compacts dw_cashNote so each date has one
		/// subsidy row and all commission rows become one, and builds per-date totals of parent
		/// payments in dw_chargeToCashNoteList. The merging relies on getExcel sorting dw_cashNote
		/// by notememo then notedate and dw_chargeNote by chdate.
		/// </summary>
		private void buttonReadExcel_Click(object sender, System.EventArgs e)
		{
			int ll_row = 0;
		
			// All three grids are cleared first, so a failed or cancelled read leaves an empty
			// form instead of a mix of old and new rows.
			dw_cashNote.Reset();
			dw_chargeNote.Reset();
			dw_chargeToCashNoteList.Reset();
		
			if ( getExcel() == true )
			{
				string ls_notedate = "";
				double ldb_income = 0;
				int ll_masterRow = 0;
				int ll_SumRow = 0;
				int ll_lastRow = 0;
				int ll_rowCount = 0;

				int ll_childCount = 0;
							
				bool lb_lastTime = true;
	
				/* 수수료에 대한 부분을 체크로 하나 더 보여준다. */
				if ( checkBoxCommission.Checked == true )
				{
					// Commission merging needs at least two cash rows; it treats row 1 as the
					// first commission row, which follows from the notememo sort in getExcel
					// placing those rows first.
					if ( dw_cashNote.RowCount > 1 )
					{
						ls_notedate = dw_cashNote.GetItemString(1, "notedate");
					
						ll_masterRow = 1;
					
						// Every row whose memo starts with the commission prefix is summed, and
						// ll_lastRow ends at the last such row.
						for ( int i = 1; i < dw_cashNote.RowCount + 1; i++ )
						{
							if ( dw_cashNote.GetItemString(i, "notememo").StartsWith("바우처") == true )
							{
								ldb_income += dw_cashNote.GetItemDouble(i, "income");
								ll_lastRow = i;
							}
						}
					
						// With no commission rows the sum stays 0 and ll_masterRow is reset to 0,
						// so the subsidy pass below starts at row 1.
						if ( ldb_income == 0 ) ll_masterRow = 0;

						if ( ldb_income != 0 && ll_masterRow > 0 )
						{
							// Deleting row 1 ll_lastRow - 1 times leaves the last commission row
							// at row 1, which then takes the total. Example: three rows of -100,
							// -200 and -300 at rows 1 to 3 give ll_lastRow 3, two deletions, and
							// row 1 holding -600.
							ll_rowCount = ll_lastRow - ll_masterRow;
						
							for ( int i = 0; i < ll_rowCount; i++ )
							{
								dw_cashNote.DeleteRow(ll_masterRow);
							}
						
							dw_cashNote.SetItemDouble(ll_masterRow, "income", ldb_income);
						
							// ll_rowCount becomes rows merged minus 2, so the "others" count ends
							// as the number of merged rows minus one: three merged rows give
							// "(name 외 2 명)", and a single row gives "(name)" because
							// ll_childCount is then 1.
							ll_rowCount--;
					
							if ( lb_lastTime == true )
							{
								ll_childCount = ll_rowCount + 2;
								lb_lastTime = false;
							}
							else
							{
								ll_childCount = ll_rowCount + 1;
							}
						
							if ( ll_childCount > 1 )
							{
								if ( ll_childCount == ll_rowCount + 2 )
								{
									ll_childCount = ll_rowCount + 1;
								}
							
								// The name shown is that of the surviving row, which was the last
								// commission row before the deletions.
								dw_cashNote.SetItemString(ll_masterRow, "notememo", "바우처 수수료(" + dw_cashNote.GetItemString(ll_masterRow, "chname") + " 외 " + ll_childCount.ToString() + " 명)");
							} 
							else
							{
								dw_cashNote.SetItemString(ll_masterRow, "notememo", "바우처 수수료(" + dw_cashNote.GetItemString(ll_masterRow, "chname") + ")");
							}
						}
					}
				}

				lb_lastTime = true;
				// The subsidy pass starts just after the merged commission row (row 2), or at row
				// 1 when no commission row was kept, and folds each run of same-date subsidy rows
				// into its last row.
				if ( dw_cashNote.RowCount > 1 )
				{
					ldb_income = 0;
					ll_row = ll_masterRow + 1;
					ls_notedate = dw_cashNote.GetItemString(ll_row, "notedate");
					ll_masterRow = ll_row;
				
					// Rows are summed while the date stays the same; the first row with a new date
					// closes the current group before it starts the next.
					for ( int i = ll_row; i < dw_cashNote.RowCount + 1; i++ )
					{
						if ( dw_cashNote.GetItemString(i, "notememo").StartsWith("보육료") == true )
						{
							if ( ls_notedate != dw_cashNote.GetItemString(i, "notedate") )
							{
								// A group of g rows starting at ll_masterRow gives ll_rowCount = g
								// - 1; deleting that many rows at ll_masterRow leaves the group's
								// last row there, and i is moved back by the same count so it
								// still points at the row with the new date.
								ll_rowCount = i - ll_masterRow - 1;

								for ( int j = 0; j < ll_rowCount; j++ )
								{
									dw_cashNote.DeleteRow(ll_masterRow);
									i--;
								}

								dw_cashNote.SetItemDouble(ll_masterRow, "income", ldb_income);
								// The count works as in the commission pass: g rows give "(name 외
								// g-1 명)", and one row keeps just "(name)".
								ll_rowCount--;
					
								if ( lb_lastTime == true )
								{
									ll_childCount = ll_rowCount + 2;
								}
								else
								{
									ll_childCount = ll_rowCount + 1;
								}

								if ( ll_childCount > 1 )
								{
									if ( ll_childCount == ll_rowCount + 2 )
									{
										ll_childCount = ll_rowCount + 1;
									}
									dw_cashNote.SetItemString(ll_masterRow, "notememo", "보육료 보조금(" + dw_cashNote.GetItemString(ll_masterRow, "chname") + " 외 " + ll_childCount.ToString() + " 명)");
								} 
								else
								{
									dw_cashNote.SetItemString(ll_masterRow, "notememo", "보육료 보조금(" + dw_cashNote.GetItemString(ll_masterRow, "chname") + ")");
								}
							
								// After the merge, the row just below the merged one is the row
								// with the new date, so it starts the next group with its own
								// income and date.
								ll_masterRow++;
								ldb_income = dw_cashNote.GetItemDouble(ll_masterRow, "income");
								ls_notedate = dw_cashNote.GetItemString(ll_masterRow, "notedate");
								ll_lastRow = i;
							}
							else
							{
								ldb_income += dw_cashNote.GetItemDouble(i, "income");
								ll_lastRow = i;
							}
						}
					}
				
					// The last group has no following date to close it, so it is folded here.
					// Example: subsidy rows at 2 to 5 with dates A, A, B, B become row 2 holding
					// the A total and row 3 holding the B total, each labelled "(name 외 1 명)".
					if ( ldb_income > 0 && ll_masterRow > 0 )
					{
						// ll_lastRow is the last subsidy row of the final group, so ll_rowCount is
						// that group's size minus one.
						ll_rowCount = ll_lastRow - ll_masterRow;

						for ( int j = 0; j < ll_rowCount; j++ )
						{
							dw_cashNote.DeleteRow(ll_masterRow);
						}

						dw_cashNote.SetItemDouble(ll_masterRow, "income", ldb_income);

						ll_rowCount--;

						if ( lb_lastTime == true )
						{
							ll_childCount = ll_rowCount + 2;
							lb_lastTime = false;
						}
						else
						{
							ll_childCount = ll_rowCount + 1;
						}

						if ( ll_childCount > 1 )
						{
							if ( ll_childCount == ll_rowCount + 2 )
							{
								ll_childCount = ll_rowCount + 1;
							}
							dw_cashNote.SetItemString(ll_masterRow, "notememo", "보육료 보조금(" + dw_cashNote.GetItemString(ll_masterRow, "chname") + " 외 " + ll_childCount.ToString() + " 명)");
						} 
						else
						{
							dw_cashNote.SetItemString(ll_masterRow, "notememo", "보육료 보조금(" + dw_cashNote.GetItemString(ll_masterRow, "chname") + ")");
						}
					} 
				}

				lb_lastTime = true;
				ll_SumRow = 0;

				// Parent payments are totalled per chdate into new rows of the hidden list, each
				// marked as a fee payment; dw_chargeNote itself keeps every row.
				if ( dw_chargeNote.RowCount > 0 )
				{
					ldb_income = 0;
					ll_masterRow = 1;
					ls_notedate = dw_chargeNote.GetItemString(ll_masterRow, "chdate");

					for ( int i = ll_masterRow; i < dw_chargeNote.RowCount + 1; i++ )
					{
						// A change of date writes the total of the finished group and starts a new
						// total from row i. Example: chdate D1 with 30000 and 20000 and then D2
						// with 50000 give list rows (D1, 50000) and (D2, 50000).
						if ( ls_notedate != dw_chargeNote.GetItemString(i, "chdate") )
						{
							ll_rowCount = i - ll_masterRow - 1;
							ll_SumRow = dw_chargeToCashNoteList.InsertRow(0);
						
							dw_chargeToCashNoteList.SetItemDouble(ll_SumRow, "income", ldb_income);
							dw_chargeToCashNoteList.SetItemString(ll_SumRow, "notedate", ls_notedate);
							dw_chargeToCashNoteList.SetItemString(ll_SumRow, "notememo", "보육료 납부");

							ll_masterRow = i;
							ldb_income = dw_chargeNote.GetItemDouble(ll_masterRow, "chmoney");
							ls_notedate = dw_chargeNote.GetItemString(ll_masterRow, "chdate");
							ll_lastRow = i;
						}
						else
						{
							ldb_income += dw_chargeNote.GetItemDouble(i, "chmoney");
						}
					}
				
					// The final date's total is written after the loop; a total of exactly 0 adds
					// no row.
					if ( ldb_income != 0 && ll_masterRow > 0 )
					{
						ll_rowCount = ll_lastRow - ll_masterRow - 1;
						ll_SumRow = dw_chargeToCashNoteList.InsertRow(0);

						dw_chargeToCashNoteList.SetItemDouble(ll_SumRow, "income", ldb_income);
						dw_chargeToCashNoteList.SetItemString(ll_SumRow, "notedate", ls_notedate);
						dw_chargeToCashNoteList.SetItemString(ll_SumRow, "notememo", "보육료 납부");
					}
				}

				// Shown only after a successful read; a cancelled or failed read leaves the grids
				// empty with no summary.
				MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n[적요] 와 [아동이름] 은 정정 가능하며 나머지 일자, 금액, 수납일자는 엑셀 파일을 기준으로 하기 때문에 정정을 지원하지 않습니다.\r\n\r\n[저장] 버튼을 클릭시 현금 출납부와 수업료 대장이 각각 등록됩니다.\r\n\r\n내용을 확인 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Opens a chosen spreadsheet through the Jet OLE DB provider, reads its first table, and
		/// turns each data row into cash rows (subsidy, and commission when that box is checked)
		/// and a fee row matched to one known child. It returns false on cancel, on open or read
		/// failure, on a row without a payment date, or on any exception while converting rows, and
		/// in the last two cases it clears both grids.
		/// </summary>
		private bool getExcel()
		{
			// Cancelling the file dialog returns false, so buttonReadExcel_Click does nothing
			// more.
			if ( openFileDialog1.ShowDialog() == DialogResult.Cancel ) return false;

			string as_filename = openFileDialog1.FileName;
		
			string ls_sqlSentence = "";
			string ls_connString = "";
			string as_t = "";
			int ll_childno = 0;
			string ls_classno = "";

			// HDR=YES makes the first sheet row the column header, and IMEX=1 makes the driver
			// read mixed-type columns as text, which is why every cell below is handled as a
			// string.
			ls_connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + as_filename + "\";" +
				"Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";

			oleDbConnection3.ConnectionString = ls_connString; 
			
			try
			{
				oleDbConnection3.Open();
			}
			catch(Exception)
			{
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다.\r\n\r\n1) 보육 통합 정보 시스템에서 받은 원본 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n2) 해당 파일을 엑셀 프로그램에서 열어서 엑셀 통합 규격 또는 엑셀 97-2003 통합 문서 형식으로 다시 저장해주십시오.\r\n\r\n\r\n규격에 맞춰 엑셀 파일을 받으셔도 엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		
			// Only the first table the schema lists is read; other sheets in the workbook are
			// ignored.
			DataTable table    = oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
			as_t = table.Rows[0]["Table_Name"].ToString();
			ls_sqlSentence = " select * from [" + as_t + "] ";
			oleDbCommand1 = new OleDbCommand(ls_sqlSentence, oleDbConnection3);

			DataSet    dataSet = new DataSet();
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter(ls_sqlSentence, oleDbConnection3);
			try
			{
				// A fill failure is shown with the provider's message and the file connection is
				// closed before returning false.
				dataAdapter.Fill(dataSet);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				oleDbConnection3.Close();
				return false;
			}
			finally
			{
				if(dataAdapter != null)
					dataAdapter.Dispose();
			}

			DataTable dataTable = dataSet.Tables[0];
			dw_chargeNote.Reset();
		
			int ll_startRow = 0;
			int ll_nextRow = 0;

			// The file connection is closed before the rows are processed; every row is already
			// held in dataTable.
			this.oleDbCommand1.Dispose();
			oleDbConnection3.Close();

			int ll_rowcounter = 0;
			int ll_childcounter = 0;

			// Redraw stays off while rows are added one by one and is turned back on after
			// sorting.
			dw_chargeNote.SetRedrawOff();
		
			try
			{
				foreach (DataRow dataRow in dataTable.Rows)
				{
					ll_rowcounter++;
					// The first data row after the header is skipped, so processing starts at the
					// second one.
					if ( ll_rowcounter >= 2 )
					{
						// Rows whose first cell is empty or holds the total label are skipped.
						if ( dataRow[0].ToString() == "합계" || dataRow[0].ToString() == "" ) continue;
					
						ll_childcounter = 0;
					
						// Column 8 holds the payment date; a blank one aborts the whole import so
						// no partial set of rows is left to save.
						if ( dataRow[8].ToString().Trim() == "" )
						{
							MessageBox.Show("지급일자가 기재되지 않은 자료가 있습니다.\r\n\r\n지급 일자는 꼭 기재되어 있어야합니다.\r\n\r\n엑셀 파일에서 지급 일자를 기재후 다시 불러와주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							dw_cashNote.Reset();
							dw_chargeNote.Reset();
							return false;
						}
						// Column 12 is compared as text, so only a cell reading exactly "0" is
						// skipped; any other value must parse as a number or the whole import
						// fails in the catch below.
						if ( dataRow[12].ToString() != "0" )
						{
							ll_startRow = dw_cashNote.InsertRow(0);
							// The subsidy amount is the sum of columns 12 and 13 with thousands
							// separators removed; for example "12,300" and "1,000" give 13300.
							dw_cashNote.SetItemDouble(ll_startRow, "income", Convert.ToInt32(dataRow[12].ToString().Replace(",","")) + Convert.ToInt32(dataRow[13].ToString().Replace(",","")));
							// Dots are removed from the date, so a cell in yyyy.MM.dd form becomes
							// the yyyyMMdd string that saveData later cuts into year, month and
							// day.
							dw_cashNote.SetItemString(ll_startRow, "notedate", dataRow[8].ToString().Replace(".",""));
							dw_cashNote.SetItemString(ll_startRow, "notememo", "보육료 보조금");
							dw_cashNote.SetItemString(ll_startRow, "chname", dataRow[3].ToString());
						}

						if ( checkBoxCommission.Checked == true )
						{
							if ( dataRow[18].ToString() != "0" )
							{
								ll_startRow = dw_cashNote.InsertRow(0);
								// The commission from column 18 is stored as a negative income
								// with minus set to "Y"; saveData later writes it as a positive
								// amount flagged with minus "Y".
								dw_cashNote.SetItemDouble(ll_startRow, "income", -Convert.ToInt32(dataRow[18].ToString().Replace(",","")));
								dw_cashNote.SetItemString(ll_startRow, "notedate", dataRow[8].ToString().Replace(".",""));
								dw_cashNote.SetItemString(ll_startRow, "notememo", "바우처 수수료");
								dw_cashNote.SetItemString(ll_startRow, "chname", dataRow[3].ToString());
								dw_cashNote.SetItemString(ll_startRow, "minus", "Y");
							}
						}
					
						// Column 14 plus column 15 is the parent payment; column 7 gives its date
						// and column 6 its year and month, read from characters 0 to 3 and 5 to 6,
						// for example yyyy.MM gives yyyy and MM.
						if ( dataRow[14].ToString() != "0" )
						{
							ll_nextRow = dw_chargeNote.InsertRow(0);
							dw_chargeNote.SetItemDouble(ll_nextRow, "chmoney", Convert.ToInt32(dataRow[14].ToString().Replace(",","")) + Convert.ToInt32(dataRow[15].ToString().Replace(",","")));
							dw_chargeNote.SetItemString(ll_nextRow, "chdate", dataRow[7].ToString().Replace(".",""));

							dw_chargeNote.SetItemString(ll_nextRow, "c_year", dataRow[6].ToString().Substring(0,4));
							dw_chargeNote.SetItemString(ll_nextRow, "c_month", dataRow[6].ToString().Substring(5,2));
							// A child matches only when name, class name and the first six
							// characters of column 4 all equal the hidden lookup row; the last
							// match wins, and ll_childcounter records how many matched.
							for ( int i = 1; i < dw_classAndChild.RowCount + 1; i++ )
							{
								if ( dw_classAndChild.GetItemString(i, "chname") == dataRow[3].ToString() && 
									dw_classAndChild.GetItemString(i, "classname") == dataRow[2].ToString() && 
									dw_classAndChild.GetItemString(i, "chjumin6") == dataRow[4].ToString().Substring(0,6) )
								{
									ll_childno = Convert.ToInt32(dw_classAndChild.GetItemDouble(i, "childno"));
									ll_childcounter++;
									ls_classno = dw_classAndChild.GetItemString(i, "classno");
								}
							}

							// Two or more matches only show a warning and leave chname and childno
							// empty, so buttonAddCash_Click will stop on this row until a child is
							// picked.
							if ( ll_childcounter > 1 )
							{
								MessageBox.Show("[" + dataRow[3].ToString().Trim() + "] 으로 등록된 같은 반, 같은 생년월일, 같은 이름의 아동이 2 명 이상 있습니다.\r\n\r\n[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							} 
							else if ( ll_childcounter == 0 )
							{
								// The message shows the first six characters of column 4 as yy, MM
								// and dd; the row is kept with no child, which the save step then
								// rejects.
								MessageBox.Show("["+dataRow[3].ToString().Trim()+"] 이름으로 ["+dataRow[2].ToString()+"] 으로 등록된 ["+dataRow[4].ToString().Substring(0,2)+" 년 " + dataRow[4].ToString().Substring(2,2)+" 월 "+ dataRow[4].ToString().Substring(4,2)+"일] 생년월일의 아동은 없습니다.\r\n\r\n[아동관리->아동 반 관리] 에서 반 이름을 확인하시고 [아동관리->아동정보] 에서 등록된 아동 정보(아동이름, 반, 주민등록번호)를 확인해주십시오.\r\n\r\n반과 아동이 등록되지 않은 경우 우선 반과 아동을 등록 후 엑셀 가져오기를 다시 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							} 
							else
							{
								// chname gets the childno as text because the chname dropdown uses
								// childno as its data value and shows the matching name.
								dw_chargeNote.SetItemString(ll_nextRow, "chname", ll_childno.ToString());
								dw_chargeNote.SetItemDouble(ll_nextRow, "childno", ll_childno);
								dw_chargeNote.SetItemString(ll_nextRow, "chclass", ls_classno);
							}
						}
					}
				}
			}
			catch(Exception)
			{
				// Any conversion error, such as a non-numeric amount or a cell shorter than the
				// substrings need, discards everything read so far.
				dw_cashNote.Reset();
				dw_chargeNote.Reset();
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다[2].\r\n\r\n보육 통합 정보 시스템에서 받은 원본 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			
			dw_cashNote.SetRedrawOn();
			dw_cashNote.Refresh();
			dw_cashNote.Invalidate();
			if ( dw_cashNote.RowCount > 0 )
			{
				// Sorting by memo then date groups commission rows ahead of subsidy rows with
				// dates rising inside each group, which is the layout the merging in
				// buttonReadExcel_Click relies on.
				dw_cashNote.SetSort("notememo a, notedate a");
				dw_cashNote.Sort();
			}
			dw_chargeNote.SetRedrawOn();
			dw_chargeNote.Refresh();
			dw_chargeNote.Invalidate();
		
			if ( dw_chargeNote.RowCount > 0 )
			{
				// Sorting by date groups payments so the per-date totals in buttonReadExcel_Click
				// cover each date once.
				dw_chargeNote.SetSort("chdate a, chname a");
				dw_chargeNote.Sort();
			}
			return true;
		}

		/// <summary>
		/// Saves the imported data: the per-date payment totals join dw_cashNote, every payment row
		/// must have a child, then saveData writes the database. On success the owner's grid is
		/// reloaded, the form is cleared and ib_chargeSaved is set.
		/// </summary>
		private void buttonAddCash_Click(object sender, System.EventArgs e)
		{
			// Pending cell edits are committed first so checks and saves see what is on screen.
			dw_chargeNote.AcceptText();
			dw_cashNote.AcceptText();
		
			// With both grids empty there is nothing to save; the user is pointed to the read
			// button.
			if ( dw_chargeNote.RowCount == 0 && dw_cashNote.RowCount == 0 ) 
			{
				MessageBox.Show("저장할 자료가 없습니다.\r\n\r\n[엑셀 파일 읽기] 를 클릭하여 엑셀 파일을 우선 불러주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return ;
			}
		
			dw_chargeNote.SetRedrawOff();
			dw_cashNote.SetRedrawOff();

			// The total rows are marked "N" before they are copied; saveData treats every row not
			// marked "Y" as one that also gets fee rows of the same date.
			for ( int i = 1; i < dw_chargeToCashNoteList.RowCount + 1; i++ )
			{
				dw_chargeToCashNoteList.SetItemString(i, "cashNote", "N");
			}
		
			if ( dw_chargeToCashNoteList.RowCount > 0 )
			{
				// The totals are copied into the primary buffer of dw_cashNote and the hidden list
				// is cleared, so they are saved as ordinary cash rows.
				dw_chargeToCashNoteList.RowsCopy(1, dw_chargeToCashNoteList.RowCount, Sybase.DataWindow.DataBuffer.Primary, dw_cashNote, 1, Sybase.DataWindow.DataBuffer.Primary);
				dw_chargeToCashNoteList.Reset();
			}
			
			// Sorting by date then memo makes saveData write cash rows in date order, so proof and
			// order numbers rise with the dates.
			dw_cashNote.SetSort("notedate a, notememo a");
			dw_cashNote.Sort();
			
			for ( int i = 1; i < dw_chargeNote.RowCount + 1; i++ )
			{
				// The first payment row with a null childno is selected and shown, redraw is
				// restored, and the save stops; rows whose child match failed in getExcel end up
				// here.
				if ( dw_chargeNote.IsItemNull(i, "childno") == true ) 
				{
					dw_chargeNote.SetRow(i);
					dw_chargeNote.ScrollToRow(i);
					dw_chargeNote.Focus();
					dw_chargeNote.SetRedrawOn();
					dw_cashNote.SetRedrawOn();
					dw_chargeNote.Refresh();
					dw_cashNote.Refresh();
					MessageBox.Show("아동 이름을 선택하지 않은 자료가 있습니다.\r\n\r\n아동 이름을 선택 후 저장을 다시 해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return ;
				}
			}

			// A false result means an insert failed; redraw is restored and the grids are kept so
			// the user can retry. After a true result the owning form is cast to FormCashManager
			// and told to reload its list.
			if ( !saveData() )
			{
				dw_chargeNote.SetRedrawOn();
				dw_cashNote.SetRedrawOn();
				return ;
			}
			/* 화면에 보여주기 */
			((FormCashManager)this.Owner).readDwMain(true);
			MessageBox.Show("저장하였습니다.\r\n\r\n현재 화면은 초기화되며, 저장하신 내용은 현금 출납부와 보육료 대장 에서 확인과 관리 가능합니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		
			dw_chargeNote.SetRedrawOn();
			dw_cashNote.SetRedrawOn();
			dw_cashNote.Reset();
			dw_chargeToCashNoteList.Reset();
			dw_chargeNote.Reset();
			// Set only at the end of a successful save.
			ib_chargeSaved = true;
		}
		
		/// <summary>
		/// Lets the owner know whether this form saved anything, for example to decide whether to
		/// refresh after it closes.
		/// </summary>
		public bool checkChargeSaved()
		{
			return ib_chargeSaved;
		}
		
		/// <summary>
		/// Writes each cash row as a noteData row with the next order and proof numbers, and for
		/// each row not marked "Y" also writes every payment row of the same date into chargeTable.
		/// It returns false on the first failed insert and true otherwise.
		/// </summary>
		private bool saveData()
		{
			string ls_sqlSentence = "";
		
			// Any version type other than "Register" counts this noteid's noteData rows, and above
			// 20 it shows a limit message and calls Close on the form.
			if ( FormZalveNixMain.is_versionType != "Register" )
			{
				int ll_cnt = 0;
			
				if ( this.oleDbConnection1.State == ConnectionState.Closed )
				{
					oleDbConnection1.Open();
				}
				
				ls_sqlSentence = " select count(*) from noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence += "\twhere noteid = ?";
			
				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			
				try
				{
					// count(*) always returns one row, so this gives the count; a query failure is
					// treated as 0.
					ll_cnt = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch(Exception e)
				{
					string message = e.Message;
					ll_cnt = 0;
				}
			
				this.oleDbCommand1.Dispose();
				oleDbConnection1.Close();
			
				if ( ll_cnt > 20 )
				{
					MessageBox.Show("체험판에서는 현금 출납부 작성이 제한됩니다.\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.Close();
				}
			}
		
			if ( this.oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
		
			string ls_proof = "1";
			string ls_temp = "";
			int ll_pos = 0;
			int ll_len = 0;
			int ll_nextRow = 0;
			string ls_noteNo = "0";
			int ll_noteNo = 0;
		
			string ls_date = "";
			string ls_minus = "";
			string ls_dataType = "";
			string ls_printdate = "";
			string ls_cashTableNoteNo = "0";
		
			long ldb_money;

			int ll_cashrow = 0;
		
			string ls_code = "411";

			string ls_payChargeGubun = "";
		
			double ldb_chargemoney;
			ls_payChargeGubun = "6";

			string ls_minusValue;
			int ll_value;

			// Each row queries the database again for order and proof numbers, so rows inserted
			// earlier in this loop raise the numbers used by later rows.
			for ( ll_cashrow = 1; ll_cashrow < dw_cashNote.RowCount + 1; ll_cashrow++ )
			{
				ls_date = dw_cashNote.GetItemString(ll_cashrow, "notedate");
				// Rows dated before 2010 get sCode "111" and later rows "411"; the code is chosen
				// again for each row.
				if ( Convert.ToInt32(ls_date.Substring(0,4)) < 2010 )
				{
					ls_code = "111";
				}
				else
				{
					ls_code = "411";
				}

				ls_sqlSentence = " select ";
				ls_sqlSentence += "\t\tmax(noteNo) ";
				ls_sqlSentence += " from ";
				ls_sqlSentence += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence += "\twhere ";
				ls_sqlSentence += "\t\tnoteid = ?";

				this.oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			
				try
				{
					ls_noteNo = this.oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception e)
				{
					string message = e.Message;
					ls_noteNo = "0";
				}
				this.oleDbCommand1.Dispose();
			
				// max(noteNo) over no rows is NULL, which reaches here as an empty string after
				// ToString and so counts as 0.
				if ( ls_noteNo == "" ) { ls_noteNo = "0"; }
			
				ll_noteNo = Convert.ToInt32(ls_noteNo) + 1;
			
				// The order number is ten times the next noteNo; for example a max of 57 gives
				// 580, and an empty table gives 10.
				ll_noteNo = ll_noteNo * 10;
			
				// Reads every proof number of data type '1' for the row's year so the next one can
				// follow the largest.
				ls_sqlSentence = " select ";
				ls_sqlSentence +=  "\t\tproofno ";
				ls_sqlSentence +=  "\tfrom ";
				ls_sqlSentence +=  "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence +=  "\twhere ";
				ls_sqlSentence +=  "\t\tdataType = '1'";
				ls_sqlSentence +=  "\t\tand noteDateYear = ?";
				ls_sqlSentence +=  "\t\tand noteid = ?";
		
				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteDateYear", ls_date.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
		
				OleDbDataReader objResult = oleDbCommand1.ExecuteReader();
			
				int ll_proofnewer = 0;
				int ll_proofold = 0;
	
				ls_proof = "1";
			
				// Picks the largest proof number of the row's year. A longer string wins outright;
				// otherwise the two are compared as numbers, and text that is not a number falls
				// back to string comparison of equal lengths.
				while(objResult.Read())
				{
					ls_temp = objResult.GetString(0);

					if ( ls_temp.Length > ls_proof.Length )
					{
						ls_proof = ls_temp;
					}
					else
					{
						try
						{
							ll_proofnewer = Convert.ToInt32(ls_temp);
							ll_proofold = Convert.ToInt32(ls_proof);

							if ( ll_proofnewer > ll_proofold )
							{
								ls_proof = ls_temp;
							}
						}
						catch(Exception)
						{
							if ( ls_temp.Length == ls_proof.Length && ls_temp.CompareTo(ls_proof) > 0 ) 
								ls_proof = ls_temp;
						}
					}
				}
			
				objResult.Close();
				this.oleDbCommand1.Dispose();

				// A proof with a dash at a position above 0 keeps the number after the dash; the
				// new proof puts the current clock's two-digit year and two-digit month before it.
				// For example a largest proof of xxxx-17 becomes yyMM-18.
				if ( ls_proof.IndexOf("-") > 0 )
				{
					ll_len = ls_proof.Length;
					ll_pos = ls_proof.IndexOf("-");
					try
					{

						// If the part after the dash is not a number, a warning is shown and
						// ll_nextRow keeps the value it already had, so the new suffix is that
						// value plus one.
						ll_nextRow = Convert.ToInt32(ls_proof.Substring(ll_pos + 1, ll_len - ll_pos -1));
					}
					catch(Exception)
					{
						MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					ll_nextRow = ll_nextRow + 1;

					// The prefix comes from the current clock, not from the row's date.
					ls_proof = DateTime.Now.Year.ToString().Substring(2,2);
					if ( DateTime.Now.Month < 10 )
					{
						ls_proof = ls_proof + "0" + DateTime.Now.Month.ToString();
					}
					else
					{
						ls_proof += DateTime.Now.Month;
					}
				
					ls_proof = ls_proof + "-" + ll_nextRow.ToString();
				}
				else
				{
					try
					{
						// Plain numeric proofs are incremented: "42" becomes "43", and with no
						// proof for that year the starting "1" gives "2".
						ll_nextRow = Convert.ToInt32(ls_proof);
					}
					catch(Exception)
					{
						MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					ll_nextRow = ll_nextRow + 1;
					ls_proof = ll_nextRow.ToString();
				}

				// The grid's double income is converted to a whole number for noteMoney.
				ldb_money = Convert.ToInt64(dw_cashNote.GetItemDouble(ll_cashrow, "income"));
				ls_minus = "";
				ls_dataType = "";
				ls_printdate = "";
				if ( dw_cashNote.GetItemString(ll_cashrow, "minus") == "Y" )
				{
					ls_minus = "Y";
				} 
				else
				{
					ls_minus = "N";
				}
				// The grid's minus flag only chooses printDate; the minus value written below
				// comes from the sign of the amount.
				if ( dw_cashNote.GetItemString(ll_cashrow, "minus") == "Y" )
				{
					ls_dataType = "1";
					ls_printdate = "반납 결의서";
				}
				else
				{
					ls_dataType = "1";
					ls_printdate = "수입 결의서";
				}
			
				// With the cash-book box unchecked no noteData row is written, and the fee rows
				// below are tagged with cashTableNoteNo "0".
				if ( checkBoxAddCashManager.Checked == true )
				{
					ls_sqlSentence = " insert ";
					ls_sqlSentence += "\tinto noteData" + FormZalveNixMain.is_postfix + " ";
					ls_sqlSentence += "\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
					ls_sqlSentence += "\tvalues ";
					ls_sqlSentence += "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

					oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);

					// These Add calls must follow the column list above in order, because the ?
					// marks are bound by position.
					oleDbCommand1.Parameters.Add("noteDateYear", ls_date.Substring(0,4));
					oleDbCommand1.Parameters.Add("noteDateMonth", ls_date.Substring(4,2));
					oleDbCommand1.Parameters.Add("noteDateDay", ls_date.Substring(6,2));
					// A blank memo is stored as a single space rather than an empty string.
					if ( dw_cashNote.GetItemString(ll_cashrow, "notememo").Trim() == "" )
					{
						oleDbCommand1.Parameters.Add("noteMemo", " ");
					} 
					else
					{
						oleDbCommand1.Parameters.Add("noteMemo", dw_cashNote.GetItemString(ll_cashrow, "notememo").Trim());
					}
					oleDbCommand1.Parameters.Add("sCode", ls_code);
					oleDbCommand1.Parameters.Add("proofNo", ls_proof);
					// Negative amounts are stored as their absolute value with minus "Y"; for
					// example -600 is written as 600 with "Y". The sign is restored afterwards so
					// ldb_money keeps the grid's value.
					if ( ldb_money < 0 )
					{
						ldb_money = -(ldb_money);
						oleDbCommand1.Parameters.Add("noteMoney", ldb_money);
						oleDbCommand1.Parameters.Add("minus", "Y");
						ldb_money = -(ldb_money);
					}
					else
					{
						oleDbCommand1.Parameters.Add("noteMoney", ldb_money);
						oleDbCommand1.Parameters.Add("minus", "N");
					}
					oleDbCommand1.Parameters.Add("dataType", ls_dataType);
					oleDbCommand1.Parameters.Add("printDate", ls_printdate);

					// noteType is written as the integer 10 and readyBudget as "N" for every
					// imported row.
					ls_minusValue = "10";
					ll_value = Convert.ToInt32(ls_minusValue);
					oleDbCommand1.Parameters.Add("noteType", ll_value);
					oleDbCommand1.Parameters.Add("readyBudget", "N");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("noteOrder", ll_noteNo.ToString());
			
					try 
					{
						oleDbCommand1.ExecuteNonQuery();
					}
					catch(Exception e)
					{
						MessageBox.Show(e.Message);
						this.oleDbCommand1.Dispose();
						oleDbConnection1.Close();
						return false;
					}
				
					this.oleDbCommand1.Dispose();
				}

				// Rows marked "Y" get no fee rows; imported rows and the payment totals do,
				// because they are null or "N" here.
				if ( dw_cashNote.GetItemString(ll_cashrow, "cashNote") != "Y" )
				{
					ls_cashTableNoteNo = "0";
					if ( checkBoxAddCashManager.Checked == true )
					{
						ls_sqlSentence = " select ";
						ls_sqlSentence +=  "\t\tmax(noteNo) ";
						ls_sqlSentence +=  "\tfrom ";
						ls_sqlSentence +=  "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
						ls_sqlSentence +=  "\twhere ";
						ls_sqlSentence +=  "\t\tnoteid = ?";
				
						oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				
						try
						{
							// max(noteNo) is read right after this row's insert and stored with
							// each fee row as cashTableNoteNo.
							ls_cashTableNoteNo =  this.oleDbCommand1.ExecuteScalar().ToString();
						}
						catch(Exception e)
						{
							string message = e.Message;
							ls_cashTableNoteNo = "0";
						}
						this.oleDbCommand1.Dispose();
					} else {
						ls_cashTableNoteNo = "0";
					}

					// Every fee row written here gets chargegubun 6.
					ldb_chargemoney = Convert.ToDouble(ls_payChargeGubun);

					for ( int i = 1; i < dw_chargeNote.RowCount + 1; i++ )
					{
						// Fee rows are matched to the cash row by exact yyyyMMdd string; every
						// payment row of that date is inserted for this cash row.
						if ( ls_date == dw_chargeNote.GetItemString(i, "chdate") )
						{
							ls_sqlSentence = " insert ";
							ls_sqlSentence +=  "\t\tinto chargeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sqlSentence +=  "\t\t(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, ";
							ls_sqlSentence +=  "\t\t chargeMoney, chargeMoneyText, cashTableNoteNo, ";
							ls_sqlSentence +=  "\t\t payClass, noteid, chargeMonth, chargegubun) ";
							ls_sqlSentence +=  "\tvalues ";
							ls_sqlSentence +=  "\t\t(?, ?, ?, ?, ";
							ls_sqlSentence +=  "\t\t?, ?, ?, ?, ?, ?, ?) ";

							oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);

							// The payment row's own year and month go to chargeDateYear and
							// chargeDateMonth, while the day comes from the cash row's date; the
							// full date string is also stored in chargeMoneyText.
							oleDbCommand1.Parameters.Add("childNo", dw_chargeNote.GetItemDouble(i, "childno"));
							oleDbCommand1.Parameters.Add("chargeDateYear", dw_chargeNote.GetItemString(i, "c_year"));
							oleDbCommand1.Parameters.Add("chargeDateMonth", dw_chargeNote.GetItemString(i, "c_month"));
							oleDbCommand1.Parameters.Add("chargeDateDay", ls_date.Substring(6,2));
							oleDbCommand1.Parameters.Add("chargeMoney", dw_chargeNote.GetItemDouble(i, "chmoney"));
							oleDbCommand1.Parameters.Add("chargeMoneyText", ls_date);
							oleDbCommand1.Parameters.Add("cashTableNoteNo", ls_cashTableNoteNo);
							oleDbCommand1.Parameters.Add("payClass", dw_chargeNote.GetItemString(i, "payClass"));
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
							oleDbCommand1.Parameters.Add("chargeMonth", dw_chargeNote.GetItemString(i, "c_month"));
							oleDbCommand1.Parameters.Add("chargegubun", ldb_chargemoney);
							try 
							{
								// A failed fee insert is shown and the save stops there.
								oleDbCommand1.ExecuteNonQuery();
							}
							catch(Exception e)
							{
								MessageBox.Show(e.Message);
								this.oleDbCommand1.Dispose();
								oleDbConnection1.Close();
								return false;
							}

							this.oleDbCommand1.Dispose();

							((FormCashManager)this.Owner).reloadCharge();
						}
					}
				}
			}

			oleDbConnection1.Close();
			return true;
		}

		/// <summary>
		/// Writes noteData rows only for cash rows marked "Y", using the same order number, proof
		/// number and sign rules as saveData. An insert failure is shown and the loop goes on to
		/// the next row; no fee rows are written.
		/// </summary>
		private void saveCashNote2()
		{
			string ls_sqlSentence = "";
		
			// The limit check here reads the version type from the owner's MDI parent and runs
			// only for "Demo".
			if ( ((FormZalveNixMain)this.Owner.MdiParent).getVersionType() == "Demo" )
			{
				int ll_cnt = 0;
			
				if ( this.oleDbConnection1.State == ConnectionState.Closed )
				{
					oleDbConnection1.Open();
				}
				
				ls_sqlSentence = " select count(*) from noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence += "\twhere noteid = ?";
			
				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			
				try
				{
					ll_cnt = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch(Exception e)
				{
					string message = e.Message;
					ll_cnt = 0;
				}
			
				this.oleDbCommand1.Dispose();
				oleDbConnection1.Close();
			
				if ( ll_cnt > 20 )
				{
					MessageBox.Show("체험판에서는 현금 출납부 작성이 제한됩니다.\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.Close();
				}
			}
		
			if ( this.oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
		
			string ls_proof = "1";
			string ls_temp = "";
			int ll_pos = 0;
			int ll_len = 0;
			int ll_nextRow = 0;
			string ls_noteNo = "0";
			int ll_noteNo = 0;
		
			string ls_date = "";
			string ls_minus = "";
			string ls_dataType = "";
			string ls_printdate = "";
		
			long ldb_money;
		
			string ls_code = "411";
		
			for ( int i = 1; i < dw_cashNote.RowCount + 1; i++ )
			{
				// Only rows marked "Y" are written here; the rest are left for saveCharge.
				if ( dw_cashNote.GetItemString(i, "cashNote") != "Y" )
				{
					continue;
				}
				ls_date = dw_cashNote.GetItemString(i, "notedate");
				if ( Convert.ToInt32(ls_date.Substring(0,4)) < 2010 )
				{
					ls_code = "111";
				}

				ls_sqlSentence = " select ";
				ls_sqlSentence += "\t\tmax(noteNo) ";
				ls_sqlSentence += " from ";
				ls_sqlSentence += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence += "\twhere ";
				ls_sqlSentence += "\t\tnoteid = ?";

				this.oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			
				try
				{
					ls_noteNo = this.oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception e)
				{
					string message = e.Message;
					ls_noteNo = "0";
				}
				this.oleDbCommand1.Dispose();
			
				if ( ls_noteNo == "" ) { ls_noteNo = "0"; }
			
				ll_noteNo = Convert.ToInt32(ls_noteNo) + 1;
			
				ll_noteNo = ll_noteNo * 10;
			
				ls_sqlSentence = " select ";
				ls_sqlSentence +=  "\t\tproofno ";
				ls_sqlSentence +=  "\tfrom ";
				ls_sqlSentence +=  "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence +=  "\twhere ";
				ls_sqlSentence +=  "\t\tdataType = '1'";
				ls_sqlSentence +=  "\t\tand noteDateYear = ?";
				ls_sqlSentence +=  "\t\tand noteid = ?";
		
				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteDateYear", ls_date.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
		
				OleDbDataReader objResult = oleDbCommand1.ExecuteReader();
			
				int ll_proofnewer = 0;
				int ll_proofold = 0;
	
				ls_proof = "1";
			
				while(objResult.Read())
				{
					ls_temp = objResult.GetString(0);

					if ( ls_temp.Length > ls_proof.Length )
					{
						ls_proof = ls_temp;
					}
					else
					{
						try
						{
							ll_proofnewer = Convert.ToInt32(ls_temp);
							ll_proofold = Convert.ToInt32(ls_proof);

							if ( ll_proofnewer > ll_proofold )
							{
								ls_proof = ls_temp;
							}
						}
						catch(Exception)
						{
							if ( ls_temp.CompareTo(ls_proof) > 0 ) 
								ls_proof = ls_temp;
						}
					}
				}
			
				objResult.Close();
				this.oleDbCommand1.Dispose();

				if ( ls_proof.IndexOf("-") > 0 )
				{
					ll_len = ls_proof.Length;
					ll_pos = ls_proof.IndexOf("-");
					try
					{

						ll_nextRow = Convert.ToInt32(ls_proof.Substring(ll_pos + 1, ll_len - ll_pos -1));
					}
					catch(Exception)
					{
						MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					ll_nextRow = ll_nextRow + 1;

					ls_proof = DateTime.Now.Year.ToString().Substring(2,2);
					if ( DateTime.Now.Month < 10 )
					{
						ls_proof = ls_proof + "0" + DateTime.Now.Month.ToString();
					}
					else
					{
						ls_proof += DateTime.Now.Month;
					}
				
					ls_proof = ls_proof + "-" + ll_nextRow.ToString();
				}
				else
				{
					ll_nextRow = Convert.ToInt32(ls_proof) + 1;
					ls_proof = ll_nextRow.ToString();
				}

				ldb_money = Convert.ToInt64(dw_cashNote.GetItemDouble(i, "income"));
				ls_minus = "";
				ls_dataType = "";
				ls_printdate = "";
				if ( dw_cashNote.GetItemString(i, "minus") == "Y" )
				{
					ls_minus = "Y";
				} 
				else
				{
					ls_minus = "N";
				}
				if ( dw_cashNote.GetItemString(i, "minus") == "Y" )
				{
					ls_dataType = "1";
					ls_printdate = "반납 결의서";
				}
				else
				{
					ls_dataType = "1";
					ls_printdate = "수입 결의서";
				}
			
				ls_sqlSentence = " insert ";
				ls_sqlSentence += "\tinto noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence += "\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
				ls_sqlSentence += "\tvalues ";
				ls_sqlSentence += "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);

				oleDbCommand1.Parameters.Add("noteDateYear", ls_date.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteDateMonth", ls_date.Substring(4,2));
				oleDbCommand1.Parameters.Add("noteDateDay", ls_date.Substring(6,2));
				if ( dw_cashNote.GetItemString(i, "notememo").Trim() == "" )
				{
					oleDbCommand1.Parameters.Add("noteMemo", " ");
				} 
				else
				{
					oleDbCommand1.Parameters.Add("noteMemo", dw_cashNote.GetItemString(i, "notememo").Trim());
				}
				oleDbCommand1.Parameters.Add("sCode", ls_code);
				oleDbCommand1.Parameters.Add("proofNo", ls_proof);
				// Unlike saveData, the amount is written with its sign as it is, and minus comes
				// from the grid's flag.
				oleDbCommand1.Parameters.Add("noteMoney", ldb_money);
				oleDbCommand1.Parameters.Add("minus", ls_minus);
				oleDbCommand1.Parameters.Add("dataType", ls_dataType);
				oleDbCommand1.Parameters.Add("printDate", ls_printdate);

				ls_minus = "10";
				int ll_minus = Convert.ToInt32(ls_minus);
				oleDbCommand1.Parameters.Add("noteType", ll_minus);
				oleDbCommand1.Parameters.Add("readyBudget", "N");
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("noteOrder", ll_noteNo.ToString());
			
				try 
				{
					oleDbCommand1.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					// A failed insert is shown but not rethrown, so later rows are still
					// attempted.
					MessageBox.Show(e.Message);
				}
				
				this.oleDbCommand1.Dispose();
			}

			oleDbConnection1.Close();
		}

		/// <summary>
		/// For each cash row not marked "Y", writes a noteData row and then every payment row of
		/// the same date into chargeTable with chargeGubun 6. Failed cash inserts are shown and
		/// failed fee inserts are ignored, and the loop carries on in both cases.
		/// </summary>
		private void saveCharge()
		{
			string ls_sqlSentence = "";
		
			if ( ((FormZalveNixMain)this.Owner.MdiParent).getVersionType() == "Demo" )
			{
				int ll_cnt = 0;
			
				if ( this.oleDbConnection1.State == ConnectionState.Closed )
				{
					oleDbConnection1.Open();
				}
				
				ls_sqlSentence = " select count(*) from noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence += "\twhere noteid = ?";
			
				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			
				try
				{
					ll_cnt = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch(Exception e)
				{
					string message = e.Message;
					ll_cnt = 0;
				}
			
				this.oleDbCommand1.Dispose();
				oleDbConnection1.Close();
			
				if ( ll_cnt > 20 )
				{
					MessageBox.Show("체험판에서는 현금 출납부 작성이 제한됩니다.\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.Close();
				}
			}
		
			if ( this.oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
		
			string ls_proof = "1";
			string ls_temp = "";
			int ll_pos = 0;
			int ll_len = 0;
			int ll_nextRow = 0;
			string ls_noteNo = "0";
			int ll_noteNo = 0;
		
			string ls_date = "";
			string ls_minus = "";
			string ls_dataType = "";
			string ls_printdate = "";
			string ls_cashTableNoteNo = "0";
		
			long ldb_money;
		
			double ldb_chargemoney;
			ldb_chargemoney = 6d;
			string ls_code = "411";
			string ls_date_year = "";

			for ( int i = 1; i < dw_cashNote.RowCount + 1; i++ )
			{
				// This is the complement of saveCashNote2: rows marked "Y" are skipped here.
				if ( dw_cashNote.GetItemString(i, "cashNote") == "Y" )
				{
					continue;
				}
				ls_date_year = dw_cashNote.GetItemString(i, "notedate");
				if ( Convert.ToInt32(ls_date_year.Substring(0,4)) < 2010 )
				{
					ls_code = "111";
				}

				ls_sqlSentence = " select ";
				ls_sqlSentence += "\t\tmax(noteNo) ";
				ls_sqlSentence += " from ";
				ls_sqlSentence += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence += "\twhere ";
				ls_sqlSentence += "\t\tnoteid = ?";

				this.oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			
				try
				{
					ls_noteNo = this.oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception e)
				{
					string message = e.Message;
					ls_noteNo = "0";
				}
				this.oleDbCommand1.Dispose();
			
				if ( ls_noteNo == "" ) { ls_noteNo = "0"; }
			
				ll_noteNo = Convert.ToInt32(ls_noteNo) + 1;
			
				ll_noteNo = ll_noteNo * 10;
			
				ls_sqlSentence = " select ";
				ls_sqlSentence +=  "\t\tproofno ";
				ls_sqlSentence +=  "\tfrom ";
				ls_sqlSentence +=  "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence +=  "\twhere ";
				ls_sqlSentence +=  "\t\tdataType = '1'";
				ls_sqlSentence +=  "\t\tand noteDateYear = ?";
				ls_sqlSentence +=  "\t\tand noteid = ?";
		
				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteDateYear", ls_date_year.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
		
				OleDbDataReader objResult = oleDbCommand1.ExecuteReader();
			
				int ll_proofnewer = 0;
				int ll_proofold = 0;
	
				ls_proof = "1";
			
				while(objResult.Read())
				{
					ls_temp = objResult.GetString(0);

					if ( ls_temp.Length > ls_proof.Length )
					{
						ls_proof = ls_temp;
					}
					else
					{
						try
						{
							ll_proofnewer = Convert.ToInt32(ls_temp);
							ll_proofold = Convert.ToInt32(ls_proof);

							if ( ll_proofnewer > ll_proofold )
							{
								ls_proof = ls_temp;
							}
						}
						catch(Exception)
						{
							if ( ls_temp.CompareTo(ls_proof) > 0 ) 
								ls_proof = ls_temp;
						}
					}
				}
			
				objResult.Close();
				this.oleDbCommand1.Dispose();

				if ( ls_proof.IndexOf("-") > 0 )
				{
					ll_len = ls_proof.Length;
					ll_pos = ls_proof.IndexOf("-");
					try
					{

						ll_nextRow = Convert.ToInt32(ls_proof.Substring(ll_pos + 1, ll_len - ll_pos -1));
					}
					catch(Exception)
					{
						MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					ll_nextRow = ll_nextRow + 1;

					ls_proof = DateTime.Now.Year.ToString().Substring(2,2);
					if ( DateTime.Now.Month < 10 )
					{
						ls_proof = ls_proof + "0" + DateTime.Now.Month.ToString();
					}
					else
					{
						ls_proof += DateTime.Now.Month;
					}
				
					ls_proof = ls_proof + "-" + ll_nextRow.ToString();
				}
				else
				{
					ll_nextRow = Convert.ToInt32(ls_proof) + 1;
					ls_proof = ll_nextRow.ToString();
				}

				ls_date = ls_date_year;

				ldb_money = Convert.ToInt64(dw_cashNote.GetItemDouble(i, "income"));
				ls_minus = "";
				ls_dataType = "";
				ls_printdate = "";
				if ( dw_cashNote.GetItemString(i, "minus") == "Y" )
				{
					ls_minus = "Y";
				} 
				else
				{
					ls_minus = "N";
				}
				if ( dw_cashNote.GetItemString(i, "minus") == "Y" )
				{
					ls_dataType = "1";
					ls_printdate = "반납 결의서";
				}
				else
				{
					ls_dataType = "1";
					ls_printdate = "수입 결의서";
				}
			
				ls_sqlSentence = " insert ";
				ls_sqlSentence += "\tinto noteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence += "\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
				ls_sqlSentence += "\tvalues ";
				ls_sqlSentence += "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);

				oleDbCommand1.Parameters.Add("noteDateYear", ls_date.Substring(0,4));
				oleDbCommand1.Parameters.Add("noteDateMonth", ls_date.Substring(4,2));
				oleDbCommand1.Parameters.Add("noteDateDay", ls_date.Substring(6,2));
				if ( dw_cashNote.GetItemString(i, "notememo").Trim() == "" )
				{
					oleDbCommand1.Parameters.Add("noteMemo", " ");
				} 
				else
				{
					oleDbCommand1.Parameters.Add("noteMemo", dw_cashNote.GetItemString(i, "notememo").Trim());
				}
				oleDbCommand1.Parameters.Add("sCode", ls_code);
				oleDbCommand1.Parameters.Add("proofNo", ls_proof);
				oleDbCommand1.Parameters.Add("noteMoney", ldb_money);
				oleDbCommand1.Parameters.Add("minus", ls_minus);
				oleDbCommand1.Parameters.Add("dataType", ls_dataType);
				oleDbCommand1.Parameters.Add("printDate", ls_printdate);

				ls_minus = "10";
				int ll_minus = Convert.ToInt32(ls_minus);
				oleDbCommand1.Parameters.Add("noteType", ll_minus);
				oleDbCommand1.Parameters.Add("readyBudget", "N");
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("noteOrder", ll_noteNo.ToString());
			
				try 
				{
					oleDbCommand1.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message);
				}
				
				this.oleDbCommand1.Dispose();

				ls_cashTableNoteNo = "0";
				ls_sqlSentence = " select ";
				ls_sqlSentence +=  "\t\tmax(noteNo) ";
				ls_sqlSentence +=  "\tfrom ";
				ls_sqlSentence +=  "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlSentence +=  "\twhere ";
				ls_sqlSentence +=  "\t\tnoteid = ?";
				
				oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				
				try
				{
					// As in saveData, max(noteNo) is read after the cash insert and written into
					// each matching fee row.
					ls_cashTableNoteNo =  this.oleDbCommand1.ExecuteScalar().ToString();
				}
				catch(Exception e)
				{
					string message = e.Message;
					ls_cashTableNoteNo = "0";
				}
				this.oleDbCommand1.Dispose();

				for ( int j = 1; j < dw_chargeNote.RowCount + 1; j++ )
				{
					// Payment rows are matched by the exact date string of the cash row.
					if ( ls_date == dw_chargeNote.GetItemString(j, "chdate") )
					{
						ls_sqlSentence = " insert ";
						ls_sqlSentence +=  "\t\tinto chargeTable" + FormZalveNixMain.is_postfix + " ";
						ls_sqlSentence +=  "\t\t(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, ";
						ls_sqlSentence +=  "\t\t chargeMoney, chargeMoneyText, cashTableNoteNo, ";
						ls_sqlSentence +=  "\t\t payClass, noteid, chargeMonth, chargeGubun) ";
						ls_sqlSentence +=  "\tvalues ";
						ls_sqlSentence +=  "\t\t(?, ?, ?, ?, ";
						ls_sqlSentence +=  "\t\t?, ?, ?, ?, ?, ?, ?) ";

						oleDbCommand1 = new OleDbCommand(ls_sqlSentence, this.oleDbConnection1);

						oleDbCommand1.Parameters.Add("childNo", dw_chargeNote.GetItemDouble(j, "childno"));
						oleDbCommand1.Parameters.Add("chargeDateYear", dw_chargeNote.GetItemString(j, "c_year"));
						oleDbCommand1.Parameters.Add("chargeDateMonth", dw_chargeNote.GetItemString(j, "c_month"));
						oleDbCommand1.Parameters.Add("chargeDateDay", ls_date.Substring(6,2));
						oleDbCommand1.Parameters.Add("chargeMoney", dw_chargeNote.GetItemDouble(j, "chmoney"));
						oleDbCommand1.Parameters.Add("chargeMoneyText", ls_date);
						oleDbCommand1.Parameters.Add("cashTableNoteNo", ls_cashTableNoteNo);
						oleDbCommand1.Parameters.Add("payClass", dw_chargeNote.GetItemString(j, "payClass"));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("chargeMonth", dw_chargeNote.GetItemString(j, "c_month"));
						oleDbCommand1.Parameters.Add("chargeGubun", ldb_chargemoney);
						try 
						{
							oleDbCommand1.ExecuteNonQuery();
						}
						catch(Exception e)
						{
							// A failed fee insert is dropped without a message, and the loop
							// continues with the next payment row.
							string message = e.Message;
						}

						this.oleDbCommand1.Dispose();
					}
				}
			}

			oleDbConnection1.Close();
		}

		private void checkBoxCommission_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The borderless form has no title bar button, so this label closes it.
		/// </summary>
		private void labelClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Also attached to label1, so dragging from that label moves the form as well.
		/// </summary>
		private void FormAddCashAuto_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The offset is the screen position minus the form's corner; for example a click at
			// screen X 250 on a form whose Left is 100 gives 150.
			ipt_mousePoint = new System.Drawing.Point(MousePosition.X - this.Left, MousePosition.Y - this.Top);
		}

		/// <summary>
		/// While the left button is held, the form follows the mouse and keeps the offset taken on
		/// mouse down.
		/// </summary>
		private void FormAddCashAuto_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				int x = MousePosition.X - ipt_mousePoint.X;
				int y = MousePosition.Y - ipt_mousePoint.Y;
				// Continuing the example, moving the mouse to X 400 places the form's Left at 250,
				// so the grabbed point stays under the cursor.
				this.SetDesktopLocation(x, y);
			}
		}
	}
}
