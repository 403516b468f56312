// TEMPORARY build scaffold of the cash branch (not the program's code): empty stand-ins for the
// screens of other parts that the cash book's files name, so this branch builds before those
// parts land on main. Each class goes as soon as its part is merged from main; whatever is left
// goes when the lead merges the part. No job or test of the cash part runs through these.
namespace zalveNix {
	using System;
	using System.Windows.Forms;

	public class FormPayInput : Form { public bool getSaveChk() { return false; } }
	public class FormChild : Form { }
	public class FormPayList : Form { public bool getSaveCheck() { return false; } }
	public class FormFixtureList : Form { public bool getSaveCheck() { return false; } }
	public class FormToDoCheck : Form { }
	public class FormNps : Form { }
	public class FormPrint : Form {
		public bool ib_auto = false;
		public FormPrint() { }
		public FormPrint(string as_printName, string as_dwNname, string as_noteNo, string as_title) { }
		public FormPrint(string as_printName, string as_dwNname, string as_title, string as_date, string as_memo, double ai_money, string as_proofNo, string as_sCode) { }
		public void button1_Click(object sender, EventArgs e) { }
		public bool checkPrinted() { return false; }
		public int getPrintPages() { return 1; }
		public bool checkSaved() { return false; }
		public void setPrintPage(int ai_now, int ai_total) { }
		public void setCheck(bool ab_pum, bool ab_stamp) { }
		public void setEnterToSpace(bool ab_check) { }
	}
}
