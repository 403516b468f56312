/*
 * Fills the form's dw_list DataWindow from an OLE DB database in two ways. readCode2 builds a code
 * listing: it first reads L-level and M-level code texts into two parallel lists, then writes one
 * DataWindow row per detail code and joins each row's L and M codes to their texts. loadAllTree
 * builds a ledger for one code over a range of months. It derives the budget from the base,
 * supplementary and transfer tables, subtracts what earlier months used, and lists each entry with
 * running sums and the remaining balance; for income code 711 it also appends a prior-year
 * carry-over row. Both methods share oleDbConnection1 and oleDbCommand1, open the connection only
 * when it is closed, and close it on their normal paths.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Text;
using Sybase.DataWindow;

//codeTable 구조
/*		
				scode, scodetext, 
				mcode, mcodetext, 
				lcode, lcodetext,
				type, content
*/
namespace zalveNix
{
	public partial class FormPrint : System.Windows.Forms.Form
	{
		/// <summary>
		/// ai_dataType selects the rows. 0 takes the first ACode ranges and type '1' rows, 1 takes
		/// the second ranges and type '2' rows, and 2 spans both ranges and all types. li_year and
		/// li_month only choose the c_year code set.
		/// </summary>
		public	void	readCode2 ( int ai_dataType, int li_year, int li_month )
		{
			string	ls_scode = "";
			string ls_mcode = "";
			string ls_code = "";
			int li_row = 0;
			int li_find = 0;

			//데이터베이스를 연다
			try
			{
				if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
				{
					this.oleDbConnection1.Open();
				}
			}
			catch ( Exception e )
			{
				MessageBox.Show (e.Message);
			}

			// arcode and artext are parallel lists: artext[i] is the text for arcode[i]. L codes
			// are added first and M codes after them in the same lists, so IndexOf returns the
			// earliest entry whose code string matches.
			System.Collections.ArrayList arcode = new System.Collections.ArrayList();
			System.Collections.ArrayList artext = new System.Collections.ArrayList();
                    
			ls_scode = " select ";
			ls_scode += "\t\tLCode, LCodeText ";
			ls_scode += " from ";
            ls_scode += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_scode += "\twhere ";
			// Picks the code set by date. Years before 2010 use '2009'. Years 2010 and 2011 use
			// '2010'. In 2012, January and February still use '2010' and March onward
			// uses '2012'. Later years use '2012'. For example, 2013 month 2 gives '2012'.
			if ( li_year < 2010 )
			{
                ls_scode += "\t\tc_year = '2009' and ";
			}
			else if ( li_year < 2012 )
			{
                ls_scode += "\t\tc_year = '2010' and ";
			}
            else if (li_year == 2012 && li_month < 3)
            {
                ls_scode += "\t\tc_year = '2010' and ";
            }
			else
			{
                ls_scode += "\t\tc_year = '2012' and ";
			}

			if ( ai_dataType == 0 )
			{
				ls_scode += "\t\tACode between '100' and '199' ";
			}
			else if ( ai_dataType == 1 )
			{
				ls_scode += "\t\tACode between '2000' and '2999' ";
			}
			else if ( ai_dataType == 2 )
			{
				ls_scode += "\t\tACode between '100' and '2999' ";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			System.Data.OleDb.OleDbDataReader icode = oleDbCommand1.ExecuteReader();

			while ( icode.Read() )
			{
				// Rows whose text is blank after trimming are not stored, so a later lookup for
				// such a code misses and the row gets the fallback text.
				if ( icode.GetString(1).Trim().Length > 0 )
				{
					arcode.Add ( icode.GetString(0) );
					artext.Add ( icode.GetString(1) );
				}
			}
			icode.Close();
			oleDbCommand1.Dispose();

			ls_scode = " select ";
			ls_scode += "\t\tMCode, MCodeText ";
			ls_scode += " from ";
            ls_scode += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_scode += "\twhere ";

			// Uses the same year and month choice as the L query, so all three queries read one
			// code set.
			if ( li_year < 2010 )
			{
                ls_scode += "\t\tc_year = '2009' and ";
			}
			else if ( li_year < 2012 )
			{
                ls_scode += "\t\tc_year = '2010' and ";
			}
            else if (li_year == 2012 && li_month < 3)
            {
                ls_scode += "\t\tc_year = '2010' and ";
            }
			else
			{
                ls_scode += "\t\tc_year = '2012' and ";
			}
			
			// M code '999' is left out of the text lists.
			ls_scode += "\t\tMCode <> '999' ";
			if ( ai_dataType == 0 )
			{
				ls_scode += "\t\tand ACode between '10000' and '19999'";
			}
			else if ( ai_dataType == 1 )
			{
				ls_scode += "\t\tand ACode between '2000000' and '2999999'";
			}
			else if ( ai_dataType == 2 )
			{
				ls_scode += "\t\tand ACode between '10000' and '2999999'";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			icode = oleDbCommand1.ExecuteReader();

			while ( icode.Read() )
			{
				if ( icode.GetString(1).Trim().Length > 0 )
				{
					arcode.Add ( icode.GetString(0) );
					artext.Add ( icode.GetString(1) );
				}
			}
			icode.Close();
			oleDbCommand1.Dispose();

			ls_scode = " select ";
			ls_scode += "\t\tACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content, type ";
			ls_scode += " from ";
            ls_scode += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_scode += "\twhere ";
			if ( li_year < 2010 )
			{
                ls_scode += "\t\tc_year = '2009' and ";
			}
			else if ( li_year < 2012 )
			{
                ls_scode += "\t\tc_year = '2010' and ";
			}
            else if (li_year == 2012 && li_month < 3)
            {
                ls_scode += "\t\tc_year = '2010' and ";
            }
			else
			{
                ls_scode += "\t\tc_year = '2012' and ";
			}

			// Detail rows with sCode '999' are skipped. The type filter is only added for 0 and 1,
			// so dataType 2 lists rows of every type.
			ls_scode += "\t\tsCode <> '999' ";
			if ( ai_dataType == 0 )
			{
				ls_scode += "\t\tand type = '1' ";
			}
			else if ( ai_dataType == 1 )
			{
				ls_scode += "\t\tand type = '2' ";
			}
			ls_scode += "\torder by LCode asc, MCode asc, SCode asc ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			icode = oleDbCommand1.ExecuteReader();
			// Reset clears any earlier listing. InsertRow(0) appends each new row at the end, so
			// the DataWindow keeps the L, M, S order of the query.
			dw_list.Reset();
			string ls_detail;
			while ( icode.Read() )
			{
				li_row = dw_list.InsertRow ( 0 );
				dw_list.SetItemString ( li_row, "acode", icode.GetString(0) );
				dw_list.SetItemString ( li_row, "lcode", icode.GetString(1) );
				ls_scode = icode.GetString(1);
				li_find = arcode.IndexOf ( ls_scode );
				// An L code that has no non-blank text row falls back to the text "내용없음".
				ls_detail = li_find >= 0 ? artext[li_find].ToString() : "내용없음";
				dw_list.SetItemString ( li_row, "lcodetext", icode.GetString(1) + " " + ls_detail );
				dw_list.SetItemString ( li_row, "datatype", icode.GetString(8) );
				ls_scode = icode.GetString(3);
				li_find = arcode.IndexOf ( ls_scode );
				// IndexOf returns -1 for an M code with no stored text, so artext[-1] throws and
				// the catch supplies the fallback text. The result matches the conditional used
				// for L codes.
				try
				{
					ls_detail = artext[li_find].ToString();
				}
				catch ( Exception e )
				{
					string s = e.Message;
					ls_detail = "내용없음";
				}
				dw_list.SetItemString ( li_row, "mcode", icode.GetString(3) );
				dw_list.SetItemString ( li_row, "mcodetext", icode.GetString(3) + " " + ls_detail );
				dw_list.SetItemString ( li_row, "scode", icode.GetString(5) );
				dw_list.SetItemString ( li_row, "scodetext", icode.GetString(5) + " " + icode.GetString(6) );
				dw_list.GetItemString ( li_row, "lcode" );
				dw_list.GetItemString ( li_row, "mcode" );
			}
			icode.Close();
			oleDbCommand1.Dispose();
			// The connection is closed here, and the check at the top of the method reopens it on
			// the next call.
			oleDbConnection1.Close();
		}

		/// <summary>
		/// as_noteNo is read by position. Characters 0–3 are the year and 4 is the type ('1' is
		/// income, anything else is expense). Characters 5–7 are the code, where '999' means all
		/// codes, 8–9 are the first month and 10–11 the last month of the listed range. For
		/// example, "201323100305" gives year 2013, expense, code 310, months 03 to 05. A string
		/// shorter than 12 characters makes Substring throw.
		/// </summary>
		private void loadAllTree ( string as_noteNo )
		{
			string	ls_scode = "";

			string ls_year, ls_month, ls_day, ls_sCode, ls_sCodeText;
			int li_month, li_day;
			ls_year = as_noteNo.Substring ( 0, 4 );
			ls_month = as_noteNo.Substring ( 8, 2 );
			ls_day = as_noteNo.Substring ( 10, 2 );
			li_month = Convert.ToInt32 ( ls_month );
			li_day = Convert.ToInt32 ( ls_day );

			long ll_remain = 0;

			ls_sCodeText = "";

			string ls_prefix = as_noteNo.Substring ( 4, 1 );
			int li_now = 0;
			int li_changeMinus = 0;
			// Prefix '1' gets the income ledger title and every other prefix gets the expense
			// title.
			if ( ls_prefix == "1" )
			{
				dw_list.Modify ( "t_title.text = '총 계 정 원 장 (수 입)'" );
			}
			else
			{
				dw_list.Modify ( "t_title.text = '총 계 정 원 장 (지 출)'" );
			}
			ls_sCode = as_noteNo.Substring ( 5, 3 );
			string ls_nextMonth = "";
			int li_yearCopy = Convert.ToInt32 ( ls_year );
			int li_type = Convert.ToInt32 ( ls_prefix );
			long ll_budget = 0;
			bool lb_budget = false;

			System.Collections.ArrayList arcode = new System.Collections.ArrayList();
			System.Collections.ArrayList artext = new System.Collections.ArrayList();
                    
			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				this.oleDbConnection1.Open();
			}

			//전체 세체 정목을 읽는다.
			ls_scode = " select ";
			// Reads the code's text for the title. With '999' there is no code filter, and the
			// text that comes back is not used.
			ls_scode += "\t\tsCodeText ";
			ls_scode += "\tfrom ";
			ls_scode += "\t\tcodeTable" + FormZalveNixMain.is_postfix + " ";
			ls_scode += "\twhere ";
			ls_scode += "\t\ttype = ? ";
			if ( ls_sCode != "999" )
			{
				ls_scode += "\t\tand scode = ? ";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue ( "?", ls_prefix );
			if ( ls_sCode != "999" )
			{
				oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
			}
			// ExecuteScalar keeps only the first column of the first row.
			ls_sCodeText = oleDbCommand1.ExecuteScalar().ToString();
			oleDbCommand1.Dispose();

			if ( ls_sCode != "999" )
			{
				// The text is put between single quotes inside the Modify expression.
				dw_list.Modify ( "t_scodetext.text = '" + ls_sCodeText + "'" );
			}
			else
			{
				dw_list.Modify ( "t_scodetext.text = '전체 계정'" );
			}
 
			//예산액을 읽는다.
			//교육청에 보내는 결산자료는 백원 단위로 세팅이 되어지기 때문에
			//현재 이지노트 소스의 주요 핵심들과는 맞지 않다.
			//결산 보고서도 제외하기 때문에 1000원의 예산으로 대체해 버려서
			//전체적인 소스의 혼동 없이도 해결할 수 있다.
			ls_scode = " select ";
			// Sums the base budget for the year, optionally for one code. The year is appended as
			// a number literal, and noteid and sCode are bound to the '?' marks in the order they
			// appear.
			ls_scode += "\t\tsum(budget) ";
			ls_scode += " from ";
            if ( li_type == 1)
            {
				ls_scode += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				ls_scode += "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			
			ls_scode += "\twhere ";
			ls_scode += "\t\tbudgetYear = " + li_yearCopy.ToString();
            ls_scode += "\t\tand noteid = ?";

			if ( ls_sCode != "999" )
			{
				ls_scode += "\t\tand sCode = ? ";
			}

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
			if ( ls_sCode != "999" )
			{
				oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
			}
			try 
			{
				// When no rows match, sum gives DBNull, whose ToString is empty. Convert then
				// throws FormatException and the catch makes the budget 0. The stored amounts are
				// then multiplied by 1000, so 1800 becomes 1,800,000.
				ll_budget = Convert.ToInt64 ( oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch ( Exception )
			{ 
				ll_budget = 0;
			}
			oleDbCommand1.Dispose();

			//원단위 세팅
			ll_budget = ll_budget * 1000;

			//추가경정예산액을 읽는다.
			long	ll_addBudget = 0;
			// Counts the supplementary rows. Only a count above zero leads to reading the
			// supplementary amount below.
			int	li_addBudget = 0;

			ls_scode = " select ";
			ls_scode += "\t\tcount(*) ";
			ls_scode += " from ";
			if ( li_type == 1)
			{
				ls_scode += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				ls_scode += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			
			ls_scode += "\twhere ";
			ls_scode += "\t\tbudgetYear = " + li_yearCopy.ToString();
            ls_scode += "\t\tand noteid = ?";

			// Unlike the base budget query, this one always binds sCode, so with '999' it only
			// matches rows stored under that code.
			ls_scode += "\t\tand sCode = ? ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
			oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
			li_addBudget = 0;
			try 
			{
				li_addBudget = Convert.ToInt32 ( oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch ( Exception e )
			{ 
				string s = e.Message;
				li_addBudget = 0;
			}
			oleDbCommand1.Dispose();
			
			// The code's budget at its latest supplementary step is only read when at least one
			// supplementary row exists. It then replaces the base budget rather than adding to it.
			// For example, 1800 becomes 1,800,000 no matter what the original budget was.
			if ( li_addBudget > 0 )
			{
				ls_scode = " select ";
				ls_scode += "\t\tsum(budget) ";
				ls_scode += " from ";
				if ( li_type == 1)
				{
					ls_scode += "\t\tbudgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
				}
				else
				{
					ls_scode += "\t\tbudgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
				}
			
				ls_scode += "\twhere ";
				ls_scode += "\t\tbudgetYear = " + li_yearCopy.ToString();
                ls_scode += "\t\tand noteid = ?";

				ls_scode += "\t\tand sCode = ? ";
				ls_scode += "\t\tand budgetStep = (select max(budgetStep) from " + ( li_type == 1 ? "budgetAddIncomeTable" : "budgetAddOutputTable" ) + FormZalveNixMain.is_postfix + " where budgetYear = ? and noteid = ? and sCode = ?) ";

				// OLE DB binds parameters by position, so the order here must follow the '?'
				// marks: outer noteid and sCode first, then the subquery's year, noteid and sCode.
				// Reordering these lines would compare the wrong values.
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
				oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
				oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
				oleDbCommand1.Parameters.AddWithValue ( "?", li_yearCopy );
				oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
				oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
				try 
				{
					ll_addBudget = Convert.ToInt64 ( oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch ( Exception e )
				{ 
					string s = e.Message;
					ll_addBudget = 0;
				}
				oleDbCommand1.Dispose();
				ll_budget = Convert.ToInt64 ( ll_addBudget ) * 1000;
			}
			

			//예산 보정액을 읽는다.
			ls_scode = " select ";
			// Subtracts transfers that moved budget away from this code during the year.
			ls_scode += "\t\tfromChange ";
			ls_scode += "\tfrom ";
			ls_scode += "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
			ls_scode += "\twhere ";
            ls_scode += "\t\tfromSCode = ? ";
			// The changeDate bounds are compared as text, so for 2013 the range '20130000' to
			// '20139999' takes any date string such as '20130415'.
			ls_scode += "\t\tand (changeDate between '" + li_yearCopy.ToString() + "0000' and '" + li_yearCopy.ToString() + "9999') ";
            ls_scode += "\t\tand noteid = ?";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
			oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
			System.Data.OleDb.OleDbDataReader iqry2 = oleDbCommand1.ExecuteReader();
			int li_sourceMoney = 0;
			while ( iqry2.Read() )
			{
				try
				{
					// GetInt32 throws when the value is NULL or not a 32-bit integer. The catch
					// skips that row, and amounts of zero or less are ignored.
					li_sourceMoney = iqry2.GetInt32 ( 0 );
					if ( li_sourceMoney > 0 )
					{
						// Transfers are stored in thousands like the budget. For example,
						// 1,800,000 minus a transfer of 200 gives 1,600,000.
						ll_budget -= (li_sourceMoney * 1000);
					}
				}
				catch ( Exception e )
				{
					string s = e.Message;
				}
			}
			iqry2.Close();
			oleDbCommand1.Dispose();

			li_sourceMoney = 0;
			ls_scode = " select ";
			ls_scode += "\t\ttoChange ";
			ls_scode += "\tfrom ";
			ls_scode += "\t\tsCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
			ls_scode += "\twhere ";
            ls_scode += "\t\ttoSCode = ? ";
			ls_scode += "\t\tand (changeDate between '" + li_yearCopy.ToString() + "0000' and '" + li_yearCopy.ToString() + "9999') ";
            ls_scode += "\t\tand noteid = ?";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
			oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
			iqry2 = oleDbCommand1.ExecuteReader();

			while ( iqry2.Read() )
			{
				try
				{
					li_sourceMoney = iqry2.GetInt32 ( 0 );
					if ( li_sourceMoney > 0 )
					{
						// Transfers into this code raise the budget by the same rule. For example,
						// an incoming 50 turns 1,600,000 into 1,650,000.
						ll_budget += (li_sourceMoney * 1000);
					}
				}
				catch ( Exception e )
				{
					string s = e.Message;
				}
			}
			iqry2.Close();
			oleDbCommand1.Dispose();

			// Redraw stays off while rows are added, until SetRedrawOn further down. ib_retrieve
			// is raised for the whole fill and lowered before redraw resumes.
			dw_list.SetRedrawOff();
			ib_retrieve = true;
			dw_list.Reset();

			ll_remain = 0;
			li_type = Convert.ToInt32 ( ls_prefix );	
			
			//이전 월까지의 사용된 금액을 구한다.
			int li_thisMonthPre = 0;

			ls_scode = " select ";
			ls_scode += "\t\tsum (noteMoney) ";
			ls_scode += "\tfrom ";
            ls_scode += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			ls_scode += "\twhere ";
			// Earlier months run from January up to the month before the first listed month. With
			// month 03 in 2013 the range is '201301' to '201302'. With month 01 it becomes
			// '201301' to '201300', which matches nothing, so the sum fails to convert and is 0.
			int li_nowPre = li_month - 1;
			string ls_nowPre = li_yearCopy.ToString() + "01";
			if ( li_nowPre < 10 )
			{
				ls_nextMonth = li_yearCopy.ToString() + "0" + li_nowPre.ToString();
			}
			else
			{
				ls_nextMonth = li_yearCopy.ToString() + li_nowPre.ToString();
			}
			// noteDateYear + noteDateMonth joins the two text columns into a YYYYMM string, so the
			// bounds must keep two-digit months. That is why a '0' is padded in front of months
			// below 10.
			ls_scode += "\t\tnoteDateYear + noteDateMonth between '" + ls_nowPre + "' and '" + ls_nextMonth + "' ";
			ls_scode += "\t\tand dataType = '" + li_type.ToString() + "' ";
			if ( ls_sCode != "999" )
			{
				ls_scode += "\t\tand sCode = ? ";
			}
            ls_scode += "\t\tand noteid = ?";
			ls_scode += "\t\tand minus = 'N' ";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			if ( ls_sCode != "999" )
			{
				oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
			}
			// sCode is bound before noteid because its marker comes first in the SQL when it is
			// present.
			oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
			try 
			{
				li_thisMonthPre = Convert.ToInt32 ( oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch ( Exception )
			{ 
				li_thisMonthPre = 0;
			}
			oleDbCommand1.Dispose();

			ls_scode = " select ";
			ls_scode += "\t\tsum (noteMoney) ";
			ls_scode += "\tfrom ";
            ls_scode += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			ls_scode += "\twhere ";
			ls_scode += "\t\tnoteDateYear + noteDateMonth between '" + ls_nowPre + "' and '" + ls_nextMonth + "' ";
			ls_scode += "\t\tand dataType = '" + li_type.ToString() + "' ";
			if ( ls_sCode != "999" )
			{
				ls_scode += "\t\tand sCode = ? ";
			}
            ls_scode += "\t\tand noteid = ?";
			ls_scode += "\t\tand minus = 'Y' ";
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			if ( ls_sCode != "999" )
			{
				oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
			}
			oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
			try 
			{
				// Entries marked minus 'Y' are subtracted from the prior total. If that query
				// fails or finds nothing, the 'N' total stays as it is.
				li_thisMonthPre -= Convert.ToInt32 ( oleDbCommand1.ExecuteScalar().ToString() );
			}
			catch ( Exception )
			{ 
				li_thisMonthPre = li_thisMonthPre;
			}
			oleDbCommand1.Dispose();

			//연간 집행 내역을 읽는다
			ls_scode = " select ";
			ls_scode += "\t\tnoteNo, noteDateYear, noteDateMonth, noteDateDay, noteMemo, ";
			ls_scode += "\t\tsCode, proofNo, noteMoney, minus, dataType, printDate ";
			ls_scode += "\tfrom ";
            ls_scode += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
			ls_scode += "\twhere ";

			// The summary band is shown only when the first and last months differ. It is hidden
			// again below if the entries turn out to cover a single month.
			if ( li_month != li_day )
			{
				dw_list.Modify ( "DataWindow.Summary.Height='22'" );
			}
			else
			{
				dw_list.Modify ( "DataWindow.Summary.Height='0'" );
			}

			ls_scode += "\t\tdataType = '" + li_type.ToString() + "' ";
			
			if ( ls_sCode != "999" )
			{
				ls_scode += "\t\tand sCode = ? ";
			}
            ls_scode += "\t\tand noteid = ?";

			int li_nextMonth = li_month;
			
			if ( li_nextMonth < 10 )
			{
				ls_nextMonth = li_yearCopy.ToString() + "0" + li_nextMonth.ToString();
			}
			else
			{
				ls_nextMonth = li_yearCopy.ToString() + li_nextMonth.ToString();
			}

			// ls_truck is built from characters 10–11 of as_noteNo and is used as the last
			// year-month of the range. For example, 05 gives '201305'.
			string ls_truck;
			if ( li_day < 10 )
			{
				ls_truck = li_yearCopy.ToString() + "0" + li_day.ToString();
			}
			else
			{
				ls_truck = li_yearCopy.ToString() + li_day.ToString();
			}
			// between is inclusive at both ends, so '201303' to '201305' covers March through May.
			ls_scode += "\t\tand noteDateYear + noteDateMonth between '" + ls_nextMonth + "' and '" + ls_truck + "' ";

			ls_scode += " order by ";
			ls_scode += "\t\tnoteDateYear asc, noteDateMonth asc, noteDateDay asc, noteNo asc ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
			if ( ls_sCode != "999" )
			{
				oleDbCommand1.Parameters.AddWithValue ( "?", ls_sCode );
			}
			oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
			iqry2 = oleDbCommand1.ExecuteReader();

			// li_moneyRow counts month changes among the entries. ll_income holds the budget once
			// it has been added. li_incomeSum and li_scodeSum are running signed sums for this
			// range only.
			int li_moneyRow = 0;
			long ll_income = 0;
			int li_changeIncome = 0;
			int li_changeOutput = 0;
			int li_incomeSum = 0;
			int li_scodeSum = 0;
			string ls_noteDateMonth="";
			bool lb_zero = false;

			// A month of 0 sets lb_zero from the start, so the earlier-months row is never
			// inserted for it.
			if ( li_month < 1 ) 
			{
				lb_zero = true;
			}

			while ( iqry2.Read() )
			{
				// The count goes up only when the month differs from the previous entry's month,
				// so entries in three months give 2.
				if ( ls_noteDateMonth != iqry2.GetString(2) && ls_noteDateMonth != "" )
				{
					li_moneyRow++;
				}
				ls_noteDateMonth = iqry2.GetString(2);
				li_now = dw_list.InsertRow(0);
				// The budget row is inserted just before the first entry and only once. When the
				// range has no entries, the DataWindow stays empty and shows no budget row either.
				if ( !lb_budget )
				{
					dw_list.SetItemString ( li_now, "notememo", "예산액" );
					dw_list.SetItemDouble ( li_now, "budget", ll_budget );
					ll_income += ll_budget;
					dw_list.SetItemString ( li_now, "noteDate", iqry2.GetString(2) + iqry2.GetString(3) );
					dw_list.SetItemString ( li_now, "yearMonth", iqry2.GetString(1) + iqry2.GetString(2) );
					lb_budget = true;
					ll_remain = ll_budget;
					li_now = dw_list.InsertRow(0);
				}

				if ( !lb_zero && li_month > 1  )
				{
					int li_nextPreCopy = li_month - 1;
					// Row 1 is always the budget row because Reset came first and InsertRow(0)
					// appends. For example, a budget of 1,000,000 and earlier use of 300,000 give
					// a remain of 700,000.
					int li_bagcopy = Convert.ToInt32 ( dw_list.GetItemDouble ( 1, "budget" ) ) - li_thisMonthPre;
					dw_list.SetItemString ( li_now, "notememo", li_nextPreCopy.ToString() + " 월까지의 합계금" );
					if ( li_type == 1 )
					{
						dw_list.SetItemDouble ( li_now, "income", li_thisMonthPre );
					}
					else
					{
						dw_list.SetItemDouble ( li_now, "output", li_thisMonthPre );
					}
					dw_list.SetItemDouble ( li_now, "remain", li_bagcopy );
					lb_zero = true;
					ll_remain -= li_thisMonthPre;
					dw_list.SetItemString ( li_now, "noteDate", iqry2.GetString(2) + iqry2.GetString(3) );
					dw_list.SetItemString ( li_now, "yearMonth", iqry2.GetString(1) + iqry2.GetString(2) );
					li_now = dw_list.InsertRow(0);
				}

				dw_list.SetItemString ( li_now, "noteDate", iqry2.GetString(2) + iqry2.GetString(3) );
				dw_list.SetItemString ( li_now, "yearMonth", iqry2.GetString(1) + iqry2.GetString(2) );
				// Line breaks are removed so a memo stays on one printed line.
				dw_list.SetItemString ( li_now, "noteMemo", iqry2.GetString(4).Replace("\r","").Replace("\n","") );
				dw_list.SetItemString ( li_now, "proofno", iqry2.GetString(6) );
				// Only rows of the requested dataType are read, so each loop pass takes one branch
				// for all entries. A minus 'Y' entry is negated before it changes the totals. For
				// example, with remain 700,000, an entry of 50,000 gives 650,000, and a following
				// 'Y' entry of 10,000 gives 660,000 with a running sum of 40,000.
				if ( iqry2.GetString(9) == "1" )
				{
					li_changeIncome = iqry2.GetInt32(7);
					if ( iqry2.GetString(8) == "Y" )
					{
						li_changeMinus = -li_changeIncome;
					}
					else
					{
						li_changeMinus = li_changeIncome;
					}
					dw_list.SetItemDouble ( li_now, "income", li_changeIncome );
					if ( li_now > 1 )
					{
						dw_list.SetItemDouble ( li_now, "realincome", li_changeMinus );
					}
					ll_remain -= li_changeMinus;
					li_incomeSum += li_changeMinus;
				}
				else
				{
					li_changeOutput = iqry2.GetInt32(7);
					if ( iqry2.GetString(8) == "Y" )
					{
						li_changeMinus = -li_changeOutput;
					}
					else
					{
						li_changeMinus = li_changeOutput;
					}
					dw_list.SetItemDouble ( li_now, "output", li_changeOutput );
					if ( li_now > 1 )
					{
						dw_list.SetItemDouble ( li_now, "realoutput", li_changeMinus );
					}
					ll_remain -= li_changeMinus;
					li_scodeSum += li_changeMinus;
				}
				// Every entry row carries the totals up to and including itself. budgetSum stays
				// the budget because ll_income is only added to once.
				dw_list.SetItemDouble ( li_now, "budgetSum", ll_income );
				dw_list.SetItemDouble ( li_now, "incomeSum", li_incomeSum );
				dw_list.SetItemDouble ( li_now, "outputSum", li_scodeSum );
				dw_list.SetItemDouble ( li_now, "remain", ll_remain );
			}

			// The earlier-months total is added only after the loop, so the running sums on the
			// entry rows cover the listed range alone.
			if ( li_month > 1 )
			{
				if ( li_type == 1 )
				{
					li_incomeSum += li_thisMonthPre;
				}
				else
				{
					li_scodeSum += li_thisMonthPre;
				}
			}

			// Only the last entry row gets the full-year-to-date sum. With 40,000 in range and
			// 300,000 before, it shows 340,000. The check needs more than two rows, so an empty
			// listing is left untouched.
			if ( dw_list.RowCount > 2  &&  Convert.ToInt32(ls_month) > 0 )
			{
				if ( ls_prefix == "1" )
				{
					dw_list.SetItemDouble ( li_now, "incomeSum", li_incomeSum );
				}
				else
				{
					dw_list.SetItemDouble ( li_now, "outputSum", li_scodeSum );
				}
			}

			ib_retrieve = false;
			dw_list.SetRedrawOn();
			iqry2.Close();

			// Entries that all fall in one month hide the summary band even when the requested
			// range spans several months.
			if ( li_moneyRow < 1 )
			{
				dw_list.Modify ( "datawindow.summary.height='0'" );
			}



			//전년도 이월금 추가
			if ( li_type == 1 && ls_sCode == "711" )
			{
				// The carry-over restarts from zero and covers every year-month up to the end of
				// the previous year ('201299' for 2013) across all codes. It is earlier income
				// minus income 'Y' entries, minus expenses, plus expense 'Y' entries. For example,
				// 5,000,000 − 100,000 − 4,000,000 + 50,000 = 950,000. A failed query is shown and
				// ends the load without the carry-over row.
				ll_remain = 0;
				ls_nowPre = "";
				int li_preYear = li_yearCopy - 1;
				ls_nowPre = li_preYear.ToString() + "99";

				ls_scode = " select ";
				ls_scode += "\t\tsum (noteMoney) ";
				ls_scode += "\tfrom ";
				ls_scode += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_scode += "\twhere ";
				ls_scode += "\t\tnoteDateYear + noteDateMonth <= '" + ls_nowPre + "' ";
				ls_scode += "\t\tand dataType = '1' ";
				ls_scode += "\t\tand minus = 'N' ";
                ls_scode += "\t\tand noteid = ?";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
				oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
				
				try 
				{
					// A group with no rows gives DBNull, which leaves the carry-over as it is. A
					// failed query is shown and ends the load, so no term goes missing unseen.
					object lo_sum = oleDbCommand1.ExecuteScalar();
					if ( lo_sum != DBNull.Value ) ll_remain += Convert.ToInt64 ( lo_sum );
				}
				catch ( Exception e )
				{
					MessageBox.Show ( e.Message );
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();
					return;
				}
				oleDbCommand1.Dispose();

				ls_scode = " select ";
				ls_scode += "\t\tsum (noteMoney) ";
				ls_scode += "\tfrom ";
				ls_scode += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_scode += "\twhere ";
				ls_scode += "\t\tnoteDateYear + noteDateMonth <= '" + ls_nowPre + "' ";
				ls_scode += "\t\tand dataType = '1' ";
				ls_scode += "\t\tand minus = 'Y' ";
                ls_scode += "\t\tand noteid = ?";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
				oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
				
				try 
				{
					object lo_sum = oleDbCommand1.ExecuteScalar();
					if ( lo_sum != DBNull.Value ) ll_remain -= Convert.ToInt64 ( lo_sum );
				}
				catch ( Exception e )
				{
					MessageBox.Show ( e.Message );
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();
					return;
				}
				oleDbCommand1.Dispose();

				ls_scode = " select ";
				ls_scode += "\t\tsum (noteMoney) ";
				ls_scode += "\tfrom ";
				ls_scode += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_scode += "\twhere ";
				ls_scode += "\t\tnoteDateYear + noteDateMonth <= '" + ls_nowPre + "' ";
				ls_scode += "\t\tand dataType = '2' ";
				ls_scode += "\t\tand minus = 'N' ";
                ls_scode += "\t\tand noteid = ?";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
				oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
				
				try 
				{
					object lo_sum = oleDbCommand1.ExecuteScalar();
					if ( lo_sum != DBNull.Value ) ll_remain -= Convert.ToInt64 ( lo_sum );
				}
				catch ( Exception e )
				{
					MessageBox.Show ( e.Message );
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();
					return;
				}
				oleDbCommand1.Dispose();

				ls_scode = " select ";
				ls_scode += "\t\tsum (noteMoney) ";
				ls_scode += "\tfrom ";
				ls_scode += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_scode += "\twhere ";
				ls_scode += "\t\tnoteDateYear + noteDateMonth <= '" + ls_nowPre + "' ";
				ls_scode += "\t\tand dataType = '2' ";
				ls_scode += "\t\tand minus = 'Y' ";
                ls_scode += "\t\tand noteid = ?";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
				oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
				
				try 
				{
					object lo_sum = oleDbCommand1.ExecuteScalar();
					if ( lo_sum != DBNull.Value ) ll_remain += Convert.ToInt64 ( lo_sum );
				}
				catch ( Exception e )
				{
					MessageBox.Show ( e.Message );
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();
					return;
				}
				oleDbCommand1.Dispose();


				ls_scode = " select ";
				ls_scode += "\t\tsum(budget) ";
				ls_scode += " from ";
				ls_scode += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			
				ls_scode += "\twhere ";
				ls_scode += "\t\tbudgetYear = " + li_yearCopy.ToString();
                ls_scode += "\t\tand noteid = ?";

				ls_scode += "\t\tand sCode = '711' ";

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand ( ls_scode, this.oleDbConnection1 );
				oleDbCommand1.Parameters.AddWithValue ( "?", FormZalveNixMain.is_password );
				try 
				{
					// This is the base budget for code 711 without supplementary or transfer
					// changes. A missing or failing sum gives 0.
					ll_budget = Convert.ToInt32 ( oleDbCommand1.ExecuteScalar().ToString() );
				}
				catch ( Exception e )
				{ 
					string s = e.Message;
					ll_budget = 0;
				}
				oleDbCommand1.Dispose();

				// The carry-over row is appended after all entry rows. Its income and remain both
				// hold the carry-over amount, and its budget uses the same thousand-fold scale.
				li_now = dw_list.InsertRow(0);
				dw_list.SetItemString ( li_now, "notememo", "전년도 이월금" );
				dw_list.SetItemString ( li_now, "proofno", "0" );
				dw_list.SetItemString ( li_now, "notedate", "0101" );
				dw_list.SetItemDouble ( li_now, "income", ll_remain );
				dw_list.SetItemDouble ( li_now, "remain", ll_remain );
				dw_list.SetItemDouble ( li_now, "budget", ll_budget * 1000 );
			}

			//예산을 읽는다.
			//교육청에 보내는 결산자료는 백원 단위로 세팅이 되어지기 때문에
			//현재 이지노트 소스의 주요 핵심들과는 맞지 않다.
			//결산 보고서도 제외하기 때문에 1000원의 예산으로 대체해 버려서
			//전체적인 소스의 혼동 없이도 해결할 수 있다.
			ls_scode = " select ";
			ls_scode += "\t\tbudget ";
			ls_scode += " from ";
			if ( li_type == 1)
			{
				ls_scode += "\t\tbudgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			}
			else
			{
				ls_scode += "\t\tbudgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			
			ls_scode += "\twhere ";
			ls_scode += "\t\tbudgetYear = " + li_yearCopy.ToString();
            ls_scode += "\t\tand noteid = '" + FormZalveNixMain.is_password + "'";

			if ( ls_sCode != "999" )
			{
				ls_scode += "\t\tand sCode = '" + ls_sCode + "' ";
			}

			oleDbCommand1.Dispose();
			

			// The connection is closed at the end, and the next load reopens it through the state
			// check near the top.
			oleDbConnection1.Close();

		}
	}
}
