// The program's resources, whose .resx the first commit lacks: blank placeholder art and tray
// icon, and DB, the empty notes database CDB writes out as DB.mdb on first use.
using System.Drawing;

namespace ZalveNix.Properties
{
	class Resources
	{
		public static Bitmap todo折页默认 { get { return new Bitmap(40, 40); } }
		public static Bitmap done折页默认 { get { return new Bitmap(40, 40); } }
		public static Bitmap ToDo2 { get { return new Bitmap(80, 80); } }
		public static Bitmap Done2 { get { return new Bitmap(80, 80); } }
		public static Bitmap 用户 { get { return new Bitmap(20, 20); } }
		public static Bitmap pin1 { get { return new Bitmap(20, 20); } }
		public static Bitmap pin2 { get { return new Bitmap(20, 20); } }
		public static Bitmap 刷新 { get { return new Bitmap(20, 20); } }
		public static Bitmap 关闭 { get { return new Bitmap(20, 20); } }
		public static Bitmap 方形手机 { get { return new Bitmap(16, 16); } }
		public static Bitmap Del2 { get { return new Bitmap(16, 16); } }
		public static Bitmap tipBack { get { return new Bitmap(16, 16); } }
		public static Bitmap tipDone { get { return new Bitmap(16, 16); } }
		public static Icon Noteicon { get { return Icon.FromHandle(new Bitmap(16, 16).GetHicon()); } }

		/// <summary>
		/// An empty file: the OleDb stand-in makes an empty Jet file from the schema DB.sql that
		/// ships beside the program.
		/// </summary>
		public static byte[] DB { get { return new byte[0]; } }
	}
}
