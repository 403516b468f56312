/*
 * Modal dialog for a date range and an income/expense choice. The range starts as the whole
 * current year and both boxes start checked. OK sets the applied flag before closing, and the
 * getters read the controls afterwards.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// 증빙서 번호 재정렬의 기간(시작일, 종료일)과 수입/지출 선택을 받습니다. 폼이 닫힌 뒤 호출하는 쪽이
	/// checkApplied 를 보고 getDateFrom/getDateTo (yyyyMMdd), didCheckIncome/didCheckOutput 을 읽습니다.
	/// </summary>
	public class FormDateFromTo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays false on Cancel, on Esc (the CancelButton) or on the close box.
		/// </summary>
		private bool					ib_apply = false;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
		private System.Windows.Forms.DateTimePicker dateTimePickerTo;
		private System.Windows.Forms.CheckBox checkBoxIncome;
		private System.Windows.Forms.CheckBox checkBoxOutput;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		private System.ComponentModel.Container components = null;

		public FormDateFromTo()
		{
			InitializeComponent();
			dateTimePickerFrom.Value = new DateTime(DateTime.Now.Year, 1, 1);
			dateTimePickerTo.Value = new DateTime(DateTime.Now.Year, 12, 31);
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
			this.label1 = new System.Windows.Forms.Label();
			this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
			this.checkBoxIncome = new System.Windows.Forms.CheckBox();
			this.checkBoxOutput = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// dateTimePickerFrom
			// 
			this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerFrom.Location = new System.Drawing.Point(16, 16);
			this.dateTimePickerFrom.Name = "dateTimePickerFrom";
			this.dateTimePickerFrom.Size = new System.Drawing.Size(120, 21);
			this.dateTimePickerFrom.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(144, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 16);
			this.label1.Text = "~";
			// 
			// dateTimePickerTo
			// 
			this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerTo.Location = new System.Drawing.Point(168, 16);
			this.dateTimePickerTo.Name = "dateTimePickerTo";
			this.dateTimePickerTo.Size = new System.Drawing.Size(120, 21);
			this.dateTimePickerTo.TabIndex = 1;
			// 
			// checkBoxIncome
			// 
			this.checkBoxIncome.Checked = true;
			this.checkBoxIncome.Location = new System.Drawing.Point(16, 48);
			this.checkBoxIncome.Name = "checkBoxIncome";
			this.checkBoxIncome.Size = new System.Drawing.Size(64, 20);
			this.checkBoxIncome.TabIndex = 2;
			this.checkBoxIncome.Text = "수입";
			// 
			// checkBoxOutput
			// 
			this.checkBoxOutput.Checked = true;
			this.checkBoxOutput.Location = new System.Drawing.Point(88, 48);
			this.checkBoxOutput.Name = "checkBoxOutput";
			this.checkBoxOutput.Size = new System.Drawing.Size(64, 20);
			this.checkBoxOutput.TabIndex = 3;
			this.checkBoxOutput.Text = "지출";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(132, 80);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "확인";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(212, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "취소";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormDateFromTo
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(304, 116);
			this.Controls.Add(this.dateTimePickerFrom);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dateTimePickerTo);
			this.Controls.Add(this.checkBoxIncome);
			this.Controls.Add(this.checkBoxOutput);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDateFromTo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "증빙서 번호 재정렬 기간";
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

		// 폼이 닫히고도 해당 정보를 읽을 수 있도록
		public bool checkApplied()
		{
			return ib_apply;
		}

		public string getDateFrom()
		{
			// Only the date part is kept. The two pickers are not checked against each other, so a
			// start later than the end is returned as picked.
			return dateTimePickerFrom.Value.ToString("yyyyMMdd");
		}

		public string getDateTo()
		{
			return dateTimePickerTo.Value.ToString("yyyyMMdd");
		}

		public bool didCheckIncome()
		{
			return checkBoxIncome.Checked;
		}

		/// <summary>
		/// Both boxes may be unchecked, and then both getters return false.
		/// </summary>
		public bool didCheckOutput()
		{
			return checkBoxOutput.Checked;
		}
	}
}
