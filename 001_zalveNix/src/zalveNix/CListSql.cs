using System;
using System.Data.OleDb;
using System.Windows;

namespace ZalveNix
{
    partial class CState
    {
        public const int UidNull = -1;
        public static bool isDebug = false;
        public static bool _isConnectDatabase = ConfigOperate.GetValueBool("配置", "数据库连接");
        public static UserOpenShare userShare = new UserOpenShare();
        public static int TaskListPre = 0; //0 本地数据进入任务管理列表
        public static CDBNet dBNet = new CDBNet();

        public static UserOpenShare treeMessage = null;

        public static string SoftWare = "易记事便签";
        public static string Ver = "10001";

        public static bool isConnectDatabase
        {
            get
            {
                return _isConnectDatabase;
            }
            set
            {
                _isConnectDatabase = value;
                ConfigOperate.SetValue("配置", "数据库连接", _isConnectDatabase==true?"1":"0");    
            }
        }
    }

#if false // CParaLogin, CParaRetLogin, CParaReturn and CListOne stand again, fuller, in CPara.cs; these repeats stay out of the build.
    class CParaLogin
    {
        /*[POST] REQUEST /log?open_id=123456&open_nick=asdfg&open_type=123456789&client_ver=ios_1.0.1&client_ip=123.456.78.9&action=1&client_time=2016/10/10 12:00:00&system_info=ios_v9.1.1,mobile_type_Apple iPhone6,mac_addr_127.0.0.1&province=guangdong&city=shenzhen&country=zhongguo&unionid=unionid&sex=0&privilege=Y
需要post的数据：
open_id: 授权登入用户openID（字符串；长度1-64）。此字段可以是QQ、微信等提供的OpenID，也可以是手机绑定号等。在PC端无关紧要，可以随便定义一个；
open_nick: 授权登入用户在open_type中的昵称（字符串；长度1-64）；
open_type: 授权登入用户的类型（字符数字；长度1-64）例如：“WEIXIN”，“QQ”，“PCSOFT”等。在PC端无关紧要，可以随便定义一个；
fristest: 1，如果是首次登录，不传此字段则忽略为零；
logouttime: 2016/11/09 23:10:17，用户最后的登出时间，如果没有退出登录则不传此字段，如果为目前时间则忽略；
action: 1，1为登录，2|713为登出；
client_time: 2016/10/10 12:00:00（格式为YYYY/MM/DD HH:MM:SS，年月日以/分隔，日期与时间之间有空格，时间各个之前以:）；
client_ver: “pc_1.0.1”；
client_ip: 123.456.78.9（字符串；格式为nnn.nnn.nn.nnn）；
mobile: 必须是正确的手机号码；
mac_addr: xx:xx:xx:xx:xx:xx（格式为mac地址，每组2个16进制字符，以:分隔）；
system_info: “V9.1.1”，(最大长度64）；
province:: 省；
city: 市；
district: 区；
country: 国家；
sex: 性别，0为男，1为女；
privilege: 获取微信信息的权限，权限以英文分号分割，无权限则不填，最大长度512；
unionid: 微信unionid；
headimgurl: 头像；
language: 显示语言；
extra: 保留字段，对应json字段值对（或格式)；
注： client_time必填，其它可选。登录和登出上传的数据内容不同。
返回格式：
RESPONSE status code 2OO
ErrCode: 0, // 返回码 (必须)
ErrMsg: "", // 错误信息 (非必须)
UId: 100, // 授权登入用户的userID (必须且不为0)
Limit: 2^64, // 网络库可以使用的容量 (非必须)
Extra: "", // 保留字段 (非必须)*/
        public string open_id { get; set; }
        public string open_nick { get; set; }
        public string open_type { get; set; }
        public string client_ver { get; set; }
        public string client_ip { get; set; }
        public int action { get; set; }
        public string mac_addr { get; set; }
        public string mobile { get; set; }
        public string system_info { get; set; }
    }

    class CParaRetLogin
    {
        public ulong err_code { get; set; }
        public string err_msg { get; set; }
        public ulong uid { get; set; }
        public ulong limit { get; set; }
        public string extra { get; set; }
    }

    class CParaReturn
    {
        public int err_code { get; set; }
        public string err_msg { get; set; }
    }

    class CListOne
    {
        public CListOne(string list_id_, string content_, int state_, DateTime create_, DateTime modify_, DateTime client_)
        {
            list_id = list_id_; content=content_; state=state_; create_time = create_; update_time = modify_; client_time=client_;
        }
        public string list_id { get; set; }
        public string content { get; set; }
        public int state { get; set; }
        public DateTime create_time { get; set; }
        public DateTime update_time { get; set; }
        public DateTime client_time { get; set; }


    }
#endif
}
