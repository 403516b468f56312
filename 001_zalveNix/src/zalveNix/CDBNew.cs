/*
 * Implements IDataBaseLoc over the local [User] table. It formats INSERT, UPDATE and DELETE
 * statements and passes them to CDB.HandleDB, or passes SELECT statements to CDB.HandleDBSelect.
 * Every write stamps uid with CState.userShare.myUid and targets rows by [guid]. Text is escaped
 * with CDB.Esc or the same quote doubling inline, and dates go through TimeCov.ToDateTimeStr
 * inside Jet #...# delimiters. The state column is set to 0 by Recover, 1 by DoneList and 2 by the
 * soft Delete. In the update methods, an update_timeNet equal to CState.dateNull means the stored
 * update_timeNet is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using System.Windows;

namespace ZalveNix
{
    class CDBNew : IDataBaseLoc
    {
        /// <summary>
        /// Writes client_update_time into both create_time and update_time, because the {5} slot
        /// appears twice, and stores the current user's uid. content is escaped with an inline
        /// Replace, so a null content throws here before HandleDB is reached.
        /// </summary>
        public bool Create(UserItem item)
        {
            string ct = TimeCov.ToDateTimeStr(item.client_update_time);

            string str = "insert into [User] " +
                           string.Format("(uid,[guid],list_iduid,list_id,content,create_time,update_time,update_timeNet,state) values ({0},'{1}','{2}','{3}','{4}',#{5}#,#{5}#,#{6}#,{7})",
                                         CState.userShare.myUid, CDB.Esc(item.guid), CDB.Esc(item.listiduid), CDB.Esc(item.list_id), item.content.Replace("'", "''"), ct, TimeCov.ToDateTimeStr(item.update_timeNet), item.state);

            return CDB.HandleDB(str);
        }
        /// <summary>
        /// Builds the same insert as the UserItem overload from separate values: timestamp fills
        /// create_time and update_time, and timestampNet fills update_timeNet.
        /// </summary>
        public bool Create(string guid, string list_iduid, string list_id, string content, DateTime timestamp, DateTime timestampNet, int state)
        {
            string ct = TimeCov.ToDateTimeStr(timestamp);

            string str = "insert into [User] " +
                           string.Format("(uid,[guid],list_iduid,list_id,content,create_time,update_time,update_timeNet,state) values ({0},'{1}','{2}','{3}','{4}',#{5}#,#{5}#,#{6}#,{7})",
                                         CState.userShare.myUid, CDB.Esc(guid), CDB.Esc(list_iduid), CDB.Esc(list_id), content.Replace("'", "''"), ct, TimeCov.ToDateTimeStr(timestampNet), state);

            return CDB.HandleDB(str);
        }
        /// <summary>
        /// With isDelLoc set, the row is removed outright. Otherwise the row is kept but marked
        /// state=2, with update_time set to client_update_time, so time-based queries such as
        /// CDB.GetListAll still return it. The two update forms differ only in whether
        /// update_timeNet is written.
        /// </summary>
        public bool Delete(UserItem item, bool isDelLoc)
        {
            string ct = TimeCov.ToDateTimeStr(item.client_update_time);

            string str = "";
            if (isDelLoc)
            {
                str = string.Format("delete * from [User] where [guid]='{0}'", CDB.Esc(item.guid));

            }
            else
            {
                if (item.update_timeNet == CState.dateNull)
                    str = "update [User] set " +
                     string.Format("uid={0},update_time=#{1}# ,state=2,list_iduid='{4}' where [guid]='{3}'", CState.userShare.myUid,
                                                                                                         ct, TimeCov.ToDateTimeStr(item.update_timeNet),
                                                                                                         CDB.Esc(item.guid), CDB.Esc(item.listiduid));
                else
                    str = "update [User] set " +
                 string.Format("uid={0},update_time=#{1}# ,state=2,update_timeNet=#{2}#,list_iduid='{4}'  where [guid]='{3}'", CState.userShare.myUid,
                                                                                                     ct, TimeCov.ToDateTimeStr(item.update_timeNet),
                                                                                                     CDB.Esc(item.guid), CDB.Esc(item.listiduid));

            }

            return CDB.HandleDB(str);
        }
        /// <summary>
        /// Marks the guid's row state=1 and refreshes update_time and list_iduid. As in Delete,
        /// update_timeNet is written only when it is not CState.dateNull.
        /// </summary>
        public bool DoneList(UserItem item)
        {

            string ct = TimeCov.ToDateTimeStr(item.client_update_time);
            string str = "";
            if (item.update_timeNet == CState.dateNull)
                str = "update [User] set " +
                        string.Format("uid={0},update_time=#{1}# ,state=1,list_iduid='{4}' where [guid]='{3}'", CState.userShare.myUid,
                                                                                                            ct, TimeCov.ToDateTimeStr(item.update_timeNet),
                                                                                                            CDB.Esc(item.guid), CDB.Esc(item.listiduid));
            else
                str = "update [User] set " +
                   string.Format("uid={0},update_time=#{1}# ,update_timeNet=#{2}# ,state=1 ,list_iduid='{4}' where [guid]='{3}'", CState.userShare.myUid,
                                                                                                       ct, TimeCov.ToDateTimeStr(item.update_timeNet),
                                                                                                       CDB.Esc(item.guid), CDB.Esc(item.listiduid));


            return CDB.HandleDB(str);
        }
        /// <summary>
        /// Collects the distinct list_id values of rows with create_time at or after start_time and
        /// update_time at or before end_time. It applies the same 0–2 state filter as
        /// CDB.GetListAll. Each value is both key and value, so the dictionary works as a set. A
        /// failed query yields an empty dictionary, since HandleDBSelect returns an empty table.
        /// </summary>
        public bool GetListCount(DateTime start_time, DateTime end_time, int state, out Dictionary<string, string> dicList)
        {

            StringBuilder sb = new StringBuilder();
            sb.Append("select * from [User] where ");
            sb.Append(string.Format("create_time>=#{0}# and update_time<=#{1}#", TimeCov.ToDateTimeStr(start_time), TimeCov.ToDateTimeStr(end_time)));
            if (state >= 0 && state <= 2)
                sb.Append(" and state=" + state);

            DataTable dt = CDB.HandleDBSelect(sb.ToString());

            dicList = new Dictionary<string, string>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string list_id = dt.Rows[i]["list_id"].ToString();
                if (!dicList.ContainsKey(list_id))
                {
                    dicList.Add(list_id, list_id);
                }
            }
            return true;
        }
        /// <summary>
        /// Looks the row up by guid alone and returns false, with contentRet null, when none
        /// matches. The returned CListOne takes guid, list_iduid and list_id from the arguments and
        /// its other fields from the first matching row. Columns are indexed directly, so a column
        /// missing from [User] makes the call throw.
        /// </summary>
        public bool GetListOne(string guid, string list_iduid, string list_id, out CListOne contentRet)
        {
            contentRet = null;
            StringBuilder sb = new StringBuilder();
            sb.Append("select * from [User] where ");
            sb.Append(" [guid]='" + CDB.Esc(guid) + "'");
            DataTable dt = CDB.HandleDBSelect(sb.ToString());
            if (dt.Rows.Count > 0)
            {
                string content = dt.Rows[0]["content"].ToString();
                int state;
                int.TryParse(dt.Rows[0]["state"].ToString(), out state);
                long uid;
                long.TryParse(dt.Rows[0]["uid"].ToString(), out uid);
                DateTime creatTime;
                DateTime updatetime;
                DateTime client_time;
                string list_iduidTem = dt.Rows[0]["list_iduid"].ToString();
                string list_idTem = dt.Rows[0]["list_id"].ToString();
                DateTime.TryParse(dt.Rows[0]["create_time"].ToString(), out creatTime);
                DateTime.TryParse(dt.Rows[0]["update_time"].ToString(), out updatetime);
                DateTime.TryParse(dt.Rows[0]["client_time"].ToString(), out client_time);
                contentRet = new CListOne(guid, list_iduid, list_id, content, state, creatTime, updatetime, client_time);
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Rewrites content, list_iduid and update_time for the guid, leaving state and create_time
        /// unchanged. update_timeNet is written only when it is not CState.dateNull.
        /// </summary>
        public bool Modify(UserItem item)
        {
            string ct = TimeCov.ToDateTimeStr(item.client_update_time);
            string str = "";
            if (item.update_timeNet == CState.dateNull)
                str = "update [User] set " +
                 string.Format("uid={0},update_time=#{1}#,content='{3}', list_iduid='{5}' where [guid]='{4}'",
                 CState.userShare.myUid, ct, TimeCov.ToDateTimeStr(item.update_timeNet), item.content.Replace("'", "''"),
                 CDB.Esc(item.guid), CDB.Esc(item.listiduid));
            else
                str = "update [User] set " +
               string.Format("uid={0},update_time=#{1}#,update_timeNet=#{2}# ,content='{3}', list_iduid='{5}' where [guid]='{4}'",
               CState.userShare.myUid, ct, TimeCov.ToDateTimeStr(item.update_timeNet), item.content.Replace("'", "''"),
               CDB.Esc(item.guid), CDB.Esc(item.listiduid));


            return CDB.HandleDB(str);
        }
        /// <summary>
        /// Works like Modify but takes separate values and also overwrites state. The check against
        /// CState.dateNull applies to timestampNet.
        /// </summary>
        public bool ModifyNew(string guid, string list_iduid, string list_id, string content, DateTime timestamp, DateTime timestampNet, int state)
        {
            string ct = TimeCov.ToDateTimeStr(timestamp);
            string str = "";
            if (timestampNet == CState.dateNull)
                str = "update [User] set " +
                 string.Format("uid={0},update_time=#{1}#,content='{3}' ,state={4},  list_iduid='{6}' where [guid]='{5}'",
                 CState.userShare.myUid, ct, TimeCov.ToDateTimeStr(timestampNet), content.Replace("'", "''"), state,
                 CDB.Esc(guid), CDB.Esc(list_iduid));
            else
                str = "update [User] set " +
               string.Format("uid={0},update_time=#{1}#,update_timeNet=#{2}# ,content='{3}' ,state={4}  ,list_iduid='{6}' where [guid]='{5}'",
               CState.userShare.myUid, ct, TimeCov.ToDateTimeStr(timestampNet), content.Replace("'", "''"), state,
               CDB.Esc(guid), CDB.Esc(list_iduid));

            return CDB.HandleDB(str);
        }

        /// <summary>
        /// Resets state to 0 and writes item.create_time back to create_time. When update_timeNet
        /// is CState.dateNull, it sets update_time from client_update_time; otherwise it writes
        /// update_timeNet and leaves update_time as stored.
        /// </summary>
        public bool Recover(UserItem item)
        {
            string ct = TimeCov.ToDateTimeStr(item.client_update_time);

            string str = "";
            if (item.update_timeNet == CState.dateNull)
                str = "update [User] set " +
                 string.Format("uid={0},create_time=#{5}# ,update_time=#{1}# ,state=0,  list_iduid='{4}' where [guid]='{3}'", CState.userShare.myUid,
                                                                                                              ct, TimeCov.ToDateTimeStr(item.update_timeNet),
                                                                                                              CDB.Esc(item.guid), CDB.Esc(item.listiduid), TimeCov.ToDateTimeStr(item.create_time));
            else
                str = "update [User] set " +
             string.Format("uid={0},create_time=#{5}# ,update_timeNet=#{2}#,state=0,  list_iduid='{4}' where [guid]='{3}'", CState.userShare.myUid,
                                                                                                 ct, TimeCov.ToDateTimeStr(item.update_timeNet),
                                                                                                 CDB.Esc(item.guid), CDB.Esc(item.listiduid), TimeCov.ToDateTimeStr(item.create_time));

            return CDB.HandleDB(str);
        }
    }
}
