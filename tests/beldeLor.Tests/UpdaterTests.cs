using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace beldeLor.Tests {
	/// <summary>
	/// The updater's jobs, driven through Form1 as Main starts it, against the stand-in update server
	/// (stubs/vendor_server, --updates Updates) reached through http_proxy. Form1 keeps its files in
	/// Application.StartupPath (under the test host, the SDK's TestHostNetFramework folder): the test
	/// lays them there and takes them away after.
	/// </summary>
	public sealed class UpdaterTests : IDisposable {
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		/// <summary>
		/// Prefix that the last test expects of the message shown when the server can't be reached.
		/// </summary>
		const string Failed = "업데이트 서버 접속에 문제가 있습니다.";
		static Process server;
		/// <summary>
		/// Zero until the first start, so the server picks a port; later restarts reuse it.
		/// </summary>
		static int port;
		static readonly string Repo = FindRepo();
		static readonly string Updates = Path.Combine(Path.GetTempPath(), "beldeLorTest" + Guid.NewGuid().ToString("N"));
		static readonly string Home = Application.StartupPath;
		/// <summary>
		/// Texts of message boxes the timer closed; Update stops waiting on the first one, and most
		/// tests expect none.
		/// </summary>
		readonly List<string> messages = new List<string>();
		/// <summary>
		/// A WinForms timer ticks only while messages are pumped, as Pump and DoEvents do.
		/// </summary>
		readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
		Form1 form;

		public UpdaterTests() {
			zalveNix.Tests.TestHostLock.Take();
			// Clears what an earlier test in the same process left, so each test starts with just
			// the notice and version files.
			if (Directory.Exists(Updates)) Directory.Delete(Updates, true);
			Directory.CreateDirectory(Path.Combine(Updates, "updateFile"));
			File.WriteAllText(Path.Combine(Updates, "zalvenixUpdateNotice.htm"), "새 버전 안내\r\n장부 3.0", System.Text.Encoding.Default);	// the server's files are in the Windows code page
			File.WriteAllText(Path.Combine(Updates, "zalvenixVersion.html"), "3.0");
			// Restarts the server only if none is running, e.g. after the no-server test killed
			// it.
			StartServer();
			// 메시지 상자는 타이머가 읽고 확인을 눌러 닫습니다.
			timer.Tick += delegate {
				// Copied first because closing a form changes Application.OpenForms while it is
				// being enumerated.
				foreach (Form f in new ArrayList(Application.OpenForms)) {
					if (f.GetType().Name != "MessageBoxForm" || !f.Visible) continue;
					messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
					// DialogResult is set before Close so that the Show call returns OK.
					f.DialogResult = DialogResult.OK;
					f.Close();
				}
			};
			timer.Start();
		}

		static string FindRepo() {
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "zalveNix.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			return dir;
		}

		static void StartServer() {
			if (server != null && !server.HasExited) return;
			// Reusing the first port keeps the http_proxy that Mono read at the first request
			// valid after a restart.
			server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Repo, "stubs/vendor_server/server.py") + "\" --port " + port + " --updates \"" + Updates + "\"") {
				UseShellExecute = false, RedirectStandardOutput = true });
			// The first output line is "listening on " followed by the port number.
			port = int.Parse(server.StandardOutput.ReadLine().Substring("listening on ".Length));
			// Mono's WebRequest reads http_proxy once, at the first request. Form1 leaves the file list's
			// and the version page's answers open (it runs once a process); the runs here would queue
			// behind them at the proxy's default two connections.
			System.Net.ServicePointManager.DefaultConnectionLimit = 100;
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
			// Ignores the error if the server has already exited.
			AppDomain.CurrentDomain.ProcessExit += delegate { try { server.Kill(); } catch (Exception) { } };
		}

		static void Put(string path, string text) {
			path = Path.Combine(Updates, path);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
		}

		static T Get<T>(object owner, string name) {
			return (T)owner.GetType().GetField(name, Any).GetValue(owner);
		}

		static void Click(object owner, string name) {
			// Invokes the protected OnClick directly, which raises Click without a mouse or a
			// shown window.
			typeof(Control).GetMethod("OnClick", Any).Invoke(Get<Control>(owner, name), new object[] { EventArgs.Empty });
		}

		static void Pump(Func<bool> done, int seconds = 20) {
			DateTime end = DateTime.Now.AddSeconds(seconds);
			// Returns quietly on timeout; callers assert afterwards.
			while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
		}

		/// <summary>Starts the updater as Main does, with the server's file list, and waits for its end.</summary>
		Form1 Update(string list) {
			// Each list line is local path, colon, server path, equals sign, version and
			// semicolon; every list ends with the zalvenixUpdate.OK entry, and its file is served
			// too.
			Put("zalvenixUpdateFileList.htm", list + "zalvenixUpdate.OK:zalvenixUpdate.OK=1;\r\n");
			Put("updateFile/zalvenixUpdate.OK", "ok");
			form = new Form1();
			form.Show();
			// 창이 처음 활성화될 때 다운로드가 시작됩니다 (Xvfb 에는 창 관리자가 없습니다).
			typeof(Form1).GetMethod("Form1_Activated", Any).Invoke(form, new object[] { form, EventArgs.Empty });
			Pump(() => Get<bool>(form, "ib_updateOK") || messages.Count > 0);
			// A further half second of pumping lets work after the success flag run before the
			// test looks.
			DateTime end = DateTime.Now.AddMilliseconds(500);
			Pump(() => DateTime.Now > end);
			return form;
		}

		static string Version(string fileName) {
			// Reads the version recorded in the updater's SQLite file in Home; with no row the
			// scalar is null.
			using (SqliteConnection cn = new SqliteConnection("Data Source=" + Path.Combine(Home, "zalvenixUpdate.mdb"))) {
				cn.Open();
				SqliteCommand cmd = cn.CreateCommand();
				cmd.CommandText = "select fileVersion from updateFileTable where fileName = ?";
				cmd.Parameters.Add(new SqliteParameter { Value = fileName });
				return (string)cmd.ExecuteScalar();
			}
		}

		[Fact]
		public void TheNoticeIsShown() {
			form = new Form1();
			// The constructor alone fills the box; CRLF and the Korean text have to come through
			// unchanged.
			Assert.Equal("새 버전 안내\r\n장부 3.0", Get<TextBox>(form, "textBox1").Text);
		}

		[Fact]
		public void OnlyNewerFilesAreDownloadedWithProgress() {
			Put("updateFile/beldeLorTestA.dll", "a1");
			Put("updateFile/beldeLorTestB.dll", "b1");
			string list = "beldeLorTestA.dll:beldeLorTestA.dll=1;\r\n";
			// The first run installs A and B at version 1; the second raises only B to 2.
			Update(list + "beldeLorTestB.dll:beldeLorTestB.dll=1;\r\n").Dispose();
			Put("updateFile/beldeLorTestB.dll", "b2");
			Update(list + "beldeLorTestB.dll:beldeLorTestB.dll=2;\r\n");
			Assert.Empty(messages);
			string[] fetched = Array.ConvertAll(Directory.GetFiles(Path.Combine(Home, "updateFile")), Path.GetFileName);
			Array.Sort(fetched, StringComparer.Ordinal);
			// After the second run the download folder holds only B and the marker, so A at an
			// unchanged version was not fetched again.
			Assert.Equal(new[] { "beldeLorTestB.dll", "zalvenixUpdate.OK" }, fetched);
			Assert.Equal(100, Get<Batte.Utilities.Controls.SmoothProgressBar>(form, "totalProgressBar").Value);
			Assert.Equal(100, Get<Batte.Utilities.Controls.SmoothProgressBar>(form, "currentProgressBar").Value);
			Assert.Equal("100 %", Get<Label>(form, "labelTotalPercent").Text);
			// The new B has been copied into Home.
			Assert.Equal("b2", File.ReadAllText(Path.Combine(Home, "beldeLorTestB.dll")));
		}

		[Fact]
		public void FilesGoIntoPlaceWithSubFoldersAndNoneOutside() {
			Put("updateFile/beldeLorTestSub/beldeLorTestC.dll", "c1");
			Put("updateFile/beldeLorTestEvil.dll", "evil");
			// The first local path has a backslash subfolder; the second starts with ..\ and
			// points above Home.
			Update("beldeLorTestSub\\beldeLorTestC.dll:beldeLorTestSub/beldeLorTestC.dll=1;\r\n..\\beldeLorTestEvil.dll:beldeLorTestEvil.dll=1;\r\n");
			Assert.Empty(messages);
			Assert.Equal("c1", File.ReadAllText(Path.Combine(Home, "beldeLorTestSub", "beldeLorTestC.dll")));
			// Nothing may be written into Home's parent, and the run still ends with its OK button
			// shown.
			Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(Home), "beldeLorTestEvil.dll")));
			Assert.True(Get<Button>(form, "buttonOK").Visible);
		}

		[Fact]
		public void VersionsAreRecorded() {
			Put("updateFile/beldeLorTestA.dll", "a7");
			Update("beldeLorTestA.dll:beldeLorTestA.dll=7;\r\n");
			Assert.Equal("7", Version("beldeLorTestA.dll"));
		}

		[Fact]
		public void ReloadStartsTheUpdaterAgain() {
			string exe = Path.Combine(Home, "zalvenixWebUpdate.exe");
			// A shell script that writes a .started file next to itself shows that Reload launched
			// it; chmod makes it runnable.
			File.WriteAllText(exe, "#!/bin/sh\necho started > \"$0.started\"\n");
			Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
			form = new Form1();
			Click(form, "buttonReload");
			Pump(() => File.Exists(exe + ".started"), 10);
			Assert.True(File.Exists(exe + ".started"));
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void ManualUpdateFetchesTheInstaller() {
			Put("updateFile/ManualUpdate.exe", "installer");
			// The working folder and PATH are process-wide, so both are saved here and restored in
			// finally.
			string dir = Path.Combine(Updates, "browser"), cwd = Environment.CurrentDirectory, path = Environment.GetEnvironmentVariable("PATH");
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			// Puts the iexplore stub ahead of the rest of PATH so that it is the program started.
			Environment.SetEnvironmentVariable("PATH", Path.Combine(Repo, "stubs/iexplore") + ":" + path);
			try {
				form = new Form1();
				Click(form, "buttonManualUpdate");
				Pump(() => File.Exists(Path.Combine(dir, "ManualUpdate.exe")), 10);
			} finally {
				Environment.CurrentDirectory = cwd;
				Environment.SetEnvironmentVariable("PATH", path);
			}
			Assert.Equal("installer", File.ReadAllText(Path.Combine(dir, "ManualUpdate.exe")));
		}

		/// <summary>
		/// The built beldeLor.exe started as the README's start does, with the stand-in server stopped: its message
		/// (read from Mono's trace of MessageBox.Show), closed with Enter, and a clean end.
		/// </summary>
		[Fact]
		public void NoServerEndsWithTheUpdatersMessage() {
			// With the server stopped, the updater can't connect; the next test's constructor
			// starts it again on the same port.
			server.Kill();
			server.WaitForExit();
			// Mono's trace writes an ENTER line for each MessageBox call; the regex below takes
			// the text of its string argument.
			ProcessStartInfo start = new ProcessStartInfo("mono", "--trace=T:System.Windows.Forms.MessageBox beldeLor.exe") {
				WorkingDirectory = Path.Combine(Repo, "002_beldeLor/bin/Debug/net48"), UseShellExecute = false,
				RedirectStandardOutput = true, StandardOutputEncoding = System.Text.Encoding.UTF8 };
			start.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + port;
			using (Process updater = Process.Start(start)) {
				// Up to 150 waits of 200 ms, sending Enter to a window named OK on each turn.
				for (int i = 0; i < 150 && !updater.WaitForExit(200); i++) X11.PressEnter("OK");
				if (!updater.HasExited) updater.Kill();
				Assert.Equal(0, updater.ExitCode);
				MatchCollection shown = Regex.Matches(updater.StandardOutput.ReadToEnd(), @"ENTER: System\.Windows\.Forms\.MessageBox:Show \(.*?\)\(\[STRING:[^:]*:([^\]]*)");
				// Exactly one message box, whose text starts with Failed.
				Assert.StartsWith(Failed, ((Match)Assert.Single(shown)).Groups[1].Value);
			}
		}

		/// <summary>Enter on a window of the X display named name (libX11's XSendEvent; Mono hands keys to its focused control).</summary>
		static class X11 {
			[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
			[DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
			[DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
			[DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int n);
			[DllImport("libX11.so.6")] static extern int XFetchName(IntPtr display, IntPtr w, out IntPtr name);
			[DllImport("libX11.so.6")] static extern int XFree(IntPtr data);
			[DllImport("libX11.so.6")] static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
			[DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr w, bool propagate, IntPtr mask, IntPtr xevent);
			[DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);

			/// <summary>
			/// Depth-first search from w for a window whose name equals name; returns IntPtr.Zero
			/// when none matches.
			/// </summary>
			static IntPtr Find(IntPtr display, IntPtr w, string name) {
				IntPtr text, root, parent, children;
				int n;
				// A nonzero result with a non-null pointer means the window has a name, which is
				// freed after the compare.
				if (XFetchName(display, w, out text) != 0 && text != IntPtr.Zero) {
					bool found = Marshal.PtrToStringAnsi(text) == name;
					XFree(text);
					if (found) return w;
				}
				if (XQueryTree(display, w, out root, out parent, out children, out n) == 0) return IntPtr.Zero;
				try {
					for (int i = 0; i < n; i++) {
						// children is an array of window ids, read one pointer width apart.
						IntPtr f = Find(display, Marshal.ReadIntPtr(children, i * IntPtr.Size), name);
						if (f != IntPtr.Zero) return f;
					}
				} finally { if (children != IntPtr.Zero) XFree(children); }
				return IntPtr.Zero;
			}

			public static void PressEnter(string name) {
				// 192 bytes is the size of an XEvent on LP64.
				IntPtr display = XOpenDisplay(IntPtr.Zero), xevent = Marshal.AllocHGlobal(192);
				try {
					IntPtr w = Find(display, XDefaultRootWindow(display), name);
					// With no such window yet, nothing is sent; the caller tries again on its next
					// turn.
					if (w == IntPtr.Zero) return;
					foreach (int type in new[] { 2, 3 }) {	// KeyPress, KeyRelease: an XKeyEvent (LP64 offsets)
						// Zeroed before each event so that no field of the press carries over to
						// the release.
						for (int i = 0; i < 192; i += 4) Marshal.WriteInt32(xevent, i, 0);
						Marshal.WriteInt32(xevent, 0, type);
						// XKeyEvent fields: display at 24, window at 32, root at 40.
						Marshal.WriteIntPtr(xevent, 24, display);
						Marshal.WriteIntPtr(xevent, 32, w);
						Marshal.WriteIntPtr(xevent, 40, XDefaultRootWindow(display));
						Marshal.WriteInt32(xevent, 84, XKeysymToKeycode(display, (IntPtr)0xff0d));	// Return
						// Keycode at 84, and same_screen at 88 set to 1.
						Marshal.WriteInt32(xevent, 88, 1);
						// Mask 1 is KeyPressMask, 2 is KeyReleaseMask.
						XSendEvent(display, w, false, (IntPtr)(type == 2 ? 1 : 2), xevent);
					}
					// Sends the queued events before the display closes.
					XFlush(display);
				} finally {
					Marshal.FreeHGlobal(xevent);
					XCloseDisplay(display);
				}
			}
		}

		public void Dispose() {
			timer.Stop();
			if (form != null) form.Dispose();
			// Includes SQLite's -wal and -shm side files and the file one folder above Home;
			// File.Delete does not throw for a missing file.
			foreach (string name in new[] { "zalvenixUpdate.mdb", "zalvenixUpdate.mdb-wal", "zalvenixUpdate.mdb-shm", "beldeLorTestA.dll", "beldeLorTestB.dll", "zalvenixWebUpdate.exe", "zalvenixWebUpdate.exe.started", "../beldeLorTestEvil.dll" })
				File.Delete(Path.Combine(Home, name));
			// Folders the updater makes in Home, deleted with their contents.
			foreach (string name in new[] { "updateFile", "BackUp", "beldeLorTestSub" })
				if (Directory.Exists(Path.Combine(Home, name))) Directory.Delete(Path.Combine(Home, name), true);
		}
	}
}
