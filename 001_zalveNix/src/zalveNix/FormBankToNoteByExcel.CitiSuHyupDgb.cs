/*
 * Turns bank statement files into rows of the dw_list grid, with one import method per file
 * layout. Each method builds a Jet 4.0 OLE DB connection string on the shared oleDbConnection3,
 * fills a DataSet from the first table (or from every sheet, in getExcelFromSuHyup) and copies
 * each data row into a new grid row. Each grid row gets a date, a memo, an amount and a datatype.
 * getFromNH_Company takes the path as an argument, and the other methods ask for it through
 * openFileDialog1. getExcelFromDGB first rewrites the chosen file into a temporary HTML copy and
 * reads that instead. Each method returns false after a warning that names is_bankName, or true
 * after a completion message.
 */
#define _dev

using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;
using System.IO;


namespace zalveNix
{
    public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
    {
        #region NH 농협 엑셀 파일 읽기
        /// <summary>
        /// Reads the file at as_file without a dialog and uses only the first table Jet lists. It
        /// clears dw_list and adds one grid row per data row, with the date from column 1, the memo
        /// from column 6 and the amount from column 2 or, failing that, column 3.
        /// </summary>
        private bool getFromNH_Company(String as_file)
        {
            String h_fileName = @as_file;
            String sqlText = "";
            String h_file, h_temp, h_process;
            int h_insert_row;

            int h_money=0;

            String h_work_date="";

            // HTML Import makes Jet read the HTML table inside the file as a table, so the file
            // must hold one. HDR=YES takes the first row as column names, so that row is not in
            // Rows. IMEX=1 reads mixed-type columns as text. The quotes around the path allow
            // spaces in it.
            h_fileName="Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + h_fileName + "\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
            // The importers share this connection. ADO.NET refuses a new ConnectionString while a
            // connection is open, so the previous import must have closed it.
            oleDbConnection3.ConnectionString=h_fileName;

            try
            {
                // When the file is missing, locked by Excel or not in the expected format, Open
                // throws; the method then warns and returns before the grid is touched.
                oleDbConnection3.Open();
            }
            catch (Exception ex1)
            {
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }

            // The restriction array keeps only schema rows of type TABLE, so Rows[0] is the first
            // real table in the file.
            DataTable schemaTable = oleDbConnection3.GetOleDbSchemaTable(
                System.Data.OleDb.OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });

            h_temp = schemaTable.Rows[0]["Table_Name"].ToString();
            sqlText = " select * from [" + h_temp + "] ";
            oleDbCommand1 = new OleDbCommand(sqlText, oleDbConnection3);

            DataSet myDataSet2 = new DataSet();
            // Fill reads through the already open connection and leaves it open, which is why
            // every exit below closes it explicitly.
            using (OleDbDataAdapter myCommand2 = new OleDbDataAdapter(sqlText, oleDbConnection3))
            {
                try
                {
                    myCommand2.Fill(myDataSet2);
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                    oleDbCommand1.Dispose();
                    oleDbConnection3.Close();
                    return false;
                }
            }

            DataTable aTable1 = myDataSet2.Tables[0];


            // The grid is reset only after Fill has succeeded, so a file that fails to load leaves
            // the previous grid contents in place.
            dw_list.Reset();
            h_insert_row = 0;
            int h_year_now = System.DateTime.Now.Year;


            // The data is now in memory, so the connection is closed before the row loop and a
            // failure inside the loop has no connection left to clean up.
            oleDbCommand1.Dispose();
            oleDbConnection3.Close();


            int h_loop = 0;
            // Redraw stays off during the bulk insert, and the catch and the normal path both
            // switch it back on.
            dw_list.SetRedrawOff();
            try
            {
                foreach (DataRow tmpRow in aTable1.Rows)
                {
                    h_loop += 1;

                    if (h_loop >= 1)
                    {
                        // The row number that InsertRow returns is also stored as datano for that
                        // row.
                        h_insert_row = dw_list.InsertRow(1);
                        dw_list.SetItemDouble(h_insert_row, "datano", h_insert_row);

                        // Trace: "2015-01-06 18:12" becomes "20150106 18:12" and then "20150106".
                        // Slashes are not removed here. A value shorter than 8 characters after
                        // removal makes Substring throw, and the outer catch then drops this row
                        // and ends the import.
                        h_work_date = tmpRow[1].ToString().Replace(".", "").Replace("-", "").Substring(0, 8);

                        // The noteDate column and the o_bankdate column receive the same value,
                        // and the same pairing holds below for memo and money.
                        dw_list.SetItemString(h_insert_row, "noteDate", h_work_date);
                        dw_list.SetItemString(h_insert_row, "o_bankdate", h_work_date);

                        h_process = tmpRow[6].ToString();
                        dw_list.SetItemString(h_insert_row, "notememo", h_process);
                        dw_list.SetItemString(h_insert_row, "o_bankmemo", h_process);


                        //NH
                        //출금
                        h_money = 0;
                        // Amount cleanup trace: "1,234 원" loses its commas, spaces and the 원 sign
                        // and becomes "1234". A blank cell is turned into "0" so the parse below
                        // gives zero.
                        try
                        {
                            h_temp = tmpRow[2].ToString().Replace(",", "");
                            h_temp = h_temp.Replace(" ", "");
                            h_temp = h_temp.Replace("원", "");
                            if (h_temp.Trim() == "") { h_temp = "0"; }
                        }
                        catch (Exception ex3)
                        {
                            ex3.Message.ToString();
                            h_temp = "0";
                        }

                        try
                        {
                            // Convert.ToInt32 throws on text such as "1234.50" or on values above
                            // 2,147,483,647. The catch maps those cases to 0, which leaves the row
                            // without an amount.
                            h_money = Convert.ToInt32(h_temp);
                        }
                        catch (Exception ex4)
                        {
                            ex4.Message.ToString();
                            h_money = 0;
                        }
    
                        // Column 2 takes priority: a positive value there is stored with datatype
                        // "2", and column 3 is read only when column 2 gives zero or less.
                        if (h_money > 0)
                        {
                            dw_list.SetItemDouble(h_insert_row, "noteMoney", h_money);
                            dw_list.SetItemDouble(h_insert_row, "o_bankmoney", h_money);
                            dw_list.SetItemString(h_insert_row, "datatype", "2");
                        }
                        else
                        {
                            //입금
                            try
                            {
                                // There is no blank check here, but Convert.ToInt32("") throws and
                                // the catch below turns it into 0 as well.
                                h_temp = tmpRow[3].ToString().Replace(",", "");
                                h_temp = h_temp.Replace(" ", "");
                                h_temp = h_temp.Replace("원", "");
                            }
                            catch (Exception ex3)
                            {
                                ex3.Message.ToString();
                                h_temp = "0";
                            }

                            try
                            {
                                h_money = Convert.ToInt32(h_temp);
                            }
                            catch (Exception ex4)
                            {
                                ex4.Message.ToString();
                                h_money = 0;
                            }
    
                            // A positive column 3 value is stored with datatype "1". If both
                            // columns give zero or less, the row keeps only its date and memo.
                            if (h_money > 0)
                            {
                                dw_list.SetItemDouble(h_insert_row, "noteMoney", h_money);
                                dw_list.SetItemDouble(h_insert_row, "o_bankmoney", h_money);
                                dw_list.SetItemString(h_insert_row, "datatype", "1");
                            }
                        }
                    }
                }
            }
            catch (Exception ex3)
            {
                // Only the row being filled when the exception hit is removed; rows inserted
                // before it stay in the grid.
                dw_list.DeleteRow(h_insert_row);
                dw_list.SetRedrawOn();
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            dw_list.SetRedrawOn();

            dw_list.Refresh();
            dw_list.Invalidate();

            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return true;

        }
        #endregion

        /// <summary>
        /// Asks for a file and returns false without touching the grid if the dialog is cancelled.
        /// It reads the first HTML table with the date in column 0, the memo in column 3, the
        /// column 5 amount as datatype "2" and the column 6 amount as datatype "1".
        /// </summary>
        private bool getExcelFromCiti()
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            String h_fileName = openFileDialog1.FileName;
            String sqlText = "";
            String h_file, h_temp, h_process;
            int h_insert_row=0;

            int h_money=0;

            // Uses the same HTML Import settings as getFromNH_Company, so the header row is
            // excluded from Rows and mixed columns arrive as text.
            h_fileName="Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + h_fileName + "\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
            oleDbConnection3.ConnectionString=h_fileName;

            try
            {
                oleDbConnection3.Open();
            }
            catch (Exception ex1)
            {
                // 파일 열기 실패.
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }

            DataTable schemaTable = oleDbConnection3.GetOleDbSchemaTable(
                System.Data.OleDb.OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });

