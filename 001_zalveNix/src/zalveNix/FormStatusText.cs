/*
 * Collects a one-line reason under a title the caller supplies, and keeps both the OK choice and
 * the text readable after the form has closed.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Asks for a reason (삭제 사유, 정정 사유, ...), with the question as its title; the caller checks
	/// checkApplied and reads getReason once the form has closed.
	/// </summary>
	public class FormStatusText : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set only by OK, or by Enter, which AcceptButton maps to OK; Cancel, Esc or closing the
		/// window leaves it false.
		/// </summary>
		private bool					ib_apply = false;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textBoxReason;

		private System.ComponentModel.Container components = null;

		public FormStatusText(string as_title)
		{
			InitializeComponent();
			this.Text	=	as_title;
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
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textBoxReason = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBoxReason
			// 
			this.textBoxReason.Location = new System.Drawing.Point(16, 16);
			this.textBoxReason.Name = "textBoxReason";
			this.textBoxReason.Size = new System.Drawing.Size(304, 21);
			this.textBoxReason.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(160, 52);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "확인";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(240, 52);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "취소";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormStatusText
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(338, 88);
			this.Controls.Add(this.textBoxReason);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormStatusText";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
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

		public string getReason()
		{
			// Leading and trailing spaces are dropped, so "  abc " returns "abc" and a blank entry
			// returns an empty string.
			return textBoxReason.Text.Trim();
		}
	}
}
