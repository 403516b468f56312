using System;
using System.Drawing;
using System.Windows.Forms;

namespace zalveNix
{
	/// <summary>
	/// 자료를 불러오는 동안 보이는 알림창. 통계 화면들이 Activated 에서 Show / Close 한다.
	/// 활성화를 가져가지 않는다 : 가져가면 닫힐 때 통계 화면이 다시 활성화되어 끝없이 다시 읽는다.
	/// </summary>
	public class FormLoading : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelLoading;

		public FormLoading()
		{
			InitializeComponent();
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		private void InitializeComponent()
		{
			this.labelLoading = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelLoading
			// 
			this.labelLoading.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelLoading.Name = "labelLoading";
			this.labelLoading.Text = "자료를 불러오고 있습니다. 잠시만 기다려 주십시오...";
			this.labelLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FormLoading
			// 
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(320, 60);
			this.Controls.Add(this.labelLoading);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.Name = "FormLoading";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
