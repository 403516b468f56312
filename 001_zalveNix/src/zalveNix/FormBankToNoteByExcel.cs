using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using Sybase.DataWindow;
using System.Xml.XPath;

namespace zalveNix
{
	public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
	{
		private void readChildDDDW()
		{
			// 자녀 예외분석 DDDW
			Sybase.DataWindow.DataWindowChild dwc_dddwChild = dw_list.GetChild("chname");

			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed ) oleDbConnection1.Open();
						
			String ls_query;
			
			ls_query = " select ";
			ls_query = ls_query + "		childNo, chName, chBirth ";
			ls_query = ls_query + "	from ";
			ls_query = ls_query + "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_query = ls_query + "	where ";
			ls_query = ls_query + "		noteid = ?";
			ls_query = ls_query + "		and chvisible = 'Y' ";
			ls_query = ls_query + "		and chstatus = '1'";
			ls_query = ls_query + " order by ";
			ls_query = ls_query + "		chName asc";

			oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
			// OLE DB binds "?" markers by position, not by name, so parameters must be added in
			// the order the markers appear in the query.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			int ll_row;

			dwc_dddwChild.Reset();
			// The placeholder row goes in before the query results. InsertRow(0) appends to the
			// end, so this row stays row 1 and means "no child selected".
			ll_row = dwc_dddwChild.InsertRow(0);
			dwc_dddwChild.SetItemString(ll_row, "childno", "[미선택]");
			dwc_dddwChild.SetItemString(ll_row, "cnamebirth", "[미선택]");
			dwc_dddwChild.SetItemString(ll_row, "cname", "[미선택]");

			try
			{
				while (oleDbDataReader1.Read())
				{
					ll_row = dwc_dddwChild.InsertRow(0);
					dwc_dddwChild.SetItemString(ll_row, "childno", oleDbDataReader1.GetInt32(0).ToString());
					// chBirth must be at least 8 characters in yyyymmdd form. For example,
					// "20050312" shows as "name     (2005/03/12)". A shorter value throws, the
					// empty catch ends the loop, and any remaining children are left out of the
					// list.
					dwc_dddwChild.SetItemString(ll_row, "cnamebirth", oleDbDataReader1.GetString(1) + "     (" + oleDbDataReader1.GetString(2).Substring(0, 4) + "/" + oleDbDataReader1.GetString(2).Substring(4, 2) + "/" + oleDbDataReader1.GetString(2).Substring(6, 2) + ")");
					dwc_dddwChild.SetItemString(ll_row, "cname", oleDbDataReader1.GetString(1));
				}

				// Row 1 is always the "[미선택]" placeholder, so the dropdown starts with no child
				// chosen.
				if ( dwc_dddwChild.RowCount > 0 ) dwc_dddwChild.SetRow(1);
			} 
			catch( Exception )
			{
			}

			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			// Commits any pending edit in the grid before it is redrawn.
			dw_list.AcceptText();
			dw_list.Refresh();
		}

