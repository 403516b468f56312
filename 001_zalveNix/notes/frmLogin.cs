// The sign-in window frmMain opens from its user button, missing from the first commit: it shows
// the QQ or WeChat sign-in page and, once the page goes on to the return address with a code,
// takes the user from the sign-in service (CLoginQQ, CLoginWX) into CState.userShare.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace ZalveNix
{
	class frmLogin : Window
	{
		WebBrowser web = new WebBrowser();
		bool isQQ = true;

		public frmLogin()
		{
			Title = new CString().loginTitle;
			Width = 520;
			Height = 480;
			Button btnQQ = new Button { Content = "QQ" };
			Button btnWX = new Button { Content = "微信" };
			btnQQ.Click += (s, e) => { isQQ = true; web.Navigate(CLoginQQ.GetUrl()); };
			btnWX.Click += (s, e) => { isQQ = false; web.Navigate(CLoginWX.GetUrl()); };
			web.Navigating += web_Navigating;
			StackPanel bar = new StackPanel { Orientation = Orientation.Horizontal };
			bar.Children.Add(btnQQ);
			bar.Children.Add(btnWX);
			DockPanel dock = new DockPanel();
			DockPanel.SetDock(bar, Dock.Top);
			dock.Children.Add(bar);
			dock.Children.Add(web);
			Content = dock;
			Loaded += (s, e) => web.Navigate(CLoginQQ.GetUrl());
		}

		/// <summary>
		/// The sign-in pages end by going on to the return address with ?code=...; that step is
		/// taken here instead of by the browser.
		/// </summary>
		void web_Navigating(object sender, NavigatingCancelEventArgs e)
		{
			if (e.Uri == null || e.Uri.Host.EndsWith("qq.com") || !e.Uri.Query.Contains("code="))
				return;
			e.Cancel = true;
			UserOpenShare share = isQQ ? SignInQQ(e.Uri.ToString()) : SignInWX(e.Uri.ToString());
			if (share != null)
			{
				CState.userShare = share;
				DialogResult = true;
			}
		}

		/// <summary>
		/// QQ's user info has no id of its own: the open id stands for the user on both keys.
		/// </summary>
		public static UserOpenShare SignInQQ(string url)
		{
			try
			{
				CLoginQQ qq = new CLoginQQ();
				string token = qq.Get_AccessToken(qq.Get_Code(url));
				string openid = qq.Get_OpenID(token);
				UserOpenQQ info = qq.Get_userInfo(token, openid);
				if (info == null || info.ret != 0)
					return null;
				UserOpenShare share = info.GetShare();
				share.openid = openid;
				share.unionid = openid;
				share.open_type = "QQ";
				return share;
			}
			catch (Exception ex)
			{
				WriteLog.Write("login.txt", "QQ", ex);
				return null;
			}
		}

		public static UserOpenShare SignInWX(string url)
		{
			try
			{
				CLoginWX wx = new CLoginWX();
				CReToken token = wx.Get_AccessToken(wx.Get_Code(url));
				if (string.IsNullOrEmpty(token.access_token))
					return null;
				return wx.Get_userInfo(token.access_token, token.openid).GetShare();
			}
			catch (Exception ex)
			{
				WriteLog.Write("login.txt", "WX", ex);
				return null;
			}
		}
	}
}
