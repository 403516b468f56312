/*
 * Imports bank transactions into the dw_bank grid, with one method per bank; each returns a row
 * count, 0 when nothing was found, or a negative value when a step fails. GatherPS and
 * GatherShinhan drive the embedded axWebBrowser1 control: they navigate, wait with
 * Htmlhandle.WaitTillLoaded, fill inputs or run page scripts, and then read cells from an HTML
 * table. GatherNH instead fetches the list through HTTPCApp, cuts the response down to an HTML
 * table in a temporary file, and reads that file back through OLE DB. All three write progress
 * lines to listBoxStatus and clear ib_retrieve at the end of a normal run. Amounts go into
 * noteMoney and o_bankmoney, with datatype "1" or "2" set by the amount column the value came
 * from.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Threading;


namespace zalveNix
{
	public partial class FormBankToNote : System.Windows.Forms.Form
	{
		// 동원
		public int GatherPS(string strbankno, string strpwd, string strreg, int ninq, int ndat, string strwebid, string strwebpwd)
		{
			// Application.StartupPath has no trailing separator, so one is appended here and every
			// file name below is added directly after it.
			string strcurdir = System.Windows.Forms.Application.StartupPath + "\\" ;
			
			// WDApp.exe is run with /unregister and then with /regserver, which re-registers its
			// COM server before WDAppClass is created below. Neither process is waited on, so the
			// half-second sleeps are the only gap between the two runs and the first COM use.
			Process myWDApp = new Process();
			myWDApp.StartInfo.FileName = strcurdir + "WDApp.exe";
			myWDApp.StartInfo.Arguments = "/unregister";  
			myWDApp.StartInfo.CreateNoWindow = false; 
			myWDApp.Start();
		
			Thread.Sleep(500);
			Process myWDApp2 = new Process();
		
			myWDApp2.StartInfo.FileName = strcurdir + "WDApp.exe";
			myWDApp2.StartInfo.Arguments = "/regserver";  
			myWDApp2.StartInfo.CreateNoWindow = false; 
			myWDApp2.Start();
		
			Thread.Sleep(500);

			// Navigate takes its optional arguments by ref as object, so null locals are passed to
			// leave the flags, target frame, post data and headers unset.
			object Flags      = null;
			object TargetFrameName = null;
			object PostData   = null;
			object Headers    = null;		 
			string url ;
			url = "https://www.busanbank.co.kr/login/secure_load01_pop.aspx?goPage=/online/QSR/QSR0101030_i.aspx";
			
			axWebBrowser1.Navigate(url,ref Flags,ref TargetFrameName,ref PostData,ref Headers);

			bool status=false;
			status = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document,null,null,10000);
			mshtml.IHTMLDocument2 hd  =  (mshtml.IHTMLDocument2)axWebBrowser1.Document;

			// This second wait needs the document URL to contain the query page path within 10
			// seconds. A failure here is the one wait that aborts the import, with -1 and no
			// status line.
			status = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document,null,"/QSR0101030_i.aspx",10000);

			if (status == false) return -1;

			hd  =  (mshtml.IHTMLDocument2)axWebBrowser1.Document;

			// SECURE 계좌
		
			status = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document,null,null,10000);
			hd  =  (mshtml.IHTMLDocument2)axWebBrowser1.Document;

			// The WDApp object is attached to the browser control's underlying OCX, FnCustom runs
			// with "PS", and the object is closed before any input is filled.
			WDApp.WDAppClass wdObj2 = new WDApp.WDAppClass();

			wdObj2.SetBrowser(axWebBrowser1.GetOcx());
			wdObj2.FnCustom ("PS", "PS" ) ;
			wdObj2.Close();

			listBoxStatus.Items.Add("통장 계좌 설정중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

		
			// Inputs are located by element name on the document fetched after the last wait.
			Htmlhandle.SetInputbox(hd,"gjbh",strbankno);
			Htmlhandle.SetInputbox(hd,"iobmbh",strpwd);
			Htmlhandle.SetInputbox(hd,"ioggbh",strreg);

			string script2;
			// ndat selects the argument passed to the page's fn_betdate for the fril and toil
			// fields: 0, 1, 2 and 3 send 'F:D:0', 'F:D:13', 'F:M:1' and 'F:M:3'. Any other value
			// runs no script and leaves the dates as the page set them.
			if (ndat == 0)
			{
				script2 = "javascript:fn_betdate('fril', 'toil', 'F:D:0');";
				hd.parentWindow.execScript(script2,"javascript");
			}
			else if (ndat == 1)
			{
				script2 = "javascript:fn_betdate('fril', 'toil', 'F:D:13');";
				hd.parentWindow.execScript(script2,"javascript");

			}
			else if (ndat == 2)
			{
				script2 = "javascript:fn_betdate('fril', 'toil', 'F:M:1')";
				hd.parentWindow.execScript(script2,"javascript");

			}
			else if (ndat == 3)
			{
				script2 = "javascript:fn_betdate('fril', 'toil', 'F:M:3')";
				hd.parentWindow.execScript(script2,"javascript");
			}

			Htmlhandle.WaitFor(200);
		
			// GetImg finds the button by its image file name. The click reloads the same page, so
			// the next wait matches the same path again.
			Htmlhandle.GetImg(hd,"btn_inquiry.gif").click();  // 거래내역 조회  . click
			Htmlhandle.WaitFor(100);

			status = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document,null,"QSR0101030_i.aspx",10000);

			Htmlhandle.WaitFor(300);

			// 리스트 분석
			hd = (mshtml.IHTMLDocument2)axWebBrowser1.Document;


			string js;
			// The results sit in the page's XGridObj script object rather than in HTML. This
			// script writes every record and item into a plain table through document.write, which
			// replaces the loaded page content. GetTable can then read the values as table cells.
			js = "{var str='<table>';  for(nr=0;nr<XGridObj.RecordCount;nr++){ str+='<tr>'; for(nc=0;nc<XGridObj.ItemCount;nc++){str+='<td>';str += XGridObj.GetValue(nr,nc); str+='</td>';} str+='</tr>';} str+='</table>'; document.write(str);  }";
			hd.parentWindow.execScript(js,"javascript");
			Htmlhandle.WaitFor(100);

			mshtml.IHTMLTable htmltable;
			htmltable = Htmlhandle.GetTable("t",100,(mshtml.IHTMLDocument2)axWebBrowser1.Document);

			// If no table is found, or it has no rows, the import ends here with 0 and adds
			// nothing to dw_bank.
			if (htmltable== null || htmltable.rows.length < 1)
			{
				listBoxStatus.Items.Add("통장 거래내역 없음");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

				return 0;
			}

			listBoxStatus.Items.Add("통장 거래내역 분석중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

			string strmemo="";
			string strnote = "";
			int    nmoney = 0;
			int		Row=0;
			int ncount = 0;

			// The loop passes row numbers 1 through rows.length to GetTableCellElement. Each table
			// row becomes one new dw_bank row from InsertRow(0), and its datano is the row number
			// that call returns.
			for (int nr = 1; nr <= htmltable.rows.length; nr++)
			{
				Row = dw_bank.InsertRow(0);
				dw_bank.SetItemDouble(Row,"datano",Row);

				ncount ++;

				mshtml.HTMLTableCellClass tabletd = null;

				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 2);  // 거래일자
				// Dashes are stripped from the date, so a value shaped 'YYYY-MM-DD' is stored as
				// 'YYYYMMDD' in both date columns.
				dw_bank.SetItemString(Row,"noteDate",tabletd.innerText.ToString().Replace("-",""));
				dw_bank.SetItemString(Row,"o_bankdate",tabletd.innerText.ToString().Replace("-",""));

				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 3);  // 구분
				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 4);  // 적요
				strmemo = tabletd.innerText + " ";	// 적요
				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 6);  // 입금액
				// Commas, spaces and the won sign are removed before parsing, so '1,250,000원'
				// becomes '1250000' and parses to 1250000. A null innerText makes Replace throw
				// and becomes "0". Text that Convert.ToInt32 still rejects, or that exceeds the
				// int range, gives 0, and 0 leaves the row without an amount.
				try
				{
					strnote = tabletd.innerText.Replace(",","");
					strnote = strnote.Replace(" ","");
					strnote = strnote.Replace("원","");
				}
				catch (Exception)
				{
					strnote = "0";
				}

				try
				{
					nmoney = Convert.ToInt32(strnote);
				}
				catch (Exception)
				{
					nmoney = 0;
				}
				// Only a positive deposit cell is written. The withdrawal cell is checked next
				// under the same rules, so if both are positive, the withdrawal amount and
				// datatype "2" are what the row keeps.
				if (nmoney > 0)
				{
					dw_bank.SetItemDouble(Row,"noteMoney",Convert.ToInt32(strnote));
					dw_bank.SetItemString(Row,"datatype","1");
					dw_bank.SetItemDouble(Row,"o_bankmoney",Convert.ToInt32(strnote));
				}

				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 5);  // 지급액
				try
				{
					strnote = tabletd.innerText.Replace(",","");
					strnote = strnote.Replace(" ","");
					strnote = strnote.Replace("원","");
				}
				catch (Exception)
				{
					strnote = "0";
				}
				try
				{
					nmoney = Convert.ToInt32(strnote);
				}
				catch (Exception)
				{
					nmoney = 0;

				}
				if (nmoney > 0)
				{
					dw_bank.SetItemDouble(Row,"noteMoney",Convert.ToInt32(strnote));
					dw_bank.SetItemString(Row,"datatype","2");
					dw_bank.SetItemDouble(Row,"o_bankmoney",Convert.ToInt32(strnote));
				}
				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 8);  // 메모

				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 8);  // 기장 내용

				// The memo is the column-4 text plus a trailing space, so an empty cell still
				// stores a single space.
				dw_bank.SetItemString(Row,"notememo",strmemo);
				dw_bank.SetItemString(Row,"o_bankmemo",strmemo);
			}


			// 증권사인 경우
			hd = (mshtml.IHTMLDocument2)axWebBrowser1.Document;

			bool isNext = false;

			// A second result page exists when the continue button's image name appears in the
			// body HTML. That page is clicked, reloaded, rewritten through the same XGridObj
			// script, and appended to dw_bank.
			if (hd.body.innerHTML.ToString().IndexOf("btn_continue.gif") > 0)
			{
				isNext = true;
			}

			if (isNext)
			{
				mshtml.HTMLImgClass imgTop;
				imgTop= Htmlhandle.GetImg(hd,"btn_continue.gif");
				imgTop.click();
				Htmlhandle.WaitFor(100);
				status = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document,null,"QSR0101030_i.aspx",10000);
				Htmlhandle.WaitFor(300);
				hd = (mshtml.IHTMLDocument2)axWebBrowser1.Document;

				js = "{var str='<table>';  for(nr=0;nr<XGridObj.RecordCount;nr++){ str+='<tr>'; for(nc=0;nc<XGridObj.ItemCount;nc++){str+='<td>';str += XGridObj.GetValue(nr,nc); str+='</td>';} str+='</tr>';} str+='</table>'; document.write(str);  }";
				hd.parentWindow.execScript(js,"javascript");
				Htmlhandle.WaitFor(100);

				htmltable = Htmlhandle.GetTable("t",100,(mshtml.IHTMLDocument2)axWebBrowser1.Document);
				strmemo="";
				strnote = "";
				nmoney = 0;
				Row=0;
				ncount = 0;

				for (int nr = 1; nr <= htmltable.rows.length; nr++)
				{
					Row = dw_bank.InsertRow(0);
					dw_bank.SetItemDouble(Row,"datano",Row);

					ncount ++;

					mshtml.HTMLTableCellClass tabletd = null;

					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 2);  // 거래일자
					dw_bank.SetItemString(Row,"noteDate",tabletd.innerText.ToString().Replace("-",""));
					dw_bank.SetItemString(Row,"o_bankdate",tabletd.innerText.ToString().Replace("-",""));

					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 3);  // 구분
					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 4);  // 적요
					strmemo = tabletd.innerText + " ";	// 적요
					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 6);  // 입금액
					try
					{
						strnote = tabletd.innerText.Replace(",","");
						strnote = strnote.Replace(" ","");
						strnote = strnote.Replace("원","");
					}
					catch (Exception)
					{
						strnote = "0";
					}

					try
					{
						nmoney = Convert.ToInt32(strnote);
					}
					catch (Exception)
					{
						nmoney = 0;
					}
					// This second pass applies the same deposit and withdrawal rules as the first.
					if (nmoney > 0)
					{
						dw_bank.SetItemDouble(Row,"noteMoney",Convert.ToInt32(strnote));
						dw_bank.SetItemString(Row,"datatype","1");
						dw_bank.SetItemDouble(Row,"o_bankmoney",Convert.ToInt32(strnote));
					}

					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 5);  // 지급액
					try
					{
						strnote = tabletd.innerText.Replace(",","");
						strnote = strnote.Replace(" ","");
						strnote = strnote.Replace("원","");
					}
					catch (Exception)
					{
						strnote = "0";
					}
					try
					{
						nmoney = Convert.ToInt32(strnote);
					}
					catch (Exception)
					{
						nmoney = 0;
					}
					if (nmoney>0)
					{
						dw_bank.SetItemDouble(Row,"noteMoney",Convert.ToInt32(strnote));
						dw_bank.SetItemString(Row,"datatype","2");
						dw_bank.SetItemDouble(Row,"o_bankmoney",Convert.ToInt32(strnote));
					}
					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 8);  // 메모

					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 8);  // 기장 내용

					dw_bank.SetItemString(Row,"notememo",strmemo);
					dw_bank.SetItemString(Row,"o_bankmemo",strmemo);
				}
			}
			// ib_retrieve is cleared before the final status line. A count of 0 also shows a
			// warning box that names is_bankName.
			ib_retrieve = false;
			listBoxStatus.Items.Add("통장 가져오기 완료");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

			if (ncount == 0)
			{
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;
				MessageBox.Show(is_bankName + " 통장에 새로 생성된 자료가 없습니다.","알림",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}

			return ncount;
		}

		// 농협
		public int GatherNH(string strbankno, string strpwd, string strreg, int ninq, int ndat)
		{

			string strcurdir ;

			strcurdir = System.Windows.Forms.Application.StartupPath + "\\" ;

			// This is the same WDApp unregister and register sequence as in GatherPS, with the
			// same half-second gaps.
			Process myWDApp = new Process();
			myWDApp.StartInfo.FileName = strcurdir + "WDApp.exe";
			myWDApp.StartInfo.Arguments = "/unregister";  
			myWDApp.StartInfo.CreateNoWindow = false; 
			myWDApp.Start();
		
			Thread.Sleep(500);
			Process myWDApp2 = new Process();
		
			myWDApp2.StartInfo.FileName = strcurdir + "WDApp.exe";
			myWDApp2.StartInfo.Arguments = "/regserver";  
			myWDApp2.StartInfo.CreateNoWindow = false; 
			myWDApp2.Start();
		
			Thread.Sleep(500);

			ib_ieLoaded = true;

			/// 우선 기간을 가져온다.
			// 종료일 get
			int nfromYear;
			int nfromMonth;
			int nfromDay;
			int ntoYear;
			int ntoMonth;
			int ntoDay;
			// The period comes from the two date pickers, not from ndat. Day and month are
			// zero-padded by checking string length, so month 3 and day 7 become "03" and "07".
			// Years are used as ToString gives them.
			nfromYear = dateTimePickerFrom.Value.Year;
			nfromMonth = dateTimePickerFrom.Value.Month;
			nfromDay = dateTimePickerFrom.Value.Day;
			ntoYear = dateTimePickerTo.Value.Year;
			ntoMonth = dateTimePickerTo.Value.Month;
			ntoDay = dateTimePickerTo.Value.Day;
			string stoyear = ntoYear.ToString();
			string stoday = ntoDay.ToString();
			if (stoday.Length == 1) stoday = "0" + ntoDay.ToString();
			string stomonth = ntoMonth.ToString();
			if (stomonth.Length == 1) stomonth = "0" + ntoMonth.ToString();


			// 시작일
			string sfromYear = nfromYear.ToString();
			string sfromDay = nfromDay.ToString();
			if (sfromDay.Length == 1) sfromDay = "0" + nfromDay.ToString();				
			string sfromMonth = nfromMonth.ToString();				
			if (sfromMonth.Length == 1) sfromMonth = "0" + nfromMonth.ToString();				

			listBoxStatus.Items.Add("통장 계좌정보 설정");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

			HTTPCApp.HTTPCAppClass http = new HTTPCApp.HTTPCAppClass();

			// GetTradeList, keyed by "NH_NEW", returns the whole response as one string. http is
			// closed right after, so vs is the only data carried forward.
			string vs = http.GetTradeList( "NH_NEW", strbankno, strpwd, strreg, sfromYear, sfromMonth, sfromDay, stoyear, stomonth, stoday, "", "" );


			listBoxStatus.Items.Add("통장 거래내역 가져오기 시작");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

			http.Close();

		System.Text.StringBuilder  strBuilder = new System.Text.StringBuilder();
		strBuilder.Append(vs);

		listBoxStatus.Items.Add("통장 거래내역 분석중");
		listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

		// The response is saved in UTF-16 so it can be scanned line by line. Both temporary files
		// carry an .xls name but hold HTML text.
		FileStream file_origin = new FileStream(strcurdir + "\\dataTmp.xls", FileMode.Create, FileAccess.Write);
		StreamWriter writer_origin = new StreamWriter(file_origin, System.Text.Encoding.Unicode);
		string strstream = strBuilder.ToString();
		writer_origin.Write(strstream);
		writer_origin.Close();
		file_origin.Close();

		string inputFile;
		string outputFile;
		inputFile = strcurdir + "\\dataTmp.xls";
		outputFile = strcurdir + "\\data.xls";

		FileStream myFile = new FileStream (inputFile, FileMode.OpenOrCreate, FileAccess.Read); 
		FileStream outFile = new FileStream (outputFile, FileMode.OpenOrCreate, FileAccess.Write); 

		StreamReader sr = new StreamReader (myFile, Encoding.Unicode); 
		StreamWriter sw = new StreamWriter (outFile, Encoding.Unicode);

		sr.BaseStream.Seek (0, SeekOrigin.Begin); 
		sw.BaseStream.Seek (0, SeekOrigin.Begin);

		string strLine = "";
		string strr;
		bool stdfind = false;
		int nlf;

		// The filter copies only the transaction list. Lines before the divTrList marker are
		// dropped, and the marker line itself is rewritten as "<table>". Copying stops at the
		// first "</div>" after the marker.
		while (sr.Peek() > -1) 
		{
			strLine = sr.ReadLine();
 
			if (strLine.IndexOf("<div id=\"divTrList\">") > -1)
			{
				strLine = "<table>";
				stdfind = true;
			}

			if (stdfind) 
			{
				// Script tags and the marker comments inside the list are dropped from the copy.
				if (strLine.StartsWith("<script language=")
					|| strLine.StartsWith("</script>")
					|| strLine.StartsWith("<!--추가-->")
					|| strLine.StartsWith("<!--추가끝-->"))
				{
					continue;
				}

				// A document.write line is replaced by one cell holding the 10 characters after
				// the first ");'>". If that text starts at index 40, the cell takes characters 44
				// through 53, and a shorter line makes Substring throw.
				if (strLine.StartsWith("document.write("))
				{
					nlf = strLine.IndexOf(");'>");
					strr = strLine.Substring(nlf+4,10);
					sw.WriteLine("<td>"+strr+"</td>");
				}
				else
				{

					sw.WriteLine (strLine);
				}
			}

			// Every "</div>" line writes a "</table>" line, but the loop only breaks once the
			// marker has been seen.
			if (strLine.IndexOf("</div>") > -1)
			{
				strLine = "</table>";
				sw.WriteLine(strLine);

				if (stdfind) break;
			}

		}

		sr.Close();
		sw.Close();

		myFile.Close();
		outFile.Close();

			listBoxStatus.Items.Add("통장 거래내역 가져오는 중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

		listBoxStatus.Items.Add("통장 거래내역 분석중");
		listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

		// In HTML Import mode the provider reads data.xls as HTML tables. HDR=NO makes the header
		// an ordinary data row, which is why the loop below skips rows whose column 1 holds the
		// header text. IMEX=1 reads mixed columns as text.
		oleDbConnection2.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\""
			+ outputFile + "\";Extended Properties=\"HTML Import;HDR=NO;IMEX=1\"";


		DataTable dat;
		string tablename;
		string strcommand;
		DataSet dstemp;
		OleDbDataAdapter daAuthors;

		// Each failure path here and below deletes both temporary files, shows the support
		// message, and returns -1.
		try
		{
			oleDbConnection2.Open();
		}
		catch (Exception)
		{
			File.Delete(inputFile);
			File.Delete(outputFile);
			MessageBox.Show("농협 거래 내역을 가져오는데 원활하지 않습니다.\r\n\r\n고객센터로 문의주십시오.","알림",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			return -1;
		}
			


		// 가져오는 과정
		dat = oleDbConnection2.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,new object[] { null, null, null,"TABLE" });
		// Only the first table listed in the schema is queried.
		if (dat == null || dat.Rows.Count < 1)
		{
			oleDbConnection2.Close();
			File.Delete(inputFile);
			File.Delete(outputFile);
			MessageBox.Show("농협 거래 내역을 가져오는데 원활하지 않습니다.\r\n\r\n고객센터로 문의주십시오.","알림",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			return -1;
		}
		tablename = dat.Rows[0]["Table_Name"].ToString();
		strcommand = " select * from [" + tablename + "] ";
		oleDbCommand1 = new OleDbCommand(strcommand,oleDbConnection2);

		dstemp = new DataSet();
		daAuthors = new OleDbDataAdapter(strcommand, oleDbConnection2);

		using (daAuthors)
		{
			try
			{
				daAuthors.Fill(dstemp);
			}
			catch (Exception)
			{
				File.Delete(inputFile);
				File.Delete(outputFile);
				MessageBox.Show("농협 거래 내역을 가져오는데 원활하지 않습니다2.\r\n\r\n고객센터로 문의주십시오.","알림",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				oleDbConnection2.Close();
				return -1;
			}
		}

		DataTable dtAuthors;
		dtAuthors = dstemp.Tables[0];

		// dw_bank is reset here, so this import replaces the grid contents; GatherPS adds its rows
		// without a reset.
		dw_bank.Reset();
			
		int nrow = 0;
		int nyear = DateTime.Now.Year;
		string steinoutdate = "";
		oleDbCommand1.Dispose();
		oleDbConnection2.Close();

		stdfind = false;
		strstream = "";
		// Redraw stays off during the bulk insert and is turned back on after the try block, even
		// when the loop ends by exception.
		dw_bank.SetRedrawOff();

		string strtemp;
		string strmemo;
		int nmoney;
		int ntoralcount=0;

		try 
		{
			foreach (DataRow dr in dtAuthors.Rows)
			{
				if (dr[1].ToString().Trim() == "" 
					|| dr[1].ToString().Trim() == "거래일자") 
				{
					// 읽지 않는다
				} 
				else 
				{
					nrow = dw_bank.InsertRow(1);
					dw_bank.SetItemDouble(nrow,"datano",nrow);

					ntoralcount ++;


					// Dots are removed and the first 8 characters are kept, so 'YYYY.MM.DD HH:MM'
					// becomes 'YYYYMMDD HH:MM' and then 'YYYYMMDD'. A date shorter than 8
					// characters makes Substring throw into the outer catch.
					strtemp = dr[1].ToString().Trim();
					strtemp = strtemp.Replace(".","");
					steinoutdate = strtemp;
					dw_bank.SetItemString(nrow,"noteDate",steinoutdate.Substring(0,8));
					dw_bank.SetItemString(nrow,"o_bankdate",steinoutdate.Substring(0,8));

					strtemp = dr[2].ToString().Trim();
					strtemp = strtemp.Replace(",","");
					strtemp = strtemp.Replace(" ","");
					strtemp = strtemp.Replace("원","");

					try
					{
						nmoney = Convert.ToInt32(strtemp);
					}
					catch (Exception)
					{
						nmoney = 0;
					}
					// Column 2 sets datatype "2" for any non-zero value, negatives included.
					// Column 3 then sets "1" only when positive, and if both are set it overwrites
					// the row's amount.
					if (nmoney != 0)
					{
						dw_bank.SetItemDouble(nrow,"noteMoney",Convert.ToInt32(strtemp));
						dw_bank.SetItemDouble(nrow,"o_bankmoney",Convert.ToInt32(strtemp));
						dw_bank.SetItemString(nrow,"datatype","2");
					}

					strtemp = dr[3].ToString().Trim();
					strtemp = strtemp.Replace(",","");
					strtemp = strtemp.Replace(" ","");
					strtemp = strtemp.Replace("원","");
					try
					{
						nmoney = Convert.ToInt32(strtemp);
					}
					catch (Exception)
					{
						nmoney = 0;
					}
					if (nmoney > 0)
					{
						dw_bank.SetItemDouble(nrow,"noteMoney",Convert.ToInt32(strtemp));
						dw_bank.SetItemDouble(nrow,"o_bankmoney",Convert.ToInt32(strtemp));
						dw_bank.SetItemString(nrow,"datatype","1");
					}

					strmemo = dr[6].ToString().Trim();
					dw_bank.SetItemString(nrow,"notememo",strmemo);
					dw_bank.SetItemString(nrow,"o_bankmemo",strmemo);
				}
			}

		}
		catch (Exception)
		{
			dw_bank.DeleteRow(nrow);
		}
		dw_bank.SetRedrawOn();

		// The temporary files are deleted before the count is reported, so neither remains after a
		// normal run.
		File.Delete(inputFile);
		File.Delete(outputFile);


		ib_retrieve = false;
		listBoxStatus.Items.Add("통장 가져오기 완료");
		listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

		if (ntoralcount == 0)
		{
			ib_retrieve = false;
			listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;
			MessageBox.Show(is_bankName + " 통장에 새로 생성된 자료가 없습니다.","알림",MessageBoxButtons.OK,MessageBoxIcon.Warning);

		}

		return ntoralcount;
		}



		// 신한
		public int GatherShinhan(string strbankno, string strpwd, string strreg, int ninq, int ndat)
		{
			object Flags      = null;
			object TargetFrameName = null;
			object PostData   = null;
			object Headers    = null;		 
			string url ;

			url = "https://banking.shinhan.com/index.jsp";
			
			axWebBrowser1.Navigate(url,ref Flags,ref TargetFrameName,ref PostData,ref Headers);

			bool status;
			// The wait targets the frame named main and needs ib_index.jsp in its URL. A failure
			// clears ib_retrieve, logs a status line, and returns -1.
			status = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document,"main","ib_index.jsp",10000);

			if (status == false)
			{
				ib_retrieve = false;

				listBoxStatus.Items.Add("통장 가져오기 중단 (은행 접속 문제)");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;
				return -1;
			}


			mshtml.IHTMLDocument2 hd ;

			 hd = Htmlhandle.GetFrame("main",(mshtml.IHTMLDocument2)axWebBrowser1.Document);


			listBoxStatus.Items.Add("통장 계좌정보 설정");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

			string script2;

			// top_link('9') runs in the main frame's page, after which that frame is expected to
			// load the login account page.
			script2 = "top_link('9')";
			hd.parentWindow.execScript(script2,"javascript");

			Htmlhandle.WaitFor(300);
			
			status = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document,"main","login/O_RIBA0010.jsp",10000);
						
			// hd is fetched again because the script replaced the frame's document.
			hd = Htmlhandle.GetFrame("main",(mshtml.IHTMLDocument2)axWebBrowser1.Document);

			mshtml.HTMLAnchorElement anchorTop;

			// The account is chosen by clicking the link whose text equals the account number; if
			// none matches, the error is shown and the import stops with -2.
			anchorTop= Htmlhandle.GetAnchorByIText(hd,strbankno);

			try
			{
				anchorTop.click(); //계좌 .click

			}
			catch(Exception eee)
			{
				MessageBox.Show(eee.Message);
				ib_retrieve = false;

				listBoxStatus.Items.Add("통장 가져오기 중단 (계좌 정보 문제)");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;
				return -2;
			}
			
			Htmlhandle.WaitFor(200);

			// goOneService('3') runs on the document captured before the account click. Success is
			// judged only by the deposit page loading in the main frame within 10 seconds;
			// otherwise the import returns -2.
			script2 = "goOneService('3');";
			hd.parentWindow.execScript(script2,"javascript");

			Htmlhandle.WaitFor(200);

			listBoxStatus.Items.Add("통장 거래내역 가져오기 시작");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

			
			status = Htmlhandle.WaitTillLoaded((mshtml.IHTMLDocument2)axWebBrowser1.Document,"main","deposit/O_RIBD1100.jsp",10000);

			if (status == false)
			{
				ib_retrieve = false;

				listBoxStatus.Items.Add("통장 가져오기 중단 (계좌 정보 문제)");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;
				return -2;
			}

			listBoxStatus.Items.Add("통장 거래내역 가져오는 중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;

			listBoxStatus.Items.Add("통장 거래내역 분석중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;


			mshtml.IHTMLTable htmltable;
			string strmemo="";
			string strnote = "";
			int nmoney = 0;
			int Row=0;
			int ncount = 0;

			// ib_retrieve is set true while rows are read and is cleared on the empty-table return
			// and at the normal end.
			ib_retrieve = true;


			for (int nn=1;nn<2;nn++)
			{
				try
				{
					if ( nn > 1)
					{
						hd.parentWindow.execScript("javascript:pageObj.goMove("+ nn.ToString() + ");","javascript");
						Htmlhandle.WaitFor(200);
					}

				}
				catch (Exception)
				{
					nn = 101;
					break;
				}
			// The table is found by its header cell text, 거래일자, in the main frame. Fewer than 2
			// rows means only the header is present, which returns 0 with a completion status
			// line.
			htmltable = Htmlhandle.GetTable(">거래일자</td>",150,Htmlhandle.GetFrame("main", (mshtml.IHTMLDocument2)axWebBrowser1.Document));

			// Table 없음
			if (htmltable== null || htmltable.rows.length < 2)
			{
				ib_retrieve = false;

				listBoxStatus.Items.Add("통장 가져오기 완료 (새로 생성된 자료 없음)");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;
				
				return 0;
			}

			for (int nr = 2; nr <= htmltable.rows.length; nr++)
			{  // Header Row 때문에 2부터
				ncount ++;

				mshtml.HTMLTableCellClass tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 1);  // 거래일자
				// A date cell containing 없습니다 marks the page's no-results row. It resets ncount to
				// 0 and leaves the loop, so the method reports no data.
				if (tabletd.innerText.ToString().IndexOf("없습니다") > -1)
				{
					ncount = 0;
					break;
				}

				Row = dw_bank.InsertRow(1);
			
				try
				{
					// Dots, dashes and slashes are all stripped, so 'YYYY.MM.DD', 'YYYY-MM-DD' and
					// 'YYYY/MM/DD' are each stored as 'YYYYMMDD'.
					dw_bank.SetItemString(Row,"noteDate",tabletd.innerText.ToString().Replace(".","").Replace("-","").Replace("/",""));
			dw_bank.SetItemString(Row,"o_bankdate",tabletd.innerText.ToString().Replace(".","").Replace("-","").Replace("/",""));
					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 2);  // 분류명
					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 3);

					tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 4);
				}
				catch(Exception eee)
				{
					MessageBox.Show(eee.Message);
				}
				try
				{
					strnote = tabletd.innerText.Replace(",","");
					strnote = strnote.Replace(" ","");
					strnote = strnote.Replace("원","");
					nmoney = Convert.ToInt32(strnote);

				}
				catch (Exception)
				{
					nmoney = 0;
				}
				// Column 4 sets datatype "2" for any non-zero amount. Column 5 then sets "1" when
				// positive, and its amount replaces column 4's on the same row.
				if (nmoney != 0)
				{
					dw_bank.SetItemDouble(Row,"noteMoney",Convert.ToInt32(strnote));
					dw_bank.SetItemString(Row,"datatype","2");
					dw_bank.SetItemDouble(Row,"o_bankmoney",Convert.ToInt32(strnote));
				}


				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 5);  // 입금액
				try
				{
					strnote = tabletd.innerText.Replace(",","");
					strnote = strnote.Replace(" ","");
					strnote = strnote.Replace("원","");
					nmoney = Convert.ToInt32(strnote);

				}
				catch (Exception )
				{
					nmoney = 0;
				}
				if (nmoney > 0)
				{
					dw_bank.SetItemDouble(Row,"noteMoney",Convert.ToInt32(strnote));
					dw_bank.SetItemString(Row,"datatype","1");
					dw_bank.SetItemDouble(Row,"o_bankmoney",Convert.ToInt32(strnote));
				}

				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 6);  // 적요
				try
				{
					strmemo = tabletd.innerText.ToString().Trim();
				}
				catch(Exception )
				{
					strmemo = "";
				}
				// A memo that is empty, or whose read failed, is stored as a single space.
				if (strmemo.Trim() == "") strmemo = " ";

				tabletd = Htmlhandle.GetTableCellElement((mshtml.HTMLTableClass)htmltable, nr, 7);  // 잔액
				strnote = tabletd.innerText.Replace(",","");
				strnote = strnote.Replace(" ","");
				strnote = strnote.Replace("원","");
				if (strnote.Trim() == "") strnote = "0";
				dw_bank.SetItemString(Row,"notememo",strmemo);
				dw_bank.SetItemString(Row,"o_bankmemo",strmemo);


			}

			}

			// A zero count here only adds a status line; unlike the other two methods, it shows no
			// message box.
			ib_retrieve = false;
			listBoxStatus.Items.Add("통장 가져오기 완료");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;
			if (ncount == 0)
			{
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count-1 ;
			}

			return ncount;
		}
	}

}
