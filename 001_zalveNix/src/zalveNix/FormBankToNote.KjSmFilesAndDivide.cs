namespace zalveNix
{
    using System;
    using System.Windows.Forms;
    using Sybase.DataWindow;
    using System.IO;


    /// <summary>
    /// Summary description for FormBankToNote.
    /// </summary>
    public partial class FormBankToNote : Form
    {
        #region FormBankToNote_News

        /// <summary>
        /// Fills the form inside the page's contentframe and submits it, then reads the result
        /// table. It returns -1 if the form page does not load, -2 if the reply page does not load,
        /// 0 if no table with rows is found, and otherwise the number of rows appended to dw_bank.
        /// </summary>
        public int GatherKJ(string strbankno, string strpwd, string strreg, int ninq, int ndat)
        {
            Object obj = null;
            // All optional Navigate arguments are passed as the same null reference.
            axWebBrowser1.Navigate("https://www.kjbank.com/banking/quick_start.jsp?next_open_page=qck2_110_01", ref obj, ref obj, ref obj, ref obj);

            bool isLoaded = false;
            // The wait passes 1000 to the helper here and 10000 for the reply page below.
            isLoaded = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document, "contentframe", "qck2_110_01.jsp", 1000);


            if (!isLoaded)
            {
                ib_retrieve = false;
                listBoxStatus.Items.Add("통장 가져오기 중단 (은행 접속 문제)");
                listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
                System.Windows.Forms.MessageBox.Show(is_bankName + " 통장의 은행 사이트 접속에 문제가 있습니다.", "알림", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return -1;
            }

            // The input boxes live inside the frame, so later lookups use the frame document
            // rather than the top-level one.
            mshtml.IHTMLDocument2 doc = Htmlhandle.GetFrame("contentframe", (mshtml.IHTMLDocument2)axWebBrowser1.Document);

            listBoxStatus.Items.Add("통장 계좌정보 설정");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
            // strreg must hold at least 13 characters, or Substring throws
            // ArgumentOutOfRangeException. "1234561234567" gives "123456" and "1234567", and any
            // characters beyond the 13th are ignored.
            String str_jumin1 = strreg.Substring(0, 6);
            String str_jumin2 = strreg.Substring(6, 7);
            Htmlhandle.SetInputbox(doc, "jumin1", str_jumin1);
            Htmlhandle.SetInputbox(doc, "jumin2", str_jumin2);

            // strbankno is cut 3/3/6 and needs at least 12 characters. "123456789012" gives "123",
            // "456" and "789012".
            String str_bank1 = strbankno.Substring(0, 3);
            String str_bank2 = strbankno.Substring(3, 3);
            String str_bank3 = strbankno.Substring(6, 6);

            mshtml.HTMLInputElement input1 = Htmlhandle.GetInputByid(doc, "geja1");
            input1.value = str_bank1;
            mshtml.HTMLInputElement input2 = Htmlhandle.GetInputByid(doc, "geja2");
            input2.value = str_bank2;
            mshtml.HTMLInputElement input3 = Htmlhandle.GetInputByid(doc, "geja3");
            input3.value = str_bank3;


            mshtml.HTMLInputElement input = Htmlhandle.GetInputByid(doc, "pw_tong");
            input.value = strpwd;

            //기간조항
            if (ndat == 0)
            {
                // ndat picks the argument for the page's own before_day script: 0→0, 1→7, 2→31,
                // 3→91. Any other ndat runs no script, so the range the page already shows is
                // submitted.
                doc.parentWindow.execScript("javascript:before_day(0);", "javascript");
            }
            else if (ndat == 1)
            {
                doc.parentWindow.execScript("javascript:before_day(7);", "javascript");
            }
            else if (ndat == 2)
            {
                doc.parentWindow.execScript("javascript:before_day(31);", "javascript");
            }
            else if (ndat == 3)
            {
                doc.parentWindow.execScript("javascript:before_day(91);", "javascript");
            }


            listBoxStatus.Items.Add("통장 거래내역 가져오기 시작");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            // The click submits the form, and the next wait watches the same frame for the reply
            // page.
            Htmlhandle.ClickButton(doc, "rtn_btn");

            listBoxStatus.Items.Add("통장 거래내역 가져오는 중");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;


            isLoaded = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document, "contentframe", "BusinessReply.do", 10000);
            if (!isLoaded)
            {
                ib_retrieve = false;
                listBoxStatus.Items.Add("통장 가져오기 중단 (계좌 정보 문제)");
                listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
                System.Windows.Forms.MessageBox.Show(is_bankName + " 통장에서 거래 내역을 가져오는데 문제가 있습니다.", "알림", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return -2;
            }
            // The table is found by the text of its date header cell, and the helper is given 100
            // as its extra argument.
            mshtml.IHTMLTable table = Htmlhandle.GetTable(">거래일시</td>", 100, Htmlhandle.GetFrame("contentframe", (mshtml.IHTMLDocument2)axWebBrowser1.Document));

            // This return leaves ib_retrieve false and shows a message, so a missing table and an
            // empty table are reported as no new data rather than as errors.
            if (table == null || table.rows.length < 1)
            {
                ib_retrieve = false;
                this.listBoxStatus.Items.Add("통장 가져오기 완료 (새로 생성된 자료 없음)");
                this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
                System.Windows.Forms.MessageBox.Show(is_bankName + " 통장에 새로 생성된 자료가 없습니다.", "알림", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return 0;
            }

            string strMemo = null;
            string str = "";
            int li_rcnt = 0;
            int ll_row = 0;


            listBoxStatus.Items.Add("통장 거래내역 분석중");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
            ib_retrieve = true;


            // i runs from 2 through rows.length inclusive. With 5 rows the helper is asked for
            // rows 2 to 5, and row 1 is never read as data.
            for (int i = 2; i <= table.rows.length; i++)
            {
                // InsertRow(0) appends at the end, so rows keep the page's order. datano is set to
                // the row's own number.
                ll_row = dw_bank.InsertRow(0);
                dw_bank.SetItemDouble(ll_row, "datano", ll_row);
                li_rcnt++;
                strMemo = null;
                mshtml.HTMLTableCellClass cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 1);
                // Separators are stripped, so a value shaped like 1111.22.33 or 1111-22-33 becomes
                // 11112233. The same text fills both date columns.
                dw_bank.SetItemString(ll_row, "noteDate", cell.innerText.ToString().Replace(".", "").Replace("-", "").Replace("/", ""));
                dw_bank.SetItemString(ll_row, "o_bankdate", cell.innerText.ToString().Replace(".", "").Replace("-", "").Replace("/", ""));
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 3);
                // str holds columns 3 and 4 with a closing ")" and is placed in front of strMemo
                // when the memo is stored.
                str = cell.innerText + " ";
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 4);
                str = str + " " + cell.innerText + ")";
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 5);
                // The memo text is built from the type, amount and balance columns, and is
                // stored in the DataWindow together with the amount and type.
                strMemo = strMemo + " 구분 : " + cell.innerText;
                // A type cell containing the literal tested here gives datatype "1", and anything
                // else gives "2".
                dw_bank.SetItemString(ll_row, "datatype", cell.innerText.Contains("입금") ? "1" : "2");
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 6);
                strMemo = strMemo + "거래금액 : " + cell.innerText;
                try
                {
                    // "1,234,500원" becomes "1234500" and then 1234500. Text that does not parse,
                    // or exceeds the int range, is swallowed, leaving both money columns of this
                    // row unset.
                    int li_amount = Convert.ToInt32(cell.innerText.Replace(",", "").Replace(" ", "").Replace("원", ""));
                    dw_bank.SetItemDouble(ll_row, "noteMoney", li_amount);
                    dw_bank.SetItemDouble(ll_row, "o_bankmoney", li_amount);
                }
                catch (Exception) { }
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 7);
                strMemo = strMemo + " 통장잔액 : " + cell.innerText;
                // strMemo began as null; C# string concatenation treats null as empty, so the memo
                // starts with " 구분 : ".
                dw_bank.SetItemString(ll_row, "notememo", str + strMemo);
                dw_bank.SetItemString(ll_row, "o_bankmemo", str + strMemo);
            }
            return li_rcnt;
        }
        #endregion

        #region FormBankToNote_SM

        /// <summary>
        /// Takes its date range from dateTimePickerFrom and dateTimePickerTo rather than from ndat.
        /// It fetches the list as HTML through HTTPCApp and saves it as data.htm in the start-up
        /// folder. It then opens that file in a hidden browser and parses the table. It returns 0
        /// when no table is found, and otherwise the number of rows inserted.
        /// </summary>
        public int GatherSM(
                string strbankno, string strpwd, string strreg,
                int ninq, int ndat
            )
        {
            string ls_path = Application.StartupPath;
            ib_ieLoaded = true;

            Int32 li_Year = dateTimePickerFrom.Value.Year;
            Int32 li_Month = dateTimePickerFrom.Value.Month;
            Int32 li_Day = dateTimePickerFrom.Value.Day;
            Int32 li_Year2 = dateTimePickerTo.Value.Year;
            Int32 li_Month2 = dateTimePickerTo.Value.Month;
            Int32 li_Day2 = dateTimePickerTo.Value.Day;
            String ls_To_year = li_Year2.ToString();
            String ls_To_day = li_Day2.ToString();
            // Day and month parts are left-padded to two digits, so month 3 becomes "03" while
            // year stays as is.
            if (ls_To_day.Length == 1) { ls_To_day = "0" + li_Day2.ToString(); }

            String ls_To_month = li_Month2.ToString();
            if (ls_To_month.Length == 1) { ls_To_month = "0" + li_Month2.ToString(); }

            String ls_From_year = li_Year.ToString();

            String ls_From_day = li_Day.ToString();
            if (ls_From_day.Length == 1) { ls_From_day = "0" + li_Day.ToString(); }

            String ls_From_month = li_Month.ToString();
            if (ls_From_month.Length == 1) { ls_From_month = "0" + li_Month.ToString(); }


            listBoxStatus.Items.Add("통장 계좌정보 설정");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            // go stays open until a return path calls go.Close(), and each return below closes it
            // together with the browser.
            HTTPCApp.HTTPCAppClass go = new HTTPCApp.HTTPCAppClass();

            go.SetTitle("장부도우미");
            go.SetMsg("새마을금고 거래 내역을 가져오는 중입니다");

            // The date parts are passed as separate year, month and day strings, followed by two
            // empty trailing arguments.
            String ret = go.GetTradeList("KFCC", strbankno, strpwd, strreg, ls_From_year, ls_From_month, ls_From_day, ls_To_year, ls_To_month, ls_To_day, "", "");

            listBoxStatus.Items.Add("통장 거래내역 가져오기 시작");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            System.Text.StringBuilder mystring = new System.Text.StringBuilder();
            mystring.Append(ret);

            listBoxStatus.Items.Add("통장 거래내역 분석중");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            // FileMode.Create overwrites any earlier data.htm. Encoding.Unicode writes UTF-16 with
            // a byte-order mark.
            FileStream aFile = new FileStream(ls_path + "\\data.htm", FileMode.Create, FileAccess.Write);
            StreamWriter strm = new StreamWriter(aFile, System.Text.Encoding.Unicode);
            String sttr = mystring.ToString();
            strm.Write(sttr);
            strm.Close();
            aFile.Close();


            // The page is given a fixed WaitFor(1000) instead of a load check before the table
            // search.
            Htmlhandle.CreateIE(ls_path + "\\data.htm");

            Htmlhandle.IE.Visible = false;
            Htmlhandle.WaitFor(1000);

            mshtml.IHTMLTable table = Htmlhandle.GetTable(">거래일자</td>", 500, Htmlhandle.IEDoc);
            listBoxStatus.Items.Add("통장 거래내역 가져오는 중");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;




            // Unlike GatherKJ, this no-data path shows no message box, but it still closes the
            // browser and the HTTPCApp object.
            if (table == null || table.rows.length < 1)
            {
                ib_retrieve = false;
                this.listBoxStatus.Items.Add("통장 가져오기 완료 (새로 생성된 자료 없음)");
                this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
                Htmlhandle.CloseBrowser("data.htm");
                go.Close();
                return 0;
            }


            string strMemo = "";
            string bank_note = "";
            int li_money = 0;
            int ll_Row = 0;
            int li_rcnt = 0;

            listBoxStatus.Items.Add("통장 거래내역 분석중");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
            ib_retrieve = true;

            // Starting at i = 3 skips the first two table rows.
            for (int i = 3; i <= table.rows.length; i++)
            {
                // InsertRow(1) inserts before row 1, so each new row goes on top and dw_bank ends
                // up holding the table in reverse order.
                ll_Row = dw_bank.InsertRow(1);
                dw_bank.SetItemDouble(ll_Row, "datano", ll_Row);
                li_rcnt++;
                mshtml.HTMLTableCellClass cell = null;
                //거래일자
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 1);
                // The first 10 characters are kept before separators are stripped. Cell text
                // shorter than 10 characters throws ArgumentOutOfRangeException, which no catch in
                // this method handles.
                dw_bank.SetItemString(ll_Row, "noteDate", cell.innerText.ToString().Substring(0, 10).Replace(".", "").Replace("/", "").Replace("-", ""));
                dw_bank.SetItemString(ll_Row, "o_bankdate", cell.innerText.ToString().Substring(0, 10).Replace(".", "").Replace("/", "").Replace("-", ""));
                //거래시간
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 2);
                //적요
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 3);
                bank_note = cell.innerText;

                //출금금액
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 4);
                // The withdrawal column is read first and any non-zero value, including a negative
                // one, sets datatype "2". Parse failures count as 0.
                try
                {
                    strMemo = cell.innerText.Replace(",", "");
                    strMemo = strMemo.Replace(" ", "");
                    strMemo = strMemo.Replace("원", "");
                    li_money = System.Convert.ToInt32(strMemo);
                }
                catch (Exception) { li_money = 0; }
                if (li_money != 0)
                {
                    dw_bank.SetItemDouble(ll_Row, "noteMoney", System.Convert.ToInt32(strMemo));
                    dw_bank.SetItemString(ll_Row, "datatype", "2");
                    dw_bank.SetItemDouble(ll_Row, "o_bankmoney", System.Convert.ToInt32(strMemo));
                }
                //입금
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 5);
                // The deposit column is read second and needs a value above 0. When both columns
                // hold amounts, the deposit overwrites, so withdrawal 500 with deposit 300 ends as
                // noteMoney 300 and datatype "1". A row with neither leaves noteMoney and datatype
                // unset.
                try
                {
                    strMemo = cell.innerText.Replace(",", "");
                    strMemo = strMemo.Replace(" ", "");
                    strMemo = strMemo.Replace("원", "");
                    li_money = System.Convert.ToInt32(strMemo);
                }
                catch (Exception) { li_money = 0; }
                if (li_money > 0)
                {
                    dw_bank.SetItemDouble(ll_Row, "noteMoney", System.Convert.ToInt32(strMemo));
                    dw_bank.SetItemString(ll_Row, "datatype", "1");
                    dw_bank.SetItemDouble(ll_Row, "o_bankmoney", System.Convert.ToInt32(strMemo));
                }

                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 6);
                // Balance goes only to bankremain. Only the blank case becomes 0; unparsable text
                // stops the write through the catch.
                try
                {
                    strMemo = cell.innerText.Replace(",", "");
                    strMemo = strMemo.Replace(" ", "");
                    strMemo = strMemo.Replace("원", "");
                    // An empty balance cell is read as "0"; a balance that does not parse is not
                    // stored.
                    if (strMemo.Trim() == "")
                    {
                        strMemo = "0";
                    }
                    dw_bank.SetItemDouble(ll_Row, "bankremain", System.Convert.ToInt32(strMemo));
                }
                catch (Exception) { strMemo = "0"; }
                cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 7);

                // Here the memo is only the column-3 description, not a composed string as in
                // GatherKJ.
                dw_bank.SetItemString(ll_Row, "notememo", bank_note);
                dw_bank.SetItemString(ll_Row, "o_bankmemo", bank_note);

            }

            // Unlike GatherKJ, which leaves ib_retrieve true after filling rows, this clears it
            // once the loop finishes.
            ib_retrieve = false;

            this.listBoxStatus.Items.Add("통장 가져오기 완료");
            this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            // li_rcnt is 0 here only when the table had one or two rows, since the loop starts at
            // row 3.
            if (li_rcnt == 0)
            {
                ib_retrieve = false;
                this.listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
                this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
            }

            Htmlhandle.CloseBrowser("data.htm");
            go.Close();
            return li_rcnt;
        }

        /// <summary>
        /// Passes the form's stored account, password and is_sn to GatherSM and shows a warning
        /// only for a negative result. The ninq and ndat values do not drive the range, because
        /// GatherSM reads the date pickers instead.
        /// </summary>
        private void startSM()
        {
            listBoxStatus.Items.Add(" ");
            listBoxStatus.Items.Add("은행 페이지 접속중");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            int ninq = 0;
            int ndat = 3;

            if (GatherSM(this.is_bankAccount, this.is_bankPassword, is_sn, ninq, ndat) < 0)
            {
                System.Windows.Forms.MessageBox.Show("새마을금고 계좌 정보를 가져오는데 문제가 있습니다.", "확인", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        #endregion


        #region FormBankToNote_SH_from_file

        /// <summary>
        /// Reads transactions from an XML file. Each R_RIBD1110_1 element's children carry their
        /// data in a "value" attribute, read by position: 0 date, 3 withdrawal, 4 deposit, 5 memo,
        /// 6 account. A load failure shows the exception message and returns 0.
        /// </summary>
        public int GatherSH_ByFile(string as_file)
        {

            listBoxStatus.Items.Add("통장 계좌정보 설정");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            listBoxStatus.Items.Add("통장에서 거래내역 가져오기 시작");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            listBoxStatus.Items.Add("통장에서 거래내역 가져오는 중");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

            try
            {
                doc.Load(as_file);
            }
            catch (Exception e)
            {
                ib_retrieve = false;
                System.Windows.Forms.MessageBox.Show(e.Message);
                ib_retrieve = false;
                this.listBoxStatus.Items.Add("통장 가져오기 완료");
                this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

                ib_retrieve = false;
                this.listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
                this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
                return 0;
            }

            // GetElementsByTagName matches at any depth below the root, not only direct children.
            System.Xml.XmlNodeList nodeList = doc.DocumentElement.GetElementsByTagName("R_RIBD1110_1");
            String strMemo = "";
            int li_money = 0;
            int li_outMoney = 0;
            int li_Row = 0;
            int li_rcnt = 0;
            String str_date = "";
            String str_money = "";
            String str_type = "";

            ib_retrieve = true;
            for (int i = 0; i < nodeList.Count; i++)
            {
                try
                {
                    // The row is appended and counted before its fields are read. If a field
                    // lookup throws, that row stays with only datano set, is still counted, and
                    // the loop stops at the break.
                    li_Row = dw_bank.InsertRow(0);
                    dw_bank.SetItemDouble(li_Row, "datano", li_Row);
                    li_rcnt++;
                    // A missing child or "value" attribute throws here, which the outer catch
                    // turns into a message and the end of the loop.
                    str_date = nodeList[i].ChildNodes.Item(0).Attributes["value"].Value;
                    strMemo = nodeList[i].ChildNodes.Item(5).Attributes["value"].Value;
                    String str_account = nodeList[i].ChildNodes.Item(6).Attributes["value"].Value;
                    try
                    {
                        li_money = Convert.ToInt32(nodeList[i].ChildNodes.Item(4).Attributes["value"].Value.Replace(",", ""));
                    }
                    catch (Exception) { li_money = 0; }

                    try
                    {
                        li_outMoney = Convert.ToInt32(nodeList[i].ChildNodes.Item(3).Attributes["value"].Value.Replace(",", ""));
                    }
                    catch (Exception) { li_outMoney = 0; }

                    // A non-zero withdrawal wins over the deposit. Withdrawal 20000 gives type 출금
                    // and amount 20000, while both zero gives type 입금 with amount 0.
                    str_type = "입금";
                    str_money = li_money.ToString();
                    if (li_outMoney != 0)
                    {
                        str_type = "출금";
                        str_money = li_outMoney.ToString();
                    }


                    // Spaces are removed too, so date text with a time part is joined into one
                    // digit string.
                    str_date = str_date.Replace("-", "").Replace("/", "").Replace(".", "").Replace(" ", "");
                    dw_bank.SetItemString(li_Row, "noteDate", str_date);
                    dw_bank.SetItemString(li_Row, "o_bankdate", str_date);
                    try
                    {
                        dw_bank.SetItemDouble(li_Row, "noteMoney", Convert.ToInt32(str_money));
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show(str_money);
                    }
                    if (str_type == "입금")
                    {
                        dw_bank.SetItemString(li_Row, "datatype", "1");
                    }
                    else
                    {
                        dw_bank.SetItemString(li_Row, "datatype", "2");
                    }
                    // Written outside the noteMoney try, so this conversion is not guarded by the
                    // message box above.
                    dw_bank.SetItemDouble(li_Row, "o_bankmoney", Convert.ToInt32(str_money));
                    dw_bank.SetItemString(li_Row, "notememo", strMemo);
                    dw_bank.SetItemString(li_Row, "o_bankmemo", strMemo);
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.Message);
                    break;
                }

            }
            // ib_retrieve ends false whether the loop finished or broke early.
            ib_retrieve = false;
            ib_retrieve = false;
            this.listBoxStatus.Items.Add("통장 가져오기 완료");
            this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            if (li_rcnt == 0)
            {
                ib_retrieve = false;
                this.listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
                this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
                System.Windows.Forms.MessageBox.Show(is_bankName + " 통장에 새로 생성된 자료가 없습니다.", "알림", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            return li_rcnt;
        }

        #endregion

        #region FormBankToNote_KB_from_file
        /// <summary>
        /// Opens a saved HTML export in a browser through Htmlhandle and reads its table in pairs
        /// of rows. One row holds date, withdrawal, deposit and balance, and the following row
        /// holds the memo. The return value counts memo rows, not inserted rows.
        /// </summary>
        public int GatherKB_ByFile(string as_file)
        {
            listBoxStatus.Items.Add("통장 계좌정보 설정");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            listBoxStatus.Items.Add("통장에서 거래내역 가져오기 시작");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            listBoxStatus.Items.Add("통장에서 거래내역 가져오는 중");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            Htmlhandle.CreateIE(as_file);
            // The load wait uses 10000, the same value as GatherKJ's reply-page wait.
            Htmlhandle.WaitTillLoaded(Htmlhandle.IEDoc, 10000);

            // The header is looked for first with an uppercase closing tag and 200. If that finds
            // no table with at least two rows, a second search uses a lowercase tag and 0.
            mshtml.IHTMLTable table = Htmlhandle.GetTable("거래일자</TH>", 200, Htmlhandle.IEDoc);

            if (table == null || table.rows.length < 2)
            {
                table = Htmlhandle.GetTable("거래일자</th>", 0, Htmlhandle.IEDoc);
                if (table == null || table.rows.length < 2)
                {
                    ib_retrieve = false;
                    this.listBoxStatus.Items.Add("통장 가져오기 완료 (새로 생성된 자료 없음)");
                    this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
                    Htmlhandle.CloseBrowser("국민은행");                    
                    return 0;
                }
            }


            int li_rowcnt = 0;
            string str = "";
            string strMemo = "";
            int li_money = 0;
            int ll_row = 0;

            listBoxStatus.Items.Add("통장 거래내역 분석중");
            listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
            // Row 2 is skipped and odd rows insert records, while even rows supply the memo of the
            // record just inserted. With 7 rows: row 3 inserts, 4 gives its memo, 5 inserts, 6
            // gives its memo, 7 inserts with no memo. That makes 3 rows in dw_bank but a return
            // value of 2.
            for (int i = 2; i <= table.rows.length; i++)
            {
                try
                {
                    if (i == 2) { continue; }
                    if (i % 2 == 0)
                    {
                        try
                        {
                            mshtml.HTMLTableCellClass cell1 = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 1);
                            try
                            {
                                str = cell1.innerText;
                            }
                            catch (Exception) { str = " "; }
                            if (str.Trim() == "") { str = " "; }
                            // Because each record is inserted at row 1, ll_row is 1 here, so the
                            // memo lands on the newest record. An empty or unreadable cell is
                            // stored as a single space.
                            dw_bank.SetItemString(ll_row, "notememo", str);
                            dw_bank.SetItemString(ll_row, "o_bankmemo", str);
                            li_rowcnt++;
                            continue;
                        }
                        catch (Exception) { continue; }
                    }

                    // Unlike the other gatherers, datano is not set on rows inserted here.
                    ll_row = dw_bank.InsertRow(1);
                    mshtml.HTMLTableCellClass cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 1);
                    dw_bank.SetItemString(ll_row, "noteDate", cell.innerText.ToString().Replace(".", "").Replace("-", "").Replace("/", ""));
                    dw_bank.SetItemString(ll_row, "o_bankdate", cell.innerText.ToString().Replace(".", "").Replace("-", "").Replace("/", ""));


                    // Column 4 sets datatype "2" and column 5 sets "1". Both need a value above 0,
                    // and column 5 is written second, so it overwrites when both hold amounts.
                    cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 4);
                    try
                    {
                        strMemo = cell.innerText.Replace(",", "");
                        strMemo = strMemo.Replace(" ", "");
                        strMemo = strMemo.Replace("원", "");
                    }
                    catch (Exception) { strMemo = "0"; }

                    try
                    {
                        li_money = Convert.ToInt32(strMemo);
                    }
                    catch (Exception) { li_money = 0; }

                    if (li_money > 0)
                    {
                        try
                        {
                            dw_bank.SetItemDouble(ll_row, "noteMoney", Convert.ToInt32(strMemo));
                            dw_bank.SetItemString(ll_row, "datatype", "2");
                            dw_bank.SetItemDouble(ll_row, "o_bankmoney", Convert.ToInt32(strMemo));
                        }
                        catch (Exception e)
                        {
                            System.Windows.Forms.MessageBox.Show(e.Message);
                        }
                    }

                    cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 5);

                    try
                    {
                        strMemo = cell.innerText.Replace(",", "");
                        strMemo = strMemo.Replace(" ", "");
                        strMemo = strMemo.Replace("원", "");
                    }
                    catch (Exception) { strMemo = "0"; }

                    try
                    {
                        li_money = Convert.ToInt32(strMemo);
                    }
                    catch (Exception) { li_money = 0; }
                    
                    if (li_money > 0)
                    {
                        dw_bank.SetItemDouble(ll_row, "noteMoney", Convert.ToInt32(strMemo));
                        dw_bank.SetItemString(ll_row, "datatype", "1");
                        dw_bank.SetItemDouble(ll_row, "o_bankmoney", Convert.ToInt32(strMemo));
                    }
                    cell = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)table, i, 6);

                    try
                    {
                        strMemo = cell.innerText.Replace(",", "");
                        strMemo = strMemo.Replace(" ", "");
                        strMemo = strMemo.Replace("원", "");
                        if (strMemo.Trim() == "")
                        {
                            strMemo = "0";
                        }
                    }
                    catch (Exception) { strMemo = "0"; }

                    // This conversion sits outside the inner try. Non-numeric balance text throws
                    // to the outer catch, which skips the rest of the row and moves on, leaving
                    // bankremain unset.
                    dw_bank.SetItemDouble(ll_row, "bankremain", Convert.ToInt32(strMemo));


                }
                catch (Exception)
                { }
            }

            ib_retrieve = false;
            this.listBoxStatus.Items.Add("통장 가져오기 완료");
            this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

            // li_rowcnt counts only memo rows, so a table whose data rows never reach an even
            // index reports no new data even when rows were inserted.
            if (li_rowcnt == 0)
            {
                ib_retrieve = false;
                this.listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
                this.listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
            }
            Htmlhandle.CloseBrowser("hdt.htm");
            return li_rowcnt;
        }
        #endregion

        /// <summary>
        /// Points both DataWindows at the same dw_banktonote object in zalvenix.pbl, which is
        /// expected in the application's start-up folder.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            String ls_path = Application.StartupPath;

            dw_list.LibraryList = ls_path + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_banktonote";
            dw_bank.LibraryList = ls_path + "\\zalvenix.pbl";
            dw_bank.DataWindowObject = "dw_banktonote";
        }


        private void dw_list_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Status 0 or 1 marks an original row that may be split, and any other status marks a
        /// piece produced by a split. Both loops run exactly once, from CurrentRow to below
        /// CurrentRow + 1, so only the current row is checked and split.
        /// </summary>
        private void buttonDivide_Click(object sender, EventArgs e)
        {
            if (dw_bank.RowCount == 0)
            {
                System.Windows.Forms.MessageBox.Show("자료가 없습니다.\r\n\r\n[엑셀 파일 읽기] 버튼을 클릭하여 수업료 입금 내역을 불러와주십시오.",
                                                            FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int li_new_cnt = 0;
            int li_chg_cnt = 0;
            for (int select_nrow = dw_bank.CurrentRow; select_nrow < dw_bank.CurrentRow + 1; select_nrow++)
            {
                if (dw_bank.GetItemDouble(select_nrow, "status") != 0 && dw_bank.GetItemDouble(select_nrow, "status") != 1)
                {
                    li_chg_cnt++;
                }
                else if (dw_bank.GetItemDouble(select_nrow, "status") == 0 || dw_bank.GetItemDouble(select_nrow, "status") == 1)
                { li_new_cnt++; }
            }
            // A current row whose status is not 0 or 1 is refused with a warning, so split pieces
            // are never split again.
            if (li_new_cnt == 0 && li_chg_cnt != 0)
            {
                System.Windows.Forms.MessageBox.Show("분할되어 나온 자료를 다시 분할하려 선택하였습니다.\r\n\r\n원본에서 분할되어 나온 자료는 분할하지 않습니다.",
                                                        FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            for (int select_nrow = dw_bank.CurrentRow; select_nrow < dw_bank.CurrentRow + 1; select_nrow++)
            {
                if (dw_bank.GetItemDouble(select_nrow, "status") == 0 || dw_bank.GetItemDouble(select_nrow, "status") == 1)
                {
                    int li_nrow = 0;
                    int li_nrowp1 = 0;


                    li_nrow = select_nrow;
                    //row copy;
                    dw_bank.RowsCopy(select_nrow, select_nrow, DataBuffer.Primary,
                                            dw_bank, select_nrow + 1, DataBuffer.Primary);
                    li_nrowp1 = li_nrow + 1;
                    dw_bank.SetItemDouble(li_nrow, "status", 1);
                    dw_bank.SetItemDouble(li_nrowp1, "status", 3);
                    dw_bank.SetItemDouble(li_nrowp1, "noteMoney", 0);
                    // The guard keeps the lookup from reading past the last row. If the row below
                    // the copy is an existing piece (2 or 3), the copy becomes 2. Splitting row 4
                    // again when row 5 holds a 3 gives a new row 5 with status 2 above row 6 with
                    // status 3, so 3 stays on the lowest piece.
                    if (li_nrowp1 != dw_bank.RowCount)
                    {
                        int li_chkRow = li_nrowp1 + 1;
                        if (dw_bank.GetItemDouble(li_chkRow, "status") == 3 ||
                            dw_bank.GetItemDouble(li_chkRow, "status") == 2)
                        {
                            dw_bank.SetItemDouble(li_nrowp1, "status", 2);
                        }

                    }
                    // Puts the current row back on the original after the copy was inserted.
                    dw_bank.SetRow(li_nrow);
                    for (int xx_row = select_nrow; xx_row < dw_bank.RowCount + 1; xx_row++)
                    {
                        if (dw_bank.GetItemDouble(xx_row, "status") == 3)
                        {
                            li_nrowp1 = xx_row;
                            break;
                        }
                    }
                }
            }
            // savechk is reset to "N" on every row in dw_bank, not only on the two rows involved
            // in the split.
            for (int i = 1; i < dw_bank.RowCount + 1; i++)
            {
                dw_bank.SetItemString(i, "savechk", "N");
            }
            System.Windows.Forms.MessageBox.Show("선택된 자료를 분할하였습니다.",
                                                FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// AcceptText moves the value being typed into the row before searchCode is called with
        /// that row's number.
        /// </summary>
        private void dw_bank_EditChanged(object sender, EditChangedEventArgs e)
        {
            dw_bank.AcceptText();
            searchCode(e.RowNumber);
        }




    }
}
