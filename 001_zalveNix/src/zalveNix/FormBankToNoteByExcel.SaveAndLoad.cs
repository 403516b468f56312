/*
 * Moves rows of an imported bank-transaction grid (dw_list) into the cash ledger database, and
 * supports editing those rows in the grid. saveNote first checks every row: the account is set,
 * the charge category fits the account, and the account is allowed for the note's period. It then
 * writes each row as a bank record, writes a noteData row when saveChk is "Y", and writes a
 * chargeTable row when a child is attached. The grid event handlers fill the account from a
 * code-tree dialog, resolve a child by name or number, and rebalance split amounts so a group
 * still adds up to its bank amount. All of these share oleDbConnection1 and oleDbCommand1, append
 * FormZalveNixMain.is_postfix to every table name and filter on FormZalveNixMain.is_password as
 * noteid.
 */
using System;
using System.Windows.Forms;
using System.Text;
using Sybase.DataWindow;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data.OleDb;

namespace zalveNix
{
	public partial class FormBankToNoteByExcel : System.Windows.Forms.Form
	{
		/// <summary>
		/// The validation loop runs over all rows before anything is written, so a rejected row
		/// leaves the database untouched. In the write loop each row stands alone: errors are shown
		/// and the loop goes on, so rows before a failing one stay saved. At the end the connection
		/// is closed, the main form's cash ledger is refreshed and the grid is cleared.
		/// </summary>
		private void saveNote()
		{
			if (dw_list.RowCount == 0)
			{
				MessageBox.Show("저장할 자료가 없습니다.", "스마트 전자장부",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			string lsSQL = "";
			// Commits the value still held in the grid's edit control, so the checks below see
			// what the user last typed.
			dw_list.AcceptText();
	
			//등록 전 미설정된 계정이 있는지 체크
			for (int i = 1; i < dw_list.RowCount + 1; i++)
			{
				// A ledger row with no account is rejected, unless checkBoxWithoutSCode is
				// checked; in that case it gets scode "0" and is kept. Rows with saveChk "N" pass
				// this check whatever their account.
				if (dw_list.IsItemNull(i, "scode") && dw_list.GetItemString( i, "saveChk") == "Y")
				{
					if (checkBoxWithoutSCode.Checked == false)
					{
						MessageBox.Show(i.ToString() + " 번의 자료에 계정을 설정하지 않았습니다." +
							"\r\n\r\n계정란을 클릭하여 계정을 설정하여주십시오.", "스마트 전자장부",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					} else {
						dw_list.SetItemString(i, "scode", "0");
					}
				}

				// A row linked to a child must have chargeGubun set, and the value must fit the
				// account: 111 rejects 6 and 9, 112 needs 9, and 411 needs 6. For example, scode
				// "411" with chargegubun 9 stops here. Other accounts accept any category.
				if (!dw_list.IsItemNull( i, "childno" ) && dw_list.GetItemDouble( i, "childno") > 0)
				{
					if (dw_list.IsItemNull( i, "chargeGubun"))
					{
						// Puts the cursor on the offending cell before the warning, so the user
						// lands on the field to correct.
						dw_list.SetRow( i);
						dw_list.ScrollToRow( i);
						dw_list.Focus();
						dw_list.SetColumn("chargeGubun");
						MessageBox.Show( "보육료 대장 작성을 위해 아동은 선택되었는데 구분이 선택되지 않은 자료가 있습니다." +
							"\r\n\r\n[구분] 란에서 보육료에 대한 구분을 선택해주십시오", "스마트 전자장부",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					else
					{
						if (dw_list.GetItemString(i, "scode") == "111")
						{
							if (dw_list.GetItemDouble( i, "chargegubun") == 6 || dw_list.GetItemDouble( i, "chargegubun") == 9)
							{
								dw_list.SetRow( i);
								dw_list.ScrollToRow( i);
								dw_list.Focus();
								dw_list.SetColumn("chargeGubun");
								MessageBox.Show( "[수익자 부담금] 계정인데 [구분] 은 수익자부담금에 해당하는 구분이 아닌 자료가 있습니다." +
									"\r\n\r\n구분을 다시 선택해주십시오", "스마트 전자장부",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
						}
						if (dw_list.GetItemString(i, "scode") == "112")
						{
							if (dw_list.GetItemDouble(i, "chargegubun") != 9)
							{
								dw_list.SetRow( i);
								dw_list.ScrollToRow( i);
								dw_list.Focus();
								dw_list.SetColumn("chargeGubun");
								MessageBox.Show( "[특별 활동비] 계정인데 [구분] 은 특별활동비에 해당하는 구분이 아닌 자료가 있습니다." +
									"\r\n\r\n구분을 다시 선택해주십시오", "스마트 전자장부",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
						}
						if (dw_list.GetItemString(i, "scode") == "411")
						{
							if (dw_list.GetItemDouble(i, "chargegubun") != 6)
							{
								dw_list.SetRow( i);
								dw_list.ScrollToRow( i);
								dw_list.Focus();
								dw_list.SetColumn("chargeGubun");
								MessageBox.Show( "[보육료 수입] 계정인데 [구분] 은 보육료 수입에 해당하는 구분이 아닌 자료가 있습니다." +
									"\r\n\r\n구분을 다시 선택해주십시오", "스마트 전자장부",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
						}
					}
				}

				// 2011년 3월 이전 날짜에 신규계정 등록 체크 - 2011년 여부 등을 위한 조치(계정 관련 코드도 수정되고, 추가되며 참조 여부도 변경되기 때문)
				if (dw_list.GetItemString(i, "saveChk") == "Y" && Convert.ToInt32(dw_list.GetItemString(i, "notedate").Substring(0, 6)) < 201104)
				{
					if (dw_list.GetItemString(i, "dataType") == "1")
					{
						if (dw_list.GetItemString(i, "scode") == "112")
						{
							MessageBox.Show( "세입의 [112 특별활동비 수입] 계정은 2011 년 4 월부터 사용할 수 있는 계정입니다." +
								"\r\n\r\n현재 저장하려는 날짜는 2011 년 4 월 이전으로 해당 계정을 사용하실 수 없습니다.", "스마트 전자장부",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
							dw_list.Focus();
							dw_list.SetRow( i);
							dw_list.ScrollToRow( i);
							return;
						}
					} else {
						if (dw_list.GetItemString(i, "scode") == "215")
						{
							MessageBox.Show( "세출의 [215 특별활동비 지출] 계정은 2011 년 4 월부터 사용할 수 있는 계정입니다." +
								"\r\n\r\n현재 저장하려는 날짜는 2011 년 4 월 이전으로 해당 계정을 사용하실 수 없습니다.", "스마트 전자장부",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
							dw_list.Focus();
							dw_list.SetRow( i);
							dw_list.ScrollToRow( i);
							return;
						}
					}
				}
			}		
			
	

			// The connection stays open for the whole write loop and is closed only after the last
			// row.
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
			
			// These working variables are shared across rows. proofNo and orderno are recomputed
			// for each row before use.
			string proofNo = "1";
			string lastProofNo = "";
			int i_for_hyphen = 0;
			int i_for_hyphen2 = 0;
			int i_for_hyphen3 = 0;
			int i_for_proof = 0;
			string ls_proofno = "";
			string ls_orderno = "0";
			int orderno = 0;
			string chargeSCode = "111";
			string chargeSCode2 = "112";
			string savedNoteDate = "";
			string cashNoteNo = "";

			string chargeNoteNo = "";

			for (int i=1; i < dw_list.RowCount + 1; i++)
			{
				// The charge-ledger insert below runs only when this row's noteData insert
				// succeeded.
				bool noteSaved = false;
				try
				{
					//은행 데이터 등록
					lsSQL = " insert into bankNoteTable" + FormZalveNixMain.is_postfix + " " ;
					lsSQL += "		(bankDate, bankMemo, bankMoney, noteid) " ;
					lsSQL += " values " ;
					lsSQL += "		(?, ?, ?, ?) ";
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					oleDbCommand1.Parameters.Add("bankDate", dw_list.GetItemString(i, "o_bankdate").Substring(0,8));
					oleDbCommand1.Parameters.Add("bankMemo", dw_list.GetItemString(i, "o_bankmemo"));
					oleDbCommand1.Parameters.Add("bankMoney", dw_list.GetItemDouble(i, "o_bankmoney"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						oleDbCommand1.ExecuteNonQuery();
					}
					catch(Exception w)
					{
						MessageBox.Show( w.Message);
					}
					oleDbCommand1.Dispose();

					// 현금출납부용 데이터가 아닌 은행 거래내역만 입력은 '노'
					if (dw_list.GetItemString(i, "saveChk") == "N")
					{
						// Rows marked "N" (such as account 111, set in ItemChanged) stop after the
						// bank record.
						continue;
					}

					//노트카드입력
					lsSQL = " select ";
					lsSQL += "		max(noteNo) ";
					lsSQL += " from ";
					lsSQL += "		noteData" + FormZalveNixMain.is_postfix + " ";
					lsSQL += "	where ";
					lsSQL += "		noteid = ?";
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						ls_orderno = oleDbCommand1.ExecuteScalar().ToString();
					}
					catch( Exception eSQL)
					{
						string errMsg = eSQL.Message;
						ls_orderno = "0";
					}
					oleDbCommand1.Dispose();

					if (ls_orderno == "")
					{
						ls_orderno = "0";
					}

					orderno = (Convert.ToInt32(ls_orderno)+1) * 10;

				
					//증빙번호 생성
					//순차적으로 증가
					string iSelectedTable = Convert.ToInt32(dw_list.GetItemString( i, "dataType")).ToString();
					savedNoteDate = dw_list.GetItemString( i, "notedate");

					// Looks for the largest proofno of the same dataType and note year. A longer
					// string wins outright. Strings of equal or shorter length are compared as
					// integers, and if either one will not parse (for example it holds a hyphen),
					// by string order instead. Example: reading "9" then "10" keeps "10" by
					// length; reading "10" then "9" keeps "10" because 9 < 10.
					lsSQL = " select ";
					lsSQL += "		proofno ";
					lsSQL += "	from ";
					lsSQL += "		noteData" + FormZalveNixMain.is_postfix + " ";
					lsSQL += "	where ";
					lsSQL += "		dataType = ?";
					lsSQL += "		and noteDateYear = ?";
					lsSQL += "		and noteid = ?";
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					oleDbCommand1.Parameters.Add("dataType", iSelectedTable);
					oleDbCommand1.Parameters.Add("noteDateYear", savedNoteDate.Substring(0,4));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					OleDbDataReader odr = oleDbCommand1.ExecuteReader();

					i_for_hyphen = 0;
					i_for_hyphen2 = 0;
					lastProofNo = "0";
					while( odr.Read())
					{
						ls_proofno = odr.GetString( 0);

						if (ls_proofno.Length > lastProofNo.Length)
						{
							lastProofNo = ls_proofno;
						}
						else
						{
							try
							{
								i_for_hyphen = Convert.ToInt32(ls_proofno);
								i_for_hyphen2 = Convert.ToInt32(lastProofNo);
								if (i_for_hyphen > i_for_hyphen2)
								{
									lastProofNo = ls_proofno;
								}
							}
							catch (Exception)
							{
								if (ls_proofno.CompareTo(lastProofNo) > 0)
								{
									lastProofNo = ls_proofno;
								}
							}
						}
					}
					odr.Close();
					oleDbCommand1.Dispose();
					
					// Hyphenated numbers have the form prefix-n. The n after the hyphen is
					// incremented, and the prefix is rebuilt as the current clock's two-digit year
					// plus zero-padded month, not taken from the note date. So "xxxx-7" becomes
					// current yyMM + "-8".
					if (lastProofNo.IndexOf("-") > 0)
					{
						i_for_hyphen2 = lastProofNo.Length;
						i_for_hyphen = lastProofNo.IndexOf("-");
						i_for_proof = Convert.ToInt32(lastProofNo.Substring(i_for_hyphen + 1, i_for_hyphen2 - i_for_hyphen - 1));

						i_for_proof++;

						proofNo = System.DateTime.Now.Year.ToString().Substring(2,2);
						if (System.DateTime.Now.Month < 10)
						{
							proofNo = proofNo + "0" + System.DateTime.Now.Month.ToString();
						}
						else
						{
							proofNo = proofNo + System.DateTime.Now.Month.ToString();
						}
						proofNo = proofNo + "-" + i_for_proof.ToString();
					}
					else
					{
						// Plain numbers are simply incremented. Income rows never get 1: with no
						// prior proof, "0" + 1 = 1 is bumped to 2. The first expense proof is 1.
						i_for_hyphen3 = Convert.ToInt32(lastProofNo) + 1;
						if (dw_list.GetItemString(i, "datatype") == "1" && i_for_hyphen3 == 1)
						{
							i_for_hyphen3 = 2;
						}
						proofNo = i_for_hyphen3.ToString();
					}
					
					//글로 저장되던 금액을 숫자 금액으로 변환
					long savedMoney = Convert.ToInt64(dw_list.GetItemDouble( i, "notemoney"));
					
					string minusYN = "";
					string dataType = "";
					string printDateText = "";

					// minus becomes "Y" or "N". dataType is narrowed to "1" or "2", so any value
					// other than "1" counts as expense. printDate holds the voucher title: returns
					// get the return title, others the income or expense title.
					if (dw_list.GetItemString(i, "minus") == "Y")
					{
						minusYN = "Y";
					}
					else
					{
						minusYN = "N";
					}

					if (dw_list.GetItemString( i, "minus") == "Y")
					{
						if (dw_list.GetItemString(i, "dataType") == "1")
						{
							dataType = "1";
							printDateText = "반납 결의서";
						}
						else
						{
							dataType = "2";
							printDateText = "반납 결의서";
						}
					} else {
						if (dw_list.GetItemString(i, "dataType") == "1")
						{
							dataType = "1";
							printDateText = "수입 결의서";
						}
						else
						{
							dataType = "2";
							printDateText = "지출 결의서";
						}
					}
					
					lsSQL = " insert ";
					lsSQL += "	into noteData" + FormZalveNixMain.is_postfix + " ";
					// OleDb binds the ? placeholders by position, so the Parameters.Add calls
					// below must follow this column order exactly. The parameter names do not
					// matter.
					lsSQL += "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder) ";
					lsSQL += "	values ";
					lsSQL += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) " ;
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteDateYear", savedNoteDate.Substring(0,4));
					oleDbCommand1.Parameters.Add("noteDateMonth", savedNoteDate.Substring(4,2));
					oleDbCommand1.Parameters.Add("noteDateDay", savedNoteDate.Substring(6,2));
					oleDbCommand1.Parameters.Add("noteMemo", dw_list.GetItemString(i,"notememo"));
					oleDbCommand1.Parameters.Add("sCode", dw_list.GetItemString(i, "scode"));
					oleDbCommand1.Parameters.Add("proofNo", proofNo);
					oleDbCommand1.Parameters.Add("noteMoney", dw_list.GetItemDouble(i, "notemoney"));
					oleDbCommand1.Parameters.Add("minus", minusYN);
					oleDbCommand1.Parameters.Add("dataType", dataType);
					oleDbCommand1.Parameters.Add("printDate", printDateText);
					// minusYN is reused here to hold the notetype text. If that text is not
					// numeric, Convert throws, the outer catch takes over and the note is not
					// saved.
					minusYN = dw_list.GetItemString(i, "notetype");
					int intNoteType = 0;
					intNoteType = Convert.ToInt32(minusYN);
					oleDbCommand1.Parameters.Add("noteType", intNoteType);
					if (dw_list.GetItemString(i, "readybudget") == "Y")
					{
						oleDbCommand1.Parameters.Add("readyBudget", "Y");
					} else {
						oleDbCommand1.Parameters.Add("readyBudget", "N");
					}
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("noteOrder", orderno.ToString());
					try
					{
						oleDbCommand1.ExecuteNonQuery();
						noteSaved = true;
					}
					catch(Exception w)
					{
						MessageBox.Show( w.Message);
					}
					oleDbCommand1.Dispose();

				}
				catch( Exception e )
				{
					// A failure anywhere in this row's writes is shown and the loop moves on.
					// noteSaved stays false, so no charge row is written.
					MessageBox.Show( e.Message);
				}

				// 보육료 데이터 처리(아동이 선택된 경우 보육료 입력)
				if (noteSaved && !dw_list.IsItemNull( i, "childno" ) && dw_list.GetItemDouble( i, "childno") > 0)
				{
					//아동이름 찾기
					lsSQL = " select ";
					lsSQL += "		chname ";
					lsSQL += "	from ";
					lsSQL += "		childTable" + FormZalveNixMain.is_postfix + " ";
					lsSQL += "	where ";
					lsSQL += "		childNo = " + dw_list.GetItemDouble( i, "childno").ToString();
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					Convert.ToString(oleDbCommand1.ExecuteScalar());
					oleDbCommand1.Dispose();


					//보육료 대장에 저장하기
					savedNoteDate = dw_list.GetItemString( i, "notedate");
					// The account codes for the charge categories depend on the note year. Before
					// 2010 the base fee is 111 and the other charge 112. From 2010 the base fee is
					// 411 and the other charge 111. Category 6 maps to the base code, 9 to "112",
					// and anything else to the other code.
					if (System.Convert.ToInt32(savedNoteDate.Substring(0,4)) < 2010)
					{
						chargeSCode2 = "112";
						chargeSCode = "111";
					} else {
						chargeSCode = "411";
						chargeSCode2 = "111";
					}

					//보육료 출납부에 저장
					if (dw_list.GetItemDouble(i, "chargeGubun") == 6)
					{
						chargeNoteNo = chargeSCode;
					} else if (dw_list.GetItemDouble(i, "chargeGubun") == 9)
					{
						chargeNoteNo = "112";
					} else {
						chargeNoteNo = chargeSCode2;
					}



					// cashNoteNo is the highest noteNo for this noteid, read right after this
					// row's note insert. It is stored in the charge row as its link to the cash
					// ledger.
					lsSQL = " select ";
					lsSQL += "		max(noteNo) ";
					lsSQL += "	from ";
					lsSQL += "		noteData" + FormZalveNixMain.is_postfix + " ";
					lsSQL += "	where ";
					lsSQL += "		noteid = ?";
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try 
					{
						cashNoteNo = oleDbCommand1.ExecuteScalar().ToString();
					}
					catch(Exception err)
					{
						string errMsg = err.Message;
						cashNoteNo = "0";
					}
					oleDbCommand1.Dispose();


					//보육료 출납부에 저장
					string chargeDateText = "";
					chargeDateText = dw_list.GetItemString( i, "notedate");

					lsSQL = " insert ";
					lsSQL += "		into chargeTable" + FormZalveNixMain.is_postfix + " ";
					lsSQL += "		(childNo, chargeDateYear, chargeDateMonth, chargeDateDay, ";

					// Picks the amount and link columns. Example: a 2009 note with category 9
					// gives "112", which equals chargeSCode2, so the Etc columns are used. A 2010
					// note with category 9 matches neither 411 nor 111 and falls to the third
					// branch. Parameter names stay fixed because binding is positional.
					if (chargeNoteNo == chargeSCode)
					{
						lsSQL += "		 chargeMoney, chargeMoneyText, cashTableNoteNo, ";
					} else if (chargeNoteNo == chargeSCode2) {
						lsSQL += "		 chargeEtcMoney, chargeEtcMoneyText, cashTableNoteNo2, ";
					} else if (chargeNoteNo == "112") {
						lsSQL += "		 chargeMoney, chargeMoneyText, cashTableNoteNo, ";
					}

					lsSQL += "		 payClass, noteid, chargeMonth, chargeGubun) ";
					lsSQL += "	values ";
					lsSQL += "		(?, ?, ?, ?, ";
					lsSQL += "		?, ?, ?, ?, ?, ?, ?) ";
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					oleDbCommand1.Parameters.Add("childNo", dw_list.GetItemDouble(i, "childno"));
					// Year and month come from c_year and c_month, the month being charged. Only
					// the day is taken from notedate.
					oleDbCommand1.Parameters.Add("chargeDateYear", dw_list.GetItemString(i, "c_year"));
					oleDbCommand1.Parameters.Add("chargeDateMonth", dw_list.GetItemString(i, "c_month"));
					oleDbCommand1.Parameters.Add("chargeDateDay", chargeDateText.Substring(6,2));

					// Returns are stored as negative charge amounts.
					if(dw_list.GetItemString(i, "minus") == "Y")
					{
						oleDbCommand1.Parameters.Add("chargeMoney", -dw_list.GetItemDouble(i, "notemoney"));
					} else {
						oleDbCommand1.Parameters.Add("chargeMoney", dw_list.GetItemDouble(i, "notemoney"));
					}

					// The chargeMoneyText column receives the note date text.
					oleDbCommand1.Parameters.Add("chargeMoneyText", chargeDateText);
					oleDbCommand1.Parameters.Add("cashTableNoteNo", cashNoteNo);
					oleDbCommand1.Parameters.Add("payClass", dw_list.GetItemString( i, "payClass"));
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					oleDbCommand1.Parameters.Add("chargeMonth", dw_list.GetItemString(i, "c_month"));
					oleDbCommand1.Parameters.Add("chargeGubun", dw_list.GetItemDouble(i, "chargegubun"));

					try
					{
						// A failed charge insert is dropped without a message. The note and bank
						// rows already written stay.
						oleDbCommand1.ExecuteNonQuery();
					}
					catch(Exception err)
					{
						string errMsg = err.Message;
					}
					oleDbCommand1.Dispose();

				}
			}
			oleDbConnection1.Close();
			
			//서브폼 갱신
			((FormZalveNixMain)this.MdiParent).reloadCashManager();
			
			MessageBox.Show("현금 출납부에 저장하였습니다.", "스마트 전자장부", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// Clearing the grid means a second save hits the empty-data warning instead of
			// inserting the rows again.
			dw_list.Reset();
		}

		/// <summary>
		/// Entering the scodetext cell opens the account picker instead of allowing free typing.
		/// </summary>
		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			if( e.ColumnName == "scodetext")
			{
				// No dialog opens while ib_retrieve is set.
				if (ib_retrieve)	return;

				string selectedSCode = "";
				string selectedSCodeText = "";
				string selectedACode = "";

				int lao_year = Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "notedate").Substring(0,4));
				int lao_month = Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "notedate").Substring(4,2));

				// dataType "1" or "2" minus 1 gives the picker index 0 or 1. The note's year and
				// month are passed along with it.
				FormCodeTree fct = new FormCodeTree(Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "dataType"))-1, lao_year, lao_month);
				fct.ShowDialog();
				string selectedCode = fct.getACode();


				// An empty code leaves the row as it was.
				if (selectedCode == "") return;

				//child 정보 NULL로 만들기
				dw_list.SetItemNull(dw_list.CurrentRow, "childno");
				dw_list.SetItemNull(dw_list.CurrentRow, "chname");

				//Database의 code에서 scode, sCodeText 불러오기
				if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				{
					oleDbConnection1.Open();
				}
				selectedACode = " select ";
				selectedACode += "		scode,sCodeText ";
				selectedACode += " from ";
				selectedACode += "		codeTable" + FormZalveNixMain.is_postfix + " ";
				selectedACode += "	where ";
				// notedate read as a yyyyMMdd integer picks the account set: below 20120300 uses
				// c_year '2010', otherwise '2012'.
				if (Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "notedate")) < 20120300)
				{
					selectedACode += "		c_year = '2010' and ";
				}
				else
				{
					selectedACode += "		c_year = '2012' and ";
				}
				selectedACode += "		acode = ?";
		
				oleDbCommand1 = new OleDbCommand(selectedACode, oleDbConnection1);
				oleDbCommand1.Parameters.Add("acode", selectedCode);
				try
				{
					OleDbDataReader odr = oleDbCommand1.ExecuteReader();
					// If several codes match, the last one read wins. If none match, empty strings
					// are written to the row.
					while( odr.Read())
					{
						selectedSCode = odr.GetString( 0);
						selectedSCodeText = odr.GetString( 1);
					}
					odr.Close();
				}
				catch( Exception e1)
				{
					MessageBox.Show( e1.Message);
				}
				oleDbCommand1.Dispose();
				oleDbConnection1.Close();

				dw_list.SetItemString(dw_list.CurrentRow, "sCode", selectedSCode);
				dw_list.SetItemString(dw_list.CurrentRow, "sCodeText", selectedSCodeText);

				//2011.04 지출 계정과 수입 계정 통합으로 계정번호 확인 선행
				//보육료 수입, 수익자부담금 수입, 특별활동비 수입의 경우
				//보육료 입력이 가능하도록 함
				if (dw_list.GetItemString(dw_list.CurrentRow, "datatype") == "1")
				{
					if (dw_list.GetItemString(dw_list.CurrentRow, "scode") == "111" 
						|| dw_list.GetItemString(dw_list.CurrentRow, "scode") == "411"
						|| dw_list.GetItemString(dw_list.CurrentRow, "scode") == "112") 
					{
						dw_list.SetItemString(dw_list.CurrentRow, "showchargeinput", "Y");
					}
				}

				// Moves the cursor on to the memo so the picker does not reopen on the same cell.
				dw_list.Focus();
				dw_list.SetColumn("notememo");
			}
		}

		/// <summary>
		/// Each branch reacts to one edited column. A single change can fall into only one of them.
		/// </summary>
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{

			// Commits the edit so the GetItem calls below read the new value rather than the old
			// one.
			dw_list.AcceptText();
			// Switching income or expense sets notetype to 11 or 22. It also clears the account
			// and child, because account codes differ per side.
			if( e.ColumnName == "datatype")
			{
				if( e.Data == "1")
				{
					dw_list.SetItemDouble(e.RowNumber, "notetype", 11);
				} else {
					dw_list.SetItemDouble(e.RowNumber, "notetype", 22);
				}

				dw_list.SetItemNull(e.RowNumber, "scode");
				dw_list.SetItemNull(e.RowNumber, "scodetext");
				dw_list.SetItemNull(e.RowNumber, "childno" );
				dw_list.SetItemNull(e.RowNumber, "chname" );
			}
			
			// Account 111 is saved only as a bank record (savechk "N"). Every other account goes
			// to the ledger.
			if( e.ColumnName == "scodetext")
			{
				if (dw_list.GetItemString(dw_list.CurrentRow, "scode") == "111")
				{
					//111 과목 사용하지 않음
					dw_list.SetItemString(dw_list.CurrentRow, "savechk", "N");
				} else {
					dw_list.SetItemString(dw_list.CurrentRow, "savechk", "Y");
				}

				//2011.04 지출 계정과 수입 계정 통합으로 계정번호 확인 선행
				//보육료 수입, 수익자부담금 수입, 특별활동비 수입의 경우
				//보육료 입력이 가능하도록 함
				if (dw_list.GetItemString(dw_list.CurrentRow, "datatype") == "1")
				{
					if (dw_list.GetItemString(dw_list.CurrentRow, "scode") == "111" 
						|| dw_list.GetItemString(dw_list.CurrentRow, "scode") == "411" 
						|| dw_list.GetItemString(dw_list.CurrentRow, "scode") == "112") 
					{
						dw_list.SetItemString(dw_list.CurrentRow, "showchargeinput", "Y");
					}
				}
			}

			// The child cell accepts either a child number or name text. A number is looked up
			// directly; text is searched by name.
			if( e.ColumnName == "chname" ||  e.ColumnName == "c_year" )
			{
				//아동이름이 공란인 경우 수행하지 않음
				if (dw_list.IsItemNull(dw_list.CurrentRow, "chname"))
				{
					return;
				}
				
				int ii_chname = 0;
				int ii_tot = 0;
				string lsSQL = "";

				//선택된 정보가 숫자인지 확인하고 그렇다면 개인번호
				//아니라면 문자임
				try
				{
					// Text that will not parse becomes 0, which sends it down the name-search
					// branch.
					ii_chname = Convert.ToInt32(dw_list.GetItemString(dw_list.CurrentRow, "chname"));
				} catch (Exception) {
					ii_chname = 0;
				}

				// 아동명 입력한 것에서 '[미선택]' 글자가 있으면 데이터윈도 값을 공란으로 처리
				if (dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString() == "[미선택]") 
				{
					dw_list.SetItemString(dw_list.CurrentRow, "chname", "");
					dw_list.SetItemNull(dw_list.CurrentRow, "childno");
					return;
				}

				//입력된 정보가 0이면 문자이므로 문자로 먼저 찾음 아니면 숫자로 찾음
				if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				{
					oleDbConnection1.Open();
				}
				// Name search uses LIKE %name% over visible children with chstatus '1'. No match
				// clears the cell with a warning. More than one match asks the user to pick from
				// the dropdown. Exactly one match fills childno and payclass (from chcaregb), then
				// moves to chargegubun.
				if (ii_chname <= 0)
				{
					lsSQL = " select ";
					lsSQL += "		count (*) ";
					lsSQL += "	from ";
					lsSQL += "		childTable" + FormZalveNixMain.is_postfix + " ";
					lsSQL += "	where ";
					lsSQL += "		chname like ?";
					lsSQL += "		and chvisible = 'Y' ";
					lsSQL += "		and chstatus = '1' ";
					lsSQL += "		and noteid = ?";
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					oleDbCommand1.Parameters.Add("chname", "%" + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString().Trim() + "%");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
					try
					{
						ii_tot = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
					}
					catch( Exception)
					{
						ii_tot = 0;
					}
					oleDbCommand1.Dispose();

					//조회된 총 레코드 수가 0이면 오류 메시지 출력
					if (ii_tot == 0)
					{
						MessageBox.Show("["+dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString()+"] 으로 등록된 아동은 없습니다.\r\n\r\n아동 정보를 확인해주십시오.", "스마트 전자장부",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						dw_list.SetItemString(dw_list.CurrentRow, "chname", "");
						dw_list.SetItemNull(dw_list.CurrentRow, "childno");
						oleDbCommand1.Dispose();
						oleDbConnection1.Close();

						return;
					}

					//조회된 총 레코드 수가 1보다 크면 오류 메시지 출력
					if (ii_tot > 1)
					{
						MessageBox.Show("["+dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString()+"] 으로 등록된 아동이 2 명 이상 있습니다.\r\n\r\n[아동 이름] 에서 ▼ 버튼을 눌러 목록에서 직접 선택해주십시오.", "스마트 전자장부",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						oleDbCommand1.Dispose();
						oleDbConnection1.Close();
						return;
					}

					//찾은 이름으로 코드 찾기
					lsSQL = " select ";
					lsSQL += "		childNo, chcaregb ";
					lsSQL += "	from ";
					lsSQL += "		childTable" + FormZalveNixMain.is_postfix + " ";
					lsSQL += "	where ";
					lsSQL += "		chname like ?";
					lsSQL += "		and chvisible = 'Y' ";
					lsSQL += "		and chstatus = '1' ";
					lsSQL += "		and noteid = ?";
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					oleDbCommand1.Parameters.Add("chname", "%" + dw_list.GetItemString(dw_list.CurrentRow, "chname").ToString().Trim() + "%");
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					OleDbDataReader odr = oleDbCommand1.ExecuteReader();
					while( odr.Read())
					{
						dw_list.SetItemDouble(dw_list.CurrentRow, "childno", odr.GetInt32(0));
						dw_list.SetItemString(dw_list.CurrentRow, "payclass", odr.GetString( 1));
					}
					odr.Close();
					oleDbCommand1.Dispose();
					oleDbConnection1.Close();

					dw_list.Focus();
					dw_list.SetColumn("chargegubun");

				} else {
					// childno is set before the lookup, so a number with no matching child keeps
					// childno and leaves payclass unchanged. The name read into lsSQL is not
					// written back to the grid.
					dw_list.SetItemDouble(dw_list.CurrentRow, "childno", ii_chname);

					//아동명 찾기
					lsSQL = " select ";
					lsSQL += "		chname, chcaregb, chpincome ";
					lsSQL += "	from ";
					lsSQL += "		childTable" + FormZalveNixMain.is_postfix + " ";
					lsSQL += "	where ";
					lsSQL += "		childno = ?";
					lsSQL += "		and chvisible = 'Y' ";
					lsSQL += "		and chstatus = '1' ";
					lsSQL += "		and noteid = ?";
					oleDbCommand1 = new OleDbCommand(lsSQL, oleDbConnection1);
					oleDbCommand1.Parameters.Add("childno", ii_chname);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

					OleDbDataReader odr = oleDbCommand1.ExecuteReader();
					while( odr.Read())
					{
						lsSQL = odr.GetString( 0);
						dw_list.SetItemString(dw_list.CurrentRow, "payclass", odr.GetString( 1));
					}
					odr.Close();

					oleDbCommand1.Dispose();
					oleDbConnection1.Close();

					dw_list.Focus();
					dw_list.SetColumn("chargegubun");
				}
			}		

			// Rebalances a split group, marked by status: 1 is the group's first row, 2 a middle
			// row, 3 the last row. The upward walk finds the first row and the downward walk finds
			// the last. The row right below the edited one absorbs the difference, using
			// o_bankmoney of the edited row as the group total.
			if( e.ColumnName == "notemoney")
			{
				if(dw_list.GetItemDouble(e.RowNumber,"status") >= (double) 1)
				{
					//합계 행 체크
					int min_row = e.RowNumber;
					int bottom_row =0;
					int chk_row =min_row;
					
					//선택된 스탑중 한줄의 상단 합계 위치까지 올라감
					if (dw_list.GetItemDouble(e.RowNumber,"status") == 1) bottom_row = min_row;
					while(bottom_row == 0)
					{
						chk_row--;
						if (dw_list.GetItemDouble(chk_row,"status") < 2)
						{
							bottom_row = chk_row;
						}
					}
				
					//선택된 스탑중 한줄의 하당 합계 위치까지 내려감
					int top_row = 0;
					chk_row = min_row;
					if (dw_list.GetItemDouble(e.RowNumber,"status") == 3)
					{
						top_row = min_row;
					}
					// If no status-3 row exists below, top_row stays 0 and nothing is rebalanced.
					while (top_row == 0)
					{
						chk_row++;
						if (chk_row > dw_list.RowCount)
						{
							break;
						}
						if (dw_list.GetItemDouble(chk_row,"status") == 3)
						{
							top_row = chk_row;
						}
					}

		
					//상하단 합계 사이의 합계치가 바뀐 값에서 차감, 
					double edited_sum = 0;
					double typed_money;
					// Text that does not parse counts as 0.
					double.TryParse(e.Data, out typed_money);
					// Editing the last row (status 3) changes nothing else, since there is no row
					// below it to absorb the difference. Example: rows 4 to 6 with a bank amount
					// of 100000; typing 30000 in row 4 while row 6 holds 20000 sets row 5 to
					// 100000 − 50000 = 50000.
					if (dw_list.GetItemDouble(min_row,"status") != 3 && top_row > 0)
					{
						// Adds up the group's amounts, skipping the row that receives the balance.
						// The edited row counts with the amount just typed (e.Data).
						for (int i= bottom_row; i < (top_row+1); i++)
						{
							if (i != min_row+1)
							{
								edited_sum += i == min_row ? typed_money : dw_list.GetItemDouble(i, "notemoney");
							}
						}
						//합계 행에 오차를 반영하여 금액 수정
						double last_sum = dw_list.GetItemDouble(min_row,"o_bankmoney");
						last_sum = last_sum - edited_sum;
						dw_list.SetItemDouble(min_row+1, "notemoney", last_sum);
					}
				}
			}
		}

		/// <summary>
		/// Starts with the first entry of comboBoxBank selected.
		/// </summary>
		private void FormBankToNoteByExcel_Load(object sender, System.EventArgs e)
		{
			comboBoxBank.SelectedIndex = 0;
		}
	}
}
