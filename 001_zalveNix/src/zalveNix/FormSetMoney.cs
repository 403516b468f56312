/*
 * Shows the four preset amounts stored for the current note in zalveNixInformation, lets them be
 * edited, and writes them back. The constructor points the connection at the shared connection
 * string and loads the values right away. Save parses all four boxes before it touches the
 * database. The flag that checkSaved reports after the form closes is set only once the update has
 * run.
 */
namespace zalveNix
{
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Edits the four preset amounts (zalveNixInformation.setMoney1-4) that the entry screens show on
	/// their amount buttons; checkSaved tells the caller to reload them.
	/// </summary>
	public class FormSetMoney : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays false on Cancel or on a rejected entry; only a finished update in buttonSave_Click
		/// sets it.
		/// </summary>
		private bool					ib_saved = false;
		private System.Windows.Forms.TextBox[] itb_money;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonCancel;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;

		private System.ComponentModel.Container components = null;

		public FormSetMoney()
		{
			InitializeComponent();
			oleDbConnection1.ConnectionString = FormZalveNixMain.is_cs;
			loadSetMoney();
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
			this.itb_money = new System.Windows.Forms.TextBox[4];
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.SuspendLayout();
			for (int i = 0; i < 4; i++) {
				this.itb_money[i] = new System.Windows.Forms.TextBox();
				this.itb_money[i].Location = new System.Drawing.Point(16, 16 + i * 28);
				this.itb_money[i].Name = "textBoxMoney" + (i + 1);
				this.itb_money[i].Size = new System.Drawing.Size(200, 21);
				this.itb_money[i].TabIndex = i;
				this.itb_money[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.Controls.Add(this.itb_money[i]);
			}
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(56, 132);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.TabIndex = 4;
			this.buttonSave.Text = "저장";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(136, 132);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "취소";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FormSetMoney
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(232, 168);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSetMoney";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "금액 버튼 설정";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Reads the row whose noteid matches the shared ID; with no row the boxes stay empty, and
		/// if several rows matched, the last one read would fill them.
		/// </summary>
		private void loadSetMoney()
		{
			if ( oleDbConnection1.State == ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			oleDbCommand1 = new OleDbCommand( " select setMoney1, setMoney2, setMoney3, setMoney4 from zalveNixInformation" + FormZalveNixMain.is_postfix + " where noteid = ? ", oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue( "@noteid", FormZalveNixMain.is_password);
			OleDbDataReader rdr = oleDbCommand1.ExecuteReader();
			while (rdr.Read()) {
				for (int i = 0; i < 4; i++) {
					itb_money[i].Text = rdr.GetInt32(i).ToString();
				}
			}
			rdr.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}

		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			int[] li_money = new int[4];
			for (int i = 0; i < 4; i++) {
				try {
					// Commas are stripped first, so "1,000" becomes 1000; empty text, letters or a
					// value beyond the int range throw, and the warning then focuses that box and
					// returns before any database write.
					li_money[i] = System.Convert.ToInt32(itb_money[i].Text.Replace(",", "").Trim());
				} catch (Exception) {
					MessageBox.Show("금액을 숫자로 입력해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					itb_money[i].Focus();
					return;
				}
			}

			if ( oleDbConnection1.State == ConnectionState.Closed) {
				oleDbConnection1.Open();
			}
			oleDbCommand1 = new OleDbCommand( " update zalveNixInformation" + FormZalveNixMain.is_postfix + " set setMoney1 = ?, setMoney2 = ?, setMoney3 = ?, setMoney4 = ? where noteid = ? ", oleDbConnection1);
			// OleDb binds ? placeholders by position, so the four amounts must be added in column
			// order and the noteid last; the parameter names play no part in matching.
			for (int i = 0; i < 4; i++) {
				oleDbCommand1.Parameters.AddWithValue( "@setMoney" + (i + 1), li_money[i]);
			}
			oleDbCommand1.Parameters.AddWithValue( "@noteid", FormZalveNixMain.is_password);
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			ib_saved = true;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		public bool checkSaved()
		{
			return ib_saved;
		}
	}
}
