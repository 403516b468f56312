/*
 * Loads bank transaction exports into the dw_list grid so the user can edit accounts and save
 * them. Each reader copies the chosen file into a UTF-16 temporary HTML file, opens it through the
 * Jet OLE DB "HTML Import" driver on oleDbConnection3, and picks one table from the schema list.
 * It fills a DataSet, closes the connection, then walks the rows and writes date, memo, amount and
 * datatype into new dw_list rows. The connection string has to be assigned before Open, and
 * dw_list is cleared with Reset before any rows are added. SaveAsNewFile stands apart: it uses
 * Excel automation to write a copy of a workbook under a "_t" suffix.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Microsoft.Office.Interop.Excel;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using Sybase.DataWindow;
using AxSHDocVw;
using System.Management;


namespace zalveNix
{
	/// <summary>
	/// FormBankToNoteByExcel에 대한 요약 설명입니다.
	/// </summary>
	public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reads a bank export from a path the caller supplies, rather than asking through
		/// openFileDialog1. It returns true after the rows are loaded and false after any failure,
		/// which has already been reported in a message box.
		/// </summary>
		private bool getExcelFromKB_ByPerson(string as_file)
		{
			string excelPath=as_file;
			string strSheet="";
			string sheetName="";
			
			string sTemp="";
			int ll_position=0;
			int ll_pos2=0;
			string ls_memo="";
			// A relative name, so the temporary copy lands in the process's current directory.
			// Every return path that follows deletes it again.
			string ls_tmpFile="tmpFile.htm";
			string rData="";



			try{
				// File.Delete does not throw when the file is absent. The old copy has to go
				// because FileMode.OpenOrCreate does not truncate, so a longer leftover file would
				// keep its trailing bytes after the new text.
				System.IO.File.Delete(ls_tmpFile);
				FileStream fs=new FileStream(excelPath,FileMode.Open,FileAccess.Read);
				FileStream fs2=new FileStream(ls_tmpFile,FileMode.OpenOrCreate,FileAccess.Write);
				
				// The source is read in the system ANSI code page and written back as UTF-16, so
				// Jet receives the text in one known encoding.
				StreamReader sr = new StreamReader(fs,System.Text.Encoding.Default);
				StreamWriter sw = new StreamWriter(fs2,System.Text.Encoding.Unicode);

				sr.BaseStream.Seek(0,SeekOrigin.Begin);
				sw.BaseStream.Seek(0,SeekOrigin.Begin);
				// Lines are copied as they are. Unlike the other two readers, this one does no
				// filtering or rewriting.
				while(sr.Peek() > -1)
				{
					rData = sr.ReadLine();
					sw.WriteLine(rData);
				}
				sr.Close();
				sw.Close();
				fs.Close();
				fs2.Close();
			}
			catch(Exception error)
			{
				System.IO.File.Delete(ls_tmpFile);
				MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}

			// HDR=YES makes the first table row the column names, so dt2 holds only data rows.
			// IMEX=1 makes Jet return mixed-type columns as text, which the string parsing below
			// depends on.
			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\""+ls_tmpFile+"\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1\"";

			try
			{
				oleDbConnection3.Open();
			}
			catch(Exception error)
			{
				System.IO.File.Delete(ls_tmpFile);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n["+is_bankName+"] 의 엑셀 파일이 맞는지 확인해주십시오."+"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오."+"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;

			}

			System.Data.DataTable dt = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
			
			// Jet's HTML Import lists the tables it finds in the page. This reads the second
			// entry, so a converted file with fewer than two tables stops the import with a
			// message.
			if (dt.Rows.Count < 2)
			{
				oleDbConnection3.Close();
				System.IO.File.Delete(ls_tmpFile);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n["+is_bankName+"] 의 엑셀 파일이 맞는지 확인해주십시오."+"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오."+"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}
			sheetName = dt.Rows[1]["Table_Name"].ToString();

			strSheet=" select * from [" + sheetName + "] ";
			// oleDbCommand1 is only created and disposed here. The adapter builds its own command
			// from the same query text.
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(strSheet, oleDbConnection3);

			DataSet ds = new DataSet();
			OleDbDataAdapter myDataAdapter = new OleDbDataAdapter (strSheet, oleDbConnection3);

			// A fill failure shows the message, closes the connection, removes the temporary
			// file and returns false.
			try
			{
				myDataAdapter.Fill(ds); 
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message);
				oleDbCommand1.Dispose();
				oleDbConnection3.Close();
				System.IO.File.Delete(ls_tmpFile);
				return false;
			}finally
			{
				myDataAdapter.Dispose();
			}

			System.Data.DataTable dt2 = ds.Tables[0];

			// The grid is emptied before the loop starts. A failure further down therefore leaves
			// no rows from an earlier import.
			dw_list.Reset();
			int nrow=0;
			int inputYear=DateTime.Now.Year;
			rData="";
			// The connection is closed before the loop, because every value is already held in
			// dt2.
			oleDbCommand1.Dispose();
			oleDbConnection3.Close();
			int count=0;
			string ls_date="";
                int i = 0;
			// Redraw stays off while rows are inserted, and each exit from the loop turns it back
			// on.
			dw_list.SetRedrawOff();
			try
			{
				foreach(DataRow dr in dt2.Rows)
				{
					count++;
					// A row with an empty first cell is skipped, but count still increases.
					if(dr[0].ToString().Trim()=="")
					{
						continue;
					}

					// InsertRow(1) puts the new row in front of the current first row, so the grid
					// ends up in reverse order from the file.
					nrow = dw_list.InsertRow(1);
					dw_list.SetItemDouble(nrow,"datano",(double)nrow);

					ls_memo="";
					// Spaces, dashes, slashes and dots are removed before the date is cut out. For
					// example, "2024. 01. 05" becomes "20240105".
					rData = dr[0].ToString().Trim().Replace(" ","");
					rData = rData.Replace("-","").Trim();
					rData = rData.Replace("/","").Trim();
					rData = rData.Replace(".","").Trim();


					ls_date="";
					ll_position=0;
					// ll_pos2 holds the position of "오". A value starting with "2" keeps eight
					// digits when "오" comes after them, or when there is no "오" and at least
					// eight characters remain, e.g. "20240105" from "2024-01-05". Any other value
					// gets "20" plus six digits, e.g. "240105" becomes "20240105".
					ll_pos2=rData.IndexOf("오");
					if(ll_pos2 > 7)
					{
						if (rData.StartsWith("2"))
						   ls_date =rData.Substring(0,8);
						else
							ls_date="20"+rData.Substring(0,6);
					}
					else
					{
						if (rData.StartsWith("2") && ll_pos2 < 0 && rData.Length >= 8)
							ls_date =rData.Substring(0,8);
						else
							ls_date="20"+rData.Substring(0,6);
					}
					

					dw_list.SetItemString(nrow,"noteDate",ls_date);
					dw_list.SetItemString(nrow,"o_bankdate",ls_date);

					// Column 3 holds the memo, and it is stored both as the editable note and as
					// the original bank value.
					ls_memo=dr[3].ToString();
					dw_list.SetItemString(nrow,"notememo",ls_memo);
					dw_list.SetItemString(nrow,"o_bankmemo",ls_memo);


   					
					try
					{
						// For example, "1,500원" becomes "1500". The catch only replaces the text
						// with "0" when reading or cleaning the cell throws.
						sTemp=dr[5].ToString().Replace(",","");
						sTemp=sTemp.Replace(" ","");
						sTemp=sTemp.Replace("원","");
					}
					catch(Exception e)
					{
						string error=e.Message;
						sTemp="0";
					}
					try
					{
						// Text that is not a whole number, such as "1500.00", and values above
						// Int32.MaxValue throw here and count as 0, so no amount is written for
						// them.
						i=Convert.ToInt32(sTemp);
					}
					catch(Exception e)
					{
						string error=e.Message;
						i=0;
					}
					// Only positive values are stored. Column 5 gives datatype "2" and column 6
					// gives datatype "1". When both are positive, column 6 overwrites the money
					// fields and the type.
					if(i>0)
					{
						dw_list.SetItemDouble(nrow,"noteMoney",(double)i);
						dw_list.SetItemString(nrow,"datatype","2"); 
						dw_list.SetItemDouble(nrow,"o_bankmoney",(double)i);

					}

					try
					{
						sTemp=dr[6].ToString().Replace(",","");
						sTemp=sTemp.Replace(" ","");
						sTemp=sTemp.Replace("원","");
					}
					catch(Exception e)
					{
						string error=e.Message;
						sTemp="0";
					}
					try
					{
						i=Convert.ToInt32(sTemp);
					}
					catch(Exception e)
					{
						string error=e.Message;
						i=0;
					}

					if(i>0)
					{
						dw_list.SetItemDouble(nrow,"noteMoney",(double)i);
						dw_list.SetItemString(nrow,"datatype","1"); 
						dw_list.SetItemDouble(nrow,"o_bankmoney",(double)i);

					}
				}
			}
			catch(Exception error)
			{
				// Only the row inserted last is removed. Rows added before the failure stay in
				// dw_list, and redraw is turned back on.
				dw_list.DeleteRow(nrow);
				dw_list.SetRedrawOn();
				System.IO.File.Delete(ls_tmpFile);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n["+is_bankName+"] 의 엑셀 파일이 맞는지 확인해주십시오."+"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오."+"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}

			
			// Refresh and Invalidate repaint the grid after redraw comes back on, so the inserted
			// rows become visible.
			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate();
			
			System.IO.File.Delete(ls_tmpFile);
			MessageBox.Show("엑셀 파일을 불러왔습니다."+"\r\n\r\n"+"계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			return true;
		}


		/// <summary>
		/// Asks for a file through openFileDialog1 and returns false when the dialog is cancelled.
		/// The rest follows the same convert, open, fill and load order as the reader above.
		/// </summary>
		private bool getExcelFromKEB()
		{
			if(openFileDialog1.ShowDialog()==DialogResult.Cancel) return false;
			string excelPath=openFileDialog1.FileName;
			string strSheet="";
			string sheetName="";
			
			string sTemp="";
			int ll_position=0;
			int ll_pos2=0;
			string ls_memo="";
			// Here the temporary copy sits beside the selected file, named after it with "tmp"
			// appended, for example "list.xls" becomes "list.xlstmp".
			string ls_tmpFile=excelPath+"tmp";
			string rData="";
			int ll_skip=-1;
			bool lb_ok=false;



			try{
				System.IO.File.Delete(ls_tmpFile);
				FileStream fs=new FileStream(excelPath,FileMode.Open,FileAccess.Read);
				FileStream fs2=new FileStream(ls_tmpFile,FileMode.OpenOrCreate,FileAccess.Write);
				
				StreamReader sr = new StreamReader(fs,System.Text.Encoding.Default);
				StreamWriter sw = new StreamWriter(fs2,System.Text.Encoding.Unicode);

				sr.BaseStream.Seek(0,SeekOrigin.Begin);
				sw.BaseStream.Seek(0,SeekOrigin.Begin);
				while(sr.Peek() > -1)
				{
					ll_skip=0;
					rData = sr.ReadLine();
					ll_skip=rData.IndexOf("<body");

					// lb_ok is a latch. Lines before the first one containing "<body" are dropped,
					// and every line from that one onward is written.
					if(ll_skip>-1) lb_ok=true;

					// The Excel spreadsheet attributes, conditional markers and closing tags are
					// replaced with spaces, so Jet sees plainer HTML.
					rData=rData.Replace("x:str="," ").Replace("x:num="," ").Replace("x:str"," ").Replace("x:num"," ").Replace("</body></html>"," ");
					rData=rData.Replace("<![if supportMisalignedColumns]>"," ").Replace("<![endif]>"," ");
					// Double quotes become single quotes first, so the style patterns on the
					// following lines are written with single quotes in order to match.
					rData=rData.Replace("\"","'");
					rData=rData.Replace("style='mso-number-format:'\\@';' x:str"," ");
					rData=rData.Replace("style='border-collapse:collapse;table-layout:fixed;'"," ");
					rData=rData.Replace("style='mso-number-format:'\\@';'"," ");
					rData=rData.Replace("style=''"," ");
                    if (lb_ok) sw.WriteLine(rData);
				}
				sr.Close();
				sw.Close();
				fs.Close();
				fs2.Close();
			}
			catch(Exception error)
			{
				MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}

			// Jet parses this rewritten copy, not the original file.
			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\""+ls_tmpFile+"\";Extended Properties=\"HTML Import;HDR=YES;IMEX=1;\"";

			try
			{
				oleDbConnection3.Open();
			}
			catch(Exception error)
			{
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n["+is_bankName+"] 의 엑셀 파일이 맞는지 확인해주십시오."+"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오."+"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;

			}

			System.Data.DataTable dt = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
			
			if (dt.Rows.Count < 2)
			{
				oleDbConnection3.Close();
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n["+is_bankName+"] 의 엑셀 파일이 맞는지 확인해주십시오."+"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오."+"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}
			// As in the first reader, the second table Jet lists is the one imported.
			sheetName = dt.Rows[1]["Table_Name"].ToString();

			strSheet=" select * from [" + sheetName + "] ";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(strSheet, oleDbConnection3);

			DataSet ds = new DataSet();
			OleDbDataAdapter myDataAdapter = new OleDbDataAdapter (strSheet, oleDbConnection3);

			try
			{
				myDataAdapter.Fill(ds); 
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message);
				oleDbCommand1.Dispose();
				oleDbConnection3.Close();
				return false;
			}finally
			{
				myDataAdapter.Dispose();
			}

			System.Data.DataTable dt2 = ds.Tables[0];

			dw_list.Reset();
			ll_skip=0;
			rData="";
			int nrow=0;
			int inputYear=DateTime.Now.Year;
			oleDbCommand1.Dispose();
			oleDbConnection3.Close();
			int count=0;
			string ls_date="";

			dw_list.SetRedrawOff();
			try
			{
				foreach(DataRow dr in dt2.Rows)
				{
					count++;
					// The first four data rows, those after the header row that HDR=YES consumes,
					// are skipped.
					if(count < 5) continue;
					if(dr[0].ToString().Trim()=="") continue;
					// Rows whose first cell is the literal "합계" label are skipped, along with
					// blank ones.
					if(dr[0].ToString().Trim()=="합계") continue;

					nrow = dw_list.InsertRow(1);
					dw_list.SetItemDouble(nrow,"datano",(double)nrow);

					ls_memo="";
					rData = dr[0].ToString().Trim();
					rData = rData.Replace("-","").Trim();
					rData = rData.Replace("/","").Trim();
					rData = rData.Replace(".","").Trim();


					ls_date="";
					ll_position=0;
					// After cleaning, a space past index 7 means an eight-digit date followed by a
					// time. For example, "2024-01-05 10:30" becomes "20240105 10:30", the space is
					// at 8, and the date is "20240105". Otherwise, "24/01/05" becomes "240105",
					// the space is at -1, and the date is "20240105".
					ll_pos2=rData.IndexOf(" ");
					if(ll_pos2 > 7)
					{
						// A cleaned value shorter than six characters makes Substring throw, and
						// the outer catch ends the import.
						ls_date =rData.Substring(0,8);
					}
					else
					{
						ls_date="20"+rData.Substring(0,6);
					}
					

					dw_list.SetItemString(nrow,"noteDate",ls_date);
					dw_list.SetItemString(nrow,"o_bankdate",ls_date);

					// This layout differs from the first reader: the memo is in column 5, column 2
					// gives datatype "2" and column 3 gives datatype "1".
					ls_memo=dr[5].ToString();
					dw_list.SetItemString(nrow,"notememo",ls_memo);
					dw_list.SetItemString(nrow,"o_bankmemo",ls_memo);



					try
					{
						sTemp=dr[2].ToString().Replace(",","");
						sTemp=sTemp.Replace(" ","");
						sTemp=sTemp.Replace("원","");
					}
					catch(Exception e)
					{
						string error=e.Message;
						sTemp="0";
					}
					try
					{
						ll_skip=Convert.ToInt32(sTemp);
					}
					catch(Exception e)
					{
						string error=e.Message;
						ll_skip=0;
					}
					if(ll_skip>0)
					{
						dw_list.SetItemDouble(nrow,"noteMoney",(double)ll_skip);
						dw_list.SetItemString(nrow,"datatype","2");
						dw_list.SetItemDouble(nrow,"o_bankmoney",(double)ll_skip);

					}

					try
					{
						sTemp=dr[3].ToString().Replace(",","");

						sTemp=sTemp.Replace(" ","");
						sTemp=sTemp.Replace("원","");
					}
					catch(Exception e)
					{
						string error=e.Message;
						sTemp="0";
					}
					try
					{
						ll_skip=Convert.ToInt32(sTemp);
					}
					catch(Exception e)
					{
						string error=e.Message;
						ll_skip=0;
					}

					if(ll_skip>0)
					{
						dw_list.SetItemDouble(nrow,"noteMoney",(double)ll_skip);
						dw_list.SetItemString(nrow,"datatype","1"); 
						dw_list.SetItemDouble(nrow,"o_bankmoney",(double)ll_skip);

					}
				}
			}
			catch(Exception error)
			{
				dw_list.SetRedrawOn();
				// The raw exception text is shown first, then the general message.
				MessageBox.Show(error.Message);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n["+is_bankName+"] 의 엑셀 파일이 맞는지 확인해주십시오."+"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오."+"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );				
				return false;
			}
			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate();
			
			MessageBox.Show("엑셀 파일을 불러왔습니다."+"\r\n\r\n"+"계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			return true;
		}


		/// <summary>
		/// Asks for a file through openFileDialog1 and converts it in two passes. The first pass
		/// splits the tags onto separate lines, and the second keeps only the part from the table
		/// header onward.
		/// </summary>
		private bool getExcelFromPusan()
		{
			if(openFileDialog1.ShowDialog()==DialogResult.Cancel) return false;
			string excelPath=openFileDialog1.FileName;
			string strSheet="";
			string sheetName="";
			
			string sTemp="";
			int ll_position=0;
			int ll_pos2=0;
			string ls_memo="";
			string ls_tmpFile="tmpFile.htm";
			string rData="";
			int ll_skip=-1;
			bool lb_ok=false;
			// The second temporary file is the one Jet opens. Both files sit in the current
			// directory and are deleted on every exit path after the conversion starts.
			string ls_tmpFile2="tmpFile2.htm";
			bool lb_usePlus = false;

			try{
				System.IO.File.Delete(ls_tmpFile);
				FileStream fs=new FileStream(excelPath,FileMode.Open,FileAccess.Read);
				FileStream fs2=new FileStream(ls_tmpFile,FileMode.OpenOrCreate,FileAccess.Write);
				
				StreamReader sr = new StreamReader(fs,System.Text.Encoding.Default);
				StreamWriter sw = new StreamWriter(fs2,System.Text.Encoding.Unicode);

				sr.BaseStream.Seek(0,SeekOrigin.Begin);
				sw.BaseStream.Seek(0,SeekOrigin.Begin);
				while(sr.Peek() > -1)
				{
					rData = sr.ReadLine();
					// When this header cell appears, the export has one extra column. The memo and
					// amount columns then move one place to the right, as chosen further down.
					if(rData.IndexOf(">거래시간</font></th>")>-1) lb_usePlus=true;
					// Each ">" is followed by a line break, so every tag ends its own line and the
					// "<thead>" search in the second pass can work line by line.
					rData=rData.Replace(">",">\r\n");
					sw.WriteLine(rData);
				}
				sr.Close();
				sw.Close();
				fs.Close();
				fs2.Close();

				System.IO.File.Delete(ls_tmpFile2);
				FileStream fs3=new FileStream(ls_tmpFile,FileMode.Open,FileAccess.Read);
				FileStream fs4=new FileStream(ls_tmpFile2,FileMode.OpenOrCreate,FileAccess.Write);

				StreamReader sr2 = new StreamReader(fs3,System.Text.Encoding.Default);
				StreamWriter sw2 = new StreamWriter(fs4,System.Text.Encoding.Unicode);

				sr2.BaseStream.Seek(0,SeekOrigin.Begin);
				sw2.BaseStream.Seek(0,SeekOrigin.Begin);
				while(sr2.Peek() > -1)
				{
					ll_skip=0;
					rData = sr2.ReadLine();
					// The first line with "<thead>" has a table opening put in front of it, and
					// from there on, lines are copied. Lines before it are dropped.
					ll_skip=rData.IndexOf("<thead>");
					if(ll_skip>-1)
					{
						rData="<table><thead>"+rData;
						lb_ok=true;
					}
					if(lb_ok) 
					{
						sw2.WriteLine(rData);
					}
					if(rData.IndexOf("\\table")>-1)
					{
						sw2.WriteLine(rData);
						break;
					}
				}
				sr2.Close();
				sw2.Close();
				fs3.Close();
				fs4.Close();
			}
			catch(Exception error)
			{
				System.IO.File.Delete(ls_tmpFile);
				System.IO.File.Delete(ls_tmpFile2);
				MessageBox.Show("해당 엑셀 파일이 열려있습니다.\r\n\r\n해당 엑셀 파일을 닫은 후 다시 읽어주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}

			// HDR=NO, so Jet returns the header row as ordinary data. The count < 2 check in the
			// loop skips it.
			oleDbConnection3.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\""+ls_tmpFile2+"\";Extended Properties=\"HTML Import;HDR=NO;IMEX=1;\"";

			try
			{
				oleDbConnection3.Open();
			}
			catch(Exception error)
			{
				System.IO.File.Delete(ls_tmpFile);
				System.IO.File.Delete(ls_tmpFile2);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n["+is_bankName+"] 의 엑셀 파일이 맞는지 확인해주십시오."+"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오."+"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;

			}

			System.Data.DataTable dt = oleDbConnection3.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
			
			// Unlike the other two readers, this one takes the first listed table. A file without
			// "<thead>" leaves no table, and the import stops with a message.
			if (dt.Rows.Count == 0)
			{
				oleDbConnection3.Close();
				System.IO.File.Delete(ls_tmpFile);
				System.IO.File.Delete(ls_tmpFile2);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다1.\r\n\r\n["+is_bankName+"] 의 엑셀 파일이 맞는지 확인해주십시오."+"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오."+"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}
			// The first listed table is used here, because the second pass leaves only one table
			// opening.
			sheetName = dt.Rows[0]["Table_Name"].ToString();

			strSheet=" select * from [" + sheetName + "] ";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(strSheet, oleDbConnection3);

			DataSet ds = new DataSet();
			OleDbDataAdapter myDataAdapter = new OleDbDataAdapter (strSheet, oleDbConnection3);

			try
			{
				myDataAdapter.Fill(ds); 
			}
			catch(Exception ex){
				MessageBox.Show(ex.Message);
				oleDbCommand1.Dispose();
				oleDbConnection3.Close();
				System.IO.File.Delete(ls_tmpFile);
				System.IO.File.Delete(ls_tmpFile2);
				return false;
			}finally
			{
				myDataAdapter.Dispose();
			}

			System.Data.DataTable dt2 = ds.Tables[0];

			dw_list.Reset();
			ll_skip=0;
			rData="";
			int nrow=0;
			int inputYear=DateTime.Now.Year;
			oleDbCommand1.Dispose();
			oleDbConnection3.Close();
			int count=0;
			string ls_date="";

			dw_list.SetRedrawOff();
			try
			{
				foreach(DataRow dr in dt2.Rows)
				{
					count++;
					if(count < 2) continue;
					if(dr[0].ToString().Trim()=="") continue;

					// InsertRow(0) appends, so this reader keeps the file's row order, unlike the
					// other two.
					nrow = dw_list.InsertRow(0);
					dw_list.SetItemDouble(nrow,"datano",(double)nrow);

					ls_memo="";
					// The date comes from column 1, and the first eight characters are used with
					// no "20" fallback. For example, "2024.01.05 10:30:00" gives "20240105".
					// Shorter text throws and ends the import.
					rData = dr[1].ToString().Trim();
					rData = rData.Replace("-","").Trim();
					rData = rData.Replace("/","").Trim();
					rData = rData.Replace(".","").Trim();

					ls_date="";
					ll_position=0;
					ll_pos2=rData.IndexOf(" ");
					ls_date =rData.Substring(0,8);
					
					dw_list.SetItemString(nrow,"noteDate",ls_date);
					dw_list.SetItemString(nrow,"o_bankdate",ls_date);

					// Without the extra column, the memo is in column 3, column 5 gives datatype
					// "2" and column 4 gives datatype "1". With it, each of these moves one column
					// to the right.
					if (lb_usePlus) ls_memo=dr[4].ToString();
					else ls_memo=dr[3].ToString();

					dw_list.SetItemString(nrow,"notememo",ls_memo);
					dw_list.SetItemString(nrow,"o_bankmemo",ls_memo);



					try
					{
						if (lb_usePlus) sTemp=dr[6].ToString().Replace(",","");
						else  sTemp=dr[5].ToString().Replace(",","");
						sTemp=sTemp.Replace(" ","");
						sTemp=sTemp.Replace("원","");
					}
					catch(Exception e)
					{
						string error=e.Message;
						sTemp="0";
					}
					try
					{
						ll_skip=Convert.ToInt32(sTemp);
					}
					catch(Exception e)
					{
						string error=e.Message;
						ll_skip=0;
					}
					if(ll_skip>0)
					{
						dw_list.SetItemDouble(nrow,"noteMoney",(double)ll_skip);
						dw_list.SetItemString(nrow,"datatype","2");
						dw_list.SetItemDouble(nrow,"o_bankmoney",(double)ll_skip);

					}

					try
					{
						if (lb_usePlus) sTemp=dr[5].ToString().Replace(",","");
						else  sTemp=dr[4].ToString().Replace(",","");
						
						sTemp=sTemp.Replace(" ","");
						sTemp=sTemp.Replace("원","");
					}
					catch(Exception e)
					{
						string error=e.Message;
						sTemp="0";
					}
					try
					{
						ll_skip=Convert.ToInt32(sTemp);
					}
					catch(Exception e)
					{
						string error=e.Message;
						ll_skip=0;
					}

					if(ll_skip>0)
					{
						dw_list.SetItemDouble(nrow,"noteMoney",(double)ll_skip);
						dw_list.SetItemString(nrow,"datatype","1"); 
						dw_list.SetItemDouble(nrow,"o_bankmoney",(double)ll_skip);

					}
				}
			}
			catch(Exception error)
			{
				dw_list.DeleteRow(nrow);
				dw_list.SetRedrawOn();
				System.IO.File.Delete(ls_tmpFile);
				System.IO.File.Delete(ls_tmpFile2);
				MessageBox.Show("지정하신 엑셀 파일을 여는데 문제가 있습니다2.\r\n\r\n["+is_bankName+"] 의 엑셀 파일이 맞는지 확인해주십시오."+"\r\n\r\n또는 해당 파일이 엑셀에서 열려있다면 엑셀을 닫아주십시오."+"\r\n\r\n엑셀 파일 읽는 것이 원활하지 않다면 고객센터로 문의해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				return false;
			}

			dw_list.SetRedrawOn();
			dw_list.Refresh();
			dw_list.Invalidate();
			
			System.IO.File.Delete(ls_tmpFile);
			System.IO.File.Delete(ls_tmpFile2);
			MessageBox.Show("엑셀 파일을 불러왔습니다."+"\r\n\r\n"+"계정 등의 내용을 편집 후 저장해주십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			return true;
		}


		/// <summary>
		/// Opens the workbook in a new Excel instance, saves a copy and shuts Excel down again. It
		/// returns true whenever it finishes, and any COM exception propagates to the caller.
		/// </summary>
		public static bool SaveAsNewFile(string ExcelFile)
		{
			string newFileName;

			Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.ApplicationClass();

			Workbook wsheet = excel.Workbooks.Open(ExcelFile,
				System.Type.Missing, System.Type.Missing, System.Type.Missing,
				System.Type.Missing, System.Type.Missing, System.Type.Missing, 
				System.Type.Missing, System.Type.Missing, System.Type.Missing, 
				System.Type.Missing, System.Type.Missing, System.Type.Missing,
				System.Type.Missing, System.Type.Missing);
			// With alerts off, SaveAs overwrites an existing file of the same name without asking.
			excel.DisplayAlerts = false;
			// The suffix goes after the full name, extension included. For example,
			// "C:\\data\\list.xls" becomes "C:\\data\\list.xls_t".
			newFileName = string.Format("{0}_t", ExcelFile );
			wsheet.SaveAs(newFileName, 
				System.Type.Missing, System.Type.Missing,
				System.Type.Missing, System.Type.Missing, System.Type.Missing,
				XlSaveAsAccessMode.xlExclusive , System.Type.Missing, System.Type.Missing,
				System.Type.Missing, System.Type.Missing, System.Type.Missing );
			// Close(true) saves any pending changes, which at this point belong to the copy, then
			// Quit ends the Excel process.
			wsheet.Close(true, null, null);
			excel.Quit();
			
			// The COM references are released and the collector is forced to run, so that no
			// runtime wrapper keeps the Excel process alive after Quit.
			Marshal.ReleaseComObject(wsheet);

			Marshal.ReleaseComObject(excel);

			wsheet = null; 
			excel = null; 
			GC.Collect();
			
			return true;
		}
	}
}
