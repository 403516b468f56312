/*
 * Manages a grid of classes, each a two-digit code and a name, stored in a classTable whose name
 * ends with FormZalveNixMain.is_postfix. Every query filters its rows by noteid. readDw fills the
 * grid from the database. buttonAdd and dw_list_ItemChanged mark rows with a row_status of "I" for
 * new or "U" for edited, and saveDw turns those marks into insert and update statements, then
 * reloads. One connection field and one command field are shared by all database methods. Each
 * method opens the connection if it is closed, builds a new command for each statement and closes
 * the connection before returning.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Sybase.DataWindow;
	using System.Data.OleDb;

	public class FormChildClass : System.Windows.Forms.Form
	{

		/// <summary>
		/// Holds every class row in memory. The columns read here are classindex, classcode,
		/// classname and row_status, and row indexes start at 1.
		/// </summary>
		private Sybase.DataWindow.DataWindowControl dw_list;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        /// <summary>
        /// Replaced by a new command for each statement and disposed after it runs, so this field
        /// holds no state between operations.
        /// </summary>
        private System.Data.OleDb.OleDbCommand oleDbCommand1;

        private Button buttonAdd;
        private Button buttonDelete;
        private Button buttonSave;
        private Panel panel1;
        private Panel panel2;

		//--상태 값을 control 하는 값
		private bool ib_retrieve = false;
		private System.ComponentModel.Container components = null;

		public FormChildClass()
		{
			// Must run first, because it creates dw_list and oleDbConnection1, which the following
			// lines configure.
			InitializeComponent();

			string ls_proj;

			ls_proj = System.Windows.Forms.Application.StartupPath;

            // Copies the connection string held statically on the main form, so every child form
            // connects to the same database.
            oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;

            // Points the grid at the library next to the running executable, replacing the
            // absolute path set in InitializeComponent.
            dw_list.LibraryList = ls_proj + "\\zalvenix.pbl";
            dw_list.DataWindowObject = "dw_class";

        }

        /// <summary>
        /// Disposes only the designer's component container when disposing is true; the controls
        /// are released through the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
        /// <summary>
        /// Builds the layout: panel1 is docked at the top and holds the three buttons, and panel2
        /// fills the rest and holds the grid. It also wires the click, item-changed, load and
        /// activate handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChildClass));
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dw_list
            // 
            this.dw_list.DataWindowObject = "dw_class";
            this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_list.Location = new System.Drawing.Point(0, 0);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
            this.dw_list.Size = new System.Drawing.Size(713, 458);
            this.dw_list.TabIndex = 8;
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonAdd.Location = new System.Drawing.Point(9, 7);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.TabIndex = 9;
            this.buttonAdd.Text = "새로 등록";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonDelete.Location = new System.Drawing.Point(86, 7);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.TabIndex = 10;
            this.buttonDelete.Text = "삭제";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSave.Location = new System.Drawing.Point(163, 7);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.TabIndex = 11;
            this.buttonSave.Text = "저장";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Controls.Add(this.buttonSave);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(713, 42);
            this.panel1.TabIndex = 12;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dw_list);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 42);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(713, 458);
            this.panel2.TabIndex = 13;
            // 
            // FormChildClass
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(713, 500);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormChildClass";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "아동 반 관리";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormChildClass_Load);
            this.Activated += new System.EventHandler(this.FormChildClass_Activated);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            int ll_row;
            string is_class;
            int ll_temp;

            is_class = "0";
            // After readDw the last row holds the highest code, because readDw orders by
            // classCode. Rows added since then sit below the loaded ones, so the next code follows
            // the newest addition.
            if (dw_list.RowCount > 0)
            {
                is_class = dw_list.GetItemString(dw_list.RowCount, "classcode");
            }

            // The next code is the last row's code plus one, padded to two digits: "07" gives
            // "08", "09" gives "10", and an empty list starts from "0" and gives "01". A code that
            // is not a number gives a new row with no code, for the user to type, and "99" gives
            // "100", which saveDw rejects for not having two digits.
            try
            {
                ll_temp = System.Convert.ToInt32(is_class) + 1;
            }
            catch (System.Exception)
            {
                ll_row = dw_list.InsertRow(0);
                // Even without a code, the row is marked "I" so that saveDw will insert it and
                // FormChildClass_Activated will not reload over it.
                dw_list.SetItemString(ll_row, "row_status", "I");
                return;
            }
            if (ll_temp < 10)
            {
                is_class = "0" + ll_temp.ToString();
            }
            else
            {
                is_class = ll_temp.ToString();
            }

            ll_row = dw_list.InsertRow(0);

            dw_list.SetItemString(ll_row, "row_status", "I");
            dw_list.SetItemString(ll_row, "classcode", is_class);

        }

        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            string ls_sql;
            int li_count;

            // Commits any value still being edited in the grid before the current row and its
            // status are read.
            dw_list.AcceptText();

            if (dw_list.RowCount == 0)
            {
                MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (dw_list.CurrentRow < 1)
            {
                MessageBox.Show("삭제할 자료를 선택해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                if (MessageBox.Show("정말로 삭제하시겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }

            // A row marked "I" exists only in the grid, so removing it from dw_list needs no
            // database call.
            if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I")
            {
                dw_list.DeleteRow(dw_list.CurrentRow);

                MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ls_sql = "";

            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            ls_sql = " select ";
            ls_sql = ls_sql + "		count(*) ";
            ls_sql = ls_sql + "	from ";
            ls_sql = ls_sql + "		childTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql = ls_sql + "	where ";
            // Counts only children with chstatus '1' that are assigned to this class code under
            // the same noteid.
            ls_sql = ls_sql + "		chstatus = '1' ";
            ls_sql = ls_sql + "		and classno = ? ";
            ls_sql = ls_sql + "		and noteid = ?";
            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.Add("classno", dw_list.GetItemString(dw_list.CurrentRow, "classcode"));
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            try
            {
                // If the query or the conversion fails, the count falls back to 0, so the delete
                // goes ahead without the warning.
                li_count = System.Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
            }
            catch (System.Exception)
            {
                li_count = 0;
            }
            oleDbCommand1.Dispose();

            if (li_count > 0)
            {
                // The question asks whether to keep the class, so Yes cancels the delete. It
                // closes the connection here because this path returns before the close at the
                // end.
                if (MessageBox.Show("현원으로 등록된 아동중에서 해당 반으로 편성된 아동들이 존재합니다.\r\n\r\n반을 지우더라도 아동 정보는 동일하게 유지되지만, 반명이 출력되지 않으며 보육료 대장 등에 나오지 않게 됩니다.\r\n\r\n반을 삭제 후 [아동 정보] 에서 해당 아동들의 반을 다시 저장해주셔야합니다.\r\n\r\n반을 지우지 않겠습니까 ?", FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    oleDbConnection1.Close();
                    return;
                }
            }

            ls_sql = " delete ";
            ls_sql = ls_sql + "		from classTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql = ls_sql + "	where ";
            // The row's classindex value is written into the SQL text as a number. Only noteid is
            // bound as a parameter.
            ls_sql = ls_sql + "		classIndex = " + dw_list.GetItemDouble(dw_list.CurrentRow, "classindex").ToString();
            ls_sql = ls_sql + "		and noteid = ?";
            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            oleDbCommand1.ExecuteNonQuery();
            oleDbCommand1.Dispose();

            oleDbConnection1.Close();

            MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // Reloads the grid so it matches the table after the delete; this also discards any
            // other unsaved edits in the grid.
            readDw();

        }

        private void readDw()
        {
            string ls_sql;
            OleDbDataReader oleDbDataReader1;
            int ll_row;

            ls_sql = "";

            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            ls_sql = " select ";
            ls_sql = ls_sql + "		classIndex, classCode, className ";
            ls_sql = ls_sql + "	from ";
            ls_sql = ls_sql + "		classTable" + FormZalveNixMain.is_postfix + " ";
            ls_sql = ls_sql + "	where ";
            // Every query here filters on noteid, bound to FormZalveNixMain.is_password.
            ls_sql = ls_sql + "		noteid = ?";
            ls_sql = ls_sql + " order by ";
            ls_sql = ls_sql + "		classCode asc ";
            oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            oleDbDataReader1 = oleDbCommand1.ExecuteReader();

            // While this flag is true, dw_list_ItemChanged returns at once, so the SetItem calls
            // below do not mark loaded rows as edited.
            ib_retrieve = true;

            // Clears every row, including rows marked "I" or "U", so the grid holds only what the
            // query returns.
            dw_list.Reset();

            while (oleDbDataReader1.Read())
            {
                ll_row = dw_list.InsertRow(0);
                // classIndex is read as an integer but stored through SetItemDouble; saveDw reads
                // it back with GetItemDouble for the update.
                dw_list.SetItemDouble(ll_row, "classIndex", oleDbDataReader1.GetInt32(0));
                dw_list.SetItemString(ll_row, "classCode", oleDbDataReader1.GetString(1));
                dw_list.SetItemString(ll_row, "className", oleDbDataReader1.GetString(2));
            }

            ib_retrieve = false;

            oleDbDataReader1.Close();
            oleDbCommand1.Dispose();
            oleDbConnection1.Close();
        }

        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            //--상태 control 은 처리 하지 않음
            if (ib_retrieve) return;

            // Only a row marked "N" becomes "U", so a new row keeps its "I" status and is still
            // inserted rather than updated. readDw sets no row_status itself.
            if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N")
            {
                dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
            }

        }

        private void FormChildClass_Load(object sender, System.EventArgs e)
        {
            readDw();
        }

        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            saveDw();
        }

        private void saveDw()
        {
            string ls_sql;
            int i;

            dw_list.AcceptText();

            // Checks every row before any database write, so a single invalid row stops the whole
            // save and nothing is written.
            for (i = 1; i < dw_list.RowCount + 1; i++)
            {
                if (dw_list.IsItemNull(i, "classcode"))
                {
                    MessageBox.Show("반구분이 입력되지 않은 자료가 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (dw_list.IsItemNull(i, "classname"))
                {
                    MessageBox.Show("반이름이 입력되지 않은 자료가 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Requires exactly two characters: "7" and "100" are rejected, while "07" and "10"
                // pass. The content is not checked to be numeric.
                if (dw_list.GetItemString(i, "classcode").Length != 2)
                {
                    MessageBox.Show("반 구분 코드는 2 자리로 입력하셔야합니다.\r\n\r\n예) 01\r\n예)12", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (dw_list.GetItemString(i, "classname").Length == 0)
                {
                    MessageBox.Show("반이름이 입력되지 않은 자료가 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //--중복값 체크
                if (dw_list.RowCount > 1)
                {
                    // Compares row i only with the rows after it, so each pair is checked once.
                    // For codes "01", "02", "01", row 1 matches row 3, and focus moves to row 1's
                    // classcode.
                    for (int k = i + 1; k < dw_list.RowCount + 1; k++)
                    {
                        if (i == dw_list.RowCount)
                        {
                            break;
                        }
                        
                        if (dw_list.GetItemString(i, "classcode") == dw_list.GetItemString(k, "classcode"))
                        {
                            dw_list.SetRow(i);
                            dw_list.SetColumn("classcode");
                            MessageBox.Show("반 구분이 중복됩니다.\r\n\r\n확인후 다시 저장해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                
            }

            if (oleDbConnection1.State == System.Data.ConnectionState.Closed)
            {
                oleDbConnection1.Open();
            }

            // Rows that are neither "U" nor "I" are skipped. Updates find their target by
            // classIndex, and inserts supply only code, name and noteid.
            for (i = 1; i < dw_list.RowCount + 1; i++)
            {
                if (dw_list.GetItemString(i, "row_status") == "U")
                {
                    ls_sql = " " +
                             " update " +
                             "		classTable" + FormZalveNixMain.is_postfix + " " +
                             " set " +
                             "		classCode = ?, " +
                             "		className = ? " +
                             "	where " +
                             "		classIndex = ? " +
                             "		and noteid = ?";
                    oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("classCode", dw_list.GetItemString(i, "classcode"));
                    oleDbCommand1.Parameters.Add("className", dw_list.GetItemString(i, "classname"));
                    oleDbCommand1.Parameters.Add("classIndex", dw_list.GetItemDouble(i, "classIndex"));
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    oleDbCommand1.ExecuteNonQuery();
                    oleDbCommand1.Dispose();
                } else if (dw_list.GetItemString(i, "row_status") == "I")
                {
                    ls_sql = " insert into classTable" + FormZalveNixMain.is_postfix + " " +
                             "		(classCode, className,noteid) " +
                             "	values " +
                             "		(?, ?,?) ";
                    oleDbCommand1 = new OleDbCommand(ls_sql, oleDbConnection1);
                    oleDbCommand1.Parameters.Add("classCode", dw_list.GetItemString(i, "classcode"));
                    oleDbCommand1.Parameters.Add("className", dw_list.GetItemString(i, "classname"));
                    oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
                    oleDbCommand1.ExecuteNonQuery();
                    oleDbCommand1.Dispose();
                }
            }

            oleDbConnection1.Close();
            // Reloading replaces every row, which clears the "I" and "U" marks so the next save
            // does not write the same rows again.
            readDw();

            MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            ((FormZalveNixMain)this.MdiParent).checkClassSaved();
        }

        private void FormChildClass_Activated(object sender, System.EventArgs e)
        {
            // The list is reloaded on activation only when no row holds unsaved inserts or edits.
            for (int i = 1; i < dw_list.RowCount + 1; i++)
            {
                if (dw_list.GetItemString(i, "row_status") == "I" || dw_list.GetItemString(i, "row_status") == "U")
                {
                    return;
                }
            }
            // readDw resets the grid, so reloading while a row was marked "I" or "U" would throw
            // away the user's unsaved work.
            readDw();
        }

	}
}
