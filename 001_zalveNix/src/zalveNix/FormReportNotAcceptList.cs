/*
 * A dialog that shows a report of rows pushed in by its caller, with one button to print it. The
 * constructor points the DataWindow control at zalvenix.pbl beside the executable and clears it.
 * The caller then calls setTitle for the heading and addList once per row. Printing opens the
 * DataWindow print dialog and shows a warning on any exception.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Resources;
using System.Data.OleDb;
namespace zalveNix
{
	public class FormReportNotAcceptList :Form
	{
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.GroupBox groupBox2;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.Windows.Forms.Button buttonPrint;
		private string is_sCode = "999";
		private string is_sCodeText = "";
		private bool ib_textReset = false;
		private bool ib_retrieve = false;
		private int ii_yearSum = 0;
		private int ii_monthSum = 0;
		private bool ib_chargeSaved = false;
		private int ii_year = 0;
		private int ii_month = 0;
		private bool ib_chargeStart = false;
		private System.ComponentModel.Container components = null;
	
		public FormReportNotAcceptList()
		{
			InitializeComponent();
			string ls_startupPath;

			ls_startupPath = Application.StartupPath;

			
			// The connection string comes from a static field on the main form, so it must be set
			// before this form is built.
			this.oleDbConnection1.ConnectionString= FormZalveNixMain.is_cs;

			// This replaces the designer's fixed path, so zalvenix.pbl must sit beside the
			// executable. The library list has to be set before the DataWindow object is named.
			this.dw_list.LibraryList = ls_startupPath + @"\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_report_not_accept_charge";
			// Reset leaves the report empty, so its only rows are those that addList adds.
			this.dw_list.Reset();
		
		}


		
		/// Clean up any resources being used.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		void  InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof (FormReportNotAcceptList));
			this.buttonPrint = new System.Windows.Forms.Button ();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection ();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand ();
			this.groupBox2 = new System.Windows.Forms.GroupBox ();
			this.dw_list = new Sybase.DataWindow.DataWindowControl ();
			this.SuspendLayout();
			// 
			// buttonPrint
			// 
			this.buttonPrint.BackColor = System.Drawing.Color.CornflowerBlue;
			this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPrint.ForeColor = System.Drawing.Color.White;
			this.buttonPrint.Location = new System.Drawing.Point (535, 12);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size (80, 28);
			this.buttonPrint.TabIndex = 12;
			this.buttonPrint.Text = "프린트";
			this.buttonPrint.Click += new System.EventHandler (this.buttonPrint_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point (590, 22);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size (1, 2);
			this.groupBox2.TabIndex = 113;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "groupBox2";
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_report_not_accept_charge";
			this.dw_list.LibraryList = "D:\\Project\\" + zalveNix.FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\" +
				"Debug\\zalvenix.pbl";
			this.dw_list.Location = new System.Drawing.Point (0, 52);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Both;
			this.dw_list.Size = new System.Drawing.Size (622, 577);
			this.dw_list.TabIndex = 114;
			this.dw_list.Text = "dataWindowControl1";
			// 
			// FormReportNotAcceptList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size (6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size (623, 631);
			this.Controls.Add (this.dw_list);
			this.Controls.Add (this.groupBox2);
			this.Controls.Add (this.buttonPrint);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormReportNotAcceptList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "미수납 보육료 아동 명단 출력";
			this.Load += new System.EventHandler (this.FormReportNotAcceptList_Load);
			this.ResumeLayout (false);

		}
		#endregion

		private void FormReportNotAcceptList_Load(object sender, System.EventArgs e)
		{
			
		}

		

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// Commits any edit still pending in the control, so the printout shows the current
			// value.
			dw_list.AcceptText();

			try
			{
				dw_list.PrintDialog();
				
			}
			catch(Exception)
			{
				// Any exception from the print dialog ends in this warning and a return, with no
				// retry.
				MessageBox.Show("프린터 연결에 문제가 있습니다.\r\n\r\n확인 후 다시 프린트해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}


		}

		public void setTitle(int ai_year, int ai_monthFrom, int ai_monthTo)
		{
			// Rewrites the t_title text object. For example, months 3 and 5 appear as "3 월 ~ 5 월"
			// after the year.
			dw_list.Modify("t_title.text = '< " + ai_year.ToString() + " 년 " + ai_monthFrom.ToString() + " 월 ~ " + ai_monthTo.ToString() + " 월 미수납 보육료 대장>'" );
		}

		public void addList(string as_chname, string as_payclass, string as_gubun, int ai_year, string as_month, string as_chptel)
		{
			int li_row;

			// InsertRow(0) appends at the end and returns the new row's number, which every
			// SetItemString below uses.
			li_row = dw_list.InsertRow(0);
			dw_list.SetItemString(li_row, "chname", as_chname);
			dw_list.SetItemString(li_row, "payclass", as_payclass);
			dw_list.SetItemString(li_row, "gubun", as_gubun);
			// Joins the year and month text without padding, so a month of "3" and one of "03"
			// give different yearmonth values.
			dw_list.SetItemString(li_row, "yearmonth", ai_year.ToString()+as_month);
			dw_list.SetItemString(li_row, "chptel", as_chptel );

		}
	}
}
