// Stand-in for Microsoft.Office.Interop.Excel (Excel as an automation object). Only the members
// called; partial so other parts can add the members they call. A workbook is its file:
// SaveAs writes a copy of it under the new name.
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
	public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

	public partial interface Application
	{
		Workbooks Workbooks { get; }
		bool DisplayAlerts { get; set; }
		void Quit();
	}

	public partial class ApplicationClass : Application
	{
		readonly Workbooks iw_books = new Workbooks();
		public Workbooks Workbooks { get { return iw_books; } }
		public bool DisplayAlerts { get; set; }
		public void Quit() { }
	}

	public partial class Workbooks
	{
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
			object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
			object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
		{
			return new Workbook { is_file = Filename };
		}
	}

	public partial class Workbook
	{
		internal string is_file;

		public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
			object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
			object TextVisualLayout, object Local)
		{
			File.Copy(is_file, (string)Filename, true);
			is_file = (string)Filename;
		}

		public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
	}
}
