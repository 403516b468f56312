/*
 * Static helpers that find the machine's IPv4 addresses, pick the one on the same subnet as a
 * reachable gateway, locate that gateway and test reachability with a one-second ping. Addresses
 * come from DNS for the host name, from the Win32_NetworkAdapterConfiguration WMI class, or from
 * the NetworkInformation interface list. IsPingIP underlies both gateway searches. iPadEP is a
 * static endpoint kept for the whole process, and iPadIP reads its address as text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Management;

namespace ZalveNix
{
    class NetWork
    {
        /// <summary>
        /// Backing store shared by iPadEP and iPadIP, null until set.
        /// </summary>
        static IPEndPoint m_iPadEP;
        public static IPEndPoint iPadEP
        {
            get { return NetWork.m_iPadEP; }
            set { NetWork.m_iPadEP = value; }
        }
        
        /// <summary>
        /// Empty string until an endpoint has been stored.
        /// </summary>
        public static string iPadIP
        {
            get
            {
                if (m_iPadEP != null)
                    return m_iPadEP.Address.ToString();
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取所有本地IP列表
        /// </summary>
        /// <returns></returns>
        public static List<string> GetLocalIPlist()
        {
            // Keeps only the IPv4 entries of the host's DNS entry, in the order DNS returns them.
            List<string> list = new List<string>();
            IPHostEntry ipHost = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress item in ipHost.AddressList)
            {
                if (item.AddressFamily == AddressFamily.InterNetwork)
                {
                    list.Add(item.ToString());
                }
            }
            return list;
        }
        /// <summary>
        /// 获取本地IP
        /// </summary>
        /// <returns></returns>
        public static string GetLocalIP()
        {
            // Keeps the last IPv4 address from DNS, then replaces it with the first address of the
            // first adapter that WMI reports as IP-enabled. If WMI throws, the DNS value is
            // returned.
            string result = string.Empty;
            IPHostEntry ipHost = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var item in ipHost.AddressList)
            {
                if (item.AddressFamily.ToString() == "InterNetwork")
                {
                    result = item.ToString();
                }
            }
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if (Convert.ToBoolean(mo["ipEnabled"]) == true)
                    {
                        string ip = ((string[])mo["IPAddress"])[0];
                        result = ip;
                        break;
                    }
                }
                return result;
            }
            catch
            {
                return result;
            }
        }
        public static string GetLocalIP1()
        {
            string localip = "";
            string gateway;
            List<string> lst = NetWork.GetLocalIPlist();
            NetworkInterface[] Interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (string ip in lst)
            {
                foreach (NetworkInterface ni in Interfaces)
                {
                    IPInterfaceProperties ips = ni.GetIPProperties();
                    GatewayIPAddressInformationCollection gates = ips.GatewayAddresses;
                    foreach (GatewayIPAddressInformation gip in gates)
                    {
                        gateway = gip.Address.ToString();
                        // Addresses with no dot after their first character, as with plain IPv6
                        // gateways, are skipped.
                        if (ip.LastIndexOf(".") > 0 && gateway.LastIndexOf(".") > 0)
                        {
                            if (ip.Substring(0, ip.LastIndexOf(".")) == gateway.Substring(0, gateway.LastIndexOf(".")))
                            {
                                if (IsPingIP(gateway))
                                {
                                    return ip;
                                }
                                else
                                {
                                    localip = ip;
                                }
                            }
                        }
                    }
                }
            }
            return localip;

        }

        /// <summary>
        /// 获取网关
        /// </summary>
        /// <returns></returns>
        public static string GetGateway()
        {
            // Returns the first gateway, across all interfaces, that answers a ping, or an empty
            // string. The inner break ends the gateway loop, and the length test then ends the
            // interface loop.
            string gateway = "";   
            NetworkInterface[] Interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface ni in Interfaces)
            {
                IPInterfaceProperties ips = ni.GetIPProperties();
                GatewayIPAddressInformationCollection gates = ips.GatewayAddresses;
                foreach (GatewayIPAddressInformation gip in gates)
                {
                    if (IsPingIP(gip.Address.ToString()))
                    {
                        gateway = gip.Address.ToString();
                        break;
                    }
                }
                if (gateway.Length > 0)
                {
                    break;
                }

            }
            return gateway;
        }


        /// <summary>
        /// IP是否可用，实现ping功能
        /// </summary>
        /// <param name="strIP"></param>
        /// <returns></returns>
        public static bool IsPingIP(string strIP)
        {
            // Sends one echo with a 1000 ms timeout. Any exception, such as an unresolvable name,
            // counts as not reachable.
            bool pingable = false;
            try
            {
                Ping pingSender = new Ping();
                PingReply reply = pingSender.Send(strIP, 1000);
                if (reply.Status == IPStatus.Success)
                {
                    pingable = true;
                }
            }
            catch
            {
            }
            return pingable;

        }

    }
}
