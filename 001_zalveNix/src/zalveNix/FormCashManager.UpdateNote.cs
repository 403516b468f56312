/*
 * Saves the edited rows of the cash-book grid dw_list to the noteData table in three passes over
 * its rows. The first pass drops blank changed rows and checks the date, memo, account and amount
 * of each row with status "I" or "U", building the MMDD and YYYYMMDD date columns for new rows.
 * The second pass opens oleDbConnection1, checks each row's date again against is_closingDate,
 * writes the full date back and counts the rows to save. The third pass inserts "I" rows, each
 * with a new noteOrder and proof number, and updates "U" rows. Any failed check shows a message
 * and returns before any row is written, and most checks also move the grid to the offending row;
 * afterwards the grid is reloaded with readDw, the cursor restored and the MDI parent's
 * reloadGovAdd called.
 */
using System;
using System.Windows.Forms;
using Sybase.DataWindow;
using System.Data.OleDb;
using System.Data;

namespace zalveNix
{
	public partial class FormCashManager : System.Windows.Forms.Form
	{
		// 데이터 갱신
		private void updateNote() {

			// sql is rebuilt for every query, and every query reuses the form's oleDbCommand1
			// field, which is disposed after each use.
			string sql = "";
			
			// proofNo holds the largest proof number found so far while scanning, and then the
			// newly generated one; proofNoMax is the value just read.
			string proofNo = "";
			string proofNoMax = "";
			
			// Text of max(noteNo), read again for each inserted row.
			string maxProofNo = "";

			// year is reused: first a row's MMDD text, then its full YYYYMMDD, and in the update
			// branch the stored noteDate; the insert branch reads its first four characters as
			// left by the last row of the second pass.
			string year = "";
			long noteMoney = 0;
			
			string minusYn = "N";
			string noteMemo = "";
			
			// cnt counts the rows that reach the save checks in the second pass, and zero means
			// there is nothing to save; cnt2 receives the duplicate proof-number count, or -1 when
			// that query fails.
			int cnt = 0;
			int cnt2 = 0;

			// 증빙서 번호를 생성하기 위해 추가된 것
			int tempIntProofNo;	
			int tempIntProofNo2;
			// Set to 0 only here, so when a later inserted row's proof number cannot be parsed,
			// the value left from the previous row is incremented instead.
			int tempIntProofNo3 = 0;
			int indexProofNo;
			int lengthProofNo;
			
			// Used in the second pass only as the target of the MMDD parse check, and recomputed
			// for each insert.
			long noteOrder = 0;
		
			// -------- 데이터 유효 체크 루틴 ----------- //

			int ii_year = Convert.ToInt32(comboBoxYear.SelectedIndex + 2005);
			// SelectedIndex is used directly as the month number, so index 1 is month 1; index 0
			// fails the month range check for new rows and skips the duplicate count in the second
			// pass.
			int ii_month = comboBoxMonth.SelectedIndex;

			// Commits the value still in the grid's edit control, so the checks below read what
			// was typed.
			this.dw_list.AcceptText();
			// Saved so the cursor can return to this row after readDw reloads the grid.
			int ii_row = dw_list.CurrentRow;

			// DataWindow rows are numbered from 1, and RowCount is read on each pass because rows
			// can be deleted inside the loop.
			for(int i = 1; i < dw_list.RowCount + 1; i++ ) {
				if(dw_list.GetItemString(i, "row_status") == "I" || dw_list.GetItemString(i, "row_status") == "U" ) {
				
					if(dw_list.IsItemNull(i, "scode") && dw_list.IsItemNull(i, "noteMemo") 
						&& (dw_list.GetItemDouble(i, "income") == 0 && dw_list.GetItemDouble(i, "output") == 0) ) {

						// A changed row with no account, no memo and zero amounts is removed as a
						// blank line instead of failing validation; DeleteRow shifts later rows
						// up, so i-- makes the next step look at the row that moved into index i.
						dw_list.DeleteRow(i);
						i--;

					} else {

						// New rows get their date from the day typed in noteday plus the month and
						// year chosen in the combo boxes.
						if( dw_list.GetItemString(i, "row_status") == "I" ) {

							// 입력일 경우 날짜 체크
							if(dw_list.IsItemNull(i, "noteday")) {

								MessageBox.Show("날짜가 올바르지 않게 입력된 자료가 있습니다.\r\n\r\n확인 후 다시 저장해주십시오.\r\n\r\n" +
									"날짜 예) 1 일 : 1\r\n\r\n" +
									"       20 일 : 20", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

								dw_list.SetRow(i);
								dw_list.ScrollToRow(i);
								dw_list.Focus();
								dw_list.SetColumn("noteday");
								return;
							}

							if(dw_list.GetItemString(i, "noteday").Trim() == "") {

								MessageBox.Show("날짜가 올바르지 않게 입력된 자료가 있습니다.\r\n\r\n확인 후 다시 저장해주십시오.\r\n\r\n" +
									"날짜 예) 1 일 : 1\r\n\r\n" +
									"       20 일 : 20", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

								dw_list.SetRow(i);
								dw_list.ScrollToRow(i);
								dw_list.Focus();
								dw_list.SetColumn("noteday");
								return;
							}


							// Example: day "5" with month index 3 and year index 6 gives noteday
							// "0305", notedateshort "0305" and notedate "20110305".
							int inotedate = Convert.ToInt32(dw_list.GetItemString(i, "noteday"));
							
							string noteday = inotedate.ToString();
							if(inotedate.ToString().Length == 1 ) {
								noteday = '0' + inotedate.ToString();
							}

							if( ii_month < 10) {	
								noteday = '0' + ii_month.ToString() + noteday;
							} else {
								noteday = ii_month.ToString() + noteday;
							}

							dw_list.SetItemString(i, "notedateshort", noteday);
							// The closing check below compares this text as a YYYYMMDD integer, so
							// with is_closingDate "20110331" the date 20110305 is refused.
							dw_list.SetItemString(i, "notedate", ii_year.ToString() + noteday);

							// 날짜 자료 형식 체크

							if(Convert.ToInt32(ii_year.ToString() + noteday) <= Convert.ToInt32(is_closingDate)) {
								MessageBox.Show(i.ToString() + "번째 줄의 자료 날짜가 " + dw_list.GetItemString(i, "notedate") + " 일로 마감된 날짜 이전으로 입력된 것이 확인되었습니다.\r\n\r\n해당 일자는 장부가 마감되었으니 날짜를 조정 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								dw_list.SetRow(i);
								dw_list.ScrollToRow(i);
								dw_list.Focus();
								dw_list.SetColumn("notememo");
								return;
							}



							// This check must come before the day check, because
							// DateTime.DaysInMonth throws for a month outside 1 to 12.
							if(Convert.ToInt32(ii_month) < 1 || Convert.ToInt32(ii_month) > 12  ) {
								MessageBox.Show(i.ToString() + "번째 줄의 자료 날짜가 올바르지 않게 입력된 것이 확인되었습니다.\r\n\r\n날짜를 조정 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								dw_list.SetRow(i);
								dw_list.ScrollToRow(i);
								dw_list.Focus();
								dw_list.SetColumn("notememo");
								return;
							}

							// Substring(2, 2) is the day part of MMDD, so "0230" is refused
							// because February never has 30 days.
							if(Convert.ToInt32(noteday) < 1 || Convert.ToInt32(noteday.Substring(2, 2)) 
								> DateTime.DaysInMonth(ii_year, ii_month)) {

								MessageBox.Show(i.ToString() + "번째 줄의 자료 날짜가 올바르지 않게 입력된 것이 확인되었습니다.\r\n\r\n날짜를 조정 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								dw_list.SetRow(i);
								dw_list.ScrollToRow(i);
								dw_list.Focus();
								dw_list.SetColumn("notememo");
								return;
							}

						}

						// Applies to updated rows as well, whose notedateshort comes from the grid
						// rather than from the day built above.
						if(dw_list.GetItemString(i, "notedateshort").IndexOf(" ") > -1) {

							MessageBox.Show("날짜가 올바르지 않게 입력된 자료가 있습니다.\r\n\r\n확인 후 다시 저장해주십시오.\r\n\r\n" +
								"날짜 예) 9 월 1 일 : 0901\r\n\r\n" +
								"       10 월 20 일 : 1020", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

							dw_list.SetRow(i);
							dw_list.ScrollToRow(i);
							dw_list.Focus();
							dw_list.SetColumn("notedateshort");
							return;
						}

						// Keeps the first four characters of notedate and replaces the month and
						// day with notedateshort.
						if( dw_list.GetItemString(i, "row_status") == "I" ) {
							dw_list.SetItemString(i, "notedate", 
								dw_list.GetItemString(i, "notedate").Substring(0, 4) + 
								dw_list.GetItemString(i, "notedateshort"));
						}


						if( dw_list.IsItemNull(i, "noteMemo")) {
							MessageBox.Show("적요가 입력되지 않은 자료가 있습니다.\r\n\r\n적요를 입력 또는 해당 자료를 삭제 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
							dw_list.SetRow(i);
							dw_list.ScrollToRow(i);
							dw_list.Focus();
							dw_list.SetColumn("noteMemo");
							return;
						}

						if(dw_list.GetItemString(i, "noteMemo").Trim() == "") {

							MessageBox.Show("적요가 입력되지 않은 자료가 있습니다.\r\n\r\n적요를 입력 또는 해당 자료를 삭제 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
							dw_list.SetRow(i);
							dw_list.ScrollToRow(i);
							dw_list.Focus();
							dw_list.SetColumn("noteMemo");
							return;
						}
						
						// 전년도 이월금이 아닐때 추가 체크
						if(dw_list.GetItemString(i, "noteMemo") != "전년도 이월금") {
							// Carry-over rows skip the account and amount checks and are left out
							// of both later passes.
							if(dw_list.IsItemNull(i, "scode")) {

								MessageBox.Show("계정이 설정되지 않은 자료가 있습니다.\r\n\r\n계정을 클릭하여 계정을 설정 또는 해당 자료를 삭제 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
								dw_list.SetRow(i);
								dw_list.ScrollToRow(i);
								dw_list.Focus();
								dw_list.SetColumn("notememo");
								return;
							}

							// A type "1" row needs a nonzero income and a type "2" row a nonzero
							// output; negative amounts pass and are saved as returns below.
							if( dw_list.GetItemString(i, "dataType") == "1" ) {
								if( dw_list.GetItemDouble(i, "income") == 0 ) {

									MessageBox.Show("세입 계정인데 세입 금액이 입력되지 않은 자료가 있습니다.\r\n\r\n세입 금액을 입력 또는 해당 자료를 삭제 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
									dw_list.Focus();
									dw_list.SetRow(i);
									dw_list.ScrollToRow(i);
									dw_list.Focus();
									dw_list.SetColumn("income");
									return;
								}

							}

							if( dw_list.GetItemString(i, "dataType") == "2" ) {
								if( dw_list.GetItemDouble(i, "output") == 0 ) {

									MessageBox.Show("세출 계정인데 세출 금액이 입력되지 않은 자료가 있습니다.\r\n\r\n세출 금액을 입력 또는 해당 자료를 삭제 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
									dw_list.Focus();
									dw_list.SetRow(i);
									dw_list.ScrollToRow(i);
									dw_list.Focus();
									dw_list.SetColumn("output");
									return;
								}
							}

							// 2011년 3월 데이터인지 체크하여 2011년 4월부터 생긴 계정을 사용하지 못하도록 체크
							if(Convert.ToInt32(ii_year.ToString() + dw_list.GetItemString(i, "notedateshort").Substring(0, 2)) < 201104) {
								// The year and the MM part are joined, so 2011 and "03" give
								// 201103, which is below 201104; for such dates account 112 is
								// refused on income rows and 215 on rows of every other data type.
								if( dw_list.GetItemString(i, "dataType") == "1" ) {
									if( dw_list.GetItemString(i, "scode") == "112" ) {
										MessageBox.Show("세입의 [112 특별활동비 수입] 계정은 2011 년 4 월부터 사용할 수 있는 계정입니다.\r\n\r\n현재 저장하려는 날짜는 2011 년 4 월 이전으로 해당 계정을 사용하실 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
										dw_list.Focus();
										dw_list.SetRow(i);
										dw_list.ScrollToRow(i);
										dw_list.SetColumn("notedateshort");
										dw_list.CurrentEdit.SelectText(0, 5); // 선택블럭
										return;
									}
								} else {
									if( dw_list.GetItemString(i, "scode") == "215" ) {
										MessageBox.Show("세출의 [215 특별활동비 지출] 계정은 2011 년 4 월부터 사용할 수 있는 계정입니다.\r\n\r\n현재 저장하려는 날짜는 2011 년 4 월 이전으로 해당 계정을 사용하실 수 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
										dw_list.Focus();
										dw_list.SetRow(i);
										dw_list.ScrollToRow(i);
										dw_list.SetColumn("notedateshort");
										dw_list.CurrentEdit.SelectText(0, 5); 
										return;
									}
								}
							}
						}
					}
				}
			}


			// 현재 데이터 인터페이스 체크

			if(oleDbConnection1.State == ConnectionState.Closed) {
                // The connection stays open through the second and third passes, and each early
                // return in the second pass closes it first.
                oleDbConnection1.Open();
			}
        
			for(int i = 1; i < dw_list.RowCount + 1; i++ ) {

				if(dw_list.GetItemString(i, "row_status") == "U" || dw_list.GetItemString(i, "row_status") == "I" ) {

					if(dw_list.GetItemString(i, "noteMemo") != "전년도 이월금") {

						// notedateshort must be exactly four characters with no space and must
						// parse as an integer.
						year = dw_list.GetItemString(i, "noteDateShort");

						if(year.Length != 4 ) {
							MessageBox.Show("[" + dw_list.GetItemString(i, "noteMemo") + "] " +
								"자료의 일자를 확인후 다시 저장을 해주십시오.\r\n\r\n" +

								"예1) 1 월 6 일 : 01/06\r\n" +
								"예2) 10 월 6 일 : 10/06\r\n" +
								"예3) 12 월 20 일 : 12/20", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							oleDbConnection1.Close();
							return;
						}

						if(year.IndexOf(" ") > -1 ) {

							MessageBox.Show("[" + dw_list.GetItemString(i, "noteMemo") + "] " +
								"자료의 일자를 확인후 다시 저장을 해주십시오.\r\n\r\n" +

								"예1) 1 월 6 일 : 01/06\r\n" +
								"예2) 10 월 6 일 : 10/06\r\n" +
								"예3) 12 월 20 일 : 12/20", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							oleDbConnection1.Close();
							return;
						}


						try {
							noteOrder = Convert.ToInt32(year);

						} catch(Exception ex) {
							string err = ex.Message;
							MessageBox.Show("[" + dw_list.GetItemString(i, "noteMemo") + "] " +
								"자료의 일자를 확인후 다시 저장을 해주십시오.\r\n\r\n" +

								"예1) 1 월 6 일 : 01/06\r\n" +
								"예2) 10 월 6 일 : 10/06\r\n" +
								"예3) 12 월 20 일 : 12/20", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							oleDbConnection1.Close();
							return;
						}


						// Example: noteDate "20110305" and short "0315" give "20110315", which is
						// written back and later split by the update branch.
						year = dw_list.GetItemString(i, "noteDate").Substring(0, 4) + year;
						dw_list.SetItemString(i, "noteDate", year);
						cnt++;

						if(Convert.ToInt32(year) <= Convert.ToInt32(is_closingDate)) {
							MessageBox.Show( i.ToString() + "번째 줄의 자료 날짜가 " + year + " 일로 마감된 날짜 이전으로 입력된 것이 확인되었습니다.\r\n\r\n해당 일자는 장부가 마감되었으니 날짜를 조정 후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							dw_list.SetRow(i);
							dw_list.ScrollToRow(i);
							dw_list.Focus();
							dw_list.SetColumn("notememo");
							oleDbConnection1.Close();
							return;
						}


						// Spaces are removed before the empty check; an updated row must keep a
						// proof number, while a new row gets one generated below.
						dw_list.SetItemString(i, "proofno", dw_list.GetItemString(i, "proofno").Replace(" ", ""));
						
						if(dw_list.GetItemString(i, "proofno").Trim().Length < 1 && dw_list.GetItemString(i, "row_status") != "I" ) {

							MessageBox.Show("증빙서 번호를 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							oleDbConnection1.Close();
							return;


						} else {
							
							// Counts other notes of the same noteid and data type that already use
							// this proof number; a failed query leaves cnt2 at -1.
							if(comboBoxMonth.SelectedIndex != 0) {

								sql = " select ";
								sql = sql + "\t\tcount(noteNo) ";
								sql = sql + "\tfrom ";
								sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
								sql = sql + "\twhere ";
								sql = sql + "\t\tproofno = ? ";
								sql = sql + "\t\tand datatype = ?";
								sql = sql + "\t\tand noteNo <> ?";
								sql = sql + "\t\tand noteid = ?";

								oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
								// OleDb binds "?" placeholders by position, not by name, so
								// parameters must be added in placeholder order.
								oleDbCommand1.Parameters.Add("proofno", dw_list.GetItemString(i, "proofno"));
								oleDbCommand1.Parameters.Add("datatype", dw_list.GetItemString(i, "datatype") ?? "");
								oleDbCommand1.Parameters.Add("noteNo", dw_list.GetItemDouble(i, "noteNo"));
								oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
								cnt2 = -1;
								try {
									cnt2 = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
								} catch(Exception ex) {
									string err = ex.Message;
									cnt2 = -1;
								}

								oleDbCommand1.Dispose();
							}
						}
					}
				}
			}

			// 수정된 내용이 없는 경우 메세지 처리
			if( cnt == 0 ) {

				// cnt is 0 when every changed row was a carry-over row or was deleted as blank.
				MessageBox.Show("내용이 정정된 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}


			// --------- 데이터 갱신 루틴 ----------- //
			
			for(int i = 1; i < dw_list.RowCount + 1; i++ ) {
				
				// Third pass: carry-over rows are never written.
				if(dw_list.GetItemString(i, "noteMemo") != "전년도 이월금") {

					if(dw_list.GetItemString(i, "row_status") == "I" ) {

						// 결의서 번호 생성

						sql = " select ";
						// max(noteNo) only seeds the sort order; it is not used as the new row's
						// note number.
						sql = sql + "\t\tmax(noteNo) ";
						sql = sql + " from ";
						sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
						sql = sql + "\twhere ";
						sql = sql + "\t\tnoteid = ?";
						
						oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
							
						try {
							maxProofNo = oleDbCommand1.ExecuteScalar().ToString();
						} catch(Exception ) {
							maxProofNo = "0";
						}
						
						oleDbCommand1.Dispose();

						// An empty max means no notes yet for this noteid, so noteOrder becomes (0
						// + 1) * 10 = 10; a max of 41 gives 420.
						if(maxProofNo == "") {
							maxProofNo = "0";
						}

						// 정렬순서 추가
						noteOrder = (Convert.ToInt32(maxProofNo) + 1) * 10;



						sql = " select ";
						sql = sql + "\t\tproofno ";
						sql = sql + "\tfrom ";
						sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
						sql = sql + "\twhere ";
						sql = sql + "\t\tdataType = ?";	
						sql = sql + "\t\tand noteDateYear = ?";
						sql = sql + "\t\tand noteid = ?";
						
						oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
						oleDbCommand1.Parameters.Add("dataType", dw_list.GetItemString(i, "dataType") ?? "");
						// year here is the full date left by the second pass, so only its year
						// part is used.
						oleDbCommand1.Parameters.Add("noteDateYear", year.Substring(0, 4));
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
						OleDbDataReader dr = oleDbCommand1.ExecuteReader();

						tempIntProofNo = 0;
						tempIntProofNo2 = 0;

						// Starting values when no proof numbers exist yet: "1" for income rows and
						// "0" for others.
						if( dw_list.GetItemString(i, "dataType") == "1" ) {
							proofNo = "1";
						} else {
							proofNo = "0";
						}


						// Keeps the largest proof number: a longer string wins outright, so "10"
						// beats "9"; at equal or shorter length the two are compared as integers,
						// and if either is not numeric, as strings, but only when lengths are
						// equal.
						while(dr.Read()) {

							proofNoMax = dr.GetString(0);
													
							if(proofNoMax.Length > proofNo.Length) {
								proofNo = proofNoMax;

							} else {

								try {

									tempIntProofNo = Convert.ToInt32(proofNoMax);
									tempIntProofNo2 = Convert.ToInt32(proofNo);
	
									if(tempIntProofNo > tempIntProofNo2) {
										proofNo = proofNoMax;
									}
								} catch(Exception ) {

									if(proofNoMax.Length == proofNo.Length && proofNoMax.CompareTo(proofNo) > 0) {
										proofNo = proofNoMax;
									}
								}
							}
						}

						dr.Close();
						oleDbCommand1.Dispose();
						

						// Only a dash after the first character counts. The number after it is
						// incremented, and a new prefix is built from the last two digits of the
						// current year and the zero-padded current month from the clock, not the
						// note's date: a largest of "xxxx-7" becomes that prefix plus "-8". If the
						// suffix is not numeric, the warning is shown and the previous
						// tempIntProofNo3 is incremented.
						if( proofNo.IndexOf("-") > 0 ) {

							lengthProofNo = proofNo.Length;
							indexProofNo = proofNo.IndexOf("-");		

							try {
								tempIntProofNo3 = Convert.ToInt32(proofNo.Substring(indexProofNo + 1, lengthProofNo - indexProofNo - 1));
							} catch(Exception ) {
								MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n" +
									"저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.",FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							tempIntProofNo3 = tempIntProofNo3 + 1;
							
							proofNo = DateTime.Now.Date.Year.ToString().Substring(2, 2);
							if(DateTime.Now.Date.Month < 10 ) {
								proofNo = proofNo + '0' + DateTime.Now.Date.Month.ToString() + '-' + tempIntProofNo3.ToString();
							} else {
								proofNo = proofNo + DateTime.Now.Date.Month.ToString() + '-' + tempIntProofNo3.ToString();
							}

						} else {
							// A plain number is simply incremented. If the largest number has no
							// dash and is not numeric, the warning is shown and tempIntProofNo3
							// keeps its previous value, as in the dash case.
							try {
								tempIntProofNo3 = Convert.ToInt32(proofNo);
							} catch(Exception ) {
								MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n" +
									"저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.",FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
							// Example: "15" becomes "16"; with no rows, income rows go from "1" to
							// "2" and others from "0" to "1".
							tempIntProofNo3 = tempIntProofNo3 + 1;
							proofNo = tempIntProofNo3.ToString();
						}

						sql = " insert ";
						sql = sql + "\tinto noteData" + FormZalveNixMain.is_postfix + " ";
						sql = sql + "\t\t(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
						sql = sql + "\tvalues ";
						sql = sql + "\t\t(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

						oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);

						// The year comes from notedate, and the month and day from the two halves
						// of notedateshort.
						oleDbCommand1.Parameters.Add("noteDateYear", dw_list.GetItemString(i, "notedate").Substring(0, 4));
						oleDbCommand1.Parameters.Add("noteDateMonth", dw_list.GetItemString(i, "notedateshort").Substring(0, 2));
						oleDbCommand1.Parameters.Add("noteDateDay", dw_list.GetItemString(i, "notedateshort").Substring(2, 2));
						oleDbCommand1.Parameters.Add("noteMemo", addSpaceInText(dw_list.GetItemString(i, "noteMemo").Trim()));
						oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i, "scode"));
						oleDbCommand1.Parameters.Add("proofNo", proofNo);

						// The amount is income or output by data type; Convert.ToInt32 on a double
						// rounds to the nearest integer, ties to even. A negative amount is stored
						// as its absolute value with minus "Y" and the return label, so output
						// -5000 becomes noteMoney 5000.
						minusYn = "N";

						if( dw_list.GetItemString(i, "dataType") == "1" ) {
							noteMoney = Convert.ToInt32(dw_list.GetItemDouble(i, "income"));
							
							noteMemo = "수입 결의서";
						} else {
							noteMoney = Convert.ToInt32(dw_list.GetItemDouble(i, "output"));
							
							noteMemo = "지출 결의서";
						}

						if(noteMoney < 0 ) {
							noteMoney = -noteMoney;
							minusYn = "Y";

							noteMemo = "반납 결의서";
						}

						oleDbCommand1.Parameters.Add("noteMoney", noteMoney);
						oleDbCommand1.Parameters.Add("minus", minusYn);
						oleDbCommand1.Parameters.Add("dataType", dw_list.GetItemString(i, "datatype"));
						// The label text goes into the printDate column, and noteType is the data
						// type as an integer.
						oleDbCommand1.Parameters.Add("printDate", noteMemo);
					
						// 표 순서
						oleDbCommand1.Parameters.Add("noteType", Convert.ToInt32(dw_list.GetItemString(i, "datatype")));
						oleDbCommand1.Parameters.Add("readyBudget", "N");
						oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
						oleDbCommand1.Parameters.Add("noteOrder", noteOrder.ToString());

						// A failed insert only shows its message, and the loop goes on with the
						// next row.
						try {
							oleDbCommand1.CommandType = CommandType.Text;
							oleDbCommand1.ExecuteNonQuery();
						} catch(Exception ex) {
							MessageBox.Show(ex.Message);
						}

						oleDbCommand1.Dispose();

					// 내용 수정
					} else if( dw_list.GetItemString(i, "row_status") == "U" ) {
					
						
						// Update branch: the amount sign decides the statement shape below.
						if( dw_list.GetItemString(i, "dataType") == "1" ) {
							noteMoney = Convert.ToInt32(dw_list.GetItemDouble(i, "income"));
						} else {
							noteMoney = Convert.ToInt32(dw_list.GetItemDouble(i, "output"));
						}

						// The statement text depends on two conditions, and the parameters are
						// added under the same conditions so positions match: noteMemo only when
						// the memo differs from notememo_o, and minus plus a fixed printDate only
						// when the amount is negative.
						sql = " update ";
						sql = sql + "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
						sql = sql + "\tset ";
						sql = sql + "\t\tnoteDateYear = ?, ";
						sql = sql + "\t\tnoteDateMonth = ?, ";
						sql = sql + "\t\tnoteDateDay = ?, ";
						
						// 적요가 수정된 경우에만 갱신해준다
						if(dw_list.GetItemString(i, "notememo_o").Trim() != dw_list.GetItemString(i, "notememo").Trim()) {						
							sql = sql + "\t\tnoteMemo = ?, ";
						}

						sql = sql + "\t\tsCode = ?, ";
						sql = sql + "\t\tproofNo = ?, "; 
						

						if( noteMoney < 0 ) {	// 반납기간의 경우
							sql = sql + "\t\tnoteMoney = ?, ";
							sql = sql + "\t\tminus = ?, ";
							sql = sql + "\t\tprintDate = '반납 결의서' ";
						} else {
							sql = sql + "\t\tnoteMoney = ? ";
						}
						sql = sql + "\twhere ";
						sql = sql + "\t\tnoteNo = ?";
						sql = sql + "\t\tand noteid = ? ";

						try {
							oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);

							// The YYYYMMDD written back in the second pass is split into 4, 2 and
							// 2 characters.
							year = dw_list.GetItemString(i, "noteDate");
							oleDbCommand1.Parameters.Add("noteDateYear", year.Substring(0, 4));
							oleDbCommand1.Parameters.Add("noteDateMonth", year.Substring(4, 2));
							oleDbCommand1.Parameters.Add("noteDateDay", year.Substring(6, 2));

							// 적요가 수정된 경우에만 갱신해준다
							if(dw_list.GetItemString(i, "notememo_o").Trim() != dw_list.GetItemString(i, "notememo").Trim()) {						
								oleDbCommand1.Parameters.Add("noteMemo", addSpaceInText(dw_list.GetItemString(i, "notememo").Trim()));
							}

							oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i, "scode"));
							
							oleDbCommand1.Parameters.Add("proofNo", dw_list.GetItemString(i, "proofno"));

							if( noteMoney < 0 ) {	// 반납기간의 경우
								oleDbCommand1.Parameters.Add("noteMoney", -noteMoney);
								oleDbCommand1.Parameters.Add("minus", "Y");
							} else {
								oleDbCommand1.Parameters.Add("noteMoney", noteMoney);
							}
							oleDbCommand1.Parameters.Add("noteNo", dw_list.GetItemDouble(i, "noteno"));
							oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

							oleDbCommand1.ExecuteNonQuery();

						} catch(Exception ex) {
							string err = ex.Message;

							MessageBox.Show(ex.Message);
						}
						oleDbCommand1.Dispose();
					}
				}
			}
			
			oleDbConnection1.Close();
			
			// After the reload the saved row index can be past the end, for example after blank
			// rows were deleted, so the last row is selected instead.
			readDw();

			if(ii_row <= dw_list.RowCount) {
				dw_list.SetRow(ii_row);
				dw_list.ScrollToRow(ii_row);
				dw_list.Focus();
				dw_list.SetColumn("notememo");

			} else {
				dw_list.SetRow(dw_list.RowCount);
				dw_list.ScrollToRow(dw_list.RowCount);
				dw_list.Focus();
				dw_list.SetColumn("notememo");
			}
			// The form must be an MDI child of FormZalveNixMain for the cast after this message to
			// succeed.
			MessageBox.Show("정정된 내용을 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			// 재정정보관리광장 갱신
			((FormZalveNixMain) this.MdiParent).reloadGovAdd();
		}
	}
}
