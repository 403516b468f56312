/*
 * Imports an Excel 97-2003 workbook of children into the application database over two OLE DB
 * connections. One connection reads the chosen .xls file through the Jet provider, and the other
 * reaches the database named by FormZalveNixMain.is_cs. The button handler reads the first
 * worksheet twice. The first pass adds missing rows to classTable plus is_postfix from the class
 * names in column 12, and the second inserts or updates one child row per sheet row, linking it to
 * a class code looked up by name. Every query filters on noteid set to
 * FormZalveNixMain.is_password.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DataWindow;

namespace zalveNix
{
	/// <summary>
	/// FormChildDataFromBH_Excel에 대한 요약 설명입니다.
	/// </summary>
	public class FormChildDataFromBH_Excel : System.Windows.Forms.Form
	{
		/// <summary>
		/// Connection to the workbook; its connection string is built on each click from the chosen
		/// file name.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection1;
		private System.Data.OleDb.OleDbCommand oleDbCommand1;
		private System.Windows.Forms.Button buttonReadExcel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		/// <summary>
		/// Connection to the application database; its connection string is set in the constructor,
		/// so the form must be constructed before any import opens it.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleDbConnection2;
		private System.Data.OleDb.OleDbCommand oleDbCommand2;

		/// <summary>
		/// Stays false until buttonReadExcel_Click runs through to its end; read by callers through
		/// checkApplied.
		/// </summary>
		private bool		ib_check	= false;

		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormChildDataFromBH_Excel()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			string ls_exedir = Application.StartupPath;

			oleDbConnection2.ConnectionString	= FormZalveNixMain.is_cs;
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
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
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
		/// </summary>
		private void InitializeComponent()
		{
			this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
			this.buttonReadExcel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.oleDbConnection2 = new System.Data.OleDb.OleDbConnection();
			this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonReadExcel
			// 
			this.buttonReadExcel.Location = new System.Drawing.Point(162, 170);
			this.buttonReadExcel.Name = "buttonReadExcel";
			this.buttonReadExcel.Size = new System.Drawing.Size(274, 26);
			this.buttonReadExcel.TabIndex = 1;
			this.buttonReadExcel.Text = "엑셀 (97-2003 규격) 에서 불러와서 저장하기";
			this.buttonReadExcel.Click += new System.EventHandler(this.buttonReadExcel_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(370, 48);
			this.label1.TabIndex = 2;
			this.label1.Text = "반을 미리 등록해두면 이중 등록이 될 수 있으니 반 정보도 아동 정보도 완전히 비어있는 상태에서 불러오기만 하시면 모두 자동으로 등록됩니다.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Location = new System.Drawing.Point(14, 14);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(422, 142);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "보육 통합 홈페이지 아동 불러오기";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(392, 32);
			this.label3.TabIndex = 3;
			this.label3.Text = "보육 통합 홈페이지에서 아동 정보 엑셀을 받아서 불러오시면 반까지 모두 자동으로 생성됩니다.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label4
			// 
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label4.Location = new System.Drawing.Point(8, 22);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(404, 112);
			this.label4.TabIndex = 4;
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "엑셀 파일|*.xls";
			// 
			// FormChildDataFromBH_Excel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(452, 208);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonReadExcel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChildDataFromBH_Excel";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "보육 통합 홈페이지의 엑셀에서 불러와서 자료 생성";
			this.Load += new System.EventHandler(this.FormChildDataFromBH_Excel_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns true only after an import has reached the end of buttonReadExcel_Click; a blank
		/// file name or a failed connection open leaves it false.
		/// </summary>
		public bool checkApplied()
		{
			return	ib_check;
		}

		/// <summary>
		/// The order matters: both connections are opened, then classes are created in a first pass
		/// so that the second pass can find their codes when it writes each child.
		/// </summary>
		private void buttonReadExcel_Click(object sender, System.EventArgs e)
		{
			string ls_fn;
			string ls_tablename;
			int li_iplace;
			string ls_msg;
			bool lb_check	= false;

			// The dialog result is not inspected; only a blank FileName stops the import.
			this.openFileDialog1.ShowDialog();
			ls_fn	= this.openFileDialog1.FileName;
			string sql			= "";

			if( ls_fn.Trim() == "" )
			{
				return;
			}
			
			// HDR=YES treats the first sheet row as headers, so the numeric reader indexes used
			// below (2, 3, 4, 9, 12, 16, 17, 18, 23) are column positions in the data rows after
			// it.
			this.oleDbConnection1.ConnectionString	= @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ls_fn + @";Extended Properties=""Excel 8.0;HDR=YES""";

			try
			{
				this.oleDbConnection1.Open();
			}
			catch( Exception e2 )
			{
				MessageBox.Show( e2.Message );
				return;
			}

			try
			{
				this.oleDbConnection2.Open();
			}
			catch( Exception e2 )
			{
				MessageBox.Show( e2.Message );
				return;
			}

			/// 엑셀 파일에서 읽고 데이터베이스에 삽입하는 부분
			DataTable cTable1	= this.oleDbConnection1.GetOleDbSchemaTable( System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" } );
			ls_tablename		= cTable1.Rows[0]["Table_Name"].ToString();
			sql					= " select " ;
			sql					+= "		* " ;
			// Brackets let a sheet name with spaces or symbols be used as a table name.
			sql					+= " from [" + ls_tablename + "] ";

			this.oleDbCommand1	= new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection1 );
			System.Data.OleDb.OleDbDataReader	reader1	= this.oleDbCommand1.ExecuteReader();
			string				ls_classCode			= "0";
			int					li_cnt					=0;
			string				ls_className			= "";

			try
			{
				while( reader1.Read() )
				{
					sql					= " select " ;
					sql					+= "		count(*) " ;
					sql					+= "	from " ;
					sql					+= "		classTable" + FormZalveNixMain.is_postfix + " ";
					sql					+= "	where " ;
					sql					+= "		className = ? ";
					sql					+= "		and noteid = ? ";
					this.oleDbCommand2	= new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection2 );
					this.oleDbCommand2.Parameters.Add( "className", reader1[12].ToString() );
					this.oleDbCommand2.Parameters.Add( "noteid", FormZalveNixMain.is_password );
					// A count of "0" means no class with exactly the column-12 text exists yet for
					// this noteid.
					ls_classCode		= this.oleDbCommand2.ExecuteScalar().ToString();
					this.oleDbCommand2.Dispose();

					// 반이 중복되지 않을 경우
					if( ls_classCode == "0" || ls_classCode == "" )
					{
						ls_className	= "";
						// For a name containing "혼합반(", ls_className becomes the text before it
						// with quotes removed and "반" appended if missing, so "햇살혼합반(1,2세)" gives
						// "햇살반". Without that marker ls_className stays "", and the second count
						// looks up an empty name.
						li_iplace	= reader1[12].ToString().IndexOf( "혼합반(" );

						if( li_iplace > -1 )
						{
							ls_className	= reader1[12].ToString().Substring( 0, li_iplace ).Replace( "'", "" );
							if( ls_className.EndsWith( "반" ) == false )
							{
								ls_className += "반";
							}
						}

						sql					= " select " ;
						sql					+= "		count(*) " ;
						sql					+= "	from " ;
						sql					+= "		classTable" + FormZalveNixMain.is_postfix + " ";
						sql					+= "	where " ;
						sql					+= "		className = ? ";
						sql					+= "		and noteid = ? ";
						this.oleDbCommand2	= new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection2 );
						this.oleDbCommand2.Parameters.Add( "className", ls_className );
						this.oleDbCommand2.Parameters.Add( "noteid", FormZalveNixMain.is_password );
						// Only when this second count is also zero is a new class created; the row
						// inserted still uses the full column-12 text, not ls_className.
						ls_classCode		= this.oleDbCommand2.ExecuteScalar().ToString();
						this.oleDbCommand2.Dispose();

						// 반이 중복되지 않을 경우
						if( ls_classCode == "0" || ls_classCode == "" )
						{
							sql					= " select " ;
							sql					+= "		max(classCode) " ;
							sql					+= "	from " ;
							sql					+= "		classTable" + FormZalveNixMain.is_postfix + " ";
							sql					+= "	where " ;
							sql					+= "		noteid = ? ";
							this.oleDbCommand2	= new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection2 );
							this.oleDbCommand2.Parameters.Add( "noteid", FormZalveNixMain.is_password );
							// On a table with no rows for this noteid, max returns DBNull, whose
							// text is "" and becomes "0".
							ls_classCode		= this.oleDbCommand2.ExecuteScalar().ToString();
							this.oleDbCommand2.Dispose();

							if( ls_classCode.Trim() == "" )
							{
								ls_classCode	= "0";
							}

							// The new code is the maximum plus one, padded to two digits: a
							// maximum of "07" gives "08", and "12" gives "13". Non-numeric text
							// here makes Convert.ToInt32 throw into the catch below, ending the
							// first pass.
							li_cnt				= Convert.ToInt32( ls_classCode ) + 1;
							if( li_cnt < 10 )
							{
								ls_classCode	= "0" + li_cnt.ToString();
							}
							else
							{
								ls_classCode	= li_cnt.ToString();
							}
			
							// Only names containing "반" become classes; children in other classes
							// later get a code only if the LIKE lookup finds one, otherwise " ".
							if( reader1[12].ToString().IndexOf( "반" ) >= 0 )
							{
								sql					= " insert into classTable" + FormZalveNixMain.is_postfix + " ";
								sql					+= "		(classCode, className,noteid) ";
								sql					+= "	values ";
								sql					+= "		(?, ?,?) ";
								this.oleDbCommand2	= new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection2 );
								this.oleDbCommand2.Parameters.Add( "classCode", ls_classCode );
								this.oleDbCommand2.Parameters.Add( "className", reader1[12].ToString() );
								this.oleDbCommand2.Parameters.Add( "noteid", FormZalveNixMain.is_password );
								this.oleDbCommand2.ExecuteNonQuery();
								this.oleDbCommand2.Dispose();
							}
						}
					}
				}
			}
			catch( Exception e2 )
			{
				// Any error in the first pass shows its message and stops that pass, but the child
				// pass below still runs.
				ls_msg	= e2.Message;
				MessageBox.Show( ls_msg );
			}
			// The first pass consumed the reader, so the sheet is queried again from its first
			// data row.
			reader1.Close();
			this.oleDbCommand1.Dispose();

			sql					= " select " ;
			sql					+= "		* " ;
			sql					+= " from [" + ls_tablename + "] ";

			this.oleDbCommand1	= new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection1 );
			reader1				= this.oleDbCommand1.ExecuteReader();

			string				ls_childNo			= "";
			string				ls_jumin			= "";
			string				ls_classNo			= " ";
			string				ls_chcaregb			= "";
			string				ls_chJuminBirth		= "";
			string				ls_chindate			= "";

			while( reader1.Read() )
			{
				ls_childNo			= "";
				// Column 2 has dashes removed and is cut to 13 characters, so "123456-7890123"
				// becomes "1234567890123". Values shorter than six characters are skipped because
				// the birth date needs six digits.
				ls_jumin			= reader1[2].ToString().Trim().Replace( "-", "" );
				ls_classNo			= " ";
				ls_chcaregb			= "";
				ls_chJuminBirth		= "";
				ls_chindate			= "";

				if( ls_jumin.Length > 13 )
				{
					ls_jumin	= ls_jumin.Substring( 0, 13 );
				}
				if( ls_jumin.Length < 6 )
				{
					continue;
				}

				// Matches an existing child only when the name in column 4, ls_jumin and noteid
				// agree and chstatus is '1'.
				sql					= " select " ;
				sql					+= "		childNo " ;
				sql					+= " from " ;
				sql					+= "		childTable" + FormZalveNixMain.is_postfix + " ";
				sql					+= " where " ;
				sql					+= "		chname = ? " ;
				sql					+= "		and chjumin = ?";
				sql					+= "		and chstatus = '1' ";
				sql					+= "		and noteid = ? ";

				this.oleDbCommand2	= new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection2 );
				this.oleDbCommand2.Parameters.Add( "chname", reader1[4].ToString() );
				this.oleDbCommand2.Parameters.Add( "chjumin", ls_jumin );
				this.oleDbCommand2.Parameters.Add( "noteid", FormZalveNixMain.is_password );

				ls_childNo			= "";
				try
				{
					// ExecuteScalar yields null when nothing matches, so ToString throws and the
					// catch leaves ls_childNo empty, which sends the row to the insert branch.
					ls_childNo		= this.oleDbCommand2.ExecuteScalar().ToString();
				}
				catch( Exception )
				{
					ls_childNo	= "";
				}
				this.oleDbCommand2.Dispose();

				ls_classNo			= " ";
				// The class code is taken from the first row whose name contains the column-12
				// text. A blank column gives " " and sets lb_check for the closing warning, while
				// a failed lookup also gives " " without setting it.
				if( reader1[12].ToString().Trim().Length > 0 )
				{
					sql						= " select " ;
					sql						+= "		classCode " ;
					sql						+= "	from " ;
					sql						+= "		classTable" + FormZalveNixMain.is_postfix + " ";
					sql						+= "	where " ;
					sql						+= "		className like ? " ;
					sql						+= "		and noteid = ?";
					this.oleDbCommand2		= new System.Data.OleDb.OleDbCommand( sql, this.oleDbConnection2 );
					this.oleDbCommand2.Parameters.Add( "className", "%" + reader1[12].ToString().Trim() + "%" );
					this.oleDbCommand2.Parameters.Add( "noteid", FormZalveNixMain.is_password );
					try
					{
						ls_classNo			= this.oleDbCommand2.ExecuteScalar().ToString().Trim();
					}
					catch( Exception )
					{
						ls_classNo			= " ";
					}
					this.oleDbCommand2.Dispose();
				}
				else
				{
					lb_check	= true;
				}
 
				// 아동이 없으면 신규 입력
				if( ls_childNo == "" )
				{
					sql						= " insert into childTable" + FormZalveNixMain.is_postfix + " ";
					// OLE DB binds "?" placeholders by position, so the Parameters.Add calls below
					// must follow this column order exactly; the names passed to Add are not used
					// for matching.
					sql						+= "		(chname, chcaregb, chjumin, chbirth, chthree, noteid, chsidate, classNo, chtel, chvisible, chindate, chaddr, zipcode, choutdate, chstatus, chpmail, chptel, chpjob) ";
					sql						+= " values ";
					sql						+= "		(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?) ";
	
					this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand(sql,this.oleDbConnection2);
					this.oleDbCommand2.Parameters.Add("chname", reader1[4].ToString() );

					// Column 9 text is mapped to a four-digit code by checkChCareGb.
					ls_chcaregb		= checkChCareGb( reader1[9].ToString().Trim() );
					this.oleDbCommand2.Parameters.Add("chcaregb", ls_chcaregb);

					this.oleDbCommand2.Parameters.Add("chjumin", ls_jumin);

					// The birth date is "20" plus the first six digits, so "150304…" gives
					// "20150304". Rows with a value shorter than six characters are skipped
					// earlier in the loop.
					ls_chJuminBirth	= "20" + ls_jumin.Substring( 0, 6 );
					this.oleDbCommand2.Parameters.Add("chbirth", ls_chJuminBirth );

					// Fields the sheet does not supply are stored as a single space.
					this.oleDbCommand2.Parameters.Add("chthree", " ");
					this.oleDbCommand2.Parameters.Add("noteid", FormZalveNixMain.is_password);
					this.oleDbCommand2.Parameters.Add("chsidate", " ");
					this.oleDbCommand2.Parameters.Add("classNo", ls_classNo );

					this.oleDbCommand2.Parameters.Add("chtel", " " );
					this.oleDbCommand2.Parameters.Add("chvisible", "Y");

					// Column 16 is stripped of '.', '-', '/' and spaces, then cut to eight
					// characters: "2015.03.04" gives "20150304", and "2015-03-04 00:00:00" gives
					// "2015030400:00:00", cut to "20150304".
					ls_chindate	= reader1[16].ToString().Replace( ".", "" ).Replace( "-", "" ).Replace( "/", "" ).Replace( " ", "" );

					if( ls_chindate.Length > 8 )
					{
						ls_chindate	= ls_chindate.Substring( 0, 8 );
					}
					this.oleDbCommand2.Parameters.Add("chindate", ls_chindate );

					this.oleDbCommand2.Parameters.Add("chaddr", reader1[3].ToString() );
					this.oleDbCommand2.Parameters.Add("zipcode", " " );
					// "현원" in column 18 means currently enrolled: status "1" with a blank out
					// date. Any other value means status "2" with column 17 as the out date, clipped
					// to eight digits like the in date.
					if( reader1[18].ToString() == "현원" )
					{
						this.oleDbCommand2.Parameters.Add("choutdate", " ");
						this.oleDbCommand2.Parameters.Add("chstatus", "1");
					}
					else
					{
						string ls_choutdate = reader1[17].ToString().Replace( ".", "" ).Replace( "-", "" ).Replace( "/", "" ).Replace( " ", "" );
						this.oleDbCommand2.Parameters.Add("choutdate", ls_choutdate.Length > 8 ? ls_choutdate.Substring( 0, 8 ) : ls_choutdate );
						this.oleDbCommand2.Parameters.Add("chstatus", "2");
					}
					
					this.oleDbCommand2.Parameters.Add("chpmail", " ");
					// Column 23 is stored with '-' and '.' removed.
					this.oleDbCommand2.Parameters.Add("chptel", reader1[23].ToString().Replace( "-", "" ).Replace( ".", "" ));
					this.oleDbCommand2.Parameters.Add("chpjob", " " );

					try
					{
						// A failed insert shows its message and the loop continues with the next
						// sheet row.
						this.oleDbCommand2.ExecuteNonQuery();
					}
					catch( Exception e2 )
					{
						MessageBox.Show( e2.Message );
					}
					this.oleDbCommand2.Dispose();
				}
				else
				{
					// Overwrites nine fields of the matched child and leaves classNo and noteid as
					// they were; a row written with chstatus "2" no longer matches the
					// active-child lookup on a later import.
					sql						= " update ";
					sql						+= "		childTable" + FormZalveNixMain.is_postfix + " ";
					sql						+= " set ";
					sql						+= "		chname = ?, ";
					sql						+= "		chjumin = ?, ";
					sql						+= "		chBirth = ?, ";
					sql						+= "		chindate = ?, ";
					sql						+= "		chaddr = ?, ";
					sql						+= "		choutdate = ?, ";
					sql						+= "		chstatus = ?, ";
					sql						+= "		chptel = ?, ";
					sql						+= "		chcaregb = ?  ";
					sql						+= " where ";
					sql						+= "		childNo = ? ";

					// Parameters are added in the order of the SET list, with childNo last for the
					// WHERE clause.
					this.oleDbCommand2 = new System.Data.OleDb.OleDbCommand(sql, this.oleDbConnection2);
					this.oleDbCommand2.Parameters.Add("chname", reader1[4].ToString() );
					this.oleDbCommand2.Parameters.Add("chjumin", ls_jumin );
					ls_chJuminBirth			= "20" + ls_jumin.Substring( 0, 6 );
					this.oleDbCommand2.Parameters.Add("chbirth", ls_chJuminBirth );

					ls_chindate	= reader1[16].ToString().Replace( ".", "" ).Replace( "-", "" ).Replace( "/", "" ).Replace( " ", "" );
					if( ls_chindate.Length > 8 )
					{
						ls_chindate	= ls_chindate.Substring( 0, 8 );
					}
					this.oleDbCommand2.Parameters.Add( "chindate", ls_chindate );
					this.oleDbCommand2.Parameters.Add("chaddr", reader1[3].ToString() );
					if( reader1[18].ToString() == "현원" )
					{
						this.oleDbCommand2.Parameters.Add("choutdate", " ");
						this.oleDbCommand2.Parameters.Add("chstatus", "1");
					}
					else
					{
						string ls_choutdate = reader1[17].ToString().Replace( ".", "" ).Replace( "-", "" ).Replace( "/", "" ).Replace( " ", "" );
						this.oleDbCommand2.Parameters.Add("choutdate", ls_choutdate.Length > 8 ? ls_choutdate.Substring( 0, 8 ) : ls_choutdate );
						this.oleDbCommand2.Parameters.Add("chstatus", "2");
					}
					this.oleDbCommand2.Parameters.Add("chptel", reader1[23].ToString().Replace( "-", "" ).Replace( ".", "" ));
					ls_chcaregb		= checkChCareGb( reader1[9].ToString().Trim() );
					this.oleDbCommand2.Parameters.Add("chcaregb", ls_chcaregb );
					this.oleDbCommand2.Parameters.Add("childNo", ls_childNo );

					try
					{
						this.oleDbCommand2.ExecuteNonQuery();
					}
					catch( Exception e2 )
					{
						MessageBox.Show( e2.Message );
					}
					this.oleDbCommand2.Dispose();
				}
			}
			
			// Both connections are closed before the owner reloads, and ib_check is set only here,
			// after both passes.
			this.oleDbConnection1.Close();
			this.oleDbConnection2.Close();
			this.ib_check				= true;

			((FormChild)(this.Owner)).reload();
			MessageBox.Show( "반과 아동 정보가 모두 생성되었습니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );

			// lb_check is true when at least one imported row had a blank class column.
			if( lb_check )
			{
				MessageBox.Show( "아동중에 [반] 정보가 엑셀에 없는 아동들이 확인되었습니다.\r\n\r\n반이 편성되지 않은 아동은 보육료 대장에서도 나타나지 않기 때문에 [아동 정보] 에서 꼭 반을 편성해주셔야합니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				MessageBox.Show( "아동중에 [반] 정보가 엑셀에 없는 아동들이 확인되었습니다.\r\n\r\n반이 편성되지 않은 아동은 보육료 대장에서도 나타나지 않기 때문에 [아동 정보] 에서 꼭 반을 편성해주셔야합니다.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}

			this.Close();
		}

		/// <summary>
		/// 보육통합포털 엑셀 파일에 있는 코드표를 가공한다.
		/// </summary>
		/// <param name="as_data"></param>
		/// <returns></returns>
		private string checkChCareGb( string as_data )
		{
			// Compares the whole trimmed text exactly; any text not listed, including an empty
			// string, returns "0101", the same code as "일반아동".
			if( as_data == "일반아동" )
			{
				return "0101";
			}
			else if( as_data == "영유아(100%)법정" )
			{
				return "0201";
			}
			else if( as_data == "영유아(100%)" )
			{
				return "0202";
			}
			else if( as_data == "영유아(60%)" )
			{
				return "0203";
			}
			else if( as_data == "영유아(30%)" )
			{
				return "0204";
			}
			else if( as_data == "두자녀(60%)" )
			{
				return "0301";
			}
			else if( as_data == "두자녀(30%)" )
			{
				return "0302";
			}
			else if( as_data == "두자녀(직장보육)" )
			{
				return "0303";
			}
			else if( as_data == "영유아(만5세아법정)" )
			{
				return "0401";
			}
			else if( as_data == "영유아(만5세아)" )
			{
				return "0402";
			}
			else if( as_data == "영유아(방과후법정)" )
			{
				return "0403";
			}
			else if( as_data == "영유아(방과후)" )
			{
				return "0404";
			}
			else if( as_data == "장애아동" )
			{
				return "0501";
			}

			return "0101";
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Lists the codes checkChCareGb produces and states that values that do not match the
			// table are stored as 0101.
			MessageBox.Show( "아래 코드표로 저장된 경우 보육료 기준으로 들어갑니다.\r\n코드표가 정확하지 않을경우 일반아동(0101) 로 저장됩니다.\r\n\r\n[코드표]\r\n\r\n0101 : 일반 아동\r\n0201 또는 201 : 영유아 100%(법정)\r\n0202 또는 202 : 영유아 100%\r\n0203 또는 203 : 영유아 60%\r\n0204 또는 204 : 영유아 30%\r\n0301 또는 301 : 두자녀 60%\r\n0302 또는 302 : 두자녀 30%\r\n0303 또는 303 : 두자녀 직장보육수당\r\n0401 또는 401 : 영유아 (만5세아 법정)\r\n0402 또는 402 : 영유아 (신 만5세아)\r\n0403 또는 403 : 영유아 (방과후법정)\r\n0404 또는 404 : 영유아 (방과후)\r\n0501 또는 501 : 장애아동", FormZalveNixMain.is_ezTitle );
		}

		private void FormChildDataFromBH_Excel_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
