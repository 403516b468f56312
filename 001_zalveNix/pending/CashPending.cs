// TEMPORARY build scaffold of the cash branch (not the program's code): empty stand-ins for the
// screens of other parts that the cash book's files name, so this branch builds before those
// parts land on main. Each class goes as soon as its part is merged from main; whatever is left
// goes when the lead merges the part. No job or test of the cash part runs through these.
namespace zalveNix {
	using System;
	using System.Windows.Forms;

	public class FormPayInput : Form { public bool getSaveChk() { return false; } }
	public class FormPayList : Form { public bool getSaveCheck() { return false; } }
	public class FormNps : Form { }
}
