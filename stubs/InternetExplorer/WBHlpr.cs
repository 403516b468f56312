// Stand-in for lanrerelAutoNote.WBHlpr, the browser helper the bank fetchers drive Internet Explorer
// with. Only the members called, written from their calls: it finds tables, cells, frames, images,
// links and inputs in the pages the SHDocVw/mshtml stand-ins load. Pages load at once, so a wait
// only checks that the page (or its named frame) is there and its address holds the given text.
using System;
using System.Collections.Generic;
using mshtml;
using SHDocVw;

namespace lanrerelAutoNote.WBHlpr
{
	public class WBHlpr
	{
		InternetExplorerClass ie_browser;

		/// <summary>The browser window the helper works on (CreateIE or GetIEUsingTitle).</summary>
		public InternetExplorer IE { get { return ie_browser; } }

		public IHTMLDocument2 IEDoc { get { return ie_browser == null ? null : ie_browser.doc; } }

		public void CreateIE() { CreateIE("about:blank"); }

		public void CreateIE(string as_url)
		{
			ie_browser = new InternetExplorerClass();
			object o = null;
			ie_browser.Navigate(as_url, ref o, ref o, ref o, ref o);
		}

		/// <summary>Takes the open browser window whose title holds the text.</summary>
		public bool GetIEUsingTitle(string as_title)
		{
			lock (InternetExplorerClass.Open)
				foreach (InternetExplorerClass ie in InternetExplorerClass.Open)
					if (ie.doc.title.IndexOf(as_title) >= 0) { ie_browser = ie; return true; }
			return false;
		}

		/// <summary>Closes the open browser windows whose title holds the text.</summary>
		public void CloseBrowser(string as_title)
		{
			lock (InternetExplorerClass.Open)
				foreach (InternetExplorerClass ie in InternetExplorerClass.Open.ToArray())
					if (ie.doc.title.IndexOf(as_title) >= 0) ie.Quit();
		}

		public void WaitFor(int ai_ms) { System.Threading.Thread.Sleep(ai_ms); }

		public bool WaitTillLoaded(int ai_timeout) { return WaitTillLoaded(IEDoc, ai_timeout); }

		public bool WaitTillLoaded(IHTMLDocument2 doc, int ai_timeout) { return WaitTillLoaded(doc, null, null, ai_timeout); }

		/// <summary>True when the document (or its frame of that name) is loaded and its address holds
		/// as_url (when given).</summary>
		public bool WaitTillLoaded(IHTMLDocument2 doc, string as_frame, string as_url, int ai_timeout)
		{
			if (doc != null && as_frame != null) doc = GetFrame(as_frame, doc);
			if (doc == null || doc.readyState != "complete") return false;
			return as_url == null || doc.url.IndexOf(as_url, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		public IHTMLDocument2 GetFrame(string as_name, IHTMLDocument2 doc)
		{
			HTMLDocumentClass d = doc as HTMLDocumentClass;
			HTMLDocumentClass f;
			return d != null && d.frames.TryGetValue(as_name, out f) ? f : null;
		}

		/// <summary>The innermost table whose markup holds the text (ai_wait: the page is loaded already).</summary>
		public IHTMLTable GetTable(string as_text, int ai_wait, IHTMLDocument2 doc)
		{
			HTMLTableClass found = null;
			foreach (HTMLElementClass e in Elements(doc))
			{
				HTMLTableClass t = e as HTMLTableClass;
				if (t != null && t.innerHTML.IndexOf(as_text) >= 0) found = t;	// later matches lie inside earlier ones or after them
			}
			return found;
		}

		/// <summary>The cell at the 1-based row and column, or null.</summary>
		public HTMLTableCellClass GetTableCellElement(HTMLTableClass table, int ai_row, int ai_col)
		{
			List<HTMLElementClass> rows = table.Rows();
			if (ai_row < 1 || ai_row > rows.Count) return null;
			List<HTMLElementClass> cells = new List<HTMLElementClass>();
			HTMLTableClass.Collect(rows[ai_row - 1], "td", cells);
			return ai_col < 1 || ai_col > cells.Count ? null : (HTMLTableCellClass)cells[ai_col - 1];
		}

		public void SetInputbox(string as_name, string as_value) { SetInputbox(IEDoc, as_name, as_value); }

		public void SetInputbox(IHTMLDocument2 doc, string as_name, string as_value)
		{
			foreach (HTMLElementClass e in Elements(doc))
				if (e is HTMLInputElementClass && (e.Attr("name") == as_name || e.Attr("id") == as_name)) ((HTMLInputElementClass)e).value = as_value;
		}

		public HTMLInputElement GetInputByid(IHTMLDocument2 doc, string as_id)
		{
			foreach (HTMLElementClass e in Elements(doc))
				if (e is HTMLInputElementClass && e.Attr("id") == as_id) return (HTMLInputElement)e;
			return null;
		}

		public HTMLImgClass GetImg(IHTMLDocument2 doc, string as_src)
		{
			foreach (HTMLElementClass e in Elements(doc))
				if (e is HTMLImgClass && e.Attr("src").IndexOf(as_src, StringComparison.OrdinalIgnoreCase) >= 0) return (HTMLImgClass)e;
			return null;
		}

		public HTMLAnchorElement GetAnchorByIText(IHTMLDocument2 doc, string as_text)
		{
			foreach (HTMLElementClass e in Elements(doc))
				if (e is HTMLAnchorElementClass && e.innerText.IndexOf(as_text) >= 0) return (HTMLAnchorElement)e;
			return null;
		}

		public void ClickButton(IHTMLDocument2 doc, string as_name)
		{
			foreach (HTMLElementClass e in Elements(doc))
				if (e.Attr("name") == as_name || e.Attr("id") == as_name) { e.click(); return; }
		}

		static IEnumerable<HTMLElementClass> Elements(IHTMLDocument2 doc)
		{
			HTMLDocumentClass d = doc as HTMLDocumentClass;
			return d == null ? new HTMLElementClass[0] : d.All();
		}
	}
}
