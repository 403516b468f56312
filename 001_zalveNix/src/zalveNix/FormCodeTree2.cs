/*
 * Shows the same three-query account-code list as FormCodeTree, but with no search box or year
 * combo, and closes as soon as the focused row changes. The c_year set comes directly from the
 * year and month passed to the constructor. Load places the form near the mouse and calls
 * readCode. ib_retrieve stays true while rows are inserted, so the focus changes caused by filling
 * the grid do not close the form, and the caller reads the chosen ACode with getACode.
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
	public class FormCodeTree2 : Form
	{
		private DataWindowControl dw_list;

		private OleDbConnection oleDbConnection1;

		private OleDbCommand oleDbCommand1;

		/// <summary>
		/// True only while readCode inserts rows; dw_list_ItemFocusChanged returns early while it
		/// is set, because inserting rows moves focus and would otherwise close the form.
		/// </summary>
		private bool ib_retrieve = false;

		/// <summary>
		/// 0 selects the family whose ACodes start with 1 and whose type is '1'; any other value
		/// selects the family starting with 2 and type '2'.
		/// </summary>
		private int ii_selectedType = 0;

		/// <summary>
		/// Together with ii_month, this decides which c_year set every query reads; both default to
		/// today's date for the parameterless constructor.
		/// </summary>
		private int ii_year = DateTime.Now.Year;

		private int ii_month = DateTime.Now.Month;

		/// <summary>
		/// Stays empty until a row gains focus after loading.
		/// </summary>
		private string is_selectedACode = "";

		private Container components = null;

		public FormCodeTree2()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Swaps in the library beside the executable; the type, year and month set here feed every
		/// query in readCode.
		/// </summary>
		public FormCodeTree2(int ai_type, int ai_year, int ai_month)
		{
			this.InitializeComponent();
			string startupPath = Application.StartupPath;
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			this.dw_list.LibraryList = startupPath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_codeTable_for_tree_view";
			this.ii_selectedType = ai_type;
			this.ii_year = ai_year;
			this.ii_month = ai_month;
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
		/// Designer layout: the grid fills the whole form, and only Load and focus changes are
		/// wired.
		/// </summary>
		private void InitializeComponent()
		{
			this.dw_list = new DataWindowControl();
			this.oleDbConnection1 = new OleDbConnection();
			this.oleDbCommand1 = new OleDbCommand();
			base.SuspendLayout();
			this.dw_list.DataWindowObject = "dw_codeTable" + FormZalveNixMain.is_postfix + "_for_tree";
			this.dw_list.Dock = DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = DataWindowScrollBars.VerticalHorizontal;
			this.dw_list.Size = new Size(684, 406);
			this.dw_list.TabIndex = 2;
			this.dw_list.ItemFocusChanged += new ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			base.AutoScaleBaseSize = new Size(6, 14);
			base.ClientSize = new Size(684, 406);
			base.Controls.Add(this.dw_list);
			base.MaximumSize = new Size(700, 2000);
			base.Name = "FormCodeTree2";
			base.ShowInTaskbar = false;
			this.Text = "원하시는 목을 클릭해주십시오";
			base.Load += new EventHandler(this.FormCodeTree2_Load);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Needs the connection string that only the three-argument constructor sets.
		/// </summary>
		public void readCode()
		{
			string ls_sql = "";
			string ls_code = "";
			string ls_codeText = "";
			int li_row = 0;
			int li_index = 0;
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
			// Year 2011 reads the '2010' set; 2012 with month 1 or 2 also reads '2010'; 2012 from
			// March on, or any later year, reads '2012'. The chain is repeated in all three
			// queries so that they agree.
			if (this.ii_year < 2010)
			{
				ls_sql += "\t\tc_year = '2009' and ";
			}
			else if (this.ii_year < 2012)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else if (this.ii_year == 2012 && this.ii_month < 3)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else
			{
				ls_sql += "\t\tc_year = '2012' and ";
			}
			if (this.ii_selectedType == 0)
			{
				// Top-level codes: 100 to 199 for type 0, 2000 to 2999 otherwise.
				ls_sql += "\t\tACode between '100' and '199' ";
			}
			else
			{
				ls_sql += "\t\tACode between '2000' and '2999' ";
			}
			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			// OLE DB binds ? markers by position, so the name is ignored; a null value is sent as
			// an empty string.
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader oleDbDataReader = this.oleDbCommand1.ExecuteReader();
			while (oleDbDataReader.Read())
			{
				if (oleDbDataReader.GetString(1).Trim().Length > 0)
				{
					lc_code.Add(oleDbDataReader.GetString(0));
					lc_codeText.Add(oleDbDataReader.GetString(1));
				}
			}
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			// Middle-level names go into the same lists after the top-level ones, so IndexOf finds
			// a top-level entry first if a code is in both.
			ls_sql = " select ";
			ls_sql += "\t\tMCode, MCodeText ";
			ls_sql += " from ";
			ls_sql = ls_sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ? and ";
			if (this.ii_year < 2010)
			{
				ls_sql += "\t\tc_year = '2009' and ";
			}
			else if (this.ii_year < 2012)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else if (this.ii_year == 2012 && this.ii_month < 3)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else
			{
				ls_sql += "\t\tc_year = '2012' and ";
			}
			// Middle code '999' is kept out of the lookup, so rows that carry it show the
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
			// This read has no catch, so a failure leaves readCode with the exception.
			while (oleDbDataReader.Read())
			{
				if (oleDbDataReader.GetString(1).Trim().Length > 0)
				{
					lc_code.Add(oleDbDataReader.GetString(0));
					lc_codeText.Add(oleDbDataReader.GetString(1));
				}
			}
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			// Rows come back in L, M, S order, which the collapse check below relies on to compare
			// each row only with the one before it.
			ls_sql = " select ";
			ls_sql += "\t\tACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
			ls_sql += " from ";
			ls_sql = ls_sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ? and ";
			if (this.ii_year < 2010)
			{
				ls_sql += "\t\tc_year = '2009' and ";
			}
			else if (this.ii_year < 2012)
			{
				ls_sql += "\t\tc_year = '2010' and ";
			}
			else if (this.ii_year == 2012 && this.ii_month < 3)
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
			// Raised before Reset so that focus events fired while rows are inserted do not close
			// the form.
			this.ib_retrieve = true;
			this.dw_list.Reset();
			while (oleDbDataReader.Read())
			{
				// Rows are appended and 1-based. li_row-1 is the previously added row that the
				// collapse check below compares against.
				li_row = this.dw_list.InsertRow(0);
				this.dw_list.SetItemString(li_row, "acode", oleDbDataReader.GetString(0));
				this.dw_list.SetItemString(li_row, "lcode", oleDbDataReader.GetString(1));
				this.dw_list.SetItemString(li_row, "o_lcode", oleDbDataReader.GetString(1));
				ls_code = oleDbDataReader.GetString(1);
				li_index = lc_code.IndexOf(ls_code);
				// A code that is not in the lookup lists gets a fixed placeholder name.
				ls_codeText = li_index >= 0 ? lc_codeText[li_index].ToString() : "내용없음";
				this.dw_list.SetItemString(li_row, "lcodetext", ls_codeText);
				this.dw_list.SetItemString(li_row, "o_lcodetext", ls_codeText);
				// A 5- or 7-character ACode marks a middle-level row.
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
				// An 8- or 10-character ACode marks a bottom-level row; here content is set for
				// every year.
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
					this.dw_list.SetItemString(li_row, "content", oleDbDataReader.GetString(7));
				}
				// A non-bottom row sharing lcode with the previous row is removed if it has no
				// mcode, or if it has the same mcode as that row and no scode. After DeleteRow,
				// the next InsertRow reuses the same row number.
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
			// Cleared only after the last insert, so any focus change from now on counts as the
			// user's pick.
			this.ib_retrieve = false;
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}

		private void FormCodeTree2_Load(object sender, EventArgs e)
		{
			// The form opens 20 pixels up and left of the mouse and is kept inside 1024x768.
			// Example: Y 700 and a form 430 tall gives 680, and since 680+430 > 768, the value
			// becomes 768-430-50 = 288.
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
			this.readCode();
		}

		private void dw_list_ItemFocusChanged(object sender, ItemFocusChangedEventArgs e)
		{
			if (this.ib_retrieve)
			{
				return;
			}
			this.dw_list.AcceptText();
			// Any focus move after loading, by mouse or keyboard, takes the current row's ACode
			// and closes the form.
			this.is_selectedACode = this.dw_list.GetItemString(this.dw_list.CurrentRow, "acode");
			base.Close();
		}

		public string getACode()
		{
			return this.is_selectedACode;
		}
	}
}
