namespace zalveNix {
	public class FormChild : System.Windows.Forms.Form {
	}
}
