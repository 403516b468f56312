using System.IO;

namespace zalveNix.Tests {
	/// <summary>
	/// The programs keep their files in Application.StartupPath, which under the test host is the
	/// SDK's TestHostNetFramework folder, shared by every test run on this machine: a test process
	/// holds this lock from its first use of that folder until it ends, so runs take turns.
	/// </summary>
	public static class TestHostLock {
		static FileStream held;

		public static void Take() {
			if (held != null) return;
			held = new FileStream(Path.Combine(Path.GetTempPath(), "zalveNix.testhost.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			Mono.Unix.Native.Flock whole = new Mono.Unix.Native.Flock { l_type = Mono.Unix.Native.LockType.F_WRLCK };
			Mono.Unix.Native.Syscall.fcntl((int)held.SafeFileHandle.DangerousGetHandle(), Mono.Unix.Native.FcntlCommand.F_SETLKW, ref whole);
		}
	}
}
