/*
 * Client for a remote notes service: each list operation builds a query URL under UrlService,
 * sends it as a POST through HttpPost and reads a JSON reply in which err_code 0 means success.
 * Login must run first. It stores the server's uid in CState.userShare.myUid, and isValid refuses
 * every list call until that uid is non-zero and the shared user is enabled. Create and Modify
 * with a state argument chain several requests, and in debug mode each upload adds a query_list
 * read to log the server's times. A failed request comes back as an empty reply, which each parser
 * turns into false or a null result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using System.IO;
using System.Xml.Linq;

namespace ZalveNix
{
    class CDBNet : IDataBase
    {
        /// <summary>
        /// Base address for every request: the ZALVENIX_NOTES_URL environment variable when set,
        /// else a built-in address. Paths such as /log are appended after a slash, so the value
        /// should carry no trailing slash.
        /// </summary>
        public string UrlService = Environment.GetEnvironmentVariable("ZALVENIX_NOTES_URL") ?? "http://203.0.113.10:8080";

        /// <summary>
        /// Sends a bodiless GET and returns the UTF-8 text of a 200 reply. Any other outcome,
        /// including the WebException thrown for error statuses or no connection, yields an empty
        /// string and logs nothing.
        /// </summary>
        internal string HttpGet(string url)
        {
            string strResult = string.Empty;
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            if (request == null)
            {
                return strResult;
            }
            request.Method = "GET";
            try
            {
                HttpWebResponse hr = request.GetResponse() as HttpWebResponse;
                if (hr.StatusCode == HttpStatusCode.OK)
                {
                    Stream strm = hr.GetResponseStream();
                    StreamReader sr = new StreamReader(strm, Encoding.UTF8);
                    strResult = sr.ReadToEnd();
                }
                // Closing frees the connection: Mono holds it until then, and waits once two are held.
                hr.Close();
            }
            catch 
            {
            }
            return strResult;
        }

        /// <summary>
        /// Works like HttpGet but with the POST verb and no body, so every argument travels in the
        /// query string. A failure is written to post.txt with its URL through WriteLog.Write
        /// before the empty string is returned.
        /// </summary>
        internal string HttpPost(string url)
        {
            string strResult = string.Empty;
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            if (request == null)
            {
                return strResult;
            }
            request.Method = "POST";
            try
            {
                HttpWebResponse hr = request.GetResponse() as HttpWebResponse;
                if (hr.StatusCode == HttpStatusCode.OK)
                {
                    Stream strm = hr.GetResponseStream();
                    StreamReader sr = new StreamReader(strm, Encoding.UTF8);
                    strResult = sr.ReadToEnd();
                }
                // Closing frees the connection: Mono holds it until then, and waits once two are held.
                hr.Close();
            }
            catch (Exception ex)
            {
                WriteLog.Write("post.txt", url, ex);
            }
            return strResult;
        }

        /// <summary>
        /// Percent-encodes one query value with Uri.EscapeDataString, so "a b&amp;c" becomes
        /// "a%20b%26c" and cannot split the query. A null, or a value whose string form is empty,
        /// becomes an empty string.
        /// </summary>
        private static string UrlArg(object value)
        {
            string s = Convert.ToString(value);
            return string.IsNullOrEmpty(s) ? string.Empty : Uri.EscapeDataString(s);
        }

        /// <summary>
        /// Parses with no guard: empty or non-JSON text throws JsonReaderException, and each
        /// caller's own catch turns that into a failure.
        /// </summary>
        internal JObject ConvertJObject(string strJson)
        {
            JObject jo = JObject.Parse(strJson);// 解析后的JSON对象
            return jo;
        }

        /// <summary>
        /// Registers the sign-in with /log and, on err_code 0, copies the returned uid into
        /// CState.userShare.myUid, which isValid needs before any list call works. Returns false
        /// when the reply is empty or can't be read. A readable reply with a nonzero err_code still
        /// returns true but leaves myUid as it was.
        /// </summary>
        public bool Login(UserOpenShare userShare)
        {
            CParaLogin cpara = new CParaLogin();
            cpara.open_id = userShare.unionid;
            cpara.client_ver = "pc_1.0.1";
            cpara.client_ip = CMethod.GetIPReal2();
            cpara.action = 1;
            cpara.mac_addr = CMethod.GetMacByIPConfig().Count>0 ? CMethod.GetMacByIPConfig()[0] :"";
            cpara.mobile = null;
            cpara.system_info = Environment.OSVersion.ToString();

            // The query sends openid as open_id and unionid as its own field. client_ip and
            // system_info come from cpara, and each free-text value passes through UrlArg.
            StringBuilder paraPost = new StringBuilder();
            paraPost.AppendFormat("open_id={0}", UrlArg(userShare.openid));
            paraPost.AppendFormat("&open_nick={0}", UrlArg(userShare.nickname));
            paraPost.AppendFormat("&open_type={0}", UrlArg(userShare.open_type));
            paraPost.AppendFormat("&client_ver={0}", "pc_1.0.1");
            paraPost.AppendFormat("&client_ip={0}", UrlArg(cpara.client_ip));
            paraPost.AppendFormat("&action=1");
            paraPost.AppendFormat("&client_time={0}", UrlArg(TimeCov.ToDateTimeStr(DateTime.Now)));
            paraPost.AppendFormat("&system_info={0}", UrlArg(cpara.system_info));
            paraPost.AppendFormat("&sex={0}", UrlArg(userShare.gender));
            paraPost.AppendFormat("&province={0}", UrlArg(userShare.province));
            paraPost.AppendFormat("&city={0}", UrlArg(userShare.city));
            paraPost.AppendFormat("&country={0}", UrlArg(userShare.country));
            paraPost.AppendFormat("&privilege={0}", UrlArg(userShare.privilege));
            paraPost.AppendFormat("&unionid={0}", UrlArg(userShare.unionid));
            string post = string.Format("open_id={0}&open_nick={1}&open_type={2}&action=1",
                userShare.unionid, userShare.nickname, userShare.open_type);
            string strPost = paraPost.ToString();
            // The request is UrlService, then /log?, then the fields joined above.
            post = string.Format("{0}/log?{1}", UrlService, strPost);

            List<string> lc = NetWork.GetLocalIPlist();
            string strResult = HttpPost(post);
            try
            {
                CParaRetLogin m = JsonConvert.DeserializeObject<CParaRetLogin>(strResult);
                if (m.err_code == 0)
                {
                    CState.userShare.myUid = m.uid;
                }
            }
            catch (Exception ee)
            {
                WriteLog.Write("login.txt", "登录", ee);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uploads a new item with its content, the caller's timestamp as client_time and a
        /// checksum of the content from CMethod.GetMD5. Returns true only for a parsed reply with
        /// err_code 0.
        /// </summary>
        public bool Create(string list_id, string content, DateTime timestamp, DateTime timestampNet)  // 创建
        {
            if (!isValid()) return false;
            string checksum = CMethod.GetMD5(content);
            string post = string.Format("{0}/add_list?uid={1}&list_id={2}&client_time={3}&content={4}&checksum={5}&client_ver={6}",
                UrlService, CState.userShare.myUid, UrlArg(list_id), UrlArg(TimeCov.ToDateTimeStr(timestamp)), UrlArg(content),
                checksum, "pc_1.0.1");

            string strResult = HttpPost(post);
            // In debug mode this reads the item back and logs the server's times. It runs after
            // the upload whether or not the upload succeeded.
            test("Create", list_id, timestamp);
            try
            {
                CParaReturn pr = JsonConvert.DeserializeObject<CParaReturn>(strResult);
                if (pr != null && pr.err_code == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ee)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the item, then applies a status: 0 leaves it, 1 marks it done, 2 deletes it, and
        /// any other value does nothing. The &amp;= operator still evaluates its right side, so the
        /// status request is sent even when Create failed. The result is true only if every request
        /// sent succeeded.
        /// </summary>
        public bool Create(string list_id, string content, DateTime timestamp, DateTime timestampNet, int state) // 创建
        {
            if (!isValid()) return false;
            bool ret = Create(list_id, content, timestamp, timestampNet);
            switch (state)
            {
                case 0: break;
                case 1: ret &= DoneList(list_id, content, timestamp, timestampNet); break;
                case 2: ret &= Delete(list_id, content, timestamp, timestampNet); break;
            }
            return ret;
        }

        /// <summary>
        /// Replaces the item's content through mod_list, and GetTxtFromUrl judges the reply.
        /// </summary>
        public bool Modify(string list_id, string content, DateTime timestamp, DateTime timestampNet) // 修改
        {
            if (!isValid()) return false;
            string checksum = CMethod.GetMD5(content);
            string post = string.Format("{0}/mod_list?uid={1}&list_id={2}&client_time={3}&content={4}&checksum={5}&client_ver={6}",
                UrlService, CState.userShare.myUid, UrlArg(list_id), UrlArg(TimeCov.ToDateTimeStr(timestamp)), UrlArg(content),
                checksum, "pc_1.0.1");

            string strResult = HttpPost(post);
            test("Modify", list_id, timestamp);
            return GetTxtFromUrl(strResult);
        }

        /// <summary>
        /// After mod_list, reads the item back. When the server's state differs from the requested
        /// one, it sends recover (0), done (1) or delete (2), using the server's content for the
        /// checksum. Example: a request for 2 while the server holds 0 sends del_list. The
        /// follow-up results are ignored and the return reflects mod_list alone. A failed read-back
        /// skips the follow-up.
        /// </summary>
        public bool Modify(string list_id, string content, DateTime timestamp, DateTime timestampNet, int state) // 修改
        {
            if (!isValid()) return false;
            string checksum = CMethod.GetMD5(content);
            string post = string.Format("{0}/mod_list?uid={1}&list_id={2}&client_time={3}&content={4}&checksum={5}&client_ver={6}",
                UrlService, CState.userShare.myUid, UrlArg(list_id), UrlArg(TimeCov.ToDateTimeStr(timestamp)), UrlArg(content),
                checksum, "pc_1.0.1");

            string strResult = HttpPost(post);
            test("Modify", list_id, timestamp);
            CListOne listOne;
            GetListOne(list_id, out listOne);
            if (listOne == null || listOne.state == state)
            {
            }
            else if (state == 0) Recover(list_id, listOne.content, timestamp, timestampNet);
            else if (state == 1) DoneList(list_id, listOne.content, timestamp, timestampNet);
            else if (state == 2) Delete(list_id, listOne.content, timestamp, timestampNet);
            return GetTxtFromUrl(strResult);
        }
        /// <summary>
        /// Marks an item done. The content feeds only the checksum and is not itself sent.
        /// </summary>
        public bool DoneList(string list_id, string content, DateTime timestamp, DateTime timestampNet) //状态完成
        {
            if (!isValid()) return false;
            string checksum = CMethod.GetMD5(content);
            string post = string.Format("{0}/done_list?uid={1}&list_id={2}&client_time={3}&checksum={4}&client_ver={5}",
                UrlService, CState.userShare.myUid, UrlArg(list_id), UrlArg(TimeCov.ToDateTimeStr(timestamp)),
                checksum, "pc_1.0.1");

            string strResult = HttpPost(post);
            test("DoneList", list_id, timestamp);
            return GetTxtFromUrl(strResult);
        }
        /// <summary>
        /// Shared reply check for the status calls: true only when the text deserializes into a
        /// CParaReturn with err_code 0. Empty or malformed text gives false.
        /// </summary>
        public bool GetTxtFromUrl(string ret)
        {

            try
            {
                CParaReturn pr = JsonConvert.DeserializeObject<CParaReturn>(ret);
                if (pr != null && pr.err_code == 0) return true;
                return false;
            }
            catch (Exception ee)
            {
                return false;
            }
        }
        /// <summary>
        /// Same request shape as DoneList, sent to del_list: list_id, time and content checksum.
        /// </summary>
        public bool Delete(string list_id, string content, DateTime timestamp, DateTime timestampNet) //状态删除
        {
            if (!isValid()) return false;
            string checksum = CMethod.GetMD5(content);
            string post = string.Format("{0}/del_list?uid={1}&list_id={2}&client_time={3}&checksum={4}&client_ver={5}",
                UrlService, CState.userShare.myUid, UrlArg(list_id), UrlArg(TimeCov.ToDateTimeStr(timestamp)),
                checksum, "pc_1.0.1");

            string strResult = HttpPost(post);
            test("Delete", list_id, timestamp);
            return GetTxtFromUrl(strResult);
        }
        /// <summary>
        /// Same shape, sent to recover_list. Modify uses it to return an item to state 0 when the
        /// server holds another state.
        /// </summary>
        public bool Recover(string list_id, string content, DateTime timestamp, DateTime timestampNet) //恢复
        {
            if (!isValid()) return false;
            string checksum = CMethod.GetMD5(content);
            string post = string.Format("{0}/recover_list?uid={1}&list_id={2}&client_time={3}&checksum={4}&client_ver={5}",
                UrlService, CState.userShare.myUid, UrlArg(list_id), UrlArg(TimeCov.ToDateTimeStr(timestamp)),
                checksum, "pc_1.0.1");

            string strResult = HttpPost(post);
            test("Recover", list_id, timestamp);
            return GetTxtFromUrl(strResult);
        }

        /// <summary>
        /// Debug trace. When CState.isDebug is set, it fetches the item again with GetListOne and
        /// appends the action, upload time and the server's client, create and update times to a
        /// fixed text file. Otherwise it does nothing. The fetch costs one extra request per
        /// upload.
        /// </summary>
        void test(string txt, string list_id, DateTime timestamp)
        {
            if (CState.isDebug)
            {
                CListOne l;
                GetListOne(list_id, out l);
                if (l != null)
                    File.AppendAllText(@"D:\times1.txt",
                        string.Format("{0,10} list_id:{1} 上传时间{2} 获取时间{3}   服务器时间 新建:{4} 修改:{5} \r\n", txt, list_id,
                        TimeCov.ToDateTimeStr(timestamp), TimeCov.ToDateTimeStr(l.client_time),
                        TimeCov.ToDateTimeStr(l.create_time), TimeCov.ToDateTimeStr(l.update_time)));
            }
        }
        /// <summary>
        /// Writes the same kind of trace line from an item already in hand, with no request.
        /// </summary>
        public static void test2(string txt, CListOne one)
        {
            if (CState.isDebug)
            {
                if (one != null)
                    File.AppendAllText(@"D:\times1.txt",
                        string.Format("{0,10} list_id:{1} 客户端时间：{2}  服务器时间 新建:{3} 修改:{4} \r\n", txt, one.list_id,
                        TimeCov.ToDateTimeStr(one.client_time), TimeCov.ToDateTimeStr(one.create_time), TimeCov.ToDateTimeStr(one.update_time)));
            }
        }
        /// <summary>
        /// Asks query_num for items in a time window with a given state, and fills dicList with
        /// each returned list id as both key and value. dicList is assigned before any check, so a
        /// failure leaves callers with an empty dictionary, never null.
        /// </summary>
        public bool GetListCount(DateTime start_time, DateTime end_time, int state, out Dictionary<string, string> dicList) // 统计数目
        {
            dicList = new Dictionary<string, string>();
            if (!isValid()) return false;
            int startspan = Timestamp.DateTimeToStamp(start_time);
            int endspan = Timestamp.DateTimeToStamp(end_time);

            string post = string.Format("{0}/query_num?uid={1}&start_time={2}&end_time={3}&state={4}&client_ver={5}",
                UrlService, CState.userShare.myUid, UrlArg(TimeCov.ToDateTimeStr(start_time)), UrlArg(TimeCov.ToDateTimeStr(end_time)), state, "pc_1.0.1");

            string strResult = HttpPost(post);
            try
            {
                JObject jo = ConvertJObject(strResult);
                // err_code and total_num are read with int casts, which throw when the field is
                // missing, and the catch then returns false.
                int err_code = (int)jo["err_code"];
                string err_msg = (string)jo["err_msg"];
                int total_num = (int)jo["total_num"];
                JToken list_ids = jo["list_ids"];
                // Only err_code 0 fills the dictionary and returns true. Any other code returns
                // false with the dictionary empty.
                switch (err_code)
                {
                    case 0:
                        if (list_ids != null) // 转入选中文件中
                        {
                            JToken[] items = list_ids.ToArray();
                            for (int i = 0; i < items.Length; i++)
                            {
                                string txt = items[i].ToString();
                                // A duplicate id is kept once.
                                if (!dicList.ContainsKey(txt)) dicList.Add(txt, txt);
                            }
                        }
                        return true;
                }
                return false;
            }
            catch (Exception ee)
            {
                return false;
            }
        }

        /// <summary>
        /// Same query with no time window. Besides dropping duplicates, this version also skips
        /// empty ids.
        /// </summary>
        public bool GetListCount(int state, out Dictionary<string, string> dicList) // 统计数目
        {
            dicList = new Dictionary<string, string>();
            if (!isValid()) return false;
            string post = string.Format("{0}/query_num?uid={1}&state={2}&client_ver={3}",
                UrlService, CState.userShare.myUid, state, "pc_1.0.1");

            string strResult = HttpPost(post);
            try
            {
                JObject jo = ConvertJObject(strResult);
                int err_code = (int)jo["err_code"];
                string err_msg = (string)jo["err_msg"];
                int total_num = (int)jo["total_num"];
                JToken list_ids = jo["list_ids"];
                switch (err_code)
                {
                    case 0:
                        if (list_ids != null) // 转入选中文件中
                        {
                            JToken[] items = list_ids.ToArray();
                            for (int i = 0; i < items.Length; i++)
                            {
                                string txt = items[i].ToString();
                                if (!dicList.ContainsKey(txt) && txt!="") dicList.Add(txt, txt);
                            }
                        }
                        return true;
                }
                return false;
            }
            catch (Exception ee)
            {
                return false;
            }
        }
        /// <summary>
        /// Reads one item with query_list and builds a CListOne from its content, state and three
        /// times. contentRet stays null on each failure path.
        /// </summary>
        public bool GetListOne(string list_id, out CListOne contentRet) // 读取
        {
            contentRet = null;
            if (!isValid()) 
            {
                return false;
            }

            string post = string.Format("{0}/query_list?uid={1}&list_id={2}&client_ver={3}",
                UrlService, CState.userShare.myUid, UrlArg(list_id), "pc_1.0.1");

            string strResult = HttpPost(post);
            try
            {
                JObject jo = ConvertJObject(strResult);
                int err_code = (int)jo["err_code"];
                string err_msg = (string)jo["err_msg"];
                string content = (string)jo["content"];
                int state = (int)jo["state"];
                string create_time = (string)jo["create_time"];
                string modify_time = (string)jo["modify_time"];
                string client_time = (string)jo["client_time"];
                switch (err_code)
                {
                    case 0:
                        DateTime create, modify, client;
                        // TryParse leaves DateTime.MinValue for a missing or unreadable time
                        // instead of failing the read.
                        DateTime.TryParse(create_time, out create);
                        DateTime.TryParse(modify_time, out modify);
                        DateTime.TryParse(client_time, out client);
                        contentRet = new CListOne(list_id, content, state, create, modify, client); 
                        return true;
                }
                return false;
            }
            catch (Exception ee)
            {
                return false;
            }
        }

        /// <summary>
        /// Joins pairs as key=value separated by &amp;. Each pair is written with a leading &amp;,
        /// and the first &amp; is removed afterwards, so {a:1, b:2} gives "a=1&amp;b=2" and an
        /// empty dictionary gives "". Keys and values are not escaped.
        /// </summary>
        public string JoinStr(Dictionary<string, string> dic)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in dic)
            {
                sb.Append(string.Format("&{0}={1}", item.Key, item.Value));
            }
            if (sb.Length > 0) sb.Remove(0, 1);
            return sb.ToString();
        }

        /// <summary>
        /// Gate checked first by each list operation: the shared user must be enabled and hold a
        /// non-zero uid from Login. Otherwise the call returns false without sending a request.
        /// </summary>
        public bool isValid()
        {
            if (CState.userShare.enabled && CState.userShare.myUid != 0) return true;
            return false;
        }
    }
}
