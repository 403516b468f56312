using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using Sybase.DataWindow;
using System.Data;

namespace zalveNix
{
	/// <summary>
	/// Form for editing one note's item list; after it closes, getSaveCheck tells the caller
	/// whether any database write happened while it was open.
	/// </summary>
	public class FormToyList : System.Windows.Forms.Form
	{
      #region PrivateVariable
      /// <summary>
      /// True only while readDw fills dw_list or Load sets the sort box, so ItemChanged and
      /// sortList skip work caused by code rather than by the user.
      /// </summary>
      private bool ib_retrieve = false;
      /// <summary>
      /// Set to true after any insert, update, status change or delete, and never set back to
      /// false.
      /// </summary>
      private bool ib_save = false;

      private DataWindowControl dw_list;
      private Button buttonDelete;
      private Button buttonUpdate;
      private Button buttonPrint;
      private OleDbConnection oleDbConnection1;
      private OleDbCommand oleDbCommand1;
      private Button buttonAdd;
      private ComboBox comboBoxGroup;
      private Button button1;
      private DataWindowControl dw_print;
      private System.ComponentModel.Container components;
      private ComboBox comboBoxSort;
      private Panel panel1;
      private Panel panel2;
      #endregion

      #region Function

      /// <summary>
      /// The connection string must be set before makeGroup opens the connection, and the
      /// DataWindow objects must be set before any rows are read.
      /// </summary>
      public FormToyList()
		{
			InitializeComponent();
         
         String pathName = Application.StartupPath;

         oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
         
         // 자료 표시용 disp_list 정의
         dw_list.LibraryList = pathName + @"\zalvenix.pbl";
         // Replaces the DataWindow object set in InitializeComponent, so the grid uses dw_ToyList
         // rather than the designer value.
         dw_list.DataWindowObject = "dw_ToyList";
         //----------------------------------------------------------------------------------------

         // 인쇄용 disp_list 정의
         dw_print.LibraryList = pathName + @"\zalvenix.pbl";
         dw_print.DataWindowObject = "dw_printToyList";
         //----------------------------------------------------------------------------------------

         makeGroup();

         // Selecting the first entry raises comboBoxGroup_SelectedIndexChanged, so the rows are
         // already read here, before Load runs and reads them again.
         comboBoxGroup.SelectedIndex = 0;

      }

