// The web-request helper the sign-in classes and frmMain.UpdateData call by this name: the same
// calls CDBNet holds, made through the program's one CDBNet (CState.dBNet).
using System;
using System.Collections.Generic;

namespace ZalveNix
{
	static class LJWebRequestUtility
	{
		public static string HttpGet(string url)
		{
			return CState.dBNet.HttpGet(url);
		}

		public static bool GetListCount(DateTime start_time, DateTime end_time, int state, out Dictionary<string, string> dicList)
		{
			return CState.dBNet.GetListCount(start_time, end_time, state, out dicList);
		}
	}
}
