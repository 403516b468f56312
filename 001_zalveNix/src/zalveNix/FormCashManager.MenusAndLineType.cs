/*
 * Handles edits in the cash-book grid, the toolbar and menu commands that open other windows, and
 * the budget-base setting. A grid edit updates the row's status, keeps its income and output
 * columns in line with its type, computes the balance of a newly inserted row, and can fill in the
 * account code from the memo text. Dialogs that report a save trigger readDw so the grid reloads.
 * loadBudgetBase sets ib_Budget1000, which isBudget1000 returns and the ledger window receives.
 */
using System;
using System.Windows.Forms;
using Sybase.DataWindow;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Security.Cryptography;

namespace zalveNix
{
	public partial class FormCashManager : System.Windows.Forms.Form
	{
		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			//---------------------------------------------------------------------
			// 데이터가 변한 경우  
			//---------------------------------------------------------------------

			if(ib_retrieve) return;

			// Only status "N" becomes "U"; rows marked "I" keep their status, which the balance
			// and memo steps below depend on.
			if(dw_list.GetItemString(dw_list.CurrentRow,"row_status")=="N")
				dw_list.SetItemString(dw_list.CurrentRow,"row_status","U");
	
			// Changing the type clears the chosen code, because that code belongs to the other
			// type's list.
			if(e.ColumnName == "datatype")
			{
				dw_list.SetItemString(e.RowNumber,"scodetext","");
				dw_list.SetItemNull(e.RowNumber,"scode");

				// Type "1" keeps the amount in income. For example, income 0 and output 5000
				// become income 5000 and output 0. Any other type moves it the other way.
				if(e.Data == "1")
				{
					if(dw_list.GetItemDouble(e.RowNumber,"income") == 0 && dw_list.GetItemDouble(e.RowNumber,"output") != 0)
						dw_list.SetItemDouble(e.RowNumber,"income",dw_list.GetItemDouble(e.RowNumber,"output"));
					dw_list.SetItemDouble(e.RowNumber,"output",0);
				}
				else
				{
					if(dw_list.GetItemDouble(e.RowNumber,"output") == 0 && dw_list.GetItemDouble(e.RowNumber,"income") != 0)
						dw_list.SetItemDouble(e.RowNumber,"output",dw_list.GetItemDouble(e.RowNumber,"income"));
					dw_list.SetItemDouble(e.RowNumber,"income",0);
				}
			}

			//----------------------------------------------------------------------
			// chkbox를 체크시 로우를 선택
			//----------------------------------------------------------------------
			if(e.ColumnName == "chk")
			{
				if(e.Data == "Y")
					dw_list.SelectRow(dw_list.CurrentRow,true);
				else
					dw_list.SelectRow(dw_list.CurrentRow,false);
			}
		
 
			//----------------------------------------------------------------------
			// 현재잔액 자동계산
			//----------------------------------------------------------------------
			if(e.ColumnName == "income" ||e.ColumnName == "output")
			{
				// Only rows with status "I" get an automatic balance; other rows keep the balance
				// they already have.
				if(dw_list.GetItemString(e.RowNumber,"row_status")!="I")
					return;

				int re = e.RowNumber - 1;

				// A row numbered 1 or lower has no earlier row to take a balance from, so nothing
				// is computed.
				if(re < 1) return;

				// Takes the previous row's balance and adds or subtracts the typed amount. For
				// example, 50000 with an expense of 12000 gives 38000. Entered text that isn't a
				// number counts as zero.
				double remain = dw_list.GetItemDouble(re,"remain");
				double amount;
				// The typed text e.Data is used because the column may not yet hold the new value
				// while this event runs.
				if(!double.TryParse(e.Data, out amount)) amount = 0;
			
				if(dw_list.GetItemString(e.RowNumber,"datatype") == "1")
					remain = remain + amount;
				else
					remain = remain - amount;
				
				dw_list.SetItemDouble(e.RowNumber,"remain",remain);

			}

			//----------------------------------------------------------------------
			// 자동으로 관항목 검색
			//----------------------------------------------------------------------
			if(e.ColumnName == "notememo")
			{
				//신규출력에만 검색한다.
				if(dw_list.GetItemString(dw_list.CurrentRow,"row_status")!="I")
					return;

				if(!checkBoxAuto.Checked)
					return;

				// AcceptText commits the memo being typed so the GetItemString call below reads
				// the new text.
				dw_list.AcceptText(); 

				
				// 적요 공백없애기
				string ls_memo = dw_list.GetItemString(dw_list.CurrentRow,"notememo").Replace(" ","");
				string ls_code ="";
				string ls_type  = "";

				if(ls_memo.Trim() == "")
					return;

				// Code texts and codes are parallel lists with matching indexes. The first code
				// text found anywhere in the memo wins, so list order decides between several
				// matches.
				int li_finded = 0;
				// 수입인지 지출인지를 확인
				ls_type = dw_list.GetItemString(e.RowNumber,"datatype");
				if(ls_type == "1")
				{
					// 수입인 경우
					for(int i = 0 ; i < ial_incomeCodeText.Count ; i++)
					{
						li_finded= ls_memo.IndexOf(ial_incomeCodeText[i].ToString().Trim());
						if(li_finded > -1)
						{
							ls_code = ial_incomeCode[i].ToString();
							break;
						}
					}
				}
				else
				{
					// 지출인 경우
					for(int i = 0 ; i < ial_outputCodeText.Count ; i++)
					{
						li_finded= ls_memo.IndexOf(ial_outputCodeText[i].ToString().Trim());
						if(li_finded > -1)
						{
							ls_code = ial_outputCode[i].ToString();
							break;
						}
					}
				}

				ls_code = ls_code.Replace(" ","");
				if(ls_code.Trim() != "")
				{
					// The code is only written when it is empty or differs. The name text is only
					// replaced when a name is found for that code.
					if(dw_list.IsItemNull(e.RowNumber,"scode") || ls_code != dw_list.GetItemString(e.RowNumber,"scode"))
					{
						dw_list.SetItemString(e.RowNumber,"scode",ls_code);
						string ls_codeName = getSCodeName(2012,ls_type,ls_code);
						if(ls_codeName != "")
							dw_list.SetItemString(e.RowNumber,"scodetext",ls_codeName);
					}
				}
			}
		}

