// Stand-in for DataWindow .NET (Sybase.DataWindow): enums, event arguments and handlers the program names.
using System;
using System.Windows.Forms;

namespace Sybase.DataWindow
{
	public enum DataBuffer { Primary }
	public enum DataWindowBuffer { Primary }
	public enum ItemChangedAction { Accept, Reject, RejectAndAllowFocusChange, Reset }
	public enum DataWindowBorderStyle { None, Fixed3D }
	public enum FileSaveAsEncoding { Ansi = 0, UTF8 = 1, Utf16LE = 2, UTF16LittleEndian = 2, SystemCodePage = 4 }
	public enum FileSaveAsType { Excel = 0, Text = 1, Excel5 = 14, Pdf = 17, Excel8 = 18 }
	public enum DataWindowScrollBars { NoScrollBar, Horizontal, Vertical, Both, HorizontalVertical, VerticalHorizontal, VerticalAndHorizontal, UseThemes, UseShowScrollBar, BothDirectional, VerticalScrollBar, TrackScroll, NonSmoothing }

	public enum ScrollAction { LineUp, LineDown }

	public delegate void ItemChangedEventHandler(object sender, ItemChangedEventArgs e);
	public delegate void ItemFocusChangedEventHandler(object sender, ItemFocusChangedEventArgs e);
	public delegate void EditChangedEventHandler(object sender, EditChangedEventArgs e);
	public delegate void RowFocusChangedEventHandler(object sender, RowFocusChangedEventArgs e);
	public delegate void RowFocusChangingEventHandler(object sender, RowFocusChangingEventArgs e);
	public delegate void DataWindowKeyDownEventHandler(object sender, KeyEventArgs e);

	public class ItemChangedEventArgs : EventArgs
	{
		public int RowNumber;
		public string ColumnName;
		public string Data;
		public ItemChangedAction Action = ItemChangedAction.Accept;
	}
	public class ItemFocusChangedEventArgs : EventArgs
	{
		public int RowNumber;
		public string ColumnName;
	}
	public class EditChangedEventArgs : EventArgs
	{
		public int RowNumber;
		public string ColumnName;
		public string Data;
	}
	public class RowFocusChangedEventArgs : EventArgs
	{
		public int RowNumber;
	}
	public class RowFocusChangingEventArgs : EventArgs
	{
		public int CurrentRowNumber;
		public int NewRowNumber;
		public bool Cancel;
	}
}

namespace Sybase.DataWindow.Util { internal class UtilNamespace { } }
namespace DataWindow { internal class DataWindowNamespace { } }
