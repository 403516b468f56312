/*
 * Prints payment or receipt resolution forms for the checked cash-book rows and lets the user move
 * checked entries down within the same day. Printing first checks that rows are selected and a
 * single data type is chosen, confirms out-of-sequence proof numbers, and reads options from a
 * modal settings dialog. In group mode, checked rows are copied, sorted and merged into dw_group
 * by date and business code, and one form is printed per merged row. Otherwise one form is printed
 * per checked dw_list row and its printDate column is updated. Moving down swaps noteOrder values
 * in the database and in dw_list, then re-sorts.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace zalveNix
{
	public partial class FormCashManager : System.Windows.Forms.Form
	{
		#region 버튼 이벤트

        /// <summary>
        /// Runs a fixed sequence: validation, a proof-number sequence check, the settings dialog,
        /// optional grouping into dw_group, then a print loop in ascending or descending order, and
        /// finally readDw to reload the list.
        /// </summary>
        private void buttonPrintAll_Click(object sender, EventArgs e)
        {
            // Counts rows whose chk column is "Y"; DataWindow rows are 1-based, so the loop runs
            // from 1 to RowCount inclusive.
            int cc = 0;
            for (int i = 1; i < dw_list.RowCount + 1; i++)
            {
                if (dw_list.GetItemString(i, "chk") == "Y")
                {
                    cc++;
                }
            }

            if (cc == 0)
            {
                MessageBox.Show("아래의 현금 출납부 목록에서 출력하실 결의서의 [선택] 란을 체크해주십시오", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Index 0 of the type combo is the all-types choice, which is refused here; printing
            // needs income or expense only.
            if (comboBoxDataType.SelectedIndex == 0)
            {
                MessageBox.Show("좌측에 있는 유형이 [전체] 로 선택되어있는 것을 [수입] 또는 [지출] 만 설정후 프린트해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Checks that proof numbers run consecutively from row 2 onward. The first row that
            // parses seeds cd, and each later row must equal the previous value plus one as a
            // string. For example, 7, 8, 10 prompts at 10 because 9 was expected. A parse failure
            // while seeding ends the check without a prompt.
            int cd = 0;
            if (dw_list.RowCount > 0)
            {
                cd = -1;
                for (int j = 2; j < dw_list.RowCount + 1; j++)
                {
                    if (cd == -1)
                    {
                        try
                        {
                            cd = Convert.ToInt32(dw_list.GetItemString(j, "proofNo"));
                        }
                        catch(Exception f_e)
                        {
                            break;
                        }
                    }
                    else
                    {
                        cd++;
                        if (dw_list.GetItemString(j, "proofno") != cd.ToString())
                        {
                            // Any answer other than No leaves the check and continues printing; No
                            // abandons the whole print.
                            if (MessageBox.Show("출력하시려는 년/월의 증빙서 번호가 순차적이지 않음으로 확인되었습니다." + "\r\n\r\n" + "프린트를 계속 진행하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                            {
                                break;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                }
            }

            string ls_sql = "";
            // Builds today's date as yyyy/MM/dd with zero padding, for example month 3 and day 7
            // give "/03/07". It is written into printDate in the non-group loop.
            string printDateString = DateTime.Now.Year.ToString();
            if (DateTime.Now.Month < 10)
            {
                printDateString = printDateString + "/0" + DateTime.Now.Month.ToString();
            }
            else
            {
                printDateString = printDateString + "/" + DateTime.Now.Month.ToString();
            }
            if (DateTime.Now.Day < 10)
            {
                printDateString = printDateString + "/0" + DateTime.Now.Day.ToString();
            }
            else
            {
                printDateString = printDateString + "/" + DateTime.Now.Day.ToString();
            }

            // The settings dialog receives the datatype of the last list row and is modal;
            // checkPrint returning false cancels before anything is printed or updated.
            FormAutoPrintSetting f_setting = new FormAutoPrintSetting(dw_list.GetItemString(dw_list.RowCount, "datatype"));
            f_setting.ShowDialog();
            if (!f_setting.checkPrint())
            {
                return;
            }
            bool lb_pum = f_setting.checkPum();
            bool lb_stamp = f_setting.checkStamp();

            // Group mode merges vouchers of the same date and business code into one resolution;
            // otherwise each checked row prints separately.
            bool lb_group = f_setting.isGroup();
            int li_second = 0;
            long ll_income = 0;
            string ls_temp = "";
            int li_totalRow = 0, li_loopCount = 0, li_loopStart = 0, li_loopEnd = 0;
            FormPrint window_print;
            if (lb_group)
            {
                #region 동일한 사업에 대하여 여러 전표가 발생할 경우 하나의 결의서로 출력
                // Works on a copy so the rows can be deleted and re-sorted without disturbing
                // dw_list.
                dw_listCopy.Reset();
                dw_list.RowsCopy(1, dw_list.RowCount, Sybase.DataWindow.DataBuffer.Primary, dw_listCopy, 1, Sybase.DataWindow.DataBuffer.Primary);

                // The first row is dropped unless its memo is the carry-forward text, so only a
                // carry-forward entry survives in row 1.
                if (dw_listCopy.GetItemString(1, "noteMemo") != "전년도 이월금")
                {
                    dw_listCopy.DeleteRow(1);
                }

                if (dw_listCopy.RowCount == 0)
                {
                    MessageBox.Show("아래의 현금 출납부 목록에서 출력하실 결의서의 [선택] 란을 체크해주십시오", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                #region 체크된 것만 추려내기
                // Deletes unchecked rows; i is decremented after each delete because the following
                // row shifts into position i and must be examined too.
                for (int i = 1; i < dw_listCopy.RowCount + 1; i++)
                {
                    if (dw_listCopy.GetItemString(i, "chk") != "Y")
                    {
                        dw_listCopy.DeleteRow(i);
                        i--;
                    }
                }

                if (dw_listCopy.RowCount == 0)
                {
                    MessageBox.Show("아래의 현금 출납부 목록에서 출력하실 결의서의 [선택] 란을 체크해주십시오", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                #endregion 체크된 것만 추려내기
        
                // 날짜, 사업순 정렬 후 데이터윈도우로 이관
                dw_listCopy.SetSort("notedate a, scode a, noteorder a");
                // Sorting by date, business code and order puts rows that belong to one group next
                // to each other, which the merge loop below needs because it compares each row
                // only with the last group opened.
                dw_listCopy.Sort();
                string re_date = "";
                // The start values "" and "-999" make the first row with a business code open a
                // new group.
                string re_scode = "-999";
                
                dw_group.Reset();
                for (int i = 1; i < dw_listCopy.RowCount + 1; i++)
                {
                    // A row with a negative real amount gets its own dw_group row and is never
                    // merged. It copies only the amount columns that match its dataType ("2" means
                    // output, otherwise income).
                    if (dw_listCopy.GetItemDouble(i, "realoutput") < 0 || dw_listCopy.GetItemDouble(i, "realincome") < 0)
                    {
                        int li_rejectRow = dw_group.InsertRow(0);
                        dw_group.SetItemString(li_rejectRow, "notedate", dw_listCopy.GetItemString(i, "notedate"));
                        dw_group.SetItemString(li_rejectRow, "notedateshort", dw_listCopy.GetItemString(i, "notedateshort"));
                        dw_group.SetItemString(li_rejectRow, "notememo", dw_listCopy.GetItemString(i, "notememo"));
                        dw_group.SetItemString(li_rejectRow, "scode", dw_listCopy.GetItemString(i, "scode"));
                        dw_group.SetItemString(li_rejectRow, "scodetext", dw_listCopy.GetItemString(i, "scodetext"));
                        dw_group.SetItemString(li_rejectRow, "proofno", dw_listCopy.GetItemString(i, "proofno"));
                        dw_group.SetItemString(li_rejectRow, "printdate", dw_listCopy.GetItemString(i, "printdate"));
                        dw_group.SetItemString(li_rejectRow, "dataType", dw_listCopy.GetItemString(i, "dataType"));
                        if (dw_listCopy.GetItemString(i, "dataType") == "2")
                        {
                            dw_group.SetItemDouble(li_rejectRow, "output", dw_listCopy.GetItemDouble(i, "output"));
                            dw_group.SetItemDouble(li_rejectRow, "realoutput", dw_listCopy.GetItemDouble(i, "realoutput"));
                        }
                        else
                        {
                            dw_group.SetItemDouble(li_rejectRow, "income", dw_listCopy.GetItemDouble(i, "income"));
                            dw_group.SetItemDouble(li_rejectRow, "realincome", dw_listCopy.GetItemDouble(i, "realincome"));
                        }
                    }
                    else
                    {
                        // A new group row opens when the business code is null, or when the date
                        // or code differs from the last group's. Rows with a null code therefore
                        // never merge.
                        if (dw_listCopy.IsItemNull(i, "scode") || re_date != dw_listCopy.GetItemString(i, "notedate") || re_scode != dw_listCopy.GetItemString(i, "scode"))
                        {
                            li_second = dw_group.InsertRow(0);
                            if (!dw_listCopy.IsItemNull(i, "notedate"))
                            {
                                dw_group.SetItemString(li_second, "notedate", dw_listCopy.GetItemString(i, "notedate"));
                            }
                            if (!dw_listCopy.IsItemNull(i, "notedateshort"))
                            {
                                dw_group.SetItemString(li_second, "notedateshort", dw_listCopy.GetItemString(i, "notedateshort"));
                            }
                            if (!dw_listCopy.IsItemNull(i, "scode"))
                            {
                                dw_group.SetItemString(li_second, "scode", dw_listCopy.GetItemString(i, "scode"));
                            }
                            if (!dw_listCopy.IsItemNull(i, "scodetext"))
                            {
                                dw_group.SetItemString(li_second, "scodetext", dw_listCopy.GetItemString(i, "scodetext"));
                            }
                            if (!dw_listCopy.IsItemNull(i, "proofno"))
                            {
                                dw_group.SetItemString(li_second, "proofno", dw_listCopy.GetItemString(i, "proofno"));
                            }
                            if (!dw_listCopy.IsItemNull(i, "printdate"))
                            {
                                dw_group.SetItemString(li_second, "printdate", dw_listCopy.GetItemString(i, "printdate"));
                            }
                            if (!dw_listCopy.IsItemNull(i, "dataType"))
                            {
                                dw_group.SetItemString(li_second, "dataType", dw_listCopy.GetItemString(i, "dataType"));
                            }

                            // Builds the group memo as "[proofno] memo (amount)". When
                            // isEnterToSpace is set, line breaks inside the memo become spaces.
                            if (dw_listCopy.GetItemString(i, "dataType") == "2")
                            {
                                // Convert.ToInt32 rounds the double to the nearest integer. The
                                // output column is stored from this rounded value, while the
                                // income branch below stores the raw double.
                                ll_income = Convert.ToInt32(dw_listCopy.GetItemDouble(i, "output"));
                                dw_group.SetItemDouble(li_second, "output", (double)ll_income);
                                // Format "n" adds group separators and two decimals, and removing
                                // the last three characters drops the decimal part. For example,
                                // 1234567 becomes "1,234,567.00" and then "1,234,567".
                                ls_temp = ll_income.ToString("n");
                                ls_temp = ls_temp.Substring(0, ls_temp.Length - 3);

                                if (f_setting.isEnterToSpace())
                                {
                                    dw_group.SetItemString(li_second, "notememo", "[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo").Replace("\r\n", " ") + " (" + ls_temp + ")");
                                }
                                else
                                {
                                    dw_group.SetItemString(li_second, "notememo", "[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo") + " (" + ls_temp + ")");
                                }
                            }
                            else
                            {
                                ll_income = Convert.ToInt32(dw_listCopy.GetItemDouble(i, "income"));
                                dw_group.SetItemDouble(li_second, "income", dw_listCopy.GetItemDouble(i, "income"));
                                ls_temp = ll_income.ToString("n");
                                ls_temp = ls_temp.Substring(0, ls_temp.Length - 3);

                                if (f_setting.isEnterToSpace())
                                {
                                    dw_group.SetItemString(li_second, "notememo", "[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo").Replace("\r\n", " ") + " (" + ls_temp + ")");
                                }
                                else
                                {
                                    dw_group.SetItemString(li_second, "notememo", "[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo") + " (" + ls_temp + ")");
                                }
                            }

                            // A null date or code is remembered as "0" so the next row is compared
                            // against a defined string.
                            if (!dw_listCopy.IsItemNull(i, "notedate"))
                            {
                                re_date = dw_listCopy.GetItemString(i, "notedate");
                            }
                            else
                            {
                                re_date = "0";
                            }
                            if (!dw_listCopy.IsItemNull(i, "scode"))
                            {
                                re_scode = dw_listCopy.GetItemString(i, "scode");
                            }
                            else
                            {
                                re_scode = "0";
                            }
                        }
                        else
                        {
                            // Joins the merged row's proof number to the group's list with a
                            // space, for example "12" becomes "12 13".
                            dw_group.SetItemString(li_second, "proofno", dw_group.GetItemString(li_second, "proofno") + " " + dw_listCopy.GetItemString(i, "proofno"));
                            if (dw_listCopy.GetItemString(i, "dataType") == "2")
                            {
                                ll_income = Convert.ToInt32(dw_listCopy.GetItemDouble(i, "output"));
                                // Adds this row's amount to the group total; the memo line shows
                                // only this row's own rounded amount.
                                dw_group.SetItemDouble(li_second, "output", dw_group.GetItemDouble(li_second, "output") + dw_listCopy.GetItemDouble(i, "output"));
                                ls_temp = ll_income.ToString("n");
                                ls_temp = ls_temp.Substring(0, ls_temp.Length - 3);
                                if (f_setting.isEnterToSpace())
                                {
                                    dw_group.SetItemString(li_second, "notememo", dw_group.GetItemString(li_second, "notememo") + "\r\n[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo").Replace("\r\n", " ") + " (" + ls_temp + ")");
                                }
                                else
                                {
                                    dw_group.SetItemString(li_second, "notememo", dw_group.GetItemString(li_second, "notememo") + "\r\n[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo") + " (" + ls_temp + ")");
                                }
                            }
                            else
                            {
                                ll_income = Convert.ToInt32(dw_listCopy.GetItemDouble(i, "income"));
                                dw_group.SetItemDouble(li_second, "income", dw_group.GetItemDouble(li_second, "income") + dw_listCopy.GetItemDouble(i, "income"));
                                ls_temp = ll_income.ToString("n");
                                ls_temp = ls_temp.Substring(0, ls_temp.Length - 3);
                                if (f_setting.isEnterToSpace())
                                {
                                    // With fewer than 36 copied rows, every merged income entry
                                    // starts on a new memo line. With more, rows at even positions
                                    // start a new line and rows at odd positions are appended
                                    // after a comma, so the memo takes fewer lines.
                                    if (dw_listCopy.RowCount < 36)
                                    {
                                        dw_group.SetItemString(li_second, "notememo", dw_group.GetItemString(li_second, "notememo") + "\r\n[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo").Replace("\r\n", " ") + " (" + ls_temp + ")");
                                    }
                                    else if (i % 2 == 0)
                                    {
                                        dw_group.SetItemString(li_second, "notememo", dw_group.GetItemString(li_second, "notememo") + "\r\n[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo").Replace("\r\n", " ") + " (" + ls_temp + ")");
                                    }
                                    else
                                    {
                                        dw_group.SetItemString(li_second, "notememo", dw_group.GetItemString(li_second, "notememo") + ", [" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo").Replace("\r\n", " ") + " (" + ls_temp + ")");
                                    }
                                }
                                else
                                {
                                    if (dw_listCopy.RowCount < 36)
                                    {
                                        dw_group.SetItemString(li_second, "notememo", dw_group.GetItemString(li_second, "notememo") + "\r\n[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo") + " (" + ls_temp + ")");
                                    }
                                    else if (i % 2 == 0)
                                    {
                                        dw_group.SetItemString(li_second, "notememo", dw_group.GetItemString(li_second, "notememo") + "\r\n[" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo") + " (" + ls_temp + ")");
                                    }
                                    else
                                    {
                                        dw_group.SetItemString(li_second, "notememo", dw_group.GetItemString(li_second, "notememo") + ", [" + dw_listCopy.GetItemString(i, "proofno") + "] " + dw_listCopy.GetItemString(i, "notememo") + " (" + ls_temp + ")");
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion 동일한 사업에 대하여 여러 전표가 발생할 경우 하나의 결의서로 출력
            }

            // The database connection is opened here only if it is closed; the non-group loop
            // below needs it for its printDate updates.
            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            if (lb_group)
            {
                // Holds an empty FormPrint so window_print is assigned even when a row's dataType
                // matches neither "1" nor "2".
                window_print = new FormPrint();

                li_loopStart = 1;
                li_loopEnd = dw_group.RowCount;
                li_loopCount = 1;
                ll_income = 0;
                li_second = 0;

                // Descending order starts at the last row and steps by -1; the loop below ends by
                // iteration count, not by comparing against li_loopEnd.
                if (f_setting.isPrintOrderDesc())
                {
                    li_loopStart = li_loopEnd;
                    li_loopEnd = 1;
                    li_loopCount *= -1;
                }

                li_second = li_loopStart;
                while (true)
                {
                    // li_totalRow counts iterations, so exactly RowCount rows are visited in
                    // either direction. With 3 rows, the values 1 to 3 print and 4 breaks.
                    li_totalRow++;
                    if (li_totalRow == dw_group.RowCount + 1)
                    {
                        break;
                    }

                    // ls_sql temporarily holds the row's printdate value, which is compared with
                    // the return-resolution marker text below.
                    ls_sql = dw_group.GetItemString(li_second, "printdate");

                    // The group memo carries a "[proofno] " prefix, so the carry-forward text is
                    // found with IndexOf instead of the exact comparison used in the non-group
                    // loop.
                    if (dw_group.GetItemString(li_second, "notememo").IndexOf("전년도 이월금") > -1)
                    {
                        // The year is the combo index plus 2005, and the rounded income is
                        // appended after it in the key string passed to FormPrint.
                        int selectedYear = comboBoxYear.SelectedIndex + 2005;
                        ll_income = Convert.ToInt32(dw_group.GetItemDouble(li_second, "income"));
                        window_print = new FormPrint("수입", "dw_printIncome", "전년도이월금" + selectedYear.ToString() + ll_income.ToString(), "수입 결의서 출력");
                    }
                    else
                    {
                        if (dw_group.GetItemString(li_second, "dataType") == "2")
                        {
                            // The group path passes date, memo, amount, proof numbers and business
                            // code directly, because the merged row has no single noteNo.
                            window_print = new FormPrint("지출", "dw_printOutput", "지출 결의서 출력", dw_group.GetItemString(li_second, "notedate"), dw_group.GetItemString(li_second, "notememo"), dw_group.GetItemDouble(li_second, "output"), dw_group.GetItemString(li_second, "proofno"), dw_group.GetItemString(li_second, "scode"));                            
                        }
                        else if (dw_group.GetItemString(li_second, "dataType") == "1")
                        {
                            window_print = new FormPrint("수입", "dw_printIncome", "수입 결의서 출력", dw_group.GetItemString(li_second, "notedate"), dw_group.GetItemString(li_second, "notememo"), dw_group.GetItemDouble(li_second, "income"), dw_group.GetItemString(li_second, "proofno"), dw_group.GetItemString(li_second, "scode"));                            
                        }

                        // Replaces the form chosen above with a return form when printdate holds
                        // the return marker or either real amount is negative; dataType "1"
                        // selects the income variant, any other value the expense variant.
                        if (ls_sql == "반납 결의서" || dw_group.GetItemDouble(li_second, "realoutput") < 0 || dw_group.GetItemDouble(li_second, "realincome") < 0)
                        {
                            if (dw_group.GetItemString(li_second, "dataType") == "1")
                            {
                                window_print = new FormPrint("수입반납", "dw_printIncomeReject", "반납 결의서 출력", dw_group.GetItemString(li_second, "notedate"), dw_group.GetItemString(li_second, "notememo"), dw_group.GetItemDouble(li_second, "income"), dw_group.GetItemString(li_second, "proofno"), dw_group.GetItemString(li_second, "scode"));
                            }
                            else
                            {
                                window_print = new FormPrint("지출반납", "dw_printOutputReject", "반납 결의서 출력", dw_group.GetItemString(li_second, "notedate"), dw_group.GetItemString(li_second, "notememo"), dw_group.GetItemDouble(li_second, "output"), dw_group.GetItemString(li_second, "proofno"), dw_group.GetItemString(li_second, "scode"));
                            }
                        }
                    }

                    try
                    {
                        // Preview shows each form modelessly for the user to print. Otherwise
                        // ib_auto is set and button1_Click is called directly, with pauses of 500
                        // ms before and 1000 ms after that block this handler.
                        if (f_setting.showPreview())
                        {
                            window_print.ib_auto = false;
                            window_print.setCheck(lb_pum, lb_stamp);
                            window_print.Show();
                        }
                        else
                        {
                            window_print.ib_auto = true;
                            window_print.setCheck(lb_pum, lb_stamp);
                            Thread.Sleep(500);
                            window_print.button1_Click(sender, e);
                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception e2)
                    {
		                // An exception is shown with the caption "chk1" and the loop moves on to
		                // the next row.
		                MessageBox.Show(e2.Message, "chk1");
                    }
                    li_second += li_loopCount;
                }
            }
            else
            {
                window_print = new FormPrint();

                li_loopStart = 1;
                li_loopEnd = dw_list.RowCount;
                li_loopCount = 1;
                ll_income = 0;
                li_second = 0;

                if (f_setting.isPrintOrderDesc())
                {
                    li_loopStart = li_loopEnd;
                    li_loopEnd = 1;
                    li_loopCount *= -1;
                }

                li_second = li_loopStart;
                while (true)
                {
                    li_totalRow++;
                    // Stops after RowCount iterations, counted the same way as in the group loop.
                    if (li_totalRow > dw_list.RowCount + 1 || li_totalRow == dw_list.RowCount + 1)
                    {
                        break;
                    }

                    // Unchecked rows still use up an iteration but are neither printed nor stamped
                    // with a print date.
                    if (dw_list.GetItemString(li_second, "chk") == "Y")
                    {
                        // As in the group loop, ls_sql briefly holds printdate before it is reused
                        // for the UPDATE text.
                        ls_sql = dw_list.GetItemString(li_second, "printdate");

                        if (dw_list.GetItemString(li_second, "notememo") == "전년도 이월금")
                        {
                            int selectedYear = comboBoxYear.SelectedIndex + 2005;
                            ll_income = Convert.ToInt32(dw_list.GetItemDouble(li_second, "realincome"));
                            window_print = new FormPrint("수입", "dw_printIncome", "전년도이월금" + selectedYear.ToString() + ll_income.ToString(), "수입 결의서 출력");
                        }
                        else
                        {
                            if (dw_list.GetItemString(li_second, "dataType") == "2")
                            {
                                // The non-group path passes only noteNo as a string, leaving
                                // FormPrint to fetch the row's details.
                                window_print = new FormPrint("지출", "dw_printOutput", dw_list.GetItemDouble(li_second, "noteNo").ToString(), "지출 결의서 출력");
                            }
                            else if (dw_list.GetItemString(li_second, "dataType") == "1")
                            {
                                window_print = new FormPrint("수입", "dw_printIncome", dw_list.GetItemDouble(li_second, "noteNo").ToString(), "수입 결의서 출력");
                            }

                            if (ls_sql == "반납 결의서" || dw_list.GetItemDouble(li_second, "realoutput") < 0 || dw_list.GetItemDouble(li_second, "realincome") < 0)
                            {
                                if (dw_list.GetItemString(li_second, "dataType") == "1")
                                {
                                    window_print = new FormPrint("수입반납", "dw_printIncomeReject", dw_list.GetItemDouble(li_second, "noteNo").ToString(), "반납 결의서 출력");
                                }
                                else
                                {
                                    window_print = new FormPrint("지출반납", "dw_printOutputReject", dw_list.GetItemDouble(li_second, "noteNo").ToString(), "반납 결의서 출력");
                                }
                            }
                        }
                        // Only this path forwards the line-break option to FormPrint; the group
                        // path applied it while building the memo.
                        window_print.setEnterToSpace(f_setting.isEnterToSpace());

                        // Print errors are swallowed here, so the printDate update below still
                        // runs for a row whose print threw.
                        try
                        {
                            if (f_setting.showPreview())
                            {
                                window_print.ib_auto = false;
                                window_print.setCheck(lb_pum, lb_stamp);
                                window_print.Show();
                            }
                            else
                            {
                                window_print.ib_auto = true;
                                window_print.setCheck(lb_pum, lb_stamp);
                                window_print.button1_Click(sender, e);
                                Thread.Sleep(1000);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        #region 인쇄한 날짜(printDate) UPDATE 구문
                        // Stamps today's date into printDate for this noteNo. The table name gets
                        // FormZalveNixMain.is_postfix appended, and the OleDb placeholders are
                        // bound by position.
                        ls_sql = " update ";
                        ls_sql = ls_sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql += "\tset ";
                        ls_sql = ls_sql + "\t\tprintDate = ? ";
                        ls_sql += "\twhere ";
                        ls_sql = ls_sql + "\t\tnoteNo = " + dw_list.GetItemDouble(li_second, "noteno").ToString();
                        ls_sql = ls_sql + "\t\tand noteid = ?";
                        oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.AddWithValue("?", printDateString);
                        // Binds noteid to FormZalveNixMain.is_password, or to DBNull when that
                        // value is null.
                        oleDbCommand1.Parameters.AddWithValue("?", (object)FormZalveNixMain.is_password ?? DBNull.Value);
                        oleDbCommand1.ExecuteNonQuery();
                        oleDbCommand1.Dispose();
                        #endregion 인쇄한 날짜(printDate) UPDATE 구문
                    }
                    li_second += li_loopCount;
                }

                // Only the non-group path closes the connection after its updates.
                oleDbConnection1.Close();
            }

            // Reloads the list so the new print dates and order appear.
            this.readDw();         

        }

        /// <summary>
        /// Swaps noteOrder between each checked row and the row directly below it on the same day.
        /// Both database rows are updated, dw_list is re-sorted, and the view scrolls back to a
        /// recorded noteno.
        /// </summary>
        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            // Refuses to continue unless at least one row is checked, before any connection or
            // redraw change happens.
            bool selectedItem = false;
            for (int i = 1; i < dw_list.RowCount + 1; i++)
            {
                if (dw_list.GetItemString(i, "chk") == "Y")
                {
                    selectedItem = true;
                }
            }
            if (!selectedItem)
            {
                MessageBox.Show("목록에서 아래로 이동하실 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            int selectedRow = 0;
            string ls_sql = "";
            int targetOrder = 0;
            int targetRow = 0;
            // Turns redraw off during the swaps and re-sorts; it is turned back on at the end.
            dw_list.SetRedrawOff();

            // The scan runs bottom-up. A checked row i-1 is swapped with the row below it only
            // when both share the same notedateshort, so entries never move across days. The
            // list is re-sorted after each swap.
            for (int i = dw_list.RowCount; i > 1; i--)
            {
                if (dw_list.GetItemString(i - 1, "chk") == "Y")
                {
                    // Records the noteno of row i at the first checked row the scan finds, which
                    // is the bottom-most one; the view scrolls to it afterwards.
                    if (selectedRow == 0)
                    {
                        selectedRow = Convert.ToInt32(dw_list.GetItemDouble(i, "noteno"));
                    }

                    if (dw_list.GetItemString(i, "notedateshort") == dw_list.GetItemString(i - 1, "notedateshort"))
                    {
                        targetRow = i - 1;
                        // If both rows share the same order value, the checked one is lowered by
                        // one so the swap still changes the sort. For example, 5 and 5 give row i
                        // the value 4 and row i-1 the value 5. With 3 and 4 the values simply
                        // swap.
                        int selectedOrder = Convert.ToInt32(dw_list.GetItemDouble(targetRow, "noteOrder"));
                        targetOrder = Convert.ToInt32(dw_list.GetItemDouble(i, "noteOrder"));
                        
                        if (targetOrder == selectedOrder)
                        {
                            selectedOrder--;
                        }

                        // Writes the checked row's order value onto row i's noteNo, and the next
                        // statement writes row i's old value onto the checked row. The values are
                        // concatenated into the SQL text.
                        ls_sql = " update ";
                        ls_sql = ls_sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql += "\tset ";
                        ls_sql = ls_sql + "\t\tnoteOrder = " + selectedOrder.ToString();
                        ls_sql += " where ";
                        ls_sql = ls_sql + "\t\tnoteNo = " + dw_list.GetItemDouble(i, "noteNo").ToString();
                        oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.ExecuteNonQuery();
                        oleDbCommand1.Dispose();

                        ls_sql = " update ";
                        ls_sql = ls_sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
                        ls_sql += "\tset ";
                        ls_sql = ls_sql + "\t\tnoteOrder = " + targetOrder.ToString();
                        ls_sql += " where ";
                        ls_sql = ls_sql + "\t\tnoteNo = " + dw_list.GetItemDouble(targetRow, "noteNo").ToString();
                        oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.ExecuteNonQuery();
                        oleDbCommand1.Dispose();

                        // Mirrors the two database updates in dw_list so the sort below reflects
                        // them without a reload.
                        dw_list.SetItemDouble(i, "noteOrder", selectedOrder);
                        dw_list.SetItemDouble(targetRow, "noteOrder", targetOrder);

                        if (dw_list.RowCount > 0)
                        {
                            // After the sort the checked entry sits at index i. The scan then
                            // continues with the pair at i-1 and i-2, so an entry is moved at most
                            // once per click.
                            dw_list.SetSort("notedateshort a, noteorder a");
                            dw_list.Sort();
                        }
                    }
                }
            }
            oleDbConnection1.Close();
            // Finds the recorded noteno after the re-sort and scrolls to it.
            int foundRow = dw_list.FindRow("noteno = " + selectedRow.ToString(), 1, dw_list.RowCount);
            dw_list.ScrollToRow(foundRow);
            // Turns redraw back on and repaints so the new order appears.
            dw_list.SetRedrawOn();
            dw_list.Invalidate(false);
            dw_list.Refresh();
        }
        #endregion 버튼 이벤트
	} // end of class
} // end of namespace