		/// <summary>
		/// Each button is matched by its caption. Dialogs opened with ShowDialog block until they
		/// close, while the to-do and calendar windows open with Show and don't block.
		/// </summary>
		private void toolBarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Text == "보육료대장")
			{
				// 보육료 대장
				FormChargeList f = new FormChargeList();
				// ShowDialog waits until the window closes, so getSaveCheck sees any save made in
				// this window.
				f.ShowDialog();
				if(f.getSaveCheck()) readDw();
			}
			if(e.Button.Text == "원아 관리")
			{
				// 원아 관리
				FormChild f = new FormChild();
				f.ShowDialog();
			}
			if(e.Button.Text == "총계정원장")
			{
				// 총계정원장
				FormAllTreeList f = new FormAllTreeList(this.isBudget1000(),0);
				f.ShowDialog(this);
			}
			if(e.Button.Text == "봉급대장")
			{
				// 봉급대장
				FormPayList f = new FormPayList();
				f.ShowDialog(this);
				if(f.getSaveCheck()) readDw();
			}
			if(e.Button.Text == "비품대장")
			{
				// 비품대장
				FormFixtureList f = new FormFixtureList();
				f.ShowDialog();
				if(f.getSaveCheck()) readDw();
			}
			if(e.Button.Text == "유리트 가계부")
			{
				// 유리트 가계부 실행
				string ls_path = @"C:\Program Files\UR Soft\Yurit\Yurit.exe";
				try
				{
					// Starting the program from a fixed path throws if it isn't installed; the
					// user then gets a message and the handler returns.
					System.Diagnostics.Process.Start(ls_path);
				}
				catch(Exception ex) 
				{
					string s = ex.Message;
					MessageBox.Show("유리트 가계부가 설치되어있지 않습니다.\r\n\r\n유리트 가계부는 www.yurit.net 에서 설치하실 수 있습니다.\r\n\r\n" +FormZalveNixMain.is_ezTitle+ " 정품 사용자에게는 유리트 가계부 평생 회원권을 드립니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			if(e.Button.Text == "관항목 코드")
			{
				// 관항목 코드
				FormCodeManager f = new FormCodeManager();
				f.ShowDialog();
				if(f.checkSave()) readDw(); 
			}

			if(e.Button.Text == "해야할 일")
			{
				// 해야할일
				FormToDoCheck f = new FormToDoCheck();
				f.Show();
			}
			if(e.Button.Text == "일정 달력")
			{
				// 일정달력
				FormNoteCalendar f = new FormNoteCalendar();
				f.Owner = this;
				f.Show();
			}

			
		}

		private void menuItemChargeList_Click(object sender, System.EventArgs e)
		{
			// 보육료 대장
			FormChargeList f = new FormChargeList();
			f.ShowDialog();
			if(f.getSaveCheck())
				readDw();
		}

		/// <summary>
		/// Maps an English day name to its one-letter Korean form. Any other text, including a
		/// different case, gives "".
		/// </summary>
		private string getWeekKor(string as_engWeek)
		{

			if(as_engWeek == "Sunday") return "일";
			if(as_engWeek == "Monday") return "월";
			if(as_engWeek == "Tuesday") return "화";
			if(as_engWeek == "Wednesday") return "수";
			if(as_engWeek == "Thursday") return "목";
			if(as_engWeek == "Friday") return "금";
			if(as_engWeek == "Saturday") return "토";

			return "";
		}
		
		public static string getVersion()
		{
			return is_version;
		}

		public bool isBudget1000()
		{
			return ib_Budget1000;
		}

		public void setLineType(int ai_lineType)
		{
			ii_lineType = ai_lineType;
		}

		public int getLineType()
		{
			return ii_lineType;
		}

		public void loadBudgetBase()
		{
			string ls_sql="";
	
		
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();
		
			ls_sql =	" select ";
			ls_sql +=	"		budgetBaseMoney ";				
			ls_sql +=	"	from ";
			ls_sql +=	"		zalveNixInformation ";			
			ls_sql +=	"	where ";
			ls_sql +=	"		noteid = ?";
			
			long li_temp =0;
			oleDbCommand1 = new OleDbCommand(ls_sql,oleDbConnection1);
			// A null password is sent as an empty string so the parameter always has a value.
			oleDbCommand1.Parameters.AddWithValue("@noteid", (object)FormZalveNixMain.is_password ?? "");
			try
			{
				// Any failure falls back to 1000: no row, a null value, or text that isn't an
				// integer. So ib_Budget1000 ends up true unless a different number is read
				// successfully.
				li_temp = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString().Trim());
			}
			catch
			{
				li_temp = 1000;
			}

			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			if(li_temp == 1000 )
				ib_Budget1000 = true;
			else
				ib_Budget1000 = false;
		}

		private void menuItemNPS_Click(object sender, System.EventArgs e)
		{
			FormNps f = new FormNps();
			f.Show();
		}

	}
}
