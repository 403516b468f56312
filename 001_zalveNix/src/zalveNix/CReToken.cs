/*
 * Holds the WeChat OAuth token reply; CLoginWX.Get_AccessToken fills it by JSON deserialization,
 * matching these property names.
 */
namespace ZalveNix
{
    class CReToken
    {
        public string access_token { get; set; }

        public string expires_in { get; set; }

        public string refresh_token { get; set; }

        public string openid { get; set; }

        public string scope { get; set; }
        public string unionid { get; set; }
    }
}
