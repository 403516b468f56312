namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;

	/// <summary>
	/// Equipment ledger for the note in FormZalveNixMain.is_password. Its rows are read from and
	/// written to fixtureTable plus is_postfix.
	/// </summary>
	public class FormFixtureList : System.Windows.Forms.Form
	{
		/// <summary>
		/// True while the code itself fills dw_list or sets the sort combo; dw_list_ItemChanged,
		/// dw_list_ItemFocusChanged and comboBoxSort_SelectedIndexChanged return at once while it
		/// is set, so rows being loaded are not treated as user edits.
		/// </summary>
		private bool		ib_retrieve = false;
		/// <summary>
		/// Becomes true after a delete or save has written to the database and is never reset in
		/// this form; getSaveCheck hands it to whoever opened the form.
		/// </summary>
		private bool		ib_save = false;

		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.Button buttonPrint;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.ComboBox comboBoxGroup;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ComboBox comboBoxSort;
		private Sybase.DataWindow.DataWindowControl dw_print;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormFixtureList()
		{
			InitializeComponent();

			string path = Application.StartupPath;

			// The connection string is taken from the main form, so this form reads the same
			// database.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// The library is looked up beside the running executable, replacing the fixed path set
			// in InitializeComponent.
			dw_list.LibraryList = path + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_fixturelist";

			dw_print.LibraryList = path + "\\zalvenix.pbl";
			// dw_print gets its own print layout; buttonPrint_Click shares dw_list's rows into it
			// rather than loading any rows itself.
			dw_print.DataWindowObject = "dw_printFixtureList";

			// The group items must exist before an index can be selected on the next line.
			makeGroup();
			comboBoxGroup.SelectedIndex = 0;
		}

		// 그룹 콤보박스 만들기..
		private void makeGroup()
		{
			string sql = "";

			comboBoxGroup.Items.Clear();

			// The first two items are fixed, so index 0 always means all fixtures and index 1 is a
			// separator; readDw and saveNote rely on these positions.
			comboBoxGroup.Items.Add("모든 비품 출력");
			comboBoxGroup.Items.Add("--------------");

			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			sql = " select ";
			sql +=  "		gname ";
			sql += "	from ";
			sql +=  "		fixtureGroup" + FormZalveNixMain.is_postfix + " ";
			sql += "	where ";
			sql +=  "		noteid = ? ";
			sql += " order by ";
			sql +=  "		gname asc ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
			// OleDb binds each ? marker by the order in which parameters are added, not by their
			// names.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader dr = oleDbCommand1.ExecuteReader();
			while (dr.Read())
			{
				comboBoxGroup.Items.Add(dr.GetString(0));
			}
			dr.Close();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			// The second separator is added only when at least one group was read. With no groups
			// the list is all, separator, management (three items); with groups A and B it is all,
			// separator, A, B, separator, management (six items), so management is always the last
			// item.
			if (comboBoxGroup.Items.Count > 2)
			{
				comboBoxGroup.Items.Add("--------------");
			}
			comboBoxGroup.Items.Add("비품 그룹 관리");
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormFixtureList));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.comboBoxSort = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.comboBoxGroup = new System.Windows.Forms.ComboBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.dw_print = new Sybase.DataWindow.DataWindowControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_fixturelist";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(812, 440);
			this.dw_list.TabIndex = 4;
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// comboBoxSort
			// 
			this.comboBoxSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSort.Items.AddRange(new object[] {
															  "물품명 정렬",
															  "모델명 정렬",
															  "구입년월일 정렬",
															  "구입처 정렬",
															  "가격 정렬",
															  "구입수량 정렬",
															  "사용처 정렬",
															  "망실파손 년월일 정렬",
															  "현재량 정렬",
															  "관리자 정렬"});
			this.comboBoxSort.Location = new System.Drawing.Point(167, 8);
			this.comboBoxSort.Name = "comboBoxSort";
			this.comboBoxSort.Size = new System.Drawing.Size(144, 20);
			this.comboBoxSort.TabIndex = 10;
			this.comboBoxSort.SelectedIndexChanged += new System.EventHandler(this.comboBoxSort_SelectedIndexChanged);
			// 
			// button1
			// 
			this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Location = new System.Drawing.Point(651, 6);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(69, 22);
			this.button1.TabIndex = 9;
			this.button1.Text = "완전 삭제";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// comboBoxGroup
			// 
			this.comboBoxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGroup.Location = new System.Drawing.Point(7, 8);
			this.comboBoxGroup.Name = "comboBoxGroup";
			this.comboBoxGroup.Size = new System.Drawing.Size(160, 20);
			this.comboBoxGroup.TabIndex = 8;
			this.comboBoxGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroup_SelectedIndexChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAdd.Location = new System.Drawing.Point(488, 6);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(91, 22);
			this.buttonAdd.TabIndex = 6;
			this.buttonAdd.Text = "새 비품 추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(314, 7);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(59, 22);
			this.buttonPrint.TabIndex = 2;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonUpdate.Location = new System.Drawing.Point(723, 6);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(55, 22);
			this.buttonUpdate.TabIndex = 1;
			this.buttonUpdate.Text = "저장";
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDelete.Location = new System.Drawing.Point(582, 6);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(66, 22);
			this.buttonDelete.TabIndex = 0;
			this.buttonDelete.Text = "장부 삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// dw_print
			// 
			this.dw_print.DataWindowObject = "dw_fixturelist";
			this.dw_print.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_print.Location = new System.Drawing.Point(309, 169);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_print.Size = new System.Drawing.Size(272, 134);
			this.dw_print.TabIndex = 6;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.comboBoxGroup);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.buttonUpdate);
			this.panel1.Controls.Add(this.comboBoxSort);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(812, 38);
			this.panel1.TabIndex = 7;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 38);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(812, 440);
			this.panel2.TabIndex = 8;
			// 
			// FormFixtureList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(812, 478);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dw_print);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormFixtureList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "비품대장";
			this.Load += new System.EventHandler(this.FormFixtureList_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// 읽기
		private void readDw()
		{
			string sql = "";
			int iRow = 0;

			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
			
			// The query has no dataStatus condition, so rows marked D by buttonDelete_Click still
			// come back and show their status text.
			sql = " select ";
			sql += "		fixtureIndex, fixtureno, fixturename, fixturemodelno, buydate, buyfrom, buymoney, ";
			sql += "		buyamount, usespot, repairdate, nowamount, manager, dataStatus, dataStatusText  ";
			sql += " from ";
			sql +=  "		fixtureTable" + FormZalveNixMain.is_postfix + " ";
			sql += "	where ";
			sql +=  "		noteid = ? ";
			// Any selection other than index 0 adds a gname condition that uses the selected
			// item's text, and the matching parameter is added in the same order below.
			if (comboBoxGroup.SelectedIndex != 0)
			{
				sql +=  "		and gname = ? ";
			}
			sql += "	order by fixtureno asc ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			if (comboBoxGroup.SelectedIndex != 0)
			{
				oleDbCommand1.Parameters.Add("gname", comboBoxGroup.SelectedItem.ToString());
			}
			System.Data.OleDb.OleDbDataReader dr = oleDbCommand1.ExecuteReader();

			// The flag stays set across Reset and every SetItem call below, so the ItemChanged
			// logic never runs for loaded values.
			ib_retrieve = true;

			// Reset drops every row, including added rows that were never saved.
			dw_list.Reset();

			while (dr.Read())
			{
				// InsertRow(0) appends after the last row, so the list keeps the fixtureno order
				// from the query until sortList reorders it.
				iRow = dw_list.InsertRow(0);

				// Reader ordinals follow the select list; the numeric columns are read as Int32
				// and stored through SetItemDouble.
				dw_list.SetItemDouble(iRow, "fixtureIndex", dr.GetInt32(0));
				dw_list.SetItemString(iRow, "fixtureno", dr.GetString(1));
				dw_list.SetItemString(iRow, "fixturename", dr.GetString(2));
				dw_list.SetItemString(iRow, "fixturemodelno", dr.GetString(3));
				dw_list.SetItemString(iRow, "buydate", dr.GetString(4));
				dw_list.SetItemString(iRow, "buyfrom", dr.GetString(5));
				dw_list.SetItemDouble(iRow, "buymoney", dr.GetInt32(6));
				dw_list.SetItemDouble(iRow, "buyamount", dr.GetInt32(7));
				dw_list.SetItemString(iRow, "usespot", dr.GetString(8));
				dw_list.SetItemString(iRow, "repairdate", dr.GetString(9));
				dw_list.SetItemDouble(iRow, "nowamount", dr.GetInt32(10));
				dw_list.SetItemString(iRow, "manager", dr.GetString(11));
				dw_list.SetItemString(iRow, "dataStatus", dr.GetString(12));
				dw_list.SetItemString(iRow, "dataStatusText", dr.GetString(13));
			}
			dr.Close();
			oleDbCommand1.Dispose();

			ib_retrieve = false;

			oleDbConnection1.Close();

			if (dw_list.RowCount > 0)
			{
				sortList();
			}
		}

		// 장부 정렬
		private void sortList()
		{
			// AcceptText commits a value still being typed into the row before the rows are
			// counted and sorted.
			dw_list.AcceptText();

			if (dw_list.RowCount == 0)
			{
				return;
			}

			// The indexes follow the order of comboBoxSort's items, and each sort is ascending; an
			// index outside 0 to 9, such as -1 before any selection, leaves the previous sort spec
			// in place.
			if (comboBoxSort.SelectedIndex == 0)
			{
				dw_list.SetSort("fixturename a");
			}
			else if (comboBoxSort.SelectedIndex == 1)
			{
				dw_list.SetSort("fixturemodelno a");
			}
			else if (comboBoxSort.SelectedIndex == 2)
			{
				dw_list.SetSort("buydate a");
			}
			else if (comboBoxSort.SelectedIndex == 3)
			{
				dw_list.SetSort("buyfrom a");
			}
			else if (comboBoxSort.SelectedIndex == 4)
			{
				dw_list.SetSort("buymoney a");
			}
			else if (comboBoxSort.SelectedIndex == 5)
			{
				dw_list.SetSort("buyamount a");
			}
			else if (comboBoxSort.SelectedIndex == 6)
			{
				dw_list.SetSort("usespot a");
			}
			else if (comboBoxSort.SelectedIndex == 7)
			{
				dw_list.SetSort("repairdate a");
			}
			else if (comboBoxSort.SelectedIndex == 8)
			{
				dw_list.SetSort("nowamount a");
			}
			else if (comboBoxSort.SelectedIndex == 9)
			{
				dw_list.SetSort("manager a");
			}

			// An exception from Sort is swallowed, and the list keeps its previous order.
			try
			{
				dw_list.Sort();
			}
			catch (System.Exception)
			{
			}
		}

		// 폼 로드시
		private void FormFixtureList_Load(object sender, System.EventArgs e)
		{
			// The flag makes comboBoxSort_SelectedIndexChanged skip this programmatic selection;
			// readDw then loads and sorts the rows once.
			ib_retrieve = true;
			comboBoxSort.SelectedIndex = 0;
			ib_retrieve = false;

			readDw();
		}

		// DW List의 row가 변경될 때..
		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			if (ib_retrieve) return;

		}

		// 삭제버튼(장부삭제) 클릭시..
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			if (dw_list.RowCount == 0)
			{
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// A row added with buttonAdd_Click has never been stored, so it is only removed from
			// the list and no SQL runs.
			if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I")
			{
				if (MessageBox.Show("현재 작성중인 비품을 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					dw_list.DeleteRow(dw_list.CurrentRow);
					MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}

			string		sql = "";
			string		fixtureNo;
			string		fixtureName;
			double		temp;
			FormStatusText	popUp;
			string		currDate;

			temp = dw_list.GetItemDouble(dw_list.CurrentRow, "fixtureindex");
			temp.ToString();

			fixtureNo = dw_list.GetItemString(dw_list.CurrentRow, "fixtureNo");
			fixtureName = dw_list.GetItemString(dw_list.CurrentRow, "fixtureName");

			int		currRow = dw_list.CurrentRow;

			if (currRow < 1)
			{
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(MessageBox.Show("[" + fixtureNo + "] 번 자료 [" + fixtureName  + "] 비품을 정말 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			// A reason is required: if the dialog is closed without applying it, nothing is
			// changed.
			popUp = new FormStatusText("삭제 사유를 입력해주십시오");
			popUp.ShowDialog();
			if (!popUp.checkApplied()) return;

			// The date is built as year/MM/dd; for example, month 3 and day 5 give the suffix
			// /03/05.
			currDate = DateTime.Now.Year.ToString();
			if (DateTime.Now.Month < 10)
			{
				currDate = currDate + "/0" + DateTime.Now.Month.ToString();
			}
			else
			{
				currDate = currDate + "/" + DateTime.Now.Month.ToString();
			}
			if (DateTime.Now.Day < 10)
			{
				currDate = currDate + "/0" + DateTime.Now.Day.ToString();
			}
			else
			{
				currDate = currDate + "/" + DateTime.Now.Day.ToString();
			}


			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// This is a soft delete: the row stays in the table with dataStatus D and a text
			// holding the date and the reason.
			sql = " update ";
			sql +=  "		fixtureTable" + FormZalveNixMain.is_postfix + " ";
			sql += " set ";
			sql +=  "		dataStatus = 'D', ";
			sql +=  "		dataStatusText = ? ";
			sql += "	where ";
			// The fixtureIndex value is written into the SQL text from the double, while noteid is
			// bound as a parameter so that only this note's row matches.
			sql +=  "		fixtureIndex = ";
			temp = dw_list.GetItemDouble(dw_list.CurrentRow, "fixtureIndex");
			sql +=  temp.ToString();
			sql +=  "		and noteid = ? ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
			// The parameters are added in the order dataStatusText then noteid, to match the two ?
			// markers.
			oleDbCommand1.Parameters.Add("dataStatusText", "[삭제 (" + currDate + ") : " + popUp.getReason() + "]");
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// The reload shows the row again with its new D status, because readDw does not filter
			// on dataStatus.
			readDw();
			ib_save = true;
		}

		// 저장했는지 여부..
		public bool getSaveCheck()
		{
			// Reports whether any delete or save on this form reached the database.
			return ib_save;
		}

		// 컬럼 값이 바뀌었을 때의 체크..
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if (ib_retrieve) return;

			if (dw_list.GetItemString(e.RowNumber, "row_status") != "I")
			{
				if (e.ColumnName == "buymoney")
				{
					MessageBox.Show("가격을 정정시 정정 사유를 입력해주십시오.\r\n\r\n확인을 클릭하시면 정정 사유를 입력하는 메뉴가 나옵니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					FormStatusText popUp = new FormStatusText("정정 사유를 입력해주십시오");
					popUp.ShowDialog();
					if (!popUp.checkApplied())
					{
						MessageBox.Show("정정 사유 입력 취소로 현재 바뀐 가격을 원본으로 돌려놓습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						// Reject restores the old value, and the early return skips the row_status
						// update below, so a refused change does not mark the row for saving.
						e.Action = Sybase.DataWindow.ItemChangedAction.Reject;	// 원상으로 복원..
						return;
					}

					string	currDate = DateTime.Now.Year.ToString();
					if (DateTime.Now.Month < 10)
					{
						currDate = currDate + "/0" + DateTime.Now.Month.ToString();
					}
					else
					{
						currDate = currDate + "/" + DateTime.Now.Month.ToString();
					}
					if (DateTime.Now.Day < 10)
					{
						currDate = currDate + "/0" + DateTime.Now.Day.ToString();
					}
					else
					{
						currDate = currDate + "/" + DateTime.Now.Day.ToString();
					}

					// The status text is replaced, not appended, so only the latest correction
					// reason is kept until it is saved.
					dw_list.SetItemString(dw_list.CurrentRow, "dataStatus", "U");
					dw_list.SetItemString(dw_list.CurrentRow, "dataStatusText", "[정정 (" + currDate + ") : " + popUp.getReason() + "]");
				}


				if (e.ColumnName == "buyamount")
				{
					MessageBox.Show("구입 수량을 정정시 정정 사유를 입력해주십시오.\r\n\r\n확인을 클릭하시면 정정 사유를 입력하는 메뉴가 나옵니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					FormStatusText popUp = new FormStatusText("정정 사유를 입력해주십시오");
					popUp.ShowDialog();
					if (!popUp.checkApplied())
					{
						MessageBox.Show("현재 바뀐 구입 수량을 원본으로 돌려놓습니다..", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						e.Action = Sybase.DataWindow.ItemChangedAction.Reject;	// 원상으로 복원..
						return;
					}

					string	currDate = DateTime.Now.Year.ToString();
					if (DateTime.Now.Month < 10)
					{
						currDate = currDate + "/0" + DateTime.Now.Month.ToString();
					}
					else
					{
						currDate = currDate + "/" + DateTime.Now.Month.ToString();
					}
					if (DateTime.Now.Day < 10)
					{
						currDate = currDate + "/0" + DateTime.Now.Day.ToString();
					}
					else
					{
						currDate = currDate + "/" + DateTime.Now.Day.ToString();
					}

					dw_list.SetItemString(dw_list.CurrentRow, "dataStatus", "U");
					dw_list.SetItemString(dw_list.CurrentRow, "dataStatusText", "[정정 (" + currDate + ") : " + popUp.getReason() + "]");
				}
			}

			if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
			{
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
			}
		}

		// 저장버튼 클릭시..
		private void buttonUpdate_Click(object sender, System.EventArgs e)
		{
			saveNote();
		}


		// 자료 저장..
		private void saveNote()
		{
			string		sql = "";
			int		iRow;
			int		changeRowCount = 0;

			dw_list.AcceptText();

			// The first pass only checks, so a row with no fixturename stops the save before
			// anything is written; DataWindow rows are numbered from 1, hence the loop runs to
			// RowCount inclusive.
			for (int i=1; i<dw_list.RowCount+1; i++)
			{
				if (dw_list.GetItemString(i, "row_status") == "U" || dw_list.GetItemString(i, "row_status") == "I")
				{
					changeRowCount ++;

					if (dw_list.IsItemNull(i, "fixturename"))
					{
						MessageBox.Show("물품명을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}

			if (changeRowCount == 0)
			{
				MessageBox.Show("내용이 정정된 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// The second pass writes each marked row with its own command, in list order.
			for (iRow=1; iRow<dw_list.RowCount+1; iRow++)
			{
				if (dw_list.GetItemString(iRow, "row_status") == "I")
				{
					// fixtureIndex and dataStatus are left out of the insert. The readDw after the
					// save is what brings the new row's index into the list. The group is taken
					// from the combo's selected text when it names a group.
					sql = " insert into fixtureTable" + FormZalveNixMain.is_postfix + " ";
					sql +=  "		(fixtureno, fixturename, fixturemodelno, buydate, buyfrom, buymoney, ";
					sql +=  "		buyamount, usespot, repairdate, nowamount, manager, noteid, gname) ";
					sql += "	values ";
					sql += "		(?, ?, ?, ?, ?, ?, ";
					sql += "		?, ?, ?, ?, ?, ?, ?) ";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("fixtureno", dw_list.GetItemString(iRow, "fixtureno"));
					oleDbCommand1.Parameters.Add("fixturename", dw_list.GetItemString(iRow, "fixturename"));
					oleDbCommand1.Parameters.Add("fixturemodelno", dw_list.GetItemString(iRow, "fixturemodelno"));
					oleDbCommand1.Parameters.Add("buydate", dw_list.GetItemString(iRow, "buydate"));
					oleDbCommand1.Parameters.Add("buyfrom", dw_list.GetItemString(iRow, "buyfrom"));
					oleDbCommand1.Parameters.Add("buymoney", dw_list.GetItemDouble(iRow, "buymoney"));
					oleDbCommand1.Parameters.Add("buyamount", dw_list.GetItemDouble(iRow, "buyamount"));
					oleDbCommand1.Parameters.Add("usespot", dw_list.GetItemString(iRow, "usespot"));
					oleDbCommand1.Parameters.Add("repairdate", dw_list.GetItemString(iRow, "repairdate"));
					oleDbCommand1.Parameters.Add("nowamount", dw_list.GetItemDouble(iRow, "nowamount"));
					oleDbCommand1.Parameters.Add("manager", dw_list.GetItemString(iRow, "manager"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					// The group is stored only when the selection lies between the fixed first two
					// items and the last (management) item and is not a separator. With items all,
					// separator, A, B, separator, management, index 2 stores A, while index 0 or 4
					// stores an empty string.
					oleDbCommand1.Parameters.Add("gname", (comboBoxGroup.SelectedIndex > 1 && comboBoxGroup.SelectedIndex < comboBoxGroup.Items.Count - 1 && !comboBoxGroup.SelectedItem.ToString().StartsWith("-----")) ? comboBoxGroup.SelectedItem.ToString() : "");
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
				else if (dw_list.GetItemString(iRow, "row_status") == "U")
				{
					// This is a full update of the editable columns plus dataStatus and
					// dataStatusText as they stand in the row, so the reason set in
					// dw_list_ItemChanged is saved here.
					sql = " update ";
					sql +=  "		fixtureTable" + FormZalveNixMain.is_postfix + " ";
					sql += "	set ";
					sql +=  "		fixtureno = ?, ";
					sql +=  "		fixturename = ?, ";
					sql +=  "		fixturemodelno = ?, ";
					sql +=  "		buydate = ?, ";
					sql +=  "		buyfrom = ?, ";
					sql +=  "		buymoney = ?, ";
					sql +=  "		buyamount = ?, ";
					sql +=  "		usespot = ?, ";
					sql +=  "		repairdate = ?, ";
					sql +=  "		nowamount = ?, ";
					sql +=  "		manager = ?, ";
					sql +=  "		dataStatus = ?, ";
					sql +=  "		dataStatusText = ? ";
					sql +=  "	where ";
					// The thirteen set values come first, then fixtureIndex, then noteid, which is
					// the order the parameters are added below.
					sql +=  "		fixtureIndex = ? ";
					sql +=  "		and noteid = ? ";

					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
					oleDbCommand1.Parameters.Add("fixtureno", dw_list.GetItemString(iRow, "fixtureno"));
					oleDbCommand1.Parameters.Add("fixturename", dw_list.GetItemString(iRow, "fixturename"));
					oleDbCommand1.Parameters.Add("fixturemodelno", dw_list.GetItemString(iRow, "fixturemodelno"));
					oleDbCommand1.Parameters.Add("buydate", dw_list.GetItemString(iRow, "buydate"));
					oleDbCommand1.Parameters.Add("buyfrom", dw_list.GetItemString(iRow, "buyfrom"));
					oleDbCommand1.Parameters.Add("buymoney", dw_list.GetItemDouble(iRow, "buymoney"));
					oleDbCommand1.Parameters.Add("buyamount", dw_list.GetItemDouble(iRow, "buyamount"));
					oleDbCommand1.Parameters.Add("usespot", dw_list.GetItemString(iRow, "usespot"));
					oleDbCommand1.Parameters.Add("repairdate", dw_list.GetItemString(iRow, "repairdate"));
					oleDbCommand1.Parameters.Add("nowamount", dw_list.GetItemDouble(iRow, "nowamount"));
					oleDbCommand1.Parameters.Add("manager", dw_list.GetItemString(iRow, "manager"));
					oleDbCommand1.Parameters.Add("dataStatus", dw_list.GetItemString(iRow, "dataStatus"));
					oleDbCommand1.Parameters.Add("dataStatusText", dw_list.GetItemString(iRow, "dataStatusText"));
					oleDbCommand1.Parameters.Add("fixtureIndex", dw_list.GetItemDouble(iRow, "fixtureIndex"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}

			oleDbConnection1.Close();

			readDw();
			MessageBox.Show("정정된 내용을 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			ib_save = true;
		}

		// 프린트 버튼을 눌렀을 때..
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			if (dw_list.RowCount == 0)
			{
				MessageBox.Show("출력할 내용이 없습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// After ShareData, dw_print shows dw_list's rows in its own layout, in dw_list's
			// current sort.
			dw_list.ShareData(dw_print);
			dw_print.Modify("datawindow.zoom = '80'");

			// The separators, the all-fixtures item and the management item all print as every
			// fixture; any other selection prints its group name in the heading.
			if (comboBoxGroup.SelectedItem.ToString().StartsWith("-----") || comboBoxGroup.SelectedItem.ToString().StartsWith("모든 비품 출력") || comboBoxGroup.SelectedItem.ToString().StartsWith("비품 그룹 관리"))
			{
				dw_print.Modify("groupName.text = '그룹 : 모든 비품'");
			}
			else
			{
				dw_print.Modify("groupName.text = '그룹 : " + comboBoxGroup.SelectedItem.ToString() + "'");	
			}

			try
			{
				// A failure in the print dialog or in printing is caught and reported as a printer
				// problem.
				dw_print.PrintDialog();
			}
			catch (System.Exception)
			{
				MessageBox.Show("프린터 전원 또는 케이블 연결에 문제가 있습니다.\r\n\r\n프린터 상태를 확인해주십시오.", "확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		// 새 비품 추가	클릭시..
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// The date here has no slashes (yyyyMMdd); for example, month 3 and day 5 give the
			// suffix 0305.
			string		currDate = DateTime.Now.Year.ToString();

			if (DateTime.Now.Month < 10)
			{
				currDate = currDate + "0" + DateTime.Now.Month.ToString();
			}
			else
			{
				currDate = currDate + DateTime.Now.Month.ToString();
			}
			if (DateTime.Now.Day < 10)
			{
				currDate = currDate + "0" + DateTime.Now.Day.ToString();
			}
			else
			{
				currDate = currDate + DateTime.Now.Day.ToString();
			}

			dw_list.InsertRow(1);
			dw_list.SetItemString(1, "row_status", "I");
			dw_list.SetItemString(1, "buydate", currDate);

		}

		// 그룹 콤보박스에서 변경시..
		private void comboBoxGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int		lastItemCount = comboBoxGroup.Items.Count;

			// Picking a separator does nothing, and the selection stays on it.
			if (comboBoxGroup.SelectedItem.ToString().StartsWith("------")) return;

			// The last item is always group management, as makeGroup builds it.
			if (comboBoxGroup.SelectedIndex == lastItemCount - 1)	// 그룹 관리 팝업
			{
				FormFixtureGroup	popUp = new FormFixtureGroup();
				popUp.ShowDialog();
				if (popUp.checkSave())	// 저장했으면 그룹을 다시 불러서 보여줌.
				{
					makeGroup();
					// makeGroup cleared the items, so index 0 is selected again before the list is
					// reloaded for all fixtures.
					comboBoxGroup.SelectedIndex = 0;
				}
				else
				{
					// If nothing was saved in the group dialog, the list is not reloaded and the
					// selection stays on the management item.
					return;
				}
			}

			readDw();
		}

		// 완전 삭제 버튼..
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (dw_list.RowCount == 0)
			{
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// As in buttonDelete_Click, a row that was never stored is only removed from the list.
			if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I")
			{
				if (MessageBox.Show("현재 작성중인 비품을 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					dw_list.DeleteRow(dw_list.CurrentRow);
					MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}

			string		sql = "";
			string		fixtureNo;
			string		fixtureName;
			double		temp;

			temp = dw_list.GetItemDouble(dw_list.CurrentRow, "fixtureindex");
			temp.ToString();

			fixtureNo = dw_list.GetItemString(dw_list.CurrentRow, "fixtureNo");
			fixtureName = dw_list.GetItemString(dw_list.CurrentRow, "fixtureName");

			int		currRow = dw_list.CurrentRow;

			if (currRow < 1)
			{
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(MessageBox.Show("[" + fixtureNo + "] 번 자료 [" + fixtureName  + "] 비품을 정말 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}


			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// Unlike buttonDelete_Click, this removes the row from the table and asks for no
			// reason.
			sql = " delete from ";
			sql +=  "		fixtureTable" + FormZalveNixMain.is_postfix + " ";
			sql += "	where ";
			sql +=  "		fixtureIndex = ";
			temp = dw_list.GetItemDouble(dw_list.CurrentRow, "fixtureIndex");
			sql +=  temp.ToString();
			sql +=  "		and noteid = ? ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			readDw();
			ib_save = true;
		}

		private void comboBoxSort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ib_retrieve) return;
            
			// Only the order changes; no rows are read again.
			if (dw_list.RowCount > 0)
			{
				sortList();
			}
		}
	}
}
