/*
 * Event handlers of the cash-manager form drag the window, launch an external program, clear a
 * start flag on close, export child and staff records to hand-written XML files, and prepare the
 * cash-book print preview. The database handlers open oleDbConnection1 if it is closed and reuse
 * the oleDbCommand1 field with one noteid parameter taken from FormZalveNixMain.is_password; table
 * names get FormZalveNixMain.is_postfix appended. The export handlers first load rows into
 * dw_report_data, switching its DataWindowObject to the matching layout, then read them back by
 * 1-based row number to write XML. A formatting exception while writing deletes the partly written
 * file. The print handler reads the facility name, checks proof-number order in dw_list, then
 * shares dw_list's data with dw_print for preview.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;

namespace zalveNix
{
	/// <summary>
	/// Summary description for FormCashManager.
	/// </summary>
	public partial class FormCashManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Drags the form while the left button is held: subtracting ipt_mousePoint from the
		/// cursor's screen position gives the form's new top-left corner, so the grabbed point
		/// stays under the cursor.
		/// </summary>
		private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				int mouseX = Control.MousePosition.X - ipt_mousePoint.X;
				int mouseY = Control.MousePosition.Y - ipt_mousePoint.Y;
				base.SetDesktopLocation( mouseX, mouseY );
			}
		}

		/// <summary>
		/// Starts an external program from a fixed path. Any exception from Process.Start, such as
		/// a missing file, is reported as the program not being installed, and the exception text
		/// is discarded.
		/// </summary>
		private void menuItemYurit_Click(object sender, System.EventArgs e)
		{
			string	ls_path="C:\\Program Files\\CyraRia\\Yurit\\Yurit.exe";
			try
			{
				Process.Start(ls_path);
			}
			catch(Exception exc)
			{
				string tmp = exc.Message;
				MessageBox.Show("유리트 가계부가 설치되어있지 않습니다",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// On closing, resets startFlag to 0 in the zalveNixInformation row matching the current
		/// noteid. An OleDb error here is not caught inside this handler.
		/// </summary>
		private void FormCashManager_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if( oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			string	ls_sql = " update ";
			ls_sql +=  	"		zalveNixInformation ";
			ls_sql +=  	"	set ";
			ls_sql +=  	"		startFlag = 0 ";
			ls_sql +=  	"	where ";
			ls_sql +=  	"		noteid = ?";
			oleDbCommand1 = new OleDbCommand( ls_sql,oleDbConnection1);
			// OleDb binds ? placeholders by position, so the parameter name is ignored and only
			// the order of AddWithValue calls matters. A null is_password is sent as an empty
			// string.
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			oleDbCommand1.ExecuteNonQuery();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
		}

		/// <summary>
		/// Builds the child XML report in two passes over dw_report_data: child rows with the
		/// dw_child layout, then class rows with the dw_class layout. Each section is written
		/// before the DataWindow is reset for the next. The connection stays open across both
		/// queries and is closed at the end and in each failure catch.
		/// </summary>
		private void menuItemReportChild_Click(object sender, System.EventArgs e)
		{
			// The layout is switched before the confirmation prompt, so dw_report_data changes
			// layout even when the user answers No.
			dw_report_data.DataWindowObject = "dw_child";

			if(MessageBox.Show("보고용 아동 자료를 생성하시겠습니까 ?",FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No)
				return;

			int	li_rowBack;
			string	ls_sql = "";

			if( oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}

			ls_sql =   " select ";
			ls_sql +=  	"		childNo, chjumin, chname, chbirth, chobschk, chobsgrd, chafter, chcaretm, chcaregb, ";
			ls_sql +=  	"		charea, chstatus, chindate, choutdate, zipcode, chaddr, chforeign, ";
			ls_sql +=  	"		chcaregbd, chthree, chsidate, chpargb, chpname, chpmail, chptel,classNo,chtel ";
			ls_sql +=  	"	from ";
			// The table name is built by concatenating is_postfix; only noteid is passed as a
			// parameter.
			ls_sql +=  	"		childTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql +=  	"	where ";
			ls_sql +=  	"		noteid = ?";

			oleDbCommand1 = new OleDbCommand( ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader rd = oleDbCommand1.ExecuteReader();
			dw_report_data.Reset();
			
			// Every reader row is inserted, even if a column read fails partway. Such a row keeps
			// the values set before the failure, the exception text is shown, and the loop
			// continues.
			while(rd.Read())
			{
				li_rowBack = dw_report_data.InsertRow(0);
				try
				{
					dw_report_data.SetItemDouble( li_rowBack,"childNo",rd.GetInt32(0));
					dw_report_data.SetItemString( li_rowBack,"chjumin",rd.GetString(1));
					dw_report_data.SetItemString( li_rowBack,"chname",rd.GetString(2));
					dw_report_data.SetItemString( li_rowBack,"chbirth",rd.GetString(3));
					dw_report_data.SetItemString( li_rowBack,"chobschk",rd.GetString(4));
					dw_report_data.SetItemString( li_rowBack,"chobsgrd",rd.GetString(5));
					dw_report_data.SetItemString( li_rowBack,"chafter",rd.GetString(6));
					dw_report_data.SetItemString( li_rowBack,"chcaretm",rd.GetString(7));
					dw_report_data.SetItemString( li_rowBack,"chcaregb",rd.GetString(8));
					// charea1 gets the first two characters only when charea is longer than two. A
					// value of exactly two characters, or shorter, yields a single space.
					if(rd.GetString(9).Length>2)
						dw_report_data.SetItemString( li_rowBack,"charea1",rd.GetString(9).Substring(0,2));
					else
						dw_report_data.SetItemString( li_rowBack,"charea1"," ");
					dw_report_data.SetItemString( li_rowBack,"charea",rd.GetString(9));
					dw_report_data.SetItemString( li_rowBack,"chstatus",rd.GetString(10));
					dw_report_data.SetItemString( li_rowBack,"chindate",rd.GetString(11));
					dw_report_data.SetItemString( li_rowBack,"choutdate",rd.GetString(12));
					dw_report_data.SetItemString( li_rowBack,"zipcode",rd.GetString(13));
					dw_report_data.SetItemString( li_rowBack,"chaddr",rd.GetString(14));
					dw_report_data.SetItemString( li_rowBack,"chforeign",rd.GetString(15));
					dw_report_data.SetItemString( li_rowBack,"chcaregbd",rd.GetString(16));
					dw_report_data.SetItemString( li_rowBack,"chthree",rd.GetString(17));
					dw_report_data.SetItemString( li_rowBack,"chsidate",rd.GetString(18));
					dw_report_data.SetItemString( li_rowBack,"chpargb",rd.GetString(19));
					dw_report_data.SetItemString( li_rowBack,"chpname",rd.GetString(20));
					dw_report_data.SetItemString( li_rowBack,"chpmail",rd.GetString(21));
					dw_report_data.SetItemString( li_rowBack,"chptel",rd.GetString(22));
					dw_report_data.SetItemString( li_rowBack,"classNo",rd.GetString(23));
					dw_report_data.SetItemString( li_rowBack,"chtel",rd.GetString(24));
				}
				catch(Exception exc)
				{
					MessageBox.Show(exc.Message);
				}
			}
			rd.Close();
			oleDbCommand1.Dispose();

			// An empty result stops here, before any file is created.
			if(dw_report_data.RowCount == 0)
			{
				MessageBox.Show("보고할 자료가 없습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			//저장할 xml파일 스트림 생성
			FileStream	ifsNewFile = new FileStream("c:\\ZalveNix_ChildData.xml",FileMode.Create);
			StreamWriter sw = new StreamWriter(ifsNewFile, System.Text.Encoding.Default);
			
			string	ls_buf = "";
			int	li_buf1 = 0;
			int	li_buf2 = 0;
			int	li_buf3 = 0;
			int	li_year = System.DateTime.Now.Year;
			int	li_rowIndex = 0;
			
			sw.WriteLine("<?xml version=\"1.0\" encoding=\"euc-kr\"?>");

			sw.WriteLine("<CHILDCAREINFO>");
			try
			{
					//아 동 부 분----------------------------------------------------------
					sw.WriteLine("\t<CHILD>");

					// DataWindow rows are 1-based, so i runs from 1 to RowCount, while the NUM
					// attributes written through li_rowIndex start at 0.
					for(int i=1 ; i < dw_report_data.RowCount + 1; i++)
					{
						li_rowIndex = i - 1;
						sw.WriteLine("\t\t<CINFO NUM=\"" + li_rowIndex.ToString() + "\">");
						// chjumin is written as six characters, a hyphen, then the next seven. A
						// value shorter than 13 characters throws here, which lands in the catch
						// that deletes the file.
						ls_buf = dw_report_data.GetItemString(i, "chjumin").Substring(0,6) + "-" + dw_report_data.GetItemString(i, "chjumin").Substring(6,7);
						sw.WriteLine("\t\t\t<CHJUMIN>" + ls_buf +"</CHJUMIN>");
	
						sw.WriteLine("\t\t\t<CHNAME>" + dw_report_data.GetItemString(i, "chname") +"</CHNAME>");
						
						// chbirth must hold at least eight characters in yyyyMMdd layout.
						// Characters 1–4, 5–6 and 7–8 are joined with hyphens.
						ls_buf = dw_report_data.GetItemString(i, "chbirth").Substring(0,4) + "-" +
								dw_report_data.GetItemString(i, "chbirth").Substring(4,2) + "-" +
								dw_report_data.GetItemString(i, "chbirth").Substring(6,2);
						sw.WriteLine("\t\t\t<CHBIRTH>" + ls_buf +"</CHBIRTH>");
	
						// The hyphens are stripped again so year, month and day can be parsed as
						// integers. A non-numeric part throws and aborts the export.
						ls_buf = ls_buf.Replace("-","");
						li_buf1= Convert.ToInt32(ls_buf.Substring(0,4));
						li_buf2= Convert.ToInt32(ls_buf.Substring(4,2));
						li_buf3 = Convert.ToInt32(ls_buf.Substring(6,2));
						// Age is counted against the previous year: a birth month of March or
						// later gives (current year − 1 − birth year), and January or February
						// adds one. Example: birth year three years back with month 5 gives 2;
						// with month 2 it gives 3. Negative results are clamped to 0.
						int	li_baseYear = li_year - 1;
	
						// li_buf3 held the parsed day but is overwritten with the age here, so the
						// day value is not used.
						if(li_buf2>2)
							li_buf3 = li_baseYear - li_buf1;
						else
							li_buf3 = li_baseYear - li_buf1 + 1;
	
						if(li_buf3 < 0)
							li_buf3 = 0;
	
						sw.WriteLine("\t\t\t<CHAGE>" + li_buf3.ToString() + "</CHAGE>");

						sw.WriteLine("\t\t\t<CHOBSCHK>" + dw_report_data.GetItemString(i, "chobschk") +"</CHOBSCHK>");
						sw.WriteLine("\t\t\t<CHOBSGRD>" + dw_report_data.GetItemString(i, "chobsgrd") +"</CHOBSGRD>");
						sw.WriteLine("\t\t\t<CHAFTER>" + dw_report_data.GetItemString(i, "chafter") +"</CHAFTER>");
						sw.WriteLine("\t\t\t<CHCARETM>" + dw_report_data.GetItemString(i, "chcaretm") +"</CHCARETM>");
						sw.WriteLine("\t\t\t<CHCAREGB>" + dw_report_data.GetItemString(i, "chcaregb") +"</CHCAREGB>");
						sw.WriteLine("\t\t\t<CHAREA>" + dw_report_data.GetItemString(i, "charea") +"</CHAREA>");
						sw.WriteLine("\t\t\t<CHSTATUS>" + dw_report_data.GetItemString(i, "chstatus") +"</CHSTATUS>");

						ls_buf = " ";
						// The entry date is reformatted as yyyy-MM-dd only when it is exactly
						// eight characters long; any other length writes a single space.
						if(dw_report_data.GetItemString(i,"chindate").Length == 8)
						{
							ls_buf = dw_report_data.GetItemString(i, "chindate").Substring(0,4) + "-" +
									dw_report_data.GetItemString(i, "chindate").Substring(4,2) + "-" +
									dw_report_data.GetItemString(i, "chindate").Substring(6,2);
						}
						sw.WriteLine("\t\t\t<CHINDATE>" + ls_buf +"</CHINDATE>");

						ls_buf = " ";
						sw.WriteLine("\t\t\t<CHCAREGBD>" + dw_report_data.GetItemString(i, "chcaregbd") +"</CHCAREGBD>");
						sw.WriteLine("\t\t\t<CHTHREE>" + dw_report_data.GetItemString(i, "chthree") +"</CHTHREE>");
						
						ls_buf = " ";
						// Same rule as the entry date: only an eight-character value is
						// hyphenated, otherwise a single space is written.
						if(dw_report_data.GetItemString(i,"chsidate").Length == 8)
						{
							ls_buf = dw_report_data.GetItemString(i, "chsidate").Substring(0,4) + "-" +
									dw_report_data.GetItemString(i, "chsidate").Substring(4,2) + "-" +
									dw_report_data.GetItemString(i, "chsidate").Substring(6,2);
						}
						sw.WriteLine("\t\t\t<CHSIDATE>" + ls_buf +"</CHSIDATE>");
						sw.WriteLine("\t\t</CINFO>");
					}

					sw.WriteLine("\t</CHILD>");
					//아 동 부 분----------------------------------------------------------
			}
			catch(Exception exc)
			{
				// An exception in the child section discards the whole file. The writer and stream
				// are closed before File.Delete so the file is no longer held open, then the
				// connection is closed and the user sees the exception text and a warning.
				sw.Close();
				ifsNewFile.Close();
				File.Delete("c:\\ZalveNix_ChildData.xml");
				oleDbConnection1.Close();

				MessageBox.Show(exc.Message);
				MessageBox.Show("입력되지 않은 아동 정보가 있습니다.\r\n\r\n아동의 전화번호, 부모님 성함 등 세부 자료를 모두 입력하셔야합니다.\r\n\r\n아동 정보에서 저장된 내용을 확인해주십시오.\r\n\r\n보고용 아동 정보를 생성하지않습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// Switching DataWindowObject and resetting discards the child rows, which by this
			// point are already written to the file.
			dw_report_data.DataWindowObject = "dw_class";
			ls_sql =   " select ";
			ls_sql +=  	"		classIndex, classCode, className ";
			ls_sql +=  	"	from ";
			ls_sql +=  	"		classTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql +=  	"	where ";
			ls_sql +=  	"		noteid = ?";
			// Ascending classCode fixes the order of the CLINFO entries.
			ls_sql +=	" order by ";
			ls_sql +=	"		classCode asc ";

			oleDbCommand1 = new OleDbCommand( ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			try
			{
				rd = oleDbCommand1.ExecuteReader();
				// Class rows are read while the writer is still open. If this query throws, the
				// file is closed and deleted.
				dw_report_data.Reset();
				while(rd.Read())
				{
					li_rowBack = dw_report_data.InsertRow(0);
					dw_report_data.SetItemDouble( li_rowBack,"classIndex",rd.GetInt32(0));
					dw_report_data.SetItemString( li_rowBack,"classCode",rd.GetString(1));
					dw_report_data.SetItemString( li_rowBack,"className",rd.GetString(2));
				}
				rd.Close();
				oleDbCommand1.Dispose();
			}
			catch(Exception exc)
			{
				rd.Close();
				oleDbCommand1.Dispose();
				sw.Close();
				ifsNewFile.Close();
				File.Delete("c:\\ZalveNix_ChildData.xml");
				oleDbConnection1.Close();

				MessageBox.Show(exc.Message);
				return;
			}


			
			// An empty class table still produces an empty CHILDCLASS element.
			sw.WriteLine("\t<CHILDCLASS>");
			try
			{
				//반부분-------------------------------------
				for(int i=1 ; i < dw_report_data.RowCount + 1; i++)
				{
					li_rowIndex = i - 1;
					sw.WriteLine("\t\t<CLINFO NUM=\"" + li_rowIndex.ToString() + "\">");

					sw.WriteLine("\t\t\t<CLANME>" + dw_report_data.GetItemString(i, "classname") +"</CLANME>");
					sw.WriteLine("\t\t\t<CLGB>" + dw_report_data.GetItemString(i, "classcode") +"</CLGB>");
	
					sw.WriteLine("\t\t</CLINFO>");
				}
			}
			catch(Exception )
			{
				// A failure while writing any class row aborts the same way as the child section:
				// the file is closed and deleted, and the connection is closed.
				sw.Close();
				ifsNewFile.Close();
				File.Delete("c:\\ZalveNix_ChildData.xml");
				oleDbConnection1.Close();

				MessageBox.Show("입력되지 않은 반 정보가 있습니다.\r\n\r\n반 번호와 이름을 모두 입력하셔야합니다.\r\n\r\n아동 반 정보에서 저장된 내용을 확인해주십시오.\r\n\r\n보고용 아동 정보를 생성하지않습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			sw.WriteLine("\t</CHILDCLASS>");
			// Clearing the DataWindow after the last section leaves no report rows behind.
			dw_report_data.Reset();
			sw.WriteLine("</CHILDCAREINFO>");
			oleDbConnection1.Close();

			// Closing the writer flushes buffered text to the file before the stream itself is
			// closed.
			sw.Close();
			ifsNewFile.Close();
		}

		/// <summary>
		/// Exports staff rows to a separate XML file in one pass, using the same load-then-write
		/// pattern as the child export. Here the connection is closed right after loading, before
		/// the file is written.
		/// </summary>
		private void menuItemReportEmployee_Click(object sender, System.EventArgs e)
		{
			dw_report_data.DataWindowObject = "dw_employ";

			if(MessageBox.Show("보고용 종사자 자료를 생성하시겠습니까 ?",FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No)
				return;

			int	li_rowBack;
			string	ls_sql = "";

			if( oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}

			ls_sql =   " select ";
			ls_sql +=  	"		eNo, emjumin, eName, eClass, embirth, embirgb, emgb, empos, emrate, ";
			ls_sql +=  	"		emstatus, emindate, emoutdate, npgrade, nhgrade, emeichk, emcichk, ";
			ls_sql +=  	"		zipcode, emaddr, emporeign, emclass, emlicense, emsalary, emtel ";
			ls_sql +=  	"	from ";
			ls_sql +=  	"		employTable" + FormZalveNixMain.is_postfix + " ";
			ls_sql +=  	"	where ";
			ls_sql +=  	"		noteid = ?";

			oleDbCommand1 = new OleDbCommand( ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			OleDbDataReader rd = oleDbCommand1.ExecuteReader();
			dw_report_data.Reset();
			
			while(rd.Read())
			{
				li_rowBack = dw_report_data.InsertRow(0);
				try
				{
					// Columns are read by ordinal but not in select order (for example 4 before 3,
					// and 5 near the end), so each ordinal must stay in step with the column list
					// above. Integer columns go into the DataWindow through SetItemDouble.
					dw_report_data.SetItemDouble( li_rowBack,"eno",rd.GetInt32(0));
					dw_report_data.SetItemString( li_rowBack,"emjumin",rd.GetString(1));
					dw_report_data.SetItemString( li_rowBack,"ename",rd.GetString(2));
					dw_report_data.SetItemString( li_rowBack,"embirth",rd.GetString(4));
					dw_report_data.SetItemString( li_rowBack,"emgb",rd.GetString(6));
					dw_report_data.SetItemDouble( li_rowBack,"eclass",rd.GetInt32(3));
					dw_report_data.SetItemString( li_rowBack,"empos",rd.GetString(7));
					dw_report_data.SetItemDouble( li_rowBack,"emrate",rd.GetInt32(8));
					dw_report_data.SetItemString( li_rowBack,"emstatus",rd.GetString(9));
					dw_report_data.SetItemString( li_rowBack,"emindate",rd.GetString(10));
					dw_report_data.SetItemString( li_rowBack,"emoutdate",rd.GetString(11));
					dw_report_data.SetItemDouble( li_rowBack,"npgrade",rd.GetInt32(12));
					dw_report_data.SetItemDouble( li_rowBack,"nhgrade",rd.GetInt32(13));
					dw_report_data.SetItemString( li_rowBack,"emeichk",rd.GetString(14));
					dw_report_data.SetItemString( li_rowBack,"emcichk",rd.GetString(15));
					dw_report_data.SetItemString( li_rowBack,"zipcode",rd.GetString(16));
					dw_report_data.SetItemString( li_rowBack,"emaddr",rd.GetString(17));
					dw_report_data.SetItemString( li_rowBack,"emporeign",rd.GetString(18));
					dw_report_data.SetItemString( li_rowBack,"emclass",rd.GetString(19));
					dw_report_data.SetItemString( li_rowBack,"emlicense",rd.GetString(20));
					dw_report_data.SetItemDouble( li_rowBack,"emsalary",rd.GetInt32(21));
					dw_report_data.SetItemString( li_rowBack,"embirgb",rd.GetString(5));
					dw_report_data.SetItemString( li_rowBack,"emtel",rd.GetString(22));
				}
				catch(Exception exc)
				{
					MessageBox.Show(exc.Message);
				}
			}
			rd.Close();
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();

			if(dw_report_data.RowCount == 0)
			{
				MessageBox.Show("보고할 자료가 없습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			//저장할 xml파일 스트림 생성
			FileStream	ifsNewFile = new FileStream("c:\\ZalveNix_TeacherData.xml",FileMode.Create);
			StreamWriter sw = new StreamWriter(ifsNewFile, System.Text.Encoding.Default);
			string	ls_buf = "";
			
			sw.WriteLine("<?xml version=\"1.0\" encoding=\"euc-kr\"?>");
			sw.WriteLine("<TEACHERINFO>");

			int	li_rowIndex = 0;
			try
			{
				for(int i=1 ; i < dw_report_data.RowCount + 1; i++)
				{
					li_rowIndex = i - 1;
					sw.WriteLine("\t<TINFO NUM=\"" + li_rowIndex.ToString() + "\">");
					// emjumin is split as six plus seven characters, as in the child export, so it
					// needs at least 13 characters.
					ls_buf = dw_report_data.GetItemString(i, "emjumin").Substring(0,6) + "-" + dw_report_data.GetItemString(i, "emjumin").Substring(6,7);
					sw.WriteLine("\t\t<EMJUMIN>" + ls_buf +"</EMJUMIN>");

					sw.WriteLine("\t\t<EMNAME>" + dw_report_data.GetItemString(i, "ename") +"</EMNAME>");
						
					ls_buf = dw_report_data.GetItemString(i, "embirth").Substring(0,4) + "-" +
							dw_report_data.GetItemString(i, "embirth").Substring(4,2) + "-" +
							dw_report_data.GetItemString(i, "embirth").Substring(6,2);
					sw.WriteLine("\t\t<EMBIRTH>" + ls_buf +"</EMBIRTH>");
	
					sw.WriteLine("\t\t<EMBIRGB>" + dw_report_data.GetItemString(i, "embirgb") +"</EMBIRGB>");
					sw.WriteLine("\t\t<EMGB>" + dw_report_data.GetItemString(i, "emgb") +"</EMGB>");
					// Numeric columns come back from GetItemDouble and are written with
					// Double.ToString, so whole numbers appear without a decimal part.
					sw.WriteLine("\t\t<EMGRADE>" + dw_report_data.GetItemDouble(i, "eclass").ToString() +"</EMGRADE>");
					sw.WriteLine("\t\t<EMPOS>" + dw_report_data.GetItemString(i, "empos") +"</EMPOS>");
					sw.WriteLine("\t\t<EMRATE>" + dw_report_data.GetItemDouble(i, "emrate").ToString() +"</EMRATE>");
					sw.WriteLine("\t\t<EMSTATUS>" + dw_report_data.GetItemString(i, "emstatus") +"</EMSTATUS>");
	
					ls_buf = " ";
					// The entry and exit dates are hyphenated only when exactly eight characters
					// long; otherwise a single space is written.
					if(dw_report_data.GetItemString(i,"emindate").Length == 8)
					{
						ls_buf = dw_report_data.GetItemString(i, "emindate").Substring(0,4) + "-" +
								dw_report_data.GetItemString(i, "emindate").Substring(4,2) + "-" +
								dw_report_data.GetItemString(i, "emindate").Substring(6,2);
					}
					sw.WriteLine("\t\t<EMINDATE>" + ls_buf +"</EMINDATE>");
					
					ls_buf = " ";
					if(dw_report_data.GetItemString(i,"emoutdate").Length == 8)
					{
						ls_buf = dw_report_data.GetItemString(i, "emoutdate").Substring(0,4) + "-" +
								dw_report_data.GetItemString(i, "emoutdate").Substring(4,2) + "-" +
								dw_report_data.GetItemString(i, "emoutdate").Substring(6,2);
					}
					sw.WriteLine("\t\t<EMOUTDATE>" + ls_buf +"</EMOUTDATE>");
					sw.WriteLine("\t\t<NPGRADE>" + dw_report_data.GetItemDouble(i, "npgrade").ToString() +"</NPGRADE>");
					sw.WriteLine("\t\t<NHGRADE>" + dw_report_data.GetItemDouble(i, "nhgrade").ToString() +"</NHGRADE>");
					sw.WriteLine("\t\t<EMEICHK>" + dw_report_data.GetItemString(i, "emeichk") +"</EMEICHK>");
					sw.WriteLine("\t\t<EMCICHK>" + dw_report_data.GetItemString(i, "emcichk") +"</EMCICHK>");

					// emtel is split as three characters, four characters, then the rest, so it
					// needs at least seven characters; an 11-character value becomes 3-4-4.
					ls_buf = dw_report_data.GetItemString(i, "emtel").Substring(0,3) + "-" +
							dw_report_data.GetItemString(i, "emtel").Substring(3,4) + "-" +
							dw_report_data.GetItemString(i, "emtel").Substring(7,dw_report_data.GetItemString(i, "emtel").Length-7);
					sw.WriteLine("\t\t<EMTEL>" + ls_buf +"</EMTEL>");

					// zipcode needs at least six characters and is written as 3-3; any extra
					// characters are dropped.
					ls_buf = dw_report_data.GetItemString(i, "zipcode").Substring(0,3) + "-" +
							dw_report_data.GetItemString(i, "zipcode").Substring(3,3);
					sw.WriteLine("\t\t<ZIPCODE>" + ls_buf +"</ZIPCODE>");
					sw.WriteLine("\t\t<EMADDR>" + dw_report_data.GetItemString(i, "emaddr") +"</EMADDR>");
					sw.WriteLine("\t\t<EMFOREIGN>" + dw_report_data.GetItemString(i, "emporeign") +"</EMFOREIGN>");
					sw.WriteLine("\t\t<EMCLASS>" + dw_report_data.GetItemString(i, "emclass") +"</EMCLASS>");
					sw.WriteLine("\t\t<EMLICENSE>" + dw_report_data.GetItemString(i, "emlicense") +"</EMLICENSE>");
					sw.WriteLine("\t\t<EMSALARY>" + dw_report_data.GetItemDouble(i, "emsalary").ToString() +"</EMSALARY>");

					sw.WriteLine("\t</TINFO>");
				}
				// The closing root tag is inside the try, so a failure on any row leaves no
				// complete file, and the catch deletes it.
				sw.WriteLine("</TEACHERINFO>");
			}
			catch(Exception )
			{
				// The connection is not closed in this catch because it was already closed after
				// loading.
				sw.Close();
				ifsNewFile.Close();
				File.Delete("c:\\ZalveNix_TeacherData.xml");

				MessageBox.Show("입력되지 않은 종사자 정보가 있습니다.\r\n\r\n종사자의 전화번호, 우편번호 등 세부 자료를 모두 입력하셔야합니다.\r\n\r\n종사자 정보에서 저장된 내용을 확인해주십시오.\r\n\r\n보고용 종사자 정보를 생성하지않습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			
			sw.Close();
			ifsNewFile.Close();
		}

		/// <summary>
		/// Shows a warning for whole-year output (month index 0) of one particular year, where the
		/// year is the combo index offset by 2005, then reloads through readDw.
		/// </summary>
		private void comboBoxDataType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int	li_year = comboBoxYear.SelectedIndex + 2005;
			
			if(li_year == 2012 && comboBoxMonth.SelectedIndex == 0)
			{
				MessageBox.Show("2012 년 회계의 경우 변동된 계정들로 인해 현금 출납부 전체월 출력시 바뀐 계정을 기준으로 출력됩니다.\r\n\r\n전체로 출력시에는 1~2 월 자료 중에서 세출의 136, 137 번 계정의 경우 삭제된 계정으로 출력될 수 있습니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			readDw();
		}

		private void buttonPrint_Click(object sender, System.EventArgs e)
		{
			// Month index 0 means the whole year; a positive index is the month number itself.
			int	li_year = comboBoxYear.SelectedIndex + 2005;
			int	li_month = comboBoxMonth.SelectedIndex;
			string	ls_sql;
			string	ls_berthTitle;
			
			//==================저장내용=============================
			if( oleDbConnection1.State == ConnectionState.Closed )
			{
				oleDbConnection1.Open();
			}
			ls_sql =   " select ";
			ls_sql +=  	"		nuseryName, nuseryOwner, bankName, accountNumber, c_address, businessCode ";
			ls_sql +=  	"	from ";
			ls_sql +=  	"		zalveNixInformation ";
			ls_sql +=  	"	where ";
			ls_sql +=  	"		noteid = ?";

			oleDbCommand1 = new OleDbCommand( ls_sql,oleDbConnection1);
			oleDbCommand1.Parameters.AddWithValue("@noteid", FormZalveNixMain.is_password ?? "");
			try
			{
				// ExecuteScalar returns only the first column of the first row, nuseryName. If no
				// row is found it returns null, ToString throws, and the catch substitutes the
				// unset-name placeholder.
				ls_berthTitle = oleDbCommand1.ExecuteScalar().ToString();
			}
			catch(Exception )
			{
				ls_berthTitle = "보육시설명 미설정";
			}

			// A name made only of spaces is also treated as unset.
			if(ls_berthTitle.Replace(" ","").Trim() == "")
				ls_berthTitle = "보육시설명 미설정";
			
			oleDbCommand1.Dispose();
			oleDbConnection1.Close();
			
			// The warning compares against the placeholder text, so a stored name equal to that
			// text also triggers it. Printing continues either way.
			if(ls_berthTitle == "보육시설명 미설정")
			{
				MessageBox.Show("어린이집 이름이 입력되어 있지 않습니다.\r\n\r\n[설정] -> [시설정보] 메뉴에서 어린이집 이름을 입력해주십시오.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			ls_berthTitle = "보육시설 : " + ls_berthTitle;
			dw_print.Modify("t_name.text = '" + ls_berthTitle + "'");
			//======================================================

			//======수입, 세출입력 순서 체크===============================
			//2010.05.07 수입 입력시이전 증빙서 번호보다 숫자가 1씩 증가할 때만 입력을 허용하여 
			//그 이외의 데이터가 입력되는 것을 방지하고 
			//프린트시에는 증빙서 번호를 체크하여 차이가 발생할 경우 증빙서 번호 순서가 맞지 않는 다는 경고를 보여줌
			int	li_proofNoBuf = 0;
			// Checks proof numbers separately for dataType "1" and "2": within each type, every
			// later row's proofNo must be one more than the one before. The loop starts at row 2,
			// so row 1 is never checked.
			if(dw_list.RowCount > 0)
			{
				for(int j=1;j<3;j++)  //수입, 세출
				{
					// -1 marks that no row of the current type has been seen yet.
					li_proofNoBuf = -1;
					
					for(int i=2;i<dw_list.RowCount+1;i++)
					{
						if(dw_list.GetItemString(i, "dataType") == j.ToString())
						{
							if(li_proofNoBuf == -1)
							{
								//첫 데이타는 정수형 변환시 실패하지 않아야할 것임
								//만약 정수형 변환 실패시 잘못된 데이타이므로 증빙서 번호 체크 건너띔
								
								try
								{
									li_proofNoBuf = Convert.ToInt32(dw_list.GetItemString(i, "proofNo"));
								}
								catch(Exception exc1)
								{
									string tmp = exc1.Message;
									// Setting j to 5 before the break also ends the outer loop. A
									// non-numeric first proof number therefore skips all checking,
									// including the other type.
									j = 5;
									break;
								}
							}
							else
							{
								// The expected number advances by one for each matching row.
								// Example: 7, 8, 10 — at the third row 9 is expected, 10 differs,
								// and the user is asked whether to continue.
								li_proofNoBuf = li_proofNoBuf + 1;
								if(dw_list.GetItemString(i, "proofno") != li_proofNoBuf.ToString())
								{
									if(MessageBox.Show("출력하시려는 년/월의 증빙서 번호가 순차적이지 않음으로 확인되었습니다.\r\n\r\n프린트를 계속 진행하시겠습니까 ?",FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No)
										return;
									else
									{
										// Answering Yes stops all further checking, so at most one
										// prompt appears.
										j = 5;
										break;
									}
								}				

							}
						}
					}
				}
			}
			//============================================================

			if(li_month > 0)
				dw_print.Modify("t_title.text = '< " + li_year.ToString() + " 년 " + li_month.ToString() + " 월  현금 출납부 >'");
			else
				dw_print.Modify("t_title.text = '< " + li_year.ToString() + " 년  현금 출납부 >'");
			
			dw_print.Modify("DataWindow.Print.Orientation= '0'");

			dw_print.CalculateGroups();
			// AcceptText commits any pending edit in dw_list before ShareData, so dw_print shows
			// the same rows, including that edit.
			dw_list.AcceptText();
			dw_list.ShareData(dw_print);

			// panel1 is sized from dw_list and made visible to show the preview.
			panel1.Height = dw_list.Height - 50;
			dw_print.Modify("datawindow.print.preview = 'yes'");
			panel1.Visible = true;
		}

	}
}
