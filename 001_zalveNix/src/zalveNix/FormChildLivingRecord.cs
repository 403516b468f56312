using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using Sybase.DataWindow;

namespace zalveNix
{
	/// <summary>
	/// Every query and save is keyed on ii_childNo, and the radio buttons decide which column set
	/// of livingRecordTable is shown and written.
	/// </summary>
	public class FormChildLivingRecord : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox checkBoxSpace;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonPrint;
		/// <summary>
		/// Child number placed into every where clause and into the childno value of each insert;
		/// it stays 0 unless the constructor taking a child number is used.
		/// </summary>
		private int ii_childNo = 0;
		/// <summary>
		/// Editable DataWindow whose row 1 is the only row readDw creates and the only row that
		/// save and print read.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Opened by readDw and buttonSave_Click when found closed, and closed again before each of
		/// them returns normally.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Reassigned to a new command for each statement, so it holds only the most recent query
		/// or save.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		/// <summary>
		/// Placed at (1424, 1231), beyond the 696 by 636 client area, so it is not seen on screen;
		/// printing goes through it after it shares dw_list's data.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_print;

		/// <summary>
		/// Only lays out the controls; the connection string and child number are not set on this
		/// path.
		/// </summary>
		public FormChildLivingRecord()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent gives both DataWindows an absolute design-time library path, and the
		/// steps below replace it with zalvenix.pbl in the startup folder. They also switch
		/// dw_print from the screen object to the front-side print object, matching radioButton1,
		/// which starts checked.
		/// </summary>
		public FormChildLivingRecord( int ai_childNo)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string ls_AppPath;
			ls_AppPath = Application.StartupPath;

			// The connection string comes from a static field of the main form, so it must be set
			// there before this form is built.
			this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			this.dw_list.LibraryList = ls_AppPath + "\\" + "zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_livingrecord1";

			this.dw_print.LibraryList = ls_AppPath + "\\" + "zalvenix.pbl";
			this.dw_print.DataWindowObject = "dw_livingrecord1_print";

