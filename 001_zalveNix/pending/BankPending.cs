// TEMPORARY build scaffold of the bank branch (not the program's code): an empty stand-in for the
// facility-information screen of the children part, which FormBankToNote's bank-settings button
// opens, so this branch builds before that part lands on main. It goes as soon as that part is
// merged from main. No job or test of the bank part runs through it.
namespace zalveNix {
	using System.Windows.Forms;

	public class FormNuseryInfo : Form { }
}
