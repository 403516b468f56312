/*
 * Shows, edits and prints a yearly payment certificate for one child in a DataWindow grid. The
 * constructor picks the certificate titles from the type code. The Load handler reads the stamp
 * settings and then calls loadChild, which fills facility details, child details and charge lines
 * from the OLE DB database, sorts the lines and pads the grid with blank rows. The buttons print,
 * append or delete grid rows, or open the facility dialog. The checkboxes blank the relation
 * column or reload it, and toggle print preview. The mouse handlers let the borderless area of the
 * form drag the window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sybase.DataWindow;

namespace zalveNix
{
	/// <summary>
	/// FormYearChild에 대한 요약 설명입니다.
	/// </summary>
	public partial class FormYearChild : System.Windows.Forms.Form
    {
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxSpace;
		/// <summary>
		/// Year whose charges are selected; loadChild also writes it into the receipt period text.
		/// </summary>
		int ii_year;
		/// <summary>
		/// Certificate kind from 1 to 7, set once in the constructor. It chooses the titles there
		/// and, in loadChild, which charge columns become rows: 2 reads only the extra-expense
		/// columns, 1, 4 and 5 read only the two charge-money passes, and 3, 6 and 7 read both.
		/// </summary>
		int ii_type = 0;
		string is_purpose = "";
		/// <summary>
		/// Cursor offset taken at mouse-down, in the coordinates of whichever control raised the
		/// event; the mouse-move handler subtracts it from the screen position.
		/// </summary>
		Point ipt_mousePoint;
        int ii_childNo = 0;

        private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonSetup;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.CheckBox checkBoxRelation;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormYearChild()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
		}

		/// <summary>
		/// Only stores its arguments and rewrites the DataWindow setup here. All database reads
		/// wait for the Load event, so the titles set below are in place before any rows are added.
		/// Pass ai_purpose as plain text: it is later spliced between single quotes in a Modify
		/// expression.
		/// </summary>
		public FormYearChild( int ai_year, int ai_childNo,  int ai_type, string as_purpose)
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
			// Replaces the designer's library path, so zalvenix.pbl must sit next to the
			// executable.
			string ls_apppath = Application.StartupPath;
			// The connection string comes from a static on the main form, so that form must have
			// set it before this one is built.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			dw_list.LibraryList = ls_apppath + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_yearreceipt_child";
			ii_year = ai_year;
			ii_childNo = ai_childNo;
			ii_type = ai_type;
			is_purpose = as_purpose;
            // Each branch rewrites the four title texts of the DataWindow object. Any other type
            // code, including 1, keeps the titles defined in the object itself. The ~r sequences
            // are DataWindow line breaks inside the quoted text.
            if (ii_type == 2)
            {    //필요 경비
                dw_list.Modify("title_1.text = '필요 경비 납입 증명서'");
                dw_list.Modify("title_2.text = '필요 경비 납입 내역'");
                dw_list.Modify("title_3.text = '소득세법 시행령 제 113 조 제 1 항의 규정에 의하여~r~r상기와 같이 필요경비를 납입하였음을 증명합니다.'");
                dw_list.Modify("title_4.text = '위와 같이 필요 경비를 납입하였음을 증명합니다.'");
            }
            else if (ii_type == 3) //보육료와 필요경비 
            {    //필요 경비
                dw_list.Modify("title_1.text = '보육료와 필요 경비 납입 증명서'");
                dw_list.Modify("title_2.text = '보육료와 필요 경비 납입 내역'");
                dw_list.Modify("title_3.text = '소득세법 시행령 제 113 조 제 1 항의 규정에 의하여~r~r상기와 같이 보육료와 필요경비를 납입하였음을 증명합니다.'");
                dw_list.Modify("title_4.text = '위와 같이 보육료와 필요 경비를 납입하였음을 증명합니다.'");
            }
            else if (ii_type == 4) //특별활동
            {   
                dw_list.Modify("title_1.text = '특별 활동비 납입 증명서'");
                dw_list.Modify("title_2.text = '특별 활동비 납입 내역'");
                dw_list.Modify("title_3.text = '소득세법 시행령 제 113 조 제 1 항의 규정에 의하여~r~r상기와 같이 특별활동비를 납입하였음을 증명합니다.'");
                dw_list.Modify("title_4.text = '위와 같이 특별활동비를 납입하였음을 증명합니다.'");
            }
            else if (ii_type == 5) //보육료+특별활동
            {
                dw_list.Modify("title_1.text = '보육료와 특별 활동 납입 증명서'");
                dw_list.Modify("title_2.text = '보육료와 특별 활동 납입 내역'");
                dw_list.Modify("title_3.text = '소득세법 시행령 제 113 조 제 1 항의 규정에 의하여~r~r상기와 같이 보육료와 특별활동비를 납입하였음을 증명합니다.'");
                dw_list.Modify("title_4.text = '위와 같이 보육료와 특별활동비를 납입하였음을 증명합니다.'");
            }
            else if (ii_type == 6) //필수경비+특별활동
            {
                dw_list.Modify("title_1.text = '필요경비와 특별활동 납입증명서'");
                dw_list.Modify("title_2.text = '필요경비와 특별활동 납입내역'");
                dw_list.Modify("title_3.text = '소득세법 시행령 제113조 제1항의 규정에 의하여~r~r상기와 같이 필요경비와 특별활동비를 납입하였음을 증명합니다.'");
                dw_list.Modify("title_4.text = '위와 같이 필요경비와 특별활동비를 납입하였음을 증명합니다.'");
            }
            else if (ii_type == 7) //보육료+ 필수경비+특별활동
            {
                dw_list.Modify("title_1.text = '보육료,필요경비,특별활동비 납입 증명서'");
                dw_list.Modify("title_2.text = '보육료,필요경비,특별활동 납입 내역'");
                dw_list.Modify("title_3.text = '소득세법 시행령 제113조 제1항의 규정에 의하여~r~r상기와 같이 보육료,필요경비,특별활동비를 납입하였음을 증명합니다.'");
                dw_list.Modify("title_4.text = '위와 같이 보육료,필요경비,특별활동비를 납입하였음을 증명합니다.'");
            }
        }

		/// <summary>
		/// 사용하고 있는 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormYearChild));
			this.buttonPrint = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxSpace = new System.Windows.Forms.CheckBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.buttonSetup = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.checkBoxRelation = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(355, 7);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(81, 23);
			this.buttonPrint.TabIndex = 0;
			this.buttonPrint.Text = "프린터 출력하기";
			this.buttonPrint.Click += new System.EventHandler(this.button1_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_yearreceipt_child";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "D:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Horizontal;
			this.dw_list.Size = new System.Drawing.Size(685, 579);
			this.dw_list.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(10, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(495, 15);
			this.label1.TabIndex = 6;
			this.label1.Text = "[아동정보] 에서 작성하신 주소/주민등록번호가 연말 정산 영수증으로 연동됩니다.";
			this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormYearChild_MouseMove);
			this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormYearChild_MouseDown);
			// 
			// checkBoxSpace
			// 
			this.checkBoxSpace.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxSpace.Location = new System.Drawing.Point(221, 12);
			this.checkBoxSpace.Name = "checkBoxSpace";
			this.checkBoxSpace.Size = new System.Drawing.Size(111, 18);
			this.checkBoxSpace.TabIndex = 8;
			this.checkBoxSpace.Text = "용지 여백 보기";
			this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.checkBoxSpace_CheckedChanged);
			// 
			// buttonSetup
			// 
			this.buttonSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSetup.Location = new System.Drawing.Point(600, 7);
			this.buttonSetup.Name = "buttonSetup";
			this.buttonSetup.Size = new System.Drawing.Size(81, 23);
			this.buttonSetup.TabIndex = 10;
			this.buttonSetup.Text = "시설 관리";
			this.buttonSetup.Click += new System.EventHandler(this.buttonSetup_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAdd.Location = new System.Drawing.Point(438, 7);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(79, 23);
			this.buttonAdd.TabIndex = 11;
			this.buttonAdd.Text = "입력줄 추가";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDelete.Location = new System.Drawing.Point(519, 7);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(79, 23);
			this.buttonDelete.TabIndex = 12;
			this.buttonDelete.Text = "선택줄 삭제";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// checkBoxRelation
			// 
			this.checkBoxRelation.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxRelation.Location = new System.Drawing.Point(11, 12);
			this.checkBoxRelation.Name = "checkBoxRelation";
			this.checkBoxRelation.Size = new System.Drawing.Size(205, 18);
			this.checkBoxRelation.TabIndex = 13;
			this.checkBoxRelation.Text = "[대상 아동] 의 \'관계\' 란을 공백으로 설정하기";
			this.checkBoxRelation.CheckedChanged += new System.EventHandler(this.checkBoxRelation_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.checkBoxSpace);
			this.panel1.Controls.Add(this.buttonAdd);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.buttonSetup);
			this.panel1.Controls.Add(this.checkBoxRelation);
			this.panel1.Controls.Add(this.buttonDelete);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(685, 71);
			this.panel1.TabIndex = 14;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 71);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(685, 579);
			this.panel2.TabIndex = 15;
			// 
			// FormYearChild
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(685, 650);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormYearChild";
			this.Text = "보육료 연말정산";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormYearChild_MouseDown);
			this.Load += new System.EventHandler(this.FormYearChild_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormYearChild_MouseMove);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// AcceptText first pushes any value still being edited in a cell into the DataWindow
		/// buffer, so the printout includes it. Any exception from the print dialog is turned into
		/// a warning box.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			dw_list.AcceptText();					
			try
			{
				dw_list.PrintDialog();
			}
			catch (Exception e1)
			{
				MessageBox.Show("프린터 연결에 문제가 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}			
		}

		private void buttonPreview_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The stamp image has to be set before loadChild runs. If setting it fails, the method
		/// returns early: the connection is left open, loadChild never runs, and the purpose text
		/// is never set.
		/// </summary>
		private void FormYearChild_Load(object sender, System.EventArgs e)
		{
			string ls_SQL = "";
			bool lb_stamp = false;

			//도장표시여부
			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			ls_SQL = " select ";
			ls_SQL += "\t\tstamp6Chk ";
			ls_SQL += "\tfrom ";
			ls_SQL += "\t\tzalveNixInformation ";
			ls_SQL += "\twhere ";
			ls_SQL += "\t\tnoteid = ?";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_SQL, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			// Convert.ToString turns a null or DBNull scalar into an empty string, so a missing
			// row or empty flag counts as no stamp.
			if (Convert.ToString(oleDbCommand1.ExecuteScalar()) == "Y")
				lb_stamp = true;
			else
				lb_stamp = false;

			oleDbCommand1.Dispose();

			if (lb_stamp)
			{
				ls_SQL = " select ";
				ls_SQL += "\t\tstamp3 ";
				ls_SQL += "\tfrom ";
				ls_SQL += "\t\tzalveNixInformation ";
				ls_SQL += "\twhere ";
				ls_SQL += "\t\tnoteid = ?";

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_SQL, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
				string ls_stamp = "";
				try
				{
					// ExecuteScalar returns null when no row matches, and calling ToString on it
					// throws. The catch maps that case to an empty path, which skips the image
					// step.
					ls_stamp = (oleDbCommand1.ExecuteScalar()).ToString();
				}
				catch (Exception ex){
					ls_stamp = "";
				}
				oleDbCommand1.Dispose();

				if (ls_stamp != "")      
				{
					try
					{
						// The stored value is used as an image file path for the picture control
						// p_1. A path containing a single quote would break the quoted Modify
						// expression.
						dw_list.Modify("p_1.Filename = '" + ls_stamp + "'");
					}				
					catch (Exception e1)
					{
						MessageBox.Show("직인으로 지정한 이미지 파일이 삭제 또는 위치가 옮겨졌습니다." + 
							"\r\n\r\n[" + FormZalveNixMain.is_ezTitle + "] -> [환경설정] 에서 도장 이미지를 다시 등록해주십시오.", 
							FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);					
						return;
					}				
				}
			}

			// The connection is closed here even though loadChild opens it again immediately,
			// because loadChild also runs on its own from the relation checkbox.
			oleDbConnection1.Close();

			loadChild();
			// Runs after loadChild so the purpose text is written into the grid that now holds its
			// rows.
			dw_list.Modify("t_purpose.text = '" + is_purpose + "'");
		}

		private void buttonSet_Click(object sender, System.EventArgs e)
		{
			dw_list.AcceptText();								
			dw_list.PrintDialog(true);
		}

		private void checkBoxSpace_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxSpace.Checked)
			{
				this.Size = new Size(820, 720);	
				dw_list.PrintProperties.Preview = true;
			}
			else
			{
				this.Size = new Size(701, 688);				
				dw_list.PrintProperties.Preview = false;
			}
		}

		/// <summary>
		/// Adds rows to whatever the grid already holds, so callers that need a fresh load must
		/// Reset the grid first, as the relation checkbox does. Each data row repeats the child's
		/// details, one amount in chargeMoney1, a label in dateTitle and a kind in noteMemo. The
		/// rows are then sorted and the grid is padded to 17 rows.
		/// </summary>
		void loadChild()
		{
			string ls_SQL = "";
			string ls_Memo = "";
			string ls_chpname = "";
			string ls_chpjumin = "";
			string ls_chname = "";
			string ls_chjumin = "";
			string ls_chaddr = "";
			string ls_chpargb = "";

			int i, k;
			int li_rowPos;

			string ls_ChargeDateYear;

			// 현재 날짜
            string ls_ChargeDateMonth1, ls_ChargeDateDay1;
			DateTime myDatetime = DateTime.Now;
			ls_ChargeDateYear = myDatetime.Year.ToString();

			myDatetime = DateTime.Now;
			if (myDatetime.Month < 10)
				ls_ChargeDateMonth1 = "0" + (myDatetime.Month).ToString();
			else
				ls_ChargeDateMonth1 = (myDatetime.Month).ToString();

			myDatetime = DateTime.Now;
			if (myDatetime.Day < 10)
				ls_ChargeDateDay1 = "0" + (myDatetime.Day).ToString();
			else
				ls_ChargeDateDay1 = (myDatetime.Day).ToString();

			if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
				oleDbConnection1.Open();

			ls_SQL = " select ";
			ls_SQL += "\t\tnuseryName, businessCode, c_address ";
			ls_SQL += "\tfrom ";
			ls_SQL += "\t\tzalveNixInformation ";
			ls_SQL += "\twhere ";
			ls_SQL += "\t\tnoteid = ?";
            oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_SQL, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
			System.Data.OleDb.OleDbDataReader myReader1;
			myReader1 = oleDbCommand1.ExecuteReader();
            
            // 선생님 주소, 성명, 업무관리번호
			string ls_nuseryName = "";
			string ls_c_address = "";	
			string ls_businessCode = "";
			
			// When several rows match, the last one read wins. When none match, the three values
			// stay empty and empty texts are written below.
			while(myReader1.Read())
			{
				ls_nuseryName = myReader1.GetString(0);
				ls_c_address = myReader1.GetString(2);
				ls_businessCode = myReader1.GetString(1);
			}
			myReader1.Close();
			oleDbCommand1.Dispose();

			// These values go into quoted Modify expressions unchanged, so a single quote inside
			// them would break the expression.
			dw_list.Modify("owner.text = '" + ls_nuseryName + "'");
			dw_list.Modify("t_bc.text = '" + ls_businessCode + "'");
			dw_list.Modify("t_address.text = '" + ls_c_address + "'");
			dw_list.Modify("t_year.text = '" + ls_ChargeDateYear + "'");
		 	dw_list.Modify("t_month.text = '" + (DateTime.Now).Month.ToString() + "'");
			dw_list.Modify("t_day.text = '" + (DateTime.Now).Day.ToString() + "'");
            // Gives a full-year range from January to December of ii_year, written in year/month
            // form.
            dw_list.Modify("receiptdate.text = '(" + ii_year.ToString() + "/01 ~ " + ii_year.ToString() + "/12)'");
 
        // 아동 정보
			ls_SQL = " select ";
			ls_SQL += "\t\tchpname, chpjumin, chname, chjumin, chaddr, chpargb ";
			ls_SQL += "\tfrom ";
			ls_SQL += "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
			ls_SQL += "\twhere ";
			// The child number goes into the SQL as a literal, and the table name carries the
			// shared postfix. As above, the last matching row supplies the six fields.
			ls_SQL += "\t\tchildno = " + ii_childNo;
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_SQL, oleDbConnection1);
			myReader1 = oleDbCommand1.ExecuteReader();
			while(myReader1.Read())
			{
				ls_chpname = myReader1.GetString(0);
				ls_chpjumin = myReader1.GetString(1);
				ls_chname = myReader1.GetString(2);
				ls_chjumin = myReader1.GetString(3);
				ls_chaddr = myReader1.GetString(4);
				ls_chpargb = myReader1.GetString(5);
			}
			myReader1.Close();
			
			// 보육료 관련 내역
			li_rowPos = 0;

			// Every type except 2 takes both charge-money passes below.
			if (ii_type == 1 || ii_type == 3 || ii_type == 4 || ii_type == 5 || ii_type == 6 || ii_type == 7)
			{
				ls_SQL = " select ";
				ls_SQL += "\t\tchargeMoney, chargeMoneyText, chargeDateYear, chargeDateMonth, chargeDateDay, chargeGubun ";
				ls_SQL += " from ";
				ls_SQL += "\t\tchargeTable" + FormZalveNixMain.is_postfix + " ";
				ls_SQL += "\twhere ";
				ls_SQL += "\t\tchildno = " + ii_childNo ;
				ls_SQL += "\t\tand noteid = ? ";
				ls_SQL += "\t\tand ChargeDateYear = '" + ii_year + "'";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_SQL, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
				myReader1 = oleDbCommand1.ExecuteReader();
				while(myReader1.Read())
				{
					// Zero amounts never produce a row, in this pass or in the two later ones.
					if (myReader1.GetInt32(0) != 0)
					{
						// Types 1 and 3 drop lines whose chargeGubun is 9, and types 4 and 6 drop
						// lines whose chargeGubun is 6. Types 5 and 7 keep every non-zero line in
						// this pass.
						if ((ii_type == 1 || ii_type == 3) && myReader1.GetInt32(5) == 9)
                        {
                            // 수입+필요 경비 2가지 형태로 출력하는 경우는 제외
                        }
                        else if ((ii_type == 4 || ii_type == 6) && myReader1.GetInt32(5) == 6)
                        {    // 보육료+특별활동
                            // 특별활동만 또는 특별활동+필요경비인 경우만 제외
                        }
                        else
                        {
                            // InsertRow(0) appends after the last row and returns the new row
                            // number, which the SetItem calls below then target.
                            li_rowPos = dw_list.InsertRow(0);
                            dw_list.SetItemString(li_rowPos, "dateTitle", (ii_year + ls_Memo));
                            dw_list.SetItemString(li_rowPos, "chpname", ls_chpname);
                            dw_list.SetItemString(li_rowPos, "chpjumin", ls_chpjumin);
                            dw_list.SetItemString(li_rowPos, "chname", ls_chname);
                            dw_list.SetItemString(li_rowPos, "chjumin", ls_chjumin);
                            dw_list.SetItemString(li_rowPos, "chaddr", ls_chaddr);
                            dw_list.SetItemString(li_rowPos, "chpargb", ls_chpargb);
                            // Reading the checkbox here keeps a reload in step with it, since
                            // checkBoxRelation_CheckedChanged only blanks rows that already exist.
                            if (checkBoxRelation.Checked)
                            {
                                dw_list.SetItemString(li_rowPos, "chpargb", " ");
                            }

                            dw_list.SetItemDouble(li_rowPos, "chargeMoney1", myReader1.GetInt32(0));
                            // A non-blank chargeMoneyText replaces the year-only label set above.
                            // Otherwise the year, month and day columns are joined with no
                            // separator.
                            if (myReader1.IsDBNull(1) == false && myReader1.GetString(1).Trim() != "")
                            {
                                dw_list.SetItemString(li_rowPos, "dateTitle", myReader1.GetString(1));
                            }
                            else    // 예전 데이타는 연, 월, 일에서 처리
                            {
                                dw_list.SetItemString(li_rowPos, "dateTitle", myReader1.GetString(2) + myReader1.GetString(3) + myReader1.GetString(4));
                            }
                            // Only gubun 6 is labelled as tuition. Every other kept gubun,
                            // including 9 for types 4 to 7, is labelled as a special-activity fee.
                            if (myReader1.GetInt32(5) == 6)
                                dw_list.SetItemString(li_rowPos, "noteMemo", "보육료");
                            else
                                dw_list.SetItemString(li_rowPos, "noteMemo", "특별 활동비");

                        }
					}
				}
				myReader1.Close();
				oleDbCommand1.Dispose();

				// Second pass over the same records, reading the second amount column. There is no
				// gubun filter here, so every non-zero chargeMoney2 becomes a row.
				ls_SQL = " select ";
				ls_SQL += "\t\tchargeMoney2, chargeMoneyText2, chargeGubun ";
				ls_SQL += " from ";
				ls_SQL += "\t\tchargeTable" + FormZalveNixMain.is_postfix + " ";
				ls_SQL += "\twhere ";
				ls_SQL += "\t\tchildno = " + ii_childNo.ToString();
				ls_SQL += "\t\tand noteid = ? ";
				ls_SQL += "\t\tand ChargeDateYear = '" + ii_year + "'";

				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_SQL, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
				myReader1 = oleDbCommand1.ExecuteReader();
				while(myReader1.Read())
				{
					if (myReader1.GetInt32(0) != 0)
					{
						li_rowPos = dw_list.InsertRow(0);
						dw_list.SetItemString(li_rowPos, "dateTitle", (ii_year + ls_Memo));
						// Unlike the first pass, this pass and the extra-expense pass also fill
						// year1, month1 and day1 with today's date.
						dw_list.SetItemString(li_rowPos, "year1", ls_ChargeDateYear);
						dw_list.SetItemString(li_rowPos, "month1", (DateTime.Now).Month.ToString());
						dw_list.SetItemString(li_rowPos, "day1", (DateTime.Now).Day.ToString());
						
						dw_list.SetItemString(li_rowPos, "chpname", ls_chpname);
						dw_list.SetItemString(li_rowPos, "chpjumin", ls_chpjumin);
						dw_list.SetItemString(li_rowPos, "chname", ls_chname);
						dw_list.SetItemString(li_rowPos, "chjumin", ls_chjumin);
						dw_list.SetItemString(li_rowPos, "chaddr", ls_chaddr);
						dw_list.SetItemString(li_rowPos, "chpargb", ls_chpargb);
						if (checkBoxRelation.Checked)
						{
							dw_list.SetItemString(li_rowPos, "chpargb", " ");						
						}						

						dw_list.SetItemDouble(li_rowPos, "chargeMoney1", myReader1.GetInt32(0));
						// Adds the year to the text column, so the label starts with the year
						// number followed by chargeMoneyText2.
						dw_list.SetItemString(li_rowPos, "dateTitle", ii_year + myReader1.GetString(1));
						if (myReader1.GetInt32(2) == 6)
							dw_list.SetItemString(li_rowPos, "noteMemo", "보육료 수입");
						else
							dw_list.SetItemString(li_rowPos, "noteMemo", "특별 활동비");
					}				
				}
				myReader1.Close();
				oleDbCommand1.Dispose();
			}

			// 잡 경비
			if (ii_type == 2 || ii_type == 3 || ii_type == 6 || ii_type == 7)
			{
				// Extra-expense pass, run for types 2, 3, 6 and 7.
				ls_SQL = " select ";
				ls_SQL += "\t\tchargeEtcMoney, chargeEtcMoneyText, chargeGubun ";
				ls_SQL += " from ";
				ls_SQL += "\t\tchargeTable" + FormZalveNixMain.is_postfix + " ";
				ls_SQL += "\twhere ";
				ls_SQL += "\t\tchildno = " + ii_childNo.ToString();
				ls_SQL += "\t\tand noteid = ? ";
				ls_SQL += "\t\tand ChargeDateYear = '" + ii_year + "'";
				// This order only sets the order in which rows are appended. The final order comes
				// from the sort on dateTitle below.
				ls_SQL += "\torder by chargeEtcMoneyText desc ";
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_SQL, oleDbConnection1);
				oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password);
				myReader1 = oleDbCommand1.ExecuteReader();
				while(myReader1.Read())
				{
					if (myReader1.GetInt32(0) != 0)
					{
						li_rowPos = dw_list.InsertRow(0);
						dw_list.SetItemString(li_rowPos, "dateTitle", (ii_year + ls_Memo));
						dw_list.SetItemString(li_rowPos, "year1", ls_ChargeDateYear);
						dw_list.SetItemString(li_rowPos, "month1", (DateTime.Now).Month.ToString());
						dw_list.SetItemString(li_rowPos, "day1", (DateTime.Now).Day.ToString());
						
						dw_list.SetItemString(li_rowPos, "chpname", ls_chpname);
						dw_list.SetItemString(li_rowPos, "chpjumin", ls_chpjumin);
						dw_list.SetItemString(li_rowPos, "chname", ls_chname);
						dw_list.SetItemString(li_rowPos, "chjumin", ls_chjumin);
						dw_list.SetItemString(li_rowPos, "chaddr", ls_chaddr);
						dw_list.SetItemString(li_rowPos, "chpargb", ls_chpargb);
						if (checkBoxRelation.Checked)
						{
							dw_list.SetItemString(li_rowPos, "chpargb", " ");
						}

						dw_list.SetItemDouble(li_rowPos, "chargeMoney1", myReader1.GetInt32(0));
						dw_list.SetItemString(li_rowPos, "dateTitle", myReader1.GetString(1));
						// Gubun values 0, 1, 2 and 8 get labels. Any other value leaves noteMemo
						// empty on that row.
						if (myReader1.GetInt32(2) == 0)
							dw_list.SetItemString(li_rowPos, "noteMemo", "수익자부담금");
						else if (myReader1.GetInt32(2) == 1)
							dw_list.SetItemString(li_rowPos, "noteMemo", "입소비");
						else if (myReader1.GetInt32(2) == 2)
							dw_list.SetItemString(li_rowPos, "noteMemo", "현장학습비");
						else if (myReader1.GetInt32(2) == 8)
							dw_list.SetItemString(li_rowPos, "noteMemo", "기타필요경비");
					}				
				}
				myReader1.Close();
				oleDbCommand1.Dispose();
			}

			// DataWindow rows are numbered from 1, so k runs from 1 up to and including RowCount.
			// This stamps the facility's code and address on every data row before the padding
			// rows exist.
			if (dw_list.RowCount > 0)
			{
				for (k = 1; k < dw_list.RowCount + 1; k++)
				{
					dw_list.SetItemString(k, "businessCode", ls_businessCode);
					dw_list.SetItemString(k, "c_address", ls_c_address);
				}
			}
			oleDbConnection1.Close();

			if (dw_list.RowCount > 0)
			{
				// Sorting happens before padding, so the blank filler rows always stay after the
				// data lines.
				dw_list.SetSort("dateTitle a");
				dw_list.Sort();
			}

			// Appends blank rows until the grid holds 17. For example, 5 data rows get 12 blanks,
			// while 17 or more data rows get none.
			int li_currRowCount =  dw_list.RowCount;
			for (i = 0; i < 17 - li_currRowCount ; i++)
			{
				dw_list.InsertRow(0);
			}	
		}

		/// <summary>
		/// Opens the facility settings modally. The texts already written into the grid are not
		/// refreshed when the dialog closes.
		/// </summary>
		private void buttonSetup_Click(object sender, System.EventArgs e)
		{
			FormNuseryInfo window = new FormNuseryInfo();
			window.ShowDialog();				
		}

		/// <summary>
		/// Appends an empty row, makes it the current row and scrolls to it so it can be typed into
		/// straight away.
		/// </summary>
		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			int li_currRowCount;
			li_currRowCount = dw_list.InsertRow(0);
			dw_list.SetRow(li_currRowCount);
			dw_list.ScrollToRow(li_currRowCount);
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			// CurrentRow is below 1 when no row is current, for example when the grid is empty.
			// Otherwise the current row is removed from the grid.
			if (dw_list.CurrentRow < 1)
			{
				MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			dw_list.DeleteRow(dw_list.CurrentRow);
		}

        /// <summary>
        /// Checking the box blanks the relation cell on every row, including filler and user-added
        /// rows. Unchecking it clears the grid and rebuilds it from the database, so any rows typed
        /// or added by hand are lost.
        /// </summary>
        private void checkBoxRelation_CheckedChanged(object sender, System.EventArgs e)
        {
			if (checkBoxRelation.Checked)
			{
				for (int i = 1; i < dw_list.RowCount + 1; i++)
				{					
					dw_list.SetItemString(i, "chpargb", " ");
				}
			}
			else
			{
				dw_list.Reset();
				loadChild();
			}
		}
		
        private void labelClose_Click(object sender, System.EventArgs e)
        {
			this.Close();
        }

        /// <summary>
        /// Wired to both the form and label1, so a press on either can start a drag.
        /// </summary>
        private void FormYearChild_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			ipt_mousePoint = new Point(e.X, e.Y);
        }

        private void FormYearChild_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			if (e.Button == MouseButtons.Left)
			{
				// Cursor screen position minus the press offset keeps the point that was grabbed
				// under the cursor. For example, a press at (30, 10) with the cursor at (500, 300)
				// moves the window to (470, 290).
				int x = Control.MousePosition.X - ipt_mousePoint.X;
				int y = Control.MousePosition.Y - ipt_mousePoint.Y;
				this.SetDesktopLocation(x, y);
			}
	
        }

    }
}
