/*
 * Lets the user rename the six pay title columns and set the six-character jesudangChk flag string
 * in the zalveNixInformation row whose noteid equals FormZalveNixMain.is_password. On load,
 * loadData fills six text boxes from that row and builds the checked list from the same titles,
 * checking each item whose flag character is "1". Saving titles checks each box, runs six
 * one-column updates, then calls loadData again so the list shows the new names. Setting jesudang
 * turns the checked states back into a "1"/"0" string and writes only that column.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data;
using System.Data.OleDb;

namespace zalveNix
{
	/// <summary>
	/// FormPayTitleSetup에 대한 요약 설명입니다.
	/// </summary>
	public class FormPayTitleSetup : System.Windows.Forms.Form
	{
		/// <summary>
		/// One connection shared by every method; each opens it only if closed and closes it before
		/// returning.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Replaced by a new command for each statement and disposed after it runs.
		/// </summary>
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TextBox textBox6;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonSetPayTitle;
		private System.Windows.Forms.CheckedListBox checkedListBoxJesudang;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button buttonSetJesudang;
		private System.Windows.Forms.TextBox textBoxPayTitle1;
		private System.Windows.Forms.TextBox textBoxPayTitle2;
		private System.Windows.Forms.TextBox textBoxPayTitle3;
		private System.Windows.Forms.TextBox textBoxPayTitle4;
		private System.Windows.Forms.TextBox textBoxPayTitle5;
		private System.Windows.Forms.TextBox textBoxPayTitle6;
		private bool ib_passSave = false;
		private bool ib_cashNoteMonthSave = false;
		private bool ib_load = false;
		private int ii_oldBudgetBase = 0;
		/// <summary>
		/// One character per title, position i matching payTitle(i+1), where "1" means checked; it
		/// stays six zeros until loadData reads the stored column.
		/// </summary>
		private String is_jesudangList = "000000";
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormPayTitleSetup()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// Must be set before the Load event, since loadData opens this connection right away.
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPayTitleSetup));
			this.buttonSetPayTitle = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.textBoxPayTitle1 = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.textBoxPayTitle2 = new System.Windows.Forms.TextBox();
			this.textBoxPayTitle3 = new System.Windows.Forms.TextBox();
			this.textBoxPayTitle4 = new System.Windows.Forms.TextBox();
			this.textBoxPayTitle5 = new System.Windows.Forms.TextBox();
			this.textBoxPayTitle6 = new System.Windows.Forms.TextBox();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.checkedListBoxJesudang = new System.Windows.Forms.CheckedListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.buttonSetJesudang = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonSetPayTitle
			// 
			this.buttonSetPayTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSetPayTitle.Location = new System.Drawing.Point(580, 35);
			this.buttonSetPayTitle.Name = "buttonSetPayTitle";
			this.buttonSetPayTitle.Size = new System.Drawing.Size(95, 37);
			this.buttonSetPayTitle.TabIndex = 0;
			this.buttonSetPayTitle.Text = "저장";
			this.buttonSetPayTitle.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// textBoxPayTitle1
			// 
			this.textBoxPayTitle1.BackColor = System.Drawing.Color.Honeydew;
			this.textBoxPayTitle1.Location = new System.Drawing.Point(17, 146);
			this.textBoxPayTitle1.Name = "textBoxPayTitle1";
			this.textBoxPayTitle1.Size = new System.Drawing.Size(170, 21);
			this.textBoxPayTitle1.TabIndex = 5;
			this.textBoxPayTitle1.Text = "";
			this.textBoxPayTitle1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(11, 84);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(667, 264);
			this.pictureBox1.TabIndex = 17;
			this.pictureBox1.TabStop = false;
			// 
			// textBoxPayTitle2
			// 
			this.textBoxPayTitle2.BackColor = System.Drawing.Color.Honeydew;
			this.textBoxPayTitle2.Location = new System.Drawing.Point(17, 170);
			this.textBoxPayTitle2.Name = "textBoxPayTitle2";
			this.textBoxPayTitle2.Size = new System.Drawing.Size(170, 21);
			this.textBoxPayTitle2.TabIndex = 18;
			this.textBoxPayTitle2.Text = "";
			this.textBoxPayTitle2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxPayTitle3
			// 
			this.textBoxPayTitle3.BackColor = System.Drawing.Color.Honeydew;
			this.textBoxPayTitle3.Location = new System.Drawing.Point(17, 195);
			this.textBoxPayTitle3.Name = "textBoxPayTitle3";
			this.textBoxPayTitle3.Size = new System.Drawing.Size(170, 21);
			this.textBoxPayTitle3.TabIndex = 19;
			this.textBoxPayTitle3.Text = "";
			this.textBoxPayTitle3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxPayTitle4
			// 
			this.textBoxPayTitle4.BackColor = System.Drawing.Color.Honeydew;
			this.textBoxPayTitle4.Location = new System.Drawing.Point(17, 220);
			this.textBoxPayTitle4.Name = "textBoxPayTitle4";
			this.textBoxPayTitle4.Size = new System.Drawing.Size(170, 21);
			this.textBoxPayTitle4.TabIndex = 20;
			this.textBoxPayTitle4.Text = "";
			this.textBoxPayTitle4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxPayTitle5
			// 
			this.textBoxPayTitle5.BackColor = System.Drawing.Color.Honeydew;
			this.textBoxPayTitle5.Location = new System.Drawing.Point(17, 245);
			this.textBoxPayTitle5.Name = "textBoxPayTitle5";
			this.textBoxPayTitle5.Size = new System.Drawing.Size(170, 21);
			this.textBoxPayTitle5.TabIndex = 21;
			this.textBoxPayTitle5.Text = "";
			this.textBoxPayTitle5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBoxPayTitle6
			// 
			this.textBoxPayTitle6.BackColor = System.Drawing.Color.Honeydew;
			this.textBoxPayTitle6.Location = new System.Drawing.Point(17, 270);
			this.textBoxPayTitle6.Name = "textBoxPayTitle6";
			this.textBoxPayTitle6.Size = new System.Drawing.Size(170, 21);
			this.textBoxPayTitle6.TabIndex = 22;
			this.textBoxPayTitle6.Text = "";
			this.textBoxPayTitle6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textBox6
			// 
			this.textBox6.BackColor = System.Drawing.Color.Honeydew;
			this.textBox6.Location = new System.Drawing.Point(12, 50);
			this.textBox6.Name = "textBox6";
			this.textBox6.Size = new System.Drawing.Size(60, 21);
			this.textBox6.TabIndex = 23;
			this.textBox6.Text = "";
			this.textBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// checkedListBoxJesudang
			// 
			this.checkedListBoxJesudang.Location = new System.Drawing.Point(11, 84);
			this.checkedListBoxJesudang.Name = "checkedListBoxJesudang";
			this.checkedListBoxJesudang.Size = new System.Drawing.Size(253, 228);
			this.checkedListBoxJesudang.TabIndex = 24;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.textBoxPayTitle6);
			this.groupBox1.Controls.Add(this.textBoxPayTitle1);
			this.groupBox1.Controls.Add(this.textBoxPayTitle5);
			this.groupBox1.Controls.Add(this.textBoxPayTitle4);
			this.groupBox1.Controls.Add(this.textBoxPayTitle3);
			this.groupBox1.Controls.Add(this.textBoxPayTitle2);
			this.groupBox1.Controls.Add(this.pictureBox1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBox6);
			this.groupBox1.Controls.Add(this.buttonSetPayTitle);
			this.groupBox1.Location = new System.Drawing.Point(17, 22);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(688, 359);
			this.groupBox1.TabIndex = 25;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " 급여 대장 양식 관리";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(79, 54);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(453, 21);
			this.label2.TabIndex = 27;
			this.label2.Text = "을 마우스로 클릭하여 원하시는 이름으로 조정 후 [저장] 을 클릭해주십시오.";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(560, 21);
			this.label1.TabIndex = 26;
			this.label1.Text = "급여 대장의 [지급내역] 양식을 직접 설정하실 수 있습니다.";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkedListBoxJesudang);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.buttonSetJesudang);
			this.groupBox2.Location = new System.Drawing.Point(717, 22);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(278, 359);
			this.groupBox2.TabIndex = 26;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " 제수당 설정";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(11, 23);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(256, 46);
			this.label3.TabIndex = 28;
			this.label3.Text = "좌측의 [급여 대장 양식 관리] 에서 양식명을 조정하신 경우에는 제수당에 포함할 영역들을 하단에서 체크 후 [설정] 을 클릭해주십시오.";
			// 
			// buttonSetJesudang
			// 
			this.buttonSetJesudang.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonSetJesudang.Location = new System.Drawing.Point(11, 320);
			this.buttonSetJesudang.Name = "buttonSetJesudang";
			this.buttonSetJesudang.Size = new System.Drawing.Size(253, 28);
			this.buttonSetJesudang.TabIndex = 28;
			this.buttonSetJesudang.Text = "제수당 영역 설정";
			this.buttonSetJesudang.Click += new System.EventHandler(this.buttonSetJesudang_Click);
			// 
			// FormPayTitleSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ClientSize = new System.Drawing.Size(1008, 547);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormPayTitleSetup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "" + zalveNix.FormZalveNixMain.is_ezTitle + " 환경설정";
			this.TopMost = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormPayTitleSetup_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FormPayTitleSetup_Load(object sender, System.EventArgs e)
		{
			// 자료보기
			this.loadData();
		}

		/// <summary>
		/// Columns 0 to 5 are the titles and column 6 is the flag string; GetString throws on a
		/// DBNull in any of them. The list is cleared once before the loop, so each matching row
		/// adds six items while the text boxes keep the last row's values.
		/// </summary>
		private void loadData()
		{
			string stmt = "";

			if( this.oleDbConnection1.State == ConnectionState.Closed ) this.oleDbConnection1.Open();

			stmt = " select ";
			stmt += "	payTitle1, payTitle2, payTitle3, " +
					" payTitle4, payTitle5, payTitle6, " +
					" jesudangChk ";
			stmt += " from " ;
			stmt += "	zalveNixInformation " ;
			stmt += "where ";
			stmt += "	noteid = ?";

			// OleDb binds "?" placeholders by position, not by name, so parameters must be added
			// in placeholder order.
			this.oleDbCommand1 = new OleDbCommand(stmt, this.oleDbConnection1);
			// A null is_password is sent as an empty string.
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader oleDbDataReader1 = oleDbCommand1.ExecuteReader();

			this.checkedListBoxJesudang.Items.Clear();

			while( oleDbDataReader1.Read() )
			{
				this.textBoxPayTitle1.Text = oleDbDataReader1.GetString(0);
				this.textBoxPayTitle2.Text = oleDbDataReader1.GetString(1);
				this.textBoxPayTitle3.Text = oleDbDataReader1.GetString(2);
				this.textBoxPayTitle4.Text = oleDbDataReader1.GetString(3);
				this.textBoxPayTitle5.Text = oleDbDataReader1.GetString(4);
				this.textBoxPayTitle6.Text = oleDbDataReader1.GetString(5);
				this.is_jesudangList = oleDbDataReader1.GetString(6);

				// Example: a flag of "101000" checks the items for payTitle1 and payTitle3 only; a
				// flag shorter than six characters makes Substring throw.
				for( int i = 0; i < 6; i ++)
				{
					// The item text is read again from column i, so the list label matches the
					// title shown in the text box.
					if( this.is_jesudangList.Substring(i,1).ToString() == "1" )
						this.checkedListBoxJesudang.Items.Add(oleDbDataReader1.GetString(i), true );
					else
						this.checkedListBoxJesudang.Items.Add(oleDbDataReader1.GetString(i), false );
				}
			}
			oleDbDataReader1.Close();
			oleDbCommand1.Dispose();
			this.oleDbConnection1.Close();
		}

		/// <summary>
		/// Each title is validated with apostrophes and spaces removed, so a box holding only those
		/// counts as empty. The first empty box gets focus and nothing is written.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e) // 저장
		{
			string stmt = "";

			if( this.textBoxPayTitle1.Text.Replace("'", "").Replace(" ","") == "" )
			{
				MessageBox.Show("이름이 입력되지 않은 영역이 있습니다.\r\n\r\n비어있는 칸의 이름을 입력 후 다시 저장해주십시오.");
				this.textBoxPayTitle1.Focus();
				return;
			}
			if( this.textBoxPayTitle2.Text.Replace("'", "").Replace(" ","") == "" )
			{
				MessageBox.Show("이름이 입력되지 않은 영역이 있습니다.\r\n\r\n비어있는 칸의 이름을 입력 후 다시 저장해주십시오.");
				this.textBoxPayTitle2.Focus();
				return;
			}
			if( this.textBoxPayTitle3.Text.Replace("'", "").Replace(" ","") == "" )
			{
				MessageBox.Show("이름이 입력되지 않은 영역이 있습니다.\r\n\r\n비어있는 칸의 이름을 입력 후 다시 저장해주십시오.");
				this.textBoxPayTitle3.Focus();
				return;
			}
			if( this.textBoxPayTitle4.Text.Replace("'", "").Replace(" ","") == "" )
			{
				MessageBox.Show("이름이 입력되지 않은 영역이 있습니다.\r\n\r\n비어있는 칸의 이름을 입력 후 다시 저장해주십시오.");
				this.textBoxPayTitle4.Focus();
				return;
			}
			if( this.textBoxPayTitle5.Text.Replace("'", "").Replace(" ","") == "" )
			{
				MessageBox.Show("이름이 입력되지 않은 영역이 있습니다.\r\n\r\n비어있는 칸의 이름을 입력 후 다시 저장해주십시오.");
				this.textBoxPayTitle5.Focus();
				return;
			}
			if( this.textBoxPayTitle6.Text.Replace("'", "").Replace(" ","") == "" )
			{
				MessageBox.Show("이름이 입력되지 않은 영역이 있습니다.\r\n\r\n비어있는 칸의 이름을 입력 후 다시 저장해주십시오.");
				this.textBoxPayTitle6.Focus();
				return;
			}

			// The six updates run one after another on the same connection; if one throws, the
			// columns already updated stay written.
			if( this.oleDbConnection1.State == ConnectionState.Closed ) this.oleDbConnection1.Open();

			stmt = " update zalveNixInformation set payTitle1 = ?";
			stmt += "	where ";
			stmt += "	noteid = ?";

			this.oleDbCommand1 = new OleDbCommand(stmt, this.oleDbConnection1);
			// The stored value is the stripped text, so "기본 급" is saved as "기본급". The value
			// parameter comes before noteid to match the placeholder order.
			this.oleDbCommand1.Parameters.AddWithValue("@payTitle", this.textBoxPayTitle1.Text.Replace("'", "").Replace(" ",""));
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();


			stmt = " update zalveNixInformation set payTitle2 = ?";
			stmt += "	where ";
			stmt += "	noteid = ?";

			this.oleDbCommand1 = new OleDbCommand(stmt, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@payTitle", this.textBoxPayTitle2.Text.Replace("'", "").Replace(" ",""));
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();


			stmt = " update zalveNixInformation set payTitle3 = ?";
			stmt += "	where ";
			stmt += "	noteid = ?";

			this.oleDbCommand1 = new OleDbCommand(stmt, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@payTitle", this.textBoxPayTitle3.Text.Replace("'", "").Replace(" ",""));
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();


			stmt = " update zalveNixInformation set payTitle4 = ?";
			stmt += "	where ";
			stmt += "	noteid = ?";

			this.oleDbCommand1 = new OleDbCommand(stmt, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@payTitle", this.textBoxPayTitle4.Text.Replace("'", "").Replace(" ",""));
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();


			stmt = " update zalveNixInformation set payTitle5 = ?";
			stmt += "	where ";
			stmt += "	noteid = ?";

			this.oleDbCommand1 = new OleDbCommand(stmt, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@payTitle", this.textBoxPayTitle5.Text.Replace("'", "").Replace(" ",""));
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();


			stmt = " update zalveNixInformation set payTitle6 = ?";
			stmt += "	where ";
			stmt += "	noteid = ?";

			this.oleDbCommand1 = new OleDbCommand(stmt, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@payTitle", this.textBoxPayTitle6.Text.Replace("'", "").Replace(" ",""));
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			// The reload rebuilds the checked list from the saved titles and the stored flags, so
			// checks the user changed but did not apply with the jesudang button are reset.
			MessageBox.Show("저장하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			// 자료보기
			loadData();
		}

		/// <summary>
		/// Builds the flag from the list order. With the six items loadData adds, position k
		/// matches payTitle(k+1). Example: checking the first and fourth items gives "100100".
		/// </summary>
		private void buttonSetJesudang_Click(object sender, System.EventArgs e) // 제수당 구분 저장
		{
			string stmt = "";
			string as_tmp = "";

			for( int k = 0; k < this.checkedListBoxJesudang.Items.Count; k++ )
			{
				if( this.checkedListBoxJesudang.GetItemChecked(k) == true )
					as_tmp += "1";
				else
					as_tmp += "0";
			}

			// Refuses to save when no item is checked.
			if( as_tmp == "000000" )
			{
				MessageBox.Show("제수당 영역을 하나 이상 체크해야합니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if( this.oleDbConnection1.State == ConnectionState.Closed ) this.oleDbConnection1.Open();

			// The flag holds only the '1' and '0' characters built above and goes straight into
			// the statement text; only noteid is bound as a parameter.
			stmt = " update zalveNixInformation set jesudangChk = '" + as_tmp + "'";
			stmt += "	where ";
			stmt += "	noteid = ?";

			this.oleDbCommand1 = new OleDbCommand(stmt, this.oleDbConnection1);
			this.oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			this.oleDbCommand1.ExecuteNonQuery();
			this.oleDbCommand1.Dispose();

			this.oleDbConnection1.Close();

			// The titles are not reloaded here, and is_jesudangList keeps the value from the last
			// load.
			MessageBox.Show("설정하였습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

	}
}
