/*
 * Shows one budget row's budgetProof text in a single-row DataWindow, where the user can edit it,
 * print it or save it back to the database. The constructor's type selects the report titles, and
 * the load and save queries use it to pick the income or output table and the sCode. On load, a
 * scalar select fills the DataWindow. On save, the code first checks that the matching row exists
 * through biindex and then updates budgetProof. Every query runs on one shared OleDb connection,
 * which is opened on demand and closed again when each operation ends.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace zalveNix
{
	public class FormBudgetDetail : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox checkBoxSpace;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonPrint;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;

		/// <summary>
		/// These fields hold the type and year. The parameterless constructor leaves both at 0, so
		/// its queries use the output table with sCode '111' and budgetYear 0.
		/// </summary>
		private int		ii_year = 0;  private int		ii_type = 0;
		private System.ComponentModel.Container components = null;

		public FormBudgetDetail()
		{
			InitializeComponent();

			//프로그램시작 폴더
			string	ls_startup = System.Windows.Forms.Application.StartupPath;
			
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			
			// This replaces the designer's fixed library path with the zalvenix.pbl that sits
			// beside the executable, so the DataWindow object named next is looked up there.
			dw_list.LibraryList = ls_startup + "\\" + "zalvenix.pbl";

			dw_list.DataWindowObject = "dw_printbudgetdetail";
		}

		public FormBudgetDetail(int ai_type, int ai_year)
		{
			InitializeComponent();

			//프로그램시작 폴더
			string	ls_startup = System.Windows.Forms.Application.StartupPath;
			
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			
			dw_list.LibraryList = ls_startup + "\\" + "zalvenix.pbl";
			
			dw_list.DataWindowObject = "dw_printbudgetdetail";
			// These Modify calls run after DataWindowObject is set because they edit text objects
			// of that object, and ~r marks a line break inside a text. Types other than 2 and 3
			// keep the object's own titles.
			if (ai_type == 2)
			{
				dw_list.Modify("t_title.text='<< 세출 예산 - 급여 >>'");
				dw_list.Modify("t_ltitle.text='100 시설~r   운영비'");
				dw_list.Modify("t_mtitle.text='110 인건비'");
				dw_list.Modify("t_stitle.text='111 급여'");
			}
			if (ai_type == 3) 
			{
				dw_list.Modify("t_title.text='<< 세입 예산 - 수익자 부담금 >>'");
				dw_list.Modify("t_ltitle.text='01 입소자~r   부담금~r   수입'");
				dw_list.Modify("t_mtitle.text='11 입소~r   비용~r   수입'");
				dw_list.Modify("t_stitle.text='111 수익자~r   부담금'");
			}

			ii_type     = ai_type;
			ii_year     = ai_year;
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxSpace = new System.Windows.Forms.CheckBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.SuspendLayout();
			// 
			// checkBoxSpace
			// 
			this.checkBoxSpace.Location = new System.Drawing.Point(396, 12);
			this.checkBoxSpace.Name = "checkBoxSpace";
			this.checkBoxSpace.Size = new System.Drawing.Size(111, 18);
			this.checkBoxSpace.TabIndex = 38;
			this.checkBoxSpace.Text = "용지 여백 보기";
			this.checkBoxSpace.CheckedChanged += new System.EventHandler(this.checkBoxSpace_CheckedChanged);
			// 
			// buttonSave
			// 
			this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSave.Location = new System.Drawing.Point(512, 8);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(100, 23);
			this.buttonSave.TabIndex = 37;
			this.buttonSave.Text = "현재 내용 저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.Location = new System.Drawing.Point(616, 8);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.TabIndex = 36;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_printbudgetdetail";
			this.dw_list.LibraryList = "C:\\Project\\zalveNix\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point(8, 40);
			this.dw_list.Name = "dw_list";
			this.dw_list.Size = new System.Drawing.Size(688, 648);
			this.dw_list.TabIndex = 35;
			// 
			// FormBudgetDetail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(704, 696);
			this.Controls.Add(this.checkBoxSpace);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonPrint);
			this.Controls.Add(this.dw_list);
			this.Name = "FormBudgetDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "예산서 별첨";
			this.Load += new System.EventHandler(this.FormBudgetDetail_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormBudgetDetail_Load(object sender, System.EventArgs e)
		{
			loadDw();
		}

		private void loadDw() 	{
			string txt = "";
			string ls_budgetProof = "";

			// The connection is opened only when it is closed, and loadDw closes it again before
			// filling the DataWindow.
			if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();

			txt = " select ";
			txt = txt + "		budgetProof ";
			txt = txt + " from ";

			// Types 1 and 3 read the income table and every other type reads the output table,
			// each with the shared FormZalveNixMain.is_postfix appended.
			if (ii_type == 1 || ii_type == 3) {
				txt = txt + "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			} else {
				txt = txt + "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}

			txt = txt + " where ";

			// For example, type 1 gives budgetIncomeTable plus postfix with sCode '411', and type
			// 2 gives budgetOutputTable plus postfix with sCode '111'.
			if (ii_type == 3) 
			{
				txt = txt + "		sCode = '111' ";
			} else if(ii_type == 1)
			{
				txt = txt + "		sCode = '411' ";
			} else 
				txt = txt + "		sCode = '111' ";

			// The ? marker is a positional OleDb parameter, filled by the single noteid value
			// added below.
			txt = txt + "		and noteid = ?";
			txt = txt + "		and budgetYear = " + ii_year.ToString();

			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(txt, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
			try{
				// If no row matches, ExecuteScalar returns null and ToString throws, so the catch
				// sets a single space and the DataWindow still receives a row.
				ls_budgetProof			= oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception ea)
			{
				string ls_err = ea.Message;
				ls_budgetProof = " ";
			}	
			oleDbCommand1.Dispose();

			oleDbConnection1.Close();
			// Reset clears any earlier content so that the report always holds exactly one row,
			// whose datatext column carries the loaded text.
			dw_list.Reset();
			dw_list.InsertRow(1);
			dw_list.SetItemString(1, "datatext", ls_budgetProof);
		}

		private void checkBoxSpace_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turning preview on shows the report laid out on the page with its paper margins.
			if (checkBoxSpace.Checked)
			{
				dw_list.PrintProperties.Preview = true;
			} else
				dw_list.PrintProperties.Preview = false;
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// AcceptText commits any edit still in progress so that it appears in the printout.
			dw_list.AcceptText();
			try{
				dw_list.Print();
			}
			catch(Exception eprint)
			{
				string ls_err = eprint.Message;
				MessageBox.Show("프린터 연결에 문제가 있습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}		
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			string txt = "";			
			string ls_budgetProof = "";
			// AcceptText commits the edit before dataText is read for the update below.
			dw_list.AcceptText();

			if (oleDbConnection1.State == ConnectionState.Closed) oleDbConnection1.Open();

			txt = " select ";
			txt = txt + "		biindex ";
			txt = txt + "	from ";

			if (ii_type == 1 || ii_type == 3) {
				txt = txt + "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			} else {
				txt = txt + "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}
			txt = txt + "	where ";
			
			if (ii_type == 3) 
			{
				txt = txt + "		sCode = '111' ";
			} else if(ii_type == 1)
			{
				txt = txt + "		sCode = '411' ";
			} else 
				txt = txt + "		sCode = '111' ";

			txt = txt + "		and budgetYear = " + ii_year.ToString();
			txt = txt + "		and noteid = ?";
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(txt, oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
			try{
				// A missing row makes this call throw. The catch leaves an empty string, which the
				// check below turns into a warning.
				ls_budgetProof			= oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception ea)
			{
				string ls_err = ea.Message;
				ls_budgetProof = "";
			}	
			oleDbCommand1.Dispose();

			// The connection is closed here because the method returns early and skips the close
			// at the end.
			if(ls_budgetProof.Trim() == "")
			{
				MessageBox.Show("예산액을 먼저 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning);
				oleDbConnection1.Close();
				return;
			}

			txt = " update ";

			if (ii_type == 1 || ii_type == 3) {
				txt = txt + "		budgetIncomeTable" + FormZalveNixMain.is_postfix + " ";
			} else {
				txt = txt + "		budgetOutputTable" + FormZalveNixMain.is_postfix + " ";
			}

			txt = txt + "	set ";
			txt = txt + "		budgetProof = ?";
			txt = txt + "	where ";
			if (ii_type == 3) 
			{
				txt = txt + "		sCode = '111' ";
			} else if(ii_type == 1)
			{
				txt = txt + "		sCode = '411' ";
			} else 
				txt = txt + "		sCode = '111' ";

			txt = txt + "		and budgetYear = " + ii_year.ToString();
			txt = txt + "		and noteid = ?";
			
			oleDbCommand1 = new System.Data.OleDb.OleDbCommand(txt, oleDbConnection1);

			// OleDb binds parameters by position, so budgetProof is added first to match the first
			// ? marker and noteid second to match the last.
			oleDbCommand1.Parameters.Add("budgetProof", dw_list.GetItemString(1, "dataText"));
			oleDbCommand1.Parameters.AddWithValue("noteid", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();

			MessageBox.Show("예산서 별첨 내용을 정정하였습니다. ", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK,MessageBoxIcon.Warning);

			oleDbConnection1.Close();
		}
	}
}
