/*
 * Windows Forms dialog that records one cash-book entry, income or expense, in the noteData table
 * through an OLE DB connection, and in its wider layout also links salary rows or child fee rows
 * entered in dw_list to payTable or chargeTable. The user picks a type in comboBoxType, a date in
 * dw_date, an account code through textBoxSCodeText (held in is_sCode) and an amount; each change
 * of the code text runs showStatus, which queries budget and spending for that code, and
 * estimateBudget rates the result. buttonAddCash_Click validates those inputs, works out the next
 * proof number and note order, inserts a noteData row or merges into a same-day one, then writes
 * the linked detail rows and asks the owning FormCashManager to reload. Most methods open the
 * shared connection when it is closed and close it when they finish, and every table name gets
 * FormZalveNixMain.is_postfix appended.
 */
namespace zalveNix
{
    using Sybase.DataWindow;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// showStatus and buttonAddCash_Click cast base.Owner to FormCashManager, and
    /// buttonWriteInType_Click casts Owner.MdiParent to FormZalveNixMain, so the form needs an
    /// owner of that kind before the code text changes or a save runs. The form's width selects the
    /// behaviour: below 500 only the quick-entry panel counts, above 500 the rows in dw_list are
    /// validated, and above 800 the link checkbox decides whether a noteData row is written at all.
    /// </summary>
    public class FormAddCash : Form
    {
        private Button buttonAddCash;
        private Button buttonCalendar;
        private Button buttonDetailAdd;
        private Button buttonDetailDelete;
        private Button buttonSet1;
        private Button buttonSet2;
        private Button buttonSet3;
        private Button buttonSet4;
        private Button buttonSetMoney;
        private Button buttonWriteInType;
        private CheckBox checkBoxAuto;
        private CheckBox checkBoxAutoWithCashManager;
        private CheckBox checkBoxReadyBudget;
        private CheckBox checkBoxReject;
        private ComboBox comboBoxNoteType;
        private ComboBox comboBoxType;
        private IContainer components = null;
        private DataWindowControl dw_date;
        private DataWindowControl dw_detail;
        private DataWindowControl dw_list;
        private GroupBox groupBox2;
        private GroupBox groupBoxAdd;
        private GroupBox groupBoxBudget;
        private GroupBox groupBoxChildCharge;
        private GroupBox groupBoxDetail;
        private GroupBox groupBoxList;
        private Label label1;
        private Label label11;
        private Label label12;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label7;
        private Label label9;
        private Label labelEstimate;

        private Label labelMoney;
        private Label labelMonthBudget;
        private Label labelMonthSum;
        private Label labeStep4;
        private Label labelStep1;
        private Label labelStep2;
        private Label labelStep3_2;
        private Label labelStep4_2;
        private Label labelStep5_2;
        private Label labelYearBudget;
        private Label labelYearSum;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        /// <summary>
        /// Selected account code. It starts as "999", and both "999" and the empty string mean no
        /// account to getFullPath, estimateBudget and the save check. textBoxSCodeText_MouseUp and
        /// textBoxNoteMemo_KeyUp set it, comboBoxType_SelectedIndexChanged clears it unless
        /// ib_textReset is raised, and every budget and spending query in showStatus filters on it.
        /// </summary>
        private string is_sCode = "999";
        /// <summary>
        /// Display name of the selected code, written by getFullPath from codeTable's scodeText;
        /// estimateBudget shows it in the budget group title and treats a blank value as no account
        /// chosen.
        /// </summary>
        private string is_sCodeText = "";
        /// <summary>
        /// Becomes true once a chargeTable insert succeeds in buttonAddCash_Click and is not reset
        /// anywhere in this form; callers read it through checkChargeSaved.
        /// </summary>
        private bool ib_chargeSaved = false;
        /// <summary>
        /// Set only by the bool constructor; FormAddCash_Load then switches to income with note
        /// type index 1 and hides comboBoxNoteType.
        /// </summary>
        private bool ib_chargeStart = false;
        /// <summary>
        /// While true, the ItemChanged, EditChanged, RowFocusChanging and RowFocusChanged handlers
        /// of dw_list return at once; buttonDetailDelete_Click raises it around DeleteRow so the
        /// deletion starts no child lookup or detail reload.
        /// </summary>
        private bool ib_retrieve = false;
        /// <summary>
        /// Raised by textBoxNoteMemo_KeyUp just before it changes comboBoxType, so
        /// comboBoxType_SelectedIndexChanged keeps the looked-up code instead of clearing it;
        /// comboBoxType_MouseDown lowers it, so a change the user makes with the mouse clears the
        /// code.
        /// </summary>
        private bool ib_textReset = false;
        /// <summary>
        /// ii_month and ii_year hold today's month and year from FormAddCash_Load; new fee rows and
        /// the child titles use them, not the date in dw_date, and a later date change does not
        /// update them.
        /// </summary>
        private int ii_month = 0;
        /// <summary>
        /// ii_monthSum and ii_yearSum are the net spending for the selected code as stored by
        /// showStatus; textBoxMoney_KeyUp adds the typed amount to them to preview the totals
        /// before saving.
        /// </summary>
        private int ii_monthSum = 0;
        private int ii_year = 0;
        private int ii_yearSum = 0;
        /// <summary>
        /// Shared command: every query in the form assigns a fresh command to this field and
        /// disposes it after use, so one query has to finish before the next is built.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        /// <summary>
        /// Its connection string is set from FormZalveNixMain.is_cs in each constructor, and the
        /// connection is not held open between events.
        /// </summary>
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private TextBox textBoxMoney;
        private TextBox textBoxNoteMemo;
        private TextBox textBoxSCodeText;

        /// <summary>
        /// Sets the connection string and loads the DataWindow objects for dw_list and dw_detail
        /// from zalvenix.pbl in the application folder; dw_date gets its library later, in
        /// FormAddCash_Load. At the compact size only the quick-entry panel and the save button lie
        /// inside the window.
        /// </summary>
        public FormAddCash()
        {
            this.InitializeComponent();
            string startupPath = Application.StartupPath;
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            // 347 x 474 px is the compact ledger-only size.
            base.Size = new Size(347, 474);
            dw_list.LibraryList = startupPath + @"\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_charge_input";
            dw_detail.LibraryList = startupPath + @"\zalvenix.pbl";
            dw_detail.DataWindowObject = "dw_charge_CHECK";
        }

        /// <summary>
        /// Same setup as the parameterless constructor; passing true sets ib_chargeStart, so the
        /// form opens in fee-income mode when it loads.
        /// </summary>
        public FormAddCash(bool ab_chk)
        {
            this.InitializeComponent();
            string startupPath = Application.StartupPath;
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            base.Size = new Size(347, 474);
            dw_list.LibraryList = startupPath + @"\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_charge_input";
            dw_detail.LibraryList = startupPath + @"\zalvenix.pbl";
            dw_detail.DataWindowObject = "dw_charge_CHECK";
            if (ab_chk)
            {
                ib_chargeStart = true;
            }
        }

        private void textBoxDate_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Opens FormCalendar at the month now in dw_date and, if the user applies a date, writes
        /// it back. The month key drops any slashes and keeps six characters, so "20120315" gives
        /// "201203"; a date item shorter than six characters throws in Substring.
        /// </summary>
        private void buttonCalendar_Click(object sender, EventArgs e)
        {
            string yearMonth = "";
            string dateText = dw_date.GetItemString(1, "datetext");
            yearMonth = dateText.Replace("/", "").Substring(0, 6);
            FormCalendar calendar = new FormCalendar(yearMonth);
            calendar.ShowDialog();
            if (calendar.getApplyChecked())
            {
                string selectedDateShortForm = calendar.getSelectedDateShortForm();
                // Moving from another year into 2009 clears the chosen code, because 2009 dates
                // read a different c_year group of codeTable (see textBoxSCodeText_MouseUp); if
                // the text actually changes, TextChanged also reruns showStatus.
                if ((selectedDateShortForm.Substring(0, 4) != yearMonth.Substring(0, 4)) && (selectedDateShortForm.Substring(0, 4) == "2009"))
                {
                    textBoxSCodeText.Text = "";
                    is_sCode = "";
                }
                dw_date.SetItemString(1, "dateText", selectedDateShortForm);
            }
        }

        /// <summary>
        /// Starts a new fee row at the top of dw_list: the old highlight is removed, row 1 is
        /// inserted, highlighted and made current, and the detail grid is emptied until a child is
        /// chosen. The row is pre-filled with the date from dw_date and with today's year and
        /// month, the month padded to two digits, so month 3 is stored as "03".
        /// </summary>
        private void buttonDetailAdd_Click(object sender, EventArgs e)
        {
            if (dw_list.CurrentRow > 0)
            {
                dw_list.SelectRow(dw_list.CurrentRow, false);
            }
            groupBoxChildCharge.Text = " 아동 이름을 입력 또는 선택해주십시오 ";
            dw_list.InsertRow(1);
            dw_list.SelectRow(1, true);
            dw_list.SetRow(1);
            dw_detail.Reset();
            string dateText = dw_date.GetItemString(1, "datetext");
            dw_list.SetItemString(1, "chdate", dateText);
            dw_list.SetItemString(1, "c_year", ii_year.ToString());
            if (ii_month < 10)
            {
                dw_list.SetItemString(1, "c_month", "0" + ii_month.ToString());
            }
            else
            {
                dw_list.SetItemString(1, "c_month", ii_month.ToString());
            }
        }

        /// <summary>
        /// Deletes the focused dw_list row after confirmation. It first rewrites textBoxMoney with
        /// the chmoney total over the other rows, with thousands separators. Values that cannot be read
        /// are skipped.
        /// </summary>
        private void buttonDetailDelete_Click(object sender, EventArgs e)
        {
            if (dw_list.RowCount == 0)
            {
                MessageBox.Show("삭제할 내용이 없습니다.\r\n\r\n[새 입력줄 추가] 버튼을 클릭후 내용을 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (MessageBox.Show("정말로 삭제하시겠습니까 ?", "알림", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
            {
                // Sums chmoney over every row except the one about to be deleted, so the amount
                // box shows what will remain; a value that cannot be read or converted is skipped
                // by the empty catch. Example: rows of 100,000, 50,000 and 30,000 with the second
                // current give 130,000.
                int total = 0;
                for (int i = 1; i < (dw_list.RowCount + 1); i++)
                {
                    if (i == dw_list.CurrentRow)
                    {
                        continue;
                    }
                    try
                    {
                        total += Convert.ToInt32(dw_list.GetItemDouble(i, "chmoney"));
                    }
                    catch (Exception)
                    {
                    }
                }
                try
                {
                    // Reformatting can change the text length, so the caret moves one place right
                    // when the new text is longer, keeping it near where the user left it.
                    int selectionStart = textBoxMoney.SelectionStart;
                    int length = textBoxMoney.Text.Length;
                    textBoxMoney.Text = total.ToString("#,##0");
                    if (length < textBoxMoney.Text.Length)
                    {
                        selectionStart++;
                    }
                    textBoxMoney.SelectionStart = selectionStart;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
                ib_retrieve = true;
                dw_list.DeleteRow(dw_list.CurrentRow);
                ib_retrieve = false;
            }
        }

        /// <summary>
        /// Each preset button copies its caption into textBoxMoney; the captions carry thousands
        /// separators, which buttonAddCash_Click strips with Replace before converting. Setting
        /// Text here raises no key event, so textBoxMoney_KeyUp does not run and the year and month
        /// previews are not refreshed.
        /// </summary>
        private void buttonSet1_Click(object sender, EventArgs e)
        {
            textBoxMoney.Text = buttonSet1.Text;
        }

        private void buttonSet2_Click(object sender, EventArgs e)
        {
            textBoxMoney.Text = buttonSet2.Text;
        }

        private void buttonSet3_Click(object sender, EventArgs e)
        {
            textBoxMoney.Text = buttonSet3.Text;
        }

        private void buttonSet4_Click(object sender, EventArgs e)
        {
            textBoxMoney.Text = buttonSet4.Text;
        }

        /// <summary>
        /// Opens FormSetMoney modally; nothing from that dialog is read back in this method.
        /// </summary>
        private void buttonSetMoney_Click(object sender, EventArgs e)
        {
            new FormSetMoney().ShowDialog();
        }

        private void buttonWriteInType_Click(object sender, EventArgs e)
        {
            // After the resolution-form dialog, the main window of the owning cash book reloads
            // the open cash book's grid.
            new FormInputByOutput().ShowDialog();
            ((FormZalveNixMain)base.Owner.MdiParent).readDwMain(true);
        }

        /// <summary>
        /// Returns the first dw_detail row, counting from 1, whose gubun equals as_gubun and whose
        /// as_column is zero, or 0 when no such row has that month free. readDetail uses it to
        /// place a further payment for the same month on an existing extra row before inserting a
        /// new one. AcceptText first commits any pending edit so it is counted.
        /// </summary>
        public int checkRow(int ai_row, string as_column, string as_gubun)
        {
            dw_detail.AcceptText();
            for (int i = 1; i < (dw_detail.RowCount + 1); i++)
            {
                if ((as_gubun == dw_detail.GetItemString(i, "gubun")) && (dw_detail.GetItemDouble(i, as_column) == 0.0))
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Lets the caller see whether a chargeTable row was written while this form was open.
        /// </summary>
        public bool checkChargeSaved()
        {
            return ib_chargeSaved;
        }

        private void checkBoxAuto_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enables the quick-entry panel only while linking is on; with it off in the layout wider
        /// than 800, buttonAddCash_Click skips the code, memo and amount checks and the noteData
        /// insert, and writes fee rows with cashTableNoteNo "0".
        /// </summary>
        private void checkBoxAutoWithCashManager_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAutoWithCashManager.Checked)
            {
                groupBoxAdd.Enabled = true;
            }
            else
            {
                groupBoxAdd.Enabled = false;
            }
        }

        /// <summary>
        /// A return can be marked only once an account is chosen; otherwise the box is unchecked
        /// again, which re-enters this handler with Checked false and does nothing. In the wide
        /// layout a reminder asks for the return date to be entered in the fee rows.
        /// </summary>
        private void checkBoxReject_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxReject.Checked)
            {
                if (textBoxSCodeText.Text.Trim() == "")
                {
                    MessageBox.Show("[3.목] 에서 계정을 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    checkBoxReject.Checked = false;
                }
                else if (base.Size.Width > 500)
                {
                    MessageBox.Show("우측의 [보육료 대장 기록 내역] 에서 [추가] 버튼을 누르셔서 어떤 아동의 몇월분 보육료를 몇월 며칠에 반환하셨는지를 수납일자에 입력해주십시오.\r\n\r\n우측에서 보육료 일자 설정을 미입력시에는 보육료 대장에는 반영안되고 현금 출납부만 반영됩니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// For expense (comboBoxType index 1) every note type except index 0, and for income every
        /// note type except index 1, leaves fee or salary entry: amount and return controls are
        /// enabled, the form shrinks to 347 x 474 unless its width is exactly 349, linking is
        /// switched back on and dw_list is emptied. Index 0 for expense and index 1 for income
        /// leave the layout as it is.
        /// </summary>
        private void comboBoxNoteType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxType.SelectedIndex == 1)
            {
                if (comboBoxNoteType.SelectedIndex != 0)
                {
                    textBoxMoney.Enabled = true;
                    checkBoxReject.Enabled = true;
                    if (base.Size.Width != 349)
                    {
                        base.Size = new Size(347, 474);
                        checkBoxAutoWithCashManager.Checked = true;
                        groupBoxAdd.Enabled = true;
                    }
                    dw_list.Reset();
                }
            }
            else if (comboBoxNoteType.SelectedIndex != 1)
            {
                textBoxMoney.Enabled = true;
                checkBoxReject.Enabled = true;
                if (base.Size.Width != 349)
                {
                    base.Size = new Size(347, 474);
                    checkBoxAutoWithCashManager.Checked = true;
                    groupBoxAdd.Enabled = true;
                }
                dw_list.Reset();
            }
        }

        /// <summary>
        /// A mouse press marks the next type change as the user's own, so
        /// comboBoxType_SelectedIndexChanged clears the selected code.
        /// </summary>
        private void comboBoxType_MouseDown(object sender, MouseEventArgs e)
        {
            ib_textReset = false;
        }

        /// <summary>
        /// A type change invalidates the code, because getFullPath and the budget queries look
        /// codes up per type, so code, path text and the return flag are cleared unless the change
        /// came from textBoxNoteMemo_KeyUp. The note-type list is then rebuilt and setting its
        /// SelectedIndex runs comboBoxNoteType_SelectedIndexChanged: expense gets six items with
        /// index 1 and shows the reserve-budget box, income gets three with index 0 and hides it.
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!ib_textReset)
            {
                is_sCode = "";
                textBoxSCodeText.Text = "";
                checkBoxReject.Checked = false;
            }
            if (comboBoxType.SelectedIndex == 1)
            {
                comboBoxNoteType.Items.Clear();
                comboBoxNoteType.Items.Add("봉급 지출");
                comboBoxNoteType.Items.Add("구입 지출");
                comboBoxNoteType.Items.Add("수선 지출");
                comboBoxNoteType.Items.Add("공사 지출");
                comboBoxNoteType.Items.Add("여비 지출");
                comboBoxNoteType.Items.Add("해당 없음");
                comboBoxNoteType.SelectedIndex = 1;
                checkBoxReadyBudget.Visible = true;
                checkBoxReadyBudget.Checked = false;
            }
            else
            {
                comboBoxNoteType.Items.Clear();
                comboBoxNoteType.Items.Add("해당없음");
                comboBoxNoteType.Items.Add("보육료 수입");
                comboBoxNoteType.Items.Add("수익자 부담금");
                comboBoxNoteType.SelectedIndex = 0;
                checkBoxReadyBudget.Visible = false;
                checkBoxReadyBudget.Checked = false;
            }
        }

        /// <summary>
        /// F2 saves from inside the grid; the designer attaches this handler to dw_detail as well.
        /// </summary>
        private void dw_list_DataWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                buttonAddCash_Click(sender, e);
            }
        }

