/*
 * Handles hand entry in the cash book grid dw_list. It adds a new line with a computed proof
 * number, moves the Enter key from column to column, toggles check marks by dragging, and runs a
 * few button actions against the OLE DB database. Adding a line finds the largest proof number
 * among the stored noteData rows for the year and the rows already in the grid, then increments
 * it. Keyboard handling depends on flags shared across handlers: KeyDown sets ib_enterKey,
 * ib_dwEntered and ib_retrieve, and RowFocusChanging and RowFocusChanged read them to cancel a row
 * change or redirect the column. Each database method opens oleDbConnection1 if it is closed,
 * reuses the oleDbCommand1 field, and closes the connection at the end. F2 in many of the controls
 * saves through buttonUpdate_Click.
 */
namespace zalveNix {
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Windows.Forms;
    using Sybase.DataWindow;

    public partial class FormCashManager : Form {
        /// <summary>
        /// Appends a blank line to dw_list, fills in the closing date, data type and next proof
        /// number, and then puts the cursor in its day column. Enter on the last row's income or
        /// output column also calls this method, with a null EventArgs.
        /// </summary>
        private void buttonAddNewLine_Click(object sender, EventArgs e) {
            // Month index 0 is the whole-year choice. A new line takes only a day, so a specific
            // month must be chosen first; otherwise the user is warned and no row is added.
            if (this.comboBoxMonth.SelectedIndex == 0) {
                MessageBox.Show("전체월이 선택되어 있습니다.\r\n\r\n바로 작성 시에는 [일] 만 입력할 수 있기 때문에 상단의 [년월] 옵션에서 [월] 을 꼭 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Clears the highlight on the row that had focus, so the new row is not shown beside a
            // stale selection.
            if (this.dw_list.CurrentRow > 0) {
                this.dw_list.SelectRow(this.dw_list.CurrentRow, false);
            }

            // In a DataWindow, InsertRow(0) appends after the last row, so li_find is the new last
            // row number and li_find - 1 is the row that was last before it.
            int li_find = this.dw_list.InsertRow(0);

            // row_status "I" marks the row as newly inserted. The Enter-key handling later uses it
            // to choose noteday over notedateshort on that row.
            this.dw_list.SetItemString(li_find, "closingDate", this.is_closingDate);
            this.dw_list.SetItemString(li_find, "row_status", "I");

            // When the row above is also an unsaved insert with a day filled in, that day is
            // copied down, so several entries for one day need the day typed only once.
            if (li_find > 1) {
                if (this.dw_list.GetItemString(li_find - 1, "row_status") == "I") {
                    if (!this.dw_list.IsItemNull(li_find - 1, "noteday")) {
                        this.dw_list.SetItemString(li_find, "noteday", this.dw_list.GetItemString(li_find - 1, "noteday"));
                    }
                }
            }

            // Year combo indexes start at 2005, so index 3 is 2008.
            int li_temp = this.comboBoxYear.SelectedIndex + 2005;
            int li_temp1 = this.comboBoxMonth.SelectedIndex;

            if (li_temp1 == 0) {
                li_temp1 = DateTime.Now.Month;
            }

            // Builds a yyyyMMdd string from the selected year and month and today's day. For
            // example, 2008 and month 7 give "20087", which has length 5, so it becomes "200807".
            // Day 5 then gives "20080705". Only the first four characters, the year, are used
            // below.
            string ls_notedateshort = li_temp.ToString() + li_temp1.ToString();
            if (ls_notedateshort.Length == 5) {
                ls_notedateshort = li_temp.ToString() + "0" + li_temp1.ToString();
            }

            if (DateTime.Now.Day < 10) {
                ls_notedateshort = ls_notedateshort + "0" + DateTime.Now.Day.ToString();
            } else {
                ls_notedateshort = ls_notedateshort + DateTime.Now.Day.ToString();
            }

            // Type 1 is the default. It stays 1 when neither radio button is checked.
            int li_dataType = 1;

            if (this.radioButtonDefaultDataType1.Checked) {
                li_dataType = 1;
            } else if (this.radioButtonDefaultDataType2.Checked) {
                li_dataType = 2;
            }

            this.dw_list.SetItemString(li_find, "datatype", li_dataType.ToString());

            if (this.oleDbConnection1.State == ConnectionState.Closed) {
                this.oleDbConnection1.Open();
            }

            // Reads every proof number already saved for this data type, year and note id. The
            // note id is passed as a parameter and the other values are put into the text.
            string ls_sql = " select ";
            ls_sql = ls_sql + "\t\tproofno ";
            ls_sql = ls_sql + "\tfrom ";
            ls_sql = ls_sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
            ls_sql = ls_sql + "\twhere ";
            ls_sql = ls_sql + "\t\tdataType = '" + li_dataType.ToString() + "'";
            ls_sql = ls_sql + "\t\tand noteDateYear = '" + ls_notedateshort.Substring(0, 4) + "'";
            ls_sql = ls_sql + "\t\tand noteid = ?";
            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

            OleDbDataReader oleDbDataReader1 = this.oleDbCommand1.ExecuteReader();

            long ll_jisungNum = 0;
            int li_num = 0;
            int li_num2 = 0;
            string ls_proofNo = "";
            string ls_maxProofNo = "";
            string ls_compareString = "";

            // The starting maximum depends on the type. With no proof numbers anywhere, the
            // plain-number branch below gives "2" for type 1 and "1" for other types.
            if (li_dataType == 1) {
                ls_maxProofNo = "1";
            } else {
                ls_maxProofNo = "0";
            }

            // Keeps the largest proof number seen. A longer string always wins. For equal or
            // shorter strings the values are compared as integers. When either value will not
            // parse, for example "0907-12", the string only replaces the maximum if it has the
            // same length and sorts after it. For example, "10" beats "9" by length, "8" loses to
            // "10" as a number, and "0907-15" beats "0907-12" as a string.
            while (oleDbDataReader1.Read()) {
                ls_compareString = oleDbDataReader1.GetString(0);

                if (ls_compareString.Length > ls_maxProofNo.Length) {
                    ls_maxProofNo = ls_compareString;
                } else {
                    try {
                        ll_jisungNum = Convert.ToInt32(ls_compareString);
                        li_num = Convert.ToInt32(ls_maxProofNo);
                        if (ll_jisungNum > li_num) {
                            ls_maxProofNo = ls_compareString;
                        }
                    } catch (Exception e1) {
                        if (ls_compareString.Length == ls_maxProofNo.Length && ls_compareString.CompareTo(ls_maxProofNo) > 0) {
                            ls_maxProofNo = ls_compareString;
                        }
                    }
                }
            }

            // The connection is closed here even if it was already open when the method started.
            oleDbDataReader1.Close();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();

            // Repeats the same maximum search over the grid's own rows of the same data type, so
            // unsaved lines count too. The new row has no proof number yet and is skipped by the
            // null check.
            for (int i = 1; i < this.dw_list.RowCount + 1; i++) {
                if (this.dw_list.GetItemString(i, "dataType") != li_dataType.ToString()) {
                    continue;
                }

                ls_compareString = this.dw_list.GetItemString(i, "proofNo");

                if (ls_compareString == null) {
                    continue;
                }

                if (ls_compareString.Length > ls_maxProofNo.Length) {
                    ls_maxProofNo = ls_compareString;
                } else {
                    try {
                        ll_jisungNum = Convert.ToInt32(ls_compareString);
                        li_num = Convert.ToInt32(ls_maxProofNo);
                        if (ll_jisungNum > li_num) {
                            ls_maxProofNo = ls_compareString;
                        }
                    } catch (Exception e1) {
                        if (ls_compareString.Length == ls_maxProofNo.Length && ls_compareString.CompareTo(ls_maxProofNo) > 0) {
                            ls_maxProofNo = ls_compareString;
                        }
                    }
                }
            }

            this.dw_list.AcceptText();

            int li_len, li_idx;
            // A dash after the first character marks the "YYMM-n" form. The counter after the dash
            // is incremented and put after the current two-digit year and month. For example, a
            // maximum of "0907-15" becomes "YY03-16" in March. If the part after the dash does not
            // parse, the user is warned, the counter stays 0 and the result ends in "-1".
            if (ls_maxProofNo.IndexOf("-") > 0) {
                li_len = ls_maxProofNo.Length;
                li_idx = ls_maxProofNo.IndexOf("-");

                try {
                    li_num2 = Convert.ToInt32(ls_maxProofNo.Substring(li_idx + 1, li_len - li_idx - 1));
                } catch (Exception e1) {
                    MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                li_num2++;

                // The prefix always comes from today's date, not from the selected year and month,
                // so a new month's first number continues the previous month's counter.
                ls_proofNo = DateTime.Now.Year.ToString().Substring(2, 2);

                if (DateTime.Now.Month < 10) {
                    ls_proofNo = ls_proofNo + "0" + DateTime.Now.Month.ToString();
                } else {
                    ls_proofNo = ls_proofNo + DateTime.Now.Month.ToString();
                }

                ls_proofNo = ls_proofNo + "-" + li_num2.ToString();
            } else {
                // Plain numeric form. A non-numeric maximum without a dash warns the user and
                // li_num2 stays 0, so the result is "1".
                try {
                    li_num2 = Convert.ToInt32(ls_maxProofNo);
                } catch (Exception e1) {
                    MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                li_num2++;
                ls_proofNo = li_num2.ToString();
            }

            this.dw_list.SetItemString(li_find, "proofno", ls_proofNo);

            // Type 1 lines get realincome set to 1.
            if (li_dataType == 1) {
                this.dw_list.SetItemDouble(li_find, "realincome", 1);
            }

            // Moves focus to the new row's day column so typing can begin at once.
            this.dw_list.Focus();
            this.dw_list.SetRow(li_find);
            this.dw_list.ScrollToRow(li_find);
            this.dw_list.SetColumn("noteday");
        }

        /// <summary>
        /// Moves the cursor across a line in this order: date or day, memo, data type (only when
        /// ii_lineType is 0), account text, proof number, then income or output by data type, then
        /// the next line. On the last row this handler sets the column itself and returns. On other
        /// rows it leaves ib_enterKey true, so dw_list_RowFocusChanging can cancel the row move
        /// that Enter triggers and change the column there.
        /// </summary>
        private void dw_list_DataWindowKeyDown(object sender, KeyEventArgs e) {
            this.ib_enterKey = false;

            if (e.KeyCode == Keys.Enter) {
                this.ib_enterKey = true;
            }

            // AcceptText commits the typed value before the column changes, so the value is not
            // lost.
            if (this.dw_list.GetColumnName() == "notedateshort" || this.dw_list.GetColumnName() == "noteday") {
                if (e.KeyCode == Keys.Enter) {
                    this.dw_list.AcceptText();

                    if (this.dw_list.CurrentRow == this.dw_list.RowCount) {
                        this.dw_list.Focus();
                        this.dw_list.SetColumn("notememo");
                        return;
                    }
                }
            }

            if (this.dw_list.GetColumnName() == "notememo") {
                if (e.KeyCode == Keys.Enter) {
                    // ii_lineType 0 is the only case where Enter leaves the memo. For other line
                    // types Enter in the memo is not redirected here.
                    if (this.ii_lineType == 0) {
                        this.dw_list.AcceptText();
                        this.dw_list.Focus();
                        this.dw_list.SetColumn("datatype");
                        return;
                    }
                }
            }

            if (this.dw_list.GetColumnName() == "datatype") {
                if (e.KeyCode == Keys.Enter) {
                    this.dw_list.AcceptText();
                    if (this.dw_list.CurrentRow == this.dw_list.RowCount) {
                        this.dw_list.Focus();
                        this.dw_list.SetColumn("scodetext");
                        return;
                    }
                }
            }

            if (this.dw_list.GetColumnName() == "proofno") {
                if (e.KeyCode == Keys.Enter) {
                    this.dw_list.AcceptText();

                    if (this.dw_list.CurrentRow == this.dw_list.RowCount) {
                        this.dw_list.Focus();
                        // Type "1" lines go to the income column and all other types go to output.
                        if (this.dw_list.GetItemString(this.dw_list.CurrentRow, "datatype") == "1") {
                            this.dw_list.SetColumn("income");
                        } else {
                            this.dw_list.SetColumn("output");
                        }

                        return;
                    }
                }
            }

            if (this.dw_list.GetColumnName() == "income" || this.dw_list.GetColumnName() == "output") {
                if (e.KeyCode == Keys.Enter) {
                    // Not the last row: moves on to the next line. ib_retrieve is held true while
                    // these calls run, so RowFocusChanged does not force the column back to
                    // notedateshort. The column chosen is noteday for unsaved inserted rows and
                    // notedateshort for saved ones.
                    if (this.dw_list.CurrentRow < this.dw_list.RowCount) {
                        this.dw_list.AcceptText();
                        this.ib_enterKey = false;
                        this.ib_retrieve = true;
                        this.dw_list.Focus();

                        int li_testRow = this.dw_list.CurrentRow + 1;

                        if (li_testRow <= this.dw_list.RowCount) {
                            if (this.dw_list.GetItemString(li_testRow, "row_status") == "I") {
                                this.dw_list.SetColumn("noteday");
                            } else {
                                this.dw_list.SetColumn("notedateshort");
                            }
                        } else {
                            this.dw_list.SetColumn("notedateshort");
                        }

                        this.ib_retrieve = false;
                        this.ib_enterKey = false;
                        return;
                    } else {
                        // Enter on the last row's amount adds a new line. This passes a null
                        // EventArgs, which buttonAddNewLine_Click does not read.
                        this.buttonAddNewLine_Click(sender, null);

                        this.dw_list.Focus();
                        this.dw_list.SetColumn("noteday");
                    }
                }
            }

            // ib_dwEntered is cleared on every key and is set again only for Enter or Tab in
            // scodetext. It makes the next RowFocusChanging cancel the row change.
            this.ib_dwEntered = false;

            if (this.dw_list.GetColumnName() == "scodetext") {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab) {
                    this.ib_dwEntered = true;

                    this.dw_list.SetColumn("proofno");
                    this.ib_enterKey = false;
                }
            }

            // F2 saves from inside the grid. The KeyDown handlers below give the same shortcut to
            // the buttons, combos and radio buttons.
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        /// <summary>
        /// Saves on F2 while this control has focus. The handlers that follow do the same for their
        /// own controls.
        /// </summary>
        private void buttonDelete_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void buttonCopy_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void comboBoxYear_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void comboBoxMonth_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void comboBoxDataType_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void buttonAutoChargeSave_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void buttonAddCharge_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void buttonAddPay_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void buttonAdd_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void buttonAddNewLine_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void radioButtonDefaultDataType2_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        private void radioButtonDefaultDataType1_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F2) {
                buttonUpdate_Click(sender, null);
            }
        }

        /// <summary>
        /// Runs before dw_list moves to another row. Most cases where Enter set ib_enterKey are
        /// turned into a column move and the row change is cancelled, so Enter walks across a line
        /// instead of down the grid.
        /// </summary>
        private void dw_list_RowFocusChanging(object sender, RowFocusChangingEventArgs e) {
            // An Enter or Tab just handled in scodetext cancels this row change. The flag is then
            // cleared, so it applies only once.
            if (this.ib_dwEntered) {
                e.Cancel = true;
            }

            this.ib_dwEntered = false;

            if (this.dw_list.GetColumnName() == "notedateshort") {
                if (this.ib_enterKey) {
                    this.dw_list.Focus();
                    this.dw_list.SetColumn("notememo");
                    ib_enterKey = false;
                    e.Cancel = true;
                    return;
                }
            }

            if (this.dw_list.GetColumnName() == "noteday") {
                if (this.ib_enterKey) {
                    this.dw_list.Focus();
                    this.dw_list.SetColumn("notememo");
                    ib_enterKey = false;
                    e.Cancel = true;
                    return;
                }
            }

            if (this.dw_list.GetColumnName() == "notememo") {
                // Only ii_lineType 0 goes from memo to data type. Otherwise the flag stays set and
                // the row change goes ahead.
                if (this.ib_enterKey && this.ii_lineType == 0) {
                    this.dw_list.Focus();
                    this.dw_list.SetColumn("datatype");
                    ib_enterKey = false;
                    e.Cancel = true;
                    return;
                }
            }

            if (this.dw_list.GetColumnName() == "datatype") {
                if (this.ib_enterKey) {
                    this.dw_list.Focus();
                    this.dw_list.SetColumn("scodetext");
                    ib_enterKey = false;
                    e.Cancel = true;
                    return;
                }
            }

            if (this.dw_list.GetColumnName() == "scodetext") {
                if (this.ib_enterKey) {
                    this.dw_list.Focus();
                    this.dw_list.SetColumn("proofno");
                    ib_enterKey = false;
                    e.Cancel = true;
                    return;
                }
            }

            if (this.dw_list.GetColumnName() == "proofno") {
                if (this.ib_enterKey) {
                    this.dw_list.Focus();
                    // The data type comes from the row being left, which is e.CurrentRowNumber,
                    // not the target row.
                    if (this.dw_list.GetItemString(e.CurrentRowNumber, "datatype") == "1") {
                        this.dw_list.SetColumn("income");
                    } else {
                        this.dw_list.SetColumn("output");
                    }
                    ib_enterKey = false;
                    e.Cancel = true;
                    return;
                }
            }

            // From income or output the flag is cleared and the row change is allowed. This is how
            // Enter after an amount moves to the next line.
            if (this.dw_list.GetColumnName() == "income") {
                if (this.ib_enterKey) {
                    ib_enterKey = false;
                    return;
                }
            }

            if (this.dw_list.GetColumnName() == "output") {
                if (this.ib_enterKey) {
                    ib_enterKey = false;
                }
            }
        }

        /// <summary>
        /// Shows the guide label near the pointer while it is over the chk column and hides it
        /// elsewhere. The position is found from the screen cursor, less the MDI parent's and
        /// panel2's offsets, so MdiParent must be a FormZalveNixMain.
        /// </summary>
        private void dw_list_MouseMove(object sender, MouseEventArgs e) {
            this.ib_dwEntered = false;

            int li_height;
            if (this.dw_list.ObjectUnderMouse.Gob.Name == "chk") {
                li_height = Cursor.Position.Y - ((FormZalveNixMain)this.MdiParent).DesktopLocation.Y - this.panel2.Location.Y - 92 - 12;

                // Keeps the label's bottom edge inside panel2 by pulling it up when it would
                // overflow.
                if (li_height + this.labelGuide1.Size.Height > this.panel2.Size.Height) {
                    li_height = this.panel2.Size.Height - this.labelGuide1.Height - 12;
                }

                this.labelGuide1.Location = new Point(Cursor.Position.X - ((FormZalveNixMain)this.MdiParent).DesktopLocation.X - this.labelGuide1.Width - 20, li_height);
                this.labelGuide1.Visible = true;
            } else {
                this.labelGuide1.Visible = false;
            }
        }

        /// <summary>
        /// After the row changes while on income or output, sends the cursor to notedateshort on
        /// the new row unless ib_retrieve is set by the Enter handling in KeyDown.
        /// </summary>
        private void dw_list_RowFocusChanged(object sender, RowFocusChangedEventArgs e) {
            if (this.dw_list.GetColumnName() == "income" || this.dw_list.GetColumnName() == "output") {
                if (this.ib_retrieve) {
                    return;
                }

                this.dw_list.Focus();
                this.dw_list.SetColumn("notedateshort");
            }
        }

        private void button3_Click(object sender, EventArgs e) {
            string ls_sql = "";

            if (this.oleDbConnection1.State == ConnectionState.Closed) {
                this.oleDbConnection1.Open();
            }

            ls_sql = " select count(*) from noteData" + FormZalveNixMain.is_postfix + " ";

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);

            try {
                int li_cnt = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
            } catch (Exception e1) {
                string ls_message = e1.Message;
            }

            this.oleDbCommand1.Dispose();

            ls_sql = " select lastUsed from zalveNixInformation ";
            ls_sql = ls_sql + "\twhere ";
            ls_sql = ls_sql + "\t\tnoteid = ?";

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

            try {
                string ls_lastUsed = this.oleDbCommand1.ExecuteScalar().ToString();
            } catch (Exception e1) {
            }

            this.oleDbCommand1.Dispose();

            this.oleDbConnection1.Close();

            // Only the "Register" version type may open the automatic cash entry dialog. Other
            // version types get a notice with the support phone number and stop here.
            if (FormZalveNixMain.is_versionType != "Register") {
                MessageBox.Show(FormZalveNixMain.is_ezTitle + " 체험판에서는 현금 출납부 작성은 제한됩니다.\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Opens the dialog modally with this form as Owner. This method does not return until
            // the dialog closes.
            FormAddCashAutoSB formAddCashAutoSB = new FormAddCashAutoSB();

            formAddCashAutoSB.Owner = this;
            formAddCashAutoSB.ShowDialog();
        }

        private void dw_list_DragDrop(object sender, DragEventArgs e) {
        }

        /// <summary>
        /// Starts a drag selection. It records the row pressed in the chk column, or 0 when the
        /// press is elsewhere, which makes the matching MouseUp do nothing.
        /// </summary>
        private void dw_list_MouseDown(object sender, MouseEventArgs e) {
            this.dw_list.AcceptText();

            if (this.dw_list.ObjectUnderMouse.Gob.Name == "chk") {
                this.ii_dragStartRow = this.dw_list.ObjectUnderMouse.RowNumber;
            } else {
                this.ii_dragStartRow = 0;
                return;
            }
        }

        private void dw_list_DragEnter(object sender, DragEventArgs e) {
        }

        /// <summary>
        /// Finishes a drag over the chk column by flipping chk between "Y" and "N" on every row
        /// from the start row to the end row, except the start row. The highlight follows each
        /// flip. For example, a drag from 5 up to 2 flips rows 2, 3 and 4, and a drag from 2 down
        /// to 5 flips rows 3, 4 and 5. Pressing and releasing on the same row flips nothing here.
        /// </summary>
        private void dw_list_MouseUp(object sender, MouseEventArgs e) {
            this.dw_list.AcceptText();

            int li_endRow = 0;

            if (this.dw_list.ObjectUnderMouse.Gob.Name == "chk") {
                li_endRow = this.dw_list.ObjectUnderMouse.RowNumber;
            } else {
                this.ii_dragStartRow = 0;
                return;
            }

            // Either end outside 1..RowCount, including the 0 set when the drag did not start on
            // chk, ends the drag with no change.
            if (this.ii_dragStartRow < 1 || ii_dragStartRow > this.dw_list.RowCount) {
                return;
            }
            if (li_endRow < 1 || li_endRow > this.dw_list.RowCount) {
                return;
            }

            if (this.ii_dragStartRow > li_endRow) {
                for (int i = li_endRow; i < this.ii_dragStartRow + 1; i++) {
                    if (i != this.ii_dragStartRow) {
                        if (this.dw_list.GetItemString(i, "chk") == "N") {
                            this.dw_list.SetItemString(i, "chk", "Y");
                            this.dw_list.SelectRow(i, true);
                        } else {
                            this.dw_list.SetItemString(i, "chk", "N");
                            this.dw_list.SelectRow(i, false);
                        }
                    }
                }
            } else {
                for (int i = this.ii_dragStartRow; i < li_endRow + 1; i++) {
                    if (i != this.ii_dragStartRow) {
                        if (this.dw_list.GetItemString(i, "chk") == "N") {
                            this.dw_list.SetItemString(i, "chk", "Y");
                            this.dw_list.SelectRow(i, true);
                        } else {
                            this.dw_list.SetItemString(i, "chk", "N");
                            this.dw_list.SelectRow(i, false);
                        }
                    }
                }
            }
        }

        private void labelClosePrint_Click(object sender, EventArgs e) {
            this.panel1.Visible = false;
        }

        /// <summary>
        /// Opens the print dialog for dw_print. Any exception is reported as a printer power or
        /// cable problem. The print panel is hidden in both cases.
        /// </summary>
        private void labelPrintPreview_Click(object sender, EventArgs e) {
            try {
                this.dw_print.PrintDialog();
            } catch (Exception e1) {
                MessageBox.Show("프린터 전원 또는 케이블 연결에 문제가 있습니다.\r\n\r\n전원 또는 케이블 연결 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            this.panel1.Visible = false;
        }

        /// <summary>
        /// Writes every row's memo back to noteData by noteNo, starting at row 2, and then reloads
        /// the grid with readDw. A grid with fewer than two rows is left as it is.
        /// </summary>
        private void button4_Click(object sender, EventArgs e) {
            if (this.dw_list.RowCount < 2) {
                return;
            }

            string ls_sql = "";

            if (this.oleDbConnection1.State == ConnectionState.Closed) {
                this.oleDbConnection1.Open();
            }

            for (int i = 2; i < this.dw_list.RowCount + 1; i++) {
                ls_sql = " update ";
                ls_sql = ls_sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                ls_sql = ls_sql + "\tset ";
                ls_sql = ls_sql + "\t\tnoteMemo = ? ";
                ls_sql = ls_sql + "\twhere ";
                ls_sql = ls_sql + "\t\tnoteNo = ?";

                try {
                    this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);

                    // The memo is trimmed and passed through addSpaceInText before it is saved. A
                    // null memo makes Trim throw inside the try, so that row's error is shown and
                    // the loop goes on to the next row.
                    this.oleDbCommand1.Parameters.Add("noteMemo", addSpaceInText(this.dw_list.GetItemString(i, "notememo").Trim()));
                    this.oleDbCommand1.Parameters.Add("noteNo", this.dw_list.GetItemDouble(i, "noteno"));

                    this.oleDbCommand1.ExecuteNonQuery();
                } catch (Exception e1) {
                    string ls_message = e1.Message;
                    MessageBox.Show(e1.Message);
                }

                this.oleDbCommand1.Dispose();

            }

            this.oleDbConnection1.Close();

            readDw();
        }

        /// <summary>
        /// Looks up the account name for an account code and data type under the current note id.
        /// Values that are null are sent as DBNull.
        /// </summary>
        private string getSCodeName(int ai_year, string as_dataType, string as_sCode) {
            string ls_sql = "";
            string ls_scodeText = "";

            if (this.oleDbConnection1.State == ConnectionState.Closed) {
                this.oleDbConnection1.Open();
            }

            ls_sql = " select ";
            ls_sql = ls_sql + "\t\tlcode, mcode, scodeText ";
            ls_sql = ls_sql + "\tfrom ";
            ls_sql = ls_sql + "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql = ls_sql + "\twhere ";

            // Picks the code table year for the entry year: before 2010 uses '2009', 2010 and 2011
            // use '2010', and later years use '2012'. For example, 2011 gives '2010'.
            if (ai_year < 2010) {
                ls_sql = ls_sql + "\t\tc_year = '2009' and ";
            } else if (ai_year < 2012) {
                ls_sql = ls_sql + "\t\tc_year = '2010' and ";
            } else {
                ls_sql = ls_sql + "\t\tc_year = '2012' and ";
            }

            ls_sql = ls_sql + "\t\tscode = ?";
            ls_sql = ls_sql + "\t\tand type = ?";
            ls_sql = ls_sql + "\t\tand noteid = ?";

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.Add("scode", (object)as_sCode ?? DBNull.Value);
            this.oleDbCommand1.Parameters.Add("type", (object)as_dataType ?? DBNull.Value);
            this.oleDbCommand1.Parameters.Add("noteid", (object)FormZalveNixMain.is_password ?? DBNull.Value);

            OleDbDataReader oleDbDataReader1 = this.oleDbCommand1.ExecuteReader();

            // When several rows match, the last one read gives the name. When none match, the name
            // stays "".
            while (oleDbDataReader1.Read()) {
                ls_scodeText = oleDbDataReader1.GetString(2);
            }

            oleDbDataReader1.Close();
            this.oleDbCommand1.Dispose();

            // A name that is empty or only spaces comes back as "". The connection is closed on
            // both return paths.
            if (ls_scodeText.Trim() == "") {
                this.oleDbConnection1.Close();
                return "";
            }

            this.oleDbConnection1.Close();
            return ls_scodeText;
        }

        private void dw_list_EditChanged(object sender, EditChangedEventArgs e) {
        }

        private static string is_version = "10.1902";

        /// <summary>
        /// This field belongs to FormCashManager. The queries in this part of the class read
        /// FormZalveNixMain.is_password instead.
        /// </summary>
        public static string is_password = "";

        private static bool ib_offLine = false;
    }
}
