/*
 * Declares plain data holders for login requests and server replies. CParaLogin carries login
 * request fields, and CParaReturn holds the error code, message and checksum that CParaRetLogin
 * and CParaRetContent extend with their own payloads. CListOne holds one list entry as built by
 * CDBNew.GetListOne.
 */
using System;
using System.Reflection;

namespace ZalveNix
{
    class CPara
    {
        public CPara()
        {
        }
    }
    class CParaLogin
    {
        /// <summary>
        /// Reads the public members by reflection, but returns an empty string in every case.
        /// </summary>
        public string GetValue()
        {
            string str = "";
            MemberInfo[] members = GetType().GetMembers();
            return str;
        }

        public string mobile = "";
        public string open_id = "";
        public string open_nick = "";
        public string open_type = "";
        public string passwd = "";
        public string client_ver = "";
        public string mac_addr = "";
        public string client_ip = "";
        public int action = 1;

        public int timestamp = 0;
        public string m_type = "";
        public string operater_info = "";
        public string net_info = "";
        public string system_info = "";

    }

    class CParaReturn
    {
        public int err_code;
        public string err_msg;
        public string checksum;
    }
    class CParaRetLogin : CParaReturn
    {
        /// <summary>注册登录 时的 返回UIN</summary>
        public Int64 uid;
        public string target_vet;
        public int priority = 0;
    }
    class CParaRetContent : CParaReturn
    {
        public string content;
        public int state;
        public string create_time;
    }
    
    class CListOne
    {
        public string guid { get; set; }
        public string list_iduid { get; set; }
        public string list_id { get; set; }
        public string content { get; set; }
        public int state { get; set; }
        public DateTime create_time { get; set; }
        public DateTime update_time { get; set; }
        public DateTime client_time { get; set; }

        /// <summary>
        /// Sets every property from the arguments.
        /// </summary>
        public CListOne(string guid, string list_iduid, string list_id, string content, int state, DateTime create_time, DateTime update_time, DateTime client_time)
        {
            this.guid = guid;
            this.list_iduid = list_iduid;
            this.list_id = list_id;
            this.content = content;
            this.state = state;
            this.create_time = create_time;
            this.update_time = update_time;
            this.client_time = client_time;
        }
        /// <summary>
        /// Leaves guid and list_id null and sets the other properties.
        /// </summary>
        public CListOne(string list_iduid, string content, int state, DateTime create_time, DateTime update_time, DateTime client_time)
        {
            this.list_iduid = list_iduid;
            this.content = content;
            this.state = state;
            this.create_time = create_time;
            this.update_time = update_time;
            this.client_time = client_time;
        }
    }
}