		private void buttonLoad_Click(object sender, System.EventArgs e)
		{
			// Index 0 is the prompt item, not a bank.
			if ( comboBoxBank.SelectedIndex == 0 )	{
				MessageBox.Show("[은행 선택] 을 클릭하여 해당 은행을 우선 지정해주십시오.", "스마트 전자장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				comboBoxBank.Focus();
				return;
			}

			// 은행이름
			is_bankName	= comboBoxBank.SelectedItem.ToString();

			bool lb_bankExists = false;

			// StartsWith lets a combo entry carry extra text after the bank name and still pick
			// the same loader.
			if ( is_bankName.StartsWith("우리은행") )
			{
				lb_bankExists = getExcelFromWoori();
			}
			else if ( is_bankName.StartsWith("광주은행") )
			{
				lb_bankExists = getExcelFromKJ();
			}
			else if ( is_bankName.StartsWith("농협") )
			{
				lb_bankExists = getExcelFromNH();
			}
			else if ( is_bankName.StartsWith("국민") )
			{
				lb_bankExists = getExcelFromKB();
			}
			else if ( is_bankName.StartsWith("씨티은행") )
			{
				lb_bankExists = getExcelFromCiti();
			}
			else if ( is_bankName.StartsWith("부산은행") )
			{
				lb_bankExists = getExcelFromPusan();
			}
			else if ( is_bankName.StartsWith("신한은행") )
			{
				lb_bankExists = getExcelFromSH();
			}
			else if ( is_bankName.StartsWith("외환은행") )
			{
				lb_bankExists = getExcelFromKEB();
			}
			else if ( is_bankName.StartsWith("경남은행") )
			{
				lb_bankExists = getExcelFromKN();
			}
			else if ( is_bankName.StartsWith("하나은행") )
			{
				lb_bankExists = getExcelFromHana();
			}
			else if ( is_bankName.StartsWith("기업은행") )
			{
				lb_bankExists = getExcelFromIBK();
			}
			else if ( is_bankName.StartsWith("대구은행") )
			{
				lb_bankExists = getExcelFromDGB();
			}
			else if ( is_bankName.StartsWith("동양CMA") )
			{
				lb_bankExists = getExcelFromDYCMA();
			}
			else if ( is_bankName.StartsWith("제일은행") )
			{
				lb_bankExists = getExcelFromSCFirst();
			}
			else if ( is_bankName.StartsWith("우체국") )
			{
				lb_bankExists = getExcelFromEPost();
			}
			else if ( is_bankName.StartsWith("신협") )
			{
				lb_bankExists = getExcelFromCU();
			}
			else if ( is_bankName.StartsWith("수협") )
			{
				lb_bankExists = getExcelFromSuHyup();
			}
			else if ( is_bankName.StartsWith("새마을금고") )
			{
				lb_bankExists = getExcelFromKFCC();
			}
			else if ( is_bankName.StartsWith("전북") )
			{
				lb_bankExists = getExcelFromJB();
			}
			else
			{
				MessageBox.Show("선택하신 은행은 고객센터 " + FormZalveNixMain.is_ezTel  + " 로 우선 문의주십시오.", "스마트 전자장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			// A loader returning false means it did not load the file, so nothing further is done.
			if ( lb_bankExists ) // 은행이 존재하면...
			{
				if ( dw_list.RowCount == 0 ) // 자료가 없으면
				{
					MessageBox.Show("엑셀 파일에 자료가 없습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// DataWindow rows are 1-based, so the loop runs from 1 to RowCount inclusive.
				for ( int i = 1; i <= dw_list.RowCount; i++ )
				{
					// notedate is expected as yyyymmdd. For example, "20120314" gives c_year
					// "2012" and c_month "03".
					dw_list.SetItemString(i, "c_year",  dw_list.GetItemString(i, "notedate").Substring(0, 4));
					dw_list.SetItemString(i, "c_month",  dw_list.GetItemString(i, "notedate").Substring(4, 2));
					
					// 적요를 조회하여 코드를 검색, 입력한다.
					if ( checkBoxAutoCode.Checked ) 
					{
						searchCode(i);
						// Only rows where a code was found and datatype is "1" are checked for the
						// contribution flag.
						if (!dw_list.IsItemNull(i, "scode") && dw_list.GetItemString(i, "datatype") == "1" )
						{
							// 총수입의 경우 교회grp에 체크 디폴트 : 2010.01.14
							if ( dw_list.GetItemString(i, "scode") == "111"  || dw_list.GetItemString(i, "scode") == "411"  || dw_list.GetItemString(i, "scode") == "112"  )
							{
								dw_list.SetItemString(i, "showchargeinput", "Y");
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Fills scode/scodetext for one grid row from earlier ledger entries of the same datatype.
		/// An exact memo match is tried first, then a memo containing the search text. Within each
		/// step the entry with the highest noteNo wins. If neither step finds anything, both
		/// columns are set to null.
		/// </summary>
		private void searchCode(int ai_row)
		{
			String ls_query;
			String ls_search	= dw_list.GetItemString(ai_row, "notememo").Trim();
			int	  li_codeExists;
			
			// A memo that is empty or only spaces would turn into "%%" in the like search and
			// match every memo, so the code is cleared instead.
			if ( ls_search.Replace(" ", "") == "" ) 
			{
				dw_list.SetItemNull(ai_row, "scode");
				dw_list.SetItemNull(ai_row, "scodetext");
				return;
			}

			// DB연결문자열 재확인
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			
			// DB 연결이 오픈되어 있지 않다면 DB Open
			if ( oleDbConnection1.State == System.Data.ConnectionState.Closed ) oleDbConnection1.Open();
			
			ls_query = " select ";
			ls_query = ls_query + "		count(*) ";
			ls_query = ls_query + "	from ";
			ls_query = ls_query + "		noteData" + FormZalveNixMain.is_postfix + " nd, codeTable" + FormZalveNixMain.is_postfix + " ct ";
			ls_query = ls_query + "	where ";
			ls_query = ls_query + "		nd.noteid = ?";
			ls_query = ls_query + "		and nd.scode = ct.scode ";
			ls_query = ls_query + "		and ct.type = ?";
			ls_query = ls_query + "		and nd.datatype = ?";
			ls_query = ls_query + "		and nd.noteMemo = ? ";
			ls_query = ls_query + "		and c_year = '2012' ";
			
			oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			// The row's datatype is bound twice: once as the code's type and once as the entry's
			// datatype. Only codes whose type equals the entry's datatype can be chosen.
			oleDbCommand1.Parameters.Add("type", dw_list.GetItemString(ai_row, "datatype"));
			oleDbCommand1.Parameters.Add("datatype", dw_list.GetItemString(ai_row, "datatype"));
			oleDbCommand1.Parameters.Add("searchData", ls_search);

			
			li_codeExists = 0;
			try 
			{
				// If the count query fails, it is treated as zero matches and the search falls
				// through to the like search.
				li_codeExists =  System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			} 
			catch(Exception)
			{
				li_codeExists = 0;
			}

			oleDbCommand1.Dispose();

			// 전체 대상 중에 완전히 일치하는건을 
			// 입력건수의 역순으로 찾아낸다.
			if ( li_codeExists > 0 )
			{
				ls_query = " select ";
				ls_query = ls_query + "		nd.scode, ct.scodetext ";
				ls_query = ls_query + "	from ";
				ls_query = ls_query + "		noteData" + FormZalveNixMain.is_postfix + " nd, codeTable" + FormZalveNixMain.is_postfix + " ct ";
				ls_query = ls_query + "	where ";
				ls_query = ls_query + "		nd.noteid = ?";
				ls_query = ls_query + "		and nd.scode = ct.scode ";
				ls_query = ls_query + "		and ct.type = ?";
				ls_query = ls_query + "		and nd.datatype = ?";
				ls_query = ls_query + "		and nd.noteMemo = ? ";
				ls_query = ls_query + "		and c_year = '2012' ";
				ls_query = ls_query + "	order by ";
				ls_query = ls_query + "		noteNo desc ";

				oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("type", dw_list.GetItemString(ai_row, "datatype"));
				oleDbCommand1.Parameters.Add("datatype", dw_list.GetItemString(ai_row, "datatype"));
				oleDbCommand1.Parameters.Add("searchData", ls_search);

				System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
				
				// The loop returns on the first row, so only the newest matching entry (highest
				// noteNo) is used.
				while ( oleDbDataReader1.Read() )
				{
					dw_list.SetItemString(ai_row, "scode", oleDbDataReader1.GetString(0));
					dw_list.SetItemString(ai_row, "scodetext", oleDbDataReader1.GetString(1));
					oleDbDataReader1.Close();
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();

					return;
				}

				oleDbDataReader1.Close();
				oleDbCommand1.Dispose();
			}

			ls_query = " select ";
			ls_query = ls_query + "		count(*) ";
			ls_query = ls_query + "	from ";
			ls_query = ls_query + "		noteData" + FormZalveNixMain.is_postfix + " nd, codeTable" + FormZalveNixMain.is_postfix + " ct ";
			ls_query = ls_query + "	where ";
			ls_query = ls_query + "		nd.noteid = ?";
			ls_query = ls_query + "		and nd.scode = ct.scode ";
			ls_query = ls_query + "		and ct.type = ?";
			ls_query = ls_query + "		and nd.datatype = ?";
			ls_query = ls_query + "		and nd.noteMemo like ? ";
			ls_query = ls_query + "		and c_year = '2012' ";
			
			oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
			oleDbCommand1.Parameters.Add("type", dw_list.GetItemString(ai_row, "datatype"));
			oleDbCommand1.Parameters.Add("datatype", dw_list.GetItemString(ai_row, "datatype"));
			// Substring match. For example, the memo "급여" matches a stored "3월 급여이체".
			oleDbCommand1.Parameters.Add("searchData", "%" + ls_search + "%");
			li_codeExists = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());

			oleDbCommand1.Dispose();
			
			if ( li_codeExists > 0 )
			{
				// 전체 대상 중에 like로 검색하여
				// 입력건수의 역순으로 찾아낸다.
				// 전체 일치건이 없을 땐 유사건으로 검색한다.
				ls_query = " select ";
				ls_query = ls_query + "		nd.scode, ct.scodetext ";
				ls_query = ls_query + "	from ";
				ls_query = ls_query + "		noteData" + FormZalveNixMain.is_postfix + " nd, codeTable" + FormZalveNixMain.is_postfix + " ct ";
				ls_query = ls_query + "	where ";
				ls_query = ls_query + "		nd.noteid = ?";
				ls_query = ls_query + "		and nd.scode = ct.scode ";
				ls_query = ls_query + "		and ct.type = ?";
				ls_query = ls_query + "		and nd.datatype = ?";
				ls_query = ls_query + "		and nd.noteMemo like ? ";
				ls_query = ls_query + "		and c_year = '2012' ";
				ls_query = ls_query + "	order by ";
				ls_query = ls_query + "		noteNo desc ";
				
				oleDbCommand1 = new OleDbCommand(ls_query, oleDbConnection1);
				oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				oleDbCommand1.Parameters.Add("type", dw_list.GetItemString(ai_row, "datatype"));
				oleDbCommand1.Parameters.Add("datatype", dw_list.GetItemString(ai_row, "datatype"));
				oleDbCommand1.Parameters.Add("searchData", "%" + ls_search + "%");
				
				System.Data.OleDb.OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
				while ( oleDbDataReader1.Read() )
				{
					dw_list.SetItemString(ai_row, "scode", oleDbDataReader1.GetString(0));
					dw_list.SetItemString(ai_row, "scodetext", oleDbDataReader1.GetString(1));
					oleDbDataReader1.Close();
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();

					return;
				}

				oleDbDataReader1.Close();
				oleDbCommand1.Dispose();
			} 
			else 
			{
				// With no exact or similar match, any code left from an earlier search on this row
				// is cleared.
				dw_list.SetItemNull(ai_row, "scode");
				dw_list.SetItemNull(ai_row, "scodetext");
			}

			oleDbConnection1.Close();
		}

		private void FormBankToNoteByExcel_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
