/*
 * Checks that autostart can be switched on and off both through the registry and through a
 * start-up shortcut, and that the time helpers and a parsed login reply give the values the
 * program's jobs rely on.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Xunit;
using ZalveNix;

namespace ZalveNixNotes.Tests {
	[Collection("notes")]
	public class AutostartTests {
		[Fact]
		public void RegistryAndShortcutSetAndClear() {
			string exe = typeof(CShortcut).Assembly.Location;
			Assert.True(CRegistry.SetAutoRun(exe, true));
			Assert.True(CRegistry.GetAutoRun(exe));
			Assert.True(CRegistry.SetAutoRun(exe, false));
			Assert.False(CRegistry.GetAutoRun(exe));

			CShortcut cut = new CShortcut();
			// The shortcut's final path is taken before the shortcut exists, so that Read and
			// DelStart can be pointed at it afterwards.
			string started = cut.GetCutFullPath(CString.ExeLnkName);
			cut.SetStart(cut.Write(exe, CString.ExeLnkName));
			Assert.Equal(exe, cut.Read(started));
			cut.DelStart(started);
			Assert.False(File.Exists(started));
		}

		[Fact]
		public void TimesAndServiceRepliesAsTheJobsUseThem() {
			DateTime t = new DateTime(2024, 5, 6, 7, 8, 9);
			Assert.Equal("2024-05-06 07:08:09", t.ToDateTimeStr());
			// The time survives a round trip through a timestamp string, so whole seconds must be
			// kept.
			Assert.Equal(t, Timestamp.StampToDateTime(Timestamp.DateTimeToStamp(t).ToString()));
			CParaRetLogin login = JsonConvert.DeserializeObject<CParaRetLogin>("{\"err_code\":0,\"err_msg\":\"\",\"uid\":4294967297}");
			// 4294967297 is 2^32 + 1, so only a 64-bit uid can hold it.
			Assert.Equal(4294967297L, login.uid);
		}
	}
}