            h_temp = schemaTable.Rows[0]["Table_Name"].ToString();
            sqlText = " select * from [" + h_temp + "] ";
            oleDbCommand1 = new OleDbCommand(sqlText, oleDbConnection3);

            DataSet myDataSet2 = new DataSet();
            using (OleDbDataAdapter myCommand2 = new OleDbDataAdapter(sqlText, oleDbConnection3))
            {
                try
                {
                    myCommand2.Fill(myDataSet2);
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                    oleDbCommand1.Dispose();
                    oleDbConnection3.Close();
                    return false;
                }
            }

            DataTable aTable1 = myDataSet2.Tables[0];


            // The grid is cleared only after the data has been read, so a failed Fill keeps the
            // old rows.
            dw_list.Reset();
            h_insert_row = 0;
            int h_year_now = System.DateTime.Now.Year;
            
            String h_date="";


            oleDbCommand1.Dispose();
            oleDbConnection3.Close();


            int h_loop = 0;
            dw_list.SetRedrawOff();
            try
            {
                foreach (DataRow tmpRow in aTable1.Rows)
                {
                    h_loop++;
                    // Every data row gets a grid row, whether or not it later gets an amount.
                    h_insert_row = dw_list.InsertRow(1);
                    dw_list.SetItemDouble(h_insert_row, "datano", h_insert_row);

                    //tmpRow[0]를 읽어서 "-","/","." 제거
                    h_temp = tmpRow[0].ToString().Trim();
                    // Dashes, slashes and dots are removed but nothing is cut off. "2015/01/06"
                    // becomes "20150106", while "2015-01-06 10:00" keeps its time as "20150106
                    // 10:00".
                    h_temp=h_temp.Replace("-","").Trim();h_temp=h_temp.Replace("/","").Trim();h_temp=h_temp.Replace(".","").Trim();
                    h_date=h_temp;

                    dw_list.SetItemString(h_insert_row, "noteDate", h_date);
                    dw_list.SetItemString(h_insert_row, "o_bankdate", h_date);

                    h_process=tmpRow[3].ToString();
                    dw_list.SetItemString(h_insert_row, "notememo", h_process);
                    dw_list.SetItemString(h_insert_row, "o_bankmemo", h_process);

                    //가격 검사
                    try
                    {
                        h_temp = tmpRow[5].ToString().Replace(",","");
                        h_temp = h_temp.Replace(" ","");
                        h_temp = h_temp.Replace("원","");
                    }
                    catch (Exception ex3)
                    {
                        ex3.Message.ToString();
                        h_temp = "0";
                    }
                    
                    try
                    {
                        h_money = Convert.ToInt32(h_temp);
                    }
                    catch (Exception ex4)
                    {
                        ex4.Message.ToString();
                        h_money = 0;
                    }
    
                    // Column 5 and column 6 are checked independently. If both are positive, the
                    // column 6 block below runs last and overwrites noteMoney, o_bankmoney and
                    // datatype with "1".
                    if (h_money > 0)
                    {
                        dw_list.SetItemDouble(h_insert_row, "noteMoney", h_money);
                        dw_list.SetItemString(h_insert_row, "datatype", "2");
                        dw_list.SetItemDouble(h_insert_row, "o_bankmoney", h_money);
                    }

                    try
                    {
                        h_temp = tmpRow[6].ToString().Replace(",","");
                        h_temp = h_temp.Replace(" ","");
                        h_temp = h_temp.Replace("원","");
                    }
                    catch (Exception ex3)
                    {
                        ex3.Message.ToString();
                        h_temp = "0";
                    }
                
                    try
                    {
                        h_money = Convert.ToInt32(h_temp);
                    }
                    catch (Exception ex4)
                    {
                        ex4.Message.ToString();
                        h_money = 0;
                    }
    
                    if (h_money > 0)
                    {
                        dw_list.SetItemDouble(h_insert_row, "noteMoney", h_money);
                        dw_list.SetItemString(h_insert_row, "datatype", "1");
                        dw_list.SetItemDouble(h_insert_row, "o_bankmoney", h_money);
                    }
                }
            }
            catch (Exception ex3)
            {
                // Removes only the row in progress, restores redraw and reports failure; rows
                // inserted before it remain.
                dw_list.DeleteRow(h_insert_row);
                dw_list.SetRedrawOn();
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            dw_list.SetRedrawOn();
            dw_list.Refresh();
            dw_list.Invalidate();
            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        //  수협은행 XLS 파일 방식
        private bool getExcelFromSuHyup()
        {
            // Asks for a file, reads every sheet of a binary workbook and keeps only rows whose
            // column 1 says 출금 or 입금. A cancelled dialog returns false before anything is opened.
            if (this.openFileDialog1.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            //수협은행 xls파일 방식
            String h_fileName = openFileDialog1.FileName;
            String sqlText = "";
            String h_file, h_temp, h_process, h_tableName;
            int h_insert_row,h_loop,h_loop2;

            int h_money=0;

            String h_wh_gb="";
            String h_work_date="";


            // Excel 8.0 reads a binary .xls workbook rather than an HTML table, and IMEX is not
            // set here, so Jet guesses each column's type from its contents.
            h_fileName = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + h_fileName + "\";Extended Properties=\"Excel 8.0;HDR=YES\"";
            oleDbConnection3.ConnectionString=h_fileName;

            try
            {
                oleDbConnection3.Open();
            }
            catch (Exception ex1)
            {
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            //반복문으로 시트 가져오기
            h_insert_row = 0;
            int h_year_now = System.DateTime.Now.Year;
            h_temp = "";
            h_loop2 = 0;

            dw_list.SetRedrawOff();
            // The grid is cleared once, before the sheet loop, so rows from all sheets accumulate
            // in one list.
            dw_list.Reset();
            DataTable schemaTable;
            // Each TABLE row in the schema is a sheet or named range, and the loop below reads
            // each of them in turn over the one open connection.
            schemaTable = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[] { null, null, null, "TABLE" });

            //loop start
            for (h_loop = 0; h_loop < schemaTable.Rows.Count; h_loop++)
            {
                h_tableName = schemaTable.Rows[h_loop]["Table_Name"].ToString();
                sqlText = " select * from [" + h_tableName + "] ";
                oleDbCommand1 = new OleDbCommand(sqlText, oleDbConnection3);

                DataSet myDataSet2 = new DataSet();
                using (OleDbDataAdapter myCommand2 = new OleDbDataAdapter(sqlText, oleDbConnection3))
                {
                    try
                    {
                        myCommand2.Fill(myDataSet2);
                    }
                    catch (Exception ex2)
                    {
                        // A failed Fill on any sheet closes the connection and restores redraw,
                        // while rows already taken from earlier sheets stay in the grid.
                        MessageBox.Show(ex2.Message);
                        oleDbCommand1.Dispose();
                        oleDbConnection3.Close();
                        dw_list.SetRedrawOn();
                        return false;
                    }
                }

                DataTable aTable1 = myDataSet2.Tables[0];

                // Only the command is disposed here; the connection stays open for the next sheet
                // and is closed after the loop.
                oleDbCommand1.Dispose();

                h_temp = "";
                h_work_date = "";

                try
                {
                    foreach (DataRow tmpRow in aTable1.Rows)
                    {
                        //유효한 데이터인지 검증.
                        h_temp = tmpRow[0].ToString().Trim();
                        // Rows with a blank column 0, or whose column 0 contains the character 일,
                        // are skipped without creating a grid row.
                        if (h_temp == "") { continue; }
                        if (h_temp.IndexOf("일") > -1) { continue; }

                        //유효한 데이터인지 검증&&입출금 선택
                        h_wh_gb = tmpRow[1].ToString().Trim();
                        // Column 1 must be exactly 출금 or 입금 after trimming, otherwise the row is
                        // skipped. This check also decides the datatype below.
                        if (h_wh_gb != "출금" && h_wh_gb != "입금") { continue; }

                        h_loop2++;
                        h_insert_row = dw_list.InsertRow(1);
                        dw_list.SetItemDouble(h_insert_row, "datano", h_insert_row);

                        //tmpRow[0]를 읽어서 "-","/","." 제거
                        h_temp = tmpRow[0].ToString().Trim();
                        // Trace: "2015.01.06" becomes "20150106". No substring is taken, so any
                        // time part stays in the stored date.
                        h_temp = h_temp.Replace("-", "").Trim(); h_temp = h_temp.Replace("/", "").Trim(); h_temp = h_temp.Replace(".", "").Trim();

                        h_work_date = h_temp;

                        dw_list.SetItemString(h_insert_row, "noteDate", h_work_date);
                        dw_list.SetItemString(h_insert_row, "o_bankdate", h_work_date);

                        h_process = tmpRow[2].ToString();
                        dw_list.SetItemString(h_insert_row, "notememo", h_process);
                        dw_list.SetItemString(h_insert_row, "o_bankmemo", h_process);

                        //가격 검사
                        if (h_wh_gb == "출금")
                        {
                            try
                            {
                                // Both branches read the amount from column 3, and only the column
                                // 1 text decides between datatype "2" (출금) and datatype "1" (입금).
                                h_temp = tmpRow[3].ToString().Replace(",", "");
                                h_temp = h_temp.Replace(" ", "");
                                h_temp = h_temp.Replace("원", "");
                            }
                            catch (Exception ex3)
                            {
                                ex3.Message.ToString();
                                h_temp = "0";
                            }

                            try
                            {
                                h_money = Convert.ToInt32(h_temp);
                            }
                            catch (Exception ex4)
                            {
                                ex4.Message.ToString();
                                h_money = 0;
                            }

                            // A zero, negative or unparsable amount leaves the grid row with only
                            // its date and memo.
                            if (h_money > 0)
                            {
                                dw_list.SetItemDouble(h_insert_row, "noteMoney", h_money);
                                dw_list.SetItemString(h_insert_row, "datatype", "2");
                                dw_list.SetItemDouble(h_insert_row, "o_bankmoney", h_money);
                            }
                        }
                        else
                        {//입금
                            try
                            {
                                h_temp = tmpRow[3].ToString().Replace(",", "");
                                h_temp = h_temp.Replace(" ", "");
                                h_temp = h_temp.Replace("원", "");
                            }
                            catch (Exception ex3)
                            {
                                ex3.Message.ToString();
                                h_temp = "0";
                            }

                            try
                            {
                                h_money = Convert.ToInt32(h_temp);
                            }
                            catch (Exception ex4)
                            {
                                ex4.Message.ToString();
                                h_money = 0;
                            }

                            if (h_money > 0)
                            {
                                dw_list.SetItemDouble(h_insert_row, "noteMoney", h_money);
                                dw_list.SetItemString(h_insert_row, "datatype", "1");
                                dw_list.SetItemDouble(h_insert_row, "o_bankmoney", h_money);
                            }
                        }
                    }
                }
                catch (Exception ex1)
                {
                    // Only the row in progress is removed. Rows from earlier sheets and earlier
                    // rows stay, and the connection is closed.
                    dw_list.DeleteRow(h_insert_row);
                    oleDbConnection3.Close();
                    dw_list.SetRedrawOn();

                    MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }//--loop1 for end.

            // The connection is closed only after the last sheet, because every sheet was read
            // through it.
            oleDbConnection3.Close();

            dw_list.SetRedrawOn();
            dw_list.Refresh();
            dw_list.Invalidate();
            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        //  대구은행 엑셀파일에서 html소스를 버리고, 거래일시과 같은 부분부터 모두 xls파일로 저장 후 불러오는 방식
        private bool getExcelFromDGB()
        {
            // Asks for a file and returns false if the dialog is cancelled. It copies the file
            // from the 거래일시 header line onward into tmpFile.htm, reads that copy through HTML
            // Import and fills the grid with the date from column 1, the memo from column 6,
            // column 3 amounts as datatype "2" and column 4 amounts as datatype "1".
            if (this.openFileDialog1.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            String h_fileName = openFileDialog1.FileName;
            String sqlText = "";
            String h_file, h_temp, h_process;
            int h_insert_row;

            int h_money=0;

            String h_work_date="";

            // The relative name resolves against the process's current directory, so the copy is
            // written there.
            String h_template_file="tmpFile.htm";
            String h_line="";
            int h_find=0;
            Boolean ib_find_string=false;


            try{
                // File.Delete does not throw when the file is absent, so this clears any copy left
                // by an earlier run before writing a new one.
                File.Delete(h_template_file);
            
                FileStream fs_src = new FileStream(h_fileName, FileMode.OpenOrCreate, FileAccess.Read);
                FileStream fs_dst = new FileStream(h_template_file, FileMode.OpenOrCreate, FileAccess.Write);

                // Encoding.Default reads the source in the system ANSI code page, and the copy is
                // written as UTF-16 with Encoding.Unicode.
                StreamReader sr = new StreamReader(fs_src, Encoding.Default);
                StreamWriter sw = new StreamWriter(fs_dst, Encoding.Unicode);
        
                sr.BaseStream.Seek(0, SeekOrigin.Begin);
                sw.BaseStream.Seek(0, SeekOrigin.Begin);
                while (sr.Peek() > -1)
                {
                    h_find = 0;
                    //한 줄 읽기
                    h_line = sr.ReadLine();
                    // The marker is the header cell text followed by a closing tag. The first line
                    // that contains it switches copying on.
                    h_find=h_line.IndexOf("거래일시</");
                    if (h_find>-1)
                    {
                        //1줄 제대로 읽을수 있는 방식으로 처리.
                        h_line = "<table><TR><TD style='border-top:none'></TD>"+h_line;

                        //문자열 찾았을경우
                        ib_find_string=true;
                    }

                    // Once the flag is set it is never cleared, so the marker line and every later
                    // line are copied and all earlier lines are dropped. If the marker never
                    // appears, the copy stays empty.
                    if(ib_find_string){sw.WriteLine(h_line);}
                }
                // Closing the writer flushes the copy to disk before Jet opens it below.
                sr.Close();
                sw.Close();
                fs_src.Close();
                fs_dst.Close();
            }

            catch (System.Exception ex)
            {
                // Any read or write failure deletes the partial copy and reports the source file
                // as being open.
                File.Delete(h_template_file);
                MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Jet opens the rewritten copy, not the file that the user chose.
            h_fileName="Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + h_template_file + "\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
            oleDbConnection3.ConnectionString=h_fileName;

            try
            {
                oleDbConnection3.Open();
            }
            catch (Exception ex1)
            {
                File.Delete(h_template_file);

                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            DataTable schemaTable = oleDbConnection3.GetOleDbSchemaTable(
                System.Data.OleDb.OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });
            // When the copy contains no table, the method closes the connection, deletes the copy
            // and warns instead of indexing Rows[0].
            if (schemaTable.Rows.Count == 0)
            {
                oleDbConnection3.Close();
                File.Delete(h_template_file);
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            
            h_temp = schemaTable.Rows[0]["Table_Name"].ToString();
            sqlText = " select * from [" + h_temp + "] ";
            oleDbCommand1 = new OleDbCommand(sqlText, oleDbConnection3);

            DataSet myDataSet2 = new DataSet();
            using (OleDbDataAdapter myCommand2 = new OleDbDataAdapter(sqlText, oleDbConnection3))
            {
                try
                {
                    myCommand2.Fill(myDataSet2);
                }
                catch (Exception ex2)
                {
                    MessageBox.Show(ex2.Message);
                    oleDbCommand1.Dispose();
                    oleDbConnection3.Close();
                    File.Delete(h_template_file);
                    return false;
                }
            }

            DataTable aTable1 = myDataSet2.Tables[0];


            // The grid is cleared only after a successful Fill, so the failure branches above
            // leave its old rows in place.
            dw_list.Reset();
            h_insert_row = 0;

            h_temp = "";

            h_money=0;
			
			h_work_date="";
            int h_year_now = System.DateTime.Now.Year;

            String h_date="";


            oleDbCommand1.Dispose();
            oleDbConnection3.Close();


            int h_loop = 0;
            dw_list.SetRedrawOff();
            try
            {
                foreach (DataRow tmpRow in aTable1.Rows)
				{
					h_loop += 1;
					
                    if (h_loop >= 1)
					{
						// Unlike the other importers, this one passes 0 to InsertRow; the returned
						// row number is still stored as datano.
						h_insert_row = dw_list.InsertRow(0);
						dw_list.SetItemDouble(h_insert_row, "datano", h_insert_row);

						//시간자름
						//20110416 09:29:52			== 20110416
						//20150106181237				== 20150106
						//150107150123				== 20150107
						//tmpRow[1]를 읽어서 "-","/","." 제거 하고 첫 8개
                        h_temp = tmpRow[1].ToString().Trim();
                        h_temp=h_temp.Replace("-","").Trim();h_temp=h_temp.Replace("/","").Trim();h_temp=h_temp.Replace(".","").Trim();
						h_date=h_temp;

						// Trace: "2015-01-06 18:12:37" becomes "20150106 18:12:37", and its space
						// at index 8 is greater than 7, so the first 8 characters are kept. For
						// "15.01.07 15:01" the result is "150107 15:01", the space is at 6 and the
						// value starts with "1", so "20" plus "150107" gives "20150107".
						int n_find=h_temp.IndexOf(" ");
						if(n_find>7)
						{
							h_date=h_temp.Substring(0,8);
						}
						else if(h_temp.StartsWith("2") && h_temp.Length >= 8)
						{
							h_date=h_temp.Substring(0,8);
						}
						else
						{
							// A value with fewer than 6 characters, such as an empty cell, makes
							// Substring throw, and the outer catch then removes this row and ends
							// the import.
							h_date="20"+h_temp.Substring(0,6);
						}
                        dw_list.SetItemString(h_insert_row, "noteDate", h_date);
                        dw_list.SetItemString(h_insert_row, "o_bankdate", h_date);

                        h_process = tmpRow[6].ToString();
                        dw_list.SetItemString(h_insert_row, "notememo", h_process);
                        dw_list.SetItemString(h_insert_row, "o_bankmemo", h_process);

    					try
						{
							h_temp = tmpRow[3].ToString().Replace(",","");
							h_temp = h_temp.Replace(" ","");
							h_temp = h_temp.Replace("원","");
						}
						catch (Exception ex3)
						{
							ex3.Message.ToString();
							h_temp = "0";
						}
                    
						try
						{
							h_money = Convert.ToInt32(h_temp);
						}
						catch (Exception ex4)
						{
							ex4.Message.ToString();
							h_money = 0;
						}
    
                        // Columns 3 and 4 are checked independently. If both are positive, the
                        // column 4 block runs last and leaves datatype "1" with its amount.
                        if (h_money > 0)
                        {
                            dw_list.SetItemDouble(h_insert_row, "noteMoney", h_money);
                            dw_list.SetItemString(h_insert_row, "datatype", "2");
                            dw_list.SetItemDouble(h_insert_row, "o_bankmoney", h_money);
                        }


                        try
                        {
                            h_temp = tmpRow[4].ToString().Replace(",","");
                            h_temp = h_temp.Replace(" ","");
                            h_temp = h_temp.Replace("원","");
                        }
                        catch (Exception ex3)
                        {
                            ex3.Message.ToString();
                            h_temp = "0";
                        }
                    
                        try
                        {
                            h_money = Convert.ToInt32(h_temp);
                        }
                        catch (Exception ex4)
                        {
                            ex4.Message.ToString();
                            h_money = 0;
                        }
    
                        if (h_money > 0)
                        {
                            dw_list.SetItemDouble(h_insert_row, "noteMoney", h_money);
                            dw_list.SetItemString(h_insert_row, "datatype", "1");
                            dw_list.SetItemDouble(h_insert_row, "o_bankmoney", h_money);
                        }
                    }
                }
            }
            catch (Exception ex3)
            {
                // This failure branch deletes the temporary copy before removing the row in
                // progress and restoring redraw.
                File.Delete(h_template_file);
                dw_list.DeleteRow(h_insert_row);
                dw_list.SetRedrawOn();
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            dw_list.SetRedrawOn();

            dw_list.Refresh();
            dw_list.Invalidate();

            // The copy is deleted only after the grid is filled, because Jet reads from it until
            // the connection closes.
            File.Delete(h_template_file);

            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return true;
        }
    }
}
