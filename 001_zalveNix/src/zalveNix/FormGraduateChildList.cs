/*
 * Shows, in a DataWindow, the children with status '3' and a visible flag of 'Y' for the current
 * note id, optionally limited to one class, and prints them padded to whole pages. On load,
 * makeClass fills the class list. Selecting its first entry fires the class handler, which runs
 * loadList. Both query methods share one OleDb connection, opening it when it is closed and
 * closing it at the end. loadList optionally looks up a class code, then refills dw_list and sorts
 * it by choutdate. Printing adds blank rows up to a multiple of 32 and afterwards removes rows
 * whose name is blank.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sybase.DataWindow;
using System.Data;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Net.Sockets;

namespace zalveNix
{
	public class FormGraduateChildList : System.Windows.Forms.Form
	{
        private System.Windows.Forms.ComboBox comboBoxClass;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxYear;
        private System.Windows.Forms.Button buttonPrint;
        private Sybase.DataWindow.DataWindowControl dw_list;
        /// <summary>
        /// Shared by makeClass and loadList; each method opens it only when it is closed and closes
        /// it before returning.
        /// </summary>
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        /// <summary>
        /// Each query replaces this with a new command bound to oleDbConnection1 and disposes it
        /// after use.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Windows.Forms.CheckBox checkBoxSpace;
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Index 0, 1 and 2 select sorting by choutdate, chjumin and chname in
        /// comboBoxSort_SelectedIndexChanged.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxSort;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Settings from InitializeComponent are overridden here: the connection string comes from
        /// the main form's static field, and the library path is rebuilt from the startup folder.
        /// </summary>
        public FormGraduateChildList()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

            string AppPath = Application.StartupPath;
            this.oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            this.dw_list.LibraryList = AppPath + "\\zalvenix.pbl";
            this.dw_list.DataWindowObject = "dw_graduatechildlist";	
        }
		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormGraduateChildList));
            this.comboBoxClass = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.checkBoxSpace = new System.Windows.Forms.CheckBox();
            this.comboBoxSort = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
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
            this.comboBoxClass.Location = new System.Drawing.Point(43, 10);
            this.comboBoxClass.MaxDropDownItems = 12;
            this.comboBoxClass.Name = "comboBoxClass";
            this.comboBoxClass.Size = new System.Drawing.Size(115, 20);
            this.comboBoxClass.TabIndex = 37;
            this.comboBoxClass.SelectedIndexChanged += new System.EventHandler(this.comboBoxClass_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(469, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(209, 23);
            this.label1.TabIndex = 36;
            this.label1.Text = "년/월 그리고 반을 선택해주십시오.";
            this.label1.Visible = false;
            // 
            // comboBoxYear
            // 
            this.comboBoxYear.Items.AddRange(new object[] {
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
            this.comboBoxYear.Location = new System.Drawing.Point(26, 98);
            this.comboBoxYear.MaxDropDownItems = 12;
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(70, 20);
            this.comboBoxYear.TabIndex = 34;
            this.comboBoxYear.Text = "2006 년";
            this.comboBoxYear.Visible = false;
            this.comboBoxYear.SelectedIndexChanged += new System.EventHandler(this.comboBoxYear_SelectedIndexChanged);
            // 
            // buttonPrint
            // 
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPrint.Location = new System.Drawing.Point(758, 7);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.TabIndex = 33;
            this.buttonPrint.Text = "프린트";
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // dw_list
            // 
            this.dw_list.DataWindowObject = "dw_graduatechildlist";
            this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_list.Location = new System.Drawing.Point(0, 0);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.NonSmoothing;
            this.dw_list.Size = new System.Drawing.Size(857, 621);
            this.dw_list.TabIndex = 32;
            // 
            // checkBoxSpace
            // 
            this.checkBoxSpace.Location = new System.Drawing.Point(639, 11);
            this.checkBoxSpace.Name = "checkBoxSpace";
            this.checkBoxSpace.Size = new System.Drawing.Size(111, 18);
            this.checkBoxSpace.TabIndex = 39;
            this.checkBoxSpace.Text = "용지 여백 보기";
            this.checkBoxSpace.Visible = false;
            this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.checkBoxSpace_CheckedChanged);
            // 
            // comboBoxSort
            // 
            this.comboBoxSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSort.Items.AddRange(new object[] {
            "졸업일자순 정렬",
            "주민등록순 정렬",
            "이름순 정렬"});
            this.comboBoxSort.Location = new System.Drawing.Point(208, 10);
            this.comboBoxSort.MaxDropDownItems = 12;
            this.comboBoxSort.Name = "comboBoxSort";
            this.comboBoxSort.Size = new System.Drawing.Size(115, 20);
            this.comboBoxSort.TabIndex = 41;
            this.comboBoxSort.SelectedIndexChanged += new System.EventHandler(this.comboBoxSort_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Controls.Add(this.checkBoxSpace);
            this.panel1.Controls.Add(this.comboBoxSort);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.comboBoxYear);
            this.panel1.Controls.Add(this.comboBoxClass);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(857, 41);
            this.panel1.TabIndex = 42;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(166, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 16);
            this.label3.TabIndex = 43;
            this.label3.Text = "정렬 :";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 16);
            this.label2.TabIndex = 42;
            this.label2.Text = "반 :";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dw_list);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 41);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(857, 621);
            this.panel2.TabIndex = 43;
            // 
            // FormGraduateChildList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(857, 662);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormGraduateChildList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "졸업 아동 연명부";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormGraduateChildList_Load);
            this.Activated += new System.EventHandler(this.FormGraduateChildList_Activated);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        #region User Define Function
        /// <summary>
        /// Rebuilds the class list before loading rows, because loadList reads comboBoxClass's
        /// selection to decide whether to filter by class.
        /// </summary>
        public void reload()
        {
            this.makeClass();
            this.loadList();
        }
        private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            // Counts the blank rows needed to fill the last page of 32. For example, 45 rows gives
            // 45 % 32 = 13 and 32 - 13 = 19, for 64 rows in total; 64 rows gives 32, which is then
            // reset to 0.
            int result = 32 - this.dw_list.RowCount % 32;

            if (result == 32)
            {
                result = 0;
            }

            for (int i = 0; i < result; i++)
            {
                // In a DataWindow, InsertRow(0) appends the new row after the last one, so the
                // padding goes at the end of the list.
                this.dw_list.InsertRow(0);
            }

            this.dw_list.AcceptText();
            try
            {
                // If the print dialog throws, only a warning is shown, and execution still reaches
                // the cleanup loop below.
                this.dw_list.PrintDialog();
            }
            catch (Exception)
            {
				MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n프린터를 확인해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Deletes each row whose chname is empty or only spaces, which includes the padding
            // rows. The i-- keeps the index on the row that moves up after a delete, and RowCount
            // is read again on each pass.
            for (int i = 1; i < this.dw_list.RowCount + 1; i++)
            {
                if (this.dw_list.GetItemString(i, "chname").Replace(" ","") == "")
                {
                    this.dw_list.DeleteRow(i);
                    i--;
                }
            }


        }
        /// <summary>
        /// Puts the "[전체 반]" entry at index 0, followed by the class names stored for the note id
        /// held in is_password; a null note id is sent as an empty string.
        /// </summary>
        private void makeClass()
        {
            string sql = "";

            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }
            sql = " select ";
            sql = sql 	+ "		className ";
            sql = sql 	+ "	from ";
            sql = sql 	+ "		classTable" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            // The ? markers are positional in OleDb, so parameters bind in the order they are
            // added, not by their names.
            sql = sql 	+ "		noteid = ? ";

            this.oleDbCommand1 = new OleDbCommand(sql,this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
            OleDbDataReader sqldr = this.oleDbCommand1.ExecuteReader();

            this.comboBoxClass.Items.Clear();
            this.comboBoxClass.Items.Add("[전체 반]");

            while (sqldr.Read())
            {
                this.comboBoxClass.Items.Add(sqldr.GetString(0));
            }
            sqldr.Close();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
        }

        private void loadList()
        {
            string sql = "";
            string i_classnumber = "";
            int i = 0;
            if (this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            // Index 0 is the all-classes entry, and -1 means nothing is selected; neither adds a
            // class filter.
            if (this.comboBoxClass.SelectedIndex > 0)
            {
                sql = " select ";
                sql = sql 	+ "		classCode ";
                sql = sql 	+ "	from ";
                sql = sql 	+ "		classTable" + FormZalveNixMain.is_postfix + " ";
                sql = sql 	+ "	where ";
                sql = sql 	+ "		noteid = ?";
                sql = sql   + "		and className = ?";

                this.oleDbCommand1 = new OleDbCommand(sql,this.oleDbConnection1);
                this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
                this.oleDbCommand1.Parameters.AddWithValue("@className", this.comboBoxClass.SelectedItem.ToString());
                try
                {
                    // If no class row matches, ExecuteScalar returns null and ToString throws. The
                    // catch leaves i_classnumber empty, so the list falls back to all classes.
                    i_classnumber = this.oleDbCommand1.ExecuteScalar().ToString();
                }
                catch (Exception)
                {
                    i_classnumber = "";
                }
                this.oleDbCommand1.Dispose();
            }


            sql = " select ";
            sql = sql 	+ "		chname, chjumin,chpname, chaddr, chtel, ";
            sql = sql 	+ "		chcaretm, chcaregb, chindate, choutdate, chsex ";
            sql = sql 	+ "	from ";
            sql = sql 	+ "		childTable" + FormZalveNixMain.is_postfix + " ";
            sql = sql + "	where ";
            sql = sql 	+ "		chvisible = 'Y' ";
            sql = sql 	+ "		and chstatus = '3' ";
            sql = sql 	+ "		and noteid = ?";

            // The class condition and its parameter are both added under the same check, so
            // markers and parameters stay in the same order.
            if (i_classnumber != "")
            {
                sql = sql + "		and classNo = ?";
            }

            sql = sql	+" order by ";
            sql = sql	+"		chindate asc ";
            
            this.oleDbCommand1 = new OleDbCommand(sql,this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
            if (i_classnumber != "")
            {
                this.oleDbCommand1.Parameters.AddWithValue("@classNo", i_classnumber);
            }
            OleDbDataReader sqldr = this.oleDbCommand1.ExecuteReader();

            // Clears earlier rows so that repeated reloads do not pile up.
            this.dw_list.Reset();
            while(sqldr.Read())
            {
                // InsertRow(0) appends and returns the new row number, so "no" runs 1, 2, 3 in the
                // query's chindate order.
                i = this.dw_list.InsertRow(0);
                this.dw_list.SetItemDouble(i, "no", i);
                this.dw_list.SetItemString(i, "chname", sqldr.GetString(0));
                this.dw_list.SetItemString(i, "chjumin", sqldr.GetString(1));
                this.dw_list.SetItemString(i, "chtel", sqldr.GetString(4));
                this.dw_list.SetItemString(i, "chcaretm", sqldr.GetString(5));
                this.dw_list.SetItemString(i, "chcaregb", sqldr.GetString(6));
                this.dw_list.SetItemString(i, "chindate", sqldr.GetString(7));
                this.dw_list.SetItemString(i, "choutdate", sqldr.GetString(8));
                this.dw_list.SetItemString(i, "chsex", sqldr.GetString(9));

            }
            sqldr.Close();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();
            if (this.dw_list.RowCount > 0)
            {
                // The rows are re-sorted by choutdate ascending, whatever comboBoxSort shows; the
                // "no" values keep the chindate numbering.
                this.dw_list.SetSort("choutdate a");
                this.dw_list.Sort();
            }
        }
        #endregion


        private void comboBoxClass_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.loadList();
        }

        private void comboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.loadList();
        }

        /// <summary>
        /// comboBoxYear is hidden and its value is not used in any query, so this handler only
        /// reloads the same rows.
        /// </summary>
        private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.loadList();
        }

        private void checkBoxSpace_CheckedChanged(object sender, System.EventArgs e)
        {
            // Turns the DataWindow's print preview mode on or off to match the check box.
            if (this.checkBoxSpace.Checked)
            {
                dw_list.PrintProperties.Preview = true;
            }
            else
            {
                dw_list.PrintProperties.Preview = false;
            }
        }

        private void buttonZoom_Click(object sender, System.EventArgs e)
        {
        
        }

        private void FormGraduateChildList_Load(object sender, System.EventArgs e)
        {
            // makeClass clears the items, so setting index 0 afterwards is a real change and fires
            // comboBoxClass_SelectedIndexChanged, which loads the list.
            makeClass();
            this.comboBoxClass.SelectedIndex = 0;
            // Maps the year to a list index counted from 2006, so 2024 gives 18. Setting it fires
            // comboBoxYear_SelectedIndexChanged, which reloads the list a second time.
            int i_postyear = DateTime.Now.Year  - 2006 ;
            this.comboBoxYear.SelectedIndex = i_postyear;
        }

        private void checkBoxStatus_CheckedChanged(object sender, System.EventArgs e)
        {
            this.loadList();
        }

        private void comboBoxSort_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Sorting is skipped when there are no rows. If no sort entry is selected, the last
            // sort specification is applied again.
            if (this.dw_list.RowCount > 0)
            {
                if (this.comboBoxSort.SelectedIndex == 0)
                {
                    this.dw_list.SetSort("choutdate a");
                }
                else if (this.comboBoxSort.SelectedIndex == 1)
                {
                     this.dw_list.SetSort("chjumin a");
                } 
                else if (this.comboBoxSort.SelectedIndex == 2)
                {
                    this.dw_list.SetSort("chname a");
                }
            
                this.dw_list.Sort();
            }
        }

        private void FormGraduateChildList_Activated(object sender, System.EventArgs e)
        {
        }


	}
}
