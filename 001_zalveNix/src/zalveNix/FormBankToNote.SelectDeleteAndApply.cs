/*
 * Fills in and edits the account codes on the rows of the bank-transaction DataWindow dw_bank.
 * searchCode looks up earlier notes by memo text through OleDb: first an exact match, then a
 * partial match. When the form is activated, three loaders run: one fills the child dropdown, one
 * fills a pair of index-aligned code combo boxes, and one reads a bank type that decides whether
 * panelDate is shown. The row handlers toggle the savechk flag per row, delete one checked row
 * while rebalancing the notemoney amounts of split rows, and copy the chosen combo code onto every
 * checked row. Each database method opens oleDbConnection1 if it is closed and closes it before
 * returning normally.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using Sybase.DataWindow;

namespace zalveNix
{
    public partial class FormBankToNote : Form
    {
        /// <summary>
        /// Copies scode and scodetext for row ai_row from the newest earlier note whose memo
        /// matches the row's notememo. An exact match is tried first and a partial match second;
        /// the row's codes are cleared when neither finds anything.
        /// </summary>
        void searchCode(int ai_row)
        {
            string ls_sql = "";
            string ls_searchData = "";
            int li_count   = 0;
            
            ls_searchData = dw_bank.GetItemString(ai_row, "notememo").Trim();

            // A memo made only of spaces clears both code columns and returns before the
            // connection is touched.
            if (ls_searchData.Replace(" ", "") == "")
            {
                dw_bank.SetItemNull(ai_row, "scode");
                dw_bank.SetItemNull(ai_row, "scodetext");

                return;
            }

            // A null datatype becomes an empty string. The same value filters both codeTable.type
            // and noteData.datatype.
            string ls_dataType = dw_bank.GetItemString(ai_row, "datatype") ?? "";

            string ls_startUpPath = Application.StartupPath;
            // The connection string is assigned on every call. The connection is opened only if it
            // is closed, and it is closed again before each normal return below.
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();
            
            //우선적으로 똑같은 적요로 저장된 계정이 있는지 검색합니다.
            ls_sql = " select ";
            ls_sql += "		count(*) ";
            ls_sql += "	from ";
            ls_sql += "		noteData"+ FormZalveNixMain.is_postfix +" nd, codeTable"+ FormZalveNixMain.is_postfix +" ct ";
            ls_sql += "	where ";
            // OleDb binds the ? placeholders by position, not by name. The four Parameters.Add
            // calls must therefore stay in the order noteid, type, datatype, memo.
            ls_sql += "		nd.noteid = ? ";
            ls_sql += "		and nd.scode = ct.scode ";
            ls_sql += "		and ct.type = ? ";
            ls_sql += "		and nd.datatype = ? ";
            ls_sql += "		and nd.noteMemo = ? ";
            // The year filter is fixed at '2012' here, whereas loadSCode picks the year from the
            // current date.
            ls_sql += "		and c_year = '2012' ";

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            oleDbCommand1.Parameters.Add("type", ls_dataType);
            oleDbCommand1.Parameters.Add("datatype", ls_dataType);
            oleDbCommand1.Parameters.Add("searchData", ls_searchData);

            li_count = 0;

            try
            {
                // Any failure of the exact count is treated as zero, so the search falls through
                // to the partial match.
                li_count = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
            }
            catch (Exception ex)
            { li_count = 0; }
            oleDbCommand1.Dispose();

            if (li_count > 0)
            {
                ls_sql = " select ";
                ls_sql += "		nd.scode, ct.scodetext ";
                ls_sql += "	from ";
                ls_sql += "		noteData"+ FormZalveNixMain.is_postfix +" nd, codeTable"+ FormZalveNixMain.is_postfix +" ct ";
                ls_sql += "	where ";
                ls_sql += "		nd.noteid = ? ";
                ls_sql += "		and nd.scode = ct.scode ";
                ls_sql += "		and ct.type = ? ";
                ls_sql += "		and nd.datatype = ? ";
                ls_sql += "		and nd.noteMemo = ? ";
                ls_sql += "		and c_year = '2012' ";
                ls_sql += "	order by ";
                ls_sql += "		noteNo desc ";

                oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                oleDbCommand1.Parameters.Add("type", ls_dataType);
                oleDbCommand1.Parameters.Add("datatype", ls_dataType);
                oleDbCommand1.Parameters.Add("searchData", ls_searchData);

                // Rows come back newest first (noteNo desc). The loop returns on its first pass,
                // so only the newest match is used.
                OleDbDataReader reader = oleDbCommand1.ExecuteReader();
                while (reader.Read())
                {
                    dw_bank.SetItemString(ai_row, "scode", reader.GetString(0));
                    dw_bank.SetItemString(ai_row, "scodetext", reader.GetString(1));
                    
                    reader.Close();
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();

                    return;
                }
                // Reached only when the count was positive but the reader returned no rows. The
                // code then continues with the partial match.
                reader.Close();
                oleDbCommand1.Dispose();
            }

            ls_sql = " select ";
            ls_sql += "		count(*) ";
            ls_sql += "	from ";
            ls_sql += "		noteData"+ FormZalveNixMain.is_postfix +" nd, codeTable"+ FormZalveNixMain.is_postfix +" ct ";
            ls_sql += "	where ";
            ls_sql += "		nd.noteid = ? ";
            ls_sql += "		and nd.scode = ct.scode ";
            ls_sql += "		and ct.type = ? ";
            ls_sql += "		and nd.datatype = ? ";
            ls_sql += "		and nd.noteMemo like ? ";
            ls_sql += "		and c_year = '2012' ";

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            oleDbCommand1.Parameters.Add("type", ls_dataType);
            oleDbCommand1.Parameters.Add("datatype", ls_dataType);
            // The memo is wrapped in % wildcards, so the text "rent" also matches a stored memo
            // such as "monthly rent". Unlike the exact count, this count has no try/catch.
            oleDbCommand1.Parameters.Add("searchData", "%" + ls_searchData + "%");
            li_count = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
            oleDbCommand1.Dispose();
            
            if (li_count > 0)
            {
                ls_sql = " select ";
                ls_sql += "		nd.scode, ct.scodetext ";
                ls_sql += "	from ";
                ls_sql += "		noteData"+ FormZalveNixMain.is_postfix +" nd, codeTable"+ FormZalveNixMain.is_postfix +" ct ";
                ls_sql += "	where ";
                ls_sql += "		nd.noteid = ? ";
                ls_sql += "		and nd.scode = ct.scode ";
                ls_sql += "		and ct.type = ? ";
                ls_sql += "		and nd.datatype = ? ";
                ls_sql += "		and nd.noteMemo like ? ";
                ls_sql += "		and c_year = '2012' ";
                ls_sql += "	order by ";
                ls_sql += "		noteNo desc ";

                oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                oleDbCommand1.Parameters.Add("type", ls_dataType);
                oleDbCommand1.Parameters.Add("datatype", ls_dataType);
                oleDbCommand1.Parameters.Add("searchData", "%" + ls_searchData + "%");

                OleDbDataReader reader = oleDbCommand1.ExecuteReader();
                while (reader.Read())
                {
                    dw_bank.SetItemString(ai_row, "scode", reader.GetString(0));
                    dw_bank.SetItemString(ai_row, "scodetext", reader.GetString(1));
                    
                    reader.Close();
                    oleDbCommand1.Dispose();
                    oleDbConnection1.Close();

                    return;
                }
                reader.Close();
                oleDbCommand1.Dispose();
            }
            else
            {
                // Neither search found a note, so the row's code columns are cleared.
                dw_bank.SetItemNull(ai_row, "scode");
                dw_bank.SetItemNull(ai_row, "scodetext");
            }

            oleDbConnection1.Close();
        }

        /// <summary>
        /// Rebuilds the rows of the "chname" child dropdown from childTable. Only visible children
        /// with status '1' for the current noteid are loaded, sorted by name, after a leading
        /// placeholder row. The method uses whatever connection string is already set on
        /// oleDbConnection1.
        /// </summary>
        void readChildDDDW()
        {
            DataWindowChild isDDDW = dw_bank.GetChild("chname");

            if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();

            string ls_sql = " select ";
            ls_sql += "		childNo, chName, chBirth ";
            ls_sql += "	from ";
            ls_sql += "		childTable"+ FormZalveNixMain.is_postfix +" ";
            ls_sql += "	where ";
            ls_sql += "		noteid = ? ";
            ls_sql += "		and chvisible = 'Y' ";
            ls_sql += "		and chstatus = '1'";
            ls_sql += " order by ";
            ls_sql += "		chName asc";

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

            OleDbDataReader reader;
            reader = oleDbCommand1.ExecuteReader();

            // Reset empties the child. InsertRow(0) appends, so the placeholder becomes row 1 and
            // the children follow in query order.
            isDDDW.Reset();
            int rc = isDDDW.InsertRow(0);

            //첫 자료는 동명이인 관리에서 선택할 수 없도록 합니다.
            isDDDW.SetItemString(rc, "childno", "[미선택]");
            isDDDW.SetItemString(rc, "cnamebirth", "[미선택]");
            isDDDW.SetItemString(rc, "cname", "[미선택]");

            try {
                while (reader.Read())
                {
                    rc = isDDDW.InsertRow(0);
                    isDDDW.SetItemString(rc, "childno", reader.GetInt32(0).ToString());
                    // chBirth is split as yyyymmdd. For example, "20100315" gives "name
                    // (2010/03/15)". A value shorter than 8 characters throws, which the catch
                    // below absorbs, keeping the rows already added.
                    isDDDW.SetItemString(rc, "cnamebirth", reader.GetString(1) + "     (" + reader.GetString(2).Substring(0, 4) + "/" + reader.GetString(2).Substring(4, 2) + "/" + reader.GetString(2).Substring(6, 2) + ")");
                    isDDDW.SetItemString(rc, "cname", reader.GetString(1));
                }

                // Moves the current row to the placeholder.
                if (isDDDW.RowCount > 0)
                    isDDDW.SetRow(1);
            }
            catch (Exception ex)
            {
                // The exception is caught and its message is kept in a local variable that is not
                // used.
                string error = ex.Message;
            }
            
            reader.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            // Commits any pending edit in dw_bank and repaints it so the reloaded dropdown shows.
            dw_bank.AcceptText();
            dw_bank.Refresh();
        }

        /// <summary>
        /// Runs on every activation, so the child list, the code combos and the bank type are read
        /// from the database again each time. Each loader opens and closes the connection itself.
        /// </summary>
        private void FormBankToNote_Activated(object sender, EventArgs e)
        {
            readChildDDDW();
            loadSCode();
            loadBankType();
        }

        /// <summary>
        /// Maps the stored bankType code ("0" to "18") to a bank name in is_bankType. It then shows
        /// panelDate only for some of those banks.
        /// </summary>
        void loadBankType()
        {
            string ls_sql = "";

            if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();
            
            ls_sql = " select ";
            ls_sql += "		bankType ";
            ls_sql += " from ";
            ls_sql += "		zalveNixInformation ";

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            // The query has no postfix and no noteid filter, and every row is read. The last row
            // with a recognized code wins, and an unrecognized code leaves is_bankType unchanged.
            OleDbDataReader reader = oleDbCommand1.ExecuteReader();
            while (reader.Read())
            {
                if (reader.GetString(0) == "0")
                    is_bankType = "국민은행";
                if (reader.GetString(0) == "1")
                    is_bankType = "우리은행";
                if (reader.GetString(0) == "2")
                    is_bankType = "신한은행";
                if (reader.GetString(0) == "3")
                    is_bankType = "외환은행";
                if (reader.GetString(0) == "4")
                    is_bankType = "시티은행";
                if (reader.GetString(0) == "5")
                    is_bankType = "기업은행";
                if (reader.GetString(0) == "6")
                    is_bankType = "제일은행";
                if (reader.GetString(0) == "7")
                    is_bankType = "하나은행";
                if (reader.GetString(0) == "8")
                    is_bankType = "경남은행";
                if (reader.GetString(0) == "9")
                    is_bankType = "광주은행";
                if (reader.GetString(0) == "10")
                    is_bankType = "대구은행";
                if (reader.GetString(0) == "11")
                    is_bankType = "부산은행";
                if (reader.GetString(0) == "12")
                    is_bankType = "전북은행";
                if (reader.GetString(0) == "13")
                    is_bankType = "제주은행";
                if (reader.GetString(0) == "14")
                    is_bankType = "농협";
                if (reader.GetString(0) == "15")
                    is_bankType = "새마을금고";
                if (reader.GetString(0) == "16")
                    is_bankType = "수협";
                if (reader.GetString(0) == "17")
                    is_bankType = "우체국";
                if (reader.GetString(0) == "18")
                    is_bankType = "산업은행";
            }

            reader.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            // The panel is hidden first and shown again only when the name starts with the name
            // for code 14, 0, 2, 1, 7 or 15.
            panelDate.Visible = false;
            if (is_bankType.StartsWith("농협"))
            {
                panelDate.Visible = true;
            }
            if (is_bankType.StartsWith("국민은행"))
            {
                panelDate.Visible = true;
            }
            if (is_bankType.StartsWith("신한은행"))
            {
                panelDate.Visible = true;
            }
            if (is_bankType.StartsWith("우리은행"))
            {
                panelDate.Visible = true;
            }
            if (is_bankType.StartsWith("하나은행"))
            {
                panelDate.Visible = true;
            }
            if (is_bankType.StartsWith("새마을금고"))
            {
                panelDate.Visible = true;
            }
        }

        /// <summary>
        /// Fills comboBoxSCode with codes and comboBoxSCodeName with their texts, in parallel. Only
        /// type '2' codes of the current noteid are loaded, code '999' is excluded, and the list is
        /// ordered by code.
        /// </summary>
        void loadSCode()
        {
            string ls_sql = "";
            DateTime ldt_date = DateTime.Now;
            int li_year = ldt_date.Year;
            
            if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();
            
            ls_sql = " select ";
            ls_sql += "		SCode, SCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable"+ FormZalveNixMain.is_postfix +" ";
            ls_sql += "	where ";
            
            // Before 2012 the '2010' code set is used; from 2012 on, the '2012' set is used.
            if (li_year < 2012)
                ls_sql += "		c_year = '2010' and ";
            else
                ls_sql += "		c_year = '2012' and ";

            ls_sql += "		type = '2' ";
            ls_sql += "		and sCode <> '999'";
            ls_sql += "		and noteid = ? ";
            ls_sql += "	order by SCode asc ";

            comboBoxSCode.Items.Clear();
            comboBoxSCodeName.Items.Clear();

            // Index 0 of both combos is a placeholder pair. It keeps the two lists index-aligned,
            // which buttonBatchApply relies on when it reads comboBoxSCode at comboBoxSCodeName's
            // selected index.
            comboBoxSCode.Items.Add("0");
            comboBoxSCodeName.Items.Add("선택해주십시오");

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            OleDbDataReader reader = oleDbCommand1.ExecuteReader();
            while (reader.Read())
            {
                comboBoxSCode.Items.Add(reader.GetString(0));
                comboBoxSCodeName.Items.Add(reader.GetString(1));
            }

            reader.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            // Starts on the placeholder, which buttonBatchApply rejects until the user picks a
            // real code.
            comboBoxSCodeName.SelectedIndex = 0;
        }

        private void checkBoxSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // DataWindow rows are 1-based, so the loop runs from 1 through RowCount.
            for (int i = 1; i < dw_bank.RowCount + 1; i++)
            {
                if (checkBoxSelectAll.Checked)
                    dw_bank.SetItemString(i, "savechk", "Y");
                else
                    dw_bank.SetItemString(i, "savechk", "N");
            }
        }

        /// <summary>
        /// Deletes the single checked row. In this method a status of 0 is a standalone row; among
        /// grouped rows, 1 is the head, 2 a middle row and 3 the last row. After a grouped row is
        /// deleted, the group's bounds are found again and its last row gets back the part of
        /// o_bankmoney that the other rows no longer cover.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            int li_checkCount = 0;
            int li_checkRow = 0;
            for (int i = 1; i < dw_bank.RowCount + 1; i++)
            {
                if (dw_bank.GetItemString(i, "savechk") == "Y")
                {
                    li_checkCount++;
                    li_checkRow = i;
                }
            }

            // Deleting several rows at once is refused; exactly one checked row is required.
            if (li_checkCount > 1)
            {
                MessageBox.Show("통장 거래 가져오기에서는 실수로 삭제되는 자료들을 방지하기 위해 한번에 여러 자료들을 삭제하지 않습니다.\r\n\r\n삭제하시려는 자료 하나만 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (li_checkCount == 0)
            {
                MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Statuses of 1 and above are grouped rows. A status-0 row is deleted directly in the
            // else branch.
            if (dw_bank.GetItemDouble(li_checkRow, "status") >= 1)
            {
                int li_parentRow = 0;
                li_parentRow = li_checkRow;

                // The deleted row is a status 2 or 3 row followed by the head of a new group. Its
                // notemoney is added to the previous row, and the method returns without
                // rebalancing. For example, deleting a row of 5000 whose previous row holds 2000
                // leaves that row at 7000.
                if (dw_bank.GetItemDouble(li_checkRow, "status") > 1 && li_parentRow + 1 <= dw_bank.RowCount)
                {
                    if (dw_bank.GetItemDouble(li_parentRow + 1, "status") == 1)
                    {
                        dw_bank.SetItemDouble(li_parentRow - 1, "notemoney", dw_bank.GetItemDouble(li_parentRow - 1, "notemoney") + dw_bank.GetItemDouble(li_parentRow, "notemoney"));
                        dw_bank.DeleteRow(li_parentRow);
                        return;
                    }
                }

                // A head row that is the last row in the window is deleted outright. Otherwise the
                // next row is promoted to head.
                if (dw_bank.GetItemDouble(li_parentRow, "status") == 1)
                {
                    if (li_parentRow + 1 > dw_bank.RowCount)
                    {
                        dw_bank.DeleteRow(li_parentRow);
                        return;
                    }

                    dw_bank.SetItemDouble(li_parentRow + 1, "status", 1);
                }
                else if (dw_bank.GetItemDouble(li_parentRow, "status") == 3)
                {
                    // When the group's last row is deleted, the previous row becomes the last row
                    // unless it is the head. li_parentRow then points at that row.
                    if (dw_bank.GetItemDouble(li_parentRow - 1, "status") != 1)
                        dw_bank.SetItemDouble(li_parentRow - 1, "status", 3);
                    li_parentRow -= 1;
                }

                double ld_status = dw_bank.GetItemDouble(li_checkRow, "status");
                dw_bank.DeleteRow(li_checkRow);
                // Deleting the final row shrinks RowCount, so li_parentRow is clamped to stay in
                // range.
                if (li_parentRow > dw_bank.RowCount)
                    li_parentRow = dw_bank.RowCount;

                dw_bank.SetRow(li_parentRow);
                
                //전달속의 통장 적요를 조절합니다.
                int li_from = 0;
                // li_cnt starts one past li_parentRow so that the first decrement checks
                // li_parentRow itself.
                int li_cnt = li_parentRow + 1;
                // ld_status is the deleted row's status, read before the delete.
                if (ld_status == 1)
                {
                    // The promoted head now sits at the deleted row's index.
                    li_from = li_parentRow;
                }
                else
                {
                    // Walks upward from li_parentRow until a row with status below 2 is found,
                    // which is the group's head or a standalone row.
                    while (li_from == 0)
                    {
                        li_cnt--;

                        if (dw_bank.GetItemDouble(li_cnt, "status") < 2)
                        {
                            li_from = li_cnt;
                        }
                    }
                }

                int li_to = 0;
                li_cnt = li_parentRow;

                // The end of the group is li_parentRow when the deleted row or li_parentRow has
                // status 3. Otherwise the loop below walks down to the first status-3 row, or to
                // the last row of the window.
                if (ld_status == 3 || dw_bank.GetItemDouble(li_parentRow, "status") == 3)
                {
                    li_to = li_parentRow;
                }
                else
                {
                    //전날자료까지만 검사해줍니다.
                    li_to = 0;

                    while (li_to == 0)
                    {
                        li_cnt++;

                        if (li_cnt > dw_bank.RowCount)
                        {
                            li_to = dw_bank.RowCount;
                            break;
                        }

                        // A row with status below 2 starts something new, and the walk stops with
                        // li_to still 0.
                        if (dw_bank.GetItemDouble(li_cnt, "status") < 2)
                        {
                            break;
                        }

                        if (dw_bank.GetItemDouble(li_cnt, "status") == 3)
                        {
                            li_to = li_cnt;
                            break;
                        }
                    }
                }

                double ld_money1 = 0;
                double ld_cutResult = 0;
                // A group shrunk to a single row becomes standalone again and gets its full bank
                // amount back.
                if (li_to == li_from)
                {
                    if (li_from == li_to)
                    {
                        dw_bank.SetItemDouble(li_from, "status", 0);
                        dw_bank.SetItemDouble(li_from, "notemoney", dw_bank.GetItemDouble(li_from, "o_bankmoney"));
                    }
                }
                else
                {
                    // Sums notemoney from li_from up to li_to - 1 and gives li_to the remainder of
                    // o_bankmoney. For example, deleting head row 5 (1000) of a group with
                    // o_bankmoney 10000, whose rows 6 and 7 hold 2000 and 7000, promotes 6 to head
                    // at index 5. Row 6 (formerly 7) then gets 10000 - 2000 = 8000.
                    if (dw_bank.GetItemDouble(li_parentRow, "status") <= 3)
                    {
                        for (int i = li_from; i < li_to; i++)
                        {
                            ld_money1 += dw_bank.GetItemDouble(i, "notemoney");
                        }
                        ld_cutResult = dw_bank.GetItemDouble(li_parentRow, "o_bankmoney");
                        ld_cutResult -= ld_money1;
                        dw_bank.SetItemDouble(li_to, "notemoney", ld_cutResult);
                    }
                }
            }
            else
                dw_bank.DeleteRow(li_checkRow);
        }

        /// <summary>
        /// Remembers the row where a press landed on the savechk column, or 0 if the press was
        /// elsewhere. dw_bank_MouseUp uses it.
        /// </summary>
        private void dw_bank_MouseDown(object sender, MouseEventArgs e)
        {
            // Commits the pending edit so savechk values read later are current.
            dw_bank.AcceptText();

            if (dw_bank.ObjectUnderMouse.Gob.Name == "savechk")
            {
                ii_dragStartRow = dw_bank.ObjectUnderMouse.RowNumber;
            }
            else
            {
                ii_dragStartRow = 0;
            }
        }

        /// <summary>
        /// Completes a drag over savechk by toggling every row between the press and release rows
        /// except the press row. Releasing outside the column cancels the drag.
        /// </summary>
        private void dw_bank_MouseUp(object sender, MouseEventArgs e)
        {
            dw_bank.AcceptText();
            int li_dragEndRow = 0;

            if (dw_bank.ObjectUnderMouse.Gob.Name == "savechk")
            {
                li_dragEndRow = dw_bank.ObjectUnderMouse.RowNumber;
            }
            else
            {
                ii_dragStartRow = 0;
                return;
            }

            // A start row of 0 (the press was not on savechk) or any out-of-range row ends the
            // handler here.
            if (ii_dragStartRow < 1 || ii_dragStartRow > dw_bank.RowCount)
                return;
            if (li_dragEndRow < 1 || li_dragEndRow > dw_bank.RowCount)
                return;

            // Dragging upward from 6 to 3 toggles rows 3, 4 and 5. Dragging down from 3 to 6
            // toggles rows 4, 5 and 6.
            if (ii_dragStartRow > li_dragEndRow)
            {
                for (int i = li_dragEndRow; i < ii_dragStartRow + 1; i++)
                {
                    if (i != ii_dragStartRow)
                    {
                        // A value of "N" becomes "Y", and any other value becomes "N".
                        if (dw_bank.GetItemString(i, "savechk") == "N")
                        {
                            dw_bank.SetItemString(i, "savechk", "Y");
                        }
                        else
                        {
                            dw_bank.SetItemString(i, "savechk", "N");
                        }
                    }
                }
            }
            else
            {
                for (int i = ii_dragStartRow; i < li_dragEndRow + 1; i++)
                {
                    if (i != ii_dragStartRow)
                    {
                        if (dw_bank.GetItemString(i, "savechk") == "N")
                        {
                            dw_bank.SetItemString(i, "savechk", "Y");
                        }
                        else
                        {
                            dw_bank.SetItemString(i, "savechk", "N");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the code chosen in the combos onto the checked rows and unchecks them.
        /// </summary>
        private void buttonBatchApply_Click(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, and -1 means nothing is selected; both are refused.
            if (comboBoxSCodeName.SelectedIndex < 1)
            {
                MessageBox.Show("[선택된 자료 일괄 설정] 에서 계정을 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            int li_count = 0;
            for (int i = 1; i < dw_bank.RowCount + 1; i++)
            {
                if (dw_bank.GetItemString(i, "savechk") == "Y")
                {
                    li_count++;
                }

                // notedate is compared as a yyyymmdd number. For example, 20120229 < 20120300
                // blocks the whole batch before any row changes, while 20120301 passes.
                if (dw_bank.GetItemString(i, "savechk") == "Y" && Convert.ToInt32(dw_bank.GetItemString(i, "notedate")) < 20120300)
                {
                    MessageBox.Show("2012 년 3 월 이전 자료는 계정 일괄 설정을 할 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            if (li_count == 0)
            {
                MessageBox.Show("목록에서 일괄 설정을 할 자료들의 [등록] 란을 체크해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            for (int i = 1; i < dw_bank.RowCount + 1; i++)
            {
                // Only rows whose savechk is "N" are skipped here, whereas the count above
                // included only "Y" rows.
                if (dw_bank.GetItemString(i, "savechk") == "N")
                {
                    continue;
                }

                dw_bank.SetItemString(i, "scodetext", comboBoxSCodeName.SelectedItem.ToString());
                // The code is taken from comboBoxSCode at the name combo's index, which works
                // because loadSCode fills both lists in step.
                dw_bank.SetItemString(i, "scode", comboBoxSCode.Items[comboBoxSCodeName.SelectedIndex].ToString());
                
                // Unchecks the row so a repeated click does not apply the code again.
                dw_bank.SetItemString(i, "savechk", "N");
            }
        }
    }
}
