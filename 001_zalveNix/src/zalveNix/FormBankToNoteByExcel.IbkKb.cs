using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Data.OleDb;
using System.Text;
using System.IO;

namespace zalveNix
{
	public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns false when the dialog is cancelled or when any later step fails, in each case
        /// after a message except on cancel, and true only after the whole table has been added to
        /// the grid.
        /// </summary>
        private bool getExcelFromIBK() //IBK는 HTML이라서 따로 하드코딩
        {
            if (openFileDialog1.ShowDialog() == DialogResult.Cancel) return false;

            string as_file = openFileDialog1.FileName;

            String sql     = "";
            String Sheetname = "";
            String ls_bank = "";
            int li_price = 0;
            String memo = "";
            // A relative path, so the copy lands in the current working directory; the open
            // banking reader uses the same name, and both delete it on every exit taken after it
            // is created.
            String tmpfile = "tmpFile.htm";

            String line = "";
            int li_pos = 0;
            // Once set, lb_change is never cleared, so every line from the header line to the end
            // of the file is copied and every line before it is dropped.
            bool lb_change = false;

            try
            {
                // The old copy is removed first because FileMode.OpenOrCreate does not truncate,
                // so a longer leftover file would keep stale bytes past the end of the new text.
                System.IO.File.Delete(tmpfile);

                System.IO.FileStream fread = new System.IO.FileStream(as_file, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
                System.IO.FileStream fcreate = new System.IO.FileStream(tmpfile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);

                // The source is decoded with the system default code page and written back as
                // UTF-16, so the HTML Import reads the copy rather than the original bytes.
                System.IO.StreamReader sw_read  = new System.IO.StreamReader(fread, System.Text.Encoding.Default);
                System.IO.StreamWriter sw_write = new System.IO.StreamWriter(fcreate, System.Text.Encoding.Unicode);

                sw_read.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                sw_write.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                // Peek returns -1 at end of stream, which ends the copy loop.
                while (sw_read.Peek() > -1)
                {
                    li_pos = 0;
                    line = sw_read.ReadLine();

                    // The header row is found by this text alone; a file where it never appears
                    // produces an empty copy, which leads to the no-table message further down.
                    li_pos = line.IndexOf("거래일시</");
                    if (li_pos > -1)
                    {
                        // The prefix opens a new table and adds one empty cell at the start of the
                        // header row, so the header line becomes the first row of a table the
                        // import can list.
                        line = "<table><TR><TD style='border-top:none'></TD>" + line;
                        lb_change = true;
                    }

                    if (lb_change)
                    {
                        sw_write.WriteLine(line);
                    }
                }

                sw_read.Close();
                sw_write.Close();

                fread.Close();
                fcreate.Close();

            }
            catch (Exception e)
            {
                System.IO.File.Delete(tmpfile);
                MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // HDR=YES makes the first row of each HTML table the column names, and IMEX=1 has Jet
            // read mixed columns as text, so the cells below arrive as strings that are cleaned by
            // hand.
            oleDbConnection3.ConnectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"", tmpfile);

            try
            {
                oleDbConnection3.Open();
            }catch(Exception e)
            {
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
                "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK , MessageBoxIcon.Warning);
                System.IO.File.Delete(tmpfile);
                return false;
            }

            // Each HTML table the provider finds in the copy is listed as one row of schemaTable
            // with its name in Table_Name.
            DataTable schemaTable = oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            // Only the first table found in the converted HTML is read. A file without the header
            // line leaves no table, and the import stops with a message.
            if (schemaTable.Rows.Count == 0)
            {
                oleDbConnection3.Close();
                System.IO.File.Delete(tmpfile);
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
                "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            Sheetname = schemaTable.Rows[0]["Table_Name"].ToString();
            // The table name is placed in square brackets so names with spaces or symbols still
            // form a valid select.
            sql       = " select * from [" + Sheetname + "] ";

            //2012-12-20 추가
            oleDbCommand1 = new OleDbCommand(sql, oleDbConnection3);

            DataSet ds = new DataSet();

            OleDbDataAdapter da = new OleDbDataAdapter(sql, oleDbConnection3);
            try
            {
                // A failed fill is shown to the user and ends the import with the connection
                // closed.
                da.Fill(ds);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                oleDbCommand1.Dispose();
                oleDbConnection3.Close();
                System.IO.File.Delete(tmpfile);
                return false;
            }
            finally
            {
                da.Dispose();
            }

            // Fill puts the single selected table into ds, so index 0 is that table.
            DataTable dt = ds.Tables[0];

            // The grid is reset before any row is inserted, so an import does not add to rows from
            // an earlier one.
            dw_list.Reset();

            int li_insert_row = 0;

            line = "";

            int li_year = System.DateTime.Now.Year;

            // The rows are already copied into dt, so the command and connection are released
            // before the loop reads them.
            oleDbCommand1.Dispose();
            oleDbConnection3.Close();

            int li_seq = 0;

            String ls_date = "";

            int li_blank = 0;

            // Redraw stays off while rows are added; both the normal exit and the error exit turn
            // it back on.
            dw_list.SetRedrawOff();

            try
            {
                foreach (DataRow drow in dt.Rows)
                {
                    li_seq++;

                    // Rows whose first cell is blank are skipped; li_seq still counts them because
                    // it is incremented first.
                    if (drow[0].ToString().Trim() == "") continue;

                    // The row number returned by InsertRow is the key for every SetItem call on
                    // this row and is also stored as datano.
                    li_insert_row = dw_list.InsertRow(1);

                    dw_list.SetItemDouble(li_insert_row, "datano", li_insert_row);

                    // Dashes, slashes and dots are removed, but a space and colons in a time part
                    // stay, so the space can still be found below.
                    line = drow[1].ToString().Trim();
                    line = line.Replace("-", "").Trim();
                    line = line.Replace("/", "").Trim();
                    line = line.Replace(".", "").Trim();

                    ls_date = line;

                    //IBK는 최근 거래내역과 중간테이블을 합친 쿼리로 거래내역을 보여준다
                    //따라서, 8자리가 넘을 경우 잘라내서 8자리만 사용
                    li_blank = line.IndexOf(" ");
                    // For example "yyyy-MM-dd HH:mm" becomes "yyyyMMdd HH:mm", the space is at
                    // index 8, and "yyyyMMdd" is kept.
                    if (li_blank > 7)
                    {
                        ls_date = line.Substring(0, 8);
                    }
                    else if (line.StartsWith("2") && line.Length >= 8)
                    {
                        // With no time part, a value of eight or more characters starting with "2"
                        // is taken as a four-digit year, so the first eight characters form
                        // yyyyMMdd.
                        ls_date = line.Substring(0, 8);
                    }
                    else
                    {
                        // A two-digit year such as "yy.MM.dd" becomes "yyMMdd" and then
                        // "20yyMMdd"; text shorter than six characters throws here and ends the
                        // whole import through the outer catch.
                        ls_date = "20" + line.Substring(0, 6);
                    }

                    // The same date string goes into noteDate and o_bankdate, so both start equal.
                    dw_list.SetItemString(li_insert_row, "noteDate", ls_date);
                    dw_list.SetItemString(li_insert_row, "o_bankdate", ls_date);

                    // Column 5 holds the memo text, copied as is without trimming.
                    memo = drow[5].ToString();

                    dw_list.SetItemString(li_insert_row, "notememo", memo);
                    dw_list.SetItemString(li_insert_row, "o_bankmemo", memo);

                    // Reading a column that does not exist throws inside this try, so a short row
                    // gives "0" instead of stopping the import.
                    try
                    {
                        ls_bank = drow[2].ToString().Replace(",", "");
                        ls_bank = ls_bank.Replace(" ", "");
                        ls_bank = ls_bank.Replace("원", "");
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        ls_bank = "0";
                    }
                    try
                    {
                        // For example "1,500원" is cleaned to "1500" and gives 1500; empty text,
                        // decimals, other characters or values beyond the Int32 range throw and
                        // give 0.
                        li_price = Convert.ToInt32(ls_bank);
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        li_price = 0;
                    }

                    // Only a positive amount is written, so zero, negative or unreadable values
                    // leave noteMoney, datatype and o_bankmoney unset for this column.
                    if (li_price > 0)
                    {
                        dw_list.SetItemDouble(li_insert_row, "noteMoney", li_price);
                        dw_list.SetItemString(li_insert_row, "datatype", "2");
                        dw_list.SetItemDouble(li_insert_row, "o_bankmoney", li_price);
                    }

                    try
                    {
                        ls_bank = drow[3].ToString().Replace(",", "");
                        ls_bank = ls_bank.Replace(" ", "");
                        ls_bank = ls_bank.Replace("원", "");
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        ls_bank = "0";
                    }
                    try
                    {
                        li_price = Convert.ToInt32(ls_bank);
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        li_price = 0;
                    }

                    // This runs after the column 2 block, so when both columns hold a positive
                    // amount, column 3 overwrites the money and datatype becomes "1".
                    if (li_price > 0)
                    {
                        dw_list.SetItemDouble(li_insert_row, "noteMoney", li_price);
                        dw_list.SetItemString(li_insert_row, "datatype", "1");
                        dw_list.SetItemDouble(li_insert_row, "o_bankmoney", li_price);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the row being filled when the exception hit is removed. Rows inserted
                // earlier stay in the grid, and redraw is turned back on.
                dw_list.DeleteRow(li_insert_row);
                dw_list.SetRedrawOn();
                System.IO.File.Delete(tmpfile);
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
                "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Redraw is restored before Refresh and Invalidate so the added rows are painted.
            dw_list.SetRedrawOn();

            dw_list.Refresh();
            dw_list.Invalidate(false);

            // The copy is removed only after every row has been read from dt.
            System.IO.File.Delete(tmpfile);
            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        /// <summary>
        /// Reads the whole chosen file as text to pick a reader, then returns true once the scan
        /// has succeeded, without passing on the chosen reader's result; each reader shows its own
        /// messages.
        /// </summary>
        private bool getExcelFromKB()
        {
            if (openFileDialog1.ShowDialog() == DialogResult.Cancel) return false;

            string as_file = openFileDialog1.FileName;

            String line = "";
            // Both flags are set if their text appears on any line and are never cleared, so the
            // result depends on the whole file, not on where the text appears.
            bool lb_personal = false;
			bool opbanking = false;

                try
                {
                    // The file is only read here; the chosen reader opens it again by name.
                    System.IO.FileStream fread = new System.IO.FileStream(as_file, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);

                    System.IO.StreamReader sw_read  = new System.IO.StreamReader(fread, System.Text.Encoding.Default);

                    sw_read.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                    while (sw_read.Peek() > -1)
                    {
                        line = sw_read.ReadLine();

						if (line.IndexOf("출금가능금액") > -1)
                        {
                            lb_personal = true;
                        }

						// Finding "UTF-8" also sets lb_personal, so the open banking reader is
						// picked whether or not the personal marker text was found.
						if (line.IndexOf("UTF-8") > -1)
                        {
                            lb_personal = true;
							opbanking = true;
                        }
                    }

                    sw_read.Close();

                    fread.Close();

                }
                catch (Exception e)
                {
                    MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                // Open banking is checked before the plain personal layout, and a file with
                // neither marker goes to the company reader.
                if (lb_personal)
                {
                    if (opbanking) {
						getExcelFromKB_ByPersonOpenBanking(as_file);
					}
					else
					{
						getExcelFromKB_ByPerson(as_file);
					}
				}
                else
                {
                    getExcelFromKB_ByCompany(as_file);
                }
                
                return true;
        }

        /// <summary>
        /// Copies the file into tmpFile.htm, reads the second table of the copy and fills the grid;
        /// returns false after a message on any failure and true after a full import.
        /// </summary>
        private bool getExcelFromKB_ByPersonOpenBanking(string as_file)
        {
            String sql = "";
            String Sheetname = "";
            String ls_bank = "";
            int li_price = 0;
            String memo = "";
            String tmpfile = "tmpFile.htm";

            String line = "";

            try
            {
				// The old copy is removed so OpenOrCreate writes into an empty file without
				// leftover bytes.
				System.IO.File.Delete(tmpfile);
				
                System.IO.FileStream fread = new System.IO.FileStream(as_file, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
                System.IO.FileStream fcreate = new System.IO.FileStream(tmpfile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);

                // Unlike the IBK reader, the source is decoded as UTF-8, matching the marker that
                // led here, and written as UTF-16.
                System.IO.StreamReader sw_read  = new System.IO.StreamReader(fread, System.Text.Encoding.UTF8);
                System.IO.StreamWriter sw_write = new System.IO.StreamWriter(fcreate, System.Text.Encoding.Unicode);

                sw_read.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                sw_write.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                while (sw_read.Peek() > -1)
                {

                    line = sw_read.ReadLine();

					 // Every line is copied unchanged; only the encoding differs from the source.
					 sw_write.WriteLine(line);

                }

                sw_read.Close();
                sw_write.Close();

                fread.Close();
                fcreate.Close();

            }
            catch (Exception e)
            {
                System.IO.File.Delete(tmpfile);
                MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The same HTML Import settings as the IBK reader are used, so the first row of each
            // table gives the column names.
            oleDbConnection3.ConnectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"", tmpfile);

            try
            {
                oleDbConnection3.Open();
            }
            catch (Exception exdb)
            {
                
                System.IO.File.Delete(tmpfile);
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
                "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            DataTable schemaTable = oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            // This layout's transactions are in the second table of the HTML. If the file has
            // fewer than two tables, the import stops with a message.
            if (schemaTable.Rows.Count < 2)
            {
                oleDbConnection3.Close();
                System.IO.File.Delete(tmpfile);
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
                "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Index 1 selects the second table listed by the provider.
            Sheetname = schemaTable.Rows[1]["Table_Name"].ToString();
            sql       = " select * from [" + Sheetname + "] ";

            //2012-12-20 추가
            oleDbCommand1 = new OleDbCommand(sql, oleDbConnection3);

            DataSet ds = new DataSet();

            OleDbDataAdapter da = new OleDbDataAdapter(sql, oleDbConnection3);
            try
            {
                da.Fill(ds);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                oleDbCommand1.Dispose();
                oleDbConnection3.Close();
                System.IO.File.Delete(tmpfile);
                return false;
            }
            finally
            {
                da.Dispose();
            }

            DataTable dt = ds.Tables[0];

            dw_list.Reset();

            int li_insert_row = 0;

            int li_year = System.DateTime.Now.Year;

            line = "";


            // The rows are already in dt, so the connection is closed before the loop.
            oleDbCommand1.Dispose();
            oleDbConnection3.Close();

            int li_seq = 0;

            String ls_date = "";

            dw_list.SetRedrawOff();

            try
            {
                foreach (DataRow drow in dt.Rows)
                {
                    li_seq++;

                    // A blank first cell marks a row to skip; here column 0 is also the date
                    // column.
                    if (drow[0].ToString().Trim() == "") continue;
                    li_insert_row = dw_list.InsertRow(1);
                    dw_list.SetItemDouble(li_insert_row, "datano", li_insert_row);

                    // Spaces are removed first and then the separators, so "yyyy.MM.dd HH:mm"
                    // becomes "yyyyMMddHH:mm" and its first eight characters are the date.
                    line = drow[0].ToString().Trim().Replace(" ","");
                    line = line.Replace("-", "").Trim();
                    line = line.Replace("/", "").Trim();
                    line = line.Replace(".", "").Trim();

					// A date shorter than eight characters after cleaning throws here, which
					// removes the current row and ends the import through the outer catch.
					ls_date = line.Substring(0,8);

                    dw_list.SetItemString(li_insert_row, "noteDate", ls_date);
                    dw_list.SetItemString(li_insert_row, "o_bankdate", ls_date);

                    // Column 2 holds the memo in this layout.
                    memo = drow[2].ToString();

                    dw_list.SetItemString(li_insert_row, "notememo", memo);
                    dw_list.SetItemString(li_insert_row, "o_bankmemo", memo);

                    try
                    {
                        // Column 4 is the first amount column; a missing column gives "0" rather
                        // than an error.
                        ls_bank = drow[4].ToString().Replace(",", "");
                        ls_bank = ls_bank.Replace(" ", "");
                        ls_bank = ls_bank.Replace("원", "");
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        ls_bank = "0";
                    }
                    try
                    {
                        // "12,000원" cleans to "12000" and converts to 12000; text that is not a
                        // whole number within Int32 range gives 0.
                        li_price = Convert.ToInt32(ls_bank);
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        li_price = 0;
                    }

                    // Only a positive value is stored, with datatype "2".
                    if (li_price > 0)
                    {
                        dw_list.SetItemDouble(li_insert_row, "noteMoney", li_price);
                        dw_list.SetItemString(li_insert_row, "datatype", "2");
                        dw_list.SetItemDouble(li_insert_row, "o_bankmoney", li_price);
                    }

                    try
                    {
                        // Column 5 is the second amount column; a positive value here replaces the
                        // one from column 4 and sets datatype "1".
                        ls_bank = drow[5].ToString().Replace(",", "");
                        ls_bank = ls_bank.Replace(" ", "");
                        ls_bank = ls_bank.Replace("원", "");
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        ls_bank = "0";
                    }
                    try
                    {
                        li_price = Convert.ToInt32(ls_bank);
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        li_price = 0;
                    }

                    if (li_price > 0)
                    {
                        dw_list.SetItemDouble(li_insert_row, "noteMoney", li_price);
                        dw_list.SetItemString(li_insert_row, "datatype", "1");
                        dw_list.SetItemDouble(li_insert_row, "o_bankmoney", li_price);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the row being filled is removed; rows already added stay in the grid.
                dw_list.DeleteRow(li_insert_row);
                dw_list.SetRedrawOn();
                System.IO.File.Delete(tmpfile);
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
                "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            dw_list.SetRedrawOn();

            dw_list.Refresh();
            dw_list.Invalidate(false);

            System.IO.File.Delete(tmpfile);
            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        /// <summary>
        /// Reads the second table of the chosen file directly, without a temporary copy, and fills
        /// the grid; returns false after a message on any failure and true after a full import.
        /// </summary>
        private bool getExcelFromKB_ByCompany(string as_file)
        {
            String sql = "";
            String Sheetname = "";
            String ls_bank = "";
            int li_price = 0;
            String memo = "";
            String tmpfile = "tmpFile.htm";

            String line = "";

            // Data Source points at the chosen file itself, so no conversion or re-encoding
            // happens before the import.
            oleDbConnection3.ConnectionString = String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"", as_file);

            try
            {
                oleDbConnection3.Open();
            }
            catch (Exception e)
            {
                // The provider's own error text is shown first, then the same general message the
                // other readers use.
                MessageBox.Show(e.Message);
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
                "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            DataTable schemaTable = oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            // Fewer than two tables means the layout does not match, and the import stops before
            // the grid is reset.
            if (schemaTable.Rows.Count < 2)
            {
                oleDbConnection3.Close();
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
                "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Index 1 selects the second listed table, the same choice as the open banking reader.
            Sheetname = schemaTable.Rows[1]["Table_Name"].ToString();
            sql = " select * from [" + Sheetname + "] ";

            //2012-12-20 추가
            oleDbCommand1 = new OleDbCommand(sql, oleDbConnection3);

            DataSet ds = new DataSet();

            OleDbDataAdapter da = new OleDbDataAdapter(sql, oleDbConnection3);
            try
            {
                da.Fill(ds);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                oleDbCommand1.Dispose();
                oleDbConnection3.Close();
                System.IO.File.Delete(tmpfile);
                return false;
            }
            finally
            {
                da.Dispose();
            }

            DataTable dt = ds.Tables[0];

            dw_list.Reset();

            int li_insert_row = 0;

            int li_year = System.DateTime.Now.Year;

            line = "";


            oleDbCommand1.Dispose();
            oleDbConnection3.Close();

            int li_seq = 0;

            String ls_date = "";

            dw_list.SetRedrawOff();

            try
            {
                foreach (DataRow drow in dt.Rows)
                {
                    li_seq++;

                    // Rows with a blank first cell are skipped, although the date is taken from
                    // column 1.
                    if (drow[0].ToString().Trim() == "") continue;

                    li_insert_row = dw_list.InsertRow(1);

                    dw_list.SetItemDouble(li_insert_row, "datano", li_insert_row);

                    // Spaces are removed before the separators, so a date with a time part becomes
                    // one run of characters whose first eight are "yyyyMMdd".
                    line = drow[1].ToString().Trim().Replace(" ","");
                    line = line.Replace("-", "").Trim();
                    line = line.Replace("/", "").Trim();
                    line = line.Replace(".", "").Trim();

					// A cleaned date shorter than eight characters throws and ends the import
					// through the outer catch.
					ls_date = line.Substring(0, 8);

                    dw_list.SetItemString(li_insert_row, "noteDate", ls_date);

                    dw_list.SetItemString(li_insert_row, "o_bankdate", ls_date);

                    // Column 7 is the preferred memo; when it is empty or only spaces, column 6 is
                    // used instead.
                    memo = drow[7].ToString();

                    if (memo.Replace(" ", "") == "")
                    {
                        memo = drow[6].ToString();
                    }

                    dw_list.SetItemString(li_insert_row, "notememo", memo);
                    dw_list.SetItemString(li_insert_row, "o_bankmemo", memo);

                    //입금
                    try
                    {
                        ls_bank = drow[2].ToString().Replace(",", "");
                        ls_bank = ls_bank.Replace(" ", "");
                        ls_bank = ls_bank.Replace("원", "");
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        ls_bank = "0";
                    }
                    try
                    {
                        // A cleaned deposit such as "3,000원" becomes "3000" and 3000; anything
                        // that is not a whole Int32 gives 0.
                        li_price = Convert.ToInt32(ls_bank);
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        li_price = 0;
                    }

                    // A positive deposit is stored with datatype "2".
                    if (li_price > 0)
                    {
                        dw_list.SetItemDouble(li_insert_row, "noteMoney", li_price);
                        dw_list.SetItemString(li_insert_row, "datatype", "2");
                        dw_list.SetItemDouble(li_insert_row, "o_bankmoney", li_price);
                    }

                    //출금
                    try
                    {
                        ls_bank = drow[3].ToString().Replace(",", "");
                        ls_bank = ls_bank.Replace(" ", "");
                        ls_bank = ls_bank.Replace("원", "");
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        ls_bank = "0";
                    }
                    try
                    {
                        li_price = Convert.ToInt32(ls_bank);
                    }
                    catch (Exception exp)
                    {
                        String ss = exp.Message;
                        li_price = 0;
                    }

                    // A positive withdrawal is stored with datatype "1" and replaces any deposit
                    // written just above for the same row.
                    if (li_price > 0)
                    {
                        dw_list.SetItemDouble(li_insert_row, "noteMoney", li_price);
                        dw_list.SetItemString(li_insert_row, "datatype", "1");
                        dw_list.SetItemDouble(li_insert_row, "o_bankmoney", li_price);
                    }
                }
            }
            catch (Exception e)
            {
                // The row in progress is removed and redraw restored before the message, so the
                // grid is left showing the rows added before the failure.
                dw_list.DeleteRow(li_insert_row);
                dw_list.SetRedrawOn();
                System.IO.File.Delete(tmpfile);
                MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
                "또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            dw_list.SetRedrawOn();

            dw_list.Refresh();
            dw_list.Invalidate(false);

            System.IO.File.Delete(tmpfile);
            MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
	}
}
