/*
 * Pulls transaction rows from a bank's web site into the dw_bank DataWindow by driving the
 * embedded browser, then writes the edited rows to the database. Those writes are bank records,
 * vouchers and, for rows tied to a child, fee records. GatherShinhanCompany moves from page to
 * page with scripted clicks and waits, then parses the history table. It sets ib_retrieve while it
 * fills rows so that dw_list_ItemFocusChanged ignores focus changes during the import. The user
 * then picks an account for each row through dw_list_ItemFocusChanged, and saveNote checks every
 * row before any insert, writes row by row, refreshes the parent's cash manager and clears the
 * grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using mshtml;
using lanrerelAutoNote.WBHlpr;
using SHDocVw;
using Microsoft.Office.Interop.Excel;

namespace zalveNix
{
	public partial class FormBankToNote : System.Windows.Forms.Form
	{

		//신한은행 내역 조회
		public int GatherShinhanCompany(string strbankno, string strpwd, string strreg, int ninq, int ndat)
		{
			// The browser control's Navigate takes its optional arguments by ref, so one null
			// object is passed for all four. The method returns -1 for a connection problem, -2
			// for an account problem, 0 when no table is found, and otherwise the number of rows
			// read.
			object strt = null;

            string target = "http://banking.shinhan.com/index.jsp";

			axWebBrowser1.Navigate(target, ref strt, ref strt, ref strt, ref strt);

			bool ret;

			// WaitTillLoaded is given the frame name "main", the page expected there and 10000 as
			// its limit. A false result stops the import with -1. After every status message the
			// list is scrolled to its newest line.
			ret=Htmlhandle.WaitTillLoaded( (IHTMLDocument2)axWebBrowser1.Document,"main","ib_index.jsp",10000);
			
			if (!ret)
			{
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장 가져오기 중단 (은행 접속 문제)");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
				return -1;
			}

            IHTMLDocument2 frame = (IHTMLDocument2)Htmlhandle.GetFrame("main", (IHTMLDocument2)axWebBrowser1.Document);

			listBoxStatus.Items.Add("통장 계좌정보 설정");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			string cmd;

			// Navigation runs the page's own script functions in the frame's window. The short
			// WaitFor pauses give each script time to start the next load before the next wait or
			// lookup.
			cmd="top_link('9')";
			frame.parentWindow.execScript(cmd,"javascript");
			Htmlhandle.WaitFor(300);

			ret=Htmlhandle.WaitTillLoaded((IHTMLDocument2)axWebBrowser1.Document,"main","login/O_RIBA0010.jsp",10000);
            frame = (IHTMLDocument2)Htmlhandle.GetFrame("main", (IHTMLDocument2)axWebBrowser1.Document);
            // The account is chosen by clicking the link whose text matches strbankno. If the
            // click fails, the message is shown and the import stops with -2.
            HTMLAnchorElement an = Htmlhandle.GetAnchorByIText(frame,strbankno);
			try
			{
				an.click();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장 가져오기 중단 (계좌 정보 문제)");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
				return -2;
			}
			Htmlhandle.WaitFor(200);

			// Opens the history page; if the deposit page does not appear within the wait, -2 is
			// returned as for an account problem.
			cmd="goOneService('3');";
			frame.parentWindow.execScript(cmd,"javascript");
			Htmlhandle.WaitFor(200);

			listBoxStatus.Items.Add("통장 거래내역 가져오기 시작");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			
			ret=Htmlhandle.WaitTillLoaded((IHTMLDocument2)axWebBrowser1.Document,"main","deposit/O_RIBD1100.jsp",10000);
			if (!ret)
			{
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장 가져오기 중단 (계좌 정보 문제)");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
				return -2;
			}
			listBoxStatus.Items.Add("통장 거래내역 가져오는 중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;

			listBoxStatus.Items.Add("통장 거래내역 분석중");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
            IHTMLTable hTable;
			string strMemo="";
			string strShinhanTotal="";
			int nTable=0;
			int rowno;
            int nItemCount=0;
			// ib_retrieve stays true while rows are inserted, so focus events raised by the grid
			// are ignored by dw_list_ItemFocusChanged; both returns below set it back to false.
			ib_retrieve=true;
            for (int i = 1; i < 2; i++)
            {
				try
				{
					if (i>1)
					{
						frame.parentWindow.execScript("javascript:pageObj.goMove(" + i.ToString() + ");","javascript");
						Htmlhandle.WaitFor(200);
					}
				}
				catch(Exception e)
				{
					i=101;
					break;
				}

				// The history table is found by its header cell text in the main frame. A missing
				// table, or one with fewer than two rows, counts as no data and returns 0.
				hTable = Htmlhandle.GetTable(">거래일자</td>", 150, Htmlhandle.GetFrame("main", (IHTMLDocument2)axWebBrowser1.Document));
				if (hTable==null || hTable.rows.length<2)
				{
					ib_retrieve = false;
					listBoxStatus.Items.Add("통장 가져오기 완료 (새로 생성된 자료 없음)");
					listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
                    return 0;
				}
				// Rows are read from 2 through rows.length, in the numbering GetTableCellElement
				// uses, and each one becomes a grid row.
				for (int j = 2; j <= hTable.rows.length; j++)
				{
					// nItemCount is raised before the check, so a first cell containing the site's
					// "없습니다" notice resets the count to 0 and ends reading without inserting a
					// grid row for it.
					nItemCount++;
                    HTMLTableCellClass hTableCell = Htmlhandle.GetTableCellElement((HTMLTableClass)hTable, j, 1);

					if (hTableCell.innerText.ToString().IndexOf("없습니다")>-1)
					{
						nItemCount=0;
						break;
					}
					// InsertRow(1) puts each new row at the top, so the grid ends up in the
					// reverse of the page's row order.
					rowno=dw_bank.InsertRow(1);

					try
					{
						// Separators are stripped, so YYYY.MM.DD, YYYY-MM-DD or YYYY/MM/DD becomes
						// YYYYMMDD. saveNote and the account picker later slice this eight-digit
						// form with Substring.
						string goToDate=hTableCell.innerText.ToString();
						goToDate=goToDate.Replace(".","").Replace("-","").Replace("/","");
						dw_bank.SetItemString(rowno,"noteDate",goToDate);
						dw_bank.SetItemString(rowno,"o_bankdate",goToDate);
						hTableCell=Htmlhandle.GetTableCellElement((HTMLTableClass)hTable,j,2);
						hTableCell=Htmlhandle.GetTableCellElement((HTMLTableClass)hTable,j,3);
						hTableCell=Htmlhandle.GetTableCellElement((HTMLTableClass)hTable,j,4);
						
					}
					catch(Exception e)
					{
						System.Windows.Forms.MessageBox.Show(e.Message);
					}
					try
					{
						// Cell 4 is cleaned of commas, spaces and the "원" unit, so "1,200 원"
						// becomes 1200. Any nonzero value sets datatype "2" and the amount. A
						// parse failure gives 0 and leaves the amount unset.
						strShinhanTotal=hTableCell.innerText.Replace(",","");
						strShinhanTotal=strShinhanTotal.Replace(" ","");
						strShinhanTotal=strShinhanTotal.Replace("원","");
						nTable=Convert.ToInt32(strShinhanTotal);
					}
					catch(Exception ex)
					{
						nTable=0;
					}
					if (nTable!=0)
					{
						dw_bank.SetItemDouble(rowno,"noteMoney",Convert.ToInt32(strShinhanTotal));
						dw_bank.SetItemString(rowno,"datatype","2");
						dw_bank.SetItemDouble(rowno,"o_bankmoney",Convert.ToInt32(strShinhanTotal));
					}
					// Cell 5 is cleaned the same way. A positive value sets datatype "1" and
					// overwrites any amount taken from cell 4, so a row with both keeps the cell 5
					// value.
					hTableCell=Htmlhandle.GetTableCellElement((HTMLTableClass)hTable,j,5);
					try
					{
						strShinhanTotal=hTableCell.innerText.Replace(",","");
						strShinhanTotal=strShinhanTotal.Replace(" ","");
						strShinhanTotal=strShinhanTotal.Replace("원","");
						nTable=Convert.ToInt32(strShinhanTotal);
					}
					catch(Exception e)
					{
						nTable=0;
					}
					if (nTable>0)
					{
						dw_bank.SetItemDouble(rowno,"noteMoney",Convert.ToInt32(strShinhanTotal));
						dw_bank.SetItemString(rowno,"datatype","1");
						dw_bank.SetItemDouble(rowno,"o_bankmoney",Convert.ToInt32(strShinhanTotal));
					}


					hTableCell=Htmlhandle.GetTableCellElement((HTMLTableClass)hTable,j,6);
					try
					{
						// The memo is trimmed, and an empty or unreadable memo is stored as one
						// space, so the memo columns never get an empty string.
						strMemo=hTableCell.innerText.ToString().Trim();
					}
					catch(Exception e)
					{
						strMemo="";
					}
					if(strMemo.Trim()=="")
						strMemo=" ";


					hTableCell=Htmlhandle.GetTableCellElement((HTMLTableClass)hTable,j,7);
					strShinhanTotal=hTableCell.innerText.Replace(",","");
					strShinhanTotal=strShinhanTotal.Replace(" ","");
					strShinhanTotal=strShinhanTotal.Replace("원","");
					if (strShinhanTotal.Trim()=="")
					{
						strShinhanTotal="0";
					}
                    dw_bank.SetItemString(rowno, "notememo", strMemo);
					dw_bank.SetItemString(rowno,"o_bankmemo",strMemo);
				}
			}
			// The completion message always appears, and a second one is added when no rows were
			// counted.
			ib_retrieve = false;
			listBoxStatus.Items.Add("통장 가져오기 완료");
			listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			if (nItemCount==0)
			{
				ib_retrieve = false;
				listBoxStatus.Items.Add("통장에 새로 생성된 자료 없음");
				listBoxStatus.SelectedIndex = listBoxStatus.Items.Count - 1;
			}
			return nItemCount;
		}


        /// <summary>
        /// Opens another bank's quick search page in the separate ie2 browser; a navigation
        /// exception is only shown in a message box.
        /// </summary>
        private void startNonghyup()
        {
            try
            {
                HTMLDocumentClass htmldot = new HTMLDocumentClass();
                object oTmp = null;

                ie2.Navigate("http://banking.nonghyup.com/link/LinkSpeedSearch.jsp?menu_gubun=1", ref oTmp, ref oTmp, ref oTmp, ref oTmp);

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Tells ie2 to quit when the form closes, and swallows any error, for example when the
        /// browser is already gone, so closing always proceeds.
        /// </summary>
        private void FormBankToNote_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

            try
            {
                ie2.Quit();
            }
            catch (Exception)
            {
            }


        }

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// The info form is modal, so loadBankType runs only after it closes and picks up
			// whatever was changed there.
			FormNuseryInfo frm = new FormNuseryInfo();
			frm.ShowDialog();
			loadBankType();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        private void saveNote()
        {
			// An empty grid is rejected before any database work.
			if (dw_bank.RowCount==0)
			{
				MessageBox.Show("저장할 자료가 없습니다." , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
				return;
			}

			string sql="";
			// AcceptText commits the cell being edited, so the checks below read its current
			// value.
			dw_bank.AcceptText();
			// The first loop only checks rows and writes nothing to the database. The first
			// failing row shows a warning and ends the save, usually with the grid scrolled and
			// focused on that row. Row numbers are 1-based.
			for (int i = 1; i < (dw_bank.RowCount+1); i++)
			{
				// A row marked for saving with no account is refused unless checkBoxWithoutSCode
				// is ticked, in which case its scode becomes "0".
				if (dw_bank.IsItemNull(i,"scode") && dw_bank.GetItemString(i,"saveChk")=="Y")
				{
					if (this.checkBoxWithoutSCode.Checked==false)
					{
						MessageBox.Show(i.ToString() + " 번의 자료에 계정을 설정하지 않았습니다.\r\n\r\n계정란을 클릭하여 계정을 설정하여주십시오." , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
						return;
					}
					dw_bank.SetItemString(i,"scode","0");
				}

				// A row with a child needs a charge category that fits its account. Account 111
				// rejects categories 6 and 9, 112 needs 9, and 411 needs 6, so 411 with category 9
				// is stopped here.
				if (!dw_bank.IsItemNull(i,"childno") && dw_bank.GetItemDouble(i,"childno")>0)
				{	//아동이 선택되었을 때
					if (dw_bank.IsItemNull(i,"chargeGubun"))
					{	//구분이 없으면
						dw_bank.SetRow(i);
						dw_bank.ScrollToRow(i);
						dw_bank.Focus();
						dw_bank.SetColumn("chargeGubun");
						MessageBox.Show("보육료 대장 작성을 위해 아동은 선택되었는데 구분이 선택되지 않은 자료가 있습니다.\r\n\r\n[구분] 란에서 보육료에 대한 구분을 선택해주십시오" , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
						return;
					}
					if (dw_bank.GetItemString(i,"scode")=="111" && (dw_bank.GetItemDouble(i,"chargegubun")==6 || dw_bank.GetItemDouble(i,"chargegubun")==9))
					{
						dw_bank.SetRow(i);
						dw_bank.ScrollToRow(i);
						dw_bank.Focus();
						dw_bank.SetColumn("chargeGubun");
						MessageBox.Show("[수익자 부담금] 계정인데 [구분] 은 수익자부담금에 해당하는 구분이 아닌 자료가 있습니다.\r\n\r\n구분을 다시 선택해주십시오" , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
						return;
					}
					if (dw_bank.GetItemString(i,"scode")=="112" && dw_bank.GetItemDouble(i,"chargegubun")!=9)
					{
						dw_bank.SetRow(i);
						dw_bank.ScrollToRow(i);
						dw_bank.Focus();
						dw_bank.SetColumn("chargeGubun");
						MessageBox.Show("[특별 활동비] 계정인데 [구분] 은 특별활동비에 해당하는 구분이 아닌 자료가 있습니다.\r\n\r\n구분을 다시 선택해주십시오" , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
						return;
					}
					//계정이 보육료 이면서 구분이 보육료가 아니면
					if (dw_bank.GetItemString(i,"scode")=="411" && dw_bank.GetItemDouble(i,"chargegubun")!=6)
					{
						dw_bank.SetRow(i);
						dw_bank.ScrollToRow(i);
						dw_bank.Focus();
						dw_bank.SetColumn("chargeGubun");
						MessageBox.Show("[보육료 수입] 계정인데 [구분] 은 보육료 수입에 해당하는 구분이 아닌 자료가 있습니다.\r\n\r\n구분을 다시 선택해주십시오" , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
						return;
					}
				}
				// When the first six digits of notedate are below 201104, an income row cannot use
				// account 112 and any other row cannot use 215.
				if (dw_bank.GetItemString(i,"saveChk")=="Y" && Convert.ToInt32(dw_bank.GetItemString(i,"notedate").Substring(0,6))<201104)
				{
					if (dw_bank.GetItemString(i,"dataType")=="1")
					{
						if (dw_bank.GetItemString(i,"scode")=="112")
						{
							MessageBox.Show("세입의 [112 특별활동비 수입] 계정은 2011 년 4 월부터 사용할 수 있는 계정입니다.\r\n\r\n현재 저장하려는 날짜는 2011 년 4 월 이전으로 해당 계정을 사용하실 수 없습니다." , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
							dw_bank.Focus();
							dw_bank.SetRow(i);
							dw_bank.ScrollToRow(i);
							return;
						}
					}
					else
					{
						if (dw_bank.GetItemString(i,"scode")=="215")
						{
							MessageBox.Show("세출의 [215 특별활동비 지출] 계정은 2011 년 4 월부터 사용할 수 있는 계정입니다.\r\n\r\n현재 저장하려는 날짜는 2011 년 4 월 이전으로 해당 계정을 사용하실 수 없습니다." , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
							dw_bank.Focus();
							dw_bank.SetRow(i);
							dw_bank.ScrollToRow(i);
							return;
						}
					}
				}
			}
				// The connection is opened only after every row has passed, and it stays open
				// through the insert loop.
				if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
                    oleDbConnection1.Open();

				string strNoteNo ;
				string strBeforeMaxNoteNo ;
				int nSaBuYear ;
				int nBuBackslash=0;
				int nBackslash;
				string strSaBuYear;
				string tmpNoteMemo = "";

				int dataType=0;
				int	noteNoYearStr = 0;

				string tmpNoteNoData = "0";
				int intNoteOrder=0;

				string sCode="";
				string scode_111="111";
				string scode_112="112";
				string scode_411="411";
				string scode_chargeText="";
				string chargeDate="";
				string in_minus="";
				int in_noteType=0;


				// Each row has its own try block, so an exception is shown and the loop moves on
				// to the next row. noteSaved records whether this row's voucher insert succeeded.
				for (int nn = 1; nn < (dw_bank.RowCount + 1); nn++)
				{
					bool noteSaved = false;
					try
					{

						/* 먼저 통장 내역 자료 테이블에 추가 */
						sql = " insert into bankNoteTable" + FormZalveNixMain.is_postfix + " ";
						// Every row, including those with saveChk "N", is first written to the
						// bank table with its original date, memo and amount. A failed insert is
						// shown and the voucher step still follows.
						sql+="\t\t(bankDate, bankMemo, bankMoney, noteid) ";
						sql+=" values ";
						sql+="\t\t(?, ?, ?, ?) ";

						// OleDb binds ? placeholders by position rather than by name, so each
						// Parameters.Add sequence must follow the column order in its SQL.
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("bankDate", dw_bank.GetItemString(nn, "o_bankdate").Substring(0,8));
						oleDbCommand1.Parameters.Add("bankMemo", dw_bank.GetItemString(nn, "o_bankmemo"));
						oleDbCommand1.Parameters.Add("bankMoney", dw_bank.GetItemDouble(nn, "o_bankmoney"));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						try
						{
							oleDbCommand1.ExecuteNonQuery();
						}
						catch (Exception ne)
						{
							MessageBox.Show(ne.Message);
						}
						oleDbCommand1.Dispose();

						/* 지출결의서로 저장할 건이 없으면 스킵 */
						if (dw_bank.GetItemString(nn, "saveChk") == "N") continue;

						//수입,지출 확인 ok
						dataType = Convert.ToInt32(dw_bank.GetItemString(nn,"dataType"));


						//noteData 번호확인 ok
						sql="select ";
						// The largest noteNo is taken over all of this noteid's vouchers, not per
						// year.
						sql+="max(noteNo) ";
						sql+=" from ";
						sql+="noteData" + FormZalveNixMain.is_postfix + " ";
						sql+="where ";
						sql += "noteid = ?";
						oleDbCommand1=new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						try
						{
							tmpNoteNoData = oleDbCommand1.ExecuteScalar().ToString();
						}
						catch(Exception ne)
						{
							tmpNoteNoData = "0";
						}
						oleDbCommand1.Dispose();
						if (tmpNoteNoData == "") tmpNoteNoData = "0";
						// noteOrder is (largest noteNo + 1) × 10, so a maximum of 41 gives 420. An
						// empty result has empty text and falls back to 0, which gives 10.
						noteNoYearStr = (Convert.ToInt32(tmpNoteNoData) + 1)* 10;

						chargeDate = dw_bank.GetItemString(nn,"notedate");

						sql="select ";
						sql+="\t\tproofno ";
						sql+="\tfrom ";
						sql+="\t\t" + "noteData" + FormZalveNixMain.is_postfix + " ";
						sql+="\twhere ";
						sql+="\t\tdataType = ?";
						sql+="\t\tand noteDateYear = ?";
						sql+="\t\tand noteid = ?";
						// Proof numbers come from vouchers with the same dataType and year as this
						// row. Because this runs for each row, numbers written by earlier rows in
						// this loop count too.
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("dataType", dataType.ToString());
						oleDbCommand1.Parameters.Add("noteDateYear", chargeDate.Substring(0,4));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						System.Data.OleDb.OleDbDataReader oleDbAdpater1 = oleDbCommand1.ExecuteReader();
						int interNoteNo = 0;
						int maxNoteNo = 0;
						strBeforeMaxNoteNo = "0";

						while(oleDbAdpater1.Read())
						{
							tmpNoteMemo=oleDbAdpater1.GetString(0);
							// A longer proof number is treated as larger. For equal or shorter
							// lengths the values are compared as numbers, and if they are not
							// numeric equal lengths are compared as strings. For example, "10"
							// beats "9" on length alone.
							if (tmpNoteMemo.Length > strBeforeMaxNoteNo.Length)
								strBeforeMaxNoteNo = tmpNoteMemo;
							else
							{
								//결의서 이름이 길이가 다른 경우(숫자와 문자열) 숫자가 더 크다고 가정
								try
								{
									interNoteNo=Convert.ToInt32(tmpNoteMemo);
									maxNoteNo=Convert.ToInt32(strBeforeMaxNoteNo);
									if (interNoteNo>maxNoteNo)
										strBeforeMaxNoteNo=tmpNoteMemo;
								}
						
								catch(Exception e)
								{
									if (tmpNoteMemo.Length==strBeforeMaxNoteNo.Length && tmpNoteMemo.CompareTo(strBeforeMaxNoteNo)>0)
										strBeforeMaxNoteNo=tmpNoteMemo;
								}
							}
						}
						oleDbAdpater1.Close();
						oleDbCommand1.Dispose();

						// When the largest proof number has a dash after its first character, the
						// part after the dash is parsed and raised by one. The prefix is rebuilt
						// from the current clock as a two-digit year plus a zero-padded month, so
						// suffix 7 in month 3 gives YY03-8. A non-numeric suffix shows a warning,
						// and counting continues from nBuBackslash's earlier value, which is 0 on
						// the first row.
						if (strBeforeMaxNoteNo.IndexOf("-")>0)
						{
							nSaBuYear=strBeforeMaxNoteNo.Length;
							nBackslash=strBeforeMaxNoteNo.IndexOf("-");

							try
							{
								nBuBackslash=Convert.ToInt32(strBeforeMaxNoteNo.Substring(nBackslash+1,nSaBuYear-nBackslash-1));
							}
							catch(Exception)
							{
								MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							nBuBackslash++;
							strSaBuYear=System.DateTime.Now.Year.ToString().Substring(2,2);
							if (System.DateTime.Now.Month<10)
							{
								strSaBuYear=strSaBuYear + "0" + System.DateTime.Now.Month.ToString();
							}
							else
							{
								strSaBuYear=strSaBuYear + System.DateTime.Now.Month.ToString();
							}
							strNoteNo=strSaBuYear+ "-"+ nBuBackslash.ToString();
						}
						else
						{
							// Otherwise the whole value is parsed and raised by one; on failure a
							// warning is shown and intNoteOrder keeps its earlier value. An income
							// row whose result is 1 gets 2, so with no earlier proofs, income
							// starts at 2 and expense at 1.
							try
							{
								intNoteOrder = Convert.ToInt32(strBeforeMaxNoteNo);
							}
							catch(Exception)
							{
								MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							intNoteOrder++;
							if (dw_bank.GetItemString(nn,"datatype")=="1" && intNoteOrder==1)
								intNoteOrder=2;
								strNoteNo=intNoteOrder.ToString();
						}

						double tt=Convert.ToInt64(dw_bank.GetItemDouble(nn,"notemoney"));

						/* 지출결의서 작성 작업 */

						string tmp_minus="";
						string tmp_datatype="";
						string tmp_printdate="";

						// Any minus row gets the return-voucher label, and other rows get the
						// income or expense label. tmp_datatype is "1" only when the grid holds
						// "1".
						if (dw_bank.GetItemString(nn, "minus")=="Y")
							tmp_minus = "Y";
						else
							tmp_minus = "N";

						if (dw_bank.GetItemString(nn, "minus")=="Y")
						{
							if (dw_bank.GetItemString(nn, "datatype")=="1")
							{
								tmp_datatype = "1";
								tmp_printdate = "반납 결의서";
							}
							else
							{
								tmp_datatype = "2";
								tmp_printdate = "반납 결의서";
							}
						}
						else if (dw_bank.GetItemString(nn, "datatype")=="1")
						{
							tmp_datatype = "1";
							tmp_printdate = "수입 결의서";
						}
						else
						{
							tmp_datatype = "2";
							tmp_printdate = "지출 결의서";
						}
						sql=" insert ";
						sql+="\tinto noteData" + FormZalveNixMain.is_postfix + " ";
						sql+="\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
						sql+="\tvalues ";
						sql+="\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteDateYear", chargeDate.Substring(0,4));
						oleDbCommand1.Parameters.Add("noteDateMonth", chargeDate.Substring(4,2));
						oleDbCommand1.Parameters.Add("noteDateDay", chargeDate.Substring(6,2));
						oleDbCommand1.Parameters.Add("noteMemo", dw_bank.GetItemString(nn,"notememo"));
						oleDbCommand1.Parameters.Add("sCode", dw_bank.GetItemString(nn,"scode"));
						oleDbCommand1.Parameters.Add("proofNo", strNoteNo);
						oleDbCommand1.Parameters.Add("noteMoney", dw_bank.GetItemDouble(nn,"notemoney"));
						oleDbCommand1.Parameters.Add("minus", tmp_minus);
						oleDbCommand1.Parameters.Add("dataType", tmp_datatype);
						oleDbCommand1.Parameters.Add("printDate", tmp_printdate);
						// notetype must hold an integer string, or Convert.ToInt32 throws and the
						// outer catch skips this row's voucher.
						in_minus=dw_bank.GetItemString(nn,"notetype");
						in_noteType=Convert.ToInt32(in_minus);
						oleDbCommand1.Parameters.Add("noteType", in_noteType);
						if (dw_bank.GetItemString(nn,"readybudget")=="Y")
							oleDbCommand1.Parameters.Add("readyBudget", "Y");
						else
							oleDbCommand1.Parameters.Add("readyBudget", "N");
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("noteOrder", noteNoYearStr.ToString());
						try
						{
							// noteSaved becomes true only after ExecuteNonQuery returns; a failed
							// insert is shown and leaves it false.
							oleDbCommand1.ExecuteNonQuery();
							noteSaved = true;
						}
						catch (Exception ne)
						{
							MessageBox.Show(ne.Message);
						}
						oleDbCommand1.Dispose();


					}
					catch (Exception ne)
					{
						MessageBox.Show(ne.Message);
					}



					// The fee record is written only when the voucher insert above succeeded.
					if (noteSaved && !dw_bank.IsItemNull(nn,"childno") && dw_bank.GetItemDouble(nn,"childno")>0)
					{	//아동이 선택되었을 때

						//아동이름 얻기
						sql="select ";
						sql+="\t\tchname ";
						sql+="\tfrom ";
						sql+="\t\t" + "childTable" + FormZalveNixMain.is_postfix + " ";
						sql+="\twhere ";
						sql+="\t\tchildNo = ?";
						oleDbCommand1=new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("childNo", dw_bank.GetItemDouble(nn,"childno"));
						string saeinggi_name=Convert.ToString(oleDbCommand1.ExecuteScalar());
						oleDbCommand1.Dispose();
						chargeDate=dw_bank.GetItemString(nn,"notedate");


						// Codes depend on the row's year. Before 2010, category 6 maps to "111"
						// and all others to "112". From 2010 on, 6 maps to 411, 9 to 112 and
						// others to 111.
						if (Convert.ToInt32(chargeDate.Substring(0,4))<2010)
						{
							scode_111="112";
							scode_411="111";
						}
						else
						{
							scode_411="411";
							scode_111="111";
						}
						if (dw_bank.GetItemDouble(nn,"chargeGubun")==6)
						{
							sCode=scode_411;
						}
						else if (dw_bank.GetItemDouble(nn,"chargeGubun")==9)
						{
							sCode=scode_112;
						}
						else
						{
							sCode=scode_111;
						}

						// cashTableNoteNo takes the largest noteNo for this noteid, read after the
						// voucher insert above. A failed query gives "0".
						sql="select ";
						sql+="\t\tmax(noteNo) ";
						sql+="\tfrom ";
						sql+="\t\t" + "noteData" + FormZalveNixMain.is_postfix + " ";
						sql+="\twhere ";
						sql+="\t\tnoteid = ?";
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						try
						{
							tmpNoteMemo = oleDbCommand1.ExecuteScalar().ToString();
						}
						catch(Exception ne)
						{
							tmpNoteMemo = "0";
						}
						oleDbCommand1.Dispose();

						scode_chargeText=chargeDate;
				
						sql = " insert ";
						sql+="\t\tinto chargeTable" + FormZalveNixMain.is_postfix + " ";
						sql+="\t\t(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, ";
						// The money and note-number column names depend on sCode, while the 11
						// values are bound by position into either set. Before 2010, category 6
						// gives "111", which then equals scode_411, so it uses chargeMoney.
						// Categories 9 and others give "112", which equals scode_111, so they use
						// chargeEtcMoney.
						if (sCode==scode_411)
						{
						sql+="\t\t chargeMoney, chargeMoneyText, cashTableNoteNo, ";
						}
						else if (sCode==scode_111)
						{
						sql+="\t\t chargeEtcMoney, chargeEtcMoneyText, cashTableNoteNo2, ";
						}
						else if (sCode==scode_112)
						{
						sql+="\t\t chargeMoney, chargeMoneyText, cashTableNoteNo, ";
						}

						sql+="\t\t payClass, noteid, chargeMonth, chargeGubun) ";
						sql+="\tvalues ";
						sql+="\t\t(?, ?, ?, ?, ";
						sql+="\t\t?, ?, ?, ?, ?, ?, ?) ";
						oleDbCommand1 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection1);
						oleDbCommand1.Parameters.Add("childNo", dw_bank.GetItemDouble(nn,"childno"));
						oleDbCommand1.Parameters.Add("chargeDateYear", dw_bank.GetItemString(nn,"c_year"));
						oleDbCommand1.Parameters.Add("chargeDateMonth", dw_bank.GetItemString(nn,"c_month"));
						// The day comes from characters 7–8 of notedate, and the year and month
						// from c_year and c_month. chargeMoneyText holds the full eight-digit
						// notedate.
						oleDbCommand1.Parameters.Add("chargeDateDay", scode_chargeText.Substring(6,2));
						//minus 인 경우는 금액이 마이너스로 저장
						if (dw_bank.GetItemString(nn, "minus")=="Y")
							oleDbCommand1.Parameters.Add("chargeMoney", -dw_bank.GetItemDouble(nn,"notemoney"));
						else
							oleDbCommand1.Parameters.Add("chargeMoney", dw_bank.GetItemDouble(nn,"notemoney"));
						oleDbCommand1.Parameters.Add("chargeMoneyText", scode_chargeText);
						oleDbCommand1.Parameters.Add("cashTableNoteNo", tmpNoteMemo);
						oleDbCommand1.Parameters.Add("payClass", dw_bank.GetItemString(nn,"payClass"));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("chargeMonth", dw_bank.GetItemString(nn,"c_month"));
						oleDbCommand1.Parameters.Add("chargeGubun", dw_bank.GetItemDouble(nn,"chargegubun"));
						try
						{
							// A failure here shows no message, and the voucher written earlier is
							// left in place.
							oleDbCommand1.ExecuteNonQuery();
						}
						catch(Exception e)
						{
						}
						oleDbCommand1.Dispose();
					}



				}// for (int nn = 1; nn < (dw_bank.RowCount + 1)
			// Casting MdiParent requires this form to be an MDI child of FormZalveNixMain. The
			// success message appears even if some rows failed. Reset then empties the grid, so
			// the same rows cannot be saved again from it.
			oleDbConnection1.Close();
			/* 현금출납부 새로고침 작업 */
			((FormZalveNixMain)this.MdiParent).reloadCashManager();


			MessageBox.Show("현금 출납부에 저장하였습니다." , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
			dw_bank.Reset();
		}

		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			// Only focus entering the scodetext column acts, and nothing happens while ib_retrieve
			// is set during an import.
			if (e.ColumnName=="scodetext")
			{
				if (ib_retrieve==true) return;
				string sql="";
				string sCode="";
				string sCodeText="";

				int ry = Convert.ToInt32(dw_bank.GetItemString(e.RowNumber,"notedate").Substring(0,4));
				int rm = Convert.ToInt32(dw_bank.GetItemString(e.RowNumber,"notedate").Substring(4,2));

				// FormCodeTree receives dataType minus one, so income "1" gives 0 and expense "2"
				// gives 1, along with the year and month from notedate.
				FormCodeTree frm=new FormCodeTree(Convert.ToInt32(dw_bank.GetItemString(e.RowNumber,"dataType"))-1,ry,rm);
				frm.ShowDialog();
				
				string tmp_acode =frm.getACode();
				// An empty code means the picker was cancelled, and the row is left unchanged.
				if (tmp_acode=="")
					return;
				// Changing the account clears the child link, so a child chosen under the old
				// account is not carried over.
				dw_bank.SetItemNull(dw_bank.CurrentRow,"childno");
				dw_bank.SetItemNull(dw_bank.CurrentRow,"chname");

				if (oleDbConnection1.State==System.Data.ConnectionState.Closed)
					oleDbConnection1.Open();
				sql =" select ";
		        sql+="\t\tscode,sCodeText ";
				sql+=" from ";
				sql+="\t\t" + "codeTable" + FormZalveNixMain.is_postfix + " ";
				sql+="\twhere ";
				// notedate read as an integer below 20120300 selects the 2010 code set, and later
				// dates select 2012.
				if (System.Convert.ToInt32(dw_bank.GetItemString(dw_bank.CurrentRow,"notedate")) < 20120300)
					sql+="\t\tc_year = '2010' and ";
				else
					sql+="\t\tc_year = '2012' and ";
				sql+="\t\tacode = ?";

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("acode", tmp_acode);
				System.Data.OleDb.OleDbDataReader oleDbAdpater1 = oleDbCommand1.ExecuteReader();
				// If several rows match, the last one read wins. If none match, empty sCode and
				// sCodeText are written.
				while(oleDbAdpater1.Read())
				{
					sCode=oleDbAdpater1.GetString(0);
					sCodeText=oleDbAdpater1.GetString(1);
				}
				oleDbAdpater1.Close();
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
				/* 비용으로 선택한 계정코드 입력하기 */
				dw_bank.SetItemString(dw_bank.CurrentRow,"sCode", sCode);
				dw_bank.SetItemString(dw_bank.CurrentRow,"sCodeText", sCodeText);
				/* 아동보육료 이름 선택에 대한 자료 넣기 */
				if (dw_bank.GetItemString(dw_bank.CurrentRow,"datatype")=="1")
				{
					if (dw_bank.GetItemString(dw_bank.CurrentRow,"scode")=="111" || dw_bank.GetItemString(dw_bank.CurrentRow,"scode")=="411" || dw_bank.GetItemString(dw_bank.CurrentRow,"scode")=="112")
						dw_bank.SetItemString(dw_bank.CurrentRow,"showchargeinput","Y");
				}
				dw_bank.Focus();
				dw_bank.SetColumn("notememo");
			}
		}
    }

}
