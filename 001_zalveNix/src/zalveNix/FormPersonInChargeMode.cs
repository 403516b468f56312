/*
 * Shows a list of facilities for a code typed into the form, lets the user edit and save them, and
 * returns the chosen one to the caller. The code is posted as form data to a web endpoint. The
 * text reply is parsed into rows of a DataWindow, sorted by name and highlighted on the first row.
 * Edits mark a row's row_status, and Save posts each marked row back one request at a time. The
 * ib_retreive flag keeps the item-change and row-focus handlers idle while the list is being
 * filled. After the form closes, the caller reads isOK, getUserSN and getUserName.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Sybase.DataWindow;

namespace zalveNix
{
	public partial class FormPersonInChargeMode : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxCode;
		private System.Windows.Forms.Button buttonStart;
		private System.Windows.Forms.Button buttonCheckCode;
		private System.Windows.Forms.Label labelClose;
		/// <summary>
		/// Cursor offset inside the control at mouse-down, used by the drag handler to keep the
		/// form under the cursor.
		/// </summary>
		private System.Drawing.Point ipt_mousePoint;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxSearchData;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.Button buttonAddNew;

		/// <summary>
		/// Set only by buttonStart_Click from the current row; they stay empty if the form is
		/// closed any other way.
		/// </summary>
		string is_userName = "", is_userID = "";

		/// <summary>
		/// ib_retreive is true only while buttonCheckCode_Click fills the list. ib_ok becomes true
		/// only when a row is chosen with the start button.
		/// </summary>
		bool ib_retreive = false, ib_ok = false;
		/// <summary>
		/// Screen X passed in by the caller; FormPersonInChargeMode_Load places the form 10 pixels
		/// to its right.
		/// </summary>
		int ii_x = 0;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormPersonInChargeMode(string as_code, int ai_x)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Replaces the designer-time library path so the DataWindow object is loaded from the
			// library next to the running executable.
			string ls_path = Application.StartupPath;
			dw_list.LibraryList = ls_path + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_personinchargemode";
			this.textBoxCode.Text = as_code;
			ii_x = ai_x;
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxCode = new System.Windows.Forms.TextBox();
			this.buttonStart = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonCheckCode = new System.Windows.Forms.Button();
			this.labelClose = new System.Windows.Forms.Label();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonAddNew = new System.Windows.Forms.Button();
			this.buttonSearch = new System.Windows.Forms.Button();
			this.textBoxSearchData = new System.Windows.Forms.TextBox();
			this.labelName = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonSave = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxCode
			// 
			this.textBoxCode.Location = new System.Drawing.Point(131, 72);
			this.textBoxCode.Name = "textBoxCode";
			this.textBoxCode.Size = new System.Drawing.Size(188, 21);
			this.textBoxCode.TabIndex = 1;
			this.textBoxCode.Text = "";
			this.textBoxCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxCode_KeyUp);
			// 
			// buttonStart
			// 
			this.buttonStart.BackColor = System.Drawing.Color.RoyalBlue;
			this.buttonStart.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonStart.ForeColor = System.Drawing.Color.White;
			this.buttonStart.Location = new System.Drawing.Point(782, 11);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new System.Drawing.Size(223, 22);
			this.buttonStart.TabIndex = 4;
			this.buttonStart.Text = "선택된 보육 시설로 관리 시작";
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(30, 75);
			this.label1.Name = "label1";
			this.label1.TabIndex = 5;
			this.label1.Text = "관리 업체 코드 :";
			this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPersonInChargeMode_MouseMove);
			this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPersonInChargeMode_MouseDown);
			// 
			// buttonCheckCode
			// 
			this.buttonCheckCode.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonCheckCode.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonCheckCode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCheckCode.Location = new System.Drawing.Point(322, 71);
			this.buttonCheckCode.Name = "buttonCheckCode";
			this.buttonCheckCode.Size = new System.Drawing.Size(74, 23);
			this.buttonCheckCode.TabIndex = 2;
			this.buttonCheckCode.Text = "코드 인증";
			this.buttonCheckCode.Click += new System.EventHandler(this.buttonCheckCode_Click);
			// 
			// labelClose
			// 
			this.labelClose.BackColor = System.Drawing.Color.Transparent;
			this.labelClose.Location = new System.Drawing.Point(376, 8);
			this.labelClose.Name = "labelClose";
			this.labelClose.Size = new System.Drawing.Size(18, 16);
			this.labelClose.TabIndex = 10;
			this.labelClose.Click += new System.EventHandler(this.labelClose_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_personinchargemode";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "D:\\Project\\이지노트 웹\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(1025, 518);
			this.dw_list.TabIndex = 11;
			this.dw_list.Text = "dataWindowControl1";
			this.dw_list.RowFocusChanging += new Sybase.DataWindow.RowFocusChangingEventHandler(this.dw_list_RowFocusChanging);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonAddNew);
			this.panel1.Controls.Add(this.buttonSearch);
			this.panel1.Controls.Add(this.textBoxSearchData);
			this.panel1.Controls.Add(this.labelName);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Controls.Add(this.buttonCheckCode);
			this.panel1.Controls.Add(this.textBoxCode);
			this.panel1.Controls.Add(this.buttonStart);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1025, 44);
			this.panel1.TabIndex = 12;
			// 
			// buttonAddNew
			// 
			this.buttonAddNew.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonAddNew.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonAddNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAddNew.Location = new System.Drawing.Point(668, 11);
			this.buttonAddNew.Name = "buttonAddNew";
			this.buttonAddNew.Size = new System.Drawing.Size(108, 22);
			this.buttonAddNew.TabIndex = 11;
			this.buttonAddNew.Text = "새 어린이집 등록";
			this.buttonAddNew.Click += new System.EventHandler(this.buttonAddNew_Click);
			// 
			// buttonSearch
			// 
			this.buttonSearch.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonSearch.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSearch.Location = new System.Drawing.Point(503, 11);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new System.Drawing.Size(58, 22);
			this.buttonSearch.TabIndex = 10;
			this.buttonSearch.Text = "검색";
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
			// 
			// textBoxSearchData
			// 
			this.textBoxSearchData.Location = new System.Drawing.Point(404, 12);
			this.textBoxSearchData.Name = "textBoxSearchData";
			this.textBoxSearchData.Size = new System.Drawing.Size(96, 21);
			this.textBoxSearchData.TabIndex = 9;
			this.textBoxSearchData.Text = "";
			// 
			// labelName
			// 
			this.labelName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.labelName.Location = new System.Drawing.Point(18, 16);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(374, 14);
			this.labelName.TabIndex = 8;
			this.labelName.Text = "[한빛 회계] 관리 시설";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Location = new System.Drawing.Point(11, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(387, 21);
			this.label2.TabIndex = 7;
			// 
			// buttonSave
			// 
			this.buttonSave.BackColor = System.Drawing.Color.Gainsboro;
			this.buttonSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSave.Location = new System.Drawing.Point(568, 11);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(97, 22);
			this.buttonSave.TabIndex = 6;
			this.buttonSave.Text = "관리 정보 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 44);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1025, 518);
			this.panel2.TabIndex = 13;
			// 
			// FormPersonInChargeMode
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(1025, 562);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.labelClose);
			this.Name = "FormPersonInChargeMode";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "관리 업체 접속";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormPersonInChargeMode_MouseDown);
			this.Load += new System.EventHandler(this.FormPersonInChargeMode_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormPersonInChargeMode_MouseMove);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void labelClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// True only after buttonStart_Click has stored a row and closed the form.
		/// </summary>
		public bool isOK()
		{
			return ib_ok;
		}

		/// <summary>
		/// Coordinates are relative to whichever control raised the event; both the form and label1
		/// are wired here.
		/// </summary>
		private void FormPersonInChargeMode_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ipt_mousePoint = new System.Drawing.Point(e.X, e.Y);
		}

		private void FormPersonInChargeMode_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Screen cursor minus the stored offset gives the new top-left corner. For
				// example, pressing at (20,5) with the cursor at screen (500,300) puts the form at
				// (480,295).
				int ll_x = Control.MousePosition.X - ipt_mousePoint.X;
				int ll_y = Control.MousePosition.Y - ipt_mousePoint.Y;
				SetDesktopLocation(ll_x, ll_y);
			}
		}

		/// <summary>
		/// Also called from Load and from Enter in the code box. requestList returns an empty
		/// string after a failed request, so the list ends up empty.
		/// </summary>
		private void buttonCheckCode_Click(object sender, System.EventArgs e)
		{
			string ls_result;
			ls_result = requestList();

			if (this.textBoxCode.Text.Trim() == "")
			{
				MessageBox.Show("관리 업체 코드를 입력 후 [코드 인증] 버튼을 클릭해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// The literal reply "none" means the code is unknown; the previous list is cleared.
			if (ls_result == "none")
			{
				dw_list.Reset();
				MessageBox.Show("해당 관리 업체 코드는 없습니다.\r\n\r\n관리 업체 코드를 확인 후 다시 [코드 인증] 버튼을 클릭해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Each record in the reply has the form id#1>name#2>memo#3>partnerMemo#4>tel#5>region;
			// and records follow one another with no separator.
			int ll_length = ls_result.Length;
			int ll_position2 = 0;
			int ll_position = 0;
			int ll_position3 = ls_result.IndexOf("#1>");
			string ls_userid, ls_username, ls_userMemo, ls_partnerMemo, ls_tel, ls_rRegion;
			ls_userid = ls_username = ls_userMemo = ls_partnerMemo = ls_tel = ls_rRegion = "";

			int ll_row;

			// Redraw stays off until all rows are inserted and sorted, then it is turned back on.
			dw_list.SetRedrawOff();
			dw_list.Reset();

			// Suppresses dw_list_ItemChanged and dw_list_RowFocusChanging while SetItemString and
			// InsertRow fire them.
			ib_retreive = true;

			while (ll_position3 > -1)
			{
				// ll_position2 is the record start. On the first pass ll_position is 0; later it
				// equals ll_position2, so the length is the id text before "#1>". In
				// "A#1>B#2>C#3>D#4>E#5>F;" the id is "A".
				ls_userid = ls_result.Substring(ll_position2, ll_position3 - ll_position);
				ll_position = ll_position3;

				ll_position3 = ls_result.IndexOf("#2>", ll_position + 1);
				ls_username = ls_result.Substring(ll_position + 3, ll_position3 - ll_position - 3);
				ll_position = ll_position3;

				ll_position3 = ls_result.IndexOf("#3>", ll_position + 1);
				ls_userMemo = ls_result.Substring(ll_position + 3, ll_position3 - ll_position - 3);
				ll_position = ll_position3;

				ll_position3 = ls_result.IndexOf("#4>", ll_position + 1);
				ls_partnerMemo = ls_result.Substring(ll_position + 3, ll_position3 - ll_position - 3);
				ll_position = ll_position3;

				ll_position3 = ls_result.IndexOf("#5>", ll_position + 1);
				ls_tel = ls_result.Substring(ll_position + 3, ll_position3 - ll_position - 3);
				ll_position = ll_position3;

				// The region ends at ';'. In the example, "#5>" is at 17 and ';' is at 21, so the
				// region is Substring(20, 1), which is "F".
				ll_position3 = ls_result.IndexOf(";", ll_position + 3);
				ls_rRegion = ls_result.Substring(ll_position + 3, ll_position3 - ll_position - 3);

				// The next record starts just past ';'. When that equals the reply length (22 in
				// the example), the loop stops.
				ll_position2 = ll_position3 + 1;

				ll_position = ll_position2;
				// Any exception while looking for the next record shows a message and ends the
				// loop after the current row is stored.
				try
				{
					if (ll_position == ls_result.Length)
						ll_position3 = -1;
					else
						ll_position3 = ls_result.IndexOf("#1>", ll_position + 1);
				}
				catch(Exception)
				{
					MessageBox.Show("고객센터로 문의주십시오", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					ll_position3 = -1;
				}

				// InsertRow(0) appends the row, and the same id goes into both userid and sn.
				ll_row = dw_list.InsertRow(0);
				dw_list.SetItemString(ll_row, "userid", ls_userid);
				dw_list.SetItemString(ll_row, "username", ls_username);
				dw_list.SetItemString(ll_row, "usertel", ls_tel);
				dw_list.SetItemString(ll_row, "usermemo", ls_userMemo);
				dw_list.SetItemString(ll_row, "partermemo", ls_partnerMemo);
				dw_list.SetItemString(ll_row, "rRegion", ls_rRegion);
				dw_list.SetItemString(ll_row, "sn", ls_userid);
			}

			ib_retreive = false;

			// 2016-01-30 오름차순 정렬
			if (dw_list.RowCount > 0)
			{
				// Ascending by username. buttonSearch_Click then finds the first match in this
				// order.
				dw_list.SetSort("username a");
				dw_list.Sort();

				// Makes row 1 current, visible and highlighted. The row-focus handler is active
				// again at this point.
				dw_list.SetRow(1);
				dw_list.ScrollToRow(1);
				dw_list.SelectRow(1, true);
			}


			dw_list.SetRedrawOn();
			dw_list.Refresh();
		}

		/// <summary>
		/// Posts the code and returns the whole reply body. On any failure it shows the exception
		/// message and returns an empty string, which callers treat as no records.
		/// </summary>
		private string requestList()
		{
			System.Net.WebResponse wResp = null;

			String webPage = "http://www.notehost.example/ZalveNix/checkZalveNixPersonInChargeCode2ByEW.php";
			char[] delims = { '?', '=','&' };

			byte[] sendData = null;
			int currOffset = 0;
			int paramEnd;
			string resultFromPost = "";
			// The code text is sent as typed and is not URL-encoded.
			string parameters = "personInChargeCode=" + this.textBoxCode.Text;

			try
			{
				// Create the web request  
				System.Net.WebRequest req = System.Net.WebRequest.Create(webPage);

				// Set type to POST  
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";

				System.Text.StringBuilder cleanParams = new System.Text.StringBuilder();

				if (parameters != null)
				{
					// Copies the text between each '?', '=' or '&' and then the delimiter itself,
					// so the body equals the parameter string. For example,
					// "personInChargeCode=AB12" becomes "personInChargeCode", "=", "AB12".
					while (currOffset < parameters.Length) 
					{
						paramEnd = parameters.IndexOfAny(delims, currOffset); 
						if (paramEnd == -1) 
						{
							cleanParams.Append(parameters.Substring(currOffset, 
								parameters.Length - currOffset)); 
							break; 
						} 
						else 
						{
							cleanParams.Append(parameters.Substring(currOffset, 
								paramEnd - currOffset));
							cleanParams.Append(parameters.Substring(paramEnd, 1)); 
						}
              
						currOffset = paramEnd + 1;
					}
            
					// Encode the parameters as form data  
					sendData = System.Text.Encoding.Default.GetBytes(cleanParams.ToString());  
					// ContentLength must equal the byte count written to the request stream, or
					// the request fails.
					req.ContentLength = sendData.Length; 
				
					// Write the form values into the request message  
					System.IO.Stream reqStream = req.GetRequestStream();  
					reqStream.Write(sendData, 0, sendData.Length);  
					reqStream.Close();  
				}
				else 
				{
					req.ContentLength = 0;
				}
				// Get response  
				wResp = req.GetResponse();  
				System.IO.Stream respStream = wResp.GetResponseStream();  
			
				// Encoding.Default is the system ANSI code page. Both the sent body and the read
				// reply use it.
				System.Text.Encoding enc = System.Text.Encoding.Default; 
				System.IO.StreamReader loResponseStream =  
					new System.IO.StreamReader(respStream, enc);

				resultFromPost = loResponseStream.ReadToEnd();
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message);
			}
			finally
			{
				if (wResp != null)
					wResp.Close();
			}
			return resultFromPost;
		}


		/// <summary>
		/// Closes the form with ib_ok set so the caller can read the current row's id and name. A
		/// blank code or an empty list shows a warning and keeps the form open.
		/// </summary>
		private void buttonStart_Click(object sender, System.EventArgs e)
		{
			if (this.textBoxCode.Text.Replace(" ", "") == "")
			{
				MessageBox.Show("등록된 관리 업체 코드가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (dw_list.RowCount == 0)
			{
				MessageBox.Show("관리중인 시설이 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// CurrentRow is the row focused by the user, by Load's SetRow(1), or by a search.
			is_userID = dw_list.GetItemString(dw_list.CurrentRow, "userid");
			is_userName = dw_list.GetItemString(dw_list.CurrentRow, "username");
			ib_ok = true;
			this.Close();
		}

		public string getUserSN()
		{
			return is_userID;
		}

		public string getUserName()
		{
			return is_userName;
		}

		/// <summary>
		/// Enter reruns the code check. The handler does not read its EventArgs, so null is passed.
		/// </summary>
		private void textBoxCode_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				// 인증버튼 클릭
				buttonCheckCode_Click(sender, null);
			}
		}

		/// <summary>
		/// Keeps exactly the focused row highlighted by selecting the new row and clearing the old
		/// one. It does nothing during a fill.
		/// </summary>
		private void dw_list_RowFocusChanging(object sender, Sybase.DataWindow.RowFocusChangingEventArgs e)
		{
			if (ib_retreive)
				return;

			if (dw_list.RowCount > 0 && e.NewRowNumber > 0)
				dw_list.SelectRow(e.NewRowNumber,true);
			// The old row number is checked to be between 1 and RowCount before it is deselected.
			if (e.CurrentRowNumber > 0 && e.CurrentRowNumber < dw_list.RowCount + 1)
				dw_list.SelectRow(e.CurrentRowNumber,false);
		}

		/// <summary>
		/// Posts every row whose row_status is not "N". It stops at the first failure with its
		/// message and leaves the statuses unchanged, so saving again resends those rows.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			System.Data.OleDb.OleDbConnection oledbConnection = new System.Data.OleDb.OleDbConnection();

			string ls_path = Application.StartupPath;

			oledbConnection.ConnectionString = FormZalveNixMain.is_cs;
			if (oledbConnection.State == ConnectionState.Closed)
				oledbConnection.Open();

			string ls_database = FormZalveNixMain.is_password;
			oledbConnection.Close();

			// Commits a cell still being edited, which fires ItemChanged so that row is marked "U"
			// before the loop reads row_status.
			dw_list.AcceptText();

			for (int i = 1; i <= dw_list.RowCount; i++)
			{
				if (dw_list.GetItemString(i, "row_status") != "N")
				{
					try
					{
						updateData(i);
					}
					catch(System.Exception ex)
					{
						MessageBox.Show(ex.Message, FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}

			// Runs only when every post succeeded; all rows are marked as saved.
			for (int j = 1; j <= dw_list.RowCount; j++)
			{
				dw_list.SetItemString(j, "row_status", "N");
			}
			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Posts one row's id, phone, memos and region. Any exception is rethrown to
		/// buttonSave_Click, and success means only that no exception was raised.
		/// </summary>
		private void updateData(int ai_row)
		{
			System.Net.WebResponse wResp = null;

			String webPage = "http://www.notehost.example/zalvenixVersion.html";
			char[] delims = { '?', '=','&' };

			byte[] sendData = null;
			int currOffset = 0;

			wResp = null;

			webPage = "http://www.notehost.example/ZalveNix/updateNDataByEW.php";

			sendData = null;
			currOffset = 0;
			int paramEnd;
			string line;
			// Apostrophes are removed from the phone, memo and region values but not from the id.
			// As in requestList, the values are not URL-encoded.
			string parameters = "userSN=" + dw_list.GetItemString(ai_row, "userid") 
				+ "&rTel=" + dw_list.GetItemString(ai_row, "usertel").Replace("'", "")
            	+ "&userMemo=" + dw_list.GetItemString(ai_row, "usermemo").Replace("'", "")
				+ "&partnerMemo=" + dw_list.GetItemString(ai_row, "partermemo").Replace("'", "")
				+ "&rRegion=" + dw_list.GetItemString(ai_row, "rRegion").Replace("'", "");

			try
			{
				// Create the web request  
				System.Net.WebRequest req = System.Net.WebRequest.Create(webPage); 	

				// Set type to POST  
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";		
            
				System.Text.StringBuilder cleanParams = new System.Text.StringBuilder();

				if (parameters != null)
				{
					while (currOffset < parameters.Length) 
					{
						paramEnd = parameters.IndexOfAny(delims, currOffset); 
						if (paramEnd == -1) 
						{
							cleanParams.Append(parameters.Substring(currOffset, 
								parameters.Length - currOffset)); 
							break; 
						} 
						else 
						{
							cleanParams.Append(parameters.Substring(currOffset, 
								paramEnd - currOffset));
							cleanParams.Append(parameters.Substring(paramEnd, 1)); 
						}
              
						currOffset = paramEnd + 1;
					}
            
					// Encode the parameters as form data  
					sendData = System.Text.Encoding.Default.GetBytes(cleanParams.ToString());  
					req.ContentLength = sendData.Length; 
				
					// Write the form values into the request message  
					System.IO.Stream reqStream = req.GetRequestStream();  
					reqStream.Write(sendData, 0, sendData.Length);  
					reqStream.Close();  
				}
				else 
				{
					req.ContentLength = 0;
				}
				// Get response  
				wResp = req.GetResponse();  
				System.IO.Stream respStream = wResp.GetResponseStream();  
			
				System.Text.Encoding enc = System.Text.Encoding.Default; 
				System.IO.StreamReader loResponseStream =  
					new System.IO.StreamReader(respStream, enc);
				// Up to 256 characters of the reply are read into a local string, and nothing is
				// done with them.
				char[] read = new char[256];

				int count = loResponseStream.Read(read, 0, 256);
			
				line = "";
			
				while (count > 0) 
				{
					line = new String(read, 0, count);
					line.Trim();
					break;
				}
					
			}
			catch(System.Exception)
			{
				throw;
			}
			finally
			{
				if (wResp != null)
					wResp.Close();
			}
		}

		/// <summary>
		/// Any user edit marks the row "U" so buttonSave_Click will post it. Edits made during a
		/// fill are ignored.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if (ib_retreive)
				return;

			dw_list.SetItemString(e.RowNumber, "row_status", "U");
		}

		/// <summary>
		/// The fill here is the only one done on opening, and it uses the code given to the
		/// constructor.
		/// </summary>
		private void FormPersonInChargeMode_Load(object sender, System.EventArgs e)
		{
			DesktopLocation = new Point(ii_x + 10, 152);
			buttonCheckCode_Click(sender, e);

			int li_cnt = dw_list.RowCount;
			// "n" adds group separators and the culture's decimals, and the last three characters
			// are cut off. For example, 1234 becomes "1,234.00" and then "1,234".
			string ls_count = li_cnt.ToString("n");
			ls_count = ls_count.Substring(0, ls_count.Length - 3);
			labelName.Text = "[" + getPartnerName() + "] - " + ls_count + " 개 시설을 관리중입니다.";
		}

		/// <summary>
		/// Posts the same code to a second endpoint and returns the reply body unparsed as the
		/// partner name. On failure it shows the message and returns an empty string.
		/// </summary>
		private string getPartnerName()
		{
			System.Net.WebResponse wResp = null;

			String webPage = "http://www.notehost.example/ZalveNixWeb/getZalveNixPersonInChargeName.php";
			char[] delims = { '?', '=','&' };

			byte[] sendData = null;
			int currOffset = 0;
			int paramEnd;
			string resultFromPost = "";
			string parameters = "personInChargeCode=" + this.textBoxCode.Text;

			try
			{
				// Create the web request  
				System.Net.WebRequest req = System.Net.WebRequest.Create(webPage);

				// Set type to POST  
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";

				System.Text.StringBuilder cleanParams = new System.Text.StringBuilder();

				if (parameters != null)
				{
					while (currOffset < parameters.Length) 
					{
						paramEnd = parameters.IndexOfAny(delims, currOffset); 
						if (paramEnd == -1) 
						{
							cleanParams.Append(parameters.Substring(currOffset, 
								parameters.Length - currOffset)); 
							break; 
						} 
						else 
						{
							cleanParams.Append(parameters.Substring(currOffset, 
								paramEnd - currOffset));
							cleanParams.Append(parameters.Substring(paramEnd, 1)); 
						}
              
						currOffset = paramEnd + 1;
					}
            
					// Encode the parameters as form data  
					sendData = System.Text.Encoding.Default.GetBytes(cleanParams.ToString());  
					req.ContentLength = sendData.Length; 
				
					// Write the form values into the request message  
					System.IO.Stream reqStream = req.GetRequestStream();  
					reqStream.Write(sendData, 0, sendData.Length);  
					reqStream.Close();  
				}
				else 
				{
					req.ContentLength = 0;
				}
				// Get response  
				wResp = req.GetResponse();  
				System.IO.Stream respStream = wResp.GetResponseStream();  
			
				System.Text.Encoding enc = System.Text.Encoding.Default; 
				System.IO.StreamReader loResponseStream =  
					new System.IO.StreamReader(respStream, enc);

				resultFromPost = loResponseStream.ReadToEnd();
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message);
			}
			finally
			{
				if (wResp != null)
					wResp.Close();
			}
			return resultFromPost;
		}

		/// <summary>
		/// Selects the first row whose username starts with the trimmed search text. The match is
		/// case-sensitive and culture-sensitive. Empty text matches row 1, and no match leaves the
		/// selection unchanged.
		/// </summary>
		private void buttonSearch_Click(object sender, System.EventArgs e)
		{
			int pos = 0;
			for (int i = 1; i <= dw_list.RowCount; i++)
			{
				if (dw_list.GetItemString(i, "username").StartsWith(textBoxSearchData.Text.Trim()))
				{
					pos = i;
					break;
				}
			}
			if (pos > 0)
			{
				// Clears the old highlight first, because the focus handler may not fire if the
				// target row is already current.
				dw_list.SelectRow(dw_list.CurrentRow, false);

				dw_list.SetRow(pos);
				dw_list.ScrollToRow(pos);
				dw_list.SelectRow(pos, true);
			}
		}

		/// <summary>
		/// Opens the registration web page in Internet Explorer as a separate process. The form
		/// does not wait for it or refresh its list afterwards.
		/// </summary>
		private void buttonAddNew_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process myProcess = new System.Diagnostics.Process();

			myProcess.StartInfo.FileName = @"iexplore";
			myProcess.StartInfo.Arguments = "http://notehost.example/pt/addNewEN.html";
			myProcess.StartInfo.CreateNoWindow = true;
			myProcess.Start();


		}
	}
}
