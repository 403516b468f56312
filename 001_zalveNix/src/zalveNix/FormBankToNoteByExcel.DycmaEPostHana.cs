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
			private bool getExcelFromDYCMA()
			{
				bool result;
				if (this.openFileDialog1.ShowDialog() == DialogResult.Cancel)
				{
					result = false;
				}
				else
				{
					string fileName = this.openFileDialog1.FileName;
					string text = "";
					string text2 = "";
					string s = "";
					int num = 0;
					string note_memo = "";
					// Excel 8.0 reads the binary .xls format. HDR=YES makes the first sheet row
					// the column names, so it never appears in dataTable.Rows.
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
					DataTable oleDbSchemaTable = this.oleDbConnection3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[]
					{
						null,
						null,
						null,
						"TABLE"
					});
					// Only the first table listed by the schema is read. A workbook with no tables
					// makes Rows[0] throw before any import starts.
					text2 = oleDbSchemaTable.Rows[0]["Table_Name"].ToString();
					text = " select * from [" + text2 + "] ";
					this.oleDbCommand1 = new OleDbCommand(text, this.oleDbConnection3);
					DataSet dataSet = new DataSet();
					using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(text, this.oleDbConnection3))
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
					DataTable dataTable = dataSet.Tables[0];
					this.dw_list.Reset();
					int num2 = 0;
					this.oleDbCommand1.Dispose();
					this.oleDbConnection3.Close();
					int num3 = 0;
					// Redraw is suspended so the grid does not repaint after every inserted row.
					// SetRedrawOn restores it on the success path.
					this.dw_list.SetRedrawOff();
					this.ib_retrieve = true;
					try
					{
						foreach (DataRow dataRow in dataTable.Rows)
						{
							num3++;
							// The counter starts at 1 and the header row is already consumed by
							// HDR=YES, so the first three data rows are skipped and import begins
							// at the fourth row below the header.
							if (num3 >= 4)
							{
								// DataWindow InsertRow(1) puts each new row before the current
								// first row, so the grid ends up in the reverse of the sheet
								// order. The Hana readers use InsertRow(0), which appends instead.
								num2 = this.dw_list.InsertRow(1);
								this.dw_list.SetItemDouble(num2, "datano", (double)num2);
								// Date separators are stripped, but nothing is cut to length. For
								// example, "2024-01-05" becomes "20240105", while any time part in
								// the cell is kept as is.
								this.dw_list.SetItemString(num2, "noteDate", dataRow[0].ToString().Replace("-", "").Replace(".", "").Replace("/", "").Replace("-", ""));
								this.dw_list.SetItemString(num2, "o_bankdate", dataRow[0].ToString().Replace("-", "").Replace(".", "").Replace("/", "").Replace("-", ""));
								note_memo = dataRow[1].ToString();
								this.dw_list.SetItemString(num2, "notememo", note_memo);
								this.dw_list.SetItemString(num2, "o_bankmemo", note_memo);
								try
								{
									// Thousands separators, spaces and the currency suffix are
									// removed so that "1,200 원" parses as 1200.
									s = dataRow[4].ToString().Replace(",", "");
									s = s.Replace(" ", "");
									s = s.Replace("원", "");
								}
								catch (Exception)
								{
									s = "0";
								}
								try
								{
									// Convert.ToInt32 rejects decimals, signs in odd places and
									// values above int.MaxValue. Any of these becomes 0, which
									// leaves the row's amount and type unset rather than failing
									// the import.
									num = Convert.ToInt32(s);
								}
								catch (Exception)
								{
									num = 0;
								}
								// Column 4 sets type "2". Column 5 is checked after it with type
								// "1", so when both columns hold a positive amount, column 5's
								// value and type win.
								if (num > 0)
								{
									this.dw_list.SetItemDouble(num2, "noteMoney", (double)Convert.ToInt32(s));
									this.dw_list.SetItemString(num2, "datatype", "2");
									this.dw_list.SetItemDouble(num2, "o_bankmoney", (double)Convert.ToInt32(s));
								}
								try
								{
									s = dataRow[5].ToString().Replace(",", "");
									s = s.Replace(" ", "");
									s = s.Replace("원", "");
								}
								catch (Exception)
								{
									s = "0";
								}
								try
								{
									num = Convert.ToInt32(s);
								}
								catch (Exception)
								{
									num = 0;
								}
								if (num > 0)
								{
									this.dw_list.SetItemDouble(num2, "noteMoney", (double)Convert.ToInt32(s));
									this.dw_list.SetItemString(num2, "datatype", "1");
									this.dw_list.SetItemDouble(num2, "o_bankmoney", (double)Convert.ToInt32(s));
								}
							}
						}
					}
					catch (Exception)
					{
						// Only the row being filled when the exception hit is removed. Rows
						// inserted before it stay in the grid.
						this.dw_list.DeleteRow(num2);
						this.ib_retrieve = false;
						this.dw_list.SetRedrawOn();
						MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					this.ib_retrieve = false;
					this.dw_list.SetRedrawOn();
					this.dw_list.Refresh();
					this.dw_list.Invalidate(false);
					MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					result = true;
				}
				return result;
			}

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
					string text = "";
					string text2 = "";
					string s = "";
					int num = 0;
					string note_memo = "";
					// The export is copied to a relative path in the current directory. The copy
					// is re-encoded from the system ANSI code page to Unicode before Jet reads it
					// as HTML. Every exit path deletes this copy.
					string path = "tmpFile.htm";
					string text3 = "";
					bool flag2 = false;
					flag2 = true;
					try
					{
						// Clears any leftover copy from an earlier run, because OpenOrCreate would
						// otherwise overwrite in place and leave stale trailing bytes.
						File.Delete(path);
						FileStream fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Read);
						FileStream fileStream2 = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
						StreamReader streamReader = new StreamReader(fileStream, Encoding.Default);
						StreamWriter streamWriter = new StreamWriter(fileStream2, Encoding.Unicode);
						streamReader.BaseStream.Seek(0L, SeekOrigin.Begin);
						streamWriter.BaseStream.Seek(0L, SeekOrigin.Begin);
						while (streamReader.Peek() > -1)
						{
							text3 = streamReader.ReadLine();
							if (flag2)
							{
								streamWriter.WriteLine(text3);
							}
						}

						streamReader.Close();
						streamWriter.Close();
						fileStream.Close();
						fileStream2.Close();
					}
					catch (Exception)
					{
						File.Delete(path);
						MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					// HTML Import reads the table out of the page. IMEX=1 returns mixed columns as
					// text, which is why amounts arrive as strings with commas.
					this.oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + path + "\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
					try
					{
						this.oleDbConnection3.Open();
					}
					catch (Exception)
					{
						File.Delete(path);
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
					text2 = oleDbSchemaTable.Rows[0]["Table_Name"].ToString();
					text = " select * from [" + text2 + "] ";
					this.oleDbCommand1 = new OleDbCommand(text, this.oleDbConnection3);
					DataSet dataSet = new DataSet();
					using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(text, this.oleDbConnection3))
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
							File.Delete(path);
							result = false;
							return result;
						}
					}
					DataTable dataTable = dataSet.Tables[0];
					this.dw_list.Reset();
					text3 = "";
					int num2 = 0;
					this.oleDbCommand1.Dispose();
					this.oleDbConnection3.Close();
					int num3 = 0;
					string text4 = "";
					int num4 = 0;
					this.dw_list.SetRedrawOff();
					try
					{
						foreach (DataRow dataRow in dataTable.Rows)
						{
							num3++;
							// The first nine data rows after the header are skipped before any
							// transaction is read.
							if (num3 >= 10)
							{
								// A row is imported only if at least one amount column is
								// something other than the literal "0". This drops rows that carry
								// no money movement.
								if (dataRow[2].ToString().Trim() != "0" || dataRow[3].ToString().Trim() != "0")
								{
									num2 = this.dw_list.InsertRow(1);
									this.dw_list.SetItemDouble(num2, "datano", (double)num2);
									text3 = dataRow[0].ToString().Trim();
									text3 = text3.Replace("-", "").Trim();
									text3 = text3.Replace("/", "").Trim();
									text3 = text3.Replace(".", "").Trim();
									text4 = text3;
									// A space after position 7 means an 8-digit date followed by a
									// time, so only the first 8 characters are kept. Otherwise,
									// text of 8 or more characters starting with "2" is taken as a
									// full year-first date. Anything else is treated as a 6-digit
									// short year and prefixed with "20". Text shorter than the
									// length taken throws, and the outer handler reports it.
									num4 = text3.IndexOf(" ");
									if (num4 > 7)
									{
										text4 = text3.Substring(0, 8);
									}
									else
									{
										if (text3.StartsWith("2") && text3.Length >= 8)
										{
											text4 = text3.Substring(0, 8);
										}
										else
										{
											text4 = "20" + text3.Substring(0, 6);
										}
									}
									this.dw_list.SetItemString(num2, "noteDate", text4);
									this.dw_list.SetItemString(num2, "o_bankdate", text4);
									note_memo = dataRow[5].ToString();
									this.dw_list.SetItemString(num2, "notememo", note_memo);
									this.dw_list.SetItemString(num2, "o_bankmemo", note_memo);
									try
									{
										// In this layout, column 3 gives type "2" and column 2
										// gives type "1". Column 2 is applied last and wins when
										// both are positive.
										s = dataRow[3].ToString().Replace(",", "");
										s = s.Replace(" ", "");
										s = s.Replace("원", "");
									}
									catch (Exception)
									{
										s = "0";
									}
									try
									{
										num = Convert.ToInt32(s);
									}
									catch (Exception)
									{
										num = 0;
									}
									if (num > 0)
									{
										this.dw_list.SetItemDouble(num2, "noteMoney", (double)num);
										this.dw_list.SetItemString(num2, "datatype", "2");
										this.dw_list.SetItemDouble(num2, "o_bankmoney", (double)num);
									}
									try
									{
										s = dataRow[2].ToString().Replace(",", "");
										s = s.Replace(" ", "");
										s = s.Replace("원", "");
									}
									catch (Exception)
									{
										s = "0";
									}
									try
									{
										num = Convert.ToInt32(s);
									}
									catch (Exception)
									{
										num = 0;
									}
									if (num > 0)
									{
										this.dw_list.SetItemDouble(num2, "noteMoney", (double)num);
										this.dw_list.SetItemString(num2, "datatype", "1");
										this.dw_list.SetItemDouble(num2, "o_bankmoney", (double)num);
									}
								}
							}
						}
					}
					catch (Exception)
					{
						File.Delete(path);
						this.dw_list.DeleteRow(num2);
						this.dw_list.SetRedrawOn();
						MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + this.is_bankName + "] 의 엑셀 파일이 맞는지 확인해주십시오.\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오.\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					this.dw_list.SetRedrawOn();
					this.dw_list.Refresh();
					this.dw_list.Invalidate(false);
					File.Delete(path);
					MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					result = true;
				}
				return result;
			}

			/// <summary>
			/// Chooses between the two Hana layouts by scanning the raw file text. This is only
			/// possible because the file is readable line by line as text.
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
					string text = "";
					bool flag2 = false;
					try
					{
						FileStream fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Read);
						StreamReader streamReader = new StreamReader(fileStream, Encoding.Default);
						streamReader.BaseStream.Seek(0L, SeekOrigin.Begin);
						while (streamReader.Peek() > -1)
						{
							text = streamReader.ReadLine();
							// If the marker text appears anywhere in the file, it is read as the
							// company export through HTML Import. Otherwise it is opened as an
							// .xls sheet for the person layout.
							if (text.IndexOf("거래특이사항") > -1)
							{
								flag2 = true;
								break;
							}
						}

						streamReader.Close();
						fileStream.Close();
					}
					catch (Exception)
					{
						MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						result = false;
						return result;
					}
					if (!flag2)
					{
						this.getExcelFromHana_Person(fileName);
					}
					else
					{
						this.getExcelFromHana_Company(fileName);
					}
					// Returns true whenever the file could be scanned, whatever the chosen reader
					// reports.
					result = true;
				}
				return result;
			}

			private bool getExcelFromHana_Person(string as_file)
			{
				string fileName = as_file;
				string text = "";
				string text2 = "";
				string s = "";
				int num = 0;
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
				text2 = oleDbSchemaTable.Rows[0]["Table_Name"].ToString();
				text = " select * from [" + text2 + "] ";
				this.oleDbCommand1 = new OleDbCommand(text, this.oleDbConnection3);
				DataSet dataSet = new DataSet();
				using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(text, this.oleDbConnection3))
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
				int num2 = 0;
				this.oleDbCommand1.Dispose();
				this.oleDbConnection3.Close();
				int num3 = 0;
				this.dw_list.SetRedrawOff();
				try
				{
					foreach (DataRow dataRow in dataTable.Rows)
					{
						num3++;
						// The first five data rows after the header are skipped. Rows with an
						// empty first column are skipped as well.
						if (num3 >= 6)
						{
							if (dataRow[0].ToString().Trim() != "")
							{
								// InsertRow(0) appends, so grid order follows sheet order.
								num2 = this.dw_list.InsertRow(0);
								this.dw_list.SetItemDouble(num2, "datano", (double)num2);
								// Substring(0, 8) keeps only the date digits and drops any time
								// part. A value shorter than 8 characters after stripping throws
								// and aborts the import through the outer handler.
								this.dw_list.SetItemString(num2, "noteDate", dataRow[0].ToString().Replace("/", "").Replace("-", "").Substring(0, 8));
								this.dw_list.SetItemString(num2, "o_bankdate", dataRow[0].ToString().Replace("/", "").Replace("-", "").Substring(0, 8));
								note_memo = dataRow[2].ToString();
								this.dw_list.SetItemString(num2, "notememo", note_memo);
								this.dw_list.SetItemString(num2, "o_bankmemo", note_memo);
								try
								{
									s = dataRow[4].ToString().Replace(",", "");
									s = s.Replace(" ", "");
									s = s.Replace("원", "");
								}
								catch (Exception)
								{
									s = "0";
								}
								try
								{
									num = Convert.ToInt32(s);
								}
								catch (Exception)
								{
									num = 0;
								}
								if (num > 0)
								{
									this.dw_list.SetItemDouble(num2, "noteMoney", (double)num);
									this.dw_list.SetItemString(num2, "datatype", "2");
									this.dw_list.SetItemDouble(num2, "o_bankmoney", (double)num);
								}
								// Resetting num keeps the first column's parsed value from
								// carrying into the second check.
								num = 0;
								try
								{
									s = dataRow[3].ToString().Replace(",", "");
									s = s.Replace(" ", "");
									s = s.Replace("원", "");
								}
								catch (Exception)
								{
									s = "0";
								}
								try
								{
									num = Convert.ToInt32(s);
								}
								catch (Exception)
								{
									num = 0;
								}
								if (num > 0)
								{
									this.dw_list.SetItemDouble(num2, "noteMoney", (double)num);
									this.dw_list.SetItemString(num2, "datatype", "1");
									this.dw_list.SetItemDouble(num2, "o_bankmoney", (double)num);
								}
							}
						}
					}
				}
				catch (Exception)
				{
					this.dw_list.DeleteRow(num2);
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

			private bool getExcelFromHana_Company(string as_file)
			{
				string fileName = as_file;
				string text = "";
				string text2 = "";
				string s = "";
				int num = 0;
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
				text2 = oleDbSchemaTable.Rows[1]["Table_Name"].ToString();
				text = " select * from [" + text2 + "] ";
				this.oleDbCommand1 = new OleDbCommand(text, this.oleDbConnection3);
				DataSet dataSet = new DataSet();
				using (OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(text, this.oleDbConnection3))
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
				int num2 = 0;
				this.oleDbCommand1.Dispose();
				this.oleDbConnection3.Close();
				int num3 = 0;
				this.dw_list.SetRedrawOff();
				try
				{
					foreach (DataRow dataRow in dataTable.Rows)
					{
						num3++;
						// No leading rows are skipped in this layout. The first column only
						// filters out blank rows, and the date comes from column 1.
						if (dataRow[0].ToString().Trim() != "")
						{
							num2 = this.dw_list.InsertRow(0);
							this.dw_list.SetItemDouble(num2, "datano", (double)num2);
							this.dw_list.SetItemString(num2, "noteDate", dataRow[1].ToString().Replace("/", "").Replace("-", "").Substring(0, 8));
							this.dw_list.SetItemString(num2, "o_bankdate", dataRow[1].ToString().Replace("/", "").Replace("-", "").Substring(0, 8));
							note_memo = dataRow[2].ToString();
							this.dw_list.SetItemString(num2, "notememo", note_memo);
							this.dw_list.SetItemString(num2, "o_bankmemo", note_memo);
							try
							{
								// Column 5 gives type "2" and column 4 gives type "1". Column 4 is
								// evaluated last and wins when both are positive.
								s = dataRow[5].ToString().Replace(",", "");
								s = s.Replace(" ", "");
								s = s.Replace("원", "");
							}
							catch (Exception)
							{
								s = "0";
							}
							try
							{
								num = Convert.ToInt32(s);
							}
							catch (Exception)
							{
								num = 0;
							}
							if (num > 0)
							{
								this.dw_list.SetItemDouble(num2, "noteMoney", (double)num);
								this.dw_list.SetItemString(num2, "datatype", "2");
								this.dw_list.SetItemDouble(num2, "o_bankmoney", (double)num);
							}
							num = 0;
							try
							{
								s = dataRow[4].ToString().Replace(",", "");
								s = s.Replace(" ", "");
								s = s.Replace("원", "");
							}
							catch (Exception)
							{
								s = "0";
							}
							try
							{
								num = Convert.ToInt32(s);
							}
							catch (Exception)
							{
								num = 0;
							}
							if (num > 0)
							{
								this.dw_list.SetItemDouble(num2, "noteMoney", (double)num);
								this.dw_list.SetItemString(num2, "datatype", "1");
								this.dw_list.SetItemDouble(num2, "o_bankmoney", (double)num);
							}
						}
					}
				}
				catch (Exception)
				{
					this.dw_list.DeleteRow(num2);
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
