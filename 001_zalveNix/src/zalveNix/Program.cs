/*
 * Runs the login dialog, lets a managing account pick one facility, fills FormZalveNixMain's
 * shared values through setLogin, and only then starts the main window, whose startup already
 * reads the database with those values.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace zalveNix {
	static class Program {
		/// <summary>
		/// 해당 응용 프로그램의 주 진입점입니다.
		/// </summary>
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();

			FormLogin formLogin = new FormLogin();
			formLogin.ShowDialog();
			if ( formLogin.checkExit() || !formLogin.isUserLogined()) {
				return;
			}

			string ls_id = formLogin.getLoginID();
			// This login ID switches to facility selection; the chosen facility's serial number
			// replaces the ID from then on, and cancelling the selection ends the program.
			if ( ls_id == "pp_start_") {
				// 관리 업체 : 관리중인 시설을 골라 그 시설로 시작합니다.
				FormPersonInChargeMode formPersonInChargeMode = new FormPersonInChargeMode( formLogin.getPersonInChargeCode(), formLogin.DesktopLocation.X);
				formPersonInChargeMode.ShowDialog();
				if ( !formPersonInChargeMode.isOK()) {
					return;
				}
				ls_id = formPersonInChargeMode.getUserSN();
			}
			setLogin( formLogin.get1(), formLogin.get2(), formLogin.get3(), ls_id);
			Application.Run( new FormZalveNixMain());
		}

		/// <summary>
		/// 인증된 로그인의 값으로 주 화면의 공용 값을 채웁니다.
		/// </summary>
		public static void setLogin(string as_v, string as_d, string as_w, string as_id) {
			// Builds the OLE DB connection string from the three login values; is_postfix is reset
			// to empty, so table names are used without a suffix.
			FormZalveNixMain.is_cs			= "Provider=sqloledb;Data Source=" + as_v + ",2907;Initial Catalog=zalveNixWebServerDB;Persist Security Info=True;User ID=" + as_d + ";Password=" + as_w;
			FormZalveNixMain.is_password	= as_id;
			FormZalveNixMain.is_postfix		= "";

			OleDbConnection oleDbConnection = new OleDbConnection( FormZalveNixMain.is_cs);
			oleDbConnection.Open();
			OleDbCommand oleDbCommand = new OleDbCommand( "select userID from zalveNixInformation where noteid = ?", oleDbConnection);
			oleDbCommand.Parameters.AddWithValue( "@noteid", as_id);
			object lo_userID = oleDbCommand.ExecuteScalar();
			oleDbConnection.Close();

			// Only a userID read as "1" gives Register; no row, a null value or any other value
			// gives Demo.
			FormZalveNixMain.is_versionType = ( lo_userID != null && lo_userID.ToString() == "1") ? "Register" : "Demo";
		}
	}
}
