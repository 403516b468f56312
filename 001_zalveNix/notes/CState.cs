// The members of CState (CListSql.cs) that frmMain and the sync read and the first commit lacks.
// The WPF-typed ones are properties and methods, so CState itself loads where WPF is absent (Mono).
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZalveNix
{
	partial class CState
	{
		public static bool IsAttached = false;
		/// <summary>update_timeNet of an item the cloud has not stamped yet</summary>
		public static DateTime dateNull = new DateTime(1970, 1, 1);
		/// <summary>UpdateData's window: this many days back from now</summary>
		public static int days = -30;
		/// <summary>0 shows ToDo, 1 shows Done</summary>
		public static int stateModify = 0;
		public static bool is_start_up = false;
		public static bool is_Inset = false;
		public static CString cTipTxt = new CString();
		public static IniFile ini;
		public static SortableObservableCollection<UserItem> listBingObsToDo = new SortableObservableCollection<UserItem>();
		public static SortableObservableCollection<UserItem> listBingObsDone = new SortableObservableCollection<UserItem>();

		public static Color color1 { get { return Color.FromRgb(0xFF, 0xF4, 0xB8); } }
		public static Color color2 { get { return Color.FromRgb(0xEE, 0xEE, 0xEE); } }
		public static Color colorTitle { get { return Color.FromRgb(0xF2, 0xD2, 0x7E); } }

		public static Brush CvtBmpToBsh(System.Drawing.Bitmap bmp)
		{
			MemoryStream ms = new MemoryStream();
			bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
			BitmapImage img = new BitmapImage();
			img.BeginInit();
			img.StreamSource = ms;
			img.EndInit();
			return new ImageBrush(img);
		}

		/// <summary>
		/// Done shows the date on the first row of each day only (see frmMain.DoneTimeAddItem).
		/// </summary>
		public static void ObsSetVisible(SortableObservableCollection<UserItem> list)
		{
			for (int i = 0; i < list.Count; i++)
				list[i].isTimeVisible = i == 0 || list[i].client_update_time.Date != list[i - 1].client_update_time.Date;
		}
	}
}
