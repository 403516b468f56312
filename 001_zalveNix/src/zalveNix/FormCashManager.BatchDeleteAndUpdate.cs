/*
 * Loads and edits the cash-book list held in dw_list. batchData reads the facility's line type and
 * name from zalveNixInformation, puts the name in the print title, sets the year, month and type
 * combos, and then calls loadBudgetBase and readDw. checkCharge recalculates stored fee-income
 * amounts from chargeTable, and the focus handler lets the user pick an account code or print a
 * resolution for a row. buttonDelete_Click removes checked rows along with their linked pay and
 * charge records. Database work goes through the shared oleDbConnection1 and oleDbCommand1, opened
 * when closed and closed again afterwards; table names take the FormZalveNixMain.is_postfix
 * suffix, and queries filter on is_password as noteid.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Sybase.DataWindow;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using System.Text;
using DataWindow;

namespace zalveNix
{
	public partial class FormCashManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sets up the form for one year and month: ai_month is used directly as the month combo
		/// index, and ai_year is shifted by 2005 to give the year combo index.
		/// </summary>
		public void batchData(int ai_year, int ai_month)
		{
			string sql = "";
			
			// The connection is opened only when closed, because every method here closes it again
			// once its queries are done.
			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
			
			sql = " select ";
			sql = sql + "		lineType ";
			sql = sql + "	from ";
			sql = sql + "		zalveNixInformation ";
			sql = sql + "	where ";
			sql = sql + "		noteid = ?";
			
			oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			// ExecuteScalar returns the first column of the first row; if no row matches it
			// returns null, and Convert.ToInt32 turns that into 0.
			ii_lineType = Convert.ToInt32(oleDbCommand1.ExecuteScalar());
			oleDbCommand1.Dispose();

			// 각 기관명 출력
			sql = " select ";
			sql = sql + "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			sql = sql + "	from ";
			sql = sql + "		zalveNixInformation ";
			sql = sql + "	where ";
			sql = sql + "		noteid = ?";
			
			oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			string str_department = "";
			try
			{
				// Only the first selected column reaches str_department. If there is no row,
				// calling ToString on the null result throws, and the catch falls back to the
				// not-set placeholder text.
				str_department = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch (Exception e)
			{
				str_department = "보육시설명 미설정";
			}

			// A name made only of spaces gets the same placeholder as a missing one.
			if (str_department.Replace(" ", "").Trim() == "")
			{
				str_department = "보육시설명 미설정";
			}

			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			str_department = "보육시설 : " + str_department;
			// The label text is written into the t_name object of the print DataWindow through a
			// Modify expression, with single quotes around the value.
			dw_print.Modify("t_name.text = '" + str_department +"'");

			// 콤보박스 셋팅
			comboBoxMonth.SelectedIndex = ai_month;
			// The year combo starts at 2005, so 2010 maps to index 5.
			comboBoxYear.SelectedIndex = (ai_year - 2005);
			comboBoxDataType.SelectedIndex = 0;			//현금출납부
			
			loadBudgetBase();
			readDw();		//여기서 메인 리드가 실행됨, 그리고 이백지도 셋팅됨.
		}

		/// <summary>
		/// Changes only the data-type combo and re-reads; the year and month selections stay as
		/// they are.
		/// </summary>
		public void batchDataType(int ai_type)
		{

			comboBoxDataType.SelectedIndex = ai_type;
			readDw();
		}

		public void selectAllData()
		{
			// Reuses the select-all button handler, passing null for its EventArgs.
			buttonSelectAll_Click(this, null);
		}

		/// <summary>
		/// For the current calendar year, not the combo year, this walks every income entry with
		/// sCode 111 and adds up three charge columns of its linked charge rows. The sum counts
		/// only charge rows whose child still exists in childTable. When the total differs from the
		/// stored noteMoney, the entry is rewritten with that total. Example: an entry stores
		/// 300000 and its sums are 200000, 50000 and 0, so it becomes 250000.
		/// </summary>
		private void checkCharge()
		{
			int year = System.DateTime.Now.Year;
			string sql = "";

			int select_money = 0;
			ArrayList al_cashDataNo = new ArrayList();
			ArrayList al_cashDataMoney = new ArrayList();

			bool change_yet = false;
			
			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// 등록사업 읽기
			sql = " select ";
			sql = sql + "		noteNo, noteMoney ";
			sql = sql + "	from ";
			sql = sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
			sql = sql + "	where ";
			sql = sql + "		noteDateYear = '" + year.ToString() + "'";
			sql = sql + "		and dataType = '1' ";
			sql = sql + "		and sCode = '111'";

			int select_money_all = 0;

			oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
			try
			{
				// GetInt32 expects both noteNo and noteMoney to be integer columns.
				OleDbDataReader reader = oleDbCommand1.ExecuteReader();
			
				while(reader.Read())
				{
					al_cashDataNo.Add(reader.GetInt32(0).ToString());
					al_cashDataMoney.Add(reader.GetInt32(1));
				}

				reader.Close();
				oleDbCommand1.Dispose();
			}
			catch (Exception e)
			{
				// After the message, the loop below still runs over whatever rows were read before
				// the failure.
				MessageBox.Show(e.Message);
			}	

			for (int i=0; i < al_cashDataNo.Count; i++)
			{
				select_money = Convert.ToInt32(al_cashDataMoney[i].ToString());
				// The total is reset for each entry so that sums from one note do not carry into
				// the next.
				select_money_all = 0;

				// 보육비
				sql = " select ";
				sql = sql + "		sum (chargeData.chargeMoney) ";
				sql = sql + "	from ";
				sql = sql + "		chargeTable" + FormZalveNixMain.is_postfix + " chargeData, childTable" + FormZalveNixMain.is_postfix + " childData";
				sql = sql + "	where ";
				sql = sql + "		chargeData.cashTableNoteNo = " + al_cashDataNo[i].ToString();
				sql = sql + "		and chargeData.childNo = childdata.childno ";
						
				oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
				try
				{
					// When no charge rows match, SUM returns DBNull, whose ToString is empty.
					// Convert.ToInt32 then throws a FormatException, which the empty catch
					// swallows, so that part adds 0.
					select_money_all = select_money_all + Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch (Exception e)
				{
				}	
				oleDbCommand1.Dispose();

				// 수익자부담금
				sql = " select ";
				sql = sql + "		sum (chargeData.chargeMoney2) ";
				sql = sql + "	from ";
				sql = sql + "		chargeTable" + FormZalveNixMain.is_postfix + " chargeData, childTable" + FormZalveNixMain.is_postfix + " childData";
				sql = sql + "	where ";
				sql = sql + "		chargeData.cashTableNoteNo = " + al_cashDataNo[i].ToString();
				sql = sql + "		and chargeData.childNo = childdata.childno ";
						
				oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
				try
				{
					select_money_all = select_money_all + Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch (Exception e)
				{
				}	
				oleDbCommand1.Dispose();

				// 기타비
				sql = " select ";
				sql = sql + "		sum (chargeData.chargeEtcMoney) ";
				sql = sql + "	from ";
				sql = sql + "		chargeTable" + FormZalveNixMain.is_postfix + " chargeData, childTable" + FormZalveNixMain.is_postfix + " childData";
				sql = sql + "	where ";
				sql = sql + "		chargeData.cashTableNoteNo = " + al_cashDataNo[i].ToString();
				sql = sql + "		and chargeData.childNo = childdata.childno ";
						
				oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
				try
				{
					select_money_all = select_money_all + Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
				}
				catch (Exception e)
				{
				}	
				oleDbCommand1.Dispose();


				// Only entries whose recomputed total differs are rewritten, and each rewrite also
				// resets the memo text.
				if (select_money_all != select_money)
				{
					change_yet = true;

					sql = " update ";
					sql = sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql = sql + " set ";
					sql = sql + "		noteMemo = '아동 보육료 수입', ";
					sql = sql + "		noteMoney = " + select_money_all.ToString();
					sql = sql + "	where ";
					sql = sql + "		noteNo = " + al_cashDataNo[i].ToString();

					oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}
			
			oleDbConnection1.Close();

			// The warning is shown at most once, after every entry has been checked.
			if (change_yet)
			{
				MessageBox.Show("보육료 수입에 기록한 아동중에 삭제된 아동 기록을 발견하였습니다." +
					"\r\n\r\n현금 출납부의 보육료 수입을 새로 계산하였습니다." +
					"\r\n\r\n관련 서류가 다시 프린트되어야하며 " + FormZalveNixMain.is_ezTel + " 로 문의주십시오"
					,FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}


		}


		/// <summary>
		/// Runs when focus moves between cells of dw_list and acts according to the column that
		/// gained focus. Nothing happens while ib_retrieve is set, so focus changes fired during a
		/// retrieve are ignored.
		/// </summary>
		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			int year = (comboBoxYear.SelectedIndex + 2005);
			
			if (ib_retrieve)
			{
				return;
			}
			// On a new row (status I), focus on the short date column is moved to noteday. Other
			// rows keep focus there.
			if (e.ColumnName == "notedateshort")
			{
				if (dw_list.GetItemString(e.RowNumber,"row_status") == "I")
				{
					dw_list.SetColumn("noteday");
				}
				return;
			}
			if (e.ColumnName == "income" || e.ColumnName == "output")
			{
				// Rows with a negative real income or output amount are left alone when the amount
				// column gains focus.
				if (dw_list.GetItemDouble(e.RowNumber,"realincome") < 0  || dw_list.GetItemDouble(e.RowNumber,"realoutput") < 0 )
				{
					return;
				}
			}
			if (e.ColumnName == "scodetext")
			{
				string scode = "";
				string scodeText = "";
				string left_uniqueCode = "";
				int year2 = (comboBoxYear.SelectedIndex + 2005);
				int month = comboBoxMonth.SelectedIndex;

				// Month 0 (the whole-year view) is passed to the code dialog as month 3.
				if (month == 0)
				{
					month = 3;
				}

				// The row's dataType string is passed to FormCodeTree minus one; for example, "1"
				// becomes 0.
				FormCodeTree dlg = new FormCodeTree(Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow ,"dataType")) - 1, year2, month);
				dlg.ShowDialog();

				string as_uniqueCode = dlg.getACode();
				// An empty code from the dialog means nothing was chosen, so the row stays
				// unchanged.
				if (as_uniqueCode == "")
				{
					return;
				}

				if (oleDbConnection1.State == ConnectionState.Closed)
				{
					oleDbConnection1.Open();
				}

				left_uniqueCode = " select ";
				left_uniqueCode = left_uniqueCode + "		scode,sCodeText ";
				left_uniqueCode = left_uniqueCode + " from ";
				left_uniqueCode = left_uniqueCode + "		codeTable" + FormZalveNixMain.is_postfix + " ";
				left_uniqueCode = left_uniqueCode + "	where ";

				// The code set depends on the year: before 2010 it uses the 2009 codes, 2010–2011
				// the 2010 codes, and from 2012 on the 2012 codes, except that months 1–2 of 2012
				// still use the 2010 codes.
				if (year < 2010)
				{
					left_uniqueCode = left_uniqueCode + "		c_year = '2009' and ";
				}
				else if (year < 2012)
				{
					left_uniqueCode = left_uniqueCode + "		c_year = '2010' and ";
				}
				else
				{
					// 2012년 : 월을 기준으로 과목이 달라짐
					if (month == 0)    // 전체 보기일 경우
					{
						left_uniqueCode = left_uniqueCode + "		c_year = '2012' and ";
					}
					else
					{
						if (year == 2012 && month < 3)
						{
							left_uniqueCode = left_uniqueCode + "		c_year = '2010' and ";
						}
						else
						{
							left_uniqueCode = left_uniqueCode + "		c_year = '2012' and ";
						}
					}
				}

				left_uniqueCode = left_uniqueCode + "		acode = ?";

				oleDbCommand1  = new OleDbCommand(left_uniqueCode,oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@acode", as_uniqueCode ?? "");
				OleDbDataReader reader = oleDbCommand1.ExecuteReader();
			
				// If several rows match, the last one read wins. If none match, both values stay
				// empty and are still written into the row.
				while(reader.Read())
				{
					scode = reader.GetString(0);
					scodeText = reader.GetString(1);
				}

				reader.Close();
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();

				dw_list.SetItemString(dw_list.CurrentRow, "sCode", scode);
				dw_list.SetItemString(dw_list.CurrentRow, "sCodeText", scodeText);

				if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
				{
					dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
				}
				
				// After the code is chosen, the cursor moves to the amount column that matches the
				// row's data type.
				if (dw_list.GetItemString(dw_list.CurrentRow,"dataType") == "1")
				{
					dw_list.SetColumn( "income" );
				}
				else
				{
					dw_list.SetColumn( "output" );
				}
			}

			if (e.ColumnName == "printdate")
			{
				// Rows not yet saved (status I) are skipped here.
				if (dw_list.GetItemString(e.RowNumber,"row_status") == "I")
				{
					return;
				}

				string description = dw_list.GetItemString(dw_list.CurrentRow ,"noteMemo");
				string printDate = dw_list.GetItemString(dw_list.CurrentRow ,"printdate");
				bool printed = false;
				bool other_than_now = false;

				// The printdate cell may hold a resolution label instead of a date. The label
				// picks the dialog; otherwise the choice falls to dataType and the sign of the
				// amount below.
				if (printDate == "지출 결의서")
				{
					FormPrint dlg = new FormPrint( "지출", "dw_printOutput", dw_list.GetItemDouble(dw_list.CurrentRow ,"noteNo").ToString() ,"지출 결의서 출력");
					dlg.ShowDialog();
					printed = dlg.checkPrinted();
					if (dlg.checkSaved())
					{
						other_than_now = true;
					}
				}
				else if (printDate == "수입 결의서")
				{
					// A carry-over row is keyed by the carry-over label followed by the year and
					// the amount, so year 2011 with 500000 ends in 2011500000.
					if (dw_list.GetItemString(dw_list.CurrentRow ,"notememo") == "전년도 이월금")
					{
						int number = Convert.ToInt32(dw_list.GetItemDouble(dw_list.CurrentRow ,"realincome"));
						FormPrint dlg = new FormPrint( "수입", "dw_printIncome", "전년도이월금" + year.ToString() + number.ToString() ,"수입 결의서 출력");
						dlg.ShowDialog();
						printed = dlg.checkPrinted();
						if (dlg.checkSaved())
						{
							other_than_now = true;
						}
					}
					else
					{
						FormPrint dlg = new FormPrint( "수입", "dw_printIncome", dw_list.GetItemDouble(dw_list.CurrentRow ,"noteNo").ToString() ,"수입 결의서 출력");
						dlg.ShowDialog();
						printed = dlg.checkPrinted();
						if (dlg.checkSaved())
						{
							other_than_now = true;
						}
					}
				}
				else if (printDate == "반납 결의서")
				{
					// The numeric noteType is tested as text. For example, 12 starts with "1" and
					// opens the income return form, while 21 opens the output return form.
					if (dw_list.GetItemDouble(dw_list.CurrentRow ,"noteType").ToString().StartsWith("1"))
					{
						FormPrint dlg = new FormPrint( "수입반납", "dw_printIncomeReject", dw_list.GetItemDouble(dw_list.CurrentRow ,"noteNo").ToString() ,"반납 결의서 출력");
						dlg.ShowDialog();
						printed = dlg.checkPrinted();
						if (dlg.checkSaved())
						{
							other_than_now = true;
						}
					}
					else
					{
						FormPrint dlg = new FormPrint( "지출반납", "dw_printOutputReject", dw_list.GetItemDouble(dw_list.CurrentRow ,"noteNo").ToString() ,"반납 결의서 출력");
						dlg.ShowDialog();
						printed = dlg.checkPrinted();
						if (dlg.checkSaved())
						{
							other_than_now = true;
						}
					}
				}
				else
				{
					if (dw_list.GetItemString(dw_list.CurrentRow ,"dataType") == "1")
					{
						// Any amount above -1, so zero or more, gets the normal income form;
						// negative amounts get the return form.
						if (dw_list.GetItemDouble(dw_list.CurrentRow ,"realincome") > -1)
						{
							FormPrint dlg = new FormPrint( "수입", "dw_printIncome", dw_list.GetItemDouble(dw_list.CurrentRow ,"noteNo").ToString() ,"수입 결의서 출력");
							dlg.ShowDialog();
							printed = dlg.checkPrinted();
							if (dlg.checkSaved())
							{
								other_than_now = true;
							}
						}
						else
						{
							FormPrint dlg = new FormPrint( "수입반납", "dw_printIncomeReject", dw_list.GetItemDouble(dw_list.CurrentRow ,"noteNo").ToString() ,"반납 결의서 출력");
							dlg.ShowDialog();
							printed = dlg.checkPrinted();
							if (dlg.checkSaved())
							{
								other_than_now = true;
							}
						}
					}
					else
					{
						if (dw_list.GetItemDouble(dw_list.CurrentRow ,"realoutput") > -1)
						{
							FormPrint dlg = new FormPrint( "지출", "dw_printOutput", dw_list.GetItemDouble(dw_list.CurrentRow ,"noteNo").ToString() ,"지출 결의서 출력");
							dlg.ShowDialog();
							printed = dlg.checkPrinted();
							if (dlg.checkSaved())
							{
								other_than_now = true;
							}
						
						}
						else
						{
							FormPrint dlg = new FormPrint( "지출반납", "dw_printOutputReject", dw_list.GetItemDouble(dw_list.CurrentRow ,"noteNo").ToString() ,"반납 결의서 출력");
							dlg.ShowDialog();
							printed = dlg.checkPrinted();
							if (dlg.checkSaved())
							{
								other_than_now = true;
							}
						}
					}
				}

				// Focus moves to the memo column so that leaving it and coming back reopens the
				// dialog.
				dw_list.SetColumn( "notememo" );

				// When the dialog reports a print, today's date is stored as yyyy/MM/dd, padding
				// month and day to two digits; month 3 and day 5 give /03/05.
				if (printed)
				{
					if (oleDbConnection1.State == ConnectionState.Closed)
					{
						oleDbConnection1.Open();
					}

					string sql = "";
					string now = System.DateTime.Now.Year.ToString();
					
					if (System.DateTime.Now.Month < 10)
					{
						now = now + "/0" + System.DateTime.Now.Month.ToString();
					}
					else
					{
						now = now + "/" + System.DateTime.Now.Month.ToString();
					}

					if (System.DateTime.Now.Day < 10)
					{
						now = now + "/0" + System.DateTime.Now.Day.ToString();
					}
					else
					{
						now = now + "/" + System.DateTime.Now.Day.ToString();
					}

					sql = " update ";
					sql = sql + "		noteData" + FormZalveNixMain.is_postfix + " ";
					sql = sql + "	set ";
					sql = sql + "		printDate = ? ";
					sql = sql + "	where ";
					sql = sql + "		noteNo = " + dw_list.GetItemDouble(dw_list.CurrentRow ,"noteno").ToString();
					sql = sql + "		and noteid = ?";
					oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
					oleDbCommand1.Parameters.AddWithValue("@printDate", now);
					oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();

					oleDbConnection1.Close();

					// The cell is updated in place so the list shows the new print date without a
					// re-read.
					dw_list.SetItemString(dw_list.CurrentRow, "printdate", now);
					
				}

				// When the dialog saved something, the list is re-read with readDwMain(true), and
				// the cursor goes back to the same row number.
				if (other_than_now)
				{
					int row = dw_list.CurrentRow;
					readDwMain(true);
					dw_list.SetRow(row);
					dw_list.ScrollToRow(row);
				}

			}

		}

		/// <summary>
		/// Returns the year followed by a two-digit month index. Year index 7 with month 3 gives
		/// "201203", and the whole-year entry, month 0, gives "201200".
		/// </summary>
		public string getNowYearMonth()
		{
			int year = comboBoxYear.SelectedIndex + 2005;
			int month = comboBoxMonth.SelectedIndex;

			string retString = year.ToString();

			if (month < 10)
			{
				retString = retString + "0" + month.ToString();
			}
			else
			{
				retString = retString + month.ToString();
			}

			return retString;
		}

		/// <summary>
		/// Forwards to the MDI parent; the cast requires that parent to be a FormZalveNixMain.
		/// </summary>
		public void reloadCharge()
		{
			((FormZalveNixMain)MdiParent).reloadCharge();
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{

			string sql = "";
			bool check = false;

			// AcceptText commits any pending cell edit first, so the chk values checked below are
			// current.
			dw_list.AcceptText();

			if (dw_list.RowCount == 0)
			{
				MessageBox.Show("삭제할 자료가 없습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			int row = dw_list.CurrentRow;

			if (dw_list.CurrentRow < 1)
			{
				MessageBox.Show("삭제할 자료를 우선 선택해주십시오.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			// DataWindow rows are 1-based, so the loop runs from 1 through RowCount.
			for (int i=1; i < dw_list.RowCount + 1;  i++)
			{
				if (dw_list.GetItemString(i,"chk") == "Y")
				{
					check = true;
				}
			}			

			if (!check)
			{
				MessageBox.Show("삭제할 자료들을 우선 선택해주십시오.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			if (MessageBox.Show("정말 삭제하시겠습니까 ?",FormZalveNixMain.is_ezTitle,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			dw_list.SetRedrawOff();

			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// Each row whose chk is not "N" is handled. New rows leave the grid only. Rows with a
			// null notetype are skipped. Rows dated on or before is_closingDate are kept; for
			// example, 20120131 <= 20120228 as integers.
			for (int i=1; i < dw_list.RowCount + 1;  i++)
			{
				if (dw_list.GetItemString(i,"chk") != "N")
				{
					if (dw_list.GetItemString(i,"row_status") == "I")
					{
						dw_list.DeleteRow(i);
						// DeleteRow shifts the following rows up, so i steps back; without this
						// the row after a deleted one would be skipped.
						i--;
					}
					else 
					{
						if (!dw_list.IsItemNull(i,"notetype"))
						{
							if ((dw_list.GetItemString(i,"row_status") != "I") 
								&& (Convert.ToInt32(dw_list.GetItemString(i,"notedate")) <= Convert.ToInt32(is_closingDate)))
							{

							}
							else
							{
								sql = " delete ";
								sql = sql + "		from noteData" + FormZalveNixMain.is_postfix + " ";
								sql = sql + " where ";
								sql = sql + "		noteNo = " + dw_list.GetItemDouble(i,"noteNo").ToString();
								sql = sql + "		and noteid = ?";
								oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
								oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
								oleDbCommand1.ExecuteNonQuery();
								oleDbCommand1.Dispose();						
						
								// For noteType 20, the linked payTable rows are deleted as well,
								// and the parent reloads its pay view.
								if (dw_list.GetItemDouble(i,"noteType") == 20) // 급여수입입력
								{
									sql = " delete ";
									sql = sql + "		from payTable" + FormZalveNixMain.is_postfix + " ";
									sql = sql + " where ";
									sql = sql + "		cashTableNoteNo = " + dw_list.GetItemDouble(i,"noteNo").ToString();
									sql = sql + "		and noteid = ?";
									oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
									oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
									oleDbCommand1.ExecuteNonQuery();
									oleDbCommand1.Dispose();

									((FormZalveNixMain)MdiParent).reloadPay();
								}
						
								// Income entries with scode 411, 111 or 112 also take their linked
								// chargeTable rows with them, after which the parent reloads its
								// charge view.
								if (dw_list.GetItemString(i,"scode") == "411" || dw_list.GetItemString(i,"scode") == "111" || dw_list.GetItemString(i,"scode") == "112")
								{
									sql = " delete ";
									sql = sql + "		from chargeTable" + FormZalveNixMain.is_postfix + " ";
									sql = sql + " where ";

									// For scodes 411 and 112 the fee records are matched on
									// cashTableNoteNo. A 111 entry's fee records may be linked
									// through either column (the fee input screen uses
									// cashTableNoteNo, the other writers cashTableNoteNo2), so both
									// are matched.
									if (dw_list.GetItemString(i,"scode") == "411" || dw_list.GetItemString(i,"scode") == "112")
									{	
										sql = sql + "		cashTableNoteNo = " + dw_list.GetItemDouble(i,"noteNo").ToString();
									}
									else
									{
										sql = sql + "		(cashTableNoteNo = ? or cashTableNoteNo2 = ?)";
									}
									sql = sql + "		and noteid = ?";
									oleDbCommand1  = new OleDbCommand(sql,oleDbConnection1);
									if (dw_list.GetItemString(i,"scode") == "111")
									{
										oleDbCommand1.Parameters.AddWithValue("@noteNo", dw_list.GetItemDouble(i,"noteNo"));
										oleDbCommand1.Parameters.AddWithValue("@noteNo2", dw_list.GetItemDouble(i,"noteNo"));
									}
									oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
									oleDbCommand1.ExecuteNonQuery();
									oleDbCommand1.Dispose();
							
									((FormZalveNixMain)MdiParent).reloadCharge();
								}
						
								dw_list.DeleteRow(i);
								i--;
							}
						}
					}
				}
			}

			// The connection is closed once, after the loop, so every delete runs on the same open
			// connection.
			oleDbConnection1.Close();

			dw_list.SetRedrawOn();
			dw_list.Refresh();

			MessageBox.Show("삭제하였습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);

			((FormZalveNixMain)MdiParent).reloadGovAdd();

			readDw();
		}

		private void buttonUpdate_Click(object sender, System.EventArgs e)
		{	
			// Only a version type of "Register" reaches updateNote; any other value gets the
			// trial-limit message.
			if (FormZalveNixMain.is_versionType != "Register")
			{
				MessageBox.Show("" + FormZalveNixMain.is_ezTitle + " 체험판에서는 현금 출납부 작성은 제한됩니다." + 
					"\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.",
					FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			updateNote();
		}

		/// <summary>
		/// Strings shorter than 15 characters are returned unchanged. Longer ones get a space after
		/// each comma, hyphen, slash and closing parenthesis that is not already followed by a
		/// space or at the end. A comma followed by a digit is also left alone, so "1,000" stays
		/// intact. Example: "apples,pears-kiwi" becomes "apples, pears- kiwi".
		/// </summary>
		private string addSpaceInText(string as_data)
		{
			if (as_data.Length < 15)
			{
				return as_data;
			}

			int point2 = as_data.IndexOf(",", 0);

			while (point2 > -1)
			{
				if (point2 == as_data.Length - 1)
				{
					break;
				}
				else if (as_data[point2 + 1] == ' ')
				{
					;
				}
				else if (as_data[point2 + 1] >= '0' && as_data[point2 + 1] <= '9')
				{
					;
				}
				else
				{
					as_data = as_data.Substring(0, point2 + 1) + " " + as_data.Substring(point2 + 1, as_data.Length - point2 - 1);
				}
				// After an insertion, the search resumes at the new space, so that space is never
				// looked at again as a break point.
				point2 = as_data.IndexOf(",", point2 + 1);
			}

			point2 = as_data.IndexOf("-", 0);

			while (point2 > -1)
			{
				if (point2 == as_data.Length - 1)
				{
					break;
				}
				else if (as_data[point2 + 1] == ' ')
				{
					;
				}
				else
				{
					as_data = as_data.Substring(0, point2 + 1) + " " + as_data.Substring(point2 + 1, as_data.Length - point2 - 1);
				}
				point2 = as_data.IndexOf("-", point2 + 1);
			}

			point2 = as_data.IndexOf("/", 0);

			while (point2 > -1)
			{
				if (point2 == as_data.Length - 1)
				{
					break;
				}
				else if (as_data[point2 + 1] == ' ')
				{
					;
				}
				else
				{
					as_data = as_data.Substring(0, point2 + 1) + " " + as_data.Substring(point2 + 1, as_data.Length - point2 - 1);
				}
				point2 = as_data.IndexOf("/", point2 + 1);
			}
			
			point2 = as_data.IndexOf(")", 0);

			while (point2 > -1)
			{
				if (point2 == as_data.Length - 1)
				{
					break;
				}
				else if (as_data[point2 + 1] == ' ')
				{
					;
				}
				else
				{
					as_data = as_data.Substring(0, point2 + 1) + " " + as_data.Substring(point2 + 1, as_data.Length - point2 - 1);
				}
				point2 = as_data.IndexOf(")", point2 + 1);
			}

			return as_data;
		}
	

	}
}
