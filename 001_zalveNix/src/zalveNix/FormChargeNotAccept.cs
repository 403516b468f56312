/*
 * Lists active children who have no positive charge recorded for a chosen year and month. On load
 * the combo boxes are set to the current year and month and loadData runs; the button runs it
 * again for the current selection. loadData fills the DataWindow with active children in a class,
 * leaving out two care codes, then queries children with a positive charge for that month and
 * deletes their rows, so the rows left are the unpaid ones. The connection string, the table
 * suffix and the note id all come from static fields of FormZalveNixMain.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.Odbc;



namespace zalveNix
{
	public class FormChargeNotAccept : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormChargeNotAccept()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			string libPath;
			libPath = System.Windows.Forms.Application.StartupPath;
			// The connection string must be set here, because loadData opens this connection when
			// the form loads.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			// Replaces the designer's hard-coded library path with one in the executable's folder,
			// so the DataWindow object is found where the program runs.
			this.dw_list.LibraryList = libPath + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_chargrnotaccept";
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
			this.button1 = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(496, 64);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(138, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "선택 월 미수납 확인";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_chargrnotaccept";
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(8, 96);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = ((Sybase.DataWindow.DataWindowScrollBars)((Sybase.DataWindow.DataWindowScrollBars.Horizontal | Sybase.DataWindow.DataWindowScrollBars.Vertical)));
			this.dw_list.Size = new System.Drawing.Size(624, 408);
			this.dw_list.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(440, 32);
			this.label1.TabIndex = 6;
			this.label1.Text = "보육료 대장의 적용월을 기준으로 입력되지않은 보육료 내역들을 가져옵니다. 저소득 1,2 층은 미수납 대장에 나오지않습니다.";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(480, 72);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " 안내 ";
			// 
			// comboBoxYear
			// 
			this.comboBoxYear.Items.AddRange(new object[] {
															  "2005 년",
															  "2006 년",
															  "2007 년",
															  "2008 년",
															  "2009 년",
															  "2010 년",
															  "2011 년",
															  "2012 년",
															  "2013 년",
															  "2014 년",
															  "2015 년",
															  "2016 년",
															  "2017 년",
															  "2018 년",
															  "2019 년",
															  "2020 년",
															  "2021 년",
															  "2022 년",
															  "2023 년",
															  "2024 년",
															  "2025 년",
															  "2026 년",
															  "2027 년",
															  "2028 년",
															  "2029 년",
															  "2030 년",
															  "2031 년",
															  "2032 년",
															  "2033 년",
															  "2034 년",
															  "2035 년",
															  "2036 년",
															  "2037 년",
															  "2038 년",
															  "2039 년",
															  "2040 년",
															  "2041 년",
															  "2042 년",
															  "2043 년",
															  "2044 년",
															  "2045 년",
															  "2046 년",
															  "2047 년",
															  "2048 년",
															  "2049 년",
															  "2050 년",
															  "2051 년",
															  "2052 년",
															  "2053 년",
															  "2054 년",
															  "2055 년",
															  "2056 년",
															  "2057 년",
															  "2058 년",
															  "2059 년",
															  "2060 년",
															  "2061 년",
															  "2062 년",
															  "2063 년",
															  "2064 년",
															  "2065 년",
															  "2066 년",
															  "2067 년",
															  "2068 년",
															  "2069 년",
															  "2070 년",
															  "2071 년",
															  "2072 년",
															  "2073 년",
															  "2074 년",
															  "2075 년",
															  "2076 년",
															  "2077 년",
															  "207 년",
															  "2078 년",
															  "2079 년",
															  "2080 년",
															  "2081 년",
															  "2082 년",
															  "2083 년",
															  "2084 년",
															  "2085 년",
															  "2086 년",
															  "2087 년",
															  "2088 년",
															  "2089 년",
															  "2090 년",
															  "2091 년",
															  "2092 년",
															  "2093 년",
															  "2094 년",
															  "2095 년",
															  "2096 년",
															  "2097 년",
															  "2098 년",
															  "2099 년"});
			this.comboBoxYear.Location = new System.Drawing.Point(496, 32);
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(69, 20);
			this.comboBoxYear.TabIndex = 8;
			this.comboBoxYear.Text = "2006 년";
			// 
			// comboBoxMonth
			// 
			this.comboBoxMonth.Items.AddRange(new object[] {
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
															   "11 월",
															   "12 월"});
			this.comboBoxMonth.Location = new System.Drawing.Point(568, 32);
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(69, 20);
			this.comboBoxMonth.TabIndex = 9;
			this.comboBoxMonth.Text = "00 월";
			// 
			// FormChargeNotAccept
			// 
			this.ClientSize = new System.Drawing.Size(646, 518);
			this.Controls.Add(this.comboBoxMonth);
			this.Controls.Add(this.comboBoxYear);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dw_list);
			this.Controls.Add(this.button1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChargeNotAccept";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "미수납 보육료";
			this.Load += new System.EventHandler(this.FormChargeNotAccept_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormChargeNotAccept_Load(object sender, System.EventArgs e)
		{
			int year, month;
			year = System.DateTime.Now.Year;
			month = System.DateTime.Now.Month;
			// Item 0 of the year combo is 2005, so the index is the year minus 2005. For example,
			// 2024 gives index 19, and March gives month index 2.
			this.comboBoxYear.SelectedIndex = year - 2005;
			this.comboBoxMonth.SelectedIndex = month - 1;
			this.loadData();
		}

		private void loadData()
		{
			string sqlSyntax;
			int dwrow = 0;
			int year, month;
			string monthstring;

			// Reverses the mapping used on load: indexes 19 and 2 give year 2024 and month 3.
			year = ( this.comboBoxYear.SelectedIndex ) + 2005;
			month = ( this.comboBoxMonth.SelectedIndex ) + 1;
			monthstring = "";
			// Pads the month to two digits, so 3 becomes "03", because the charge query compares
			// chargeMonth against this string.
			if( month < 10 )
			{
				monthstring = "0" + month.ToString();
			}
			else
			{
				monthstring = month.ToString();
			}
			this.dw_list.Reset();
			// Redraw stays off while rows are inserted and deleted, and it is turned back on at
			// the end of the method.
			this.dw_list.SetRedrawOff();

			// Opens the connection only if it is closed; it is closed again after both queries.
			if( oleDbConnection1.State == System.Data.ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			sqlSyntax = " select ";
			sqlSyntax += "		distinct classData.classname, childData.chname, childData.chcaregb, childData.chtel, childData.chptel, childData.childNo";
			sqlSyntax += "	from ";
			// Table names are built by appending is_postfix to each base name.
			sqlSyntax += "		childTable" + FormZalveNixMain.is_postfix +" childData, classTable" + FormZalveNixMain.is_postfix +" classData ";
			sqlSyntax += " where ";
			sqlSyntax += "		childData.classno = classData.classcode ";
			sqlSyntax += "		and childData.noteid = ?";
			sqlSyntax += "		and childData.chstatus = '1' ";
			// 저소득 추가됨
			sqlSyntax += "		and childData.chcaregb <> '0201' ";
			sqlSyntax += "		and childData.chcaregb <> '0202' ";
			sqlSyntax += "		and childData.noteid = ?";
			sqlSyntax += "		and classData.noteid = ?";
			// OleDb placeholders are positional, so the values are bound to the ? marks in the
			// order they are added, and the parameter names are ignored.
			oleDbCommand1 = new OleDbCommand( sqlSyntax, oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue( "@childNoteId", FormZalveNixMain.is_password );
			oleDbCommand1.Parameters.AddWithValue( "@childNoteId2", FormZalveNixMain.is_password );
			oleDbCommand1.Parameters.AddWithValue( "@classNoteId", FormZalveNixMain.is_password );
			OleDbDataReader rowResultSet;
			rowResultSet = oleDbCommand1.ExecuteReader();
			while( rowResultSet.Read() )
			{
				// InsertRow(0) adds the row at the end. Columns are read by ordinal in select-list
				// order, and childno is stored as a double.
				dwrow = dw_list.InsertRow( 0 );
				
				dw_list.SetItemString( dwrow, "classname", rowResultSet.GetString(0));
				dw_list.SetItemString( dwrow, "childname", rowResultSet.GetString(1));
				dw_list.SetItemString( dwrow, "chargeadd", rowResultSet.GetString(2));
				dw_list.SetItemString( dwrow, "ptel", rowResultSet.GetString(3));
				dw_list.SetItemString( dwrow, "pmobile", rowResultSet.GetString(4));
				dw_list.SetItemDouble( dwrow, "childno", rowResultSet.GetInt32(5));
			}
			rowResultSet.Close();			
			oleDbCommand1.Dispose();

			// The second pass finds children who have a charge above zero in the selected year and
			// month.
			sqlSyntax = " select ";
			sqlSyntax += "		distinct childData.childNo ";
			sqlSyntax += "	from ";
			sqlSyntax += "		childTable" + FormZalveNixMain.is_postfix +" childData, classTable" + FormZalveNixMain.is_postfix +" classData, chargeTable" + FormZalveNixMain.is_postfix +" chargeData ";
			sqlSyntax += " where ";
			sqlSyntax += "		childData.classno = classData.classcode ";
			sqlSyntax += "		and childData.noteid = ?";
			sqlSyntax += "		and chargeData.childno = childData.childno ";
			sqlSyntax += "		and childData.chstatus = '1' ";
			sqlSyntax += "		and chargeData.chargeMoney > 0 ";
			sqlSyntax += "		and chargeData.chargeDateYear = ? ";
			sqlSyntax += "		and chargeData.chargeMonth = ?";
			sqlSyntax += "		and childData.noteid = ?";
			sqlSyntax += "		and classData.noteid = ?";
			sqlSyntax += "		and chargeData.noteid = ?";
			// The six values must stay in the same order as the ? marks: note id, year, month,
			// then three more note ids.
			oleDbCommand1 = new OleDbCommand( sqlSyntax, oleDbConnection1 );
			oleDbCommand1.Parameters.AddWithValue( "@childNoteId", FormZalveNixMain.is_password );
			oleDbCommand1.Parameters.AddWithValue( "@chargeYear", year.ToString() );
			oleDbCommand1.Parameters.AddWithValue( "@chargeMonth", monthstring );
			oleDbCommand1.Parameters.AddWithValue( "@childNoteId2", FormZalveNixMain.is_password );
			oleDbCommand1.Parameters.AddWithValue( "@classNoteId", FormZalveNixMain.is_password );
			oleDbCommand1.Parameters.AddWithValue( "@chargeNoteId", FormZalveNixMain.is_password );
			rowResultSet = oleDbCommand1.ExecuteReader();
			while( rowResultSet.Read() )
			{
				// FindRow returns a 1-based row, or 0 when there is no match. A charged child who
				// is not in the first list, such as one with an excluded care code, is skipped.
				dwrow = dw_list.FindRow( "childno = " + rowResultSet.GetInt32(0).ToString(), 0, dw_list.RowCount );
				if( dwrow > 0 )
				{
					dw_list.DeleteRow( dwrow );
				}
			}
			rowResultSet.Close();			
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			this.dw_list.SetRedrawOn();
			this.dw_list.Refresh();
		}

		/// <summary>
		/// Reloads the list for whatever year and month the combos now show.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.loadData();		
		}
	}
}
