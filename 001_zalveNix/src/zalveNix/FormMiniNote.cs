/*
 * Shows a small borderless, always-on-top popup that lists note entries or calendar memos for a
 * date range and places itself near the mouse cursor. The four-argument constructor picks a
 * DataWindow layout and title from the type code, then loadList queries the OleDb database and
 * fills dw_list one row at a time. Both loadList and getFullTreePath share oleDbConnection1 and
 * reassign oleDbCommand1. The Load handler positions the form again after construction, and
 * dragging the background picture moves the window.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Text;

namespace zalveNix
{
	public partial class FormMiniNote : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Cursor offset from the form's top-left corner, captured on mouse-down and kept constant
		/// while dragging.
		/// </summary>
		private System.Drawing.Point ipt_mousePoint;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.PictureBox pictureBoxClose;
		private Sybase.DataWindow.DataWindowControl dw_list;
		/// <summary>
		/// List type code; loadList runs a query only for 1, 10, 11, 12, 31 or 32, so the default 0
		/// produces an empty list.
		/// </summary>
		private int ii_type = 0;
		/// <summary>
		/// Dates are sliced as yyyyMMdd text: characters 0-3 are the year, 4-5 the month and 6-7
		/// the day.
		/// </summary>
		private string is_startDate = "";
		private string is_toDate = "";
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelNotice;
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;
		private System.Data.OleDb.OleDbCommand oleDbCommand3;
		private System.Data.OleDb.OleDbConnection oleDbConnection3;

		/// <summary>
		/// Stays -1 unless the note-ID constructor sets it; the Load handler only checks whether it
		/// is above zero.
		/// </summary>
		private int ii_noteID = -1;
		ArrayList ial_bank = new ArrayList();
		ArrayList ial_card = new ArrayList();

		private System.ComponentModel.Container components = null;


		public FormMiniNote()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Type codes 1, 10, 11, 12 and 32 need as_start to be at least 8 characters, and 1, 10 and
		/// 32 also need as_to; type 31 reads only 6 characters. Any other code keeps the designer's
		/// DataWindow object and title.
		/// </summary>
		public FormMiniNote(String as_storageLocation, int ai_type, String as_start, String as_to)
		{
			InitializeComponent();

			String ls_systemPath;
			
			ls_systemPath = Application.StartupPath;
			
			// The DataWindow library is expected next to the executable, replacing the
			// designer-time path.
			dw_list.LibraryList		= ls_systemPath + @"\zalvenix.pbl";


					is_startDate		= as_start;
					is_toDate			= as_to;
					ii_type				= ai_type;

					// Codes 1 and 11 get income titles and 10 and 12 get expense titles, but
					// loadList runs the same query for each pair; only the title text differs.
					if(ai_type == 1)
					{
						dw_list.DataWindowObject = "dw_mininote";
						labelTitle.Text = is_startDate.Substring(0, 4) + "/";
						labelTitle.Text += is_startDate.Substring(4, 2) + "/";
						labelTitle.Text += is_startDate.Substring(6, 2) + " 에서 ";
						labelTitle.Text += is_toDate.Substring(0, 4) + "/";
						labelTitle.Text += is_toDate.Substring(4, 2) + "/";
						labelTitle.Text += is_toDate.Substring(6, 2) + " 동안의 수입 목록";
					}

					if(ai_type == 10)
					{
						dw_list.DataWindowObject = "dw_mininote";
						labelTitle.Text = is_startDate.Substring(0, 4) + "/";
						labelTitle.Text += is_startDate.Substring(4, 2) + "/";
						labelTitle.Text += is_startDate.Substring(6, 2) + " 에서 ";
						labelTitle.Text += is_toDate.Substring(0, 4) + "/";
						labelTitle.Text += is_toDate.Substring(4, 2) + "/";
						labelTitle.Text += is_toDate.Substring(6, 2) + " 동안의 전체 지출 목록";
					}



					if(ai_type == 11)
					{
						dw_list.DataWindowObject = "dw_mininote";
						labelTitle.Text = is_startDate.Substring(0, 4) + "/";
						labelTitle.Text += is_startDate.Substring(4, 2) + "/";
						labelTitle.Text += is_startDate.Substring(6, 2) + " 의 수입 내역 ";
					}
					if(ai_type == 12)
					{
						dw_list.DataWindowObject = "dw_mininote";
						labelTitle.Text = is_startDate.Substring(0, 4) + "/";
						labelTitle.Text += is_startDate.Substring(4, 2) + "/";
						labelTitle.Text += is_startDate.Substring(6, 2) + " 의 지출 내역 ";
					}
					// Types 31 and 32 switch to the calendar layout, which loadList fills with
					// date, memo and weekday columns instead of money.
					if(ai_type == 31)
					{
						dw_list.DataWindowObject = "dw_mininote_calendar";
						labelTitle.Text = is_startDate.Substring(0, 4) + " 년 ";
						labelTitle.Text += is_startDate.Substring(4, 2) + " 월의 일정";
					}
					if(ai_type == 32)
					{
						dw_list.DataWindowObject = "dw_mininote_calendar";
						labelTitle.Text = is_startDate.Substring(0, 4) + "/";
						labelTitle.Text += is_startDate.Substring(4, 2) + "/" + is_startDate.Substring(6, 2);
						labelTitle.Text += " 에서 ";
						labelTitle.Text += is_toDate.Substring(0, 4) + "/";
						labelTitle.Text += is_toDate.Substring(4, 2) + "/" + is_toDate.Substring(6, 2);
						labelTitle.Text += " 동안의 일정 ";
					}

			// The connection string comes from a static on the main form, so that form must have
			// set it before this popup is created.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;


			int li_x_pos;
			int li_y_pos;

			// The form is placed up and left of the cursor and clamped: a cursor at (300, 10)
			// gives (-100, -10), which becomes (60, 60), while one at (1200, 500) gives (800,
			// 480), capped to (600, 300).
			li_x_pos = System.Windows.Forms.Cursor.Position.X - 400;
			li_y_pos = System.Windows.Forms.Cursor.Position.Y - 20;

			if(li_x_pos < 1)
			{
				li_x_pos = 60;;
			}
			if(li_y_pos < 1)
			{
				li_y_pos = 60;
			}
			if(li_x_pos > 600)
			{
				li_x_pos = 600;
			}
			if(li_y_pos > 300)
			{
				li_y_pos = 300;
			}


			this.SetDesktopLocation(li_x_pos, li_y_pos);


			// The query runs here in the constructor, so the list is already filled before the
			// form is shown.
			loadList();
		}

		/// <summary>
		/// ii_type stays 0 with this constructor, so loadList runs no query, resets the empty list
		/// and makes the notice label visible.
		/// </summary>
		public FormMiniNote(String as_storageLocation, int ai_noteID)
		{
			InitializeComponent();

			String ls_systemPath;
			
			ls_systemPath = Application.StartupPath;
			
			dw_list.LibraryList		= ls_systemPath + @"\zalvenix.pbl";

			dw_list.DataWindowObject	= "dw_mininote";

			labelTitle.Text	= "[그룹 설정 내역 상세 안내]";

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;


			int li_x_pos;
			int li_y_pos;

			li_x_pos = System.Windows.Forms.Cursor.Position.X - 400;
			li_y_pos = System.Windows.Forms.Cursor.Position.Y - 20;

			if(li_x_pos < 1)
			{
				li_x_pos = 60;;
			}
			if(li_y_pos < 1)
			{
				li_y_pos = 60;
			}
			if(li_x_pos > 600)
			{
				li_x_pos = 600;
			}
			if(li_y_pos > 300)
			{
				li_y_pos = 300;
			}


			this.SetDesktopLocation(li_x_pos, li_y_pos);

					// Set after positioning so that the Load handler later chooses its note-ID
					// placement branch.
					ii_noteID = ai_noteID;

			loadList();
		}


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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMiniNote));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.pictureBoxClose = new System.Windows.Forms.PictureBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelNotice = new System.Windows.Forms.Label();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.oleDbCommand3 = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection3 = new System.Data.OleDb.OleDbConnection();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(403, 353);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			// 
			// dw_list
			// 
			this.dw_list.BorderStyle = Sybase.DataWindow.DataWindowBorderStyle.None;
			this.dw_list.DataWindowObject = "dw_mininote";
			this.dw_list.LibraryList = "C:\\Program Files\\CyraRia\\lanrerel\\yuritdw.pbl";
			this.dw_list.Location = new System.Drawing.Point(9, 57);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(383, 285);
			this.dw_list.TabIndex = 18;
			this.dw_list.Text = "dataWindowControl1";
			// 
			// pictureBoxClose
			// 
			this.pictureBoxClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxClose.BackgroundImage")));
			this.pictureBoxClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBoxClose.Location = new System.Drawing.Point(373, 17);
			this.pictureBoxClose.Name = "pictureBoxClose";
			this.pictureBoxClose.Size = new System.Drawing.Size(14, 13);
			this.pictureBoxClose.TabIndex = 19;
			this.pictureBoxClose.TabStop = false;
			this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
			// 
			// labelTitle
			// 
			this.labelTitle.BackColor = System.Drawing.Color.LightSteelBlue;
			this.labelTitle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelTitle.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.labelTitle.Location = new System.Drawing.Point(8, 36);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(379, 21);
			this.labelTitle.TabIndex = 20;
			this.labelTitle.Text = "0000/00/00 에서 0000/00/00 동안의 수입 목록";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelNotice
			// 
			this.labelNotice.BackColor = System.Drawing.Color.Lavender;
			this.labelNotice.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelNotice.Location = new System.Drawing.Point(8, 120);
			this.labelNotice.Name = "labelNotice";
			this.labelNotice.Size = new System.Drawing.Size(379, 21);
			this.labelNotice.TabIndex = 21;
			this.labelNotice.Text = "검색된 내용이 없습니다";
			this.labelNotice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelNotice.Visible = false;
			// 
			// FormMiniNote
			// 
			this.ClientSize = new System.Drawing.Size(403, 353);
			this.Controls.Add(this.labelNotice);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.pictureBoxClose);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormMiniNote";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "MiniNote";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(128)));
			this.Load += new System.EventHandler(this.FormMiniNote_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Records where inside the form the cursor was pressed, in screen coordinates relative to
		/// the form's Left and Top.
		/// </summary>
		private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.ipt_mousePoint = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X - this.Left, System.Windows.Forms.Cursor.Position.Y - this.Top);
		}

		/// <summary>
		/// Only moves the form while the left button is held, subtracting the stored offset so the
		/// grabbed point stays under the cursor.
		/// </summary>
		private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				int li_x_pos;
				int li_y_pos;

				li_x_pos = System.Windows.Forms.Cursor.Position.X - this.ipt_mousePoint.X;
				li_y_pos = System.Windows.Forms.Cursor.Position.Y - this.ipt_mousePoint.Y;


				this.SetDesktopLocation(li_x_pos, li_y_pos);
			}

		}

		private void pictureBoxClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Maps English DayOfWeek names to one-character weekday labels; any other input returns an
		/// empty string.
		/// </summary>
		private String getWeekKor(String as_engWeek)
		{
			if(as_engWeek == "Sunday")
			{
				return "일";
			}
			if(as_engWeek == "Monday")
			{
				return "월";
			}
			if(as_engWeek == "Tuesday")
			{
				return "화";
			}
			if(as_engWeek == "Wednesday")
			{
				return "수";
			}
			if(as_engWeek == "Thursday")
			{
				return "목";
			}
			if(as_engWeek == "Friday")
			{
				return "금";
			}
			if(as_engWeek == "Saturday")
			{
				return "토";
			}
			return "";
		}


		/// <summary>
		/// Clears the DataWindow, opens the shared connection if it is closed, builds one SQL
		/// string per type code, reads every row into dw_list and finally closes the connection and
		/// shows the notice if no rows were added.
		/// </summary>
		private void loadList()
		{
			int li_rowIndex = 0;
			String ls_selectString = "";

			this.dw_list.Reset();

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}


			if(ii_type == 1 || ii_type == 10 || ii_type == 11 || ii_type == 12 || ii_type == 31 || ii_type == 32)
			{
				// The date filter concatenates the year, month and day text columns, so the
				// comparison is a string comparison that only works if every part is zero-padded
				// like the yyyyMMdd fields.
				if(ii_type == 11 || ii_type == 1)
				{
					ls_selectString  = " select ";
					ls_selectString += "		 noteDateYear + noteDateMonth, noteDateDay, noteMemo, noteMoney ";
					ls_selectString += "	from ";
					ls_selectString += "		noteData" + FormZalveNixMain.is_postfix + "";
					ls_selectString += "	where ";
					ls_selectString += "		" + "(noteDateYear + noteDateMonth + noteDateDay between ? and ?)";
					ls_selectString += "		and minus = 'N'  ";
					ls_selectString += "		and dataType = '1' ";
					ls_selectString += "		and noteid = ?";
				}
				else if(ii_type == 12 || ii_type == 10)
				{
					ls_selectString  = " select ";
					ls_selectString += "		 noteDateYear + noteDateMonth, noteDateDay, noteMemo, noteMoney ";
					ls_selectString += "	from ";
					ls_selectString += "		noteData" + FormZalveNixMain.is_postfix + "";
					ls_selectString += "	where ";
					ls_selectString += "		" + "(noteDateYear + noteDateMonth + noteDateDay between ? and ?)";
					ls_selectString += "		and minus = 'N'  ";
					ls_selectString += "		and dataType = '2' ";
					ls_selectString += "		and noteid = ?";
				}
				else if(ii_type == 31)
				{
					// Types 31 and 32 run identical SQL and differ only in the dates the caller
					// passes.
					ls_selectString  = " select ";
					ls_selectString += "		memoDate, memoData ";
					ls_selectString += " from ";
					ls_selectString += "		calendarNoteMemoTable" + FormZalveNixMain.is_postfix + " ";
					ls_selectString += " where ";
					ls_selectString += "		" + "(memoDate between ? and ?)";
					ls_selectString += "		and noteid = ?";
				}
				else if(ii_type == 32)
				{
					ls_selectString  = " select ";
					ls_selectString += "		memoDate, memoData ";
					ls_selectString += " from ";
					ls_selectString += "		calendarNoteMemoTable" + FormZalveNixMain.is_postfix + " ";
					ls_selectString += " where ";
					ls_selectString += "		" + "(memoDate between ? and ?)";
					ls_selectString += "		and noteid = ?";
				}




				// OleDb binds ? placeholders by position rather than by name, so these parameters
				// must be added in the order start date, end date, note id.
				oleDbCommand1 = new OleDbCommand(ls_selectString, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@startDate", is_startDate ?? "");
				oleDbCommand1.Parameters.AddWithValue("@toDate", is_toDate ?? "");
				// The noteid filter is bound to FormZalveNixMain.is_password; a null value becomes
				// an empty string rather than a DBNull.
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

				System.Data.OleDb.OleDbDataReader dataReader = this.oleDbCommand1.ExecuteReader();

				// Redraw stays off while rows are inserted, so the control repaints once at the
				// end instead of once per row.
				dw_list.SetRedrawOff();

				String ls_tempWeek = "";

				while (dataReader.Read()) 
				{
					// InsertRow(0) appends after the last row, so rows keep the reader's order.
					li_rowIndex = dw_list.InsertRow(0);

					if(ii_type == 31 || ii_type == 32)
					{
						// memoDate is read as yyyyMMdd text; the day part becomes the date column.
						dw_list.SetItemString(li_rowIndex, "notedate",	dataReader.GetString(0).Substring(6, 2) + " 일");
						dw_list.SetItemString(li_rowIndex, "notememo",	dataReader.GetString(1));

						DateTime ldt_temp;

						// The same text is parsed into a DateTime only to find its weekday; a
						// value that is not a valid date throws here.
						ldt_temp = new DateTime(
							Convert.ToInt32(dataReader.GetString(0).Substring(0, 4)), 
							Convert.ToInt32(dataReader.GetString(0).Substring(4, 2)), 
							Convert.ToInt32(dataReader.GetString(0).Substring(6, 2)), 
							0, 
							0,
							0,
							0);

						ls_tempWeek = this.getWeekKor(ldt_temp.DayOfWeek.ToString());

						dw_list.SetItemString(li_rowIndex, "noteweek",	ls_tempWeek);
					}
					else
					{
						// Column 0 is year plus month, so characters 4-5 give the month, and the
						// day column is appended to it.
						dw_list.SetItemString(li_rowIndex, "notedate",	dataReader.GetString(0).Substring(4, 2) + dataReader.GetString(1));
						dw_list.SetItemString(li_rowIndex, "notememo",	dataReader.GetString(2));
						// noteMoney is read as a 32-bit integer and widened for the DataWindow's
						// double setter.
						dw_list.SetItemDouble(li_rowIndex, "notemoney",	dataReader.GetInt32(3));
					}
				}

				dw_list.SetRedrawOn();
				dw_list.Refresh();


				dataReader.Close();
				oleDbCommand1.Dispose();
			}

			// The connection is closed even when no query ran; the row count then decides whether
			// the empty-list notice is shown.
			oleDbConnection1.Close();
			if(dw_list.RowCount == 0)
			{
				this.labelNotice.Visible = true;
			}

		}

		/// <summary>
		/// Walks up treeTable from the given id through treeParent until a parent of 0, prepending
		/// each treeName with ⇒. The first segment is then dropped: A⇒B⇒C returns B⇒C. A missing
		/// row replaces the whole path with a notice text.
		/// </summary>
		private String getFullTreePath(int ai_treeID)
		{
			String ls_sql;
			String ls_path = "";
			String ls_strParentID = ai_treeID.ToString();
			int li_index = -99;
			long ll_parentID;

			bool lb_conclose = false;

			// Remembers whether this method opened the connection, so it closes the connection
			// only in that case and leaves a caller's open connection alone.
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				lb_conclose = true;
			}

			if(lb_conclose)
			{
				oleDbConnection1.Open();
			}



			ll_parentID = Convert.ToInt32(ls_strParentID);

			ls_path = "";
			// Each pass reads the current node, prepends its name and moves ll_parentID to that
			// node's parent.
			while(ll_parentID != 0)
			{

				ls_sql = " select ";
				ls_sql += "		treeParent, treeName, treeType ";
				ls_sql += "	from ";
				ls_sql += "		treeTable ";
				ls_sql += " where ";
				ls_sql += "		treeID = " + ll_parentID.ToString();

				oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);

				System.Data.OleDb.OleDbDataReader dataReader = this.oleDbCommand1.ExecuteReader();

				if(dataReader.HasRows)
				{
					while (dataReader.Read()) 
					{
						if(ls_path.Trim().Length != 0)
						{
							ls_path = dataReader.GetString(1) + "⇒" + ls_path;
						}
						else
						{
							ls_path = dataReader.GetString(1);
						}

						ll_parentID = dataReader.GetInt32(0);
						dataReader.GetString(2);
					}
				}
				else
				{
					// A missing id ends the walk, and the notice string becomes the returned path.
					ll_parentID = 0;
					dataReader.Close();
					ls_path = " [삭제된 항목] 항목 정리가 필요합니다!";
					break;
				}

				dataReader.Close();
			}

			oleDbCommand1.Dispose();
			if(lb_conclose)
			{
				oleDbConnection1.Close();
			}

			// The separator is a single character, so skipping li_index + 1 characters removes the
			// topmost name and its separator.
			li_index = ls_path.IndexOf("⇒", 0);

			if(li_index > 0)
			{
				ls_path = ls_path.Substring(li_index + 1, ls_path.Length - li_index - 1);
			}
			

			return ls_path;
		}

		/// <summary>
		/// Runs after the constructor, so this placement overrides the constructor's one, with a
		/// larger vertical limit of 400.
		/// </summary>
		private void FormMiniNote_Load(object sender, System.EventArgs e)
		{
			// The note-ID form is placed 100 pixels above the cursor instead of 20, then clamped
			// to the same ranges.
			if(ii_noteID > 0)
			{
				int li_x_pos;
				int li_y_pos;

				li_x_pos = System.Windows.Forms.Cursor.Position.X - 400;
				li_y_pos = System.Windows.Forms.Cursor.Position.Y - 100;

				if(li_x_pos < 1)
				{
					li_x_pos = 60;;
				}
				if(li_y_pos < 1)
				{
					li_y_pos = 60;
				}
				if(li_x_pos > 600)
				{
					li_x_pos = 600;
				}
				if(li_y_pos > 400)
				{
					li_y_pos = 400;
				}


				this.SetDesktopLocation(li_x_pos, li_y_pos);

				return;
			}

			int li_x_pos2;
			int li_y_pos2;

			li_x_pos2 = System.Windows.Forms.Cursor.Position.X - 400;
			li_y_pos2 = System.Windows.Forms.Cursor.Position.Y - 20;

			if(li_x_pos2 < 1)
			{
				li_x_pos2 = 60;;
			}
			if(li_y_pos2 < 1)
			{
				li_y_pos2 = 60;
			}
			if(li_x_pos2 > 600)
			{
				li_x_pos2 = 600;
			}
			if(li_y_pos2 > 400)
			{
				li_y_pos2 = 400;
			}


			this.SetDesktopLocation(li_x_pos2, li_y_pos2);
		}
	}
}
