// Stand-in for System.Management (WMI), whose Mono version throws NotImplementedException. Only what
// FormRegister calls: a query of Win32_NetworkAdapter (MACAddress, AdapterTypeID), answered from the
// network interfaces Linux lists under /sys/class/net. Compiled into the program (CS0436: these win).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
	public class ObjectQuery
	{
		public readonly string QueryString;
		public ObjectQuery(string as_query) { QueryString = as_query; }
	}

	public class ManagementObject
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		public object this[string as_name]
		{
			get { object lo; return values.TryGetValue(as_name, out lo) ? lo : null; }
			set { values[as_name] = value; }
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		internal readonly List<ManagementObject> items = new List<ManagementObject>();
		public int Count { get { return items.Count; } }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public class ManagementObjectSearcher
	{
		readonly ObjectQuery query;
		public ManagementObjectSearcher(ObjectQuery a_query) { query = a_query; }

		public ManagementObjectCollection Get()
		{
			ManagementObjectCollection lc = new ManagementObjectCollection();
			if (query.QueryString.IndexOf("Win32_NetworkAdapter", StringComparison.OrdinalIgnoreCase) < 0 || !Directory.Exists("/sys/class/net")) return lc;
			string[] la_dirs = Directory.GetDirectories("/sys/class/net");
			Array.Sort(la_dirs, StringComparer.Ordinal);
			foreach (string ls_dir in la_dirs)
			{
				string ls_mac = read(ls_dir, "address").ToUpperInvariant();
				ManagementObject lo = new ManagementObject();
				// ARPHRD_ETHER (1) is WMI's adapter type 0, Ethernet 802.3; other kinds keep Linux's number.
				// A zero address has no MAC.
				ushort li_type;
				lo["MACAddress"] = ls_mac == "" || ls_mac == "00:00:00:00:00:00" ? null : ls_mac;
				lo["AdapterTypeID"] = !ushort.TryParse(read(ls_dir, "type"), out li_type) ? (object)null : li_type == 1 ? (ushort)0 : li_type;
				lc.items.Add(lo);
			}
			return lc;
		}

		static string read(string as_dir, string as_file)
		{
			try { return File.ReadAllText(Path.Combine(as_dir, as_file)).Trim(); }
			catch (Exception) { return ""; }
		}
	}
}
