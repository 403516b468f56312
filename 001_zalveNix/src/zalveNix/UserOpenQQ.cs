/*
 * UserOpenQQ holds a profile reply from an open sign-in service. GetShare copies its nickname,
 * gender and figureurl into a new UserOpenShare built with true, leaving that object's other
 * fields as its constructor sets them. QQCallBack carries a client_id and openid pair.
 */
namespace ZalveNix
{
    public class UserOpenQQ
    {
        public int ret { get; set; }
        public string msg { get; set; }
        public string is_lost { get; set; }
        public string nickname { get; set; }
        public string gender { get; set; }
        public string province { get; set; }
        public string city { get; set; }
        public string year { get; set; }
        public string figureurl { get; set; }
        public string figureurl_2 { get; set; }
        public string figureurl_qq_2 { get; set; }

        public UserOpenShare GetShare()
        {
            UserOpenShare share = new UserOpenShare(true);
            share.nickname = nickname;
            share.gender = gender;
            share.url = figureurl;
            return share;
        }
    }

    public class QQCallBack
    {
        public string client_id { get; set; }
        public string openid { get; set; }
    }
}
