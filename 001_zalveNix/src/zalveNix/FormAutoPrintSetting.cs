/*
 * Shows a modal batch-print settings dialog for the caller. The caller creates it with a data-type
 * string, shows it, then after it closes reads checkPrint to learn whether OK was clicked. The
 * other getters report the state of one check box each. The stamp, latest-first and single-line
 * options start checked and the rest unchecked. The check boxes and ib_print are the only state
 * the getters read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace zalveNix
{
	public class FormAutoPrintSetting : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox checkBoxStamp;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCalcel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxPreview;
        private System.Windows.Forms.CheckBox checkBoxOrderDesc;
		private System.Windows.Forms.CheckBox checkBoxGroup;
		private System.Windows.Forms.CheckBox checkBoxEnterToSpace;

		/// <summary>
		/// Starts false and only the OK button sets it, so any other way of closing the
		/// dialog, including the title-bar close box, reads as not printing.
		/// </summary>
		bool ib_print=false;
		private System.ComponentModel.Container components = null;

		public FormAutoPrintSetting(string as_dataType)
		{
			InitializeComponent();

			// Disabling leaves checkBox2 at its designed unchecked state, so for type "1" the user
			// cannot turn it on and checkPum returns false unless other code sets it.
			if (as_dataType == "1")
			{
				this.checkBox2.Enabled = false;
			}
		}

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
				// The designer never assigns components, so it stays null and this branch is
				// skipped.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAutoPrintSetting));
            this.checkBoxStamp = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCalcel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxEnterToSpace = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderDesc = new System.Windows.Forms.CheckBox();
            this.checkBoxPreview = new System.Windows.Forms.CheckBox();
            this.checkBoxGroup = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxStamp
            // 
            this.checkBoxStamp.Checked = true;
            this.checkBoxStamp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxStamp.Location = new System.Drawing.Point(18, 29);
            this.checkBoxStamp.Name = "checkBoxStamp";
            this.checkBoxStamp.Size = new System.Drawing.Size(144, 24);
            this.checkBoxStamp.TabIndex = 0;
            this.checkBoxStamp.Text = "도장 출력";
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(17, 54);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(165, 24);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "품의서 출력 (지출결의서)";
            // 
            // buttonOK
            // 
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.Location = new System.Drawing.Point(93, 310);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "출   력";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCalcel
            // 
            this.buttonCalcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCalcel.Location = new System.Drawing.Point(171, 310);
            this.buttonCalcel.Name = "buttonCalcel";
            this.buttonCalcel.TabIndex = 3;
            this.buttonCalcel.Text = "취   소";
            this.buttonCalcel.Click += new System.EventHandler(this.buttonCalcel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxEnterToSpace);
            this.groupBox1.Controls.Add(this.checkBoxOrderDesc);
            this.groupBox1.Controls.Add(this.checkBoxPreview);
            this.groupBox1.Controls.Add(this.checkBoxStamp);
            this.groupBox1.Controls.Add(this.checkBox2);
            this.groupBox1.Controls.Add(this.checkBoxGroup);
            this.groupBox1.Location = new System.Drawing.Point(16, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 216);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " 결의서 출력 설정";
            // 
            // checkBoxEnterToSpace
            // 
            this.checkBoxEnterToSpace.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBoxEnterToSpace.Checked = true;
            this.checkBoxEnterToSpace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEnterToSpace.Location = new System.Drawing.Point(16, 164);
            this.checkBoxEnterToSpace.Name = "checkBoxEnterToSpace";
            this.checkBoxEnterToSpace.Size = new System.Drawing.Size(194, 34);
            this.checkBoxEnterToSpace.TabIndex = 5;
            this.checkBoxEnterToSpace.Text = "여러줄의 현금출납부 자료를 결의서에서 한 줄로 출력";
            // 
            // checkBoxOrderDesc
            // 
            this.checkBoxOrderDesc.Checked = true;
            this.checkBoxOrderDesc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOrderDesc.Location = new System.Drawing.Point(16, 107);
            this.checkBoxOrderDesc.Name = "checkBoxOrderDesc";
            this.checkBoxOrderDesc.Size = new System.Drawing.Size(165, 24);
            this.checkBoxOrderDesc.TabIndex = 3;
            this.checkBoxOrderDesc.Text = "최근 날짜를 먼저 출력";
            this.checkBoxOrderDesc.CheckedChanged += new System.EventHandler(this.checkBoxOrderDesc_CheckedChanged);
            // 
            // checkBoxPreview
            // 
            this.checkBoxPreview.Location = new System.Drawing.Point(17, 80);
            this.checkBoxPreview.Name = "checkBoxPreview";
            this.checkBoxPreview.Size = new System.Drawing.Size(165, 24);
            this.checkBoxPreview.TabIndex = 2;
            this.checkBoxPreview.Text = "출력전 미리보기 확인";
            // 
            // checkBoxGroup
            // 
            this.checkBoxGroup.Location = new System.Drawing.Point(16, 136);
            this.checkBoxGroup.Name = "checkBoxGroup";
            this.checkBoxGroup.Size = new System.Drawing.Size(205, 24);
            this.checkBoxGroup.TabIndex = 4;
            this.checkBoxGroup.Text = "같은 날짜/계정의 결의서를 그룹";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 256);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 32);
            this.label1.TabIndex = 5;
            this.label1.Text ="도장은 [" + FormZalveNixMain.is_ezTitle + "] -> [환경설정] 메뉴에서 등록 가능합니다";
            // 
            // FormAutoPrintSetting
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(264, 351);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCalcel);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAutoPrintSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "결의서 일괄 출력 설정";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void buttonCalcel_Click(object sender, System.EventArgs e)
		{
			// Setting the flag again, rather than leaving it, clears an earlier OK if the same
			// instance is shown a second time.
			this.ib_print = false;
			this.Close();
		}

		/// <summary>
		/// Sets ib_print true. The caller reads the choices from the check boxes after the dialog
		/// closes.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			this.ib_print = true;
			this.Close();
		}

        /// <summary>
        /// Gives the same result as returning checkBoxOrderDesc.Checked directly.
        /// </summary>
        public bool isPrintOrderDesc()
        {
            if (checkBoxOrderDesc.Checked) return true;

            return false;
        }

        public bool isEnterToSpace()
        {
            return checkBoxEnterToSpace.Checked;
        }

		 public bool isGroup()
		 {
			 return checkBoxGroup.Checked;
		 }

		 /// <summary>
		 /// True only after OK was clicked.
		 /// </summary>
		 public bool checkPrint()
		 {
			 return ib_print;
		 }

		 public bool checkPum()
		 {
			 return this.checkBox2.Checked;
		 }

		 public bool showPreview()
		 {
			 return this.checkBoxPreview.Checked;
		 }

		 public bool checkStamp()
		 {
			 return this.checkBoxStamp.Checked;
		 }

        private void checkBoxOrderDesc_CheckedChanged(object sender, System.EventArgs e)
        {
            
        }
	}
}
