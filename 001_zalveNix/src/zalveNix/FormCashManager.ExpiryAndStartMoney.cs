/*
 * Offline-use counting, a remote version and login check, and cash-ledger helpers for the cash
 * manager form. setExpireDate seeds a use counter in two places, a registry value under the
 * current user and a one-line text file rgwz.dll beside the executable, and loadExpireDate spends
 * one use per call as long as the two agree. requestVersion makes two POST requests and joins
 * their replies into one "login|version" string. getStartMoney totals earlier ledger rows from the
 * local database to give an opening balance. The button and combo handlers gate or refresh the
 * view through the shared oleDbConnection1 field and readDw.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Management;
using System.Net;
using System.Data.Sql;

namespace zalveNix
{
	public partial class FormCashManager : System.Windows.Forms.Form
	{
        /// <summary>
        /// Resets the offline counter to 11 in both stores, the registry default value as "_11" and
        /// the file as "11", so that loadExpireDate can then allow 10 offline starts.
        /// </summary>
        private void setExpireDate()
        {
            // When the form is flagged offline the counter is left untouched, so running offline
            // can never top it back up.
            if (ib_offLine)
            { return;
            }
            string ls_sys32Dir = System.Environment.SystemDirectory;
            Microsoft.Win32.RegistryKey root = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey sub = root.CreateSubKey("software\\CyraRia\\Lanrerel\\userInfomation");
            int li_beforeCnt = 11;
            // The underscore prefix is required, because loadExpireDate rejects any stored value
            // that has no "_".
            sub.SetValue("", "_" + li_beforeCnt.ToString());
            byte li_max = 11;
            string ls_sys32Dir2 = Application.StartupPath;
            // Any I/O failure while writing the file is swallowed, which leaves the registry
            // already updated but the file unchanged or missing.
            try
            {
                System.IO.FileStream _fs = new System.IO.FileStream((ls_sys32Dir2 + "\\rgwz.dll"),
                                                                System.IO.FileMode.Create, System.IO.FileAccess.Write);
                System.IO.StreamWriter _wr = new System.IO.StreamWriter(_fs);
                _wr.WriteLine(li_max);
                _wr.Close();
                _fs.Close();
            }
            catch (Exception ex)
            {
                ;
            }
        }
        /// <summary>
        /// Spends one offline start and returns true only if every consistency check passes. Every
        /// failure shows a warning, deletes rgwz.dll so that later calls fail at the existence
        /// check, and returns false. Example with a fresh counter (file "11", registry "_11"):
        /// li_cnt1 = 10 and li_cnt = 11, "10" and "_10" are written back, 11 matches the registry,
        /// and 10 &gt; 0, so the call succeeds with 10 left. When the file reads "1", li_cnt1
        /// becomes 0 and the call fails.
        /// </summary>
        private static bool loadExpireDate()
        {

            Microsoft.Win32.RegistryKey root = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey sub = root.CreateSubKey("software\\CyraRia\\Lanrerel\\userInfomation");
            // GetValue returns null when the value does not exist, so ToString throws here instead
            // of the method returning false.
            string ls_idx = sub.GetValue("").ToString();
            if (ls_idx.Trim() == "")
            { return false; }
            if (ls_idx.Length < 1)
            { return false; }
            if (ls_idx.IndexOf("_") < 0)
            { return false; }  // 레지스트리에 이상이 생겨도 안됨 연관키에 _ 가 없으면 안됨 //
            string ls_sys32Dir = System.Environment.SystemDirectory;
            string ls_Path1 = Application.StartupPath;
            // A missing counter file counts as exhausted. The Delete that follows does nothing
            // harmful, because File.Delete does not throw for an absent file.
            if (File.Exists(ls_Path1 + "\\rgwz.dll") == false)
            { 
            MessageBox.Show("오프라인 모드에서의 사용 회수가 초과되었습니다1.\r\n\r\n온라인 연결을 하시고 사용하시면 오프라인 사용 회수 10 회가 재충전됩니다."
                            , "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                File.Delete(ls_Path1 + "\\rgwz.dll");
                return false; 
            }



            // The next two checks compare the short-date-plus-time text of three timestamps with
            // String.Compare, so the order they test is the order of those formatted strings.
            DateTime dt_lastDbWrite = File.GetLastWriteTime(ls_Path1 + "\\zalvenix.mdb");
            DateTime dt_lastFileCreate = File.GetCreationTime(ls_Path1 + "\\rgwz.dll");
            string ls_dt_lastDbWrite = dt_lastDbWrite.ToShortDateString() + " " + dt_lastDbWrite.ToShortTimeString() ;
            string ls_dt_lastFileCreate = dt_lastFileCreate.ToShortDateString() + " " + dt_lastFileCreate.ToShortTimeString() ;
            // Fails when the counter file's creation text sorts after the database file's
            // last-write text.
            if (String.Compare(ls_dt_lastFileCreate, ls_dt_lastDbWrite)>0)
            {
                MessageBox.Show("오프라인 모드에서의 사용 회수가 초과되었습니다2.\r\n\r\n온라인 연결을 하시고 사용하시면 오프라인 사용 회수 10 회가 재충전됩니다."
                   , "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                File.Delete(ls_Path1 + "\\rgwz.dll");
                return false;
            }
            DateTime dt_lastDirCreate = File.GetCreationTime(ls_Path1);
            string ls_dt_lastDirCreate = dt_lastDirCreate.ToShortDateString() + " " + dt_lastDirCreate.ToShortTimeString() ;
            // Fails when the counter file's creation text sorts before the creation text of the
            // application folder.
            if (String.Compare(ls_dt_lastFileCreate, ls_dt_lastDirCreate)<0)
            {
                MessageBox.Show("오프라인 모드에서의 사용 회수가 초과되었습니다3.\r\n\r\n온라인 연결을 하시고 사용하시면 오프라인 사용 회수 10 회가 재충전됩니다."
                  , "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                File.Delete(ls_Path1 + "\\rgwz.dll");
                return false;
            }








            System.IO.FileStream _fs = new System.IO.FileStream((ls_Path1 + "\\rgwz.dll"),
                                                                System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.StreamReader _sr = new System.IO.StreamReader(_fs);
            string ls_txt = _sr.ReadLine();
            _sr.Close();
            _fs.Close();
            // li_cnt1 is the new remaining count and li_cnt is the value read back from the file.
            // Convert.ToInt32 throws if the file's first line is not a number.
            int li_cnt1 = Convert.ToInt32(ls_txt) - 1;
            int li_cnt = li_cnt1 + 1;
            // The decremented value is written to both stores before the checks below run, so a
            // call that then fails still uses up a count before the file is deleted.
            System.IO.FileStream fs = new System.IO.FileStream((ls_Path1 + "\\rgwz.dll"),
                                                                System.IO.FileMode.Create, System.IO.FileAccess.Write);
            System.IO.StreamWriter wr = new System.IO.StreamWriter(fs);
            wr.WriteLine(li_cnt1.ToString());
            wr.Close();
            fs.Close();
            sub.SetValue("", "_" + li_cnt1.ToString());



            // ls_idx was read before the registry was rewritten, so this compares the old file
            // value with the old registry value. A mismatch between the two stores fails here.
            if (li_cnt != Convert.ToInt32 (ls_idx.Replace ("_",""))  )
            {
                MessageBox.Show("오프라인 모드에서의 사용 회수가 초과되었습니다4.\r\n\r\n온라인 연결을 하시고 사용하시면 오프라인 사용 회수 10 회가 재충전됩니다."
                            , "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                File.Delete(ls_Path1 + "\\rgwz.dll");
                return false;
            }
            if (li_cnt1 <= 0)
            {
                MessageBox.Show("오프라인 모드에서의 사용 회수가 초과되었습니다5.\r\n\r\n온라인 연결을 하시고 사용하시면 오프라인 사용 회수 10 회가 재충전됩니다."
                            , "알림", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                File.Delete(ls_Path1 + "\\rgwz.dll");
                return false;
            }
            // On success the user is told how many offline starts remain, which is li_cnt1.
            MessageBox.Show("오프라인 모드로 사용중입니다\r\n\r\n앞으로 " + li_cnt1.ToString() + " 회 오프라인 모드에서 사용할 수 있습니다.\r\n\r\n온라인 로그인을 하면 오프라인 모드 로그인 회수 10 회가 충전됩니다."
                            , "알림");
            return true;
         }
        /// <summary>
        /// Returns "&lt;login reply&gt;|&lt;version reply&gt;". The version part stays
        /// "internetOrServerCheck" if the first request fails, and the login part is empty if the
        /// second request fails or returns nothing.
        /// </summary>
        private static string requestVersion()
        {
            WebResponse response = null;
            string s_url14355255hty = "http://www.update-server.example/zalvenixVersion.html";
            string result = "internetOrServerCheck";

            char[] deliminators = { '?', '=', '&' };

            byte[] byStream = null;
            int li_pos1 = 0;
            int i;
            string ls_result;
            // The first request sends an empty POST to the version page. A failed request leaves
            // result at its default text, and the method goes on to the login check.
            for (int i2 = 0; i2 < 1; i2++)
            {
                try
                {
                    System.Net.WebRequest request = System.Net.WebRequest.Create(s_url14355255hty);
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    System.Text.StringBuilder postData = new System.Text.StringBuilder();
                    request.ContentLength = 0;
                    response = request.GetResponse();
                    System.IO.Stream objStream = response.GetResponseStream();
                    System.Text.Encoding objEncoding = System.Text.Encoding.Default;
                    System.IO.StreamReader objStreamReader = new System.IO.StreamReader(objStream, objEncoding);
                    char[] cBuffer = new char[256];
                    int iSize = objStreamReader.Read(cBuffer, 0, 256);
                    // Each read replaces result rather than appending to it, so only the last
                    // chunk of up to 256 characters is kept.
                    while (iSize > 0)
                    {
                        result = new String(cBuffer, 0, iSize);
                        iSize = objStreamReader.Read(cBuffer, 0, 256);
                    }
                    i2 = 99;

                }
                catch (System.Exception e)
                {
                    if (i2 == 3) { return "internetOrServerCheck"; }
                }
            }
            response = null;


            s_url14355255hty = "http://www.update-server.example/zalvenixLoginChk2.php";
            byStream = null;
            li_pos1 = 0;
            string ls_string = "";
            string ls_userid = "";
            OleDbConnection oleDbConnection1;
            oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            string ls_Path1 = Application.StartupPath;
            // The user id is read from the local database, keyed on noteid =
            // FormZalveNixMain.is_password. A missing row makes ExecuteScalar return null,
            // ToString then throws, and the id becomes "notRegister".
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            if (oleDbConnection1.State == ConnectionState.Closed)
            { oleDbConnection1.Open(); }
            ls_string = " select ";
            ls_string = ls_string + "		userID ";
            ls_string = ls_string + "	from ";
            ls_string = ls_string + "		zalveNixInformation ";
            ls_string = ls_string + "	where ";
            ls_string = ls_string + "		noteid = ?";
            OleDbCommand oleCommand1 = new OleDbCommand(ls_string, oleDbConnection1);
            oleCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
            try { ls_userid = oleCommand1.ExecuteScalar().ToString(); }
            catch (Exception ex3) { ls_userid = "notRegister"; }
            oleCommand1.Dispose();
            oleDbConnection1.Close();
            string ls_data = "userID=" + ls_userid;


            


            ls_string = "";
            try
            {
                System.Net.WebRequest request = System.Net.WebRequest.Create(s_url14355255hty);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                System.Text.StringBuilder postData = new System.Text.StringBuilder();
                // The loop rebuilds ls_data piece by piece around '?', '=' and '&', appending each
                // delimiter again, so the body sent equals ls_data. For example, "userID=abc"
                // yields "userID", then "=", then "abc".
                if (ls_data != null)
                {
                    int li_start = 0;
                    while (li_start < ls_data.Length)
                    {
                        int li_pos = ls_data.IndexOfAny(deliminators, li_start);
                        if (li_pos == -1)
                        {
                            postData.Append(ls_data.Substring(li_start, ls_data.Length - li_start));
                            break;
                        }
                        else
                        {
                            postData.Append(ls_data.Substring(li_start, li_pos - li_start));
                            postData.Append(ls_data.Substring(li_pos, 1));
                        }
                        li_start = li_pos + 1;



                    }
                    // The body is encoded with the system default code page, and ContentLength
                    // must be set from the byte count before the request stream is opened.
                    byStream = System.Text.Encoding.Default.GetBytes(postData.ToString());
                    request.ContentLength = byStream.Length;
                    System.IO.Stream newStream = request.GetRequestStream();
                    newStream.Write(byStream, 0, byStream.Length);
                    newStream.Close();

                }
                else
                {
                    request.ContentLength = 0;
                }

                response = request.GetResponse();
                System.IO.Stream objStream = response.GetResponseStream();
                System.Text.Encoding objEncoding = System.Text.Encoding.Default;
                System.IO.StreamReader objStreamReader = new System.IO.StreamReader(objStream, objEncoding);
                 char[] cBuffer2 = new char[256];
                 int iSize2 = objStreamReader.Read(cBuffer2, 0, 256);
                 // Only the first chunk of the reply, up to 256 characters, is used, trimmed,
                 // because the loop breaks after one pass.
                 while (iSize2 > 0)
                 {
                     ls_result = new String(cBuffer2, 0, iSize2);
                     ls_string = ls_result.Trim() ;
                     break;
                 }
            }
            catch (System.Exception ex)
            {
            }
            finally
            {
                // Closes only the login response. The version response object was dropped without
                // being closed.
                if (response != null) response.Close();
            }
            return ls_string + "|" + result;
        }
        /// <summary>
        /// The year combo maps index 0 to 2005. For 2012 with the first month entry chosen, a
        /// notice about that year's changed accounts is shown first, and then the grid is reloaded
        /// in every case.
        /// </summary>
        private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int li_year = comboBoxYear.SelectedIndex + 2005;
            if( li_year==2012 && comboBoxMonth.SelectedIndex==0 )
            {
                MessageBox.Show("2012 년 회계의 경우 변동된 계정들로 인해 현금 출납부 전체월 출력시 바뀐 계정을 기준으로 출력됩니다.\r\n\r\n"
                              + "전체로 출력시에는 1~2 월 자료 중에서 세출의 136, 137 번 계정의 경우 삭제된 계정으로 출력될 수 있습니다." 
                              , FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            readDw();

        }
      
        /// <summary>
        /// Runs two lookups on the shared connection whose results are discarded, then allows
        /// adding a cash entry only when FormZalveNixMain.is_versionType is exactly "Register". Any
        /// other value shows a trial-limit message that includes the support phone number.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e )
        {
            string ls_string = "";
            if (oleDbConnection1.State == ConnectionState.Closed)
            { oleDbConnection1.Open(); }
            ls_string = " select count(*) from noteData" + FormZalveNixMain.is_postfix + " ";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_string, oleDbConnection1);
            try
            {
                int li_ret = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
            }
            catch (System.Exception e3)
            {
                string ls_dsfdfsdf = e3.Message;
            }
            oleDbCommand1.Dispose();

            ls_string = " select lastUsed from zalveNixInformation ";
            ls_string = ls_string + "	where ";
            ls_string = ls_string + "		noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_string, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
            try
            {
                string ls_ddLastUsed = oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (System.Exception e4)
            {
            }
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            if (FormZalveNixMain.is_versionType != "Register")
            {
                MessageBox.Show("" + FormZalveNixMain.is_ezTitle + " 체험판에서는 현금 출납부 작성은 제한됩니다.\r\n\r\n정품 구입은 고객센터로 (전화:"
                    + FormZalveNixMain.is_ezTel + ") 문의주십시오.", FormZalveNixMain.is_ezTitle
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {

                // The add form is opened modeless with this form as its owner, so it stays on top
                // of this form while the form remains usable.
                FormAddCash formAddCash;
                formAddCash = new FormAddCash();
                formAddCash.Owner = this;
                formAddCash.Show();
            }
        }
        public void readDw()
        {
            readDwMain(false);
        }
        /// <summary>
        /// Computes the opening balance for ai_year from all matching rows up to the end of the
        /// previous year. Four SUM queries over noteData plus the is_postfix suffix, filtered to
        /// noteid = is_password, add dataType '1'/minus 'N', subtract '1'/'Y', subtract '2'/'N' and
        /// add '2'/'Y'. For example, sums of 500, 50, 200 and 20 give 500 - 50 - 200 + 20 = 270.
        /// </summary>
        public int getStartMoney(int ai_year)
        {
            string ls_string = "";
            int li_year = comboBoxYear.SelectedIndex + 2005;
            long li_money = 0;
            if (oleDbConnection1.State == ConnectionState.Closed)
            { oleDbConnection1.Open(); }
            string ls_ym = "";
            int ai_year1 = ai_year - 1;
            int li_month = comboBoxMonth.SelectedIndex;
            if (comboBoxMonth.SelectedIndex != 0)
            { ls_ym = (ai_year1).ToString() + "00"; }
            // The cutoff is the previous year followed by "99". For ai_year 2013 it is "201299",
            // which keeps text such as "201212" and excludes "201301", because the concatenated
            // year and month are compared as strings.
            ls_ym = (ai_year1).ToString() + "99";
            li_money = 0;
            ls_string = " select ";
            ls_string = ls_string + "		sum (noteMoney) ";
            ls_string = ls_string + "	from ";
            ls_string = ls_string + "		noteData" + FormZalveNixMain.is_postfix + " ";
            ls_string = ls_string + "	where ";
            ls_string = ls_string + "		noteDateYear + noteDateMonth <= '" + ls_ym + "' ";
            ls_string = ls_string + "		and dataType = '1' ";
            ls_string = ls_string + "		and minus = 'N' ";
            ls_string = ls_string + "		and noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_string, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
            // When no row matches, SUM yields DBNull, Convert.ToInt64 throws, and the catch makes
            // that group count as zero. The other three queries behave the same way.
            try { li_money += Convert.ToInt64(oleDbCommand1.ExecuteScalar()); }
            catch (System.Exception e3) { string ls_dsfdfsdf = e3.Message; }
            oleDbCommand1.Dispose();
            ls_string = " select ";
            ls_string = ls_string + "		sum (noteMoney) ";
            ls_string = ls_string + "	from ";
            ls_string = ls_string + "		noteData" + FormZalveNixMain.is_postfix + " ";
            ls_string = ls_string + "	where ";
            ls_string = ls_string + "		noteDateYear + noteDateMonth <= '" + ls_ym + "' ";
            ls_string = ls_string + "		and dataType = '1' ";
            ls_string = ls_string + "		and minus = 'Y' ";
            ls_string = ls_string + "		and noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_string, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
            try { li_money -= Convert.ToInt64(oleDbCommand1.ExecuteScalar()); }
            catch (System.Exception e3) { string ls_dsfdfsdf = e3.Message; }
            oleDbCommand1.Dispose();
            ls_string = " select ";
            ls_string = ls_string + "		sum (noteMoney) ";
            ls_string = ls_string + "	from ";
            ls_string = ls_string + "		noteData" + FormZalveNixMain.is_postfix + " ";
            ls_string = ls_string + "	where ";
            ls_string = ls_string + "		noteDateYear + noteDateMonth <= '" + ls_ym + "' ";
            ls_string = ls_string + "		and dataType = '2' ";
            ls_string = ls_string + "		and minus = 'N' ";
            ls_string = ls_string + "		and noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_string, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
            try { li_money -= Convert.ToInt64(oleDbCommand1.ExecuteScalar()); }
            catch (System.Exception e3) { string ls_dsfdfsdf = e3.Message; }
            oleDbCommand1.Dispose();
            ls_string = " select ";
            ls_string = ls_string + "		sum (noteMoney) ";
            ls_string = ls_string + "	from ";
            ls_string = ls_string + "		noteData" + FormZalveNixMain.is_postfix + " ";
            ls_string = ls_string + "	where ";
            ls_string = ls_string + "		noteDateYear + noteDateMonth <= '" + ls_ym + "' ";
            ls_string = ls_string + "		and dataType = '2' ";
            ls_string = ls_string + "		and minus = 'Y' ";
            ls_string = ls_string + "		and noteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_string, oleDbConnection1);
            oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
            try { li_money += Convert.ToInt64(oleDbCommand1.ExecuteScalar()); }
            catch (System.Exception e3) { string ls_dsfdfsdf = e3.Message; }
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
            // The total is accumulated as a long but returned as an int, and Convert.ToInt32
            // throws OverflowException if it falls outside the int range.
            return Convert.ToInt32(li_money);
        }
    }


}
