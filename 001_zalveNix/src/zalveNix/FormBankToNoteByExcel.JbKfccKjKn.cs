/*
 * Four importers load a bank statement exported to Excel into the dw_list grid, one for each
 * statement layout. Each one asks for a file and opens it through the Jet OLE DB provider. It
 * reads the first sheet the provider lists into an in-memory DataSet, closes the connection, and
 * turns spreadsheet rows into grid rows holding a date, a memo and a positive amount typed "1" for
 * deposit or "2" for withdrawal. All four share openFileDialog1, oleDbConnection3, oleDbCommand1
 * and dw_list, so two imports must not run at once. They differ in which columns they read and in
 * which rows they skip, and each returns true after a full load and false after a cancel or any
 * failure.
 */
using System;

namespace zalveNix
{
	public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reads the layout with the date in column 1, withdrawal in column 2, deposit in column 3
		/// and memo in column 5, and imports every row of the sheet with no filtering.
		/// </summary>
		private bool getExcelFromJB() {
			// Cancelling the file dialog returns false before the connection or the grid is
			// touched.
			if(openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
				return false;

			string ls_excelPath, ls_sql, ls_memo, ls_worksheet;
			int li_year, li_money, li_cnt, li_getRow;
			string tmp;

			
			ls_excelPath = openFileDialog1.FileName;
			ls_sql = "";
			ls_memo = "";
			ls_worksheet = "";
			li_money = 0;
			tmp = "";

			// HDR=YES makes the provider treat the sheet's first row as column names, so that row
			// never appears in table.Rows and the loop reads columns by index; the path is quoted
			// so a path with spaces stays one value.
			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + ls_excelPath + "\";" + 
				"Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";		// 은행 엑셀에서 데이터 가져오는 경우 숫자 필드 오류 발생할수 있기 때문에 은행에서 불러오는 엑셀은 IMEX=1을 주도록 한다.

			// Opening fails when the file is not a workbook the provider can read or is held open
			// by another program; the warning includes is_bankName and the method returns false.
			try {
				oleDbConnection3.Open();
			} catch(Exception) {
				System.Windows.Forms.MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.","알림",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}

			// Restricting the schema query to TABLE_TYPE "TABLE" lists the workbook's sheets;
			// Rows[0] takes the first one listed, so only that sheet is imported and data on other
			// sheets is ignored.
			System.Data.DataTable dataTable = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
			ls_worksheet = dataTable.Rows[0]["Table_Name"].ToString();

			// The sheet name is wrapped in square brackets so names as Jet reports them, with a
			// trailing "$" or with spaces, form a valid table reference.
			ls_sql = " select * from [" + ls_worksheet + "] ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection3);

			System.Data.DataSet ds = new System.Data.DataSet();

			// DataAdopter 생성
			using(System.Data.OleDb.OleDbDataAdapter oda = new System.Data.OleDb.OleDbDataAdapter(ls_sql, oleDbConnection3)) {
				// Query를 실행하여 DataSet에 채우기
				try {
					// A fill failure shows the provider's own message instead of the bank-specific
					// warning, then disposes the command and closes the connection before
					// returning false; the grid has not been changed yet at this point.
					oda.Fill(ds);
				} catch(Exception e) {
					System.Windows.Forms.MessageBox.Show(e.Message);
					oleDbCommand1.Dispose();
					oleDbConnection3.Close();
					return false;
				}
			}
			// A single select fills a single table, so Tables[0] holds every data row of the
			// sheet.
			System.Data.DataTable table = ds.Tables[0];


			// 데이터 읽기
			dw_list.Reset();

			li_getRow = 0;
			li_year = DateTime.Now.Year;

			oleDbCommand1.Dispose();
			// Closing here releases the workbook before row processing; everything after this line
			// reads only the in-memory table, so a failure in the loop needs no connection
			// cleanup.
			oleDbConnection3.Close();

			li_cnt = 0;

			// Redraw stays off while rows are inserted one by one; both the success path and the
			// catch below turn it back on, and any early return added after this line must do the
			// same.
			dw_list.SetRedrawOff();

			try {
				foreach(System.Data.DataRow dr in table.Rows)
				{

					li_cnt ++;
						// The number InsertRow returns is used as the row reference for every
						// SetItem call on this row and is also stored as datano.
						li_getRow = dw_list.InsertRow(1);
						dw_list.SetItemDouble(li_getRow, "datano", li_getRow);
						// The date is the first eight characters left after removing dots, so
						// "YYYY.MM.DD hh:mm" becomes "YYYYMMDD"; a cell shorter than eight
						// characters after that throws ArgumentOutOfRangeException, which ends the
						// whole import through the outer catch. Date and memo are each written
						// twice, to the editable field and to its o_bank copy.
						dw_list.SetItemString(li_getRow, "noteDate", dr[1].ToString().Replace(".","").Substring(0,8));
						dw_list.SetItemString(li_getRow, "o_bankdate", dr[1].ToString().Replace(".","").Substring(0,8));
							ls_memo = dr[5].ToString();
							dw_list.SetItemString(li_getRow, "notememo", ls_memo);
							dw_list.SetItemString(li_getRow, "o_bankmemo", ls_memo);

							// 입금
							try {
								// Amount text is stripped of thousands separators, spaces and the
								// 원 suffix, so "1,234,000 원" becomes "1234000"; an empty cell
								// reads as an empty string, which the conversion below turns into
								// 0.
								tmp = dr[3].ToString().Replace(",","");
								tmp = tmp.Replace(" ","");
								tmp = tmp.Replace("원","");

							} catch(Exception e1) {
								e1.ToString();
								tmp = "0";
							}
							try {
								// Convert.ToInt32 throws on empty text, on decimals such as
								// "1500.5" and on values beyond Int32.MaxValue, and each of those
								// becomes 0, so the row gets no deposit amount.
								li_money = Convert.ToInt32(tmp);
							} catch(Exception e1) {
								e1.ToString(); 
								li_money = 0;
							}

							// Only positive amounts are written; a zero or negative cell leaves
							// noteMoney, datatype and o_bankmoney as InsertRow left them.
							if(li_money > 0) {
								dw_list.SetItemDouble(li_getRow, "noteMoney", li_money);
								dw_list.SetItemString(li_getRow, "datatype", "1");
								dw_list.SetItemDouble(li_getRow, "o_bankmoney", li_money);
							}

							// 출금
							try {
								// The withdrawal column is cleaned the same way, and an empty
								// result is turned into "0" explicitly so it converts to 0 without
								// going through the exception path.
								tmp = dr[2].ToString().Replace(",","");
								tmp = tmp.Replace(" ","");
								tmp = tmp.Replace("원","");
								if(tmp.Trim() == "") {
									tmp = "0";
								}

							} catch(Exception e2) {
								e2.ToString();
								tmp = "0";
							}
							try {
								li_money = Convert.ToInt32(tmp);
							} catch(Exception e2) {
								e2.ToString(); 
								li_money = 0;
							}

							// Withdrawal is written after deposit, so when both columns are
							// positive the row ends up as type "2" holding the withdrawal amount,
							// and the deposit values are overwritten.
							if(li_money > 0) {
								dw_list.SetItemDouble(li_getRow, "noteMoney", li_money);
								dw_list.SetItemString(li_getRow, "datatype", "2");
								dw_list.SetItemDouble(li_getRow, "o_bankmoney", li_money);
							}
				}
			} catch(Exception e) {
				// Any exception in the loop, such as a short date cell, passes the last inserted
				// row number to DeleteRow, restores redraw and returns false; rows inserted before
				// the failing one remain in dw_list.
				dw_list.DeleteRow(li_getRow);
				dw_list.SetRedrawOn();
				System.Windows.Forms.MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.","알림", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}

			// On success redraw is restored and the grid is refreshed before the user is told to
			// edit accounts and save; the import itself writes only to dw_list.
			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate(false);
			System.Windows.Forms.MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n" + "계정 등의 내용을 편집 후 저장해주십시오.","알림", 
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

			return true;
		}

		/// <summary>
		/// Reads the layout with the date in column 0, memo in column 3, withdrawal in column 4 and
		/// deposit in column 6, and imports only rows whose date cell has the length of a full
		/// date.
		/// </summary>
		private bool getExcelFromKFCC() {
			if(openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
				return false;

			string ls_excelPath, ls_sql, ls_memo, ls_worksheet;
			int li_year, li_money, li_cnt, li_getRow;
			string tmp;

			
			ls_excelPath = openFileDialog1.FileName;
			ls_sql = "";
			ls_memo = "";
			ls_worksheet = "";
			li_money = 0;
			tmp = "";

			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + ls_excelPath + "\";" + 
				"Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";		//일부 엑셀파일에서 오류가 나서 IMEX=1 붙임. impex - import/export

			try {
				oleDbConnection3.Open();
			} catch(Exception) {
				System.Windows.Forms.MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.","알림",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}

			System.Data.DataTable dataTable = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[] { null,null,null,"TABLE" });
			ls_worksheet = dataTable.Rows[0]["Table_Name"].ToString();

			ls_sql = " select * from [" + ls_worksheet + "] ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection3);

			System.Data.DataSet ds = new System.Data.DataSet();

			// DataAdopter 생성
			using(System.Data.OleDb.OleDbDataAdapter oda = new System.Data.OleDb.OleDbDataAdapter(ls_sql, oleDbConnection3)) {
				// Query를 실행하여 DataSet에 채우기
				try {
					oda.Fill(ds);
				} catch(Exception e) {
					System.Windows.Forms.MessageBox.Show(e.Message);
					oleDbCommand1.Dispose();
					oleDbConnection3.Close();
					return false;
				}
			}
			System.Data.DataTable table = ds.Tables[0];


			// 데이터 읽기
			dw_list.Reset();

			li_getRow = 0;
			li_year = DateTime.Now.Year;

			oleDbCommand1.Dispose();
			oleDbConnection3.Close();

			li_cnt = 0;

			dw_list.SetRedrawOff();
			try {
				foreach(System.Data.DataRow dr in table.Rows)
				{

					li_cnt ++;
					// A row is imported only when column 0, with dots removed and then trimmed, is
					// exactly eight characters. "YYYY.MM.DD" passes, while "YYYY.MM.DD hh:mm"
					// (fourteen characters) and any blank or text row are skipped without
					// inserting anything.
					if(dr[0].ToString().Replace(".","").Trim().Length == 8 ) {
							li_getRow = dw_list.InsertRow(0);
							dw_list.SetItemDouble(li_getRow, "datano", li_getRow);

							// The check above guarantees at least eight characters, so
							// Substring(0,8) cannot throw here.
							dw_list.SetItemString(li_getRow, "noteDate", dr[0].ToString().Replace(".","").Substring(0,8));
							dw_list.SetItemString(li_getRow, "o_bankdate", dr[0].ToString().Replace(".","").Substring(0,8));
								ls_memo = dr[3].ToString();
								dw_list.SetItemString(li_getRow, "notememo", ls_memo);
								dw_list.SetItemString(li_getRow, "o_bankmemo", ls_memo);

								// 입금
								try {
									// In this layout the deposit comes from column 6, and its
									// parsed value is still in li_money when the withdrawal column
									// is read below.
									tmp = dr[6].ToString().Replace(",","");
									tmp = tmp.Replace(" ","");
									tmp = tmp.Replace("원","");

								} catch(Exception e1) {
									e1.ToString();
									tmp = "0";
								}
								try {
									li_money = Convert.ToInt32(tmp);
								} catch(Exception e1) {
									e1.ToString(); 
									li_money = 0;
								}

								if(li_money > 0) {
									dw_list.SetItemDouble(li_getRow, "noteMoney", li_money);
									dw_list.SetItemString(li_getRow, "datatype", "1");
									dw_list.SetItemDouble(li_getRow, "o_bankmoney", li_money);
								}

								// 출금
								try {
									// Withdrawal is read from column 4 and cleaned the same way as
									// in the other layouts.
									tmp = dr[4].ToString().Replace(",","");
									tmp = tmp.Replace(" ","");
									tmp = tmp.Replace("원","");
									if(tmp.Trim() == "") {
										tmp = "0";
									}
						
								} catch(Exception e2) {
									e2.ToString();
									tmp = "0";
								}
								if(li_money == 0 && tmp == "0") {
									try {
										tmp = dr[4].ToString().Replace(",","");
										tmp = tmp.Replace(" ","");
										tmp = tmp.Replace("원","");
										if(tmp.Trim() == "") {
											tmp = "0";
										}
						
									} catch(Exception e2) {
										e2.ToString();
										tmp = "0";
									}
								}
								try {
									li_money = Convert.ToInt32(tmp);
								} catch(Exception e2) {
									e2.ToString(); 
									li_money = 0;
								}

								// As in the first layout, the withdrawal is written last, so a row
								// with both amounts positive keeps type "2" and the withdrawal
								// amount.
								if(li_money > 0) {
									dw_list.SetItemDouble(li_getRow, "noteMoney", li_money);
									dw_list.SetItemString(li_getRow, "datatype", "2");
									dw_list.SetItemDouble(li_getRow, "o_bankmoney", li_money);
								}
					}
				}
			} catch (Exception e) {
				// Same recovery as the other importers: the last inserted row number goes to
				// DeleteRow, redraw is restored and false is returned.
				dw_list.DeleteRow(li_getRow);
				dw_list.SetRedrawOn();
				System.Windows.Forms.MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.","알림", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}
			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate(false);
			System.Windows.Forms.MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n" + "계정 등의 내용을 편집 후 저장해주십시오.","알림", 
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

			return true;
		}

		/// <summary>
		/// Reads the layout with a slash-separated date in column 0, memo in column 2, withdrawal
		/// in column 6 and deposit in column 7, and skips the first seven data rows.
		/// </summary>
		private bool getExcelFromKJ() {
			if(openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
				return false;

			string ls_excelPath, ls_sql, ls_memo, ls_worksheet;
			int li_year, li_money, li_cnt, li_getRow;
			string tmp;

			
			ls_excelPath = openFileDialog1.FileName;
			ls_sql = "";
			ls_memo = "";
			ls_worksheet = "";
			li_money = 0;
			tmp = "";

			// Unlike the other three, this connection omits IMEX=1, so mixed-type columns are not
			// forced to be read as text.
			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + ls_excelPath + "\";" + 
				"Extended Properties=\"Excel 8.0;HDR=YES\"";	

			try {
				oleDbConnection3.Open();
			} catch(Exception) {
				System.Windows.Forms.MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.","알림",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}

			System.Data.DataTable dataTable = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[] { null,null,null,"TABLE" });
			ls_worksheet = dataTable.Rows[0]["Table_Name"].ToString();

			ls_sql = " select * from [" + ls_worksheet + "] ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection3);

			System.Data.DataSet ds = new System.Data.DataSet();

			// DataAdopter 생성
			using(System.Data.OleDb.OleDbDataAdapter oda = new System.Data.OleDb.OleDbDataAdapter(ls_sql, oleDbConnection3)) {
				// Query를 실행하여 DataSet에 채우기
				try {
					oda.Fill(ds);
				} catch(Exception e) {
					System.Windows.Forms.MessageBox.Show(e.Message);
					oleDbCommand1.Dispose();
					oleDbConnection3.Close();
					return false;
				}
			}
			System.Data.DataTable table = ds.Tables[0];


			// 데이터 읽기
			dw_list.Reset();

			li_getRow = 0;
			li_year = DateTime.Now.Year;

			oleDbCommand1.Dispose();
			oleDbConnection3.Close();

			li_cnt = 0;

			dw_list.SetRedrawOff();
			try {
				foreach(System.Data.DataRow dr in table.Rows)
				{

					li_cnt ++;
					// li_cnt is incremented before the test, so li_cnt >= 8 skips the first seven
					// rows after the header row. Rows whose column 7 or column 8 reads "NaN" are
					// skipped too, although column 8 is never imported.
					if(li_cnt >= 8 && dr[7].ToString().Trim() != "NaN" && dr[8].ToString().Trim() != "NaN") {
							li_getRow = dw_list.InsertRow(1);
							dw_list.SetItemDouble(li_getRow, "datano", li_getRow);
							// Slashes are removed instead of dots, so "YYYY/MM/DD" becomes
							// "YYYYMMDD".
							dw_list.SetItemString(li_getRow, "noteDate", dr[0].ToString().Replace("/","").Substring(0,8));
							dw_list.SetItemString(li_getRow, "o_bankdate", dr[0].ToString().Replace("/","").Substring(0,8));
								ls_memo = dr[2].ToString();
								dw_list.SetItemString(li_getRow, "notememo", ls_memo);
								dw_list.SetItemString(li_getRow, "o_bankmemo", ls_memo);

								// 출금
								try {
									// In this layout the withdrawal is read first, from column 6.
									tmp = dr[6].ToString().Replace(",","");
									tmp = tmp.Replace(" ","");
									tmp = tmp.Replace("원","");

								} catch(Exception e1) {
									e1.ToString();
									tmp = "0";
								}
								try {
									li_money = Convert.ToInt32(tmp);
								} catch(Exception e1) {
									e1.ToString(); 
									li_money = 0;
								}

								if(li_money > 0) {
									dw_list.SetItemDouble(li_getRow, "noteMoney", li_money);
									dw_list.SetItemString(li_getRow, "datatype", "2");
									dw_list.SetItemDouble(li_getRow, "o_bankmoney", li_money);
								}

								// li_money is reset before the deposit column so the two amounts
								// are parsed independently of each other.
								li_money = 0;
								// 입금
								try {
									tmp = dr[7].ToString().Replace(",","");
									tmp = tmp.Replace(" ","");
									tmp = tmp.Replace("원","");

								} catch(Exception e2) {
									e2.ToString();
									tmp = "0";
								}
								try {
									li_money = Convert.ToInt32(tmp);
								} catch(Exception e2) {
									e2.ToString(); 
									li_money = 0;
								}

								// Here the deposit is written last, so a row with both amounts
								// positive ends up as type "1" with the deposit amount, the
								// reverse of the other layouts.
								if(li_money > 0) {
									dw_list.SetItemDouble(li_getRow, "noteMoney", li_money);
									dw_list.SetItemString(li_getRow, "datatype", "1");
									dw_list.SetItemDouble(li_getRow, "o_bankmoney", li_money);
								}
					}
				}
			} catch (Exception e) {
				dw_list.DeleteRow(li_getRow);
				dw_list.SetRedrawOn();
				System.Windows.Forms.MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.","알림", 
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}
			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate(false);
			System.Windows.Forms.MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n" + "계정 등의 내용을 편집 후 저장해주십시오.","알림", 
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

			return true;
		}

		/// <summary>
		/// Reads the layout in which column 0 holds the date, column 2 says whether the row is 입금
		/// (deposit), column 3 holds the row's single amount and column 5 holds the memo.
		/// </summary>
		private bool getExcelFromKN() {
			if(openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
				return false;

			string ls_excelPath, ls_sql, ls_memo, ls_worksheet;
			int li_year, li_money, li_cnt, li_getRow;
			string tmp;

			
			ls_excelPath = openFileDialog1.FileName;
			ls_sql = "";
			ls_memo = "";
			ls_worksheet = "";
			li_money = 0;
			tmp = "";

			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + ls_excelPath + "\";" + 
				"Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";		// 은행 엑셀에서 데이터 가져오는 경우 숫자 필드 오류 발생할수 있기 때문에 은행에서 불러오는 엑셀은 IMEX=1을 주도록 한다.

			try {
				oleDbConnection3.Open();
			} catch(Exception) {
				System.Windows.Forms.MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.","알림",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}

			System.Data.DataTable dataTable = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[] { null,null,null,"TABLE" });
			ls_worksheet = dataTable.Rows[0]["Table_Name"].ToString();

			ls_sql = " select * from [" + ls_worksheet + "] ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection3);

			System.Data.DataSet ds = new System.Data.DataSet();

			// DataAdopter 생성
			using(System.Data.OleDb.OleDbDataAdapter oda = new System.Data.OleDb.OleDbDataAdapter(ls_sql, oleDbConnection3)) {
				// Query를 실행하여 DataSet에 채우기
				try {
					oda.Fill(ds);
				} catch(Exception e) {
					System.Windows.Forms.MessageBox.Show(e.Message);
					oleDbCommand1.Dispose();
					oleDbConnection3.Close();
					return false;
				}
			}
			System.Data.DataTable table = ds.Tables[0];


			// 데이터 읽기
			dw_list.Reset();

			li_getRow = 0;
			li_year = DateTime.Now.Year;

			oleDbCommand1.Dispose();
			oleDbConnection3.Close();

			li_cnt = 0;

			dw_list.SetRedrawOff();
			try {
				foreach(System.Data.DataRow dr in table.Rows)
				{

					li_cnt ++;
					// Rows whose column 0 contains 합계 (total) are skipped; IndexOf returns -1 when
					// the text is absent, so "<= -1" means it was not found.
					if(dr[0].ToString().IndexOf("합계") <= -1) {
							li_getRow = dw_list.InsertRow(0);
							dw_list.SetItemDouble(li_getRow, "datano", li_getRow);
							dw_list.SetItemString(li_getRow, "noteDate", dr[0].ToString().Replace(".","").Substring(0,8));
							dw_list.SetItemString(li_getRow, "o_bankdate", dr[0].ToString().Replace(".","").Substring(0,8));
								ls_memo = dr[5].ToString();
								dw_list.SetItemString(li_getRow, "notememo", ls_memo);
								dw_list.SetItemString(li_getRow, "o_bankmemo", ls_memo);

								// Column 2 must read exactly 입금 after trimming for the row to
								// count as a deposit; any other value, including a blank, is
								// treated as a withdrawal, so one amount column serves both types.
								if(dr[2].ToString().Trim() == "입금") {
									// 입금
									try {
										tmp = dr[3].ToString().Replace(",","");
										tmp = tmp.Replace(" ","");
										tmp = tmp.Replace("원","");

									} catch(Exception e1) {
										e1.ToString();
										tmp = "0";
									}
									try {
										li_money = Convert.ToInt32(tmp);
									} catch(Exception e1) {
										e1.ToString(); 
										li_money = 0;
									}

									if(li_money > 0) {
										dw_list.SetItemDouble(li_getRow, "noteMoney", li_money);
										dw_list.SetItemString(li_getRow, "datatype", "1");
										dw_list.SetItemDouble(li_getRow, "o_bankmoney", li_money);
									}
								} else {
									// 출금
									try {
										tmp = dr[3].ToString().Replace(",","");
										tmp = tmp.Replace(" ","");
										tmp = tmp.Replace("원","");
										if(tmp.Trim() == "") {
											tmp = "0";
										}
						
									} catch(Exception e2) {
										e2.ToString();
										tmp = "0";
									}
									try {
										li_money = Convert.ToInt32(tmp);
									} catch(Exception e2) {
										e2.ToString(); 
										li_money = 0;
									}

									if(li_money > 0) {
										dw_list.SetItemDouble(li_getRow, "noteMoney", li_money);
										dw_list.SetItemString(li_getRow, "datatype", "2");
										dw_list.SetItemDouble(li_getRow, "o_bankmoney", li_money);
									}
								}
					}
				}
			} catch (Exception e) {
				// A failure at any row, such as a date cell shorter than eight characters, ends
				// the import here with the same recovery and warning as the other importers.
				dw_list.DeleteRow(li_getRow);
				dw_list.SetRedrawOn();
				System.Windows.Forms.MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.","알림", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}
			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate(false);
			System.Windows.Forms.MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n" + "계정 등의 내용을 편집 후 저장해주십시오.","알림", 
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

			// True is returned only after every row of the sheet has been processed and the
			// success message has been shown.
			return true;
		}
	}
}
