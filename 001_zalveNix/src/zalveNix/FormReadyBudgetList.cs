/*
 * Shows, for the year picked in the combo box, the rows of the note table filed under code '711'.
 * Each row carries a running remaining balance, counted against a budget taken from the budget
 * tables and scaled by a base amount. readDw is the single loader and is called on load, on a year
 * change, on activation and after every write. Users can log a dated deletion reason for a row,
 * change a row's code through a code-tree dialog, edit amounts with a required reason, save the
 * changed rows and print. Every table name gets FormZalveNixMain.is_postfix appended, and every
 * query filters noteid by FormZalveNixMain.is_password. Each operation opens the shared connection
 * and closes it again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Sybase.DataWindow;

namespace zalveNix;

public class FormReadyBudgetList : Form
{
	private DataWindowControl dw_list;

	private Button buttonDelete;

	private Button buttonUpdate;

	private Button buttonPrint;

	private System.Data.OleDb.OleDbConnection oleDbConnection1;

	private System.Data.OleDb.OleDbCommand oleDbCommand1;

	private ComboBox comboBoxYear;

	private Panel panel1;

	private Panel panel2;

	/// <summary>
	/// True only while readDw fills the grid, so ItemFocusChanged and ItemChanged ignore the
	/// SetItem calls made while loading.
	/// </summary>
	private bool ib_retrieve;

	/// <summary>
	/// Set to true after a deletion reason is logged or a save runs, and read through getSaveCheck;
	/// nothing here sets it back to false.
	/// </summary>
	private bool ib_save;

	private System.ComponentModel.Container components;

	/// <summary>
	/// Must run after InitializeComponent, which creates the connection and grid. It points the
	/// DataWindow library at the copy next to the executable, replacing the designer's path.
	/// </summary>
	public FormReadyBudgetList()
	{
		InitializeComponent();
		string startupPath = Application.StartupPath;
		oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
		dw_list.LibraryList = startupPath + "\\zalvenix.pbl";
		dw_list.DataWindowObject = "dw_readybudget";
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(FormReadyBudgetList));
		dw_list = new Sybase.DataWindow.DataWindowControl();
		comboBoxYear = new System.Windows.Forms.ComboBox();
		buttonPrint = new System.Windows.Forms.Button();
		buttonUpdate = new System.Windows.Forms.Button();
		buttonDelete = new System.Windows.Forms.Button();
		oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
		oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
		panel1 = new System.Windows.Forms.Panel();
		panel2 = new System.Windows.Forms.Panel();
		panel1.SuspendLayout();
		panel2.SuspendLayout();
		SuspendLayout();
		dw_list.DataWindowObject = "dw_readybudget";
		dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
		dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
		dw_list.Location = new System.Drawing.Point(0, 0);
		dw_list.Name = "dw_list";
		dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
		dw_list.Size = new System.Drawing.Size(860, 555);
		dw_list.TabIndex = 4;
		dw_list.ItemFocusChanged += dw_list_ItemFocusChanged;
		dw_list.ItemChanged += dw_list_ItemChanged;
		comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		comboBoxYear.Items.AddRange(new object[94]
		{
			"2006 년", "2007 년", "2008 년", "2009 년", "2010 년", "2011 년", "2012 년", "2013 년", "2014 년", "2015 년",
			"2016 년", "2017 년", "2018 년", "2019 년", "2020 년", "2021 년", "2022 년", "2023 년", "2024 년", "2025 년",
			"2026 년", "2027 년", "2028 년", "2029 년", "2030 년", "2031 년", "2032 년", "2033 년", "2034 년", "2035 년",
			"2036 년", "2037 년", "2038 년", "2039 년", "2040 년", "2041 년", "2042 년", "2043 년", "2044 년", "2045 년",
			"2046 년", "2047 년", "2048 년", "2049 년", "2050 년", "2051 년", "2052 년", "2053 년", "2054 년", "2055 년",
			"2056 년", "2057 년", "2058 년", "2059 년", "2060 년", "2061 년", "2062 년", "2063 년", "2064 년", "2065 년",
			"2066 년", "2067 년", "2068 년", "2069 년", "2070 년", "2071 년", "2072 년", "2073 년", "2074 년", "2075 년",
			"2076 년", "2077 년", "2078 년", "2079 년", "2080 년", "2081 년", "2082 년", "2083 년", "2084 년", "2085 년",
			"2086 년", "2087 년", "2088 년", "2089 년", "2090 년", "2091 년", "2092 년", "2093 년", "2094 년", "2095 년",
			"2096 년", "2097 년", "2098 년", "2099 년"
		});
		comboBoxYear.Location = new System.Drawing.Point(10, 12);
		comboBoxYear.Name = "comboBoxYear";
		comboBoxYear.Size = new System.Drawing.Size(70, 20);
		comboBoxYear.TabIndex = 7;
		comboBoxYear.SelectedIndexChanged += comboBoxYear_SelectedIndexChanged;
		buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		buttonPrint.Location = new System.Drawing.Point(82, 11);
		buttonPrint.Name = "buttonPrint";
		buttonPrint.Size = new System.Drawing.Size(84, 23);
		buttonPrint.TabIndex = 2;
		buttonPrint.Text = "프린터 인쇄";
		buttonPrint.Click += buttonPrint_Click;
		buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		buttonUpdate.Location = new System.Drawing.Point(508, 11);
		buttonUpdate.Name = "buttonUpdate";
		buttonUpdate.Size = new System.Drawing.Size(110, 23);
		buttonUpdate.TabIndex = 1;
		buttonUpdate.Text = "정정된 내용 저장";
		buttonUpdate.Click += buttonUpdate_Click;
		buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		buttonDelete.Location = new System.Drawing.Point(410, 11);
		buttonDelete.Name = "buttonDelete";
		buttonDelete.Size = new System.Drawing.Size(95, 23);
		buttonDelete.TabIndex = 0;
		buttonDelete.Text = "선택 내용 삭제";
		buttonDelete.Click += buttonDelete_Click;
		panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		panel1.Controls.Add(comboBoxYear);
		panel1.Controls.Add(buttonUpdate);
		panel1.Controls.Add(buttonDelete);
		panel1.Controls.Add(buttonPrint);
		panel1.Dock = System.Windows.Forms.DockStyle.Top;
		panel1.Location = new System.Drawing.Point(0, 0);
		panel1.Name = "panel1";
		panel1.Size = new System.Drawing.Size(860, 43);
		panel1.TabIndex = 6;
		panel2.Controls.Add(dw_list);
		panel2.Dock = System.Windows.Forms.DockStyle.Fill;
		panel2.Location = new System.Drawing.Point(0, 43);
		panel2.Name = "panel2";
		panel2.Size = new System.Drawing.Size(860, 555);
		panel2.TabIndex = 7;
		base.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
		base.ClientSize = new System.Drawing.Size(860, 598);
		base.Controls.Add(panel2);
		base.Controls.Add(panel1);
		base.Icon = (System.Drawing.Icon)resourceManager.GetObject("$this.Icon");
		base.Name = "FormReadyBudgetList";
		base.ShowInTaskbar = false;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "예비비사용조서";
		base.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		base.Load += FormReadyBudgetList_Load;
		base.Activated += FormReadyBudgetList_Activated;
		panel1.ResumeLayout(false);
		panel2.ResumeLayout(false);
		ResumeLayout(false);
	}

	/// <summary>
	/// Rebuilds the grid in four queries: the base multiplier, the budget for code '711', the
	/// code-to-text lookup, then that year's '711' notes. The year comes from the combo index, so
	/// index 0 is 2006 and index 10 is 2016.
	/// </summary>
	private void readDw()
	{
		string sql = string.Empty;
		string codeText = "";
		int row = 0;
		int selectedYear = comboBoxYear.SelectedIndex + 2006;
		int budget = 0;
		int remain = 0;
		int codeIndex = 0;
		int useMoney = 0;
		int addBudget = 0;
		ArrayList sCodes = new ArrayList();
		ArrayList sCodeTexts = new ArrayList();
		if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
		{
			oleDbConnection1.Open();
		}
		sql = " select ";
		sql += "		budgetBaseMoney ";
		sql += "	from ";
		sql += "		zalveNixInformation ";
		oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
		int baseMoney = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
		oleDbCommand1.Dispose();
		sql = " select ";
		sql += "		budget ";
		sql += "	from ";
		sql = sql + "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
		sql += " where ";
		sql += "		sCode = '711' ";
		sql += "		and budgetYear = ? ";
		sql += "		and noteid = ?";
		oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
		oleDbCommand1.Parameters.AddWithValue("budgetYear", selectedYear);
		oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
		// With no matching budget row, ExecuteScalar returns null and ToString throws; the catch
		// turns that into a budget of 0.
		try
		{
			budget = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
		}
		catch (Exception ex)
		{
			ex.Message.ToString();
			budget = 0;
		}
		oleDbCommand1.Dispose();
		sql = " select ";
		sql += "		budget ";
		sql += "	from ";
		sql = sql + "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
		sql += " where ";
		sql += "		sCode = '711' ";
		sql += "		and budgetYear = ? ";
		sql += "		and noteid = ?";
		oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
		oleDbCommand1.Parameters.AddWithValue("budgetYear", selectedYear);
		oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
		try
		{
			addBudget = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
		}
		catch (Exception ex2)
		{
			ex2.Message.ToString();
			addBudget = 0;
		}
		// A supplementary budget replaces the main one, but only when it is above zero.
		if (addBudget > 0)
		{
			budget = addBudget;
		}
		oleDbCommand1.Dispose();
		sql = " select ";
		sql += "		sCode, sCodeText ";
		sql += "	from ";
		sql = sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
		sql += "	where ";
		sql += "		noteid = ? and ";
		// Picks the code-table edition by year: 2006–2009 use '2009', 2010–2011 use '2010', and
		// 2012 onward use '2012'. For example, 2011 reads the '2010' codes.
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
		sql += "		sCode <> '999' ";
		sql += "		and type = '2' ";
		oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
		oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
		System.Data.OleDb.OleDbDataReader oleDbDataReader = oleDbCommand1.ExecuteReader();
		while (oleDbDataReader.Read())
		{
			sCodes.Add(oleDbDataReader.GetString(0));
			sCodeTexts.Add(oleDbDataReader.GetString(1));
		}
		oleDbDataReader.Close();
		oleDbCommand1.Dispose();
		sql = " select ";
		sql += "		noteNo, noteDateMonth + noteDateDay, noteMoney, noteMemo, datastatus, ";
		sql += "		datastatustext, scode ";
		sql += " from ";
		sql = sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
		sql += " where ";
		sql += "		noteDateYear = ? ";
		sql += "		and scode = '711' ";
		sql += "		and dataType = '2' ";
		sql += "		and noteid = ?";
		sql += "	order by noteDateMonth + noteDateDay asc ";
		oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
		oleDbCommand1.Parameters.AddWithValue("noteDateYear", selectedYear.ToString());
		oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
		oleDbDataReader = oleDbCommand1.ExecuteReader();
		ib_retrieve = true;
		dw_list.Reset();
		// Budgets are stored in units of baseMoney. For example, a budget of 50 with baseMoney
		// 1000 becomes 50000, which is also the starting balance.
		budget *= baseMoney;
		remain = budget;
		// Rows arrive in date order and InsertRow(0) appends each one, so remain works as a
		// running balance. Rows with status D are still shown but don't reduce it. For example,
		// budget 50000 with uses 10000, 5000 (D) and 20000 gives 40000, 40000, 20000.
		while (oleDbDataReader.Read())
		{
			row = dw_list.InsertRow(0);
			dw_list.SetItemDouble(row, "budget", budget);
			dw_list.SetItemDouble(row, "readyindex", oleDbDataReader.GetInt32(0));
			dw_list.SetItemString(row, "usedate", oleDbDataReader.GetString(1));
			useMoney = oleDbDataReader.GetInt32(2);
			dw_list.SetItemDouble(row, "usemoney", useMoney);
			dw_list.SetItemString(row, "usetext", oleDbDataReader.GetString(3));
			dw_list.SetItemString(row, "datastatus", oleDbDataReader.GetString(4));
			dw_list.SetItemString(row, "datastatustext", oleDbDataReader.GetString(5));
			dw_list.SetItemString(row, "scode", oleDbDataReader.GetString(6));
			// sCodes and sCodeTexts are parallel lists; the same index pairs a code with its
			// text.
			codeIndex = sCodes.IndexOf(oleDbDataReader.GetString(6));
			codeText = sCodeTexts[codeIndex].ToString();
			dw_list.SetItemString(row, "scodetext", codeText);
			if (dw_list.GetItemString(row, "dataStatus") != "D")
			{
				remain -= useMoney;
			}
			dw_list.SetItemDouble(row, "remain", remain);
		}
		oleDbDataReader.Close();
		oleDbCommand1.Dispose();
		// ResetUpdateStatus clears the modified flags set by the loading SetItem calls, so
		// Activated and buttonPrint_Click see no pending edits.
		ib_retrieve = false;
		oleDbConnection1.Close();
		dw_list.ResetUpdateStatus();
	}

	private void FormReadyBudgetList_Load(object sender, EventArgs e)
	{
		// Setting SelectedIndex raises SelectedIndexChanged, which also calls readDw.
		comboBoxYear.SelectedIndex = DateTime.Now.Year - 2006;
		readDw();
	}

	/// <summary>
	/// Runs only for user focus on scodetext. It lets the user pick a code from a tree dialog,
	/// looks up that code's sCode, text and mCode, and writes them into the current row marked "U".
	/// Focus then moves on to usetext.
	/// </summary>
	private void dw_list_ItemFocusChanged(object sender, ItemFocusChangedEventArgs e)
	{
		if (ib_retrieve || !(e.ColumnName == "scodetext"))
		{
			return;
		}
		string sCode = "";
		string sCodeText = "";
		string sql = "";
		string mCode = "";
		int selectedYear = comboBoxYear.SelectedIndex + 2006;
		FormCodeTree formCodeTree = new FormCodeTree(1, selectedYear, 3);
		formCodeTree.ShowDialog();
		string aCode = formCodeTree.getACode();
		// An empty aCode means the dialog closed without a choice.
		if (aCode == "")
		{
			return;
		}
		if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
		{
			oleDbConnection1.Open();
		}
		sql = " select ";
		sql += "		scode,sCodeText,mcode ";
		sql += " from ";
		sql = sql + "		codeTable" + FormZalveNixMain.is_postfix + " ";
		sql += "	where ";
		sql += "		noteid = ? and ";
		sql += "		acode = ?";
		oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
		oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
		oleDbCommand1.Parameters.AddWithValue("acode", aCode);
		System.Data.OleDb.OleDbDataReader oleDbDataReader = oleDbCommand1.ExecuteReader();
		// If several rows match, the last one wins; if none match, sCode and mCode stay empty.
		while (oleDbDataReader.Read())
		{
			sCode = oleDbDataReader.GetString(0);
			sCodeText = oleDbDataReader.GetString(1);
			mCode = oleDbDataReader.GetString(2);
		}
		oleDbDataReader.Close();
		oleDbCommand1.Dispose();
		oleDbConnection1.Close();
		// Codes whose mCode is "120" are refused for this list, and the row is left unchanged.
		if (mCode == "120")
		{
			MessageBox.Show("예비비에는 업무 추진비를 추가할 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		dw_list.SetItemString(dw_list.CurrentRow, "sCode", sCode);
		dw_list.SetItemString(dw_list.CurrentRow, "sCodeText", sCodeText);
		dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
		dw_list.SetColumn("usetext");
	}

	/// <summary>
	/// Doesn't remove the row. After two confirmations and a reason dialog, it sets dataStatus to
	/// 'D' with a dated reason text in the database. It then reloads the grid and asks the MDI
	/// parent to reload its cash data.
	/// </summary>
	private void buttonDelete_Click(object sender, EventArgs e)
	{
		if (dw_list.RowCount == 0)
		{
			MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
		else if (MessageBox.Show("자료 자체를 완전히 삭제하시려면 현금 출납부에서 삭제하시면 됩니다.\r\n\r\n현금 출납부에서 삭제하지 않고 예비비 사용 조서에서만 삭제시 삭제 사유가 기장됩니다.\r\n\r\n예비비 사용 조서의 삭제 사유를 기장하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
		{
			string sql = "";
			double readyIndex = dw_list.GetItemDouble(dw_list.CurrentRow, "readyindex");
			readyIndex.ToString();
			string useDate = dw_list.GetItemString(dw_list.CurrentRow, "useDate");
			string useText = dw_list.GetItemString(dw_list.CurrentRow, "useText");
			_ = dw_list.CurrentRow;
			if (dw_list.CurrentRow < 1)
			{
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else if (MessageBox.Show("[" + useDate.Substring(0, 2) + "/" + useDate.Substring(2, 2) + "] 일자의 자료 [" + useText + "] 예비비 사용 자료의 삭제 사유를 기장하시겠습니까 ?\r\n\r\n자료 자체를 완전 삭제하시려면 현금 출납부에서 삭제하시면 예비비 사용조서에서도 완전 삭제됩니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
			{
				FormStatusText formStatusText = new FormStatusText("삭제 사유를 입력해주십시오");
				formStatusText.ShowDialog();
				if (formStatusText.checkApplied())
				{
					string dateStamp = DateTime.Now.Year.ToString();
					// Zero-pads month and day, so month 3 and day 7 yield "/03/07".
					dateStamp = ((DateTime.Now.Month >= 10) ? (dateStamp + "/" + DateTime.Now.Month) : (dateStamp + "/0" + DateTime.Now.Month));
					dateStamp = ((DateTime.Now.Day >= 10) ? (dateStamp + "/" + DateTime.Now.Day) : (dateStamp + "/0" + DateTime.Now.Day));
					if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
					{
						oleDbConnection1.Open();
					}
					sql = " update ";
					sql = sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql += " set ";
					sql += "		dataStatus = 'D', ";
					sql += "		dataStatusText = ? ";
					sql += "	where ";
					sql += "		noteNo = ? ";
					sql += "		and noteid = ?";
					oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("dataStatusText", "[삭제 (" + dateStamp + ") : " + formStatusText.getReason() + "]");
					// The readyIndex column holds noteNo, as loaded by readDw, so it identifies
					// the database row.
					oleDbCommand1.Parameters.AddWithValue("noteNo", dw_list.GetItemDouble(dw_list.CurrentRow, "readyIndex"));
					oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();
					MessageBox.Show("삭제 사유를 기장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					readDw();
					ib_save = true;
					((FormZalveNixMain)base.MdiParent).reloadCashByCharge();
				}
			}
		}
	}

	public bool getSaveCheck()
	{
		return ib_save;
	}

	/// <summary>
	/// An amount change on a row whose row_status isn't "I" requires a reason. If the reason dialog
	/// is cancelled, ItemChangedAction.Reset restores the old value. Otherwise the row gets
	/// dataStatus "U" and a dated correction text.
	/// </summary>
	private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
	{
		if (ib_retrieve)
		{
			return;
		}
		if (dw_list.GetItemString(e.RowNumber, "row_status") != "I" && e.ColumnName == "usemoney")
		{
			MessageBox.Show("지출 금액을 정정시 정정 사유를 입력해주십시오.\r\n\r\n확인을 클릭하시면 정정 사유를 입력하는 메뉴가 나옵니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			FormStatusText formStatusText = new FormStatusText("정정 사유를 입력해주십시오");
			formStatusText.ShowDialog();
			if (!formStatusText.checkApplied())
			{
				MessageBox.Show("정정 사유 입력 취소로 현재 바뀐 가격을 원본으로 돌려놓습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				e.Action = ItemChangedAction.Reset;
				return;
			}
			string dateStamp = System.DateTime.Now.Year + "";
			dateStamp = ((DateTime.Now.Month >= 10) ? (dateStamp + "/" + DateTime.Now.Month) : (dateStamp + "/0" + DateTime.Now.Month));
			dateStamp = ((DateTime.Now.Day >= 10) ? (dateStamp + "/" + DateTime.Now.Day) : (dateStamp + "/0" + DateTime.Now.Day));
			dw_list.SetItemString(dw_list.CurrentRow, "dataStatus", "U");
			dw_list.SetItemString(dw_list.CurrentRow, "dataStatusText", "[정정 (" + dateStamp + ") : " + formStatusText.getReason() + "]");
		}
		// A row still marked "N" is marked "U" after any edit, so saveNote writes it.
		if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
		{
			dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
		}
	}

	private void buttonUpdate_Click(object sender, EventArgs e)
	{
		saveNote();
	}

	/// <summary>
	/// AcceptText commits the cell being edited before the rows are checked. Rows marked "U" or "I"
	/// count as changed. If none do, a message is shown and nothing runs.
	/// </summary>
	private void saveNote()
	{
		string sql = "";
		int changedCount = 0;
		dw_list.AcceptText();
		for (int i = 1; i < dw_list.RowCount + 1; i++)
		{
			if (dw_list.GetItemString(i, "row_status") == "U" || dw_list.GetItemString(i, "row_status") == "I")
			{
				changedCount++;
			}
		}
		if (changedCount == 0)
		{
			MessageBox.Show("내용이 정정된 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
		{
			oleDbConnection1.Open();
		}
		for (int j = 1; j < dw_list.RowCount + 1; j++)
		{
			// Only rows marked "U" are written in this loop.
			if (dw_list.GetItemString(j, "row_status") == "U")
			{
				sql = " update ";
				sql = sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
				sql += "	set ";
				sql += "		noteDateMonth = ?, ";
				sql += "		noteDateDay = ?, ";
				sql += "		noteMemo = ?, ";
				sql += "		sCode = ?, ";
				sql += "		noteMoney = ?, ";
				sql += "		dataStatus = ?, ";
				sql += "		dataStatusText = ? ";
				sql += "	where ";
				sql += "		noteNo = ? ";
				sql += "		and noteid = ? ";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
				// OleDb binds ? placeholders by position, so the Add calls must keep the SET and
				// WHERE order. usedate is MMDD, so "0315" splits into month "03" and day "15".
				oleDbCommand1.Parameters.Add("noteDateMonth", dw_list.GetItemString(j, "usedate").Substring(0, 2));
				oleDbCommand1.Parameters.Add("noteDateDay", dw_list.GetItemString(j, "usedate").Substring(2, 2));
				oleDbCommand1.Parameters.Add("noteMemo", dw_list.GetItemString(j, "usetext"));
				oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(j, "scode"));
				oleDbCommand1.Parameters.Add("noteMoney", dw_list.GetItemDouble(j, "usemoney"));
				oleDbCommand1.Parameters.Add("dataStatus", dw_list.GetItemString(j, "dataStatus"));
				oleDbCommand1.Parameters.Add("dataStatusText", dw_list.GetItemString(j, "dataStatusText"));
				oleDbCommand1.Parameters.Add("readyIndex", dw_list.GetItemDouble(j, "readyIndex"));
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
				((FormZalveNixMain)base.MdiParent).reloadCashByCharge();
			}
		}
		oleDbConnection1.Close();
		// readDw reopens the connection itself, reloads the grid and clears the modified flags.
		readDw();
		MessageBox.Show("정정된 내용을 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		ib_save = true;
	}

	private void buttonPrint_Click(object sender, EventArgs e)
	{
		// Unsaved grid edits aren't in the database, so the user is asked whether to print without
		// them.
		if (dw_list.ModifiedCount > 0 && MessageBox.Show("정정된 내용이 있습니다.\r\n\r\n프린터를 하기전에 우선 저장을하셔야합니다.\r\n\r\n정정된 내용을 적용하지않고 프린트하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
		{
			return;
		}
		int selectedYear = comboBoxYear.SelectedIndex + 2006;
		// The print form gets the report DataWindow name and the selected year as text.
		new FormPrint("예비비", "dw_printReadyBudget", selectedYear.ToString(), "예비비 사용 조서 출력").ShowDialog();
	}

	private void buttonAdd_Click(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Any year change reloads the grid; this doesn't check for unsaved edits.
	/// </summary>
	private void comboBoxYear_SelectedIndexChanged(object sender, EventArgs e)
	{
		readDw();
	}

	private void FormReadyBudgetList_Activated(object sender, EventArgs e)
	{
		// Activation reloads from the database unless the grid holds unsaved edits, since Reset
		// replaces whatever the grid held.
		if (dw_list.ModifiedCount > 0)
		{
			return;
		}
		readDw();
	}
}
