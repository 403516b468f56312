// Stand-in for HTTPCApp (httpcapp.exe, a bank add-on that fetches an account's trades from the bank
// over its own protocol). Only the members called. The banks can't be reached from here, so a fetch
// gives no trades (an empty answer), and converting no trades gives no XML.
namespace HTTPCApp
{
	public class HTTPCAppClass
	{
		public string GetTradeList(string as_bank, string as_account, string as_password, string as_reg,
			string as_fromYear, string as_fromMonth, string as_fromDay, string as_toYear, string as_toMonth, string as_toDay,
			string as_id, string as_idPassword)
		{
			return "";
		}

		public string ConvertToXML(string as_bank, string as_trades) { return ""; }
		public void SetTitle(string as_title) { }
		public void SetMsg(string as_msg) { }
		public void Close() { }
	}
}
