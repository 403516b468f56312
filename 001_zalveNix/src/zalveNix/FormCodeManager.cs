/*
 * Lists and edits a three-level code hierarchy of lcode, mcode and scode rows from a codeTable
 * whose name ends with FormZalveNixMain.is_postfix, for one noteid and for whichever of two types
 * the combo box selects. readCode runs three queries on one shared OleDb connection and command:
 * the first two build parallel lookup lists from code to text, and the third fills the grid,
 * taking parent texts from those lists and dropping repeated header rows. Grid edits set
 * row_status to "U" through ItemChanged, except while ib_retrieve is set during loading.
 * buttonUpdate checks every flagged row before it writes anything, then issues UPDATEs only for
 * values that differ from their o_ copies, and reloads the grid. The delete and add buttons also
 * end in a reload or a FormAddCode window, and ib_save, read through checkSave, records that an
 * add was opened or a save finished.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace zalveNix
{
	public class FormCodeManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Grid holding one row per code; besides acode, lcode, mcode, scode, their texts and
		/// content, it has o_ columns that keep the loaded values and a row_status column used as
		/// the edit flag.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonModify;
		/// <summary>
		/// Opened on demand by each database method and closed again before it returns.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced by a new command for each statement, so addParameter always binds to the
		/// statement most recently built.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonUpdate;

		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// True while readCode fills the grid; dw_list_ItemChanged ignores changes while it is set.
		/// </summary>
		bool ib_retrieve = false;
		/// <summary>
		/// Set by buttonAdd_Click and after a successful save; nothing in this class resets it.
		/// </summary>
		bool ib_save = false;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormCodeManager()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string ls_path;
			ls_path = Application.StartupPath;
			// The connection string comes from FormZalveNixMain.is_cs.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// Replaces the designer's fixed library path with one in the program's startup folder,
			// and sets the DataWindow object without the is_postfix suffix that
			// InitializeComponent appended.
			dw_list.LibraryList = ls_path + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_codeTable";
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
		/// 디자이너 지원에 필요한 메소드입니다.
		/// 이 메소드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormCodeManager));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonModify = new System.Windows.Forms.Button();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_codeTable" + FormZalveNixMain.is_postfix + "";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(616, 438);
			this.dw_list.TabIndex = 1;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[] {
															  "세입 예산 과목",
															  "세출 예산 과목"});
			this.comboBoxType.Location = new System.Drawing.Point(8, 8);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(144, 20);
			this.comboBoxType.TabIndex = 2;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.BackColor = System.Drawing.SystemColors.Control;
			this.buttonAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAdd.ForeColor = System.Drawing.Color.Black;
			this.buttonAdd.Location = new System.Drawing.Point(296, 8);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.TabIndex = 3;
			this.buttonAdd.Text = "새로 추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonModify
			// 
			this.buttonModify.BackColor = System.Drawing.SystemColors.Control;
			this.buttonModify.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonModify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonModify.ForeColor = System.Drawing.Color.Black;
			this.buttonModify.Location = new System.Drawing.Point(376, 8);
			this.buttonModify.Name = "buttonModify";
			this.buttonModify.Size = new System.Drawing.Size(104, 23);
			this.buttonModify.TabIndex = 4;
			this.buttonModify.Text = "선택 과목 삭제";
			this.buttonModify.Click += new System.EventHandler(this.buttonModify_Click);
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.BackColor = System.Drawing.SystemColors.Control;
			this.buttonUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonUpdate.ForeColor = System.Drawing.Color.Black;
			this.buttonUpdate.Location = new System.Drawing.Point(488, 8);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(112, 23);
			this.buttonUpdate.TabIndex = 5;
			this.buttonUpdate.Text = "정정된 내용 저장";
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.comboBoxType);
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Controls.Add(this.buttonModify);
			this.panel1.Controls.Add(this.buttonUpdate);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(616, 40);
			this.panel1.TabIndex = 6;
			// 
			// FormCodeManager
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(616, 438);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dw_list);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCodeManager";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "관항목 코드 관리";
			this.Load += new System.EventHandler(this.FormCodeManager_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Keeps the form's vertical position, moves it to x = 20, and passes that Y to
		/// FormAddCode. For example, a form at (300, 150) moves to (20, 150) and FormAddCode
		/// receives 150. The add form is shown modeless with this form as owner.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			int li_pos_x;
			li_pos_x = this.Location.Y;
			
			this.Location = new Point(20, li_pos_x);
			FormAddCode lform_add = new FormAddCode(li_pos_x);
			lform_add.Owner = this;
			lform_add.Show();

			// Set as soon as the add window opens, before anything is saved.
			ib_save = true;
		}

		public bool checkSave()
		{
			return ib_save;
		}

		private void FormCodeManager_Load(object sender, System.EventArgs e)
		{
			// Changing SelectedIndex from its initial -1 raises SelectedIndexChanged, which
			// already calls readCode; the next line then loads the same data again.
			this.comboBoxType.SelectedIndex = 0;
			this.readCode();
		}

		public void setComboType(int ai_index)
		{
			// Assigning only on a real change means readCode runs through SelectedIndexChanged
			// only when the type actually switches.
			if(ai_index != this.comboBoxType.SelectedIndex) {
				this.comboBoxType.SelectedIndex = ai_index;
			}
		}

		/// <summary>
		/// OleDb binds "?" placeholders by position, so callers must add values in the order the
		/// placeholders appear in the SQL. A null value is bound as an empty string.
		/// </summary>
		private void addParameter(string as_value)
		{
			this.oleDbCommand1.Parameters.AddWithValue("?", as_value == null ? "" : as_value);
		}

		public void readCode()
		{
			string ls_sql = "";
			string ls_code = "";
			string ls_temp = "";
			int li_new_row = 0;
			int li_index;
			
			// The connection may already be open when another method calls in; it is closed at the
			// end of this method.
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				this.oleDbConnection1.Open();
			}

			// Parallel lists: index i of larrl_acode is the code whose text is at index i of
			// larrl_text. LCode pairs are added first, then MCode pairs, and IndexOf returns the
			// first match.
			ArrayList larrl_acode = new ArrayList();
			ArrayList larrl_text = new ArrayList();

			ls_sql = " select ";
			ls_sql = ls_sql + "		LCode, LCodeText ";
			ls_sql = ls_sql + " from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = ? and ";
			ls_sql = ls_sql + "		c_year = '2012' and ";
			// These ACode bounds are string literals, so the range follows text order rather than
			// numeric order.
			if(this.comboBoxType.SelectedIndex == 0) {
				ls_sql = ls_sql + "		ACode between '100' and '199' ";
			} else {
				ls_sql = ls_sql + "		ACode between '2000' and '2999' ";
			}
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
			this.addParameter(FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader lReader = this.oleDbCommand1.ExecuteReader();

			while (lReader.Read()) {
				// Rows with a blank text are skipped, so their code later looks up as missing and
				// is shown with the placeholder text.
				if(lReader.GetString(1).Trim().Length > 0) {
					larrl_acode.Add(lReader.GetString(0));
					larrl_text.Add(lReader.GetString(1));
				}
			}
			lReader.Close();
			this.oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql = ls_sql + "		MCode, MCodeText ";
			ls_sql = ls_sql + " from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = ? and ";
			ls_sql = ls_sql + "		c_year = '2012' and ";
			// The second query excludes MCode '999' and limits ACode to a different string range
			// for each type.
			ls_sql = ls_sql + "		MCode <> '999' ";
			if(this.comboBoxType.SelectedIndex == 0) {
				ls_sql = ls_sql + "		and ACode between '10000' and '19999'";
			} else {
				ls_sql = ls_sql + "		and ACode between '2000000' and '2999999'";
			}
			
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
			this.addParameter(FormZalveNixMain.is_password);
			lReader = this.oleDbCommand1.ExecuteReader();

			while (lReader.Read()) {
				if(lReader.GetString(1).Trim().Length > 0) {
					larrl_acode.Add(lReader.GetString(0));
					larrl_text.Add(lReader.GetString(1));
				}

			}
			lReader.Close();
			this.oleDbCommand1.Dispose();

			// The third query loads every row of the selected type. Sorting by LCode, MCode and
			// SCode keeps rows with the same codes next to each other, which the collapse step
			// below relies on.
			ls_sql = " select ";
			ls_sql = ls_sql + "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
			ls_sql = ls_sql + " from ";
			ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		noteid = ? and ";
			ls_sql = ls_sql + "		c_year = '2012' and ";
			if(this.comboBoxType.SelectedIndex == 0) {
				ls_sql = ls_sql + "		type = '1' ";
			} else {
				ls_sql = ls_sql + "		type = '2' ";
			}
			ls_sql = ls_sql + "	order by LCode asc, MCode asc, SCode asc ";
			
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
			// The single parameter binds the noteid placeholder, the same way as in the first two
			// queries.
			this.addParameter(FormZalveNixMain.is_password);
			lReader = this.oleDbCommand1.ExecuteReader();

			this.ib_retrieve = true;
			// Clears all rows before refilling.
			this.dw_list.Reset();
			while (lReader.Read()) {
				// InsertRow(0) appends a row at the end and returns its 1-based row number.
				li_new_row = this.dw_list.InsertRow(0);
				
				this.dw_list.SetItemString(li_new_row, "acode", lReader.GetString(0));
				this.dw_list.SetItemString(li_new_row, "lcode", lReader.GetString(1));
				// The o_ copies keep the loaded values so buttonUpdate can detect renames and
				// write only what changed.
				this.dw_list.SetItemString(li_new_row, "o_lcode", lReader.GetString(1));
				ls_code = lReader.GetString(1);
				li_index = larrl_acode.IndexOf(ls_code);
				// An lcode missing from the lookup (its 관 row deleted) gives IndexOf -1, and the
				// throw is turned into the "내용없음" placeholder text, as for the mcode below.
				try {
					ls_temp = larrl_text[li_index].ToString();
				} catch (Exception e) {
					e.Message.ToString();
					ls_temp = "내용없음";
				}
				this.dw_list.SetItemString(li_new_row, "lcodetext", ls_temp);
				this.dw_list.SetItemString(li_new_row, "o_lcodetext", ls_temp);
				// The acode length chooses how many levels a row shows. Lengths 5 and 7 fill mcode
				// and its text. Lengths 8 and 10 also fill scode, scodetext and content. Any other
				// length leaves mcode and scode null.
				if(lReader.GetString(0).Length == 7 || lReader.GetString(0).Length == 5) {
					this.dw_list.SetItemString(li_new_row, "mcode", lReader.GetString(3));
					this.dw_list.SetItemString(li_new_row, "o_mcode", lReader.GetString(3));
					ls_code = lReader.GetString(3);
					li_index = larrl_acode.IndexOf(ls_code);
					try {
						ls_temp = larrl_text[li_index].ToString();
					} catch (Exception e) {
						e.Message.ToString();
						ls_temp = "내용없음";
					}
					this.dw_list.SetItemString(li_new_row, "mcodetext", ls_temp);
					this.dw_list.SetItemString(li_new_row, "o_mcodetext", ls_temp);
				}
				// scodetext comes straight from the reader, not from the lookup lists, and content
				// gets no o_ copy.
				if(lReader.GetString(0).Length == 10 || lReader.GetString(0).Length == 8) {
					ls_code = lReader.GetString(3);
					li_index = larrl_acode.IndexOf(ls_code);
					try {
						ls_temp = larrl_text[li_index].ToString();
					} catch (Exception e) {
						e.Message.ToString();
						ls_temp = "내용없음";
					}
					this.dw_list.SetItemString(li_new_row, "mcode", lReader.GetString(3));
					this.dw_list.SetItemString(li_new_row, "o_mcode", lReader.GetString(3));
					this.dw_list.SetItemString(li_new_row, "mcodetext", ls_temp);
					this.dw_list.SetItemString(li_new_row, "o_mcodetext", ls_temp);
					this.dw_list.SetItemString(li_new_row, "scode", lReader.GetString(5));
					this.dw_list.SetItemString(li_new_row, "o_scode", lReader.GetString(5));
					this.dw_list.SetItemString(li_new_row, "scodetext", lReader.GetString(6));
					this.dw_list.SetItemString(li_new_row, "o_scodetext", lReader.GetString(6));
					this.dw_list.SetItemString(li_new_row, "content", lReader.GetString(7));
				}
				// Collapse step: it applies only to rows after the first, so row - 1 exists, and
				// only to rows whose acode is not 8 or 10 characters and whose lcode matches the
				// previous row. Such a row is deleted if it has no mcode, or if its mcode also
				// matches the previous row and it has no scode. For example, a new row 3 with
				// lcode "11", mcode "1101" and null scode, following a row 2 with the same lcode
				// and mcode, is removed.
				if(li_new_row > 1 && 
					this.dw_list.GetItemString(li_new_row, "acode").Length != 10 && 
					this.dw_list.GetItemString(li_new_row, "acode").Length != 8 &&
					this.dw_list.GetItemString(li_new_row - 1, "lcode") == this.dw_list.GetItemString(li_new_row, "lcode")) { 
					if(this.dw_list.IsItemNull(li_new_row, "mcode")) {
						this.dw_list.DeleteRow(li_new_row);	
					} else {
						if(!this.dw_list.IsItemNull(li_new_row, "mcode") &&
							this.dw_list.GetItemString(li_new_row - 1, "mcode") == this.dw_list.GetItemString(li_new_row, "mcode") &&
							this.dw_list.IsItemNull(li_new_row, "scode")) {
							this.dw_list.DeleteRow(li_new_row);
						}
					}
				}
			}
			// Loading is finished; clear the flag so user edits mark rows again.
			this.ib_retrieve = false;
			lReader.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}

		private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.readCode();
		}

		/// <summary>
		/// Builds the confirmation label from the current row's texts joined with " → ". Only the
		/// mcode and scode parts are checked for null.
		/// </summary>
		private void buttonModify_Click(object sender, System.EventArgs e)
		{
			string ls_sql;
			string ls_text;
            int li_curr_row;

			li_curr_row = this.dw_list.CurrentRow;
			ls_text = this.dw_list.GetItemString(li_curr_row, "lcodetext");
			if(!this.dw_list.IsItemNull(li_curr_row, "mcodetext")) {
				ls_text = ls_text + " → " + this.dw_list.GetItemString(li_curr_row, "mcodetext");
			}
			if(!this.dw_list.IsItemNull(li_curr_row, "scodetext")) {
				ls_text = ls_text + " → " + this.dw_list.GetItemString(li_curr_row, "scodetext");
			}

			// Choosing No returns before the connection is opened.
			if(MessageBox.Show("[" + ls_text + "] 코드를 정말로 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return;
			}
			
			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				this.oleDbConnection1.Open();
			}

			// Deletes only rows whose ACode equals the current row's acode; rows with other acodes
			// are not touched by this statement.
			ls_sql = " delete ";
			ls_sql = ls_sql + "		from codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + " where ";
			ls_sql = ls_sql + "		noteid = ? and ";
			ls_sql = ls_sql + "		c_year = '2012' and ";
			ls_sql = ls_sql + "		ACode = ?";
			
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
			// The parameter order matches the placeholders: the noteid value first, then the
			// acode.
			this.addParameter(FormZalveNixMain.is_password);
			this.addParameter(this.dw_list.GetItemString(li_curr_row, "acode"));
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();
			
			this.oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			
			// Reloading rebuilds the grid, so the deleted row and any row_status flags are gone.
			this.readCode();
		}

		/// <summary>
		/// Works in two passes. The first pass checks every flagged row and returns before the
		/// connection opens if any check fails, so a save is never partly applied on validation
		/// errors. The second pass issues the UPDATEs.
		/// </summary>
		private void buttonUpdate_Click(object sender, System.EventArgs e)
		{
			string ls_sql;
			int li_curr_row;
			int li_type;

			li_curr_row = this.dw_list.CurrentRow;
			// Combo index 0 or 1 becomes type '1' or '2', the same values readCode filters on. The
			// digit is concatenated into each UPDATE as a literal.
			li_type = this.comboBoxType.SelectedIndex + 1;

			// Pushes the value still being typed into the row buffer, so the last edit is checked
			// and saved.
			this.dw_list.AcceptText();

			// DataWindow rows are 1-based, so the loop runs from 1 to RowCount inclusive.
			for (int i = 1;i < this.dw_list.RowCount + 1;i++) {
				if(this.dw_list.GetItemString(i, "row_status") == "U") {
					if(!this.dw_list.IsItemNull(i, "lcodetext")) {
						if(this.dw_list.GetItemString(i, "lcodetext").Trim() == "") {
							MessageBox.Show("'관' 이름을 입력하지 않은 내용이 있습니다.\r\n\r\n확인후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					if(!this.dw_list.IsItemNull(i, "mcodetext")) {
						if(this.dw_list.GetItemString(i, "mcodetext").Trim() == "") {
							MessageBox.Show("'항' 이름을 입력하지 않은 내용이 있습니다.\r\n\r\n확인후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					if(!this.dw_list.IsItemNull(i, "scodetext")) {
						if(this.dw_list.GetItemString(i, "scodetext").Trim() == "") {
							MessageBox.Show("'목' 이름을 입력하지 않은 내용이 있습니다.\r\n\r\n확인후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}

					// A row with mcodetext but no o_mcode got a new level by typing, not from the
					// database. Such rows are rejected, and new entries must be made through
					// FormAddCode.
					if(!this.dw_list.IsItemNull(i, "mcodetext") && this.dw_list.IsItemNull(i, "o_mcode")) {
						MessageBox.Show("새로운 '항' 추가는 [새로 추가] 버튼을 클릭후 작성해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					
					if(!this.dw_list.IsItemNull(i, "scodetext") && this.dw_list.IsItemNull(i, "o_scode")) {
						MessageBox.Show("새로운 '목' 추가는 [새로 추가] 버튼을 클릭후 작성해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}

			if(this.oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				this.oleDbConnection1.Open();
			}

			for (int i = 1;i < this.dw_list.RowCount + 1;i++) {
				if(this.dw_list.GetItemString(i, "row_status") == "U") {
					if(!this.dw_list.IsItemNull(i, "lcodetext")) {
						// Renaming a code updates every row of this note and type that carries
						// the old code, so the children under it follow.
						if(this.dw_list.GetItemString(i, "o_lcode") != this.dw_list.GetItemString(i, "lcode")) {
							ls_sql = " update ";
							ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " set ";
							ls_sql = ls_sql + "		lcode = ? ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteid = ? and ";
							ls_sql = ls_sql + "		c_year = '2012' and ";
							ls_sql = ls_sql + "		lcode = ?";
							ls_sql = ls_sql + "		and type = '" + li_type.ToString() + "'";
							this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
							// The parameter order matches the placeholders: new code, noteid
							// value, old code.
							this.addParameter(this.dw_list.GetItemString(i, "lcode"));
							this.addParameter(FormZalveNixMain.is_password);
							this.addParameter(this.dw_list.GetItemString(i, "o_lcode"));
							this.oleDbCommand1.ExecuteNonQuery();
							this.oleDbCommand1.Dispose();
						}
						// This update matches on the new lcode, so it must run after the rename
						// above. For example, if lcode goes from "11" to "12" and its text also
						// changes, the first UPDATE moves the rows to "12" and this one then finds
						// them there.
						if(this.dw_list.GetItemString(i, "o_lcodetext") != this.dw_list.GetItemString(i, "lcodetext")) {
							ls_sql = " update ";
							ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " set ";
							ls_sql = ls_sql + "		lcodetext = ? ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteid = ? and ";
							ls_sql = ls_sql + "		c_year = '2012' and ";
							ls_sql = ls_sql + "		lcode = ?";
							ls_sql = ls_sql + "		and type = '" + li_type.ToString() + "'";
							this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
							this.addParameter(this.dw_list.GetItemString(i, "lcodetext"));
							this.addParameter(FormZalveNixMain.is_password);
							this.addParameter(this.dw_list.GetItemString(i, "lcode"));
							this.oleDbCommand1.ExecuteNonQuery();
							this.oleDbCommand1.Dispose();
						}
					}
					if(!this.dw_list.IsItemNull(i, "mcodetext")) {
						// mcode renames match on mcode and type only, not lcode, so every row of
						// this type carrying the old mcode changes.
						if(this.dw_list.GetItemString(i, "o_mcode") != this.dw_list.GetItemString(i, "mcode")) {
							ls_sql = " update ";
							ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " set ";
							ls_sql = ls_sql + "		mcode = ? ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteid = ? and ";
							ls_sql = ls_sql + "		c_year = '2012' and ";
							ls_sql = ls_sql + "		mcode = ?";
							ls_sql = ls_sql + "		and type = '" + li_type.ToString() + "'";
							this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
							this.addParameter(this.dw_list.GetItemString(i, "mcode"));
							this.addParameter(FormZalveNixMain.is_password);
							this.addParameter(this.dw_list.GetItemString(i, "o_mcode"));
							this.oleDbCommand1.ExecuteNonQuery();
							this.oleDbCommand1.Dispose();
						}
						if(this.dw_list.GetItemString(i, "o_mcodetext") != this.dw_list.GetItemString(i, "mcodetext")) {
							ls_sql = " update ";
							ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " set ";
							ls_sql = ls_sql + "		mcodetext = ? ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteid = ? and ";
							ls_sql = ls_sql + "		c_year = '2012' and ";
							ls_sql = ls_sql + "		mcode = ?";
							ls_sql = ls_sql + "		and type = '" + li_type.ToString() + "'";
							this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
							this.addParameter(this.dw_list.GetItemString(i, "mcodetext"));
							this.addParameter(FormZalveNixMain.is_password);
							this.addParameter(this.dw_list.GetItemString(i, "mcode"));
							this.oleDbCommand1.ExecuteNonQuery();
							this.oleDbCommand1.Dispose();
						}
					}
					if(!this.dw_list.IsItemNull(i, "scodetext")) {
						// scode changes likewise match on scode and type only.
						if(this.dw_list.GetItemString(i, "o_scode") != this.dw_list.GetItemString(i, "scode")) {
							ls_sql = " update ";
							ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " set ";
							ls_sql = ls_sql + "		scode = ? ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteid = ? and ";
							ls_sql = ls_sql + "		c_year = '2012' and ";
							ls_sql = ls_sql + "		scode = ?";
							ls_sql = ls_sql + "		and type = '" + li_type.ToString() + "'";
							this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
							this.addParameter(this.dw_list.GetItemString(i, "scode"));
							this.addParameter(FormZalveNixMain.is_password);
							this.addParameter(this.dw_list.GetItemString(i, "o_scode"));
							this.oleDbCommand1.ExecuteNonQuery();
							this.oleDbCommand1.Dispose();
						}
						if(this.dw_list.GetItemString(i, "o_scodetext") != this.dw_list.GetItemString(i, "scodetext")) {
							ls_sql = " update ";
							ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
							ls_sql = ls_sql + " set ";
							ls_sql = ls_sql + "		scodetext = ? ";
							ls_sql = ls_sql + " where ";
							ls_sql = ls_sql + "		noteid = ? and ";
							ls_sql = ls_sql + "		c_year = '2012' and ";
							ls_sql = ls_sql + "		scode = ?";
							ls_sql = ls_sql + "		and type = '" + li_type.ToString() + "'";
							this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
							this.addParameter(this.dw_list.GetItemString(i, "scodetext"));
							this.addParameter(FormZalveNixMain.is_password);
							this.addParameter(this.dw_list.GetItemString(i, "scode"));
							this.oleDbCommand1.ExecuteNonQuery();
							this.oleDbCommand1.Dispose();
						}
						// content is written for every flagged row that has scodetext, whether or
						// not it changed. It matches on acode without the type filter.
						ls_sql = " update ";
						ls_sql = ls_sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
						ls_sql = ls_sql + " set ";
						ls_sql = ls_sql + "		content = ? ";
						ls_sql = ls_sql + " where ";
						ls_sql = ls_sql + "		noteid = ? and ";
						ls_sql = ls_sql + "		c_year = '2012' and ";
						ls_sql = ls_sql + "		acode = ?";
						this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
						this.addParameter(this.dw_list.GetItemString(i, "content"));
						this.addParameter(FormZalveNixMain.is_password);
						this.addParameter(this.dw_list.GetItemString(i, "acode"));
						this.oleDbCommand1.ExecuteNonQuery();
						this.oleDbCommand1.Dispose();
					}
				}
			}

			this.oleDbConnection1.Close();

			// Marked only after the whole update pass has finished.
			ib_save = true;
			MessageBox.Show("내용을 정정하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// The reload clears every row_status flag and refreshes the o_ copies from the
			// database.
			this.readCode();
		}

		/// <summary>
		/// Marks the grid's current row, not a row taken from the event arguments. Any real change
		/// sets "U", so buttonUpdate later compares each value with its o_ copy.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if(this.ib_retrieve) {
				return;
			}
			dw_list.SetItemString(this.dw_list.CurrentRow, "row_status", "U");
		}
	}
}
