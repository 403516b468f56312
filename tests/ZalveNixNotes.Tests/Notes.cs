using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Reflection.Emit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalveNixNotes.Tests {
	/// <summary>
	/// Where the sticky-note program's jobs run below its window: its test mode (frmMain.isTest:
	/// DB.mdb in the working folder, a new one), the vendor stand-in server as the sync service and
	/// as the proxy to the sign-in hosts, and empty WPF types for Mono, which has no WPF: CDB reads
	/// frmMain.isTest, so frmMain's class has to load, though no window is ever made.
	/// </summary>
	public class Notes : IDisposable {
		static readonly string[] Framework = { "System.Windows.Window", "System.Windows.Shapes.Rectangle", "System.Windows.Controls.Canvas",
			"System.Windows.Controls.Grid", "System.Windows.Controls.TextBlock", "System.Windows.Controls.StackPanel",
			"System.Windows.Controls.ListBox", "System.Windows.Controls.TextBox", "System.Windows.Controls.WebBrowser" };
		static readonly string[] Core = { "System.Windows.Media.Brush", "System.Windows.Input.Cursor",
			"System.Windows.TextDecorationCollection", "System.Windows.Interop.HwndSource" };
		public static readonly string Dir = Path.Combine(Path.GetTempPath(), "zalveNixNotesTest", Guid.NewGuid().ToString("N"));
		Process server;

		static Notes() {
			AppDomain.CurrentDomain.AssemblyResolve += (s, e) => {
				string name = new AssemblyName(e.Name).Name;
				string[] types = name == "PresentationFramework" ? Framework : name == "PresentationCore" ? Core : null;
				if (types == null) return null;
				AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Run);
				ModuleBuilder mb = ab.DefineDynamicModule(name);
				foreach (string t in types) mb.DefineType(t, TypeAttributes.Public).CreateType();
				if (name == "PresentationFramework") {
					TypeBuilder connector = mb.DefineType("System.Windows.Markup.IStyleConnector", TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract);
					connector.DefineMethod("Connect", MethodAttributes.Public | MethodAttributes.Abstract | MethodAttributes.Virtual,
						typeof(void), new[] { typeof(int), typeof(object) });
					connector.CreateType();
				}
				return ab;
			};
			Directory.CreateDirectory(Dir);
			Environment.CurrentDirectory = Dir;
		}

		public Notes() {
			TestMode();
			server = Process.Start(new ProcessStartInfo("python3",
				Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/vendor_server/server.py") + " --port 0") {
				UseShellExecute = false, RedirectStandardOutput = true });
			string url = "http://127.0.0.1:" + server.StandardOutput.ReadLine().Split(' ')[2];
			Environment.SetEnvironmentVariable("ZALVENIX_NOTES_URL", url);
			Environment.SetEnvironmentVariable("http_proxy", url);
			ServicePointManager.ServerCertificateValidationCallback = (a, b, c, d) => true;
			ZalveNix.CState.dBNet = new ZalveNix.CDBNet();
		}

		/// <summary>
		/// compiled only once the WPF types above can be found
		/// </summary>
		static void TestMode() {
			ZalveNix.frmMain.isTest = true;
		}

		public void Dispose() {
			server.Kill();
			server.WaitForExit();
		}
	}

	[CollectionDefinition("notes")]
	public class NotesCollection : ICollectionFixture<Notes> { }
}
