namespace zalveNix
{
    using Sybase.DataWindow;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// The single connection is opened and closed again inside each handler, so no handler expects
    /// it to stay open between calls.
    /// </summary>
    public class FormSCodeChangeList : Form
    {
        /// <summary>
        /// The delete button removes the database record right away, without waiting for the save
        /// button.
        /// </summary>
        private Button buttonDelete;
        private Button buttonUpdate;
        private Button buttonPrint;
        /// <summary>
        /// The connection string is set in the constructor, from FormZalveNixMain.is_cs.
        /// </summary>
        private OleDbConnection oleDbConnection1;
        /// <summary>
        /// Reused for every query: each step makes a new command in this field, runs it and
        /// disposes it before the next step replaces it.
        /// </summary>
        private OleDbCommand oleDbCommand1;
        /// <summary>
        /// Designer container for components; Dispose releases it when it is not null.
        /// </summary>
        private Container components = null;
        /// <summary>
        /// Item N means year 2006 + N, so index 0 is 2006 and the last item is 2099; every handler
        /// turns the selected index back into a year this way.
        /// </summary>
        private ComboBox comboBoxYear;

        /// <summary>
        /// Set while code fills the grid, so that ItemFocusChanged and ItemChanged skip the dialogs
        /// and status changes they run for user edits.
        /// </summary>
        private bool ib_retrieve = false;

        /// <summary>
        /// Starts false and becomes true after a delete or after saveNote has reached its final
        /// step; nothing sets it back to false. getSaveCheck reports it.
        /// </summary>
        private bool ib_save = false;
        private Button buttonAdd;
        private Panel panel1;
        private Panel panel2;
        /// <summary>
        /// Grid bound to the DataWindow object dw_scodechange; its columns, including row_status,
        /// dataStatus and the code name columns, hold all row state until saveNote writes it.
        /// </summary>
        private DataWindowControl dw_list;

        /// <summary>
        /// InitializeComponent has to run first, because the connection and grid fields stay null
        /// until it creates them.
        /// </summary>
        public FormSCodeChangeList()
        {
            InitializeComponent();
            string appPath = Application.StartupPath;
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            // Replaces the designer's fixed library path with the copy in the application folder,
            // so the library is found wherever the program is installed.
            dw_list.LibraryList = appPath + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_scodechange";
        }
        
