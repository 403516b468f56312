/*
 * Modal one-day picker that opens on the first day of the month passed as yyyyMM. OK sets a flag
 * before closing and Cancel or the close box does not, so the caller can tell them apart.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// A calendar opened on the month yyyyMM; the caller checks getApplyChecked and reads the chosen
	/// day as yyyyMMdd from getSelectedDateShortForm once the form has closed.
	/// </summary>
	public class FormCalendar : System.Windows.Forms.Form
	{
		private bool					ib_apply = false;
		private System.Windows.Forms.MonthCalendar monthCalendar1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		private System.ComponentModel.Container components = null;

		public FormCalendar(string as_yyyyMM)
		{
			InitializeComponent();
			// In as_yyyyMM the first four characters are the year and the next two the month. Text
			// shorter than six characters, or not numeric, throws here.
			DateTime ldt_date = new DateTime(System.Convert.ToInt32(as_yyyyMM.Substring(0, 4)), System.Convert.ToInt32(as_yyyyMM.Substring(4, 2)), 1);
			monthCalendar1.SetDate(ldt_date);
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

		private void InitializeComponent()
		{
			this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// monthCalendar1
			// 
			this.monthCalendar1.Location = new System.Drawing.Point(8, 8);
			this.monthCalendar1.MaxSelectionCount = 1;
			this.monthCalendar1.Name = "monthCalendar1";
			this.monthCalendar1.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(64, 176);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "확인";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(144, 176);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "취소";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormCalendar
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(240, 208);
			this.Controls.Add(this.monthCalendar1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCalendar";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "날짜 선택";
			this.ResumeLayout(false);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			ib_apply	=	true;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		public bool getApplyChecked()
		{
			return ib_apply;
		}

		public string getSelectedDateShortForm()
		{
			// MaxSelectionCount is 1, so SelectionStart is the single chosen day.
			return monthCalendar1.SelectionStart.ToString("yyyyMMdd");
		}
	}
}
