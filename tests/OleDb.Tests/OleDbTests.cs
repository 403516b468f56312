using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using Xunit;

namespace OleDb.Tests {
	// The OleDb stand-in's rules (stubs/OleDb), each group through the calls the programs make.
	public class OleDbTests {
		static string NewDir() {
			string ls = Path.Combine(Path.GetTempPath(), "oledbTest", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(ls);
			return ls;
		}

		static OleDbConnection MainDb() {
			string ls_dir = NewDir();
			File.WriteAllText(Path.Combine(ls_dir, "x.sql"), "create table noteData (noteDateYear text, noteDateMonth text, noteMoney integer, rate real, noteDate datetime);\ninsert into noteData values ('2010', '01', 5, 1.5, null);");
			Environment.SetEnvironmentVariable("ZALVENIX_DB_DIR", ls_dir);
			OleDbConnection lconn = new OleDbConnection("Provider=sqloledb;Data Source=127.0.0.1,2907;Initial Catalog=x;Persist Security Info=True;User ID=u;Password=p");
			lconn.Open();
			Assert.True(File.Exists(Path.Combine(ls_dir, "x.db")));
			return lconn;
		}

		[Fact]
		public void NewDatabaseFromSchema_PositionalParameters_PlusJoinsText() {
			using (OleDbConnection lconn = MainDb()) {
				OleDbCommand lcmd = new OleDbCommand("insert into noteData (noteDateYear, noteDateMonth, noteMoney, rate) values (?, ?, ?, ?)", lconn);
				lcmd.Parameters.Add("@b", "2009");
				lcmd.Parameters.AddWithValue("@a", "12");
				lcmd.Parameters.Add("@n", OleDbType.Integer).Value = "7";
				lcmd.Parameters.Add(new OleDbParameter("@r", 2.25));
				Assert.Equal(1, lcmd.ExecuteNonQuery());
				lcmd = new OleDbCommand("select noteDateYear + noteDateMonth, noteMoney + noteMoney from noteData where noteDateYear + noteDateMonth between ? and + ? order by noteDateYear + noteDateMonth desc", lconn);
				lcmd.Parameters.Add("@from", "200901");
				lcmd.Parameters.Add("@to", "201001");
				using (OleDbDataReader lr = lcmd.ExecuteReader()) {
					Assert.True(lr.Read());
					Assert.Equal("201001", lr.GetString(0));
					Assert.Equal(10, lr.GetInt32(1));
					Assert.True(lr.Read());
					Assert.Equal("200912", lr[0]);
				}
				Assert.Throws<InvalidOperationException>(() => new OleDbCommand("select * from noteData where noteMoney = ?", lconn).ExecuteScalar());
			}
		}

		[Fact]
		public void ReaderFollowsDeclaredTypes_ScalarNullOrDBNull() {
			using (OleDbConnection lconn = MainDb()) {
				using (OleDbDataReader lr = new OleDbCommand("select noteDateYear, noteMoney, rate, sum(noteMoney), sum(rate) from noteData", lconn).ExecuteReader()) {
					Assert.True(lr.Read());
					Assert.Throws<InvalidCastException>(() => lr.GetString(1));
					Assert.Throws<InvalidCastException>(() => lr.GetInt32(0));
					Assert.Throws<InvalidCastException>(() => lr.GetDouble(1));
					Assert.Equal(1.5, lr.GetDouble(2));
					Assert.Equal(5, lr.GetInt32(3));
					Assert.Equal(1.5, lr.GetDouble(4));
				}
				Assert.Null(new OleDbCommand("select noteMoney from noteData where noteDateYear = '1999'", lconn).ExecuteScalar());
				Assert.Equal(DBNull.Value, new OleDbCommand("select max(noteMoney) from noteData where noteDateYear = '1999'", lconn).ExecuteScalar());
				Assert.Equal(1, new OleDbCommand("select count(*) from noteData", lconn).ExecuteScalar());
				DataSet lds = new DataSet();
				new OleDbDataAdapter("select * from noteData", lconn).Fill(lds);
				Assert.Equal(typeof(int), lds.Tables[0].Columns["noteMoney"].DataType);
				Assert.Equal("01", lds.Tables[0].Rows[0]["NOTEDATEMONTH"]);
			}
		}

		[Fact]
		public void JetFile_DateLiterals_DeleteStar_Left() {
			string ls_dir = NewDir();
			File.WriteAllText(Path.Combine(ls_dir, "elgd.sql"), "create table [User] (guid text, update_time datetime, chbirth text);");
			OleDbConnection lconn = new OleDbConnection("Jet OLEDB:Registry Path=;Data Source=\"" + ls_dir + "\\elgd.dll\";Mode=Share Deny None;Provider=\"Microsoft.Jet.OLEDB.4.0\";Extended Properties=;User ID=Admin");
			lconn.Open();
			new OleDbCommand("insert into [User] (guid, update_time, chbirth) values ('a', #1/5/2010 13:04:05#, '20090301')", lconn).ExecuteNonQuery();
			new OleDbCommand("insert into [User] (guid, update_time, chbirth) values ('b', #2011-02-03#, '20080301')", lconn).ExecuteNonQuery();
			Assert.Equal(new DateTime(2010, 1, 5, 13, 4, 5), new OleDbCommand("select update_time from [User] where update_time < #2011-01-01 00:00:00#", lconn).ExecuteScalar());
			Assert.Equal("2008", new OleDbCommand("select left(chbirth, 4) from [user] order by left(chbirth, 4)", lconn).ExecuteScalar());
			Assert.Equal(2, new OleDbCommand("delete * from [User]", lconn).ExecuteNonQuery());
			lconn.Close();
			Assert.True(File.Exists(Path.Combine(ls_dir, "elgd.dll")));
		}

		// A reader left open (a print preview, an exception in the middle of a read) locks nothing:
		// other connections open and write, and its own connection writes after them and reads
		// their rows, as with SQL Server.
		[Fact]
		public void OpenReaderLocksOutNoWrites_OtherConnectionsOrItsOwn() {
			using (OleDbConnection lconn = MainDb()) {
				OleDbDataReader lr = new OleDbCommand("select noteDateYear from noteData", lconn).ExecuteReader();
				Assert.True(lr.Read());
				using (OleDbConnection lconn2 = new OleDbConnection(lconn.ConnectionString)) {
					lconn2.Open();
					Assert.Equal(1, new OleDbCommand("insert into noteData (noteDateYear) values ('2011')", lconn2).ExecuteNonQuery());
				}
				Assert.Equal(1, new OleDbCommand("insert into noteData (noteDateYear) values ('2012')", lconn).ExecuteNonQuery());
				Assert.Equal(3, new OleDbCommand("select count(*) from noteData", lconn).ExecuteScalar());
				Assert.Equal("2010", lr.GetString(0));
			}
		}

		static DataTable Select(string as_source, string as_ext, string as_sql, out DataTable adt_tables) {
			using (OleDbConnection lconn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + as_source + "\";Extended Properties=\"" + as_ext + "\"")) {
				lconn.Open();
				adt_tables = lconn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
				DataSet lds = new DataSet();
				new OleDbDataAdapter(as_sql, lconn).Fill(lds);
				return lds.Tables[0];
			}
		}

