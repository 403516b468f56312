/*
 * Loads a bank transaction export into the dw_list grid and prepares each row for saving to the
 * cash book. The user picks a bank, and buttonLoad_Click calls a reader method chosen by the bank
 * name's prefix. If that reader returns true, the handler walks every grid row, splits notedate
 * into c_year and c_month and, when automatic codes are on, calls searchCode to guess an account
 * from earlier entries with the same memo. searchCode and readChildDDDW share oleDbConnection1 and
 * oleDbCommand1; each opens the connection only if it is closed and closes it before returning.
 * Every table name gets FormZalveNixMain.is_postfix appended.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using Sybase.DataWindow;
using System.Xml.XPath;

namespace zalveNix
{
	public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
	{
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbConnection oleDbConnection3;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ComboBox comboBoxBank;
		private System.Windows.Forms.ComboBox comboBoxSCode;
		private System.Windows.Forms.ComboBox comboBoxSCodeName;
		private System.Windows.Forms.CheckBox checkBoxWithoutSCode;
		private System.Windows.Forms.CheckBox checkBoxAutoCode;
		private System.Windows.Forms.CheckBox checkBoxSelectAll;
		private System.Windows.Forms.Button buttonLoad;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonDivide;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonBatchApply;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Bank name for the current load, copied from the selected combo item in buttonLoad_Click
		/// and used to pick the reader.
		/// </summary>
		string is_bankName = "";
		bool ib_retrieve = false;
		int ii_dragStartRow = 0;

		public FormBankToNoteByExcel()
		{
			InitializeComponent();

			// searchCode assigns this same connection string again before each lookup.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			// The DataWindow library is looked up in the application's startup folder, and
			// dw_banktonote is the grid object taken from it.
			dw_list.LibraryList = Application.StartupPath + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_banktonote";

			// 0 번은 안내 항목, 나머지는 buttonLoad_Click 이 읽을 수 있는 은행
			comboBoxBank.Items.AddRange(new object[] { "은행 선택", "국민은행", "신한은행", "우리은행", "하나은행", "기업은행", "농협", "외환은행",
				"씨티은행", "제일은행", "부산은행", "대구은행", "경남은행", "광주은행", "전북은행", "우체국", "수협", "신협", "새마을금고", "동양CMA" });
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds a top panel with the bank choice, load button and auto-code box, and a bottom
		/// panel with selection, split, delete, batch account, save and close controls. The grid
		/// fills the space between them, and every event handler is wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbConnection3 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.comboBoxBank = new System.Windows.Forms.ComboBox();
			this.comboBoxSCode = new System.Windows.Forms.ComboBox();
			this.comboBoxSCodeName = new System.Windows.Forms.ComboBox();
			this.checkBoxWithoutSCode = new System.Windows.Forms.CheckBox();
			this.checkBoxAutoCode = new System.Windows.Forms.CheckBox();
			this.checkBoxSelectAll = new System.Windows.Forms.CheckBox();
			this.buttonLoad = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonDivide = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonBatchApply = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panel1: 은행과 엑셀 파일
			// 
			this.label2.Location = new System.Drawing.Point(8, 12);
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.Text = "은행";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			this.comboBoxBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBank.Location = new System.Drawing.Point(70, 10);
			this.comboBoxBank.Size = new System.Drawing.Size(140, 20);
			this.buttonLoad.Location = new System.Drawing.Point(220, 8);
			this.buttonLoad.Size = new System.Drawing.Size(120, 26);
			this.buttonLoad.Text = "엑셀 파일 읽기";
			this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
			this.checkBoxAutoCode.Checked = true;
			this.checkBoxAutoCode.Location = new System.Drawing.Point(350, 10);
			this.checkBoxAutoCode.Size = new System.Drawing.Size(120, 22);
			this.checkBoxAutoCode.Text = "계정 자동 입력";
			this.checkBoxAutoCode.CheckedChanged += new System.EventHandler(this.checkBoxAutoCode_CheckedChanged);
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.label2, this.comboBoxBank, this.buttonLoad, this.checkBoxAutoCode });
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Size = new System.Drawing.Size(950, 42);
			// 
			// panel2: 편집과 저장
			// 
			this.checkBoxSelectAll.Location = new System.Drawing.Point(8, 12);
			this.checkBoxSelectAll.Size = new System.Drawing.Size(80, 22);
			this.checkBoxSelectAll.Text = "전체 선택";
			this.checkBoxSelectAll.CheckedChanged += new System.EventHandler(this.checkBoxSelectAll_CheckedChanged);
			this.buttonDivide.Location = new System.Drawing.Point(92, 10);
			this.buttonDivide.Size = new System.Drawing.Size(70, 26);
			this.buttonDivide.Text = "분할";
			this.buttonDivide.Click += new System.EventHandler(this.buttonDivide_Click);
			this.buttonDelete.Location = new System.Drawing.Point(166, 10);
			this.buttonDelete.Size = new System.Drawing.Size(70, 26);
			this.buttonDelete.Text = "삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			this.comboBoxSCode.Visible = false;
			this.comboBoxSCodeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSCodeName.Location = new System.Drawing.Point(246, 12);
			this.comboBoxSCodeName.Size = new System.Drawing.Size(160, 20);
			this.buttonBatchApply.Location = new System.Drawing.Point(410, 10);
			this.buttonBatchApply.Size = new System.Drawing.Size(80, 26);
			this.buttonBatchApply.Text = "일괄 적용";
			this.buttonBatchApply.Click += new System.EventHandler(this.buttonBatchApply_Click);
			this.checkBoxWithoutSCode.Location = new System.Drawing.Point(500, 12);
			this.checkBoxWithoutSCode.Size = new System.Drawing.Size(130, 22);
			this.checkBoxWithoutSCode.Text = "계정 없이 저장";
			this.buttonSave.Location = new System.Drawing.Point(690, 8);
			this.buttonSave.Size = new System.Drawing.Size(130, 28);
			this.buttonSave.Text = "현금 출납부에 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			this.buttonClose.Location = new System.Drawing.Point(830, 8);
			this.buttonClose.Size = new System.Drawing.Size(80, 28);
			this.buttonClose.Text = "닫기";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] { this.checkBoxSelectAll, this.buttonDivide, this.buttonDelete, this.comboBoxSCode, this.comboBoxSCodeName, this.buttonBatchApply, this.checkBoxWithoutSCode, this.buttonSave, this.buttonClose });
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Size = new System.Drawing.Size(950, 44);
			// 
			// dw_list
			// 
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
			this.dw_list.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dw_list_MouseDown);
			this.dw_list.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dw_list_MouseUp);
			this.openFileDialog1.Filter = "은행 거래내역 파일 (*.xls;*.xlsx;*.htm;*.html;*.txt;*.csv)|*.xls;*.xlsx;*.htm;*.html;*.txt;*.csv|모든 파일 (*.*)|*.*";
			// 
			// FormBankToNoteByExcel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(950, 600);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "FormBankToNoteByExcel";
			this.Text = "은행 엑셀 파일 가져오기";
			this.Load += new System.EventHandler(this.FormBankToNoteByExcel_Load);
			this.Activated += new System.EventHandler(this.FormBankToNoteByExcel_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormBankToNoteByExcel_Closing);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Saving is handled entirely by saveNote.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			saveNote();
		}

		/// <summary>
		/// Refills the drop-down child of the chname column with visible children whose chstatus is
		/// '1' for the current noteid, sorted by name. A "[미선택]" entry goes first, because
		/// InsertRow(0) appends after the last row.
		/// </summary>
		private void readChildDDDW()
		{
			// 자녀 예외분석 DDDW
			Sybase.DataWindow.DataWindowChild dwc_dddwChild = dw_list.GetChild("chname");

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed ) oleDbConnection1.Open();
						
			String ls_query;
			
			ls_query = " select ";
			ls_query = ls_query + "		childNo, chName, chBirth ";
			ls_query = ls_query + "	from ";
			ls_query = ls_query + "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_query = ls_query + "	where ";
			ls_query = ls_query + "		noteid = ?";
			ls_query = ls_query + "		and chvisible = 'Y' ";
			ls_query = ls_query + "		and chstatus = '1'";
			ls_query = ls_query + " order by ";
			ls_query = ls_query + "		chName asc";

			oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
			// OleDb binds ? markers by position, so the order of Parameters.Add calls matters, not
			// the names.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			int ll_row;

			dwc_dddwChild.Reset();
			ll_row = dwc_dddwChild.InsertRow(0);
			dwc_dddwChild.SetItemString(ll_row, "childno", "[미선택]");
			dwc_dddwChild.SetItemString(ll_row, "cnamebirth", "[미선택]");
			dwc_dddwChild.SetItemString(ll_row, "cname", "[미선택]");

			// A read error, or a chBirth shorter than eight characters making Substring throw, is
			// swallowed here, and the rows inserted so far are kept.
			try
			{
				while (oleDbDataReader1.Read())
				{
					ll_row = dwc_dddwChild.InsertRow(0);
					dwc_dddwChild.SetItemString(ll_row, "childno", oleDbDataReader1.GetInt32(0).ToString());
					// chBirth is cut as yyyymmdd, so "20050312" shows after the name and five
					// spaces as "(2005/03/12)".
					dwc_dddwChild.SetItemString(ll_row, "cnamebirth", oleDbDataReader1.GetString(1) + "     (" + oleDbDataReader1.GetString(2).Substring(0, 4) + "/" + oleDbDataReader1.GetString(2).Substring(4, 2) + "/" + oleDbDataReader1.GetString(2).Substring(6, 2) + ")");
					dwc_dddwChild.SetItemString(ll_row, "cname", oleDbDataReader1.GetString(1));
				}

				// Row 1 is the "[미선택]" placeholder, so it becomes the current row.
				if ( dwc_dddwChild.RowCount > 0 ) dwc_dddwChild.SetRow(1);
			} 
			catch( Exception )
			{
			}

			// The reader is closed before the connection, and the connection is closed on every
			// call, even after a swallowed error.
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			// Commits any pending edit in the grid and repaints it so the new drop-down list
			// shows.
			dw_list.AcceptText();
			dw_list.Refresh();
		}

		private void buttonLoad_Click(object sender, System.EventArgs e)
		{
			// Index 0 is the "은행 선택" prompt entry, not a bank.
			if ( comboBoxBank.SelectedIndex == 0 )	{
				MessageBox.Show("[은행 선택] 을 클릭하여 해당 은행을 우선 지정해주십시오.", "스마트 전자장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxBank.Focus();
				return;
			}

			// 은행이름
			is_bankName	= comboBoxBank.SelectedItem.ToString();

			bool lb_bankExists = false;

			// Banks are matched by prefix, for example "국민" for "국민은행" and "전북" for "전북은행". With
			// the current list, each bank entry matches one branch, so the final else is reached
			// only if an entry is added without a reader.
			if ( is_bankName.StartsWith("우리은행") )
			{
				lb_bankExists = getExcelFromWoori();
			}
			else if ( is_bankName.StartsWith("광주은행") )
			{
				lb_bankExists = getExcelFromKJ();
			}
			else if ( is_bankName.StartsWith("농협") )
			{
				lb_bankExists = getExcelFromNH();
			}
			else if ( is_bankName.StartsWith("국민") )
			{
				lb_bankExists = getExcelFromKB();
			}
			else if ( is_bankName.StartsWith("씨티은행") )
			{
				lb_bankExists = getExcelFromCiti();
			}
			else if ( is_bankName.StartsWith("부산은행") )
			{
				lb_bankExists = getExcelFromPusan();
			}
			else if ( is_bankName.StartsWith("신한은행") )
			{
				lb_bankExists = getExcelFromSH();
			}
			else if ( is_bankName.StartsWith("외환은행") )
			{
				lb_bankExists = getExcelFromKEB();
			}
			else if ( is_bankName.StartsWith("경남은행") )
			{
				lb_bankExists = getExcelFromKN();
			}
			else if ( is_bankName.StartsWith("하나은행") )
			{
				lb_bankExists = getExcelFromHana();
			}
			else if ( is_bankName.StartsWith("기업은행") )
			{
				lb_bankExists = getExcelFromIBK();
			}
			else if ( is_bankName.StartsWith("대구은행") )
			{
				lb_bankExists = getExcelFromDGB();
			}
			else if ( is_bankName.StartsWith("동양CMA") )
			{
				lb_bankExists = getExcelFromDYCMA();
			}
			else if ( is_bankName.StartsWith("제일은행") )
			{
				lb_bankExists = getExcelFromSCFirst();
			}
			else if ( is_bankName.StartsWith("우체국") )
			{
				lb_bankExists = getExcelFromEPost();
			}
			else if ( is_bankName.StartsWith("신협") )
			{
				lb_bankExists = getExcelFromCU();
			}
			else if ( is_bankName.StartsWith("수협") )
			{
				lb_bankExists = getExcelFromSuHyup();
			}
			else if ( is_bankName.StartsWith("새마을금고") )
			{
				lb_bankExists = getExcelFromKFCC();
			}
			else if ( is_bankName.StartsWith("전북") )
			{
				lb_bankExists = getExcelFromJB();
			}
			else
			{
				MessageBox.Show("선택하신 은행은 고객센터 " + FormZalveNixMain.is_ezTel  + " 로 우선 문의주십시오.", "스마트 전자장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			// A false result from the reader ends the handler here without a message.
			if ( lb_bankExists ) // 은행이 존재하면...
			{
				if ( dw_list.RowCount == 0 ) // 자료가 없으면
				{
					MessageBox.Show("엑셀 파일에 자료가 없습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// DataWindow rows are 1-based, so i runs from 1 through RowCount inclusive.
				for ( int i = 1; i <= dw_list.RowCount; i++ )
				{
					// notedate is read as a yyyymmdd string: "20120315" gives c_year "2012" and
					// c_month "03".
					dw_list.SetItemString(i, "c_year",  dw_list.GetItemString(i, "notedate").Substring(0, 4));
					dw_list.SetItemString(i, "c_month",  dw_list.GetItemString(i, "notedate").Substring(4, 2));
					
					// 적요를 조회하여 코드를 검색, 입력한다.
					if ( checkBoxAutoCode.Checked ) 
					{
						searchCode(i);
						// The null check comes first so scode is compared only when searchCode
						// found one. Only datatype "1" rows with scode 111, 411 or 112 get
						// showchargeinput set to "Y".
						if (!dw_list.IsItemNull(i, "scode") && dw_list.GetItemString(i, "datatype") == "1" )
						{
							// 총수입의 경우 교회grp에 체크 디폴트 : 2010.01.14
							if ( dw_list.GetItemString(i, "scode") == "111"  || dw_list.GetItemString(i, "scode") == "411"  || dw_list.GetItemString(i, "scode") == "112"  )
							{
								dw_list.SetItemString(i, "showchargeinput", "Y");
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Guesses an account code for one row from earlier noteData entries in four steps. It
		/// counts exact memo matches and, if there are any, takes the one with the highest noteNo.
		/// If not, it counts LIKE %memo% matches and takes the newest of those. If neither finds
		/// anything, it clears scode and scodetext. Every query is limited to the same noteid and
		/// datatype, a codeTable type equal to that datatype, and c_year '2012'. For example, a
		/// memo "관리비" with no exact match but an earlier "3월 관리비" entry takes that entry's code in
		/// the partial-match step.
		/// </summary>
		private void searchCode(int ai_row)
		{
			String ls_query;
			// The memo is trimmed, and a blank memo clears both code columns without touching the
			// database.
			String ls_search	= dw_list.GetItemString(ai_row, "notememo").Trim();
			int	  li_codeExists;
			
			if ( ls_search.Replace(" ", "") == "" ) 
			{
				dw_list.SetItemNull(ai_row, "scode");
				dw_list.SetItemNull(ai_row, "scodetext");
				return;
			}

			// DB연결문자열 재확인
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			
			// DB 연결이 오픈되어 있지 않다면 DB Open
			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed ) oleDbConnection1.Open();
			
			ls_query = " select ";
			ls_query = ls_query + "		count(*) ";
			ls_query = ls_query + "	from ";
			ls_query = ls_query + "		noteData" + FormZalveNixMain.is_postfix + " nd, codeTable" + FormZalveNixMain.is_postfix + " ct ";
			ls_query = ls_query + "	where ";
			ls_query = ls_query + "		nd.noteid = ?";
			ls_query = ls_query + "		and nd.scode = ct.scode ";
			ls_query = ls_query + "		and ct.type = ?";
			ls_query = ls_query + "		and nd.datatype = ?";
			ls_query = ls_query + "		and nd.noteMemo = ? ";
			ls_query = ls_query + "		and c_year = '2012' ";
			
			oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			// The row's datatype is bound twice, once for ct.type and once for nd.datatype,
			// because the ? markers are positional.
			oleDbCommand1.Parameters.Add("type", dw_list.GetItemString(ai_row, "datatype"));
			oleDbCommand1.Parameters.Add("datatype", dw_list.GetItemString(ai_row, "datatype"));
			oleDbCommand1.Parameters.Add("searchData", ls_search);

			
			li_codeExists = 0;
			// Any failure of the exact count is treated as zero, so the lookup moves on to the
			// partial search.
			try 
			{
				li_codeExists =  System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			} 
			catch(Exception)
			{
				li_codeExists = 0;
			}

			oleDbCommand1.Dispose();

			// 전체 대상 중에 완전히 일치하는건을 
			// 입력건수의 역순으로 찾아낸다.
			if ( li_codeExists > 0 )
			{
				ls_query = " select ";
				ls_query = ls_query + "		nd.scode, ct.scodetext ";
				ls_query = ls_query + "	from ";
				ls_query = ls_query + "		noteData" + FormZalveNixMain.is_postfix + " nd, codeTable" + FormZalveNixMain.is_postfix + " ct ";
				ls_query = ls_query + "	where ";
				ls_query = ls_query + "		nd.noteid = ?";
				ls_query = ls_query + "		and nd.scode = ct.scode ";
				ls_query = ls_query + "		and ct.type = ?";
				ls_query = ls_query + "		and nd.datatype = ?";
				ls_query = ls_query + "		and nd.noteMemo = ? ";
				ls_query = ls_query + "		and c_year = '2012' ";
				ls_query = ls_query + "	order by ";
				ls_query = ls_query + "		noteNo desc ";

				oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("type", dw_list.GetItemString(ai_row, "datatype"));
				oleDbCommand1.Parameters.Add("datatype", dw_list.GetItemString(ai_row, "datatype"));
				oleDbCommand1.Parameters.Add("searchData", ls_search);

				System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
				
				// Only the first row, the newest noteNo, is used. The reader, command and
				// connection are all closed before the early return.
				while ( oleDbDataReader1.Read() )
				{
					dw_list.SetItemString(ai_row, "scode", oleDbDataReader1.GetString(0));
					dw_list.SetItemString(ai_row, "scodetext", oleDbDataReader1.GetString(1));
					oleDbDataReader1.Close();
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();

					return;
				}

				// A positive count that yields no row falls through to the partial search.
				oleDbDataReader1.Close();
				oleDbCommand1.Dispose();
			}

			ls_query = " select ";
			ls_query = ls_query + "		count(*) ";
			ls_query = ls_query + "	from ";
			ls_query = ls_query + "		noteData" + FormZalveNixMain.is_postfix + " nd, codeTable" + FormZalveNixMain.is_postfix + " ct ";
			ls_query = ls_query + "	where ";
			ls_query = ls_query + "		nd.noteid = ?";
			ls_query = ls_query + "		and nd.scode = ct.scode ";
			ls_query = ls_query + "		and ct.type = ?";
			ls_query = ls_query + "		and nd.datatype = ?";
			ls_query = ls_query + "		and nd.noteMemo like ? ";
			ls_query = ls_query + "		and c_year = '2012' ";
			
			oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.Parameters.Add("type", dw_list.GetItemString(ai_row, "datatype"));
			oleDbCommand1.Parameters.Add("datatype", dw_list.GetItemString(ai_row, "datatype"));
			// The memo is wrapped in % for a contains match, so any % or _ inside the memo also
			// acts as a wildcard.
			oleDbCommand1.Parameters.Add("searchData", "%" + ls_search + "%");
			// Unlike the exact count, this call has no try, so a failure here propagates to
			// buttonLoad_Click.
			li_codeExists = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());

			oleDbCommand1.Dispose();
			
			if ( li_codeExists > 0 )
			{
				// 전체 대상 중에 like로 검색하여
				// 입력건수의 역순으로 찾아낸다.
				// 전체 일치건이 없을 땐 유사건으로 검색한다.
				ls_query = " select ";
				ls_query = ls_query + "		nd.scode, ct.scodetext ";
				ls_query = ls_query + "	from ";
				ls_query = ls_query + "		noteData" + FormZalveNixMain.is_postfix + " nd, codeTable" + FormZalveNixMain.is_postfix + " ct ";
				ls_query = ls_query + "	where ";
				ls_query = ls_query + "		nd.noteid = ?";
				ls_query = ls_query + "		and nd.scode = ct.scode ";
				ls_query = ls_query + "		and ct.type = ?";
				ls_query = ls_query + "		and nd.datatype = ?";
				ls_query = ls_query + "		and nd.noteMemo like ? ";
				ls_query = ls_query + "		and c_year = '2012' ";
				ls_query = ls_query + "	order by ";
				ls_query = ls_query + "		noteNo desc ";
				
				oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("type", dw_list.GetItemString(ai_row, "datatype"));
				oleDbCommand1.Parameters.Add("datatype", dw_list.GetItemString(ai_row, "datatype"));
				oleDbCommand1.Parameters.Add("searchData", "%" + ls_search + "%");
				
				System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
				while ( oleDbDataReader1.Read() )
				{
					dw_list.SetItemString(ai_row, "scode", oleDbDataReader1.GetString(0));
					dw_list.SetItemString(ai_row, "scodetext", oleDbDataReader1.GetString(1));
					oleDbDataReader1.Close();
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();

					return;
				}

				// If the count was positive but no row was read, the row keeps whatever scode and
				// scodetext it already had.
				oleDbDataReader1.Close();
				oleDbCommand1.Dispose();
			} 
			else 
			{
				// With neither an exact nor a partial match, both code columns are set to null.
				dw_list.SetItemNull(ai_row, "scode");
				dw_list.SetItemNull(ai_row, "scodetext");
			}

			// Reached on every path that did not return early, so the shared connection is left
			// closed.
			oleDbConnection1.Close();
		}

		private void FormBankToNoteByExcel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// Closing raises the form's Closing event, whose handler does nothing here.
			this.Close();
		}
	}
}
