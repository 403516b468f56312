/*
 * Imports bank transactions into the dw_bank grid and keeps the grid's edits consistent. GatherIBK
 * drives a hidden browser through a bank page and reads its results table. GatherHana asks the
 * HTTPCApp component for a trade list between the two date pickers, writes it as XML to data.xml
 * beside the executable and reads it back. Both gatherers add one grid row per transaction, keep
 * ib_retrieve true only while adding rows, and log progress to listBoxStatus; the start methods
 * call them and warn on a negative result. The item-changed handler resets dependent columns,
 * resolves a typed child against childTable plus is_postfix, and passes the leftover amount of a
 * split transaction to the next row, while the form load re-registers httpcapp.exe and sets the
 * default start date that GatherHana reads.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Xml;
using System.Diagnostics;
using mshtml;
using System.IO;
using WDApp;
using HTTPCApp;

namespace zalveNix
{
	public partial class FormBankToNote : System.Windows.Forms.Form
	{
			/// <summary>
			/// Reacts to an edited dw_bank cell by branching on the column name. Each branch tests
			/// a different column, so at most one branch runs per event.
			/// </summary>
			private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
			{
				// Commits the pending edit in dw_bank before the branches read cell values.
				dw_bank.AcceptText();
				
				// A datatype of "1" sets notetype 11 and any other value sets 22. The code, code
				// text, child number and child name are then cleared so that choices made under
				// the old type don't carry over.
				if (e.ColumnName == "datatype")
				{
					if (e.Data == "1")
					{
						dw_bank.SetItemDouble(e.RowNumber, "notetype", 11);
					}
					else
					{
						dw_bank.SetItemDouble(e.RowNumber, "notetype", 22);
					}

					dw_bank.SetItemNull(e.RowNumber, "scode");
					dw_bank.SetItemNull(e.RowNumber, "scodetext");
					dw_bank.SetItemNull(e.RowNumber, "childno");
					dw_bank.SetItemNull(e.RowNumber, "chname");

				}
				// When scodetext is chosen, savechk becomes "N" only for scode "111" and "Y" for
				// every other code. For datatype "1" rows, the codes 111, 411 and 112 also set
				// showchargeinput to "Y". Nothing here sets it back to "N".
				if (e.ColumnName == "scodetext")
				{
					if (dw_bank.GetItemString(dw_bank.CurrentRow, "scode") == "111")
					{
						dw_bank.SetItemString(dw_bank.CurrentRow, "savechk", "N");
					}
					else
					{
						dw_bank.SetItemString(dw_bank.CurrentRow, "savechk", "Y");
					}
					if (dw_bank.GetItemString(dw_bank.CurrentRow, "datatype") == "1")
					{
						if (dw_bank.GetItemString(dw_bank.CurrentRow, "scode") == "111" ||
							 dw_bank.GetItemString(dw_bank.CurrentRow, "scode") == "411" ||
							 dw_bank.GetItemString(dw_bank.CurrentRow, "scode") == "112")
						{
							dw_bank.SetItemString(dw_bank.CurrentRow, "showchargeinput", "Y");
						}
					}
				}

				// Resolves chname to a childno and payclass. Every query filters on chvisible 'Y',
				// chstatus '1' and noteid equal to FormZalveNixMain.is_password.
				if (e.ColumnName == "chname" || e.ColumnName == "c_year")
				{
					if (dw_bank.IsItemNull(dw_bank.CurrentRow, "chname")) return;

					int iChname = 0;
					int iCntChname = 0;
					string sSQL = "";

					try
					{
						// Name text makes Convert throw, so iChname stays 0 and the name search
						// below runs. A typed "0" or a negative number also takes that path.
						iChname = Convert.ToInt32(dw_bank.GetItemString(dw_bank.CurrentRow, "chname"));
					}
					catch (Exception)
					{
						iChname = 0;
					}

					// The placeholder entry clears the name and childno, and the lookup is
					// skipped.
					if (dw_bank.GetItemString(dw_bank.CurrentRow, "chname").ToString() == "[미선택]")
					{
						dw_bank.SetItemString(dw_bank.CurrentRow, "chname", "");
						dw_bank.SetItemNull(dw_bank.CurrentRow, "childno");
						return;
					}
					// The connection is opened only when it is closed. Each exit path below that
					// ran a query closes it again.
					if (oleDbConnection1.State == ConnectionState.Closed)
                    {
						oleDbConnection1.Open();
                    }

					OleDbDataReader reader;

					if (iChname > 0)
					{
						// childno is written from the typed number before the query runs. If no
						// child matches, childno keeps that number and payclass is left as it was.
						// Only payclass is read from the result, and the last matching row wins.
						dw_bank.SetItemDouble(dw_bank.CurrentRow, "childno", iChname);

						sSQL = " select ";
						sSQL += "		chname, chcaregb, chpincome ";
						sSQL += "	from ";
						sSQL += "		childTable" + FormZalveNixMain.is_postfix + " ";
						sSQL += "	where ";
						sSQL += "		childno =  ? ";
						sSQL += "		and chvisible = 'Y' ";
						sSQL += "		and chstatus = '1' ";
						sSQL += "		and noteid = ?";

						oleDbCommand1 = new OleDbCommand(sSQL, oleDbConnection1);
						// OleDb binds "?" markers by position, so the child number must be added
						// before the noteid. The table suffix is concatenated into the text
						// because a table name can't be passed as a parameter.
						oleDbCommand1.Parameters.AddWithValue("?", iChname);
						oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password);
						reader = oleDbCommand1.ExecuteReader();								

						while (reader.Read())
						{
							sSQL = reader.GetString(0);
							dw_bank.SetItemString(dw_bank.CurrentRow, "payclass", reader.GetString(1));
						}

						reader.Close();
						oleDbCommand1.Dispose();
						oleDbConnection1.Close();
						dw_bank.Focus();
						// Moves input to chargegubun once a child is resolved.
						dw_bank.SetColumn("chargegubun");
					}
					else
					{
						// The name search first counts matches. Zero matches clears the name and
						// childno, two or more asks the user to pick from the dropdown, and
						// exactly one is loaded by the query further down. The "%" on both sides
						// makes this a substring match, so typing part of a name matches every
						// name that contains it.
						sSQL = " select ";
						sSQL += "		count (*) ";
						sSQL += "	from ";
						sSQL += "		childTable" + FormZalveNixMain.is_postfix + " ";
						sSQL += "	where ";
						sSQL += "		chname like ?";
						sSQL += "		and chvisible = 'Y' ";
						sSQL += "		and chstatus = '1' ";
						sSQL += "		and noteid = ?";

						oleDbCommand1 = new OleDbCommand(sSQL, oleDbConnection1);
						oleDbCommand1.Parameters.AddWithValue("?", "%" + dw_bank.GetItemString(dw_bank.CurrentRow, "chname").ToString().Trim() + "%");
						oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password);

						try
						{
							// A null or unconvertible count is treated as zero, which leads to the
							// not-found message.
							iCntChname = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
						}
						catch (Exception)
						{
							iCntChname = 0;
						}
						oleDbCommand1.Dispose();

						if (iCntChname == 0)
						{
							MessageBox.Show("[" + dw_bank.GetItemString(dw_bank.CurrentRow, "chname").ToString() + "] 으로 등록된 아동은 없습니다." + Environment.NewLine + Environment.NewLine + "아동 정보를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							dw_bank.SetItemString(dw_bank.CurrentRow, "chname", "");
							dw_bank.SetItemNull(dw_bank.CurrentRow, "childno");
							oleDbCommand1.Dispose();
							oleDbConnection1.Close();
							return;
						}
						else if (iCntChname > 1)
						{
							// With several matches the typed name and the current childno are kept
							// so the user can choose from the list.
							MessageBox.Show("[" + dw_bank.GetItemString(dw_bank.CurrentRow, "chname").ToString() + "] 으로 등록된 아동이 2 명 이상 있습니다." + Environment.NewLine + Environment.NewLine + "[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							oleDbCommand1.Dispose();
							oleDbConnection1.Close();
							return;
						}
						else 
						{
							// Repeats the count query's filter to fetch childNo and chcaregb. The
							// count was one, so the loop normally sets the values once.
							sSQL = " select ";
							sSQL += "		childNo, chcaregb ";
							sSQL += "	from ";
							sSQL += "		childTable" + FormZalveNixMain.is_postfix + " ";
							sSQL += "	where ";
						sSQL += "		chname like ?";
							sSQL += "		and chvisible = 'Y' ";
							sSQL += "		and chstatus = '1' ";
							sSQL += "		and noteid = ?";

							oleDbCommand1 = new OleDbCommand(sSQL, oleDbConnection1);
							oleDbCommand1.Parameters.AddWithValue("?", "%" + dw_bank.GetItemString(dw_bank.CurrentRow, "chname").ToString().Trim() + "%");
							oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password);

							reader = oleDbCommand1.ExecuteReader();

							while (reader.Read())
							{
								dw_bank.SetItemDouble(dw_bank.CurrentRow, "childno", reader.GetInt32(0));
								dw_bank.SetItemString(dw_bank.CurrentRow, "payclass", reader.GetString(1));
							}

							reader.Close();
							oleDbCommand1.Dispose();
							oleDbConnection1.Close();

							dw_bank.Focus();
							dw_bank.SetColumn("chargegubun");
						}
					}
				}

				// Handles notemoney edits on rows whose status is 1 or more. The scans treat the
				// nearest row at or above the edited one with status below 2 as the group's first
				// row, and the nearest row at or below it with status 3 as its last row.
				if (e.ColumnName == "notemoney")
				{
					//입력해한 금액이 거래 금액을 초과하지 않는지를 확인함
					if (dw_bank.GetItemDouble(e.RowNumber, "status") >= 1)
					{
						int iRow = 0;
						int iStart_Row = e.RowNumber;
						int iStart_Idx = 0;
						int iLast_Idx = 0;
						double dSum_notemoney = 0;
						double dMax_notemoney = 0;

						//성명이 선택되지 않은 자동매칭된 자료라면 여러명일수 있으니...
						iRow = iStart_Row;
						if (dw_bank.GetItemDouble(e.RowNumber, "status") == 1)
						{
							iStart_Idx = iStart_Row;
						}
						else
						{
							// Walks upward from the edited row until a row has a status below 2.
							while (iStart_Idx == 0)
							{
								iRow -= 1;
								if (dw_bank.GetItemDouble(iRow, "status") < 2)
								{
									iStart_Idx = iRow;
								}
							}
						}

						//중간에 들어온 자료를 분리한 자료를 확인함
						iRow = iStart_Row;
						if (dw_bank.GetItemDouble(e.RowNumber, "status") == 3)
						{
							iLast_Idx = iStart_Row;
						}
						else
						{
							// Walks downward until a row has status 3.
							while (iLast_Idx == 0)
							{
								iRow +=1;

								// If no status-3 row follows, iLast_Idx stays 0 and no amount is
								// passed on to the next row.
								if (iRow > dw_bank.RowCount)
								{
									break;
								}

								if (dw_bank.GetItemDouble(iRow, "status") == 3)
								{
									iLast_Idx = iRow;
								}
							}
						}

						dSum_notemoney = 0;
						//분리되지 않은 자료라면 거래금액에오버됐는지 확인해 줌
						if (dw_bank.GetItemDouble(e.RowNumber, "status") !=3 && iLast_Idx > 0)
						{
							// Sums every amount in the group except the row after the edited one.
							// That row then absorbs the remainder. Example: bank amount 100000,
							// with 30000 and 20000 in the other rows, gives the next row 50000.
							// The edited row counts with the amount just typed (e.Data).
							double dTyped_notemoney;
							// A typed value that doesn't parse counts as 0 in the sum.
							double.TryParse(e.Data, out dTyped_notemoney);
							// For example, with a group of rows 5 to 7 and row 5 edited, row 6 is
							// skipped and the sum is the typed amount plus row 7.
							for (int i = iStart_Idx; i < iLast_Idx + 1; i++)
							{
								if (i != e.RowNumber + 1)
								{
									dSum_notemoney = dSum_notemoney + (i == e.RowNumber ? dTyped_notemoney : dw_bank.GetItemDouble(i, "notemoney"));
								}
							}

							// The edited row's o_bankmoney, set at import, is used as the full
							// transaction amount. The remainder is written without any lower
							// limit.
							dMax_notemoney = dw_bank.GetItemDouble(e.RowNumber, "o_bankmoney");
							dMax_notemoney = dMax_notemoney - dSum_notemoney;

							dw_bank.SetItemDouble(e.RowNumber + 1, "notemoney", dMax_notemoney);
						}
					}
				}

			}

		/// <summary>
		/// Logs the start of the connection, calls GatherIBK with period selector 3, and shows a
		/// warning only when the result is negative.
		/// </summary>
		private void startIBK()
		{
			listBoxStatus.Items.Add(" ");
			listBoxStatus.Items.Add("은행 페이지 접속중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			
			int retCnt = 0;
			int bankAction = 3;
			
			// 기업은행        
			retCnt = GatherIBK(is_bankAccount, is_bankPassword, is_sn, retCnt, bankAction);
			
			if (0 > retCnt)
			{
				MessageBox.Show("기업 계좌 정보를 가져오는데 문제가 있습니다.", "확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}	
		}

		// GatherIBK
		public int GatherIBK(string strbankno, string strpwd, string strreg, int ninq, int ndat)
		{
			// ib_ieLoaded is set before any navigation begins.
			ib_ieLoaded = true;

			// 열려있는 은행 브라우저를 닫음
			System.Threading.Thread.Sleep(500);
			// Closes browser windows with these titles before a new one is created, so that the
			// title lookup below attaches to this run's window.
			Htmlhandle.CloseBrowser("IBK 기업은행에 오신 것을 환영합니다.");
			Htmlhandle.CloseBrowser("기업은행");
			Htmlhandle.CloseBrowser("빠른서비스");
			Htmlhandle.CloseBrowser("빈 페이지");
			System.Threading.Thread.Sleep(500);

			Htmlhandle.CreateIE();
			Htmlhandle.IE.Visible = false;

			IHTMLDocument2 doc;
			string url = "https://www.ibk.co.kr/home.html";
			object o = null;
			// The home page loads in the embedded axWebBrowser1. Its script call opens the quick
			// inquiry page, and GetIEUsingTitle must then find that page, otherwise the method
			// returns -1.
			axWebBrowser1.Navigate(url, ref o, ref o, ref o, ref o);
			Htmlhandle.WaitFor(100);
			Htmlhandle.WaitTillLoaded((IHTMLDocument2)axWebBrowser1.Document, null, null, 1000);

			doc = (IHTMLDocument2)axWebBrowser1.Document;
			Htmlhandle.IE.Visible = false;

			// 빠른조회 화면으로 이동
			doc.parentWindow.execScript("javascript:main.goToQuickService('quick_inquiry');", "javascript");
			Htmlhandle.IE.Visible = false;

			if (!Htmlhandle.GetIEUsingTitle("IBK"))
			{
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장 가져오기 중단 (기업은행 조회 브라우져)");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
				return -1;
			}

			Htmlhandle.WaitFor(100);
			Htmlhandle.WaitTillLoaded(1000);

			listBoxStatus.Items.Add("통장 계좌정보 설정");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			Htmlhandle.IE.Visible = false;

			// A WDAppClass instance is attached to the same browser, runs FnCustom on the password
			// and ID field names, and is closed before SetInputbox fills those fields.
			WDApp.WDAppClass objWD = new WDApp.WDAppClass();
			objWD.SetBrowser(Htmlhandle.IE);
			objWD.FnCustom("IBK", "pwno4_2");
			objWD.FnCustom("IBK", "rnno_2");
			objWD.Close();

			// These are input element names on the page, so a change in the page's names breaks
			// the fill.
			Htmlhandle.SetInputbox("drac_no", strbankno);
			Htmlhandle.SetInputbox("pwno4_2", strpwd);
			Htmlhandle.SetInputbox("rnno_2", strreg);
			Htmlhandle.IE.Visible = false;

			// 조회기간 선택
			if (ndat == 0)
			{
				// ndat 0 clicks the day button. Values 1, 2 and 3 all click the one-month button,
				// and any other value clicks nothing, leaving the page's own period.
				Htmlhandle.GetImg(Htmlhandle.IEDoc, "btn_q_day.gif").click();
			}
			else if (ndat == 1)
			{
				Htmlhandle.GetImg(Htmlhandle.IEDoc, "btn_q_1mon.gif").click();
			}
			else if (ndat == 2)
			{
				Htmlhandle.GetImg(Htmlhandle.IEDoc, "btn_q_1mon.gif").click();
			}
			else if (ndat == 3)
			{
				Htmlhandle.GetImg(Htmlhandle.IEDoc, "btn_q_1mon.gif").click();
			}

			listBoxStatus.Items.Add("통장 거래내역 가져오는 중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

			Htmlhandle.WaitFor(100);
			Htmlhandle.WaitTillLoaded(500);

			// Finds the result table by a header text fragment. A missing or empty table ends the
			// method with 0 and no message box.
			IHTMLTable table = Htmlhandle.GetTable(">거래일시</th>", 500, Htmlhandle.IEDoc);

			if (table == null || table.rows.length < 1)
			{
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장 가져오기 완료 (새로 생성된 자료 없음)");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
				return 0;
			}

			string sNotememo = "";
			string sMoney = "";
			int iMoney = 0;
			int i_cnt = 0;
			int savecnt = 0;

			listBoxStatus.Items.Add("통장 거래내역 분석중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

			ib_retrieve = true;

			//헤더는 제외하고 처리함
			for (int i = 2; i <= table.rows.length - 1; i++)
			{
				// Reading starts at table row 2, skipping the first two rows. Each later row gets
				// a new grid row, and its row number is also stored in datano.
				i_cnt = dw_bank.InsertRow(0);
				dw_bank.SetItemDouble(i_cnt, "datano", i_cnt);
				savecnt++;

				HTMLTableCellClass cell = null;

				// 거래일시
				cell = Htmlhandle.GetTableCellElement((HTMLTableClass)table, i, 1);
				// Strips ".", "-" and "/", so a yyyy.mm.dd text becomes yyyymmdd for both date
				// columns.
				dw_bank.SetItemString(i_cnt, "noteDate", cell.innerText.ToString().Replace(".", "").Replace("-", "").Replace("/", ""));
				dw_bank.SetItemString(i_cnt, "o_bankdate", cell.innerText.ToString().Replace(".", "").Replace("-", "").Replace("/", ""));  //은행거래일자

				// 출금
				cell = Htmlhandle.GetTableCellElement((HTMLTableClass)table, i, 2);
				// Withdrawal cell: commas, spaces and the won sign are removed. Text that still
				// won't convert counts as 0 and leaves the amount columns unset, and any nonzero
				// value marks datatype "2".
				sMoney = cell.innerText.Replace(",", "");
				sMoney = sMoney.Replace(" ", "");
				sMoney = sMoney.Replace("원", "");
				try
				{
					iMoney = Convert.ToInt32(sMoney);
				}
				catch (Exception)
				{
					iMoney = 0;
				}
				if (iMoney != 0)
				{
					dw_bank.SetItemDouble(i_cnt, "noteMoney", Convert.ToInt32(sMoney));
					dw_bank.SetItemDouble(i_cnt, "o_bankmoney", Convert.ToInt32(sMoney));
					dw_bank.SetItemString(i_cnt, "datatype", "2");
				}

				// 입금
				cell = Htmlhandle.GetTableCellElement((HTMLTableClass)table, i, 3);
				// Deposit cell, cleaned the same way. Only a positive value marks datatype "1",
				// and because it is written last it overwrites a withdrawal on the same row.
				sMoney = cell.innerText.Replace(",", "");
				sMoney = sMoney.Replace(" ", "");
				sMoney = sMoney.Replace("원", "");
				try
				{
					iMoney = Convert.ToInt32(sMoney);
				}
				catch (Exception)
				{
					iMoney = 0;
				}
				if (iMoney > 0)
				{
					dw_bank.SetItemDouble(i_cnt, "noteMoney", Convert.ToInt32(sMoney));
					dw_bank.SetItemString(i_cnt, "datatype", "1");
					dw_bank.SetItemDouble(i_cnt, "o_bankmoney", Convert.ToInt32(sMoney));
				}

				// 잔액
				cell = Htmlhandle.GetTableCellElement((HTMLTableClass)table, i, 4);
				sMoney = cell.innerText.Replace(",", "");
				sMoney = sMoney.Replace(" ", "");
				sMoney = sMoney.Replace("원", "");
				// Unlike the amount cells, the balance conversion has no try/catch, so its
				// exception propagates to the caller.
				dw_bank.SetItemDouble(i_cnt, "bankremain", Convert.ToInt32(sMoney));

				// 기재내용
				cell = Htmlhandle.GetTableCellElement((HTMLTableClass)table, i, 5);
				// A trailing space is appended before the memo is stored in both notememo and
				// o_bankmemo.
				sNotememo = cell.innerText + " ";

				dw_bank.SetItemString(i_cnt, "notememo", sNotememo);  //기재내용
				dw_bank.SetItemString(i_cnt, "o_bankmemo", sNotememo);  //은행거래 내역
			}

			ib_retrieve = false;
			listBoxStatus.Items.Add("통장 가져오기 완료");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

			// A table with only one or two rows runs no loop pass, leaving savecnt at 0 and
			// showing the no-data message.
			if (savecnt == 0)
			{
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
				MessageBox.Show(is_bankName + " 통장에 새로 생성된 자료가 없습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return savecnt;
		}

		private void FormBankToNote_Load(object sender, System.EventArgs e)
		{
			object o = null;
			// Loads a blank page so the embedded browser holds a document from the start.
			axWebBrowser1.Navigate("about:blank", ref o, ref o, ref o, ref o);


			//////////////////////////////////////////////////////////////////////////
			// Start Script 
			//////////////////////////////////////////////////////////////////////////
			string path = Application.StartupPath+"\\";

			
			// Runs httpcapp.exe from the startup folder first with /unregister and then, after
			// half a second, with /regserver. Neither process is waited on, and a failure to start
			// is swallowed so that the form still loads.
			try
			{
				//************* [ 3. 통신을 위한 보안모듈 및 환경 설정을 시작 ] *************
				Process cProc1 = new Process();
				cProc1.StartInfo.FileName = path + "httpcapp.exe";
				cProc1.StartInfo.Arguments = "/unregister";
				cProc1.StartInfo.CreateNoWindow =false;
				cProc1.Start();
				
				System.Threading.Thread.Sleep(500);
				
				Process cProc = new Process();
				cProc.StartInfo.FileName = path + "httpcapp.exe";
				cProc.StartInfo.Arguments = "/regserver";
				cProc.StartInfo.CreateNoWindow =false;
				cProc.Start();
			}
			catch(System.Exception)
			{
			}						  
			
			// 거래 시작일 설정
			// 시작일은 한 달 전 날짜의 다음날
			int yyyy = System.DateTime.Now.Year;
			// The default start is the day after today's date one month earlier. For the 15th of
			// March this gives the 16th of February. For the 30th of March in a non-leap year, day
			// 31 exceeds February's 28 days, so the date rolls to the 1st of March.
			int yyyymm = System.DateTime.Now.Month;
			int yyyymmdd = System.DateTime.Now.Day;

			// 시작월
			yyyymm=yyyymm - 1;
			if(yyyymm==0)
			{
				yyyy = yyyy - 1;
				yyyymm=12;
			}

			// 시작일
			yyyymmdd = yyyymmdd + 1;
			if(yyyymmdd > System.DateTime.DaysInMonth(yyyy,yyyymm))
			{
				yyyymm = yyyymm + 1; 

				// 다음달
				if(yyyymm==13)
				{
					yyyy = yyyy + 1;
					yyyymm = 1;
				}
				
				// 시작일이 다음달 첫일로 넘어갈때
				yyyymmdd = 1;
			}
						
			// The rollover above keeps the day within the month, so this constructor gets a valid
			// date.
			System.DateTime dtFrom = new System.DateTime(yyyy, yyyymm,yyyymmdd);
			dateTimePickerFrom.Value = dtFrom;
		}
		
		private void startHana()
		{
			//검색시작
			listBoxStatus.Items.Add(" ");
			listBoxStatus.Items.Add("은행 페이지 접속중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

			int retCnt = 0;
			int bankAction = 3;

			// Shortens the is_sn field in place: 10 characters keep the last 5, 13 keep the last
			// 7, and other lengths stay as they are. A repeated call sees 5 or 7 characters and
			// leaves the value unchanged.
			if(is_sn.Length == 10)
			{
				is_sn = is_sn.Substring(5,5);
			}
			if (is_sn.Length == 13)
			{
				is_sn = is_sn.Substring(6,7);
			}
			
			
			retCnt = GatherHana(is_bankAccount, is_bankPassword, is_sn, retCnt, bankAction);
			
			if (0 > retCnt)
			{
				MessageBox.Show("하나은행 계좌 정보를 가져오는데 문제가 있습니다.", "확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
		}

		// GatherHana
		public int GatherHana(string strbankno,string strpwd,string strreg, int ninq,int ndat)
		{
			// ['문서완료' 후 이벤트 처리 여부] 금융기관 문서완료시 Navigate 등 이벤트에 의한 문서완료인지 처리

			ib_ieLoaded = true;
			
			int iSTRY,iSTRM;
			int iSTRD,iENDY,iENDM,iENDD;


			// 거래일 From ~ To 설정
			iSTRY = dateTimePickerFrom.Value.Year;
			// GatherHana reads its date range from the pickers, so the value set in
			// FormBankToNote_Load applies unless the user changes it.
			iSTRM = dateTimePickerFrom.Value.Month;
			iSTRD = dateTimePickerFrom.Value.Day;

			iENDY = dateTimePickerTo.Value.Year;
			iENDM = dateTimePickerTo.Value.Month;
			iENDD = dateTimePickerTo.Value.Day;

			string STRY,STRM,STRD,ENDY,ENDM,ENDD;
			
			ENDY = iENDY.ToString();
			// Days and months are padded to two digits, so month 3 becomes "03" while day 12 stays
			// "12".
			ENDD = iENDD.ToString();
			// day가 한자리 이면 앞에 '0'을 추가
			if(ENDD.Length==1) ENDD = "0"+iENDD.ToString();			

			ENDM = iENDM.ToString();
			if(ENDM.Length==1) ENDM = "0"+iENDM.ToString();			
			
			STRY = iSTRY.ToString();
			STRD = iSTRD.ToString();
			if(STRD.Length==1) STRD = "0"+iSTRD.ToString();			

			STRM = iSTRM.ToString();
			if(STRM.Length==1) STRM = "0"+iSTRM.ToString();			
			
			
			//데이타를 가져오는 함수 (애드온 사용)
			listBoxStatus.Items.Add("통장 계좌정보 설정");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

			string path = Application.StartupPath;
			HTTPCApp.HTTPCAppClass objHTTPC = new HTTPCApp.HTTPCAppClass();
			// The account, password and ID go to GetTradeList along with the split start and end
			// dates. ConvertToXML is given the same "HANAF" code.
			string ret = objHTTPC.GetTradeList("HANAF",strbankno,strpwd,strreg,STRY,STRM,STRD,ENDY,ENDM,ENDD,"","");
			listBoxStatus.Items.Add("통장 거래내역 가져오기 시작");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			StringBuilder sb = new StringBuilder();
			sb.Append(ret);
			ret = sb.ToString(); 
			string strXMLret = objHTTPC.ConvertToXML("HANAF",ret); 
			listBoxStatus.Items.Add("통장 거래내역 분석중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			
			// The XML is written as UTF-16 to data.xml and loaded back with XmlDocument. The file
			// is deleted on both the load-failure path and after parsing.
			FileStream fs = new FileStream(path + "\\" + "data.xml",FileMode.Create, FileAccess.Write);
			StreamWriter sw = new StreamWriter(fs, Encoding.Unicode);
			sw.Write(strXMLret);

			sw.Close();
			fs.Close();

			//XML을 로드하고 분석
			XmlDocument xmldoc = new XmlDocument();
			// Text that won't load as XML is treated as having no data. The file is deleted, the
			// component is closed, the status is logged and 0 is returned without the message box.
			try
			{
				xmldoc.Load(path + "\\" + "data.xml");
			}
			catch (Exception)
			{
				File.Delete(path + "\\" + "data.xml");
				ib_retrieve = false;
				objHTTPC.Close();

				ib_retrieve = false;
				listBoxStatus.Items.Add("통장 가져오기 완료");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

				return 0;
			}


			XmlNode node = xmldoc.DocumentElement;
			
			string sNotememo = "";
			string sMoney = "";
			int savecnt = 0;
			int i_cnt = 0;
			string sTradeDate = "";        
			string sTrade_div_gb = "";        
			string sRemain = "";        

			ib_retrieve = true;

			//XML를 처리함
			//헤더는 제외하고 처리함
			for (int i = 0; i < node.ChildNodes.Count; i++)
			{
				// The root's first child is skipped as the header.
				if (i == 0) continue;

				try
				{
					// The row is inserted and counted before its fields are read. A failure while
					// reading leaves that row in the grid and in savecnt.
					i_cnt = dw_bank.InsertRow(0);
					dw_bank.SetItemDouble(i_cnt, "datano",i_cnt);

					savecnt++;
					// Fields are read by position: 14 is the date, 13 the amount, 9 the memo, 12
					// the balance and 16 the type. A record with too few children throws, which
					// ends the loop through the catch below.
					sTradeDate = node.ChildNodes[i].ChildNodes[14].InnerText;        
					sMoney = node.ChildNodes[i].ChildNodes[13].InnerText;        
					sNotememo = node.ChildNodes[i].ChildNodes[9].InnerText;        
					sRemain = node.ChildNodes[i].ChildNodes[12].InnerText;        
					sTrade_div_gb = node.ChildNodes[i].ChildNodes[16].InnerText;        

					// Drops the last character of both texts. An empty text makes Substring throw,
					// which ends the loop.
					sMoney = sMoney.Substring(0,sMoney.Length-1);
					sRemain = sRemain.Substring(0,sRemain.Length-1);

					// Example trace: "1234567Ex" becomes "1234567E" and then "1234567". Those are
					// 7 characters not ending in 0, so the result is "12345670".
					if(sMoney.EndsWith("E"))
					{
						sMoney = sMoney.Substring(0,sMoney.Length-1);
						// FrcTrsAmt (요청금액)
						if(!sMoney.EndsWith("0") && sMoney.Length==7)
						{
							sMoney = sMoney + "0";
						}
					}
					if(sRemain.EndsWith("E"))
					{
                        sRemain = sRemain.Substring(0, sRemain.Length - 1);
                        // ovrd_amt (잔액)
                        if (!sRemain.EndsWith("0") && sRemain.Length==7)
                        {
                            sRemain = sRemain + "0";
                        }
                    }
					
					dw_bank.SetItemString(i_cnt, "noteDate", sTradeDate); 
					dw_bank.SetItemString(i_cnt, "o_bankdate", sTradeDate);  //은행거래일자

					//입금 출금
					try
					{
						// An unconvertible amount only shows its text here. The same text then
						// throws at o_bankmoney below, which ends the loop.
						dw_bank.SetItemDouble(i_cnt, "noteMoney", Convert.ToInt32(sMoney)); 
					}
					catch (Exception )
					{
						MessageBox.Show(sMoney);
					}

					// The type text 입금 gives datatype "1", and any other text gives "2".
					if(sTrade_div_gb == "입금")
					{
						dw_bank.SetItemString(i_cnt, "datatype", "1");
					}
					else
					{
						dw_bank.SetItemString(i_cnt, "datatype", "2");
					}
					
					dw_bank.SetItemDouble(i_cnt, "o_bankmoney", Convert.ToInt32(sMoney));  //은금거래금액

					// A balance still ending in "E" loses it, and a lone "E" becomes "0".
					if(sRemain.EndsWith("E"))
					{
						if(sRemain.Length > 1)
						{
							sRemain = sRemain.Substring(0,sRemain.Length-1);
						}
						else
						{
							sRemain = "0";
						}
					}

					dw_bank.SetItemDouble(i_cnt, "bankremain", Convert.ToInt32(sRemain));

					dw_bank.SetItemString(i_cnt, "notememo", sNotememo);  //기재내용
					dw_bank.SetItemString(i_cnt, "o_bankmemo", sNotememo);  //은행거래 내역
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
					break;
				}
			}
			
			//XML파일을 삭제함
			File.Delete(path + "\\" + "data.xml");

			// The component is closed only on this path after the loop or in the XML-load failure
			// path above.
			ib_retrieve = false;
			//ActiveX30를 닫음						
			objHTTPC.Close();
			ib_retrieve = false;
			listBoxStatus.Items.Add("통장 가져오기 완료");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			
			// A non-empty XML with no records after the header leaves savecnt at 0 and shows the
			// no-data message.
			if(savecnt == 0)
			{
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
				MessageBox.Show(is_bankName + " 통장에 새로 생성된 자료가 없습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return savecnt;
		}

		/// <summary>
		/// Follows the same pattern as startIBK, passing 0 and period selector 3 to GatherKJ and
		/// warning only on a negative result.
		/// </summary>
		private void startKJ()
		{
			//검색시작
			listBoxStatus.Items.Add(" ");
			listBoxStatus.Items.Add("은행 페이지 접속중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			
			int retCnt = 0;
			int bankAction = 3;
			
			// 광주은행
			retCnt = GatherKJ(is_bankAccount, is_bankPassword, is_sn, retCnt, bankAction);
			
			if (0 > retCnt)
			{
				MessageBox.Show("광주은행 계좌 정보를 가져오는데 문제가 있습니다.", "확인", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}	
		}
	}
}
