// Stand-in for SHDocVw and AxSHDocVw (Internet Explorer as an automation object and as the
// WebBrowser control on a form). Only the members called. Navigate loads the page at once through
// the mshtml stand-in (a file, about:blank, or http(s) through the system's proxy setting; an
// address that can't be reached gives the browser's error page). Open browser windows are listed so
// that the WBHlpr stand-in can find and close them by title.
using System.Collections.Generic;
using System.Windows.Forms;

namespace SHDocVw
{
	public interface InternetExplorer
	{
		void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
		void Quit();
		bool Visible { get; set; }
		object Document { get; }
	}

	public class InternetExplorerClass : InternetExplorer
	{
		/// <summary>The browser windows that are open, oldest first.</summary>
		internal static readonly List<InternetExplorerClass> Open = new List<InternetExplorerClass>();
		internal mshtml.HTMLDocumentClass doc = new mshtml.HTMLDocumentClass();

		public InternetExplorerClass() { lock (Open) Open.Add(this); }

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			doc = mshtml.HTMLDocumentClass.Load(URL);
		}

		public void Quit() { lock (Open) Open.Remove(this); }

		public bool Visible { get; set; }

		public object Document { get { return doc; } }
	}
}

namespace AxSHDocVw
{
	/// <summary>The WebBrowser control: an empty panel on the form that holds the loaded page.</summary>
	public class AxWebBrowser : Control
	{
		SHDocVw.InternetExplorerClass ie_browser;

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			Ocx().Navigate(URL, ref Flags, ref TargetFrameName, ref PostData, ref Headers);
		}

		public object Document { get { return Ocx().Document; } }

		public object GetOcx() { return Ocx(); }

		SHDocVw.InternetExplorerClass Ocx()
		{
			if (ie_browser == null)
			{
				ie_browser = new SHDocVw.InternetExplorerClass();
				ie_browser.Quit();	// the control's browser is not a window of its own
			}
			return ie_browser;
		}
	}
}
