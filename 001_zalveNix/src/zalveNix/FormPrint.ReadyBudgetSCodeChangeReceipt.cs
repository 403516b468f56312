/*
 * Loads the rows and header fields that the print form's DataWindow dw_list shows for four kinds
 * of printout: a reserve-fund use statement, a budget-change statement, a receipt, and
 * single-record vouchers such as expenditure and revenue resolutions. Each loader opens
 * oleDbConnection1 if it is closed and runs its queries one after another through the one shared
 * oleDbCommand1 field, disposing each command before the next is built. On its normal path each
 * loader closes the connection at the end. Table names carry the FormZalveNixMain.is_postfix
 * suffix, and noteid filters bind FormZalveNixMain.is_password. Money is written both as grouped
 * digits and through getKoreanMoney.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Sybase.DataWindow;

namespace zalveNix
{
	/// <summary>
	/// 프린트 출력 폼 [FormPrint]
	/// </summary>
	public partial class FormPrint : System.Windows.Forms.Form
	{
        /// <summary>
        /// 예비비 사용조서 불러오기
        /// </summary>
        /// <param name="as_year">예결산 년도</param>
        private void loadReadyBudget(string as_year)
        {
            string ls_sql;
            string ls_sCodeText = "";
            int li_index = 0;

            // A year that is not a plain integer throws FormatException here, before any query
            // runs or the title is changed.
            int li_year = Convert.ToInt32(as_year);

            // li_readyMoney holds the reserve amount in stored units until it is multiplied by the
            // base, and li_remain then counts it down row by row.
            int li_readyMoney = 0;
            int li_remain = 0;
            int li_money = 0;

            // li_temp receives the IndexOf position of a row's code, and li_tempSave receives the
            // supplementary reserve amount read from the add table.
            int li_temp = 0;
            int li_tempSave = 0;

            // al_key and al_value are parallel lists, so the name for al_key[i] sits at
            // al_value[i], and a name is found by taking the key's IndexOf position into the other
            // list.
            ArrayList al_key = new ArrayList();
            ArrayList al_value = new ArrayList();

            //기준금액 : 금액 단위를 맞춤
            int li_base;

            // For as_year "2015" the title reads "2015 년 예비비 사용조서"; the year is rebuilt from the
            // parsed int, so an input such as "02015" still prints as 2015.
            dw_list.Modify("t_title.text = '" + li_year.ToString() + " 년 예비비 사용조서'");

            // Open is called only when the state is Closed, because OleDbConnection.Open throws
            // InvalidOperationException on a connection that is already open.
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            ls_sql = " select ";
            ls_sql += "		budgetBaseMoney ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            // An empty zalveNixInformation makes ExecuteScalar return null; the base then falls
            // back to thousand-won units, as in loadSCodeChange.
            object lo_base = this.oleDbCommand1.ExecuteScalar();
            // The stored base is the unit in which budget amounts are kept; a base of 1000 means
            // that a stored 500 stands for 500,000 won once scaled below.
            li_base = lo_base == null ? 1000 : Convert.ToInt32(lo_base.ToString());

            oleDbCommand1.Dispose();

            //예비비 테이블에서 
            ls_sql = " select ";
            ls_sql += "		budget ";
            ls_sql += "	from ";
            // The suffix picks which copy of the output table is read, so every query in this
            // method must use the same suffix to stay consistent.
            ls_sql += "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += " where ";
            // Only the single code '711' is read here, and the same code filters the note rows
            // fetched further down.
            ls_sql += "		sCode = '711' ";
            ls_sql += "		and budgetYear = " + li_year.ToString();
            ls_sql += "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
            // OleDb binds parameters by position to each "?", not by name; the null-coalesce sends
            // an empty string so that the parameter value is never null.
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

            // With no matching row ExecuteScalar returns null and ToString throws, while a DBNull
            // gives "", which Convert.ToInt32 rejects; both cases fall into the catch and leave
            // the amount at 0.
            try
			{
                li_readyMoney = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());

            }
            catch (Exception ex)
            {
                string a = ex.Message;
                li_readyMoney = 0;
            }

            oleDbCommand1.Dispose();

            ls_sql = " select ";
            ls_sql += "		budget ";
            ls_sql += "	from ";
            ls_sql += "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += " where ";
            ls_sql += "		sCode = '711' ";
            ls_sql += "		and budgetYear = " + li_year.ToString();
            ls_sql += "		and noteid = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

            try
            {
                // The supplementary amount is read with the same filters from the add table, and a
                // missing or unparsable value becomes 0 in the catch.
                li_tempSave = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());

            }
            catch (Exception ex)
            {
                string a = ex.Message;
                li_tempSave = 0;
            }

            // A positive supplementary amount replaces the original rather than adding to it:
            // original 500 with supplementary 700 gives 700, and with supplementary 0 or none the
            // 500 stays.
            if (li_tempSave > 0)
            {
                li_readyMoney = li_tempSave;
            }

            oleDbCommand1.Dispose();

            ls_sql = " select ";
            ls_sql += "		sCode, sCodeText ";
            ls_sql += "	from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		sCode <> '999' ";

            // Only the year chooses the code revision here: 2009 and earlier map to '2009', 2010
            // and 2011 to '2010', and 2012 or later to '2012', whatever the month.
            if (li_year >= 2012)
            {
                ls_sql += "		and c_year = '2012' ";
            }
            else if (li_year >= 2010)
            {
                ls_sql += "		and c_year = '2010' ";
            }
            else
            {
                ls_sql += "		and c_year = '2009' ";                
            }

            ls_sql += "		and type = '2' ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            System.Data.OleDb.OleDbDataReader odr = this.oleDbCommand1.ExecuteReader();

            // Every small code and its name in the chosen revision is loaded first, so that each
            // note row can be named without another query.
            while (odr.Read())
            {
                al_key.Add(odr.GetString(0));
                al_value.Add(odr.GetString(1));
            }

            odr.Close();
            this.oleDbCommand1.Dispose();

            ls_sql = " select ";
            // Month and day are joined into one string, for example '03' and '15' into '0315';
            // this value fills usedate and also orders the rows by date within the year.
            ls_sql += "		noteNo, noteDateMonth + noteDateDay, noteMoney, noteMemo, datastatus, ";
            ls_sql += "		datastatustext, scode ";
            ls_sql += " from ";
            ls_sql += "		noteData" + FormZalveNixMain.is_postfix + " ";
            ls_sql += " where ";
            // The year is compared as quoted text, so noteDateYear must hold exactly the
            // four-digit year string.
            ls_sql += "		noteDateYear = '" + li_year.ToString() + "' ";
            ls_sql += "		and scode = '711' ";
            ls_sql += "		and dataType = '2' ";
            ls_sql += "		and noteid = ?";
            ls_sql += "	order by noteDateMonth + noteDateDay asc ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

            odr = this.oleDbCommand1.ExecuteReader();

            // ib_retrieve stays true from here until the reader is closed, covering every row
            // insert, and Reset clears rows left from any earlier load.
            this.ib_retrieve = true;
            this.dw_list.Reset();

            // The reserve is scaled to won once, before the loop; stored 500 times base 1000 gives
            // 500,000. The product must fit in an int, about 2.1 billion.
            li_readyMoney = li_readyMoney * li_base;
            li_remain = li_readyMoney;

            while (odr.Read())
            {
                // In a DataWindow, InsertRow(0) appends after the last row and returns the new row
                // number, so the rows keep the query's date order.
                li_index = this.dw_list.InsertRow(0);
                // Each row repeats the full scaled reserve as its budget, and remain shows the
                // balance after that row.
                this.dw_list.SetItemDouble(li_index, "budget", li_readyMoney);

                this.dw_list.SetItemDouble(li_index, "readyindex", odr.GetInt32(0));
                this.dw_list.SetItemString(li_index, "usedate", odr.GetString(1));

                li_money = odr.GetInt32(2);
                this.dw_list.SetItemDouble(li_index, "usemoney", li_money);
                this.dw_list.SetItemString(li_index, "usetext", odr.GetString(3));

                this.dw_list.SetItemString(li_index, "datastatus", odr.GetString(4));
                this.dw_list.SetItemString(li_index, "datastatustext", odr.GetString(5));

                this.dw_list.SetItemString(li_index, "scode", odr.GetString(6));

                li_temp = al_key.IndexOf(odr.GetString(6));
                // The key list comes from the code query, so a note code that is missing from it
                // gives -1 and the indexer throws ArgumentOutOfRangeException.
                ls_sCodeText = al_value[li_temp].ToString();

                this.dw_list.SetItemString(li_index, "scodetext", ls_sCodeText);

                // Rows whose status is "D" are listed but do not reduce the balance. With a budget
                // of 500,000 and uses of 100,000, 50,000 (D) and 200,000, remain shows 400,000,
                // 400,000 and 200,000.
                if (dw_list.GetItemString(li_index, "dataStatus") != "D")
                {
                    li_remain -= li_money;
                }
                // The balance is written on every row, including "D" rows, so each row shows the
                // running total up to that point.
                dw_list.SetItemDouble(li_index, "remain", li_remain);
            }

            odr.Close();
            this.oleDbCommand1.Dispose();
            this.ib_retrieve = false;

            this.oleDbConnection1.Close();
            // ResetUpdateStatus marks the rows just filled as unmodified, so the DataWindow does
            // not hold them as pending inserts.
            this.dw_list.ResetUpdateStatus();
        }

        /// <summary>
        /// 예산변경 조서 불러오기
        /// </summary>
        /// <param name="as_year">예결산 년도</param>
        private void loadSCodeChange(string as_year)
        {
            string ls_sql;

            int li_row = 0;
            int li_index = 0;

            string ls_sCodeText;

            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            ls_sql = " select ";
            ls_sql += "		budgetBaseMoney ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            int li_base = 0;

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            try
			{
                // A null, blank or non-numeric budgetBaseMoney throws inside this try, and the
                // catch then sets the base to 1000.
                li_base = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString().Trim());

            }
            catch (Exception ex)
            {
                li_base = 1000;
            }

            oleDbCommand1.Dispose();


            // Only a base of exactly 1000 gets the thousand-won unit label; every other base, 1
            // included, is labelled in won.
            if (li_base == 1000)
            {
                this.dw_list.Modify("t_base.text = '(단위 : 1,000 원)'");
            }
            else
            {
                this.dw_list.Modify("t_base.text = '(단위 : 원)'");
            }

            // Large, middle and small codes all go into one shared key list. IndexOf returns the
            // first match, so if two levels share the same code string, the name added first (the
            // large one) is returned.
            ArrayList al_key = new ArrayList();
            ArrayList al_value = new ArrayList();

            ls_sql = " select ";
            // The three code queries are run in order, large, middle and small, each filtered by a
            // wider ACode range, and they append to the same pair of lists.
            ls_sql += "		LCode, LCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		ACode between '2000' and '2999' ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            System.Data.OleDb.OleDbDataReader odr = this.oleDbCommand1.ExecuteReader();

            while (odr.Read())
            {
                // Entries with a blank name are skipped, so a code that has only blank text has no
                // key, and a change row using it makes IndexOf return -1.
                if (odr.GetString(1).Trim().Length > 0)
                {
                    al_key.Add(odr.GetString(0));
                    al_value.Add(odr.GetString(1));
                }
            }

            odr.Close();
            this.oleDbCommand1.Dispose();

            ls_sql = " select ";
            ls_sql += "		MCode, MCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		MCode <> '999' ";
            // The middle-code query leaves out MCode '999' and skips blank names, like the other
            // two.
            ls_sql += "		and ACode between '2000000' and '2999999'";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            odr = this.oleDbCommand1.ExecuteReader();

            while (odr.Read())
            {
                if (odr.GetString(1).Trim().Length > 0)
                {
                    al_key.Add(odr.GetString(0));
                    al_value.Add(odr.GetString(1));
                }
            }

            odr.Close();
            this.oleDbCommand1.Dispose();

            ls_sql = " select ";
            ls_sql += "		SCode, SCodeText ";
            ls_sql += " from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		SCode <> '999' ";
            // SCode '999' is left out here as well, so a change row that refers to it cannot be
            // named.
            ls_sql += "		and ACode between '2000000000' and '2999999999'";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            odr = this.oleDbCommand1.ExecuteReader();

            while (odr.Read())
            {
                if (odr.GetString(1).Trim().Length > 0)
                {
                    al_key.Add(odr.GetString(0));
                    al_value.Add(odr.GetString(1));
                }
            }

            odr.Close();
            this.oleDbCommand1.Dispose();

            int li_year = Convert.ToInt32(as_year);
            // changeDate is compared as text between year+"0000" and year+"9999", so 2015 gives
            // '20150000' to '20159999', which covers every yyyymmdd date in that year.
            string ls_from = li_year.ToString() + "0000";
            string ls_to = li_year.ToString() + "9999";

            ls_sql = " select ";
            ls_sql += "		sCodeChangeIndex, fromLCode, fromMCode, fromSCode, toLCode, ";
            ls_sql += "		toMCode, toSCode, changeDate, fromBudget, toBudget, ";
            ls_sql += "		fromChange, toChange, fromReason, toReason, fromText, toText, ";
            ls_sql += "		fromMemo, toMemo, dataStatus, dataStatusText  ";
            ls_sql += " from ";
            ls_sql += "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		noteid = ?";
            

            string ls_where = ls_sql;
            ls_sql = ls_where;
            // The date range is added after the noteid placeholder, so "?" stays the only
            // parameter and binds noteid alone.
            ls_sql += "		and changeDate between '" + ls_from + "' and '" + ls_to + "'";
            ls_sql += "	order by changeDate asc ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");

            // The reader's column ordinals follow the select list: 1–3 are the source codes, 4–6
            // the target codes, 7 the date, 8/9 the budgets, 10/11 the changes, 12–17 the reason,
            // text and memo pairs, and 18/19 the status.
            odr = this.oleDbCommand1.ExecuteReader();

            this.ib_retrieve = true;
            this.dw_list.Reset();

            while (odr.Read())
            {
                // Rows are appended in changeDate order; source fields use the even ordinals and
                // target fields the odd ones.
                li_row = this.dw_list.InsertRow(0);

                this.dw_list.SetItemDouble(li_row, "scodechangeindex", odr.GetInt32(0));

                this.dw_list.SetItemString(li_row, "fromlcode", odr.GetString(1));
                this.dw_list.SetItemString(li_row, "frommcode", odr.GetString(2));
                this.dw_list.SetItemString(li_row, "fromscode", odr.GetString(3));
                // GetInt32 needs the budget and change columns to come back as 32-bit integers;
                // any other provider type throws InvalidCastException.
                this.dw_list.SetItemDouble(li_row, "frombudget", odr.GetInt32(8));
                this.dw_list.SetItemDouble(li_row, "fromchange", odr.GetInt32(10));
                this.dw_list.SetItemString(li_row, "fromreason", odr.GetString(12));
                this.dw_list.SetItemString(li_row, "fromtext", odr.GetString(14));
                this.dw_list.SetItemString(li_row, "frommemo", odr.GetString(16));

                this.dw_list.SetItemString(li_row, "tolcode", odr.GetString(4));
                this.dw_list.SetItemString(li_row, "tomcode", odr.GetString(5));
                this.dw_list.SetItemString(li_row, "toscode", odr.GetString(6));
                this.dw_list.SetItemDouble(li_row, "tobudget", odr.GetInt32(9));
                this.dw_list.SetItemDouble(li_row, "tochange", odr.GetInt32(11));
                this.dw_list.SetItemString(li_row, "toreason", odr.GetString(13));
                this.dw_list.SetItemString(li_row, "totext", odr.GetString(15));
                this.dw_list.SetItemString(li_row, "tomemo", odr.GetString(17));

                this.dw_list.SetItemString(li_row, "datastatus", odr.GetString(18));
                this.dw_list.SetItemString(li_row, "datastatustext", odr.GetString(19));

                this.dw_list.SetItemString(li_row, "changedate", odr.GetString(7));

                // Each of the six account codes needs its name from the shared list; a large code
                // absent from it shows as "내용없음", any other absent code throws here.
                li_index = al_key.IndexOf(odr.GetString(1));
                ls_sCodeText = li_index >= 0 ? al_value[li_index].ToString() : "내용없음";
                this.dw_list.SetItemString(li_row, "fromlcodetext", ls_sCodeText);

                // For middle and small codes there is no "-1" guard, so each must be present in
                // the shared list with a non-blank name.
                li_index = al_key.IndexOf(odr.GetString(2));
                ls_sCodeText = al_value[li_index].ToString();
                this.dw_list.SetItemString(li_row, "frommcodetext", ls_sCodeText);

                li_index = al_key.IndexOf(odr.GetString(3));
                ls_sCodeText = al_value[li_index].ToString();
                this.dw_list.SetItemString(li_row, "fromscodetext", ls_sCodeText);


                // The target large code gets the same "내용없음" fallback as the source large code.
                li_index = al_key.IndexOf(odr.GetString(4));
                ls_sCodeText = li_index >= 0 ? al_value[li_index].ToString() : "내용없음";
                this.dw_list.SetItemString(li_row, "tolcodetext", ls_sCodeText);

                li_index = al_key.IndexOf(odr.GetString(5));
                ls_sCodeText = al_value[li_index].ToString();
                this.dw_list.SetItemString(li_row, "tomcodetext", ls_sCodeText);

                li_index = al_key.IndexOf(odr.GetString(6));
                ls_sCodeText = al_value[li_index].ToString();
                this.dw_list.SetItemString(li_row, "toscodetext", ls_sCodeText);

            }

            odr.Close();
            this.oleDbCommand1.Dispose();
            this.ib_retrieve = false;

            this.oleDbConnection1.Close();
            // The rows are marked unmodified after loading, as in the reserve statement.
            this.dw_list.ResetUpdateStatus();
        }

        /// <summary>
        /// 영수증 내용 불러오기
        /// </summary>
        /// <param name="as_noteNo"></param>
        private void loadReceipt(string as_noteNo)
        {
            string ls_sql;

            // as_noteNo is split on two "~!@" markers, for example "12~!@20150315201503~!@50000".
            // childNo is "12", the actual date is 2015/03/15, the accounting year and month are
            // 2015/03, and the money is 50000.
            int li_index1 = as_noteNo.IndexOf("~!@");
            // The second search starts just past the first marker, so the money is whatever
            // follows the second marker.
            int li_index2 = as_noteNo.IndexOf("~!@", li_index1 + 1);

            string childNo = as_noteNo.Substring(0, li_index1);
            // The fixed offsets need exactly 14 characters between the markers: yyyymmdd for the
            // actual date, then yyyy and mm.
            string yearReal = as_noteNo.Substring(li_index1 + 3, 4);
            string monthReal = as_noteNo.Substring(li_index1 + 3 + 4, 2);
            string dayReal = as_noteNo.Substring(li_index1 + 3 + 4 + 2, 2);
            string year = as_noteNo.Substring(li_index1 + 3 + 4 + 2 + 2, 4);
            string month = as_noteNo.Substring(li_index1 + 3 + 4 + 2 + 2 + 4, 2);
            // The amount runs to the end of the string; a non-numeric or empty tail throws
            // FormatException.
            int money = Convert.ToInt32(as_noteNo.Substring(li_index2 + 3, as_noteNo.Length - li_index2 - 3));

            string koreanMoney;
            koreanMoney = getKoreanMoney(money);

            string displayMoney;
            // The "n" format adds group separators and two decimals, for example 50000 to
            // "50,000.00"; the last three characters are cut off further down to leave "50,000".
            displayMoney = money.ToString("n");

            int strLen = displayMoney.Length;

            // InsertRow(1) puts the new row in front of row 1, so every SetItem below, which
            // targets row 1, fills this new row.
            this.dw_list.InsertRow(1);

            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            ls_sql = " select ";
            ls_sql += "		stamp3 ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            string signPath;
            try
            {
                // A missing row makes ExecuteScalar return null and ToString throw, so the catch
                // leaves signPath empty and the stamp is skipped.
                signPath = this.oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                signPath = "";
            }

            oleDbCommand1.Dispose();

            if (signPath != "")
            {
                try
                {
                    // The stamp3 image goes into both picture controls, and only when ib_stamp5Chk
                    // is set.
                    if (this.ib_stamp5Chk)
                    {
                        this.dw_list.Modify("p_1.Filename = '" + signPath + "'");
                        this.dw_list.Modify("p_2.Filename = '" + signPath + "'");
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("직인으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다.\r\n\r\n[" + FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            this.dw_list.SetItemString(1, "moneyKorean", "일금 " + koreanMoney + "원정");
            // Cutting three characters assumes the two-decimal "n" output with a one-character
            // decimal separator, turning "50,000.00" into "(\ 50,000)".
            this.dw_list.SetItemString(1, "money", "(\\ " + displayMoney.Substring(0, strLen - 3) + ")");
            this.dw_list.SetItemString(1, "year", year);
            this.dw_list.SetItemString(1, "month", month);
            this.dw_list.SetItemString(1, "realyear", yearReal);
            this.dw_list.SetItemString(1, "realmonth", monthReal);
            this.dw_list.SetItemString(1, "realday", dayReal);

            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            ls_sql = " select ";
            ls_sql += "		chname, chpname ";
            ls_sql += "	from ";
            ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";
            ls_sql += "		childNo = ?";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
            // childNo is the text before the first marker and must parse as an int, or
            // Convert.ToInt32 throws before the query runs.
            this.oleDbCommand1.Parameters.AddWithValue("@childNo", Convert.ToInt32(childNo));

            System.Data.OleDb.OleDbDataReader odr = this.oleDbCommand1.ExecuteReader();

            string childName = "";
            string childPname = "";

            // If several children share the number, the last row read wins; with none, both names
            // stay empty.
            while (odr.Read())
            {
                childName = odr.GetString(0);
                childPname = odr.GetString(1);
            }

            odr.Close();
            this.oleDbCommand1.Dispose();

            this.dw_list.SetItemString(1, "cname", childName);
            this.dw_list.SetItemString(1, "pname", childPname);

            ls_sql = " select ";
            ls_sql += "		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            odr = this.oleDbCommand1.ExecuteReader();

            string name = "";
            string owner = "";
            string datano = "";

            // Only one information row is expected; with several the last one wins, and with none
            // the address and businessCode fields are never set.
            while (odr.Read())
            {
                name = odr.GetString(0);
                owner = odr.GetString(1);

                string bank = odr.GetString(2);
                // A NULL account number becomes a single space rather than an empty string.
                if (!odr.IsDBNull(3))
                {
                    datano = odr.GetString(3);
                }
                else
                {
                    datano = " ";
                }
                this.dw_list.SetItemString(1, "address", odr.GetString(4));
                this.dw_list.SetItemString(1, "businessCode", odr.GetString(5));
            }

            odr.Close();
            this.oleDbCommand1.Dispose();


            // Name, owner and account number are written after the reader is closed, using the
            // values from the last row read.
            this.dw_list.SetItemString(1, "name", name);
            this.dw_list.SetItemString(1, "owner", owner);
            this.dw_list.SetItemString(1, "datano", datano);
            this.oleDbConnection1.Close();
        }

        /// <summary>
        /// [잔액 증명서], [지출결의서], [반납승인신청서] 등 불러오기
        /// </summary>
        /// <param name="as_printName">프린트 양식 명칭</param>
        private void preparePrintDw2(string as_printName)
        {
            if (oleDbConnection1.State == ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            string ls_sql;

            // nuseryName is queried first, before the stamp settings are read.
            ls_sql = " select ";
            ls_sql += "		nuseryName ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            // The facility name is read but not used.
            this.oleDbCommand1.ExecuteScalar();

            oleDbCommand1.Dispose();

            string ls_lcode = "";
            string ls_mcode = "";
            string ls_scodetext;
            long ll_money;

            int li_year;
            int li_month;
            int li_day;

            int li_chk;



            // li_chk is the code type used in the three code lookups: 2 for the expenditure forms
            // and 1 for the revenue forms, set per print name below.
            li_chk = 2;

            ls_sql = " select ";
            ls_sql += "		stamp1 ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            string signPath;

            try
            {
                // The head's stamp path comes from stamp1; a missing row or a NULL value ends in
                // the catch or ToString and leaves the path empty.
                signPath = this.oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                signPath = "";
            }

            this.checkBoxStamp.Visible = true;

            oleDbCommand1.Dispose();

            ls_sql = " select ";
            ls_sql += "		stamp1Chk, stamp2Chk, stamp3Chk, stamp4Chk, stampTitle1, stampTitle2, stampTitle3, stampType ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);

            System.Data.OleDb.OleDbDataReader odr = this.oleDbCommand1.ExecuteReader();

            while (odr.Read())
            {
                // Each stamp flag is true only for the exact string "Y"; any other value,
                // including lower-case "y", makes it false.
                if (odr.GetString(0) == "Y")
                {
                    this.ib_stamp1Chk = true;
                }
                else
                {
                    this.ib_stamp1Chk = false;
                }

                if (odr.GetString(1) == "Y")
                {
                    this.ib_stamp2Chk = true;
                }
                else
                {
                    this.ib_stamp2Chk = false;
                }

                if (odr.GetString(2) == "Y")
                {
                    this.ib_stamp3Chk = true;
                }
                else
                {
                    this.ib_stamp3Chk = false;
                }

                if (odr.GetString(3) == "Y")
                {
                    this.ib_stamp4Chk = true;
                }
                else
                {
                    this.ib_stamp4Chk = false;
                }

                // stampTitle1 and stampTitle2 label the two approval boxes on every form, whatever
                // the stampType.
                dw_list.Modify("take_t.text = '" + odr.GetString(4) + "'");
                dw_list.Modify("chief_t.text = '" + odr.GetString(5) + "'");

                // stampType 1 switches on the third approval box: the l_b and t_b controls are
                // shown, t_b2 gets stampTitle3, and t_o1/l_o1 are hidden. Other types leave the
                // layout as designed.
                if (odr.GetInt32(7) == 1)
                {
                    // Forms whose DataWindow object name ends in "_pum" carry a second approval
                    // block, which gets the same titles and is shown as well.
                    if (dw_list.DataWindowObject.ToString().EndsWith("_pum"))
                    {
                        this.dw_list.Modify("take2_t.text = '" + odr.GetString(4) + "'");
                        this.dw_list.Modify("chief2_t.text = '" + odr.GetString(5) + "'");
                        this.dw_list.Modify("t_b22.text = '" + odr.GetString(6) + "'");

                        dw_list.Modify("ps_1.visible = '1'");
                        dw_list.Modify("ps_2.visible = '1'");
                        dw_list.Modify("t_b22.visible = '1'");
                    }

                    dw_list.Modify("l_b1.visible = '1'");
                    dw_list.Modify("l_b2.visible = '1'");
                    dw_list.Modify("l_b3.visible = '1'");
                    dw_list.Modify("t_b1.visible = '1'");
                    dw_list.Modify("t_b2.visible = '1'");
                    dw_list.Modify("t_b2.text = '" + odr.GetString(6) + "'");

                    dw_list.Modify("t_o1.visible = '0'");
                    dw_list.Modify("l_o1.visible = '0'");

                }


            }

            odr.Close();
            this.oleDbCommand1.Dispose();

            if (signPath != "")
            {
                try
                {
                    // The head's stamp is placed only when stamp1Chk was "Y"; the "_pum" forms
                    // also get it in their second picture control.
                    if (this.ib_stamp1Chk)
                    {
                        this.dw_list.Modify("p_1.Filename = '" + signPath + "'");

                        if (dw_list.DataWindowObject.ToString().IndexOf("_pum") > -1)
                        {
                            this.dw_list.Modify("p_12.Filename = '" + signPath + "'");
                        }
                    }
                }
                catch (Exception e)
                {
                    // A rejected image path shows this warning and ends the method before any row
                    // is inserted or any field is filled.
                    MessageBox.Show("시설장 도장으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다.\r\n\r\n[" + FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            ls_sql = " select ";
            ls_sql += "		stamp2 ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);


            string signPath2;
            try
            {
                signPath2 = this.oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                signPath2 = "";
            }

            oleDbCommand1.Dispose();

            if (signPath2 != "")
            {
                try
                {
                    // The person-in-charge stamp from stamp2 is placed whenever a path is stored,
                    // with no stamp-flag check in this block.
                    this.dw_list.Modify("p_2.Filename = '" + signPath2 + "'");


                    if (dw_list.DataWindowObject.ToString().IndexOf("_pum") > -1)
                    {
                        this.dw_list.Modify("p_22.Filename = '" + signPath2 + "'");
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("담당자 도장으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다.\r\n\r\n[" + FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Reset clears only the data rows, so the image and label changes made above stay, and
            // the single voucher row is created here.
            this.dw_list.Reset();
            this.dw_list.InsertRow(1);
            this.dw_list.SetItemString(1, "proofno", this.is_proofNo);

            // is_date must be yyyymmdd; "20120215" gives year 2012, month 2 and day 15, and year
            // and month then pick the code revision below.
            li_year = Convert.ToInt32(this.is_date.Substring(0, 4));
            li_month = Convert.ToInt32(this.is_date.Substring(4, 2));
            li_day = Convert.ToInt32(this.is_date.Substring(6, 2));

            this.dw_list.SetItemString(1, "notememo", this.is_noteMemo);
            ls_scodetext = this.is_sCode;
            // Amount and code come from form fields set before this call, not from a query.
            ll_money = this.ii_money;

            if (as_printName == "지출")
            {
                this.is_printName = "지출";
                this.checkBoxPum.Visible = true;
                this.buttonSave.Visible = true;

                //   => 지출결의서를 출력할 때 용지의 크기에 맞춰서 축소해서 보이고 출력하도록 수정함
                double li_standardSize = 660;
                double li_pixelSize = 720;
                // The zoom is 660 / 720 × 100 = 91.67 percent, which Convert.ToInt32 rounds to 92,
                // so the expenditure form is shrunk to fit the paper.
                double li_zoomPercent = li_standardSize / li_pixelSize * 100;
                int li_newZoomPercent = Convert.ToInt32(li_zoomPercent);
                this.dw_list.Modify("Datawindow.zoom='" + li_newZoomPercent.ToString() + "'");

                li_chk = 2;
                this.dw_list.SetItemDouble(1, "notedateyear", Convert.ToInt32(this.is_date.Substring(0,4)));
            }
            else if (as_printName == "지출반납")
            {
                // The expenditure return form keeps type 2 but does not show the save button or
                // the "pum" option.
                li_chk = 2;
                this.dw_list.SetItemDouble(1, "notedateyear", Convert.ToInt32(this.is_date.Substring(0, 4)));
            }
            else if (as_printName == "수입")
            {
                this.buttonSave.Visible = false;
                this.is_printName = "수입";
                this.checkBoxChildClass.Visible = true;
                // Revenue forms use type 1, so the code lookups below search the revenue side of
                // codeTable.
                li_chk = 1;
                this.dw_list.SetItemDouble(1, "notedateyear", Convert.ToInt32(this.is_date.Substring(0, 4)));
            }
            else if (as_printName == "수입반납")
            {
                li_chk = 1;
                this.dw_list.SetItemDouble(1, "notedateyear", Convert.ToInt32(this.is_date.Substring(0, 4)));
            }

            // All eleven date fields get the full yyyymmdd string; the form's own layout decides
            // how each one is shown.
            this.dw_list.SetItemString(1, "year1", this.is_date);
            this.dw_list.SetItemString(1, "year2", this.is_date);
            this.dw_list.SetItemString(1, "year3", this.is_date);
            this.dw_list.SetItemString(1, "year4", this.is_date);
            this.dw_list.SetItemString(1, "year5", this.is_date);
            this.dw_list.SetItemString(1, "year6", this.is_date);
            this.dw_list.SetItemString(1, "year7", this.is_date);
            this.dw_list.SetItemString(1, "year8", this.is_date);
            this.dw_list.SetItemString(1, "year9", this.is_date);
            this.dw_list.SetItemString(1, "year10", this.is_date);
            this.dw_list.SetItemString(1, "year11", this.is_date);



            ls_sql = " select ";
            ls_sql += "		lcode, mcode, scodetext ";
            ls_sql += "	from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += " where ";

            // The account revision is chosen by year and month: years before 2010 use the 2009
            // set, 2010 and 2011 use the 2010 set, and January and February of 2012 still use the
            // 2010 set. From March 2012 onward the 2012 set applies. The same choice is
            // repeated for the large and middle name lookups.
            if (li_year < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else if (li_year == 2012 && li_month < 3)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else
            {
                ls_sql += "		c_year = '2012' and ";
            }

            // The small code is matched against is_sCode, and that row supplies the large and
            // middle codes for the two name lookups that follow.
            ls_sql += "		scode = ?";
            ls_sql += "		and type = '" + li_chk.ToString() + "'";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@scode", ls_scodetext ?? "");

            odr = this.oleDbCommand1.ExecuteReader();

            // If no small-code row matches, ls_lcode and ls_mcode stay empty, the lookups below
            // find nothing, and ExecuteScalar returns null, which leaves the names empty.
            while (odr.Read())
            {
                // If several rows match, the last one read sets the codes and the shown small-code
                // name.
                ls_lcode = odr.GetString(0);
                ls_mcode = odr.GetString(1);
                this.dw_list.SetItemString(1, "scodetext", odr.GetString(2));
            }

            odr.Close();
            this.oleDbCommand1.Dispose();

            ls_sql = " select ";
            ls_sql += "		lcodetext ";
            ls_sql += "	from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";

            if (li_year < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else if (li_year == 2012 && li_month < 3)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else
            {
                ls_sql += "		c_year = '2012' and ";
            }

            ls_sql += "		lcode = ? ";
            ls_sql += "		and type = '" + li_chk.ToString() + "'";
            // Rows whose name is a single space are left out, so the lookup returns a row that has
            // a real large-code name.
            ls_sql += "		and lcodetext <> ' ' ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@lcode", ls_lcode ?? "");

            // Convert.ToString turns a null or DBNull result into an empty string, so a missing
            // name clears the field instead of throwing.
            this.dw_list.SetItemString(1, "lcodetext", Convert.ToString(this.oleDbCommand1.ExecuteScalar()));
            oleDbCommand1.Dispose();

            ls_sql = " select ";
            ls_sql += "		mcodetext ";
            ls_sql += "	from ";
            ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql += "	where ";

            if (li_year < 2010)
            {
                ls_sql += "		c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else if (li_year == 2012 && li_month < 3)
            {
                ls_sql += "		c_year = '2010' and ";
            }
            else
            {
                ls_sql += "		c_year = '2012' and ";
            }

            ls_sql += "		mcode = ? ";
            ls_sql += "		and type = '" + li_chk.ToString() + "'";
            // The middle-code name lookup follows the same revision, type and blank-name rules as
            // the large-code lookup.
            ls_sql += "		and mcodetext <> ' ' ";

            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@mcode", ls_mcode ?? "");

            this.dw_list.SetItemString(1, "mcodetext", Convert.ToString(this.oleDbCommand1.ExecuteScalar()));
            oleDbCommand1.Dispose();

            string koreanMoney;
            koreanMoney = "금   " + getKoreanMoney(ll_money);

            string displayMoney;
            displayMoney = "(\\  ";

            string displayMoney1;
            string displayMoney2;

            // For 1234567 the "n" text is "1,234,567.00", 12 characters; keeping the first 9 gives
            // "1,234,567", and the money field becomes "(\  1,234,567 )".
            displayMoney1 = ll_money.ToString("n");

            int strLen = displayMoney1.Length - 3;

            displayMoney2 = displayMoney1.Substring(0, strLen);

            displayMoney = displayMoney + displayMoney2 + " )";

            dw_list.SetItemString(1, "money", displayMoney);
            // The amount in words reads "금   " + the words + "원 정", spaced differently from the
            // receipt's "일금 …원정".
            dw_list.SetItemString(1, "moneyKorean", koreanMoney + "원 정");

            this.oleDbConnection1.Close();
        }

    }
}
