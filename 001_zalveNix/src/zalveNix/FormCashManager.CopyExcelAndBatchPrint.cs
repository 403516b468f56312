/*
 * Copies checked cash-book rows into new noteData rows dated today, toggles the chk column,
 * exports the list to Excel, opens the entry dialogs and prints the list or saves it as PDF.
 * Copying validates dw_list first, then for each row runs an INSERT…SELECT, finds the new row by
 * max(noteNo), picks the next proof number and updates the row. Printing and the PDF path share
 * dw_list's rows with dw_print after setting its title text. The database steps open
 * oleDbConnection1 only if it is closed and reassign the oleDbCommand1 field for each statement.
 * Table names append FormZalveNixMain.is_postfix, and the noteid filter binds is_password, or an
 * empty string when that is null.
 */
using System;
using System.Windows.Forms;
using Sybase.DataWindow;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Management;
using System.IO;
using System.Text;

namespace zalveNix
{
	public partial class FormCashManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every check below returns before any SQL runs, so a rejected selection leaves the
		/// database untouched.
		/// </summary>
		private void buttonCopy_Click(object sender, System.EventArgs e) {
			string sqlStatement = "";
			bool isClose = false;
			long ll_rows;
			string ls_memo;

			// AcceptText commits a pending cell edit so the chk and row_status values read below
			// are current.
			this.dw_list.AcceptText();

			if (dw_list.RowCount == 0) {
				MessageBox.Show("복사할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			ll_rows = dw_list.CurrentRow;
			if (dw_list.CurrentRow < 1) {
				MessageBox.Show("복사할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Unsaved rows (row_status "I") only warn and are skipped. One checked row with
			// notetype 20 or 11 aborts the whole copy. isClose becomes true once any checked row
			// is seen.
			for(int i = 1; i < dw_list.RowCount + 1; i++) {
				if (dw_list.GetItemString(i, "row_status") == "I") {
					MessageBox.Show(i.ToString() + " 번째의 줄은 현재 작성중인 신규 자료입니다.\r\n\r\n" + "신규 자료는 복사를 지원하지 않습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					continue;
				}
				if (dw_list.GetItemString(i, "chk") == "Y") {
					isClose = true;
					//봉급 자료에서의 복사
					if (dw_list.GetItemDouble(i, "notetype") == 20) {
						MessageBox.Show("봉급 자료는 [봉급대장] 에서 복사할 수 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					//보육료 자료에서의 복사
					if (dw_list.GetItemDouble(i, "notetype") == 11) {
						MessageBox.Show("보육료 자료는 [보육료 대장] 에서 바로 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}

			if (!isClose) {
				MessageBox.Show("복사할 자료의 [선택] 란을 마우스로 클릭하여 체크해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			ls_memo = dw_list.GetItemString(dw_list.CurrentRow, "noteMemo");

			//해당 행에 대한 복사 여부를 확인한다.
			if (MessageBox.Show("정말 복사하시겠습니까 ?\r\n\r\n선택된 자료들이 [현금출납부] 에서 복사되면서 결의서와 총계정원장도 자동 등록됩니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				return;
			}

			//Database 연결
			if (oleDbConnection1.State==System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			
			int orgNoteNo = 0;
			int newNoteNo = 0;
			string oldProofNo = "";
			string proofNo = "";
			int sNo = 0;
			string newProofNo = "";
			int len = 0;
			int idx = 0;

			// Only saved rows whose chk is "Y" are copied; the carry-over row has no noteNo.
			for(int i = 1; i < dw_list.RowCount + 1; i++) {
				if (dw_list.GetItemString(i, "chk") != "Y" || dw_list.GetItemString(i, "row_status") == "I" || dw_list.IsItemNull(i, "noteNo")) {
				} else {
					//현금 출납부의 INSERT 문 작성
					sqlStatement = " insert into noteData" + FormZalveNixMain.is_postfix + " ";
					// noteNo is not in the column list, so the copied row receives its own noteNo.
					// The source noteNo is concatenated as number text, while noteid is bound as a
					// parameter.
					sqlStatement = sqlStatement + 
						"select noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, noteMoney, minus, dataType, printDate, " +
						"		noteType, readyBudget, dataStatus, dataStatusText, noteid, proofno, noteOrder," +
						"		year1,year2,year3,year4,year5,year6,year7,year8,year9,year10,year11, " +
						"		name1, name2, exeno, budgetProof, budgetMoney, incomeMemo, a_address, a_name from noteData" + FormZalveNixMain.is_postfix + " " +
						"where " +
						"		noteNo = " + ((double) dw_list.GetItemDouble(i, "noteNo")).ToString() +
						"		and noteid = ? ";
					
					oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
					try {
						oleDbCommand1.ExecuteNonQuery();
					} catch (Exception ex) {
						MessageBox.Show(ex.Message);
						continue;
					} finally {
						oleDbCommand1.Dispose();
					}

					//가장 최근의 noteNo 값을 구한다.
					sqlStatement = " select " +
						"		max (noteNo) " +
						" from " +
						"		noteData" + FormZalveNixMain.is_postfix + " ";

					// The newest row is taken to be the one with the highest noteNo in the whole
					// table, with no noteid filter. Its id, orgNoteNo, drives the minus lookup and
					// the update below.
					oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
					orgNoteNo = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
					oleDbCommand1.Dispose();
				
					//결의서 구분 : "2001-122"
					sNo = Convert.ToInt32(dw_list.GetItemString(i, "datatype"));
					// Collects every proof number of the same dataType for the current year and
					// noteid, so the highest one can be found.
					sqlStatement = " select " +
						"		proofno " +
						"	from " +
						"		noteData" + FormZalveNixMain.is_postfix + " " +
						"	where " +
						"		dataType = '" + sNo.ToString() + "'" +
						"		and noteDateYear = ? " +
						"		and noteid = ? ";

					oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
					// The year filter uses the current year, the year the copy is dated with.
					oleDbCommand1.Parameters.Add("noteDateYear", System.DateTime.Now.Year.ToString());
					oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
					OleDbDataReader r_proof = oleDbCommand1.ExecuteReader();
				
					Int64 iTotalData = 0;
					int iTotalInteger = 0;
					oldProofNo = "0";
					// Picks the highest proof number. A longer string wins outright, for example
					// "10" over "9". Equal or shorter ones compare as integers, and when parsing
					// fails ("2403-7" against "2404-1") they compare as strings. The search starts
					// from "0", so an empty result stays "0".
					while (r_proof.Read())
					{
						proofNo = r_proof.GetString(0);

						if (proofNo.Length > oldProofNo.Length)
						{
							oldProofNo = proofNo;
						}
						else
						{
							try
							{
								iTotalData = Convert.ToInt32(proofNo);
								iTotalInteger = Convert.ToInt32(oldProofNo);
																
								if (iTotalData > iTotalInteger)
								{
									oldProofNo = proofNo;
								}
							}
							catch (Exception)
							{
								if (proofNo.CompareTo(oldProofNo) > 0)
								{
									oldProofNo = proofNo;
								}
							}
							
						}
					}

					r_proof.Close();
					oleDbCommand1.Dispose();
				
					// A dash after the first character marks the prefix-sequence form. The number
					// after the first dash is incremented and the prefix becomes the current
					// two-digit year plus two-digit month, so "2403-7" copied in May 2024 becomes
					// "2405-8". The sequence continues across months.
					if (oldProofNo.IndexOf("-") > 0) //지출 결의서
					{
						len = oldProofNo.Length;
						idx = oldProofNo.IndexOf("-");
						iTotalInteger = Convert.ToInt32(oldProofNo.Substring(idx+1, len-idx-1));
						iTotalInteger = iTotalInteger + 1;
						newProofNo = System.DateTime.Now.Year.ToString().Substring(2, 2);
						
						if (System.DateTime.Now.Month < 10)
							newProofNo = newProofNo + "0" + System.DateTime.Now.Month.ToString();
						else
							newProofNo = newProofNo + System.DateTime.Now.Month.ToString();

						newProofNo = newProofNo + "-" + iTotalInteger.ToString();
					}
					else //수입 결의서
					{
						// A highest proof number that is not an integer warns the user, and the
						// copy is numbered "1".
						try
						{
							// A plain numeric proof number is incremented, so "41" becomes "42",
							// and no earlier rows ("0") gives "1".
							iTotalInteger = Convert.ToInt32(oldProofNo);
						}
						catch (Exception)
						{
							iTotalInteger = 0;
							MessageBox.Show("표준 외의 방식으로 증빙서 번호를 관리하고 있어 자동으로 증빙서 번호가 생성되지 않았습니다.\r\n\r\n저장 후 현금 출납부에서 증빙서 번호를 편집해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
						iTotalInteger = iTotalInteger + 1;
						newProofNo = iTotalInteger.ToString();
					}

					// Month and day are padded to two digits, so June 5 gives "06" and "05", and
					// year5 and year6 both become "20240605".
					string mStr = System.DateTime.Now.Month.ToString();
					string dStr = System.DateTime.Now.Day.ToString();

					if (mStr.Length == 1)
						mStr = "0" + mStr;

					if (dStr.Length == 1)
						dStr = "0" + dStr;
					
					// The label is chosen from sNo, with 1 giving the income label and any other
					// value the expense label. It is replaced by the return label when the new
					// row's minus column is "Y". It is written into the printDate column.
					string dataStatusText = "지출 결의서";
					if (sNo == 1) dataStatusText = "수입 결의서";

					sqlStatement = " select " +
						"		minus " +
						"	from " +
						"		noteData" + FormZalveNixMain.is_postfix + " " +
						"	where " +
						"		noteNo = ? ";
					
					oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
					oleDbCommand1.Parameters.Add("noteNo", orgNoteNo);

					if (oleDbCommand1.ExecuteScalar().ToString() == "Y") {
						dataStatusText = "반납 결의서";
					}
					
					oleDbCommand1.Dispose();

					// Dates the copied row today and stores its new proof number and label. A
					// failure only shows the message.
					sqlStatement = " update " +
						"		noteData" + FormZalveNixMain.is_postfix + " " +
						" set " +
						"		proofNo = ?, " +
						"		printDate = ?, " +
						"		noteDateYear = ?, " +
						"		noteDateMonth = ?, " +
						"		noteDateDay = ?, " +
						"		year5 = ?, " +
						"		year6 = ?  " +
						"	where " +
						"		noteNo = ? ";

					oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
					oleDbCommand1.Parameters.Add("proofNo", newProofNo);
					oleDbCommand1.Parameters.Add("printDate", dataStatusText);
					oleDbCommand1.Parameters.Add("noteDateYear", System.DateTime.Now.Year.ToString());
					oleDbCommand1.Parameters.Add("noteDateMonth", mStr);
					oleDbCommand1.Parameters.Add("noteDateDay", dStr);
					oleDbCommand1.Parameters.Add("year5", System.DateTime.Now.Year.ToString() + mStr + dStr);
					oleDbCommand1.Parameters.Add("year6", System.DateTime.Now.Year.ToString() + mStr + dStr);
					oleDbCommand1.Parameters.Add("noteNo", orgNoteNo);

					try {
						oleDbCommand1.ExecuteNonQuery();
					} catch (Exception ex) {
						MessageBox.Show(ex.Message);
					} finally {
						oleDbCommand1.Dispose();
					}
				}
			}
			
			// The connection is closed only after every checked row has been handled. readDw is
			// then called so the list shows the copies.
			oleDbConnection1.Close();
			
			MessageBox.Show("복사하였습니다.\r\n\r\n복사한 자료의 일자를 원하시는 일자로 바꾼후 [정정한 내용 저장] 버튼을 클릭해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			
			readDw();
			
		}


		/// <summary>
		/// Checks every row and selects it. A second press when all rows, or all but one, were
		/// already checked clears them instead.
		/// </summary>
		private void buttonSelectAll_Click(object sender, System.EventArgs e) {
			
			int iTotalData=0;
			bool isClose = false;

			// Redraw stays off while rows change one by one and is turned back on before Refresh.
			this.dw_list.SetRedrawOff();
			for(int i = 1; i < dw_list.RowCount + 1; i++) {
				// Row 1 is skipped unless its noteMemo equals the fixed text tested here, in this
				// loop and in the clearing loop.
				if (i == 1 && dw_list.GetItemString(i,"noteMemo") != "전년도 이월금") {
					continue;
				}
				// iTotalData counts rows that were already checked before this press. It decides
				// below whether the press checks or clears.
				if (dw_list.GetItemString(i,"chk") == "Y") {
					iTotalData++;
				}
				
				dw_list.SetItemString(i,"chk", "Y");
				dw_list.SelectRow(i, true);

				if (dw_list.GetItemString(i, "row_status") != "I") {
					if (!dw_list.IsItemNull(i, "notedate")) {
						try {
							// Saved rows dated on or before is_closingDate set isClose, which
							// shows the warning after the loop. An unparsable date resets
							// is_closingDate to "00000000".
							if (Convert.ToInt32(dw_list.GetItemString(i, "notedate")) <= Convert.ToInt32(is_closingDate)) {
								isClose = true;
								continue;
							}
						} catch (Exception) {
							is_closingDate = "00000000";
						}
					}
				}
			}

			// With 10 rows and 9 or 10 already checked, every row is unchecked and deselected.
			// Fewer checked rows leave all of them checked.
			if (iTotalData == dw_list.RowCount - 1 || iTotalData == dw_list.RowCount) {
				for(int i = 1; i < dw_list.RowCount + 1; i++) {
					if (i == 1 && dw_list.GetItemString(i,"noteMemo") != "전년도 이월금") {
						continue;
					}
					dw_list.SetItemString(i,"chk", "N");
					dw_list.SelectRow(i, false);
				}
			}
			this.dw_list.SetRedrawOn();
			dw_list.Refresh();

			if (isClose) {
				MessageBox.Show("마감 처리된 자료는 선택되지 않았습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		
		}


	

		/// <summary>
		/// Runs two queries and closes the connection before the version check, so the database is
		/// touched even in the trial version.
		/// </summary>
		private void buttonAddCharge_Click(object sender, System.EventArgs e) {
			string sqlStatement = "";
			//Database 연결
			if (oleDbConnection1.State==System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			
			sqlStatement = " select count(*) from noteData" + FormZalveNixMain.is_postfix + " ";
			oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
			try {
				Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			} catch (Exception e1) {
				string check = e1.Message;
			}
			oleDbCommand1.Dispose();
			
			sqlStatement = " select lastUsed from zalveNixInformation ";
			sqlStatement = sqlStatement + "	where ";
			sqlStatement = sqlStatement + "		noteid = ? ";

			oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			try {
				oleDbCommand1.ExecuteScalar().ToString();
			} catch (Exception) {
			}

			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			// Any is_versionType other than "Register" shows the trial warning and returns before
			// the dialog opens.
			if (FormZalveNixMain.is_versionType != "Register")
			{
				MessageBox.Show(FormZalveNixMain.is_ezTitle + " 체험판에서는 현금 출납부 작성은 제한됩니다." +
					"\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The dialog runs modally with this form as owner. The MDI parent's charge list is
			// reloaded only when checkChargeSaved reports a save.
			FormAddCharge formAddCharge;
			formAddCharge = new FormAddCharge(true);
			formAddCharge.Owner = this;
			formAddCharge.ShowDialog();
			
			if (formAddCharge.checkChargeSaved()) {
				(((FormZalveNixMain)this.MdiParent)).reloadCharge();
			}
			
		}


		

		/// <summary>
		/// Uses the same version gate as the other entry buttons. After a save it reloads the
		/// parent's pay data and then this list through readDw.
		/// </summary>
		private void buttonAddPay_Click(object sender, System.EventArgs e) {
			if (FormZalveNixMain.is_versionType != "Register")
			{
				MessageBox.Show(FormZalveNixMain.is_ezTitle + " 체험판에서는 현금 출납부 작성은 제한됩니다." +
					"\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			FormPayInput formPay;
			formPay = new FormPayInput();
			formPay.ShowDialog();
			
			if (formPay.getSaveChk()) {
				(((FormZalveNixMain)this.MdiParent)).reloadPay();

				readDw();
			}
		}

		private void buttonExcel_Click(object sender, System.EventArgs e) {
			saveExcel();
		}

		/// <summary>
		/// Builds dw_excel from dw_list and writes it to a user-chosen Excel file. An existing
		/// tmpData.tmp in the startup folder is deleted first, and a failed delete warns and stops
		/// before the save dialog opens.
		/// </summary>
		private  void saveExcel() {
			string excelFileName = "";
			string lsTempFile = System.Windows.Forms.Application.StartupPath+"\\tmpData.tmp";

			if (System.IO.File.Exists(lsTempFile)) {
				try {
					System.IO.File.Delete(lsTempFile);
							
				} catch (Exception ex) {
					string check = ex.Message;
					MessageBox.Show("파일이 열려있어서 파일을 저장하는데 문제가 있습니다.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
			excelFileName = saveFileDialog1.FileName;
			if (excelFileName.Trim() == "") {
				return;
			}
			/**Temp Excel 파일을 만든다(제목행 생성);  */
			dw_excel.Reset();
			// Row 1 holds the column names as data and row 2 is left blank. SaveAs later passes
			// false for headings, so these rows act as the header.
			dw_excel.InsertRow(1);
			dw_excel.SetItemString(1, "일자", "일자");
			dw_excel.SetItemString(1, "적요", "적요");
			dw_excel.SetItemString(1, "목", "목");
			dw_excel.SetItemString(1, "증빙서", "증빙서");
			dw_excel.SetItemString(1, "수입", "수입");
			dw_excel.SetItemString(1, "지출", "지출");
			dw_excel.SetItemString(1, "잔액", "잔액");
			dw_excel.InsertRow(2);
			int iRow;
			for (int i = 1; i < dw_list.RowCount + 1; i++) {
				// InsertRow(0) appends, so list rows follow in order from row 3. A failing cell
				// read leaves that row partly filled and moves on.
				iRow = dw_excel.InsertRow(0);
				
				try {
					dw_excel.SetItemString(iRow, "일자", dw_list.GetItemString(i,"notedate"));
					dw_excel.SetItemString(iRow, "적요", dw_list.GetItemString(i,"notememo"));
					dw_excel.SetItemString(iRow, "목", dw_list.GetItemString(i,"scodetext"));
					dw_excel.SetItemString(iRow, "증빙서", dw_list.GetItemString(i,"proofno").ToString());
					dw_excel.SetItemString(iRow, "수입", dw_list.GetItemDouble(i,"realincome").ToString());
					dw_excel.SetItemString(iRow, "지출", dw_list.GetItemDouble(i,"realoutput").ToString());
					dw_excel.SetItemString(iRow, "잔액", dw_list.GetItemDouble(i,"remain").ToString());
				} catch (Exception) {
				}
			}

			try {
				// A failed save is reported as the file being open and ends the export.
				dw_excel.SaveAs(excelFileName, Sybase.DataWindow.FileSaveAsType.Excel, false);
			} catch (Exception ex) {
				string check = ex.Message;
				MessageBox.Show("저장하려는 파일이 이미 열려있는 상태입니다.\r\n\r\n해당 파일을 닫고 다시 파일 저장을 하십시오." +
					"\r\n\r\n또는 저장시 파일 이름을 바꿔서 저장하십시오.", "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
		}

		/// <summary>
		/// Runs the same queries and version gate as buttonAddCharge_Click, then shows
		/// FormAddCashAuto modally with no reload afterwards.
		/// </summary>
		private void buttonAutoChargeSave_Click(object sender, System.EventArgs e) {
			string sqlStatement = "";
			//Database 연결
			if (oleDbConnection1.State==System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			
			sqlStatement = " select count(*) from noteData" + FormZalveNixMain.is_postfix + " ";
			oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
			try {
				Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
			} catch (Exception e1) {
				string check = e1.Message;
			}
			oleDbCommand1.Dispose();
			
			sqlStatement = " select lastUsed from zalveNixInformation ";
			sqlStatement = sqlStatement + "	where ";
			sqlStatement = sqlStatement + "		noteid = ? ";

			oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			try {
				oleDbCommand1.ExecuteScalar().ToString();
			} catch (Exception) {
			}

			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			if (FormZalveNixMain.is_versionType != "Register")
			{
				MessageBox.Show(FormZalveNixMain.is_ezTitle + " 체험판에서는 현금 출납부 작성은 제한됩니다." +
					"\r\n\r\n정품 구입은 고객센터로 (전화:" + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			FormAddCashAuto formAddCashAuto;
			formAddCashAuto = new FormAddCashAuto();
			formAddCashAuto.Owner = this;
			formAddCashAuto.ShowDialog();
			
		}

		/// <summary>
		/// When the MDI parent flags that a reload is needed, asks the user. Yes calls reload, and
		/// the flag is cleared either way, so the question is asked once per change.
		/// </summary>
		private void FormCashManager_Activated(object sender, System.EventArgs e) {
			if ((((FormZalveNixMain)this.MdiParent)).isCashManagerToBeReload()) {
				if (MessageBox.Show("설정 또는 연동 내용이 변경된 부분이 있습니다.\r\n\r\n" +
					"현금 출납부를 새로 읽으시겠습니까 ?\r\n" +
					"\r\n현재 정정중인 부분이 있다면 [저장] 을 클릭하시면 저장 후 새로 읽게됩니다." + 
					"\r\n\r\n\r\n현금 출납부를 지금 새로 읽어시겠습니까 ", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					reload();
				}

				(((FormZalveNixMain)this.MdiParent)).setCashManagerReloaded();	
			}
			this.dw_list.Focus();
		}
		/// <summary>
		/// Opens the Excel import form modally, owned by this form. Nothing is reloaded afterwards.
		/// </summary>
		private void buttonFromExcel_Click(object sender, System.EventArgs e) {
			FormNoteDataFromExcel formExcel = new FormNoteDataFromExcel();
			formExcel.Owner = this;
			formExcel.ShowDialog();
		}
		/// <summary>
		/// Prints the list through dw_print with the facility name and a year or month title.
		/// </summary>
		public void batchPrint() {
			int idx = comboBoxYear.SelectedIndex;
			int idx2 = comboBoxMonth.SelectedIndex;

			// The year combo's first entry is 2005, so index 3 means 2008.
			int iYear = idx + 2005;
			if (oleDbConnection1.State==System.Data.ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			//먼저 보육시설명을 구해야 한다.
			string sqlStatement = " select " +
				"		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode " +
				"	from " +
				"		zalveNixInformation ";
			sqlStatement = sqlStatement + 
				"	where " +
				"		noteid = ? ";
			
			oleDbCommand1 = new OleDbCommand(sqlStatement, oleDbConnection1);
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			string wName = "";
			try {
				// ExecuteScalar returns only the first selected column, nuseryName. A null result
				// throws on ToString and falls back to the placeholder.
				wName = oleDbCommand1.ExecuteScalar().ToString();
			} catch (Exception) {
				wName = "보육시설명 미설정";
			}

			
			// A name that is blank after removing spaces also becomes the placeholder. It warns
			// but printing still goes ahead with it.
			if (wName.Replace(" ", "").Trim() == "") {
				wName = "보육시설명 미설정";
			}

			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			if (wName == "보육시설명 미설정") {
				MessageBox.Show("어린이집 이름이 입력되어 있지 않습니다.\r\n\r\n[설정] -> [시설정보] 메뉴에서 어린이집 이름을 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			wName = "보육시설 : " + wName;
			// Tilde and single quote are escaped with DataWindow's "~" escape so the name cannot
			// end the quoted text expression early.
			dw_print.Modify("t_name.text = '" + wName.Replace("~", "~~").Replace("'", "~'") + "'");

			// The month index is used directly as the month number, and index 0 gives a whole-year
			// title.
			if (idx2 > 0) {
				dw_print.Modify("t_title.text = '< "+ iYear.ToString() + " 년 " + idx2.ToString() + " 월  현금 출납부 >'");	
			} else {
				dw_print.Modify("t_title.text = '< "+ iYear.ToString() + " 년  현금 출납부 >'");
			}

			dw_print.Modify("DataWindow.Print.Orientation= '0'");
			dw_print.CalculateGroups();
			dw_list.AcceptText();

			// ShareData makes dw_print show dw_list's rows, after AcceptText has committed any
			// pending edit.
			dw_list.ShareData(dw_print);
			try {
				dw_print.Print();
			} catch (Exception) {
				MessageBox.Show("프린터 전원 또는 케이블 연결에 문제가 있습니다.\r\n\r\n전원 또는 케이블 연결 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

		
		}

		/// <summary>
		/// Returns dw_list's row count, minus one when row 1's noteMemo is the fixed text tested
		/// here. For example, 13 rows with that first row gives 12, and an empty list gives 0.
		/// </summary>
		public int getPrintReportPages() {
			int iPages = dw_list.RowCount;

			if (dw_list.RowCount > 0) {
				if (dw_list.GetItemString(1, "noteMemo") == "지난달 이월 잔액") {
					iPages--;
				}
			}

			return iPages;
		}

		public int getPrintPages() {
			int iPages = 1;

			try {
				// Evaluates pagecount() in dw_print. Any failure, including a non-numeric result,
				// gives 1.
				iPages = Convert.ToInt32(dw_print.Describe("evaluate('pagecount()', " + dw_print.RowCount.ToString() + ")").ToString());
			} catch (Exception) {
				iPages = 1;
			}

			return iPages;
		}

		/// <summary>
		/// Sets up the same title as batchPrint without the facility name, adds a 75 percent zoom
		/// and saves the shared data as a PDF.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e) {
			int idx = comboBoxYear.SelectedIndex;
			int idx2 = comboBoxMonth.SelectedIndex;

			int iYear = idx + 2005;

			if (idx2 > 0) {
				dw_print.Modify("t_title.text = '< "+ iYear.ToString() + " 년 " + idx2.ToString() + " 월  현금 출납부 >'");	
			} else {
				dw_print.Modify("t_title.text = '< "+ iYear.ToString() + " 년  현금 출납부 >'");
			}

			dw_print.Modify("DataWindow.Print.Orientation= '0'");
			dw_print.Modify("Datawindow.zoom='75'");

			dw_print.CalculateGroups();
			dw_list.AcceptText();

			dw_list.ShareData(dw_print);
			try {
				// The relative "test.pdf" is written to the process's current directory. On
				// failure both the exception text and the printer warning are shown.
				dw_print.SaveAs("test.pdf", Sybase.DataWindow.FileSaveAsType.Pdf, false, Sybase.DataWindow.FileSaveAsEncoding.Utf16LE);
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
				MessageBox.Show("프린터 전원 또는 케이블 연결에 문제가 있습니다.\r\n\r\n전원 또는 케이블 연결 상태를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

	}
}
