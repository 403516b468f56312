/*
 * Imports a bank statement export into the dw_list grid and lets the user edit it before saving.
 * The two import methods copy the chosen file to tmpFile.htm as UTF-16 text, open that copy
 * through the Jet OLE DB HTML Import driver, read the second table it reports and append one grid
 * row per transaction; they differ only in header handling and column positions. After import, the
 * handlers split a row into child rows, delete one row while rebalancing a split group's amounts,
 * toggle the savechk column by click, drag or select-all, and copy a chosen account code to
 * checked rows. The status column links these steps: buttonDivide_Click sets a split parent to 1,
 * the last child to 3 and a middle child to 2, and buttonDelete_Click reads those values to find a
 * group's bounds. ii_dragStartRow is written on mouse down and read on mouse up.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using Sybase.DataWindow;
using Microsoft.Win32;
using System.Text;
using System.IO;
namespace zalveNix
{
	public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns false after showing a message at each failure point and true after the grid is
		/// filled. Data rows use column 1 for the date, column 3 for the memo, column 4 for amounts
		/// of datatype "2" and column 5 for amounts of datatype "1".
		/// </summary>
		private bool getExcelFromWoori_Company(string as_file)
		{
			string file = as_file;
			string sSQL = "";
			string tableName = "";
			string n1 = "";
			int dataLength = 0;
			string tmpDateStr = "";
			string tmpHtmFile = "tmpFile.htm";
			string strTmp = "";

			try {
			    // Removes any temp copy left by an earlier import; the relative name resolves
			    // against the current working directory.
			    System.IO.File.Delete(tmpHtmFile);
		        // Any exception while copying, such as the source file being locked by another
		        // program, lands in the catch below, which reports that the file is open.
		        FileStream fi = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Read);
		        FileStream f2 = new FileStream(tmpHtmFile, FileMode.OpenOrCreate, FileAccess.Write);
		        // Text is decoded with the system default code page and written back as UTF-16,
		        // one line at a time.
		        StreamReader si = new StreamReader(fi, System.Text.Encoding.Default);
		        StreamWriter s2 = new StreamWriter(f2, System.Text.UnicodeEncoding.Unicode);
		        si.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
		        s2.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
		        while(si.Peek() > -1)
		        {
		            strTmp = si.ReadLine();
	             	s2.WriteLine(strTmp);
		        }
            
	         	// Closing the writer flushes the copy, which must be complete on disk before the
	         	// driver opens it below.
	         	si.Close();
	         	s2.Close();
	         	fi.Close();
	         	f2.Close();
			}
			catch (Exception ex)
			{
				System.IO.File.Delete(tmpHtmFile);
				string err = ex.Message;
				
				MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "obsatec", MessageBoxButtons.OK, MessageBoxIcon.Warning);			  

				return false;
			}
			
			
			// With HTML Import each HTML table in the file becomes a table, HDR=YES takes the
			// first row as column names, and IMEX=1 reads mixed-type columns as text.
			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" +tmpHtmFile  + "\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
     			
			try {
				oleDbConnection3.Open();
			}
			catch (Exception ex)
			{
				System.IO.File.Delete(tmpHtmFile);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName +  "] 의 엑셀 파일이 맞는지 확인해주십시오." + 
							"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오." + 
							"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					
				return false;
			}
			
			// The restriction array keeps only schema rows whose type is TABLE.
			DataTable dt = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] {null,null,null,"TABLE"});
			
			if (dt == null || dt.Rows.Count < 2)
			{
				this.oleDbConnection3.Close();
				System.IO.File.Delete(tmpHtmFile);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName +  "] 의 엑셀 파일이 맞는지 확인해주십시오." + 
							"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오." + 
							"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			// The table at index 1 is used, which assumes the statement data is the second table
			// in the file. If there are fewer than two tables, the import stops with a message.
			tableName = dt.Rows[1]["Table_Name"].ToString();

			// Doubling any closing bracket keeps the table name quoted as a single identifier.
			sSQL = " select * from [" + tableName.Replace("]", "]]") + "] ";
			
			this.oleDbCommand1 = new OleDbCommand(sSQL, this.oleDbConnection3);

			DataSet diDs = new DataSet();
			OleDbDataAdapter excelAdapter = new OleDbDataAdapter(sSQL, this.oleDbConnection3);

			try 
			{
				excelAdapter.Fill(diDs);
			} 
			catch (System.Exception e1) 
			{
				MessageBox.Show(e1.Message);
				this.oleDbConnection3.Close();
				return false;
			} 
			finally 
			{
				if (excelAdapter != null) ((IDisposable)excelAdapter).Dispose();
			}

			// The query result is the only table in the DataSet.
			DataTable excelTab = (DataTable)diDs.Tables[0];
			
			// The grid is cleared before any row is read, so a failure later in this method leaves
			// only the rows inserted so far.
			dw_list.Reset();
			
			int newRow = 0;
			
			int currentYear = DateTime.Now.Year;
			strTmp = "";
			// All data is already in excelTab, so the command and connection are released before
			// the grid is filled.
			this.oleDbCommand1.Dispose();
			this.oleDbConnection3.Close();
			int rowNo = 0;

			// ib_retrieve stays true for the whole fill and is reset to false on both the success
			// and the failure path.
			dw_list.SetRedrawOff();
			ib_retrieve = true;
			
			try 
			{
				foreach (DataRow row in excelTab.Rows) 
				{
			       	rowNo++;
					// HDR=YES already consumed the header row, so this test also drops the first
					// data row; of five result rows, rows two through five are used.
					if (rowNo >= 2) 
					{
						// Rows with a blank first column are skipped and create no grid row.
						if (row[0].ToString().Trim() == "")
						{
							continue;
						}
						
					    // InsertRow(0) appends at the end, and the returned row number is stored
					    // in datano.
					    newRow = dw_list.InsertRow(0);

					    dw_list.SetItemDouble(newRow, "datano", (double)newRow);

					    // Separators are removed and the first eight characters kept, so
					    // "YYYY-MM-DD hh:mm" becomes "YYYYMMDD"; a value shorter than eight
					    // characters throws and aborts the whole import through the outer catch.
					    dw_list.SetItemString(newRow, "noteDate", row[1].ToString().Replace("-", "").Replace(".", "").Replace("/", "").Substring(0, 8));
					    dw_list.SetItemString(newRow, "o_bankdate", row[1].ToString().Replace("-", "").Replace(".", "").Replace("/", "").Substring(0, 8));

					    // The memo goes to both notememo and o_bankmemo; the o_ columns get the
					    // same values as the note columns, and buttonDelete_Click later reads
					    // o_bankmoney when rebalancing a split group.
					    strTmp = row[3].ToString() ;
					    
					    dw_list.SetItemString(newRow, "notememo", strTmp);
					    dw_list.SetItemString(newRow, "o_bankmemo", strTmp);
					    
					    try {
					    	// Commas, spaces and the won sign are removed, so "1,234 원" becomes
					    	// "1234".
					    	n1 = row[4].ToString().Replace(",", "");
	                        n1 = n1.Replace(" ", "");
	                        n1 = n1.Replace("원", "");
					    } catch (System.Exception e1) { string err = e1.Message; n1 = "0"; }

					    try {
	                        // An empty string, a decimal such as "12.50" or a value outside the
	                        // int range throws here and is treated as 0, so no amount is written
	                        // for that column.
	                        dataLength = Convert.ToInt32(n1);
					    } catch (System.Exception e1) { string err = e1.Message; dataLength = 0; }
					    
					    // A positive amount in column 4 marks the row as datatype "2".
					    if (dataLength > 0) {
					    dw_list.SetItemDouble(newRow, "noteMoney", Convert.ToInt32(n1));
					    
					    dw_list.SetItemString(newRow, "datatype", "2");
					    dw_list.SetItemDouble(newRow, "o_bankmoney", Convert.ToInt32(n1));
					    }
					    
					    
					    
					    try {
					    // Column 5 is read after column 4, so if both hold positive amounts,
					    // column 5's amount and datatype "1" overwrite the earlier values.
					    n1 = row[5].ToString().Replace(",", "");
                        n1 = n1.Replace(" ", "");
                        n1 = n1.Replace("원", "");
					    } catch (System.Exception e1) { string err = e1.Message; n1 = "0"; }
					    
					    
					try {
                        dataLength = Convert.ToInt32(n1);
					    } catch (System.Exception e1) { string err = e1.Message; dataLength = 0; }
					    
					    if (dataLength > 0) {
					    dw_list.SetItemDouble(newRow, "noteMoney", Convert.ToInt32(n1));
					    
					    dw_list.SetItemString(newRow, "datatype", "1");
					    dw_list.SetItemDouble(newRow, "o_bankmoney", Convert.ToInt32(n1));
					    }
					    
					    
					}
				}
			}
			catch (Exception ex)
			{
				string err = ex.Message;
				// The row most recently inserted is removed; rows appended before it stay in the
				// grid.
				dw_list.DeleteRow(newRow);
				ib_retrieve = false;
				dw_list.SetRedrawOn();
				System.IO.File.Delete(tmpHtmFile);
				
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName +  "] 의 엑셀 파일이 맞는지 확인해주십시오." + 
							"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오." + 
							"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			ib_retrieve = false;
			dw_list.SetRedrawOn();
			// Redraw was turned off during the fill, so the grid is repainted once here.
			dw_list.Refresh();
			dw_list.Invalidate(false);
			
			MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return true;
		
		}
		
		
		/// <summary>
		/// Follows the same steps as getExcelFromWoori_Company, with three differences: it counts
		/// lines containing a closing table tag while copying, considers every result row, and
		/// reads the date from column 0, the memo from column 2 and amounts from columns 3 and 4.
		/// </summary>
		private bool getExcelFromWoori_Person(string as_file)
		{
			string file = as_file;
			string sSQL = "";
			string tableName = "";
			string n1 = "";
			int dataLength = 0;
			string tmpDateStr = "";
			string tmpHtmFile = "tmpFile.htm";
			int tableEndingMatchCount = 0;
			
			string strTmp = "";

			try {
			    System.IO.File.Delete(tmpHtmFile);
			    
		        FileStream fi = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Read);
		        FileStream f2 = new FileStream(tmpHtmFile, FileMode.OpenOrCreate, FileAccess.Write);
		        StreamReader si = new StreamReader(fi, System.Text.Encoding.Default);
		        StreamWriter s2 = new StreamWriter(f2, System.Text.UnicodeEncoding.Unicode);
		        si.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
		        s2.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
		        while(si.Peek() > -1)
		        {
		            strTmp = si.ReadLine();

		            s2.WriteLine(strTmp);
		            
		            // Counts lines containing a closing table tag, even if one line holds several
		            // tags.
		            if (strTmp.IndexOf("</table") > -1) 
		          	{
		          		tableEndingMatchCount++;
		          	}
		        }
		        
		        // When exactly one closing tag was found, an extra one is appended at the end of
		        // the copy; the schema check below still needs at least two tables.
		        if (tableEndingMatchCount == 1) s2.WriteLine("</table>");
            
	         	si.Close();
	         	s2.Close();
	         	fi.Close();
	         	f2.Close();	         	
			}
			catch (Exception ex)
			{
				System.IO.File.Delete(tmpHtmFile);
				string err = ex.Message;
				
				MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "obsatec", MessageBoxButtons.OK, MessageBoxIcon.Warning);			  

				return false;
			}
			
			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" +tmpHtmFile  + "\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";
     			
			try {
				oleDbConnection3.Open();
			}
			catch (Exception ex)
			{
				System.IO.File.Delete(tmpHtmFile);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName +  "] 의 엑셀 파일이 맞는지 확인해주십시오." + 
							"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오." + 
							"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					
				return false;
			}
			
			DataTable dt = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] {null,null,null,"TABLE"});
			
			if (dt == null || dt.Rows.Count < 2)
			{
				this.oleDbConnection3.Close();
				System.IO.File.Delete(tmpHtmFile);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n[" + is_bankName +  "] 의 엑셀 파일이 맞는지 확인해주십시오." + 
							"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오." + 
							"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			tableName = dt.Rows[1]["Table_Name"].ToString();

			sSQL = " select * from [" + tableName.Replace("]", "]]") + "] ";
			
			this.oleDbCommand1 = new OleDbCommand(sSQL, this.oleDbConnection3);

			DataSet diDs = new DataSet();
			OleDbDataAdapter excelAdapter = new OleDbDataAdapter(sSQL, this.oleDbConnection3);

			try 
			{
				excelAdapter.Fill(diDs);
			} 
			catch (System.Exception e1) 
			{
				MessageBox.Show(e1.Message);
				this.oleDbConnection3.Close();
				return false;
			} 
			finally 
			{
				if (excelAdapter != null) ((IDisposable)excelAdapter).Dispose();
			}

			DataTable excelTab = (DataTable)diDs.Tables[0];
			
			dw_list.Reset();
			
			int newRow = 0;
			
			int currentYear = DateTime.Now.Year;
			strTmp = "";
			this.oleDbCommand1.Dispose();
			this.oleDbConnection3.Close();
			
			int rowNo = 0;

			dw_list.SetRedrawOff();
			ib_retrieve = true;
			
			try 
			{
				foreach (DataRow row in excelTab.Rows) 
				{
			       	rowNo++;
					// rowNo is at least 1 after the increment, so every result row is considered,
					// unlike the company layout, which drops the first one.
					if (rowNo >= 1) 
					{
						// Here the blank check uses column 1 rather than column 0.
						if (row[1].ToString().Trim() == "")
						{
							continue;
						}
						
					    newRow = dw_list.InsertRow(0);

					    dw_list.SetItemDouble(newRow, "datano", (double)newRow);

					    // The same separator stripping and eight-character cut apply, taken from
					    // column 0.
					    dw_list.SetItemString(newRow, "noteDate", row[0].ToString().Replace("-", "").Replace(".", "").Replace("/", "").Substring(0, 8));
					    dw_list.SetItemString(newRow, "o_bankdate", row[0].ToString().Replace("-", "").Replace(".", "").Replace("/", "").Substring(0, 8));

					    strTmp = row[2].ToString() ;
					    
					    dw_list.SetItemString(newRow, "notememo", strTmp);
					    dw_list.SetItemString(newRow, "o_bankmemo", strTmp);
					    
					    try {
					    	n1 = row[3].ToString().Replace(",", "");
	                        n1 = n1.Replace(" ", "");
	                        n1 = n1.Replace("원", "");
					    } catch (System.Exception e1) { string err = e1.Message; n1 = "0"; }

					    try {
	                        dataLength = Convert.ToInt32(n1);
					    } catch (System.Exception e1) { string err = e1.Message; dataLength = 0; }
					    
					    if (dataLength > 0) {
					    dw_list.SetItemDouble(newRow, "noteMoney", Convert.ToInt32(n1));
					    
					    dw_list.SetItemString(newRow, "datatype", "2");
					    dw_list.SetItemDouble(newRow, "o_bankmoney", Convert.ToInt32(n1));
					    }
					    
					    
					    
					    try {
					    // As in the company layout, the second amount column overwrites the first
					    // when both are positive.
					    n1 = row[4].ToString().Replace(",", "");
                        n1 = n1.Replace(" ", "");
                        n1 = n1.Replace("원", "");
					    } catch (System.Exception e1) { string err = e1.Message; n1 = "0"; }
					    
					    
					try {
                        dataLength = Convert.ToInt32(n1);
					    } catch (System.Exception e1) { string err = e1.Message; dataLength = 0; }
					    
					    if (dataLength > 0) {
					    dw_list.SetItemDouble(newRow, "noteMoney", Convert.ToInt32(n1));
					    
					    dw_list.SetItemString(newRow, "datatype", "1");
					    dw_list.SetItemDouble(newRow, "o_bankmoney", Convert.ToInt32(n1));
					    }
					}
				}
			}
			catch (Exception ex)
			{
				string err = ex.Message;
				dw_list.DeleteRow(newRow);
				ib_retrieve = false;
				dw_list.SetRedrawOn();
				System.IO.File.Delete(tmpHtmFile);
				
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n[" + is_bankName +  "] 의 엑셀 파일이 맞는지 확인해주십시오." + 
							"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오." + 
							"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			ib_retrieve = false;
			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate(false);
			
			MessageBox.Show("엑셀 파일을 불러왔습니다.\r\n\r\n계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return true;
		
		}
		
		/// <summary>
		/// Splits only the current row. A row with status 0 or 1 is duplicated directly below
		/// itself with a zero amount, so the new child row can take part of the parent's amount.
		/// </summary>
		private void buttonDivide_Click(object sender, System.EventArgs e)
		{
			if (dw_list.RowCount == 0) 
			{
				MessageBox.Show("자료가 없습니다." + 
					  			"\r\n\r\n[엑셀 파일 읽기] 버튼을 클릭하여 수업료 입금 내역을 불러와주십시오.", "스마트 전자장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			int okrow = 0;
			int divideRow = 0;
			
			// The range covers CurrentRow alone, so each loop here runs exactly once.
			for (int i = dw_list.CurrentRow; i < dw_list.CurrentRow + 1; i++) 
			{
				// Any status other than 0 or 1 marks a row produced by an earlier split, which
				// this method refuses to split again.
				if (dw_list.GetItemDouble(i, "status") != 0 && dw_list.GetItemDouble(i, "status") != 1) 
				{
					divideRow++; 
				}
				else if (dw_list.GetItemDouble(i, "status") == 0 || dw_list.GetItemDouble(i, "status") == 1) 
				{
					okrow++;
				}
			}
			
			if (okrow == 0 && divideRow != 0) 
			{
				MessageBox.Show("분할되어 나온 자료를 다시 분할하려 선택하였습니다."+
				                "\r\n\r\n원본에서 분할되어 나온 자료는 분할하지 않습니다."
								, "스마트 전자장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			for (int i = dw_list.CurrentRow; i < dw_list.CurrentRow + 1; i++) 
			{
				if (dw_list.GetItemDouble(i, "status") == 0 || dw_list.GetItemDouble(i, "status") == 1) 
				{
					int divid_grp = i;

					// The copy is inserted before row i + 1, shifting every later row down by one.
					dw_list.RowsCopy(i, i, DataBuffer.Primary, dw_list, (i + 1), DataBuffer.Primary);

					int divid_child1 = divid_grp + 1;

					dw_list.SetItemDouble(divid_grp, "status", 1);
					// The new row starts as a last child with status 3 and a zero notemoney.
					dw_list.SetItemDouble(divid_child1, "status", 3);
					dw_list.SetItemDouble(divid_child1, "notemoney", 0);

					if (divid_child1 != dw_list.RowCount) 
					{
						int divid_child2 = divid_child1 + 1;
						// If the row after the copy is already a child with status 3 or 2, the
						// copy sits mid-group and becomes status 2. For example, splitting parent
						// 5 with existing child 6 puts the copy at 6, moves the old child to 7,
						// and leaves the copy at 2.
						if (dw_list.GetItemDouble(divid_child2, "status") == 3 || dw_list.GetItemDouble(divid_child2, "status") == 2) 
						{
							dw_list.SetItemDouble(divid_child1, "status", 2);
						}
					}
					
					dw_list.SetRow(divid_grp);
					
					for(int ii = i; ii < (dw_list.RowCount + 1); ii++)
					{
						if (dw_list.GetItemDouble(ii, "status") == 3) 
						{
							divid_child1 = ii;
							break;
						}
					}
				}
			}
			
			// Every check box is cleared after a split.
			for(int ii = 1; ii < (dw_list.RowCount + 1); ii++)
			{
				dw_list.SetItemString(ii, "savechk", "N");
			}
			
			MessageBox.Show("선택된 자료를 분할하였습니다.", "스마트 전자장부", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		/// <summary>
		/// readChildDDDW and loadSCode run again each time the form becomes active.
		/// </summary>
		private void FormBankToNoteByExcel_Activated(object sender, System.EventArgs e)
		{
			readChildDDDW();
			loadSCode();
		}
		
		
		/// <summary>
		/// Sets every row's savechk to match the select-all box.
		/// </summary>
		private void checkBoxSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			int k;
			
			for(k = 1; k < (dw_list.RowCount + 1); k++) 
			{
				if (this.checkBoxSelectAll.Checked)
				{
					dw_list.SetItemString(k, "savechk", "Y");
				}
				else
				{
					dw_list.SetItemString(k, "savechk", "N");
				}
			}
		}
		
		/// <summary>
		/// Completes a drag started in dw_list_MouseDown. When both press and release are on
		/// savechk cells, every row between them except the start row has its savechk toggled. For
		/// example, pressing on row 3 and releasing on row 6 toggles rows 4, 5 and 6, while
		/// releasing on row 1 toggles rows 1 and 2.
		/// </summary>
		private void dw_list_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Commits any pending cell edit so GetItemString reads the current check value.
			dw_list.AcceptText();
			
			int acudrow = 0;
			
			if (dw_list.ObjectUnderMouse.Gob.Name == "savechk") 
			{
				acudrow = dw_list.ObjectUnderMouse.RowNumber;
			}
			else 
			{
	 			ii_dragStartRow = 0;
	 			return;
			}
			
			// A press outside a savechk cell left ii_dragStartRow at 0, so no rows are toggled.
			if (ii_dragStartRow < 1 || ii_dragStartRow > dw_list.RowCount) return;
			if ( acudrow < 1 || acudrow > dw_list.RowCount) return;
			
			
			if (ii_dragStartRow > acudrow) 
			{
				for(int i = acudrow; i < (ii_dragStartRow + 1); i++) 
				{
					if (i != ii_dragStartRow) 
					{
						if (dw_list.GetItemString(i, "savechk") == "N") 
						{
							dw_list.SetItemString(i, "savechk", "Y");
						}
						else
						{
							dw_list.SetItemString(i, "savechk", "N");
						}
					}
				}
			}
			else 
			{
				// When press and release are on the same row, no row is toggled because the start
				// row is always skipped.
				for(int i = ii_dragStartRow; i < (acudrow + 1); i++) 
				{
					if (i != ii_dragStartRow) 
					{
						if (dw_list.GetItemString(i, "savechk") == "N") 
						{
							dw_list.SetItemString(i, "savechk", "Y");
						}
						else
						{
							dw_list.SetItemString(i, "savechk", "N");
						}
					}
				}
			}
	 		
		}
		
		/// <summary>
		/// Records the savechk row under the pointer as the drag start, or 0 for any other object.
		/// </summary>
		private void dw_list_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			dw_list.AcceptText();
			
			if (dw_list.ObjectUnderMouse.Gob.Name == "savechk") 
			{
				ii_dragStartRow = dw_list.ObjectUnderMouse.RowNumber;
			}
			else 
			{
	 			ii_dragStartRow = 0;
			}
			
		}
		
		/// <summary>
		/// Deletes exactly one checked row. A row with status 0 is deleted directly. For a split
		/// row, the statuses of its neighbours are adjusted first, and the group's last row is then
		/// given the original bank amount minus the amounts of the rows before it.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			int i = 0;
			int checkedCount = 0;
			int dragrow = 0;
			
			for(i = 1; i < (dw_list.RowCount + 1); i++) 
			{
				// dragrow ends as the last checked row; it is used only when exactly one row is
				// checked.
				if (dw_list.GetItemString(i, "savechk") == "Y") 
				{				  
					checkedCount++;
					dragrow = i;
				}
			}
			
			if (checkedCount > 1) 
			{
				MessageBox.Show("통장 거래 가져오기에서는 실수로 삭제되는 자료들을 방지하기 위해 한번에 여러 자료들을 삭제하지 않습니다.\r\n\r\n삭제하시려는 자료 하나만 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			else if (checkedCount == 0) 
			{
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			if (dw_list.GetItemDouble(dragrow, "status") >= 1) //분할된 자료
			{
				int divrow = dragrow;
				
				// A child row directly followed by a new parent (status 1) ends its group, so its
				// amount is added back to the row above before it is deleted.
				if (dw_list.GetItemDouble(dragrow, "status") > 1 && (divrow + 1) <= dw_list.RowCount && dw_list.GetItemDouble((divrow + 1), "status") == 1) 
				{
					dw_list.SetItemDouble((divrow - 1), "notemoney", dw_list.GetItemDouble((divrow - 1), "notemoney") + dw_list.GetItemDouble(divrow, "notemoney"));
					dw_list.DeleteRow(divrow);
					
					return;
				}
				else if (dw_list.GetItemDouble(divrow, "status") == 1) 
				{
					// A parent on the last row has no children to fix up; otherwise the next row
					// is promoted to parent.
					if ((divrow + 1) > dw_list.RowCount) 
					{
						dw_list.DeleteRow(divrow);
						return;
					}
					dw_list.SetItemDouble((divrow + 1), "status", 1);
				}
				else if (dw_list.GetItemDouble(divrow, "status") == 3) 
				{
					// When the last child is deleted, the row above becomes the new last child
					// unless it is the parent itself.
					if (dw_list.GetItemDouble((divrow - 1), "status") != 1) 
					{
						dw_list.SetItemDouble((divrow - 1), "status", 3);
					}
					divrow--;
				}
				// The status is read before deletion because it decides where the group's start is
				// searched for.
				double deletedStatus = dw_list.GetItemDouble(dragrow, "status");
				dw_list.DeleteRow(dragrow);
				
				// Deleting the last row can leave divrow past the end, so it is clamped to the
				// final row.
				if (divrow > dw_list.RowCount) 
				{
					divrow = dw_list.RowCount;
				}

				dw_list.SetRow(divrow);

				
				
				
				
				int startrow = 0;
				int searcdrow = divrow + 1;

				//원본일때! 원행부터 검색
				if (deletedStatus == 1) 
				{
					startrow = divrow;
				}
				else 
				{
					// Walks upward until a row with status below 2 is found, which is taken as the
					// start of the split group. This loop only ends if such a row exists at or
					// above divrow.
					while (startrow == 0) 
					{
						searcdrow--;
						
						if (dw_list.GetItemDouble(searcdrow, "status") < 2) 
						{
							startrow = searcdrow;
						}
					}
				}
				
				int endrow = 0;
				
				searcdrow = divrow;	
				// The group ends at divrow if it now holds a status 3 row; otherwise the search
				// moves down to the last status 3 row before the next row with status below 2, or
				// to the end of the grid.
				if (deletedStatus == 3 || dw_list.GetItemDouble(divrow, "status") == 3) 
				{
					endrow = divrow;
				}
				else 
				{
					endrow = 0;
					while (endrow == 0) 
					{
						searcdrow++;
						
						if (searcdrow > dw_list.RowCount) 
						{
							endrow = dw_list.RowCount;
							break;
						}
						
						if (dw_list.GetItemDouble(searcdrow, "status") < 2) 
						{
							break;
						}
						else if (dw_list.GetItemDouble(searcdrow, "status") == 3) 
						{
							endrow = searcdrow;
						}
					}
				}
				
				// The end row gets o_bankmoney minus every amount above it in the group. For
				// example, o_bankmoney 10000 with rows of 3000 and 2000 above it sets the end row
				// to 5000.
				double items = 0;
				
				if (dw_list.GetItemDouble(divrow, "status") <= 3) 
				{
					for(int ii = startrow; ii < endrow; ii++)
					{
						items += dw_list.GetItemDouble(ii, "notemoney");
					}
					
					double ore_money = dw_list.GetItemDouble(divrow, "o_bankmoney");
					ore_money -= items;
					dw_list.SetItemDouble(endrow, "notemoney", ore_money);
				}
				
			}
			else 
			{
				dw_list.DeleteRow(dragrow);	
			}
			
			
		}
		
		private void buttonBatchApply_Click(object sender, System.EventArgs e)
		{
			// Index 0 of the account-name combo is rejected as no selection.
			if (this.comboBoxSCodeName.SelectedIndex < 1) 
			{
				MessageBox.Show("[자료 관리] 에서 계정을 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			int ii = 0;
			
			for(int i = 1; i < (dw_list.RowCount + 1); i++) 
			{
				if (dw_list.GetItemString(i, "savechk") == "Y") 
				{
					ii++;
				}
				// Every row is checked, checked or not, and any notedate below 20120300 cancels
				// the whole apply.
				if(System.Convert.ToInt32(dw_list.GetItemString(i, "notedate")) < 20120300) //2012년 3월 이전
				{
					MessageBox.Show("2012 년 3 월 이전 자료는 계정 일괄 설정을 할 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			if (ii == 0) 
			{
				MessageBox.Show("목록에서 일괄 설정을 할 자료들의 [등록] 란을 체크해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			for(int i = 1; i < (dw_list.RowCount + 1); i++) 
			{
				// Applies to rows whose savechk is anything but "N", not only "Y", then unchecks
				// them.
				if (dw_list.GetItemString(i, "savechk") != "N") 
				{
					dw_list.SetItemString(i, "scodetext", comboBoxSCodeName.SelectedItem.ToString());
					// comboBoxSCode is read at the same index as comboBoxSCodeName, so the two
					// lists must stay in the same order.
					dw_list.SetItemString(i, "scode", comboBoxSCode.Items[this.comboBoxSCodeName.SelectedIndex].ToString());
					dw_list.SetItemString(i, "savechk", "N");
				}
			}
		}
		
		private void checkBoxAutoCode_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Commits the edit, then calls searchCode with the edited row's number.
		/// </summary>
		private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
		{
			dw_list.AcceptText();
			searchCode(e.RowNumber);
		}
		
	}
}
