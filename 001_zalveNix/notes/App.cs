// The sticky-note program's start, which the first commit lacks: creates frmMain and runs it.
using System;
using System.Windows;

namespace ZalveNix
{
	public class App : Application
	{
		[STAThread]
		public static void Main()
		{
			new App().Run(new frmMain());
		}
	}
}
