// Stand-in for WDApp (a bank's keyboard-security add-on that the fetchers bind to the browser before
// they type into a protected field). Only the members called; with no add-on to talk to, each call
// does nothing.
namespace WDApp
{
	public class WDAppClass
	{
		public void SetBrowser(object browser) { }
		public void FnCustom(string as_bank, string as_field) { }
		public void Close() { }
	}
}