       /// <summary>
       /// Rebuilds the group box as: the all-items entry, a separator, the group names in ascending
       /// order, a second separator only if there are names, and the group-management entry last.
       /// With groups A and B that is six items, and the management entry sits at index 5, which is
       /// Count-1.
       /// </summary>
       private void makeGroup()
       {
           String sql = "";
           comboBoxGroup.Items.Clear();
           comboBoxGroup.Items.Add("모든 교구 출력");
           comboBoxGroup.Items.Add("--------------");

           // Opens the connection only if it is closed, because the same connection field is used
           // by every method here.
           if (this.oleDbConnection1.State == ConnectionState.Closed)
           {
               this.oleDbConnection1.Open();
           }

           sql = " select ";
           sql += "		gname ";
           sql += "	from ";
           // Table names carry FormZalveNixMain.is_postfix, and rows are limited to those whose
           // noteid matches FormZalveNixMain.is_password.
           sql += "		toyGroup" + FormZalveNixMain.is_postfix + " ";
           sql += "	where ";
           sql += "		noteid = ?";
           sql += " order by ";
           sql += "		gname asc ";

           oleDbCommand1 = new OleDbCommand(sql, this.oleDbConnection1);
           // OleDb binds ? placeholders by position, not by name, so parameters must be added in
           // the same order as the placeholders appear.
           oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
           OleDbDataReader Reader = oleDbCommand1.ExecuteReader();
           while (Reader.Read())
           {
               comboBoxGroup.Items.Add(Reader.GetString(0));
           }

           Reader.Close();
           oleDbCommand1.Dispose();

           this.oleDbConnection1.Close();

           // More than two items means at least one group name was added after the two fixed
           // entries.
           if (comboBoxGroup.Items.Count > 2)
           {
               comboBoxGroup.Items.Add("--------------");
           }
           // This entry must stay last, because the group handler recognises it only by its index,
           // Count-1.
           comboBoxGroup.Items.Add("교구 그룹 관리");
       }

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
		private void InitializeComponent()
		{
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormToyList));
         this.dw_list = new Sybase.DataWindow.DataWindowControl();
         this.comboBoxSort = new System.Windows.Forms.ComboBox();
         this.button1 = new System.Windows.Forms.Button();
         this.comboBoxGroup = new System.Windows.Forms.ComboBox();
         this.buttonAdd = new System.Windows.Forms.Button();
         this.buttonPrint = new System.Windows.Forms.Button();
         this.buttonUpdate = new System.Windows.Forms.Button();
         this.buttonDelete = new System.Windows.Forms.Button();
         this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
         this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
         this.dw_print = new Sybase.DataWindow.DataWindowControl();
         this.panel1 = new System.Windows.Forms.Panel();
         this.panel2 = new System.Windows.Forms.Panel();
         this.panel1.SuspendLayout();
         this.panel2.SuspendLayout();
         this.SuspendLayout();
         // 
         // dw_list
         // 
         this.dw_list.DataWindowObject = "dw_fixturelist";
         this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
         this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
         this.dw_list.Location = new System.Drawing.Point(0, 0);
         this.dw_list.Name = "dw_list";
         this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.BothDirectional;
         this.dw_list.Size = new System.Drawing.Size(812, 440);
         this.dw_list.TabIndex = 4;
         this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
         this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
         // 
         // comboBoxSort
         // 
         this.comboBoxSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxSort.Items.AddRange(new object[] {
            "교구이름 정렬",
            "용도 정렬",
            "제작사 정렬",
            "A/S 전화 정렬",
            "구입가격 정렬",
            "구입일자 정렬",
            "보관장소 정렬"});
         this.comboBoxSort.Location = new System.Drawing.Point(168, 8);
         this.comboBoxSort.Name = "comboBoxSort";
         this.comboBoxSort.Size = new System.Drawing.Size(160, 20);
         this.comboBoxSort.TabIndex = 11;
         this.comboBoxSort.SelectedIndexChanged += new System.EventHandler(this.comboBoxSort_SelectedIndexChanged);
         // 
         // button1
         // 
         this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.button1.Location = new System.Drawing.Point(651, 6);
         this.button1.Name = "button1";
         this.button1.Size = new System.Drawing.Size(69, 22);
         this.button1.TabIndex = 9;
         this.button1.Text = "완전 삭제";
         this.button1.Click += new System.EventHandler(this.button1_Click);
         // 
         // comboBoxGroup
         // 
         this.comboBoxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.comboBoxGroup.Location = new System.Drawing.Point(7, 8);
         this.comboBoxGroup.Name = "comboBoxGroup";
         this.comboBoxGroup.Size = new System.Drawing.Size(160, 20);
         this.comboBoxGroup.TabIndex = 8;
         this.comboBoxGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroup_SelectedIndexChanged);
         // 
         // buttonAdd
         // 
         this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.buttonAdd.Location = new System.Drawing.Point(488, 6);
         this.buttonAdd.Name = "buttonAdd";
         this.buttonAdd.Size = new System.Drawing.Size(91, 22);
         this.buttonAdd.TabIndex = 6;
         this.buttonAdd.Text = "교구 추가";
         this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
         // 
         // buttonPrint
         // 
         this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.buttonPrint.Location = new System.Drawing.Point(331, 7);
         this.buttonPrint.Name = "buttonPrint";
         this.buttonPrint.Size = new System.Drawing.Size(59, 22);
         this.buttonPrint.TabIndex = 2;
         this.buttonPrint.Text = "프린트";
         this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
         // 
         // buttonUpdate
         // 
         this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.buttonUpdate.Location = new System.Drawing.Point(723, 6);
         this.buttonUpdate.Name = "buttonUpdate";
         this.buttonUpdate.Size = new System.Drawing.Size(55, 22);
         this.buttonUpdate.TabIndex = 1;
         this.buttonUpdate.Text = "저장";
         this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
         // 
         // buttonDelete
         // 
         this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.buttonDelete.Location = new System.Drawing.Point(582, 6);
         this.buttonDelete.Name = "buttonDelete";
         this.buttonDelete.Size = new System.Drawing.Size(66, 22);
         this.buttonDelete.TabIndex = 0;
         this.buttonDelete.Text = "장부 삭제";
         this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
         // 
         // dw_print
         // 
         this.dw_print.DataWindowObject = "dw_fixturelist";
         this.dw_print.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
         this.dw_print.Location = new System.Drawing.Point(153, 107);
         this.dw_print.Name = "dw_print";
         this.dw_print.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.BothDirectional;
         this.dw_print.Size = new System.Drawing.Size(437, 233);
         this.dw_print.TabIndex = 6;
         // 
         // panel1
         // 
         this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this.panel1.Controls.Add(this.comboBoxGroup);
         this.panel1.Controls.Add(this.buttonAdd);
         this.panel1.Controls.Add(this.buttonPrint);
         this.panel1.Controls.Add(this.buttonUpdate);
         this.panel1.Controls.Add(this.buttonDelete);
         this.panel1.Controls.Add(this.comboBoxSort);
         this.panel1.Controls.Add(this.button1);
         this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel1.Location = new System.Drawing.Point(0, 0);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(812, 38);
         this.panel1.TabIndex = 7;
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.dw_list);
         this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
         this.panel2.Location = new System.Drawing.Point(0, 38);
         this.panel2.Name = "panel2";
         this.panel2.Size = new System.Drawing.Size(812, 440);
         this.panel2.TabIndex = 8;
         // 
         // FormToyList
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
         this.ClientSize = new System.Drawing.Size(812, 478);
         this.Controls.Add(this.panel2);
         this.Controls.Add(this.panel1);
         this.Controls.Add(this.dw_print);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.Name = "FormToyList";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "교구관리대장";
         this.Load += new System.EventHandler(this.FormFixtureList_Load);
         this.panel1.ResumeLayout(false);
         this.panel2.ResumeLayout(false);
         this.ResumeLayout(false);

      }
		#endregion

      /// <summary>
      /// dw 읽기
      /// </summary>
      private void readDw()
      {
         // Reloads dw_list from the database: it resolves the selected group to a gindex, reads
         // the matching rows in buydate order, applies the current sort and clears the grid's
         // update flags.
         String sql = "";
         int row = 0;

         int kindIndex = 0;

         if (this.oleDbConnection1.State == ConnectionState.Closed)
         {
            this.oleDbConnection1.Open();
         }

         // Index 0 is the all-items entry, so no group lookup is needed for it.
         if (comboBoxGroup.SelectedIndex != 0)
         {
             sql = " select ";
             sql += "		gindex ";
             sql += "	from ";
             sql += "		toyGroup" + FormZalveNixMain.is_postfix + " ";
             sql += "	where ";
             sql += "		gname = ?";
             sql += "		and noteid = ?";

             oleDbCommand1 = new OleDbCommand(sql, this.oleDbConnection1);
             oleDbCommand1.Parameters.Add("gname", comboBoxGroup.SelectedItem.ToString());
             oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
             try
             {
                 // If no group row matches, ExecuteScalar returns null and ToString throws; a
                 // DBNull value gives an empty string that Convert rejects. Either case lands in
                 // the catch and leaves kindIndex at 0.
                 kindIndex = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
             }
             catch (Exception)
             {
                 kindIndex = 0;
             }

             oleDbCommand1.Dispose();
         }



         sql = " select ";
         sql += "		bno, bookname, writer, buydate, printwhere, buymoney, printdate, ";
         sql += "		location, datastatus, datastatustext ";
         sql += " from ";
         sql += "		ToyList" + FormZalveNixMain.is_postfix + " ";
         sql += "	where ";
         sql += "		noteid = ?";
         // A kindIndex of 0 adds no group filter, so the all-items entry and a failed lookup both
         // show every row for the note id.
         if (kindIndex != 0)
         {
             sql += "		and gindex = " + kindIndex.ToString() ;
         }
         sql += "	order by buydate asc ";

			try
			{

             oleDbCommand1 = new OleDbCommand(sql, this.oleDbConnection1);
             oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
             OleDbDataReader Reader = oleDbCommand1.ExecuteReader();

				// Raised before Reset and the inserts so that ItemChanged does not mark loaded
				// rows as edited.
				ib_retrieve = true;

				dw_list.Reset();
				

				while( Reader.Read() )
				{
					
					// InsertRow(0) appends after the last row, so rows keep the buydate order of
					// the query until sortList runs.
					row = dw_list.InsertRow( 0 ); 
					// Columns are read by ordinal in the order of the select list. GetString and
					// GetInt32 throw on a null value, which jumps to the catch and leaves only the
					// rows read so far.
					dw_list.SetItemDouble(row, "bno", Reader.GetInt32(0));
                    dw_list.SetItemString(row, "bookname", Reader.GetString(1));
					dw_list.SetItemString(row, "writer", Reader.GetString(2));
					dw_list.SetItemString(row, "buydate", Reader.GetString(3));
					dw_list.SetItemString(row, "printwhere", Reader.GetString(4));
					dw_list.SetItemDouble(row, "buymoney", Reader.GetInt32(5));
					dw_list.SetItemString(row, "printdate", Reader.GetString(6));
					dw_list.SetItemString(row, "location", Reader.GetString(7));
					dw_list.SetItemString(row, "datastatus", Reader.GetString(8));
					dw_list.SetItemString(row, "datastatustext", Reader.GetString(9));
				}

				Reader.Close();
             oleDbCommand1.Dispose();
				
			}
			catch( Exception e )
			{
				MessageBox.Show( e.Message );
			}
			// Cleared after the try/catch, so the handlers work again even when reading failed.
			ib_retrieve = false;
			



			this.oleDbConnection1.Close();

         if (dw_list.RowCount > 0)
         {
             // ib_retrieve is already false here, so sortList applies the sort chosen in
             // comboBoxSort.
             sortList();
         }
         // Clears the DataWindow's own change flags; this form tracks edits in the row_status
         // column instead.
         dw_list.ResetUpdateStatus();

      }

		private void FormFixtureList_Load(object sender, System.EventArgs e)
		{
         // With the flag raised, the sort handler's call to sortList returns early; the rows are
         // then read and sorted by readDw.
         ib_retrieve = true;
         comboBoxSort.SelectedIndex = 0;
         ib_retrieve = false;

         readDw();
		}
		
		private void sortList()
		{
         // Commits any value still being edited before sorting, even when the method then returns
         // early.
         dw_list.AcceptText();

			if( ib_retrieve || dw_list.RowCount == 0 ) return;
		
			// Indices 0 to 6 match the seven comboBoxSort entries in order, and "a" sorts
			// ascending. Index 3 sorts by printdate and index 5 by buydate. Any other index leaves
			// the previous sort expression in place.
			if( comboBoxSort.SelectedIndex == 0 ) // 교구 이름 정렬
			{
            dw_list.SetSort("bookname a");
			}
			else if( comboBoxSort.SelectedIndex == 1 ) // 용도 정렬
			{
            dw_list.SetSort("writer a");
			}
			else if( comboBoxSort.SelectedIndex == 2 ) // 제작사 정렬
			{
            dw_list.SetSort("printwhere a");
			}
			else if( comboBoxSort.SelectedIndex == 3 ) // A/S전화 정렬
			{
            dw_list.SetSort("printdate a");
			}
			else if( comboBoxSort.SelectedIndex == 4 ) // 구입가격 정렬
			{
            dw_list.SetSort("buymoney a");
			}
			else if( comboBoxSort.SelectedIndex == 5 ) // 구입일자 정렬
			{
            dw_list.SetSort("buydate a");
			}
			else if( comboBoxSort.SelectedIndex == 6 ) // 보관장소 정렬
			{
            dw_list.SetSort("location a");
			}

			try
			{
            // Any exception from Sort is swallowed, so the grid keeps whatever order it had.
            dw_list.Sort();
			}
			catch( Exception )
			{
			}
		}

		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			if( ib_retrieve == true ) return;
		}

      /// <summary>
      /// Marks the current row as deleted instead of removing it: after a confirmation and a reason
      /// dialog, it sets dataStatus to D and stores the dated reason in dataStatusText, then
      /// reloads.
      /// </summary>
      private void buttonDelete_Click(object sender, System.EventArgs e)
       {
           if (dw_list.RowCount == 0)
           {
               MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Exclamation);
               return;
           }

           // A row marked "I" exists only in dw_list, so removing it needs no database call.
           if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I"
                    && MessageBox.Show("현재 작성중인 교구를 장부에 삭제하시겠습니까 ?",
             FormZalveNixMain.is_ezTitle,
             MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
           {
               dw_list.DeleteRow(dw_list.CurrentRow);
               MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Exclamation);
               return;
           }
           else
           {
               String sql = "";

               String pbName = dw_list.GetItemString(dw_list.CurrentRow, "bookName");

               int rowIndex = dw_list.CurrentRow;

               if (dw_list.CurrentRow < 1)
               {
                   MessageBox.Show("삭제할 자료를 우선 선택해주십시오.",
                             FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,
                      MessageBoxIcon.Exclamation);
                   return;
               }

               if (MessageBox.Show("[" + pbName + "] 교구를 장부에 삭제 처리하시겠습니까 ?",
                   FormZalveNixMain.is_ezTitle,
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
               {
                   return;
               }


               // The status change only goes ahead if the reason dialog reports, through
               // checkApplied, that a reason was applied.
               FormStatusText obj = new FormStatusText("삭제 사유를 입력해주십시오");

               obj.ShowDialog();

               if (obj.checkApplied() == false)
               {
                   return;
               }


               // Builds the current date as year/month/day with two-digit month and day; for
               // example, month 3 becomes "/03" and day 12 stays "/12".
               String showDate = DateTime.Now.Year.ToString();
               if (DateTime.Now.Month < 10)
               {
                   showDate = showDate + "/0" + DateTime.Now.Month.ToString();
               }
               else
               {
                   showDate = showDate + "/" + DateTime.Now.Month.ToString();
               }

               if (DateTime.Now.Day < 10)
               {
                   showDate = showDate + "/0" + DateTime.Now.Day.ToString();
               }
               else
               {
                   showDate = showDate + "/" + DateTime.Now.Day.ToString();
               }


               if (this.oleDbConnection1.State == ConnectionState.Closed)
               {
                   this.oleDbConnection1.Open();
               }

               // The row stays in the table. readDw does not filter on datastatus, so after the
               // reload the row is still listed, now with status D.
               sql = " update ";
               sql = sql + "		ToyList" + FormZalveNixMain.is_postfix + " ";
               sql += " set ";
               sql += "		dataStatus = 'D', ";
               sql += "		dataStatusText = ? ";
               sql += "	where ";
               sql = sql + "		bno = " + dw_list.GetItemDouble(dw_list.CurrentRow, "bno").ToString();
               sql = sql + "		and noteid = ?";
               oleDbCommand1 = new OleDbCommand(sql, this.oleDbConnection1);
               // The stored text has the form "[label (showDate) : reason]", with the reason taken
               // from the dialog.
               oleDbCommand1.Parameters.Add("datastatustext", "[삭제 (" + showDate + ") : " + obj.getReason() + "]");
               oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

               oleDbCommand1.ExecuteNonQuery();
               oleDbCommand1.Dispose();
               this.oleDbConnection1.Close();
               MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Exclamation);
               // Reloads the grid so it shows the new status, and records that a write happened.
               readDw();
               ib_save = true;
           }
       }

      public bool getSaveCheck()
      {
         return ib_save;
      }

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			if( ib_retrieve == true ) return;

			String row_status = dw_list.GetItemString(e.RowNumber, "row_status");

			if( dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "N" )
			{
				dw_list.SetItemString(dw_list.CurrentRow, "row_status", "U");
			}
		}

      private void buttonUpdate_Click(object sender, System.EventArgs e)
      {
          saveNote();
      }
      /// <summary>
      /// 저장하기
      /// </summary>
      private void saveNote()
      {
         String sql = "";
         int upCheck = 0;
         int kindIndex = 0;

         // Commits the value in the cell being edited so the checks and writes see it.
         dw_list.AcceptText();
         // DataWindow rows are numbered from 1, so the loop runs from 1 through RowCount.
         for (int ii = 1; ii < dw_list.RowCount + 1; ii++)
         {
            if (dw_list.GetItemString(ii, "row_status") == "U" ||
               dw_list.GetItemString(ii, "row_status") == "I")
            {
               upCheck++;
               if (dw_list.IsItemNull(ii, "bookname") == true)
               {
                  MessageBox.Show("교구이름을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 다시 저장해주십시오.",
                     FormZalveNixMain.is_ezTitle,
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Exclamation);
                  return;
               }
               if (dw_list.GetItemString(ii, "bookname").Trim() == "")
               {
                  MessageBox.Show("교구이름을 입력하지 않은 자료가 있습니다.\r\n\r\n확인후 다시 저장해주십시오.",
                     FormZalveNixMain.is_ezTitle,
                     MessageBoxButtons.OK,
                     MessageBoxIcon.Exclamation);
                  return;
               }
            }
         }

         if (upCheck == 0)
         {
            MessageBox.Show("내용이 정정된 자료가 없습니다.",
               FormZalveNixMain.is_ezTitle,
               MessageBoxButtons.OK,
               MessageBoxIcon.Exclamation);
            return;
         }

         if (this.oleDbConnection1.State == ConnectionState.Closed)
         {
            this.oleDbConnection1.Open();
         }

         // Uses the same group lookup as readDw; the resulting gindex is used only for inserted
         // rows.
         if (comboBoxGroup.SelectedIndex != 0)
         {
             sql = " select ";
             sql += "		gindex ";
             sql += "	from ";
             sql += "		toyGroup" + FormZalveNixMain.is_postfix + " ";
             sql += "	where ";
             sql += "		gname = ?";
             sql += "		and noteid = ?";

             oleDbCommand1 = new OleDbCommand(sql, this.oleDbConnection1);
             oleDbCommand1.Parameters.Add("gname", comboBoxGroup.SelectedItem.ToString());
             oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
             try
             {
                 kindIndex = Convert.ToInt32(oleDbCommand1.ExecuteScalar().ToString());
             }
             catch (Exception)
             {
                 kindIndex = 0;
             }

             oleDbCommand1.Dispose();
         }

         // Each row is written by its own command with no enclosing transaction, so rows written
         // before a failing command stay in the table.
         for (int ii = 1; ii < dw_list.RowCount + 1; ii++)
         {
            if (dw_list.GetItemString(ii, "row_status") == "I")
            {
                sql = " insert into ToyList" + FormZalveNixMain.is_postfix + " ";
               sql += "		(bookname, writer, buydate, printdate, printwhere, ";
               sql += "		buymoney, location, gindex, datastatus, datastatustext, noteid) ";
               sql += "	values ";
               sql += "		(?, ?, ?, ?, ?, ";
               sql += "		?, ?, ?, ?, ?, ?) ";

             oleDbCommand1 = new OleDbCommand(sql, this.oleDbConnection1);

             oleDbCommand1.Parameters.Add("bookname", dw_list.GetItemString(ii, "bookname"));
             oleDbCommand1.Parameters.Add("writer", dw_list.GetItemString(ii, "writer"));
             oleDbCommand1.Parameters.Add("buydate", dw_list.GetItemString(ii, "buydate"));
             oleDbCommand1.Parameters.Add("printdate", dw_list.GetItemString(ii, "printdate"));
             oleDbCommand1.Parameters.Add("printwhere", dw_list.GetItemString(ii, "printwhere"));

             oleDbCommand1.Parameters.Add("buymoney", dw_list.GetItemDouble(ii, "buymoney"));
             oleDbCommand1.Parameters.Add("location", dw_list.GetItemString(ii, "location"));
             // New rows take the gindex of the selected group, which is 0 when the all-items entry
             // is selected or the lookup failed.
             oleDbCommand1.Parameters.Add("gindex", kindIndex);
             oleDbCommand1.Parameters.Add("datastatus", dw_list.GetItemString(ii, "datastatus"));
             oleDbCommand1.Parameters.Add("datastatustext", dw_list.GetItemString(ii, "datastatustext"));
             oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
             oleDbCommand1.ExecuteNonQuery();
             oleDbCommand1.Dispose();
            }

            else if (dw_list.GetItemString(ii, "row_status") == "U")
            {
                sql = " update ";
               sql = sql + "		ToyList" + FormZalveNixMain.is_postfix + " ";
               sql += "	set ";
               sql += "		bookname = ?, ";
               sql += "		writer = ?, ";
               sql += "		buydate = ?, ";
               sql += "		printdate = ?, ";
               sql += "		printwhere = ?, ";
               sql += "		buymoney = ?, ";
               sql += "		location = ?, ";
               sql += "		dataStatus = ?, ";
               sql += "		dataStatusText = ? ";
               sql += "	where ";
               // Updates are matched on bno and note id; gindex is not in the set list, so editing
               // a row never moves it to another group.
               sql += "		bno = ? ";
               sql += "		and noteid = ? ";

				oleDbCommand1 = new OleDbCommand(sql ,this.oleDbConnection1);
				oleDbCommand1.Parameters.Add("bookname", dw_list.GetItemString(ii,"bookname"));
				oleDbCommand1.Parameters.Add("writer", dw_list.GetItemString(ii,"writer"));
				oleDbCommand1.Parameters.Add("buydate", dw_list.GetItemString(ii,"buydate"));
				oleDbCommand1.Parameters.Add("printdate", dw_list.GetItemString(ii,"printdate"));
				oleDbCommand1.Parameters.Add("printwhere", dw_list.GetItemString(ii,"printwhere"));

				oleDbCommand1.Parameters.Add("buymoney", dw_list.GetItemDouble(ii,"buymoney"));
				oleDbCommand1.Parameters.Add("location", dw_list.GetItemString(ii,"location"));
				oleDbCommand1.Parameters.Add("datastatus", dw_list.GetItemString(ii,"datastatus"));
				oleDbCommand1.Parameters.Add("datastatustext", dw_list.GetItemString(ii,"datastatustext"));
				oleDbCommand1.Parameters.Add("bno", dw_list.GetItemDouble(ii,"bno"));
            oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);
            oleDbCommand1.ExecuteNonQuery();
				oleDbCommand1.Dispose();
			}
		}
         this.oleDbConnection1.Close();
         readDw();
		   MessageBox.Show("정정된 내용을 저장하였습니다.",
			   FormZalveNixMain.is_ezTitle,
			   MessageBoxButtons.OK,
			   MessageBoxIcon.Exclamation);
         ib_save = true;
      }

      private void buttonPrint_Click(object sender, System.EventArgs e)
      {
         if (dw_list.RowCount == 0)
         {
            MessageBox.Show("프린트할 내용이 없습니다.",
               FormZalveNixMain.is_ezTitle,
               MessageBoxButtons.OK,
               MessageBoxIcon.Exclamation);
            return;
         }

			// Lets dw_print show the rows held by dw_list, so the print layout has no query of its
			// own.
			dw_list.ShareData(dw_print);
         // Prints at 80 percent zoom.
         dw_print.Modify("datawindow.zoom = '80'");
         try
         {
            // Any exception from the print dialog is reported as a printer connection problem.
            dw_print.PrintDialog();
         }
         catch (Exception)
         {
             MessageBox.Show("프린터 전원 또는 케이블 연결에 문제가 있습니다.\r\n\r\n프린터 상태를 확인해주십시오.",
           "확인",
           MessageBoxButtons.OK,
           MessageBoxIcon.Warning);
         }
      }

      private void buttonAdd_Click(object sender, System.EventArgs e)
      {
         // The variable holds the date, not SQL: year, month and day run together with no
         // separators, zero-padded, so month 7 becomes "07". The deleted-row text in
         // buttonDelete_Click uses slashes instead.
         String sql = DateTime.Now.Year.ToString();
         if (DateTime.Now.Month < 10)
         {
            sql = sql + "0" + DateTime.Now.Month.ToString();
         }
         else
         {
            sql += DateTime.Now.Month.ToString();
         }

         if (DateTime.Now.Day < 10)
         {
            sql = sql + "0" + DateTime.Now.Day.ToString();
         }
         else
         {
            sql += DateTime.Now.Day.ToString();
         }

         // InsertRow(1) puts the row before row 1, and no sort is applied afterwards, so the new
         // row stays at the top.
         dw_list.InsertRow(1);
         dw_list.SetItemString(1, "row_status", "I");
         dw_list.SetItemString(1, "buydate", sql);
      }

      /// <summary>
      /// Reloads the grid for the chosen group, ignores separators and opens group management when
      /// the last entry is chosen.
      /// </summary>
      private void comboBoxGroup_SelectedIndexChanged(object sender, System.EventArgs e)
       {
           int maxIndex = comboBoxGroup.Items.Count;

           // A separator is not a real choice, so the grid is left as it is and the selection
           // stays on the separator.
           if (comboBoxGroup.SelectedItem.ToString().StartsWith("------"))
           {
               return;
           }

           // The last item is always the group-management entry added by makeGroup.
           if (comboBoxGroup.SelectedIndex == maxIndex - 1)
           {
               FormFixtureGroup F = new FormFixtureGroup(2);

               F.ShowDialog();

               if (F.checkSave() == true)
               {
                   // Rebuilding the list and selecting index 0 raises this handler again, which
                   // reads the rows; the readDw at the end of this method then reads them a second
                   // time.
                   makeGroup();
                   comboBoxGroup.SelectedIndex = 0;
               }
               else
               {
                   // If the dialog saved nothing, the grid is not reloaded and the selection stays
                   // on the management entry.
                   return;
               }
           }

         readDw();
      }

      /// <summary>
      /// Removes the current row from the table for good, unlike buttonDelete_Click, which only
      /// marks it with status D.
      /// </summary>
      private void button1_Click(object sender, System.EventArgs e)
      {
          if (dw_list.RowCount == 0)
          {
              MessageBox.Show("삭제할 자료가 없습니다.", FormZalveNixMain.is_ezTitle,
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Exclamation);
              return;
          }

          if (dw_list.GetItemString(dw_list.CurrentRow, "row_status") == "I"
                 && MessageBox.Show("현재 작성중인 교구를 삭제하시겠습니까 ?",
              FormZalveNixMain.is_ezTitle,
              MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
              dw_list.DeleteRow(dw_list.CurrentRow);
              MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle,
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Exclamation);
              return;
          }
          else
          {
              String sql = "";

              String pbName = dw_list.GetItemString(dw_list.CurrentRow, "bookName");

              int rowIndex = dw_list.CurrentRow;

              if (dw_list.CurrentRow < 1)
              {
                  MessageBox.Show("삭제할 자료를 우선 선택해주십시오.",
                            FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,
                     MessageBoxIcon.Exclamation);
                  return;
              }

              if (MessageBox.Show("[" + pbName + "] 교구를 정말 삭제하시겠습니까 ?",
                  FormZalveNixMain.is_ezTitle,
                  MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
              {
                  return;
              }

              if (this.oleDbConnection1.State == ConnectionState.Closed)
              {
                  this.oleDbConnection1.Open();
              }

              // The row is matched by its bno, written into the SQL text, and by the note id,
              // passed as a parameter.
              sql = " delete from ";
              sql = sql + "		ToyList" + FormZalveNixMain.is_postfix + " ";
              sql += "	where ";
              sql = sql + "		bno = " + dw_list.GetItemDouble(dw_list.CurrentRow, "bno").ToString();
              sql = sql + "		and noteid = ?";

              oleDbCommand1 = new OleDbCommand(sql, this.oleDbConnection1);
              oleDbCommand1.Parameters.Add("noteid", FormZalveNixMain.is_password);

              oleDbCommand1.ExecuteNonQuery();
              oleDbCommand1.Dispose();
              this.oleDbConnection1.Close();
              MessageBox.Show("삭제하였습니다.", FormZalveNixMain.is_ezTitle,
                 MessageBoxButtons.OK,
                 MessageBoxIcon.Exclamation);
              // Reloads so the removed row disappears from the grid, and records that a write
              // happened.
              readDw();
              ib_save = true;
          }
      }

      private void comboBoxSort_SelectedIndexChanged(object sender, System.EventArgs e)
      {
          // With no rows there is nothing to sort; sortList makes the same check itself after
          // committing any pending edit.
          if (dw_list.RowCount > 0)
          {
              sortList();
          }
      }
      #endregion

   }
}
