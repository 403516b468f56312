/*
 * Lists discharged children, meaning rows whose choutdate is not a single space, whose noteid
 * matches FormZalveNixMain.is_password and whose chvisible is 'Y', in a DataWindow ordered by
 * discharge date. The user can edit the dates and memo, save every row back by childNo, or print.
 * loadList fills the grid, stores a text snapshot of the editable columns in is_loaded, and closes
 * the connection it opened. Activated, the hidden year/month combos and reload all call loadList;
 * Activated first compares the current snapshot with is_loaded so that unsaved edits are not
 * discarded.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace zalveNix
{
	/// <summary>
	/// FormOutChildList에 대한 요약 설명입니다.
	/// </summary>
	public class FormOutChildList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox checkBoxSpace;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.Button buttonPrint;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Windows.Forms.Button buttonUpdate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Snapshot from listSnapshot taken after the last load or save; an empty string until
		/// loadList first runs.
		/// </summary>
		private string is_loaded = "";

		public FormOutChildList()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string ls_root;

			ls_root = Application.StartupPath;

			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

			// Replaces the designer's fixed path with the library sitting beside the executable.
			dw_list.LibraryList = ls_root + "\\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_outchildlist";

			// The year list starts at 2005, so 2024 maps to index 19 ("2024 년"); years outside
			// 2005 to 2099 give an invalid index. Changing the selection can raise
			// SelectedIndexChanged, which runs loadList before the explicit call below.
			comboBoxYear.SelectedIndex = System.DateTime.Now.Year - 2005;
			comboBoxMonth.SelectedIndex = 0;
			loadList();
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormOutChildList));
			this.checkBoxSpace = new System.Windows.Forms.CheckBox();
			this.comboBoxMonth = new System.Windows.Forms.ComboBox();
			this.comboBoxYear = new System.Windows.Forms.ComboBox();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.buttonUpdate = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxSpace
			// 
			this.checkBoxSpace.Location = new System.Drawing.Point(437, 9);
			this.checkBoxSpace.Name = "checkBoxSpace";
			this.checkBoxSpace.Size = new System.Drawing.Size(111, 18);
			this.checkBoxSpace.TabIndex = 46;
			this.checkBoxSpace.Text = "용지 여백 보기";
			this.checkBoxSpace.Visible = false;
			this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.checkBoxSpace_CheckedChanged);
			// 
			// comboBoxMonth
			// 
			this.comboBoxMonth.Items.AddRange(new object[] {
															   "전체",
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
			this.comboBoxMonth.Location = new System.Drawing.Point(77, 5);
			this.comboBoxMonth.MaxDropDownItems = 12;
			this.comboBoxMonth.Name = "comboBoxMonth";
			this.comboBoxMonth.Size = new System.Drawing.Size(67, 20);
			this.comboBoxMonth.TabIndex = 42;
			this.comboBoxMonth.Text = "00 월";
			this.comboBoxMonth.Visible = false;
			this.comboBoxMonth.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonth_SelectedIndexChanged);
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
			this.comboBoxYear.Location = new System.Drawing.Point(5, 5);
			this.comboBoxYear.MaxDropDownItems = 12;
			this.comboBoxYear.Name = "comboBoxYear";
			this.comboBoxYear.Size = new System.Drawing.Size(70, 20);
			this.comboBoxYear.TabIndex = 41;
			this.comboBoxYear.Text = "2006 년";
			this.comboBoxYear.Visible = false;
			this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(673, 7);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.TabIndex = 40;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_outchildlist";
			this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size(761, 625);
			this.dw_list.TabIndex = 47;
			// 
			// buttonUpdate
			// 
			this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonUpdate.Location = new System.Drawing.Point(553, 7);
			this.buttonUpdate.Name = "buttonUpdate";
			this.buttonUpdate.Size = new System.Drawing.Size(117, 23);
			this.buttonUpdate.TabIndex = 48;
			this.buttonUpdate.Text = "정정한 내용 저장";
			this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(5, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(422, 15);
			this.label1.TabIndex = 49;
			this.label1.Text = "아동 정보에서 퇴소 일자가 있는 아동을 모두 불러옵니다";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.comboBoxMonth);
			this.panel1.Controls.Add(this.comboBoxYear);
			this.panel1.Controls.Add(this.buttonPrint);
			this.panel1.Controls.Add(this.checkBoxSpace);
			this.panel1.Controls.Add(this.buttonUpdate);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(761, 37);
			this.panel1.TabIndex = 50;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dw_list);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 37);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(761, 625);
			this.panel2.TabIndex = 51;
			// 
			// FormOutChildList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(761, 662);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormOutChildList";
			this.Text = "퇴소 아동 연명부";
			this.Load += new System.EventHandler(this.FormOutChildList_Load);
			this.Activated += new System.EventHandler(this.FormOutChildList_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			loadList();
		}

		private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			loadList();
		}

		// 24-11-29
		public void reload()
		{
			loadList();
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// Commits any cell still being edited so the printout shows it.
			dw_list.AcceptText();
			try
			{
				dw_list.PrintDialog();
			}
			catch( Exception )
			{
				MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n프린터를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void loadList()
		{
			string ls_sql;
			int li_find;

			// The connection is opened only on demand and is closed again at the end of this
			// method.
			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}
			
			ls_sql = " select ";
			ls_sql = ls_sql + "		chname, chbirth, chindate, choutdate, choutmemo, childno ";
			ls_sql = ls_sql + "	from ";
			ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql = ls_sql + "	where ";
			ls_sql = ls_sql + "		choutdate <> ' ' ";
			// OLE DB binds '?' markers by position, so the single parameter added below fills this
			// marker whatever its name.
			ls_sql = ls_sql + "		and noteid = ? ";
			ls_sql = ls_sql + "		and chvisible = 'Y' ";
			ls_sql = ls_sql + " order by ";
			ls_sql = ls_sql + "		choutdate asc ";

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
			// A null is_password is sent as an empty string.
			oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password ?? "");
			System.Data.OleDb.OleDbDataReader reader = oleDbCommand1.ExecuteReader();

			dw_list.Reset();
			while(reader.Read())
			{
				// InsertRow(0) appends a row at the end, and the returned row number addresses the
				// setters below.
				li_find = dw_list.InsertRow(0);
				dw_list.SetItemString(li_find, "chname", reader.GetString(0));
				dw_list.SetItemString(li_find, "chbirth", reader.GetString(1));
				dw_list.SetItemString(li_find, "chindate", reader.GetString(2));
				dw_list.SetItemString(li_find, "choutdate", reader.GetString(3));
				dw_list.SetItemString(li_find, "choutmemo", reader.GetString(4));
				// The table's childno is kept in the grid column cno as a double; buttonUpdate
				// reads it back as the update key.
				dw_list.SetItemDouble(li_find, "cno", reader.GetInt32(5));
				dw_list.SetItemString(li_find, "row_status", "N");
			}
			reader.Close();
			oleDbCommand1.Dispose();
			// Taken after the grid is filled, so a freshly loaded list counts as having no edits.
			is_loaded = listSnapshot();

			oleDbConnection1.Close();
		}

		private void checkBoxSpace_CheckedChanged(object sender, System.EventArgs e)
		{
            if (checkBoxSpace.Checked)
            {
                dw_list.PrintProperties.Preview = true;
            }
            else
            {
                dw_list.PrintProperties.Preview = false;
            }
		}

		private void buttonUpdate_Click(object sender, System.EventArgs e)
		{
			string ls_sql;
			int li_loop;

			dw_list.AcceptText();

			if(oleDbConnection1.State == System.Data.ConnectionState.Closed)
			{
				oleDbConnection1.Open();
			}

			// DataWindow rows are numbered from 1, so the loop runs from 1 to RowCount inclusive.
			for(li_loop = 1; li_loop < dw_list.RowCount + 1; li_loop++)
			{
				ls_sql = " update ";
				ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
				ls_sql = ls_sql + "	set ";
				ls_sql = ls_sql + "		chbirth = ?, ";
				ls_sql = ls_sql + "		chindate = ?, ";
				ls_sql = ls_sql + "		choutdate = ?, ";
				ls_sql = ls_sql + "		choutmemo = ? ";
				ls_sql = ls_sql + "	where ";
				ls_sql = ls_sql + "		childNo = ? ";

				// Every row is written back whether or not it changed, one command per row.
				oleDbCommand1 = new System.Data.OleDb.OleDbCommand(ls_sql, oleDbConnection1);
				oleDbCommand1.Parameters.Add("chbirth", dw_list.GetItemString(li_loop, "chbirth"));
				oleDbCommand1.Parameters.Add("chindate", dw_list.GetItemString(li_loop, "chindate"));
				oleDbCommand1.Parameters.Add("choutdate", dw_list.GetItemString(li_loop, "choutdate"));
				oleDbCommand1.Parameters.Add("choutmemo", dw_list.GetItemString(li_loop, "choutmemo"));
				// Added fifth to match the position of the childNo marker after the four SET
				// values.
				oleDbCommand1.Parameters.Add("cno", dw_list.GetItemDouble(li_loop, "cno"));
				oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}

			oleDbConnection1.Close();
			// Resetting the snapshot after saving lets Activated reload again.
			is_loaded = listSnapshot();

			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		private void FormOutChildList_Load(object sender, System.EventArgs e)
		{
		
		}

		// 24-11-29 새로고침(이기능은 solution을 타입으로 넣었을 때는 해당이 되지 않기 때문에 새로 만듦)
		private void FormOutChildList_Activated(object sender, System.EventArgs e)
		{
			// Reloads on activation only while the list holds no unsaved edits.
			dw_list.AcceptText();
			// Any difference means edits have not been saved, so the reload is skipped to keep
			// them.
			if(listSnapshot() != is_loaded)
			{
				return;
			}
			loadList();
		}

		private string listSnapshot()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int li_row = 1; li_row < dw_list.RowCount + 1; li_row++)
			{
				sb.Append(dw_list.GetItemString(li_row, "chbirth")).Append('\u0001');
				sb.Append(dw_list.GetItemString(li_row, "chindate")).Append('\u0001');
				sb.Append(dw_list.GetItemString(li_row, "choutdate")).Append('\u0001');
				sb.Append(dw_list.GetItemString(li_row, "choutmemo")).Append('\u0002');
			}
			return sb.ToString();
		}
	}
}
