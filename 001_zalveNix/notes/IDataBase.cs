// The two sides frmMain writes notes to, missing from the first commit: IDataBase is the sync
// service (CDBNet), IDataBaseLoc the local Jet file (CDBNew); each holds the calls frmMain makes.
// ESort is CDB.GetListAll's order.
using System;
using System.Collections.Generic;

namespace ZalveNix
{
	interface IDataBase
	{
		bool Login(UserOpenShare userShare);
		bool Create(string list_id, string content, DateTime timestamp, DateTime timestampNet);
		bool Create(string list_id, string content, DateTime timestamp, DateTime timestampNet, int state);
		bool Modify(string list_id, string content, DateTime timestamp, DateTime timestampNet);
		bool Modify(string list_id, string content, DateTime timestamp, DateTime timestampNet, int state);
		bool DoneList(string list_id, string content, DateTime timestamp, DateTime timestampNet);
		bool Delete(string list_id, string content, DateTime timestamp, DateTime timestampNet);
		bool Recover(string list_id, string content, DateTime timestamp, DateTime timestampNet);
		bool GetListCount(int state, out Dictionary<string, string> dicList);
		bool GetListOne(string list_id, out CListOne contentRet);
	}

	interface IDataBaseLoc
	{
		bool Create(UserItem item);
		bool Create(string guid, string list_iduid, string list_id, string content, DateTime timestamp, DateTime timestampNet, int state);
		bool Modify(UserItem item);
		bool ModifyNew(string guid, string list_iduid, string list_id, string content, DateTime timestamp, DateTime timestampNet, int state);
		bool DoneList(UserItem item);
		bool Delete(UserItem item, bool isDelLoc);
		bool Recover(UserItem item);
	}

	public enum ESort
	{
		CreateTimeAsc, CreateTimeDesc, UpdateTimeAsc, UpdateTimeDesc
	}
}
