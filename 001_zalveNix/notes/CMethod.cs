// Helpers the notes program calls as CMethod.* and the first commit lacks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace ZalveNix
{
	class CMethod
	{
		/// <summary>
		/// The program's own folder under My Documents (DB.mdb, Set.ini, Log), made on first use.
		/// </summary>
		public static string GetDocumentPath()
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), CString.ExeName);
			Directory.CreateDirectory(path);
			return path;
		}

		public static string GetNewGuid()
		{
			return Guid.NewGuid().ToString();
		}

		/// <summary>
		/// lower-case hex MD5 of the UTF-8 text: the checksum the sync service gets
		/// </summary>
		public static string GetMD5(string s)
		{
			byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s ?? ""));
			return string.Concat(hash.Select(b => b.ToString("x2")));
		}

		public static string GetIPReal2()
		{
			List<string> list = NetWork.GetLocalIPlist();
			return list.Count > 0 ? list[0] : "";
		}

		/// <summary>
		/// MAC addresses as xx:xx:xx:xx:xx:xx, the form CParaLogin names
		/// </summary>
		public static List<string> GetMacByIPConfig()
		{
			return NetworkInterface.GetAllNetworkInterfaces()
				.Select(n => string.Join(":", n.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("x2"))))
				.Where(m => m != "").ToList();
		}

		[DllImport("user32.dll")]
		public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(obj, i);
				T found = child as T ?? FindVisualChild<T>(child);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
