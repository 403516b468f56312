/*
 * Starts the Python vendor server once, takes its port from its first output line, and publishes
 * the address as Url and http_proxy, killing the process at exit.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace zalveNix.Tests {
	/// <summary>
	/// Starts the vendor stand-in server (stubs/vendor_server) once for the test run and points
	/// http_proxy at it, as the README's start does.
	/// </summary>
	public static class VendorServer {
		static Process process;
		public static string Url;

		public static string RepoRoot {
			get {
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "zalveNix.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
				return dir;
			}
		}

		public static void Start() {
			// Later calls return early, so one server runs per process.
			if (process != null) return;
			// Each start uses a new, uniquely named data directory under the temp folder.
			string data = Path.Combine(Path.GetTempPath(), "zalveNixVendor", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(data);
			process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(RepoRoot, "stubs/vendor_server/server.py") + "\" --port 0 --data \"" + data + "\"") {
				UseShellExecute = false, RedirectStandardOutput = true });
			string line = process.StandardOutput.ReadLine();
			Url = "http://127.0.0.1:" + line.Substring("listening on ".Length).Trim();
			Environment.SetEnvironmentVariable("http_proxy", Url);
			AppDomain.CurrentDomain.ProcessExit += delegate { try { process.Kill(); } catch (Exception) { } };
		}
	}
}
