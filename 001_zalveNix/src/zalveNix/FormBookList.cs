/*
 * Shows one note's books in an editable DataWindow grid and writes every change straight to an OLE
 * DB database. The group combo box, filled by makeGroup, picks which rows readDw loads, and the
 * sort combo box re-sorts them through sortList. Grid rows carry a row_status column: ItemChanged
 * and buttonAdd_Click set it, and saveNote uses it to choose between INSERT and UPDATE. The two
 * delete buttons, Save, and the group dialog all reload the grid through readDw, which discards
 * any other unsaved edits. The ib_retrieve flag mutes the grid and sort handlers during
 * programmatic changes, and ib_save records that the database was changed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sybase.DataWindow;

namespace zalveNix
{
	/// <summary>
	/// FormBookList에 대한 요약 설명입니다.
	/// </summary>
	public class FormBookList : System.Windows.Forms.Form
	{
		private Sybase.DataWindow.DataWindowControl dw_list;

		/// <summary>
		/// True while code changes the grid or the sort selection, so that ItemChanged,
		/// ItemFocusChanged, comboBoxSort_SelectedIndexChanged and sortList return early.
		/// </summary>
		bool ib_retrieve	= false;
		/// <summary>
		/// Set only after a database write succeeds (soft delete, hard delete or save), and exposed
		/// through getSaveCheck.
		/// </summary>
		bool ib_save			= false;

		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.Button buttonPrint;
		/// <summary>
		/// One connection for the whole form; each operation opens it if it is closed and closes it
		/// when done.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced by a new command for each statement and disposed after use.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.ComboBox comboBoxGroup;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ComboBox comboBoxSort;
		/// <summary>
		/// Second DataWindow that is only used for printing; buttonPrint_Click points it at
		/// dw_list's rows.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_print;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Repoints both DataWindows at the library beside the executable, replacing the designer's
		/// fixed path, and takes the connection string from FormZalveNixMain.is_cs.
		/// </summary>
		public FormBookList()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// 데이타윈도 컨트롤의 커넥션 좌표.
			string initDir	=	System.Windows.Forms.Application.StartupPath; // 프로젝트 시작　경로 //
			// 데이터 윈도우 컨트롤 초기화 //
			oleDbConnection1.ConnectionString	=	FormZalveNixMain.is_cs;

			// 데이타 윈도우.
			dw_list.LibraryList	=	initDir		+ "\\" + "zalvenix.pbl";
			dw_list.DataWindowObject		=	"dw_bookList";

			dw_print.LibraryList	=	initDir		+ "\\" + "zalvenix.pbl";
			dw_print.DataWindowObject		=	"dw_printbookList";

			// The group items must exist before index 0 is selected; selecting it raises
			// comboBoxGroup_SelectedIndexChanged, which runs readDw.
			makeGroup();
			comboBoxGroup.SelectedIndex		=	0;
		}

		// 그룹 리스트 만들기.
		private void makeGroup()
		{
			string	ls_sql	=	"";

			// Builds the list in this order: index 0 is all books, index 1 is a separator, then
			// group names A to Z, then another separator only when there are groups, then the
			// group-management item last. With groups A and B there are 6 items and management is
			// at index 5.
			comboBoxGroup.Items.Clear();
			comboBoxGroup.Items.Add("모든 도서 출력");
			comboBoxGroup.Items.Add("--------------");

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			
			ls_sql	=	" select ";
			ls_sql	=	ls_sql + "\t\tgname ";
			ls_sql	=	ls_sql + "\tfrom ";
			// FormZalveNixMain.is_postfix is appended to every table name in this form, so all
			// queries hit the same suffixed tables.
			ls_sql	=	ls_sql + "\t\tbookGroup" + FormZalveNixMain.is_postfix + " ";
			ls_sql	=	ls_sql + "\twhere ";
			ls_sql	=	ls_sql + "\t\tnoteid = ?";
			ls_sql	=	ls_sql + " order by ";
			ls_sql	=	ls_sql + "\t\tgname asc ";

			oleDbCommand1	=	new	System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1);
			// OLE DB binds ? placeholders by position, so the order of Parameters.Add calls must
			// match the order of the ? marks, whatever names are given.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader idr	=	oleDbCommand1.ExecuteReader();

			while ( idr.Read())
			{
				comboBoxGroup.Items.Add(idr.GetString(0));
			}
			idr.Close();
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();

			// More than 2 items means at least one group name was read.
			if ( comboBoxGroup.Items.Count > 2 )
			{
				comboBoxGroup.Items.Add("--------------");
			}
			// comboBoxGroup_SelectedIndexChanged finds this item as the one at Items.Count - 1.
			comboBoxGroup.Items.Add("도서 그룹 관리");
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormBookList));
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
			this.dw_list.Size = new System.Drawing.Size(812, 443);
			this.dw_list.TabIndex = 4;
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// comboBoxSort
			// 
			this.comboBoxSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSort.Items.AddRange(new object[] {
																										"도서명 정렬",
																										"저자 정렬",
																										"출판사 정렬",
																										"출판일자 정렬",
																										"구입가격 정렬",
																										"구입일자 정렬",
																										"보관장소 정렬"});
			this.comboBoxSort.Location = new System.Drawing.Point(169, 7);
			this.comboBoxSort.Name = "comboBoxSort";
			this.comboBoxSort.Size = new System.Drawing.Size(160, 20);
			this.comboBoxSort.TabIndex = 10;
			this.comboBoxSort.SelectedIndexChanged += new System.EventHandler(this.comboBoxSort_SelectedIndexChanged);
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Location = new System.Drawing.Point(651, 5);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(69, 22);
			this.button1.TabIndex = 9;
			this.button1.Text = "완전 삭제";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// comboBoxGroup
			// 
			this.comboBoxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGroup.Location = new System.Drawing.Point(7, 7);
			this.comboBoxGroup.Name = "comboBoxGroup";
			this.comboBoxGroup.Size = new System.Drawing.Size(160, 20);
			this.comboBoxGroup.TabIndex = 8;
			this.comboBoxGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroup_SelectedIndexChanged);
			// 
			// buttonAdd
			// 
			this.buttonAdd.FlatStyle =  System.Windows.Forms.FlatStyle.Popup;
			this.buttonAdd.Location = new System.Drawing.Point(488, 5);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(91, 22);
			this.buttonAdd.TabIndex = 6;
			this.buttonAdd.Text = "도서 추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle =  System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(332, 5);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(65, 22);
			this.buttonPrint.TabIndex = 2;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.FlatStyle =  System.Windows.Forms.FlatStyle.Popup;
			this.buttonUpdate.Location = new System.Drawing.Point(723, 5);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(55, 22);
			this.buttonUpdate.TabIndex = 1;
			this.buttonUpdate.Text = "저장";
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle =  System.Windows.Forms.FlatStyle.Popup;
			this.buttonDelete.Location = new System.Drawing.Point(582, 5);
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
			this.dw_print.Location = new System.Drawing.Point(274, 140);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_print.Size = new System.Drawing.Size(429, 271);
			this.dw_print.TabIndex = 6;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.buttonUpdate);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.comboBoxSort);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.comboBoxGroup);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(812, 35);
			this.panel1.TabIndex = 7;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 35);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(812, 443);
			this.panel2.TabIndex = 8;
			// 
			// FormBookList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(812, 478);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dw_print);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormBookList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "도서관리대장";
			this.Load += new System.EventHandler(this.FormFixtureList_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reloads the grid from bookList for the current note. When a group is selected, the rows
		/// are limited to that group's gindex, and the result is sorted with the chosen criteria.
		/// </summary>
		private void readDw()
		{
			// 데이타원도 재조회 //
			string	ls_sql	=	"";
			int		li_insertRow	=	0;
			int		li_gindex		=	0;

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}

			// Index 0 lists all books, so no group lookup is needed; any other index is a group
			// name, because the handler filters out separators and the management item first.
			if ( comboBoxGroup.SelectedIndex != 0 )
			{
				ls_sql	=	" select ";
				ls_sql	=	ls_sql + "\t\tgindex ";
				ls_sql	=	ls_sql + "\tfrom ";
				ls_sql	=	ls_sql + "\t\tbookGroup" + FormZalveNixMain.is_postfix + " ";
				ls_sql	=	ls_sql + "\twhere ";
				ls_sql	=	ls_sql + "\t\tgname = ?";
				ls_sql	=	ls_sql + "\t\tand noteid = ?";

				oleDbCommand1	=	new	System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.Add("gname", comboBoxGroup.SelectedItem.ToString());
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try
				{
					// When no group matches, ExecuteScalar returns null and ToString throws; the
					// catch sets gindex 0, which drops the group filter and lists every book.
					li_gindex		=	Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch (Exception e)
				{
					e.Message.ToString();
					li_gindex	=	0;
				}
				oleDbCommand1.Dispose();
			}

			ls_sql	=	" select ";
			ls_sql	=	ls_sql + "\t\tbno, bookname, writer, buydate, printwhere, buymoney, printdate, ";
			ls_sql	=	ls_sql + "\t\tlocation, datastatus, datastatustext ";
			ls_sql	=	ls_sql + " from ";
			ls_sql	=	ls_sql + "\t\tbookList" + FormZalveNixMain.is_postfix + " ";
			ls_sql	=	ls_sql + "\twhere ";
			ls_sql	=	ls_sql + "\t\tnoteid = ?";

			// A gindex of 0 adds no filter. A nonzero value is an int, so it is put into the SQL
			// text directly instead of being bound.
			if ( li_gindex != 0 )
			{
				ls_sql	=	ls_sql + "\t\tand gindex = " + li_gindex.ToString();
			}

			ls_sql	=	ls_sql + "\torder by buydate asc ";

			try
			{
				oleDbCommand1	=	new	System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				System.Data.OleDb.OleDbDataReader idr	=	oleDbCommand1.ExecuteReader();
				// Raised before Reset and the SetItem calls so the grid's event handlers ignore
				// the bulk fill.
				ib_retrieve		=	true;

				// Clears every row, including unsaved additions and edits.
				dw_list.Reset();

				while ( idr.Read() )
				{
					// InsertRow(0) appends after the last row, so rows keep the buydate order of
					// the query.
					li_insertRow	=	dw_list.InsertRow(0);
					dw_list.SetItemDouble(li_insertRow, "bno", idr.GetInt32(0));
					dw_list.SetItemString(li_insertRow, "bookname", idr.GetString(1));
					dw_list.SetItemString(li_insertRow, "writer", idr.GetString(2));
					dw_list.SetItemString(li_insertRow, "buydate", idr.GetString(3));
					dw_list.SetItemString(li_insertRow, "printwhere", idr.GetString(4));
					dw_list.SetItemDouble(li_insertRow, "buymoney", idr.GetInt32(5));
					dw_list.SetItemString(li_insertRow, "printdate", idr.GetString(6));
					dw_list.SetItemString(li_insertRow, "location", idr.GetString(7));
					dw_list.SetItemString(li_insertRow, "datastatus", idr.GetString(8));
					dw_list.SetItemString(li_insertRow, "datastatustext", idr.GetString(9));
				}
				idr.Close();
				oleDbCommand1.Dispose();
			}
			catch (Exception e)
			{
				MessageBox.Show	(e.Message);
			}
			// Cleared whether or not the load succeeded, so later user edits are tracked again.
			ib_retrieve		=	false;

			oleDbConnection1.Close();
			// Marks all loaded rows as unmodified inside the DataWindow; this form's own save
			// logic relies on row_status instead.
			dw_list.ResetUpdateStatus();

			// The query always returns rows in buydate order, so the user's chosen sort is applied
			// again after every reload.
			if ( dw_list.RowCount > 0 )
			{
				sortList();
			}
		}

		// Form Load //
		private void FormFixtureList_Load(object sender, System.EventArgs e)
		{
			// The flag makes comboBoxSort_SelectedIndexChanged return early, so the grid is read
			// and sorted only once, by the readDw call below.
			ib_retrieve	=	true;
			comboBoxSort.SelectedIndex	=	0;
			ib_retrieve	=	false;
			readDw();
		}


		// 리스트 정렬 //
		private void sortList()
		{
			// Commits any cell still being edited so it moves with its row when the grid is
			// sorted.
			dw_list.AcceptText();

			if ( ib_retrieve || dw_list.RowCount == 0 )
			{
				return;
			}

			// The indices follow the item order of comboBoxSort; every sort is ascending ("a").
			if ( comboBoxSort.SelectedIndex == 0 )
			{
				dw_list.SetSort( "bookname a" );
			}
			else if ( comboBoxSort.SelectedIndex == 1 )
			{
				dw_list.SetSort( "writer a" );
			}
			else if ( comboBoxSort.SelectedIndex == 2 )
			{
				dw_list.SetSort( "printwhere a");
			}
			else if ( comboBoxSort.SelectedIndex == 3 )
			{
				dw_list.SetSort( "printdate a" );
			}
			else if ( comboBoxSort.SelectedIndex == 4 )
			{
				dw_list.SetSort( "buymoney a" );
			}
			else if ( comboBoxSort.SelectedIndex == 5 )
			{
				dw_list.SetSort( "buydate a" );
			}
			else if ( comboBoxSort.SelectedIndex == 6 )
			{
				dw_list.SetSort( "location a" );
			}
			// Sort errors are ignored. With an index outside 0–6 no SetSort runs, and Sort reuses
			// the previous criteria.
			try
			{
				dw_list.Sort();
			}
			catch (Exception)
			{
			}
		}

		// dw_list - ItemFocusChanged //
		private void dw_list_ItemFocusChanged(object sender, ItemFocusChangedEventArgs e)
		{
			if ( ib_retrieve )
			{
				return;
			}
		}

		// 행 삭제. //
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			// Soft delete: the row stays in bookList, but its dataStatus becomes D and a dated
			// reason is stored.
			if ( dw_list.RowCount == 0 )
			{
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if ( dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I" )
			{
				if ( MessageBox.Show("현재 작성중인 도서를 장부에 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					// DeleteRow only drops the unsaved row from the control. Other unsaved rows
					// and edits are kept.
					dw_list.DeleteRow(dw_list.CurrentRow);
					MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}

			string ls_sql	=	"";

			string	ls_bookname	=	dw_list.GetItemString(dw_list.CurrentRow, "bookName");

			if ( dw_list.CurrentRow < 1 )
			{
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if ( MessageBox.Show("[" + ls_bookname + "] 도서를 장부에 삭제 처리하시겠습니까 ?", FormZalveNixMain.is_ezTitle,
			MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
			{
				return;
			}

			// 삭제처리는 입력창이 필요하다 //
			FormStatusText	lwin_win	=	new FormStatusText("삭제 사유를 입력해주십시오");
			lwin_win.ShowDialog();

			if ( !lwin_win.checkApplied() )
			{
				return;
			}			

			// Builds the stamp as year, then a zero-padded month and day joined by slashes; month
			// 3 and day 12 give "/03/12" after the year.
			string strThisYear;
			System.DateTime today = DateTime.Now;
			int thisYear	=	today.Year;
			strThisYear	=	thisYear.ToString();

			today	=	DateTime.Now;

			if ( today.Month	<	10 )
			{
				strThisYear	=	strThisYear + "/0" + today.Month.ToString();
			}
			else
			{
				strThisYear	=	strThisYear + "/" + today.Month.ToString();
			}

			if ( today.Day	<	10 )
			{
				strThisYear	=	strThisYear + "/0" + today.Day.ToString();
			}
			else
			{
				strThisYear	=	strThisYear + "/" + today.Day.ToString();
			}

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			// readDw does not filter on dataStatus, so the row stays listed afterwards, showing
			// its D status and reason text.
			ls_sql	=	" update ";
			ls_sql	=	ls_sql + "\t\tbookList" + FormZalveNixMain.is_postfix + " ";
			ls_sql	=	ls_sql + " set ";
			ls_sql	=	ls_sql + "\t\tdataStatus = 'D', ";
			ls_sql	=	ls_sql + "\t\tdataStatusText = ? ";
			ls_sql	=	ls_sql + "\twhere ";
			ls_sql	=	ls_sql + "\t\tbno = ? ";
			ls_sql	=	ls_sql + "\t\tand noteid = ?";

			oleDbCommand1	=	new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			// The stored text wraps the date stamp and the reason from the dialog in square
			// brackets.
			oleDbCommand1.Parameters.Add("datastatustext", "[삭제 (" + strThisYear + ") : " + lwin_win.getReason() + "]");
			oleDbCommand1.Parameters.Add("bno", dw_list.GetItemDouble(dw_list.CurrentRow, "bno"));
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// The reload discards any other unsaved rows or edits in the grid.
			readDw();
			ib_save	=	true;
		}

		// 저장여부 //
		public bool	getSaveCheck()
		{
			// Lets the caller learn whether this form changed the database while it was open.
			return ib_save;
		}

		// 아이템 체인지 //
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			// Edits made by readDw are ignored; only user edits mark a row.
			if ( ib_retrieve )
			{
				return;
			}

			if ( dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N" )
			{
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
			}
		}

		// 데이터 저장 //
		private void buttonUpdate_Click(object sender, System.EventArgs e)
		{
			saveNote();	
		}
		
		// 저장하기 //
		private void saveNote()
		{
			string	ls_sql			=	"";
			int		li_saveRow		=	0;
			int		li_gindex		=	0;

			dw_list.AcceptText();

			// 빈 줄 체크
			for ( int li_cnt = 1; li_cnt < dw_list.RowCount + 1; li_cnt++ )
			{
				// row_status 가 U(update) 또는 I(insert) 일 때만 //
				if ( dw_list.GetItemString(li_cnt, "row_status") == "U" || dw_list.GetItemString(li_cnt, "row_status") == "I" )
				{
					// 저장할 대상수 증가 //
					li_saveRow++;

					// 도서명은 필수 입력 항목 //
					if ( dw_list.IsItemNull(li_cnt, "bookname") )
					{
						MessageBox.Show("도서명을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 다시 저장해주십시오.",
							FormZalveNixMain.is_ezTitle, 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					if ( dw_list.GetItemString(li_cnt, "bookname").Trim() == "" )
					{
						MessageBox.Show("도서명을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 다시 저장해주십시오.",
							FormZalveNixMain.is_ezTitle, 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}

			// Nothing is marked as inserted or edited, so no connection is opened.
			if ( li_saveRow == 0 )
			{
				MessageBox.Show("내용이 정정된 자료가 없습니다.", FormZalveNixMain.is_ezTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}

			// Same lookup as in readDw; the gindex is only used for inserted rows.
			if ( comboBoxGroup.SelectedIndex != 0 )
			{
				ls_sql	=	" select ";
				ls_sql	=	ls_sql + "\t\tgindex ";
				ls_sql	=	ls_sql + "\tfrom ";
				ls_sql	=	ls_sql + "\t\tbookGroup" + FormZalveNixMain.is_postfix + " ";
				ls_sql	=	ls_sql + "\twhere ";
				ls_sql	=	ls_sql + "\t\tgname = ?";
				ls_sql	=	ls_sql + "\t\tand noteid = ?";

				oleDbCommand1	=	new	System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.Add("gname", comboBoxGroup.SelectedItem.ToString());
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				try
				{
					li_gindex		=	Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch (Exception e)
				{
					e.Message.ToString();
					li_gindex	=	0;
				}
				oleDbCommand1.Dispose();
			}

			for ( int li_cnt = 1; li_cnt < dw_list.RowCount + 1; li_cnt++ )
			{
				// row_status 가 I(insert) 또는 U(update) 일 때만 //
				if ( dw_list.GetItemString(li_cnt, "row_status") == "I" )
				{
					// New rows join the group currently selected in the combo box; with "all
					// books" selected, or an unknown group, gindex is 0.
					ls_sql	=	" insert into bookList" + FormZalveNixMain.is_postfix + " ";
					ls_sql	=	ls_sql + "\t\t(bookname, writer, buydate, printdate, printwhere, ";
					ls_sql	=	ls_sql + "\t\tbuymoney, location, gindex, datastatus, datastatustext, noteid) ";
					ls_sql	=	ls_sql + "\tvalues ";
					ls_sql	=	ls_sql + "\t\t(?, ?, ?, ?, ?, ";
					ls_sql	=	ls_sql + "\t\t?, ?, ?, ?, ?, ?) ";

					oleDbCommand1	=	new	System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1);
					// 파라미터처리 //
					oleDbCommand1.Parameters.Add("bookname", dw_list.GetItemString(li_cnt, "bookname"));
					oleDbCommand1.Parameters.Add("writer", dw_list.GetItemString(li_cnt, "writer"));
					oleDbCommand1.Parameters.Add("buydate", dw_list.GetItemString(li_cnt, "buydate"));
					oleDbCommand1.Parameters.Add("printdate", dw_list.GetItemString(li_cnt, "printdate"));
					oleDbCommand1.Parameters.Add("printwhere", dw_list.GetItemString(li_cnt, "printwhere"));
					oleDbCommand1.Parameters.Add("buymoney", dw_list.GetItemDouble(li_cnt, "buymoney"));
					oleDbCommand1.Parameters.Add("location", dw_list.GetItemString(li_cnt, "location"));
					oleDbCommand1.Parameters.Add("gindex", li_gindex);
					oleDbCommand1.Parameters.Add("datastatus", dw_list.GetItemString(li_cnt, "datastatus"));
					oleDbCommand1.Parameters.Add("datastatustext", dw_list.GetItemString(li_cnt, "datastatustext"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
				else if ( dw_list.GetItemString(li_cnt, "row_status") == "U" ) // update //
				{
					// Updates leave gindex unchanged, so editing a row never moves it to another
					// group.
					ls_sql	=	" update ";
					ls_sql	=	ls_sql + "\t\tbookList" + FormZalveNixMain.is_postfix + " ";
					ls_sql	=	ls_sql + "\tset ";
					ls_sql	=	ls_sql + "\t\tbookname = ?, ";
					ls_sql	=	ls_sql + "\t\twriter = ?, ";
					ls_sql	=	ls_sql + "\t\tbuydate = ?, ";
					ls_sql	=	ls_sql + "\t\tprintdate = ?, ";
					ls_sql	=	ls_sql + "\t\tprintwhere = ?, ";
					ls_sql	=	ls_sql + "\t\tbuymoney = ?, ";
					ls_sql	=	ls_sql + "\t\tlocation = ?, ";
					ls_sql	=	ls_sql + "\t\tdataStatus = ?, ";
					ls_sql	=	ls_sql + "\t\tdataStatusText = ? ";
					ls_sql	=	ls_sql + "\twhere ";
					ls_sql	=	ls_sql + "\t\tbno = ? ";
					ls_sql	=	ls_sql + "\t\tand noteid = ? ";

					oleDbCommand1	=	new	System.Data.OleDb.OleDbCommand( ls_sql, oleDbConnection1);
					// 파라미터처리 //
					oleDbCommand1.Parameters.Add("bookname", dw_list.GetItemString(li_cnt, "bookname"));
					oleDbCommand1.Parameters.Add("writer", dw_list.GetItemString(li_cnt, "writer"));
					oleDbCommand1.Parameters.Add("buydate", dw_list.GetItemString(li_cnt, "buydate"));
					oleDbCommand1.Parameters.Add("printdate", dw_list.GetItemString(li_cnt, "printdate"));
					oleDbCommand1.Parameters.Add("printwhere", dw_list.GetItemString(li_cnt, "printwhere"));
					oleDbCommand1.Parameters.Add("buymoney", dw_list.GetItemDouble(li_cnt, "buymoney"));
					oleDbCommand1.Parameters.Add("location", dw_list.GetItemString(li_cnt, "location"));
					oleDbCommand1.Parameters.Add("datastatus", dw_list.GetItemString(li_cnt, "datastatus"));
					oleDbCommand1.Parameters.Add("datastatustext", dw_list.GetItemString(li_cnt, "datastatustext"));
					oleDbCommand1.Parameters.Add("bno", dw_list.GetItemDouble(li_cnt, "bno"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}
			
			oleDbConnection1.Close();

			// The reload brings in database-assigned bno values for inserted rows and resets
			// row_status.
			readDw();

			MessageBox.Show("정정된 내용을 저장하였습니다.", FormZalveNixMain.is_ezTitle, 
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			ib_save	=	true;
		}

		// 프린트 //
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			if ( dw_list.RowCount == 0 )
			{
				MessageBox.Show("프린트할 내용이 없습니다.", FormZalveNixMain.is_ezTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// dw_print shows dw_list's rows, including the current sort, without a second query.
			dw_list.ShareData(dw_print);
			dw_print.Modify("datawindow.zoom = '80'");

			// 출력물 제목 설정 //
			if ( comboBoxGroup.SelectedIndex	>	0 )
			{
				// The group name goes into the title only when the index is above 0; the combo box
				// handler has already filtered out separators.
				dw_print.Modify	("t_title.text = '<도서 관리 대장 - " + comboBoxGroup.SelectedItem.ToString() + ">'" );
			}
			else
			{
				dw_print.Modify	("t_title.text = '<도서 관리 대장>'" );
			}

			try
			{
				// Any exception from the print dialog or printer is reported as a printer
				// connection problem.
				dw_print.PrintDialog();
			}
			catch (Exception)
			{
				MessageBox.Show("프린터 전원 또는 케이블 연결에 문제가 있습니다.\r\n\r\n" + 
					"프린터 상태를 확인해주십시오.", "확인", MessageBoxButtons.OK,  MessageBoxIcon.Warning);
			}
		}

		// 행 추가 //
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// Builds the current date as yyyyMMdd with no separators; month 11 and day 7 append
			// "1107" to the year.
			string	strThisDay	=	DateTime.Now.Year.ToString();

			if ( DateTime.Now.Month < 10 )
			{
				strThisDay	=	strThisDay + "0" + DateTime.Now.Month.ToString();
			}
			else
			{
				strThisDay	=	strThisDay + DateTime.Now.Month.ToString();
			}

			if ( DateTime.Now.Day < 10 )
			{
				strThisDay	=	strThisDay + "0" + DateTime.Now.Day.ToString();
			}
			else
			{
				strThisDay	=	strThisDay + DateTime.Now.Day.ToString();
			}

			dw_list.InsertRow(1);
			dw_list.SetItemString(1, "row_status", "I");
			dw_list.SetItemString(1, "buydate", strThisDay);
		}
		
		// 콤보박스 인덱스 //
		private void comboBoxGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Separators do nothing, the last item opens group management, and every other item
			// reloads the grid.
			int		cbItemCount	=	comboBoxGroup.Items.Count;

			if ( comboBoxGroup.SelectedItem.ToString().StartsWith("------"))
			{
				return;
			}

			// Because makeGroup always adds the management item last, it is always at Items.Count
			// - 1.
			if ( comboBoxGroup.SelectedIndex == cbItemCount - 1 )
			{
				// 도서 그룹 관리 //
				FormFixtureGroup	win_form	=	new FormFixtureGroup(1);
				win_form.ShowDialog();

				// After saved group changes the list is rebuilt; setting index 0 raises this
				// handler again, so readDw runs in that call and again below.
				if ( win_form.checkSave() )
				{
					makeGroup();
					comboBoxGroup.SelectedIndex	=	0;
				}
				else
				{
					// The combo box is left on the management item, and the grid is not reloaded.
					return;
				}
			}

			readDw();
		}

		// 완전 삭제 //
		private void button1_Click(object sender, System.EventArgs e)
		{
			// Hard delete: the row is removed from bookList for good, unlike the soft delete of
			// buttonDelete_Click.
			if ( dw_list.RowCount == 0 )
			{
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if ( dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I" )
			{
				if ( MessageBox.Show("현재 작성중인 도서를 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					dw_list.DeleteRow(dw_list.CurrentRow);
					MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}

			string ls_sql	=	"";

			string	ls_bookname	=	dw_list.GetItemString(dw_list.CurrentRow, "bookName");

			if ( dw_list.CurrentRow < 1 )
			{
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if ( MessageBox.Show("[" + ls_bookname + "] 도서를 정말 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
			{
				return;
			}

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			// Matching both bno and noteid limits the delete to the current note's row.
			ls_sql	=	" delete from ";
			ls_sql	=	ls_sql + "\t\tbookList" + FormZalveNixMain.is_postfix + " ";
			ls_sql	=	ls_sql + "\twhere ";
			ls_sql	=	ls_sql + "\t\tbno = ? ";
			ls_sql	=	ls_sql + "\t\tand noteid = ?";

			oleDbCommand1	=	new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.Add("bno", dw_list.GetItemDouble(dw_list.CurrentRow, "bno"));
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// The reload discards other unsaved edits, as after a soft delete.
			readDw();
			ib_save	=	true;

		}

		/// <summary>
		/// Only re-sorts; the grid is not reloaded. The handler does nothing while ib_retrieve is
		/// set, as it is in FormFixtureList_Load.
		/// </summary>
		private void comboBoxSort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( ib_retrieve )
			{
				return;
			}

			if ( dw_list.RowCount	>	0 )
			{
				sortList();
			}
		}
	}
}