        private void dw_list_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void dw_list_ItemFocusChanged(object sender, ItemFocusChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs when a cell is committed and acts only for chname and c_year. A value that converts
        /// to a positive integer is taken as a child number, and class, pay class and default
        /// amount are copied from childTable. Other text is searched by name; zero or several
        /// matches warn and stop, exactly one match fills childno and chclass. Both paths end by
        /// moving to chmoney, titling the detail group and calling readDetail. Only the number path
        /// sets payclass and chmoney.
        /// </summary>
        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            dw_list.AcceptText();
            if (ib_retrieve)
            {
                return;
            }
            string sql = "";
            int childCount = 0;
            string classNo = "";
            int childNo = 0;
            int year = ii_year;
            if ((e.ColumnName == "chname") || (e.ColumnName == "c_year"))
            {
                // A cleared name cell needs no lookup.
                if (dw_list.IsItemNull(dw_list.CurrentRow, "chname"))
                {
                    return;
                }
                try
                {
                    // Typed names fail this conversion and continue with childNo 0 to the name
                    // search below.
                    childNo = Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "chname"));
                }
                catch (Exception)
                {
                    childNo = 0;
                }
                // Opened only if closed; every return path below closes it again.
                if (oleDbConnection1.State == ConnectionState.Closed)
                {
                    oleDbConnection1.Open();
                }
                if (childNo > 0)
                {
                    dw_list.SetItemDouble(dw_list.CurrentRow, "childno", childNo);
                    sql = " select ";
                    sql = sql + "\t\tclassNo ";
                    sql = sql + "\tfrom ";
                    sql = sql + "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\tchildno = " + childNo.ToString();
                    sql = sql + "\t\tand noteid = ?";
                    // Unlike the later queries, this one also requires chstatus '1', so a child
                    // without that status gets an empty class.
                    sql = sql + "\t\tand chstatus = '1' ";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        // ExecuteScalar returns null when no row matches and ToString on null
                        // throws, so the catch turns a missing child into an empty class.
                        classNo = oleDbCommand1.ExecuteScalar().ToString();
                    }
                    catch (Exception)
                    {
                        classNo = "";
                    }
                    dw_list.SetItemString(dw_list.CurrentRow, "chclass", classNo);
                    oleDbCommand1.Dispose();
                    sql = " select ";
                    sql = sql + "\t\tchname, chcaregb, chpincome ";
                    sql = sql + "\tfrom ";
                    sql = sql + "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\tchildno =  " + childNo.ToString();
                    sql = sql + "\t\tand chvisible = 'Y' ";
                    sql = sql + "\t\tand noteid = ?";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                    // With several matching rows the last one read wins. sql is reused to hold the
                    // child's name for the title set below.
                    OleDbDataReader reader = oleDbCommand1.ExecuteReader();
                    while (reader.Read())
                    {
                        sql = reader.GetString(0);
                        dw_list.SetItemString(dw_list.CurrentRow, "payclass", reader.GetString(1));
                        // chpincome becomes the row's amount; GetInt32 expects an integer value in
                        // that column.
                        dw_list.SetItemDouble(dw_list.CurrentRow, "chmoney", reader.GetInt32(2));
                    }
                    reader.Close();
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();
                    // Recomputes the amount box as the sum of every non-null chmoney. The "n"
                    // format adds a decimal part, and dropping the last three characters removes
                    // it in a culture with two decimals, so 150000 becomes "150,000.00" and then
                    // "150,000".
                    int total = 0;
                    for (int i = 1; i < (dw_list.RowCount + 1); i++)
                    {
                        if (!dw_list.IsItemNull(i, "chmoney"))
                        {
                            total += Convert.ToInt32(dw_list.GetItemDouble(i, "chmoney"));
                        }
                    }
                    string totalText = total.ToString("n");
                    int length = totalText.Length - 3;
                    textBoxMoney.Text = totalText.Substring(0, length);
                    dw_list.SetColumn("chmoney");
                    // This path titles the detail group with the row's own c_year, while the name
                    // path below uses today's year from ii_year.
                    int rowYear = Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "c_year"));
                    groupBoxChildCharge.Text = " " + sql + " 아동의 " + rowYear.ToString() + " 년 보육료/수익자 부담금 납입 현황 ";
                    this.readDetail();
                    return;
                }
                // The trimmed name is wrapped in % so any child whose name contains it matches;
                // the same pattern feeds the count, childNo and classNo queries, so all three see
                // the same set of children.
                string namePattern = "%" + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString().Trim() + "%";
                sql = " select ";
                sql = sql + "\t\tcount (*) ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tchname like ?";
                sql = sql + "\t\tand chvisible = 'Y' ";
                sql = sql + "\t\tand noteid = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("chname", namePattern);
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                try
                {
                    childCount = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                }
                catch (Exception)
                {
                    childCount = 0;
                }
                oleDbCommand1.Dispose();
                // No match: the detail grid and title are reset, the name is cleared and childno
                // set to null, so buttonAddCash_Click will stop at this row.
                if (childCount == 0)
                {
                    dw_detail.Reset();
                    groupBoxChildCharge.Text = " 선택된 아동이 없습니다 ";
                    MessageBox.Show("[" + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString() + "] 으로 등록된 아동은 없습니다.\r\n\r\n아동 정보를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    dw_list.SetItemString(dw_list.CurrentRow, "chname", "");
                    dw_list.SetItemNull(dw_list.CurrentRow, "childno");
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();
                    return;
                }
                // Several matches cannot be told apart by text, so the user is sent to the
                // dropdown; the typed name stays and childno is left as it was.
                if (childCount > 1)
                {
                    dw_detail.Reset();
                    groupBoxChildCharge.Text = " 선택된 아동이 없습니다 ";
                    MessageBox.Show("[" + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString() + "] 으로 등록된 아동이 2 명 이상 있습니다.\r\n\r\n[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();
                    return;
                }
                sql = " select ";
                sql = sql + "\t\tchildNo ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tchname like ?";
                sql = sql + "\t\tand chvisible = 'Y' ";
                sql = sql + "\t\tand noteid = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("chname", namePattern);
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                try
                {
                    // With exactly one match counted, ExecuteScalar returns that child's number; a
                    // failure leaves 0, which is written as childno.
                    childNo = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                }
                catch (Exception)
                {
                    childNo = 0;
                }
                dw_list.SetItemDouble(dw_list.CurrentRow, "childno", childNo);
                oleDbCommand1.Dispose();
                sql = " select ";
                sql = sql + "\t\tclassNo ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tchname like ?";
                sql = sql + "\t\tand chvisible = 'Y' ";
                sql = sql + "\t\tand noteid = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("chname", namePattern);
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                try
                {
                    classNo = oleDbCommand1.ExecuteScalar().ToString();
                }
                catch (Exception)
                {
                    classNo = "";
                }
                dw_list.SetItemString(dw_list.CurrentRow, "chclass", classNo);
                oleDbCommand1.Dispose();
                oleDbConnection1.Close();
                dw_list.SetColumn("chmoney");
                groupBoxChildCharge.Text = " " + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString() + " 아동의 " + year.ToString() + " 년 보육료/수익자 부담금 납입 현황 ";
                this.readDetail();
            }
        }

        /// <summary>
        /// Keeps the amount box equal to the grid total while a money cell is edited. AcceptText
        /// pushes the half-typed value into the row so the sum includes the keystroke. Editing
        /// chmoney sums chmoney; editing etcmoney sums cmoney plus etcmoney over all rows; other
        /// columns leave the box alone.
        /// </summary>
        private void dw_list_EditChanged(object sender, EditChangedEventArgs e)
        {
            if (ib_retrieve)
            {
                return;
            }
            int total = 0;
            if (dw_list.GetColumnName() == "chmoney")
            {
                dw_list.AcceptText();
                for (int i = 1; i < (dw_list.RowCount + 1); i++)
                {
                    if (!dw_list.IsItemNull(i, "chmoney"))
                    {
                        total += Convert.ToInt32(dw_list.GetItemDouble(i, "chmoney"));
                    }
                }
                // Same trimming as in dw_list_ItemChanged: with two decimals, 85000 gives
                // "85,000.00" and then "85,000".
                string totalText = total.ToString("n");
                int length = totalText.Length - 3;
                textBoxMoney.Text = totalText.Substring(0, length);
            }
            if (dw_list.GetColumnName() == "etcmoney")
            {
                dw_list.AcceptText();
                for (int j = 1; j < (dw_list.RowCount + 1); j++)
                {
                    if (!dw_list.IsItemNull(j, "cmoney"))
                    {
                        total += Convert.ToInt32(dw_list.GetItemDouble(j, "cmoney"));
                    }
                    if (!dw_list.IsItemNull(j, "etcmoney"))
                    {
                        total += Convert.ToInt32(dw_list.GetItemDouble(j, "etcmoney"));
                    }
                }
                string totalText = total.ToString("n");
                int length = totalText.Length - 3;
                textBoxMoney.Text = totalText.Substring(0, length);
            }
        }

        /// <summary>
        /// After focus moves, the detail grid is emptied and rebuilt for the new row's child. A row
        /// without childno only gets a prompt title; readDetail still runs and does nothing without
        /// childno. The title takes the child's name from childTable and the year from ii_year.
        /// </summary>
        private void dw_list_RowFocusChanged(object sender, RowFocusChangedEventArgs e)
        {
            if (ib_retrieve)
            {
                return;
            }
            string sql = "";
            int year = ii_year;
            dw_detail.Reset();
            if (dw_list.RowCount > 0)
            {
                if (dw_list.IsItemNull(dw_list.CurrentRow, "childno"))
                {
                    groupBoxChildCharge.Text = " 아동을 입력 또는 선택해주십시오 ";
                }
                else
                {
                    if (oleDbConnection1.State == ConnectionState.Closed)
                    {
                        oleDbConnection1.Open();
                    }
                    sql = " select ";
                    sql = sql + "\t\tchname ";
                    sql = sql + "\tfrom ";
                    sql = sql + "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\tchildno =  " + dw_list.GetItemString(dw_list.CurrentRow, "childno").ToString();
                    sql = sql + "\t\tand chvisible = 'Y' ";
                    sql = sql + "\t\tand noteid = ?";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                    sql = oleDbCommand1.ExecuteScalar().ToString();
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();
                    groupBoxChildCharge.Text = " " + sql + " 아동의 " + year.ToString() + " 년 보육료/수익자 부담금 납입 현황 ";
                }
                this.readDetail();
            }
        }

        /// <summary>
        /// Moves the highlight from the old row to the new one; the bounds checks skip row numbers
        /// outside 1..RowCount, such as 0 when no row had focus.
        /// </summary>
        private void dw_list_RowFocusChanging(object sender, RowFocusChangingEventArgs e)
        {
            if (ib_retrieve)
            {
                return;
            }
            if ((e.CurrentRowNumber < (dw_list.RowCount + 1)) && (e.CurrentRowNumber > 0) && (dw_list.RowCount > 0))
            {
                dw_list.SelectRow(e.CurrentRowNumber, false);
            }
            if ((e.NewRowNumber > 0) && (dw_list.RowCount > 0))
            {
                dw_list.SelectRow(e.NewRowNumber, true);
            }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void label11_Click(object sender, EventArgs e)
        {
        }

        private void labelStep1_2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// dw_date gets its library and its single row first, and every later read of datetext uses
        /// row 1. Choosing expense then rebuilds the note types and clears the code text, which
        /// runs showStatus. The date item is filled with today as yyyyMMdd, so 5 March 2012 gives
        /// "20120305".
        /// </summary>
        private void FormAddCash_Load(object sender, EventArgs e)
        {
            string startupPath = Application.StartupPath;
            dw_date.LibraryList = startupPath + @"\zalvenix.pbl";
            dw_date.DataWindowObject = "dddw_datetext";
            dw_date.InsertRow(1);
            dw_list.DataWindowObject = "dw_charge_input";
            string today = DateTime.Now.Year.ToString();
            comboBoxType.SelectedIndex = 1;
            if (DateTime.Now.Month < 10)
            {
                today = today + "0" + DateTime.Now.Month.ToString();
            }
            else
            {
                today = today + DateTime.Now.Month.ToString();
            }
            if (DateTime.Now.Day < 10)
            {
                today = today + "0" + DateTime.Now.Day.ToString();
            }
            else
            {
                today = today + DateTime.Now.Day.ToString();
            }
            dw_date.SetItemString(1, "dateText", today);
            // The expense list is loaded again here with index 1 selected, which once more runs
            // comboBoxNoteType_SelectedIndexChanged.
            comboBoxNoteType.Items.Clear();
            comboBoxNoteType.Items.Add("봉급 지출");
            comboBoxNoteType.Items.Add("구입 지출");
            comboBoxNoteType.Items.Add("수선 지출");
            comboBoxNoteType.Items.Add("공사 지출");
            comboBoxNoteType.Items.Add("여비 지출");
            comboBoxNoteType.Items.Add("해당없음");
            comboBoxNoteType.SelectedIndex = 1;
            // Stored for new fee rows and child titles.
            ii_month = DateTime.Now.Month;
            ii_year = DateTime.Now.Year;
            // Fee-charge mode: switching to income rebuilds the note types, index 1 then selects
            // the second income item, and the note-type box is hidden so it cannot be changed.
            if (ib_chargeStart)
            {
                textBoxNoteMemo.Text = "";
                comboBoxType.SelectedIndex = 0;
                comboBoxNoteType.SelectedIndex = 1;
                comboBoxNoteType.Visible = false;
            }
            this.readChildClassDw();
        }

        /// <summary>
        /// Loads classcode and classname pairs for this noteid into the chclass dropdown of
        /// dw_list. InsertRow(0) appends, so entries keep the reader's order. Any failure,
        /// including a null column value, is swallowed and leaves the entries added so far; the
        /// connection is closed afterwards either way.
        /// </summary>
        private void readChildClassDw()
        {
            DataWindowChild child = dw_list.GetChild("chclass");
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            try
            {
                string sql = " select ";
                sql = sql + "\t\tclasscode, classname ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tclassTable" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tnoteid = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                OleDbDataReader reader = oleDbCommand1.ExecuteReader();
                child.Reset();
                while (reader.Read())
                {
                    int index = child.InsertRow(0);
                    child.SetItemString(index, "classno", reader.GetString(0));
                    child.SetItemString(index, "classname", reader.GetString(1));
                }
                if (child.RowCount > 0)
                {
                    child.SetRow(1);
                }
                reader.Close();
                oleDbCommand1.Dispose();
            }
            catch (Exception)
            {
            }
            oleDbConnection1.Close();
            dw_list.AcceptText();
            dw_list.Refresh();
        }

        /// <summary>
        /// Loads visible children with chstatus '1' for this noteid into the chname dropdown,
        /// sorted by name. Each entry shows the name and then, after five spaces, the birth date
        /// split from yyyyMMdd, so "20080315" appears as "(2008/03/15)"; childno and cname hold the
        /// number and the bare name. A birth string shorter than eight characters throws and ends
        /// the loop, keeping the entries added so far.
        /// </summary>
        private void readChildDDDW()
        {
            DataWindowChild child = dw_list.GetChild("chname");
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            string sql = " select ";
            sql = sql + "\t\tchildNo, chName, chBirth ";
            sql = sql + "\tfrom ";
            sql = sql + "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "\twhere ";
            sql = sql + "\t\tnoteid = ?";
            sql = sql + "\t\tand chvisible = 'Y' ";
            sql = sql + "\t\tand chstatus = '1'";
            sql = sql + " order by ";
            sql = sql + "\t\tchName asc";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
            OleDbDataReader reader = oleDbCommand1.ExecuteReader();
            child.Reset();
            try
            {
                while (reader.Read())
                {
                    int index = child.InsertRow(0);
                    child.SetItemString(index, "childno", reader.GetInt32(0).ToString());
                    string birth = reader.GetString(2);
                    child.SetItemString(index, "cnamebirth", reader.GetString(1) + "     (" + birth.Substring(0, 4) + "/" + birth.Substring(4, 2) + "/" + birth.Substring(6, 2) + ")");
                    child.SetItemString(index, "cname", reader.GetString(1));
                }
                if (child.RowCount > 0)
                {
                    child.SetRow(1);
                }
            }
            catch (Exception)
            {
            }
            reader.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
            dw_list.AcceptText();
            dw_list.Refresh();
        }

        /// <summary>
        /// Rebuilds dw_detail as a year grid for the child on the current dw_list row, using that
        /// row's c_year. Row 1 gets the chargeMemoTable memo for the year and takes the first fee
        /// or contribution of each month; later payments for that month go to another row of the
        /// same kind found by checkRow, or to a new row. Every value is also copied to its o_
        /// column. Nothing happens without rows or without childno.
        /// </summary>
        private void readDetail()
        {
            string sql = "";
            string monthColumn = "";
            string monthTextColumn = "";
            string memo = "";
            if (dw_list.RowCount >= 1)
            {
                if (!dw_list.IsItemNull(dw_list.CurrentRow, "childno"))
                {
                    // The year bounds are compared as text against chargeDateYear +
                    // chargeDateMonth; for 2012 they are "201201" and "201212", and a record
                    // matches if either of its two date pairs falls inside.
                    int year = Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "c_year"));
                    int currentRow = dw_list.CurrentRow;
                    string fromMonth = year.ToString() + "01";
                    string toMonth = year.ToString() + "12";
                    if (oleDbConnection1.State == ConnectionState.Closed)
                    {
                        oleDbConnection1.Open();
                    }
                    sql = " select ";
                    sql = sql + "\t\tcMemo ";
                    sql = sql + "\tfrom ";
                    sql = sql + "\t\tchargeMemoTable" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\tcMemoYear = ? ";
                    sql = sql + "\t\tand childNo = " + dw_list.GetItemDouble(currentRow, "childno").ToString();
                    sql = sql + "\t\tand noteid = ?";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("cMemoYear", year.ToString());
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        memo = oleDbCommand1.ExecuteScalar().ToString();
                    }
                    catch (Exception)
                    {
                        // A missing memo row makes ToString on the null result throw; a single
                        // space is then stored in the memo cell.
                        memo = " ";
                    }
                    oleDbCommand1.Dispose();
                    dw_detail.Reset();
                    int row = dw_detail.InsertRow(1);
                    dw_detail.SetItemString(row, "chargememo", memo);
                    sql = " select ";
                    sql = sql + "\t\tchildNo, chargeIndex, chargeDateMonth, chargeDateDay, ";
                    sql = sql + "\t\tchargeMoney, chargeEtcMoney, chargeMoneyText, chargeEtcMoneyText, ";
                    sql = sql + "\t\tchargeMonth, chargeDateMonth2, chargeDateDay2, chargeMoney2, chargeMoneyText2 ";
                    sql = sql + "\tfrom ";
                    sql = sql + "\t\tchargeTable" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\t((chargeDateYear + chargeDateMonth between ? and ?) or ";
                    sql = sql + "\t\t(chargeDateYear2 + chargeDateMonth2 between ? and ?)) ";
                    sql = sql + "\t\tand childNo = " + dw_list.GetItemDouble(currentRow, "childno").ToString();
                    sql = sql + "\t\tand noteid = ?";
                    // Sorting by the date texts means that, within a month, the record with the
                    // earlier date text is placed first and so reaches row 1.
                    sql = sql + "\torder by chargeMoneyText asc, chargeEtcMoneyText asc ";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("fromDate", fromMonth);
                    oleDbCommand1.Parameters.AddWithValue("toDate", toMonth);
                    oleDbCommand1.Parameters.AddWithValue("fromDate2", fromMonth);
                    oleDbCommand1.Parameters.AddWithValue("toDate2", toMonth);
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                    OleDbDataReader reader = oleDbCommand1.ExecuteReader();
                    int detailRow = 0;
                    while (reader.Read())
                    {
                        // chargeMonth names the target columns: "03" selects month03 and
                        // month03text.
                        monthColumn = "month" + reader.GetString(8);
                        monthTextColumn = monthColumn + "text";
                        // A nonzero chargeMoney makes the record a fee payment; otherwise it is
                        // treated as a contribution and chargeEtcMoney is shown.
                        if (reader.GetInt32(4) != 0)
                        {
                            if ((dw_detail.GetItemDouble(row, monthColumn) == 0.0) && (dw_detail.GetItemString(row, "gubun") == "보육료"))
                            {
                                dw_detail.SetItemDouble(row, monthColumn, reader.GetInt32(4));
                                dw_detail.SetItemDouble(row, "o_" + monthColumn, reader.GetInt32(4));
                                // The cell text is the payment day as MMdd: characters 4 to 7 of
                                // chargeMoneyText, so "20120315" gives "0315", or chargeDateMonth
                                // followed by chargeDateDay when that text is null or blank.
                                if (reader.IsDBNull(6) || (reader.GetString(6).Trim() == ""))
                                {
                                    dw_detail.SetItemString(row, monthTextColumn, reader.GetString(2) + reader.GetString(3));
                                    dw_detail.SetItemString(row, "o_" + monthTextColumn, reader.GetString(2) + reader.GetString(3));
                                    continue;
                                }
                                dw_detail.SetItemString(row, monthTextColumn, reader.GetString(6).Substring(4, 4));
                                dw_detail.SetItemString(row, "o_" + monthTextColumn, reader.GetString(6).Substring(4, 4));
                                continue;
                            }
                            detailRow = this.checkRow(row, monthColumn, "보육료");
                            if (detailRow == 0)
                            {
                                // InsertRow(row + 1) places the new row directly below row 1,
                                // ahead of extra rows created earlier.
                                detailRow = dw_detail.InsertRow(row + 1);
                            }
                            dw_detail.SetItemString(detailRow, "gubun", "보육료");
                            dw_detail.SetItemDouble(detailRow, monthColumn, reader.GetInt32(4));
                            dw_detail.SetItemDouble(detailRow, "o_" + monthColumn, reader.GetInt32(4));
                            if (reader.IsDBNull(6) || (reader.GetString(6).Trim() == ""))
                            {
                                dw_detail.SetItemString(detailRow, monthTextColumn, reader.GetString(2) + reader.GetString(3));
                                dw_detail.SetItemString(detailRow, "o_" + monthTextColumn, reader.GetString(2) + reader.GetString(3));
                                continue;
                            }
                            dw_detail.SetItemString(detailRow, monthTextColumn, reader.GetString(6).Substring(4, 4));
                            dw_detail.SetItemString(detailRow, "o_" + monthTextColumn, reader.GetString(6).Substring(4, 4));
                            continue;
                        }
                        // A contribution uses row 1 only when row 1's gubun already holds the
                        // contribution label and that month is still zero; otherwise checkRow or a
                        // new row is used, as for fees. Columns 5 and 7 supply the amount and the
                        // date text.
                        if ((dw_detail.GetItemDouble(row, monthColumn) == 0.0) && (dw_detail.GetItemString(row, "gubun") == "수익자부담금"))
                        {
                            dw_detail.SetItemString(row, "gubun", "수익자부담금");
                            dw_detail.SetItemDouble(row, monthColumn, reader.GetInt32(5));
                            dw_detail.SetItemDouble(row, "o_" + monthColumn, reader.GetInt32(5));
                            if (reader.IsDBNull(7) || (reader.GetString(7).Trim() == ""))
                            {
                                dw_detail.SetItemString(row, monthTextColumn, reader.GetString(2) + reader.GetString(3));
                                dw_detail.SetItemString(row, "o_" + monthTextColumn, reader.GetString(2) + reader.GetString(3));
                                continue;
                            }
                            dw_detail.SetItemString(row, monthTextColumn, reader.GetString(7).Substring(4, 4));
                            dw_detail.SetItemString(row, "o_" + monthTextColumn, reader.GetString(7).Substring(4, 4));
                            continue;
                        }
                        detailRow = this.checkRow(row, monthColumn, "수익자부담금");
                        if (detailRow == 0)
                        {
                            detailRow = dw_detail.InsertRow(row + 1);
                        }
                        dw_detail.SetItemString(detailRow, "gubun", "수익자부담금");
                        dw_detail.SetItemDouble(detailRow, monthColumn, reader.GetInt32(5));
                        dw_detail.SetItemDouble(detailRow, "o_" + monthColumn, reader.GetInt32(5));
                        if (reader.IsDBNull(7) || (reader.GetString(7).Trim() == ""))
                        {
                            dw_detail.SetItemString(detailRow, monthTextColumn, reader.GetString(2) + reader.GetString(3));
                            dw_detail.SetItemString(detailRow, "o_" + monthTextColumn, reader.GetString(2) + reader.GetString(3));
                        }
                        else
                        {
                            dw_detail.SetItemString(detailRow, monthTextColumn, reader.GetString(7).Substring(4, 4));
                            dw_detail.SetItemString(detailRow, "o_" + monthTextColumn, reader.GetString(7).Substring(4, 4));
                        }
                    }
                    reader.Close();
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();
                }
            }
        }

        /// <summary>
        /// Loads eNo and eName for this noteid into the ename dropdown of dw_list in reader order,
        /// swallowing errors as readChildClassDw does.
        /// </summary>
        private void readEmployDDDW()
        {
            DataWindowChild child = dw_list.GetChild("ename");
            bool wasClosed = false;
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                wasClosed = true;
            }
            if (wasClosed)
            {
                oleDbConnection1.Open();
            }
            try
            {
                string sql = " select ";
                sql = sql + "\t\teNo, eName ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\temployTable" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tnoteid = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                OleDbDataReader reader = oleDbCommand1.ExecuteReader();
                child.Reset();
                while (reader.Read())
                {
                    int index = child.InsertRow(0);
                    child.SetItemDouble(index, "eno", reader.GetInt32(0));
                    child.SetItemString(index, "eName", reader.GetString(1));
                }
                if (child.RowCount > 0)
                {
                    child.SetRow(1);
                }
                reader.Close();
                oleDbCommand1.Dispose();
            }
            catch (Exception)
            {
            }
            if (!wasClosed)
            {
                oleDbConnection1.Close();
            }
            dw_list.AcceptText();
            dw_list.Refresh();
        }

        private void textBoxMoney_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lets only digits and backspace through; every other typed character is discarded, so
        /// separators in the box come only from the formatting in textBoxMoney_KeyUp or from the
        /// preset buttons.
        /// </summary>
        private void textBoxMoney_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && (e.KeyChar != '\b'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// After each key the amount is reparsed without separators and rewritten as #,##0, so
        /// "12345" becomes "12,345", and text that does not parse counts as 0. The year and month
        /// labels then preview the stored sums plus this amount, estimateBudget rates them, and F2
        /// saves with the formatted amount.
        /// </summary>
        private void textBoxMoney_KeyUp(object sender, KeyEventArgs e)
        {
            int amount = 0;
            try
            {
                try
                {
                    amount = Convert.ToInt32(textBoxMoney.Text.Replace(",", ""));
                }
                catch (Exception)
                {
                    amount = 0;
                }
                int selectionStart = textBoxMoney.SelectionStart;
                int textLength = textBoxMoney.Text.Length;
                textBoxMoney.Text = string.Format("{0:#,##0}", amount);
                if (textLength < textBoxMoney.Text.Length)
                {
                    selectionStart++;
                }
                textBoxMoney.SelectionStart = selectionStart;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            // Example: ii_yearSum 900,000 and an amount of 150,000 show 1,050,000 in labelYearSum,
            // with the last three characters of the "n" text dropped as elsewhere.
            int sum = ii_yearSum + amount;
            int length = sum.ToString("n").Length;
            labelYearSum.Text = sum.ToString("n").Substring(0, length - 3);
            sum = ii_monthSum + amount;
            length = sum.ToString("n").Length;
            labelMonthSum.Text = sum.ToString("n").Substring(0, length - 3);
            estimateBudget();
            if (e.KeyCode == Keys.F2)
            {
                buttonAddCash_Click(sender, e);
            }
        }

        private void textBoxNoteMemo_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// With auto-code on, each key in the memo looks up an account from earlier noteData
        /// entries. F2 saves before the lookup runs. An empty memo clears the code and restores the
        /// hint text. Otherwise the memo is matched exactly, then as a prefix, then anywhere in
        /// noteMemo, each time taking the first row returned.
        /// </summary>
        private void textBoxNoteMemo_KeyUp(object sender, KeyEventArgs e)
        {
            if (checkBoxAuto.Checked)
            {
                if (e.KeyCode == Keys.F2)
                {
                    buttonAddCash_Click(sender, e);
                }
                string sql = "";
                string sCode = "";
                string dataType = "";
                if (textBoxNoteMemo.Text == "")
                {
                    is_sCode = "";
                    textBoxSCodeText.Text = "여기를 클릭후 관항목을 선택할수 있습니다";
                    return;
                }
                if (oleDbConnection1.State == ConnectionState.Closed)
                {
                    oleDbConnection1.Open();
                }
                sql = " select ";
                sql = sql + "\t\tsCode, dataType ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tnoteMemo = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("noteMemo", textBoxNoteMemo.Text);
                OleDbDataReader reader1 = oleDbCommand1.ExecuteReader();
                while (reader1.Read())
                {
                    sCode = reader1.GetString(0);
                    dataType = reader1.GetString(1);
                    break;
                }
                reader1.Close();
                oleDbCommand1.Dispose();
                // Runs only when the previous search found nothing; sCode starts empty, so Trim
                // gives "" when there was no match.
                if (sCode.Trim() == "")
                {
                    sql = " select ";
                    sql = sql + "\t\tsCode, dataType ";
                    sql = sql + "\tfrom ";
                    sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\tnoteMemo like ?";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("noteMemo", textBoxNoteMemo.Text + "%");
                    OleDbDataReader reader2 = oleDbCommand1.ExecuteReader();
                    while (reader2.Read())
                    {
                        sCode = reader2.GetString(0);
                        dataType = reader2.GetString(1);
                        break;
                    }
                    reader2.Close();
                    oleDbCommand1.Dispose();
                }
                if (sCode.Trim() == "")
                {
                    sql = " select ";
                    sql = sql + "\t\tsCode, dataType ";
                    sql = sql + "\tfrom ";
                    sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\tnoteMemo like ?";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("noteMemo", "%" + textBoxNoteMemo.Text + "%");
                    OleDbDataReader reader3 = oleDbCommand1.ExecuteReader();
                    while (reader3.Read())
                    {
                        sCode = reader3.GetString(0);
                        dataType = reader3.GetString(1);
                        break;
                    }
                    reader3.Close();
                    oleDbCommand1.Dispose();
                }
                oleDbConnection1.Close();
                // Only a newly found code changes the form, so further keys that find the same
                // code cost just the queries.
                if ((sCode.Trim() != "") && (sCode != is_sCode))
                {
                    is_sCode = sCode;
                    // Raised before comboBoxType changes so its selection handler keeps is_sCode.
                    // The stored dataType, "1" or "2" as buttonAddCash_Click writes it, maps to
                    // index 0 or 1, so "2" selects expense.
                    ib_textReset = true;
                    if ((Convert.ToInt32(dataType) - 1) != comboBoxType.SelectedIndex)
                    {
                        comboBoxType.SelectedIndex = Convert.ToInt32(dataType) - 1;
                    }
                    // getFullPath resolves the code for the current type and date; a non-empty
                    // path that differs from the box is shown with the caret at its end, and the
                    // text change reruns showStatus.
                    string fullPath = getFullPath();
                    if ((fullPath != "") && (textBoxSCodeText.Text != fullPath))
                    {
                        textBoxSCodeText.Text = fullPath;
                        textBoxSCodeText.SelectionStart = textBoxSCodeText.Text.Length;
                    }
                    // For income the looked-up code only steers the note type: 411, 111 and 112
                    // select index 1, other codes index 0. The code is then cleared and the box
                    // asks for an account, so income entries still need a manual choice.
                    if (comboBoxType.SelectedIndex == 0)
                    {
                        if (((is_sCode == "411") || (is_sCode == "111")) || (is_sCode == "112"))
                        {
                            comboBoxNoteType.SelectedIndex = 1;
                        }
                        else
                        {
                            comboBoxNoteType.SelectedIndex = 0;
                        }
                        is_sCode = "";
                        textBoxSCodeText.Text = "여기를 클릭하여 계정을 선택해주십시오.";
                    }
                    else if (is_sCode != "111")
                    {
                        // For expense codes other than 111, note type 0 moves to 1 and the form
                        // returns to the compact quick-entry layout with dw_list emptied.
                        if (comboBoxNoteType.SelectedIndex == 0)
                        {
                            comboBoxNoteType.SelectedIndex = 1;
                        }
                        textBoxMoney.Enabled = true;
                        checkBoxReject.Enabled = true;
                        if (base.Size.Width != 349)
                        {
                            base.Size = new Size(347, 474);
                            checkBoxAutoWithCashManager.Checked = true;
                            groupBoxAdd.Enabled = true;
                        }
                        dw_list.Reset();
                    }
                }
            }
        }

        private void textBoxNoteMemo_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clicking the account box opens FormCodeTree2 for the current type and the year and month
        /// of dw_date, read as yyyyMMdd, so "20120315" gives 2012 and 3. The chosen acode is mapped
        /// to an scode in codeTable for that year group; any result other than "999" counts as
        /// found. An empty choice returns at once, and every other outcome ends in showStatus.
        /// </summary>
        private void textBoxSCodeText_MouseUp(object sender, MouseEventArgs e)
        {
            dw_date.AcceptText();
            string dateText = dw_date.GetItemString(1, "datetext");
            int cyear = Convert.ToInt32(dateText.Substring(0, 4));
            int cmonth = Convert.ToInt32(dateText.Substring(4, 2));
            FormCodeTree2 tree = new FormCodeTree2(comboBoxType.SelectedIndex, cyear, cmonth);
            tree.ShowDialog();
            string strI_code = tree.getACode();
            if (strI_code == "")
            {
                return;
            }
            string sql = "";
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            sql = " select ";
            sql = sql + "\t\tscode ";
            sql = sql + " from ";
            sql = sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "\twhere ";
            // Year groups: years before 2010 use '2009'. 2010 and
            // 2011 use '2010'. In 2012, January and February use '2010'; March onward and
            // later years use '2012'. For example a February date in 2012 reads the 2010 codes. The same rule is
            // repeated in getFullPath and must be kept in step with it.
            if (cyear < 2010)
            {
                sql = sql + "\t\tc_year = '2009' and ";
            }
            else if (cyear < 2012)
            {
                sql = sql + "\t\tc_year = '2010' and ";
            }
            else if (cyear == 2012 && cmonth < 3)
            {
                sql = sql + "\t\tc_year = '2010' and ";
            }
            else
            {
                sql = sql + "\t\tc_year = '2012' and ";
            }
            sql = sql + "\t\tacode = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("acode", strI_code);
            bool found = false;
            try
            {
                // If no row matches, ToString on the null result throws and is_sCode keeps its
                // previous value; a "999" result is stored but not treated as found.
                is_sCode = oleDbCommand1.ExecuteScalar().ToString();
                if (is_sCode != "999")
                {
                    found = true;
                }
            }
            catch (Exception)
            {
            }
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
            if (found)
            {
                string fullPath = getFullPath();
                if (fullPath != "")
                {
                    textBoxSCodeText.Text = fullPath;
                    textBoxSCodeText.SelectionStart = textBoxSCodeText.Text.Length;
                }
                // The note-type rules follow textBoxNoteMemo_KeyUp, but here the income code is
                // kept; for 411, 111 and 112 a message also points to the fee-entry route in the
                // cash book.
                if (comboBoxType.SelectedIndex == 0)
                {
                    if (((is_sCode == "411") || (is_sCode == "111")) || (is_sCode == "112"))
                    {
                        comboBoxNoteType.SelectedIndex = 1;
                        MessageBox.Show("현금 출납부와 보육료 납입 내용을 연동하여 등록하시는 것은 [현금 출납부] 상단의 [보육료 작성] 을 클릭하시면 현금 출납부와 보육료 대장을 간단하게 등록하실 수 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        comboBoxNoteType.SelectedIndex = 0;
                    }
                }
                else if (is_sCode != "111")
                {
                    if (comboBoxNoteType.SelectedIndex == 0)
                    {
                        comboBoxNoteType.SelectedIndex = 1;
                    }
                    textBoxMoney.Enabled = true;
                    checkBoxReject.Enabled = true;
                    if (base.Size.Width != 349)
                    {
                        base.Size = new Size(347, 474);
                        checkBoxAutoWithCashManager.Checked = true;
                        groupBoxAdd.Enabled = true;
                    }
                    dw_list.Reset();
                }
            }
            this.showStatus();
        }

        /// <summary>
        /// Every change of the path text, whether typed, cleared or set from getFullPath, re-reads
        /// the budget figures.
        /// </summary>
        private void textBoxSCodeText_TextChanged(object sender, EventArgs e)
        {
            this.showStatus();
        }

        /// <summary>
        /// Shared F2 handler, attached to the form and to most of its controls, that routes to
        /// buttonAddCash_Click.
        /// </summary>
        private void FormAddCash_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                buttonAddCash_Click(sender, e);
            }
        }

        /// <summary>
        /// Builds the display path "lcodeText → mcodeText → scodeText" for is_sCode, using the
        /// c_year group of the date in dw_date and the type comboBoxType.SelectedIndex + 1, so
        /// expense reads type 2. It returns "" for no code or "999", and for a code with no row in
        /// that group, in which case is_sCode is cleared. It also stores the code's own name in
        /// is_sCodeText.
        /// </summary>
        private string getFullPath()
        {
            string sql = "";
            string lCode = "";
            string mCode = "";
            string sCodeText = "";
            string fullPath = "";
            int codeType = comboBoxType.SelectedIndex + 1;
            string dateText = dw_date.GetItemString(1, "datetext");
            if ((is_sCode == "") || (is_sCode == "999"))
            {
                return "";
            }
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            sql = " select ";
            sql = sql + "\t\tlcode, mcode, scodeText ";
            sql = sql + "\tfrom ";
            sql = sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "\twhere ";
            int year = Convert.ToInt32(dateText.Substring(0, 4));
            int month = Convert.ToInt32(dateText.Substring(4, 2));
            if (year < 2010)
            {
                sql = sql + "\t\tc_year = '2009' and ";
            }
            else if (year < 2012)
            {
                sql = sql + "\t\tc_year = '2010' and ";
            }
            else if (year == 2012 && month < 3)
            {
                sql = sql + "\t\tc_year = '2010' and ";
            }
            else
            {
                sql = sql + "\t\tc_year = '2012' and ";
            }
            sql = sql + "\t\tscode = ?";
            sql = sql + "\t\tand type = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("scode", is_sCode);
            oleDbCommand1.Parameters.AddWithValue("type", codeType.ToString());
            OleDbDataReader reader = oleDbCommand1.ExecuteReader();
            // If several rows match, the last one read supplies the codes and the name.
            while (reader.Read())
            {
                lCode = reader.GetString(0);
                mCode = reader.GetString(1);
                sCodeText = reader.GetString(2);
                is_sCodeText = sCodeText;
            }
            reader.Close();
            oleDbCommand1.Dispose();
            if (lCode.Trim() == "")
            {
                is_sCode = "";
                oleDbConnection1.Close();
                return "";
            }
            sql = " select ";
            sql = sql + "\t\tlcodeText ";
            sql = sql + "\tfrom ";
            sql = sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "\twhere ";
            if (year < 2010)
            {
                sql = sql + "\t\tc_year = '2009' and ";
            }
            else if (year < 2012)
            {
                sql = sql + "\t\tc_year = '2010' and ";
            }
            else if (year == 2012 && month < 3)
            {
                sql = sql + "\t\tc_year = '2010' and ";
            }
            else
            {
                sql = sql + "\t\tc_year = '2012' and ";
            }
            sql = sql + "\t\tlcode = ?";
            sql = sql + "\t\tand lcodetext <> ' ' ";
            sql = sql + "\t\tand type = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("lcode", lCode);
            oleDbCommand1.Parameters.AddWithValue("type", codeType.ToString());
            try
            {
                // A missing row for the lcode text makes ToString throw; the query text and error
                // are shown, the code is cleared and "" is returned.
                fullPath = oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception exception)
            {
                MessageBox.Show(sql, exception.Message);
                is_sCode = "";
                oleDbConnection1.Close();
                return "";
            }
            oleDbCommand1.Dispose();
            sql = " select ";
            sql = sql + "\t\tmcodeText ";
            sql = sql + "\tfrom ";
            sql = sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "\twhere ";
            if (year < 2010)
            {
                sql = sql + "\t\tc_year = '2009' and ";
            }
            else if (year < 2012)
            {
                sql = sql + "\t\tc_year = '2010' and ";
            }
            else if (year == 2012 && month < 3)
            {
                sql = sql + "\t\tc_year = '2010' and ";
            }
            else
            {
                sql = sql + "\t\tc_year = '2012' and ";
            }
            sql = sql + "\t\tmcode = ?";
            sql = sql + "\t\tand mcodetext <> ' ' ";
            sql = sql + "\t\tand type = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("mcode", mCode);
            oleDbCommand1.Parameters.AddWithValue("type", codeType.ToString());
            fullPath = fullPath + " → " + oleDbCommand1.ExecuteScalar().ToString();
            oleDbCommand1.Dispose();
            fullPath = fullPath + " → " + sCodeText;
            oleDbConnection1.Close();
            return fullPath;
        }

        /// <summary>
        /// Rates the figures in the four budget labels, which must hold integer text with optional
        /// separators. The checks run in order and the first hit wins: year overrun, month overrun,
        /// no account, zero budget, otherwise in order. Example: a year budget of 1,200,000 against
        /// a year sum of 1,300,000 gives the year-overrun warning in red even when the month
        /// figures are within budget.
        /// </summary>
        private void estimateBudget()
        {
            groupBoxBudget.Text = " [" + is_sCodeText + "] 예산 운용 현황 (오늘 기준) ";
            int yearBudget = Convert.ToInt32(labelYearBudget.Text.Replace(",", ""));
            int monthBudget = Convert.ToInt32(labelMonthBudget.Text.Replace(",", ""));
            int yearSum = Convert.ToInt32(labelYearSum.Text.Replace(",", ""));
            int monthSum = Convert.ToInt32(labelMonthSum.Text.Replace(",", ""));
            if (yearSum > yearBudget)
            {
                labelEstimate.Text = "년  예산을 초과하였습니다.";
                labelEstimate.BackColor = Color.Tomato;
                labelEstimate.ForeColor = Color.White;
            }
            else if (monthSum > monthBudget)
            {
                labelEstimate.Text = "월 예산을 초과하였습니다.";
                labelEstimate.BackColor = Color.Tomato;
                labelEstimate.ForeColor = Color.White;
            }
            else if ((is_sCode == "999") || (is_sCodeText.Trim() == ""))
            {
                labelEstimate.Text = "목(계정)을 선택해주십시오.";
                labelEstimate.BackColor = Color.Tomato;
                labelEstimate.ForeColor = Color.White;
            }
            else if (yearBudget == 0)
            {
                labelEstimate.Text = "예산이 없습니다.";
                labelEstimate.BackColor = Color.White;
                labelEstimate.ForeColor = Color.Black;
            }
            else
            {
                labelEstimate.Text = "문제없이 예산 운용중입니다.";
                labelEstimate.BackColor = Color.White;
                labelEstimate.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Fills the budget panel for is_sCode and the type. The year comes from dw_date, the month
        /// from today's clock. The year budget starts from the summed base budget, is replaced by
        /// the latest supplementary step when one exists, and for expense is adjusted by transfers
        /// dated after that step. Spending is normal entries minus return entries, for the year and
        /// for the month; the results go to the labels and to ii_yearSum and ii_monthSum before
        /// estimateBudget runs.
        /// </summary>
        private void showStatus()
        {
            string sql = "";
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            int budget = 0;
            int dataType = comboBoxType.SelectedIndex + 1;
            dw_date.AcceptText();
            try
            {
                // A missing, blank or too short date stops here without touching the labels; a
                // non-numeric year reaches the catch and shows both messages.
                if (dw_date.RowCount == 0)
                {
                    return;
                }
                if (dw_date.IsItemNull(1, "datetext"))
                {
                    return;
                }
                sql = dw_date.GetItemString(1, "datetext");
                sql = sql.Replace(" ", "");
                if (sql.Trim().Length == 0)
                {
                    return;
                }
                if (sql.Length < 4)
                {
                    MessageBox.Show("2 번 입력의 날짜에서 년도가 올바르지 않게 입력되어 있습니다.\r\n\r\n[달력] 을 클릭하여 일자를 조정해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                year = Convert.ToInt32(sql.Substring(0, 4));
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                MessageBox.Show("2 번 입력의 날짜에서 년도가 올바르지 않게 입력되어 있습니다.\r\n\r\n[달력] 을 클릭하여 일자를 조정해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            sql = " select ";
            sql = sql + "\t\tsum(budget) ";
            sql = sql + " from ";
            if (comboBoxType.SelectedIndex == 0)
            {
                sql = sql + "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
            }
            else
            {
                sql = sql + "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
            }
            sql = sql + "\twhere ";
            sql = sql + "\t\tbudgetYear = " + year.ToString();
            sql = sql + "\t\tand noteid = ?";
            sql = sql + "\t\tand sCode = ? ";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
            oleDbCommand1.Parameters.AddWithValue("sCode", is_sCode);
            try
            {
                // sum over no rows gives DBNull, whose text is empty and fails conversion, so a
                // code without a budget reads as 0.
                budget = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
            }
            catch (Exception)
            {
                budget = 0;
            }
            oleDbCommand1.Dispose();
            // When the owner's isBudget1000 returns true, stored budgets are in thousands and are
            // multiplied, so 1,200 becomes 1,200,000; the step budget and the transfers below are
            // scaled the same way.
            if (((FormCashManager)base.Owner).isBudget1000())
            {
                budget *= 1000;
            }
            sql = " select ";
            sql = sql + "\t\tmax(budgetStep), max(budgetDate) ";
            sql = sql + "\tfrom ";
            if (comboBoxType.SelectedIndex == 0)
            {
                sql = sql + "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
            }
            else
            {
                sql = sql + "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
            }
            sql = sql + "\twhere ";
            sql = sql + "\t\tbudgetYear = " + year.ToString();
            sql = sql + "\t\tand noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
            int budgetStep = 0;
            OleDbDataReader reader = oleDbCommand1.ExecuteReader();
            // budgetDate keeps "00000000" when no supplementary row exists, so the later
            // changeDate > budgetDate filters admit every transfer of the year; the two maxima are
            // taken independently of each other.
            string budgetDate = "00000000";
            while (reader.Read())
            {
                if (reader.IsDBNull(0))
                {
                    break;
                }
                budgetStep = reader.GetInt32(0);
                budgetDate = reader.GetString(1);
            }
            reader.Close();
            oleDbCommand1.Dispose();
            // A supplementary step replaces the base figure rather than adding to it; if that step
            // has no row for this code, the catch keeps the base budget.
            if (budgetStep > 0)
            {
                sql = " select ";
                sql = sql + "\t\tbudget ";
                sql = sql + "\tfrom ";
                if (comboBoxType.SelectedIndex == 0)
                {
                    sql = sql + "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    sql = sql + "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                }
                sql = sql + "\twhere ";
                sql = sql + "\t\tbudgetYear = " + year.ToString();
                sql = sql + "\t\tand noteid = ?";
                sql = sql + "\t\tand sCode = ? ";
                sql = sql + "\t\tand budgetStep = " + budgetStep.ToString();
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                oleDbCommand1.Parameters.AddWithValue("sCode", is_sCode);
                try
                {
                    string stepBudget = oleDbCommand1.ExecuteScalar().ToString().Trim();
                    if (((FormCashManager)base.Owner).isBudget1000())
                    {
                        budget = Convert.ToInt32(stepBudget) * 1000;
                    }
                    else
                    {
                        budget = Convert.ToInt32(stepBudget);
                    }
                }
                catch (Exception)
                {
                }
                oleDbCommand1.Dispose();
            }
            // Expense only: transfers out of this code are subtracted and transfers into it are
            // added, counting changes dated in the year and after the step date. The range
            // "yyyy0000" to "yyyy9999" covers any yyyyMMdd in that year, so 2012 gives "20120000"
            // and "20129999".
            if (dataType == 2)
            {
                sql = " select ";
                sql = sql + "\t\tfromChange ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tfromSCode = ? ";
                sql = sql + "\t\tand (changeDate between ? and ?) ";
                sql = sql + "\t\tand noteid = ?";
                sql = sql + "\t\tand changeDate > ? ";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("fromSCode", is_sCode);
                oleDbCommand1.Parameters.AddWithValue("fromDate", year.ToString() + "0000");
                oleDbCommand1.Parameters.AddWithValue("toDate", year.ToString() + "9999");
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                oleDbCommand1.Parameters.AddWithValue("changeDate", budgetDate);
                int change = 0;
                try
                {
                    change = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                    if (change > 0)
                    {
                        if (((FormCashManager)base.Owner).isBudget1000())
                        {
                            budget -= change * 1000;
                        }
                        else
                        {
                            budget -= change;
                        }
                    }
                }
                catch (Exception)
                {
                }
                oleDbCommand1.Dispose();
                sql = " select ";
                sql = sql + "\t\ttoChange ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\ttoSCode = ? ";
                sql = sql + "\t\tand (changeDate between ? and ?) ";
                sql = sql + "\t\tand noteid = ?";
                sql = sql + "\t\tand changeDate > ? ";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("toSCode", is_sCode);
                oleDbCommand1.Parameters.AddWithValue("fromDate", year.ToString() + "0000");
                oleDbCommand1.Parameters.AddWithValue("toDate", year.ToString() + "9999");
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                oleDbCommand1.Parameters.AddWithValue("changeDate", budgetDate);
                try
                {
                    change = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
                    if (change > 0)
                    {
                        if (((FormCashManager)base.Owner).isBudget1000())
                        {
                            budget += change * 1000;
                        }
                        else
                        {
                            budget += change;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // The month budget is the year budget divided by 12 and rounded, so 1,000,000 gives
            // 83,333.33 and then 83,333; both are shown with separators and the decimal part cut
            // off.
            int length = budget.ToString("n").Length;
            labelYearBudget.Text = budget.ToString("n").Substring(0, length - 3);
            double amount = Convert.ToDouble(budget) / 12.0;
            int monthBudget = Convert.ToInt32(amount);
            length = monthBudget.ToString("n").Length;
            labelMonthBudget.Text = monthBudget.ToString("n").Substring(0, length - 3);
            // Net year spending is the sum of minus = 'N' entries less the sum of minus = 'Y'
            // entries for this year, type, code and noteid; an empty sum counts as 0 on either
            // side. Example: 500,000 spent and 20,000 returned give 480,000.
            sql = " select ";
            sql = sql + "\t\tsum (noteMoney) ";
            sql = sql + " from ";
            sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "\twhere ";
            sql = sql + "\t\tnoteDateYear = ? ";
            sql = sql + "\t\tand minus = 'N' ";
            sql = sql + "\t\tand datatype = ? ";
            sql = sql + "\t\tand sCode = ? ";
            sql = sql + "\t\tand noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteDateYear", year.ToString());
            oleDbCommand1.Parameters.AddWithValue("datatype", dataType.ToString());
            oleDbCommand1.Parameters.AddWithValue("sCode", is_sCode);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
            try
            {
                amount = Convert.ToDouble(oleDbCommand1.ExecuteScalar().ToString());
            }
            catch (Exception)
            {
                amount = 0.0;
            }
            oleDbCommand1.Dispose();
            sql = " select ";
            sql = sql + "\t\tsum (noteMoney) ";
            sql = sql + " from ";
            sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "\twhere ";
            sql = sql + "\t\tnoteDateYear = ? ";
            sql = sql + "\t\tand minus = 'Y' ";
            sql = sql + "\t\tand datatype = ? ";
            sql = sql + "\t\tand sCode = ? ";
            sql = sql + "\t\tand noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteDateYear", year.ToString());
            oleDbCommand1.Parameters.AddWithValue("datatype", dataType.ToString());
            oleDbCommand1.Parameters.AddWithValue("sCode", is_sCode);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
            try
            {
                amount -= Convert.ToDouble(oleDbCommand1.ExecuteScalar().ToString());
            }
            catch (Exception)
            {
                amount -= 0.0;
            }
            oleDbCommand1.Dispose();
            length = amount.ToString("n").Length;
            labelYearSum.Text = amount.ToString("n").Substring(0, length - 3);
            ii_yearSum = Convert.ToInt32(amount);
            // The month filter is today's month padded to two digits, so 3 gives "03", matching
            // how buttonAddCash_Click stores noteDateMonth.
            string monthText;
            if (month < 10)
            {
                monthText = "0" + month.ToString();
            }
            else
            {
                monthText = month.ToString();
            }
            sql = " select ";
            sql = sql + "\t\tsum (noteMoney) ";
            sql = sql + " from ";
            sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "\twhere ";
            sql = sql + "\t\tnoteDateYear = ? ";
            sql = sql + "\t\tand noteDateMonth = ? ";
            sql = sql + "\t\tand minus = 'N' ";
            sql = sql + "\t\tand datatype = ? ";
            sql = sql + "\t\tand sCode = ? ";
            sql = sql + "\t\tand noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteDateYear", year.ToString());
            oleDbCommand1.Parameters.AddWithValue("noteDateMonth", monthText);
            oleDbCommand1.Parameters.AddWithValue("datatype", dataType.ToString());
            oleDbCommand1.Parameters.AddWithValue("sCode", is_sCode);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
            try
            {
                amount = Convert.ToDouble(oleDbCommand1.ExecuteScalar().ToString());
            }
            catch (Exception)
            {
                amount = 0.0;
            }
            oleDbCommand1.Dispose();
            sql = " select ";
            sql = sql + "\t\tsum (noteMoney) ";
            sql = sql + " from ";
            sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "\twhere ";
            sql = sql + "\t\tnoteDateYear = ? ";
            sql = sql + "\t\tand noteDateMonth = ? ";
            sql = sql + "\t\tand minus = 'Y' ";
            sql = sql + "\t\tand datatype = ? ";
            sql = sql + "\t\tand sCode = ? ";
            sql = sql + "\t\tand noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("noteDateYear", year.ToString());
            oleDbCommand1.Parameters.AddWithValue("noteDateMonth", monthText);
            oleDbCommand1.Parameters.AddWithValue("datatype", dataType.ToString());
            oleDbCommand1.Parameters.AddWithValue("sCode", is_sCode);
            oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
            try
            {
                amount -= Convert.ToDouble(oleDbCommand1.ExecuteScalar().ToString());
            }
            catch (Exception)
            {
                amount -= 0.0;
            }
            oleDbCommand1.Dispose();
            length = amount.ToString("n").Length;
            labelMonthSum.Text = amount.ToString("n").Substring(0, length - 3);
            ii_monthSum = Convert.ToInt32(amount);
            oleDbConnection1.Close();
            this.estimateBudget();
        }

        /// <summary>
        /// Saves the entry. After checks on code, memo, amount, fee rows and date, it inserts a new
        /// noteData row with the next proof number and note order, or on the merge path adds the
        /// amount to an existing same-day income row. The noteNo of the written row then links any
        /// salary rows in payTable or fee rows in chargeTable built from dw_list. Finally the owner
        /// reloads its grid and the inputs are cleared for the next entry.
        /// </summary>
        private void buttonAddCash_Click(object sender, EventArgs e)
        {
            string sql = "";
            // The demo edition stops before any write and closes the form.
            if (FormZalveNixMain.is_versionType == "Demo")
            {
                MessageBox.Show("체험판에서는 현금 출납부 작성이 제한됩니다.\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                base.Close();
                return;
            }
            // Commits half-finished edits in the grid and the date so the values read below are
            // current.
            dw_list.AcceptText();
            dw_date.AcceptText();
            // Code, memo and amount are required whenever a noteData row may be written, that is
            // unless the layout is wider than 800 with linking off; an amount of "0" counts as
            // missing.
            if ((base.Size.Width <= 800) || checkBoxAutoWithCashManager.Checked)
            {
                if ((is_sCode == "") || (is_sCode == "999"))
                {
                    MessageBox.Show("'목' 코드를 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (textBoxNoteMemo.Text.Trim() == "")
                {
                    textBoxNoteMemo.Focus();
                    MessageBox.Show("적요를 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if ((textBoxMoney.Text == "") || (textBoxMoney.Text == "0"))
                {
                    textBoxMoney.Focus();
                    MessageBox.Show("금액을 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            // In the wide layout every row needs a child and an amount; the first row missing
            // either is scrolled to, highlighted and reported, and nothing is saved.
            if (base.Size.Width > 500)
            {
                for (int i = 1; i < (dw_list.RowCount + 1); i++)
                {
                    if (dw_list.IsItemNull(i, "childno"))
                    {
                        dw_list.SelectRow(dw_list.CurrentRow, false);
                        dw_list.SetRow(i);
                        dw_list.ScrollToRow(i);
                        dw_list.Focus();
                        dw_list.SelectRow(i, true);
                        MessageBox.Show("[아동 이름] 에서 아동을 선택해주십시오", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (dw_list.IsItemNull(i, "chmoney"))
                    {
                        dw_list.SelectRow(dw_list.CurrentRow, false);
                        dw_list.SetRow(i);
                        dw_list.ScrollToRow(i);
                        dw_list.Focus();
                        dw_list.SelectRow(i, true);
                        MessageBox.Show("수납 금액이 입력되지않은 아동이 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
            }
            // With the reserve-budget box checked, a path that names the business-promotion
            // expense item after its first character is refused.
            if (checkBoxReadyBudget.Checked && (textBoxSCodeText.Text.IndexOf("업무추진비") > 0))
            {
                MessageBox.Show("예비비에는 업무 추진비를 추가할 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string dateText = dw_date.GetItemString(1, "datetext");
            // The date must be exactly eight characters, contain no space and convert to a number,
            // as in yyyyMMdd such as "20100801"; each failure shows the same message.
            if (dateText.Length != 8)
            {
                MessageBox.Show("날짜 설정에 문제가 있습니다.\r\n직접 입력 또는 달력을 클릭하여 선택해주십시오.\r\n\r\n날짜 예) 2010/08/01", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (dateText.IndexOf(" ") > -1)
            {
                MessageBox.Show("날짜 설정에 문제가 있습니다.\r\n직접 입력 또는 달력을 클릭하여 선택해주십시오.\r\n\r\n날짜 예) 2010/08/01", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                Convert.ToDouble(dateText);
            }
            catch (Exception)
            {
                MessageBox.Show("날짜 설정에 문제가 있습니다.\r\n직접 입력 또는 달력을 클릭하여 선택해주십시오.\r\n\r\n날짜 예) 2010/08/01", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            int dataType = comboBoxType.SelectedIndex + 1;
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }
            string maxProofNo = "1";
            string proofNo = "";
            int dashIndex = 0;
            int proofLength = 0;
            int serial = 0;
            string rowProofNo = "";
            string maxNoteNo = "0";
            int noteOrder = 0;
            int payNo = 0;
            string payNoText = "0";
            string noteNo = "";
            // feeCode and contributionCode are the codes that choose the fee columns or the
            // contribution columns in chargeTable. For years before 2010 other codes are
            // used.
            string feeCode = "411";
            string contributionCode = "111";
            // Example: a 2009 date with code 111 writes the fee columns, while a 2012 date with
            // code 111 writes the contribution columns.
            if (Convert.ToInt32(dateText.Substring(0, 4)) < 2010)
            {
                contributionCode = "112";
                feeCode = "111";
            }
            // The compact layout, and the wide layout with separate entries chosen, always write a
            // new row; otherwise the merge path below first looks for a same-day income row.
            if ((base.Size.Width < 500) || ((base.Size.Width > 500) && radioButton2.Checked))
            {
                sql = " select ";
                sql = sql + "\t\tmax(noteNo) ";
                sql = sql + " from ";
                sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tnoteid = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                try
                {
                    maxNoteNo = oleDbCommand1.ExecuteScalar().ToString();
                }
                catch (Exception)
                {
                    maxNoteNo = "0";
                }
                oleDbCommand1.Dispose();
                if (maxNoteNo == "")
                {
                    maxNoteNo = "0";
                }
                // The note order is ten times the next noteNo, so after a maximum noteNo of 41 it
                // is 420; on an empty table max gives DBNull, whose text is empty, so 0 is used
                // and the order is 10.
                noteOrder = (Convert.ToInt32(maxNoteNo) + 1) * 10;
                sql = " select ";
                sql = sql + "\t\tproofno ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tdataType = ?";
                sql = sql + "\t\tand noteDateYear = ?";
                sql = sql + "\t\tand noteid = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("dataType", dataType.ToString());
                oleDbCommand1.Parameters.AddWithValue("noteDateYear", dateText.Substring(0, 4));
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                OleDbDataReader reader = oleDbCommand1.ExecuteReader();
                int rowNumber = 0;
                int maxNumber = 0;
                // Seeds for the proof-number scan: income starts from "1" and expense from "0", so
                // with no rows the first new number is 2 or 1.
                if (comboBoxType.SelectedIndex == 0)
                {
                    maxProofNo = "1";
                }
                else
                {
                    maxProofNo = "0";
                }
                // Finds the largest proof number of this type and year. A longer string wins
                // outright, so "1205-12" beats "1205-3"; equal or shorter ones are compared as
                // integers, and when that conversion fails only strings of equal length are
                // compared as text.
                while (reader.Read())
                {
                    rowProofNo = reader.GetString(0);
                    if (rowProofNo.Length > maxProofNo.Length)
                    {
                        maxProofNo = rowProofNo;
                    }
                    else
                    {
                        try
                        {
                            rowNumber = Convert.ToInt32(rowProofNo);
                            maxNumber = Convert.ToInt32(maxProofNo);
                            if (rowNumber > maxNumber)
                            {
                                maxProofNo = rowProofNo;
                            }
                        }
                        catch (Exception)
                        {
                            if ((rowProofNo.Length == maxProofNo.Length) && (rowProofNo.CompareTo(maxProofNo) > 0))
                            {
                                maxProofNo = rowProofNo;
                            }
                        }
                    }
                }
                reader.Close();
                oleDbCommand1.Dispose();
                // Dashed numbers continue their serial but take today's yy and MM as prefix, so a
                // maximum of "1203-7" in April 2012 gives "1204-8". A non-numeric serial shows a
                // warning and restarts at 1.
                if (maxProofNo.IndexOf("-") > 0)
                {
                    proofLength = maxProofNo.Length;
                    dashIndex = maxProofNo.IndexOf("-");
                    try
                    {
                        serial = Convert.ToInt32(maxProofNo.Substring(dashIndex + 1, (proofLength - dashIndex) - 1));
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    serial++;
                    proofNo = DateTime.Now.Year.ToString().Substring(2, 2);
                    if (DateTime.Now.Month < 10)
                    {
                        proofNo = proofNo + "0" + DateTime.Now.Month.ToString();
                    }
                    else
                    {
                        proofNo = proofNo + DateTime.Now.Month.ToString();
                    }
                    proofNo = proofNo + "-" + serial.ToString();
                }
                else
                {
                    // Plain numbers are incremented, so "15" gives "16"; a non-numeric maximum
                    // warns and yields "1".
                    try
                    {
                        serial = Convert.ToInt32(maxProofNo);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    serial++;
                    proofNo = serial.ToString();
                }
                // The amount is parsed from the box without separators into a 64-bit value.
                long money = Convert.ToInt64(textBoxMoney.Text.Replace(",", ""));
                string minus = "";
                string dataTypeText = "";
                string printDate = "";
                // minus marks a return entry with "Y". printDate carries the resolution label:
                // return entries get the return label for either type, other entries the income or
                // expense label.
                if (checkBoxReject.Checked)
                {
                    minus = "Y";
                }
                else
                {
                    minus = "N";
                }
                if (checkBoxReject.Checked)
                {
                    if (comboBoxType.SelectedIndex == 0)
                    {
                        dataTypeText = "1";
                        printDate = "반납 결의서";
                    }
                    else
                    {
                        dataTypeText = "2";
                        printDate = "반납 결의서";
                    }
                }
                else if (comboBoxType.SelectedIndex == 0)
                {
                    dataTypeText = "1";
                    printDate = "수입 결의서";
                }
                else
                {
                    dataTypeText = "2";
                    printDate = "지출 결의서";
                }
                // In the layout wider than 800 with linking off, no noteData row is written and
                // the number and order worked out above are not stored.
                if ((base.Size.Width <= 800) || checkBoxAutoWithCashManager.Checked)
                {
                    sql = " insert ";
                    sql = sql + "\tinto noteData" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
                    sql = sql + "\tvalues ";
                    sql = sql + "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("noteDateYear", dateText.Substring(0, 4));
                    oleDbCommand1.Parameters.Add("noteDateMonth", dateText.Substring(4, 2));
                    oleDbCommand1.Parameters.Add("noteDateDay", dateText.Substring(6, 2));
                    // The memo is normalised by addSpaceInText and written back to the box before
                    // it is stored, so the box shows the stored text.
                    textBoxNoteMemo.Text = addSpaceInText(textBoxNoteMemo.Text);
                    oleDbCommand1.Parameters.Add("noteMemo", textBoxNoteMemo.Text);
                    oleDbCommand1.Parameters.Add("sCode", is_sCode);
                    oleDbCommand1.Parameters.Add("proofNo", proofNo);
                    oleDbCommand1.Parameters.Add("noteMoney", money);
                    oleDbCommand1.Parameters.Add("minus", minus);
                    oleDbCommand1.Parameters.Add("dataType", dataTypeText);
                    oleDbCommand1.Parameters.Add("printDate", printDate);
                    // minus is reused for noteType: the type digit followed by the note-type index.
                    // For example income with index 0 gives 10. With no selection it stays 1 or 2.
                    if (comboBoxType.SelectedIndex == 0)
                    {
                        minus = "1";
                    }
                    else
                    {
                        minus = "2";
                    }
                    if (comboBoxNoteType.SelectedIndex > -1)
                    {
                        minus = minus + comboBoxNoteType.SelectedIndex.ToString();
                    }
                    int noteType = Convert.ToInt32(minus);
                    oleDbCommand1.Parameters.Add("noteType", noteType);
                    if (checkBoxReadyBudget.Checked)
                    {
                        oleDbCommand1.Parameters.Add("readyBudget", "Y");
                    }
                    else
                    {
                        oleDbCommand1.Parameters.Add("readyBudget", "N");
                    }
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    // noteOrder is passed as text, for example "420".
                    oleDbCommand1.Parameters.Add("noteOrder", noteOrder.ToString());
                    try
                    {
                        oleDbCommand1.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message);
                    }
                    oleDbCommand1.Dispose();
                }
            }
            else
            {
                // Merge path: an existing income row on the same date is reused, matched on
                // is_sCode for income or on code 111 for expense. ExecuteScalar takes the first
                // such row; with no row, ToString on null throws and noteNo becomes "", which
                // leads to a new row.
                long money = Convert.ToInt64(textBoxMoney.Text.Replace(",", ""));
                sql = " select ";
                sql = sql + "\t\tnoteNo ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tdataType = '1' ";
                sql = sql + "\t\tand noteid = ?";
                if (comboBoxType.SelectedIndex == 0)
                {
                    sql = sql + "\t\tand sCode = ? ";
                }
                else
                {
                    sql = sql + "\t\tand sCode = '111' ";
                }
                sql = sql + "\t\tand noteDateYear = ?";
                sql = sql + "\t\tand noteDateMonth = ?";
                sql = sql + "\t\tand noteDateDay = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                if (comboBoxType.SelectedIndex == 0)
                {
                    oleDbCommand1.Parameters.AddWithValue("sCode", is_sCode);
                }
                oleDbCommand1.Parameters.AddWithValue("noteDateYear", dateText.Substring(0, 4));
                oleDbCommand1.Parameters.AddWithValue("noteDateMonth", dateText.Substring(4, 2));
                oleDbCommand1.Parameters.AddWithValue("noteDateDay", dateText.Substring(6, 2));
                try
                {
                    noteNo = oleDbCommand1.ExecuteScalar().ToString();
                }
                catch (Exception)
                {
                    noteNo = "";
                }
                oleDbCommand1.Dispose();
                // No same-day row: a new income row is inserted with note type 11 and reserve flag
                // N, numbered as on the other path, and its noteNo is then read back as the
                // current maximum.
                if (noteNo == "")
                {
                    sql = " select ";
                    sql = sql + "\t\tmax(noteNo) ";
                    sql = sql + " from ";
                    sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\tnoteid = ?";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        maxNoteNo = oleDbCommand1.ExecuteScalar().ToString();
                    }
                    catch (Exception)
                    {
                        maxNoteNo = "0";
                    }
                    oleDbCommand1.Dispose();
                    if (maxNoteNo == "")
                    {
                        maxNoteNo = "0";
                    }
                    noteOrder = (Convert.ToInt32(maxNoteNo) + 1) * 10;
                    sql = " select ";
                    sql = sql + "\t\tproofno ";
                    sql = sql + "\tfrom ";
                    sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\tdataType = ?";
                    sql = sql + "\t\tand noteDateYear = ?";
                    sql = sql + "\t\tand noteid = ?";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("dataType", dataType.ToString());
                    oleDbCommand1.Parameters.AddWithValue("noteDateYear", dateText.Substring(0, 4));
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                    OleDbDataReader reader = oleDbCommand1.ExecuteReader();
                    // This scan seeds "0" for both types and picks the maximum by length, then as
                    // text among equal lengths, so "108" beats "99" and "21" beats "19".
                    maxProofNo = "0";
                    while (reader.Read())
                    {
                        rowProofNo = reader.GetString(0);
                        if (rowProofNo.Length > maxProofNo.Length)
                        {
                            maxProofNo = rowProofNo;
                        }
                        else if ((rowProofNo.Length == maxProofNo.Length) && (rowProofNo.CompareTo(maxProofNo) > 0))
                        {
                            maxProofNo = rowProofNo;
                        }
                    }
                    reader.Close();
                    oleDbCommand1.Dispose();
                    if (maxProofNo.IndexOf("-") > 0)
                    {
                        proofLength = maxProofNo.Length;
                        dashIndex = maxProofNo.IndexOf("-");
                        try
                        {
                            serial = Convert.ToInt32(maxProofNo.Substring(dashIndex + 1, (proofLength - dashIndex) - 1));
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        serial++;
                        // The prefix takes the year digits from the entry date and the month from
                        // today, so "20120315" entered in April gives "1204-" followed by the
                        // serial.
                        proofNo = dateText.Substring(2, 2);
                        if (DateTime.Now.Month < 10)
                        {
                            proofNo = proofNo + "0" + DateTime.Now.Month.ToString();
                        }
                        else
                        {
                            proofNo = proofNo + DateTime.Now.Month.ToString();
                        }
                        proofNo = proofNo + "-" + serial.ToString();
                    }
                    else
                    {
                        try
                        {
                            serial = Convert.ToInt32(maxProofNo);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        serial++;
                        proofNo = serial.ToString();
                    }
                    string minus = "";
                    string dataTypeText = "";
                    string printDate = "";
                    minus = "N";
                    dataTypeText = "1";
                    printDate = "수입 결의서";
                    if ((base.Size.Width <= 800) || checkBoxAutoWithCashManager.Checked)
                    {
                        sql = " insert ";
                        sql = sql + "\tinto noteData" + FormZalveNixMain.is_postfix + " ";
                        sql = sql + "\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
                        sql = sql + "\tvalues ";
                        sql = sql + "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
                        oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                        oleDbCommand1.Parameters.Add("noteDateYear", dateText.Substring(0, 4));
                        oleDbCommand1.Parameters.Add("noteDateMonth", dateText.Substring(4, 2));
                        oleDbCommand1.Parameters.Add("noteDateDay", dateText.Substring(6, 2));
                        textBoxNoteMemo.Text = addSpaceInText(textBoxNoteMemo.Text);
                        oleDbCommand1.Parameters.Add("noteMemo", textBoxNoteMemo.Text);
                        oleDbCommand1.Parameters.Add("sCode", is_sCode);
                        oleDbCommand1.Parameters.Add("proofNo", proofNo);
                        oleDbCommand1.Parameters.Add("noteMoney", money);
                        oleDbCommand1.Parameters.Add("minus", minus);
                        oleDbCommand1.Parameters.Add("dataType", dataTypeText);
                        oleDbCommand1.Parameters.Add("printDate", printDate);
                        minus = "11";
                        int noteType = Convert.ToInt32(minus);
                        oleDbCommand1.Parameters.Add("noteType", noteType);
                        oleDbCommand1.Parameters.Add("readyBudget", "N");
                        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.Add("noteOrder", noteOrder.ToString());
                        try
                        {
                            oleDbCommand1.ExecuteNonQuery();
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show(exception.Message);
                        }
                        oleDbCommand1.Dispose();
                    }
                    payNoText = "0";
                    payNo = 0;
                    sql = " select ";
                    sql = sql + "\t\tmax(noteNo) ";
                    sql = sql + "\tfrom ";
                    sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                    sql = sql + "\twhere ";
                    sql = sql + "\t\tnoteid = ?";
                    oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                    try
                    {
                        noteNo = oleDbCommand1.ExecuteScalar().ToString();
                    }
                    catch (Exception)
                    {
                        noteNo = "0";
                    }
                    oleDbCommand1.Dispose();
                }
                else
                {
                    // A same-day row exists: its noteMoney grows by this amount, and noteNo stays
                    // that row's number for linking. No update is made when the layout is wider
                    // than 800 and linking is off.
                    int moneyToAdd = Convert.ToInt32(textBoxMoney.Text.Replace(",", ""));
                    if ((base.Size.Width <= 800) || checkBoxAutoWithCashManager.Checked)
                    {
                        sql = " update ";
                        sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                        sql = sql + "\tset ";
                        sql = sql + "\t\tnoteMoney = noteMoney + " + moneyToAdd.ToString();
                        sql = sql + "\twhere ";
                        sql = sql + "\t\tnoteNo = " + noteNo;
                        sql = sql + "\t\tand noteid = ?";
                        oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                        oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                        try
                        {
                            oleDbCommand1.ExecuteNonQuery();
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show(exception.Message);
                        }
                        oleDbCommand1.Dispose();
                    }
                }
            }
            // linkNoteNo is the noteNo that linked rows point to. It is the merged row if there was
            // one, otherwise the max noteNo after the insert.
            string linkNoteNo = "0";
            // noteNo is empty or "0" unless the merge path set it, in which case the newest noteNo
            // after the insert is fetched instead.
            if ((noteNo.Trim() == "") || (noteNo.Trim() == "0"))
            {
                sql = " select ";
                sql = sql + "\t\tmax(noteNo) ";
                sql = sql + "\tfrom ";
                sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                sql = sql + "\twhere ";
                sql = sql + "\t\tnoteid = ?";
                oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                try
                {
                    linkNoteNo = oleDbCommand1.ExecuteScalar().ToString();
                }
                catch (Exception)
                {
                    linkNoteNo = "0";
                }
                oleDbCommand1.Dispose();
            }
            else
            {
                linkNoteNo = noteNo;
            }
            // Linked detail rows are written only while dw_list is visible: expense with note type
            // 0 adds one payTable row per grid row, income with note type 1 one chargeTable row
            // per grid row.
            if (dw_list.Visible)
            {
                if (comboBoxType.SelectedIndex == 1)
                {
                    if (comboBoxNoteType.SelectedIndex == 0)
                    {
                        // payNo continues from the current maximum; an empty table gives DBNull,
                        // the conversion fails, and numbering starts at 1.
                        sql = " select ";
                        sql = sql + "\t\tmax (payNo) ";
                        sql = sql + "\tfrom ";
                        sql = sql + "\t\tpayTable" + FormZalveNixMain.is_postfix + " ";
                        sql = sql + " where ";
                        sql = sql + "\t\tnoteid = ?";
                        oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                        oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password);
                        try
                        {
                            payNo = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                        }
                        catch (Exception)
                        {
                            payNo = 0;
                        }
                        oleDbCommand1.Dispose();
                        int retireMoney = 0;
                        double payTotal = 0.0;
                        for (int j = 1; j < (dw_list.RowCount + 1); j++)
                        {
                            payNo++;
                            payNoText = payNo.ToString();
                            payTotal = dw_list.GetItemDouble(j, "pay") + dw_list.GetItemDouble(j, "payplus");
                            // retireMoney is one twelfth of pay plus payplus, rounded, so
                            // 2,000,000 and 400,000 give 200,000.
                            retireMoney = Convert.ToInt32(payTotal / 12.0);
                            sql = " insert ";
                            sql = sql + "\t\tinto payTable" + FormZalveNixMain.is_postfix + " ";
                            sql = sql + "\t\t(payNo, payDate, eName, eClass, pay, payPlus, ";
                            sql = sql + "\t\tminus1, minus2, minus3, minus4, cashTableNoteNo, noteid, retireMoney) ";
                            sql = sql + "\tvalues ";
                            sql = sql + "\t\t(?, ?, ?, ?, ?, ?, ";
                            sql = sql + "\t\t?, ?, ?, ?, ?, ?, ?) ";
                            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                            oleDbCommand1.Parameters.Add("payNo", payNoText);
                            oleDbCommand1.Parameters.Add("payDate", dateText);
                            oleDbCommand1.Parameters.Add("eName", dw_list.GetItemDouble(j, "ename"));
                            oleDbCommand1.Parameters.Add("eClass", dw_list.GetItemDouble(j, "eclass"));
                            oleDbCommand1.Parameters.Add("pay", dw_list.GetItemDouble(j, "pay"));
                            oleDbCommand1.Parameters.Add("payPlus", dw_list.GetItemDouble(j, "payplus"));
                            oleDbCommand1.Parameters.Add("minus1", dw_list.GetItemDouble(j, "minus1"));
                            oleDbCommand1.Parameters.Add("minus2", dw_list.GetItemDouble(j, "minus2"));
                            oleDbCommand1.Parameters.Add("minus3", dw_list.GetItemDouble(j, "minus3"));
                            oleDbCommand1.Parameters.Add("minus4", dw_list.GetItemDouble(j, "minus4"));
                            oleDbCommand1.Parameters.Add("cashTableNoteNo", linkNoteNo);
                            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                            oleDbCommand1.Parameters.Add("retireMoney", retireMoney);
                            oleDbCommand1.ExecuteNonQuery();
                            oleDbCommand1.Dispose();
                        }
                    }
                }
                else if (comboBoxNoteType.SelectedIndex == 1)
                {
                    // Fee rows written without a cash-book entry point to noteNo "0".
                    if ((base.Size.Width > 800) && !checkBoxAutoWithCashManager.Checked)
                    {
                        linkNoteNo = "0";
                    }
                    for (int k = 1; k < (dw_list.RowCount + 1); k++)
                    {
                        // chdate is the full receipt date; its day part fills chargeDateDay and
                        // the whole string goes to chargeMoneyText, from which readDetail later
                        // takes MMdd.
                        string chDate = dw_list.GetItemString(k, "chdate");
                        sql = " insert ";
                        sql = sql + "\t\tinto chargeTable" + FormZalveNixMain.is_postfix + " ";
                        sql = sql + "\t\t(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, ";
                        // An is_sCode equal to feeCode writes the fee columns and cashTableNoteNo.
                        // One equal to contributionCode writes the contribution columns and
                        // cashTableNoteNo2.
                        if (is_sCode == feeCode)
                        {
                            sql = sql + "\t\t chargeMoney, chargeMoneyText, cashTableNoteNo, ";
                        }
                        else if (is_sCode == contributionCode)
                        {
                            sql = sql + "\t\t chargeEtcMoney, chargeEtcMoneyText, cashTableNoteNo2, ";
                        }
                        sql = sql + "\t\t payClass, noteid, chargeMonth) ";
                        sql = sql + "\tvalues ";
                        sql = sql + "\t\t(?, ?, ?, ?, ";
                        sql = sql + "\t\t?, ?, ?, ?, ?, ?) ";
                        oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, oleDbConnection1);
                        oleDbCommand1.Parameters.Add("childNo", dw_list.GetItemDouble(k, "childno"));
                        oleDbCommand1.Parameters.Add("chargeDateYear", dw_list.GetItemString(k, "c_year"));
                        oleDbCommand1.Parameters.Add("chargeDateMonth", dw_list.GetItemString(k, "c_month"));
                        oleDbCommand1.Parameters.Add("chargeDateDay", chDate.Substring(6, 2));
                        // A return is stored as a negative amount, so 150,000 becomes -150,000.
                        if (!checkBoxReject.Checked)
                        {
                            oleDbCommand1.Parameters.Add("chargeMoney", dw_list.GetItemDouble(k, "chmoney"));
                        }
                        else
                        {
                            oleDbCommand1.Parameters.Add("chargeMoney", -dw_list.GetItemDouble(k, "chmoney"));
                        }
                        oleDbCommand1.Parameters.Add("chargeMoneyText", chDate);
                        oleDbCommand1.Parameters.Add("cashTableNoteNo", linkNoteNo);
                        oleDbCommand1.Parameters.Add("payClass", dw_list.GetItemString(k, "payClass"));
                        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.Add("chargeMonth", dw_list.GetItemString(k, "c_month"));
                        try
                        {
                            oleDbCommand1.ExecuteNonQuery();
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show(exception.Message);
                            oleDbCommand1.Dispose();
                            continue;
                        }
                        oleDbCommand1.Dispose();
                        // The flag is set and the owner's fee view reloads after each row that
                        // was inserted. A failed insert is reported and skipped.
                        ib_chargeSaved = true;
                        ((FormCashManager)base.Owner).reloadCharge();
                    }
                }
            }
            // The connection is closed before the owner reloads; the inputs are then cleared,
            // dw_list emptied and showStatus rerun so the budget panel includes the new entry.
            oleDbConnection1.Close();
            ((FormCashManager)base.Owner).readDwMain(true);
            checkBoxReject.Checked = false;
            textBoxMoney.Text = "";
            textBoxNoteMemo.Text = "";
            checkBoxReadyBudget.Checked = false;
            dw_list.Reset();
            this.showStatus();
            textBoxNoteMemo.Focus();
        }

        private void groupBoxAdd_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Inserts a space after separators in memos of 15 or more characters; shorter text is
        /// returned unchanged. A comma gets a space unless a space or digit follows, so "1,000"
        /// stays intact, while '-', '/' and ')' get one unless a space follows, and a mark at the
        /// very end is left alone. Example: "pens,paper-ink(2)x" becomes "pens, paper- ink(2) x".
        /// </summary>
        private string addSpaceInText(string as_data)
        {
            if (as_data.Length < 15)
            {
                return as_data;
            }
            int index;
            for (index = as_data.IndexOf(",", 0); index > -1; index = as_data.IndexOf(",", index + 1))
            {
                if (index == (as_data.Length - 1))
                {
                    break;
                }
                if (as_data[index + 1] != ' ')
                {
                    if ((as_data[index + 1] < '0') || (as_data[index + 1] > '9'))
                    {
                        // The next search starts at index + 1, which is now the inserted space, so
                        // the same mark is never padded twice.
                        as_data = as_data.Substring(0, index + 1) + " " + as_data.Substring(index + 1, (as_data.Length - index) - 1);
                    }
                }
            }
            for (index = as_data.IndexOf("-", 0); index > -1; index = as_data.IndexOf("-", index + 1))
            {
                if (index == (as_data.Length - 1))
                {
                    break;
                }
                if (as_data[index + 1] != ' ')
                {
                    as_data = as_data.Substring(0, index + 1) + " " + as_data.Substring(index + 1, (as_data.Length - index) - 1);
                }
            }
            for (index = as_data.IndexOf("/", 0); index > -1; index = as_data.IndexOf("/", index + 1))
            {
                if (index == (as_data.Length - 1))
                {
                    break;
                }
                if (as_data[index + 1] != ' ')
                {
                    as_data = as_data.Substring(0, index + 1) + " " + as_data.Substring(index + 1, (as_data.Length - index) - 1);
                }
            }
            for (index = as_data.IndexOf(")", 0); index > -1; index = as_data.IndexOf(")", index + 1))
            {
                if (index == (as_data.Length - 1))
                {
                    break;
                }
                if (as_data[index + 1] != ' ')
                {
                    as_data = as_data.Substring(0, index + 1) + " " + as_data.Substring(index + 1, (as_data.Length - index) - 1);
                }
            }
            return as_data;
        }

        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The quick-entry group and the save button lie between x 8 and 327; the
        /// fee grid and link options start at x 335 and the child fee overview at y 444, so they
        /// appear only when the form is made larger than the compact 347 x 474 size, which the
        /// width tests against 500 and 800 elsewhere tell apart. comboBoxNoteType and
        /// buttonWriteInType start hidden, and the note-type items are replaced on load.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(FormAddCash));
            this.labelStep1 = new Label();
            this.labeStep4 = new Label();
            this.labelStep3_2 = new Label();
            this.labelStep4_2 = new Label();
            this.labelStep5_2 = new Label();
            this.checkBoxReject = new CheckBox();
            this.textBoxSCodeText = new TextBox();
            this.textBoxNoteMemo = new TextBox();
            this.textBoxMoney = new TextBox();
            this.buttonAddCash = new Button();
            this.groupBoxAdd = new GroupBox();
            this.dw_date = new DataWindowControl();
            this.buttonSetMoney = new Button();
            this.buttonSet4 = new Button();
            this.buttonSet3 = new Button();
            this.buttonSet2 = new Button();
            this.buttonSet1 = new Button();
            this.groupBoxBudget = new GroupBox();
            this.labelEstimate = new Label();
            this.label12 = new Label();
            this.labelMonthSum = new Label();
            this.label9 = new Label();
            this.labelYearSum = new Label();
            this.label7 = new Label();
            this.labelMonthBudget = new Label();
            this.labelYearBudget = new Label();
            this.label4 = new Label();
            this.label2 = new Label();
            this.checkBoxAuto = new CheckBox();
            this.label11 = new Label();
            this.checkBoxReadyBudget = new CheckBox();
            this.comboBoxNoteType = new ComboBox();
            this.label1 = new Label();
            this.comboBoxType = new ComboBox();
            this.labelStep2 = new Label();
            this.labelMoney = new Label();
            this.buttonCalendar = new Button();
            this.oleDbConnection1 = new OleDbConnection();
            this.oleDbCommand1 = new OleDbCommand();
            this.dw_list = new DataWindowControl();
            this.groupBoxList = new GroupBox();
            this.label3 = new Label();
            this.buttonDetailDelete = new Button();
            this.buttonDetailAdd = new Button();
            this.checkBoxAutoWithCashManager = new CheckBox();
            this.groupBoxDetail = new GroupBox();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.buttonWriteInType = new Button();
            this.groupBox2 = new GroupBox();
            this.groupBoxChildCharge = new GroupBox();
            this.dw_detail = new DataWindowControl();
            this.groupBoxAdd.SuspendLayout();
            this.groupBoxBudget.SuspendLayout();
            this.groupBoxList.SuspendLayout();
            this.groupBoxDetail.SuspendLayout();
            this.groupBoxChildCharge.SuspendLayout();
            base.SuspendLayout();
            this.labelStep1.BackColor = SystemColors.Control;
            this.labelStep1.Font = new Font("굴림", 12f, FontStyle.Bold, GraphicsUnit.Point, 129);
            this.labelStep1.ForeColor = Color.Tomato;
            this.labelStep1.Location = new Point(9, 116);
            this.labelStep1.Name = "labelStep1";
            this.labelStep1.Size = new Size(24, 16);
            this.labelStep1.TabIndex = 1;
            this.labelStep1.Text = "2.";
            this.labeStep4.BackColor = SystemColors.Control;
            this.labeStep4.Font = new Font("굴림", 12f, FontStyle.Bold, GraphicsUnit.Point, 129);
            this.labeStep4.ForeColor = Color.Tomato;
            this.labeStep4.Location = new Point(9, 178);
            this.labeStep4.Name = "labeStep4";
            this.labeStep4.Size = new Size(24, 16);
            this.labeStep4.TabIndex = 3;
            this.labeStep4.Text = "4.";
            this.labelStep3_2.Location = new Point(29, 150);
            this.labelStep3_2.Name = "labelStep3_2";
            this.labelStep3_2.Size = new Size(28, 16);
            this.labelStep3_2.TabIndex = 5;
            this.labelStep3_2.Text = "목";
            this.labelStep4_2.Location = new Point(36, 34);
            this.labelStep4_2.Name = "labelStep4_2";
            this.labelStep4_2.Size = new Size(271, 16);
            this.labelStep4_2.TabIndex = 6;
            this.labelStep4_2.Text = "적요를 입력해주십시오 (예 : 교재용 선반 구입)";
            this.labelStep5_2.Location = new Point(29, 180);
            this.labelStep5_2.Name = "labelStep5_2";
            this.labelStep5_2.Size = new Size(136, 16);
            this.labelStep5_2.TabIndex = 7;
            this.labelStep5_2.Text = "금액을 입력해주십시오";
            this.checkBoxReject.Location = new Point(32, 197);
            this.checkBoxReject.Name = "checkBoxReject";
            this.checkBoxReject.Size = new Size(140, 24);
            this.checkBoxReject.TabIndex = 106;
            this.checkBoxReject.Text = "반환금(△ )으로 설정";
            this.checkBoxReject.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.checkBoxReject.CheckedChanged += new EventHandler(this.checkBoxReject_CheckedChanged);
            this.textBoxSCodeText.Cursor = Cursors.Hand;
            this.textBoxSCodeText.Location = new Point(58, 145);
            this.textBoxSCodeText.Name = "textBoxSCodeText";
            this.textBoxSCodeText.Size = new Size(246, 21);
            this.textBoxSCodeText.TabIndex = 104;
            this.textBoxSCodeText.Text = "여기를 클릭후 관항목을 선택할수 있습니다";
            this.textBoxSCodeText.TextAlign = HorizontalAlignment.Center;
            this.textBoxSCodeText.TextChanged += new EventHandler(this.textBoxSCodeText_TextChanged);
            this.textBoxSCodeText.MouseUp += new MouseEventHandler(this.textBoxSCodeText_MouseUp);
            this.textBoxSCodeText.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.textBoxNoteMemo.ImeMode = ImeMode.Hangul;
            this.textBoxNoteMemo.Location = new Point(32, 53);
            this.textBoxNoteMemo.Multiline = true;
            this.textBoxNoteMemo.Name = "textBoxNoteMemo";
            this.textBoxNoteMemo.Size = new Size(274, 55);
            this.textBoxNoteMemo.TabIndex = 100;
            this.textBoxNoteMemo.Text = "";
            this.textBoxNoteMemo.KeyPress += new KeyPressEventHandler(this.textBoxNoteMemo_KeyPress);
            this.textBoxNoteMemo.TextChanged += new EventHandler(this.textBoxNoteMemo_TextChanged);
            this.textBoxNoteMemo.KeyUp += new KeyEventHandler(this.textBoxNoteMemo_KeyUp);
            this.textBoxMoney.Location = new Point(184, 212);
            this.textBoxMoney.Name = "textBoxMoney";
            this.textBoxMoney.TabIndex = 108;
            this.textBoxMoney.Text = "";
            this.textBoxMoney.TextAlign = HorizontalAlignment.Center;
            this.textBoxMoney.KeyPress += new KeyPressEventHandler(this.textBoxMoney_KeyPress);
            this.textBoxMoney.TextChanged += new EventHandler(this.textBoxMoney_TextChanged);
            this.textBoxMoney.KeyUp += new KeyEventHandler(this.textBoxMoney_KeyUp);
            this.buttonAddCash.BackColor = Color.AliceBlue;
            this.buttonAddCash.FlatStyle = FlatStyle.Flat;
            this.buttonAddCash.ForeColor = Color.Black;
            this.buttonAddCash.Location = new Point(85, 409);
            this.buttonAddCash.Name = "buttonAddCash";
            this.buttonAddCash.Size = new Size(241, 24);
            this.buttonAddCash.TabIndex = 116;
            this.buttonAddCash.Text = "작성한 내용을 현금 출납부에 저장 (F2)";
            this.buttonAddCash.Click += new EventHandler(this.buttonAddCash_Click);
            this.buttonAddCash.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.groupBoxAdd.Controls.Add(this.dw_date);
            this.groupBoxAdd.Controls.Add(this.buttonSetMoney);
            this.groupBoxAdd.Controls.Add(this.buttonSet4);
            this.groupBoxAdd.Controls.Add(this.buttonSet3);
            this.groupBoxAdd.Controls.Add(this.buttonSet2);
            this.groupBoxAdd.Controls.Add(this.buttonSet1);
            this.groupBoxAdd.Controls.Add(this.groupBoxBudget);
            this.groupBoxAdd.Controls.Add(this.labelStep5_2);
            this.groupBoxAdd.Controls.Add(this.checkBoxAuto);
            this.groupBoxAdd.Controls.Add(this.label11);
            this.groupBoxAdd.Controls.Add(this.checkBoxReadyBudget);
            this.groupBoxAdd.Controls.Add(this.labelStep4_2);
            this.groupBoxAdd.Controls.Add(this.comboBoxNoteType);
            this.groupBoxAdd.Controls.Add(this.label1);
            this.groupBoxAdd.Controls.Add(this.comboBoxType);
            this.groupBoxAdd.Controls.Add(this.labelStep2);
            this.groupBoxAdd.Controls.Add(this.labelMoney);
            this.groupBoxAdd.Controls.Add(this.textBoxMoney);
            this.groupBoxAdd.Controls.Add(this.textBoxSCodeText);
            this.groupBoxAdd.Controls.Add(this.buttonCalendar);
            this.groupBoxAdd.Controls.Add(this.checkBoxReject);
            this.groupBoxAdd.Controls.Add(this.labelStep3_2);
            this.groupBoxAdd.Controls.Add(this.textBoxNoteMemo);
            this.groupBoxAdd.Controls.Add(this.labeStep4);
            this.groupBoxAdd.Controls.Add(this.labelStep1);
            this.groupBoxAdd.Location = new Point(8, 17);
            this.groupBoxAdd.Name = "groupBoxAdd";
            this.groupBoxAdd.Size = new Size(319, 382);
            this.groupBoxAdd.TabIndex = 15;
            this.groupBoxAdd.TabStop = false;
            this.groupBoxAdd.Text = "현금 출납부 빠른 작성";
            this.groupBoxAdd.Enter += new EventHandler(this.groupBoxAdd_Enter);
            this.dw_date.DataWindowObject = "dddw_datetext";
            this.dw_date.LibraryList = @"E:\Project\code\zalveNix\bin\Debug\zalvenix.pbl";
            this.dw_date.Location = new Point(149, 116);
            this.dw_date.Name = "dw_date";
            this.dw_date.Size = new Size(102, 20);
            this.dw_date.TabIndex = 102;
            this.dw_date.Text = "dataWindowControl1";
            this.buttonSetMoney.BackColor = SystemColors.Control;
            this.buttonSetMoney.Cursor = Cursors.Hand;
            this.buttonSetMoney.FlatStyle = FlatStyle.Flat;
            this.buttonSetMoney.Location = new Point(268, 256);
            this.buttonSetMoney.Name = "buttonSetMoney";
            this.buttonSetMoney.Size = new Size(41, 23);
            this.buttonSetMoney.TabIndex = 115;
            this.buttonSetMoney.Text = "설정";
            this.buttonSetMoney.Click += new EventHandler(this.buttonSetMoney_Click);
            this.buttonSet4.BackColor = SystemColors.Control;
            this.buttonSet4.Cursor = Cursors.Hand;
            this.buttonSet4.FlatStyle = FlatStyle.Flat;
            this.buttonSet4.Location = new Point(205, 256);
            this.buttonSet4.Name = "buttonSet4";
            this.buttonSet4.Size = new Size(60, 23);
            this.buttonSet4.TabIndex = 114;
            this.buttonSet4.Text = "000,000";
            this.buttonSet4.Click += new EventHandler(this.buttonSet4_Click);
            this.buttonSet3.BackColor = SystemColors.Control;
            this.buttonSet3.Cursor = Cursors.Hand;
            this.buttonSet3.FlatStyle = FlatStyle.Flat;
            this.buttonSet3.Location = new Point(141, 256);
            this.buttonSet3.Name = "buttonSet3";
            this.buttonSet3.Size = new Size(60, 23);
            this.buttonSet3.TabIndex = 113;
            this.buttonSet3.Text = "000,000";
            this.buttonSet3.Click += new EventHandler(this.buttonSet3_Click);
            this.buttonSet2.BackColor = SystemColors.Control;
            this.buttonSet2.Cursor = Cursors.Hand;
            this.buttonSet2.FlatStyle = FlatStyle.Flat;
            this.buttonSet2.Location = new Point(77, 256);
            this.buttonSet2.Name = "buttonSet2";
            this.buttonSet2.Size = new Size(60, 23);
            this.buttonSet2.TabIndex = 112;
            this.buttonSet2.Text = "000,000";
            this.buttonSet2.Click += new EventHandler(this.buttonSet2_Click);
            this.buttonSet1.BackColor = SystemColors.Control;
            this.buttonSet1.Cursor = Cursors.Hand;
            this.buttonSet1.FlatStyle = FlatStyle.Flat;
            this.buttonSet1.Location = new Point(11, 256);
            this.buttonSet1.Name = "buttonSet1";
            this.buttonSet1.Size = new Size(60, 23);
            this.buttonSet1.TabIndex = 109;
            this.buttonSet1.Text = "000,000";
            this.buttonSet1.Click += new EventHandler(this.buttonSet1_Click);
            this.groupBoxBudget.Controls.Add(this.labelEstimate);
            this.groupBoxBudget.Controls.Add(this.label12);
            this.groupBoxBudget.Controls.Add(this.labelMonthSum);
            this.groupBoxBudget.Controls.Add(this.label9);
            this.groupBoxBudget.Controls.Add(this.labelYearSum);
            this.groupBoxBudget.Controls.Add(this.label7);
            this.groupBoxBudget.Controls.Add(this.labelMonthBudget);
            this.groupBoxBudget.Controls.Add(this.labelYearBudget);
            this.groupBoxBudget.Controls.Add(this.label4);
            this.groupBoxBudget.Controls.Add(this.label2);
            this.groupBoxBudget.Location = new Point(11, 287);
            this.groupBoxBudget.Name = "groupBoxBudget";
            this.groupBoxBudget.Size = new Size(298, 84);
            this.groupBoxBudget.TabIndex = 110;
            this.groupBoxBudget.TabStop = false;
            this.groupBoxBudget.Text = " 예산 운용 현황";
            this.labelEstimate.BackColor = Color.White;
            this.labelEstimate.BorderStyle = BorderStyle.Fixed3D;
            this.labelEstimate.Location = new Point(69, 60);
            this.labelEstimate.Name = "labelEstimate";
            this.labelEstimate.Size = new Size(217, 18);
            this.labelEstimate.TabIndex = 9;
            this.labelEstimate.Text = "평가내용 :";
            this.labelEstimate.TextAlign = ContentAlignment.MiddleCenter;
            this.label12.Location = new Point(12, 63);
            this.label12.Name = "label12";
            this.label12.Size = new Size(74, 15);
            this.label12.TabIndex = 8;
            this.label12.Text = "평    가 :";
            this.labelMonthSum.Location = new Point(212, 44);
            this.labelMonthSum.Name = "labelMonthSum";
            this.labelMonthSum.Size = new Size(77, 17);
            this.labelMonthSum.TabIndex = 7;
            this.labelMonthSum.Text = "0";
            this.label9.Location = new Point(157, 44);
            this.label9.Name = "label9";
            this.label9.Size = new Size(62, 15);
            this.label9.TabIndex = 6;
            this.label9.Text = "월 결산 :";
            this.labelYearSum.Location = new Point(67, 44);
            this.labelYearSum.Name = "labelYearSum";
            this.labelYearSum.Size = new Size(88, 17);
            this.labelYearSum.TabIndex = 5;
            this.labelYearSum.Text = "0";
            this.label7.Location = new Point(12, 44);
            this.label7.Name = "label7";
            this.label7.Size = new Size(62, 15);
            this.label7.TabIndex = 4;
            this.label7.Text = "총 결산 :";
            this.labelMonthBudget.Location = new Point(212, 24);
            this.labelMonthBudget.Name = "labelMonthBudget";
            this.labelMonthBudget.Size = new Size(77, 17);
            this.labelMonthBudget.TabIndex = 3;
            this.labelMonthBudget.Text = "0";
            this.labelYearBudget.Location = new Point(67, 24);
            this.labelYearBudget.Name = "labelYearBudget";
            this.labelYearBudget.Size = new Size(88, 17);
            this.labelYearBudget.TabIndex = 2;
            this.labelYearBudget.Text = "0";
            this.label4.Location = new Point(157, 24);
            this.label4.Name = "label4";
            this.label4.Size = new Size(62, 15);
            this.label4.TabIndex = 1;
            this.label4.Text = "월 예산 :";
            this.label2.Location = new Point(12, 24);
            this.label2.Name = "label2";
            this.label2.Size = new Size(62, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "년 예산 :";
            this.checkBoxAuto.Location = new Point(143, -4);
            this.checkBoxAuto.Name = "checkBoxAuto";
            this.checkBoxAuto.Size = new Size(168, 24);
            this.checkBoxAuto.TabIndex = 109;
            this.checkBoxAuto.Text = "적요 입력 시 목 자동 설정";
            this.checkBoxAuto.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.checkBoxAuto.CheckedChanged += new EventHandler(this.checkBoxAuto_CheckedChanged);
            this.label11.ForeColor = Color.Red;
            this.label11.Location = new Point(90, 202);
            this.label11.Name = "label11";
            this.label11.Size = new Size(13, 11);
            this.label11.TabIndex = 16;
            this.label11.Text = "△";
            this.label11.Click += new EventHandler(this.label11_Click);
            this.checkBoxReadyBudget.Location = new Point(32, 214);
            this.checkBoxReadyBudget.Name = "checkBoxReadyBudget";
            this.checkBoxReadyBudget.Size = new Size(140, 20);
            this.checkBoxReadyBudget.TabIndex = 107;
            this.checkBoxReadyBudget.Text = "예비비로 지출";
            this.checkBoxReadyBudget.Visible = false;
            this.checkBoxReadyBudget.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.comboBoxNoteType.Items.AddRange(new object[] { "수입", "지출" });
            this.comboBoxNoteType.Location = new Point(210, 0);
            this.comboBoxNoteType.Name = "comboBoxNoteType";
            this.comboBoxNoteType.Size = new Size(90, 20);
            this.comboBoxNoteType.TabIndex = 102;
            this.comboBoxNoteType.Text = "구입 지출";
            this.comboBoxNoteType.Visible = false;
            this.comboBoxNoteType.SelectedIndexChanged += new EventHandler(this.comboBoxNoteType_SelectedIndexChanged);
            this.label1.BackColor = SystemColors.Control;
            this.label1.Font = new Font("굴림", 12f, FontStyle.Bold, GraphicsUnit.Point, 129);
            this.label1.ForeColor = Color.Tomato;
            this.label1.Location = new Point(9, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(24, 16);
            this.label1.TabIndex = 18;
            this.label1.Text = "1.";
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Items.AddRange(new object[] { "세입", "세출" });
            this.comboBoxType.Location = new Point(32, 116);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new Size(115, 20);
            this.comboBoxType.TabIndex = 101;
            this.comboBoxType.MouseDown += new MouseEventHandler(this.comboBoxType_MouseDown);
            this.comboBoxType.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.comboBoxType.SelectedIndexChanged += new EventHandler(this.comboBoxType_SelectedIndexChanged);
            this.labelStep2.BackColor = SystemColors.Control;
            this.labelStep2.Font = new Font("굴림", 12f, FontStyle.Bold, GraphicsUnit.Point, 129);
            this.labelStep2.ForeColor = Color.Tomato;
            this.labelStep2.Location = new Point(9, 146);
            this.labelStep2.Name = "labelStep2";
            this.labelStep2.Size = new Size(24, 16);
            this.labelStep2.TabIndex = 15;
            this.labelStep2.Text = "3.";
            this.labelMoney.Location = new Point(285, 217);
            this.labelMoney.Name = "labelMoney";
            this.labelMoney.Size = new Size(24, 16);
            this.labelMoney.TabIndex = 14;
            this.labelMoney.Text = "원";
            this.buttonCalendar.FlatStyle = FlatStyle.Flat;
            this.buttonCalendar.Location = new Point(254, 115);
            this.buttonCalendar.Name = "buttonCalendar";
            this.buttonCalendar.Size = new Size(51, 22);
            this.buttonCalendar.TabIndex = 103;
            this.buttonCalendar.Text = "달력";
            this.buttonCalendar.Click += new EventHandler(this.buttonCalendar_Click);
            this.buttonCalendar.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.dw_list.DataWindowObject = "dw_charge_input";
            this.dw_list.LibraryList = @"E:\Project\code\zalveNix\bin\Debug\zalvenix.pbl";
            this.dw_list.Location = new Point(10, 54);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = DataWindowScrollBars.Both;
            this.dw_list.Size = new Size(440, 256);
            this.dw_list.TabIndex = 17;
            this.dw_list.ItemFocusChanged += new ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
            this.dw_list.RowFocusChanged += new RowFocusChangedEventHandler(this.dw_list_RowFocusChanged);
            this.dw_list.DataWindowKeyDown += new DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
            this.dw_list.EditChanged += new EditChangedEventHandler(this.dw_list_EditChanged);
            this.dw_list.RowFocusChanging += new RowFocusChangingEventHandler(this.dw_list_RowFocusChanging);
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            this.dw_list.KeyUp += new KeyEventHandler(this.dw_list_KeyUp);
            this.groupBoxList.Controls.Add(this.label3);
            this.groupBoxList.Controls.Add(this.dw_list);
            this.groupBoxList.Controls.Add(this.buttonDetailDelete);
            this.groupBoxList.Controls.Add(this.buttonDetailAdd);
            this.groupBoxList.Controls.Add(this.checkBoxAutoWithCashManager);
            this.groupBoxList.Location = new Point(335, 109);
            this.groupBoxList.Name = "groupBoxList";
            this.groupBoxList.Size = new Size(463, 325);
            this.groupBoxList.TabIndex = 18;
            this.groupBoxList.TabStop = false;
            this.groupBoxList.Text = "보육료 대장 기록 내역";
            this.label3.Font = new Font("굴림", 9f, FontStyle.Bold, GraphicsUnit.Point, 129);
            this.label3.Location = new Point(11, 28);
            this.label3.Name = "label3";
            this.label3.Size = new Size(320, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "아동 이름을 키보드로 직접 입력하셔도 됩니다.";
            this.buttonDetailDelete.Location = new Point(397, 23);
            this.buttonDetailDelete.Name = "buttonDetailDelete";
            this.buttonDetailDelete.Size = new Size(51, 23);
            this.buttonDetailDelete.TabIndex = 3;
            this.buttonDetailDelete.Text = "삭제";
            this.buttonDetailDelete.Click += new EventHandler(this.buttonDetailDelete_Click);
            this.buttonDetailDelete.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.buttonDetailAdd.Location = new Point(343, 23);
            this.buttonDetailAdd.Name = "buttonDetailAdd";
            this.buttonDetailAdd.Size = new Size(51, 23);
            this.buttonDetailAdd.TabIndex = 0;
            this.buttonDetailAdd.Text = "추가";
            this.buttonDetailAdd.Click += new EventHandler(this.buttonDetailAdd_Click);
            this.buttonDetailAdd.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.checkBoxAutoWithCashManager.Checked = true;
            this.checkBoxAutoWithCashManager.CheckState = CheckState.Checked;
            this.checkBoxAutoWithCashManager.Location = new Point(135, -5);
            this.checkBoxAutoWithCashManager.Name = "checkBoxAutoWithCashManager";
            this.checkBoxAutoWithCashManager.Size = new Size(301, 24);
            this.checkBoxAutoWithCashManager.TabIndex = 2;
            this.checkBoxAutoWithCashManager.Text = "보육료 대장과 현금 출납부를 연동하여 자동 생성";
            this.checkBoxAutoWithCashManager.CheckedChanged += new EventHandler(this.checkBoxAutoWithCashManager_CheckedChanged);
            this.groupBoxDetail.Controls.Add(this.radioButton2);
            this.groupBoxDetail.Controls.Add(this.radioButton1);
            this.groupBoxDetail.Location = new Point(335, 17);
            this.groupBoxDetail.Name = "groupBoxDetail";
            this.groupBoxDetail.Size = new Size(461, 80);
            this.groupBoxDetail.TabIndex = 19;
            this.groupBoxDetail.TabStop = false;
            this.groupBoxDetail.Text = " 현금 출납부 연동 방식 설정";
            this.radioButton2.Checked = true;
            this.radioButton2.Location = new Point(16, 48);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(280, 23);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "현금 출납부 자동 합산하지않고 각각 등록";
            this.radioButton2.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton2_CheckedChanged);
            this.radioButton1.Location = new Point(16, 25);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(306, 23);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "수납일이 같은 자료는 현금출납부 금액 합산";
            this.radioButton1.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            this.buttonWriteInType.BackColor = SystemColors.Control;
            this.buttonWriteInType.ForeColor = Color.Black;
            this.buttonWriteInType.Location = new Point(673, 428);
            this.buttonWriteInType.Name = "buttonWriteInType";
            this.buttonWriteInType.Size = new Size(278, 24);
            this.buttonWriteInType.TabIndex = 20;
            this.buttonWriteInType.Text = "현금출납부를 결의서 양식으로 작성";
            this.buttonWriteInType.Visible = false;
            this.buttonWriteInType.Click += new EventHandler(this.buttonWriteInType_Click);
            this.buttonWriteInType.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.groupBox2.Location = new Point(590, 22);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(1, 2);
            this.groupBox2.TabIndex = 113;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "groupBox2";
            this.groupBoxChildCharge.Controls.Add(this.dw_detail);
            this.groupBoxChildCharge.Location = new Point(8, 444);
            this.groupBoxChildCharge.Name = "groupBoxChildCharge";
            this.groupBoxChildCharge.Size = new Size(790, 235);
            this.groupBoxChildCharge.TabIndex = 114;
            this.groupBoxChildCharge.TabStop = false;
            this.groupBoxChildCharge.Text = " 선택 아동 보육료 현황 ";
            this.dw_detail.DataWindowObject = "dw_charge_CHECK";
            this.dw_detail.Dock = DockStyle.Fill;
            this.dw_detail.LibraryList = @"E:\Project\code\zalveNix\bin\Debug\zalvenix.pbl";
            this.dw_detail.Location = new Point(3, 17);
            this.dw_detail.Name = "dw_detail";
            this.dw_detail.ScrollBars = DataWindowScrollBars.Vertical;
            this.dw_detail.Size = new Size(784, 215);
            this.dw_detail.TabIndex = 5;
            this.dw_detail.DataWindowKeyDown += new DataWindowKeyDownEventHandler(this.dw_list_DataWindowKeyDown);
            base.AutoScaleBaseSize = new Size(6, 14);
            this.BackColor = SystemColors.Control;
            base.ClientSize = new Size(331, 438);
            base.Controls.Add(this.groupBoxChildCharge);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBoxDetail);
            base.Controls.Add(this.groupBoxList);
            base.Controls.Add(this.groupBoxAdd);
            base.Controls.Add(this.buttonWriteInType);
            base.Controls.Add(this.buttonAddCash);
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormAddCash";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "이지노트 현금 출납부 작성";
            base.Load += new EventHandler(this.FormAddCash_Load);
            base.KeyUp += new KeyEventHandler(this.FormAddCash_KeyUp);
            this.groupBoxAdd.ResumeLayout(false);
            this.groupBoxBudget.ResumeLayout(false);
            this.groupBoxList.ResumeLayout(false);
            this.groupBoxDetail.ResumeLayout(false);
            this.groupBoxChildCharge.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
