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
	/// <summary>
	/// Variant of the picker with no year combo or search box. It uses the year and month passed
	/// in, and selecting any row closes the window.
	/// </summary>
	public class FormCodeTree2 : Form
	{
		private DataWindowControl dw_list;

		private OleDbConnection oleDbConnection1;

		private OleDbCommand oleDbCommand1;

		private bool ib_retrieve = false;

		private int ii_selectedType = 0;

		private int ii_year = DateTime.Now.Year;

		private int ii_month = DateTime.Now.Month;

		private string is_selectedACode = "";

		private Container components = null;

		public FormCodeTree2()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Unlike FormCodeTree, nothing is read here. The list loads in Load, after ii_year and
		/// ii_month are set.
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

		public void readCode()
		{
			string text = "";
			string text2 = "";
			string text3 = "";
			int num = 0;
			int num2 = 0;
			if (this.oleDbConnection1.State == ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}
			ArrayList arrayList = new ArrayList();
			ArrayList arrayList2 = new ArrayList();
			text = " select ";
			text += "\t\tLCode, LCodeText ";
			text += " from ";
			text = text + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			text += "\twhere ";
			text += "\t\tnoteid = ? and ";
			// The table year comes straight from ii_year and ii_month. For example, 2011 reads
			// '2010', 2012/2 reads '2010', and 2012/3 reads '2012'.
			if (this.ii_year < 2010)
			{
				text += "\t\tc_year = '2009' and ";
			}
			else if (this.ii_year < 2012)
			{
				text += "\t\tc_year = '2010' and ";
			}
			else if (this.ii_year == 2012 && this.ii_month < 3)
			{
				text += "\t\tc_year = '2010' and ";
			}
			else
			{
				text += "\t\tc_year = '2012' and ";
			}
			if (this.ii_selectedType == 0)
			{
				text += "\t\tACode between '100' and '199' ";
			}
			else
			{
				text += "\t\tACode between '2000' and '2999' ";
			}
			this.oleDbCommand1 = new OleDbCommand(text, this.oleDbConnection1);
			// OLE DB binds '?' markers by position, so the parameter name has no effect.
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader oleDbDataReader = this.oleDbCommand1.ExecuteReader();
			while (oleDbDataReader.Read())
			{
				// Codes and names are kept at matching indexes. Blank names are skipped, and their
				// codes later fall back to the placeholder.
				if (oleDbDataReader.GetString(1).Trim().Length > 0)
				{
					arrayList.Add(oleDbDataReader.GetString(0));
					arrayList2.Add(oleDbDataReader.GetString(1));
				}
			}
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			text = " select ";
			text += "\t\tMCode, MCodeText ";
			text += " from ";
			text = text + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			text += "\twhere ";
			text += "\t\tnoteid = ? and ";
			if (this.ii_year < 2010)
			{
				text += "\t\tc_year = '2009' and ";
			}
			else if (this.ii_year < 2012)
			{
				text += "\t\tc_year = '2010' and ";
			}
			else if (this.ii_year == 2012 && this.ii_month < 3)
			{
				text += "\t\tc_year = '2010' and ";
			}
			else
			{
				text += "\t\tc_year = '2012' and ";
			}
			text += "\t\tMCode <> '999' ";
			if (this.ii_selectedType == 0)
			{
				text += "\t\tand ACode between '10000' and '19999'";
			}
			else
			{
				text += "\t\tand ACode between '2000000' and '2999999'";
			}
			this.oleDbCommand1 = new OleDbCommand(text, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			oleDbDataReader = this.oleDbCommand1.ExecuteReader();
			while (oleDbDataReader.Read())
			{
				if (oleDbDataReader.GetString(1).Trim().Length > 0)
				{
					arrayList.Add(oleDbDataReader.GetString(0));
					arrayList2.Add(oleDbDataReader.GetString(1));
				}
			}
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			text = " select ";
			text += "\t\tACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
			text += " from ";
			text = text + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			text += "\twhere ";
			text += "\t\tnoteid = ? and ";
			if (this.ii_year < 2010)
			{
				text += "\t\tc_year = '2009' and ";
			}
			else if (this.ii_year < 2012)
			{
				text += "\t\tc_year = '2010' and ";
			}
			else if (this.ii_year == 2012 && this.ii_month < 3)
			{
				text += "\t\tc_year = '2010' and ";
			}
			else
			{
				text += "\t\tc_year = '2012' and ";
			}
			if (this.ii_selectedType == 0)
			{
				text += "\t\ttype = '1' ";
			}
			else
			{
				text += "\t\ttype = '2' ";
			}
			text += "\torder by LCode asc, MCode asc, SCode asc ";
			this.oleDbCommand1 = new OleDbCommand(text, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			oleDbDataReader = this.oleDbCommand1.ExecuteReader();
			// This flag keeps the focus-change handler from treating rows inserted here as a user
			// pick.
			this.ib_retrieve = true;
			this.dw_list.Reset();
			while (oleDbDataReader.Read())
			{
				// Rows are appended and 1-based. num-1 is the previously added row that the
				// collapse check below compares against.
				num = this.dw_list.InsertRow(0);
				this.dw_list.SetItemString(num, "acode", oleDbDataReader.GetString(0));
				this.dw_list.SetItemString(num, "lcode", oleDbDataReader.GetString(1));
				this.dw_list.SetItemString(num, "o_lcode", oleDbDataReader.GetString(1));
				text2 = oleDbDataReader.GetString(1);
				// Top and middle codes share one lookup list, so the first matching code text
				// supplies the name.
				num2 = arrayList.IndexOf(text2);
				text3 = num2 >= 0 ? arrayList2[num2].ToString() : "내용없음";
				this.dw_list.SetItemString(num, "lcodetext", text3);
				this.dw_list.SetItemString(num, "o_lcodetext", text3);
				if (oleDbDataReader.GetString(0).Length == 7 || oleDbDataReader.GetString(0).Length == 5)
				{
					this.dw_list.SetItemString(num, "mcode", oleDbDataReader.GetString(3));
					this.dw_list.SetItemString(num, "o_mcode", oleDbDataReader.GetString(3));
					text2 = oleDbDataReader.GetString(3);
					num2 = arrayList.IndexOf(text2);
					try
					{
						text3 = arrayList2[num2].ToString();
					}
					catch (Exception ex)
					{
						string message = ex.Message;
						text3 = "내용없음";
					}
					this.dw_list.SetItemString(num, "mcodetext", text3);
					this.dw_list.SetItemString(num, "o_mcodetext", text3);
				}
				// Lengths 8 and 10 are detail rows of the two types. Only these rows get a detail
				// code, name and content.
				if (oleDbDataReader.GetString(0).Length == 10 || oleDbDataReader.GetString(0).Length == 8)
				{
					text2 = oleDbDataReader.GetString(3);
					num2 = arrayList.IndexOf(text2);
					try
					{
						text3 = arrayList2[num2].ToString();
					}
					catch (Exception ex)
					{
						string message = ex.Message;
						text3 = "내용없음";
					}
					this.dw_list.SetItemString(num, "mcode", oleDbDataReader.GetString(3));
					this.dw_list.SetItemString(num, "o_mcode", oleDbDataReader.GetString(3));
					this.dw_list.SetItemString(num, "mcodetext", text3);
					this.dw_list.SetItemString(num, "o_mcodetext", text3);
					this.dw_list.SetItemString(num, "scode", oleDbDataReader.GetString(5));
					this.dw_list.SetItemString(num, "o_scode", oleDbDataReader.GetString(5));
					this.dw_list.SetItemString(num, "scodetext", oleDbDataReader.GetString(6));
					this.dw_list.SetItemString(num, "o_scodetext", oleDbDataReader.GetString(6));
					// content is copied for every year here.
					this.dw_list.SetItemString(num, "content", oleDbDataReader.GetString(7));
				}
				// Repeated top-level or middle-level rows are collapsed so that each group keeps
				// one header row.
				if (num > 1 && this.dw_list.GetItemString(num, "acode").Length != 10 && this.dw_list.GetItemString(num, "acode").Length != 8 && this.dw_list.GetItemString(num - 1, "lcode") == this.dw_list.GetItemString(num, "lcode"))
				{
					if (this.dw_list.IsItemNull(num, "mcode"))
					{
						this.dw_list.DeleteRow(num);
					}
					else if (!this.dw_list.IsItemNull(num, "mcode") && this.dw_list.GetItemString(num - 1, "mcode") == this.dw_list.GetItemString(num, "mcode") && this.dw_list.IsItemNull(num, "scode"))
					{
						this.dw_list.DeleteRow(num);
					}
				}
			}
			this.ib_retrieve = false;
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}

		/// <summary>
		/// Places the window 20 px up and left of the cursor, kept within 1024×768 less a 50 px
		/// margin.
		/// </summary>
		private void FormCodeTree2_Load(object sender, EventArgs e)
		{
			int num = Control.MousePosition.X - 20;
			int num2 = Control.MousePosition.Y - 20;
			if (num + base.Size.Width > 1024)
			{
				num = 1024 - base.Size.Width - 50;
			}
			if (num2 + base.Size.Height > 768)
			{
				num2 = 768 - base.Size.Height - 50;
			}
			base.DesktopLocation = new Point(num, num2);
			this.readCode();
		}

		private void dw_list_ItemFocusChanged(object sender, ItemFocusChangedEventArgs e)
		{
			// Any focus change after loading counts as the choice. It records the row's ACode and
			// closes the window.
			if (this.ib_retrieve)
			{
				return;
			}
			this.dw_list.AcceptText();
			this.is_selectedACode = this.dw_list.GetItemString(this.dw_list.CurrentRow, "acode");
			base.Close();
		}

		public string getACode()
		{
			return this.is_selectedACode;
		}
	}
}