			// Stored last; readDw reads it when the Load event fires after construction.
			this.ii_childNo = ai_childNo;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit Dispose call, not when the finalizer
			// runs.
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChildLivingRecord));
			this.checkBoxSpace = new System.Windows.Forms.CheckBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.label1 = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.dw_print = new Sybase.DataWindow.DataWindowControl();
			this.SuspendLayout();
			// 
			// checkBoxSpace
			// 
			this.checkBoxSpace.Location = new System.Drawing.Point(393, 14);
			this.checkBoxSpace.Name = "checkBoxSpace";
			this.checkBoxSpace.Size = new System.Drawing.Size(107, 18);
			this.checkBoxSpace.TabIndex = 37;
			this.checkBoxSpace.Text = "용지 여백 보기";
			this.checkBoxSpace.Visible = false;
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonSave.Location = new System.Drawing.Point(505, 11);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(100, 23);
			this.buttonSave.TabIndex = 36;
			this.buttonSave.Text = "현재 내용 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonPrint.Location = new System.Drawing.Point(609, 11);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.TabIndex = 35;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_livingrecord1";
			this.dw_list.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 43);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(696, 585);
			this.dw_list.TabIndex = 38;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(11, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 15);
			this.label1.TabIndex = 39;
			this.label1.Text = "용지 :";
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.radioButton1.Location = new System.Drawing.Point(55, 11);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(51, 24);
			this.radioButton1.TabIndex = 40;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "앞면";
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.radioButton2.Location = new System.Drawing.Point(108, 11);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(51, 24);
			this.radioButton2.TabIndex = 41;
			this.radioButton2.Text = "뒷면";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// dw_print
			// 
			this.dw_print.DataWindowObject = "dw_livingrecord1";
			this.dw_print.LibraryList = "E:\\Project\\" + FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_print.Location = new System.Drawing.Point(1424, 1231);
			this.dw_print.Name = "dw_print";
			this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_print.Size = new System.Drawing.Size(356, 468);
			this.dw_print.TabIndex = 42;
			// 
			// FormChildLivingRecord
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(696, 636);
			this.Controls.Add(this.dw_print);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.checkBoxSpace);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonPrint);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(712, 672);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(712, 672);
			this.Name = "FormChildLivingRecord";
			this.ShowInTaskbar = false;
			this.Text = "생활기록부";
			this.Load += new System.EventHandler(this.FormChildLivingRecord_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// radioButton1.Checked is set before its CheckedChanged handler is attached, so this is
		/// the first load and the radio handler does not repeat it.
		/// </summary>
		private void FormChildLivingRecord_Load(object sender, System.EventArgs e)
		{
			readDw();
		}

		/// <summary>
		/// Rebuilds dw_list for the side currently selected. It clears the DataWindow, adds one
		/// blank row, fills the front-side child fields, and marks the row I. If childTable has a
		/// row for the child, it copies the matching livingRecordTable columns into row 1 and marks
		/// it N. Both the radio handlers and the Load event call it, and it discards whatever was
		/// typed but not saved.
		/// </summary>
		private void readDw()
		{
			string ls_sql = "";
			int li_row = 0;

			// Only the Closed state triggers Open; any other state is used as it is.
			if(this.oleDbConnection1.State == ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}

			// Reset followed by a single InsertRow leaves exactly one row, which is why every
			// later call addresses row 1.
			this.dw_list.Reset();

			this.dw_list.InsertRow(1);

			// The child's own details are loaded only for the front side; the back-side object
			// receives none of these columns.
			if(this.radioButton1.Checked)
			{
				ls_sql = " select ";
				ls_sql += "		chname, chbirth, chsex, chindate, choutdate, chaddr, chptel, chblood ";
				ls_sql += "	from ";
				ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql += "	where ";
				ls_sql += "		childNo = " + this.ii_childNo.ToString();
				// The child number is concatenated into the text, and only noteid is bound. OLE DB
				// text commands match ? placeholders by position, so the name passed to
				// Parameters.Add plays no part in the binding.
				ls_sql += "		and noteid = ?";

				this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
				OleDbDataReader myReader = this.oleDbCommand1.ExecuteReader();
				
				// If more than one row matches, the last one wins. If none matches, the fields
				// stay empty. GetString needs a non-null text value; chsex, chptel and chblood may be
				// NULL (the Excel imports leave chsex and chblood out), so those are read as text.
				while(myReader.Read())
				{
					this.dw_list.SetItemString(1, "chname", myReader.GetString(0));
					this.dw_list.SetItemString(1, "chbirth", myReader.GetString(1));
					this.dw_list.SetItemString(1, "chsex", myReader[2].ToString());
					this.dw_list.SetItemString(1, "chindate", myReader.GetString(3));
					this.dw_list.SetItemString(1, "choutdate", myReader.GetString(4));
					this.dw_list.SetItemString(1, "chaddr", myReader.GetString(5));
					this.dw_list.SetItemString(1, "chptel", myReader[6].ToString());
					this.dw_list.SetItemString(1, "chblood", myReader[7].ToString());
				}

				// The reader is closed before the count query below reuses the same connection.
				myReader.Close();
				this.oleDbCommand1.Dispose();
			}

			// The row starts as a new record. Only a livingRecordTable row read further down
			// switches it to N, and that marker is what buttonSave_Click later uses to choose
			// insert or update.
			this.dw_list.SetItemString(1, "row_status", "I");

			// The count is taken from childTable, not livingRecordTable, and it only gates whether
			// the living-record columns are read at all.
			ls_sql = " select ";
			ls_sql += "		count(*) ";
			ls_sql += "	from ";
			ls_sql += "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql += "	where ";
			ls_sql += "		childNo = " + this.ii_childNo.ToString();

			this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
			// ExecuteScalar returns the count, which is turned into text and parsed back. For
			// example, a count of 0 skips the block below and leaves the row marked I.
			li_row = Convert.ToInt32(this.oleDbCommand1.ExecuteScalar().ToString());
			this.oleDbCommand1.Dispose();

			if(li_row > 0)
			{
				// The front side reads 33 family, contact and habit columns; the back side reads
				// 83 other columns of the same table.
				if(this.radioButton1.Checked)
				{
					ls_sql = " select ";
					ls_sql += "		fname, mname, bname, ename, fjob, mjob, bjob, ejob, fjobloc, mjobloc, bjobloc, ejobloc, ";
					ls_sql += "		f_nd, m_nd, b_nd, e_nd, f_sd, m_sd, b_sd, e_sd, f_wd, m_wd, b_wd, e_wd, ";
					ls_sql += "		cname1, cname2, crelation1, crelation2, habit1, habit2, habit3, habit4, habit5 ";
					ls_sql += "	from ";
					ls_sql += "		livingRecordTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "	where ";
					ls_sql += "		childno = " + this.ii_childNo.ToString();

					this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
					OleDbDataReader myReader = this.oleDbCommand1.ExecuteReader();
				
					// The column indexes must match the order of the select list above, 0
					// through 32.
					while(myReader.Read())
					{
						// ToString on a database NULL gives an empty string, so missing values
						// appear as blank fields instead of raising an error.
						this.dw_list.SetItemString(1, "fname", myReader[0].ToString());
						this.dw_list.SetItemString(1, "mname", myReader[1].ToString());
						this.dw_list.SetItemString(1, "bname", myReader[2].ToString());
						this.dw_list.SetItemString(1, "ename", myReader[3].ToString());
						this.dw_list.SetItemString(1, "fjob", myReader[4].ToString());
						this.dw_list.SetItemString(1, "mjob", myReader[5].ToString());
						this.dw_list.SetItemString(1, "bjob", myReader[6].ToString());
						this.dw_list.SetItemString(1, "ejob", myReader[7].ToString());
						this.dw_list.SetItemString(1, "fjobloc", myReader[8].ToString());
						this.dw_list.SetItemString(1, "mjobloc", myReader[9].ToString());
						this.dw_list.SetItemString(1, "bjobloc", myReader[10].ToString());
						this.dw_list.SetItemString(1, "ejobloc", myReader[11].ToString());
						this.dw_list.SetItemString(1, "f_nd", myReader[12].ToString());
						this.dw_list.SetItemString(1, "m_nd", myReader[13].ToString());
						this.dw_list.SetItemString(1, "b_nd", myReader[14].ToString());
						this.dw_list.SetItemString(1, "e_nd", myReader[15].ToString());
						this.dw_list.SetItemString(1, "f_sd", myReader[16].ToString());
						this.dw_list.SetItemString(1, "m_sd", myReader[17].ToString());
						this.dw_list.SetItemString(1, "b_sd", myReader[18].ToString());
						this.dw_list.SetItemString(1, "e_sd", myReader[19].ToString());
						this.dw_list.SetItemString(1, "f_wd", myReader[20].ToString());
						this.dw_list.SetItemString(1, "m_wd", myReader[21].ToString());
						this.dw_list.SetItemString(1, "b_wd", myReader[22].ToString());
						this.dw_list.SetItemString(1, "e_wd", myReader[23].ToString());
						this.dw_list.SetItemString(1, "cname1", myReader[24].ToString());
						this.dw_list.SetItemString(1, "cname2", myReader[25].ToString());
						this.dw_list.SetItemString(1, "crelation1", myReader[26].ToString());
						this.dw_list.SetItemString(1, "crelation2", myReader[27].ToString());
						this.dw_list.SetItemString(1, "habit1", myReader[28].ToString());
						this.dw_list.SetItemString(1, "habit2", myReader[29].ToString());
						this.dw_list.SetItemString(1, "habit3", myReader[30].ToString());
						this.dw_list.SetItemString(1, "habit4", myReader[31].ToString());
						this.dw_list.SetItemString(1, "habit5", myReader[32].ToString());
						// Set inside the loop, so the row becomes N only when a living-record row
						// was actually read.
						this.dw_list.SetItemString(1, "row_status", "N");
					}

					myReader.Close();
					this.oleDbCommand1.Dispose();
				}
				else
				{
					// Columns come in this order: 55 i columns (i11 to i115 in eleven groups of
					// five), then medical1 to 3, cd1 to 8, ccm1 to 8, ckg1 to 8 and checker, at
					// indexes 0 through 82.
					ls_sql = " select ";
					ls_sql += "		i11, i12, i13, i14, i15, ";
					ls_sql += "		i21, i22, i23, i24, i25, ";
					ls_sql += "		i31, i32, i33, i34, i35, ";
					ls_sql += "		i41, i42, i43, i44, i45, ";
					ls_sql += "		i51, i52, i53, i54, i55, ";
					ls_sql += "		i61, i62, i63, i64, i65, ";
					ls_sql += "		i71, i72, i73, i74, i75, ";
					ls_sql += "		i81, i82, i83, i84, i85, ";
					ls_sql += "		i91, i92, i93, i94, i95, ";
					ls_sql += "		i101, i102, i103, i104, i105, ";
					ls_sql += "		i111, i112, i113, i114, i115, ";
					ls_sql += "		medical1, medical2, medical3, ";
					ls_sql += "		cd1, cd2, cd3, cd4, cd5, cd6, cd7, cd8, ";
					ls_sql += "		ccm1, ccm2, ccm3, ccm4, ccm5, ccm6, ccm7, ccm8, ";
					ls_sql += "		ckg1, ckg2, ckg3, ckg4, ckg5, ckg6, ckg7, ckg8, ";
					ls_sql += "		checker ";
					ls_sql += "	from ";
					ls_sql += "		livingRecordTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "	where ";
					ls_sql += "		childno = " + this.ii_childNo.ToString();

					this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
					OleDbDataReader myReader = this.oleDbCommand1.ExecuteReader();
				
					while(myReader.Read())
					{
						// For column i{n}{s} the index is (n-1)*5 + (s-1); for example i101 is
						// (10-1)*5 + 0 = 45, and i115 is 54, after which medical1 starts at 55.
						this.dw_list.SetItemString(1, "i11", myReader[0].ToString());
						this.dw_list.SetItemString(1, "i12", myReader[1].ToString());
						this.dw_list.SetItemString(1, "i13", myReader[2].ToString());
						this.dw_list.SetItemString(1, "i14", myReader[3].ToString());
						this.dw_list.SetItemString(1, "i15", myReader[4].ToString());
						this.dw_list.SetItemString(1, "i21", myReader[5].ToString());
						this.dw_list.SetItemString(1, "i22", myReader[6].ToString());
						this.dw_list.SetItemString(1, "i23", myReader[7].ToString());
						this.dw_list.SetItemString(1, "i24", myReader[8].ToString());
						this.dw_list.SetItemString(1, "i25", myReader[9].ToString());
						this.dw_list.SetItemString(1, "i31", myReader[10].ToString());
						this.dw_list.SetItemString(1, "i32", myReader[11].ToString());
						this.dw_list.SetItemString(1, "i33", myReader[12].ToString());
						this.dw_list.SetItemString(1, "i34", myReader[13].ToString());
						this.dw_list.SetItemString(1, "i35", myReader[14].ToString());
						this.dw_list.SetItemString(1, "i41", myReader[15].ToString());
						this.dw_list.SetItemString(1, "i42", myReader[16].ToString());
						this.dw_list.SetItemString(1, "i43", myReader[17].ToString());
						this.dw_list.SetItemString(1, "i44", myReader[18].ToString());
						this.dw_list.SetItemString(1, "i45", myReader[19].ToString());
						this.dw_list.SetItemString(1, "i51", myReader[20].ToString());
						this.dw_list.SetItemString(1, "i52", myReader[21].ToString());
						this.dw_list.SetItemString(1, "i53", myReader[22].ToString());
						this.dw_list.SetItemString(1, "i54", myReader[23].ToString());
						this.dw_list.SetItemString(1, "i55", myReader[24].ToString());
						this.dw_list.SetItemString(1, "i61", myReader[25].ToString());
						this.dw_list.SetItemString(1, "i62", myReader[26].ToString());
						this.dw_list.SetItemString(1, "i63", myReader[27].ToString());
						this.dw_list.SetItemString(1, "i64", myReader[28].ToString());
						this.dw_list.SetItemString(1, "i65", myReader[29].ToString());
						this.dw_list.SetItemString(1, "i71", myReader[30].ToString());
						this.dw_list.SetItemString(1, "i72", myReader[31].ToString());
						this.dw_list.SetItemString(1, "i73", myReader[32].ToString());
						this.dw_list.SetItemString(1, "i74", myReader[33].ToString());
						this.dw_list.SetItemString(1, "i75", myReader[34].ToString());
						this.dw_list.SetItemString(1, "i81", myReader[35].ToString());
						this.dw_list.SetItemString(1, "i82", myReader[36].ToString());
						this.dw_list.SetItemString(1, "i83", myReader[37].ToString());
						this.dw_list.SetItemString(1, "i84", myReader[38].ToString());
						this.dw_list.SetItemString(1, "i85", myReader[39].ToString());
						this.dw_list.SetItemString(1, "i91", myReader[40].ToString());
						this.dw_list.SetItemString(1, "i92", myReader[41].ToString());
						this.dw_list.SetItemString(1, "i93", myReader[42].ToString());
						this.dw_list.SetItemString(1, "i94", myReader[43].ToString());
						this.dw_list.SetItemString(1, "i95", myReader[44].ToString());
						this.dw_list.SetItemString(1, "i101", myReader[45].ToString());
						this.dw_list.SetItemString(1, "i102", myReader[46].ToString());
						this.dw_list.SetItemString(1, "i103", myReader[47].ToString());
						this.dw_list.SetItemString(1, "i104", myReader[48].ToString());
						this.dw_list.SetItemString(1, "i105", myReader[49].ToString());
						this.dw_list.SetItemString(1, "i111", myReader[50].ToString());
						this.dw_list.SetItemString(1, "i112", myReader[51].ToString());
						this.dw_list.SetItemString(1, "i113", myReader[52].ToString());
						this.dw_list.SetItemString(1, "i114", myReader[53].ToString());
						this.dw_list.SetItemString(1, "i115", myReader[54].ToString());
						this.dw_list.SetItemString(1, "medical1", myReader[55].ToString());
						this.dw_list.SetItemString(1, "medical2", myReader[56].ToString());
						this.dw_list.SetItemString(1, "medical3", myReader[57].ToString());
						this.dw_list.SetItemString(1, "cd1", myReader[58].ToString());
						this.dw_list.SetItemString(1, "cd2", myReader[59].ToString());
						this.dw_list.SetItemString(1, "cd3", myReader[60].ToString());
						this.dw_list.SetItemString(1, "cd4", myReader[61].ToString());
						this.dw_list.SetItemString(1, "cd5", myReader[62].ToString());
						this.dw_list.SetItemString(1, "cd6", myReader[63].ToString());
						this.dw_list.SetItemString(1, "cd7", myReader[64].ToString());
						this.dw_list.SetItemString(1, "cd8", myReader[65].ToString());
						this.dw_list.SetItemString(1, "ccm1", myReader[66].ToString());
						this.dw_list.SetItemString(1, "ccm2", myReader[67].ToString());
						this.dw_list.SetItemString(1, "ccm3", myReader[68].ToString());
						this.dw_list.SetItemString(1, "ccm4", myReader[69].ToString());
						this.dw_list.SetItemString(1, "ccm5", myReader[70].ToString());
						this.dw_list.SetItemString(1, "ccm6", myReader[71].ToString());
						this.dw_list.SetItemString(1, "ccm7", myReader[72].ToString());
						this.dw_list.SetItemString(1, "ccm8", myReader[73].ToString());
						this.dw_list.SetItemString(1, "ckg1", myReader[74].ToString());
						this.dw_list.SetItemString(1, "ckg2", myReader[75].ToString());
						this.dw_list.SetItemString(1, "ckg3", myReader[76].ToString());
						this.dw_list.SetItemString(1, "ckg4", myReader[77].ToString());
						this.dw_list.SetItemString(1, "ckg5", myReader[78].ToString());
						this.dw_list.SetItemString(1, "ckg6", myReader[79].ToString());
						this.dw_list.SetItemString(1, "ckg7", myReader[80].ToString());
						this.dw_list.SetItemString(1, "ckg8", myReader[81].ToString());
						this.dw_list.SetItemString(1, "checker", myReader[82].ToString());
						this.dw_list.SetItemString(1, "row_status", "N");
					}

					myReader.Close();
					this.oleDbCommand1.Dispose();
				}
			}
			// This close is reached only when every query succeeds, because exceptions from Open
			// or the readers propagate out of the method.
			this.oleDbConnection1.Close();
		}

		/// <summary>
		/// AcceptText first commits the value still being edited into the buffer, so the printout
		/// includes it. ShareData then makes dw_print show dw_list's rows through the print object
		/// chosen for the current side.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// 프린팅
			this.dw_list.AcceptText();
			/* DataWindow 구성을 동일하게 한다. */
			this.dw_list.ShareData((IDataWindowBase)(this.dw_print));

			// Any exception from the print dialog is turned into a warning box asking the user to
			// check the printer connection, instead of propagating.
			try
			{
				this.dw_print.PrintDialog();
			}
			catch(Exception f)
			{
				string s = f.Message;
				MessageBox.Show("현재 프린터 연결에 문제가 있습니다.\r\n\r\n프린터 연결을 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			string ls_sql = "";

			this.dw_list.AcceptText();

			if(this.oleDbConnection1.State == ConnectionState.Closed)
			{
				this.oleDbConnection1.Open();
			}

			if(this.radioButton1.Checked)
			{
				if(this.dw_list.GetItemString(1, "row_status") == "I") // insert
				{
					// 33 placeholders are followed by the child number as a literal, in the same
					// column order as the update below, so one parameter list serves both
					// statements.
					ls_sql = " insert into livingRecordTable" + FormZalveNixMain.is_postfix + "";
					ls_sql += "		(fname, mname, bname, ename, fjob, mjob, bjob, ejob, fjobloc, mjobloc, bjobloc, ejobloc, ";
					ls_sql += "		f_nd, m_nd, b_nd, e_nd, f_sd , m_sd , b_sd , e_sd , f_wd, m_wd, b_wd, e_wd, ";
					ls_sql += "		cname1, cname2, crelation1, crelation2, habit1, habit2, habit3, habit4, habit5,childno ) ";
					ls_sql += "	values ";
					ls_sql += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ";
					ls_sql += "		?, ?, ?, ?, ? , ? , ? , ? , ?, ?, ?, ?, ";
					ls_sql += "		?, ?, ?, ?, ?, ?, ?, ?, ?, " + this.ii_childNo.ToString() + " ) ";
				}
				else
				{
					// Sets the same 33 columns in the same order as the insert, and the where
					// clause supplies the child number as a literal instead of a parameter.
					ls_sql = " update ";
					ls_sql += "		livingRecordTable" + FormZalveNixMain.is_postfix + " ";
					ls_sql += "	set ";
					ls_sql += "		fname = ?, ";
					ls_sql += "		mname = ?, ";
					ls_sql += "		bname = ?, ";
					ls_sql += "		ename = ?, ";
					ls_sql += "		fjob = ?, ";
					ls_sql += "		mjob = ?, ";
					ls_sql += "		bjob = ?, ";
					ls_sql += "		ejob = ?, ";
					ls_sql += "		fjobloc = ?, ";
					ls_sql += "		mjobloc = ?, ";
					ls_sql += "		bjobloc = ?, ";
					ls_sql += "		ejobloc = ?, ";
					ls_sql += "		f_nd = ?, ";
					ls_sql += "		m_nd = ?, ";
					ls_sql += "		b_nd = ?, ";
					ls_sql += "		e_nd = ?, ";
					ls_sql += "		f_sd = ? , ";
					ls_sql += "		m_sd = ? , ";
					ls_sql += "		b_sd = ? , ";
					ls_sql += "		e_sd = ? , ";
					ls_sql += "		f_wd = ?, ";
					ls_sql += "		m_wd = ?, ";
					ls_sql += "		b_wd = ?, ";
					ls_sql += "		e_wd = ?, ";
					ls_sql += "		cname1 = ?, ";
					ls_sql += "		cname2 = ?, ";
					ls_sql += "		crelation1 = ?, ";
					ls_sql += "		crelation2 = ?, ";
					ls_sql += "		habit1 = ?, ";
					ls_sql += "		habit2 = ?, ";
					ls_sql += "		habit3 = ?, ";
					ls_sql += "		habit4 = ?, ";
					ls_sql += "		habit5 = ?  ";
					ls_sql += " where ";
					ls_sql += "		childNo = " + this.ii_childNo.ToString();
				}
				// Parameters must be added in exactly the order of the ? marks, because OLE DB
				// binds them by position. Moving or dropping one line shifts every later value
				// into the wrong column.
				this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);
				this.oleDbCommand1.Parameters.Add("fname", this.dw_list.GetItemString(1, "fname"));
				this.oleDbCommand1.Parameters.Add("mname", this.dw_list.GetItemString(1, "mname"));
				this.oleDbCommand1.Parameters.Add("bname", this.dw_list.GetItemString(1, "bname"));
				this.oleDbCommand1.Parameters.Add("ename", this.dw_list.GetItemString(1, "ename"));
				this.oleDbCommand1.Parameters.Add("fjob", this.dw_list.GetItemString(1, "fjob"));
				this.oleDbCommand1.Parameters.Add("mjob", this.dw_list.GetItemString(1, "mjob"));
				this.oleDbCommand1.Parameters.Add("bjob", this.dw_list.GetItemString(1, "bjob"));
				this.oleDbCommand1.Parameters.Add("ejob", this.dw_list.GetItemString(1, "ejob"));
				this.oleDbCommand1.Parameters.Add("fjobloc", this.dw_list.GetItemString(1, "fjobloc"));
				this.oleDbCommand1.Parameters.Add("mjobloc", this.dw_list.GetItemString(1, "mjobloc"));
				this.oleDbCommand1.Parameters.Add("bjobloc", this.dw_list.GetItemString(1, "bjobloc"));
				this.oleDbCommand1.Parameters.Add("ejobloc", this.dw_list.GetItemString(1, "ejobloc"));
				this.oleDbCommand1.Parameters.Add("f_nd", this.dw_list.GetItemString(1, "f_nd"));
				this.oleDbCommand1.Parameters.Add("m_nd", this.dw_list.GetItemString(1, "m_nd"));
				this.oleDbCommand1.Parameters.Add("b_nd", this.dw_list.GetItemString(1, "b_nd"));
				this.oleDbCommand1.Parameters.Add("e_nd", this.dw_list.GetItemString(1, "e_nd"));
				this.oleDbCommand1.Parameters.Add("f_sd", this.dw_list.GetItemString(1, "f_sd"));
				this.oleDbCommand1.Parameters.Add("m_sd", this.dw_list.GetItemString(1, "m_sd"));
				this.oleDbCommand1.Parameters.Add("b_sd", this.dw_list.GetItemString(1, "b_sd"));
				this.oleDbCommand1.Parameters.Add("e_sd", this.dw_list.GetItemString(1, "e_sd"));
				this.oleDbCommand1.Parameters.Add("f_wd", this.dw_list.GetItemString(1, "f_wd"));
				this.oleDbCommand1.Parameters.Add("m_wd", this.dw_list.GetItemString(1, "m_wd"));
				this.oleDbCommand1.Parameters.Add("b_wd", this.dw_list.GetItemString(1, "b_wd"));
				this.oleDbCommand1.Parameters.Add("e_wd", this.dw_list.GetItemString(1, "e_wd"));
				this.oleDbCommand1.Parameters.Add("cname1", this.dw_list.GetItemString(1, "cname1"));
				this.oleDbCommand1.Parameters.Add("cname2", this.dw_list.GetItemString(1, "cname2"));
				this.oleDbCommand1.Parameters.Add("crelation1", this.dw_list.GetItemString(1, "crelation1"));
				this.oleDbCommand1.Parameters.Add("crelation2", this.dw_list.GetItemString(1, "crelation2"));
				this.oleDbCommand1.Parameters.Add("habit1", this.dw_list.GetItemString(1, "habit1"));
				this.oleDbCommand1.Parameters.Add("habit2", this.dw_list.GetItemString(1, "habit2"));
				this.oleDbCommand1.Parameters.Add("habit3", this.dw_list.GetItemString(1, "habit3"));
				this.oleDbCommand1.Parameters.Add("habit4", this.dw_list.GetItemString(1, "habit4"));
				this.oleDbCommand1.Parameters.Add("habit5", this.dw_list.GetItemString(1, "habit5"));
			}
			else
			{
				// The back-side insert lists 83 columns plus childno, matching the 83 placeholders
				// and the 83 parameters added below.
				if(this.dw_list.GetItemString(1, "row_status") == "I") // insert
				{
					// The placeholder lines hold 20, 20, 15, 16 and 12 marks, totalling 83, with
					// the child number written after the last one.
					ls_sql = " insert into livingRecordTable" + FormZalveNixMain.is_postfix + "";
					ls_sql += "		(i11, i12, i13, i14, i15, i21, i22, i23, i24, i25, i31, i32, i33, i34, i35, i41, i42, i43, i44, i45, ";
					ls_sql += "		i51, i52, i53, i54, i55, i61, i62, i63, i64, i65, i71, i72, i73, i74, i75, i81, i82, i83, i84, i85, ";
					ls_sql += "		i91, i92, i93, i94, i95, i101, i102, i103, i104, i105, i111, i112, i113, i114, i115, ";
					ls_sql += "		medical1, medical2, medical3, cd1, cd2, cd3, cd4, cd5, cd6, cd7, cd8, ccm1, ccm2, ccm3, ccm4, ccm5, ";
					ls_sql += "		ccm6, ccm7, ccm8, ckg1, ckg2, ckg3, ckg4, ckg5, ckg6, ckg7, ckg8, checker, childno ) ";
					ls_sql += "	values ";
					ls_sql += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ";
					ls_sql += "		?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ";
					ls_sql += "		?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ";
					ls_sql += "		?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ";
					ls_sql += "		?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, " + this.ii_childNo.ToString() + " ) ";
				}
				else
				{
					// The set list is generated by loops in the same order as the insert columns;
					// each assignment ends with a comma except checker, which closes the list.
					ls_sql = " update ";
					ls_sql += "		livingRecordTable" + FormZalveNixMain.is_postfix + "";
					ls_sql += "	set ";

					// Upper bounds are exclusive, so n runs 1 to 11 and s runs 1 to 5; for example
					// n = 10 and s = 3 produce "i103 = ?".
					for( int li_no = 1; li_no < 12; li_no++)
					{
						for( int li_sub = 1; li_sub < 6; li_sub++)
						{
							ls_sql += "	i" + li_no.ToString() + li_sub.ToString() + " = ?, ";
						}
					}

					ls_sql += "		medical1 = ?, ";
					ls_sql += "		medical2 = ?, ";
					ls_sql += "		medical3 = ?, ";

					// Each of these three loops runs 1 to 8, giving cd1 to cd8, ccm1 to ccm8 and
					// ckg1 to ckg8.
					for( int li_no = 1; li_no < 9; li_no++)
					{
						ls_sql += "		cd" + li_no.ToString() + " = ?, ";
					}

					for( int li_no = 1; li_no < 9; li_no++)
					{
						ls_sql += "		ccm" + li_no.ToString() + " = ?, ";
					}

					for( int li_no = 1; li_no < 9; li_no++)
					{
						ls_sql += "		ckg" + li_no.ToString() + " = ?, ";
					}

					ls_sql += "		checker = ? ";
					ls_sql += " where ";
					ls_sql += "		childNo = " + this.ii_childNo.ToString();
				}

				this.oleDbCommand1 = new OleDbCommand(ls_sql, this.oleDbConnection1);

				// Parameters are added in the same order as the generated column names, which
				// keeps the positional binding right for both the insert and the update.
				for( int li_no = 1; li_no < 12; li_no++)
				{
					for( int li_sub = 1; li_sub < 6; li_sub++)
					{
						this.oleDbCommand1.Parameters.Add("i" + li_no.ToString() + li_sub.ToString(), this.dw_list.GetItemString(1, "i" + li_no.ToString() + li_sub.ToString()));
					}
				}

				// The bound of 4 gives medical1 to medical3.
				for( int li_no = 1; li_no < 4; li_no++)
				{
					this.oleDbCommand1.Parameters.Add("medical" + li_no.ToString(), this.dw_list.GetItemString(1, "medical" + li_no.ToString()));
				}

				for( int li_no = 1; li_no < 9; li_no++)
				{
					this.oleDbCommand1.Parameters.Add("cd" + li_no.ToString(), this.dw_list.GetItemString(1, "cd" + li_no.ToString()));
				}

				for( int li_no = 1; li_no < 9; li_no++)
				{
					this.oleDbCommand1.Parameters.Add("ccm" + li_no.ToString(), this.dw_list.GetItemString(1, "ccm" + li_no.ToString()));
				}

				for( int li_no = 1; li_no < 9; li_no++)
				{
					this.oleDbCommand1.Parameters.Add("ckg" + li_no.ToString(), this.dw_list.GetItemString(1, "ckg" + li_no.ToString()));
				}

				this.oleDbCommand1.Parameters.Add("checker", this.dw_list.GetItemString(1, "checker"));
			}

			// On failure the error text is shown, the connection is closed and the method returns.
			// row_status is left unchanged, so a retry takes the same insert or update path.
			try
			{
				this.oleDbCommand1.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				this.oleDbConnection1.Close();
				return;
			}

			// Reached only after a successful ExecuteNonQuery.
			this.oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();

			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// Marking the row N means a later save in this session updates the record just
			// inserted instead of adding a duplicate.
			this.dw_list.SetItemString(1, "row_status", "N");
		}

		/// <summary>
		/// CheckedChanged fires on both buttons when the choice flips, so the Checked test lets
		/// only the newly selected side reload. Setting DataWindowObject and calling readDw
		/// discards edits that were not saved on the side being left.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radioButton1.Checked)
			{
				this.dw_list.DataWindowObject = "dw_livingrecord1";
				this.dw_print.DataWindowObject = "dw_livingrecord1_print";
				readDw();
			}
		}

		/// <summary>
		/// Mirrors the front-side handler for the back-side screen and print objects; readDw then
		/// reads the 83 back-side columns.
		/// </summary>
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.radioButton2.Checked)
			{
				this.dw_list.DataWindowObject = "dw_livingrecord2";
				this.dw_print.DataWindowObject = "dw_livingrecord2_print";
				readDw();
			}
		}
	}
}