		[Fact]
		public void ExcelWorkbook_SheetNames_HdrNo_Imex() {
			string ls_file = Path.Combine(NewDir(), "bank.xls");
			HSSFWorkbook lwb = new HSSFWorkbook();
			NPOI.SS.UserModel.ISheet lsh = lwb.CreateSheet("Sheet1");
			lsh.CreateRow(0).CreateCell(0).SetCellValue("날짜");
			lsh.GetRow(0).CreateCell(1).SetCellValue("금액");
			NPOI.SS.UserModel.ICellStyle lst = lwb.CreateCellStyle();
			lst.DataFormat = lwb.CreateDataFormat().GetFormat("yyyy-mm-dd");
			lsh.CreateRow(1).CreateCell(0).SetCellValue(new DateTime(2010, 1, 5));
			lsh.GetRow(1).GetCell(0).CellStyle = lst;
			lsh.GetRow(1).CreateCell(1).SetCellValue(1500);
			lwb.CreateSheet("My Data").CreateRow(0).CreateCell(0).SetCellValue("x");
			using (FileStream lfs = File.Create(ls_file)) lwb.Write(lfs);

			DataTable ldt_tables;
			DataTable ldt = Select(ls_file, "Excel 8.0;HDR=YES;IMEX=1", "select * from [Sheet1$]", out ldt_tables);
			Assert.Equal(new[] { "'My Data$'", "Sheet1$" }, new[] { ldt_tables.Rows[0]["Table_Name"], ldt_tables.Rows[1]["Table_Name"] });
			Assert.Equal("금액", ldt.Columns[1].ColumnName);
			Assert.Equal("2010-01-05", ldt.Rows[0][0]);
			Assert.Equal("1500", ldt.Rows[0]["금액"]);
			ldt = Select(ls_file, "Excel 8.0;HDR=NO", "select * from [Sheet1$] where F2 > 1000", out ldt_tables);
			Assert.Equal(1500.0, ldt.Rows[0]["F2"]);
			Assert.Equal(new DateTime(2010, 1, 5), ldt.Rows[0]["F1"]);
		}

		[Fact]
		public void HtmlAsXls_Utf16AndCp949_DelimitedText() {
			string ls_dir = NewDir(), ls_html = "<html><body><table><tr><td>menu</td></tr></table><table><tr><th>적요</th><th>금액</th></tr><tr><td>보육료&amp;기타</td><td>1,000</td></tr></table></body></html>";
			File.WriteAllText(Path.Combine(ls_dir, "u.xls"), ls_html, Encoding.Unicode);
			File.WriteAllBytes(Path.Combine(ls_dir, "k.xls"), Encoding.GetEncoding(949).GetBytes(ls_html));
			DataTable ldt_tables;
			DataTable ldt = Select(Path.Combine(ls_dir, "u.xls"), "HTML Import;HDR=YES;IMEX=1", "select * from [Table2]", out ldt_tables);
			Assert.Equal("Table1", ldt_tables.Rows[0]["Table_Name"]);
			Assert.Equal("보육료&기타", ldt.Rows[0]["적요"]);
			ldt = Select(Path.Combine(ls_dir, "k.xls"), "Excel 8.0;HDR=NO;IMEX=1", "select * from [k$]", out ldt_tables);
			Assert.Equal(new object[] { "menu", "적요", "보육료&기타" }, new[] { ldt.Rows[0]["F1"], ldt.Rows[1]["F1"], ldt.Rows[2]["F1"] });
			Assert.Equal("1,000", ldt.Rows[2][1]);

			File.WriteAllText(Path.Combine(ls_dir, "a.csv"), "date,memo\r\n20100105,\"x, \"\"y\"\"\"\r\n", Encoding.GetEncoding(949));
			ldt = Select(ls_dir, "text;FMT=Delimited", "select memo from [a#csv]", out ldt_tables);
			Assert.Equal("a#csv", ldt_tables.Rows[0]["TABLE_NAME"]);
			Assert.Equal("x, \"y\"", ldt.Rows[0][0]);
		}
	}
}
