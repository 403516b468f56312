using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Text.RegularExpressions;
using Xunit;
using ZalveNix;

namespace ZalveNixNotes.Tests {
	[Collection("notes")]
	public class SyncTests {
		static string Grant(string signInUrl) {
			// Takes the first url=... value up to a double quote from the sign-in page; with no
			// match it returns an empty string.
			return Regex.Match(LJWebRequestUtility.HttpGet(signInUrl), "url=([^\"]+)\"").Groups[1].Value;
		}

		[Fact]
		public void LogInThenCreateModifyDoneDeleteRecover() {
			CDBNet net = new CDBNet();
			UserOpenShare user = new UserOpenShare(true) { openid = "o1", unionid = "sync-user", open_type = "PCSOFT", nickname = "me" };
			CState.userShare = user;
			Assert.True(net.Login(user));
			// Login fills myUid on the same object, and the note ids below are built from it.
			Assert.True(user.myUid > 0);
			// For example, uid 5 gives "5_n1".
			string id = user.myUid + "_n1";
			DateTime t = DateTime.Now;
			// The content mixes +, & and Chinese characters; only that Create succeeds is checked
			// here.
			Assert.True(net.Create(id, "first 1+1 & 二", t, CState.dateNull));
			Assert.True(net.Modify(id, "second", t.AddSeconds(1), CState.dateNull));
			// The test expects a done mark stamped t, older than the modify at t+1s, to return
			// false, and the one at t+2s to succeed.
			Assert.False(net.DoneList(id, "first 1+1 & 二", t, CState.dateNull));
			Assert.True(net.DoneList(id, "second", t.AddSeconds(2), CState.dateNull));
			CListOne one;
			Assert.True(net.GetListOne(id, out one));
			// After the done mark the server holds the modified text with state 1.
			Assert.Equal(new object[] { "second", 1, id }, new object[] { one.content, one.state, one.list_iduid });
			Assert.True(net.Delete(id, "second", t, CState.dateNull));
			Dictionary<string, string> deleted;
			// With argument 2 the result has this note's id as its only key.
			Assert.True(net.GetListCount(2, out deleted));
			Assert.Equal(new[] { id }, deleted.Keys);
			Assert.True(net.Recover(id, "second", t, CState.dateNull));
			Assert.True(net.GetListOne(id, out one));
			// Recover brings the state back to 0.
			Assert.Equal(0, one.state);
		}

		/// <summary>
		/// The program's sync pass (frmMain.bw_DoWorkNew2 on its BackgroundWorker, as StartBwTodo runs it) with
		/// the shipped CState.isDebug, on a frmMain made without its window (Mono has no WPF).
		/// </summary>
		[Fact]
		public void TheSyncPassPushesLocalNotesAndDownloadsTheServersNotes() {
			DateTime t = DateTime.Now;
			// A fresh signed-out user, so the note below is stored with CState.UidNull and the
			// local id "here1".
			CState.userShare = new UserOpenShare();	// signed out: the note waits to be adopted
			Assert.True(new CDBNew().Create(new UserItem(t, t, "여기서 쓴 메모", CState.UidNull, CMethod.GetNewGuid(), "", "here1", CState.dateNull, 0)));
			// Signs in as another user; the chained assignment sets both the local and the shared
			// static user.
			UserOpenShare user = CState.userShare = new UserOpenShare(true) { openid = "o2", unionid = "sync-pass", open_type = "PCSOFT", nickname = "me" };
			CDBNet net = new CDBNet();
			Assert.True(net.Login(user));
			// A note only on the server, as if written on another device.
			Assert.True(net.Create(user.myUid + "_phone1", "폰에서 쓴 메모", t, CState.dateNull));

			BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
			// GetUninitializedObject gives a frmMain without running its constructor, so the
			// fields the sync pass reads are set by reflection below.
			object main = FormatterServices.GetUninitializedObject(typeof(frmMain));
			BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true };
			typeof(frmMain).GetField("bwToDo", any).SetValue(main, bw);
			typeof(frmMain).GetField("operateDBLoc", any).SetValue(main, new CDBNew());
			typeof(frmMain).GetField("operateDBNet", any).SetValue(main, new CDBNet());
			// Binds the private bw_DoWorkNew2 to this instance as the worker's DoWork handler.
			bw.DoWork += (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), main, typeof(frmMain).GetMethod("bw_DoWorkNew2", any));
			ManualResetEvent done = new ManualResetEvent(false);
			bw.RunWorkerCompleted += delegate { done.Set(); };
			bw.RunWorkerAsync();
			// Waits up to 30000 ms for RunWorkerCompleted; a timeout fails the test.
			Assert.True(done.WaitOne(30000));

			CListOne one;
			// The local note is uploaded under the signed-in uid plus its local id.
			Assert.True(net.GetListOne(user.myUid + "_here1", out one));
			Assert.Equal("여기서 쓴 메모", one.content);
			// The prefix filter leaves out notes of other tests' users, and the ordinal sort makes
			// the check independent of list order.
			Assert.Equal(new[] { "여기서 쓴 메모", "폰에서 쓴 메모" }, CDB.GetListAll(0, ESort.CreateTimeAsc).Values
				.Where(x => x.listiduid.StartsWith(user.myUid + "_")).Select(x => x.content).OrderBy(x => x, StringComparer.Ordinal));
		}

		/// <summary>
		/// An open note that the sync pass reports joins the to-do list in creation order (frmMain.ToDoInsertCompare,
		/// which the progress handler calls; that handler touches WPF elements, which Mono lacks).
		/// </summary>
		[Fact]
		public void ASyncedOpenNoteTakesItsPlaceByCreationTime() {
			// Private static method, invoked with a null target.
			MethodInfo insert = typeof(frmMain).GetMethod("ToDoInsertCompare", BindingFlags.NonPublic | BindingFlags.Static);
			DateTime t = new DateTime(2026, 12, 1);
			// The to-do list is shared static state, so it is emptied before and after.
			CState.listBingObsToDo.Clear();
			// Inserted in the order 1, 3, 2, 0 with creation times t plus that many days; the
			// sorted result shows that each insert finds its place instead of appending.
			foreach (int day in new[] { 1, 3, 2, 0 })
				insert.Invoke(null, new object[] { new UserItem(t.AddDays(day), t, "day" + day, 0, "g" + day, "", "l" + day, CState.dateNull, 0) });
			Assert.Equal(new[] { "day0", "day1", "day2", "day3" }, CState.listBingObsToDo.Select(x => x.content));
			CState.listBingObsToDo.Clear();
		}

		[Fact]
		public void QQAndWeChatSignInGiveTheUserTheServiceLogsIn() {
			UserOpenShare qq = CState.userShare = frmLogin.SignInQQ(Grant(CLoginQQ.GetUrl()));
			Assert.True(new CDBNet().Login(qq));
			UserOpenShare wx = CState.userShare = frmLogin.SignInWX(Grant(CLoginWX.GetUrl()));
			Assert.True(new CDBNet().Login(wx));
			Assert.Equal(new[] { "QQ", "WEIXIN" }, new[] { qq.open_type, wx.open_type });
			// Both sign-ins get a positive uid, and the two uids differ.
			Assert.True(qq.myUid > 0 && wx.myUid > 0 && qq.myUid != wx.myUid);
		}
	}
}
