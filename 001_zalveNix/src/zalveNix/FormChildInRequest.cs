/*
 * Runs an admission request form that creates one child record from a single DataWindow row. On
 * load, the form appends that row, puts today's date in yyyyMMdd form into chindate, and fills the
 * classno dropdown from classTable plus is_postfix, filtered by noteid. Saving checks that a name
 * was entered and that the ID is not already stored under the same noteid. It then inserts the row
 * into childTable plus is_postfix and sets ib_save, which blocks any later save. oleDbConnection1
 * and the oleDbCommand1 field are shared and reused by the save and dropdown paths, and every
 * method reads row 1, so Load must run first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data;
using System.Data.OleDb;
using Microsoft.Win32;
using Sybase.DataWindow;

namespace zalveNix {
	public class FormChildInRequest : System.Windows.Forms.Form {
        private Button		buttonSave;
        private Button		buttonPrint;
        private DataWindowControl	dw_list;
        private Label		label1;
        private Panel		panel1;
        private Panel		panel2;
        private OleDbConnection	oleDbConnection1;
        private OleDbConnection	oleDbConnection2;
        private OleDbCommand oleDbCommand1;

        /// <summary>
        /// Becomes true only after the insert succeeds, so one form instance can create at most one
        /// child row. Later clicks only show a warning.
        /// </summary>
        private bool ib_save = false;

        private System.ComponentModel.Container components = null;

        public FormChildInRequest() {
            InitializeComponent();

            string	ls_root = System.Windows.Forms.Application.StartupPath;

            // Reads the static value once, when the form is built; later changes to
            // FormZalveNixMain.is_cs do not reach this form's connection.
            this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            // Replaces the absolute designer path, so zalvenix.pbl must sit in the executable's
            // startup folder.
            this.dw_list.LibraryList = ls_root + @"\zalvenix.pbl";
            // Assigned after LibraryList, so the object name is resolved against the
            // startup-folder library, not the designer path.
            this.dw_list.DataWindowObject = "dw_childin1";
        }

        protected override void Dispose( bool disposing ) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Wires the Load handler, so the row and dropdown setup in FormChildInRequest_Load runs
        /// when the form is first shown; panel1 holds the buttons at the top and panel2 fills the
        /// rest with dw_list.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager	resources = new System.Resources.ResourceManager( typeof(FormChildInRequest) );
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSave
            // 
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSave.Location = new System.Drawing.Point( 9, 9 );
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(102, 23);
            this.buttonSave.TabIndex = 35;
            this.buttonSave.Text = "현재 내용 저장";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPrint.Location = new System.Drawing.Point( 657, 9 );
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.TabIndex = 34;
            this.buttonPrint.Text = "프린트";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // dw_list
            // 
            this.dw_list.DataWindowObject = "dw_childin1";
            this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_list.Location = new System.Drawing.Point( 0, 0 );
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.TrackScroll;
            this.dw_list.Size = new System.Drawing.Size(752, 653);
            this.dw_list.TabIndex = 33;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point( 121, 17 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(376, 23);
            this.label1.TabIndex = 36;
            this.label1.Text = "신청서 내용데로 " + FormZalveNixMain.is_ezTitle + "에 아동 정보를 생성합니다";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.buttonSave);
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(752, 43);
            this.panel1.TabIndex = 37;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dw_list);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point( 0, 43 );
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(752, 653);
            this.panel2.TabIndex = 38;
            // 
            // FormChildInRequest
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(752, 696);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormChildInRequest";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "입소 신청서";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormChildInRequest_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
		/*
	*	프린트 버튼을 누르면
	*/
	private void buttonPrint_Click( object sender, System.EventArgs e ) {
        double		ldb_dwwidth = 660;
        double		ldb_mdiwith = 720;
        double		ldb_per;
        int			li_dwzoom;

        // With the fixed values, 660 / 720 * 100 = 91.67, and Convert.ToInt32 rounds this to 92.
        ldb_per = ldb_dwwidth / ldb_mdiwith * 100;

        li_dwzoom = Convert.ToInt32(ldb_per);

        // The zoom is not put back after printing, so it stays at 92 afterwards.
        dw_list.Modify("Datawindow.zoom='" + li_dwzoom.ToString() + "'");

        try {
            // Any exception from the print dialog ends in a generic printer warning, and
            // exp.Message is not shown.
            dw_list.PrintDialog();
        }
        catch( Exception exp ) {
            string	ls_msg = exp.Message;

            MessageBox.Show("현재 프린터 연결에 문제가 있습니다.\r\n\r\n프린터 연결을 확인해주십시오.",
                FormZalveNixMain.is_ezTitle,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            return;
        }
	}

	private void buttonSave_Click( object sender, System.EventArgs e ) {
        // ib_save is checked before anything else, so a form that already created its child never
        // queries the database again.
        if( ib_save ) {
            MessageBox.Show("아동정보에 등록한 아동입니다.\r\n\r\n[아동 정보] 메뉴에서 직접 정정해주십시오.",
                FormZalveNixMain.is_ezTitle,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            return;
        }

        // 신청서 데이터를 저장함
        saveChild();
	}

	/*
	*	신청 문서내용을 DB에 기록
	*/
	private void saveChild() {
        // Commits any value still in the edit control to row 1, so the reads below see the last
        // thing typed.
        dw_list.AcceptText();

        if( dw_list.GetItemString(1, "chname").Trim() == "" ) {
            MessageBox.Show("아동 이름을 입력해주십시오.",
                            FormZalveNixMain.is_ezTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
            return;
        }

        // Opened only if closed; each return after this point closes the connection again.
        if( oleDbConnection1.State == System.Data.ConnectionState.Closed ) {
            oleDbConnection1.Open();
        }

        // The table name is built by concatenation, while the values are bound through positional
        // ? markers; OleDb binds by order, so the Parameters.Add calls must match the marker
        // order.
        string	ls_sql = " select ";
        ls_sql +=		"\t\tchildno ";
        ls_sql +=		"\tfrom ";
        ls_sql +=		"\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
        ls_sql +=		"\twhere ";
        ls_sql +=		"\t\tnoteid = ? ";
        ls_sql +=		"\t\tand chjumin = ?";

        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
        // Rows are scoped by noteid bound from FormZalveNixMain.is_password. The insert stores the
        // same value, so the new child lands in the scope this lookup searched.
        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password );
        oleDbCommand1.Parameters.Add("chjumin", dw_list.GetItemString(1, "chjumin") );

        string	ls_chno = "";
        try {
            ls_chno = oleDbCommand1.ExecuteScalar().ToString().Trim();
        }
        catch( Exception exp ) {
            string	ls_msg = exp.Message;
            ls_chno = "";
        }

        oleDbCommand1.Dispose();

        // When no row matches, ExecuteScalar returns null and the ToString call throws. The catch
        // turns that into an empty string, so a returned child number stops the save here, but
        // only when an ID was typed (an empty ID matches the children stored without one).
        if( ls_chno != "" && dw_list.GetItemString(1, "chjumin").Trim() != "" ) {
            oleDbConnection1.Close();
            MessageBox.Show("주민등록번호가 중복되는 아동이 있습니다.",
                                FormZalveNixMain.is_ezTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            return;
        }


        // The insert names 32 columns and has 32 markers, and 32 parameters follow in the same
        // order; any column added or moved must change all three together.
        ls_sql =		" insert ";
        ls_sql +=		"\tinto childTable" + FormZalveNixMain.is_postfix + " ";
        ls_sql +=		"\t\t(chjumin, chname, chbirth, chobschk, chobsgrd, chafter, chcaretm, chcaregb, ";
        ls_sql +=		"\t\tcharea, chstatus, chindate, choutdate, zipcode, chaddr, chforeign, chcaregbd, ";
        ls_sql +=		"\t\tchthree, chsidate, chpargb, chpname, chpmail, chptel, classNo, chtel, noteid, chblood, chsex, chhealth, chpjumin, chmemo, chmemo2, chvisible) ";
        ls_sql +=		"\tvalues ";
        ls_sql +=		"\t\t(?, ?, ?, ?, ?, ?, ?, ?, ";
        ls_sql +=		"\t\t?, ?, ?, ?, ?, ?, ?, ?, ";
        ls_sql +=		"\t\t?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

        oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);

        oleDbCommand1.Parameters.Add("chjumin", dw_list.GetItemString(1, "chjumin"));
        oleDbCommand1.Parameters.Add("chname", dw_list.GetItemString(1, "chname"));
        oleDbCommand1.Parameters.Add("chbirth", dw_list.GetItemString(1, "chbirth"));
        oleDbCommand1.Parameters.Add("chobschk", dw_list.GetItemString(1, "chobschk"));
        oleDbCommand1.Parameters.Add("chobsgrd", dw_list.GetItemString(1, "chobsgrd"));
        oleDbCommand1.Parameters.Add("chafter", dw_list.GetItemString(1, "chafter"));
        oleDbCommand1.Parameters.Add("chcaretm", dw_list.GetItemString(1, "chcaretm"));
        oleDbCommand1.Parameters.Add("chcaregb", dw_list.GetItemString(1, "chcaregb"));
        oleDbCommand1.Parameters.Add("charea", dw_list.GetItemString(1, "charea"));
        oleDbCommand1.Parameters.Add("chstatus", dw_list.GetItemString(1, "chstatus"));
        oleDbCommand1.Parameters.Add("chindate", dw_list.GetItemString(1, "chindate"));
        oleDbCommand1.Parameters.Add("choutdate", dw_list.GetItemString(1, "choutdate"));
        oleDbCommand1.Parameters.Add("zipcode", dw_list.GetItemString(1, "zipcode"));
        oleDbCommand1.Parameters.Add("chaddr", dw_list.GetItemString(1, "chaddr"));
        oleDbCommand1.Parameters.Add("chforeign", dw_list.GetItemString(1, "chforeign"));
        oleDbCommand1.Parameters.Add("chcaregbd", dw_list.GetItemString(1, "chcaregbd"));
        oleDbCommand1.Parameters.Add("chthree", dw_list.GetItemString(1, "chthree"));
        oleDbCommand1.Parameters.Add("chsidate", dw_list.GetItemString(1, "chsidate"));
        oleDbCommand1.Parameters.Add("chpargb", dw_list.GetItemString(1, "chpargb"));
        oleDbCommand1.Parameters.Add("chpname", dw_list.GetItemString(1, "chpname"));
        oleDbCommand1.Parameters.Add("chpmail", dw_list.GetItemString(1, "chpmail"));
        oleDbCommand1.Parameters.Add("chptel", dw_list.GetItemString(1, "chptel"));
        oleDbCommand1.Parameters.Add("classNo", dw_list.GetItemString(1, "classNo"));
        oleDbCommand1.Parameters.Add("chtel", dw_list.GetItemString(1, "chtel"));
        oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
        oleDbCommand1.Parameters.Add("chblood", dw_list.GetItemString(1, "chblood"));
        oleDbCommand1.Parameters.Add("chsex", dw_list.GetItemString(1, "chsex"));
        oleDbCommand1.Parameters.Add("chhealth", dw_list.GetItemString(1, "chhealth"));
        oleDbCommand1.Parameters.Add("chpjumin", dw_list.GetItemString(1, "chpjumin"));
        oleDbCommand1.Parameters.Add("chmemo", dw_list.GetItemString(1, "chmemo"));
        oleDbCommand1.Parameters.Add("chmemo2", dw_list.GetItemString(1, "chmemo2"));
        // Every row created here is marked visible with "Y", whatever the form holds.
        oleDbCommand1.Parameters.Add("chvisible", "Y");

        // If the insert fails, the raw error is shown and the connection is closed; ib_save stays
        // false, so the user can correct the form and save again.
        try {
            oleDbCommand1.ExecuteNonQuery();
        }
        catch( Exception exp ) {
            MessageBox.Show(exp.Message);
            oleDbConnection1.Close();
            return;
        }

        oleDbCommand1.Dispose();

        oleDbConnection1.Close();

        // Set only after ExecuteNonQuery returned without an exception.
        ib_save = true;

        MessageBox.Show("아동 정보를 생성하였습니다.\r\n\r\n지금 내용을 프린터 할 수 있으며, 아동 정보를 바꾸시려면 [아동 정보] 메뉴에서 정정할 수 있습니다.",
                        FormZalveNixMain.is_ezTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
	}

	/*
	*	신청서에 반 코드를 드롭다운 리스트박스에 코드 목록 생성
	*/
	private void readChildClassDw() {
		// Fills the child DataWindow behind the classno column with code and name pairs.
		DataWindowChild	dwc;
		bool		lb_open = false;

		dwc = this.dw_list.GetChild("classno");

		// 데이터베이스가 연결되어 있지 않으면 연결한다.
		if( this.oleDbConnection1.State == System.Data.ConnectionState.Closed ) {
			// Records whether this method opened the connection, so it closes only a connection it
			// opened itself.
			lb_open = true;
		}

		if( lb_open ) {
			this.oleDbConnection1.Open();
		}

		try {
			string	ls_sql;

			ls_sql = " select ";
			ls_sql += "\t\tclasscode, classname ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tclassTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ?";

			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand( ls_sql, this.oleDbConnection1 );
			this.oleDbCommand1.Parameters.Add( "noteid", FormZalveNixMain.is_password );

			System.Data.OleDb.OleDbDataReader	oleDbDataReader1 = this.oleDbCommand1.ExecuteReader();

			// Clears earlier entries first, so calling the method again does not duplicate the
			// list.
			dwc.Reset();

			while( oleDbDataReader1.Read() ) {
				// InsertRow(0) appends at the end, and the returned row number is the row that
				// gets written.
				int li_insrow = dwc.InsertRow( 0 );

				// 두번째 인수로 지정된 열의 값을 세번째 인수로 지정된 행의 값으로 설정합니다. 이 메서드는 문자열 값에서만 실행할 수 있습니다. 이 메서드로 다른 값을 설정할 수 없는 경우 SetItem 메서드를 사용하십시오.
				dwc.SetItemString( li_insrow, "classno", oleDbDataReader1.GetString(0) );
				// Reader columns 0 and 1 (classcode, classname) go into child columns classno and
				// classname. Any exception in the query or the reads is caught below and ignored,
				// leaving whatever entries were added so far.
				dwc.SetItemString( li_insrow, "classname", oleDbDataReader1.GetString(1) );
			}

			// Selects the first class only when at least one exists; an empty classTable leaves
			// the dropdown empty.
			if( dwc.RowCount > 0 ) {
				dwc.SetRow(1);
			}

			oleDbDataReader1.Close();
			this.oleDbCommand1.Dispose();
		}
		catch( Exception exp ) {
			string		ls_msg = exp.Message;
		}

		if( lb_open ) {
			this.oleDbConnection1.Close();
		}

		// Commits and redraws dw_list, so the rebuilt dropdown is shown.
		this.dw_list.AcceptText();
		this.dw_list.Refresh();
	}

	/*
	*	새롭게 생성할때는 입소 신청서의 입력날짜를 오늘로 강제 설정.
	*/
	private void FormChildInRequest_Load(object sender, System.EventArgs e) {
		// Appends the single row that every other method reads as row 1.
		dw_list.InsertRow(0);

		int		li_year = System.DateTime.Now.Year;
		int		li_month = System.DateTime.Now.Month;
		int		li_day = System.DateTime.Now.Day;
		// Month and day are zero-padded to two digits: month 3 becomes "03" and day 15 stays "15",
		// so chindate becomes the four-digit year followed by "0315".
		string	ls_date = li_year.ToString();

		if( li_month < 10 ) {
			ls_date += "0" + li_month.ToString();
		}
		else {
			ls_date += li_month.ToString();
		}

		if( li_day < 10 ) {
			ls_date += "0" + li_day.ToString();
		}
		else {
			ls_date += li_day.ToString();
		}

		dw_list.SetItemString(1, "chindate", ls_date);

		// Runs after the row exists, because the classno dropdown belongs to dw_list's columns.
		this.readChildClassDw();
	}
    }
}
