/*
 * Builds a one-row income receipt in the dw_list report for a single ledger entry, and writes the
 * page counter onto that report. loadIncome opens the shared OleDb connection if it is closed,
 * then reads stamp image paths, stamp flags and sign-off titles from zalveNixInformation. After
 * that it takes one of two paths. A carried-over key is parsed for its year and amount and written
 * straight into the row. A ledger number is looked up in noteData, its code labels are resolved in
 * codeTable, and for three income codes its memo is extended with per-child charge lines. Every
 * query reuses the oleDbCommand1 field, each reader is closed before the next command is built,
 * and setPrintPage only rewrites the t_page label.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace zalveNix
{
	public partial class FormPrint : System.Windows.Forms.Form
	{
        /// <summary>
        /// Fills dw_list row 1 as an income receipt. as_noteNo is either a numeric ledger number or
        /// the carried-over key. The method loads the stamps and layout from zalveNixInformation,
        /// the code labels from codeTable, the amount in figures and in Korean words, and, for
        /// certain income codes, the per-child paid amounts appended to the memo.
        /// </summary>
        private void loadIncome(string as_noteNo)
        {
            // The check box is shown so the user can choose whether line breaks in the memo become
            // spaces; its Checked value is read only when the ledger memo is copied into the row
            // below.
            this.checkBoxEnterToSpace.Visible = true;

            string ls_sql;
            string ls_lcode = "";
            string ls_mcode = "";
            string ls_scode = "";
            long ll_moneyData = 0;
            int li_year = 0;
            int li_month = 0;
            int li_day = 0;
            int li_type;
            // Becomes true when the stored ledger memo already contains a line break. It then
            // keeps the first two income-code branches from appending child charge lines to the
            // memo.
            bool lb_bottomReplace;

            lb_bottomReplace = false;
            // The t_name label on the report takes the form field is_name as it is.
            dw_list.Modify("t_name.text = '" + is_name + "'");

            // The key is kept on the form in is_noteNo, whichever of the two key forms it has.
            is_noteNo = as_noteNo;

            // li_type stays 1 and is sent as the string "1" to the type filter of all three
            // codeTable queries.
            li_type = 1;


            // The connection is opened only when it is closed, so an already open connection is
            // reused; it is closed at the end of the method.
            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            //-- 시설장 서명
            ls_sql = " select ";
            // ExecuteScalar returns the first column of the first row. With no row it returns
            // null, ToString then throws, and the catch leaves ls_stamp1 empty, which skips
            // loading the image further down.
            ls_sql += "		stamp1 ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            string ls_stamp1 = "";
            try
            {
                ls_stamp1 = oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                ls_stamp1 = "";
            }
            oleDbCommand1.Dispose();



            //-- 도장체크 정보
            this.checkBoxStamp.Visible = true;

            ls_sql = " select ";
            // Column order matters to the reader below: indexes 0 to 4 are the Y/N flags, 5 is the
            // title for t_b2, 6 is the integer stampType, and 7 and 8 are the titles for take_t
            // and chief_t.
            ls_sql += "		stamp1Chk, stamp2Chk, stamp3Chk, stamp4Chk, stamp5Chk, stampTitle3, stampType, stampTitle1, stampTitle2 ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            OleDbDataReader reader = oleDbCommand1.ExecuteReader();

            // Every row of the table is read, so if there are several rows the last one decides
            // the flags, titles and layout; any value other than "Y" counts as unchecked.
            while (reader.Read())
            {
                if (reader.GetString(0) == "Y")
                {
                    ib_stamp1Chk = true;
                }
                else
                {
                    ib_stamp1Chk = false;
                }

                if (reader.GetString(1) == "Y")
                {
                    ib_stamp2Chk = true;
                }
                else
                {
                    ib_stamp2Chk = false;
                }

                if (reader.GetString(2) == "Y")
                {
                    ib_stamp3Chk = true;
                }
                else
                {
                    ib_stamp3Chk = false;
                }

                if (reader.GetString(3) == "Y")
                {
                    ib_stamp4Chk = true;
                }
                else
                {
                    ib_stamp4Chk = false;
                }

                if (reader.GetString(4) == "Y")
                {
                    ib_stamp5Chk = true;
                }
                else
                {
                    ib_stamp5Chk = false;
                }

                dw_list.Modify("take_t.text = '" + reader.GetString(7) + "'");
                dw_list.Modify("chief_t.text = '" + reader.GetString(8) + "'");

                // A stampType of 1 switches the report to top-of-page sign-off boxes. The l_b and
                // t_b objects are shown, t_b2 gets stampTitle3, and the l_o1 and t_o1 pair is
                // hidden; any other value leaves the layout as the report defines it.
                if (reader.GetInt32(6) == 1)
                {
                    //-- 최상단 서명으로 셋팅
                    dw_list.Modify("l_b1.visible = '1'");
                    dw_list.Modify("l_b2.visible = '1'");
                    dw_list.Modify("l_b3.visible = '1'");
                    dw_list.Modify("t_b1.visible = '1'");
                    dw_list.Modify("t_b2.visible = '1'");
                    dw_list.Modify("t_b2.text = '" + reader.GetString(5) + "'");

                    dw_list.Modify("t_o1.visible = '0'");
                    dw_list.Modify("l_o1.visible = '0'");
                }
            }
            reader.Close();
            oleDbCommand1.Dispose();

            // The stored path is put on p_1 only when a path exists and the first stamp flag is Y.
            // If Modify throws, the user is warned and the method returns before any receipt data
            // is loaded.
            if (ls_stamp1 != "")
            {
                try
                {
                    if (ib_stamp1Chk == true)
                    {
                        dw_list.Modify("p_1.Filename = '" + ls_stamp1 + "'");
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("시설장 도장으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다.\r\n\r\n[" + 
                        FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.", 
                        FormZalveNixMain.is_ezTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            //-- 담당자 서명
            ls_sql = " select ";
            ls_sql += "		stamp2 ";
            ls_sql += "	from ";
            ls_sql += "		zalveNixInformation ";

            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            string ls_stamp2 = "";
            try
            {
                // Same null handling as for stamp1: no row or a null value leaves ls_stamp2 empty.
                ls_stamp2 = oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                ls_stamp2 = "";
            }
            oleDbCommand1.Dispose();

            if (ls_stamp2 != "")
            {
                try
                {
                    // p_2 gets the stored path whenever one exists, and a failure here warns the
                    // user and returns, as with p_1.
                    dw_list.Modify("p_2.Filename = '" + ls_stamp2 + "'");
                }
                catch (Exception e)
                {
                    MessageBox.Show("담당자 도장으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다.\r\n\r\n[" +
                        FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.",
                        FormZalveNixMain.is_ezTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }



            //-- 전년도 이월금
            if (as_noteNo.StartsWith("전년도이월금"))
            {
                // The key is a fixed six-character prefix, a four-digit year, then the amount in
                // digits. For example, the prefix followed by "2011150000" gives li_year 2011 and
                // ll_moneyData 150000. A key shorter than ten characters or holding non-digits
                // there makes the conversion throw.
                li_year = System.Convert.ToInt32(as_noteNo.Substring(6, 4));

                // The save button is hidden because this row is built from the key alone and has
                // no stored ledger record behind it.
                buttonSave.Visible = false;

                ll_moneyData = System.Convert.ToInt32(as_noteNo.Substring(10, as_noteNo.Length - 10));

                // Every date field from year1 to year11 gets January 1 of the parsed year, for
                // example "20110101".
                string ls_temp = li_year.ToString() + "0101";
                dw_list.InsertRow(1);

                dw_list.SetItemString(1, "proofno", "1");
                dw_list.SetItemDouble(1, "notedateyear", li_year);
                dw_list.SetItemString(1, "notememo", "전년도 이월금");
                // The year is set under two column names, notedateyear and noteDateYear, just as
                // the code writes them.
                dw_list.SetItemDouble(1, "noteDateYear", li_year);
                dw_list.SetItemString(1, "incomememo", "전년도 이월금");
                dw_list.SetItemString(1, "lcodetext", "이월금");
                dw_list.SetItemString(1, "mcodetext", "이월금");
                dw_list.SetItemString(1, "scodetext", "전년도 이월금");
                dw_list.SetItemString(1, "year1", ls_temp);
                dw_list.SetItemString(1, "year2", ls_temp);
                dw_list.SetItemString(1, "year3", ls_temp);
                dw_list.SetItemString(1, "year4", ls_temp);
                dw_list.SetItemString(1, "year5", ls_temp);
                dw_list.SetItemString(1, "year6", ls_temp);
                dw_list.SetItemString(1, "year7", ls_temp);
                dw_list.SetItemString(1, "year8", ls_temp);
                dw_list.SetItemString(1, "year9", ls_temp);
                dw_list.SetItemString(1, "year10", ls_temp);
                dw_list.SetItemString(1, "year11", ls_temp);


                // The "n" format uses the current culture, with group separators and two decimals,
                // so 150000 becomes "150,000.00". Dropping the last three characters removes
                // ".00", and money reads "(\  150,000 )".
                string ls_money = "(\\  ";
                string ll_moneyComma = ll_moneyData.ToString("n");
                int li_pos = ll_moneyComma.Length - 3;
                ls_money += ll_moneyComma.Substring(0, li_pos) + " )";

                dw_list.SetItemString(1, "money", ls_money);
                // The amount spelled out by getKoreanMoney is placed between fixed prefix and
                // suffix text.
                dw_list.SetItemString(1, "moneyKorean", "금   " + getKoreanMoney(ll_moneyData) + " 원정");
            }
            else
            {
                // The save button is shown again, since the row now comes from a stored ledger
                // entry.
                buttonSave.Visible = true;
                ls_sql = " select ";
                // Reader indexes used below: 0 to 2 are the date parts as strings, 3 noteMemo, 4
                // sCode, 5 proofNo, 6 noteMoney as an integer, 7 noteno, 8 incomememo, 9 to 11
                // year4 to year6, and 12 reportMemo.
                ls_sql += "		noteDateYear, noteDateMonth, noteDateDay, noteMemo, ";
                ls_sql += "		sCode, proofNo, noteMoney, noteno, incomememo, year4, year5, year6, reportMemo";
                ls_sql += "	from ";
                // The table name ends with FormZalveNixMain.is_postfix; every data table in this
                // method gets the same suffix.
                ls_sql += "		noteData" + FormZalveNixMain.is_postfix  + " ";
                ls_sql += "	where ";
                ls_sql += "		noteNo = ? ";
                ls_sql += "		and noteid = ?";

                oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                // OleDb binds ? placeholders by position and ignores the parameter names, so the
                // AddWithValue calls must follow the order of the placeholders. Here as_noteNo
                // must be numeric or Convert throws.
                oleDbCommand1.Parameters.AddWithValue("@noteNo", System.Convert.ToInt32(as_noteNo));
                oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
                reader = oleDbCommand1.ExecuteReader();

                // Reset clears any earlier rows, so the receipt is always row 1 and nothing else.
                dw_list.Reset();
                dw_list.InsertRow(1);

                // If several records match, the last one overwrites the row. If none match, the
                // row stays blank and li_year stays 0, so the pre-2010 code-table rules below
                // apply.
                while (reader.Read())
                {
                    dw_list.SetItemString(1, "proofno", reader.GetString(5));

                    li_year = System.Convert.ToInt32(reader.GetString(0));
                    li_month = System.Convert.ToInt32(reader.GetString(1));
                    li_day = System.Convert.ToInt32(reader.GetString(2));

                    Int32 li_noteNo = reader.GetInt32(7);

                    if (this.checkBoxEnterToSpace.Checked == false)
                    {
                        // reportMemo is printed when it has any non-blank text; otherwise noteMemo
                        // is used.
                        if (reader.GetString(12).Trim() == "")
                            dw_list.SetItemString(1, "notememo", reader.GetString(3));
                        else
                            dw_list.SetItemString(1, "notememo", reader.GetString(12));
                    }
                    else
                    {
                        // Only "\r\n" pairs are replaced by spaces; a lone "\n" stays in the text.
                        if (reader.GetString(12).Trim() == "")
                            dw_list.SetItemString(1, "notememo", reader.GetString(3).Replace("\r\n", " "));
                        else
                            dw_list.SetItemString(1, "notememo", reader.GetString(12).Replace("\r\n", " "));
                    }

                    // The test looks at noteMemo before any replacement, even when reportMemo was
                    // printed, so ticking checkBoxEnterToSpace does not clear lb_bottomReplace.
                    if (reader.GetString(3).IndexOf ("\n") > -1)
                    {
                        lb_bottomReplace = true;
                    }

                    // The income code and the amount kept here decide the code labels, the memo
                    // branch and the printed amount further down.
                    ls_scode = reader.GetString(4);
                    ll_moneyData = reader.GetInt32(6);

                    dw_list.SetItemString(1, "incomememo", reader.GetString(8));

                    dw_list.SetItemString(1, "year4", reader.GetString(9));
                    dw_list.SetItemString(1, "year5", reader.GetString(10));
                    dw_list.SetItemString(1, "year6", reader.GetString(11));
                }
                reader.Close();
                oleDbCommand1.Dispose();

                // These three codes choose the memo branch further down. From 2010 on, "411" takes
                // the first branch, "112" the second and "111" the third. Before 2010 both the
                // first and second codes are "111", and since the first branch is tested first,
                // "111" always goes there and "112" goes to the third.
                string codeTableYear221 = "411";
                string codeTableYear121 = "111";
                string codeTableYear122 = "112";

                if (li_year < 2010)
                {
                    codeTableYear121 = "112";
                    codeTableYear122 = "111";
                    codeTableYear221 = "111";
                }

                //-- 교육/복지비, 아동연합, 기타수입
                ls_sql = " select ";
                ls_sql += "		lcode, mcode, scodetext ";
                ls_sql += "	from ";
                ls_sql += "		codeTable" + FormZalveNixMain.is_postfix + " ";
                ls_sql += " where ";
                // Picks which code-table generation labels the entry. Years before 2010 use
                // '2009', and 2010 and 2011 use '2010'. In 2012, January and February still use
                // '2010', and from March 2012 on '2012' is used. The same three-way rule is
                // repeated in the next two queries and must stay identical, or the lcode and
                // mcode found here will be looked up under another generation.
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

                ls_sql += "		scode = ?";
                ls_sql += "		and type = ?";
                
                oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("@scode", ls_scode);
                oleDbCommand1.Parameters.AddWithValue("@type", li_type.ToString ());
                reader = oleDbCommand1.ExecuteReader();

                // The last matching row wins. If none matches, ls_lcode and ls_mcode stay empty
                // and scodetext is left as it was, so the next two lookups find no label.
                while (reader.Read())
                {
                    ls_lcode = reader.GetString(0);
                    ls_mcode = reader.GetString(1);
                    dw_list.SetItemString(1, "scodetext", reader.GetString(2));
                }
                reader.Close();
                oleDbCommand1.Dispose();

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
                
                // lcode and type are bound in placeholder order, and c_year comes from the same
                // three-way rule as the first query.
                ls_sql += "		lcode = ? ";
                ls_sql += "		and type = ?";
                
                ls_sql += "		and lcodetext <> ' ' ";

                oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("@lcode", ls_lcode);
                oleDbCommand1.Parameters.AddWithValue("@type", li_type.ToString ());

                // ExecuteScalar returns null when no row matches, and Convert.ToString turns that
                // into an empty label.
                // The filter lcodetext <> ' ' skips rows holding a blank label, so the first row
                // that does have a label is the one returned.
                dw_list.SetItemString(1, "lcodetext", System.Convert.ToString(oleDbCommand1.ExecuteScalar()));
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
                
                // The mcode lookup follows the lcode one: the same generation rule and type, blank
                // labels filtered out, and a null result turned into an empty string.
                ls_sql += "		mcode = ? ";
                ls_sql += "		and type = ?";
                
                ls_sql += "		and mcodetext <> ' ' ";

                oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("@mcode", ls_mcode);
                oleDbCommand1.Parameters.AddWithValue("@type", li_type.ToString ());

                dw_list.SetItemString(1, "mcodetext", System.Convert.ToString(oleDbCommand1.ExecuteScalar()));
                oleDbCommand1.Dispose();

                // Same figure formatting as the carried-over path, for example 30000 printed as
                // "(\  30,000 )".
                string ls_money = "(\\  ";
                string ll_moneyComma = ll_moneyData.ToString("n");
                int li_pos = ll_moneyComma.Length - 3;
                ls_money += ll_moneyComma.Substring(0, li_pos) + " )";

                dw_list.SetItemString(1, "money", ls_money);
               
                dw_list.SetItemString(1, "moneyKorean", "금   " + getKoreanMoney(ll_moneyData) + " 원정");
                
                // ls_money is reused to hold the entry date as yyyyMMdd with zero padding, so year
                // 2011, month 3 and day 7 give "20110307".
                ls_money = li_year.ToString();
                if (li_month < 10)
                    ls_money += "0" + li_month.ToString();
                else
                    ls_money += li_month.ToString();

                if (li_day < 10)
                    ls_money += "0" + li_day.ToString();
                else
                    ls_money += li_day.ToString();

                
                dw_list.SetItemDouble(1, "noteDateYear", li_year);
                dw_list.SetItemString(1, "year1", ls_money);
                dw_list.SetItemString(1, "year2", ls_money);
                dw_list.SetItemString(1, "year3", ls_money);
                
                // year4 to year6 keep the values stored in the ledger record and take the entry
                // date only when they are blank.
                if (dw_list.GetItemString(1, "year4").Trim() == "")
                    dw_list.SetItemString(1, "year4", ls_money);
                
                if (dw_list.GetItemString(1, "year5").Trim() == "")
                    dw_list.SetItemString(1, "year5", ls_money);
                
                if (dw_list.GetItemString(1, "year6").Trim() == "")
                    dw_list.SetItemString(1, "year6", ls_money);
                
                dw_list.SetItemString(1, "year7", ls_money);
                dw_list.SetItemString(1, "year8", ls_money);
                dw_list.SetItemString(1, "year9", ls_money);
                dw_list.SetItemString(1, "year10", ls_money);
                dw_list.SetItemString(1, "year11", ls_money);

                // ls_memo starts as the memo already placed in the row, so for codes outside the
                // three branches the final write puts back the same text.
                string ls_memo = dw_list.GetItemString(1, "notememo");

                // li_oneLine is the number of child entries per printed line: 3 plain entries, or
                // 2 when checkBoxChildClass adds the class name in brackets before each child.
                int li_oneLine = 3;

                if (this.checkBoxChildClass.Checked == true)
                    li_oneLine = 2;

                //-- 하단 내용에 대치
                try
                {
                    // First branch: charges with chargeGubun other than 9 that are tied to this
                    // ledger number. A blank line is added after the memo, then one entry per
                    // positive monthly charge, then one per positive second charge.
                    if (ls_scode == codeTableYear221 && lb_bottomReplace == false)
                    {
                        ls_memo = dw_list.GetItemString(1, "notememo") + "\r\n\r\n";

                        ls_sql = " select ";
                        ls_sql += "		childData.chname, chargeData.chargeMoney, chargeData.chargeMoneyText, chargeData.chargeMonth, classData.className";
                        ls_sql += "	from ";
                        // Child, charge and class rows are joined in the WHERE clause, and each of
                        // the three tables must carry the same noteid.
                        ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData, classTable" + FormZalveNixMain.is_postfix + " classData ";
                        ls_sql += " where ";
                        ls_sql += "		chargeData.cashTableNoteNo  = ? ";
                        ls_sql += "		and chargeData.chargeMoney > 0 ";
                        ls_sql += "		and chargeData.noteid = ?";
                        ls_sql += "		and chargeData.childNo = childData.childNo ";
                        ls_sql += "		and childData.classNo = classData.classCode ";
                        ls_sql += "		and classData.noteid = ?";
                        ls_sql += "		and childData.noteid = ?";
                        ls_sql += "		and chargeData.chargeGubun <> 9 ";


                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        // Four parameters in placeholder order: the ledger number, then the same
                        // noteid value for the charge, class and child tables.
                        oleDbCommand1.Parameters.AddWithValue("@noteNo", System.Convert.ToInt32(as_noteNo));
                        oleDbCommand1.Parameters.AddWithValue("@chargeNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@classNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@childNoteid", FormZalveNixMain.is_password);
                        reader = oleDbCommand1.ExecuteReader();

                        int li_length;
                        int li_count;
                        string ll_money;

                        li_length = 0;
                        li_count = 0;
                        ll_money = "";

                        while (reader.Read())
                        {
                            // Same trimming of ".00" as the receipt amount, so 30000 becomes
                            // "30,000"; reader index 3 is the charge month and 4 the class name.
                            ll_money = reader.GetInt32(1).ToString("n");
                            li_length = ll_money.Length;

                            if (li_oneLine == 3)
                                ls_memo += reader.GetString(0) +  " "  +  reader.GetString(3) + "월:" + ll_money.Substring(0, li_length - 3) + "원";
                            else
                                ls_memo += "[" + reader.GetString(4) + "]" + reader.GetString(0) + " " + reader.GetString(3) + "월:" + ll_money.Substring(0, li_length - 3) + "원";

                            // After every li_oneLine entries a "\n" is added, otherwise ", ". With
                            // three per line, four entries give "A, B, C\nD, ", ending in a
                            // separator.
                            li_count++;

                            if (li_count == li_oneLine)
                            {
                                ls_memo += "\n";
                                li_count = 0;
                            }
                            else
                                ls_memo += ", ";
                        }

                        reader.Close();
                        oleDbCommand1.Dispose();

                        ls_sql = " select ";
                        // The second query reads chargeMoney2, and each entry is labelled with a
                        // fixed word instead of a month; here the class name is at index 3.
                        ls_sql += "		childData.chname, chargeData.chargeMoney2, chargeData.chargeMoneyText2, classData.className";
                        ls_sql += "	from ";
                        ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData, classTable" + FormZalveNixMain.is_postfix + " classData ";
                        ls_sql += " where ";
                        ls_sql += "		chargeData.cashTableNoteNo  = ? ";
                        ls_sql += "		and chargeData.chargeMoney2 > 0 ";
                        ls_sql += "		and chargeData.noteid = ?";
                        ls_sql += "		and chargeData.childNo = childData.childNo ";
                        ls_sql += "		and childData.classNo = classData.classCode ";
                        ls_sql += "		and classData.noteid = ?";
                        ls_sql += "		and childData.noteid = ?";
                        ls_sql += "		and chargeData.chargeGubun <> 9 ";

                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.AddWithValue("@noteNo", System.Convert.ToInt32(as_noteNo));
                        oleDbCommand1.Parameters.AddWithValue("@chargeNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@classNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@childNoteid", FormZalveNixMain.is_password);
                        reader = oleDbCommand1.ExecuteReader();

                        li_length = 0;

                        ll_money = "";

                        // The count restarts at 0, so the second list starts its own line grouping
                        // even if the last line of the first list is not full.
                        li_count = 0;

                        while (reader.Read())
                        {
                            ll_money = reader.GetInt32(1).ToString("n");
                            li_length = ll_money.Length;

                            // Entries whose trimmed figure is exactly "0" are skipped and do not
                            // count toward the line grouping.
                            if (ll_money.Substring(0, li_length - 3) != "0")
                            {
                                if (li_oneLine == 3)
                                    ls_memo += reader.GetString(0) + " 분납:" + ll_money.Substring(0, li_length - 3) + "원";
                                else
                                    ls_memo += "[" + reader.GetString(3) + "]" + reader.GetString(0) + " 분납:" + ll_money.Substring(0, li_length - 3) + "원";
                                
                                li_count++;

                                if (li_count == li_oneLine)
                                {
                                    ls_memo += "\n";
                                    li_count = 0;
                                }
                                else
                                    ls_memo += ", ";
                            }
                        }

                        reader.Close();
                        oleDbCommand1.Dispose();
                    }
                    else if (ls_scode == codeTableYear122 && lb_bottomReplace == false)
                    {
                        // Second branch: the same two queries and formatting as the first branch,
                        // but only for charges whose chargeGubun is 9.
                        ls_memo = dw_list.GetItemString(1, "notememo") + "\r\n\r\n";

                        ls_sql = " select ";
                        ls_sql += "		childData.chname, chargeData.chargeMoney, chargeData.chargeMoneyText, chargeData.chargeMonth, classData.className";
                        ls_sql += "	from ";
                        ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData, classTable" + FormZalveNixMain.is_postfix + " classData ";
                        ls_sql += " where ";
                        ls_sql += "		chargeData.cashTableNoteNo  = ? ";
                        ls_sql += "		and chargeData.chargeMoney > 0 ";
                        ls_sql += "		and chargeData.noteid = ?";
                        ls_sql += "		and chargeData.childNo = childData.childNo ";
                        ls_sql += "		and childData.classNo = classData.classCode ";
                        ls_sql += "		and classData.noteid = ?";
                        ls_sql += "		and childData.noteid = ?";
                        ls_sql += "		and chargeData.chargeGubun = 9 ";


                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.AddWithValue("@noteNo", System.Convert.ToInt32(as_noteNo));
                        oleDbCommand1.Parameters.AddWithValue("@chargeNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@classNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@childNoteid", FormZalveNixMain.is_password);
                        reader = oleDbCommand1.ExecuteReader();

                        int li_length;
                        int li_count;
                        string ll_money;

                        li_length = 0;
                        li_count = 0;
                        ll_money = "";

                        while (reader.Read())
                        {
                            ll_money = reader.GetInt32(1).ToString("n");
                            li_length = ll_money.Length;

                            if (li_oneLine == 3)
                                ls_memo += reader.GetString(0) + " " + reader.GetString(3) + "월:" + ll_money.Substring(0, li_length - 3) + "원";
                            else
                                ls_memo += "[" + reader.GetString(4) + "]" + reader.GetString(0) + " " + reader.GetString(3) + "월:" + ll_money.Substring(0, li_length - 3) + "원";

                            li_count++;

                            if (li_count == li_oneLine)
                            {
                                ls_memo += "\n";
                                li_count = 0;
                            }
                            else
                                ls_memo += ", ";
                        }

                        reader.Close();
                        oleDbCommand1.Dispose();

                        ls_sql = " select ";
                        ls_sql += "		childData.chname, chargeData.chargeMoney2, chargeData.chargeMoneyText2, classData.className";
                        ls_sql += "	from ";
                        ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData, classTable" + FormZalveNixMain.is_postfix + " classData ";
                        ls_sql += " where ";
                        ls_sql += "		chargeData.cashTableNoteNo  = ? ";
                        ls_sql += "		and chargeData.chargeMoney2 > 0 ";
                        ls_sql += "		and chargeData.noteid = ?";
                        ls_sql += "		and chargeData.childNo = childData.childNo ";
                        ls_sql += "		and childData.classNo = classData.classCode ";
                        ls_sql += "		and classData.noteid = ?";
                        ls_sql += "		and childData.noteid = ?";
                        ls_sql += "		and chargeData.chargeGubun = 9 ";

                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.AddWithValue("@noteNo", System.Convert.ToInt32(as_noteNo));
                        oleDbCommand1.Parameters.AddWithValue("@chargeNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@classNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@childNoteid", FormZalveNixMain.is_password);
                        reader = oleDbCommand1.ExecuteReader();

                        li_length = 0;

                        ll_money = "";

                        li_count = 0;

                        while (reader.Read())
                        {
                            ll_money = reader.GetInt32(1).ToString("n");
                            li_length = ll_money.Length;

                            if (ll_money.Substring(0, li_length - 3) != "0")
                            {
                                if (li_oneLine == 3)
                                    ls_memo += reader.GetString(0) + " 분납:" + ll_money.Substring(0, li_length - 3) + "원";
                                else
                                    ls_memo += "[" + reader.GetString(3) + "]" + reader.GetString(0) + " 분납:" + ll_money.Substring(0, li_length - 3) + "원";
                                li_count++;

                                if (li_count == li_oneLine)
                                {
                                    ls_memo += "\n";
                                    li_count = 0;
                                }
                                else
                                    ls_memo += ", ";
                            }
                        }

                        reader.Close();
                        oleDbCommand1.Dispose();
                    }
                    else if (ls_scode == codeTableYear121)
                    {
                        // Third branch: it matches charges through cashTableNoteNo2 and reads
                        // chargeEtcMoney, with no chargeGubun filter and no lb_bottomReplace
                        // check, so the lines are added even when the memo has line breaks.
                        ls_memo = dw_list.GetItemString(1, "notememo") + "\r\n\r\n";

                        int li_count = 0;
                        int li_length = 0 ;
                        string ll_money = "";
                        
                        ls_sql = " select ";
                        // Here the class name is index 3 and the charge month index 4, the reverse
                        // of the first two branches.
                        ls_sql += "		childData.chname, chargeData.chargeEtcMoney, chargeData.chargeEtcMoneyText, classData.className, chargeData.chargeMonth";
                        ls_sql += "	from ";
                        ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " childData, chargeTable" + FormZalveNixMain.is_postfix + " chargeData, classTable" + FormZalveNixMain.is_postfix + " classData ";
                        ls_sql += " where ";
                        ls_sql += "		chargeData.cashTableNoteNo2  = ? ";
                        ls_sql += "		and chargeData.chargeEtcMoney > 0 ";
                        ls_sql += "		and chargeData.noteid = ?";
                        ls_sql += "		and chargeData.childNo = childData.childNo ";
                        ls_sql += "		and childData.classNo = classData.classCode ";
                        ls_sql += "		and classData.noteid = ?";
                        ls_sql += "		and childData.noteid = ?";

                        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                        oleDbCommand1.Parameters.AddWithValue("@noteNo", System.Convert.ToInt32(as_noteNo));
                        oleDbCommand1.Parameters.AddWithValue("@chargeNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@classNoteid", FormZalveNixMain.is_password);
                        oleDbCommand1.Parameters.AddWithValue("@childNoteid", FormZalveNixMain.is_password);
                        reader = oleDbCommand1.ExecuteReader();

                        li_length = 0;
                        ll_money = "";
                        li_count = 0;


                        while (reader.Read())
                        {
                            ll_money = reader.GetInt32(1).ToString("n");
                            li_length = ll_money.Length;

                            // As in the instalment lists, zero figures are skipped, and a fixed
                            // word is placed between the child name and the month.
                            if (ll_money.Substring(0, li_length - 3) != "0")
                            {
                                if (li_oneLine == 3)
                                    ls_memo += reader.GetString(0) + " 아동 " + reader.GetString(4) + "월:" + ll_money.Substring(0, li_length - 3) + "원";
                                else
                                    ls_memo += "[" + reader.GetString(3) + "]" + reader.GetString(0) + "아동 " + reader.GetString(4) + "월:" + ll_money.Substring(0, li_length - 3) + "원";
                                li_count++;

                                if (li_count == li_oneLine)
                                {
                                    ls_memo += "\n";
                                    li_count = 0;
                                }
                                else
                                    ls_memo += ", ";
                            }
                        }

                        reader.Close();
                        oleDbCommand1.Dispose();

                    }
                }
                catch (Exception e)
                {
                    // A failure while building the child lines only shows the exception message;
                    // the memo is still written below with whatever had been appended.
                    MessageBox.Show(e.Message);
                }

                // The rebuilt memo replaces notememo, which was already set from the ledger
                // record.
                dw_list.SetItemString(1, "notememo", ls_memo);
             
            }

            // The connection is closed on both paths.
            oleDbConnection1.Close();
        }

        /// <summary>
        /// Writes "now/total" into t_page, so 2 and 5 give "2/5". It reads no data, and any error
        /// from Modify is ignored.
        /// </summary>
        public void setPrintPage(int ai_now, int ai_total)
        {
            try
            {
                dw_list.Modify("t_page.text = '" + ai_now.ToString() + "/" + ai_total.ToString() + "'");
            }
            catch (Exception e)
            {
            }
        }
    }
}
