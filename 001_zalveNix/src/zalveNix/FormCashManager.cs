/*
 * Sets up a cash-manager window: the constructor copies the shared connection string from
 * FormZalveNixMain into this form's OleDb connection and binds seven DataWindow controls to
 * objects in zalvenix.pbl, which is looked up in the application's startup folder. The row, code
 * and flag fields below start at their defaults here and hold form state. modifyZoom lets other
 * code reset the print DataWindow's zoom, and Dispose releases the designer's component container.
 */
namespace zalveNix {
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Sybase.DataWindow;
	using System.Data.OleDb;

	public partial class FormCashManager : Form {
		private Point ipt_mousePoint;
		private bool ib_exit = false;
		/// <summary>
		/// Static, so one value is shared by every instance of this form, and each new instance
		/// sets it back to true in its constructor.
		/// </summary>
		public static bool ib_serverChk;
		DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonAdd;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Panel panelCash;
		/// <summary>
		/// Starts as an empty string, not null, so it can be used as a string before a value is
		/// assigned.
		/// </summary>
		private string is_closingDate = "";
		private string is_nowServerDate = "";
		private bool ib_retrieve;
		private bool ib_dwEntered = false;
		private int ii_lineType = 0;
		private System.Windows.Forms.ComboBox comboBoxDataType;
		private bool ib_Budget1000 = true;
		private Sybase.DataWindow.DataWindowControl dw_report_data;
		private bool ib_enterKey = false;
		private System.Windows.Forms.Button buttonCopy;
		private System.Windows.Forms.Button buttonAddPay;
		private System.Windows.Forms.Button buttonAddCharge;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		private string is_showPrintDate = "Y";
		private Sybase.DataWindow.DataWindowControl dw_excel;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button buttonAutoChargeSave;
		private int ii_dragStartRow = 0;
		/// <summary>
		/// Starts empty with the form. Each code list has a parallel text list, so an entry is
		/// meant to sit at the same index in both lists.
		/// </summary>
		private System.Collections.ArrayList ial_incomeCode = new System.Collections.ArrayList();
		private System.Collections.ArrayList ial_incomeCodeText = new System.Collections.ArrayList();
		private System.Collections.ArrayList ial_outputCode = new System.Collections.ArrayList();
		private System.Collections.ArrayList ial_outputCodeText = new System.Collections.ArrayList();
		private int ii_memoType = 1;
		private Sybase.DataWindow.DataWindowControl dw_print;
		private System.Windows.Forms.Label labelMakeProofNo;
		private System.Windows.Forms.Label labelSelectAll;
		private System.Windows.Forms.Label labelMoveDown;
		private System.Windows.Forms.Label labelMoveUp;
		private System.Windows.Forms.Label labelExcel;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label labelFromExcel;
		private System.Windows.Forms.Button button2;
		private bool ib_prevMonthSumChk = false;
		private Sybase.DataWindow.DataWindowControl dw_printBatchTitle;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label labelPrintAll;
		private System.Windows.Forms.Label labelPrint;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private Sybase.DataWindow.DataWindowControl dw_group;
		private Sybase.DataWindow.DataWindowControl dw_listCopy;
		private System.Windows.Forms.Button buttonAddNewLine;
		private System.Windows.Forms.RadioButton radioButtonDefaultDataType1;
		private System.Windows.Forms.RadioButton radioButtonDefaultDataType2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Label labelGuide1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label labelClosePrint;
		private System.Windows.Forms.Label labelPrintPreview;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.CheckBox checkBoxAuto;

		/// <summary>
		/// Sets ib_serverChk and ib_retrieve before InitializeComponent runs, so both values are
		/// already in place when the designer code executes.
		/// </summary>
		public FormCashManager() {
			ib_serverChk = true;
			ib_retrieve = false;
			InitializeComponent();

			// The library path is built from the startup folder and a backslash; for a startup
			// path of C:\App the result is C:\App\zalvenix.pbl.
			string ls_workpath = System.Windows.Forms.Application.StartupPath;

			// The string is copied once here, so a later change to FormZalveNixMain.is_cs does not
			// reach this form's connection.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// The lines below dereference the controls and the connection, so they rely on
			// InitializeComponent having assigned them first.
			this.dw_list.LibraryList = ls_workpath + "\\zalvenix.pbl";			// 라이브러리 리스트 설정
			this.dw_list.DataWindowObject = "dw_cashmanager";					// DW 오브젝트 설정

			// dw_list, dw_listCopy and dw_group all load the same dw_cashmanager object, so the
			// three controls share one column layout.
			this.dw_listCopy.LibraryList = ls_workpath + "\\zalvenix.pbl";		// 라이브러리 리스트 설정
			this.dw_listCopy.DataWindowObject = "dw_cashmanager";				// DW 오브젝트 설정

			this.dw_group.LibraryList = ls_workpath + "\\zalvenix.pbl";			// 라이브러리 리스트 설정
			this.dw_group.DataWindowObject = "dw_cashmanager";					// DW 오브젝트 설정

			this.dw_print.LibraryList = ls_workpath + "\\zalvenix.pbl";			// 라이브러리 리스트 설정
			this.dw_print.DataWindowObject = "dw_printcashmanager";					// DW 오브젝트 설정

			this.dw_report_data.LibraryList = ls_workpath + "\\zalvenix.pbl";	// 라이브러리 리스트 설정
			this.dw_report_data.DataWindowObject = "dw_xml_noteData";			// DW 오브젝트 설정

			this.dw_excel.LibraryList = ls_workpath + "\\zalvenix.pbl";			// 라이브러리 리스트 설정
			this.dw_excel.DataWindowObject = "dw_cashmanager_excel";			// DW 오브젝트 설정

			this.dw_printBatchTitle.LibraryList = ls_workpath + "\\zalvenix.pbl";
			this.dw_printBatchTitle.DataWindowObject = "dw_print_title";
		}

		/// <summary>
		/// Uses a DataWindow Modify expression to set the print view's zoom back to 100 percent,
		/// and only dw_print is changed.
		/// </summary>
		public void modifyZoom() {
			this.dw_print.Modify("datawindow.zoom = '100'");
		}

		#region Code Designer generated code
		/// <summary>
		/// The component container is disposed only on an explicit dispose and only when the
		/// designer created it; base.Dispose runs in every case.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
