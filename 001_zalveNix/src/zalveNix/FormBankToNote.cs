namespace zalveNix
{
	using System.Threading; 
    using System.Management; 
	using System.Data.OleDb;
	using System.ComponentModel;	
	using System.Windows.Forms;
    using AxSHDocVw;
    using Sybase.DataWindow;
    using mshtml;
	/// <summary>
	/// Summary description for FormBankToNote.
	/// </summary>
    public partial class FormBankToNote : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private Sybase.DataWindow.DataWindowControl dw_list;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelBankInfo;
        private System.Threading.AutoResetEvent FirstDocCompleted;
        private System.Threading.AutoResetEvent LastDocCompleted;
        private int CompletedDoc;
        private int ExpectedDoc;
        private System.Windows.Forms.ListBox listBoxStatus;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private AxSHDocVw.AxWebBrowser axWebBrowser1;
        private System.Windows.Forms.CheckBox checkBoxNew;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button1;
        private System.Data.OleDb.OleDbConnection oleDbConnection2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button button2;
        private Sybase.DataWindow.DataWindowControl dw_bank;
        private System.Windows.Forms.Button buttonDivide;
        private System.Windows.Forms.CheckBox checkBoxSelectAll;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxSCode;
        private System.Windows.Forms.ComboBox comboBoxSCodeName;
        private System.Windows.Forms.Button buttonBatchApply;
        private System.Windows.Forms.CheckBox checkBoxAutoCode;
        private System.Windows.Forms.CheckBox checkBoxWithoutSCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerTo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panelDate;
        /// <summary>
        /// Field initializers run before the constructor body, so this browser instance exists
        /// before InitializeComponent is called.
        /// </summary>
        private SHDocVw.InternetExplorer ie2 = new SHDocVw.InternetExplorerClass();

        string is_bankType = "국민은행";
        string is_bankAccount = "";
        string is_bankID = "";
        string is_sn = "";
        string is_bankPassword = "";
        string is_bankName = "";
        bool ib_retrieve = false;
        int ii_dragStartRow = 0;
        string is_bankIDPass = "";
        bool ib_ieLoaded = false;
        string is_step ="";
        
        private lanrerelAutoNote.WBHlpr.WBHlpr Htmlhandle = new lanrerelAutoNote.WBHlpr.WBHlpr();
        private System.ComponentModel.Container components = null;

		public FormBankToNote()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string ls_curpath = System.Windows.Forms.Application.StartupPath;

			// The connection string comes from a static field on the main form, which must already
			// be set before this form is constructed.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
            
			// Shown before any fetch so the status list is never empty.
			listBoxStatus.Items.Add("거래내역 가져오기 클릭해주세요");
			// Both DataWindow controls read the same library file from the startup folder, so
			// zalvenix.pbl must be deployed beside the executable or setting DataWindowObject
			// fails.
			dw_list.LibraryList = ls_curpath+"\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_banktonote";

            dw_bank.LibraryList = ls_curpath + "\\zalvenix.pbl";
            // dw_bank uses the same dw_banktonote object as dw_list, so the two grids share one
            // column layout.
            dw_bank.DataWindowObject = "dw_banktonote";

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false the call comes from the finalizer, where other managed
			// objects must not be touched.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base form is released whether or not disposing is true.
			base.Dispose( disposing );
		}

       
	}
}
