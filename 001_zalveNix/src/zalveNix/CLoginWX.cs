/*
 * Handles WeChat website QR-code login. GetUrl builds the qrconnect URL with scope snsapi_login,
 * and Get_Code extracts the code from the redirect. Get_AccessToken exchanges the code for a
 * CReToken, and Get_userInfo loads the profile as UserOpenWX, joining the privilege array into one
 * string. Get_OpenID performs the same JSONP openid lookup as CLoginQQ against the QQ graph
 * endpoint. Requests go through LJWebRequestUtility.HttpGet, and the settings are private statics
 * shared by all instances.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalveNix
{
    class CLoginWX
    {
        static string state = "test";
        static string client_id = "YOUR_WX_APP_ID";
        static string appKey = "YOUR_WX_APP_SECRET";
        static string Return_url = "http://login.notes.example";

        public static string GetUrl()
        {
            string strUrl = string.Format("https://open.weixin.qq.com/connect/qrconnect?appid={0}&redirect_uri={1}&response_type=code&scope=snsapi_login&state={2}", client_id, Return_url, state);
            return strUrl;
        }

        public string Get_Code(string url)
        {
            // Assumes a 32-character code after the first "code=". Returns null when the marker is
            // absent and throws when fewer characters follow it.
            if (url.Contains("code="))
                return url.Substring(url.IndexOf("code=") + 5, 32);
            else
                return null;
        }

        public CReToken Get_AccessToken(string code)
        {
            string url = string.Format("https://api.weixin.qq.com/sns/oauth2/access_token?appid={0}&secret={1}&code={2}&grant_type=authorization_code", client_id, appKey, code);
            string ret = LJWebRequestUtility.HttpGet(url);
            CReToken item = JsonConvert.DeserializeObject<CReToken>(ret);
            // An error reply lacks access_token, so a fresh CReToken with every property null is
            // returned. Callers check access_token to detect failure.
            if (!string.IsNullOrEmpty(item.access_token))
                return item;
            return new CReToken();
        }
        public string Get_OpenID(string access_token)
        {
            string url = "https://graph.qq.com/oauth2.0/me?access_token=" + access_token;
            string ret = LJWebRequestUtility.HttpGet(url);
            //返回结果：callback( {"client_id":"YOUR_APPID","openid":"YOUR_OPENID"} );
            ret = ret.Replace("callback(", "").Replace(");", "");
            QQCallBack qqCall = JsonConvert.DeserializeObject<QQCallBack>(ret);
            string open_id = qqCall.openid;
            return open_id;
        }

        public UserOpenWX Get_userInfo(string access_token, string open_id)
        {
            string url = string.Format("https://api.weixin.qq.com/sns/userinfo?access_token={0}&openid={1}", access_token, open_id);
            string ret = LJWebRequestUtility.HttpGet(url);
            UserOpenWX item = JsonConvert.DeserializeObject<UserOpenWX>(ret);
            // The reply is parsed a second time as a JObject only to read privilege. That array of
            // strings is joined with '_', so ["A","B"] becomes A_B; an absent or empty array
            // leaves privileges as deserialized.
            JObject jsonJ = JObject.Parse(ret);
            if (jsonJ != null)
            {
                JArray arr = jsonJ["privilege"] as JArray;
                if (arr != null && arr.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var item1 in arr)
                    {
                        sb.Append(item1.Value<string>() + "_");
                    }
                    // Drops the trailing underscore; the array has at least one element here, so
                    // there is always one to remove.
                    sb.Remove(sb.Length - 1, 1);
                    item.privileges = sb.ToString();
                }
            }  
            return item;
        }
    }
}
