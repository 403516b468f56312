/*
 * Windows Forms dialog that saves one expenditure-resolution entry as a new row in the noteData
 * table, using a one-row Sybase DataWindow as the input sheet. Loading the form calls dwReset,
 * which adds the row and fills its date columns with today's date. Focusing a code column opens
 * FormCodeTree, maps the chosen acode to an scode, and writes the code's path texts into the row.
 * Saving validates the row, derives the next noteOrder and proofNo from rows already stored, and
 * inserts the row. The handlers share the is_sCode field, the connection (opened when found
 * closed) and a command object that is replaced for each query.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using Sybase.DataWindow;

namespace zalveNix
{
	/// <summary>
	/// FormInputByOutput에 대한 요약 설명입니다.
	/// </summary>
	public class FormInputByOutput : System.Windows.Forms.Form
	{

        //Global Variables
        string is_sCode = "";

		/// <summary>
		/// Every method reads and writes row 1 of this control, which dwReset supplies.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Its connection string is set in the constructor, so any handler can open it on demand.
        /// The handlers close it after their work; dwReset does not use it.
        /// </summary>
        private OleDbConnection oleDbConnection1;
        /// <summary>
        /// Replaced by a new OleDbCommand for each query and disposed after use, so it never holds
        /// state from one query to the next.
        /// </summary>
        private OleDbCommand oleDbCommand1;
        private Button buttonSave;
        private ComboBox comboBoxNoteType;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent runs first. The lines after it then override the designer's library
		/// path and connection settings.
		/// </summary>
		public FormInputByOutput()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

            //연결문장 Load
            String appPath;
            appPath = Application.StartupPath;
            // Taken from FormZalveNixMain.is_cs, so that value must be set before this form is
            // built.
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            // Replaces the fixed designer path with the zalvenix.pbl file next to the running
            // executable, so the DataWindow object loads wherever the program is installed.
            dw_list.LibraryList = appPath + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_input_by_output";
            
            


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
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.buttonSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.comboBoxNoteType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // dw_list
            // 
            this.dw_list.DataWindowObject = "dw_input_by_output";
            this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_list.Location = new System.Drawing.Point(8, 40);
            this.dw_list.Name = "dw_list";
            this.dw_list.Size = new System.Drawing.Size(724, 631);
            this.dw_list.TabIndex = 0;
            this.dw_list.Text = "dataWindowControl1";
            this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.RoyalBlue;
            this.buttonSave.ForeColor = System.Drawing.Color.White;
            this.buttonSave.Location = new System.Drawing.Point(656, 10);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "저장";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(442, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "결의서 내용을 작성후 [저장] 버튼을 클릭하시면 현금 출납부가 작성됩니다.";
            // 
            // comboBoxNoteType
            // 
            this.comboBoxNoteType.Items.AddRange(new object[] {
            "봉급 지출",
            "구입 지출",
            "수선 지출",
            "여비 지출",
            "공사 지출",
            "해당 없음"});
            this.comboBoxNoteType.Location = new System.Drawing.Point(558, 12);
            this.comboBoxNoteType.Name = "comboBoxNoteType";
            this.comboBoxNoteType.Size = new System.Drawing.Size(94, 20);
            this.comboBoxNoteType.TabIndex = 103;
            this.comboBoxNoteType.Text = "구입 지출";
            // 
            // FormInputByOutput
            // 
            this.ClientSize = new System.Drawing.Size(740, 680);
            this.Controls.Add(this.comboBoxNoteType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.dw_list);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInputByOutput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "지출결의서 양식으로 현금 출납부 작성";
            this.Load += new System.EventHandler(this.FormInputByOutput_Load);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// The form opens with a prepared input row rather than an empty DataWindow.
        /// </summary>
        private void FormInputByOutput_Load(object sender, EventArgs e)
        {
            this.dwReset();
        }

        /// <summary>
        /// Prepares a fresh input row. The form calls this on load and again after each successful
        /// save.
        /// </summary>
        private void dwReset()
        {
            string nowDate = "";
            int nowDateInt = 0;

            // Inserts at position 1, the row every other method reads and writes.
            dw_list.InsertRow(1);
            nowDateInt = DateTime.Now.Year;
            nowDate = nowDateInt.ToString();

            // Zero-pads month and day to build YYYYMMDD. For example, month 3 becomes "03" while
            // month 11 stays "11", so the string is always 8 characters, as the save check
            // requires.
            if (DateTime.Now.Month < 10)
            {
                nowDate = nowDate + "0" + System.DateTime.Now.Month.ToString();
            }
            else
            {
                nowDate = nowDate + System.DateTime.Now.Month.ToString();
            }

            if (DateTime.Now.Day < 10)
            {
                nowDate = nowDate + "0" + System.DateTime.Now.Day.ToString();
            }
            else
            {
                nowDate = nowDate + System.DateTime.Now.Day.ToString();
            }

            // year1 to year3 and year7 start as a single space; the other year columns get today's
            // date.
            dw_list.SetItemString(1, "year1", " ");
            dw_list.SetItemString(1, "year2", " ");
            dw_list.SetItemString(1, "year3", " ");
            dw_list.SetItemString(1, "year4", nowDate);
            dw_list.SetItemString(1, "year5", nowDate);
            dw_list.SetItemString(1, "year6", nowDate);
            dw_list.SetItemString(1, "year7", " ");
            dw_list.SetItemString(1, "year8", nowDate);
            dw_list.SetItemString(1, "year9", nowDate);
            dw_list.SetItemString(1, "year10", nowDate);
            dw_list.SetItemString(1, "year11", nowDate);
            // The numeric notedateyear column gets the first four characters, the year, as a
            // number.
            dw_list.SetItemDouble(1, "notedateyear", Convert.ToInt32(nowDate.Substring(0, 4)));


            // Index 1 is the second entry, the same one the designer shows as initial text. This
            // index later becomes part of the noteType value on save.
            comboBoxNoteType.SelectedIndex = 1;

        }

        /// <summary>
        /// Validates row 1, computes the ordering and proof numbers, inserts the row, then resets
        /// the sheet. Any failed check shows a warning and returns before the database is touched.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            string nowDate;

            // Commits a value still being edited in the DataWindow, so the reads below see what
            // the user typed.
            dw_list.AcceptText();

            // scode is set only by the focus handler after a valid code is picked. A null value
            // here means no code was chosen.
            if (dw_list.IsItemNull(1, "scode"))
            {
                MessageBox.Show(@"관항목을 선택해주십시오.",
						FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (dw_list.GetItemString(1, "noteMemo").Trim() == "")
            {
                MessageBox.Show(@"적요를 입력해주십시오.",
                        FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // year5 is the cash-book entry date and must be exactly 8 characters, YYYYMMDD. Its
            // substrings later supply the year, month and day parameters.
            nowDate = dw_list.GetItemString(1, "year5"); //반드시 YYYYMMDD 로 들어가게 할 것
            if (nowDate.Length != 8)
            {
                MessageBox.Show(@"현금 출납부 등재일을 2007/03/02 형식으로 입력해주십시오.",
                            FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }
            if (nowDate.IndexOf(" ") > 0)
            {
                MessageBox.Show(@"현금 출납부 등재일을 2007/03/02 형식으로 입력해주십시오.",
                            FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }



            String proofNoNew = "1";
            String presentproofNumberType = "";
            String proofNoLast = "";
            int dataType = 2;
            int i = 0;
            int j = 0;
            int k = 0;
            String tempProof = "";

            String noteOrder = "0";
            int noteOrderInt = 0;

            String strSQL = "";

            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }


            // The highest noteNo stored under this noteid, passed as is_password, becomes the base
            // for the new noteOrder.
            strSQL = " select ";
            strSQL += "		max(noteNo) ";
            strSQL += " from ";
            strSQL += "		noteData" + FormZalveNixMain.is_postfix + " ";
            strSQL += "	where ";
            strSQL += "		noteid = ?";

            oleDbCommand1 = new OleDbCommand(strSQL, oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                // With no matching rows, MAX returns NULL, which becomes an empty string here and
                // is turned into "0" below. Any exception also gives "0".
                noteOrder = oleDbCommand1.ExecuteScalar().ToString();
            }
            catch (Exception)
            {
                noteOrder = "0";
            }

            oleDbCommand1.Dispose();

            if (noteOrder == "")
            {
                noteOrder = "0";
            }

            // Steps by tens. For example, a maximum of 7 gives (7 + 1) * 10 = 80.
            noteOrderInt = (Convert.ToInt32(noteOrder) + 1) * 10;


            // Reads every proof number stored for dataType 2 in the entry year (the first four
            // characters of year5) under this noteid, so the largest can be found in code.
            strSQL = " select ";
            strSQL += "		proofno ";
            strSQL += "	from ";
            strSQL += "		noteData" + FormZalveNixMain.is_postfix + " ";
            strSQL += "	where ";
            strSQL += "		dataType = ?";
            strSQL += "		and noteDateYear = ?";
            strSQL += "		and noteid = ?";


            oleDbCommand1 = new OleDbCommand(strSQL, oleDbConnection1);
            oleDbCommand1.Parameters.Add("dataType", dataType.ToString());
            oleDbCommand1.Parameters.Add("noteDateYear", dw_list.GetItemString(1, "year5").Substring(0, 4));
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            OleDbDataReader readerCommandText = oleDbCommand1.ExecuteReader();
	
            //버퍼 초기화
            i = 0;
            j = 0;
            presentproofNumberType = "0";
            // Keeps the largest proof number seen. A longer string always wins. At equal or
            // shorter length the strings are compared as integers, or as strings if either is not
            // numeric. For example, "9" then "10" then "7" leaves "10". With no rows, the starting
            // "0" is kept.
            while (readerCommandText.Read())
            {
                tempProof = readerCommandText.GetString(0);
                if (tempProof.Length > presentproofNumberType.Length)
                {
                    presentproofNumberType = tempProof;
                }
                else
                {
                    try
                    {
                        i = Convert.ToInt32(tempProof);
                        j = Convert.ToInt32(presentproofNumberType);
                        if (i > j)
                        {
                            presentproofNumberType = tempProof;
                        }
                    }
                    catch (Exception )
                    {
                        if (tempProof.CompareTo(presentproofNumberType) > 0)
                        {
                            presentproofNumberType = tempProof;
                        }

                    }

                }
            }
            readerCommandText.Close();
            oleDbCommand1.Dispose();


            //문서번호 조합 식

            if (presentproofNumberType.IndexOf("-") > 0)
            {
                j = presentproofNumberType.Length;
                i = presentproofNumberType.IndexOf("-");
                k = Convert.ToInt32(presentproofNumberType.Substring(i + 1, j - i - 1));
                k++;
                proofNoLast = DateTime.Now.Year.ToString().Substring(2, 2);

                if (DateTime.Now.Month < 10)
                {
                    proofNoLast = proofNoLast + "0" + DateTime.Now.Month.ToString();
                }
                else
                {
                    proofNoLast += DateTime.Now.Month.ToString();
                }
                proofNoLast = proofNoLast + "-" + k.ToString();

            }
            else
            {
                // Plain numeric form: "0" becomes "1" and "10" becomes "11".
                k = Convert.ToInt32(presentproofNumberType) + 1;
                proofNoLast = k.ToString();
            }
            //문서번호 확인 끝



            //Data 입력 (등재일)
            nowDate = dw_list.GetItemString(1, "year5");




            // noteMoney is stored as a whole number. Convert.ToInt64 rounds the double rather than
            // truncating it.
            Int64 money = Convert.ToInt64(dw_list.GetItemDouble(1, "noteMoney"));
            String minus = "";
            String noteType = "";
            String printDate = "";

            minus = "N";
            // This "2" is written to the dataType column. The noteType column receives the
            // combo-derived number built below.
            noteType = "2";  //입력, 등록 1, 지출 결의서 2
            printDate = "지출 결의서";

            // 29 columns and 29 placeholders. OleDb binds ? markers by position, not by name, so
            // the Parameters.Add calls must follow exactly this column order.
            strSQL = " insert ";
            strSQL = strSQL + "	into noteData" + FormZalveNixMain.is_postfix + " ";
            strSQL += "		(noteDateYear, noteDateMonth, noteDateDay, noteMemo, sCode, proofNo, noteMoney, minus, dataType, printDate, noteType, readyBudget, noteid, noteOrder, ";
            strSQL += "		year1, year2, year3, year4, year5, year6, year7, year8, year9, year10, year11, name1, name2, a_address, a_name) ";
            strSQL += "	values ";
            strSQL += "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ";
            strSQL += "		?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";

            oleDbCommand1 = new OleDbCommand(strSQL, oleDbConnection1);

            oleDbCommand1.Parameters.Add("noteDateYear", nowDate.Substring(0, 4));
            oleDbCommand1.Parameters.Add("noteDateMonth", nowDate.Substring(4, 2));
            oleDbCommand1.Parameters.Add("noteDateDay", nowDate.Substring(6, 2));
            oleDbCommand1.Parameters.Add("noteMemo", dw_list.GetItemString(1, "noteMemo"));
            oleDbCommand1.Parameters.Add("sCode", is_sCode);
            oleDbCommand1.Parameters.Add("proofNo", proofNoLast);
            oleDbCommand1.Parameters.Add("noteMoney", money);
            oleDbCommand1.Parameters.Add("minus", minus);
            oleDbCommand1.Parameters.Add("dataType", noteType);
            oleDbCommand1.Parameters.Add("printDate", printDate);

            //입력 구분
            minus = "2";
            if (comboBoxNoteType.SelectedIndex > -1)
            {
                minus += comboBoxNoteType.SelectedIndex.ToString();
            }

            int intNotetype = Convert.ToInt32(minus);
            oleDbCommand1.Parameters.Add("noteType", intNotetype);
            oleDbCommand1.Parameters.Add("readyBudget", "N");
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            oleDbCommand1.Parameters.Add("noteOrder", noteOrderInt.ToString());

            // This and the following optional text columns store a single space instead of a blank
            // value, matching the spaces dwReset puts into year1 to year3 and year7.
            if (dw_list.GetItemString(1, "year1").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year1", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year1", dw_list.GetItemString(1, "year1"));
            }

            if (dw_list.GetItemString(1, "year2").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year2", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year2", dw_list.GetItemString(1, "year2"));
            }

            if (dw_list.GetItemString(1, "year3").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year3", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year3", dw_list.GetItemString(1, "year3"));
            }

            if (dw_list.GetItemString(1, "year4").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year4", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year4", dw_list.GetItemString(1, "year4"));
            }


            if (dw_list.GetItemString(1, "year5").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year5", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year5", dw_list.GetItemString(1, "year5"));
            }


            if (dw_list.GetItemString(1, "year6").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year6", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year6", dw_list.GetItemString(1, "year6"));
            }


            if (dw_list.GetItemString(1, "year7").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year7", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year7", dw_list.GetItemString(1, "year7"));
            }


            if (dw_list.GetItemString(1, "year8").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year8", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year8", dw_list.GetItemString(1, "year8"));
            }


            if (dw_list.GetItemString(1, "year9").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year9", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year9", dw_list.GetItemString(1, "year9"));
            }


            if (dw_list.GetItemString(1, "year10").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year10", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year10", dw_list.GetItemString(1, "year10"));
            }


            if (dw_list.GetItemString(1, "year11").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("year11", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("year11", dw_list.GetItemString(1, "year11"));
            }


            // The two name columns and the two a_ columns follow the same blank-to-space rule.
            if (dw_list.GetItemString(1, "name1").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("name1", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("name1", dw_list.GetItemString(1, "name1"));
            }


            if (dw_list.GetItemString(1, "name2").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("name2", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("name2", dw_list.GetItemString(1, "name2"));
            }


            if (dw_list.GetItemString(1, "a_address").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("a_address", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("a_address", dw_list.GetItemString(1, "a_address"));
            }


            if (dw_list.GetItemString(1, "a_name").Trim() == "")
            {
                oleDbCommand1.Parameters.Add("a_name", " ");
            }
            else
            {
                oleDbCommand1.Parameters.Add("a_name", dw_list.GetItemString(1, "a_name"));
            }						


            // If the insert fails, the error text is shown and the connection is closed. The
            // method returns without resetting, so the user's entries stay on screen.
            try
            {
                oleDbCommand1.ExecuteNonQuery();
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
                oleDbCommand1.Dispose();
                oleDbConnection1.Close();
                return;
            }

            oleDbCommand1.Dispose();
            oleDbConnection1.Close();

            MessageBox.Show(@"저장하였습니다.",
				FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // After a successful insert a new row is prepared, so the next save works on fresh
            // input in row 1.
            this.dwReset();


        }

        /// <summary>
        /// Runs only when focus enters one of the three code text columns. It lets the user pick a
        /// code in FormCodeTree and writes the code's texts and scode into row 1.
        /// </summary>
        private void dw_list_ItemFocusChanged(object sender, ItemFocusChangedEventArgs e)
        {
            String acode = "";
            String scode = "";
            String strSQL = "";
            //이벤트 발생 조건
            if (e.ColumnName == "lcodetext" || e.ColumnName == "mcodetext" || e.ColumnName == "scodetext")
            {
                //관항목 코드 트리 로드
                int i = 2012;
                int j = 3;
                // Shown modally, so getACode is read only after the tree dialog closes.
                FormCodeTree formChild = new FormCodeTree(1, i, j);
                formChild.ShowDialog();

                acode = formChild.getACode();
                // An empty acode means nothing was chosen, and the row is left unchanged.
                if (acode == "")
                {
                    return;
                }
                //FormCodeTree에서 돌려줌
                scode = "";

                if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
                {
                    oleDbConnection1.Open();
                }

                strSQL = " select ";
                strSQL += "		scode ";
                strSQL += " from ";
                strSQL += "		codeTable" + FormZalveNixMain.is_postfix + " ";
                strSQL += "	where ";
                strSQL += "		acode = ?";

                oleDbCommand1 = new OleDbCommand(strSQL, oleDbConnection1);
                oleDbCommand1.Parameters.Add("acode", acode);
                bool enabledMoney = false;
                
                try
                {
                    // If no codeTable row matches, ExecuteScalar gives null and ToString throws.
                    // The catch then leaves scode as "", which is handled below. The scode "999"
                    // leaves enabledMoney false, so the row is not filled.
                    scode = oleDbCommand1.ExecuteScalar().ToString();

                    if (scode != "999")
                    {
                        enabledMoney = true;
                    }
                }
                catch (Exception e1)
                {
                    e1.ToString();
                }
                oleDbCommand1.Dispose();
                oleDbConnection1.Close();

                // No scode found: focus moves to the amount column and the row is left unchanged.
                if (scode.Trim() == "")
                {
                    dw_list.SetColumn("noteMoney");
                    return;
                }

                if (enabledMoney)
                {
                    // The previous code is kept so every rejected path can restore it. is_sCode is
                    // assigned first because getFullPath reads the field, not a parameter.
                    string tempSCode = is_sCode;
                    is_sCode = scode;
                    String fullPath = getFullPath();

                    // Code "111" is refused here; the message sends the user to the salary ledger
                    // screen instead.
                    if (is_sCode == "111")
                    {
                        MessageBox.Show(@"봉급 지출은 [장부관리] -> [급여대장] 에서 작성해주십시오.",
							FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        is_sCode = tempSCode;
                        return;
                    }
                    // An empty path means no code entry was found, and getFullPath may have
                    // cleared is_sCode; restoring the old value undoes that.
                    if (fullPath == "")
                    {
                        is_sCode = tempSCode;
                        dw_list.SetColumn("noteMoney");
                        return;
                    }
                    // Splits "L>M>S" at the two '>' marks. For example, "A>B>C" gives lcode "A",
                    // mcode "B" and scodeAdmin "C".
                    int intToken1 = fullPath.IndexOf(">", 0);
                    String lcode = fullPath.Substring(0, intToken1);

                    int intToken2 = fullPath.IndexOf(">", intToken1 + 1);
                    String mcode = fullPath.Substring(intToken1 + 1, intToken2 - intToken1 - 1);

                    String scodeAdmin = fullPath.Substring(intToken2 + 1, fullPath.Length - intToken2 - 1);

                    dw_list.SetItemString(1, "lcodetext", lcode);
                    dw_list.SetItemString(1, "mcodetext", mcode);
                    dw_list.SetItemString(1, "scodetext", scodeAdmin);
                    // Setting scode here is what lets the save's null check pass.
                    dw_list.SetItemString(1, "scode", is_sCode);
                }
                dw_list.SetColumn("noteMoney");
            }
        }
        /// <summary>
        /// Builds "lcodeText&gt;mcodeText&gt;scodeText" for is_sCode using type 2 code rows. It
        /// returns "" for an empty or "999" code, or when no code row is found.
        /// </summary>
        private String getFullPath()
        {
            String tempCode;
            String lcode = "";
            String mcode = "";
            String scode = "";
            String retString = "";
            int type = 2;
            if (is_sCode == "" || is_sCode == "999")
            {
                return "";
            }

            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            tempCode = " select ";
            tempCode += "		lcode, mcode, scodeText ";
            tempCode += "	from ";
            tempCode += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            tempCode += "	where ";
            tempCode += "		scode = ?";
            tempCode += "		and type = ?";

            oleDbCommand1 = new OleDbCommand(tempCode, oleDbConnection1);
            oleDbCommand1.Parameters.Add("scode", is_sCode);
            oleDbCommand1.Parameters.Add("type", type.ToString());

            OleDbDataReader readerCommandText = oleDbCommand1.ExecuteReader();
            // If several rows match, the values from the last row read are kept.
            while (readerCommandText.Read())
            {
                lcode = readerCommandText.GetString(0);
                mcode = readerCommandText.GetString(1);
                scode = readerCommandText.GetString(2);
            }
            readerCommandText.Close();
            oleDbCommand1.Dispose();

            // No code row or an empty lcode clears is_sCode; the focus handler later restores the
            // previous value.
            if (lcode.Trim() == "")
            {
                is_sCode = "";
                //대분류 코드 미존재
                oleDbConnection1.Close();
                return "";
            }

            tempCode = " select ";
            tempCode += "		lcodeText ";
            tempCode += "	from ";
            tempCode += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            tempCode += "	where ";
            tempCode += "		lcode = ?";
            // Rows whose text is a single space are skipped, so ExecuteScalar returns a named
            // row's text.
            tempCode += "		and lcodetext <> ' ' ";
            tempCode += "		and type = ?";

            oleDbCommand1 = new OleDbCommand(tempCode, oleDbConnection1);
            oleDbCommand1.Parameters.Add("lcode", lcode);
            oleDbCommand1.Parameters.Add("type", type.ToString());
            retString = oleDbCommand1.ExecuteScalar().ToString();
            oleDbCommand1.Dispose();

            tempCode = " select ";
            tempCode += "		mcodeText ";
            tempCode += "	from ";
            tempCode += "		codeTable" + FormZalveNixMain.is_postfix + " ";
            tempCode += "	where ";
            tempCode += "		mcode = ?";
            tempCode += "		and mcodetext <> ' ' ";
            tempCode += "		and type = ?";

            oleDbCommand1 = new OleDbCommand(tempCode, oleDbConnection1);
            oleDbCommand1.Parameters.Add("mcode", mcode);
            oleDbCommand1.Parameters.Add("type", type.ToString());
            retString = retString + ">" + oleDbCommand1.ExecuteScalar().ToString();
            oleDbCommand1.Dispose();
            // The third segment is the scodeText read in the first query, not another lookup.
            retString = retString + ">" + scode;

            oleDbConnection1.Close();

            return retString;

        }

        /// <summary>
        /// Keeps related columns in step as the user edits. e.Data holds the new text, which
        /// AcceptText alone may not yet have stored in the row.
        /// </summary>
        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            dw_list.AcceptText();
            // A new entry date is copied into year6, year8, year9 and year10. This keeps them in
            // step with year5, which the save reads as the entry date.
            if (e.ColumnName == "year5")
            {
                // 등재일
                dw_list.SetItemString(1, "year6", e.Data);
                dw_list.SetItemString(1, "year8", e.Data);
                dw_list.SetItemString(1, "year9", e.Data);
                dw_list.SetItemString(1, "year10", e.Data);
            }
            // year9 and year10 mirror each other, so an edit to either one updates both.
            if (e.ColumnName == "year9")
            {
                // 수입일자
                dw_list.SetItemString(1, "year10", e.Data);
            }
            if (e.ColumnName == "year10")
            {
                // 보조금교부결정 통지서 (9)
                dw_list.SetItemString(1, "year9", e.Data);
            }

            // name1 and name2 mirror each other in the same way.
            if (e.ColumnName == "name1")
            {
                // 담당자
                dw_list.SetItemString(1, "name2", e.Data);
            }
            if (e.ColumnName == "name2")
            {
                // 결의자
                dw_list.SetItemString(1, "name1", e.Data);

            }
        }
	}
}
