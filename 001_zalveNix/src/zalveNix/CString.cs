/*
 * Holds fixed text for the program: static INI section and key names, the executable and shortcut
 * names, and instance strings for tooltips, menu items and sync status.
 */
namespace ZalveNix
{
    /// <summary>
    /// 常量字符串
    /// </summary>
    //命名规范：Ini Txt tip
    class CString
    {
        public static string iniSection = "Setting";      //节
        public static string iniWidth = "Width";          //项
        public static string iniHeight = "Height";
        public static string iniLeft = "Left";
        public static string iniTop = "Top";
        public static string iniState = "State";
        public static string iniPin = "Pin";
        /// <summary>
        /// The key text is Num although the field is iniSerial, so lookups through this field read
        /// and write the key Num.
        /// </summary>
        public static string iniSerial = "Num";         //序号，标志Cell的位置

        public static string ExeName = "小黄条";
        /// <summary>
        /// Shortcut file name, which is the executable name plus .lnk.
        /// </summary>
        public static string ExeLnkName = "小黄条.lnk";


        //提示
        public string tipUserLoginNo = "未登录，登陆后可实时多端同步数据";
        /// <summary>
        /// These tip strings are instance fields, so unlike the static names above they need a
        /// CString object to read.
        /// </summary>
        public string tipUserLogin = "已登录，使用QQ名";
        public string tipPinTopNo = "取消置顶";
        public string tipPinTop = "置顶";
        public string tipRefresh = "刷新";
        public string tipClose = "关闭";
        public string loginTitle = "登录";
        public string tipDone = "Done";
        public string tipToDo = "ToDo";
        public string tipUrl = "官方网站";
        public string tipStartRun = "开机启动";
        public string tipStartRunCancel = "取消开机启动";
        public string exitLogin = "退出登录";
        public string exit = "退出程序";
        public string exitClear = "清空数据并退出程序";

        public string tipInset = "嵌入桌面";
        public string tipInsetNo = "取消嵌入桌面";
        public string txtSyncIng = "正在同步中... ";
        public string txtSyncDone = "同步完成";

    }
}
