/*
 * Builds the cash-book grid dw_list from an OLE DB database and loads the per-note settings the
 * grid depends on. On load and reload, settings such as line type, closing date and the print-date
 * flag are read from zalveNixInformation into form fields that readDwMain then uses. readDwMain
 * first maps account codes to their labels and computes the opening balance from all notes before
 * the selected period. It then streams the period's notes into the grid with a running balance,
 * and afterwards overwrites some totals with year-to-date sums. Every query that calls
 * addNoteIdParameter is filtered by the same note id, and each method that queries opens the
 * shared connection when it is closed and closes it when done.
 */
namespace zalveNix
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.OleDb;
	using System.Windows.Forms;
	using Sybase.DataWindow;

	public partial class FormCashManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Binds the note id to the single ? placeholder of the command just built in
		/// oleDbCommand1. OLE DB parameters are positional, so the name is ignored. It must be
		/// called after each new OleDbCommand, because a fresh command has no parameters. A null
		/// password binds as an empty string.
		/// </summary>
		private void addNoteIdParameter()
		{
			oleDbCommand1.Parameters.AddWithValue( "@noteid", FormZalveNixMain.is_password == null ? "" : FormZalveNixMain.is_password );
		}

		/// <summary>
		/// Rebuilds dw_list for the year, month and data type chosen in the combo boxes. When
		/// ab_scrollChk is true and rows exist, the last row is selected and scrolled into view.
		/// </summary>
		public void readDwMain(bool ab_scrollChk)
		{
			string ls_sql = "";
			string ls_yearMonth = "";
			string ls_scodeText = "";
			// Year combo index 0 is 2005, so index 8 gives 2013.
			int li_year = comboBoxYear.SelectedIndex + 2005;
			int li_row = 0;
			int li_row_chk = 0;
			Int64 li_money = 0;
			Int64 li_money_cal = 0;
			Int64 li_income = 0;
			int li_curRows = dw_list.CurrentRow;
			// Month combo index 0 means the whole year; indexes 1 to 12 are January to December.
			int li_selectMonth = comboBoxMonth.SelectedIndex;

			// Parallel lists: lal_codeKey holds type followed by sCode (type "1" and code "101"
			// give "1101"), and lal_codeText holds that code's label at the same index.
			ArrayList lal_codeKey = new ArrayList();
			ArrayList lal_codeText = new ArrayList();
			int li_addedMoney = getStartMoney( li_year );

			if( oleDbConnection1.State == System.Data.ConnectionState.Closed ) oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql += "		type, sCode, sCodeText ";
			ls_sql += "	from ";
			ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			// Picks which c_year set of account codes labels the rows. Years before 2010 use 2009
			// and 2010-2011 use 2010. In 2012, January and February use the 2010 set and
			// whole-year or March onward use 2012; later years use 2012.
			if( li_year < 2010 )
			{
				ls_sql += "		c_year = '2009' and ";
			}
			else if( li_year < 2012 )
			{
				ls_sql += "		c_year = '2010' and ";
			}
			else
			{
				if( li_selectMonth == 0 )
				{
					ls_sql += "		c_year = '2012' and ";
				}
				else if( li_year == 2012 && li_selectMonth < 3 )
				{
					ls_sql += "		c_year = '2010' and ";
				}
				else
				{
					ls_sql += "		c_year = '2012' and ";
				}
			}
			// Code 999 gets no label entry.
			ls_sql += "		sCode <> '999' ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);

			OleDbDataReader dr;
			try
			{
				dr = oleDbCommand1.ExecuteReader();
				while( dr.Read() )
				{
					lal_codeKey.Add( dr.GetString( 0 ) + dr.GetString( 1 ) );
					lal_codeText.Add( dr.GetString( 2 ) );
				}
				dr.Close();
				oleDbCommand1.Dispose();
			}
			catch( Exception oExpt )
			{
				// A failed code read only shows the message. The lists stay empty, so every row
				// later falls back to the deleted-code label.
				System.Windows.Forms.MessageBox.Show( oExpt.Message );
			}

			string ls_startDate = "";
			string ls_endDate = "";
			int li_startYear = li_year - 1;
			int li_endMonth = comboBoxMonth.SelectedIndex - 1;
			int li_incomeTotal = 0;
			int li_outoutTotal = 0;
			// Start of the previous year, e.g. "201200" for 2013; it is the lower bound of the
			// between ranges below.
			string ls_prevStartDate = li_startYear.ToString() + "00";

			// ls_endDate is the last yyyymm counted into the opening balance. Whole year and
			// January end at the previous year + "99", which sorts after every month. Later months
			// end at the previous month, e.g. 2013 with May (index 5) gives "201304".
			if( comboBoxMonth.SelectedIndex == 0 )
			{
				ls_endDate = li_startYear.ToString() + "99";
			}			
			// Picks the opening-row label: the previous-year carryover text for whole year or
			// January, otherwise the last-month balance text.
			if( comboBoxMonth.SelectedIndex < 2 )
			{
				ls_scodeText = "전년도 이월금";
				ls_endDate = li_startYear + "99";	
			}
			else
			{
				ls_scodeText = "지난달 이월 잔액";
				ls_endDate = li_year.ToString();
				if( li_endMonth < 10 )
				{
					ls_endDate = ls_endDate + "0" + li_endMonth.ToString();
				}
				else
				{
					ls_endDate += li_endMonth.ToString();
				}
			}

			// li_income becomes the opening balance: net income minus net expense of all notes up
			// to ls_endDate. Rows with minus = 'Y' are returns and count against their own type,
			// so income returns subtract and expense returns add back.
			li_income = 0;
			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_endDate + "' ";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = ? ";
			
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			try
			{
				// When no rows match, SUM yields DBNull and Convert.ToInt64 throws. The catch then
				// leaves li_income unchanged, so an empty set counts as zero.
				li_income += Convert.ToInt64( oleDbCommand1.ExecuteScalar() );
			}
			catch( Exception oExpt )
			{
				string aa = oExpt.Message;
			}
			oleDbCommand1.Dispose();

			Console.WriteLine("--------------");
			Console.WriteLine( ls_sql );				
			Console.WriteLine( li_income.ToString(), "1" );

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			// li_incomeTotal is the same net income, limited to the range from the start of the
			// previous year up to ls_endDate.
			ls_sql += "		(noteDateYear + noteDateMonth between '"+ ls_prevStartDate + "' and + '" + ls_endDate+ "') ";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = ? ";
			
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			try
			{
				li_incomeTotal = Convert.ToInt32( oleDbCommand1.ExecuteScalar() );
			}
			catch( Exception oExpt )
			{
				string aa = oExpt.Message;
				li_incomeTotal = 0;
			}			
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_endDate + "' ";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = ? ";
			
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			try
			{
				li_income -= Convert.ToInt64( oleDbCommand1.ExecuteScalar() );
			}
			catch( Exception oExpt )
			{
				string aa = oExpt.Message;
			}
			oleDbCommand1.Dispose();
			Console.WriteLine( li_income.ToString(), "2" );

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		(noteDateYear + noteDateMonth between '"+ ls_prevStartDate + "' and + '" + ls_endDate+ "') ";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = ? ";
			
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			try
			{
				li_incomeTotal -= Convert.ToInt32( oleDbCommand1.ExecuteScalar() );
			}
			catch( Exception oExpt )
			{
				string oo = oExpt.Message;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_endDate + "' ";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = ? ";
			
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			try
			{
				li_income -= Convert.ToInt64( oleDbCommand1.ExecuteScalar() );
			}
			catch( Exception oExpt )
			{
				string aa = oExpt.Message;
			}
			oleDbCommand1.Dispose();
			Console.WriteLine( li_income.ToString(), "3" );			

			// li_outoutTotal is the net expense over that same range.
			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		(noteDateYear + noteDateMonth between '"+ ls_prevStartDate + "' and + '" + ls_endDate+ "') ";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = ? ";
			
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			try
			{
				li_outoutTotal = Convert.ToInt32( oleDbCommand1.ExecuteScalar() );
			}
			catch( Exception oExpt )
			{
				string ww = oExpt.Message;
				li_outoutTotal = 0;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear + noteDateMonth <= '" + ls_endDate + "' ";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = ? ";
			
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			try
			{
				li_income += Convert.ToInt64( oleDbCommand1.ExecuteScalar() );
			}
			catch( Exception oExpt )
			{
				string aa = oExpt.Message;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		(noteDateYear + noteDateMonth between '"+ ls_prevStartDate + "' and + '" + ls_endDate+ "') ";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = ? ";
			
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			try
			{
				li_outoutTotal -= Convert.ToInt32( oleDbCommand1.ExecuteScalar() );
			}
			catch( Exception oExpt )
			{
				string aa = oExpt.Message;
			}
			oleDbCommand1.Dispose();

			// Redraw is off and ib_retrieve is true while the rows are rebuilt; both are restored
			// near the end.
			dw_list.SetRedrawOff();
			ib_retrieve = true;
			dw_list.Reset();

			// ld_lastRowCash stays 0 here, so without the unlimited-cash flag a previous-month
			// opening row shows 0 real income.
			double ld_lastRowCash = 0;
			bool lb_unlimitedCash = false;
			ls_sql = " select ";
			ls_sql += "		cashNoteMonth ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			// A NULL cashNoteMonth or no row for this noteid reads as "", so the flag is false.
			if( Convert.ToString( oleDbCommand1.ExecuteScalar() ).Trim() == "Y" ) lb_unlimitedCash = true;
			else lb_unlimitedCash = false;
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		noteNo, noteDateYear, noteDateMonth, noteDateDay, noteMemo, ";
			ls_sql += "		sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, noteOrder, reportMemo ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";

			// Whole year selects by year and sets the summary band height to 22. A single month
			// selects by zero-padded yyyymm, e.g. 2013 with index 5 gives "201305".
			if( comboBoxMonth.SelectedIndex == 0 )
			{
				ls_sql += "		noteDateYear = '" + li_year.ToString() + "' ";
				dw_list.Modify("DataWindow.Summary.Height='22'" );
			}
			else
			{				
				int li_month = comboBoxMonth.SelectedIndex;
				if( li_month < 10 )
				{
					ls_yearMonth = li_year.ToString() + "0" + li_month.ToString();
				}
				else
				{
					ls_yearMonth = li_year.ToString() + li_month.ToString();					
				}
				ls_sql += "		noteDateYear + noteDateMonth = '" + ls_yearMonth + "' ";				
			}
			// Data type index 1 or 2 becomes dataType '1' (income) or '2' (expense); index 0 shows
			// both.
			if( comboBoxDataType.SelectedIndex != 0 ) ls_sql += "		and datatype = '" + comboBoxDataType.SelectedIndex.ToString() + "' ";
			ls_sql += "		and noteid = ? ";
			ls_sql += " order by ";
			ls_sql += "		noteDateYear asc, noteDateMonth asc, noteDateDay asc, noteOrder asc ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			dr = oleDbCommand1.ExecuteReader();

			// li_row_summaryRow counts month changes between consecutive notes. li_output and
			// li_realOutput keep running signed income and expense.
			int li_row_summaryRow = 0;
			Int64 li_output = 0;
			Int64 li_realOutput = 0;
			string ls_prevMonth = "";
			while( dr.Read() )
			{
				// Before the first note, row 1 is inserted as the opening-balance row. Its
				// noteDateShort of "0000" keeps it on top when the grid is later sorted by
				// noteDateShort.
				if( dw_list.RowCount == 0 )
				{
					dw_list.InsertRow( 1 );
					dw_list.SetItemString( 1, "closingDate", is_closingDate );
					dw_list.SetItemString( 1, "noteMemo", ls_scodeText );

					// A previous-year carryover row always shows the balance as income. A
					// previous-month opening row shows it only when ib_prevMonthSumChk is set, and
					// shows real income only under the unlimited-cash flag.
					if( ls_scodeText == "전년도 이월금" )
					{
						dw_list.SetItemDouble( 1, "realincome", (double)li_income );						
						dw_list.SetItemDouble( 1, "income", (double)li_income );
					}
					else if( ib_prevMonthSumChk )
					{
						dw_list.SetItemDouble( 1, "income", (double)li_income );
						if( lb_unlimitedCash ) dw_list.SetItemDouble( 1, "realincome", (double)li_income );						
						else dw_list.SetItemDouble( 1, "realincome", ld_lastRowCash );						
					}
					else
					{
						if( dr.GetString( 2 ) == "01" )
						{
							dw_list.SetItemDouble( 1, "realincome", (double)li_income );						
							dw_list.SetItemDouble( 1, "income", (double)li_income );
						}
					}

					dw_list.SetItemString( 1, "yearMonth", dr.GetString( 1 ) + dr.GetString( 2 ) );
					dw_list.SetItemString( 1, "noteDateShort", "0000" );
					dw_list.SetItemDouble( 1, "remain", (double)li_income );
					if( ls_scodeText == "전년도 이월금" )
					{
						dw_list.SetItemString( 1, "proofno", "1" );
						dw_list.SetItemString( 1, "printdate", "수입 결의서" );
					}
				}

				// InsertRow(0) appends after the last row, so notes keep the query's date and
				// noteOrder order.
				li_row = dw_list.InsertRow( 0 );
				dw_list.SetItemString( li_row, "closingDate", is_closingDate );
				dw_list.SetItemDouble( li_row, "noteNo", dr.GetInt32( 0 ) );
				dw_list.SetItemString( li_row, "noteDate", dr.GetString( 1 ) + dr.GetString( 2 ) + dr.GetString( 3 ) );
				dw_list.SetItemString( li_row, "noteDateShort", dr.GetString( 2 ) + dr.GetString( 3 ) );
				dw_list.SetItemString( li_row, "yearMonth", dr.GetString( 1 ) + dr.GetString( 2 )  );

				// With line type 0, CR and LF are removed from the memo and it is cut to its first
				// 25 characters, so a 30-character memo keeps 25. Other line types keep the memo
				// as stored.
				if( ii_lineType == 0 )
				{
					if( dr.GetString( 4 ).Replace("\r", "").Replace("\n", "").Length > 25 ) dw_list.SetItemString( li_row, "noteMemo", dr.GetString( 4 ).Replace("\r", "").Replace("\n", "").Substring( 0, 25 ) );
					else dw_list.SetItemString( li_row, "noteMemo", dr.GetString( 4 ).Replace("\r", "").Replace("\n", "") );

					if( dr.GetString( 4 ).Replace("\r", "").Replace("\n", "").Length > 25 ) dw_list.SetItemString( li_row, "noteMemo_o", dr.GetString( 4 ).Replace("\r", "").Replace("\n", "").Substring( 0, 25 ) );
					else dw_list.SetItemString( li_row, "noteMemo_o", dr.GetString( 4 ).Replace("\r", "").Replace("\n", "") );
				}
				else
				{
					dw_list.SetItemString( li_row, "noteMemo", dr.GetString( 4 ) );
					dw_list.SetItemString( li_row, "noteMemo_o", dr.GetString( 4 ) );
				}

				dw_list.SetItemString( li_row, "scode", dr.GetString( 5 ) );
				dw_list.SetItemString( li_row, "proofno", dr.GetString( 6 ) );
				dw_list.SetItemDouble( li_row, "noteOrder", dr.GetInt32( 12 ) );
				dw_list.SetItemString( li_row, "reportMemo", dr.GetString( 13 ) );

				// A new month is counted only after the first note, so notes from a single month
				// leave the counter at 0 and the summary band is hidden later.
				if( ls_prevMonth != dr.GetString( 2 ) && ls_prevMonth != "" ) li_row_summaryRow++;
				ls_prevMonth = dr.GetString( 2 );

				// Income: the income column shows the stored amount, while realincome and the
				// balance use the signed amount, which is negative for returns. A balance of 1000
				// followed by a return of 200 gives realincome -200 and remain 800.
				if( dr.GetString( 9 ) == "1" )
				{
					li_money = dr.GetInt32( 7 );
					if( dr.GetString( 8 ) == "Y" ) li_money_cal = -li_money;
					else li_money_cal = li_money;
					li_output += li_money_cal;
					dw_list.SetItemDouble( li_row, "income", (double)li_money );
					if( li_row != 1 ) dw_list.SetItemDouble( li_row, "realincome", (double)li_money_cal );
					dw_list.SetItemString( li_row, "datatype", "1" );
					// IndexOf gives -1 for a code missing from lal_codeKey, so the indexer throws
					// and the catch labels the row as a deleted code. Code "0" is labeled as unset
					// instead.
					li_row_chk = lal_codeKey.IndexOf( "1" + dr.GetString( 5 ) );
					try
					{
						ls_scodeText = lal_codeText[li_row_chk].ToString();
					}
					catch( Exception oExpt )
					{
						ls_scodeText = "삭제한 관항목 코드";
					}
					if( dr.GetString( 5 ) == "0" ) ls_scodeText = "[관항목 미설정]";
					dw_list.SetItemString( li_row, "scodetext", ls_scodeText );
					li_income += li_money_cal;
				}
				else
				{
					// Expense: output shows the stored amount and realoutput the signed one. The
					// signed amount is subtracted from the balance, so an expense return of 300
					// raises it by 300.
					li_money = dr.GetInt32( 7 );		
					if( dr.GetString( 8 ) == "Y" ) li_money_cal = -li_money;
					else li_money_cal = li_money;
					li_realOutput += li_money_cal;

					dw_list.SetItemDouble( li_row, "output", (double)li_money );					
					dw_list.SetItemDouble( li_row, "realoutput", (double)li_money_cal );
					dw_list.SetItemString( li_row, "datatype", "2" );
					li_row_chk = lal_codeKey.IndexOf( "2" + dr.GetString( 5 ) );
					try
					{
						ls_scodeText = lal_codeText[li_row_chk].ToString();
					}
					catch( Exception oExpt )
					{
						ls_scodeText = "삭제한 관항목 코드";
					}
					if( dr.GetString( 5 ) == "0" ) ls_scodeText = "[관항목 미설정]";
					dw_list.SetItemString( li_row, "scodetext", ls_scodeText );
					li_income -= li_money_cal;
				}

				// With showPrintDate "Y", the stored printDate is shown. Otherwise the column gets
				// a form name chosen by type and minus: the return form for any return, else the
				// income or expense form.
				if( is_showPrintDate == "Y" ) dw_list.SetItemString( li_row, "printdate", dr.GetString( 10 ) );				
				else
				{
					if( dr.GetString( 9 ) == "1" )
					{
						if( dr.GetString( 8 ) == "Y" ) dw_list.SetItemString( li_row, "printdate", "반납 결의서" );						
						else dw_list.SetItemString( li_row, "printdate", "수입 결의서" );						
					}
					else
					{
						if( dr.GetString( 8 ) == "Y" ) dw_list.SetItemString( li_row, "printdate", "반납 결의서" );
						else dw_list.SetItemString( li_row, "printdate", "지출 결의서" );
					}
				} 

				dw_list.SetItemDouble( li_row, "notetype", dr.GetInt32( 11 ) );
				// remain is the running balance after this note, and total_2 is the running signed
				// expense of the period.
				dw_list.SetItemDouble( li_row, "remain", (double)li_income );
				dw_list.SetItemDouble( li_row, "total_2", (double)li_realOutput );
			}		
			dr.Close();
			oleDbCommand1.Dispose();

			// ls_monthVal caps the year-to-date sums: "99" for whole year, else the zero-padded
			// month. Index 3 gives "03", so months "00" through "03" are summed.
			int li_monthVal = comboBoxMonth.SelectedIndex;
			string ls_monthVal = li_monthVal.ToString();
			if( ls_monthVal == "0" ) ls_monthVal = "99";
			else if( ls_monthVal.Length == 1 ) ls_monthVal = "0" + ls_monthVal;

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear = '" + li_year.ToString() + "'";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteid = ? ";
			ls_sql += "		and noteDateMonth between '00' and '" + ls_monthVal + "'";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			// li_output is replaced by year-to-date net income, except in the expense-only view,
			// where it keeps the loop total. ExecuteScalar().ToString() turns DBNull into "", so
			// Convert.ToInt64 throws. The first catch then sets 0, while the return query's catch
			// keeps the prior value.
			if( comboBoxDataType.SelectedIndex != 2 )
			{
				try
				{
					li_output = Convert.ToInt64( oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch( Exception oExpt )
				{
					li_output = 0;
				}
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear = '" + li_year.ToString() + "'";
			ls_sql += "		and dataType = '1' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteid = ? ";
			ls_sql += "		and noteDateMonth between '00' and '" + ls_monthVal + "'";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);			
			addNoteIdParameter();
			if( comboBoxDataType.SelectedIndex != 2 )
			{
				try
				{
					li_output -= Convert.ToInt64( oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch( Exception oExpt )
				{
				}
			}
			oleDbCommand1.Dispose();

			// li_realOutput is replaced by year-to-date net expense through the chosen month, with
			// the same empty-result handling.
			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear = '" + li_year.ToString() + "'";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'N' ";
			ls_sql += "		and noteDateMonth between '00' and '" + ls_monthVal + "'";
			ls_sql += "		and noteid = ? ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			try
			{
				li_realOutput = Convert.ToInt64( oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch( Exception e )
			{
				li_realOutput = 0;
			}
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		sum (noteMoney) ";
			ls_sql += "	from ";
			ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		noteDateYear = '" + li_year.ToString() + "'";
			ls_sql += "		and dataType = '2' ";
			ls_sql += "		and minus = 'Y' ";
			ls_sql += "		and noteDateMonth between '00' and '" + ls_monthVal + "'";
			ls_sql += "		and noteid = ? ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);			
			addNoteIdParameter();
			try
			{
				li_realOutput -= Convert.ToInt64( oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch( Exception e )
			{
			}
			oleDbCommand1.Dispose();

			// With no notes the loop never ran, so the opening row is added here. ls_scodeText
			// still holds the opening label, because only the loop overwrites it.
			if( dw_list.RowCount == 0 )
			{
				dw_list.InsertRow( 1 );
				dw_list.SetItemString( 1, "closingDate", is_closingDate );
				dw_list.SetItemString( 1, "noteMemo", ls_scodeText );
				if( ls_scodeText == "전년도 이월금" )
				{
					dw_list.SetItemDouble( 1, "realincome", (double)li_income );
					dw_list.SetItemDouble( 1, "income", (double)li_income );
				}
				else if( ib_prevMonthSumChk )
				{
					dw_list.SetItemDouble( 1, "income", (double)li_income );
					dw_list.SetItemDouble( 1, "realincome", 0 );
				}

				dw_list.SetItemDouble( 1, "remain", (double)li_income );
				if( ls_scodeText == "전년도 이월금" )
				{
					dw_list.SetItemString( 1, "proofno", "1" );
					dw_list.SetItemString( 1, "printdate", "수입 결의서" );
				}
			}

			// In the expense-only view, every row's remain becomes the negated year-to-date net
			// expense.
			if( comboBoxDataType.SelectedIndex != 1 )
			{
				if( comboBoxDataType.SelectedIndex == 2 )
				{
					for( li_row = 1; li_row < dw_list.RowCount + 1; li_row++ )
					{
						dw_list.SetItemDouble( li_row, "remain", (double)-li_realOutput );
					}
				}
			}
			if( dw_list.RowCount > 0 )
			{
				// For a single month, income-only rows get total_2 = li_addedMoney + li_output -
				// remain, e.g. 500 + 2000 - 1500 = 1000. The other views get the year-to-date net
				// expense on every row, replacing the running value.
				if( comboBoxMonth.SelectedIndex > 0 )
				{
					if( comboBoxDataType.SelectedIndex == 1 )
					{
						for( li_row = 1; li_row < dw_list.RowCount + 1; li_row++ )//수입
						{
							dw_list.SetItemDouble( li_row, "total_2", (double)( li_addedMoney + li_output - Convert.ToInt32( dw_list.GetItemDouble( li_row, "remain" ) ) ) );
						}
					}
					else
					{
						for( li_row = 1; li_row < dw_list.RowCount + 1; li_row++ )//전체, 지출
						{
							dw_list.SetItemDouble( li_row, "total_2", (double)li_realOutput );
						}
					}
				}
			}

			ib_retrieve = false;
			if( li_row_summaryRow < 1 ) dw_list.Modify("datawindow.summary.height='0'");
			// Sorting by noteDateShort (mmdd) and then noteOrder keeps the "0000" opening row on
			// top.
			if( dw_list.RowCount > 0 )
			{
				dw_list.SetSort("notedateshort a, noteorder a");
				dw_list.Sort();
			}
			if( ab_scrollChk && dw_list.RowCount > 0 )
			{
				dw_list.SetRow( dw_list.RowCount );
				dw_list.ScrollToRow( dw_list.RowCount );
			}
			dw_list.SetRedrawOn();
			dw_list.SetColumn( "noteMemo" );

			// Filtered views set remainView to "N" on every row after redraw is back on.
			if( comboBoxDataType.SelectedIndex > 0 )
			{
				for( li_row = 1; li_row < dw_list.RowCount + 1; li_row++ )
				{
					dw_list.SetItemString( li_row, "remainView", "N" );
				}
			}

			oleDbConnection1.Close();
		}

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only 2012 with whole year selected shows a warning that account codes changed that
			// year; the grid is rebuilt in every case.
			int li_year = comboBoxYear.SelectedIndex + 2005;						
			if( li_year == 2012 && comboBoxMonth.SelectedIndex == 0 )
			{
				MessageBox.Show( "2012 년 회계의 경우 변동된 계정들로 인해 현금 출납부 전체월 출력시 바뀐 계정을 기준으로 출력됩니다.\r\n\r\n전체로 출력시에는 1~2 월 자료 중에서 세출의 136, 137 번 계정의 경우 삭제된 계정으로 출력될 수 있습니다.", FormZalveNixMain.is_ezTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			readDw();
		}

		/// <summary>
		/// Fills ial_incomeCode and ial_incomeCodeText for codeType "1", or the output lists for
		/// any other type, from searchCodeTable. searchData is split at commas, and each piece is
		/// added together with the row's code. The lists stay parallel, with a code repeated once
		/// per piece, and they are appended to, not cleared.
		/// </summary>
		private void loadSearchCode()
		{
			string ls_sql = "";
			string ls_codeText = "";
			string ls_endText = "";
			int li_start = 0;

			int li_end = 0;
			if( oleDbConnection1.State == System.Data.ConnectionState.Closed ) oleDbConnection1.Open();
			ls_sql = " select ";
			ls_sql += "		codeType, code, searchData ";
			ls_sql += " from ";
			ls_sql += "		searchCodeTable ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			OleDbDataReader dr = oleDbCommand1.ExecuteReader();
			while( dr.Read() )
			{
				li_start = 0;
				li_end = 0;
				ls_codeText = dr.GetString( 2 );
				// Only text followed by a comma becomes a piece: "a,b," yields a and b, "a,b"
				// yields only a, and text with no comma adds nothing.
				while( li_end > -1 )
				{
					li_end = ls_codeText.IndexOf( ",", li_start );					
					if( li_end < 0 ) break;
					
					ls_endText = ls_codeText.Substring( li_start, li_end - li_start );
					if( dr.GetString( 0 ) == "1" )
					{
						ial_incomeCode.Add( dr.GetString( 1 ) );
						ial_incomeCodeText.Add( ls_endText );
					}
					else
					{
						ial_outputCode.Add( dr.GetString( 1 ) );
						ial_outputCodeText.Add( ls_endText );
					}
					li_start = li_end + 1;
				}
			}		
			dr.Close();
			oleDbCommand1.Dispose();			
			oleDbConnection1.Close();			
		}

		/// <summary>
		/// Reads line type and closing date for the note, then sets the combos to the current month
		/// and year. May 2013 gives month index 5 and year index 8, and the data type is set to
		/// both. It then loads the budget base and the search codes.
		/// </summary>
		private void FormCashManager_Load(object sender, System.EventArgs e)
		{
			string ls_sql = "";
			if( oleDbConnection1.State == System.Data.ConnectionState.Closed ) oleDbConnection1.Open();

			ls_sql = " select ";
			ls_sql += "		lineType ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);			
			addNoteIdParameter();
			// With no zalveNixInformation row, ExecuteScalar returns null, which Convert.ToInt32
			// turns into 0.
			ii_lineType = Convert.ToInt32( oleDbCommand1.ExecuteScalar() );
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		closingDate ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			// A failed closingDate read shows the error and keeps the earlier is_closingDate.
			try
			{
				is_closingDate = Convert.ToString( oleDbCommand1.ExecuteScalar() );
			}
			catch( Exception oExpt )
			{
				MessageBox.Show( oExpt.Message, "fm_L_2" );
			}
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			comboBoxMonth.SelectedIndex = DateTime.Now.Month;
			comboBoxYear.SelectedIndex = DateTime.Now.Year - 2005;
			comboBoxDataType.SelectedIndex = 0;

			loadBudgetBase();			

			loadSearchCode();
		}

		/// <summary>
		/// Re-reads the line type and the showPrintDate flag, reloads the budget base, then
		/// rebuilds the grid through readDw.
		/// </summary>
		public void reload()
		{
			string ls_sql = "";

			if( oleDbConnection1.State == System.Data.ConnectionState.Closed ) oleDbConnection1.Open();
			ls_sql = " select ";
			ls_sql += "		lineType ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);			
			addNoteIdParameter();
			ii_lineType = Convert.ToInt32( oleDbCommand1.ExecuteScalar() );
			oleDbCommand1.Dispose();

			ls_sql = " select ";
			ls_sql += "		showPrintDate ";
			ls_sql += "	from ";
			ls_sql += "		zalveNixInformation ";
			ls_sql += "	where ";
			ls_sql += "		noteid = ? ";
			oleDbCommand1 = new OleDbCommand( ls_sql, oleDbConnection1);
			addNoteIdParameter();
			// With no row, ExecuteScalar returns null and ToString throws, so the flag becomes ""
			// and stored print dates are not shown.
			try
			{
				is_showPrintDate = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch( Exception oExpt )
			{
				is_showPrintDate = "";
			}
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			loadBudgetBase();			

			readDw();
		}
	}
}
