/*
 * Shows a pick list of account codes in a DataWindow and returns the code the user chooses.
 * readCode loads top-level (L) and middle-level (M) code names from codeTable plus a postfix into
 * two parallel lists. It then reads every row of the chosen type, fills the grid with names looked
 * up in those lists, and drops rows that repeat the group of the row before them. A year combo
 * decides which c_year set is read, and changing it reloads the grid. Clicking a row, or typing a
 * code or name prefix and pressing Enter, stores that row's ACode in is_selectedACode and closes
 * the form, and the caller then reads it with getACode.
 */
using Sybase.DataWindow;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace zalveNix
{
	public class FormCodeTree : Form
	{
		/// <summary>
		/// True only while readCode is inserting rows; dw_list_MouseDown returns early while it is
		/// set, so rebuilding the grid cannot pick a row and close the form.
		/// </summary>
		private bool ib_retrieve = false;

		/// <summary>
		/// 0 selects the code family whose ACodes start with 1 and whose type is '1'; any other
		/// value selects the family starting with 2 and type '2'.
		/// </summary>
		private int ii_selectedType = 0;

		private DataWindowControl dw_list;

		private OleDbConnection oleDbConnection1;

		private OleDbCommand oleDbCommand1;

		private Panel panel1;

		private Panel panel2;

		private Label label1;

		private ComboBox comboBoxType;

		private Label label2;

		private TextBox textBoxSCode;

		/// <summary>
		/// Stays empty until a row is picked, so an empty getACode result after the form closes
		/// means nothing was chosen.
		/// </summary>
		private string is_selectedACode = "";

		/// <summary>
		/// Only ii_month is used by readCode here, because the year comes from the combo index;
		/// both default to today's date for the parameterless constructor.
		/// </summary>
		private int ii_year = DateTime.Now.Year;

		private int ii_month = DateTime.Now.Month;

		private Button buttonOK;

		private Container components = null;

		public FormCodeTree()
		{
			this.InitializeComponent();
		}

		public FormCodeTree(int ai_type, int ai_year, int ai_month)
		{
			this.InitializeComponent();
			string startupPath = Application.StartupPath;
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			// Replaces the design-time library path and DataWindow object with the library that
			// sits beside the executable.
			this.dw_list.LibraryList = startupPath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_codeTable_for_tree_view";
			this.ii_selectedType = ai_type;
			this.comboBoxType.SelectedIndex = 2;
			this.ii_year = ai_year;
			this.ii_month = ai_month;
			// Year 2012 from March on, or any later year, selects index 3 (the 2012 set); any
			// earlier year, including 2012 in January or February, keeps index 2. Index 0 and 1
			// are never chosen here.
			if (this.ii_year <= 2012)
			{
				if (this.ii_year == 2012 && this.ii_month > 2)
				{
					this.comboBoxType.SelectedIndex = 3;
				}
			}
			else
			{
				this.comboBoxType.SelectedIndex = 3;
			}
		}

		public int getCodeType()
		{
			// Shifts the type up by one, so type 0 gives 1, which is the value the third query
			// filters on as type '1'.
			return this.ii_selectedType + 1;
		}

		public int getCodeSCodeYear()
		{
			// Returns the combo index 0 to 3, not a year; readCode adds 2009 to it to get the
			// year.
			return this.comboBoxType.SelectedIndex;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout and event wiring; the three-argument constructor overrides the
		/// DataWindow object and library set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.dw_list = new DataWindowControl();
			this.oleDbConnection1 = new OleDbConnection();
			this.oleDbCommand1 = new OleDbCommand();
			this.panel1 = new Panel();
			this.buttonOK = new Button();
			this.textBoxSCode = new TextBox();
			this.label2 = new Label();
			this.comboBoxType = new ComboBox();
			this.label1 = new Label();
			this.panel2 = new Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			base.SuspendLayout();
			this.dw_list.DataWindowObject = "dw_codeTable" + FormZalveNixMain.is_postfix + "_for_tree";
			this.dw_list.Dock = DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = DataWindowScrollBars.VerticalHorizontal;
			this.dw_list.Size = new Size(684, 368);
			this.dw_list.TabIndex = 2;
			this.dw_list.ItemFocusChanged += new ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.MouseDown += new MouseEventHandler(this.dw_list_MouseDown);
			this.dw_list.MouseUp += new MouseEventHandler(this.dw_list_MouseUp);
			this.dw_list.Click += new EventHandler(this.dw_list_Click);
			this.panel1.Controls.Add(this.buttonOK);
			this.panel1.Controls.Add(this.textBoxSCode);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.comboBoxType);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(684, 38);
			this.panel1.TabIndex = 3;
			this.buttonOK.Location = new Point(522, 9);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(78, 24);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "확인(엔터)";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.textBoxSCode.Location = new Point(419, 10);
			this.textBoxSCode.Name = "textBoxSCode";
			this.textBoxSCode.TabIndex = 3;
			this.textBoxSCode.Text = "";
			this.textBoxSCode.KeyDown += new KeyEventHandler(this.textBoxSCode_KeyDown);
			this.textBoxSCode.KeyPress += new KeyPressEventHandler(this.textBoxSCode_KeyPress);
			this.textBoxSCode.KeyUp += new KeyEventHandler(this.textBoxSCode_KeyUp);
			this.label2.Location = new Point(261, 14);
			this.label2.Name = "label2";
			this.label2.Size = new Size(170, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "계정 코드 또는 명칭 입력 :";
			this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxType.Items.AddRange(new object[]
			{
				"2009 년 계정",
				"2010 년 계정",
				"2011 년 계정",
				"2012 년 3 월 이후 계정"
			});
			this.comboBoxType.Location = new Point(83, 10);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new Size(162, 20);
			this.comboBoxType.TabIndex = 1;
			this.comboBoxType.SelectedIndexChanged += new EventHandler(this.comboBoxType_SelectedIndexChanged);
			this.label1.Location = new Point(14, 13);
			this.label1.Name = "label1";
			this.label1.Size = new Size(72, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "계정 유형 :";
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point(0, 38);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(684, 368);
			this.panel2.TabIndex = 4;
			base.AutoScaleBaseSize = new Size(6, 14);
			base.ClientSize = new Size(684, 406);
			base.Controls.Add(this.panel2);
			base.Controls.Add(this.panel1);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.MaximumSize = new Size(700, 2000);
			base.Name = "FormCodeTree";
			base.ShowInTaskbar = false;
			this.Text = "원하시는 목을 클릭해주십시오";
			base.Load += new EventHandler(this.FormCodeTree_Load);
			base.Activated += new EventHandler(this.FormCodeTree_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		public void readCode()
		{
			string ls_sql = "";
			string ls_code = "";
			string ls_codeText = "";
			int li_row = 0;
			int li_index = 0;
			// Index 0..3 maps to 2009..2012, one for each combo entry.
			int li_year = this.comboBoxType.SelectedIndex + 2009;
			// Opened only if closed, and closed again at the end, so every call opens it afresh.
			if (this.oleDbConnection1.State == ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}
			ArrayList lc_code = new ArrayList();
			ArrayList lc_codeText = new ArrayList();
			ls_sql = " select ";
			ls_sql += "\t\tLCode, LCodeText ";
			ls_sql += " from ";
			ls_sql = ls_sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ? and ";
			// li_year 2011 reads the '2010' set; 2012 with ii_month 2 still reads '2010', while
			// 2012 with ii_month 3 or later reads '2012'. The same chain is repeated in all three
			// queries so that they read one set.
			if (li_year < 2010)
			{
				ls_sql += "\t\tc_year = '2009' and ";
			}
			else if (li_year < 2012)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else if (li_year == 2012 && this.ii_month < 3)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else
			{
				ls_sql += "\t\tc_year = '2012' and ";
			}
			// Top-level codes: 100 to 199 for type 0, 2000 to 2999 otherwise.
			if (this.ii_selectedType == 0)
			{
				ls_sql += "\t\tACode between '100' and '199' ";
			}
			else
			{
				ls_sql += "\t\tACode between '2000' and '2999' ";
			}
			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			// OLE DB binds ? markers by position, so the parameter name is ignored; a null value
			// is sent as an empty string.
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader oleDbDataReader = this.oleDbCommand1.ExecuteReader();
			while (oleDbDataReader.Read())
			{
				// lc_code holds codes and lc_codeText holds names at the same index. Entries with
				// a blank name are left out, so those codes get no name.
				if (oleDbDataReader.GetString(1).Trim().Length > 0)
				{
					lc_code.Add(oleDbDataReader.GetString(0));
					lc_codeText.Add(oleDbDataReader.GetString(1));
				}
			}
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			// Middle-level names are appended after the top-level ones, so IndexOf finds a
			// top-level entry first if the same code is in both.
			ls_sql = " select ";
			ls_sql += "\t\tMCode, MCodeText ";
			ls_sql += " from ";
			ls_sql = ls_sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ? and ";
			if (li_year < 2010)
			{
				ls_sql += "\t\tc_year = '2009' and ";
			}
			else if (li_year < 2012)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else if (li_year == 2012 && this.ii_month < 3)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else
			{
				ls_sql += "\t\tc_year = '2012' and ";
			}
			// Middle code '999' is kept out of the lookup, so rows that carry it get the
			// placeholder name.
			ls_sql += "\t\tMCode <> '999' ";
			if (this.ii_selectedType == 0)
			{
				ls_sql += "\t\tand ACode between '10000' and '19999'";
			}
			else
			{
				ls_sql += "\t\tand ACode between '2000000' and '2999999'";
			}
			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			oleDbDataReader = this.oleDbCommand1.ExecuteReader();
			// Only this read is guarded; on a failure the SQL text is shown with the error, and
			// the names read so far are kept.
			try
			{
				while (oleDbDataReader.Read())
				{
					if (oleDbDataReader.GetString(1).Trim().Length > 0)
					{
						lc_code.Add(oleDbDataReader.GetString(0));
						lc_codeText.Add(oleDbDataReader.GetString(1));
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(ls_sql, e.Message);
			}
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			// The third query returns every row of the chosen type in L, M, S order, and that
			// order is what lets the collapse check compare each row only with the row before it.
			ls_sql = " select ";
			ls_sql += "\t\tACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
			ls_sql += " from ";
			ls_sql = ls_sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ? and ";
			if (li_year < 2010)
			{
				ls_sql += "\t\tc_year = '2009' and ";
			}
			else if (li_year < 2012)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else if (li_year == 2012 && this.ii_month < 3)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else
			{
				ls_sql += "\t\tc_year = '2012' and ";
			}
			if (this.ii_selectedType == 0)
			{
				ls_sql += "\t\ttype = '1' ";
			}
			else
			{
				ls_sql += "\t\ttype = '2' ";
			}
			ls_sql += "\torder by LCode asc, MCode asc, SCode asc ";
			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			oleDbDataReader = this.oleDbCommand1.ExecuteReader();
			// Set before Reset and InsertRow so that mouse events raised while the grid is rebuilt
			// are ignored.
			this.ib_retrieve = true;
			this.dw_list.Reset();
			while (oleDbDataReader.Read())
			{
				// InsertRow(0) appends at the end. Rows are 1-based, so row li_row-1 is the one just
				// added before this one.
				li_row = this.dw_list.InsertRow(0);
				this.dw_list.SetItemString(li_row, "acode", oleDbDataReader.GetString(0));
				this.dw_list.SetItemString(li_row, "lcode", oleDbDataReader.GetString(1));
				this.dw_list.SetItemString(li_row, "o_lcode", oleDbDataReader.GetString(1));
				ls_code = oleDbDataReader.GetString(1);
				li_index = lc_code.IndexOf(ls_code);
				// A code that is not in the lookup lists gets a fixed placeholder name.
				ls_codeText = (li_index >= 0) ? lc_codeText[li_index].ToString() : "내용없음";
				this.dw_list.SetItemString(li_row, "lcodetext", ls_codeText);
				this.dw_list.SetItemString(li_row, "o_lcodetext", ls_codeText);
				// A 5- or 7-character ACode marks a middle-level row, matching the lengths of the
				// type-0 and type-1 middle ranges.
				if (oleDbDataReader.GetString(0).Length == 7 || oleDbDataReader.GetString(0).Length == 5)
				{
					this.dw_list.SetItemString(li_row, "mcode", oleDbDataReader.GetString(3));
					this.dw_list.SetItemString(li_row, "o_mcode", oleDbDataReader.GetString(3));
					ls_code = oleDbDataReader.GetString(3);
					// For a missing code IndexOf returns -1, the indexer throws, and the catch
					// puts in the placeholder.
					li_index = lc_code.IndexOf(ls_code);
					try
					{
						ls_codeText = lc_codeText[li_index].ToString();
					}
					catch (Exception ex)
					{
						string message = ex.Message;
						ls_codeText = "내용없음";
					}
					this.dw_list.SetItemString(li_row, "mcodetext", ls_codeText);
					this.dw_list.SetItemString(li_row, "o_mcodetext", ls_codeText);
				}
				// An 8- or 10-character ACode marks a bottom-level row, which gets both M and S
				// columns; content is left unset when the year is 2009.
				if (oleDbDataReader.GetString(0).Length == 10 || oleDbDataReader.GetString(0).Length == 8)
				{
					ls_code = oleDbDataReader.GetString(3);
					li_index = lc_code.IndexOf(ls_code);
					try
					{
						ls_codeText = lc_codeText[li_index].ToString();
					}
					catch (Exception ex)
					{
						string message = ex.Message;
						ls_codeText = "내용없음";
					}
					this.dw_list.SetItemString(li_row, "mcode", oleDbDataReader.GetString(3));
					this.dw_list.SetItemString(li_row, "o_mcode", oleDbDataReader.GetString(3));
					this.dw_list.SetItemString(li_row, "mcodetext", ls_codeText);
					this.dw_list.SetItemString(li_row, "o_mcodetext", ls_codeText);
					this.dw_list.SetItemString(li_row, "scode", oleDbDataReader.GetString(5));
					this.dw_list.SetItemString(li_row, "o_scode", oleDbDataReader.GetString(5));
					this.dw_list.SetItemString(li_row, "scodetext", oleDbDataReader.GetString(6));
					this.dw_list.SetItemString(li_row, "o_scodetext", oleDbDataReader.GetString(6));
					if (li_year > 2009)
					{
						this.dw_list.SetItemString(li_row, "content", oleDbDataReader.GetString(7));
					}
				}
				// A non-bottom row is deleted when it has the same lcode as the previous row and
				// either a null mcode, or the same mcode as that row and no scode. Example: if row
				// 3 has lcode A and a new top-level row 4 also has A, row 4 is removed and the
				// next InsertRow returns 4 again.
				if (li_row > 1 && this.dw_list.GetItemString(li_row, "acode").Length != 10 && this.dw_list.GetItemString(li_row, "acode").Length != 8 && this.dw_list.GetItemString(li_row - 1, "lcode") == this.dw_list.GetItemString(li_row, "lcode"))
				{
					if (this.dw_list.IsItemNull(li_row, "mcode"))
					{
						this.dw_list.DeleteRow(li_row);
					}
					else if (!this.dw_list.IsItemNull(li_row, "mcode") && this.dw_list.GetItemString(li_row - 1, "mcode") == this.dw_list.GetItemString(li_row, "mcode") && this.dw_list.IsItemNull(li_row, "scode"))
					{
						this.dw_list.DeleteRow(li_row);
					}
				}
			}
			// Cleared after the last insert, so clicks are handled again from here on.
			this.ib_retrieve = false;
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}

		private void FormCodeTree_Load(object sender, EventArgs e)
		{
			// The form opens 20 pixels up and left of the mouse, held inside a 1024x768 area.
			// Example: mouse X 1000 and a form 700 wide gives 980; since 980+700 > 1024, the value
			// becomes 1024-700-50 = 274.
			int li_x = Control.MousePosition.X - 20;
			int li_y = Control.MousePosition.Y - 20;
			if (li_x + base.Size.Width > 1024)
			{
				li_x = 1024 - base.Size.Width - 50;
			}
			if (li_y + base.Size.Height > 768)
			{
				li_y = 768 - base.Size.Height - 50;
			}
			base.DesktopLocation = new Point(li_x, li_y);
			// The grid is loaded before the search box gets focus, and the wheel handler lets the
			// list scroll while typing focus stays in the box.
			this.readCode();
			this.textBoxSCode.Focus();
			this.textBoxSCode.MouseWheel += new MouseEventHandler(this.textBoxSCode_MouseWheel);
		}

		private void textBoxSCode_MouseWheel(object sender, MouseEventArgs e)
		{
			// Scrolls one line per wheel event, whatever the size of Delta; a Delta of 0 scrolls
			// up.
			if (e.Delta < 0)
			{
				this.dw_list.Scroll(ScrollAction.LineDown);
			}
			else
			{
				this.dw_list.Scroll(ScrollAction.LineUp);
			}
		}

		private void dw_list_ItemFocusChanged(object sender, ItemFocusChangedEventArgs e)
		{
		}

		public string getACode()
		{
			return this.is_selectedACode;
		}

		private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.readCode();
		}

		private void FormCodeTree_Activated(object sender, EventArgs e)
		{
			this.textBoxSCode.Focus();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			int li_row = 0;
			// First pass looks for an exact match of scode against the trimmed input; rows are
			// 1-based, so the loop runs through RowCount.
			for (int i = 1; i < this.dw_list.RowCount + 1; i++)
			{
				if (this.dw_list.GetItemString(i, "scode") == this.textBoxSCode.Text.Trim())
				{
					li_row = i;
					break;
				}
			}
			if (li_row == 0)
			{
				// Runs only when no code matched: it takes the first row whose scodetext begins
				// with the input, which is the earliest such row in L, M, S order.
				for (int j = 1; j < this.dw_list.RowCount + 1; j++)
				{
					if (this.dw_list.GetItemString(j, "scodetext").StartsWith(this.textBoxSCode.Text.Trim()))
					{
						li_row = j;
						break;
					}
				}
			}
			if (li_row > 0)
			{
				// Makes the found row current so that the ACode read below comes from it.
				this.dw_list.SetRow(li_row);
				this.dw_list.ScrollToRow(li_row);
				this.dw_list.AcceptText();
				this.is_selectedACode = this.dw_list.GetItemString(this.dw_list.CurrentRow, "acode");
				base.Close();
				return;
			}
			// When nothing matches, the form stays open with a message so the user can retype or
			// click a row.
			MessageBox.Show("[" + this.textBoxSCode.Text.Trim() + "] 으로 검색된 계정 코드 또는 계정 명칭이 없습니다.\r\n\r\n" + "확인 후 다시 입력 또는 아래의 목록에서 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void textBoxSCode_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void textBoxSCode_KeyUp(object sender, KeyEventArgs e)
		{
		}

		private void textBoxSCode_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Enter runs the same search as the button; the handler does not use its
				// arguments, so null is passed.
				this.buttonOK_Click(sender, null);
			}
		}

		private void dw_list_MouseUp(object sender, MouseEventArgs e)
		{
		}

		private void dw_list_Click(object sender, EventArgs e)
		{
		}

		private void dw_list_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.ib_retrieve)
			{
				return;
			}
			this.dw_list.AcceptText();
			// With no current row, for example on an empty grid, the click does nothing and the
			// form stays open.
			if (this.dw_list.CurrentRow < 1)
			{
				return;
			}
			// A click in the grid takes the current row's ACode and closes the form.
			this.is_selectedACode = this.dw_list.GetItemString(this.dw_list.CurrentRow, "acode");
			base.Close();
		}
	}
}
