/*
 * Dialog that asks why a child is leaving and, after it closes, tells the caller whether the user
 * confirmed and what reason they gave. OK sets the confirmation flag and then closes. Cancel, or
 * any other way of closing, leaves the flag false. Both values stay readable after closing because
 * they come from fields of the form object.
 */
namespace zalveNix
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class FormChildOutText : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set to true only by the OK handler; it starts false and nothing resets it.
		/// </summary>
		private bool					ib_apply = false;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxReason;

		private System.ComponentModel.Container components = null;

		public FormChildOutText()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Uses the caller's title in place of the designer's default caption.
		/// </summary>
		public FormChildOutText(string as_title)
		{
			InitializeComponent();
			this.Text	=	as_title;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormChildOutText));
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.comboBoxReason = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(160, 96);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "확인";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(240, 96);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "취소";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// comboBoxReason
			// 
			this.comboBoxReason.Items.AddRange(new object[] {
                                                                "타 보육 시설로 옮김",
                                                                "다른 지역으로 이사",
                                                                "집안 사정으로 퇴소",
                                                                "기타"});
			this.comboBoxReason.Location = new System.Drawing.Point(16, 64);
			this.comboBoxReason.Name = "comboBoxReason";
			this.comboBoxReason.Size = new System.Drawing.Size(304, 20);
			this.comboBoxReason.TabIndex = 4;
			this.comboBoxReason.Text = "아동 퇴소 사유를 여기에 입력 또는 선택해주십시오";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(296, 32);
			this.label1.TabIndex = 3;
			this.label1.Text = "퇴소 일자는 오늘 일자로 설정됩니다. 아동 정보에서 퇴소 일자를 직접 정정하실 수 있습니다.";
			// 
			// FormChildOutText
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(338, 136);
			this.Controls.Add(this.comboBoxReason);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChildOutText";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "선택 아동 퇴소 처리";
			this.ResumeLayout(false);

		}
		#endregion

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
			// Returns whatever text the combo box holds: a chosen preset, free text the user
			// typed, or the initial prompt text if the user changed nothing.
			return comboBoxReason.Text;
		}

	}
}
