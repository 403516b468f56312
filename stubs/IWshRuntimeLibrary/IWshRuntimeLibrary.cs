// Stand-in for IWshRuntimeLibrary (the Windows Script Host object model), which CShortcut uses to
// write and read the autostart shortcut. Only the members called; a shortcut is a small text file
// of name=value lines, loaded again when CreateShortcut names an existing one.
using System.IO;

namespace IWshRuntimeLibrary
{
	public interface IWshShortcut
	{
		string TargetPath { get; set; }
		string Description { get; set; }
		string IconLocation { get; set; }
		void Save();
	}

	public class WshShell
	{
		public object CreateShortcut(string pathLink)
		{
			return new WshShortcut(pathLink);
		}
	}

	class WshShortcut : IWshShortcut
	{
		readonly string path;

		public string TargetPath { get; set; }
		public string Description { get; set; }
		public string IconLocation { get; set; }

		public WshShortcut(string path)
		{
			this.path = path;
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] pair = line.Split(new[] { '=' }, 2);
				if (pair[0] == "TargetPath") TargetPath = pair[1];
				else if (pair[0] == "Description") Description = pair[1];
				else if (pair[0] == "IconLocation") IconLocation = pair[1];
			}
		}

		public void Save()
		{
			File.WriteAllLines(path, new[] { "TargetPath=" + TargetPath, "Description=" + Description, "IconLocation=" + IconLocation });
		}
	}
}
