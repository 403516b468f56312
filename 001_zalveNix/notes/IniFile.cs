// The settings files the first commit reads and lacks: IniFile (Set.ini: window place, pin, view,
// serial) and ConfigOperate (Config.ini beside it: the "数据库连接" switch), as plain ini text.
using System;
using System.Collections.Generic;
using System.IO;

namespace ZalveNix
{
	/// <summary>
	/// Each call reads the file anew and each write rewrites it whole; nothing is cached.
	/// </summary>
	class IniFile
	{
		string path;

		public IniFile(string path)
		{
			this.path = path;
		}

		public string IniReadValue(string section, string key)
		{
			string current = "";
			// A missing file reads as no lines. The first matching key line in the section wins,
			// and a line written as "key = value" with spaces does not match.
			foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
			{
				string l = line.Trim();
				if (l.StartsWith("[") && l.EndsWith("]"))
					current = l.Substring(1, l.Length - 2);
				else if (current == section && l.StartsWith(key + "="))
					return l.Substring(key.Length + 1);
			}
			// A missing section, a missing key and an empty value all return "".
			return "";
		}

		public void IniWriteValue(string section, string key, string value)
		{
			List<string> lines = new List<string>(File.Exists(path) ? File.ReadAllLines(path) : new string[0]);
			int sectionAt = lines.FindIndex(l => l.Trim() == "[" + section + "]");
			if (sectionAt < 0)
			{
				lines.Add("[" + section + "]");
				sectionAt = lines.Count - 1;
			}
			// The scan stops at the next header, so a new key goes at the end of its own section:
			// writing y=2 to A in "[A] x=1 [B]" puts it just before [B].
			int end = sectionAt + 1;
			while (end < lines.Count && !lines[end].Trim().StartsWith("["))
			{
				if (lines[end].Trim().StartsWith(key + "="))
				{
					lines[end] = key + "=" + value;
					File.WriteAllLines(path, lines);
					return;
				}
				end++;
			}
			lines.Insert(end, key + "=" + value);
			File.WriteAllLines(path, lines);
		}

		public int IniReadInt(string section, string key, int def)
		{
			int value;
			// A missing or non-numeric value returns def.
			return int.TryParse(IniReadValue(section, key), out value) ? value : def;
		}

		public void IniWriteInt(string section, string key, int value)
		{
			IniWriteValue(section, key, value.ToString());
		}
	}

	class ConfigOperate
	{
		static IniFile Ini()
		{
			return new IniFile(Path.Combine(CMethod.GetDocumentPath(), "Config.ini"));
		}

		public static bool GetValueBool(string section, string key)
		{
			// Only the exact text "1" counts as true.
			return Ini().IniReadValue(section, key) == "1";
		}

		public static void SetValue(string section, string key, string value)
		{
			Ini().IniWriteValue(section, key, value);
		}
	}
}
