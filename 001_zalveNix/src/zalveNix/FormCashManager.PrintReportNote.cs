/*
 * Prints cash-book vouchers for the rows ticked in dw_list, either merged per day or one per row.
 * In grouped mode, checked rows are copied into dw_listCopy, filtered and sorted. Consecutive rows
 * with the same notedate and scode are then merged into one dw_group row, with summed amounts and
 * concatenated proof numbers and memos. Each resulting row is then sent to a FormPrint configured
 * for income, expense, carry-over or return layouts, and clicked automatically one second apart.
 * In ungrouped mode each checked dw_list row is printed by its noteNo, and its printDate is
 * stamped in the database with today's date.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;	// ADO.NET 관련 참조

namespace zalveNix
{
	public partial class FormCashManager : System.Windows.Forms.Form
	{
		#region public -	'결의서 출력'
		/// <summary>
		/// 결의서 출력 : 표시가 되어 있는 내용을 출력한다.
		/// </summary>
		public void batchPrintReportNote(bool ab_orderDesc, bool ab_group, bool ab_isEnterToSpace, bool ab_outputWithConsult)
		{
			//체크된 결의서가 존재하는지 체크
			int i=0;
			// Counts checked rows into i. i is reset to 0 before both print loops, so this count
			// does not reach them.
			for(int i_C = 1; i_C < dw_list.RowCount + 1; i_C++)
			{
				if(dw_list.GetItemString(i_C, "chk") == "Y")
					i++;
			}

			String sql = "";
			// Today's date as yyyy/MM/dd with zero-padded month and day; a month of 3 gives "/03"
			// and a day of 12 gives "/12". This is the value written to printDate in the ungrouped
			// branch.
			String idt_date;
			idt_date = DateTime.Now.Year.ToString();
			if(DateTime.Now.Month < 10) 
				idt_date +=  "/0" + DateTime.Now.Month.ToString();
			else
				idt_date +=  "/" + DateTime.Now.Month.ToString();
			
			if(DateTime.Now.Day < 10) 
				idt_date +=  "/0" + DateTime.Now.Day.ToString();
			else
				idt_date +=  "/" + DateTime.Now.Day.ToString();

			// Passed to FormPrint.setCheck as its print and confirm flags for every voucher.
			bool ibl_print = false;
			bool ibl_check = true;

			bool il_group = ab_group;
			// In the merge loop this holds the dw_group row currently being extended. In the print
			// loop it is reused as the row being printed.
			int groupIndex = 0;
			long lv_amountMoney = 0;
			String is_amountMoney = "";
			String is_memo = "";

			//체크된 내용만 dw 에 넣어서 dw_listCopy 에 저장한다.
			if(il_group)
			{
				// Starts from an empty copy so rows from an earlier run cannot leak into this
				// batch.
				dw_listCopy.Reset();
				dw_list.RowsCopy(1, dw_list.RowCount, Sybase.DataWindow.DataBuffer.Primary, dw_listCopy, 1, Sybase.DataWindow.DataBuffer.Primary);
				// Row 1 is dropped unless its memo contains the carry-over text, so only a
				// carry-over first row survives into the copy. Row 1 is read only when the copy
				// has at least one row.
				if(dw_listCopy.RowCount > 0 && dw_listCopy.GetItemString(1, "noteMemo").IndexOf("전년도 이월금") < 0)
					dw_listCopy.DeleteRow(1);


				//선택된 것만 남긴다. remove
				if(dw_listCopy.RowCount == 0)
				{
					// Nothing survived the first-row removal, so the user is told to tick the
					// select column and no printing occurs.
					MessageBox.Show("아래의 현금 출납부 목록에서 출력하실 결의서의 [선택] 란을 체크해주십시오", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// Deleting shifts the following rows up by one, so i_C is stepped back to
				// re-examine the row that moved into the deleted slot.
				for(int i_C = 1; i_C < dw_listCopy.RowCount + 1; i_C++)
				{
					if(dw_listCopy.GetItemString(i_C, "chk") != "Y")
					{	
						dw_listCopy.DeleteRow(i_C);
						i_C--;
					}
				}
				// Checked again after filtering: rows existed but none were ticked.
				if(dw_listCopy.RowCount == 0)
				{
					MessageBox.Show("아래의 현금 출납부 목록에서 출력하실 결의서의 [선택] 란을 체크해주십시오", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				//sort 한다.
				dw_listCopy.SetSort("notedate a, scode a, noteorder a");
				dw_listCopy.Sort();

				//하루치는 하나로 통합을 처리한다.
				String lv_dateCheckdateStr = "";
				// Start values that a first real row will normally not match, so the first regular
				// row opens a new group.
				String lv_scodeCheckStr = "-999";
				// dw_group is rebuilt from scratch on every call; InsertRow(0) below appends each
				// new group at the end.
				dw_group.Reset();
				for(int i_C = 1; i_C < dw_listCopy.RowCount + 1; i_C++)
				{

					// 반납인 경우는 합치지 않는다.
					if(dw_listCopy.GetItemDouble(i_C, "realoutput") < 0 || dw_listCopy.GetItemDouble(i_C, "realincome") < 0)
					{
						// Return rows (a negative real amount) each get their own dw_group row and
						// are never merged. They leave the group key untouched, so a following
						// regular row with the previous key still merges into the earlier group at
						// groupIndex.
						int row = 0;
						row = dw_group.InsertRow(0);

						dw_group.SetItemString(row, "notedate", dw_listCopy.GetItemString(i_C, "notedate"));
						dw_group.SetItemString(row, "notedateshort", dw_listCopy.GetItemString(i_C, "notedateshort"));
						dw_group.SetItemString(row, "notememo", dw_listCopy.GetItemString(i_C, "notememo"));
						dw_group.SetItemString(row, "reportmemo", dw_listCopy.GetItemString(i_C, "reportmemo"));
						dw_group.SetItemString(row, "scode", dw_listCopy.GetItemString(i_C, "scode"));
						dw_group.SetItemString(row, "scodetext", dw_listCopy.GetItemString(i_C, "scodetext"));
						dw_group.SetItemString(row, "proofno", dw_listCopy.GetItemString(i_C, "proofno"));
						dw_group.SetItemString(row, "printdate", dw_listCopy.GetItemString(i_C, "printdate"));
						dw_group.SetItemString(row, "dataType", dw_listCopy.GetItemString(i_C, "dataType"));
					
						// dataType "2" is an expense and fills output and realoutput; anything
						// else fills the income columns.
						if(dw_listCopy.GetItemString(i_C, "dataType") == "2")
						{
							dw_group.SetItemDouble(row, "output", dw_listCopy.GetItemDouble(i_C, "output"));
							dw_group.SetItemDouble(row, "realoutput", dw_listCopy.GetItemDouble(i_C, "realoutput"));
						}
						else
						{
							dw_group.SetItemDouble(row, "income", dw_listCopy.GetItemDouble(i_C, "income"));
							dw_group.SetItemDouble(row, "realincome", dw_listCopy.GetItemDouble(i_C, "realincome"));
						}
					}
					else 
					{
						// A new group starts when scode is null or when the date or scode differs
						// from the last group's key. A null scode therefore never merges with
						// neighbours.
						if(dw_listCopy.IsItemNull(i_C, "scode") || lv_dateCheckdateStr != dw_listCopy.GetItemString(i_C, "notedate") || lv_scodeCheckStr != dw_listCopy.GetItemString(i_C, "scode"))
						{	
							// Each group column is copied only when the source is non-null,
							// leaving the new row's null in place otherwise.
							groupIndex = dw_group.InsertRow(0);

							if(!dw_listCopy.IsItemNull(i_C, "notedate"))
								dw_group.SetItemString(groupIndex, "notedate", dw_listCopy.GetItemString(i_C, "notedate"));
							if(!dw_listCopy.IsItemNull(i_C, "notedateshort"))
								dw_group.SetItemString(groupIndex, "notedateshort", dw_listCopy.GetItemString(i_C, "notedateshort"));
							if(!dw_listCopy.IsItemNull(i_C, "scode"))
								dw_group.SetItemString(groupIndex, "scode", dw_listCopy.GetItemString(i_C, "scode"));
							if(!dw_listCopy.IsItemNull(i_C, "scodetext"))
								dw_group.SetItemString(groupIndex, "scodetext", dw_listCopy.GetItemString(i_C, "scodetext"));
							if(!dw_listCopy.IsItemNull(i_C, "proofno"))
								dw_group.SetItemString(groupIndex, "proofno", dw_listCopy.GetItemString(i_C, "proofno"));
							if(!dw_listCopy.IsItemNull(i_C, "printdate"))
								dw_group.SetItemString(groupIndex, "printdate", dw_listCopy.GetItemString(i_C, "printdate"));
							if(!dw_listCopy.IsItemNull(i_C, "dataType"))
								dw_group.SetItemString(groupIndex, "dataType", dw_listCopy.GetItemString(i_C, "dataType"));
					
							if(dw_listCopy.GetItemString(i_C, "dataType") == "2")
							{
								// 지출인 경우 진행
								lv_amountMoney = Convert.ToInt32(dw_listCopy.GetItemDouble(i_C, "output")); 
								dw_group.SetItemDouble(groupIndex, "output", lv_amountMoney);

								// The "n" format gives grouped digits with two decimals, and the
								// last three characters are cut off. For example, 1234567 becomes
								// "1,234,567.00" and then "1,234,567" under a culture that uses
								// two decimals.
								is_amountMoney = lv_amountMoney.ToString("n");
								is_amountMoney = is_amountMoney.Substring(0, is_amountMoney.Length - 3);

								//ab_isEnterToSpace에 따라서 \r\n를 그대로 출력하는 지의 유무를 결정한다.
								if(ab_isEnterToSpace)
								{
									// The memo line reads "[proofno] memo (amount)". With
									// ab_isEnterToSpace, embedded CRLFs become spaces so each
									// voucher stays on one line. reportmemo falls back to notememo
									// when reportmemo is blank.
									dw_group.SetItemString(groupIndex, "notememo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "notememo").Replace("\r\n", " ") + " ("+is_amountMoney+")");
									if(dw_listCopy.GetItemString(i_C, "reportmemo").Trim() == "")
									{
										dw_group.SetItemString(groupIndex, "reportmemo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "notememo").Replace("\r\n", " ") + " ("+is_amountMoney+")");
									}
									else
									{
										dw_group.SetItemString(groupIndex, "reportmemo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "reportmemo").Replace("\r\n", " ") + " ("+is_amountMoney+")");
									}
								}
								else
								{
									dw_group.SetItemString(groupIndex, "notememo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "notememo") + " ("+is_amountMoney+")");
									if(dw_listCopy.GetItemString(i_C, "reportmemo").Trim() == "")
									{
										dw_group.SetItemString(groupIndex, "reportmemo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "notememo") + " ("+is_amountMoney+")");
									}
									else
									{
										dw_group.SetItemString(groupIndex, "reportmemo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "reportmemo") + " ("+is_amountMoney+")");
									}
								}
							}
							else
							{
								// 수입 결의서인 경우
								lv_amountMoney = Convert.ToInt32(dw_listCopy.GetItemDouble(i_C, "income"));
								// Unlike the expense branch, income stores the unrounded double,
								// while only the memo text uses the rounded amount.
								dw_group.SetItemDouble(groupIndex, "income", dw_listCopy.GetItemDouble(i_C, "income"));

								is_amountMoney = lv_amountMoney.ToString("n");
								is_amountMoney = is_amountMoney.Substring(0, is_amountMoney.Length - 3);

								//ab_isEnterToSpace에 따라서 \r\n를 그대로 출력하는 지의 유무를 결정한다.
								if(ab_isEnterToSpace)
								{
									// Income entries append a CRLF and the text from
									// getIncomeDetailMemo for this row's noteNo, formatted from
									// the double.
									dw_group.SetItemString(groupIndex, "notememo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "notememo").Replace("\r\n", " ") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									if(dw_listCopy.GetItemString(i_C, "reportmemo").Trim() == "")
									{
										dw_group.SetItemString(groupIndex, "reportmemo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "notememo").Replace("\r\n", " ") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									}
									else
									{
										dw_group.SetItemString(groupIndex, "reportmemo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "reportmemo").Replace("\r\n", " ") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									}
								}
								else
								{
									dw_group.SetItemString(groupIndex, "notememo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "notememo") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									if(dw_listCopy.GetItemString(i_C, "reportmemo").Trim() == "")
									{
										dw_group.SetItemString(groupIndex, "reportmemo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "notememo") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									}
									else
									{
										dw_group.SetItemString(groupIndex, "reportmemo", "["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+dw_listCopy.GetItemString(i_C, "reportmemo") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									}
								}
							}
							// The current row becomes the group key. A null date or scode is
							// stored as "0", so the next row is compared against that text.
							if(!dw_listCopy.IsItemNull(i_C, "notedate"))
								lv_dateCheckdateStr = dw_listCopy.GetItemString(i_C, "notedate");
							else
								lv_dateCheckdateStr = "0";

							if(!dw_listCopy.IsItemNull(i_C, "scode"))
								lv_scodeCheckStr = dw_listCopy.GetItemString(i_C, "scode");
							else
								lv_scodeCheckStr = "0";
						}
						else
						{
							// Proof numbers are joined with single spaces. The print loop counts
							// these spaces to pick an expense layout.
							dw_group.SetItemString(groupIndex, "proofno", dw_group.GetItemString(groupIndex, "proofno") + " " + dw_listCopy.GetItemString(i_C, "proofno"));

							if(dw_listCopy.GetItemString(i_C, "dataType") == "2")
							{
								lv_amountMoney = Convert.ToInt32(dw_listCopy.GetItemDouble(i_C, "output"));
								// Adds this row's unrounded output to the group's running total.
								// The memo still shows this row's own rounded amount.
								dw_group.SetItemDouble(groupIndex, "output", dw_group.GetItemDouble(groupIndex, "output") + dw_listCopy.GetItemDouble(i_C, "output"));
								
								is_amountMoney = lv_amountMoney.ToString("n");
								is_amountMoney = is_amountMoney.Substring(0, is_amountMoney.Length - 3);

								//ab_isEnterToSpace에 따라서 \r\n를 그대로 출력하는 지의 유무를 결정한다.
								if(ab_isEnterToSpace)
								{
									// Each merged voucher is appended to the group memo on a new
									// CRLF-separated line, in the same "[proofno] memo (amount)"
									// form as the first.
									dw_group.SetItemString(groupIndex, "notememo", dw_group.GetItemString(groupIndex, "notememo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "notememo").Replace("\r\n", " ") + " ("+is_amountMoney+")");
									if(dw_listCopy.GetItemString(i_C, "reportmemo").Trim() == "")
									{
										dw_group.SetItemString(groupIndex, "reportmemo", dw_group.GetItemString(groupIndex, "reportmemo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "notememo").Replace("\r\n", " ") + " ("+is_amountMoney+")");
									}
									else
									{
										dw_group.SetItemString(groupIndex, "reportmemo", dw_group.GetItemString(groupIndex, "reportmemo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "reportmemo").Replace("\r\n", " ") + " ("+is_amountMoney+")");
									}
								}
								else
								{
									dw_group.SetItemString(groupIndex, "notememo", dw_group.GetItemString(groupIndex, "notememo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "notememo") + " ("+is_amountMoney+")");
									if(dw_listCopy.GetItemString(i_C, "reportmemo").Trim() == "")
									{
										dw_group.SetItemString(groupIndex, "reportmemo", dw_group.GetItemString(groupIndex, "reportmemo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "notememo") + " ("+is_amountMoney+")");
									}
									else
									{
										dw_group.SetItemString(groupIndex, "reportmemo", dw_group.GetItemString(groupIndex, "reportmemo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "reportmemo") + " ("+is_amountMoney+")");
									}
								}
							}
							else
							{
								lv_amountMoney = Convert.ToInt32(dw_listCopy.GetItemDouble(i_C, "income"));
								// Income totals accumulate the same way; each appended income line
								// also carries its own detail memo.
								dw_group.SetItemDouble(groupIndex, "income", dw_group.GetItemDouble(groupIndex, "income") + dw_listCopy.GetItemDouble(i_C, "income"));

								is_amountMoney = lv_amountMoney.ToString("n");
								is_amountMoney = is_amountMoney.Substring(0, is_amountMoney.Length - 3);

								//ab_isEnterToSpace에 따라서 \r\n를 그대로 출력하는 지의 유무를 결정한다.
								if(ab_isEnterToSpace)
								{
									// With ab_isEnterToSpace, CRLFs inside the row memo become
									// spaces, but the CRLF separators between vouchers and before
									// the detail memo are kept.
									dw_group.SetItemString(groupIndex, "notememo", dw_group.GetItemString(groupIndex, "notememo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "notememo").Replace("\r\n", " ") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									if(dw_listCopy.GetItemString(i_C, "reportmemo").Trim() == "")
									{
										dw_group.SetItemString(groupIndex, "reportmemo", dw_group.GetItemString(groupIndex, "reportmemo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "notememo").Replace("\r\n", " ") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									}
									else
									{
										dw_group.SetItemString(groupIndex, "reportmemo", dw_group.GetItemString(groupIndex, "reportmemo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "reportmemo").Replace("\r\n", " ") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									}
								}
								else
								{
									dw_group.SetItemString(groupIndex, "notememo", dw_group.GetItemString(groupIndex, "notememo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "notememo") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									if(dw_listCopy.GetItemString(i_C, "reportmemo").Trim() == "")
									{
										dw_group.SetItemString(groupIndex, "reportmemo", dw_group.GetItemString(groupIndex, "reportmemo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "notememo") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									}
									else
									{
										dw_group.SetItemString(groupIndex, "reportmemo", dw_group.GetItemString(groupIndex, "reportmemo") + "\r\n["+dw_listCopy.GetItemString(i_C, "proofno")+"] "+ dw_listCopy.GetItemString(i_C, "reportmemo") + " ("+is_amountMoney+")\r\n"+this.getIncomeDetailMemo(dw_listCopy.GetItemDouble(i_C, "noteNo").ToString()));
									}
								}
							}
						}
					}
				}
			}

			//출력 전에 db 연결을 연다
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			if(il_group)
			{
				// A placeholder form. Each row replaces it below; a row matching none of the
				// branches would print with the previous row's form.
				FormPrint print = new FormPrint();//초기화
								

				// 역순이라면...
				int lv_printRowStart = 1;
				// Prints ascend from row 1 by default. ab_orderDesc starts at the last row and
				// steps by -1, while i still counts 1..RowCount.
				int lv_printRowEnd = dw_group.RowCount;
				int lv_printRowStep = 1;

				lv_amountMoney = 0;

				i=0;
				if(ab_orderDesc)
				{
					lv_printRowStart = lv_printRowEnd;
					lv_printRowEnd = 1;
					lv_printRowStep = -1;
				}
				groupIndex = lv_printRowStart;

				int lv_groupLength = dw_group.RowCount;
				// The total page count passed to setPrintPage is one less when the first printed
				// row is income and the month combo index is above 1.
				if(dw_group.GetItemString(groupIndex, "dataType") == "1" && comboBoxMonth.SelectedIndex > 1)
					lv_groupLength -= 1;

				// i counts the rows printed and stops after exactly RowCount iterations;
				// groupIndex walks the rows in the chosen direction.
				while(true)
				{
					i++;
					if(i == dw_group.RowCount + 1)
						break;

					// 출력날짜 체크
					String rvPrintdate = dw_group.GetItemString(groupIndex, "printdate");

					// 이월금 액수 결의서 출력시 체크
					if(dw_group.GetItemString(groupIndex, "notememo").IndexOf("전년도 이월금") > -1) // 전년도 이월금인 경우
					{
						//수입인 경우
						int lv_year = comboBoxYear.SelectedIndex + 2005;
						// A carry-over row prints with a key built from the year (combo index plus
						// 2005) and the integer income amount, instead of from row fields.
						int lv_realMoney = Convert.ToInt32(dw_group.GetItemDouble(groupIndex, "income"));
						print = new FormPrint("수입", "dw_printIncome", "전년도이월금"+lv_year.ToString()+lv_realMoney.ToString(), "수입 결의서 출력");
					}
					else
					{
						// 지출 함수 실행
						if(dw_group.GetItemString(groupIndex, "dataType") == "2")
						{
							//내용이 들어가는 라인을 조사한다.
							int proofMemoLine = 0;
							// Counts spaces in proofno, that is, the number of merged vouchers
							// minus one. Each IndexOf result becomes the next start after i_C++,
							// and the loop stops when no space is found. For example, "A B C"
							// gives 2.
							for(int i_C = 0; i_C > -1; i_C++)
							{
								i_C = dw_group.GetItemString(groupIndex, "proofno").IndexOf(" ", i_C);
								if(i_C < 0) break;
								proofMemoLine++;
							}

							// Prints reportmemo when it has any non-blank text, otherwise
							// notememo.
							is_memo = dw_group.GetItemString(groupIndex, "notememo");
							if(dw_group.GetItemString(groupIndex, "reportmemo").Trim() != "")
								is_memo = dw_group.GetItemString(groupIndex, "reportmemo");

							// The consult layout takes precedence. Otherwise more than 8 spaces
							// (nine or more merged vouchers) selects the dw_printOutput_2 layout.
							if(ab_outputWithConsult)
							{
								print = new FormPrint("지출", "dw_printOutput_pum", "지출 결의서 출력", dw_group.GetItemString(groupIndex, "notedate"), is_memo, dw_group.GetItemDouble(groupIndex, "output"), dw_group.GetItemString(groupIndex, "proofno"), dw_group.GetItemString(groupIndex, "scode"));							
							}
							else if(proofMemoLine > 8)
							{
								print = new FormPrint("지출", "dw_printOutput_2", "지출 결의서 출력", dw_group.GetItemString(groupIndex, "notedate"), is_memo, dw_group.GetItemDouble(groupIndex, "output"), dw_group.GetItemString(groupIndex, "proofno"), dw_group.GetItemString(groupIndex, "scode"));
							}
							else
							{
								print = new FormPrint("지출", "dw_printOutput", "지출 결의서 출력", dw_group.GetItemString(groupIndex, "notedate"), is_memo, dw_group.GetItemDouble(groupIndex, "output"), dw_group.GetItemString(groupIndex, "proofno"), dw_group.GetItemString(groupIndex, "scode"));
							}
						}
						else if(dw_group.GetItemString(groupIndex, "dataType") == "1")
						{
							//수입인 경우
							is_memo = dw_group.GetItemString(groupIndex, "notememo");
							if(dw_group.GetItemString(groupIndex, "reportmemo").Trim() != "")
								is_memo = dw_group.GetItemString(groupIndex, "reportmemo");

							print = new FormPrint("수입", "dw_printIncome", "수입 결의서 출력", dw_group.GetItemString(groupIndex, "notedate"), is_memo, dw_group.GetItemDouble(groupIndex, "income"), dw_group.GetItemString(groupIndex, "proofno"), dw_group.GetItemString(groupIndex, "scode"));
						}
						// 반납도 출력...
						if(rvPrintdate == "반납 결의서" || dw_group.GetItemDouble(groupIndex, "realoutput") < 0 || dw_group.GetItemDouble(groupIndex, "realincome") < 0)
						{
							is_memo = dw_group.GetItemString(groupIndex, "notememo");
							if(dw_group.GetItemString(groupIndex, "reportmemo").Trim() != "")
								is_memo = dw_group.GetItemString(groupIndex, "reportmemo");

							if(dw_group.GetItemString(groupIndex, "dataType") == "1")
								print = new FormPrint("수입반납", "dw_printIncomeReject", "반납 결의서 출력", dw_group.GetItemString(groupIndex, "notedate"), is_memo, dw_group.GetItemDouble(groupIndex, "income"), dw_group.GetItemString(groupIndex, "proofno"), dw_group.GetItemString(groupIndex, "scode"));
							else
								print = new FormPrint("지출반납", "dw_printOutputReject", "반납 결의서 출력", dw_group.GetItemString(groupIndex, "notedate"), is_memo, dw_group.GetItemDouble(groupIndex, "output"), dw_group.GetItemString(groupIndex, "proofno"), dw_group.GetItemString(groupIndex, "scode"));
						}
					}

					// Passes the running position i and the computed total to the form before
					// printing.
					print.setPrintPage(i, lv_groupLength);
					try					
					{
						// ib_auto, setCheck and the synthetic button1_Click drive the print form
						// without user interaction. The one-second sleep spaces the jobs apart.
						print.ib_auto = true;
						print.setCheck(ibl_print, ibl_check);//1-출력 2-확인 y/n

						//출력
						print.button1_Click(this, null);
						System.Threading.Thread.Sleep(1000);
					}
					catch (Exception exc)							
					{	
						// A failed voucher is reported and the loop moves on to the next row.
						MessageBox.Show(exc.Message);
					}
					groupIndex = groupIndex+lv_printRowStep;
				}
			}
			else
			{
				FormPrint print = new FormPrint();//초기화
								

				// 역순이라면...
				int lv_printRowStart = 1;
				// The ungrouped branch walks dw_list directly and skips unchecked rows, but i and
				// the stop test still count every row.
				int lv_printRowEnd = dw_list.RowCount;
				int lv_printRowStep = 1;

				i=0;
				if(ab_orderDesc)
				{
					lv_printRowStart = lv_printRowEnd;
					lv_printRowEnd = 1;
					lv_printRowStep = -1;
				}
				groupIndex = lv_printRowStart;

				// The total page count here is taken from dw_group's row count, not from dw_list.
				int lv_groupLength = dw_group.RowCount;
				if(dw_list.GetItemString(groupIndex, "dataType") == "1" && comboBoxMonth.SelectedIndex > 1)
					lv_groupLength -= 1;

				while(true)
				{
					i++;
					if(i == dw_list.RowCount + 1)
						break;
					// 출력날짜 체크
					String rvPrintdate = dw_list.GetItemString(groupIndex, "printdate");

					//선택된 자료만 출력에 추가
					if(dw_list.GetItemString(groupIndex, "chk") == "Y")
					{
						// 이월금 액수 결의서 출력시 체크
						if(dw_list.GetItemString(groupIndex, "notememo") == "전년도 이월금") // 전년도 이월금인 경우
						{
							//수입인 경우
							int lv_year = comboBoxYear.SelectedIndex + 2005;
							// Unlike the grouped branch, the carry-over match here needs notememo
							// to equal the text exactly, and the amount comes from realincome.
							int lv_realMoney = Convert.ToInt32(dw_list.GetItemDouble(groupIndex, "realincome"));
							print = new FormPrint("수입", "dw_printIncome", "전년도이월금"+lv_year.ToString()+lv_realMoney.ToString(), "수입 결의서 출력");
						}
						else
						{
							// 지출 함수 실행
							if(dw_list.GetItemString(groupIndex, "dataType") == "2")
							{
								if(ab_outputWithConsult)
								{
									// Ungrouped prints pass only the noteNo as a string; the form
									// loads the voucher itself.
									print = new FormPrint("지출", "dw_printOutput_pum", dw_list.GetItemDouble(groupIndex, "noteNo").ToString(), "지출 결의서 출력");
								}
								else
								{
									print = new FormPrint("지출", "dw_printOutput", dw_list.GetItemDouble(groupIndex, "noteNo").ToString(), "지출 결의서 출력");
								}
							}
							else if(dw_list.GetItemString(groupIndex, "dataType") == "1")
							{
								//수입인 경우
								print = new FormPrint("수입", "dw_printIncome", dw_list.GetItemDouble(groupIndex, "noteNo").ToString(), "수입 결의서 출력");
							}
							// 반납도 출력...
							if(rvPrintdate == "반납 결의서" || dw_list.GetItemDouble(groupIndex, "realoutput") < 0 || dw_list.GetItemDouble(groupIndex, "realincome") < 0)
							{
								// The numeric noteType is turned into text, and a leading "1"
								// selects the income-return layout.
								if(dw_list.GetItemDouble(groupIndex, "noteType").ToString().StartsWith("1"))
								{
									print = new FormPrint("수입반납", "dw_printIncomeReject", dw_list.GetItemDouble(groupIndex, "noteNo").ToString(), "반납 결의서 출력");
								}
								else
								{
									print = new FormPrint("지출반납", "dw_printOutputReject", dw_list.GetItemDouble(groupIndex, "noteNo").ToString(), "반납 결의서 출력");
								}
							}
						}

						// The CRLF-to-space choice is handed to the form, since no memo text is
						// built here.
						print.setEnterToSpace(ab_isEnterToSpace);
						print.setPrintPage(i, lv_groupLength);
						// Any print exception is swallowed here, and the printDate update below
						// still runs for this row.
						try					
						{
							print.ib_auto = true;
							print.setCheck(ibl_print, ibl_check);//1-출력 2-확인 y/n

							//출력
							print.button1_Click(this, null);
							System.Threading.Thread.Sleep(1000);
						}
						catch (Exception)							
						{	
						}
						//print 테이블에 출력일자를 박는다
						sql = " update ";
						// The table name is the base name plus FormZalveNixMain.is_postfix. Values
						// go in as OleDb positional "?" markers, which bind in the order the
						// parameters are added, not by the names given.
						sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
						sql +=	"	set ";
						sql += "		printDate = ? ";
						sql +=	"	where ";
						sql += "		noteNo = ?";
						sql += "		and noteid = ?";
						
						// A new command is created and disposed for each printed row, all on the
						// connection opened before the branch.
						oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
						oleDbCommand1.Parameters.AddWithValue("@printDate", idt_date);
						// Matches the row by its noteno and by a noteid equal to
						// FormZalveNixMain.is_password.
						oleDbCommand1.Parameters.AddWithValue("@noteNo", dw_list.GetItemDouble(groupIndex, "noteno"));
						oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();
					}
					groupIndex = groupIndex+lv_printRowStep;
				}

				oleDbConnection1.Close();
			}         
			// After printing, the data-type combo box goes back to its first entry.
			comboBoxDataType.SelectedIndex = 0;
		}
		#endregion
		
	}
}
