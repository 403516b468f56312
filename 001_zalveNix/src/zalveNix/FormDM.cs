/*
 * Builds mailing labels addressed to the guardians of currently listed children, two labels per
 * DataWindow row, filtered by class. The constructor points the DataWindow at the library in the
 * startup folder and runs loadClass. loadClass replaces the designer's month items with class
 * names for the current noteid plus one unfiltered entry. The constructor then runs loadList and
 * sets the zoom. Choosing another item in the combo box reloads the list. Load turns print preview
 * on, the checkbox toggles it, and Print opens the print dialog.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.OleDb;

	public class FormDM : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox checkBoxSpace;
		private System.Windows.Forms.ComboBox comboBoxClass;
		private System.Windows.Forms.Button buttonPrint;
		private Sybase.DataWindow.DataWindowControl dw_list;

		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;

		private System.ComponentModel.Container components = null;



		public FormDM()
		{
			InitializeComponent();
			string				ls_syspgm_path = System.Windows.Forms.Application.StartupPath;

			oleDbConnection1.ConnectionString	=	FormZalveNixMain.is_cs;

			dw_list.LibraryList					=	ls_syspgm_path + "\\zalvenix.pbl";
			dw_list.DataWindowObject			=	"dw_child_dm";

			// Setting SelectedIndex inside loadClass raises SelectedIndexChanged, which already
			// calls loadList once before the explicit call below.
			loadClass();
			loadList();
			dw_list.Modify( "datawindow.zoom = '93'" );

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDM));
			this.checkBoxSpace = new System.Windows.Forms.CheckBox();
			this.comboBoxClass = new System.Windows.Forms.ComboBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxSpace
			// 
			this.checkBoxSpace.Checked = true;
			this.checkBoxSpace.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSpace.Location = new System.Drawing.Point(620, 11);
			this.checkBoxSpace.Name = "checkBoxSpace";
			this.checkBoxSpace.Size = new System.Drawing.Size(111, 18);
			this.checkBoxSpace.TabIndex = 38;
			this.checkBoxSpace.Text = "용지 여백 보기";
			this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.checkBoxSpace_CheckedChanged);
			// 
			// comboBoxClass
			// 
			this.comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxClass.Items.AddRange(new object[] {
                                                               "1 월",
                                                               "2 월",
                                                               "3 월",
                                                               "4 월",
                                                               "5 월",
                                                               "6 월",
                                                               "7 월",
                                                               "8 월",
                                                               "9 월",
                                                               "10 월",
                                                               "11 월 ",
                                                               "12 월"});
			this.comboBoxClass.Location = new System.Drawing.Point(8, 9);
			this.comboBoxClass.MaxDropDownItems = 12;
			this.comboBoxClass.Name = "comboBoxClass";
			this.comboBoxClass.Size = new System.Drawing.Size(191, 20);
			this.comboBoxClass.TabIndex = 36;
			this.comboBoxClass.SelectedIndexChanged += new System.EventHandler(this.comboBoxClass_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.Location = new System.Drawing.Point(735, 7);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.TabIndex = 35;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_child_dm";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(864, 656);
			this.dw_list.TabIndex = 39;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.comboBoxClass);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.checkBoxSpace);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(864, 40);
			this.panel1.TabIndex = 40;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(864, 656);
			this.panel2.TabIndex = 41;
			// 
			// FormDM
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(864, 696);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormDM";
			this.ShowInTaskbar = false;
			this.Text = "DM 발송용 라벨 출력";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormDM_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// Commits any pending edit in the DataWindow before printing.
			dw_list.AcceptText();
			try
			{
				dw_list.PrintDialog();
			}
			catch (Exception e1)
			{
				string s;
				s = e1.Message;
				MessageBox.Show( "프린터 연결에 문제가 있습니다."
								,FormZalveNixMain.is_ezTitle
								,MessageBoxButtons.OK
								,MessageBoxIcon.Warning
								,MessageBoxDefaultButton.Button1
								);
			}
		}

		private void checkBoxSpace_CheckedChanged(object sender, System.EventArgs e)
		{
			// The checkbox starts checked, which matches Preview being set to true in FormDM_Load.
			if (checkBoxSpace.Checked)
			{
				dw_list.PrintProperties.Preview	=	true;
			} 
			else
			{
				dw_list.PrintProperties.Preview	=	false;
			}		
		}

		private void comboBoxClass_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			loadList();
		}

		/// <summary>
		/// Fills the label DataWindow with children whose status is '1'. The list is limited to the
		/// selected class unless the unfiltered entry is chosen.
		/// </summary>
		private void loadList()
		{

			string ls_sql	=	"";
			int		ii_row	=	0;
			
			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			string				ls_classno	=	"";
			// Requires a selected item. loadClass always adds the unfiltered entry and selects
			// index 0, so one exists.
			if (!comboBoxClass.SelectedItem.ToString().StartsWith("전체아동"))
			{

				ls_sql = " select ";
				ls_sql += "\t\tclassCode ";
				ls_sql += " from ";
				ls_sql += "\t\tclassTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "\twhere ";
				ls_sql += "\t\tclassName = ?";
				ls_sql += "\t\tand noteid = ?";

				oleDbCommand1		=	new OleDbCommand ( ls_sql, oleDbConnection1 );
				// Parameters are positional in OleDb, so className must be added before noteid to
				// match the order of the ? marks.
				oleDbCommand1.Parameters.AddWithValue( "@className", comboBoxClass.SelectedItem.ToString() );
				oleDbCommand1.Parameters.AddWithValue( "@noteid", FormZalveNixMain.is_password ?? "" );

				try
				{
					// When no class has that name, ExecuteScalar returns null and ToString throws.
					// The catch then leaves ls_classno empty, so the list falls back to all
					// children.
					ls_classno = oleDbCommand1.ExecuteScalar().ToString();
				}
				catch (Exception e)
				{
					ls_classno = "";
					string s = e.Message;
				}
				oleDbCommand1.Dispose();
			
			}

			ls_sql = " select ";
			ls_sql += "\t\tchname, chpname, zipcode, chaddr ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tchildTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ?";

			// The class condition follows noteid in the SQL, and its parameter is added after
			// noteid below to keep the positions aligned.
			if (ls_classno != "")
			{
				ls_sql += "\t\tand classNo = ? ";
			}
			
			ls_sql += "\t\tand chstatus = '1' ";
			ls_sql += "\torder by chName asc ";

			oleDbCommand1		=	new OleDbCommand ( ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue( "@noteid", FormZalveNixMain.is_password ?? "" );
			if (ls_classno != "")
			{
				oleDbCommand1.Parameters.AddWithValue( "@classNo", ls_classno );
			}
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			dw_list.Reset();

			// Each DataWindow row holds two labels. The first record fills the left-hand fields,
			// and a second Read fills the "2" fields. With 5 children, rows 1 and 2 get two labels
			// each and row 3 gets only its first.
			while(oleDbDataReader1.Read())
			{ 
				ii_row = dw_list.InsertRow( 0 );

				// The child's name is wrapped in parentheses with a fixed suffix, and the
				// guardian's name gets a fixed suffix.
				dw_list.SetItemString( ii_row, "chname"			,	"(" + oleDbDataReader1.GetString(0) +  "의 보호자)");
				dw_list.SetItemString( ii_row, "chpname"		,	oleDbDataReader1.GetString(1) + " 귀 하");
				dw_list.SetItemString( ii_row, "zipcode"		,	oleDbDataReader1.GetString(2) );
				dw_list.SetItemString( ii_row, "chaddr"			,	oleDbDataReader1.GetString(3) );

				// If there is no record left for the second label, the row keeps only its first
				// label and the loop ends.
				if (!oleDbDataReader1.Read())
				{
					break;
				}
				
				dw_list.SetItemString( ii_row, "chname2"			,	"(" + oleDbDataReader1.GetString(0) +  "의 보호자)");
				dw_list.SetItemString( ii_row, "chpname2"		,	oleDbDataReader1.GetString(1) + " 귀 하");
				dw_list.SetItemString( ii_row, "zipcode2"		,	oleDbDataReader1.GetString(2) );
				dw_list.SetItemString( ii_row, "chaddr2"		,	oleDbDataReader1.GetString(3) );
				
			}//end while

			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			// The connection is closed after every load, and the next call reopens it through the
			// State check.
			oleDbConnection1.Close();
		}

		private void loadClass()
		{
			string ls_sql	=	"";
			
			if (oleDbConnection1.State == ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			ls_sql = " select ";
			ls_sql += "\t\tclassName ";
			ls_sql += "\tfrom ";
			ls_sql += "\t\tclassTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "\twhere ";
			ls_sql += "\t\tnoteid = ?";

			oleDbCommand1		=	new OleDbCommand ( ls_sql, oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue( "@noteid", FormZalveNixMain.is_password ?? "" );
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();
			// Removes the month items set up by the designer before adding class names.
			comboBoxClass.Items.Clear();

			while(oleDbDataReader1.Read())
			{ 
				comboBoxClass.Items.Add( oleDbDataReader1.GetString(0) );
			}//end while

			// Added after the class names, so index 0 is the first class whenever any class
			// exists, and this entry is the only one when none do.
			comboBoxClass.Items.Add( "전체아동" );
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			// This is always true after the Add above. Setting the index raises the change event,
			// which runs loadList.
			if (comboBoxClass.Items.Count > 0 )
			{
				comboBoxClass.SelectedIndex = 0;
			}
		}

		private void FormDM_Load(object sender, System.EventArgs e)
		{
			// Turns on print preview when the form loads.
			dw_list.PrintProperties.Preview	=	true;
		}

	}
}
