/*
 * Imports bank transaction lists saved as HTML-format Excel files into the dw_list grid through
 * the Jet OLE DB HTML Import provider, and fills the SCode combo boxes from a code table.
 * getExcelFromCU first rewrites the chosen file through two temporary HTML files so that only one
 * inner table is left, while getExcelFromNH searches the raw file for a header text and passes the
 * path to the company or the personal reader, which open the file as it is. Each importer fills a
 * DataSet with one table, closes the connection, and then inserts grid rows, writing the date,
 * memo and amount into both the note fields and the matching o_bank fields. A positive amount in
 * column 2 gives datatype "2" and one in column 3 gives datatype "1". Every importer resets the
 * ConnectionString of the shared oleDbConnection3 and replaces the shared oleDbCommand1; loadSCode
 * also replaces oleDbCommand1 but works on oleDbConnection1.
 */
namespace zalveNix
{
	using System;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.Data;

	public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills two parallel combo boxes, where index i of comboBoxSCode holds the code whose text
		/// sits at index i of comboBoxSCodeName. The connection is opened only when it is closed,
		/// and it is always closed at the end, so any later query on oleDbConnection1 must open it
		/// again.
		/// </summary>
		private void loadSCode() 
		{
			string sql = "";
			int li_year = DateTime.Now.Year;

			// Opening an already open OleDbConnection throws, so the state is checked first.
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}

			sql = " select ";
			sql += "		SCode, SCodeText ";
			sql += " from ";
			// The table name is built from the shared suffix FormZalveNixMain.is_postfix, so the
			// same query reads a different physical table for each suffix.
			sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			sql += "	where ";
			// The year filter comes from the local clock: before 2012 it selects '2010' rows,
			// otherwise '2012' rows. For example, a run in 2024 gives c_year = '2012'.
			if (li_year < 2012) {
				sql += "		c_year = '2010' and ";
			} else {
				sql += "		c_year = '2012' and ";
			}
			sql += "		type = '2' ";
			sql += "		and sCode <> '999'";
			// OLE DB binds "?" placeholders by position, not by name, so the single parameter
			// added below fills this slot whatever name it is given.
			sql += "		and noteid = ?";
			sql += "	order by SCode asc ";

			comboBoxSCode.Items.Clear();
			comboBoxSCodeName.Items.Clear();

			// The placeholder pair at index 0 keeps both lists aligned, and SelectedIndex = 0 at
			// the end shows it until the user picks a real code.
			comboBoxSCode.Items.Add("0");
			comboBoxSCodeName.Items.Add("선택해주십시오");

			oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
			// A null is_password is sent as an empty string, so the query still runs and simply
			// matches rows whose noteid is empty.
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader dr = oleDbCommand1.ExecuteReader();

			while (dr.Read()) {
				comboBoxSCode.Items.Add(dr.GetString(0));
				comboBoxSCodeName.Items.Add(dr.GetString(1));
			}

