// TEMPORARY build scaffold of the pay branch (not the program's code): an empty stand-in for
// FormPrint (print part, branch print) that the pay screens name, so this branch builds before the
// print part lands on main. It goes as soon as FormPrint is merged from main. No job or test of the
// pay part runs through it.
namespace zalveNix {
	using System.Windows.Forms;

	public class FormPrint : Form {
		public FormPrint(string as_printName, string as_dwNname, string as_noteNo, string as_title) { }
		public void batchPrint() { }
		public int getPrintPages() { return 0; }
	}
}
