/*
 * Imports a bank transaction export into the dw_list grid, one grid row per transaction. Each
 * reader opens the chosen file through the Jet OLE DB provider on oleDbConnection3, fills a
 * DataSet from one table, and closes the connection. It then walks the rows and writes a date, a
 * memo, an amount and a datatype code ("2" or "1", depending on which amount column holds a
 * positive value). All readers share openFileDialog1, oleDbConnection3, oleDbCommand1 and dw_list,
 * and each Resets dw_list first, so an import replaces what the grid showed. getExcelFromHana
 * scans the raw file text to choose between the Person and Company readers. getExcelFromEPost
 * first copies the file to a temporary .htm file and reads that copy.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace zalveNix
{
		public partial class FormBankToNoteByExcel : Form
		{
			/// <summary>
			/// Returns false on cancel, on an open or fill failure, or on any row error, and true
			/// after loading. Columns read: 0 is the date, 1 the memo, 4 an amount giving datatype
			/// "2", and 5 an amount giving datatype "1". When both amounts are positive, column 5
			/// is written last and wins.
			/// </summary>
			private bool getExcelFromDYCMA()
			{
				bool result;
				// Only Cancel ends the method early. Any other dialog result goes on to read
				// FileName, and on cancel neither the grid nor the connection is touched.
				if (this.openFileDialog1.ShowDialog() == DialogResult.Cancel)
				{
					result = false;
				}
				else
				{
					string fileName = this.openFileDialog1.FileName;
					string strSheet = "";
					string sheetName = "";
					string sTemp = "";
					int li_price = 0;
					string note_memo = "";
					// HDR=YES makes Jet use the sheet's first row as column names, so
					// dataTable.Rows begins at the second sheet row, and the li_count threshold
					// below counts from there.
					this.oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + fileName + "\";Extended Properties=\"Excel 8.0;HDR=YES\"";
					try
					{
						this.oleDbConnection3.Open();
					}
					catch (Exception)
					{
						MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					// The restriction array puts "TABLE" in the table-type slot, so only tables
					// are listed. Rows[0] then picks the first one Jet reports.
					DataTable oleDbSchemaTable = this.oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]
					{
						null,
						null,
						null,
						"TABLE"
					});
					sheetName = oleDbSchemaTable.Rows[0]["Table_Name"].ToString();
					strSheet = " select * from [" + sheetName + "] ";
					// The adapter below builds its own command from the same query text and does
					// not use oleDbCommand1. oleDbCommand1 is still disposed on both the failure
					// and the success path.
					this.oleDbCommand1 = new OleDbCommand(strSheet, this.oleDbConnection3);
					DataSet dataSet = new DataSet();
					using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(strSheet, this.oleDbConnection3))
					{
						try
						{
							// A Fill error is shown to the user, and the import stops with the
							// connection closed.
							oleDbDataAdapter.Fill(dataSet);
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message);
							this.oleDbCommand1.Dispose();
							this.oleDbConnection3.Close();
							result = false;
							return result;
						}
					}
					// Only the first table of the DataSet is read.
					DataTable dataTable = dataSet.Tables[0];
					// Reset empties the grid before any row is inserted, so a failed import can
					// leave a partly filled grid but never mixes in rows from an earlier import.
					this.dw_list.Reset();
					int nrow = 0;
					// Everything needed is already in dataTable, so the command and connection are
					// released before the row loop.
					this.oleDbCommand1.Dispose();
					this.oleDbConnection3.Close();
					int li_count = 0;
					// Redraw is suspended while rows are inserted and turned back on in both the
					// error and success paths. ib_retrieve is held true for the same span.
					this.dw_list.SetRedrawOff();
					this.ib_retrieve = true;
					try
					{
						foreach (DataRow dataRow in dataTable.Rows)
						{
							li_count++;
							// li_count is 1 for the first data row, so data rows 1–3 are skipped.
							// With HDR=YES these are sheet rows 2–4, and transactions are taken
							// from sheet row 5 on.
							if (li_count >= 4)
							{
								// The row number returned by InsertRow is reused as the row's
								// "datano" value.
								nrow = this.dw_list.InsertRow(1);
								this.dw_list.SetItemDouble(nrow, "datano", nrow);
								// Date separators are stripped and Substring(0, 8) keeps only the
								// date digits, as in the Hana readers. For example, "2024-01-05"
								// becomes "20240105", and a time part in the cell is dropped.
								this.dw_list.SetItemString(nrow, "noteDate", dataRow[0].ToString().Replace("-", "").Replace(".", "").Replace("/", "").Replace("-", "").Substring(0, 8));
								this.dw_list.SetItemString(nrow, "o_bankdate", dataRow[0].ToString().Replace("-", "").Replace(".", "").Replace("/", "").Replace("-", "").Substring(0, 8));
								// Each value is written twice: to the note* column and to the
								// matching o_bank* column.
								note_memo = dataRow[1].ToString();
								this.dw_list.SetItemString(nrow, "notememo", note_memo);
								this.dw_list.SetItemString(nrow, "o_bankmemo", note_memo);
								// This catch covers a missing column, for example a row with fewer
								// than five columns. The amount then becomes "0" and is skipped.
								try
								{
									// Thousands separators, spaces and the currency suffix are
									// removed, so "1,234,000원" becomes "1234000". An empty cell, a
									// decimal such as "12.5", or a value beyond the int range
									// makes Convert.ToInt32 throw, and li_price falls back to 0.
									sTemp = dataRow[4].ToString().Replace(",", "");
									sTemp = sTemp.Replace(" ", "");
									sTemp = sTemp.Replace("원", "");
								}
								catch (Exception)
								{
									sTemp = "0";
								}
								try
								{
									li_price = Convert.ToInt32(sTemp);
								}
								catch (Exception)
								{
									li_price = 0;
								}
								// Only a positive amount is recorded. With zero or a failed parse,
								// this column leaves noteMoney and datatype unset.
								if (li_price > 0)
								{
									this.dw_list.SetItemDouble(nrow, "noteMoney", Convert.ToInt32(sTemp));
									this.dw_list.SetItemString(nrow, "datatype", "2");
									this.dw_list.SetItemDouble(nrow, "o_bankmoney", Convert.ToInt32(sTemp));
								}
								try
								{
									sTemp = dataRow[5].ToString().Replace(",", "");
									sTemp = sTemp.Replace(" ", "");
									sTemp = sTemp.Replace("원", "");
								}
								catch (Exception)
								{
									sTemp = "0";
								}
								try
								{
									li_price = Convert.ToInt32(sTemp);
								}
								catch (Exception)
								{
									li_price = 0;
								}
								// This second amount is checked after the first, so when both are
								// positive its value and datatype "1" overwrite the "2" set above.
								// li_price always gets a fresh value from the try or the catch, so
								// nothing carries over from the first column.
								if (li_price > 0)
								{
									this.dw_list.SetItemDouble(nrow, "noteMoney", Convert.ToInt32(sTemp));
									this.dw_list.SetItemString(nrow, "datatype", "1");
									this.dw_list.SetItemDouble(nrow, "o_bankmoney", Convert.ToInt32(sTemp));
								}
							}
						}
					}
					catch (Exception)
					{
						// Only the row being filled when the exception hit, the last one inserted,
						// is deleted. Rows completed before it stay in the grid even though the
						// method returns false.
						this.dw_list.DeleteRow(nrow);
						this.ib_retrieve = false;
						this.dw_list.SetRedrawOn();
						MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					// ib_retrieve is cleared, and then redraw is restored and the grid repainted,
					// before the success message.
					this.ib_retrieve = false;
					this.dw_list.SetRedrawOn();
					this.dw_list.Refresh();
					this.dw_list.Invalidate(false);
					MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					result = true;
				}
				return result;
			}

			/// <summary>
			/// Returns false on cancel, a copy failure, an open or fill failure, or any row error,
			/// and true after loading. The chosen file is copied line by line to tmpFile.htm,
			/// re-encoded from the system default code page to UTF-16, and that copy is read with
			/// Jet's HTML Import. Columns: 0 is the date, 5 the memo, 3 an amount giving "2", and 2
			/// an amount giving "1".
			/// </summary>
			private bool getExcelFromEPost()
			{
				bool result;
				if (this.openFileDialog1.ShowDialog() == DialogResult.Cancel)
				{
					result = false;
				}
				else
				{
					string fileName = this.openFileDialog1.FileName;
					string strSheet = "";
					string sheetName = "";
					string sTemp = "";
					int li_price = 0;
					string note_memo = "";
					// A relative name, so the temporary file lives in the process's current
					// directory.
					string ls_tmpFile = "tmpFile.htm";
					string rData = "";
					bool lb_write = false;
					// lb_write is set true and never changed, so every line read is copied.
					lb_write = true;
					try
					{
						// Deleting first matters because FileMode.OpenOrCreate does not truncate.
						// Without the delete, bytes from a longer earlier copy would remain past
						// the new end. Deleting a file that does not exist does not throw.
						File.Delete(ls_tmpFile);
						FileStream fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Read);
						FileStream fileStream2 = new FileStream(ls_tmpFile, FileMode.OpenOrCreate, FileAccess.Write);
						StreamReader streamReader = new StreamReader(fileStream, Encoding.Default);
						StreamWriter streamWriter = new StreamWriter(fileStream2, Encoding.Unicode);
						streamReader.BaseStream.Seek(0L, SeekOrigin.Begin);
						streamWriter.BaseStream.Seek(0L, SeekOrigin.Begin);
						// Peek returns -1 at end of stream, so the loop copies through the last
						// line.
						while (streamReader.Peek() > -1)
						{
							rData = streamReader.ReadLine();
							if (lb_write)
							{
								streamWriter.WriteLine(rData);
							}
						}

						streamReader.Close();
						streamWriter.Close();
						fileStream.Close();
						fileStream2.Close();
					}
					catch (Exception)
					{
						// Any failure while copying, whatever its cause, is reported as the file
						// being open in Excel, and the partial temporary file is removed.
						File.Delete(ls_tmpFile);
						MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					// IMEX=1 has Jet read mixed-type columns as text. HDR=YES again takes the
					// first table row as column names.
					this.oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + ls_tmpFile + "\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
					try
					{
						this.oleDbConnection3.Open();
					}
					catch (Exception)
					{
						File.Delete(ls_tmpFile);
						MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					DataTable oleDbSchemaTable = this.oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]
					{
						null,
						null,
						null,
						"TABLE"
					});
					// The first table Jet finds in the copied page is read.
					sheetName = oleDbSchemaTable.Rows[0]["Table_Name"].ToString();
					strSheet = " select * from [" + sheetName + "] ";
					this.oleDbCommand1 = new OleDbCommand(strSheet, this.oleDbConnection3);
					DataSet dataSet = new DataSet();
					using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(strSheet, this.oleDbConnection3))
					{
						try
						{
							oleDbDataAdapter.Fill(dataSet);
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message);
							this.oleDbCommand1.Dispose();
							this.oleDbConnection3.Close();
							// A fill failure also removes the temporary file before returning.
							File.Delete(ls_tmpFile);
							result = false;
							return result;
						}
					}
					DataTable dataTable = dataSet.Tables[0];
					this.dw_list.Reset();
					rData = "";
					int nrow = 0;
					this.oleDbCommand1.Dispose();
					this.oleDbConnection3.Close();
					int li_count = 0;
					string ls_date = "";
					int ll_pos = 0;
					this.dw_list.SetRedrawOff();
					try
					{
						foreach (DataRow dataRow in dataTable.Rows)
						{
							li_count++;
							// Data rows 1–9 are skipped, and transactions start at the tenth data
							// row.
							if (li_count >= 10)
							{
								// A row is taken unless both amount columns read exactly "0" after
								// trimming. Empty cells count as different from "0", so a row with
								// blank amounts still passes and just gets no amount.
								if (dataRow[2].ToString().Trim() != "0" || dataRow[3].ToString().Trim() != "0")
								{
									nrow = this.dw_list.InsertRow(1);
									this.dw_list.SetItemDouble(nrow, "datano", nrow);
									// Example: "2024-01-05 10:30" becomes "20240105 10:30". The
									// space sits at index 8, so "20240105" is kept. "24.01.05"
									// becomes "240105", which has no space and is shorter than 8,
									// so it becomes "20" + "240105" = "20240105".
									rData = dataRow[0].ToString().Trim();
									rData = rData.Replace("-", "").Trim();
									rData = rData.Replace("/", "").Trim();
									rData = rData.Replace(".", "").Trim();
									ls_date = rData;
									// A space after position 7 means an 8-digit date followed by a
									// time, so only the first 8 characters are kept. Otherwise,
									// text of 8 or more characters starting with "2" is taken as a
									// full year-first date. Anything else is treated as a 6-digit
									// short year and prefixed with "20". Text shorter than the
									// length taken throws, and the outer handler reports it.
									ll_pos = rData.IndexOf(" ");
									if (ll_pos > 7)
									{
										ls_date = rData.Substring(0, 8);
									}
									else
									{
										if (rData.StartsWith("2") && rData.Length >= 8)
										{
											ls_date = rData.Substring(0, 8);
										}
										else
										{
											ls_date = "20" + rData.Substring(0, 6);
										}
									}
									this.dw_list.SetItemString(nrow, "noteDate", ls_date);
									this.dw_list.SetItemString(nrow, "o_bankdate", ls_date);
									// The memo comes from column 5 in this layout.
									note_memo = dataRow[5].ToString();
									this.dw_list.SetItemString(nrow, "notememo", note_memo);
									this.dw_list.SetItemString(nrow, "o_bankmemo", note_memo);
									try
									{
										// Column 3 is checked first and column 2 second, so when
										// both are positive, column 2's value and datatype "1" are
										// what remain.
										sTemp = dataRow[3].ToString().Replace(",", "");
										sTemp = sTemp.Replace(" ", "");
										sTemp = sTemp.Replace("원", "");
									}
									catch (Exception)
									{
										sTemp = "0";
									}
									try
									{
										li_price = Convert.ToInt32(sTemp);
									}
									catch (Exception)
									{
										li_price = 0;
									}
									if (li_price > 0)
									{
										this.dw_list.SetItemDouble(nrow, "noteMoney", li_price);
										this.dw_list.SetItemString(nrow, "datatype", "2");
										this.dw_list.SetItemDouble(nrow, "o_bankmoney", li_price);
									}
									try
									{
										sTemp = dataRow[2].ToString().Replace(",", "");
										sTemp = sTemp.Replace(" ", "");
										sTemp = sTemp.Replace("원", "");
									}
									catch (Exception)
									{
										sTemp = "0";
									}
									try
									{
										li_price = Convert.ToInt32(sTemp);
									}
									catch (Exception)
									{
										li_price = 0;
									}
									if (li_price > 0)
									{
										this.dw_list.SetItemDouble(nrow, "noteMoney", li_price);
										this.dw_list.SetItemString(nrow, "datatype", "1");
										this.dw_list.SetItemDouble(nrow, "o_bankmoney", li_price);
									}
								}
							}
						}
					}
					catch (Exception)
					{
						// The temporary file is deleted on a row error too. Rows already inserted
						// stay in the grid.
						File.Delete(ls_tmpFile);
						this.dw_list.DeleteRow(nrow);
						this.dw_list.SetRedrawOn();
						MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					this.dw_list.SetRedrawOn();
					this.dw_list.Refresh();
					this.dw_list.Invalidate(false);
					// The temporary file is removed only after the grid is refreshed, since the
					// data is already in memory by then.
					File.Delete(ls_tmpFile);
					MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					result = true;
				}
				return result;
			}

			/// <summary>
			/// Reads the raw file as text in the system default encoding, looking for a line that
			/// contains the marker text "거래특이사항". If the marker is found, the file goes to the
			/// Company reader (HTML Import); otherwise it goes to the Person reader (Excel 8.0).
			/// The result is true whenever a reader is called, whatever that reader returns.
			/// </summary>
			private bool getExcelFromHana()
			{
				bool result;
				if (this.openFileDialog1.ShowDialog() == DialogResult.Cancel)
				{
					result = false;
				}
				else
				{
					string fileName = this.openFileDialog1.FileName;
					string ls_line = "";
					bool lb_company = false;
					try
					{
						FileStream fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Read);
						StreamReader streamReader = new StreamReader(fileStream, Encoding.Default);
						streamReader.BaseStream.Seek(0L, SeekOrigin.Begin);
						// The scan stops at the first matching line, so at most the lines up to
						// the marker are read.
						while (streamReader.Peek() > -1)
						{
							ls_line = streamReader.ReadLine();
							if (ls_line.IndexOf("거래특이사항") > -1)
							{
								lb_company = true;
								break;
							}
						}

						streamReader.Close();
						fileStream.Close();
					}
					catch (Exception)
					{
						// Any read failure is reported as the file being open, and neither reader
						// is called.
						MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					if (!lb_company)
					{
						this.getExcelFromHana_Person(fileName);
					}
					else
					{
						this.getExcelFromHana_Company(fileName);
					}
					result = true;
				}
				return result;
			}

			/// <summary>
			/// Reads the first sheet of an Excel 8.0 file into the grid and returns false on an
			/// open, fill or row failure. Data rows 1–5 and rows whose column 0 is blank are
			/// skipped. Columns: 0 is the date, 2 the memo, 4 an amount giving "2", and 3 an amount
			/// giving "1".
			/// </summary>
			private bool getExcelFromHana_Person(string as_file)
			{
				string fileName = as_file;
				string strSheet = "";
				string sheetName = "";
				string sTemp = "";
				int li_price = 0;
				string note_memo = "";
				this.oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + fileName + "\";Extended Properties=\"Excel 8.0;HDR=YES\"";
				try
				{
					this.oleDbConnection3.Open();
				}
				catch (Exception)
				{
					MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				DataTable oleDbSchemaTable = this.oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]
				{
					null,
					null,
					null,
					"TABLE"
				});
				sheetName = oleDbSchemaTable.Rows[0]["Table_Name"].ToString();
				strSheet = " select * from [" + sheetName + "] ";
				this.oleDbCommand1 = new OleDbCommand(strSheet, this.oleDbConnection3);
				DataSet dataSet = new DataSet();
				using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(strSheet, this.oleDbConnection3))
				{
					try
					{
						oleDbDataAdapter.Fill(dataSet);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
						this.oleDbCommand1.Dispose();
						this.oleDbConnection3.Close();
						return false;
					}
				}
				DataTable dataTable = dataSet.Tables[0];
				this.dw_list.Reset();
				int nrow = 0;
				this.oleDbCommand1.Dispose();
				this.oleDbConnection3.Close();
				int li_count = 0;
				this.dw_list.SetRedrawOff();
				try
				{
					foreach (DataRow dataRow in dataTable.Rows)
					{
						li_count++;
						// li_count reaches 6 on the sixth data row, so data rows 1–5, which are
						// sheet rows 2–6 with HDR=YES, are skipped.
						if (li_count >= 6)
						{
							if (dataRow[0].ToString().Trim() != "")
							{
								nrow = this.dw_list.InsertRow(0);
								this.dw_list.SetItemDouble(nrow, "datano", nrow);
								// Only "/" and "-" are stripped here, not ".". "2024/01/05"
								// becomes "20240105", but "2024.01.05" keeps its dots and yields
								// "2024.01.". A cell shorter than 8 characters after stripping
								// throws and ends the import.
								this.dw_list.SetItemString(nrow, "noteDate", dataRow[0].ToString().Replace("/", "").Replace("-", "").Substring(0, 8));
								this.dw_list.SetItemString(nrow, "o_bankdate", dataRow[0].ToString().Replace("/", "").Replace("-", "").Substring(0, 8));
								note_memo = dataRow[2].ToString();
								this.dw_list.SetItemString(nrow, "notememo", note_memo);
								this.dw_list.SetItemString(nrow, "o_bankmemo", note_memo);
								try
								{
									sTemp = dataRow[4].ToString().Replace(",", "");
									sTemp = sTemp.Replace(" ", "");
									sTemp = sTemp.Replace("원", "");
								}
								catch (Exception)
								{
									sTemp = "0";
								}
								try
								{
									li_price = Convert.ToInt32(sTemp);
								}
								catch (Exception)
								{
									li_price = 0;
								}
								if (li_price > 0)
								{
									this.dw_list.SetItemDouble(nrow, "noteMoney", li_price);
									this.dw_list.SetItemString(nrow, "datatype", "2");
									this.dw_list.SetItemDouble(nrow, "o_bankmoney", li_price);
								}
								// Resetting li_price keeps the first column's parsed value from
								// carrying into the second check.
								li_price = 0;
								try
								{
									sTemp = dataRow[3].ToString().Replace(",", "");
									sTemp = sTemp.Replace(" ", "");
									sTemp = sTemp.Replace("원", "");
								}
								catch (Exception)
								{
									sTemp = "0";
								}
								try
								{
									li_price = Convert.ToInt32(sTemp);
								}
								catch (Exception)
								{
									li_price = 0;
								}
								// When both amounts are positive, column 3's value and datatype
								// "1" overwrite what column 4 set.
								if (li_price > 0)
								{
									this.dw_list.SetItemDouble(nrow, "noteMoney", li_price);
									this.dw_list.SetItemString(nrow, "datatype", "1");
									this.dw_list.SetItemDouble(nrow, "o_bankmoney", li_price);
								}
							}
						}
					}
				}
				catch (Exception)
				{
					// The row being filled is deleted, earlier rows remain, and the caller's
					// result is not affected by this false.
					this.dw_list.DeleteRow(nrow);
					this.dw_list.SetRedrawOn();
					MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				this.dw_list.SetRedrawOn();
				this.dw_list.Refresh();
				this.dw_list.Invalidate(false);
				MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return true;
			}

			/// <summary>
			/// Reads the second table of an HTML page via Jet's HTML Import and returns false on an
			/// open, too-few-tables, fill or row failure. Unlike the other readers, it skips no
			/// leading rows. Every row whose column 0 is non-blank is loaded, with column 1 as the
			/// date, 2 the memo, 5 an amount giving "2", and 4 an amount giving "1".
			/// </summary>
			private bool getExcelFromHana_Company(string as_file)
			{
				string fileName = as_file;
				string strSheet = "";
				string sheetName = "";
				string sTemp = "";
				int li_price = 0;
				string note_memo = "";
				this.oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + fileName + "\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
				try
				{
					this.oleDbConnection3.Open();
				}
				catch (Exception)
				{
					MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				DataTable oleDbSchemaTable = this.oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]
				{
					null,
					null,
					null,
					"TABLE"
				});
				// The company export's transactions are in the second table Jet finds in the page,
				// so Rows[1] is used. A page with fewer tables stops the import with a message.
				if (oleDbSchemaTable.Rows.Count < 2)
				{
					this.oleDbConnection3.Close();
					MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				sheetName = oleDbSchemaTable.Rows[1]["Table_Name"].ToString();
				strSheet = " select * from [" + sheetName + "] ";
				this.oleDbCommand1 = new OleDbCommand(strSheet, this.oleDbConnection3);
				DataSet dataSet = new DataSet();
				using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(strSheet, this.oleDbConnection3))
				{
					try
					{
						oleDbDataAdapter.Fill(dataSet);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
						this.oleDbCommand1.Dispose();
						this.oleDbConnection3.Close();
						return false;
					}
				}
				DataTable dataTable = dataSet.Tables[0];
				this.dw_list.Reset();
				int nrow = 0;
				this.oleDbCommand1.Dispose();
				this.oleDbConnection3.Close();
				int li_count = 0;
				this.dw_list.SetRedrawOff();
				try
				{
					foreach (DataRow dataRow in dataTable.Rows)
					{
						li_count++;
						// Because no leading rows are skipped, any non-blank row reaches the date
						// parsing. A column 1 shorter than 8 characters after stripping "/" and
						// "-" throws, and the import stops with the error message.
						if (dataRow[0].ToString().Trim() != "")
						{
							nrow = this.dw_list.InsertRow(0);
							this.dw_list.SetItemDouble(nrow, "datano", nrow);
							this.dw_list.SetItemString(nrow, "noteDate", dataRow[1].ToString().Replace("/", "").Replace("-", "").Substring(0, 8));
							this.dw_list.SetItemString(nrow, "o_bankdate", dataRow[1].ToString().Replace("/", "").Replace("-", "").Substring(0, 8));
							note_memo = dataRow[2].ToString();
							this.dw_list.SetItemString(nrow, "notememo", note_memo);
							this.dw_list.SetItemString(nrow, "o_bankmemo", note_memo);
							try
							{
								sTemp = dataRow[5].ToString().Replace(",", "");
								sTemp = sTemp.Replace(" ", "");
								sTemp = sTemp.Replace("원", "");
							}
							catch (Exception)
							{
								sTemp = "0";
							}
							try
							{
								li_price = Convert.ToInt32(sTemp);
							}
							catch (Exception)
							{
								li_price = 0;
							}
							if (li_price > 0)
							{
								this.dw_list.SetItemDouble(nrow, "noteMoney", li_price);
								this.dw_list.SetItemString(nrow, "datatype", "2");
								this.dw_list.SetItemDouble(nrow, "o_bankmoney", li_price);
							}
							li_price = 0;
							try
							{
								sTemp = dataRow[4].ToString().Replace(",", "");
								sTemp = sTemp.Replace(" ", "");
								sTemp = sTemp.Replace("원", "");
							}
							catch (Exception)
							{
								sTemp = "0";
							}
							try
							{
								li_price = Convert.ToInt32(sTemp);
							}
							catch (Exception)
							{
								li_price = 0;
							}
							// When both amounts are positive, column 4 is written last, so its
							// value and datatype "1" remain.
							if (li_price > 0)
							{
								this.dw_list.SetItemDouble(nrow, "noteMoney", li_price);
								this.dw_list.SetItemString(nrow, "datatype", "1");
								this.dw_list.SetItemDouble(nrow, "o_bankmoney", li_price);
							}
						}
					}
				}
				catch (Exception)
				{
					// Only the row in progress is removed; rows loaded before the failure stay in
					// the grid.
					this.dw_list.DeleteRow(nrow);
					this.dw_list.SetRedrawOn();
					MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				this.dw_list.SetRedrawOn();
				this.dw_list.Refresh();
				this.dw_list.Invalidate(false);
				MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return true;
			}
		}
}
