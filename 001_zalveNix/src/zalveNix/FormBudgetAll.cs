/*
 * Shows one year's income and expenditure budgets side by side in a single DataWindow grid, and
 * prints that grid. readData builds the rows from the code table: expenditure codes create the
 * rows, and income codes fill the same rows by position. It then looks up each leaf code's amount,
 * and CalculTotal fills in group subtotals and grand totals. Reloads come from form activation and
 * from year changes, while ib_retrieve keeps the combo handler quiet during programmatic
 * selection. Printing copies the grid's rows into a hidden second DataWindow, and every routine
 * opens the shared connection when it needs it and closes it when done.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using Sybase.DataWindow;

namespace zalveNix
{
	public class FormBudgetAll : Form
	{
		private DataWindowControl dw_list;

		private OleDbConnection oleDbConnection1;

		private OleDbCommand oleDbCommand1;

		private ComboBox comboBoxYear;

		private Button buttonPrint;

		private Label label2;

		private SaveFileDialog saveFileDialog1;

		private Panel panel1;

		private Panel panel2;

		/// <summary>
		/// Print layout that InitializeComponent places at (2000,200) with a 20x20 size, so it
		/// stays out of view; the print routines share dw_list's rows into it and print from its
		/// own layout.
		/// </summary>
		private DataWindowControl dw_print;

		private string is_sCode = "";

		private bool ib_allLoad = false;

		/// <summary>
		/// While true, comboBoxYear_SelectedIndexChanged skips reloading; the constructor's initial
		/// selection and the whole of readData run with it set.
		/// </summary>
		private bool ib_retrieve = false;

		private int ii_lineType = 0;

		/// <summary>
		/// When true, each leaf amount is multiplied by 1000 before it is stored, so 1500 becomes
		/// 1500000.
		/// </summary>
		private bool ib_budget1000 = false;

		private System.ComponentModel.Container components;

		public FormBudgetAll(bool ab_budget1000)
		{
			this.InitializeComponent();
			string startupPath = Application.StartupPath;
			// The connection string comes from a static on the main form, so all screens use the
			// same database.
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			// Points both DataWindows at the library file in the startup folder, replacing the
			// paths set in InitializeComponent.
			this.dw_list.LibraryList = startupPath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_budget_all";
			this.dw_print.LibraryList = startupPath + "\\zalvenix.pbl";
			this.dw_print.DataWindowObject = "dw_budget_all_print";
			// Setting SelectedIndex fires SelectedIndexChanged, and the flag stops that from
			// loading data while the form is still being built.
			this.ib_retrieve = true;
			// The list runs from 2005 to 2060, so index = year - 2005; 2024 selects index 19.
			this.comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;
			this.ib_retrieve = false;
			// Data is first loaded by the Activated handler, which runs after this flag is set.
			this.ib_budget1000 = ab_budget1000;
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
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(FormBudgetAll));
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.dw_print = new Sybase.DataWindow.DataWindowControl();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			base.SuspendLayout();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.dw_list.DataWindowObject = "dw_printalltree2";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(910, 593);
			this.dw_list.TabIndex = 2;
			this.dw_list.Click += new System.EventHandler(this.dw_list_Click);
			this.label2.Location = new System.Drawing.Point(13, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 16);
			this.label2.TabIndex = 13;
			this.label2.Text = "년도 :";
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(139, 8);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(63, 23);
			this.buttonPrint.TabIndex = 8;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxYear.Items.AddRange(new object[56]
			{
				"2005 년",
				"2006 년",
				"2007 년",
				"2008 년",
				"2009 년",
				"2010 년",
				"2011 년",
				"2012 년",
				"2013 년",
				"2014 년",
				"2015 년",
				"2016 년",
				"2017 년",
				"2018 년",
				"2019 년",
				"2020 년",
				"2021 년",
				"2022 년",
				"2023 년",
				"2024 년",
				"2025 년",
				"2026 년",
				"2027 년",
				"2028 년",
				"2029 년",
				"2030 년",
				"2031 년",
				"2032 년",
				"2033 년",
				"2034 년",
				"2035 년",
				"2036 년",
				"2037 년",
				"2038 년",
				"2039 년",
				"2040 년",
				"2041 년",
				"2042 년",
				"2043 년",
				"2044 년",
				"2045 년",
				"2046 년",
				"2047 년",
				"2048 년",
				"2049 년",
				"2050 년",
				"2051 년",
				"2052 년",
				"2053 년",
				"2054 년",
				"2055 년",
				"2056 년",
				"2057 년",
				"2058 년",
				"2059 년",
				"2060 년"
			});
			this.comboBoxYear.Location = new System.Drawing.Point(56, 9);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(78, 20);
			this.comboBoxYear.TabIndex = 4;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			this.saveFileDialog1.DefaultExt = "xls";
			this.saveFileDialog1.FileName = "총계정원장.xls";
			this.saveFileDialog1.Filter = "엑셀파일|*.xls";
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(910, 40);
			this.panel1.TabIndex = 18;
			this.panel2.Controls.Add(this.dw_print);
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(910, 593);
			this.panel2.TabIndex = 19;
			this.dw_print.DataWindowObject = "dw_printalltree2";
			this.dw_print.LibraryList = "E:\\Project\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_print.Location = new System.Drawing.Point(2000, 200);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_print.Size = new System.Drawing.Size(20, 20);
			this.dw_print.TabIndex = 3;
			base.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			base.ClientSize = new System.Drawing.Size(910, 633);
			base.Controls.Add(this.panel2);
			base.Controls.Add(this.panel1);
			base.Icon = (System.Drawing.Icon)resourceManager.GetObject("$this.Icon");
			base.Name = "FormBudgetAll";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "세입 세출 예산 총괄";
			base.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			base.Load += new System.EventHandler(this.FormBudgetAll_Load);
			base.Activated += new System.EventHandler(this.FormBudgetAll_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Rebuilds the grid for the selected year: it lays out the code rows, fills each leaf's
		/// expenditure and income amount, and then calls CalculTotal for subtotals.
		/// </summary>
		public void readData()
		{
			string sql = string.Empty;
			// Reverses the constructor's mapping: index 19 gives 2024.
			int selectedYear = this.comboBoxYear.SelectedIndex + 2005;
			int row = 0;
			long budget = 0L;
			// The connection is opened only if closed, and is closed again before the totals are
			// calculated.
			if (this.oleDbConnection1.State == ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}
			sql = " select ";
			sql += "		lcode, mcode, scode, lcodetext, mcodetext, scodetext ";
			sql += " from ";
			sql = sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			sql += "	where ";
			sql += "		noteid = ? and ";
			// Picks the code set by year: before 2010 uses '2009', 2010–2011 uses '2010', and 2012
			// onward uses '2012'. For example, 2011 reads the '2010' codes.
			if (selectedYear < 2010)
			{
				sql += "		c_year = '2009' and ";
			}
			else if (selectedYear < 2012)
			{
				sql += "		c_year = '2010' and ";
			}
			else
			{
				sql += "		c_year = '2012' and ";
			}
			sql += "		type = '2' ";
			sql += "	order by acode asc ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
			// OLE DB binds '?' placeholders by position, not by name, so parameters must be added
			// in the order their placeholders appear.
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			OleDbDataReader oleDbDataReader = this.oleDbCommand1.ExecuteReader();
			// Redraw stays off during the bulk inserts and is turned back on once the totals are
			// done.
			this.dw_list.SetRedrawOff();
			// Reset clears the previous year's rows so that reloads do not stack.
			this.dw_list.Reset();
			while (oleDbDataReader.Read())
			{
				// InsertRow(0) appends a row and returns its 1-based number; only this expenditure
				// pass creates rows.
				row = this.dw_list.InsertRow(0);
				this.dw_list.SetItemString(row, "lcode_o", oleDbDataReader.GetString(0));
				this.dw_list.SetItemString(row, "mcode_o", oleDbDataReader.GetString(1));
				this.dw_list.SetItemString(row, "scode_o", oleDbDataReader.GetString(2));
				// A large heading row has blank middle and small text, and a middle heading has
				// blank small text; CalculTotal relies on which text column is non-blank to tell
				// headings from leaves.
				if (oleDbDataReader.GetString(5).Trim() == "" && oleDbDataReader.GetString(4).Trim() == "")
				{
					this.dw_list.SetItemString(row, "lcodetext_o", oleDbDataReader.GetString(3));
				}
				if (oleDbDataReader.GetString(5).Trim() == "")
				{
					this.dw_list.SetItemString(row, "mcodetext_o", oleDbDataReader.GetString(4));
				}
				this.dw_list.SetItemString(row, "scodetext_o", oleDbDataReader.GetString(5));
			}
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			sql = " select ";
			sql += "		lcode, mcode, scode, lcodetext, mcodetext, scodetext ";
			sql += " from ";
			sql = sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
			sql += "	where ";
			sql += "		noteid = ? and ";
			if (selectedYear < 2010)
			{
				sql += "		c_year = '2009' and ";
			}
			else if (selectedYear < 2012)
			{
				sql += "		c_year = '2010' and ";
			}
			else
			{
				sql += "		c_year = '2012' and ";
			}
			sql += "		type = '1' ";
			sql += "	order by acode asc ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			oleDbDataReader = this.oleDbCommand1.ExecuteReader();
			// The income pass does not insert rows; its nth code goes into row n that the
			// expenditure pass created.
			row = 0;
			while (oleDbDataReader.Read())
			{
				row++;
				this.dw_list.SetItemString(row, "lcode_i", oleDbDataReader.GetString(0));
				this.dw_list.SetItemString(row, "mcode_i", oleDbDataReader.GetString(1));
				this.dw_list.SetItemString(row, "scode_i", oleDbDataReader.GetString(2));
				if (oleDbDataReader.GetString(5).Trim() == "" && oleDbDataReader.GetString(4).Trim() == "")
				{
					this.dw_list.SetItemString(row, "lcodetext_i", oleDbDataReader.GetString(3));
				}
				if (oleDbDataReader.GetString(5).Trim() == "")
				{
					this.dw_list.SetItemString(row, "mcodetext_i", oleDbDataReader.GetString(4));
				}
				this.dw_list.SetItemString(row, "scodetext_i", oleDbDataReader.GetString(5));
			}
			oleDbDataReader.Close();
			this.oleDbCommand1.Dispose();
			this.ib_retrieve = true;
			// DataWindow rows are 1-based, and only rows with a small code are leaves that get an
			// amount.
			for (int i = 1; i < this.dw_list.RowCount + 1; i++)
			{
				if (this.dw_list.GetItemString(i, "scode_o").Trim() != "")
				{
					sql = " select ";
					sql += "		budget ";
					sql += " from ";
					sql = sql + "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql = sql + "		budgetYear = " + selectedYear.ToString();
					sql += "		and noteid = ?";
					sql += "		and sCode = ? ";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
					this.oleDbCommand1.Parameters.AddWithValue("@scode", this.dw_list.GetItemString(i, "scode_o"));
					string amountText = "";
					try
					{
						// If no row matches, ExecuteScalar returns null and ToString throws; the
						// catch turns that into "0".
						amountText = this.oleDbCommand1.ExecuteScalar().ToString();
					}
					catch (Exception ex)
					{
						string message = ex.Message;
						amountText = "0";
					}
					this.oleDbCommand1.Dispose();
					budget = Convert.ToInt32(amountText);
					sql = " select ";
					sql += "		max(budgetStep)";
					sql += "	from ";
					sql = sql + "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql = sql + "		budgetYear = " + selectedYear.ToString();
					sql += "		and noteid = ?";
					// Finds the latest supplementary step for the whole year across all codes, not
					// just this one.
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
					int lastStep = 0;
					// The loop ends with lastStep holding max(budgetStep). If the year has no
					// supplementary rows, max returns NULL, the loop breaks before the assignment,
					// and lastStep stays 0.
					for (oleDbDataReader = this.oleDbCommand1.ExecuteReader(); oleDbDataReader.Read(); lastStep = oleDbDataReader.GetInt32(0))
					{
						if (oleDbDataReader.IsDBNull(0))
						{
							break;
						}
					}
					oleDbDataReader.Close();
					this.oleDbCommand1.Dispose();
					// Once any supplementary step exists, the base amount is replaced by this
					// code's amount at that step. If this code has no row at that step, the caught
					// failure sets it to 0.
					if (lastStep > 0)
					{
						sql = " select ";
						sql += "		bt.budget ";
						sql += "	from ";
						sql = sql + "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
						sql += "	where ";
						sql += "		bt.noteid = ? and ";
						sql += "		ct.noteid = ? and ";
						if (selectedYear < 2010)
						{
							sql += "		ct.c_year = '2009' and ";
						}
						else if (selectedYear < 2012)
						{
							sql += "		ct.c_year = '2010' and ";
						}
						else
						{
							sql += "		ct.c_year = '2012' and ";
						}
						sql = sql + "		bt.budgetYear = " + selectedYear.ToString();
						sql += "		and ct.scode = bt.scode ";
						sql = sql + "		and bt.budgetStep = " + lastStep.ToString();
						sql += "		and bt.scode = ? ";
						sql += "		and bt.noteid = ?";
						sql += "		and ct.type = '2' ";
						// The four placeholders are bt.noteid, ct.noteid, bt.scode and bt.noteid,
						// and the parameters are added in that same order.
						this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
						this.oleDbCommand1.Parameters.AddWithValue("@btNoteid", FormZalveNixMain.is_password);
						this.oleDbCommand1.Parameters.AddWithValue("@ctNoteid", FormZalveNixMain.is_password);
						this.oleDbCommand1.Parameters.AddWithValue("@scode", this.dw_list.GetItemString(i, "scode_o"));
						this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
						try
						{
							amountText = this.oleDbCommand1.ExecuteScalar().ToString();
						}
						catch (Exception ex2)
						{
							string message2 = ex2.Message;
							amountText = "0";
						}
						this.oleDbCommand1.Dispose();
						budget = Convert.ToInt32(amountText);
					}
					sql = " select ";
					sql += "		sum(fromChange) ";
					sql += "	from ";
					sql = sql + "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		fromSCode = ? ";
					// A string range that matches any change date starting with the year; for 2023
					// it is '20230000' to '20239999', which covers '20230315'.
					sql = sql + "		and (changeDate between '" + selectedYear.ToString() + "0000' and '" + selectedYear.ToString() + "9999') ";
					sql += "		and noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("@scode", this.dw_list.GetItemString(i, "scode_o"));
					this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
					try
					{
						// With no matching rows, sum returns NULL, which comes back as DBNull
						// whose text is empty; the subtraction below treats that as 0.
						amountText = this.oleDbCommand1.ExecuteScalar().ToString();
					}
					catch (Exception ex3)
					{
						string message3 = ex3.Message;
						amountText = "0";
					}
					this.oleDbCommand1.Dispose();
					// Transfers out of this code are subtracted and transfers into it are added.
					// For example, 650 - 100 + 30 = 580. Each query sums all matching rows of
					// the year.
					budget -= (amountText.Trim() == "") ? 0 : Convert.ToInt64(Convert.ToDouble(amountText));
					sql = " select ";
					sql += "		sum(toChange) ";
					sql += "	from ";
					sql = sql + "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql += "		toSCode = ? ";
					sql = sql + "		and (changeDate between '" + selectedYear.ToString() + "0000' and '" + selectedYear.ToString() + "9999') ";
					sql += "		and noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("@scode", this.dw_list.GetItemString(i, "scode_o"));
					this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
					try
					{
						amountText = this.oleDbCommand1.ExecuteScalar().ToString();
					}
					catch (Exception ex4)
					{
						string message4 = ex4.Message;
						amountText = "0";
					}
					this.oleDbCommand1.Dispose();
					// Going through double lets decimal text such as "120.0" become 120.
					budget += (amountText.Trim() == "") ? 0 : Convert.ToInt64(Convert.ToDouble(amountText));
					// Scaling is applied after the transfers, so the whole adjusted amount is
					// multiplied.
					if (this.ib_budget1000)
					{
						budget *= 1000L;
					}
					this.dw_list.SetItemDouble(i, "budget_o", budget);
				}
			}
			// Income amounts use the base and supplementary lookups, but have no transfer
			// adjustment.
			for (int j = 1; j < this.dw_list.RowCount + 1; j++)
			{
				if (this.dw_list.GetItemString(j, "scode_i").Trim() != "")
				{
					sql = " select ";
					sql += "		budget ";
					sql += " from ";
					sql = sql + "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql = sql + "		budgetYear = " + selectedYear.ToString();
					sql += "		and noteid = ?";
					sql += "		and sCode = ? ";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
					this.oleDbCommand1.Parameters.AddWithValue("@scode", this.dw_list.GetItemString(j, "scode_i"));
					string amountText = "";
					try
					{
						amountText = this.oleDbCommand1.ExecuteScalar().ToString();
					}
					catch (Exception ex5)
					{
						string message5 = ex5.Message;
						amountText = "0";
					}
					this.oleDbCommand1.Dispose();
					budget = Convert.ToInt32(amountText);
					sql = " select ";
					sql += "		max(budgetStep)";
					sql += "	from ";
					sql = sql + "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
					sql += "	where ";
					sql = sql + "		budgetYear = " + selectedYear.ToString();
					sql += "		and noteid = ?";
					this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
					this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
					// Reset for every row, so one code's step never carries over to the next code.
					int lastStep = 0;
					for (oleDbDataReader = this.oleDbCommand1.ExecuteReader(); oleDbDataReader.Read(); lastStep = oleDbDataReader.GetInt32(0))
					{
						if (oleDbDataReader.IsDBNull(0))
						{
							break;
						}
					}
					oleDbDataReader.Close();
					this.oleDbCommand1.Dispose();
					if (lastStep > 0)
					{
						sql = " select ";
						sql += "		bt.budget ";
						sql += "	from ";
						sql = sql + "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " bt, codeTable" + FormZalveNixMain.is_postfix + " ct";
						sql += "	where ";
						sql += "		bt.noteid = ? and ";
						sql += "		ct.noteid = ? and ";
						if (selectedYear < 2010)
						{
							sql += "		ct.c_year = '2009' and ";
						}
						else if (selectedYear < 2012)
						{
							sql += "		ct.c_year = '2010' and ";
						}
						else
						{
							sql += "		ct.c_year = '2012' and ";
						}
						sql = sql + "		bt.budgetYear = " + selectedYear.ToString();
						sql += "		and ct.scode = bt.scode ";
						sql = sql + "		and bt.budgetStep = " + lastStep.ToString();
						sql += "		and bt.scode = ? ";
						sql += "		and bt.noteid = ?";
						sql += "		and ct.type = '1' ";
						this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
						this.oleDbCommand1.Parameters.AddWithValue("@btNoteid", FormZalveNixMain.is_password);
						this.oleDbCommand1.Parameters.AddWithValue("@ctNoteid", FormZalveNixMain.is_password);
						this.oleDbCommand1.Parameters.AddWithValue("@scode", this.dw_list.GetItemString(j, "scode_i"));
						this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
						try
						{
							amountText = this.oleDbCommand1.ExecuteScalar().ToString();
						}
						catch (Exception ex6)
						{
							string message6 = ex6.Message;
							amountText = "0";
						}
						this.oleDbCommand1.Dispose();
						budget = Convert.ToInt32(amountText);
					}
					if (this.ib_budget1000)
					{
						budget *= 1000L;
					}
					this.dw_list.SetItemDouble(j, "budget_i", budget);
				}
			}
			// The connection closes before the totals because CalculTotal only reads and writes
			// grid cells.
			this.oleDbConnection1.Close();
			this.CalculTotal();
			this.ib_retrieve = false;
			this.dw_list.SetRedrawOn();
			this.dw_list.Refresh();
		}

		/// <summary>
		/// Fills subtotals and grand totals for the income columns, then the expenditure columns.
		/// Heading rows hold 0 until they are overwritten here.
		/// </summary>
		private void CalculTotal()
		{
			long grandTotal = 0;
			long groupTotal = 0;
			// The grand total is summed before any subtotal is written into a heading row, so only
			// leaf amounts are counted.
			for (int i = 1; i < this.dw_list.RowCount + 1; i++)
			{
				grandTotal += Convert.ToInt64(this.dw_list.GetItemDouble(i, "budget_i"));
			}
			for (int j = 1; j < this.dw_list.RowCount + 1; j++)
			{
				// Every row holds the same grand total, so the layout can show it from any row.
				this.dw_list.SetItemDouble(j, "total_i", grandTotal);
			}
			int headingRow = 0;
			// Middle-level pass: each non-blank middle heading starts a group that runs to the
			// next one. With a heading, 100, 50, then a heading and 30, the first heading gets 150
			// and the second gets 30.
			for (int k = 1; k < this.dw_list.RowCount + 1; k++)
			{
				if (this.dw_list.GetItemString(k, "mcodetext_i").Trim() != "")
				{
					if (headingRow > 0)
					{
						this.dw_list.SetItemDouble(headingRow, "budget_i", groupTotal);
					}
					headingRow = k;
					groupTotal = 0;
				}
				groupTotal += Convert.ToInt64(this.dw_list.GetItemDouble(k, "budget_i"));
				// The last group has no following heading, so it is written out when the final row
				// is reached.
				if (k == this.dw_list.RowCount && headingRow > 0)
				{
					this.dw_list.SetItemDouble(headingRow, "budget_i", groupTotal);
				}
			}
			headingRow = 0;
			// Large-level pass: it adds only rows with a small text, so the middle subtotals just
			// written are not counted twice.
			for (int l = 1; l < this.dw_list.RowCount + 1; l++)
			{
				if (this.dw_list.GetItemString(l, "lcodetext_i").Trim() != "")
				{
					if (headingRow > 0)
					{
						this.dw_list.SetItemDouble(headingRow, "budget_i", groupTotal);
					}
					headingRow = l;
					groupTotal = 0;
				}
				// Middle heading rows have blank small text, so this check skips them.
				if (this.dw_list.GetItemString(l, "scodetext_i").Trim() != "")
				{
					groupTotal += Convert.ToInt64(this.dw_list.GetItemDouble(l, "budget_i"));
				}
				if (l == this.dw_list.RowCount && headingRow > 0)
				{
					this.dw_list.SetItemDouble(headingRow, "budget_i", groupTotal);
				}
			}
			grandTotal = 0;
			groupTotal = 0;
			for (int m = 1; m < this.dw_list.RowCount + 1; m++)
			{
				// The expenditure totals repeat the income steps using the _o columns.
				grandTotal += Convert.ToInt64(this.dw_list.GetItemDouble(m, "budget_o"));
			}
			for (int n = 1; n < this.dw_list.RowCount + 1; n++)
			{
				this.dw_list.SetItemDouble(n, "total_o", grandTotal);
			}
			headingRow = 0;
			for (int row = 1; row < this.dw_list.RowCount + 1; row++)
			{
				if (this.dw_list.GetItemString(row, "mcodetext_o").Trim() != "")
				{
					if (headingRow > 0)
					{
						this.dw_list.SetItemDouble(headingRow, "budget_o", groupTotal);
					}
					headingRow = row;
					groupTotal = 0;
				}
				groupTotal += Convert.ToInt64(this.dw_list.GetItemDouble(row, "budget_o"));
				if (row == this.dw_list.RowCount && headingRow > 0)
				{
					this.dw_list.SetItemDouble(headingRow, "budget_o", groupTotal);
				}
			}
			headingRow = 0;
			for (int row = 1; row < this.dw_list.RowCount + 1; row++)
			{
				if (this.dw_list.GetItemString(row, "lcodetext_o").Trim() != "")
				{
					if (headingRow > 0)
					{
						this.dw_list.SetItemDouble(headingRow, "budget_o", groupTotal);
					}
					headingRow = row;
					groupTotal = 0;
				}
				if (this.dw_list.GetItemString(row, "scodetext_o").Trim() != "")
				{
					groupTotal += Convert.ToInt64(this.dw_list.GetItemDouble(row, "budget_o"));
				}
				if (row == this.dw_list.RowCount && headingRow > 0)
				{
					this.dw_list.SetItemDouble(headingRow, "budget_o", groupTotal);
				}
			}
		}

		/// <summary>
		/// Reloads only when both flags are false, so a programmatic selection made with
		/// ib_retrieve set does not trigger a query.
		/// </summary>
		private void comboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.ib_allLoad && !this.ib_retrieve)
			{
				this.readData();
			}
		}

		private void buttonPrint_Click(object sender, EventArgs e)
		{
			// Shares dw_list's rows with dw_print, so the printout shows the current grid without
			// running the queries again.
			this.dw_list.ShareData(this.dw_print);
			this.dw_print.Modify("datawindow.zoom = '80'");
			int selectedYear = this.comboBoxYear.SelectedIndex + 2005;
			// Writes the selected year into the print layout's title text.
			this.dw_print.Modify("t_title.text = '" + selectedYear.ToString() + " 년 세입 세출 예산 총괄'");
			if (this.oleDbConnection1.State == ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}
			string sql = string.Empty;
			sql = " select ";
			sql += "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			sql += "	from ";
			sql += "		zalveNixInformation ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
			string nurseryName = "";
			try
			{
				// ExecuteScalar returns the first column of the first row, so only the name is
				// read; a missing row or any error falls back to a placeholder label.
				nurseryName = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch (Exception)
			{
				nurseryName = "보육시설명 미설정";
			}
			// A name that is empty or only spaces also gets the placeholder.
			if (nurseryName.Replace(" ", "").Trim() == "")
			{
				nurseryName = "보육시설명 미설정";
			}
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			nurseryName = "보육시설 : " + nurseryName;
			this.dw_print.Modify("t_name.text = '" + nurseryName + "'");
			try
			{
				// Shows the print dialog; any exception from printing brings up a message about
				// the printer's power or cable.
				this.dw_print.PrintDialog();
			}
			catch (Exception)
			{
				MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n전원 또는 케이블 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Only sets the year. The index change fires the combo handler, which reloads unless a
		/// flag is set, and it does not fire when the year is already selected.
		/// </summary>
		public void batchData(int ai_type, int ai_year, int ai_month)
		{
			this.comboBoxYear.SelectedIndex = ai_year - 2005;
		}

		/// <summary>
		/// Same steps as buttonPrint_Click, except that it prints straight away with no dialog.
		/// </summary>
		public void batchPrint()
		{
			this.dw_list.ShareData(this.dw_print);
			this.dw_print.Modify("datawindow.zoom = '80'");
			int selectedYear = this.comboBoxYear.SelectedIndex + 2005;
			this.dw_print.Modify("t_title.text = '" + selectedYear.ToString() + " 년 세입 세출 예산 총괄'");
			if (this.oleDbConnection1.State == ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}
			string sql = string.Empty;
			sql = " select ";
			sql += "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			sql += "	from ";
			sql += "		zalveNixInformation ";
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
			string nurseryName = "";
			try
			{
				nurseryName = this.oleDbCommand1.ExecuteScalar().ToString();
			}
			catch (Exception)
			{
				nurseryName = "보육시설명 미설정";
			}
			if (nurseryName.Replace(" ", "").Trim() == "")
			{
				nurseryName = "보육시설명 미설정";
			}
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
			nurseryName = "보육시설 : " + nurseryName;
			this.dw_print.Modify("t_name.text = '" + nurseryName + "'");
			try
			{
				this.dw_print.Print();
			}
			catch (Exception)
			{
				MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n전원 또는 케이블 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		public int getPrintPages()
		{
			int pageCount = 1;
			try
			{
				// Asks the DataWindow for pagecount() evaluated at the last row; a failure or a
				// non-numeric answer gives 1.
				pageCount = Convert.ToInt32(this.dw_list.Describe("evaluate('pagecount()', " + this.dw_list.RowCount.ToString() + ")").ToString());
			}
			catch (Exception)
			{
				pageCount = 1;
			}
			return pageCount;
		}

		private void textBoxTree_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Reloads without checking ib_retrieve or ib_allLoad.
		/// </summary>
		private void comboBoxYearTo_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.readData();
		}

		private void comboBoxMonthTo_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void FormBudgetAll_Load(object sender, EventArgs e)
		{
		}

		private void dw_list_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Reloads on every activation, so switching back to this form queries the database again.
		/// </summary>
		private void FormBudgetAll_Activated(object sender, EventArgs e)
		{
			this.readData();
		}

		private void button1_Click(object sender, EventArgs e)
		{
		}
	}
}
