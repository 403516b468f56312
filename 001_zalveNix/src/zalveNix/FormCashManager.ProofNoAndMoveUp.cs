/*
 * Renumbers the proof numbers of stored cash entries and reorders entries within a day for the
 * cash list form, working directly on the noteData table through oleDbConnection1. The renumber
 * handler refuses to run while the dw_list grid holds unsaved edits, asks for a date range, then
 * gives income and expense rows new consecutive proof numbers in date and noteOrder order and
 * reloads the grid. The move-up handler swaps noteOrder between each checked row and the row above
 * it on the same date, in both the table and the grid. A helper builds a multi-line memo of
 * per-child charges linked to one entry.
 */
using System;
using System.Data ;
using Sybase.DataWindow;
using System.Data.OleDb;
using System.Collections;
using System.Windows.Forms ;

namespace zalveNix
{
	public partial class FormCashManager : System.Windows.Forms.Form
	{
#region source for makeNo 2008.01.31
		/// <summary>
		/// Each chosen type (income, expense) is numbered on its own: it continues from the latest
		/// earlier number of the same type in the same year, then writes base+1, base+2, … to the
		/// selected rows.
		/// </summary>
		private void buttonMakeProofNo_Click(object sender, System.EventArgs e)
		{
			#region source stored

			string ls_sqlCommand = "";
			int ll_proofNoIncome = 0;
			int ll_proofNoOutput = 0;

			// Commits any edit still open in the grid, so row_status and chk are read with their
			// current values.
			dw_list.AcceptText();
			// Starts at row 2: row 1 is the carried-over balance row the list computes, not a
			// stored entry.
			for (int i = 2; i < dw_list.RowCount + 1; i++)
			{
				if (dw_list.GetItemString(i, "row_status") == "I" || 
						(dw_list.GetItemString(i, "row_status") == "U"))
				{
					if (dw_list.GetItemString(i, "chk") != "N")
					{
						MessageBox.Show("저장하지않은 자료가 있습니다." + "\r\n\r\n" + "저장을 우선 해주십시오.", 
							FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}

			FormDateFromTo form = new FormDateFromTo();
			form.ShowDialog();

			// The dialog is modal, and nothing is changed unless the user applied it.
			if (!form.checkApplied()) return;

			System.Collections.ArrayList al_reorderNo = new System.Collections.ArrayList();
			string ls_dateFrom = form.getDateFrom();
			string ls_dateTo = form.getDateTo();

			// The connection is opened only when closed; it is closed again both at the
			// empty-period return and at the normal end.
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();
			
			al_reorderNo.Clear();
			long ll_nextNo = 0;
			int li_count = 0;

			string ls_yearStart = "";
			int li_year = 0;

			int li_countAll = 0;

			OleDbDataReader oleDataReader;

			// Income entries are the rows with dataType '1'.
			if (form.didCheckIncome())
			{
				ls_sqlCommand = " select ";
				ls_sqlCommand += "\t\tnoteNo ";
				ls_sqlCommand += "\tfrom ";
				ls_sqlCommand += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlCommand += "\twhere ";
				ls_sqlCommand += "\t\tdataType = '1' ";
				ls_sqlCommand += "\t\tand noteid = ?";
				// The date is compared as the three columns joined into one string; for a range of
				// 20080301 to 20080331, both ends are included.
				ls_sqlCommand += "\t\tand noteDateYear + noteDateMonth + noteDateDay between ? and ? ";
				ls_sqlCommand += "\torder by ";
				ls_sqlCommand += "\t\tnoteDateYear + noteDateMonth + noteDateDay asc, noteOrder asc ";
				oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("?", ls_dateFrom);
				oleDbCommand1.Parameters.AddWithValue("?", ls_dateTo);
				oleDataReader = oleDbCommand1.ExecuteReader();

				li_count = 0;
				while (oleDataReader.Read())
				{
					// The noteNo values are collected in date and then noteOrder order, and that
					// order becomes the new numbering order.
					al_reorderNo.Add(oleDataReader.GetInt32(0).ToString());
					li_count++;
				}
				oleDataReader.Close();
				oleDbCommand1.Dispose();

				li_year = System.Convert.ToInt32(ls_dateFrom.Substring(0, 4));
				//이번 년도 1월 1일부터 수입도 값을 읽어오겠다는 명령이다. 즉 9월에 증빙서 번호를 정렬하더라도 1월).
				ls_yearStart = li_year.ToString() + "0000";

				li_countAll = li_count;

				// This second query finds the numbering base: income rows dated after the YYYY0000
				// year start and strictly before the start date, newest first. For a start date of
				// 20080901 it scans 20080000 < date < 20080901.
				ls_sqlCommand = " select ";
				ls_sqlCommand += "\t\tproofno ";
				ls_sqlCommand += "\tfrom ";
				ls_sqlCommand += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlCommand += "\twhere ";
				ls_sqlCommand += "\t\tdataType = '1' ";
				ls_sqlCommand += "\t\tand noteid = ?";
				ls_sqlCommand += "\t\tand noteDateYear + noteDateMonth + noteDateDay < ?";
				ls_sqlCommand += "\t\tand noteDateYear + noteDateMonth + noteDateDay > ?";
				ls_sqlCommand += " order by ";
				ls_sqlCommand += "\t\tnoteDateYear desc, noteDateMonth desc, noteDateDay desc, noteOrder desc ";
				oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("?", ls_dateFrom);
				oleDbCommand1.Parameters.AddWithValue("?", ls_yearStart);
				oleDataReader = oleDbCommand1.ExecuteReader();

				// Takes the proofno of the newest row that parses as an integer. Unparseable
				// values are skipped. With no rows, or none that parse, the base stays 0.
				while (oleDataReader.Read())
				{
					try
					{
						ll_proofNoIncome = System.Convert.ToInt32(oleDataReader.GetString(0));
					}
					catch (Exception)
					{
						ll_proofNoIncome = 0;
						continue;
					}
					break;
				}
				oleDataReader.Close();
				oleDbCommand1.Dispose();

				// A start date of January 1st sets the base to 1, whatever the earlier rows hold.
				if (ls_dateFrom.EndsWith("0101"))
				{
					ll_proofNoIncome = 1;
				}

				// Numbers continue from the base. For example, a base of 17 and three selected
				// rows gives them 18, 19 and 20, stored as text.
				ll_nextNo = ll_proofNoIncome;
				for (int i = 0; i < li_count; i++)
				{
					ll_nextNo++;

					ls_sqlCommand = " update ";
					ls_sqlCommand += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					ls_sqlCommand += " set ";
					ls_sqlCommand += "\t\tproofNo = '" + ll_nextNo.ToString() + "' ";
					ls_sqlCommand += "\twhere ";
					ls_sqlCommand += "\t\tnoteNo = " + al_reorderNo[i].ToString() ;
				
					oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}

			// The list is emptied so that expense noteNos are not mixed with the income ones just
			// written.
			al_reorderNo.Clear();
			if (form.didCheckOutput())
			{
				ls_sqlCommand = " select ";
				ls_sqlCommand += "\t\tnoteNo ";
				ls_sqlCommand += "\tfrom ";
				ls_sqlCommand += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlCommand += "\twhere ";
				ls_sqlCommand += "\t\tdataType = '2' ";
				ls_sqlCommand += "\t\tand noteid = ?";
				ls_sqlCommand += "\t\tand noteDateYear + noteDateMonth + noteDateDay between ? and ? ";
				ls_sqlCommand += "\torder by ";
				ls_sqlCommand += "\t\tnoteDateYear + noteDateMonth + noteDateDay asc, noteOrder asc";
				oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("?", ls_dateFrom);
				oleDbCommand1.Parameters.AddWithValue("?", ls_dateTo);
				oleDataReader = oleDbCommand1.ExecuteReader();

				li_count = 0;
				while (oleDataReader.Read())
				{
					al_reorderNo.Add(oleDataReader.GetInt32(0).ToString());
					li_count++;
				}
				oleDataReader.Close();
				oleDbCommand1.Dispose();
				
				// li_countAll adds up both branches, so the empty-period warning appears only when
				// neither chosen type had rows. This check is reached only when expense is chosen.
				li_countAll += li_count;

				if (li_countAll == 0)
				{
					oleDbConnection1.Close();
					MessageBox.Show("선택된 기간동안 저장된 자료가 없습니다.", FormZalveNixMain.is_ezTitle, 
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				ls_sqlCommand = " select ";
				ls_sqlCommand += "\t\tproofno ";
				ls_sqlCommand += "\tfrom ";
				ls_sqlCommand += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
				ls_sqlCommand += "\twhere ";
				ls_sqlCommand += "\t\tdataType = '2' ";
				ls_sqlCommand += "\t\tand noteid = ?";
				ls_sqlCommand += "\t\tand noteDateYear + noteDateMonth + noteDateDay < ?";
				ls_sqlCommand += "\t\tand noteDateYear + noteDateMonth + noteDateDay > ?";
				ls_sqlCommand += " order by ";
				ls_sqlCommand += "\t\tnoteDateYear desc, noteDateMonth desc, noteDateDay desc, noteOrder desc ";
				oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
				oleDbCommand1.Parameters.AddWithValue("?", ls_dateFrom);
				// The year start is taken from the start date as in the income branch, so it is
				// set even when only expense is chosen.
				ls_yearStart = System.Convert.ToInt32(ls_dateFrom.Substring(0, 4)).ToString() + "0000";
				oleDbCommand1.Parameters.AddWithValue("?", ls_yearStart);
				oleDataReader = oleDbCommand1.ExecuteReader();

				while (oleDataReader.Read())
				{
					try
					{
						ll_proofNoOutput = System.Convert.ToInt32(oleDataReader.GetString(0));
					}
					catch (Exception)
					{
						ll_proofNoOutput = 0;
						continue;
					}
					break;
				}
				oleDataReader.Close();
				oleDbCommand1.Dispose();

				// Unlike income, expense has no January 1st reset; the base always comes from the
				// earlier-row lookup.
				ll_nextNo = ll_proofNoOutput;
				for (int i = 0; i < li_count; i++)
				{
					ll_nextNo++;

					ls_sqlCommand = " update ";
					ls_sqlCommand += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
					ls_sqlCommand += " set ";
					ls_sqlCommand += "\t\tproofNo = '" + ll_nextNo.ToString() + "' ";
					ls_sqlCommand += "\twhere ";
					ls_sqlCommand += "\t\tnoteNo = " + al_reorderNo[i].ToString() ;
				
					oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
					oleDbCommand1.ExecuteNonQuery();
					oleDbCommand1.Dispose();
				}
			}

			// readDw reloads the grid so it shows the renumbered values.
			oleDbConnection1.Close();
			readDw();
			MessageBox.Show("증빙서 번호를 재정렬하였습니다.", FormZalveNixMain.is_ezTitle, 
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			#endregion
		}
#endregion

		private void dw_report_data_Click(object sender, System.EventArgs e)
		{
		
		}

		private void dataWindowControl1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void guide6_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Swaps each checked row with the row directly above it when both share a date, then
		/// re-sorts and scrolls back to the first checked entry.
		/// </summary>
		private void buttonMoveUp_Click(object sender, System.EventArgs e)
		{
			bool lb_checked = false;
			// This first pass only checks that at least one row is checked; no connection is
			// opened otherwise.
			for (int i = 1; i < dw_list.RowCount + 1; i++)
			{
				if (dw_list.GetItemString(i, "chk") == "Y")
				{
					lb_checked = true;
				}
			}

			if (lb_checked == false)
			{
				MessageBox.Show("목록에서 위로 이동하실 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();
			string ls_sqlCommand = "";
			int li_nowNumber = 0;
			int li_topRow = 0;
			int li_topNumber = 0;
			int li_rowNumber = 0;

			// Redraw stays off while rows are swapped and re-sorted, and is turned back on at the
			// end.
			dw_list.SetRedrawOff();
			for (int i = 1; i < dw_list.RowCount + 1; i++)
			{
				if (dw_list.GetItemString(i, "chk") == "Y")
				{
					// The noteno of the first checked row is remembered, because the sorts below
					// move rows and change their indexes.
					if (li_rowNumber == 0)
					{
						li_rowNumber = System.Convert.ToInt32(dw_list.GetItemDouble(i, "noteno"));
					}

					// Rows at the top or at a date boundary are left alone, since noteOrder only
					// orders entries within one date.
					if (i != 1 && dw_list.GetItemString(i, "notedateshort") == dw_list.GetItemString(i - 1, "notedateshort"))	// 첫 번째 행이 아니고 윗쪽 행과 날짜가 같다면
					{
						li_topRow = i - 1;
						li_topNumber = System.Convert.ToInt32(dw_list.GetItemDouble(li_topRow, "noteOrder"));
						li_nowNumber = System.Convert.ToInt32(dw_list.GetItemDouble(i, "noteOrder"));
						// When both rows hold the same order, the checked row gets one less so
						// that it sorts above. For example, both at 5 gives the checked row 4 and
						// the upper row 5.
						if (li_nowNumber == li_topNumber)
						{
							li_topNumber--;
						}

						// Both updates are keyed by noteNo, so the swap is written to the table
						// for exactly these two rows.
						ls_sqlCommand = " update ";
						ls_sqlCommand += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
						ls_sqlCommand += "\tset ";
						ls_sqlCommand += "\t\tnoteOrder = " + li_topNumber.ToString();
						ls_sqlCommand += " where ";
						ls_sqlCommand += "\t\tnoteNo = " + dw_list.GetItemDouble(i, "noteNo").ToString();

						oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();

						ls_sqlCommand = " update ";
						ls_sqlCommand += "\t\tnoteData" + FormZalveNixMain.is_postfix + " ";
						ls_sqlCommand += "\tset ";
						ls_sqlCommand += "\t\tnoteOrder = " + li_nowNumber.ToString();
						ls_sqlCommand += " where ";
						ls_sqlCommand += "\t\tnoteNo = " + dw_list.GetItemDouble(li_topRow, "noteNo").ToString();

						oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
						oleDbCommand1.ExecuteNonQuery();
						oleDbCommand1.Dispose();

						// The swapped values are mirrored into the grid buffer, and the sort by
						// date then noteorder brings the grid into the new order without a reload.
						dw_list.SetItemDouble(i, "noteOrder", (double)li_topNumber);
						dw_list.SetItemDouble(li_topRow, "noteOrder", (double)li_nowNumber);
						if (dw_list.RowCount > 0)
						{
							dw_list.SetSort("notedateshort a, noteorder a");
							dw_list.Sort();
						}
					}
				}
			}

			oleDbConnection1.Close();
			// The first checked entry is found again by its noteno after sorting, so that the view
			// scrolls to its new position.
			int li_newRow = dw_list.FindRow("noteno = " + li_rowNumber.ToString(), 1, dw_list.RowCount);
			dw_list.ScrollToRow(li_newRow);
			dw_list.SetRedrawOn();
			dw_list.Invalidate();
			dw_list.Refresh();
		}

		/// <summary>
		/// Builds the memo for one cash entry from three charge queries: monthly charges, split
		/// payments and other charges. Entries are separated by ", ", and a newline is placed after
		/// every third entry within a section.
		/// </summary>
		private string getIncomeDetailMemo(string as_noteNo)
		{
			string ls_resultMemo = "";
			string ls_sqlCommand;
			
			const int CNST_LINE_BREAK = 3;//여기에서 줄바꿈 횟수를 조절합니다.(사람 수로 날짜 수가 아님)
			
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed) oleDbConnection1.Open();

			// Joins each charge to its child and the child's class, with all three tables
			// restricted to the same noteid value and the charge linked to this entry through
			// cashTableNoteNo.
			ls_sqlCommand = " select ";
			ls_sqlCommand += "\t\tchildData.chname, chargeData.chargeMoney, chargeData.chargeMoneyText, chargeData.chargeMonth, classData.className";
			ls_sqlCommand += "\tfrom ";
			ls_sqlCommand += "\t\tchildTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData, classTable" + FormZalveNixMain.is_postfix + " classData ";
			ls_sqlCommand += " where ";
			ls_sqlCommand += "\t\tchargeData.cashTableNoteNo  = ?";
			ls_sqlCommand += "\t\tand chargeData.chargeMoney > 0 ";
			ls_sqlCommand += "\t\tand chargeData.noteid = ?";
			ls_sqlCommand += "\t\tand chargeData.childNo = childData.childNo ";
			ls_sqlCommand += "\t\tand childData.classNo = classData.classCode ";
			ls_sqlCommand += "\t\tand classData.noteid = ?";
			ls_sqlCommand += "\t\tand childData.noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
			// The note number arrives as text and is bound as a double; text that is not numeric
			// makes Convert throw before any query runs.
			oleDbCommand1.Parameters.AddWithValue("?", System.Convert.ToDouble(as_noteNo));
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			OleDbDataReader dataReader1 = oleDbCommand1.ExecuteReader();//dataReader1 명칭의 데이터 리더를 하나 생성하고
			int li_number = 0;
			int li_textLength = 0;
			string ls_stringIniital = "";
			while (dataReader1.Read())
			{
				// Format "n" adds group separators and two decimals, and the last three characters
				// are cut off. For example, 30000 becomes "30,000.00", which is cut to "30,000".
				ls_stringIniital = dataReader1.GetInt32(1).ToString("n");
				li_textLength = ls_stringIniital.Length;
				ls_resultMemo += dataReader1.GetString(0) + " " + dataReader1.GetString(3) + " 월 : " + ls_stringIniital.Substring(0, li_textLength - 3) + " 원";
				li_number++;

				// Counts entries on the current line; the third gets a newline instead of a comma
				// and resets the count.
				if (li_number == CNST_LINE_BREAK)
				{
					ls_resultMemo += "\n";
					li_number = 0;
				}
				else
				{
					ls_resultMemo += ", ";
				}
			}
			dataReader1.Close();
			oleDbCommand1.Dispose();

			// The split-payment section reads chargeMoney2 and prints no month.
			ls_sqlCommand = " select ";
			ls_sqlCommand += "\t\tchildData.chname, chargeData.chargeMoney2, chargeData.chargeMoneyText2, classData.className";
			ls_sqlCommand += "\tfrom ";
			ls_sqlCommand += "\t\tchildTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData, classTable" + FormZalveNixMain.is_postfix + " classData ";
			ls_sqlCommand += " where ";
			ls_sqlCommand += "\t\tchargeData.cashTableNoteNo  = ?";
			ls_sqlCommand += "\t\tand chargeData.chargeMoney2 > 0 ";
			ls_sqlCommand += "\t\tand chargeData.noteid = ?";
			ls_sqlCommand += "\t\tand chargeData.childNo = childData.childNo ";
			ls_sqlCommand += "\t\tand childData.classNo = classData.classCode ";
			ls_sqlCommand += "\t\tand classData.noteid = ?";
			ls_sqlCommand += "\t\tand childData.noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", System.Convert.ToDouble(as_noteNo));
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			dataReader1 = oleDbCommand1.ExecuteReader();//dataReader1 명칭의 데이터 리더를 하나 생성하고
			li_textLength = 0;
			ls_stringIniital = "";
			// The counter restarts for each section, so a section's line breaks count only its own
			// entries, even when the previous section ended mid-line.
			li_number = 0;
			while (dataReader1.Read())
			{
				ls_stringIniital = dataReader1.GetInt32(1).ToString("n");
				li_textLength = ls_stringIniital.Length;
				if (ls_stringIniital.Substring(0, li_textLength - 3) != "0")
				{
					ls_resultMemo += dataReader1.GetString(0) + 
						" 분납 : " + ls_stringIniital.Substring(0, li_textLength - 3) + " 원";
					li_number++;

					if (li_number == CNST_LINE_BREAK)
					{
						ls_resultMemo += "\n";
						li_number = 0;
					}
					else
					{
						ls_resultMemo += ", ";
					}
				}
			}
			dataReader1.Close();
			oleDbCommand1.Dispose();

			li_textLength = 0;
			li_number = 0;
			ls_stringIniital = "";
			// Other charges are linked through cashTableNoteNo2 rather than cashTableNoteNo.
			ls_sqlCommand = " select ";
			ls_sqlCommand += "\t\tchildData.chname, chargeData.chargeEtcMoney, chargeData.chargeEtcMoneyText, classData.className";
			ls_sqlCommand += "\tfrom ";
			ls_sqlCommand += "\t\tchildTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData, classTable" + FormZalveNixMain.is_postfix + " classData ";
			ls_sqlCommand += " where ";
			ls_sqlCommand += "\t\tchargeData.cashTableNoteNo2  = ?";
			ls_sqlCommand += "\t\tand chargeData.chargeEtcMoney > 0 ";
			ls_sqlCommand += "\t\tand chargeData.noteid = ?";
			ls_sqlCommand += "\t\tand chargeData.childNo = childData.childNo ";
			ls_sqlCommand += "\t\tand childData.classNo = classData.classCode ";
			ls_sqlCommand += "\t\tand classData.noteid = ?";
			ls_sqlCommand += "\t\tand childData.noteid = ?";

			oleDbCommand1 = new OleDbCommand(ls_sqlCommand, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("?", System.Convert.ToDouble(as_noteNo));
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
			dataReader1 = oleDbCommand1.ExecuteReader();//dataReader1 명칭의 데이터 리더를 하나 생성하고
			li_textLength = 0;
			ls_stringIniital = "";
			li_number = 0;
			while (dataReader1.Read())
			{
				ls_stringIniital = dataReader1.GetInt32(1).ToString("n");
				li_textLength = ls_stringIniital.Length;
				if (ls_stringIniital.Substring(0, li_textLength - 3) != "0")
				{
					ls_resultMemo += dataReader1.GetString(0) + 
						" 아동 : " + ls_stringIniital.Substring(0, li_textLength - 3) + " 원";
					li_number++;

					if (li_number == CNST_LINE_BREAK)
					{
						ls_resultMemo += "\n";
						li_number = 0;
					}
					else
					{
						ls_resultMemo += ", ";
					}
				}
			}
			dataReader1.Close();
			oleDbCommand1.Dispose();
		
			// The connection is closed before returning, whether or not it was open when the
			// method was called.
			oleDbConnection1.Close();
			return ls_resultMemo;
		}
	}
}
