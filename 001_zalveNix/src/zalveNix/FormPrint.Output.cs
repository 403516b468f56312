/*
 * Fills the one-row print layout dw_list for a single note entry, running every query through the
 * shared oleDbConnection1 and the reused oleDbCommand1. loadOutput first applies the stamp
 * settings and stamp images, then loads the note row. It uses that row's small code and entry date
 * to look up the small, large and middle code texts in the matching code table edition. It then
 * writes the amount in digits and in words, fills blank date fields with the entry date, and for
 * code 111 appends one salary line per employee to the memo. Each reader is closed before the
 * command is reused, and parameters are cleared before each parameterized query.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;

namespace zalveNix
{
	public partial class FormPrint : Form
	{
        /// <summary>
        /// Loads note as_noteNo into dw_list for printing. as_noteNo must parse as an Int32, or the
        /// Convert calls below throw. is_printName must be non-null, because its StartsWith check
        /// would throw otherwise.
        /// </summary>
        private void loadOutput(string as_noteNo)
        {
            is_noteNo = as_noteNo;
            // The checkbox's Checked state is read further down in this same call, so the memo
            // format follows whatever state the box had before this call.
            checkBoxEnterToSpace.Visible = true;

            string  ls_lcode   = "";
		    string  ls_mcode   = "";
		    string  ls_scode   = "";

		    long    lo_price = 0;
		    int     li_year = 0, li_month = 0, li_day = 0, li_type = 0;

            // The code type is fixed at 2 and passed as a string to all three code-table lookups.
            li_type = 2;
		    // The name label is filled for every print name except the exact names listed and any
		    // name starting with the given prefix.
		    if( is_printName != "필요경비영수증" && is_printName != "봉급대장" && !is_printName.StartsWith("보육료대장") && is_printName != "보육료영수증" && is_printName != "특별활동영수증" && is_printName != "과목전용" && is_printName != "정부보조금" )
		    {
                dw_list.Modify("t_name.text = '" + is_name + "'");
            }

            // An already open connection is reused rather than reopened; the method closes it at
            // the end of a normal run.
            if( oleDbConnection1.State == ConnectionState.Closed )
            {
                oleDbConnection1.Open();
            }

			oleDbCommand1.CommandText = " select " ;
			oleDbCommand1.CommandText += "		stamp1 " ;
			oleDbCommand1.CommandText += "	from " ;
			oleDbCommand1.CommandText += "		zalveNixInformation " ;

			oleDbCommand1.Connection = oleDbConnection1;

            string ls_stampImage = "";
            try
            {
                // ExecuteScalar returns null when the information table has no rows, and ToString
                // then throws; the catch turns that into an empty path so no first stamp image is
                // set. A DBNull value gives an empty string by itself.
                ls_stampImage = oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception)
            {
                ls_stampImage = "";
            }

            checkBoxStamp.Visible = true;

            oleDbCommand1.Dispose();

			oleDbCommand1.CommandText = " select " ;
			oleDbCommand1.CommandText += "		stamp1Chk, stamp2Chk, stamp3Chk, stamp4Chk, stampTitle1, stampTitle2, stampTitle3, stampType " ;
			oleDbCommand1.CommandText += "	from " ;
			oleDbCommand1.CommandText += "		zalveNixInformation " ;

			oleDbCommand1.Connection = oleDbConnection1;

			OleDbDataReader dataReader = oleDbCommand1.ExecuteReader();

			// If the information table holds several rows, the last row's values win. With no
			// rows, the ib_stamp flags keep the values they had from an earlier call.
			while( dataReader.Read() )
			{
                // Only an exact "Y" turns a flag on; any other text turns it off.
                if (dataReader.GetString(0) == "Y")
                {
                    ib_stamp1Chk = true;
                }
                else
                {
                    ib_stamp1Chk = false;
                }
                if (dataReader.GetString(1) == "Y")
                {
                    ib_stamp2Chk = true;
                }
                else
                {
                    ib_stamp2Chk = false;
                }
                if (dataReader.GetString(2) == "Y")
                {
                    ib_stamp3Chk = true;
                }
                else
                {
                    ib_stamp3Chk = false;
                }
                if (dataReader.GetString(3) == "Y")
                {
                    ib_stamp4Chk = true;
                }
                else
                {
                    ib_stamp4Chk = false;
                }

                // Columns 4 and 5 are the first two stamp titles and go into the two base title
                // boxes.
                dw_list.Modify("take_t.text = '" + dataReader.GetString(4) + "'");
                dw_list.Modify("chief_t.text = '" + dataReader.GetString(5) + "'");

				// A stamp type of 1 shows the third stamp box, titled with column 6, and hides the
				// t_o1/l_o1 pair. Layouts whose name ends in _pum also get a duplicate set of
				// titles, boxes and the third title.
				if (dataReader.GetInt32(7) == 1)
				{
                    if (dw_list.DataWindowObject.ToString().EndsWith("_pum"))
                    {
                        dw_list.Modify("take2_t.text = '" + dataReader.GetString(4) + "'");
                        dw_list.Modify("chief2_t.text = '" + dataReader.GetString(5) + "'");
                        dw_list.Modify("t_b22.text = '" + dataReader.GetString(6) + "'");

                        dw_list.Modify("ps_1.visible = '1'");
                        dw_list.Modify("ps_2.visible = '1'");
                        dw_list.Modify("t_b22.visible = '1'");
                    }

                    dw_list.Modify("l_b1.visible = '1'");
                    dw_list.Modify("l_b2.visible = '1'");
                    dw_list.Modify("l_b3.visible = '1'");
                    dw_list.Modify("t_b1.visible = '1'");
                    dw_list.Modify("t_b2.visible = '1'");
                    dw_list.Modify("t_b2.text = '" + dataReader.GetString(6) + "'");
                    dw_list.Modify("t_o1.visible = '0'");
                    dw_list.Modify("l_o1.visible = '0'");
				}
			}

			dataReader.Close();
			oleDbCommand1.Dispose();
			
			// Only the first stamp image depends on its check flag. The second image below is
			// applied whenever a path is stored, whatever the flags say.
			if (ls_stampImage != "")
            {
                try
                {
                    if (ib_stamp1Chk)
                    {
                        dw_list.Modify("p_1.Filename = '" + ls_stampImage + "'");
                        // This test matches any layout name that contains _pum, so the second copy
                        // of the picture is filled as well.
                        if (dw_list.DataWindowObject.ToString().IndexOf("_pum") > -1)
                        {
                            dw_list.Modify("p_12.Filename = '" + ls_stampImage + "'");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This warning returns at once, so the second stamp, the note data and the
                    // code texts are not loaded in this call.
                    MessageBox.Show("시설장 도장으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다.\r\n\r\n[" + FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
			}

			oleDbCommand1.CommandText = " select " ;
			oleDbCommand1.CommandText += "		stamp2 " ;
			oleDbCommand1.CommandText += "	from " ;
			oleDbCommand1.CommandText += "		zalveNixInformation " ;

			oleDbCommand1.Connection = oleDbConnection1;

			string ls_stamp = "";
            try
            {
                // As with the first stamp, a missing row or an error gives an empty path and the
                // second picture is left unchanged.
                ls_stamp = oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception)
            {
                ls_stamp = "";
            }
            oleDbCommand1.Dispose();

			if( ls_stamp != "" )
			{
                try
                {
                    dw_list.Modify("p_2.Filename = '" + ls_stamp + "'");
                    if (dw_list.DataWindowObject.ToString().IndexOf("_pum") > -1)
                    {
                        dw_list.Modify("p_22.Filename = '" + ls_stamp + "'");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("담당자 도장으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다.\r\n\r\n[" + FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
			}
			
			oleDbCommand1.CommandText = " select " ;
			oleDbCommand1.CommandText += "		noteDateYear, noteDateMonth, noteDateDay, noteMemo, " ;
			oleDbCommand1.CommandText += "		sCode, proofNo, noteMoney, noteType, year1, year2, year3, year4, year5, year6, year7, year8, year9, year10, year11, " ;
			oleDbCommand1.CommandText += "		a_address, a_name, exeNo, budgetMoney, budgetProof, name1, name2, reportMemo " ;
			oleDbCommand1.CommandText += "	from " ;
            oleDbCommand1.CommandText += "		noteData" + FormZalveNixMain.is_postfix + " ";
			oleDbCommand1.CommandText += "	where " ;
			oleDbCommand1.CommandText += "		noteNo = ? " ;
			oleDbCommand1.CommandText += "		and noteid = ?";
			oleDbCommand1.Parameters.Clear();
			// The note is matched by number and by the current noteid, which is taken from
			// FormZalveNixMain.is_password.
			oleDbCommand1.Parameters.AddWithValue("@noteNo", Convert.ToInt32(as_noteNo));
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);

			oleDbCommand1.Connection = oleDbConnection1;

			dataReader = oleDbCommand1.ExecuteReader();
			
			// Row 1 is created before reading, so every SetItem call below has a target even when
			// no note matches. In that case li_year stays 0 and the lookups use the 2009 edition.
			dw_list.Reset();
			dw_list.InsertRow(1);
			// If several rows match, each later row overwrites row 1, so the last one wins.
			while( dataReader.Read() )
            {
                dw_list.SetItemString(1, "proofno", dataReader.GetString(5));
                // The date parts are stored as text and converted here. They drive both the code
                // table edition choice and the yyyymmdd date built below.
                li_year = Convert.ToInt32(dataReader.GetString(0));
                li_month = Convert.ToInt32(dataReader.GetString(1));
                li_day = Convert.ToInt32(dataReader.GetString(2));
                if (checkBoxEnterToSpace.Checked)
                {
                    // The report memo (column 26) is preferred. The plain note memo (column 3) is
                    // used only when the report memo is blank after trimming. With the checkbox
                    // checked, every CRLF becomes a single space.
                    if (dataReader.GetString(26).Trim() == "")
                    {
                        dw_list.SetItemString(1, "notememo", dataReader.GetString(3).Replace("\r\n", " "));
                    }
                    else
                    {
                        dw_list.SetItemString(1, "notememo", dataReader.GetString(26).Replace("\r\n", " "));
                    }
                }
                else
                {
                    if (dataReader.GetString(26).Trim() == "")
                    {
                        dw_list.SetItemString(1, "notememo", dataReader.GetString(3));
                    }
                    else
                    {
                        dw_list.SetItemString(1, "notememo", dataReader.GetString(26));
                    }
                }

                ls_scode = dataReader.GetString(4);
                // noteMoney is read as a 32-bit value and widened to long for the amount
                // formatting below.
                lo_price = dataReader.GetInt32(6);

                dw_list.SetItemDouble(1, "noteType", dataReader.GetInt32(7));
                dw_list.SetItemString(1, "year1", dataReader.GetString(8));
                dw_list.SetItemString(1, "year2", dataReader.GetString(9));
                dw_list.SetItemString(1, "year3", dataReader.GetString(10));
                dw_list.SetItemString(1, "year4", dataReader.GetString(11));
                dw_list.SetItemString(1, "year5", dataReader.GetString(12));
                dw_list.SetItemString(1, "year6", dataReader.GetString(13));
                dw_list.SetItemString(1, "year7", dataReader.GetString(14));
                dw_list.SetItemString(1, "year8", dataReader.GetString(15));
                dw_list.SetItemString(1, "year9", dataReader.GetString(16));
                dw_list.SetItemString(1, "year10", dataReader.GetString(17));
                dw_list.SetItemString(1, "year11", dataReader.GetString(18));
                dw_list.SetItemString(1, "a_address", dataReader.GetString(19));
                dw_list.SetItemString(1, "a_name", dataReader.GetString(20));
                dw_list.SetItemString(1, "exeNo", dataReader.GetString(21));
                dw_list.SetItemString(1, "budgetMoney", dataReader.GetString(22));
                dw_list.SetItemString(1, "budgetProof", dataReader.GetString(23));
                dw_list.SetItemString(1, "name1", dataReader.GetString(24));
                dw_list.SetItemString(1, "name2", dataReader.GetString(25));
            }
            dataReader.Close();
            oleDbCommand1.Dispose();

            oleDbCommand1.CommandText = " select " ;
            oleDbCommand1.CommandText += "      lcode, mcode, scodetext ";
            oleDbCommand1.CommandText += "	from ";
            oleDbCommand1.CommandText += "      codeTable" + FormZalveNixMain.is_postfix + " ";
            oleDbCommand1.CommandText += " where ";
            // Picks the code table edition from the entry date: before 2010 uses 2009, 2010 to
            // 2011 and January to February of 2012 use 2010, and from March 2012 on use
            // 2012. The same choice is repeated in the next two queries and must stay in step with
            // this one.
            if (li_year < 2010)
            {
                oleDbCommand1.CommandText += "      c_year = '2009' and ";
            }
            else if (li_year < 2012)
            {
                oleDbCommand1.CommandText += "      c_year = '2010' and ";
            }
            else if( li_year == 2012 && li_month < 3 )
            {
                oleDbCommand1.CommandText += "      c_year = '2010' and ";
            }
            else
            {
                oleDbCommand1.CommandText += "      c_year = '2012' and ";
            }
            oleDbCommand1.CommandText += "      scode = ? ";
            oleDbCommand1.CommandText += "      and type = ?";
            oleDbCommand1.Parameters.Clear();
            // The small code comes from the note row. If no note matched it is still empty, and
            // the lookup then finds no row.
            oleDbCommand1.Parameters.AddWithValue("@scode", ls_scode);
            oleDbCommand1.Parameters.AddWithValue("@type", li_type.ToString());

            oleDbCommand1.Connection = oleDbConnection1;

            dataReader = oleDbCommand1.ExecuteReader();
            while( dataReader.Read() )
            {
                // The large and middle codes are taken from the last matching row. If none match
                // they stay empty, and the next two lookups search for an empty code.
                ls_lcode = dataReader.GetString(0);
                ls_mcode = dataReader.GetString(1);
                dw_list.SetItemString(1, "scodetext", dataReader.GetString(2));
            }

            dataReader.Close();
            oleDbCommand1.Dispose();

            oleDbCommand1.CommandText = " select " ;
            oleDbCommand1.CommandText += "      lcodetext ";
            oleDbCommand1.CommandText += "	from ";
            oleDbCommand1.CommandText += "      codeTable" + FormZalveNixMain.is_postfix + " ";
            oleDbCommand1.CommandText += "	where ";
            if (li_year < 2010)
                oleDbCommand1.CommandText += "      c_year = '2009' and ";
            else if (li_year < 2012)
                oleDbCommand1.CommandText += "      c_year = '2010' and ";
            else if( li_year == 2012 && li_month < 3 )
                oleDbCommand1.CommandText += "      c_year = '2010' and ";
            else
                oleDbCommand1.CommandText += "      c_year = '2012' and ";

            oleDbCommand1.CommandText += "      lcode = ? ";
            oleDbCommand1.CommandText += "      and type = ?";
            // Rows whose large-code text is a single space are skipped, so ExecuteScalar returns
            // the first row that has a real text.
            oleDbCommand1.CommandText += "      and lcodetext <> ' ' ";
            oleDbCommand1.Parameters.Clear();
            oleDbCommand1.Parameters.AddWithValue("@lcode", ls_lcode);
            oleDbCommand1.Parameters.AddWithValue("@type", li_type.ToString());

            oleDbCommand1.Connection = oleDbConnection1;

            try
            {
                dw_list.SetItemString(1, "lcodetext", oleDbCommand1.ExecuteScalar().ToString());
            }
            catch( Exception e1 )
            {
                MessageBox.Show(e1.Message);
            }
            oleDbCommand1.Dispose();

            oleDbCommand1.CommandText = " select " ;
            oleDbCommand1.CommandText += "      mcodetext ";
            oleDbCommand1.CommandText += "	from ";
            oleDbCommand1.CommandText += "      codeTable" + FormZalveNixMain.is_postfix + " ";
            oleDbCommand1.CommandText += "	where ";
            if (li_year < 2010)
                oleDbCommand1.CommandText += "      c_year = '2009' and ";
            else if (li_year < 2012)
                oleDbCommand1.CommandText += "      c_year = '2010' and ";
            else if( li_year == 2012 && li_month < 3 )
                oleDbCommand1.CommandText += "      c_year = '2010' and ";
            else
                oleDbCommand1.CommandText += "      c_year = '2012' and ";

            oleDbCommand1.CommandText += "      mcode = ? ";
            oleDbCommand1.CommandText += "      and type = ?";
            oleDbCommand1.CommandText += "      and mcodetext <> ' ' ";
            oleDbCommand1.Parameters.Clear();
            oleDbCommand1.Parameters.AddWithValue("@mcode", ls_mcode);
            oleDbCommand1.Parameters.AddWithValue("@type", li_type.ToString());

            oleDbCommand1.Connection = oleDbConnection1;

            try
            {
                // As with the lookup above, a missing row makes ExecuteScalar return null; the
                // error is shown and filling continues.
                dw_list.SetItemString(1, "mcodetext", oleDbCommand1.ExecuteScalar().ToString());
            }
            catch( Exception e1 )
            {
                MessageBox.Show(e1.Message);
            }
            oleDbCommand1.Dispose();

            // The "n" format adds group separators and, under a culture with two decimals, a ".00"
            // tail that the Substring drops. For example, 1234567 becomes "1,234,567.00" (12
            // characters), the first 9 are kept, and money is set to "(\  1,234,567 )".
            string ls_temp = "(\\  ";
            string ls_price = lo_price.ToString("n");
            int li_pos = ls_price.Length;
            li_pos -= 3;
            ls_temp += ls_price.Substring(0, li_pos) + " )";

            dw_list.SetItemString(1, "money", ls_temp);
            // The amount in words comes from getKoreanMoney and is wrapped in the fixed prefix and
            // suffix.
            dw_list.SetItemString(1, "moneyKorean", "금   " + getKoreanMoney(lo_price) + "원 정");

            // Builds a yyyymmdd string with zero-padded month and day. For example, year 2012,
            // month 3 and day 5 give "20120305".
            string ls_regDate = li_year.ToString();
	
	        if( li_month < 10 )
                ls_regDate += "0" + li_month.ToString();
	        else
                ls_regDate += li_month.ToString();
	
	        if( li_day < 10 )
                ls_regDate += "0" + li_day.ToString();
	        else
                ls_regDate += li_day.ToString();

            dw_list.SetItemDouble(1, "noteDateYear", li_year);
            // Only the year4, year5, year6 and year11 fields are defaulted to the entry date, and
            // only when they are blank. Stored values and the other year fields are left as
            // loaded.
            if (dw_list.GetItemString(1, "year4").Trim() == "")
            {
                dw_list.SetItemString(1, "year4", ls_regDate);
            }
            if (dw_list.GetItemString(1, "year5").Trim() == "")
            {
                dw_list.SetItemString(1, "year5", ls_regDate);
            }
            if (dw_list.GetItemString(1, "year6").Trim() == "")
            {
                dw_list.SetItemString(1, "year6", ls_regDate);
            }
            if (dw_list.GetItemString(1, "year11").Trim() == "")
            {
                dw_list.SetItemString(1, "year11", ls_regDate);
            }
            

            // For every small code other than 111, the memo is written back unchanged at the end.
            string ls_note = dw_list.GetItemString(1, "notememo");
            try
            {
                // For code 111, a blank line is added after the memo and then one line for each
                // pay record linked to this note.
                if(ls_scode ==  "111")
                {
                    ls_note = dw_list.GetItemString(1, "notememo") + "\r\n\r\n";
                    oleDbCommand1.CommandText = " select ";
                    // Column 2 is the base pay. Column 3 is the net amount: pay plus payPlus and
                    // plus2 to plus6, minus minus1 to minus7.
                    oleDbCommand1.CommandText += "      et.ename, pt.paydate, pt.pay, pt.pay + pt.payPlus + pt.plus2 + pt.plus3 + pt.plus4 + pt.plus5 + pt.plus6 - pt.minus1 - pt.minus2 - pt.minus3 - pt.minus4 - pt.minus5 - pt.minus6 - pt.minus7";
                    oleDbCommand1.CommandText += "	from ";
                    oleDbCommand1.CommandText += "		payTable" + FormZalveNixMain.is_postfix + " pt, employTable" + FormZalveNixMain.is_postfix + " et ";

                    oleDbCommand1.CommandText += " where ";
                    oleDbCommand1.CommandText += "		pt.cashTableNoteNo  = ? ";
                    oleDbCommand1.CommandText += "		and pt.ename = et.eno ";
                    oleDbCommand1.CommandText += "		and pt.noteid = ?";
                    oleDbCommand1.CommandText += "	order by ";
                    // Lines follow the employees' eorder, then emgb, then name, all ascending.
                    oleDbCommand1.CommandText += "		et.eorder asc, et.emgb asc, et.ename asc ";
                    oleDbCommand1.Parameters.Clear();
                    oleDbCommand1.Parameters.AddWithValue("@cashTableNoteNo", Convert.ToInt32(as_noteNo));
                    oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);

                    oleDbCommand1.Connection = oleDbConnection1;

                    dataReader = oleDbCommand1.ExecuteReader();
                    int li_length = 0;
                    string ls_salary = "";
                    while( dataReader.Read() )
                    {
                        // The same two-decimal trimming as for the amount above. For example,
                        // 2000000 gives "2,000,000".
                        ls_salary = dataReader.GetInt32(2).ToString("n");
                        li_length = ls_salary.Length;
                        ls_salary = ls_salary.Substring(0, li_length - 3);
                        // The month is taken from the 5th and 6th characters of paydate, so
                        // paydate needs at least 6 characters. For example, "20120325" gives "03".
                        ls_note += dataReader.GetString(0) + " 종사자의 " + dataReader.GetString(1).Substring(4,2) + " 월 급여 : 기본급 (" + ls_salary + "), 실수령액(";
                        ls_salary = dataReader.GetInt32(3).ToString("n");
                        li_length = ls_salary.Length;
                        ls_salary = ls_salary.Substring(0, li_length - 3);
                        ls_note += ls_salary + ")\r\n";
                        // The flag is only ever set to true here and never cleared in this method,
                        // so it stays true from an earlier call even when no pay rows are found
                        // now.
                        ib_payCheck = true;
                    }
                    dataReader.Close();
                    oleDbCommand1.Dispose();
                }
            }
            catch( Exception e1 )
            {
                // After an error the message is shown, and the memo is still written with any
                // salary lines added before the failure.
                MessageBox.Show(e1.Message);
            }
            dw_list.SetItemString(1, "notememo", ls_note);
            // Closes the connection on a normal finish. The early returns after the stamp warnings
            // exit before this point.
            oleDbConnection1.Close();
        }
    }
}