        #region Dispose
        /// <summary>
        /// Standard dispose pattern: managed components are released only when disposing is true,
        /// then the base Form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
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
		#endregion
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(FormSCodeChangeList));
            this.dw_list = new DataWindowControl();
            this.buttonAdd = new Button();
            this.comboBoxYear = new ComboBox();
            this.buttonPrint = new Button();
            this.buttonUpdate = new Button();
            this.buttonDelete = new Button();
            this.oleDbConnection1 = new OleDbConnection();
            this.oleDbCommand1 = new OleDbCommand();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.dw_list.DataWindowObject = "dw_scodechange";
            this.dw_list.Dock = DockStyle.Fill;
            this.dw_list.LibraryList = @"C:\Project\zalveNix\code\zalveNix\bin\Debug\zalvenix.pbl";
            this.dw_list.Location = new Point(0, 0);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = DataWindowScrollBars.HorizontalVertical;
            this.dw_list.Size = new Size(926, 435);
            this.dw_list.TabIndex = 4;
            this.dw_list.ItemFocusChanged += new ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
            this.dw_list.EditChanged += new EditChangedEventHandler(this.dw_list_EditChanged);
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            this.buttonAdd.FlatStyle = FlatStyle.Popup;
            this.buttonAdd.Location = new Point(527, 10);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(127, 23);
            this.buttonAdd.TabIndex = 8;
            this.buttonAdd.Text = "과목 전용 새로 작성";
            this.buttonAdd.Click += new EventHandler(this.button1_Click);
            this.comboBoxYear.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxYear.Items.AddRange(new object[] { 
                "2006 년", "2007 년", "2008 년", "2009 년", "2010 년", "2011 년", "2012 년", "2013 년", "2014 년", "2015 년", "2016 년", "2017 년", "2018 년", "2019 년", "2020 년", "2021 년", "2022 년", "2023 년", "2024 년", "2025 년", 
                "2026 년", "2027 년", "2028 년", "2029 년", "2030 년", "2031 년", "2032 년", "2033 년", "2034 년", "2035 년", "2036 년", "2037 년", "2038 년", "2039 년", "2040 년", "2041 년", "2042 년", "2043 년", "2044 년", "2045 년", 
                "2046 년", "2047 년", "2048 년", "2049 년", "2050 년", "2051 년", "2052 년", "2053 년", "2054 년", "2055 년", "2056 년", "2057 년", "2058 년", "2059 년", "2060 년", "2061 년", "2062 년", "2063 년", "2064 년", "2065 년", 
                "2066 년", "2067 년", "2068 년", "2069 년", "2070 년", "2071 년", "2072 년", "2073 년", "2074 년", "2075 년", "2076 년", "2077 년", "2078 년", "2079 년", "2080 년", "2081 년", "2082 년", "2083 년", "2084 년", "2085 년", 
                "2086 년", "2087 년", "2088 년", "2089 년", "2090 년", "2091 년", "2092 년", "2093 년", "2094 년", "2095 년", "2096 년", "2097 년", "2098 년", "2099 년"
             });
            this.comboBoxYear.Location = new Point(10, 11);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new Size(70, 20);
            this.comboBoxYear.TabIndex = 7;
            this.comboBoxYear.SelectedIndexChanged += new EventHandler(this.comboBoxYear_SelectedIndexChanged);
            this.buttonPrint.FlatStyle = FlatStyle.Popup;
            this.buttonPrint.Location = new Point(82, 10);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new Size(84, 23);
            this.buttonPrint.TabIndex = 2;
            this.buttonPrint.Text = "프린터 인쇄";
            this.buttonPrint.Click += new EventHandler(this.buttonPrint_Click);
            this.buttonUpdate.FlatStyle = FlatStyle.Popup;
            this.buttonUpdate.Location = new Point(755, 10);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new Size(140, 23);
            this.buttonUpdate.TabIndex = 1;
            this.buttonUpdate.Text = "추가, 정정된 내용 저장";
            this.buttonUpdate.Click += new EventHandler(this.buttonUpdate_Click);
            this.buttonDelete.FlatStyle = FlatStyle.Popup;
            this.buttonDelete.Location = new Point(657, 10);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(95, 23);
            this.buttonDelete.TabIndex = 0;
            this.buttonDelete.Text = "선택 내용 삭제";
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Controls.Add(this.comboBoxYear);
            this.panel1.Controls.Add(this.buttonPrint);
            this.panel1.Controls.Add(this.buttonUpdate);
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(926, 43);
            this.panel1.TabIndex = 6;
            this.panel2.Controls.Add(this.dw_list);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 43);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(926, 435);
            this.panel2.TabIndex = 7;
            this.AutoScaleBaseSize = new Size(6, 14);
            base.ClientSize = new Size(926, 478);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "FormSCodeChangeList";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "과목 전용 조서";
            base.Load += new EventHandler(this.FormSCodeChangeList_Load);
            base.Activated += new EventHandler(this.FormSCodeChangeList_Activated);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            base.ResumeLayout(false);
        }
		#endregion
       
        /// <summary>
        /// Rebuilds the grid for the selected year. It first reads codeTable three times into two
        /// parallel lists, where arrName[i] is the name for code arrCode[i]. It then reads every
        /// change record of the year and turns each code on the record into its name through those
        /// lists. It opens the connection itself and closes it in the finally block. Any unsaved
        /// grid edits are lost, because the grid is reset first.
        /// </summary>
        private void readDw()
        {
            string sql = "";

            int li_row = 0;
            int li_index = 0;
            string ls_name = "";

            // For example, SelectedIndex 18 gives 2006 + 18 = 2024.
            int li_year = comboBoxYear.SelectedIndex + 2006;

            if( oleDbConnection1.State == ConnectionState.Closed )
              oleDbConnection1.Open();

            // The L, M and S codes all go into these same two lists, so a single IndexOf lookup
            // works for any level.
            ArrayList arrCode	= new ArrayList();
            ArrayList arrName	= new ArrayList();

            // 프로그램 시작시에 과목 리스트를 읽어온다. 
            // 프로그램 시작외에 과목리소트 변경시에는 한번더 읽어와서 현재 과목리스트로 Text 를 바꿔준다.

            sql  = " select ";
            sql +=	"		LCode, LCodeText ";
            sql +=	" from ";
            sql +=	"		codeTable" + FormZalveNixMain.is_postfix + " ";
            sql +=	"	where ";
            // Picks the code set by year: 2006 to 2009 use '2009', 2010 and 2011 use '2010', and
            // 2012 or later use '2012'. For example, 2011 < 2012 selects '2010'. The same branch
            // appears in each query below and in ItemFocusChanged, so all of them must be changed
            // together.
            if (li_year < 2010)
                sql +=	"		c_year = '2009' and ";
            else if (li_year < 2012)
                sql +=	"		c_year = '2010' and ";
            else
                sql +=	"		c_year = '2012' and ";
            // The first query reads the L level, limited to ACode values between '2000' and
            // '2999'; the M and S queries below use the 7- and 10-character ranges.
            sql +=	"		ACode between '2000' and '2999' ";
            this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
            OleDbDataReader reader = oleDbCommand1.ExecuteReader();

            // Codes whose name is blank after trimming are left out, so arrCode and arrName stay
            // the same length and in step.
            while(reader.Read())
            {
                if (reader.GetString(1).Trim().Length > 0)
                {
                    arrCode.Add(reader.GetString(0));
                    arrName.Add(reader.GetString(1));
                }
            }
            reader.Close();
            this.oleDbCommand1.Dispose();

            // Second pass: the M level, leaving out MCode '999'.
            sql  = " select ";
            sql +=	"		MCode, MCodeText ";
            sql +=	" from ";
            sql +=	"		codeTable" + FormZalveNixMain.is_postfix + " ";
            sql +=	"	where ";
            if (li_year < 2010)
                sql +=	"		c_year = '2009' and ";
            else if (li_year < 2012)
                sql +=	"		c_year = '2010' and ";
            else
                sql +=	"		c_year = '2012' and ";
            sql +=	"		MCode <> '999' ";
            sql +=	"		and ACode between '2000000' and '2999999'";
            this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
            reader = oleDbCommand1.ExecuteReader();

            while(reader.Read())
            {
                if (reader.GetString(1).Trim().Length > 0)
                {
                    arrCode.Add(reader.GetString(0));
                    arrName.Add(reader.GetString(1));
                }
            }
            reader.Close();
            this.oleDbCommand1.Dispose();

             // Third pass: the S level, leaving out SCode '999'.
             sql  = " select ";
            sql +=	"		SCode, SCodeText ";
            sql +=	" from ";
            sql +=	"		codeTable" + FormZalveNixMain.is_postfix + " ";
            sql +=	"	where ";
            if (li_year < 2010)
                sql +=	"		c_year = '2009' and ";
            else if (li_year < 2012)
                sql +=	"		c_year = '2010' and ";
            else
                sql +=	"		c_year = '2012' and ";
            sql +=	"		SCode <> '999' ";
            sql +=	"		and ACode between '2000000000' and '2999999999'";
            this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
            reader = oleDbCommand1.ExecuteReader();

            while(reader.Read())
            {
                if (reader.GetString(1).Trim().Length > 0)
                {
                    arrCode.Add(reader.GetString(0));
                    arrName.Add(reader.GetString(1));
                }
            }
            reader.Close();
            this.oleDbCommand1.Dispose();

            // changeDate is compared as text in yyyyMMdd form. For 2024 the range is '20240000' to
            // '20249999', which covers every date of that year.
            string ls_start = li_year.ToString() + "0000";
            string ls_end = li_year.ToString() + "9999";

            // The twenty columns are read by position in the loop below, so the order of this
            // select list must match those GetXxx indexes.
            sql = " select " +
                            "		sCodeChangeIndex, fromLCode, fromMCode, fromSCode, toLCode, " +
                            "		toMCode, toSCode, changeDate, fromBudget, toBudget, " +
                            "		fromChange, toChange, fromReason, toReason, fromText, toText, " +
                            "		fromMemo, toMemo, dataStatus, dataStatusText  " +
                            " from " +
                            "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " " +
            " where " +
            "		noteid = ?";
                sql +=			"		and changeDate between '" + ls_start + "' and '" + ls_end + "'" +
                            "	order by changeDate asc ";
            this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
            // Fills the single ? placeholder; OleDb binds parameters by position, so this is the
            // only one.
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            reader = oleDbCommand1.ExecuteReader();

            // Set before the grid is reset and filled, so the focus and item-changed handlers
            // ignore the rows inserted below.
            ib_retrieve = true;

            try
            {
            // Clears all rows, including unsaved ones, before the year's records are loaded.
            dw_list.Reset();

            while(reader.Read())
            {
                // InsertRow(0) appends at the end, so the grid keeps the ascending changeDate
                // order of the query.
                li_row = dw_list.InsertRow(0);

                // Integer columns go in as doubles, because the DataWindow numeric setter takes a
                // double.
                dw_list.SetItemDouble(li_row, "scodechangeindex", reader.GetInt32(0));
                dw_list.SetItemString(li_row, "fromlcode", reader.GetString(1));
                dw_list.SetItemString(li_row, "frommcode", reader.GetString(2));
                dw_list.SetItemString(li_row, "fromscode", reader.GetString(3));
                dw_list.SetItemDouble(li_row, "frombudget", reader.GetInt32(8));
                dw_list.SetItemDouble(li_row, "fromchange", reader.GetInt32(10));
                dw_list.SetItemString(li_row, "fromreason", reader.GetString(12));
                dw_list.SetItemString(li_row, "fromtext", reader.GetString(14));
                dw_list.SetItemString(li_row, "frommemo", reader.GetString(16));
                dw_list.SetItemString(li_row, "tolcode", reader.GetString(4));
                dw_list.SetItemString(li_row, "tomcode", reader.GetString(5));
                dw_list.SetItemString(li_row, "toscode", reader.GetString(6));
                dw_list.SetItemDouble(li_row, "tobudget", reader.GetInt32(9));
                dw_list.SetItemDouble(li_row, "tochange", reader.GetInt32(11));
                dw_list.SetItemString(li_row, "toreason", reader.GetString(13));
                dw_list.SetItemString(li_row, "totext", reader.GetString(15));
                dw_list.SetItemString(li_row, "tomemo", reader.GetString(17));
                dw_list.SetItemString(li_row, "datastatus", reader.GetString(18));
                dw_list.SetItemString(li_row, "datastatustext", reader.GetString(19));
                dw_list.SetItemString(li_row, "changedate", reader.GetString(7));

                // From Code 들의 명칭을 구해준다.
                li_index = arrCode.IndexOf(reader.GetString(1));
                // This looks up the name for the from L code; the same lookup repeats for the from
                // M and S codes and for the three to codes.
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(li_row, "fromlcodetext", ls_name);

                li_index = arrCode.IndexOf(reader.GetString(2));
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(li_row, "frommcodetext", ls_name);

                li_index = arrCode.IndexOf(reader.GetString(3));
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(li_row, "fromscodetext", ls_name);

                // To Code 들의 명칭을 구해준다.
                li_index = arrCode.IndexOf(reader.GetString(4));
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(li_row, "tolcodetext", ls_name);

                li_index = arrCode.IndexOf(reader.GetString(5));
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(li_row, "tomcodetext", ls_name);

                li_index = arrCode.IndexOf(reader.GetString(6));
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(li_row, "toscodetext", ls_name);
            }

            }
            finally
            {
           // Runs even when a row fails to load, so the reader is closed, the flag is cleared and
           // the connection is closed either way.
           reader.Close();
            this.oleDbCommand1.Dispose();

            ib_retrieve = false;

            oleDbConnection1.Close();
            }

            // Marks every loaded row as unmodified, so ModifiedCount is 0 afterwards; the print
            // button and the Activated handler use that count.
            dw_list.ResetUpdateStatus();
        }

        /// <summary>
        /// Selects the current year and loads its records.
        /// </summary>
        private void FormSCodeChangeList_Load(object sender, System.EventArgs e)
        {
            DateTime li_now = DateTime.Now;
            // For example, in 2024 the index is 2024 - 2006 = 18, the item for 2024.
            int li_index = li_now.Year - 2006;

            // Setting the index raises SelectedIndexChanged, which already runs readDw once before
            // the explicit call below.
            comboBoxYear.SelectedIndex = li_index;

            this.readDw();

        }

        /// <summary>
        /// Runs when the cursor enters a cell. Entering any of the three from name cells or any of
        /// the three to name cells opens the code picker. The chosen code's S, M and L codes and
        /// names are then written into that side of the row, together with a budget balance for the
        /// chosen S code.
        /// </summary>
        private void dw_list_ItemFocusChanged(object sender, ItemFocusChangedEventArgs e)
        {
            // While rows are being filled by code, focus moves are ignored.
            if (ib_retrieve) return;

            // The year comes from the combo box, as in readDw.
            int li_year = comboBoxYear.SelectedIndex + 2006;

            // Any of the three from name cells opens the same picker, and the picker always sets
            // all three levels at once.
            if (e.ColumnName == "fromlcodetext" || e.ColumnName == "frommcodetext" || e.ColumnName == "fromscodetext")
            {
                string ls_sCode = "", ls_sCodeText= "", ls_mCode="", ls_lCode="";
                string sql = "";
                string ls_ACode = "";
                int li_index = 0;
                string ls_name = "";

                // Opens the tree picker for the selected year and waits until it is closed.
                FormCodeTree fct = new FormCodeTree(1, li_year, 3);

                fct.ShowDialog();

                // An empty string means nothing was chosen.
                ls_ACode = fct.getACode();

                // Nothing was chosen: the row is left as it was, and the cursor moves to the
                // amount column instead of staying on the name cell.
                if (ls_ACode == "")
                {
                    dw_list.SetColumn("fromchange");
                    return;
                }

                // The connection may be closed after an earlier handler, so it is opened here if
                // needed.
                if( oleDbConnection1.State == ConnectionState.Closed )
                    oleDbConnection1.Open();

                // Only the L and M names are collected here; the S name comes directly from the
                // query on the chosen ACode.
                ArrayList arrCode	= new ArrayList();
                ArrayList arrName	= new ArrayList();

                // 프로그램 시작시에 과목 리스트를 읽어온다. 
                // 프로그램 시작외에 과목리소트 변경시에는 한번더 읽어와서 현재 과목리스트로 Text 를 바꿔준다.

                sql  = " select ";
                sql +=	"		LCode, LCodeText ";
                sql +=	" from ";
                sql +=	"		codeTable" + FormZalveNixMain.is_postfix + " ";
                sql +=	"	where ";
                if (li_year < 2010)
                    sql +=	"		c_year = '2009' and ";
                else if (li_year < 2012)
                    sql +=	"		c_year = '2010' and ";
                else
                    sql +=	"		c_year = '2012' and ";
                sql +=	"		ACode between '2000' and '2999' ";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                OleDbDataReader reader = oleDbCommand1.ExecuteReader();

                while(reader.Read())
                {
                    if (reader.GetString(1).Trim().Length > 0)
                    {
                        arrCode.Add(reader.GetString(0));
                        arrName.Add(reader.GetString(1));
                    }
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                sql  = " select ";
                sql +=	"		MCode, MCodeText ";
                sql +=	" from ";
                sql +=	"		codeTable" + FormZalveNixMain.is_postfix + " ";
                sql +=	"	where ";
                if (li_year < 2010)
                    sql +=	"		c_year = '2009' and ";
                else if (li_year < 2012)
                    sql +=	"		c_year = '2010' and ";
                else
                    sql +=	"		c_year = '2012' and ";
                sql +=	"		MCode <> '999' ";
                sql +=	"		and ACode between '2000000' and '2999999'";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                reader = oleDbCommand1.ExecuteReader();

                while(reader.Read())
                {
                    if (reader.GetString(1).Trim().Length > 0)
                    {
                        arrCode.Add(reader.GetString(0));
                        arrName.Add(reader.GetString(1));
                    }
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                // Looks up the chosen ACode. When more than one row matches, the loop keeps the
                // values of the last one read.
                sql  = " select ";
                sql +=	"		scode,sCodeText,mcode, lcode ";
                sql +=	" from ";
                sql +=	"		codeTable" + FormZalveNixMain.is_postfix + " ";
                sql +=	"	where ";
                if (li_year < 2010)
                    sql +=	"		c_year = '2009' and ";
                else if (li_year < 2012)
                    sql +=	"		c_year = '2010' and ";
                else
                    sql +=	"		c_year = '2012' and ";
                // The ACode is passed as a positional parameter, not spliced into the text.
                sql +=	"		acode = ?";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("acode", ls_ACode);
                reader = oleDbCommand1.ExecuteReader();

                while(reader.Read())
                {
                    ls_sCode = reader.GetString(0);
                    ls_sCodeText = reader.GetString(1);
                    ls_mCode = reader.GetString(2);
                    ls_lCode = reader.GetString(3);
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                // 새로 지정한 Scode의 예산 현액을 찿아서 Dw에 넣어준다. 

                // 우선 현재 버전의 예산금액을 찿는다. 없으면 0원으로 간주한다.

                sql = " select " +
                                "		budget " +
                                "	from " +
                            "		budgetOutputTable" + FormZalveNixMain.is_postfix + " " +
                                "	where " +
                                "		sCode = ?" +
                                "		and budgetYear = " + li_year.ToString();
                // Reads the stored budget for the chosen S code and year.
                sql += "		and noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("sCode", ls_sCode);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                
                // Stays 0 when no budget row exists: ExecuteScalar then returns null, the ToString
                // call throws, and the catch keeps 0.
                int li_amt = 0;

                try
                {
                    // The value is converted through its text, so a stored amount that is not a
                    // whole number also ends up in the catch and gives 0.
                    li_amt = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                }
                catch (Exception ex)
                {
                    string ls_err = ex.Message;

                    li_amt = 0;
                }					
                this.oleDbCommand1.Dispose();

                // 명시이월이 있는지 검사한다. 
                // maxStep을 찾는다.
                sql = " select " +
                                "		max(budgetStep) " +
                                "	from " +
                            "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " " +
                                "	where " +
                                "		budgetYear = " + li_year.ToString();
                // Finds the highest budgetStep of the year across all codes, not only the chosen
                // one.
                sql += "		and noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                // Stays 0 when MAX returns NULL, which happens when no rows exist; the loop stops
                // on the DBNull without reading it.
                int li_step = 0;
                reader = oleDbCommand1.ExecuteReader();

                while (reader.Read())
                {
                    // Stops at the DBNull without reading it, so li_step keeps 0.
                    if (reader.IsDBNull(0) == true)
                        break;

                    li_step = reader.GetInt32(0);
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                // 명시이월 데이터가 있으면 그것을 찿는다. 없으면 0원으로 간주한다.
                if (li_step > 0)
                {
                    // Reads the chosen code's budget at that highest step.
                    sql = " select " +
                                    "		budget " +
                                    "	from " +
                                "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " " +
                                    "	where " +
                                    "		sCode = ?" +
                                    "		and budgetYear = " + li_year.ToString();
                    sql += "		and budgetStep = " + li_step.ToString();
                    sql += "		and noteid = ?";
                    this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("sCode", ls_sCode);
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                
                    int li_addAmt = 0;

                    try
                    {
                        li_addAmt = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                    }
                    catch (Exception ex)
                    {
                        string ls_err = ex.Message;

                        li_addAmt = 0;
                    }					
                    this.oleDbCommand1.Dispose();

                    // A positive amount at that step replaces the base budget instead of being
                    // added to it. For example, a base of 1,000,000 and a step amount of 1,200,000
                    // give 1,200,000; a missing or zero step amount keeps 1,000,000.
                    if (li_addAmt > 0)
                        li_amt = li_addAmt;
                }

                // 위에 구한 현액에서 증빙 데이타 현재 버전에서 outflow를 빼준다.
                int li_outFlow = 0;

                // Subtracts every saved transfer of the year that moved money out of this code.
                sql = " select " +
                                "		fromChange " +
                                "	from " +
                                "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " " +
                                "	where " +
                                "		fromSCode = ? ";
                // Only records of the selected year count, using the same yyyyMMdd text range as
                // readDw.
                sql +=  "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
                sql += "		and noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("fromSCode", ls_sCode);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                reader = oleDbCommand1.ExecuteReader();

                while (reader.Read())
                {
                    try
                    {
                        // A value that can't be read as an int is skipped by the catch, and values
                        // of 0 or less are ignored.
                        li_outFlow = reader.GetInt32(0);

                        if (li_outFlow > 0)
                            li_amt -= li_outFlow;
                    }
                    catch (Exception ex)
                    {
                        string ls_err = ex.Message;
                    }
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                // 위에 구한 현액에서 증빙 데이타 현재 버전에서 inflow를 넣어준다.
                li_outFlow = 0;

                // Adds every saved transfer of the year that moved money into this code. For
                // example, 1,200,000 minus outflows of 300,000 and 100,000 plus an inflow of
                // 50,000 gives 850,000.
                sql = " select " +
                    "		toChange " +
                    "	from " +
                    "		sCodeChangeTable" + FormZalveNixMain.is_postfix + " " +
                                "	where " +
                                "		toSCode = ? ";
                sql +=  "		and (changeDate between '" + li_year.ToString() + "0000' and '" + li_year.ToString() + "9999') ";
                sql += "		and noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("toSCode", ls_sCode);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                reader = oleDbCommand1.ExecuteReader();

                while (reader.Read())
                {
                    try
                    {
                        li_outFlow = reader.GetInt32(0);

                        if (li_outFlow > 0)
                            li_amt += li_outFlow;
                    }
                    catch (Exception ex)
                    {
                        string ls_err = ex.Message;
                    }
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                // Only rows added in the grid (status I) get the balance written; the stored
                // frombudget of existing rows is kept.
                if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I")
                    dw_list.SetItemDouble(dw_list.CurrentRow, "frombudget", li_amt);

                // The remaining steps only write to the grid, so the connection can be closed
                // here.
                oleDbConnection1.Close();

                // All three code levels and their names are written together, so the row never
                // mixes levels from two different picks.
                dw_list.SetItemString(dw_list.CurrentRow, "fromscode", ls_sCode);
                dw_list.SetItemString(dw_list.CurrentRow, "fromscodetext", ls_sCodeText);
                dw_list.SetItemString(dw_list.CurrentRow, "frommcode", ls_mCode);
                
                
                // The M and L names come from the lists built above, using the codes returned for
                // the chosen ACode.
                li_index = arrCode.IndexOf(ls_mCode);
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(dw_list.CurrentRow, "frommcodetext", ls_name);
                dw_list.SetItemString(dw_list.CurrentRow, "fromlcode", ls_lCode);

                li_index = arrCode.IndexOf(ls_lCode);
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(dw_list.CurrentRow, "fromlcodetext", ls_name);

                // An unchanged row is marked U so that saveNote writes it as an update.
                if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
                    dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");

                // Moving to the amount column takes the cursor off the name cell, so entering that
                // cell does not immediately reopen the picker.
                dw_list.SetColumn("fromchange");

            }

            // The to branch follows the same steps as the from branch, but its balance is only the
            // stored budget, or the highest-step amount, with no transfers added or subtracted. It
            // writes tobudget for every row, not only for new ones.
            if (e.ColumnName == "tolcodetext" || e.ColumnName == "tomcodetext" || e.ColumnName == "toscodetext")
            {
                string ls_sCode = "", ls_sCodeText= "", ls_mCode="", ls_lCode="";
                string sql = "";
                string ls_ACode = "";
                int li_index = 0;
                string ls_name = "";

                // The same picker and year are used as for the from side.
                FormCodeTree fct = new FormCodeTree(1, li_year, 3);

                fct.ShowDialog();

                ls_ACode = fct.getACode();

                if (ls_ACode == "")
                {
                    dw_list.SetColumn("tochange");
                    return;
                }

                if( oleDbConnection1.State == ConnectionState.Closed )
                    oleDbConnection1.Open();

                ArrayList arrCode	= new ArrayList();
                ArrayList arrName	= new ArrayList();

                // 프로그램 시작시에 과목 리스트를 읽어온다. 
                // 프로그램 시작외에 과목리소트 변경시에는 한번더 읽어와서 현재 과목리스트로 Text 를 바꿔준다.

                sql  = " select ";
                sql +=	"		LCode, LCodeText ";
                sql +=	" from ";
                sql +=	"		codeTable" + FormZalveNixMain.is_postfix + " ";
                sql +=	"	where ";
                if (li_year < 2010)
                    sql +=	"		c_year = '2009' and ";
                else if (li_year < 2012)
                    sql +=	"		c_year = '2010' and ";
                else
                    sql +=	"		c_year = '2012' and ";
                sql +=	"		ACode between '2000' and '2999' ";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                OleDbDataReader reader = oleDbCommand1.ExecuteReader();

                while(reader.Read())
                {
                    if (reader.GetString(1).Trim().Length > 0)
                    {
                        arrCode.Add(reader.GetString(0));
                        arrName.Add(reader.GetString(1));
                    }
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                sql  = " select ";
                sql +=	"		MCode, MCodeText ";
                sql +=	" from ";
                sql +=	"		codeTable" + FormZalveNixMain.is_postfix + " ";
                sql +=	"	where ";
                if (li_year < 2010)
                    sql +=	"		c_year = '2009' and ";
                else if (li_year < 2012)
                    sql +=	"		c_year = '2010' and ";
                else
                    sql +=	"		c_year = '2012' and ";
                sql +=	"		MCode <> '999' ";
                sql +=	"		and ACode between '2000000' and '2999999'";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                reader = oleDbCommand1.ExecuteReader();

                while(reader.Read())
                {
                    if (reader.GetString(1).Trim().Length > 0)
                    {
                        arrCode.Add(reader.GetString(0));
                        arrName.Add(reader.GetString(1));
                    }
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                sql  = " select ";
                sql +=	"		scode,sCodeText,mcode, lcode ";
                sql +=	" from ";
                sql +=	"		codeTable" + FormZalveNixMain.is_postfix + " ";
                sql +=	"	where ";
                if (li_year < 2010)
                    sql +=	"		c_year = '2009' and ";
                else if (li_year < 2012)
                    sql +=	"		c_year = '2010' and ";
                else
                    sql +=	"		c_year = '2012' and ";
                sql +=	"		acode = ?";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("acode", ls_ACode);
                reader = oleDbCommand1.ExecuteReader();

                while(reader.Read())
                {
                    ls_sCode = reader.GetString(0);
                    ls_sCodeText = reader.GetString(1);
                    ls_mCode = reader.GetString(2);
                    ls_lCode = reader.GetString(3);
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                // 새로 지정한 Scode의 예산 현액을 찿아서 Dw에 넣어준다. 

                // 우선 현재 버전의 예산금액을 찿는다. 없으면 0원으로 간주한다.

                sql = " select " +
                                "		budget " +
                                "	from " +
                            "		budgetOutputTable" + FormZalveNixMain.is_postfix + " " +
                                "	where " +
                                "		sCode = ?" +
                                "		and budgetYear = " + li_year.ToString();
                sql += "		and noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("sCode", ls_sCode);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                
                // The same null-to-zero handling as on the from side applies to the base budget.
                int li_amt = 0;

                try
                {
                    li_amt = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                }
                catch (Exception ex)
                {
                    string ls_err = ex.Message;

                    li_amt = 0;
                }					
                this.oleDbCommand1.Dispose();

                // 명시이월이 있는지 검사한다. 
                // maxStep을 찾는다.
                sql = " select " +
                                "		max(budgetStep) " +
                                "	from " +
                            "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " " +
                                "	where " +
                                "		budgetYear = " + li_year.ToString();
                sql += "		and noteid = ?";
                this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                int li_step = 0;
                reader = oleDbCommand1.ExecuteReader();

                while (reader.Read())
                {
                    if (reader.IsDBNull(0) == true)
                        break;

                    li_step = reader.GetInt32(0);
                }
                reader.Close();
                this.oleDbCommand1.Dispose();

                // 명시이월 데이터가 있으면 그것을 찿는다. 없으면 0원으로 간주한다.
                if (li_step > 0)
                {
                    // As on the from side, a positive amount at the highest step replaces the base
                    // budget.
                    sql = " select " +
                                    "		budget " +
                                    "	from " +
                                "		budgetAddOutputTable" + FormZalveNixMain.is_postfix + " " +
                                    "	where " +
                                    "		sCode = ?" +
                                    "		and budgetYear = " + li_year.ToString();
                    sql += "		and budgetStep = " + li_step.ToString();
                    sql += "		and noteid = ?";
                    this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("sCode", ls_sCode);
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                
                    int li_addAmt = 0;

                    try
                    {
                        li_addAmt = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
                    }
                    catch (Exception ex)
                    {
                        string ls_err = ex.Message;

                        li_addAmt = 0;
                    }					
                    this.oleDbCommand1.Dispose();

                    if (li_addAmt > 0)
                        li_amt = li_addAmt;
                }

                // Written whatever the row status, unlike frombudget, which is set only for rows
                // with status I.
                dw_list.SetItemDouble(dw_list.CurrentRow, "tobudget", li_amt);

                // The grid updates below need no database access.
                oleDbConnection1.Close();

                dw_list.SetItemString(dw_list.CurrentRow, "toscode", ls_sCode);
                dw_list.SetItemString(dw_list.CurrentRow, "toscodetext", ls_sCodeText);
                dw_list.SetItemString(dw_list.CurrentRow, "tomcode", ls_mCode);
                
                
                li_index = arrCode.IndexOf(ls_mCode);
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(dw_list.CurrentRow, "tomcodetext", ls_name);
                dw_list.SetItemString(dw_list.CurrentRow, "tolcode", ls_lCode);

                li_index = arrCode.IndexOf(ls_lCode);
                ls_name = arrName[li_index].ToString();

                dw_list.SetItemString(dw_list.CurrentRow, "tolcodetext", ls_name);

                // An unchanged row is marked U so that saveNote sends an update for it.
                if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
                    dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");

                dw_list.SetColumn("tochange");

            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the current row's record from the database at once
        /// if it has a stored index, and removes the row from the grid. It does not go through
        /// saveNote, and the other rows' unsaved edits remain in the grid.
        /// </summary>
        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            int li_row = 0;

            // An empty grid ends here with a warning, before any cell of the current row is read.
            if (dw_list.RowCount == 0)
            {
                MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string ls_syc1 = "";
			
            // changedate is expected in yyyyMMdd form, because the confirmation message below cuts
            // it at positions 0, 4 and 6.
            string ls_pDate = dw_list.GetItemString(dw_list.CurrentRow, "changedate");
            string ls_reason = dw_list.GetItemString(dw_list.CurrentRow, "fromReason");

            li_row = dw_list.CurrentRow;

            // A current row number below 1 means no row is selected.
            if (li_row < 1)
            {
                MessageBox.Show("삭제할 자료를 우선 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // For example, '20240305' is shown as [2024/03/05] together with the fromReason text.
            DialogResult dlg = MessageBox.Show("[" + ls_pDate.Substring(0, 4) + "/" + ls_pDate.Substring(4, 2) + "/" + ls_pDate.Substring(6, 2) + "] 일에  [" + ls_reason + "] 사유로 전용한 자료를 정말 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(dlg == System.Windows.Forms.DialogResult.No) return;
					
            if( oleDbConnection1.State == ConnectionState.Closed )
                oleDbConnection1.Open();

            // A row added in the grid and never saved has a null index and no database record, so
            // only the grid row is removed.
            if (!dw_list.IsItemNull(dw_list.CurrentRow, "scodechangeindex"))
            {
                ls_syc1  = " delete from ";
                ls_syc1 +=				"		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
                ls_syc1 +=				"	where ";
                // The index is placed in the SQL text, while noteid is bound as the single
                // positional parameter.
                ls_syc1 +=				"		scodechangeindex = " + dw_list.GetItemDouble(dw_list.CurrentRow, "scodechangeindex").ToString();
                ls_syc1 +=						"		and noteid = ?";
                this.oleDbCommand1		= new OleDbCommand(ls_syc1, oleDbConnection1);
                oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                oleDbCommand1.ExecuteNonQuery();
                this.oleDbCommand1.Dispose();
            }

            oleDbConnection1.Close();

            // The grid row is removed only after the database delete; if the delete throws, the
            // row stays in the grid.
            dw_list.DeleteRow(dw_list.CurrentRow);
            MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // Marks that the database was changed, which getSaveCheck reports.
            ib_save = true;
        }

        /// <summary>
        /// Returns ib_save: true once a delete or saveNote has reached its final step in this
        /// form's lifetime.
        /// </summary>
        public bool getSaveCheck()
        {
            return ib_save;
        }

        /// <summary>
        /// Runs when an edited value is committed. For rows that are not new, a change to either
        /// amount requires a correction reason before it is kept, and the row is marked for update.
        /// </summary>
        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            // Values set by code while rows are being filled need no reason.
            if (ib_retrieve) return;

            // 정정 사유를 입력해준다.
            // dw_list_EditChanged commits every keystroke, so the reason is asked once: while the
            // row is unchanged, or until a reason is given.
            if (dw_list.GetItemString(e.RowNumber, "row_status") != "I" && (e.ColumnName == "fromchange" || e.ColumnName == "tochange")
                && (dw_list.GetItemString(e.RowNumber, "row_status") == "N" || dw_list.GetItemString(e.RowNumber, "dataStatus") != "U"))
            {
                // Explains that a correction reason is required, then opens the reason dialog.
                MessageBox.Show("금액을 정정시 정정 사유를 입력해주십시오.\r\n\r\n확인을 클릭하시면 정정 사유를 입력하는 메뉴가 나옵니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // Blocks until the reason dialog is closed.
                FormStatusText fst = new FormStatusText("정정 사유를 입력해주십시오");
                fst.ShowDialog();

                // When the dialog is cancelled, the new value is rejected and the cell keeps its
                // earlier amount; the row status is left unchanged.
                if (!fst.checkApplied())
                {
                    MessageBox.Show("정정 사유 입력 취소로 현재 바뀐 금액을 원본으로 돌려놓습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Action = ItemChangedAction.RejectAndAllowFocusChange;    // 바뀐사항을 Revert 시킨다...
                    return;
                }

                // Builds today's date as yyyy/MM/dd for the correction text. For example, 5 March
                // 2024 gives '2024/03/05'.
                string ls_temp;
                ls_temp = DateTime.Now.Year.ToString();

                // One-digit months and days get a leading zero.
                if (DateTime.Now.Month < 10)
                    ls_temp = ls_temp + "/0" + DateTime.Now.Month.ToString();
                else
                    ls_temp = ls_temp + "/" + DateTime.Now.Month.ToString();

                if (DateTime.Now.Day < 10)
                    ls_temp = ls_temp + "/0" + DateTime.Now.Day.ToString();
                else
                    ls_temp = ls_temp + "/" + DateTime.Now.Day.ToString();
                
                // 기존 정보를 수정할때에만 정정한다는 사유를 넣어준다.
                dw_list.SetItemString(dw_list.CurrentRow, "dataStatus", "U");
                // The reason text is stored with the date, and dataStatus U keeps this branch from
                // asking again for this row.
                dw_list.SetItemString(dw_list.CurrentRow, "dataStatusText", "[정정 (" + ls_temp + ") : " + fst.getReason() + "]");
            }

            // Any accepted edit to a loaded row marks it for update.
            if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
                dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
        }
        /// <summary>
        /// Writes the pending grid changes to the database.
        /// </summary>
        private void buttonUpdate_Click(object sender, System.EventArgs e)
        {
            saveNote();
        }

        private void saveNote()
        {
            string sql = "";

            int li_count = 0;

            // Commits the value still being edited, so the last typed amount is checked and saved.
            dw_list.AcceptText();

            // DataWindow rows are numbered from 1, so the loop runs from 1 to RowCount.
            for (int i = 1; i < dw_list.RowCount + 1; i ++)
            {
                if (dw_list.GetItemString(i, "row_status") == "U" || dw_list.GetItemString(i, "row_status") == "I")
                {
                    // Counts the rows that will be written; rows with status N are not counted.
                    li_count ++;

                    // 필수 Data 입력 체크
                    if (dw_list.IsItemNull(i, "fromlcode") || dw_list.IsItemNull(i, "frommcode") || dw_list.IsItemNull(i, "fromscode"))
                    {
                        MessageBox.Show("관/항/목을 선택하지 않은 자료가 있습니다.\r\n\r\n확인후 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (dw_list.IsItemNull(i, "tolcode") || dw_list.IsItemNull(i, "tomcode") || dw_list.IsItemNull(i, "toscode"))
                    {
                        MessageBox.Show("관/항/목을 선택하지 않은 자료가 있습니다.\r\n\r\n확인후 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Only fromchange is checked, because the EditChanged handler keeps tochange
                    // equal to it.
                    if (dw_list.IsItemNull(i, "fromchange"))
                    {
                        MessageBox.Show("전용액을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }

            if (li_count == 0)
            {
                MessageBox.Show("내용이 정정된 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // This point is reached only after every row has passed the checks above.
            if( oleDbConnection1.State == ConnectionState.Closed )
                oleDbConnection1.Open();

            // The second pass writes the rows in grid order; rows with status N are skipped.
            for (int i = 1; i < dw_list.RowCount + 1; i ++)
            {
                // A new row: it is inserted without scodechangeindex, dataStatus or
                // dataStatusText.
                if (dw_list.GetItemString(i, "row_status") == "I")
                {
                    sql = " insert into sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
                    sql +=	"		(fromLCode, fromMCode, fromSCode, toLCode, toMCode, toSCode, ";
                    sql +=	"		changeDate, fromChange, toChange, fromReason, toReason, ";
                    sql +=	"		fromText, toText, fromMemo, toMemo, fromBudget, toBudget, noteid) ";
                    sql +=	" values ";
                    sql +=	"		(?, ?, ?, ?, ?, ?, ";
                    sql +=	"		?, ?, ?, ?, ?, ";
                    sql +=	"		?, ?, ?, ?, ?, ?, ?) ";
                    // OleDb binds the ? placeholders by position, so the Add calls must follow the
                    // column list above one by one; the names given to Add are not used for
                    // matching.
                    this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("fromLCode", dw_list.GetItemString(i, "fromlcode"));
                    oleDbCommand1.Parameters.Add("fromMCode", dw_list.GetItemString(i, "frommcode"));
                    oleDbCommand1.Parameters.Add("fromSCode", dw_list.GetItemString(i, "fromscode"));
                    oleDbCommand1.Parameters.Add("toLCode", dw_list.GetItemString(i, "tolcode"));
                    oleDbCommand1.Parameters.Add("toMCode", dw_list.GetItemString(i, "tomcode"));
                    oleDbCommand1.Parameters.Add("toSCode", dw_list.GetItemString(i, "toscode"));
                    oleDbCommand1.Parameters.Add("changeDate", dw_list.GetItemString(i, "changedate"));
                    oleDbCommand1.Parameters.Add("fromChange", dw_list.GetItemDouble(i, "fromchange"));
                    oleDbCommand1.Parameters.Add("toChange", dw_list.GetItemDouble(i, "tochange"));
                    oleDbCommand1.Parameters.Add("fromReason", dw_list.GetItemString(i, "fromreason"));
                    oleDbCommand1.Parameters.Add("toReason", dw_list.GetItemString(i, "toreason"));
                    oleDbCommand1.Parameters.Add("fromText", dw_list.GetItemString(i, "fromtext"));
                    oleDbCommand1.Parameters.Add("toText", dw_list.GetItemString(i, "totext"));
                    oleDbCommand1.Parameters.Add("fromMemo", dw_list.GetItemString(i, "frommemo"));
                    oleDbCommand1.Parameters.Add("toMemo", dw_list.GetItemString(i, "tomemo"));
                    // The budgets are saved as they were when the codes were picked.
                    oleDbCommand1.Parameters.Add("fromBudget", dw_list.GetItemDouble(i, "fromBudget"));
                    oleDbCommand1.Parameters.Add("toBudget", dw_list.GetItemDouble(i, "toBudget"));
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    oleDbCommand1.ExecuteNonQuery();
                    this.oleDbCommand1.Dispose();
                }
                else if (dw_list.GetItemString(i, "row_status") == "U")
                {
                    // A changed row: every editable column is rewritten, including the correction
                    // status and text set in ItemChanged.
                    sql = " update ";
                    sql +=		"		sCodeChangeTable" + FormZalveNixMain.is_postfix + " ";
                    sql +=	"	set ";
                    sql +=	"		fromLCode = ?, ";
                    sql +=	"		fromMCode = ?, ";
                    sql +=	"		fromSCode = ?, ";
                    sql +=	"		toLCode = ?, ";
                    sql +=	"		toMCode = ?, ";
                    sql +=	"		toSCode = ?, ";
                    sql +=	"		changeDate = ?, ";
                    sql +=	"		fromChange = ?, ";
                    sql +=	"		toChange = ?, ";
                    sql +=	"		fromReason = ?, ";
                    sql +=	"		toReason = ?, ";
                    sql +=	"		fromText = ?, ";
                    sql +=	"		toText = ?, ";
                    sql +=	"		fromMemo = ?, ";
                    sql +=	"		toMemo = ?, ";
                    sql +=	"		fromBudget = ?, ";
                    sql +=	"		toBudget = ?, ";
                    sql +=	"		dataStatus = ?, ";
                    sql +=	"		dataStatusText = ? ";
                    sql +=	"	where ";
                    sql +=	"		scodechangeindex = ?";
                    sql +=	"		and noteid = ? ";
                    // The last two parameters fill the where clause, so they follow the nineteen
                    // set values.
                    this.oleDbCommand1 = new OleDbCommand(sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("fromLCode", dw_list.GetItemString(i, "fromlcode"));
                    oleDbCommand1.Parameters.Add("fromMCode", dw_list.GetItemString(i, "frommcode"));
                    oleDbCommand1.Parameters.Add("fromSCode", dw_list.GetItemString(i, "fromscode"));
                    oleDbCommand1.Parameters.Add("toLCode", dw_list.GetItemString(i, "tolcode"));
                    oleDbCommand1.Parameters.Add("toMCode", dw_list.GetItemString(i, "tomcode"));
                    oleDbCommand1.Parameters.Add("toSCode", dw_list.GetItemString(i, "toscode"));
                    oleDbCommand1.Parameters.Add("changeDate", dw_list.GetItemString(i, "changedate"));
                    oleDbCommand1.Parameters.Add("fromChange", dw_list.GetItemDouble(i, "fromchange"));
                    oleDbCommand1.Parameters.Add("toChange", dw_list.GetItemDouble(i, "tochange"));
                    oleDbCommand1.Parameters.Add("fromReason", dw_list.GetItemString(i, "fromreason"));
                    oleDbCommand1.Parameters.Add("toReason", dw_list.GetItemString(i, "toreason"));
                    oleDbCommand1.Parameters.Add("fromText", dw_list.GetItemString(i, "fromtext"));
                    oleDbCommand1.Parameters.Add("toText", dw_list.GetItemString(i, "totext"));
                    oleDbCommand1.Parameters.Add("fromMemo", dw_list.GetItemString(i, "frommemo"));
                    oleDbCommand1.Parameters.Add("toMemo", dw_list.GetItemString(i, "tomemo"));
                    oleDbCommand1.Parameters.Add("fromBudget", dw_list.GetItemDouble(i, "fromBudget"));
                    oleDbCommand1.Parameters.Add("toBudget", dw_list.GetItemDouble(i, "toBudget"));
                    oleDbCommand1.Parameters.Add("dataStatus", dw_list.GetItemString(i, "dataStatus"));
                    oleDbCommand1.Parameters.Add("dataStatusText", dw_list.GetItemString(i, "dataStatusText"));
                    oleDbCommand1.Parameters.Add("scodechangeindex", dw_list.GetItemDouble(i, "scodechangeindex"));
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

                    // A failed update is shown as a message, and the loop goes on with the
                    // remaining rows.
                    try
                    {
                        oleDbCommand1.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    this.oleDbCommand1.Dispose();
                }
            }
           
            // readDw opens its own connection, so this one is closed first.
            oleDbConnection1.Close();

            // Reloading picks up stored indexes for new rows and resets all row marks and the
            // modified count.
            this.readDw();
            MessageBox.Show("정정된 내용을 저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Marks that the database may have changed, which getSaveCheck reports.
            ib_save = true;
        }
		/// <summary>
		/// Prints the selected year through FormPrint with the dw_printscodechange report; the
		/// printed data does not include unsaved grid edits.
		/// </summary>
		private void buttonPrint_Click(object sender, System.EventArgs e)
        {
            // ModifiedCount is 0 right after readDw, so this asks only when edits have been made
            // since the last load; answering No cancels printing.
            if (dw_list.ModifiedCount > 0 && MessageBox.Show("정정된 내용이 있습니다.\r\n\r\n프린터를 하기전에 우선 저장을하셔야합니다.\r\n\r\n정정된 내용을 적용하지않고 프린트하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            // The year is derived from the combo box, as everywhere else.
            int li_year = comboBoxYear.SelectedIndex + 2006;

            FormPrint fp = new FormPrint("과목전용","dw_printscodechange", li_year.ToString(), "과목 전용 조서 출력");
            fp.ShowDialog();
        }

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Any change of year reloads the grid, and unsaved edits are discarded without a prompt.
        /// </summary>
        private void comboBoxYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.readDw();	
        }

        /// <summary>
        /// Adds a new, unsaved change row at the top of the grid, dated today, with status I. It
        /// reaches the database only through saveNote.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            string ls_temp;
            // Builds today's date as yyyyMMdd, the form the readDw year range and the delete
            // message expect. For example, 5 March 2024 gives '20240305'.
            ls_temp = DateTime.Now.Year.ToString();

            if (DateTime.Now.Month < 10)
                ls_temp = ls_temp + "0" + DateTime.Now.Month.ToString();
            else
                ls_temp = ls_temp + DateTime.Now.Month.ToString();

            if (DateTime.Now.Day < 10)
                ls_temp = ls_temp + "0" + DateTime.Now.Day.ToString();
            else
                ls_temp = ls_temp + DateTime.Now.Day.ToString();

            // The flag makes the focus and item-changed handlers ignore the row insert and the
            // status write.
            ib_retrieve = true;
            // InsertRow(1) inserts before the first row, so the new row appears at the top.
            dw_list.InsertRow(1);
            dw_list.SetItemString(1, "row_status", "I");
            ib_retrieve = false;

            // The date is written to row 1, the new row inserted above.
            dw_list.SetItemString(1, "changedate", ls_temp);
            // The cursor goes to the amount column of the current row.
            dw_list.SetColumn("fromchange");

            dw_list.SetColumn("fromchange");
        }

        /// <summary>
        /// Runs on each keystroke in a cell. It keeps fromchange and tochange equal, marks an
        /// unchanged row for update, and warns when the row's stored frombudget is below zero.
        /// </summary>
        private void dw_list_EditChanged(object sender, EditChangedEventArgs e)
        {
            // Typing into either amount copies its value to the other. For example, typing 500 in
            // fromchange sets tochange to 500.
            if (e.ColumnName == "fromchange")
            {
                // The typed text is committed first; otherwise GetItemDouble would still return
                // the old value.
                dw_list.AcceptText();

                dw_list.SetItemDouble(dw_list.CurrentRow, "tochange", dw_list.GetItemDouble(dw_list.CurrentRow, "fromchange"));

                if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
                    dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
            }

            // The same mirroring runs the other way for edits to tochange.
            if (e.ColumnName == "tochange")
            {
                dw_list.AcceptText();

                dw_list.SetItemDouble(dw_list.CurrentRow, "fromchange", dw_list.GetItemDouble(dw_list.CurrentRow, "tochange"));

                if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
                    dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
            }

            // A current row number of 0 or less means no row is selected, so the check is skipped.
            int li_row = dw_list.CurrentRow;
            if (li_row > 0)
            {
                // Only the stored frombudget is checked; the amount being typed is not subtracted,
                // and the warning can appear on each keystroke while the value stays negative.
                if (dw_list.GetItemDouble(li_row, "frombudget") < 0)
                {
                    MessageBox.Show("예산 현액이 0 보다 작습니다. 확인 후 조정해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Runs every time the form becomes active, not only once. Each run reloads the list
        /// through readDw, which resets the grid, unless the grid holds unsaved changes.
        /// </summary>
        private void FormSCodeChangeList_Activated(object sender, System.EventArgs e)
        {
            // The connection is opened here on each activation and closed again before the grid is
            // touched.
            if( oleDbConnection1.State == ConnectionState.Closed )
                oleDbConnection1.Open();

            string ls_syc1;

            // Reads budgetBaseMoney, which decides the money unit shown in the grid's t_base
            // label.
            ls_syc1 = " select ";
            ls_syc1 +=	"		budgetBaseMoney ";
            ls_syc1 +=	"	from ";
            ls_syc1 +=	"		zalveNixInformation ";

            this.oleDbCommand1 = new OleDbCommand(ls_syc1, oleDbConnection1);

            // ExecuteScalar returns the first column of the first row, and it is converted through
            // its text.
            int li_base = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
            this.oleDbCommand1.Dispose();

            oleDbConnection1.Close();

            // A value of 1000 shows the label for units of 1,000 won; any other value shows the
            // label for won.
            if (li_base == 1000)
                dw_list.Modify("t_base.text = '(단위 : 1,000 원)'");
            else
                dw_list.Modify("t_base.text = '(단위 : 원)'");

            // readDw ends with ResetUpdateStatus, so the count is 0 until the user edits a row.
            if (dw_list.ModifiedCount == 0)
                readDw();
        }
    }
}
