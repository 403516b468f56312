/*
 * Provides static helpers for a local Access database over OLE DB. PathDB builds a Jet 4.0
 * connection string, writing the embedded DB resource to disk first if the .mdb file is missing.
 * The query methods build SQL text by string formatting, with Esc doubling single quotes in text
 * values. They pass that text to HandleDBSelect, which fills a DataTable and returns an empty one
 * on error, or to HandleDB, which runs a non-query and returns true when at least one row changed.
 * GetListFromDB turns [User] rows into UserItem objects keyed by guid, and GetUserInfoLocal and
 * SetUserInfo read and write the saved login in [TUserInfo] through the shared CState.userShare
 * object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZalveNix
{
    class CDB
    {
        /// <summary>
        /// Returns 0 for any argument; UserItem and DateTime here are this method's own type
        /// parameters and hide the types of the same names inside it.
        /// </summary>
        public static int Get<UserItem, DateTime>(UserItem u)
        {
            return 0;
        }
        static string pathDB = "";
        public static string PathDB
        {
            // Runs on every access, and HandleDB and HandleDBSelect read it for every statement.
            // If DB.mdb is deleted while the program runs, a fresh copy of the resource is written
            // before the next query.
            get
            {
                string path = "";
                path = Path.Combine(CMethod.GetDocumentPath(), "DB.mdb");
                // frmMain.isTest switches the file location from CMethod.GetDocumentPath() to the
                // current working directory.
                if (frmMain.isTest)
                    path = Path.Combine(Environment.CurrentDirectory, "DB.mdb");

                if (!File.Exists(path))
                {
                    // The embedded Properties.Resources.DB bytes become the initial database; an
                    // existing file is never overwritten.
                    File.WriteAllBytes(path, Properties.Resources.DB);
                }

                string str = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source =" + path + ";Jet OLEDB:Database Password =YOUR_DB_PASSWORD";
                return str;
            }
        }

        /// <summary>
        /// doubles single quotes so the value can stand in a string literal
        /// </summary>
        public static string Esc(string s)
        {
            // Returns null for null input; for example O'Brien becomes O''Brien, which Jet reads
            // back as O'Brien inside '...'. Callers still add the surrounding quotes themselves.
            return s == null ? null : s.Replace("'", "''");
        }

        /// <summary>
        /// Selects [User] rows whose update_time lies strictly between the two bounds, written as
        /// Jet #...# date literals. A state of 0, 1 or 2 adds a state filter; any other value, such
        /// as -1, returns rows of every state.
        /// </summary>
        public static Dictionary<string, UserItem> GetListAll(DateTime start_time, DateTime end_time, int state)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("select * from [User] where update_time > #{0:yyyy-MM-dd HH:mm:ss}# and update_time<  #{1:yyyy-MM-dd HH:mm:ss}#", start_time, end_time));
            if (state >= 0 && state <= 2)
                sb.Append(" and state =" + state);

            Dictionary<string, UserItem> dic = GetListFromDB(sb.ToString());
            return dic;
        }
        /// <summary>
        /// Uses the same state rule over the whole table. The ESort value appends one ORDER BY
        /// clause, and a value not handled by the switch leaves the order to the database. The
        /// result is a Dictionary keyed by guid, whose enumeration order is not guaranteed to match
        /// the SQL order.
        /// </summary>
        public static Dictionary<string, UserItem> GetListAll(int state, ESort asc)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("select * from [User] "));
            if (state >= 0 && state <= 2)
                sb.Append(" where state =" + state);
            switch (asc)
            {
                case ESort.CreateTimeAsc:
                    sb.Append(" order by create_time asc");
                    break;
                case ESort.CreateTimeDesc:
                    sb.Append(" order by create_time desc");
                    break;
                case ESort.UpdateTimeDesc:
                    sb.Append(" order by update_time desc");
                    break;
                case ESort.UpdateTimeAsc:
                    sb.Append(" order by update_time asc");
                    break;
            }
            Dictionary<string, UserItem> dic = GetListFromDB(sb.ToString());
            return dic;
        }
        public static Dictionary<string, UserItem> GetListUpdate()
        {
            // Compares isupdate with the Jet Boolean literal False.
            string str = string.Format("select * from [User] where  isupdate=False");
            Dictionary<string, UserItem> dic = GetListFromDB(str);
            return dic;
        }
        /// <summary>
        /// select * from [User]  return dictionary    key -> guid    val-> UserItem
        /// </summary>
        private static Dictionary<string, UserItem> GetListFromDB(string str)
        {
            // A failed query comes back from HandleDBSelect as an empty table, so this method
            // returns an empty dictionary instead of throwing.
            DataTable dt = HandleDBSelect(str);
            Dictionary<string, UserItem> dic = new Dictionary<string, UserItem>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow r = dt.Rows[i];
                if (r != null)
                {
                    long uid;
                    // uid is indexed directly rather than through GetTableCol, so the [User] table
                    // must have a uid column. A null or unparsable value becomes 0.
                    long.TryParse(r["uid"].ToString(), out uid);
                    string guid = GetTableCol(r, "guid");
                    string listiduid = GetTableCol(r, "list_iduid");
                    string list_id = GetTableCol(r, "list_id");
                    string con = GetTableCol(r, "content");
                    // Missing columns read as empty strings, so TryParse leaves these dates at
                    // DateTime.MinValue and state at 0.
                    DateTime create_time; DateTime.TryParse(GetTableCol(r, "create_time"), out create_time);
                    DateTime update_time; DateTime.TryParse(GetTableCol(r, "update_time"), out update_time);
                    DateTime update_timeNet; DateTime.TryParse(GetTableCol(r, "update_timeNet"), out update_timeNet);

                    int state; int.TryParse(GetTableCol(r, "state"), out state);
                    UserItem item = new UserItem(create_time, update_time, con, uid, guid, listiduid, list_id, update_timeNet, state);

                    // When rows share a guid, the item with the later client_update_time wins.
                    // With equal times the first row seen is kept.
                    if (!dic.ContainsKey(guid))
                        dic.Add(guid, item);
                    else
                    {
                        if (dic[guid].client_update_time < item.client_update_time)
                            dic[guid] = item;
                    }
                }
            }
            return dic;
        }
        /// <summary>
        /// connection db access  return true or false
        /// </summary>
        public static bool HandleDB(string str)
        {
            OleDbConnection oconn = new OleDbConnection(PathDB);
            OleDbCommand command = new OleDbCommand(str, oconn);
            try
            {
                oconn.Open();
                int ret = command.ExecuteNonQuery();
                return ret > 0;
            }
            catch (Exception ex)
            {
                // Exceptions are logged to db.txt and swallowed. They are also shown in a message
                // box when CState.IsAttached is set.
                if (CState.IsAttached)
                    MessageBox.Show(ex.Message);
                WriteLog.Write("db.txt", "str", ex);
                return false;
            }
            finally
            {
                // Runs after both the success and the failure path, so the connection is closed
                // either way.
                oconn.Close();
            }
        }
        public static DataTable HandleDBSelect(string str)
        {
            try
            {
                OleDbConnection oconn = new OleDbConnection(PathDB);
                OleDbDataAdapter da = new OleDbDataAdapter(str, oconn);
                DataTable dt = new DataTable();
                // Fill opens and closes the closed connection itself, so no explicit Open is
                // needed here.
                da.Fill(dt);
                return dt;
            }
            catch (Exception ex)
            {
                WriteLog.Write("database.txt", "select from DB", ex);
                // The empty table has no columns and no rows, and callers treat it the same as
                // zero results.
                return new DataTable();
            }
        }

        public static bool GetUserInfoLocal()
        {
            // Cleared first, so a false return always leaves the shared user disabled.
            CState.userShare.enabled = false;
            // Only the most recent enabled row is examined, because the query orders by
            // lastLoginTime descending and row 0 is used.
            string str = "select * from [TUserInfo] where enable=True order by lastLoginTime desc";
            DataTable dt = HandleDBSelect(str);
            if (dt.Rows.Count > 0)//有保存登录信息
            {
                string last_LoginTimeStr = CDB.GetTableCol(dt, 0, "lastLoginTime");
                DateTime last_LoginTime; bool isConv = DateTime.TryParse(last_LoginTimeStr, out last_LoginTime);
                if (isConv)
                {
                    // Days counts whole days, so 6 days 23 hours gives 6 and passes, while exactly
                    // 7 days fails. A lastLoginTime that cannot be parsed also returns false.
                    if ((DateTime.Now - last_LoginTime).Days < 7)
                    {
                        CState.userShare.enabled = true;
                        CState.userShare.nickname = CDB.GetTableCol(dt, 0, "nickname");
                        CState.userShare.openid = CDB.GetTableCol(dt, 0, "openid");
                        CState.userShare.unionid = CDB.GetTableCol(dt, 0, "unionid");
                        long uidTemp; long.TryParse(CDB.GetTableCol(dt, 0, "uid"), out uidTemp);
                        CState.userShare.myUid = uidTemp;
                        CState.userShare.city = CDB.GetTableCol(dt, 0, "city");
                        CState.userShare.province = CDB.GetTableCol(dt, 0, "province");
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the cell as text, or an empty string when the column is absent. A DBNull cell
        /// also yields an empty string through ToString. rowIndex must be within dt.Rows.
        /// </summary>
        static string GetTableCol(DataTable dt, int rowIndex, string colText)
        {
            if (dt.Columns.Contains(colText))
                return dt.Rows[rowIndex][colText].ToString();
            else
                return "";
        }
        /// <summary>
        /// return string.Empty  or  value
        /// </summary>
        static string GetTableCol(DataRow r, string colText)
        {
            if (r.Table.Columns.Contains(colText))
                return r[colText].ToString();
            else
                return "";
        }
        /// <summary>
        /// Each value is stored already written as a Jet literal: text in quotes and escaped, dates
        /// in #...#, and the Boolean as True. The method then upserts by unionid and returns
        /// HandleDB's result.
        /// </summary>
        public static bool SetUserInfo(UserOpenShare userShare)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("nickname", "'" + Esc(userShare.nickname) + "'");
            dic.Add("uid", userShare.myUid.ToString());
            dic.Add("openid", "'" + Esc(userShare.openid) + "'");
            dic.Add("unionid", "'" + Esc(userShare.unionid) + "'");
            dic.Add("createTime", "#" + TimeCov.ToDateTimeStr(DateTime.Now) + "#");
            dic.Add("lastLoginTime", "#" + TimeCov.ToDateTimeStr(DateTime.Now) + "#");
            dic.Add("enable", "True");
            string str1 = string.Format("select * from [TUserInfo] where unionid='{0}'", Esc(userShare.unionid));

            DataTable dt = HandleDBSelect(str1);
            if (dt.Rows.Count > 0)
            {
                // Removing createTime from an existing row's update keeps that row's original
                // creation time; only lastLoginTime is refreshed.
                dic.Remove("createTime");//日期类型添加 符号 #····#;字符 '  '
                StringBuilder sb = new StringBuilder();
                foreach (var item in dic)
                {
                    sb.AppendFormat("{0}={1},", item.Key, item.Value);
                }
                // Strips the trailing comma left by the loop. Six pairs remain, so the builder is
                // never empty here.
                sb.Remove(sb.Length - 1, 1);
                string str2 = string.Format("update [TUserInfo] set {0} where unionid='{1}'", sb.ToString(), Esc(userShare.unionid));
                return HandleDB(str2);
            }
            else
            {
                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();
                foreach (var item in dic)
                {
                    sb1.AppendFormat("{0},", item.Key);
                    sb2.AppendFormat("{0},", item.Value);
                }
                // Strips the trailing commas from both the column list and the value list, which
                // stay in the same order because both come from one pass over dic.
                sb1.Remove(sb1.Length - 1, 1);
                sb2.Remove(sb2.Length - 1, 1);

                string str2 = string.Format("insert into [TUserInfo]({0}) values({1})", sb1.ToString(), sb2.ToString());
                return HandleDB(str2);
            }
        }

    }
}
