/*
 * Imports bank transaction exports picked through openFileDialog1 into the dw_list DataWindow, one
 * row per transaction with a date, a memo, an amount and a datatype of "2" or "1" depending on
 * which of two amount columns holds a positive value. getExcelFromSCFirst, getExcelFromSH_Excel
 * and getExcelFromSH_HTML each set the connection string of the shared oleDbConnection3 for the
 * Jet OLE DB provider, open it, fill a DataSet with select * from one table, close it, and then
 * walk the in-memory rows with dw_list redraw turned off. getExcelFromSCFirst first copies the
 * chosen file into a temporary text file and reads that copy through the text driver.
 * getExcelFromSH and getExcelFromWoori only scan the file as text for a marker and pass the path
 * to one of two readers. Each of the three readers clears dw_list before inserting, so an import
 * replaces the earlier list, and a failure part way through keeps the rows inserted before it.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Sybase.DataWindow;
using System.Data.OleDb;

namespace zalveNix
{
    public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns false on a cancelled dialog or any failure, and true once rows are loaded; rows
        /// come from a copy of the chosen file named tmpFile.htm, resolved against the current
        /// working directory, so the original file is never opened by the driver.
        /// </summary>
        private bool getExcelFromSCFirst()
        {
            if(openFileDialog1.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            string ls_file = openFileDialog1.FileName;

            string ls_sql = "";
            string ls_sqls = "";
            string ls_not = "";
            Int32 li_not = 0;

            string ls_xls = "";
            string ls_htm = "tmpFile.htm";
            string ls_read = "";
            bool xxx = false;

            try
            {
                // The writer below opens with OpenOrCreate, which does not truncate, so deleting
                // first keeps the tail of an older, longer temp file from trailing the new copy.
                File.Delete(ls_htm);

                FileStream fs = new FileStream(ls_file, FileMode.OpenOrCreate, FileAccess.Read);
                FileStream fs1 = new FileStream(ls_htm, FileMode.OpenOrCreate, FileAccess.Write);

                
                // The source is decoded with the system's default code page and the copy is
                // written with Encoding.Unicode, so the temp file holds the same lines in UTF-16
                // with a byte order mark.
                StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
                StreamWriter sw = new StreamWriter(fs1, System.Text.Encoding.Unicode);
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                sw.BaseStream.Seek(0, SeekOrigin.Begin);

                xxx = true;

                // Peek returns -1 only at end of stream; ReadLine drops each line ending and
                // WriteLine adds Environment.NewLine, so the copy always ends lines with that
                // newline.
                while (sr.Peek() > -1)
                {
                    ls_read = sr.ReadLine();

                    if(xxx == true)
                    {
                        sw.WriteLine(ls_read);
                    }
                }
                // Closing the writer flushes its buffer; without it the driver could open a file
                // that is still partly empty.
                sr.Close();
                sw.Close();
                fs.Close();
                fs1.Close();
            }
            catch (Exception e)
            {
                // Any exception while copying, including a sharing violation on the source, ends
                // up here; the partial temp file is removed and the message asks the user to close
                // the workbook and retry.
                File.Delete(ls_htm);
                MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }


            // The quotes around Data Source keep a path with spaces intact, and FMT=Delimited has
            // the text driver split each line into columns on its delimiter.
            oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + ls_htm + "\";Extended Properties=\"text;FMT=Delimited\"";

            try
            {
                oleDbConnection3.Open();
            }
            catch (Exception e)
            {
                File.Delete(ls_htm);
                // No temp cleanup beyond this delete is needed, because the connection never
                // opened; is_bankName is shown in brackets inside the message.
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            DataTable shems = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] {null, null, null, "TABLE"});

            // The text driver lists every text file of the folder as a table ("name#ext"); the
            // copied file is the one named after it.
            ls_xls = ls_htm.Replace(".", "#");

            // Brackets are needed because the table name contains '#', so the query text is "
            // select * from [tmpFile#htm] ".
            ls_sql = " select * from " + "[" + ls_xls + "] ";

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection3);

            DataSet dset = new DataSet();
            OleDbDataAdapter dapter = new OleDbDataAdapter(ls_sql, oleDbConnection3);
            try
            {
                // On failure the driver's own message is shown, the command and connection are
                // released and the temp file removed; the finally block disposes the adapter on
                // both paths.
                dapter.Fill(dset);
            }
            catch (Exception ola)
            {
                MessageBox.Show(ola.Message);
                oleDbCommand1.Dispose();
                oleDbConnection3.Close();
                File.Delete(ls_htm);
                return false;
            }
            finally
            {
                dapter.Dispose();
            }

            // Fill errors are shown in a message box and end the load, so this line assumes Fill
            // produced at least one table.
            DataTable dtable = dset.Tables[0];

            // Clearing first means a second import replaces the list instead of appending to it.
            dw_list.Reset();

            ls_not = "";
            Int32 row = 0;
            Int32 yy = DateTime.Now.Year;

            // Closing here is safe because the rest of the method works only from dtable, which
            // the adapter already filled in memory.
            oleDbCommand1.Dispose();
            oleDbConnection3.Close();

            Int32 c_row = 0;
            string ls_date = "";
            Int32 pos = 0;
            // Redraw stays off while many rows are inserted; both the catch block and the normal
            // end turn it back on, and any new exit path must do the same.
            dw_list.SetRedrawOff();

            try
            {
                foreach (DataRow dr in dtable.Rows)
                {
                    c_row = c_row + 1;

                    // The first row the driver returns is skipped, so it is treated as a heading
                    // line; every later row becomes one list row even if its cells are empty.
                    if (c_row >= 2)
                    {
                        // InsertRow(0) appends after the last row, so list order follows file
                        // order, and datano receives the new row's number.
                        row = dw_list.InsertRow(0);
                        dw_list.SetItemDouble(row, "datano", (Double)row);

                        ls_not = dr[0].ToString().Trim();
                        // Dashes, slashes and dots are removed so "yyyy-mm-dd", "yyyy/mm/dd" and
                        // "yyyy.mm.dd" all become "yyyymmdd".
                        ls_not = ls_not.Replace("-", "").Trim();
                        ls_not = ls_not.Replace("/", "").Trim();
                        ls_not = ls_not.Replace(".", "").Trim();
                        ls_date = ls_not;

                        pos = ls_not.IndexOf(" ");

                        // A space at index 8 or later means a time follows an eight-character
                        // date, as in "yyyymmdd hh:mm", so only the first eight characters are
                        // kept.
                        if (pos > 7)
                        {
                            ls_date = ls_not.Substring(0, 8);
                        }
                        else if (ls_not.StartsWith("2") && ls_not.Length >= 8)
                        {
                            ls_date = ls_not.Substring(0, 8);
                        }
                        else
                        {
                            // Anything else is read as a two-digit year, so "yy/mm/dd" becomes
                            // "yymmdd" and then "20yymmdd"; a value shorter than six characters,
                            // such as an empty cell, makes Substring throw, which ends the whole
                            // load in the outer catch.
                            ls_date = "20" + ls_not.Substring(0, 6);
                        }

                        // The edited date and the o_bankdate column start with the same value.
                        dw_list.SetItemString(row, "noteDate", ls_date);
                        dw_list.SetItemString(row, "o_bankdate", ls_date);

                        // Column 5 is the memo; a DBNull cell's ToString gives an empty string, so
                        // empty memos are stored as "".
                        ls_not = dr[5].ToString();
                        dw_list.SetItemString(row, "notememo", ls_not);
                        dw_list.SetItemString(row, "o_bankmemo", ls_not);

                        try
                        {
                            // Thousands separators, spaces and the trailing currency character are
                            // stripped, so "1,234,000원" becomes "1234000"; if the row has no such
                            // column, the indexer throws and the amount falls back to "0".
                            ls_sqls = dr[1].ToString().Replace(",", "");
                            ls_sqls = ls_sqls.Replace(" ", "");
                            ls_sqls = ls_sqls.Replace("원", "");
                        }
                        catch (Exception o)
                        {
                            string n = o.Message;
                            ls_sqls = "0";
                        }

                        try
                        {
                            // Convert.ToInt32 throws for an empty string, a decimal such as
                            // "1234.50" or a value above Int32.MaxValue, and each of these becomes
                            // 0, which the check below treats as no amount.
                            li_not = Convert.ToInt32(ls_sqls);
                        }
                        catch (Exception e)
                        {
                            string es = e.Message;
                            li_not = 0;
                        }

                        // A positive amount in column 1 marks the row as datatype "2"; zero or
                        // negative amounts leave noteMoney and datatype as InsertRow created them.
                        if (li_not > 0)
                        {
                            dw_list.SetItemDouble(row, "noteMoney", (Double)li_not);
                            dw_list.SetItemString(row, "datatype", "2");
                            dw_list.SetItemDouble(row, "o_bankmoney", (Double)li_not);
                        }

                        try
                        {
                            ls_sqls = dr[2].ToString().Replace(",", "");
                            ls_sqls = ls_sqls.Replace(" ", "");
                            ls_sqls = ls_sqls.Replace("원", "");
                        }
                        catch (Exception o)
                        {
                            string n = o.Message;
                            ls_sqls = "0";
                        }

                        try
                        {
                            li_not = Convert.ToInt32(ls_sqls);
                        }
                        catch (Exception e)
                        {
                            string es = e.Message;
                            li_not = 0;
                        }

                        // Column 2 is checked after column 1, so when both are positive this one
                        // overwrites noteMoney and leaves datatype "1".
                        if (li_not > 0)
                        {
                            dw_list.SetItemDouble(row, "noteMoney", (Double)li_not);
                            dw_list.SetItemString(row, "datatype", "1");
                            dw_list.SetItemDouble(row, "o_bankmoney", (Double)li_not);
                        }
                    }
                }
            }
            catch (Exception me)
            {
                // The temp file is removed and the row being filled is deleted, but rows completed
                // earlier stay in dw_list while the method returns false.
                File.Delete(ls_htm);
                dw_list.DeleteRow(row);
                dw_list.SetRedrawOn();
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // Refresh and Invalidate repaint the control once, after all inserts, and the temp
            // file is deleted only after the data has been read.
            dw_list.SetRedrawOn();
            dw_list.Refresh();
            dw_list.Invalidate();
            File.Delete(ls_htm);

            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            return true;
        }

        /// <summary>
        /// Returns false on a cancelled dialog or when the file cannot be read; otherwise it
        /// returns true whatever the chosen reader returns, because that result is ignored.
        /// </summary>
        private bool getExcelFromSH()
        {
            if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            string ls_file = openFileDialog1.FileName;

            string ls_line = "";
            bool lb_flag = false;

            try
            {
                FileStream file = new FileStream(ls_file, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(file, System.Text.Encoding.Default);

                sr.BaseStream.Seek(0, SeekOrigin.Begin);

                // Lines are decoded with the default code page, and the scan stops at the first
                // line containing the marker text.
                while (sr.Peek() > -1)
                {
                    ls_line = sr.ReadLine();

                    if (ls_line.IndexOf("Microsoft Office9 User") > -1)
                    {
                        lb_flag = true;
                        break;
                    }
                }
                sr.Close();
                file.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // Without the marker the path goes to the reader that uses a header row and IMEX=1;
            // with it, to the reader that uses HDR=NO.
            if(!lb_flag)
            {
                getExcelFromSH_HTML(ls_file);
            }
            else
            {
                getExcelFromSH_Excel(ls_file);
            }
                
            return true;
        }

        /// <summary>
        /// Reads the first table the schema lists, with HDR=NO so the sheet's first row arrives as
        /// data, and picks one of two column layouts from that row.
        /// </summary>
        private bool getExcelFromSH_Excel(string as_file)
        {

            string ls_file = as_file;

            string ls_sql = "";
            string ls_sqls = "";
            string ls_not = "";
            Int32 li_not = 0;

            string test = "";

            oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + ls_file + "\";Extended Properties=\"Excel 8.0;HDR=NO\"";

            try
            {
                oleDbConnection3.Open();
            }
            catch (Exception e)
            {
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            DataTable shems = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            // If the schema lists no table, Rows[0] throws outside any try block, so the exception
            // leaves this method with the connection still open.
            test = shems.Rows[0]["Table_Name"].ToString();

            ls_sql = " select * from " + "[" + test + "] ";

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection3);

            DataSet dset = new DataSet();
            OleDbDataAdapter dapter = new OleDbDataAdapter(ls_sql, oleDbConnection3);
            try
            {
                dapter.Fill(dset);
            }
            catch (Exception ola)
            {
                MessageBox.Show(ola.Message);
                // A failed Fill closes the connection here; the finally block below still disposes
                // the adapter.
                oleDbCommand1.Dispose();
                oleDbConnection3.Close();
                return false;
            }
            finally
            {
                dapter.Dispose();
            }

            DataTable dtable = dset.Tables[0];

            dw_list.Reset();

            Int32 row = 0;
            Int32 yy = DateTime.Now.Year;
            string ls_not2 = "";

            oleDbCommand1.Dispose();
            oleDbConnection3.Close();

            Int32 c_row = 0;
            string ls_date = "";
            bool l_flag = false;

            dw_list.SetRedrawOff();

            try
            {
                foreach (DataRow dr in dtable.Rows)
                {
                    c_row = c_row + 1;

                    // Only the first row is tested: when its column 1 holds the header text
                    // compared here, l_flag switches every later row to the layout with an extra
                    // column at index 1.
                    if (c_row == 1)
                    {
                        if (dr[1].ToString() == "시간")
                        {
                            l_flag = true;
                        }
                    }
                    else
                    {
                        if (l_flag == true)
                        {
                            // InsertRow(1) inserts before the current first row, so the finished
                            // list is in reverse file order, and each datano is the row number at
                            // the moment of insertion, which later inserts shift.
                            row = dw_list.InsertRow(1);
                            dw_list.SetItemDouble(row, "datano", (Double)row);

                            ls_not = dr[0].ToString().Trim();
                            ls_not = ls_not.Replace("-", "").Trim();
                            ls_not = ls_not.Replace("/", "").Trim();
                            ls_not = ls_not.Replace(".", "").Trim();
                            // In both layouts the date is the first eight characters left after
                            // stripping separators, so "yyyy-mm-dd hh:mm" becomes "yyyymmdd"; a
                            // cell shorter than eight characters, including an empty trailing row,
                            // throws and ends the load in the outer catch.
                            ls_date = ls_not.Substring(0, 8);
                            dw_list.SetItemString(row, "noteDate", ls_date);
                            dw_list.SetItemString(row, "o_bankdate", ls_date);

                            ls_not2 = dr[5].ToString();
                            dw_list.SetItemString(row, "notememo", ls_not2);
                            dw_list.SetItemString(row, "o_bankmemo", ls_not2);

                            try
                            {
                                // In the flagged layout column 4 gives datatype "2" and column 3
                                // gives "1"; the later check wins when both are positive.
                                ls_sqls = dr[4].ToString().Replace(",", "");
                                ls_sqls = ls_sqls.Replace(" ", "");
                                ls_sqls = ls_sqls.Replace("원", "");
                            }
                            catch (Exception o)
                            {
                                string n = o.Message;
                                ls_sqls = "0";
                            }

                            try
                            {
                                li_not = Convert.ToInt32(ls_sqls);
                            }
                            catch (Exception e)
                            {
                                string es = e.Message;
                                li_not = 0;
                            }

                            if (li_not > 0)
                            {
                                dw_list.SetItemDouble(row, "noteMoney", (Double)li_not);
                                dw_list.SetItemString(row, "datatype", "2");
                                dw_list.SetItemDouble(row, "o_bankmoney", (Double)li_not);
                            }

                            try
                            {
                                ls_sqls = dr[3].ToString().Replace(",", "");
                                ls_sqls = ls_sqls.Replace(" ", "");
                                ls_sqls = ls_sqls.Replace("원", "");
                            }
                            catch (Exception o)
                            {
                                string n = o.Message;
                                ls_sqls = "0";
                            }

                            try
                            {
                                li_not = Convert.ToInt32(ls_sqls);
                            }
                            catch (Exception e)
                            {
                                string es = e.Message;
                                li_not = 0;
                            }

                            if (li_not > 0)
                            {
                                dw_list.SetItemDouble(row, "noteMoney", (Double)li_not);
                                dw_list.SetItemString(row, "datatype", "1");
                                dw_list.SetItemDouble(row, "o_bankmoney", (Double)li_not);
                            }

                        }
                        else
                        {
                            // In the unflagged layout every column after the date sits one place
                            // to the left: memo in 4, the datatype "2" amount in 3 and the
                            // datatype "1" amount in 2.
                            row = dw_list.InsertRow(1);
                            dw_list.SetItemDouble(row, "datano", (Double)row);

                            ls_not = dr[0].ToString().Trim();
                            ls_not = ls_not.Replace("-", "").Trim();
                            ls_not = ls_not.Replace("/", "").Trim();
                            ls_not = ls_not.Replace(".", "").Trim();
                            ls_date = ls_not.Substring(0, 8);
                            dw_list.SetItemString(row, "noteDate", ls_date);
                            dw_list.SetItemString(row, "o_bankdate", ls_date);

                            ls_not2 = dr[4].ToString();
                            dw_list.SetItemString(row, "notememo", ls_not2);
                            dw_list.SetItemString(row, "o_bankmemo", ls_not2);

                            try
                            {
                                ls_sqls = dr[3].ToString().Replace(",", "");
                                ls_sqls = ls_sqls.Replace(" ", "");
                                ls_sqls = ls_sqls.Replace("원", "");
                            }
                            catch (Exception o)
                            {
                                string n = o.Message;
                                ls_sqls = "0";
                            }

                            try
                            {
                                li_not = Convert.ToInt32(ls_sqls);
                            }
                            catch (Exception e)
                            {
                                string es = e.Message;
                                li_not = 0;
                            }

                            if (li_not > 0)
                            {
                                dw_list.SetItemDouble(row, "noteMoney", (Double)li_not);
                                dw_list.SetItemString(row, "datatype", "2");
                                dw_list.SetItemDouble(row, "o_bankmoney", (Double)li_not);
                            }

                            try
                            {
                                ls_sqls = dr[2].ToString().Replace(",", "");
                                ls_sqls = ls_sqls.Replace(" ", "");
                                ls_sqls = ls_sqls.Replace("원", "");
                            }
                            catch (Exception o)
                            {
                                string n = o.Message;
                                ls_sqls = "0";
                            }

                            try
                            {
                                li_not = Convert.ToInt32(ls_sqls);
                            }
                            catch (Exception e)
                            {
                                string es = e.Message;
                                li_not = 0;
                            }

                            if (li_not > 0)
                            {
                                dw_list.SetItemDouble(row, "noteMoney", (Double)li_not);
                                dw_list.SetItemString(row, "datatype", "1");
                                dw_list.SetItemDouble(row, "o_bankmoney", (Double)li_not);
                            }
                        }
                    }
                }
            }
            catch (Exception me)
            {
                // The row deleted is the one at position 1, which is the one being filled; rows
                // inserted before it stay, and the method returns false.
                dw_list.DeleteRow(row);
                dw_list.SetRedrawOn();
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            dw_list.SetRedrawOn();
            dw_list.Refresh();
            dw_list.Invalidate();

            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);



            return true;
        }

        /// <summary>
        /// Uses HDR=YES, so the sheet's first row becomes column names and is not in dtable.Rows,
        /// and IMEX=1, so the driver reads columns with mixed content as text.
        /// </summary>
        private bool getExcelFromSH_HTML(string as_file)
        {

            string ls_file = as_file;

            string ls_sql = "";
            string ls_sqls = "";
            string ls_not = "";
            Int32 li_not = 0;

            string test = "";

            oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + ls_file + "\";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";

            try
            {
                oleDbConnection3.Open();
            }
            catch (Exception e)
            {
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            DataTable shems = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            // As in the other reader, a schema with no table makes Rows[0] throw outside any try
            // block.
            test = shems.Rows[0]["Table_Name"].ToString();

            ls_sql = " select * from " + "[" + test + "] ";

            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection3);

            DataSet dset = new DataSet();
            OleDbDataAdapter dapter = new OleDbDataAdapter(ls_sql, oleDbConnection3);
            try
            {
                dapter.Fill(dset);
            }
            catch (Exception ola)
            {
                MessageBox.Show(ola.Message);
                oleDbCommand1.Dispose();
                oleDbConnection3.Close();
                return false;
            }
            finally
            {
                dapter.Dispose();
            }

            DataTable dtable = dset.Tables[0];

            dw_list.Reset();

            Int32 row = 0;
            Int32 yy = DateTime.Now.Year;
            string ls_not2 = "";

            oleDbCommand1.Dispose();
            oleDbConnection3.Close();

            Int32 c_row = 0;
            string ls_date = "";

            dw_list.SetRedrawOff();

            try
            {
                foreach (DataRow dr in dtable.Rows)
                {
                    c_row = c_row + 1;

                    // c_row counts every row, blank ones included, before this test, so blank rows
                    // still move the count toward the threshold below.
                    if(dr[0].ToString().Trim() != "")
                    {
                        // Rows are kept only from the seventh data row onward and only when column
                        // 0 is not the heading text compared here, so leading title rows and any
                        // repeated heading rows are skipped.
                        if ((dr[0].ToString().Trim() != "거래일자") && (c_row >= 7))
                        {
                            row = dw_list.InsertRow(1);
                            dw_list.SetItemDouble(row, "datano", (Double)row);

                            ls_not = dr[0].ToString().Trim();
                            ls_not = ls_not.Replace("-", "").Trim();
                            ls_not = ls_not.Replace("/", "").Trim();
                            ls_not = ls_not.Replace(".", "").Trim();
                            // The stripped value is used whole, without truncation, so
                            // "yyyy.mm.dd" becomes "yyyymmdd", but a cell that also holds a time
                            // keeps it after the date.
                            ls_date = ls_not;
                            dw_list.SetItemString(row, "noteDate", ls_date);
                            dw_list.SetItemString(row, "o_bankdate", ls_date);

                            ls_not2 = dr[5].ToString();
                            dw_list.SetItemString(row, "notememo", ls_not2);
                            dw_list.SetItemString(row, "o_bankmemo", ls_not2);

                            try
                            {
                                // Here column 3 gives datatype "2" and column 4 gives "1", and
                                // memo is column 5; when both amounts are positive, column 4 wins.
                                ls_sqls = dr[3].ToString().Replace(",", "");
                                ls_sqls = ls_sqls.Replace(" ", "");
                                ls_sqls = ls_sqls.Replace("원", "");
                            }
                            catch (Exception o)
                            {
                                string n = o.Message;
                                ls_sqls = "0";
                            }

                            try
                            {
                                li_not = Convert.ToInt32(ls_sqls);
                            }
                            catch (Exception e)
                            {
                                string es = e.Message;
                                li_not = 0;
                            }

                            if (li_not > 0)
                            {
                                dw_list.SetItemDouble(row, "noteMoney", (Double)li_not);
                                dw_list.SetItemString(row, "datatype", "2");
                                dw_list.SetItemDouble(row, "o_bankmoney", (Double)li_not);
                            }

                            try
                            {
                                ls_sqls = dr[4].ToString().Replace(",", "");
                                ls_sqls = ls_sqls.Replace(" ", "");
                                ls_sqls = ls_sqls.Replace("원", "");
                            }
                            catch (Exception o)
                            {
                                string n = o.Message;
                                ls_sqls = "0";
                            }

                            try
                            {
                                li_not = Convert.ToInt32(ls_sqls);
                            }
                            catch (Exception e)
                            {
                                string es = e.Message;
                                li_not = 0;
                            }

                            if (li_not > 0)
                            {
                                dw_list.SetItemDouble(row, "noteMoney", (Double)li_not);
                                dw_list.SetItemString(row, "datatype", "1");
                                dw_list.SetItemDouble(row, "o_bankmoney", (Double)li_not);
                            }

                        }
                    }
                }
            }
            catch (Exception me)
            {
                // Errors during the row loop delete the row just inserted at position 1, restore
                // redraw and return false, keeping rows inserted earlier.
                dw_list.DeleteRow(row);
                dw_list.SetRedrawOn();
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            dw_list.SetRedrawOn();
            dw_list.Refresh();
            dw_list.Invalidate();

            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);



            return true;

        }

        /// <summary>
        /// Returns false on a cancelled dialog or an unreadable file; otherwise it returns true
        /// after dispatching, without looking at the chosen reader's result.
        /// </summary>
        private bool getExcelFromWoori()
        {
            if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            string ls_file = openFileDialog1.FileName;

            string ls_line = "";
            bool lb_flag = false;

            try
            {
                FileStream file = new FileStream(ls_file, FileMode.OpenOrCreate, FileAccess.Read);
                StreamReader sr = new StreamReader(file, System.Text.Encoding.Default);

                sr.BaseStream.Seek(0, SeekOrigin.Begin);

                while (sr.Peek() > -1)
                {
                    ls_line = sr.ReadLine();

                    // A line containing this amount heading text sends the file to
                    // getExcelFromWoori_Person; a file with no such line goes to
                    // getExcelFromWoori_Company.
                    if (ls_line.IndexOf("찾으신금액") > -1)
                    {
                        lb_flag = true;
                        break;
                    }
                }
                sr.Close();
                file.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if(lb_flag)
            {
                getExcelFromWoori_Person(ls_file);
            }
            else
            {
                getExcelFromWoori_Company(ls_file);
            }
                
            return true;
        }
    }
}
