using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using ZalveNix;

namespace ZalveNixNotes.Tests {
	[Collection("notes")]
	public class SyncTests {
		static string Grant(string signInUrl) {
			return Regex.Match(LJWebRequestUtility.HttpGet(signInUrl), "url=([^\"]+)\"").Groups[1].Value;
		}

		[Fact]
		public void LogInThenCreateModifyDoneDeleteRecover() {
			CDBNet net = new CDBNet();
			UserOpenShare user = new UserOpenShare(true) { openid = "o1", unionid = "sync-user", open_type = "PCSOFT", nickname = "me" };
			CState.userShare = user;
			Assert.True(net.Login(user));
			Assert.True(user.myUid > 0);
			string id = user.myUid + "_n1";
			DateTime t = DateTime.Now;
			Assert.True(net.Create(id, "first 1+1 & 二", t, CState.dateNull));
			Assert.True(net.Modify(id, "second", t.AddSeconds(1), CState.dateNull));
			Assert.False(net.DoneList(id, "first 1+1 & 二", t, CState.dateNull));
			Assert.True(net.DoneList(id, "second", t.AddSeconds(2), CState.dateNull));
			CListOne one;
			Assert.True(net.GetListOne(id, out one));
			Assert.Equal(new object[] { "second", 1, id }, new object[] { one.content, one.state, one.list_iduid });
			Assert.True(net.Delete(id, "second", t, CState.dateNull));
			Dictionary<string, string> deleted;
			Assert.True(net.GetListCount(2, out deleted));
			Assert.Equal(new[] { id }, deleted.Keys);
			Assert.True(net.Recover(id, "second", t, CState.dateNull));
			Assert.True(net.GetListOne(id, out one));
			Assert.Equal(0, one.state);
		}

		[Fact]
		public void QQAndWeChatSignInGiveTheUserTheServiceLogsIn() {
			UserOpenShare qq = CState.userShare = frmLogin.SignInQQ(Grant(CLoginQQ.GetUrl()));
			Assert.True(new CDBNet().Login(qq));
			UserOpenShare wx = CState.userShare = frmLogin.SignInWX(Grant(CLoginWX.GetUrl()));
			Assert.True(new CDBNet().Login(wx));
			Assert.Equal(new[] { "QQ", "WEIXIN" }, new[] { qq.open_type, wx.open_type });
			Assert.True(qq.myUid > 0 && wx.myUid > 0 && qq.myUid != wx.myUid);
		}
	}
}
