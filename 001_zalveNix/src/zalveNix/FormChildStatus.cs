/*
 * Shows one child's record in a DataWindow so it can be viewed and printed. The constructor points
 * the DataWindow at the library in the program's startup folder and stores the child number. On
 * Load, readChild first fills the class drop-down with rows from classTable, then queries
 * childTable for that child and copies selected columns into a new DataWindow row. Both table
 * names get FormZalveNixMain.is_postfix appended, and both queries bind
 * FormZalveNixMain.is_password, or an empty string when it is null, as the noteid filter.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.OleDb;

	/// <summary>
	/// Read-only sheet for one child, loaded from childTable plus FormZalveNixMain.is_postfix and
	/// limited to the current noteid.
	/// </summary>
	public class FormChildStatus : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox checkBoxSpace;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonPrint;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;

		/// <summary>
		/// Stays 0 when the parameterless constructor is used, so the query then asks for childNo =
		/// 0.
		/// </summary>
		private int ii_childNo = 0 ;

		private System.ComponentModel.Container components = null;

		public FormChildStatus()
		{
			InitializeComponent();
		}

		public FormChildStatus(int ai_childNo)
		{
			InitializeComponent();
			string				ls_syspgm_path = System.Windows.Forms.Application.StartupPath;

			// The connection string comes from a static on the main form, so every form here
			// shares the same database.
			oleDbConnection1.ConnectionString	=	FormZalveNixMain.is_cs;

			// Replaces the designer's absolute path so zalvenix.pbl is read from the program's
			// startup folder.
			dw_list.LibraryList					=	ls_syspgm_path + "\\zalvenix.pbl";
			dw_list.DataWindowObject			=	"dw_child_status";

			// Only stored here; the query runs later, when the form's Load event calls readChild.
			ii_childNo							=	ai_childNo;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChildStatus));
			this.checkBoxSpace = new System.Windows.Forms.CheckBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.SuspendLayout();
			this.dw_list.DataWindowObject = "dw_child_status";
			this.dw_list.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 47);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.HorizontalVertical;
			this.dw_list.Size = new System.Drawing.Size(696, 584);
			this.dw_list.TabIndex = 38;
			// 
			// checkBoxSpace
			// 
			this.checkBoxSpace.Location = new System.Drawing.Point(395, 15);
			this.checkBoxSpace.Name = "checkBoxSpace";
			this.checkBoxSpace.Size = new System.Drawing.Size(107, 18);
			this.checkBoxSpace.TabIndex = 37;
			this.checkBoxSpace.Text = "용지 여백 보기";
			this.checkBoxSpace.Visible = false;
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(507, 12);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSave.Size = new System.Drawing.Size(100, 23);
			this.buttonSave.TabIndex = 36;
			this.buttonSave.Text = "현재 내용 저장";
			this.buttonSave.Visible = false;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.Location = new System.Drawing.Point(611, 12);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.TabIndex = 35;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// FormChildStatus
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(695, 636);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.checkBoxSpace);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonPrint);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormChildStatus";
			this.Text = "아동 기록 사항";
			this.Load += new System.EventHandler(this.FormChildStatus_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void FormChildStatus_Load(object sender, System.EventArgs e)
		{
			readChild();
		}

		/// <summary>
		/// Refills the "classno" drop-down child DataWindow with the classes that belong to the
		/// current noteid.
		/// </summary>
		private void readChildClassDw()
		{
			Sybase.DataWindow.DataWindowChild	ldwc_1	;
			string								ls_sql	;
			int									ii_row	=	0;
			bool								ib_auto;

			ldwc_1					=	dw_list.GetChild("classno");

			// ib_auto is true when the connection was closed on entry, meaning this method opens
			// it.
			if (oleDbConnection1.State == ConnectionState.Closed )
			{
				ib_auto = true;
			} 
			else
			{
				ib_auto = false;
			}

			if (ib_auto)
			{
				oleDbConnection1.Open ();
			}
			
			try
			{
				ls_sql = " select ";
				ls_sql += "\t\tclasscode, classname ";
				ls_sql += "\tfrom ";
				ls_sql += "\t\tclassTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "\twhere ";
				ls_sql += "\t\tnoteid = ?";

				oleDbCommand1		=	new OleDbCommand ( ls_sql, oleDbConnection1 );
				// OleDb parameters are positional, so this value fills the single ? in the query.
				oleDbCommand1.Parameters.AddWithValue( "@noteid", FormZalveNixMain.is_password ?? "" );
				OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
				// Clears rows from any earlier load before refilling.
				ldwc_1.Reset();

				while( oleDbDataReader1.Read() )
				{ 
					// InsertRow(0) appends after the last row and returns the new 1-based row
					// number, so rows keep the reader's order.
					ii_row = ldwc_1.InsertRow( 0 );
					// The class code is stored in the child's "classno" column and the name in
					// "classname".
					ldwc_1.SetItemString( ii_row, "classno", oleDbDataReader1.GetString(0) );
					ldwc_1.SetItemString( ii_row, "classname", oleDbDataReader1.GetString(1) );
				}

				// DataWindow rows are 1-based, so row 1 is the first class; this step is skipped
				// when there are no classes.
				if (ldwc_1.RowCount > 0)
				{
					ldwc_1.SetRow( 1 );
				}
				
				oleDbDataReader1.Close();
				oleDbCommand1.Dispose ();
			}
			catch(Exception e)
			{
				string s;
				s = e.Message;
			}
				
			// Closes only when the connection was already open on entry. A connection this method
			// opened stays open, and readChild reuses it and closes it at the end.
			if (!ib_auto)
			{
				oleDbConnection1.Close();
			}	

			dw_list.AcceptText();
			dw_list.Refresh();
		}

		/// <summary>
		/// Loads the class drop-down before any child row is inserted, then reads the child record.
		/// </summary>
		private void readChild()
		{
			readChildClassDw();
			string	ls_sql	=	"";
			int		ii_row	=	0;

			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// The GetString ordinals below index this select list from 0, with childNo at 0.
			// Inserting or reordering columns here shifts every one of them.
			ls_sql = " select ";
			ls_sql += "\t\tchildNo, chjumin, chname, chbirth, chobschk, chobsgrd, chafter, chcaretm, chcaregb, ";
			ls_sql += "\t\tcharea, chstatus, chindate, choutdate, zipcode, chaddr, chforeign, ";
			ls_sql += "\t\tchcaregbd, chthree, chsidate, chpargb, chpname, chpmail, chptel,classNo,chtel, chblood, chsex, chhealth, chpjob, chpincome, chpjumin, chmemo, chmemo2 ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			// childNo is built into the SQL from the integer field, while noteid is bound as the
			// only parameter.
			ls_sql += "\t\tchildNo = " + ii_childNo.ToString();
			ls_sql += "\t\tand noteid = ?";

			oleDbCommand1		=	new OleDbCommand ( ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue( "@noteid", FormZalveNixMain.is_password ?? "" );
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			dw_list.Reset();

			// Each matching record becomes a new DataWindow row. Columns whose ordinals are not
			// read below are fetched but not shown.
			while(oleDbDataReader1.Read())
			{ 
				ii_row = dw_list.InsertRow( 0 );
				
				// The try is per row. If a column fails, for example GetString on a NULL value,
				// the message is shown, the fields after it in that row stay unset, and the loop
				// continues.
				try
				{
					dw_list.SetItemString( ii_row, "chjumin"		,	oleDbDataReader1.GetString(1) );
					dw_list.SetItemString( ii_row, "chname"		,	oleDbDataReader1.GetString(2) );
					dw_list.SetItemString( ii_row, "chbirth"		,	oleDbDataReader1.GetString(3) );

					// Only the exact value "Y" maps to the first fixed label; any other value,
					// including lowercase, maps to the second.
					if (oleDbDataReader1.GetString(4) == "Y")
					{
						dw_list.SetItemString( ii_row, "chobschk"	,	"장애아동" );
					}
					else
					{
						dw_list.SetItemString( ii_row, "chobschk"	,	"일반아동" );
					}

					dw_list.SetItemString( ii_row, "chcaretm"	,	oleDbDataReader1.GetString(7) );
					dw_list.SetItemString( ii_row, "chcaregb"	,	oleDbDataReader1.GetString(8) );

					dw_list.SetItemString( ii_row, "chindate"	,	oleDbDataReader1.GetString(11) );

					// The out date is copied only when it is non-blank after trimming, so a child
					// with an empty value keeps the DataWindow's default there.
					if (oleDbDataReader1.GetString(12).Trim() != "" )
					{
						dw_list.SetItemString( ii_row, "choutdate"	,	oleDbDataReader1.GetString(12) );
					}

					dw_list.SetItemString( ii_row, "chaddr"		,	oleDbDataReader1.GetString(14) );
					dw_list.SetItemString( ii_row, "chthree"		,	oleDbDataReader1.GetString(17) );
					dw_list.SetItemString( ii_row, "chpargb"		,	oleDbDataReader1.GetString(19) );
					dw_list.SetItemString( ii_row, "chpname"		,	oleDbDataReader1.GetString(20) );
					dw_list.SetItemString( ii_row, "chptel"		,	oleDbDataReader1.GetString(22) );
					dw_list.SetItemString( ii_row, "classNo"		,	oleDbDataReader1.GetString(23) );

					dw_list.SetItemString( ii_row, "chpjob"		,	oleDbDataReader1.GetString(28) ); //보호자 직업
					dw_list.SetItemString( ii_row, "chpjumin"		,	oleDbDataReader1.GetString(30) ); //보호자 주민번호
					dw_list.SetItemString( ii_row, "chmemo"		,	oleDbDataReader1.GetString(31) ); //아동 특성
					dw_list.SetItemString( ii_row, "chmemo2"	,	oleDbDataReader1.GetString(32) ); //기타사항
				}
				catch (Exception e)
				{
					MessageBox.Show( e.Message );
				}
			
			}//end while

			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			// Closes the connection that readChildClassDw or this method opened.
			oleDbConnection1.Close();

		}



		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception from the print dialog is replaced by a fixed warning about the
				// printer connection.
				dw_list.PrintDialog();
			}
			catch (Exception e1)
			{
				string s;
				s = e1.Message;
				MessageBox.Show("현재 프린터 연결에 문제가 있습니다.\r\n\r\n프린터 연결을 확인해주십시오.",
								FormZalveNixMain.is_ezTitle,
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning,
								MessageBoxDefaultButton.Button1
								);

			}

		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
		}




	}
}
