/*
 * Prints the current DataWindow report and builds two reports from the database: a monthly pay
 * ledger and a general ledger of income and expense by code. The print paths share two flags:
 * ib_print records whether the last print call succeeded, and ib_printoutput decides whether the
 * back page is offered after printing. The loaders all use the shared oleDbConnection1 and
 * oleDbCommand1. Each loader opens the connection if it is closed, runs its queries, and closes it
 * again, so loaders can call one another. Loaded values go into dw_list rows and labels through
 * SetItem and Modify.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Sybase.DataWindow;
using System.Data.OleDb;
using System.Resources;

namespace zalveNix
{
	public partial class FormPrint : System.Windows.Forms.Form
	{
		/// <summary>
		/// Prints dw_list's current report. For the "수입" print, a note memo with 36 or more line
		/// breaks is split, and the remainder prints on a follow-up page. If the back-page option
		/// is checked, the user may then get the back page ready to print on the next click.
		/// </summary>
		public void button1_Click(object sender, System.EventArgs e)
		{
			// Cleared before any print attempt, so checkPrinted returns false if printing throws.
			ib_print = false;
            // The t_name label gets is_name for every print type except the seven named here;
            // those layouts keep their own t_name text.
            if (is_printName != "필요경비영수증" &&
                is_printName != "봉급대장" &&
                !is_printName.StartsWith("보육료대장") &&
                is_printName != "보육료영수증" &&
                is_printName != "특별활동영수증" &&
                is_printName != "과목전용" &&
                is_printName != "정부보조금")
            {
                dw_list.Modify("t_name.text = '" + is_name + "'");
            }

			string notememo = "";
			string proofno = "";
			string no_memo = "";

			if (is_printName == "수입")
			{
				no_memo = dw_list.GetItemString(1, "notememo");
			}

			int iflag = -1;
			int i = 0;

			// Counts line breaks in the memo. Each pass finds the next "\n" starting one character
			// past the current position, raises iflag from -1, and steps past the break. The loop
			// stops when no break remains or after the 36th break, when iflag is 35.
			if (is_printName == "수입") 
			{
				while (i > -1) 
				{
					if (i > (no_memo.Length - 1))
					{
						break;
					}
					i = no_memo.IndexOf("\n", i + 1);
					// IndexOf returns -1 when no break is left, so the loop ends. A break at index
					// 0 is never found, because the first search starts at index 1.
					if (i <= 0)
					{
						break;
					}
					iflag ++;
					i ++;

					if (iflag == 35)
					{
						break;
					}
				}

				// After the 36th break, i points one past it. The text before that break stays on
				// the first page, and notememo keeps the rest starting at the break itself. The
				// proof number is saved now because the next layout load clears the row.
				if (iflag == 35)
				{
					notememo = no_memo.Substring(i - 1);
					no_memo = no_memo.Substring(0, i - 1);
					proofno = dw_list.GetItemString(1, "proofno");

					// The trimmed memo is written back before the first print, so page one shows
					// only the first 36 lines.
					dw_list.SetItemString(1, "notememo", no_memo);
				}
			}
			
			try
			{
				// On a printer error the method returns here. ib_print stays false and no
				// follow-up or back page is set up.
				dw_list.Print(true);
			}
			catch(Exception ex)
			{
				MessageBox.Show(
					"현재 프린터 연결에 문제가 있습니다.\r\n\r\n프린터 연결을 확인해주십시오.",
					FormZalveNixMain.is_ezTitle,
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			ib_print = true;

			// The overflow page needs a different layout. A fresh row carries the saved memo
			// remainder and proof number.
			if (iflag == 35)
			{
				dw_list.DataWindowObject = "dw_printincome_nextpage";
				dw_list.InsertRow(1);
				dw_list.SetItemString(1, "notememo", notememo);
				dw_list.SetItemString(1, "proofno", proofno);
				
				try
				{
					dw_list.Print();
				}
				catch(Exception ex)
				{
					MessageBox.Show(
						"현재 프린터 연결에 문제가 있습니다.\r\n\r\n프린터 연결을 확인해주십시오.",
						FormZalveNixMain.is_ezTitle,
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
			}
						
			// The back page is offered only when ib_printoutput is set and ib_auto is not. It also
			// needs the checkbox to be ticked and the user to answer Yes.
			if (ib_printoutput && !ib_auto)
			{
				if (checkBoxPrintBack.Checked)
				{
					if (MessageBox.Show(
						"지출결의서의 뒷장을 프린트하시겠습니까 ?",
						FormZalveNixMain.is_ezTitle,
						System.Windows.Forms.MessageBoxButtons.YesNo, 
						System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Zoom is 660/720 of full size, 91.666…, which Convert.ToInt32 rounds to
						// 92. The Modify string becomes "Datawindow.zoom='92'".
						double da = 660;
						double db = 720;
						double dx = (da / db) * 100;
						int ix = Convert.ToInt32(dx);

						// Loads the back-page layout with one empty row. The user then prints it
						// on the next click of this same button.
						dw_list.DataWindowObject = "dw_printoutput2";
						dw_list.Reset();
						dw_list.InsertRow(0);
						dw_list.Modify("Datawindow.zoom='" + ix.ToString() + "'");

						MessageBox.Show(
							"앞면이 출력된 종이의 뒷면을 프린트에 준비후 [현재 화면 프린트] 버튼을 클릭해주십시오.", 
							FormZalveNixMain.is_ezTitle, 
							System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.Warning);
						
						// Cleared so the next click, which prints the back page, does not ask
						// about a back page again.
						ib_printoutput = false;
					}
				}
			}
		}

		/// <summary>
		/// Prints the current report without the memo split or back-page steps, and records success
		/// in ib_print for checkPrinted.
		/// </summary>
		public void batchPrint()
		{
			// Commits any value still being edited in dw_list, so the printout matches what is on
			// screen.
			dw_list.AcceptText();
            if (is_printName != "필요경비영수증" &&
                is_printName != "봉급대장" &&
                !is_printName.StartsWith("보육료대장") &&
                is_printName != "보육료영수증" &&
                is_printName != "특별활동영수증" &&
                is_printName != "과목전용" &&
                is_printName != "정부보조금")
            {
                dw_list.Modify("t_name.text = '" + is_name + "'");
            }

			ib_print = false;

			try
			{
				dw_list.Print();
			}
			catch(Exception ex)
			{
				MessageBox.Show(
					"현재 프린터 연결에 문제가 있습니다.\r\n\r\n프린터 연결을 확인해주십시오.",
					FormZalveNixMain.is_ezTitle,
					System.Windows.Forms.MessageBoxButtons.OK, 
					System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			ib_print = true;
		}

		/// <summary>
		/// Returns the report's page count, or 1 if the DataWindow cannot evaluate it.
		/// </summary>
		public int getPrintPages()
		{
			int pages = 1;

			try
			{
				// Evaluates pagecount() through Describe with the row count as the row argument. A
				// failing Describe or a non-numeric result lands in the catch.
				pages = Convert.ToInt32(dw_list.Describe("evaluate('pagecount()', " + dw_list.RowCount + ")"));
			}
			catch(Exception ex)
			{
				pages = 1;
			}
			return pages;
		}

		public bool checkPrinted()
		{
			return ib_print;
		}

		private void loadCashManager(string as_date)
		{
		}

		/// <summary>
		/// Sets the six paytitle_N header labels from zalveNixInformation. The connection is closed
		/// at the end even if it was open before the call.
		/// </summary>
		private void loadPayTitle()
		{
			string ls_sql = "";

			// Opening only when closed lets this run whether or not a caller already opened the
			// connection.
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "		payTitle1, payTitle2, payTitle3,  payTitle4, payTitle5, payTitle6, jesudangChk ";
			ls_sql += " from ";
			ls_sql += "		zalveNixInformation ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			System.Data.OleDb.OleDbDataReader dr = oleDbCommand1.ExecuteReader();

			// Every row of zalveNixInformation rewrites the six paytitle_N labels, so the last row
			// read decides the headers. Reader columns 0 to 5 map to labels 1 to 6.
			while(dr.Read())
			{
				for (int i = 1; i < 7; i++)
				{
					dw_list.Modify("paytitle_" + i + ".text = '" + dr.GetString(i-1) + "'");
				}
			}

			dr.Close();
			oleDbCommand1.Dispose();
			// Closing here is why loadPayList checks the connection state again after calling this
			// method.
			oleDbConnection1.Close();
		}

		/// <summary>
		/// Fills dw_list with one row per pay record whose paydate starts with as_noteNo and whose
		/// noteid matches. Rows are ordered by employee order fields, then name.
		/// </summary>
		private void loadPayList(string as_noteNo)
		{
			string ls_sql = "";
			int ll_row = 0;

			// Headers are set first. loadPayTitle closes the connection, so it is reopened below.
			loadPayTitle();

			try
			{
				// The title reads the year from characters 0 to 3 and the month from characters 4
				// to 5. Convert.ToInt32 drops a leading zero, so "202403…" gives "2024 년 3 월".
				dw_list.Modify("t_title.text = '" + as_noteNo.Substring(0, 4) + " 년 " + Convert.ToInt32(as_noteNo.Substring(4, 2)) + " 월   급 여 대 장 '");
			}
			catch(Exception ex)
			{
				// Reached when as_noteNo has fewer than six characters or a non-numeric month. The
				// title then shows the year only, and a key shorter than four characters still
				// throws here.
				dw_list.Modify("t_title.text = '" + as_noteNo.Substring(0, 4) + " 년   급 여 대 장 '");
			}

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "		p.payno, p.paydate, e.eName, p.eClass, p.pay, p.payPlus, p.minus1, p.minus2, p.minus3, p.minus4, ";
			ls_sql += "		p.paySign, p.cashTableNoteNo, p.payIndex, p.retireMoney, p.plus2, p.plus3, p.plus4, p.minus5, p.minus6, p.plus5, p.minus7, p.plus6, p.c_minus1, p.c_minus2, p.c_minus3, p.c_minus4 ";
			ls_sql += "	from ";
			ls_sql += "		payTable" + FormZalveNixMain.is_postfix + " p, employTable" + FormZalveNixMain.is_postfix + " e ";
			ls_sql += "	where ";
			ls_sql +=	"		paydate like ?";
			ls_sql += "		and p.ename = e.eno ";
			ls_sql += "		and p.noteid = ?";
			ls_sql += "	order by e.eorder asc, e.emgb asc, e.eclass desc, p.eName asc ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			// The trailing "%" makes the LIKE a prefix match. For example, "202403" matches every
			// paydate starting with "202403".
			oleDbCommand1.Parameters.AddWithValue("?", as_noteNo + "%");
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			System.Data.OleDb.OleDbDataReader dr = oleDbCommand1.ExecuteReader();

			// Old rows are cleared after the query runs, so each load replaces the list rather
			// than appending to it.
			dw_list.Reset();
			
			while (dr.Read())
			{
				ll_row = dw_list.InsertRow(0);
				// payNo holds the row's position in the list, 1, 2, 3…, not the database payno in
				// reader column 0. Reader columns 10 to 12 are not copied.
				dw_list.SetItemDouble(ll_row, "payNo", ll_row);
				dw_list.SetItemString(ll_row, "paydate", dr.GetString(1));
				dw_list.SetItemString(ll_row, "eName", dr.GetString(2));
				dw_list.SetItemDouble(ll_row, "eClass", dr.GetInt32(3));
				dw_list.SetItemDouble(ll_row, "pay", dr.GetInt32(4));
				dw_list.SetItemDouble(ll_row, "payPlus", dr.GetInt32(5));
				dw_list.SetItemDouble(ll_row, "minus1", dr.GetInt32(6));
				dw_list.SetItemDouble(ll_row, "minus2", dr.GetInt32(7));
				dw_list.SetItemDouble(ll_row, "minus3", dr.GetInt32(8));
				dw_list.SetItemDouble(ll_row, "minus4", dr.GetInt32(9));
				dw_list.SetItemDouble(ll_row, "retiremoney", dr.GetInt32(13));
				dw_list.SetItemDouble(ll_row, "plus2", dr.GetInt32(14));
				dw_list.SetItemDouble(ll_row, "plus3", dr.GetInt32(15));
				dw_list.SetItemDouble(ll_row, "plus4", dr.GetInt32(16));
				dw_list.SetItemDouble(ll_row, "minus5", dr.GetInt32(17));
				dw_list.SetItemDouble(ll_row, "minus6", dr.GetInt32(18));
				dw_list.SetItemDouble(ll_row, "plus5", dr.GetInt32(19));
				dw_list.SetItemDouble(ll_row, "minus7", dr.GetInt32(20));
				dw_list.SetItemDouble(ll_row, "plus6", dr.GetInt32(21));

				// Columns 22 to 25 are written only when the loaded object's name ends with
				// "expand". Other layouts never receive the c_minus values.
				if (dw_list.DataWindowObject.EndsWith("expand"))
				{
					dw_list.SetItemDouble(ll_row, "c_minus1", dr.GetInt32(22));
					dw_list.SetItemDouble(ll_row, "c_minus2", dr.GetInt32(23));
					dw_list.SetItemDouble(ll_row, "c_minus3", dr.GetInt32(24));
					dw_list.SetItemDouble(ll_row, "c_minus4", dr.GetInt32(25));
				}
			}

			dr.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}

		/// <summary>
		/// Builds the general ledger for one month. It sets the title and then fills per-code
		/// amounts: earlier months of the year, this month and year to date. Each amount is the sum
		/// of minus 'N' entries less the sum of minus 'Y' entries. It ends by adding the
		/// carried-over balance from the previous years.
		/// </summary>
		private void loadAllTreeList(string as_noteNo)
		{
			// Redraw is off during the many cell updates. Every exit, including the error returns,
			// turns it back on.
			dw_list.SetRedrawOff();

			// as_noteNo is read as: year in characters 0 to 3, ledger kind in character 4 (1
			// income, 2 expense, 3 both), month in characters 5 to 6. Character 7 is compared with
			// "Y".
			int li_year = Convert.ToInt32(as_noteNo.Substring(0, 4));
			int li_month = Convert.ToInt32(as_noteNo.Substring(5, 2));

			string ls_sql = "";
			string ls_yearmonthsql = "";

			int li_div = Convert.ToInt32(as_noteNo.Substring(4, 1));

			int li_findrow = 0;
			long ll_prevyearremain = 0;

			if (li_div == 1)
			{
				dw_list.Modify("t_title.text = '총 계 정 원 장 (수 입)'");
			}
			else if (li_div == 2)
			{
				dw_list.Modify("t_title.text = '총 계 정 원 장 (지 출)'");
			}
			else if (li_div == 3)
			{
				dw_list.Modify("t_title.text = '총 계 정 원 장 (전 체)'");
			}

			bool lb_finance = as_noteNo.Substring(7, 1) == "Y";

			dw_list.Modify("t_month.text = '" + li_year + " 년 " + li_month + " 월'");

			ArrayList arrCode = new ArrayList();
			ArrayList arrPrevCode = new ArrayList();

			// readCode2 runs first. The result loops below only update rows already in dw_list
			// that match datatype and scode, and they skip sums with no such row.
			readCode2((li_div-1), li_year, li_month);

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// Range for months before this one. For 2024 and month 5 it is "202400" to "202404";
			// for month 1 it is "202400" to "202400". Month 11 gives "202410".
			string ls_startdate = li_year.ToString() + "00";
			string ls_enddate = li_year.ToString();
			int li_tmpmonth = li_month - 1;
			
			if (li_tmpmonth < 10)
			{
				ls_enddate += "0" + li_tmpmonth.ToString();
			}
			else
			{
				ls_enddate += li_tmpmonth.ToString();
			}

			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			
			if (li_month < 10)
			{
				ls_yearmonthsql = li_year.ToString() + "0" + li_month.ToString();
			}
			else
			{
				ls_yearmonthsql = li_year.ToString() + li_month.ToString(); 
			}
			
			// noteDateYear and noteDateMonth are concatenated, so the range is a comparison
			// between year-month strings.
			ls_sql +=		"		(noteDateYear + noteDateMonth between ? and ?) ";

			ls_sql += "		and noteid = ?";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_startdate);
			oleDbCommand1.Parameters.AddWithValue("?", ls_enddate);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			System.Data.OleDb.OleDbDataReader dr = oleDbCommand1.ExecuteReader();

			while (dr.Read())
			{
				li_findrow = dw_list.FindRow("datatype = '" + dr.GetString(0) + "' and scode = '" + dr.GetString(1) + "'", 0, dw_list.RowCount);
				if (li_findrow >= 1)
				{
					dw_list.SetItemString(li_findrow, "datatype", dr.GetString(0));
					
					if (dr.GetString(0) == "1")
					{
						dw_list.SetItemDouble(li_findrow, "monthincome", dr.GetDouble(2));
					}
					else
					{
						dw_list.SetItemDouble(li_findrow, "monthoutput", dr.GetDouble(2));
					} 
				}
			}

			dr.Close();
			oleDbCommand1.Dispose();

			// Second pass over the same range. Sums of minus 'Y' entries are subtracted from the
			// values the first pass set.
			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";

			if (li_month < 10)
			{
				ls_yearmonthsql = li_year.ToString() + "0" + li_month.ToString();
			}
			else
			{
				ls_yearmonthsql = li_year.ToString() + li_month.ToString(); 
			}
			
			ls_sql +=		"		(noteDateYear + noteDateMonth between ? and ?) ";
			ls_sql += "		and noteid = ?";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_startdate);
			oleDbCommand1.Parameters.AddWithValue("?", ls_enddate);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			dr = oleDbCommand1.ExecuteReader();

			while (dr.Read())
			{
				li_findrow = dw_list.FindRow("datatype = '" + dr.GetString(0) + "' and scode = '" + dr.GetString(1) + "'", 0, dw_list.RowCount);
				if (li_findrow >= 1)
				{
					dw_list.SetItemString(li_findrow, "datatype", dr.GetString(0));
					
					if (dr.GetString(0) == "1")
					{
						// For example, monthincome 500 from the first pass and 80 here leave 420.
						dw_list.SetItemDouble(li_findrow, "monthincome", dw_list.GetItemDouble(li_findrow, "monthincome") - dr.GetDouble(2));
					}
					else
					{
						dw_list.SetItemDouble(li_findrow, "monthoutput", dw_list.GetItemDouble(li_findrow, "monthoutput") - dr.GetDouble(2));
					} 
				}
			}

			dr.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";

			if (li_month < 10)
			{
				ls_yearmonthsql = li_year.ToString() + "0" + li_month.ToString();
			}
			else
			{
				ls_yearmonthsql = li_year.ToString() + li_month.ToString(); 
			}
			
			// Current month only, such as "202405" for May 2024. The sum goes into income or
			// output depending on datatype.
			ls_sql +=		"		noteDateYear + noteDateMonth = ? ";
			ls_sql += "		and noteid = ?";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_yearmonthsql);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			dr = oleDbCommand1.ExecuteReader();

			while (dr.Read())
			{
				li_findrow = dw_list.FindRow("datatype = '" + dr.GetString(0) + "' and scode = '" + dr.GetString(1) + "'", 0, dw_list.RowCount);
				if (li_findrow >= 1)
				{
					dw_list.SetItemString(li_findrow, "datatype", dr.GetString(0));
					
					if (dr.GetString(0) == "1")
					{
						dw_list.SetItemDouble(li_findrow, "income", dr.GetDouble(2));
						// With month 0, the monthly columns take the same figures as this month's
						// columns.
						if (li_month == 0)
							dw_list.SetItemDouble(li_findrow, "monthincome", dr.GetDouble(2));
					}
					else
					{
						dw_list.SetItemDouble(li_findrow, "output", dr.GetDouble(2));
						if (li_month == 0)
							dw_list.SetItemDouble(li_findrow, "monthoutput", dr.GetDouble(2));
					} 
				}
			}

			dr.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";

			if (li_month < 10)
			{
				ls_yearmonthsql = li_year.ToString() + "0" + li_month.ToString();
			}
			else
			{
				ls_yearmonthsql = li_year.ToString() + li_month.ToString(); 
			}
			
			ls_sql +=		"		noteDateYear + noteDateMonth = ? ";
			ls_sql += "		and noteid = ?";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_yearmonthsql);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			dr = oleDbCommand1.ExecuteReader();

			while (dr.Read())
			{
				li_findrow = dw_list.FindRow("datatype = '" + dr.GetString(0) + "' and scode = '" + dr.GetString(1) + "'", 0, dw_list.RowCount);
				if (li_findrow >= 1)
				{
					dw_list.SetItemString(li_findrow, "datatype", dr.GetString(0));
					
					if (dr.GetString(0) == "1")
					{
						dw_list.SetItemDouble(li_findrow, "income", dw_list.GetItemDouble(li_findrow, "income") - dr.GetDouble(2));
						if (li_month == 0)
							dw_list.SetItemDouble(li_findrow, "monthincome", dw_list.GetItemDouble(li_findrow, "income"));
					}
					else
					{
						dw_list.SetItemDouble(li_findrow, "output", dw_list.GetItemDouble(li_findrow, "output") - dr.GetDouble(2));
						if (li_month == 0)
							dw_list.SetItemDouble(li_findrow, "monthoutput", dw_list.GetItemDouble(li_findrow, "output"));
					} 
				}
			}

			dr.Close();
			oleDbCommand1.Dispose();
			
			// Year-to-date range including this month: "202400" up to the zero-padded current
			// month.
			string ls_startyearmonth = li_year.ToString() + "00";
			string ls_endyearmonth = li_year.ToString() + li_month.ToString();
			// A five-character string means a one-digit month, so a zero is inserted. For example,
			// "20245" becomes "202405".
			if (ls_endyearmonth.Length == 5)
			{
				ls_endyearmonth = li_year.ToString() + "0" + li_month.ToString();
			}
			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql +=		"		(noteDateYear + noteDateMonth between ? and ?) ";
			ls_sql += "		and noteid = ?";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_startyearmonth);
			oleDbCommand1.Parameters.AddWithValue("?", ls_endyearmonth);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			dr = oleDbCommand1.ExecuteReader();

			while (dr.Read())
			{
				li_findrow = dw_list.FindRow("datatype = '" + dr.GetString(0) + "' and scode = '" + dr.GetString(1) + "'", 0, dw_list.RowCount);
				if (li_findrow >= 1)
				{
					// Year-to-date sum per code. The next pass subtracts the minus 'Y' entries
					// from it.
					dw_list.SetItemDouble(li_findrow, "scodetotal", dr.GetDouble(2));
				}
			}

			dr.Close();
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		datatype, sCode, sum(noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql +=		"		(noteDateYear + noteDateMonth between ? and ?) ";
			ls_sql += "		and noteid = ?";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "	group by ";
			ls_sql += "		datatype, sCode ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_startyearmonth);
			oleDbCommand1.Parameters.AddWithValue("?", ls_endyearmonth);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			dr = oleDbCommand1.ExecuteReader();

			while (dr.Read())
			{
				li_findrow = dw_list.FindRow("datatype = '" + dr.GetString(0) + "' and scode = '" + dr.GetString(1) + "'", 0, dw_list.RowCount);
				if (li_findrow >= 1)
				{
					dw_list.SetItemDouble(li_findrow, "scodetotal", dw_list.GetItemDouble(li_findrow, "scodetotal") - dr.GetDouble(2));
				}
			}

			dr.Close();
			oleDbCommand1.Dispose();

			ll_prevyearremain = 0;
			// Locates the row with datatype '1' and scode '711', which receives the carried-over
			// balance below.
			li_findrow = dw_list.FindRow("datatype = '1' and scode = '711'", 1, dw_list.RowCount);
			string ls_prevdate;
			int li_year2;

			li_year2 = li_year - 1;
			// For 2024 this gives "202399", which bounds every year-month string from 2023 and
			// earlier.
			ls_prevdate = li_year2.ToString() + "99";

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql +=		"		noteDateYear + noteDateMonth <= ? ";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = ?";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_prevdate);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			try
			{
				// A query with no matching rows returns DBNull, which leaves the balance as it is.
				// A failed query is shown and ends the load, so no term goes missing unseen.
				object lo_sum = oleDbCommand1.ExecuteScalar();
				if (lo_sum != DBNull.Value) ll_prevyearremain = ll_prevyearremain + Convert.ToInt64(lo_sum);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
				dw_list.SetRedrawOn();
				return;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql +=		"		noteDateYear + noteDateMonth <= ? ";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = ?";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_prevdate);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			try
			{
				object lo_sum = oleDbCommand1.ExecuteScalar();
				// Balance = income 'N' − income 'Y' − expense 'N' + expense 'Y'. For example, 1000
				// − 100 − 600 + 50 = 350.
				if (lo_sum != DBNull.Value) ll_prevyearremain = ll_prevyearremain - Convert.ToInt64(lo_sum);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
				dw_list.SetRedrawOn();
				return;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql +=		"		noteDateYear + noteDateMonth <= ? ";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = ?";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_prevdate);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			try
			{
				object lo_sum = oleDbCommand1.ExecuteScalar();
				if (lo_sum != DBNull.Value) ll_prevyearremain = ll_prevyearremain - Convert.ToInt64(lo_sum);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
				dw_list.SetRedrawOn();
				return;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql +=		"		noteDateYear + noteDateMonth <= ? ";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = ?";
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", ls_prevdate);
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			try
			{
				object lo_sum = oleDbCommand1.ExecuteScalar();
				if (lo_sum != DBNull.Value) ll_prevyearremain = ll_prevyearremain + Convert.ToInt64(lo_sum);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();
				dw_list.SetRedrawOn();
				return;
			}
			oleDbCommand1.Dispose();

			// In January the balance is also written as that row's income for the month.
			if (li_month == 1 && li_findrow > 0)
			{
				dw_list.SetItemDouble(li_findrow, "income", Convert.ToDouble(ll_prevyearremain));
			}

			// The row's year-to-date total is replaced by the balance, overwriting the sum written
			// earlier.
			if (li_findrow > 0)
			{
				dw_list.SetItemDouble(li_findrow, "scodetotal", Convert.ToDouble(ll_prevyearremain));
			}

			if (li_findrow > 0)
			{
				// The prevyearremain column on every row gets the balance, or 0 when the month is
				// 0 or 1. Nothing is written if the row was not found.
				if (li_month < 2)
					ll_prevyearremain = 0;
				for (int i = 1; i <= dw_list.RowCount; i++)
				{
					dw_list.SetItemDouble(i, "prevyearremain", Convert.ToDouble(ll_prevyearremain));
				}

			}

			// Closes the connection that was opened before the first query; redraw is restored
			// after all the updates.
			oleDbConnection1.Close();
			dw_list.SetRedrawOn();
		}

    }
}
