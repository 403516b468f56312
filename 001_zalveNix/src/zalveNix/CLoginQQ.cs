/*
 * Carries out the QQ Connect OAuth 2.0 authorization-code flow. GetUrl builds the authorize URL
 * from the static settings, and Get_Code takes the code from the redirect URL. Get_AccessToken
 * exchanges that code for a token, Get_OpenID turns the token into an openid, and Get_userInfo
 * fetches the profile as UserOpenQQ. Each step consumes the previous step's result, so they run in
 * that order, and every HTTP call goes through LJWebRequestUtility.HttpGet.
 */
using System;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalveNix
{
    class CLoginQQ
    {
        /// <summary>
        /// These static settings are shared by all instances. The same state and Return_url are
        /// sent in both the authorize request and the token request.
        /// </summary>
        public static string client_id = "YOUR_QQ_APP_ID";
        public static string appKey = "YOUR_QQ_APP_KEY";
        public static string Return_url = "http://notes.example";
        public static string state = "test";

        public static string GetUrl()
        {
            string strUrl = string.Format("https://graph.qq.com/oauth2.0/authorize?response_type=code&client_id={0}&redirect_uri={1}&state={2}", client_id, Return_url, state);
            return strUrl;
        }
        public string Get_Code(string url)
        {
            // Takes exactly 32 characters after the first "code=". A URL with fewer characters
            // left after it throws ArgumentOutOfRangeException, and a URL without "code=" returns
            // null.
            if (url.Contains("code="))
                return url.Substring(url.IndexOf("code=") + 5, 32);
            else
                return null;
        }
        public string Get_AccessToken(string code)
        {
            string url = string.Format("https://graph.qq.com/oauth2.0/token?grant_type=authorization_code&client_id={0}&client_secret={1}&code={2}&state={3}&redirect_uri={4}", client_id, appKey, code, state, Return_url);
            string ret = LJWebRequestUtility.HttpGet(url);
            string cvnK = "access_token=";
            // The token reply is read as plain text, and the 32 characters after access_token= are
            // taken. If the marker is absent, an empty string is returned.
            if (ret.Contains(cvnK))
            {
                string str = ret.Substring(ret.IndexOf(cvnK) + cvnK.Length, 32);
                return str;
            }
            else
                return "";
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


        /// <summary>
        /// https://graph.qq.com/user/get_user_info?
        /// oauth_consumer_key=test&access_token=test&openid=test&format=json
        /// </summary>
        public UserOpenQQ Get_userInfo(string access_token, string open_id)
        {
            // client_id is sent as oauth_consumer_key, and the JSON reply is mapped directly onto
            // UserOpenQQ properties.
            string url = string.Format("https://graph.qq.com/user/get_user_info?oauth_consumer_key={0}&access_token={1}&openid={2}&format=json", client_id, access_token, open_id);
            string ret = LJWebRequestUtility.HttpGet(url);
            UserOpenQQ item = JsonConvert.DeserializeObject<UserOpenQQ>(ret);
            return item;
        }

    }
}
