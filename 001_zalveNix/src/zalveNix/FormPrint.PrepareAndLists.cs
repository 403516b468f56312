/*
 * Fills the print preview DataWindow dw_list for one named report. preparePrintDw reads the
 * facility name and then branches on the print name. Each branch sets zoom, titles or visible
 * controls and calls one loader that queries the OleDb database and writes rows into dw_list. The
 * budget loaders first build the account-code rows through readCode or readCode3 and then look up
 * amounts row by row. When reading the previous year, checkScodeByYear maps some 2010 income
 * codes. All query methods share oleDbConnection1 and oleDbCommand1: each opens the connection
 * when it is closed and closes it at its end, so a method that calls another must check and reopen
 * afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Text;
using System.Management;
using Sybase.DataWindow;
using Sybase.DataWindow.Util;

namespace zalveNix
{
	/// <summary>
	/// FormPrint에 대한 요약 설명입니다.
	/// </summary>
	public partial class FormPrint : System.Windows.Forms.Form
	{
        /// <summary>
        /// as_printName picks the report. The ifs are tested top to bottom and the first match
        /// returns. 보육료대장, 세입예산 and 세출예산 are matched with StartsWith, so 세입예산가로 also lands in the
        /// 세입예산 branch. What as_noteNo holds depends on the branch: a record key, a group name, a
        /// year, or an encoded path. A print name that matches no branch leaves dw_list untouched
        /// after the facility-name lookup.
        /// </summary>
        private void preparePrintDw(string as_noteNo, string as_printName)
        {
            // The connection is shared by every loader, so it is opened only when closed rather
            // than opened unconditionally.
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            //자료를 조회한다.
            string ls_sql = " select ";
            ls_sql += "		nuseryName ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            //리턴한다.
            string ls_nuseryName = Convert.ToString(this.oleDbCommand1.ExecuteScalar());
            this.oleDbCommand1.Dispose();
            // Closing here lets each loader called below start from a closed connection and open
            // it itself.
            this.oleDbConnection1.Close();

            if (as_printName == "결산총괄")
            {
                // The year combo maps index to year with an offset of 2005: index 0 is 2005 and
                // index 19 is 2024. setYear applies the inverse.
                int li_year = this.comboBoxYear.SelectedIndex + 2005;
                this.dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년  세입, 세출결산 총괄 설명'");
                this.dw_list.Modify("t_name.text = '보육시설 : " + ls_nuseryName + "'");

                //총계정 원장을 뽑는다.
                this.loadReportAll();

                return;
            }
            if (as_printName == "예산총칙")
            {
                int li_year = this.comboBoxYear.SelectedIndex + 2005;
                this.dw_list.Modify("t_year1.text = '" + li_year.ToString() + "'");
                this.dw_list.Modify("t_year2.text = '" + li_year.ToString() + "'");
                this.dw_list.Modify("t_name.text = '" + ls_nuseryName + "'");

                //총계정 원장을 뽑는다.
                this.loadBudgetAll();

                // Of all the branches, only this one makes comboBoxYear visible.
                this.comboBoxYear.Visible = true;
                return;
            }
            // The three receipt kinds share one loader and differ only by the record key passed in
            // as_noteNo.
            if (as_printName == "보육료영수증" || as_printName == "필요경비영수증" || as_printName == "특별활동영수증")
            {
                this.loadReceipt(as_noteNo);
                return;
            }
            if (as_printName == "위임장")
            {
                // Nothing is read from the database for this report. A single empty row is
                // inserted so the DataWindow has one row.
                this.dw_list.InsertRow(1);
                return;
            }
            if (as_printName == "봉급대장")
            {
                // The zoom depends on which DataWindow object is loaded. An object name ending in
                // "expand" gets 71 percent and any other gets 90.
                if (this.dw_list.DataWindowObject.EndsWith("expand"))
                {
                    this.dw_list.Modify("Datawindow.zoom='71'");
                }
                else
                {
                    this.dw_list.Modify("Datawindow.zoom='90'");
                }
                
                this.loadPayList(as_noteNo);
                return;
            }
            if (as_printName == "과목전용")
            {
                // The zoom is the ratio of the two widths as a percent: 720 / 900 * 100 = 80, so
                // zoom is set to '80'.
                double dw_width = 720;
                double print_width = 900;
                double mView = (dw_width / print_width) * 100;
                int percent = Convert.ToInt32(mView);
                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");

                this.loadSCodeChange(as_noteNo);
                return;
            }
            if (as_printName == "비품대장")
            {
                // 720 / 789 * 100 = 91.25. Convert.ToInt32 rounds to the nearest integer, giving
                // zoom '91'.
                double dw_width = 720;
                double print_width = 789;
                double mView = (dw_width / print_width) * 100;
                int percent = Convert.ToInt32(mView);
                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");

                this.loadFixtureList(as_noteNo);
                return;
            }
            if (as_printName == "도서대장")
            {
                // 710 / 790 * 100 is about 89.87, which rounds to 90. The 교구대장 and 미디어대장 branches
                // use the same widths and get the same zoom.
                double dw_width = 710;
                double print_width = 790;
                double mView = (dw_width / print_width) * 100;
                int percent = Convert.ToInt32(mView);
                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");

                this.loadBookList(as_noteNo);
                return;

            }
            if (as_printName == "교구대장")
            {
                double dw_width = 710;
                double print_width = 790;
                double mView = (dw_width / print_width) * 100;
                int percent = Convert.ToInt32(mView);
                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");

                this.loadToyList(as_noteNo);
                return;
            }
            if (as_printName == "미디어대장")
            {
                double dw_width = 710;
                double print_width = 790;
                double mView = (dw_width / print_width) * 100;
                int percent = Convert.ToInt32(mView);
                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");

                this.loadMediaList(as_noteNo);
                return;

            }
            if (as_printName.StartsWith("보육료대장"))
            {
                // The zoom is fixed at 82. as_noteNo here is the encoded year, accounting basis,
                // child state and class name that loadChargeList parses.
                int percent = 82;
                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");

                this.loadChargeList(as_noteNo);
                return;
            }
            if (as_printName == "총계정원장")
            {
                int dw_width = 81;
                // This branch sets print orientation '0' as well as the zoom. The 현금출납부 branch
                // does the same with 80.
                this.dw_list.Modify("DataWindow.Print.Orientation= '0'");
                this.dw_list.Modify("Datawindow.zoom='" + dw_width.ToString() + "'");

                this.loadAllTree(as_noteNo);
                return;
            }
            if (as_printName == "총계정원장총괄")
            {
                this.loadAllTreeList(as_noteNo);
                return;
            }
            if (as_printName == "지출")
            {
                // The print name and note number are kept in is_printName and is_noteNo. The
                // back-print, 품 and save controls appear only for this report. The zoom is 660 /
                // 720 * 100, about 91.67, so '92'.
                this.is_printName = "지출";
                this.checkBoxPrintBack.Visible = true;
                this.checkBoxPum.Visible = true;
                this.buttonSave.Visible = true;
                double dw_width = 660;
                double print_width = 720;
                double mView = (dw_width / print_width) * 100;
                int percent = Convert.ToInt32(mView);
                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");

                this.is_noteNo = as_noteNo;
                this.loadOutput(as_noteNo);
                return;
            }
            if (as_printName == "현금출납부")
            {
                int width = 80;
                this.dw_list.Modify("DataWindow.Print.Orientation= '0'");
                this.dw_list.Modify("Datawindow.zoom='" + width.ToString() + "'");

                loadCashManager(as_noteNo);

                return;
            }
            if (as_printName == "예비비")
            {
                this.loadReadyBudget(as_noteNo);
                return;
            }
            if (as_printName == "정부보조금")
            {
                this.loadGovAdd(as_noteNo);
                return;
            }
            if (as_printName == "지출반납")
            {
                // 지출반납 uses the same loader as 지출 but stores no state and shows none of the extra
                // controls.
                this.loadOutput(as_noteNo);
                return;
            }
            if (as_printName == "수입")
            {
                // The save button is shown only when the note key starts with 전년도이월금 and is hidden
                // for every other income note.
                if (as_noteNo.StartsWith("전년도이월금"))
                {
                    this.buttonSave.Visible = true;
                }
                else
                {
                    this.buttonSave.Visible = false;
                }
                this.is_printName = "수입";
                this.is_noteNo = as_noteNo;
                this.checkBoxChildClass.Visible = true;
                this.loadIncome(as_noteNo);
                return;
            }
            if (as_printName == "수입반납")
            {
                // 수입반납 reuses loadIncome without storing state or showing checkBoxChildClass.
                this.loadIncome(as_noteNo);
                return;
            }
            if (as_printName.StartsWith("세입예산"))
            {
                // Portrait pages get zoom 93. Only the exact name 세입예산가로 switches to 100.
                double mView = 93;
                
                //세로로 뽑는다.
                int percent = Convert.ToInt32(mView);
                
                if (as_printName == "세입예산가로")
                {
                    percent = 100;
                }

                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");

                //제목을 바꿔준다.
                this.dw_list.Modify("t_title.text = '" + as_noteNo.Substring(0, 4) + " 년  세 입 예 산 서'");
                // The date label is built from the current clock without zero padding, e.g. 출력일 :
                // 2024 년 5 월 3 일. The title line above takes the first four characters of
                // as_noteNo as the year, so as_noteNo must be at least four characters long.
                string ls_date = "출력일 : " + System.DateTime.Now.Year.ToString() + " 년 " + System.DateTime.Now.Month.ToString() + " 월 " + System.DateTime.Now.Day + " 일 ";
                this.dw_list.Modify("t_date.text = '" + ls_date + "'");
                this.dw_list.Modify("t_name.text = '보육시설 : " + ls_nuseryName + "'");
                
                //기본금액을 알아본다.
                if (this.oleDbConnection1.State == ConnectionState.Closed)
                {
                    this.oleDbConnection1.Open();
                }

                //세입 출입 기본금액
                ls_sql = " select ";
                ls_sql += "		budgetBaseMoney ";
                ls_sql += "	from ";
                ls_sql += "		zalveNixInformation ";

                // Any failure in the read falls back to 1000. That includes a null scalar, which
                // makes ToString throw, text that is not a number, and a value too large for int.
                int li_baseMoney = 0;
                this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                try
                {
                    li_baseMoney = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString().Trim());
                }
                catch (Exception)
                {
                    //2003년 데이터에는 이부분이 없기 때문에...
                    li_baseMoney = 1000;
                }
                this.oleDbCommand1.Dispose();
                this.oleDbConnection1.Close();

                // Only exactly 1000 selects the thousand-won unit label. Any other value, such as
                // 1, selects the one-won label. Only the label changes here; the amounts written
                // by loadBudget are not divided.
                if (li_baseMoney == 1000)
                {
                    this.dw_list.Modify("t_base.text = '(단위 : 1,000 원)'");
                }
                else
                {
                    this.dw_list.Modify("t_base.text = '(단위 : 1 원)'");
                }

                // Type 0 selects the income tables and income codes inside loadBudget.
                this.loadBudget(as_noteNo, 0);
                return;

            }
            if (as_printName.StartsWith("세출예산"))
            {
                // This branch mirrors the income branch, with the expense title and type 1 passed
                // to loadBudget.
                double mView = 93;
                //세로로 뽑는다.
                int percent = Convert.ToInt32(mView);
                
                if (as_printName == "세출예산가로")
                {
                    percent = 100;
                }

                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");

                //제목을 바꿔준다.
                this.dw_list.Modify("t_title.text = '" + as_noteNo.Substring(0, 4) + " 년  세 출 예 산 서'");
                string ls_date = "출력일 : " + System.DateTime.Now.Year.ToString() + " 년 " + System.DateTime.Now.Month.ToString() + " 월 " + System.DateTime.Now.Day + " 일 ";
                this.dw_list.Modify("t_date.text = '" + ls_date + "'");
                this.dw_list.Modify("t_name.text = '보육시설 : " + ls_nuseryName + "'");
                
                //기본금액을 알아본다.
                if (this.oleDbConnection1.State == ConnectionState.Closed)
                {
                    this.oleDbConnection1.Open();
                }

                //세입 출입 기본금액
                ls_sql = " select ";
                ls_sql += "		budgetBaseMoney ";
                ls_sql += "	from ";
                ls_sql += "		zalveNixInformation ";

                int li_baseMoney = 0;
                this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                try
                {
                    li_baseMoney = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString().Trim());
                }
                catch (Exception)
                {
                    //2003년 데이터에는 이부분이 없기 때문에...
                    li_baseMoney = 1000;
                }
                this.oleDbCommand1.Dispose();
                this.oleDbConnection1.Close();

                if (li_baseMoney == 1000)
                {
                    this.dw_list.Modify("t_base.text = '(단위 : 1,000 원)'");
                }
                else
                {
                    this.dw_list.Modify("t_base.text = '(단위 : 1 원)'");
                }

                this.loadBudget(as_noteNo, 1);
                return;
            }
            if (as_printName == "세입추가")
            {
                //가로로 뽑는다.
                double dw_width = 720;
                // Landscape page: 720 / 986 * 100 is about 73.02, so zoom '73'.
                double print_width = 986;
                double mView = (dw_width / print_width) * 100;
                int percent = Convert.ToInt32(mView);
                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");
                //제목을 바꿔준다.
                this.dw_list.Modify("t_title.text = '추 가 경 정  세 입  예 산 서'");

                this.loadBudgetAdd(as_noteNo, 0);
                return;
            }
            if (as_printName == "세출추가")
            {
                //가로로 뽑는다.
                double dw_width = 720;
                double print_width = 986;
                double mView = (dw_width / print_width) * 100;
                int percent = Convert.ToInt32(mView);
                this.dw_list.Modify("Datawindow.zoom='" + percent.ToString() + "'");
                //제목을 바꿔준다.
                this.dw_list.Modify("t_title.text = '추 가 경 정  세 출  예 산 서'");

                // This is the last branch, so control simply leaves the method afterwards without
                // a return.
                this.loadBudgetAdd(as_noteNo, 1);
            }
        }

        public void setYear(int ai_year)
        {
            // This is the inverse of the offset in preparePrintDw. 2024 selects index 19. A year
            // whose index falls outside the combo's items makes the ComboBox throw
            // ArgumentOutOfRangeException.
            this.comboBoxYear.SelectedIndex = ai_year - 2005;
        }
 
        /// <summary>
        /// Rebuilds dw_list with one row per small-category account code of the chosen type (0
        /// income, otherwise expense). Each row is labeled with its large and middle category
        /// names. Two lookup queries load code-to-name pairs, and a third query lists the small
        /// codes. readCode applies no year filter; readCode3 is the year-filtered form. The
        /// connection is closed when it returns.
        /// </summary>
        public void readCode(int ai_dataType)
        {
            string ls_sql = "", ls_temp = "", ls_mCodeText = "";
            int li_row = 0, li_index = 0;

            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            // codes and codeText are parallel lists, and the name for codes[k] is codeText[k].
            // Large-category pairs are added first and middle-category pairs after them.
            ArrayList codes = new ArrayList();
            ArrayList codeText = new ArrayList();

            //대과목을 읽는다.
            ls_sql = " select ";
            ls_sql += "		LCode, LCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            // The ACode bounds are quoted, so the database compares them as text, not as numbers.
            if (ai_dataType == 0)
            {
                ls_sql += "		ACode between '100' and '199' ";
            }
            else
            {
                ls_sql += "		ACode between '2000' and '2999' ";
            }
            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            OleDbDataReader reader1 = this.oleDbCommand1.ExecuteReader();
            while (reader1.Read())
            {
                // Codes whose name is blank after trimming are left out of the lookup. A data row
                // carrying such a code later falls back to 내용없음.
                if (reader1.GetString(1).Trim().Length > 0)
                {
                    codes.Add(reader1.GetString(0));
                    codeText.Add(reader1.GetString(1));
                }
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();

            //중과목을 뽑는다.
            ls_sql = " select ";
            ls_sql += "		MCode, MCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            // Middle code '999' is excluded from the lookup, as small code '999' is excluded from
            // the data query below.
            ls_sql += "		MCode <> '999' ";
            if (ai_dataType == 0)
            {
                ls_sql += "		and ACode between '10000' and '19999'";
            }
            else
            {
                ls_sql += "		and ACode between '2000000' and '2999999'";
            }

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            reader1 = this.oleDbCommand1.ExecuteReader();
            while (reader1.Read())
            {
                if (reader1.GetString(1).Trim().Length > 0)
                {
                    // Because both kinds of code share one list, IndexOf returns the
                    // large-category entry when the same code string also appears as a middle
                    // code.
                    codes.Add(reader1.GetString(0));
                    codeText.Add(reader1.GetString(1));
                }
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();

            //데이터를 읽는다.
            ls_sql = " select ";
            ls_sql += "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            if (ai_dataType == 0)
            {
                ls_sql += "		type = '1' ";
            }
            else
            {
                ls_sql += "		type = '2' ";
            }
            ls_sql += "		and sCode <> '999' ";
            // InsertRow(0) appends each new row at the end, so dw_list keeps this LCode, MCode,
            // SCode order.
            ls_sql += "	order by LCode asc, MCode asc, SCode asc ";
            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            reader1 = this.oleDbCommand1.ExecuteReader();
            // Earlier rows are cleared so that repeated calls do not stack lists.
            this.dw_list.Reset();
            while (reader1.Read())
            {
                li_row = this.dw_list.InsertRow(0);
                this.dw_list.SetItemString(li_row, "acode", reader1.GetString(0));
                this.dw_list.SetItemString(li_row, "lcode", reader1.GetString(1));
                
                //대과목
                ls_temp = reader1.GetString(1);
                // IndexOf returns -1 for a large-category code that is not in the list; like the
                // middle-category lookup below, the name then shows as "내용없음".
                li_index = codes.IndexOf(ls_temp);
                ls_mCodeText = li_index >= 0 ? codeText[li_index].ToString() : "내용없음";
                
                this.dw_list.SetItemString(li_row, "lcodetext", ls_mCodeText);

                //중과목 이름
                ls_temp = reader1.GetString(3);
                li_index = codes.IndexOf(ls_temp);
                // Here the fallback comes from the indexer: codeText[-1] throws
                // ArgumentOutOfRangeException, which is caught and replaced by 내용없음.
                try
                {
                    ls_mCodeText = codeText[li_index].ToString();
                }
                catch (Exception ex)
                {
                    string ss = ex.Message;
                    ls_mCodeText = "내용없음";
                }
                
                this.dw_list.SetItemString(li_row, "mcode", reader1.GetString(3));
                this.dw_list.SetItemString(li_row, "mcodetext", ls_mCodeText);
                
                //소과목
                this.dw_list.SetItemString(li_row, "scode", reader1.GetString(5));
                // The visible small-category text is the code, a space and the name read from
                // SCodeText.
                this.dw_list.SetItemString(li_row, "scodetext", reader1.GetString(5) + " " + reader1.GetString(6));
                
                string ls_lcode = this.dw_list.GetItemString(li_row, "lcode");
                string ls_mcode = this.dw_list.GetItemString(li_row, "mcode");
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();
            // The connection is closed on return, so a caller that keeps querying has to reopen
            // it.
            this.oleDbConnection1.Close();
        }
        
        /// <summary>
        /// Same as readCode, but each of the three queries is limited to one code-table year: data
        /// before 2010 uses c_year 2009, 2010–2011 uses 2010, and in 2012 months 1–2 still use
        /// 2010 while March onward and later years use 2012.
        /// </summary>
        public void readCode3(int ai_dataType, int ai_year, int li_month)
        {
            string ls_sql = "", ls_temp = "", ls_mCodeText = "";
            int li_row = 0, li_index = 0;

            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            ArrayList codes = new ArrayList();
            ArrayList codeText = new ArrayList();

            //대과목을 읽는다.
            ls_sql = " select ";
            ls_sql += "		LCode, LCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";

            // For example, ai_year 2012 with li_month 2 yields c_year '2010', and ai_year 2013
            // with any month yields '2012'.
            if( ai_year < 2010 ) 
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if( ai_year < 2012 ) 
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else
            {
                if( ai_year == 2012 && li_month < 3) 
                {
                    ls_sql += "		c_year = '2010' and ";
                }
                else
                {
                    ls_sql += "		c_year = '2012' and ";
                }
            }
            
            if (ai_dataType == 0)
            {
                ls_sql += "		ACode between '100' and '199' ";
            }
            else
            {
                ls_sql += "		ACode between '2000' and '2999' ";
            }
            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            OleDbDataReader reader1 = this.oleDbCommand1.ExecuteReader();
            while (reader1.Read())
            {
                if (reader1.GetString(1).Trim().Length > 0)
                {
                    codes.Add(reader1.GetString(0));
                    codeText.Add(reader1.GetString(1));
                }
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();

            //중과목을 뽑는다.
            ls_sql = " select ";
            ls_sql += "		MCode, MCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            
            // The same year clause is repeated in all three queries so the lookup lists and the
            // data rows come from the same code-table year. A change to the rule has to be made in
            // all three places.
            if( ai_year < 2010 ) 
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if( ai_year < 2012 ) 
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else
            {
                if( ai_year == 2012 && li_month < 3) 
                {
                    ls_sql += "		c_year = '2010' and ";
                }
                else
                {
                    ls_sql += "		c_year = '2012' and ";
                }
            }
            
            ls_sql += "		MCode <> '999' ";
            if (ai_dataType == 0)
            {
                ls_sql += "		and ACode between '10000' and '19999'";
            }
            else
            {
                ls_sql += "		and ACode between '2000000' and '2999999'";
            }

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            reader1 = this.oleDbCommand1.ExecuteReader();
            while (reader1.Read())
            {
                if (reader1.GetString(1).Trim().Length > 0)
                {
                    codes.Add(reader1.GetString(0));
                    codeText.Add(reader1.GetString(1));
                }
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();

            //데이터를 읽는다.
            ls_sql = " select ";
            ls_sql += "		ACode, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, content ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            
            if( ai_year < 2010 ) 
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if( ai_year < 2012 ) 
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else
            {
                if( ai_year == 2012 && li_month < 3) 
                {
                    ls_sql += "		c_year = '2010' and ";
                }
                else
                {
                    ls_sql += "		c_year = '2012' and ";
                }
            }
            
            if (ai_dataType == 0)
            {
                ls_sql += "		type = '1' ";
            }
            else
            {
                ls_sql += "		type = '2' ";
            }
            ls_sql += "		and sCode <> '999' ";
            ls_sql += "	order by LCode asc, MCode asc, SCode asc ";
            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            reader1 = this.oleDbCommand1.ExecuteReader();
            // dw_list is cleared before refilling, as in readCode.
            this.dw_list.Reset();
            while (reader1.Read())
            {
                li_row = this.dw_list.InsertRow(0);
                this.dw_list.SetItemString(li_row, "acode", reader1.GetString(0));
                this.dw_list.SetItemString(li_row, "lcode", reader1.GetString(1));
                
                //대과목
                ls_temp = reader1.GetString(1);
                li_index = codes.IndexOf(ls_temp);
                ls_mCodeText = li_index >= 0 ? codeText[li_index].ToString() : "내용없음";
                
                this.dw_list.SetItemString(li_row, "lcodetext", ls_mCodeText);

                //중과목 이름
                ls_temp = reader1.GetString(3);
                li_index = codes.IndexOf(ls_temp);
                try
                {
                    ls_mCodeText = codeText[li_index].ToString();
                }
                catch (Exception ex)
                {
                    string ss = ex.Message;
                    ls_mCodeText = "내용없음";
                }
                
                this.dw_list.SetItemString(li_row, "mcode", reader1.GetString(3));
                this.dw_list.SetItemString(li_row, "mcodetext", ls_mCodeText);
                
                //소과목
                this.dw_list.SetItemString(li_row, "scode", reader1.GetString(5));
                this.dw_list.SetItemString(li_row, "scodetext", reader1.GetString(5) + " " + reader1.GetString(6));
                
                string ls_lcode = this.dw_list.GetItemString(li_row, "lcode");
                string ls_mcode = this.dw_list.GetItemString(li_row, "mcode");
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
        }

        /// <summary>
        /// Fills the supplementary-budget statement. Each code row gets the supplementary amount
        /// and its basis from the add table, and the main-budget amount for the same year as
        /// prevbudget. The difference goes into increase as a magnitude and into realincrease with
        /// its sign. ai_dataType 0 uses the income tables and 1 the expense tables.
        /// </summary>
        private void loadBudgetAdd(string as_year, int ai_dataType)
        {
            // readCode builds the rows and closes the connection, which is why the connection is
            // checked and reopened just below.
            this.readCode(ai_dataType);

            string ls_sql = "";
            // as_year must be a whole-number string, or Convert.ToInt32 throws before any query
            // runs.
            int li_year = Convert.ToInt32( as_year );
            int li_budget = 0;
            int li_prevBudget = 0;
            int li_increase = 0;

            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            // DataWindow rows are numbered from 1, so the loop runs from 1 to RowCount inclusive.
            for (int i = 1; i < this.dw_list.RowCount + 1; i++)
            {
                // Every value column is reset first, so a code without add-table data prints zeros
                // and an empty basis.
                this.dw_list.SetItemDouble(i, "budget", 0);
                this.dw_list.SetItemDouble(i, "prevBudget", 0);
                this.dw_list.SetItemDouble(i, "increase", 0);
                this.dw_list.SetItemString(i, "budgetproof", "");
                this.dw_list.SetItemDouble(i, "biindex", 0);

                //추가예정 데이터를 읽는다.
                ls_sql = " select ";
                ls_sql += "		biindex, budget, budgetProof ";
                ls_sql += "	from ";
                if (ai_dataType == 0)
                {
                    ls_sql += "		budgetAddIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
                }
                ls_sql += "	where ";
                ls_sql += "		sCode = ? ";
                // The year is written into the SQL text, while sCode and noteid are bound. OleDb
                // binds ? placeholders by position, so the AddWithValue calls must stay in
                // placeholder order.
                ls_sql += "		and budgetYear = " + li_year.ToString();
                ls_sql += "		and noteid = ?";

                this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
                OleDbDataReader reader1 = this.oleDbCommand1.ExecuteReader();
                li_budget = 0;
                li_prevBudget = 0;
                li_increase = 0;
                // If several add rows match one code, the values of the last row read are the ones
                // kept.
                while (reader1.Read())
                {
                    this.dw_list.SetItemDouble(i, "biindex", reader1.GetInt32(0));
                    this.dw_list.SetItemString(i, "budgetProof", reader1.GetString(2));
                    li_budget = reader1.GetInt32(1);
                }
                reader1.Close();
                this.oleDbCommand1.Dispose();

                //예산본예산 데이터를 읽는다.
                ls_sql = " select ";
                ls_sql += "		budget ";
                ls_sql += "	from ";
                if (ai_dataType == 0)
                {
                    ls_sql += "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
                }
                else
                {
                    ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
                }
                ls_sql += "	where ";
                ls_sql += "		sCode = ? ";
                ls_sql += "		and budgetYear = " + li_year.ToString();
                ls_sql += "		and noteid = ?";

                this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@sCode", this.dw_list.GetItemString(i, "sCode") ?? "");
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
                // Convert.ToInt32 of a null scalar (no row) gives 0. A DBNull value throws, and
                // the catch also sets 0.
                try
                {
                    li_prevBudget = Convert.ToInt32( this.oleDbCommand1.ExecuteScalar() );
                }
                catch(Exception ex)
                {
                    string ss = ex.Message;
                    li_prevBudget = 0;
                }
                this.oleDbCommand1.Dispose();

                //편성액
                if (li_budget >= 0)
                {
                    // Example: add budget 1,200,000 against main 1,000,000 gives increase 200,000
                    // and realincrease 200,000. An add budget of 800,000 gives increase 200,000
                    // and realincrease -200,000.
                    li_increase = li_budget - li_prevBudget;
                    if (li_increase < 0)
                    {
                        this.dw_list.SetItemDouble(i, "increase", (-1) * li_increase);
                    }
                    else
                    {
                        this.dw_list.SetItemDouble(i, "increase", li_increase);
                    }
                }
                else
                {
                    // A negative add budget sets both increase and realincrease to 0 while budget
                    // still shows the negative amount.
                    li_increase = 0;
                    this.dw_list.SetItemDouble(i, "increase", li_increase);
                }
                this.dw_list.SetItemDouble(i, "realincrease", li_increase);
                this.dw_list.SetItemDouble(i, "prevbudget", li_prevBudget);
                //전체금액
                this.dw_list.SetItemDouble(i, "budget", li_budget);
            }

            this.oleDbConnection1.Close();
        }

        /// <summary>
        /// Maps an income small code of the current year to the code used the year before. This
        /// lets a 2010 report find its 2009 amounts. Every other year and all expense codes
        /// (ai_type 1) pass through unchanged.
        /// </summary>
        private string checkScodeByYear( string as_code, int ai_nowYear, int ai_type )
        {
            if( ai_nowYear != 2010 )
            {
                return as_code;
            }

            //지출인경우 바꾸지 않는다.
            if( ai_type == 1 )
            {
                return as_code;
            }

            //세입중 2010에 변경된 부분만 리턴한다.
            if( as_code == "712" )
            {
                // Each test returns at once, so the mapping is never chained: "712" becomes "612",
                // and that result is not mapped again to "512".
                return "612";
            }
            if( as_code == "711" )
            {
                return "611";
            }
            if( as_code == "611" )
            {
                return "511";
            }
            if( as_code == "612" )
            {
                return "512";
            }
            if( as_code == "511" )
            {
                return "411";
            }
            if( as_code == "512" )
            {
                return "413";
            }
            if( as_code == "513" )
            {
                return "414";
            }
            if( as_code == "521" )
            {
                return "421";
            }
            if( as_code == "111" )
            {
                return "112";
            }
            if( as_code == "411" )
            {
                return "111";
            }
            // Codes not listed here, including those of the 2010 income table, are returned as
            // given.
            return as_code;
        }

        /// <summary>
        /// Sets the checkbox read by loadBudget. If the stored print name is an income or expense
        /// budget, the report is rebuilt at once through preparePrintDw using the stored note
        /// number.
        /// </summary>
        public void setUseBudgetAdd( bool ab_check)
        {
            this.checkBoxUseBudgetAdd.Checked = ab_check;

            // 예산서는 생성자에서 이미 불러왔으므로, 넘겨받은 추경 적용 여부로 다시 불러온다.
            if (this.is_printName.StartsWith("세입예산") || this.is_printName.StartsWith("세출예산"))
                this.preparePrintDw(this.is_noteNo, this.is_printName);
        }

        /// <summary>
        /// 세입 / 세출 예산서 : 과목마다 올해 예산, 전년도 예산(추경 적용 선택 시 마지막 추경), 증감.
        /// as_noteNo 는 년도 + 별첨 여부 (예 "2024Y"), ai_dataType 0 세입, 1 세출.
        /// </summary>
        private void loadBudget(string as_noteNo, int ai_dataType)
        {
            // Keeping the note number in is_noteNo is what lets setUseBudgetAdd rebuild this
            // report later.
            this.is_noteNo = as_noteNo;
            int li_year = Convert.ToInt32(as_noteNo.Substring(0, 4));
            // "2024Y" gives year 2024 with the attachment flag set. "2024" or "2024N" leaves the
            // flag false.
            bool lb_detail = as_noteNo.Length > 4 && as_noteNo.Substring(4, 1) == "Y";
            string ls_table = ai_dataType == 0 ? "budgetIncomeTable" : "budgetOutputTable";
            string ls_addTable = ai_dataType == 0 ? "budgetAddIncomeTable" : "budgetAddOutputTable";

            // Month 3 is passed so that a 2012 report reads the 2012 code table rather than the
            // 2010 one. readCode3 also closes the connection, hence the reopen below.
            this.readCode3(ai_dataType, li_year, 3);

            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            // 전년도 마지막 추경 차수 (추경 적용을 고르지 않았으면 본예산)
            int li_maxStep = 0;
            // When the checkbox is ticked, the previous year's highest budgetStep is looked up, so
            // the comparison uses that year's last supplementary budget.
            if (this.checkBoxUseBudgetAdd.Checked)
            {
                this.oleDbCommand1 = new OleDbCommand(" select max(budgetStep) from " + ls_addTable + FormZalveNixMain.is_postfix + " where budgetYear = ? and noteid = ?", this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("?", li_year - 1);
                this.oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
                object lo_step = this.oleDbCommand1.ExecuteScalar();
                // A null or DBNull max, meaning the previous year has no add rows, leaves
                // li_maxStep at 0. The previous budget is then read from the main table.
                if (lo_step != null && lo_step != DBNull.Value)
                    li_maxStep = Convert.ToInt32(lo_step);
                this.oleDbCommand1.Dispose();
            }

            for (int i = 1; i < this.dw_list.RowCount + 1; i++)
            {
                string ls_scode = this.dw_list.GetItemString(i, "sCode");
                int li_budget = 0;
                int li_prevBudget = 0;

                this.dw_list.SetItemString(i, "budgetProof", "");
                this.dw_list.SetItemDouble(i, "biindex", 0);

                // The three parameters below must be added in the order sCode, budgetYear, noteid,
                // matching the ? placeholders by position.
                this.oleDbCommand1 = new OleDbCommand(" select biindex, budget, budgetProof from " + ls_table + FormZalveNixMain.is_postfix + " where sCode = ? and budgetYear = ? and noteid = ?", this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("?", ls_scode);
                this.oleDbCommand1.Parameters.AddWithValue("?", li_year);
                this.oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
                OleDbDataReader reader1 = this.oleDbCommand1.ExecuteReader();
                // If several rows match, the last one read supplies biindex, budget and
                // budgetProof.
                while (reader1.Read())
                {
                    this.dw_list.SetItemDouble(i, "biindex", reader1.GetInt32(0));
                    li_budget = reader1.GetInt32(1);
                    this.dw_list.SetItemString(i, "budgetProof", reader1.GetString(2));
                }
                reader1.Close();
                this.oleDbCommand1.Dispose();

                // 별첨 : 인건비(111), 세입의 보육료(411) 근거는 별지로 낸다.
                if (lb_detail && (ls_scode == "111" || (ai_dataType == 0 && ls_scode == "411")))
                {
                    // This runs after the read, so 별첨 replaces whatever basis text was stored for
                    // code 111 (any type) and, for income only, code 411.
                    this.dw_list.SetItemString(i, "budgetProof", "별첨");
                }

                // 전년도 예산 (2010 년 세입은 바뀌기 전 과목으로 찾는다)
                if (li_maxStep > 0)
                    this.oleDbCommand1 = new OleDbCommand(" select budget from " + ls_addTable + FormZalveNixMain.is_postfix + " where sCode = ? and budgetYear = ? and noteid = ? and budgetStep = ?", this.oleDbConnection1);
                else
                    this.oleDbCommand1 = new OleDbCommand(" select budget from " + ls_table + FormZalveNixMain.is_postfix + " where sCode = ? and budgetYear = ? and noteid = ?", this.oleDbConnection1);
                // The code is mapped with the report year, not li_year - 1. A 2010 income row for
                // "411" therefore looks up "111" in 2009.
                this.oleDbCommand1.Parameters.AddWithValue("?", this.checkScodeByYear(ls_scode, li_year, ai_dataType));
                this.oleDbCommand1.Parameters.AddWithValue("?", li_year - 1);
                this.oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
                // The fourth parameter is added only for the step query, which is the only one
                // with a fourth placeholder.
                if (li_maxStep > 0)
                    this.oleDbCommand1.Parameters.AddWithValue("?", li_maxStep);
                object lo_prev = this.oleDbCommand1.ExecuteScalar();
                if (lo_prev != null && lo_prev != DBNull.Value)
                    li_prevBudget = Convert.ToInt32(lo_prev);
                this.oleDbCommand1.Dispose();

                this.dw_list.SetItemDouble(i, "budget", li_budget);
                this.dw_list.SetItemDouble(i, "prevbudget", li_prevBudget);
                // Example: budget 5,000 and previous 6,000 give increase 1,000 and realincrease
                // -1,000.
                this.dw_list.SetItemDouble(i, "increase", Math.Abs(li_budget - li_prevBudget));
                this.dw_list.SetItemDouble(i, "realincrease", li_budget - li_prevBudget);
            }

            // Closed once after all rows, because the loop reuses the connection for every row.
            this.oleDbConnection1.Close();
        }

        /// <summary>
        /// 보육료대장 : 아동마다 달별 납부액. as_path 는 년도 + 회계기준(1 : 1~12 월, 0 : 3 월~다음해 2 월)
        /// + 아동 상태(0 전체, 1 재원, 2 해당 기간 재원) + "_" + 반 이름 (FormChargeList.getPrintPages).
        /// </summary>
        private void loadChargeList(string as_path)
        {
            // Example path "202402_전체반": year 2024, basis "0", state "2", class 전체반. The class
            // name is everything after the first "_".
            int li_year = Convert.ToInt32(as_path.Substring(0, 4));
            bool lb_account = as_path.Substring(4, 1) == "1";
            string ls_state = as_path.Substring(5, 1);
            string ls_className = as_path.Substring(as_path.IndexOf("_") + 1);
            // With basis "1" the range is 202401 to 202412. With "0" it is 202403 to the next
            // year's 202502.
            string ls_start = lb_account ? li_year.ToString() + "01" : li_year.ToString() + "03";
            string ls_end = lb_account ? li_year.ToString() + "12" : (li_year + 1).ToString() + "02";

            // The class label and title are set before any query, so they appear even if no child
            // matches.
            this.dw_list.Modify("t_class.text = '" + ls_className + "'");
            this.dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년 보 육 료 대 장'");

            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            // Only children with chvisible 'Y' under the current noteid are listed, sorted by
            // name.
            string ls_sql = " select c.childNo, c.chName, c.chcaregb, c.chindate from childTable" + FormZalveNixMain.is_postfix + " c ";
            ls_sql += " where c.noteid = ? and c.chvisible = 'Y' ";
            // State "1" keeps children whose chstatus is '1'. State "2" keeps children who entered
            // before the range end and who either left after the range start or have a choutdate
            // sorting below '1', such as an empty string. State "0" adds no condition.
            if (ls_state == "1")
                ls_sql += " and c.chstatus = '1' ";
            else if (ls_state == "2")
                ls_sql += " and (c.choutdate > ? or c.choutdate < '1') and c.chindate < ? ";
            // 0 번 "전체반" 이 아니면 그 반의 아동만
            if (ls_className != "전체반")
                ls_sql += " and c.classNo in (select classCode from classTable" + FormZalveNixMain.is_postfix + " where className = ? and noteid = ?) ";
            ls_sql += " order by c.chName asc ";

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
            // Parameters follow the placeholder order: noteid first, then the two state-2 bounds,
            // then class name and noteid for the class subquery. For the range from 202403 to
            // 202502, the bounds are "20240300" and "20250299".
            if (ls_state == "2")
            {
                this.oleDbCommand1.Parameters.AddWithValue("?", ls_start + "00");
                this.oleDbCommand1.Parameters.AddWithValue("?", ls_end + "99");
            }
            if (ls_className != "전체반")
            {
                this.oleDbCommand1.Parameters.AddWithValue("?", ls_className);
                this.oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
            }
            OleDbDataReader reader1 = this.oleDbCommand1.ExecuteReader();

            // The list is cleared before children are added, so the later loop only sees this
            // query's rows.
            this.dw_list.Reset();
            while (reader1.Read())
            {
                int li_row = this.dw_list.InsertRow(0);
                this.dw_list.SetItemDouble(li_row, "childno", reader1.GetInt32(0));
                this.dw_list.SetItemString(li_row, "chname", reader1.GetString(1));
                this.dw_list.SetItemString(li_row, "payclass", reader1.GetString(2));
                this.dw_list.SetItemString(li_row, "chindate", reader1.GetString(3));
                this.dw_list.SetItemString(li_row, "gubun", "보육료");
                // chargeno is simply the row's position in the name-sorted list.
                this.dw_list.SetItemDouble(li_row, "chargeno", li_row);
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();

            // 달마다 낸 보육료와 기타 납부액을 더한다.
            for (int i = 1; i < this.dw_list.RowCount + 1; i++)
            {
                // One query per child adds that child's payments for the accounting range to the
                // month columns.
                ls_sql = " select chargeMonth, chargeMoney, chargeEtcMoney from chargeTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql += " where childNo = ? and noteid = ? ";
                // A payment counts when either its first or its second year-month pair falls
                // inside the range, compared as text against values like 202403.
                ls_sql += " and ((chargeDateYear + chargeDateMonth between ? and ?) or (chargeDateYear2 + chargeDateMonth2 between ? and ?)) ";

                this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("?", Convert.ToInt32(this.dw_list.GetItemDouble(i, "childno")));
                this.oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
                this.oleDbCommand1.Parameters.AddWithValue("?", ls_start);
                this.oleDbCommand1.Parameters.AddWithValue("?", ls_end);
                this.oleDbCommand1.Parameters.AddWithValue("?", ls_start);
                this.oleDbCommand1.Parameters.AddWithValue("?", ls_end);
                reader1 = this.oleDbCommand1.ExecuteReader();
                while (reader1.Read())
                {
                    // The stored chargeMonth text is appended to "month" to name the target
                    // column, so it must match one of the DataWindow's month columns.
                    string ls_month = "month" + reader1.GetString(0);
                    // Both money columns are added to what the cell already holds. Several
                    // payments for the same month are therefore summed.
                    this.dw_list.SetItemDouble(i, ls_month, this.dw_list.GetItemDouble(i, ls_month) + reader1.GetInt32(1) + reader1.GetInt32(2));
                }
                reader1.Close();
                this.oleDbCommand1.Dispose();
            }

            // The connection is closed after the last child's query.
            this.oleDbConnection1.Close();
        }

        /// <summary>
        /// 정부 보조금 명세서 : as_year 년의 보조금 (FormGovAddList 와 같은 자료)
        /// </summary>
        private void loadGovAdd(string as_year)
        {
            // The title uses as_year exactly as given, so it reads the year followed by the spaced
            // title.
            this.dw_list.Modify("t_title.text = '" + as_year + " 년 정 부 보 조 금 명 세 서'");

            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            string ls_sql = " select addDate, addText, addMoney, addOrg, addReason from addGovTable" + FormZalveNixMain.is_postfix + " ";
            // The LIKE pattern is the year plus "%", so only addDate values starting with that
            // year are listed, oldest first.
            ls_sql += " where noteid = ? and addDate like ? order by addDate asc ";

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
            this.oleDbCommand1.Parameters.AddWithValue("?", as_year + "%");
            OleDbDataReader reader1 = this.oleDbCommand1.ExecuteReader();

            this.dw_list.Reset();
            while (reader1.Read())
            {
                int li_row = this.dw_list.InsertRow(0);
                this.dw_list.SetItemString(li_row, "adddate", reader1.GetString(0));
                // Line breaks in the text become spaces so each entry prints on one line of the
                // report.
                this.dw_list.SetItemString(li_row, "addtext", reader1.GetString(1).Replace("\r\n", " "));
                this.dw_list.SetItemDouble(li_row, "addmoney", reader1.GetInt32(2));
                this.dw_list.SetItemString(li_row, "addorg", reader1.GetString(3));
                this.dw_list.SetItemString(li_row, "addreason", reader1.GetString(4));
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
        }

        /// <summary>
        /// 비품대장 : as_gname 분류의 비품 (빈 값이면 전체)
        /// </summary>
        private void loadFixtureList(string as_gname)
        {
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            string ls_sql = " select fixtureno, fixturename, fixturemodelno, buydate, buyfrom, buymoney, buyamount, usespot, repairdate, nowamount, manager ";
            ls_sql += " from fixtureTable" + FormZalveNixMain.is_postfix + " where noteid = ? ";
            // A blank or whitespace-only group name adds no filter and lists every fixture under
            // noteid. Otherwise the trimmed name is bound as the second parameter.
            if (as_gname.Trim() != "")
                ls_sql += " and gname = ? ";
            ls_sql += " order by fixtureno asc ";

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
            if (as_gname.Trim() != "")
                this.oleDbCommand1.Parameters.AddWithValue("?", as_gname.Trim());
            OleDbDataReader reader1 = this.oleDbCommand1.ExecuteReader();

            this.dw_list.Reset();
            while (reader1.Read())
            {
                int li_row = this.dw_list.InsertRow(0);
                this.dw_list.SetItemString(li_row, "fixtureno", reader1.GetString(0));
                this.dw_list.SetItemString(li_row, "fixturename", reader1.GetString(1));
                this.dw_list.SetItemString(li_row, "fixturemodelno", reader1.GetString(2));
                this.dw_list.SetItemString(li_row, "buydate", reader1.GetString(3));
                this.dw_list.SetItemString(li_row, "buyfrom", reader1.GetString(4));
                this.dw_list.SetItemDouble(li_row, "buymoney", reader1.GetInt32(5));
                this.dw_list.SetItemDouble(li_row, "buyamount", reader1.GetInt32(6));
                this.dw_list.SetItemString(li_row, "usespot", reader1.GetString(7));
                this.dw_list.SetItemString(li_row, "repairdate", reader1.GetString(8));
                this.dw_list.SetItemDouble(li_row, "nowamount", reader1.GetInt32(9));
                this.dw_list.SetItemString(li_row, "manager", reader1.GetString(10));
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
        }

        /// <summary>
        /// The book, toy and media ledgers differ only in the item table and the group table passed
        /// to loadItemList.
        /// </summary>
        private void loadBookList(string as_gname)
        {
            this.loadItemList("bookList", "bookGroup", as_gname);
        }

        private void loadToyList(string as_gname)
        {
            this.loadItemList("ToyList", "toyGroup", as_gname);
        }

        private void loadMediaList(string as_gname)
        {
            this.loadItemList("MovieList", "movieGroup", as_gname);
        }

        /// <summary>
        /// 도서, 교구, 미디어 대장 (세 목록은 같은 열을 가진다) : as_gname 분류의 자료 (빈 값이면 전체)
        /// </summary>
        private void loadItemList(string as_table, string as_groupTable, string as_gname)
        {
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            // The column names are shared by all three item tables, so one query serves each of
            // them once the table name is filled in.
            string ls_sql = " select bno, bookname, writer, buydate, printwhere, buymoney, printdate, location ";
            ls_sql += " from " + as_table + FormZalveNixMain.is_postfix + " where noteid = ? ";
            if (as_gname.Trim() != "")
                ls_sql += " and gindex in (select gindex from " + as_groupTable + FormZalveNixMain.is_postfix + " where gname = ?) ";
            // Rows are ordered by purchase date and appended in that order.
            ls_sql += " order by buydate asc ";

            this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("?", FormZalveNixMain.is_password ?? "");
            if (as_gname.Trim() != "")
                this.oleDbCommand1.Parameters.AddWithValue("?", as_gname.Trim());
            OleDbDataReader reader1 = this.oleDbCommand1.ExecuteReader();

            this.dw_list.Reset();
            while (reader1.Read())
            {
                int li_row = this.dw_list.InsertRow(0);
                // bno and buymoney are read as integers and written with SetItemDouble. The other
                // columns are copied as strings.
                this.dw_list.SetItemDouble(li_row, "bno", reader1.GetInt32(0));
                this.dw_list.SetItemString(li_row, "bookname", reader1.GetString(1));
                this.dw_list.SetItemString(li_row, "writer", reader1.GetString(2));
                this.dw_list.SetItemString(li_row, "buydate", reader1.GetString(3));
                this.dw_list.SetItemString(li_row, "printwhere", reader1.GetString(4));
                this.dw_list.SetItemDouble(li_row, "buymoney", reader1.GetInt32(5));
                this.dw_list.SetItemString(li_row, "printdate", reader1.GetString(6));
                this.dw_list.SetItemString(li_row, "location", reader1.GetString(7));
            }
            reader1.Close();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
        }
	}
}