			dr.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			comboBoxSCodeName.SelectedIndex = 0;

		}
		/// <summary>
		/// Returns false when the dialog is cancelled or any step fails, and true after the grid is
		/// filled. The file is not queried directly. It is first copied to tmpFile.htm and then
		/// filtered into tmpFile2.htm, and only that second file is opened through OLE DB.
		/// </summary>
		private bool getExcelFromCU()
		{

			string isSelectedFile;
			//선택한 엑셀파일의 경로

			string is_sql;
			string is_tableName;
			string is_1;
			int ll_1 = 0;
			string aa;

			// Both temporary names are relative, so the files are created in the process's current
			// working directory and are overwritten on every import.
			string is_inputFile = "tmpFile.htm";
			string is_inputLine;

			string is_outputFile = "tmpFile2.htm";

			System.IO.FileStream fs_input;
			System.IO.FileStream fs_output;

			System.IO.StreamReader sr;
			System.IO.StreamWriter sw;

			int li_tagLine;

			DataTable myTable;
			DataSet myds;
			OleDbDataAdapter da;
			DataTable myTable2;

			int row;
			int li_count;
			string temp;
			int li_pos;

			if (openFileDialog1.ShowDialog() == DialogResult.Cancel) {
				return false;
			}

			isSelectedFile = openFileDialog1.FileName;
			
			try {
				//엑셀파일을 읽어서 HTML 문법 확인
				System.IO.File.Delete(is_inputFile);

				// The source is decoded with the system ANSI code page (Encoding.Default), and the
				// copy is written as UTF-16 (Encoding.Unicode) with a byte-order mark.
				fs_input = new System.IO.FileStream(isSelectedFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
				fs_output = new System.IO.FileStream(is_inputFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);

				sr = new System.IO.StreamReader(fs_input, System.Text.Encoding.Default);
				sw = new System.IO.StreamWriter(fs_output, System.Text.Encoding.Unicode);

				sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
				sw.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

				// Peek returns -1 only at the end of the stream, so every line of the source is
				// copied.
				while (sr.Peek() > -1) {
					is_inputLine = sr.ReadLine();
					is_inputLine = is_inputLine.Replace("\r", "\r\n");	//줄바꿈 문법이 다름
					sw.WriteLine(is_inputLine);

				}
				sr.Close();
				sw.Close();
				fs_input.Close();
				fs_output.Close();


				//엑셀파일을 읽어서 HTML 문법 확인(2)
				System.IO.File.Delete(is_outputFile);

				fs_input = new System.IO.FileStream(is_inputFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
				fs_output = new System.IO.FileStream(is_outputFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);

				// This StreamReader constructor detects byte-order marks, so the UTF-16 mark
				// written in the first pass makes it read tmpFile.htm as Unicode despite
				// Encoding.Default.
				sr = new System.IO.StreamReader(fs_input, System.Text.Encoding.Default);
				sw = new System.IO.StreamWriter(fs_output, System.Text.Encoding.Unicode);

				sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
				sw.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
				// li_tagLine counts "<table" lines, and output starts only once it passes 1. For
				// example, for the lines "<table>", "<tr>", "<table>", "<tr><td>a</td></tr>",
				// "</table>", "</table>", the counter goes 1, 1, 2, 2, 2. So the inner table is
				// written, including its "</table>" line, because the write comes before the reset
				// check.
				li_tagLine = 0;

				while (sr.Peek() > -1) {
					li_pos = 0;
					is_inputLine = sr.ReadLine();
					li_pos = is_inputLine.IndexOf("<table");
					if (li_pos > -1) {
						li_tagLine ++;
					}

					// The attributes are stripped before the line is written. Without the removal
					// of rowspan="2", a cell would span two rows of the imported table.
					is_inputLine = is_inputLine.Replace("rowspan=\"2\"", "");
					is_inputLine = is_inputLine.Replace("class=\"td_M3\"", "");
					is_inputLine = is_inputLine.Replace("class=\"td_M11\"", "");
					is_inputLine = is_inputLine.Replace("style=\"mso-number-format:\\@\"", "");
					is_inputLine = is_inputLine.Replace("class=\"td_M2\"", "");

					if (li_tagLine > 1) {
						sw.WriteLine(is_inputLine);
					}
					// Setting -1 after the first closing tag means two more "<table" lines would
					// be needed before anything is written again, so in practice only the first
					// inner table reaches tmpFile2.htm.
					if (is_inputLine.IndexOf("</table>") > -1 ) {
						li_tagLine = -1;
					}
				}
				sr.Close();
				sw.Close();
				fs_input.Close();
				fs_output.Close();
			} catch (Exception) {
				System.IO.File.Delete(is_inputFile);

				MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n" +
					"해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;

			}
			// HDR=YES makes the first row of the HTML table the column names, so it never appears
			// as a data row, and IMEX=1 reads mixed-type columns as text.
			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + is_outputFile 
				+ "\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
			try {
				oleDbConnection3.Open();
			} catch (Exception e) {
				MessageBox.Show(e.Message);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n" +
					"[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
					"또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n" + 
					"엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// The restriction array filters TABLE_TYPE to "TABLE", and the first listed table is
			// used, which is the single table left in tmpFile2.htm.
			myTable = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] {null, null, null, "TABLE"});
			is_tableName = myTable.Rows[0]["Table_Name"].ToString();
	
			is_sql = " select * from [" + is_tableName + "] ";

			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection3);

			myds = new DataSet();
			da = new OleDbDataAdapter(is_sql, oleDbConnection3);
			try {
				// A failed Fill shows the message, closes the connection, removes the temporary
				// files and returns false.
				da.Fill(myds);
			} catch (Exception e) {
				MessageBox.Show(e.Message);
				oleDbCommand1.Dispose();
				oleDbConnection3.Close();
				System.IO.File.Delete(is_inputFile);
				System.IO.File.Delete(is_outputFile);
				return false;
			} finally {
				if (da != null) {
					da.Dispose();
				}
			}

			// With the connection closed before the loop, rows are read only from the in-memory
			// DataTable.
			myTable2 = myds.Tables[0];

			dw_list.Reset();

			li_tagLine = 0;
			is_1 = "";
			row = 0;
			int li_year = DateTime.Now.Year;
			oleDbCommand1.Dispose();
			oleDbConnection3.Close();

			li_count = 0;
			temp = "";
			li_pos = 0;

			// Redraw stays off while rows are inserted, and both the success path and the failure
			// path turn it back on.
			dw_list.SetRedrawOff();

			try {
				// li_count >= 2 skips the first data row after the header row already taken by
				// HDR=YES. The columns used are: 1 for the date, 7 for the memo, 2 and 3 for the
				// amounts.
				foreach (DataRow dr in myTable2.Rows) {
					li_count++;
					if (li_count >= 2) {
						is_1 = dr[1].ToString().Trim();
            // A row whose column 1 is empty or holds only spaces is passed over before InsertRow,
            // so it adds no grid row.
            if (is_1.Replace(" ","") == "") {
              continue;
            }
            
            // The row number returned by InsertRow is the target of every setter below, and it is
            // also stored in datano.
            row = dw_list.InsertRow(1);
						dw_list.SetItemDouble(row, "datano", row);
			
						// Separators are removed before the length checks. For example,
						// "2024/03/05" becomes "20240305", has no space, starts with "2" and has 8
						// characters, so all 8 are kept.
						is_1 = is_1.Replace("-","").Trim();
						is_1 = is_1.Replace("/","").Trim();
						is_1 = is_1.Replace(".","").Trim();

						temp = is_1;
						li_pos = is_1.IndexOf(" ");
						// A space after position 7 means the date is followed by a time, so the
						// first 8 digits are taken. Otherwise a value of 8 or more digits starting with "2"
						// is treated as a full year, and anything else as a two-digit year: "24.03.05"
						// becomes "240305", then "20240305". Fewer than 6 digits throw and abort
						// the whole import.
						if (li_pos > 7) {
							temp = is_1.Substring(0, 8);
						} else  {
							if (is_1.StartsWith("2") && is_1.Length >= 8) {
								temp = is_1.Substring(0, 8);
							} else {
								temp = "20" + is_1.Substring(0, 6);
							}
						}

						// The same date goes into both noteDate and o_bankdate, and the memo and
						// amounts below are also written in pairs.
						dw_list.SetItemString(row, "noteDate", temp);
						dw_list.SetItemString(row, "o_bankdate", temp);

						aa = dr[7].ToString();
						dw_list.SetItemString(row, "notememo", aa);
						dw_list.SetItemString(row, "o_bankmemo", aa);


						try {
							// Commas, spaces and the won sign are removed. For example,
							// "1,234,000원" becomes "1234000". A value that is non-numeric,
							// decimal, empty or above 2,147,483,647 fails in Convert.ToInt32 and
							// becomes 0.
							is_1 = dr[2].ToString().Replace(",","");
							is_1 = is_1.Replace(" ","");
							is_1 = is_1.Replace("원","");
						} catch (Exception) {
							is_1 = "0";
						}

						try {
							ll_1 = Convert.ToInt32(is_1);
						} catch (Exception) {
							ll_1 = 0;
						}


						// Only a positive amount is written, so a zero or negative cell leaves
						// noteMoney, o_bankmoney and datatype untouched.
						if (ll_1 > 0) {
							dw_list.SetItemDouble(row, "noteMoney", Convert.ToInt32(ll_1));
							dw_list.SetItemDouble(row, "o_bankmoney", Convert.ToInt32(ll_1));
							dw_list.SetItemString(row, "datatype", "2");
						}

						try {
							is_1 = dr[3].ToString().Replace(",","");
							is_1 = is_1.Replace(" ","");
							is_1 = is_1.Replace("원","");
						} catch (Exception) {
							is_1 = "0";
						}

						try {
							ll_1 = Convert.ToInt32(is_1);
						} catch (Exception) {
							ll_1 = 0;
						}

						// Column 3 is checked on its own, not as an else branch, so when both
						// columns are positive the column 3 amount and datatype "1" overwrite the
						// column 2 values.
						if (ll_1 > 0) {
							dw_list.SetItemDouble(row, "noteMoney", Convert.ToInt32(ll_1));
							dw_list.SetItemDouble(row, "o_bankmoney", Convert.ToInt32(ll_1));
							dw_list.SetItemString(row, "datatype", "1");
						}

					}
				}
			} catch (Exception) {
				// Any exception in the loop lands here, such as a Substring on a date shorter than
				// 6 characters or a missing column 7.
				System.IO.File.Delete(is_inputFile);
				System.IO.File.Delete(is_outputFile);
				// Only the row that failed is removed; rows already inserted stay in the list.
				dw_list.DeleteRow(row);
				dw_list.SetRedrawOn();

				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n" +
					"[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
					"또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n" + 
					"엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;

			}
			// Refresh and Invalidate after SetRedrawOn repaint the grid with all the inserted
			// rows.
			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate();

			System.IO.File.Delete(is_inputFile);
			System.IO.File.Delete(is_outputFile);

			MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n" +
				"계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
	
			return true;
		}
		/// <summary>
		/// Decides the layout by scanning the raw file for the header text "거래시간". If the text is
		/// found the company reader is used, otherwise the personal reader. Whatever the chosen
		/// reader returns is not passed on: true is returned whenever a reader was called.
		/// </summary>
		private bool getExcelFromNH()
		{
			string isSelectedFile;	//선택한 엑셀파일의 경로
			string is_inputLine;
			bool ib_company = false;

			if (openFileDialog1.ShowDialog() == DialogResult.Cancel) {
				return false;
			}

			isSelectedFile = this.openFileDialog1.FileName;
			
			try {
				//엑셀파일을 읽어서 개인거래 또는 기업거래 확인
				System.IO.FileStream fs_input = new System.IO.FileStream(isSelectedFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
				System.IO.StreamReader sr = new System.IO.StreamReader(fs_input, System.Text.Encoding.Default);

				sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

				// The search stops at the first matching line. The text is compared after decoding
				// with Encoding.Default, so a file in another encoding may fail to match and go to
				// the personal reader.
				while (sr.Peek() > -1) {
					is_inputLine = sr.ReadLine();
					if (is_inputLine.IndexOf("거래시간") > -1) {
						ib_company = true;
						break;
					}
				}
				sr.Close();
				fs_input.Close();
			} catch (Exception) {
				MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n" +
					"해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;

			}

			if (ib_company) {
				getExcelFromNH_Company(isSelectedFile);
			} else {
				getExcelFromNH_Person(isSelectedFile);
			}

			return true;
		}
		/// <summary>
		/// Opens the selected file directly as HTML, with no temporary copies, and reads the first
		/// listed table. Each row gives a date from column 1, a memo from column 6 and at most one
		/// amount, taken from column 2 or else column 3.
		/// </summary>
		private bool getExcelFromNH_Company(string as_file)
		{
			string isSelectedFile;	//선택한 엑셀파일의 경로

			string is_sql;
			string is_tableName;
			string is_1;
			int ll_1 = 0;
			string aa;

			isSelectedFile = as_file;

			oleDbConnection3.ConnectionString = 
				"Provider=Microsoft.Jet.OLEDB.4.0;" +
				"Data Source=\"" + isSelectedFile + "\";" + 
				"Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
			// A failed Open returns before any grid change, so dw_list keeps its previous
			// contents.
			try {
				oleDbConnection3.Open();
			} catch (Exception) {
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n" +
					"[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
					"또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n" + 
					"엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			DataTable myTable = oleDbConnection3.GetOleDbSchemaTable(
				System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] {null, null, null, "TABLE"});
			is_tableName = myTable.Rows[0]["Table_Name"].ToString();
			is_sql = " select * from [" + is_tableName + "] ";
			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection3);

			DataSet myds = new DataSet();
			OleDbDataAdapter da = new OleDbDataAdapter(is_sql, oleDbConnection3);
			try {
				da.Fill(myds);
			} catch (Exception e) {
				MessageBox.Show(e.Message);
				oleDbCommand1.Dispose();
				oleDbConnection3.Close();
				return false;
			} finally {
				if (da != null) {
					da.Dispose();
				}
			}

			DataTable myTable2 = myds.Tables[0];

			dw_list.Reset();

			int row = 0;
			int li_year = DateTime.Now.Year;
			oleDbCommand1.Dispose();
			oleDbConnection3.Close();

			int li_count = 0;

			dw_list.SetRedrawOff();
			try {
				foreach (DataRow dr in myTable2.Rows) {
					li_count++;
					// A DBNull cell gives "" from ToString, so the first row with an empty column
					// 0 ends the import, and any rows after it are ignored even if they hold data.
					if (dr[0].ToString() == "") {
						break;
					}
					
					row = dw_list.InsertRow(1);
					dw_list.SetItemDouble(row, "datano", row);
					// Dots and hyphens are removed and the first 8 characters kept. For example,
					// "2024.03.05 10:11:12" becomes "20240305 10:11:12" and then "20240305". A
					// value shorter than 8 characters throws and ends in the catch below.
					dw_list.SetItemString(row, "noteDate", dr[1].ToString().Replace(".","").Replace("-","").Substring(0, 8));
					dw_list.SetItemString(row, "o_bankdate", dr[1].ToString().Replace(".","").Replace("-","").Substring(0, 8));

					aa = dr[6].ToString();
					dw_list.SetItemString(row, "notememo", aa);
					dw_list.SetItemString(row, "o_bankmemo", aa);

					ll_1 = 0;
					try {
						is_1 = dr[2].ToString().Replace(",","");
						is_1 = is_1.Replace(" ","");
						is_1 = is_1.Replace("원","");
						// A blank column 2 is set to "0" here so that it reaches the else branch
						// without relying on the conversion failure.
						if (is_1.Trim() == "") {
							is_1 = "0";
						}
					} catch (Exception) {
						is_1 = "0";
					}

					try {
						ll_1 = Convert.ToInt32(is_1);
					} catch (Exception) {
						ll_1 = 0;
					}

					// The else branch means column 3 is read only when column 2 is not positive,
					// so a row never receives both amounts.
					if (ll_1 > 0) {
						dw_list.SetItemDouble(row, "noteMoney", Convert.ToInt32(ll_1));
						dw_list.SetItemDouble(row, "o_bankmoney", Convert.ToInt32(ll_1));
						dw_list.SetItemString(row, "datatype", "2");
					} else {
						try {
							is_1 = dr[3].ToString().Replace(",","");
							is_1 = is_1.Replace(" ","");
							is_1 = is_1.Replace("원","");
						} catch (Exception) {
							is_1 = "0";
						}

						try {
							ll_1 = Convert.ToInt32(is_1);
						} catch (Exception) {
							ll_1 = 0;
						}

						if (ll_1 > 0) {
							dw_list.SetItemDouble(row, "noteMoney", Convert.ToInt32(ll_1));
							dw_list.SetItemDouble(row, "o_bankmoney", Convert.ToInt32(ll_1));
							dw_list.SetItemString(row, "datatype", "1");
						}
					}
				}
			} catch (Exception) {
				// DeleteRow removes only the row being filled, so rows inserted before the failure
				// stay in the grid.
				dw_list.DeleteRow(row);
				dw_list.SetRedrawOn();

				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n" +
					"[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
					"또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n" + 
					"엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;

			}

			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate();

			MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n" +
				"계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return true;
		}
		/// <summary>
		/// Reads the second table listed by the schema. Date, memo and amount handling matches
		/// getExcelFromNH_Company, but there is no stop on a blank row: every row of the table is
		/// inserted.
		/// </summary>
		private bool getExcelFromNH_Person(string as_file)
		{
			string isSelectedFile;	//선택한 엑셀파일의 경로

			string is_sql;
			string is_tableName;
			string is_1;
			int ll_1 = 0;
			string aa;

			isSelectedFile = as_file;
			oleDbConnection3.ConnectionString = 
				"Provider=Microsoft.Jet.OLEDB.4.0;" +
				"Data Source=\"" + isSelectedFile + "\";" + 
				"Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
			try {
				oleDbConnection3.Open();
			} catch (Exception) {
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n" +
					"[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
					"또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n" + 
					"엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			DataTable myTable = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] {null, null, null, "TABLE"});
			// The personal layout reads the second listed table; a file with only one table stops
			// the import with a message.
			if (myTable.Rows.Count < 2) {
				oleDbConnection3.Close();
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n" +
					"[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
					"또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n" + 
					"엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			is_tableName = myTable.Rows[1]["Table_Name"].ToString();
		
			is_sql = " select * from [" + is_tableName + "] ";

			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection3);

			DataSet myds = new DataSet();
			OleDbDataAdapter da = new OleDbDataAdapter(is_sql, oleDbConnection3);
			try {
				da.Fill(myds);
			} catch (Exception e) {
				MessageBox.Show(e.Message);
				oleDbCommand1.Dispose();
				oleDbConnection3.Close();
				return false;
			} finally {
				if (da != null) {
					da.Dispose();
				}
			}

			DataTable myTable2 = myds.Tables[0];

			dw_list.Reset();

			int row = 0;
			int li_year = DateTime.Now.Year;
			oleDbCommand1.Dispose();
			oleDbConnection3.Close();

			int li_count = 0;

			dw_list.SetRedrawOff();
			try {
				// There is no row skip here, so every row the provider returns becomes a grid row,
				// and a row with a short date field aborts the whole loop through the catch.
				foreach (DataRow dr in myTable2.Rows) {
					li_count++;

					row = dw_list.InsertRow(1);
					dw_list.SetItemDouble(row, "datano", row);
					dw_list.SetItemString(row, "noteDate", dr[1].ToString().Replace(".","").Replace("-","").Substring(0, 8));
					dw_list.SetItemString(row, "o_bankdate", dr[1].ToString().Replace(".","").Replace("-","").Substring(0, 8));

					aa = dr[6].ToString();
					dw_list.SetItemString(row, "notememo", aa);
					dw_list.SetItemString(row, "o_bankmemo", aa);

					ll_1 = 0;
					try {
						is_1 = dr[2].ToString().Replace(",","");
						is_1 = is_1.Replace(" ","");
						is_1 = is_1.Replace("원","");
						if (is_1.Trim() == "") {
							is_1 = "0";
						}
					} catch (Exception) {
						is_1 = "0";
					}

					try {
						ll_1 = Convert.ToInt32(is_1);
					} catch (Exception) {
						ll_1 = 0;
					}

					// Column 3 is consulted only when column 2 is not positive, so the two amounts
					// are exclusive as in the company reader.
					if (ll_1 > 0) {
						dw_list.SetItemDouble(row, "noteMoney", Convert.ToInt32(ll_1));
						dw_list.SetItemString(row, "datatype", "2");
						dw_list.SetItemDouble(row, "o_bankmoney", Convert.ToInt32(ll_1));
					} else {
						try {
							is_1 = dr[3].ToString().Replace(",","");
							is_1 = is_1.Replace(" ","");
							is_1 = is_1.Replace("원","");
						} catch (Exception) {
							is_1 = "0";
						}

						try {
							ll_1 = Convert.ToInt32(is_1);
						} catch (Exception) {
							ll_1 = 0;
						}

						if (ll_1 > 0) {
							dw_list.SetItemDouble(row, "noteMoney", Convert.ToInt32(ll_1));
							dw_list.SetItemString(row, "datatype", "1");
							dw_list.SetItemDouble(row, "o_bankmoney", Convert.ToInt32(ll_1));
						}
					}
				}
			} catch (Exception) {
				dw_list.DeleteRow(row);
				dw_list.SetRedrawOn();

				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n" +
					"[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
					"또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n" + 
					"엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;

			}

			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate();

			MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n" +
				"계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return true;
		}
		/// <summary>
		/// Reads the second listed table into the grid and returns true without a success message.
		/// Unlike getExcelFromNH_Person, it also removes spaces from the date, checks both amount
		/// columns independently, and writes the row number to "dataNo".
		/// </summary>
		private bool getFromNH_Person(string as_file)
		{
			string isSelectedFile;	//선택한 엑셀파일의 경로

			string is_sql;
			string is_tableName;
			string is_1;
			int ll_1 = 0;
			string aa;

			isSelectedFile = as_file;
			oleDbConnection3.ConnectionString = 
				"Provider=Microsoft.Jet.OLEDB.4.0;" +
				"Data Source=\"" + isSelectedFile + "\";" + 
				"Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
			try {
				oleDbConnection3.Open();
			} catch (Exception) {
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n" +
					"[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
					"또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n" + 
					"엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			DataTable myTable = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] {null, null, null, "TABLE"});
			is_tableName = myTable.Rows[1]["Table_Name"].ToString();
		
			is_sql = " select * from [" + is_tableName + "] ";

			oleDbCommand1 = new OleDbCommand(is_sql, oleDbConnection3);

			// The reader is read to the end and closed before the adapter runs, because an
			// OleDbConnection allows only one open reader at a time.
			OleDbDataReader dr = oleDbCommand1.ExecuteReader();
			while (dr.Read()){
			}
			dr.Close();
			oleDbCommand1.Dispose();

			DataSet myds = new DataSet();
			OleDbDataAdapter da = new OleDbDataAdapter(is_sql, oleDbConnection3);
			try {
				// True is also the adapter's default, so the filled rows come out in the Unchanged
				// state.
				da.AcceptChangesDuringFill = true;
				// Fill leaves an already open connection open, so the connection is closed
				// explicitly further down.
				da.Fill(myds);
			} catch (Exception e) {
				// A Fill error is only shown, and execution carries on to the grid loop instead of
				// returning.
				MessageBox.Show(e.Message);
			} finally {
				if (da != null) {
					da.Dispose();
				}
			}

			DataTable myTable2 = myds.Tables[0];

			dw_list.Reset();

			int row = 0;
			int li_year = DateTime.Now.Year;
			oleDbCommand1.Dispose();
			oleDbConnection3.Close();

			int li_count = 0;

			dw_list.SetRedrawOff();
			try {
				foreach (DataRow dr1 in myTable2.Rows) {
					li_count++;

					row = dw_list.InsertRow(1);
					dw_list.SetItemDouble(row, "dataNo", row);
					
					// Spaces are removed as well as dots and hyphens. For example, "2024. 03. 05"
					// becomes "20240305", whereas the other NH readers would keep "2024 03 " in
					// the first 8 characters.
					dw_list.SetItemString(row, "noteDate", dr1[1].ToString().Replace(".","").Replace("-","").Replace(" ","").Substring(0, 8));
					dw_list.SetItemString(row, "o_bankdate", dr1[1].ToString().Replace(".","").Replace("-","").Replace(" ","").Substring(0, 8));

					aa = dr1[6].ToString();
					dw_list.SetItemString(row, "notememo", aa);

					ll_1 = 0;
					try {
						is_1 = dr1[2].ToString().Replace(",","");
						is_1 = is_1.Replace(" ","");
						is_1 = is_1.Replace("원","");
						if (is_1.Trim() == "") {
							is_1 = "0";
						}
					} catch (Exception) {
						is_1 = "0";
					}

					try {
						ll_1 = Convert.ToInt32(is_1);
					} catch (Exception) {
						ll_1 = 0;
					}

					if (ll_1 > 0) {
						// The amount written is converted again from the cleaned string, which
						// gives the same value as ll_1 because that conversion has just succeeded.
						dw_list.SetItemDouble(row, "noteMoney", Convert.ToInt32(is_1));
						dw_list.SetItemString(row, "datatype", "2");
						dw_list.SetItemDouble(row, "o_bankmoney", Convert.ToInt32(is_1));
					}
					try {
						is_1 = dr1[3].ToString().Replace(",","");
						is_1 = is_1.Replace(" ","");
						is_1 = is_1.Replace("원","");
					} catch (Exception) {
						is_1 = "0";
					}
					try {
						ll_1 = Convert.ToInt32(is_1);
					} catch (Exception) {
						ll_1 = 0;
					}


					// Both columns are evaluated, so a positive column 3 overwrites the amount and
					// datatype set from column 2.
					if (ll_1 > 0) {
						dw_list.SetItemDouble(row, "noteMoney", Convert.ToInt32(is_1));
						dw_list.SetItemString(row, "datatype", "1");
						dw_list.SetItemDouble(row, "o_bankmoney", Convert.ToInt32(is_1));
					}

					is_1 = dr1[4].ToString().Replace(",","");
					is_1 = is_1.Replace(" ","");
					is_1 = is_1.Replace("원","");
					if (is_1.Trim() == "") {
						is_1 = "0";
					}
					// o_bankmemo is set last, so an exception earlier in the row leaves it unset
					// on the row that the catch then deletes.
					dw_list.SetItemString(row, "o_bankmemo", aa);
				}
			} catch (Exception) {
				// As in the other readers, only the failing row is deleted, and earlier rows
				// remain in dw_list.
				dw_list.DeleteRow(row);
				dw_list.SetRedrawOn();

				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n" +
					"[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n" +
					"또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n" + 
					"엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;

			}

			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate();

			return true;
		}

	}
}
